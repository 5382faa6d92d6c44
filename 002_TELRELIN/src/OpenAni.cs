/*
 * Plays an opening made of text labels and three pictures, then asks the login window to show
 * character creation. Each step ends by naming the next method, either through a NewLabelAni or,
 * when the label gets an empty name, through m_Pos.m_functionName. Every picture reuses the one
 * m_Pos and m_Scale tween pair, so each step overwrites their from, to and duration before
 * playing.
 */
using System.Collections;
using UnityEngine;

public class OpenAni : MonoBehaviour
{
    public LoginWnd m_LoginWnd;
    public TweenPositionEx m_Pos;
    public TweenScaleEx m_Scale;
    public UISprite m_Pic;

    // Use this for initialization
    private void Start()
    {
        OpStart();
    }

    public void OpStart()
    {
        // The picture stays hidden until Op1 turns it on.
        m_Pos.gameObject.SetActive(false);
        new NewLabelAni(this.gameObject, "Lable2", LabelAni.PositionType.LEFT, new Vector3(100f, 35f, 0f), 100, 36, TELRELIN.GameData._STRINGDATA_.GetString(5029u), 1.5f);
    }

    private void Lable2()
    {
        new NewLabelAni(this.gameObject, "Op1", LabelAni.PositionType.LEFT, new Vector3(170f, -50f, 0f), 100, 36, TELRELIN.GameData._STRINGDATA_.GetString(5030u), 1.5f);
    }

    private void Op1()
    {
        // The first picture slides from (480, -272) to the centre over 2.5 seconds while shrinking
        // from double size to normal.
        m_Pic.spriteName = "OP01";
        m_Pos.m_from = new Vector3(480f, -272f, 0f);
        m_Pos.m_to = Vector3.zero;
        m_Pos.duration = 2.5f;

        m_Scale.m_from = new Vector3(2f, 2f, 1f);
        m_Scale.m_to = new Vector3(1f, 1f, 1f);
        m_Scale.duration = 2.5f;

        m_Pos.gameObject.SetActive(true);
        m_Pos.Play(true);
        m_Scale.Play(true);

        new NewLabelAni(this.gameObject, "", LabelAni.PositionType.LEFT, new Vector3(-50f, 250f, 0f), 200, 36, TELRELIN.GameData._STRINGDATA_.GetString(5031u), 2.3f);
        // The label above is given an empty name, so this assignment is what makes Op2 the next
        // step.
        m_Pos.m_functionName = "Op2";
    }

    private void Op2()
    {
        // Stopped before its from, to and duration are overwritten for the next move.
        m_Scale.Stop();

        m_Pic.spriteName = "OP02";
        m_Pos.m_from = new Vector3(-480, 300f, 0f);
        m_Pos.m_to = new Vector3(-96f, -24f, 0f);
        m_Pos.duration = 2f;

        m_Scale.m_from = new Vector3(2f, 2f, 1f);
        m_Scale.m_to = new Vector3(1.2f, 1.2f, 1f);
        m_Scale.duration = 2f;

        m_Pos.Play(true);
        m_Scale.Play(true);

        new NewLabelAni(this.gameObject, "", LabelAni.PositionType.RIGHT, new Vector3(0f, -275f, 0f), 200, 36, TELRELIN.GameData._STRINGDATA_.GetString(5032u), 2.3f);
        m_Pos.m_functionName = "Op2_2";
    }

    private void Op2_2()
    {
        m_Scale.Stop();

        // Starts where Op2 ended, at (-96, -24) and scale 1.2, so the picture moves on to (0, 30)
        // and scale 1 in half a second without a jump.
        m_Pos.m_from = new Vector3(-96f, -24f, 0f);
        m_Pos.m_to = new Vector3(0f, 30f, 0f);
        m_Pos.duration = 0.5f;

        m_Scale.m_from = new Vector3(1.2f, 1.2f, 1f);
        m_Scale.m_to = new Vector3(1f, 1f, 1f);
        m_Scale.duration = 0.5f;

        m_Pos.Play(true);
        m_Scale.Play(true);

        m_Pos.m_functionName = "Label3";
    }

    private void Label3()
    {
        // The picture is hidden while the next two labels play.
        m_Pos.gameObject.SetActive(false);
        new NewLabelAni(this.gameObject, "Label4", LabelAni.PositionType.LEFT, new Vector3(100f, 5f, 0f), 100, 36, TELRELIN.GameData._STRINGDATA_.GetString(5033u), 1.5f);
    }

    private void Label4()
    {
        new NewLabelAni(this.gameObject, "OP3", LabelAni.PositionType.UP, new Vector3(-20f, -70f, 0f), 100, 36, TELRELIN.GameData._STRINGDATA_.GetString(5034u), 1.5f);
    }

    private void OP3()
    {
        m_Scale.Stop();
        // Turned back on because Label3 hid it.
        m_Pos.gameObject.SetActive(true);
        m_Pic.spriteName = "OP03";
        m_Pos.m_from = new Vector3(0f, 294f, 0f);
        m_Pos.m_to = new Vector3(0f, 22f, 0f);
        m_Pos.duration = 2f;

        m_Scale.m_from = new Vector3(2f, 2f, 1f);
        m_Scale.m_to = new Vector3(1f, 1f, 1f);
        m_Scale.duration = 2f;

        m_Pos.Play(true);
        m_Scale.Play(true);

        new NewLabelAni(this.gameObject, "", LabelAni.PositionType.UP, new Vector3(0f, -340f, 0f), 90, 36, TELRELIN.GameData._STRINGDATA_.GetString(5035u), 2f);
        m_Pos.m_functionName = "StartWait";
    }
    private void StartWait()
    {
        StartCoroutine(WaitTime());
    }

    IEnumerator WaitTime()
    {
        // Holds the last frame for 1.5 seconds before handing control to the login window.
        yield return new WaitForSeconds(1.5f);
        SendToLogin();
    }

    private void SendToLogin()
    {
        // DontRequireReceiver stops SendMessage from raising an error when the login window has no
        // method of that name.
        m_LoginWnd.SendMessage("showCreateCharacterArea", SendMessageOptions.DontRequireReceiver);
    }



}
