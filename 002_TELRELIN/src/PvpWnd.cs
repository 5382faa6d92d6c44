/*
 * Shows or hides the PVP menu panel. The first showing wires its battle and rule buttons and loads
 * the rule lines from a string table entry split at newlines.
 */
using UnityEngine;

public class PvpWnd : MonoBehaviour 
{
    public UILabel m_TalkBox;
    public GameObject m_PvpBtn;
    public GameObject m_RuleBtn;
    private bool m_bInit;
    /// <summary>
    /// Read by the no-argument ObjShow to flip visibility.
    /// </summary>
    public bool m_bShow;
    public string[] pRule;
    private int RuleIndex;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ObjShow()
    {
        ObjShow(!m_bShow);
    }

    private void Init()
    {
        if (m_bInit)
            return;

        UIEventListener.Get(m_PvpBtn).onClick = OpenPvpBattleWnd;
        UIEventListener.Get(m_RuleBtn).onClick = OpenRule;
        // Split always returns at least one element, so pRule holds at least one line after Init.
        pRule = TELRELIN.GameData._STRINGDATA_.GetString(5613).Split('\n');
        m_bInit = true;
    }

    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            this.gameObject.SetActive(true);
            Init();
            m_bShow = true;
        }
        else
        {
            this.gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    public void OpenPvpBattleWnd(GameObject Obj)
    {
        MainScreenEx.m_MainScreenEx.OpenPvpBattleWnd();
    }

    public void OpenRule(GameObject Obj)
    {
        if (pRule.Length <= RuleIndex)
            RuleIndex = 0;
        m_TalkBox.text = pRule[RuleIndex];
        RuleIndex += 1;
    }
}
