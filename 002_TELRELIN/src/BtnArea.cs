/*
 * Lays out and animates the main screen's twelve sliding buttons. Start rearranges them by
 * version: the Japanese builds hide buttons 04 and 07, TW2 and CN hide only 07 and put 04 at the
 * end of the bottom row, and other versions keep the positions set in the scene. Play starts every
 * button's tween in the given direction and raises m_bIsPlaying. Only button 01's tween calls
 * PlayEnd, which lowers the flag again.
 */
using UnityEngine;

public class BtnArea : MonoBehaviour {

    public UISprite m_Btn01Icon;
    public UISprite m_Btn02Icon;
    public UISprite m_Btn03Icon;
    public UISprite m_Btn04Icon;
    public UISprite m_Btn05Icon;
    public UISprite m_Btn06Icon;
    public UISprite m_Btn07Icon;
    public UISprite m_Btn08Icon;
    public UISprite m_Btn09Icon;
    public UISprite m_Btn10Icon;
    public UISprite m_Btn11Icon;

    public TweenPositionEx m_Btn01;
    public TweenPositionEx m_Btn02;
    public TweenPositionEx m_Btn03;
    public TweenPositionEx m_Btn04;
    public TweenPositionEx m_Btn05;
    public TweenPositionEx m_Btn06;
    public TweenPositionEx m_Btn07;
    public TweenPositionEx m_Btn08;
    public TweenPositionEx m_Btn09;
    public TweenPositionEx m_Btn10;
    public TweenPositionEx m_Btn11;
    public TweenPositionEx m_Btn12;

    /// <summary>
    /// Set by Play and cleared by PlayEnd, so it follows only button 01's tween; it says nothing
    /// about the other eleven tweens' own timing.
    /// </summary>
    public bool m_bIsPlaying;

    // Use this for initialization
    void Start()
    {
        // Gives button 01's tween this object and the method name PlayEnd, which is how the
        // playing flag gets cleared.
        m_Btn01.m_target = gameObject;
        m_Btn01.m_functionName = "PlayEnd";

        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)//日文
        {
            m_Btn04.gameObject.SetActive(false);
            m_Btn07.gameObject.SetActive(false);

            // Right column: x fixed at 425, y stepping down by 95 from 270 to -110, in the order
            // 03, 05, 09, 12, 06.
            m_Btn03.gameObject.transform.localPosition = new Vector3(425,270,0);
            m_Btn05.gameObject.transform.localPosition = new Vector3(425,175,0);
            m_Btn09.gameObject.transform.localPosition = new Vector3(425,80,0);
            m_Btn12.gameObject.transform.localPosition = new Vector3(425,-15,0);
            m_Btn06.gameObject.transform.localPosition = new Vector3(425,-110,0);

            // Bottom row: y fixed at -270, x stepping left by 100 from 120 to -280, in the order
            // 08, 10, 11, 02, 01.
            m_Btn08.gameObject.transform.localPosition = new Vector3(120,-270,0);
            m_Btn10.gameObject.transform.localPosition = new Vector3(20,-270,0);
            m_Btn11.gameObject.transform.localPosition = new Vector3(-80,-270,0);
            m_Btn02.gameObject.transform.localPosition = new Vector3(-180,-270,0);
            m_Btn01.gameObject.transform.localPosition = new Vector3(-280,-270,0);
        }

        else if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW2)//台湾2版
        {
            // Same layout as the Japanese branch, except that 04 stays visible and takes the next
            // bottom-row slot at x = -380.
            m_Btn07.gameObject.SetActive(false);

            m_Btn03.gameObject.transform.localPosition = new Vector3(425,270,0);
            m_Btn05.gameObject.transform.localPosition = new Vector3(425,175,0);
            m_Btn09.gameObject.transform.localPosition = new Vector3(425,80,0);
            m_Btn12.gameObject.transform.localPosition = new Vector3(425,-15,0);
            m_Btn06.gameObject.transform.localPosition = new Vector3(425,-110,0);

            m_Btn08.gameObject.transform.localPosition = new Vector3(120,-270,0);
            m_Btn10.gameObject.transform.localPosition = new Vector3(20,-270,0);
            m_Btn11.gameObject.transform.localPosition = new Vector3(-80,-270,0);
            m_Btn02.gameObject.transform.localPosition = new Vector3(-180,-270,0);
            m_Btn01.gameObject.transform.localPosition = new Vector3(-280,-270,0);
            m_Btn04.gameObject.transform.localPosition = new Vector3(-380,-270,0);
        }

        else if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.CN)//中国
        {
            // Identical to the TW2 branch.
            m_Btn07.gameObject.SetActive(false);

            m_Btn03.gameObject.transform.localPosition = new Vector3(425,270,0);
            m_Btn05.gameObject.transform.localPosition = new Vector3(425,175,0);
            m_Btn09.gameObject.transform.localPosition = new Vector3(425,80,0);
            m_Btn12.gameObject.transform.localPosition = new Vector3(425,-15,0);
            m_Btn06.gameObject.transform.localPosition = new Vector3(425,-110,0);

            m_Btn08.gameObject.transform.localPosition = new Vector3(120,-270,0);
            m_Btn10.gameObject.transform.localPosition = new Vector3(20,-270,0);
            m_Btn11.gameObject.transform.localPosition = new Vector3(-80,-270,0);
            m_Btn02.gameObject.transform.localPosition = new Vector3(-180,-270,0);
            m_Btn01.gameObject.transform.localPosition = new Vector3(-280,-270,0);
            m_Btn04.gameObject.transform.localPosition = new Vector3(-380,-270,0);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// bPlay is passed unchanged to all twelve tweens, hidden ones included, and the flag is raised
    /// whatever the direction.
    /// </summary>
    public void Play(bool bPlay)
    {
        m_bIsPlaying = true;

        m_Btn01.Play(bPlay);
        m_Btn02.Play(bPlay);
        m_Btn03.Play(bPlay);
        m_Btn04.Play(bPlay);
        m_Btn05.Play(bPlay);
        m_Btn06.Play(bPlay);
        m_Btn07.Play(bPlay);
        m_Btn08.Play(bPlay);
        m_Btn09.Play(bPlay);
        m_Btn10.Play(bPlay);
        m_Btn11.Play(bPlay);
        m_Btn12.Play(bPlay);
    }
    //自己定义一个播放结束后回调的方法
    //这个方法填在编辑器动画后的方法框中
    void PlayEnd()
    {
        m_bIsPlaying = false;
    }
}
