/*
 * Shows the tutorial's main tip with a drop-and-bounce entrance. ShowMainTip loads and places the
 * tip and sets its text without playing it. Play activates it, hides its text, next button and
 * sprite animation, and starts a chain of position tweens: a drop from y 300 to 0 in 0.3 s, then a
 * rise to 50 and a settle back to 0 in 0.15 s each. Each step stores the next method's name in
 * m_functionName, and End reveals the hidden parts.
 */
using UnityEngine;

/// <summary>
/// 主界面提示信息
/// </summary>
public class MainTip : MonoBehaviour 
{
    public UILabel m_TipText;                     //提示信息Label
    public GameObject m_Next;                     //下一步的按钮
    public TweenPositionEx m_TweenPos;            //动画
    public UISpriteAnimation m_SpriteAni;            //动画
    /// <summary>
    /// 开始
    /// </summary>
    public void Play()
    {
        NGUITools.SetActive(this.gameObject, true);
        m_TipText.gameObject.SetActive(false);
        m_SpriteAni.isPlaying = false;
        m_Next.SetActive(false);
        m_TweenPos.m_from = new Vector3(315F, 300F, -1F);
        m_TweenPos.m_to = new Vector3(315F, 0F, -1F);
        m_TweenPos.duration = 0.3F;
        m_TweenPos.m_functionName = "Up";
        m_TweenPos.Play(true);
    }
    void Up()
    {
        m_TweenPos.m_from = new Vector3(315F, 0F, -1F);
        m_TweenPos.m_to = new Vector3(315F, 50F, -1F);
        m_TweenPos.duration = 0.15F;
        m_TweenPos.m_functionName = "Down";
        m_TweenPos.Play(true);
    }
    void Down()
    {
        m_TweenPos.m_from = new Vector3(315F, 50F, -1F);
        m_TweenPos.m_to = new Vector3(315F, 0F, -1F);
        m_TweenPos.duration = 0.15F;
        m_TweenPos.m_functionName = "End";
        m_TweenPos.Play(true);
    }
    void End()
    {
        m_TipText.gameObject.SetActive(true);
        m_SpriteAni.isPlaying = true;
        m_Next.SetActive(true);
    }
}
/// <summary>
/// 产生主界面提示的类
/// </summary>
public class ShowMainTip
{
    public ShowMainTip(string t_TipText, GameObject t_ParentObj,ref MainTip t_MainTip, Vector3 t_Position)
    {
        // The tip comes back through the ref argument; callers must call Play to show it.
        t_MainTip = GData.dataLoadManager.LoadObject("MainTip", "OOMGUI/TutorialWnd/").GetComponent<MainTip>();
        t_MainTip.gameObject.transform.parent = t_ParentObj.transform;
        t_MainTip.gameObject.transform.localPosition = t_Position;
        t_MainTip.m_TipText.text = t_TipText;
    }
}
