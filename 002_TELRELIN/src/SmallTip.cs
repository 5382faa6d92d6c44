/*
 * Shows a small tutorial tip whose background scales to its text and pulses. ShowSmallTip loads
 * the tip, places it and optionally hides the background. It then sets the text through UpdateData
 * and scales the label by fSize. UpdateData sizes the background from the label's relative size.
 * Big and Small alternately play the scale tween forward and backward, each naming the other in
 * m_functionName.
 */
using UnityEngine;
 
/// <summary>
/// 小提示框
/// </summary>
public class SmallTip : MonoBehaviour 
{
    public UILabel m_TipText;                           //文字
    public UISprite m_Bg;                               //背景图    
    private Vector3 Size;
    public TweenScaleEx m_TweenScale;
	void Start () 
    {
        Size = transform.localScale;
	}

    /// <summary>
    /// 设置文字
    /// </summary>
    public void UpdateData(string t_TipText)
    {
        m_TipText.text = t_TipText;

        Transform t_Bg = m_Bg.transform; 
        Transform t_Text = m_TipText.transform;
        Vector3 t_Pos = t_Text.localPosition;
        Vector3 t_Scale = t_Text.localScale;

        Size = m_TipText.relativeSize;
        Size.x *= t_Scale.x;
        // Width is the label width times label scale, plus border.x + border.w + 2 × (-pos.x -
        // border.x) + 40. For example, relative width 5, scale 20, border.x 10, border.w 10 and
        // pos.x -15 give 100 + 10 + 10 + 10 + 40 = 170.
        Size.x += (m_Bg.border.x + m_Bg.border.w + ((-t_Pos.x) - m_Bg.border.x) * 2) + 40;
        Size.y *= t_Scale.y;
        Size.y += (m_Bg.border.y + m_Bg.border.w + ((-t_Pos.y) - m_Bg.border.y) * 2) + 40;
        Size.z = 1;
        t_Bg.localScale = Size;
        Big();
    } 
    void Big()
    {
        m_TweenScale.m_functionName = "Small";
        m_TweenScale.Play(true);
    }
    void Small()
    {
        m_TweenScale.m_functionName = "Big";
        m_TweenScale.Play(false);
    }
}

/// <summary>
/// 产生SmallTip
/// </summary>
public class ShowSmallTip 
{
    public ShowSmallTip(string t_TipText, GameObject t_ParentObj, ref SmallTip t_SmallTip, Vector3 t_Position,bool bShowBg = true,float fSize = 1F)
    {
        t_SmallTip = GData.dataLoadManager.LoadObject("SmallTip", "OOMGUI/TutorialWnd/").GetComponent<SmallTip>();
        t_SmallTip.gameObject.transform.parent = t_ParentObj.transform;
        t_SmallTip.gameObject.transform.localPosition = t_Position; 
        NGUITools.SetActive(t_SmallTip.gameObject, true);
        t_SmallTip.m_Bg.gameObject.SetActive(bShowBg);
        t_SmallTip.UpdateData(t_TipText);
        // Applied after UpdateData, so the background is sized for the label scale before fSize
        // multiplies it.
        t_SmallTip.m_TipText.transform.localScale = new Vector3(t_SmallTip.m_TipText.transform.localScale.x * fSize, t_SmallTip.m_TipText.transform.localScale.y * fSize, t_SmallTip.m_TipText.transform.localScale.z);
    }
}
