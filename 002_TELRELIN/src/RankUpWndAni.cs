/*
 * Runs three chained UI animation sequences for a rank-up window: a fold sequence started by Play,
 * a switch sequence started by ChangeSkillAni and a learn sequence started by LearnSkillAni. Each
 * tween's callWhenFinished holds the name of the next method, so the chain advances step by step
 * through tween completions. Midway, each chain notifies RankUpWnd and sets no further callback,
 * so its second half starts only when AlphaOver, NoShine or SwordUnShine is called. bIsPlaying
 * blocks new sequences until the last step of the running chain clears it. The tutorial tip is
 * hidden while a sequence runs, and Update separately restarts a button flash every 4.5 seconds.
 */
using UnityEngine;
using System.Collections;
using TELRELIN.Network.Protocols;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class RankUpWndAni : MonoBehaviour {

    public RankUpWnd m_RankUpWnd;
    public UISpriteAnimation m_BtnShine;
    public UISprite m_Sword;
    public UISprite m_SwordBox;
    public TweenPosition m_TweenSwordBox;
    public TweenAlpha m_Allshine;
    public UISprite m_CardShine;
    public UISprite m_CardAllShine;
    public TweenAlpha m_TweenCardAllShine;
    public TweenAlpha m_TweenTitleSkillShine;
    public TweenAlpha m_TweenSwordShine;
    public TweenAlpha m_TweenSwordBoxShine;

    public bool bIsPlaying = false;

    /// <summary>
    /// Name of the RankUpWnd method messaged after the last card shine frame; it is cleared once
    /// sent.
    /// </summary>
    string m_pAniOverFunctionName = String.Empty;    //动画播放完成的回调函数
    /// <summary>
    /// Name of the RankUpWnd method messaged when the burst tween in Shine finishes; it is cleared
    /// once sent.
    /// </summary>
    string m_pChangeInSwordData = String.Empty;      //改变阵容内武将的id

    /// <summary>
    /// Level time at which the button flash next restarts; starting at 0 makes the first Update
    /// fire it at once.
    /// </summary>
    float m_BtnShineTime = 0.0f;

	// Use this for initialization
	void Start () {
        //攻防数据的变化
        m_TweenSwordBox.duration = 0.01f;
        // The 0.01 s plays snap the tweens almost instantly into their resting state, and the
        // empty callback keeps this setup play from starting a chain step.
        m_TweenSwordBox.callWhenFinished = String.Empty;
        m_TweenSwordBox.Play(true);

        //光特效
        m_TweenSwordShine.duration = 0.01f;
        m_TweenSwordBoxShine.duration = 0.01f;

        m_TweenTitleSkillShine.duration = 0.01f;

        m_TweenSwordShine.Play(false);
        m_TweenSwordBoxShine.Play(false);

        m_TweenTitleSkillShine.Play(false);

        //卡牌卡牌背

        m_CardShine.spriteName = String.Empty;
        // Both card overlays start with no sprite, so they stay hidden until a sequence sets frame
        // names.
        m_CardAllShine.spriteName = String.Empty;
	}
	
	// Update is called once per frame
	void Update () {
        //按钮闪光
        if (Time.timeSinceLevelLoad > m_BtnShineTime)
        {
            // With a load time of 0 the flash fires at 0, 4.5, 9.0 and so on, whether or not the
            // previous run ended; BtnNoShine blanks the sprite when a run ends.
            m_BtnShineTime = Time.timeSinceLevelLoad + 4.5f;
            m_BtnShine.Reset();
            // Rewinds to frame 0 so each restart plays the whole flash.
            m_BtnShine.nSetmIndex = 0;
            m_BtnShine.isPlaying = true;
            m_BtnShine.mEndCallBack = BtnNoShine;
        }
	}

    //按钮闪光消失
    public void BtnNoShine(GameObject Obj)
    {
        m_BtnShine.GetComponent<UISprite>().spriteName = String.Empty;
    }

    //折叠阵法开始
    public void Play(string pAniOverFunctionName,string pChangeInSwordData)
    {
        // The tip is hidden even when the call is then rejected as busy; the running sequence
        // shows it again when it ends.
        if (MainScreenEx.m_MainScreenEx.m_TutorialWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_TutorialWnd.m_MainTip.gameObject.SetActive(false);
        }
        if (bIsPlaying)
        {
            return;
        }

        // Set before any tween starts so every entry point returns early until OnCardShine clears
        // it.
        bIsPlaying = true;
       
        m_pAniOverFunctionName = pAniOverFunctionName;
        m_pChangeInSwordData = pChangeInSwordData;

        m_Sword.spriteName = "Sword_SmallShine";
        m_SwordBox.spriteName = "SwordBox_SmallShine";

        // A 0.3 s reverse play of the box tween leads to Shine, then ChangeInSwordData, and there
        // the chain waits for AlphaOver.
        m_TweenSwordBox.callWhenFinished = "Shine";
        m_TweenSwordBox.duration = 0.3f;

        m_TweenSwordBox.Play(false);

        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.MAINCITY_CHANGEFAMATION);
    }

    //阵法弹开
    void Shine()
    {
        m_Sword.spriteName = "Sword_Shine";
        m_SwordBox.spriteName = "SwordBox_Shine";

        m_Allshine.callWhenFinished = "ChangeInSwordData";
        m_Allshine.Play(true);
    }

    //拆分武将位置
    void ChangeInSwordData()
    {
        // With DontRequireReceiver an empty or unknown name does nothing, and the chain still
        // waits for AlphaOver.
        m_RankUpWnd.SendMessage(m_pChangeInSwordData, gameObject, SendMessageOptions.DontRequireReceiver);
        m_pChangeInSwordData = String.Empty;
    }

    /// <summary>
    /// Second half of the fold: fades the burst out, plays the box tween forward for 0.3 s, then
    /// runs UnShine, CardAlphaOver, CardShine and OnCardShine.
    /// </summary>
    public void AlphaOver()
    {
        // The callback is cleared before reversing so the fade-out does not run ChangeInSwordData
        // again.
        m_Allshine.callWhenFinished = String.Empty;
        m_Allshine.Play(false);

        m_Sword.spriteName = "Sword_SmallShine";
        m_SwordBox.spriteName = "SwordBox_SmallShine";

        m_TweenSwordBox.callWhenFinished = "UnShine";
        m_TweenSwordBox.duration = 0.3f;
        m_TweenSwordBox.Play(true);
    }

    void UnShine()
    {
        m_Sword.spriteName = "Sword";
        m_SwordBox.spriteName = "SwordBox";

        m_CardAllShine.spriteName = "0";
        m_TweenCardAllShine.callWhenFinished = "CardAlphaOver";
        m_TweenCardAllShine.Play(true);
    }

    void CardAlphaOver()
    {
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.MANINCITY_FANCTIONOPEN);
        // The card face changes at the peak of the overlay, between its fade-in and its fade-out.
        m_RankUpWnd.SendMessage("ChangeCardFace", gameObject, SendMessageOptions.DontRequireReceiver);
        m_TweenCardAllShine.callWhenFinished = "CardShine";
        m_TweenCardAllShine.Play(false);
    }

    void CardShine()
    {
        m_CardAllShine.spriteName = String.Empty;

        StartCoroutine(OnCardShine());
    }

    IEnumerator OnCardShine()
    {
        // Frames "1" to "6" at 0.1 s each, about 0.6 s in all.
        for (int nCardName = 1; nCardName < 7; nCardName++)
        {
            m_CardShine.spriteName = nCardName.ToString();

            yield return new WaitForSeconds(0.1f);
        }

        m_CardShine.spriteName = String.Empty;

        // Final notification; bIsPlaying is released only after it, so a new sequence cannot start
        // first.
        m_RankUpWnd.SendMessage(m_pAniOverFunctionName, gameObject, SendMessageOptions.DontRequireReceiver);
        m_pAniOverFunctionName = String.Empty;

        bIsPlaying = false;

        if (MainScreenEx.m_MainScreenEx.m_TutorialWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_TutorialWnd.m_MainTip.gameObject.SetActive(true);
        }
    }

    //折叠阵法结束
    //-----------------------------------------------------------------------------

    //切换武将开始
    public void ChangeSkillAni()
    {
        // Switch sequence: OnShine, then SendMsg calls RankUpWnd.ChangeSkill and the chain waits;
        // NoShine resumes it through SwordBoxOpen and SwordBoxOpenOver.
        if (MainScreenEx.m_MainScreenEx.m_TutorialWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_TutorialWnd.m_MainTip.gameObject.SetActive(false);
        }
        if (bIsPlaying)
        {
            return;
        }
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.MAINCITY_CHANGEFAMATION);

        bIsPlaying = true;

        m_Sword.spriteName = "Sword_SmallShine";
        m_SwordBox.spriteName = "SwordBox_SmallShine";

        m_TweenSwordBox.callWhenFinished = "OnShine";
        m_TweenSwordBox.duration = 0.3f;

        m_TweenSwordBox.Play(false);
    }

    //阵法弹开
    void OnShine()
    {
        // Places the shine at the box tween's current x and y, with a fixed z of -12.
        m_TweenSwordBoxShine.transform.localPosition = new Vector3(m_TweenSwordBox.transform.localPosition.x, m_TweenSwordBox.transform.localPosition.y, -12.0f);

        // Only the box shine carries the callback; both shines use 0.2 s, so they end together.
        m_TweenSwordBoxShine.callWhenFinished = "SendMsg";

        m_TweenSwordShine.duration = 0.2f;
        m_TweenSwordBoxShine.duration = 0.2f;

        m_TweenSwordShine.Play(true);
        m_TweenSwordBoxShine.Play(true);
    }

    void SendMsg()
    {
        m_RankUpWnd.ChangeSkill();
    }

    public void NoShine()
    {
        // Reverses both shines; when they end, the box tween plays forward for 0.3 s and
        // SwordBoxOpenOver ends the sequence.
        m_TweenSwordBoxShine.callWhenFinished = "SwordBoxOpen";

        m_TweenSwordShine.duration = 0.2f;
        m_TweenSwordBoxShine.duration = 0.2f;

        m_TweenSwordShine.Play(false);
        m_TweenSwordBoxShine.Play(false);
    }

    void SwordBoxOpen()
    {
        m_TweenSwordBox.callWhenFinished = "SwordBoxOpenOver";
        m_TweenSwordBox.duration = 0.3f;
        m_TweenSwordBox.Play(true);
    }

    void SwordBoxOpenOver()
    {
        // Aligns the shine again, because the box has moved since OnShine.
        m_TweenSwordBoxShine.transform.localPosition = new Vector3(m_TweenSwordBox.transform.localPosition.x, m_TweenSwordBox.transform.localPosition.y, -12.0f);

        m_Sword.spriteName = "Sword";
        m_SwordBox.spriteName = "SwordBox";
        bIsPlaying = false;

        if (MainScreenEx.m_MainScreenEx.m_TutorialWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_TutorialWnd.m_MainTip.gameObject.SetActive(true);
        }
    }


    //切换武将完成
    //-----------------------------------------------------------------------------
    //学习武将开始

    public void LearnSkillAni()
    {
        // Learn sequence: three 0.2 s fade-ins, with the title tween leading to SwordShineOver and
        // RankUpWnd.LearnSkill; SwordUnShine resumes it, and SwordUnShineOver ends it.
        if (MainScreenEx.m_MainScreenEx.m_TutorialWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_TutorialWnd.m_MainTip.gameObject.SetActive(false);
        }
        if (bIsPlaying)
        {
            return;
        }

        bIsPlaying = true;
        m_TweenSwordShine.duration = 0.2f;
        m_TweenSwordBoxShine.duration = 0.2f;

        m_TweenTitleSkillShine.duration = 0.2f;

        m_TweenTitleSkillShine.callWhenFinished = "SwordShineOver";

        m_TweenSwordShine.Play(true);
        m_TweenSwordBoxShine.Play(true);

        m_TweenTitleSkillShine.Play(true);

        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.MANINCITY_FANCTIONOPEN);
    }


    void SwordShineOver()
    {
        m_RankUpWnd.LearnSkill();
    }

    public void SwordUnShine()
    {
        m_TweenSwordShine.duration = 0.2f;
        m_TweenSwordBoxShine.duration = 0.2f;

        m_TweenTitleSkillShine.duration = 0.2f;

        // The title tween alone carries the callback, so SwordUnShineOver runs when the three
        // equal 0.2 s fade-outs end.
        m_TweenTitleSkillShine.callWhenFinished = "SwordUnShineOver";

        m_TweenSwordShine.Play(false);
        m_TweenSwordBoxShine.Play(false);

        m_TweenTitleSkillShine.Play(false);
    }

    void SwordUnShineOver()
    {
        // Releases the guard and shows the tip again, ending the learn sequence.
        bIsPlaying = false;

        if (MainScreenEx.m_MainScreenEx.m_TutorialWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_TutorialWnd.m_MainTip.gameObject.SetActive(true);
        }
    }
}
