using System.Collections;
using UnityEngine;

/// <summary>
/// Skill cut-in: the caster's face and the skill name slide in from the caster's side, hold, and
/// slide out. BattleHandle queues them; Ini starts one, and at its end Next starts the next one
/// and End removes the object.
/// </summary>
public class CutInObj
{
    public delegate void NextDo();
    public delegate void EndDo(GameObject Obj);

    public GameObject m_Obj;
    private GameObject m_Wnd;
    private bool m_bLeft;
    private string m_pSprite;
    private string m_pAtlas;
    private string m_pSkillName;
    private NextDo m_Next;
    private EndDo m_End;

    private const float MOVE_TIME = 0.15f;  //滑入/滑出时间
    private const float SHOW_TIME = 0.6f;   //停留时间

    public CutInObj(GameObject Wnd, bool bLeft, string pSprite, string pAtlas, string pSkillName, NextDo Next, EndDo End)
    {
        m_Wnd = Wnd;
        m_bLeft = bLeft;
        m_pSprite = pSprite;
        m_pAtlas = pAtlas;
        m_pSkillName = pSkillName;
        m_Next = Next;
        m_End = End;
    }

    /// <summary>
    /// The object is built only when the cut-in starts; the animation runs on the battle window.
    /// </summary>
    public void Ini()
    {
        m_Obj = GData.dataLoadManager.LoadObject("CutInObj", "OOMGUI/BattleWnd/");
        m_Obj.transform.parent = m_Wnd.transform;
        m_Obj.GetComponentInChildren<UISprite>().SetIconEx(m_pSprite + "l", m_pAtlas, "OOMDATA/ROLE/");
        m_Obj.GetComponentInChildren<UILabel>().text = m_pSkillName;
        NGUITools.SetActive(m_Obj, true);
        m_Wnd.GetComponent<BattleWnd>().StartCoroutine(Play());
    }

    IEnumerator Play()
    {
        // Left casters come in from the left edge and stop at x -240; right casters mirror it.
        float fSide = m_bLeft ? -1 : 1;
        Vector3 Out = new Vector3(fSide * 720, 100, -1400);
        Vector3 In = new Vector3(fSide * 240, 100, -1400);
        float fStartTime = Time.time;
        while (Time.time - fStartTime < MOVE_TIME * 2 + SHOW_TIME)
        {
            float fTime = Time.time - fStartTime;
            if (fTime < MOVE_TIME)
                m_Obj.transform.localPosition = Out + (In - Out) * (fTime / MOVE_TIME);
            else if (fTime < MOVE_TIME + SHOW_TIME)
                m_Obj.transform.localPosition = In;
            else
                m_Obj.transform.localPosition = In + (Out - In) * ((fTime - MOVE_TIME - SHOW_TIME) / MOVE_TIME);
            yield return new WaitForEndOfFrame();
        }
        m_End(m_Obj);
        m_Next();
    }
}
