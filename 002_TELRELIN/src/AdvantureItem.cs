/*
 * Animates a reward item that pops up in an arc, then flies to a target and removes itself when
 * clicked. ShowItem starts the arc, which Update drives frame by frame. A click on the icon stops
 * the arc and plays a position tween that calls EndMove by name when it finishes. EndMove then
 * plays a scale tween that calls Destroy by name. Sounds play when the item is shown and when it
 * is picked up.
 */
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class AdvantureItem : MonoBehaviour
{
    //tweenPos方式
    public TweenPositionEx m_TweenPos;
    public TweenScaleEx m_TweenScal;
    public UISprite m_Icon;
    public GameObject m_Target;
    public Vector3 m_EndPos;

    //物品的抛物现象
    bool bShowItemAni = false;      //抛物线动画标志
    float m_fStarTime = 0;      // 记录持续起始时间
    float m_fXRange;            //水平晃动幅度
    float m_fDurationTime = 0.5f;         //动画时间

    void Start()
    {
        UIEventListener.Get(m_Icon.gameObject).onClick += Get;
    }

    void Update()
    {
        if (bShowItemAni)
        {
            // The arc only updates while elapsed time is within the duration; afterwards the item
            // keeps its last frame's position.
            if (m_fStarTime + m_fDurationTime >= Time.time)
            {
                float fTimeP = Time.time - m_fStarTime;
                float fP = fTimeP / m_fDurationTime;
                // fP runs from 0 to 1, so Y peaks at 100 units when fP is 0.5 and returns to 0.
                float Y = Mathf.Sin(Mathf.PI * fP) * 100;
                float X = (fP - 1) * m_fXRange;
                // X runs from -m_fXRange to 0, so x moves from the start x to m_EndPos.x, while y
                // is m_EndPos.y raised by Y.
                transform.localPosition = m_EndPos - new Vector3(X, -1 * Y, 0);
            }
        }
    }

    void Get(GameObject Obj)
    {
        // Clearing the flag keeps Update from overriding the tween's position.
        bShowItemAni = false;
        {
            m_TweenPos.m_from = new Vector3(this.transform.localPosition.x, this.transform.localPosition.y, -200);
            m_TweenPos.m_to = new Vector3(m_Target.transform.localPosition.x, m_Target.transform.localPosition.y, -200);
            float fx = m_TweenPos.m_from.x - m_TweenPos.m_to.x;
            float fy = m_TweenPos.m_from.y - m_TweenPos.m_to.y;
            // Duration grows with distance, so an item 300 units from the target takes 0.3
            // seconds.
            m_TweenPos.duration = (float)(System.Math.Sqrt((double)(fx * fx + fy * fy)) / 1000.0f);
            m_TweenPos.m_functionName = "EndMove";

            MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.ADVENTURING_GET_AWARD);
            m_TweenPos.Play(true);
        }
    }

    void EndMove()
    {
        m_TweenScal.m_functionName = "Destroy";
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            MainScreenEx.m_MainScreenEx.m_MainScreen.ItemShock();
        }
        m_TweenScal.Play(true);
        if (MainScreenEx.m_MainScreenEx.m_MainScreen != null)
        {
            MainScreenEx.m_MainScreenEx.m_MainScreen.FlagControl();
        }
    }
    void Destroy()
    {
        GameObject.DestroyImmediate(this.gameObject);
    }

    public void ShowItem()
    {
        bShowItemAni = true;
        m_fStarTime = Time.time;
        m_fXRange = this.transform.localPosition.x - m_EndPos.x;
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.ADVENTURING_AWARD);
    }
}
