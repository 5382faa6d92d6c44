/*
 * Plays a cut-in: two light bars tween, the god sprite slides in from the right, holds, then
 * slides out to the left, the bars play again, and the object calls m_EndShowDo and destroys
 * itself. Each step is started by a WaitSecond coroutine or by a method name set on a tween, and
 * Update keeps the clip area matched to the bars every frame.
 */
using System.Collections;
using UnityEngine;
/// <summary>
/// 触发神将动画的脚本类
/// </summary>
public class GodCutIn : MonoBehaviour
{
    public TweenPositionEx m_LightUp, m_LightDown, m_God;
    public UIPanel m_Panel;
    public GameObject m_StarBg;

    //神将入场延迟
    public float m_fDelayTimeEndGodIn = 0.2f;
    //神将展示时长
    public float m_GodShowTime = 0.5f;
    //神将移动时间
    public float m_GodMoveTime = 0.3f;
    //光移动时间
    public float m_fLightMoveTime = 0.2f;

    public GodCutIn.EndDo m_EndShowDo;

    public delegate void EndDo();

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The panel clip height and the star background's y scale follow the gap between the bars,
        // so a gap of 160 gives a y scale of 0.5.
        float height = m_LightUp.transform.localPosition.y - m_LightDown.transform.localPosition.y;
        m_Panel.clipRange = new Vector4(0,0,0, height);
        m_StarBg.transform.localScale = new Vector3(1, height/320f,1);
    }

    //神将登场动画

    public void Play()
    {

        m_LightUp.duration = m_fLightMoveTime;
        m_LightDown.duration = m_fLightMoveTime;

        m_LightUp.m_functionName = string.Empty;
        m_LightUp.Play(false);
        m_LightDown.Play(false);

        // Vibration is on unless the SPShock preference holds a value other than 1.
        if (PlayerPrefs.GetInt("SPShock", 1) == 1)
        {
            Handheld.Vibrate();
        }

        // The god starts entering halfway through the light movement, which is 0.1 s with the
        // default 0.2.
        StartCoroutine(WaitSecond(m_fLightMoveTime / 2, MoveGodIn));


    }


    void Open()
    {
        m_LightUp.m_functionName = string.Empty;
        m_LightUp.Play(true);
        m_LightDown.Play(true);
    }

    //神将走入
    void MoveGodIn()
    {
        m_God.m_from = new Vector3(1200f, -350, -5);
        m_God.m_to = new Vector3(0, -350, -5);
        m_God.duration = m_GodMoveTime;
        // Nothing shown calls WaitGodShow directly; this string names it as the step after the
        // entry.
        m_God.m_functionName = "WaitGodShow";
        m_God.Play(true);


    }
    //等待神将秀时长
    void WaitGodShow()
    {
        StartCoroutine(WaitSecond(m_GodShowTime, MoveGodOut));
    }
    //神将走出
    void MoveGodOut()
    {
        // The exit starts where the entry ended, and Open runs the bars again 0.2 s after the exit
        // begins.
        m_God.m_from = m_God.m_to;
        m_God.m_to = new Vector3(-1200f, -350, -5);
        m_God.m_functionName = "EndShowDo";
        m_God.Play(true);
        StartCoroutine(WaitSecond(0.2f, Open));
    }
    void EndShowDo()
    {
        // The callback runs before the object is destroyed.
        m_EndShowDo();
        Destroy(gameObject);
    }
    //延迟
    IEnumerator WaitSecond(float fSecond, EndDo EndDo)
    {
        yield return new WaitForSeconds(fSecond);
        if (EndDo != null)
        {
            EndDo();
        }
    }
}
