/*
 * Drives a wandering hero sprite on the adventure screen as a chain of position tweens. Each step
 * sets the body's animation prefix, its from and to points and a duration, then names the next
 * step in callWhenFinished. That is how Run, Wait, Dig and their friend variants cycle with no
 * central loop. Update mirrors the body sprite onto the shadow, refreshes the AP tip and pops
 * collected item IDs one at a time. Clicks either play a hold or send requests with callbacks
 * (RecoverAP, GetItem, GetPushItem) that reset the state and interrupt the cycle with a hold or
 * attack animation. Go must run before SetTipPos, which starts the first tween.
 */
using System;
using System.Collections.Generic;
using FY;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;

public class AdvantureHero : MonoBehaviour
{
    public UISprite m_Body;             //主体图 身上渲染图
    public UISprite m_Shadow;           //影子
    public float m_fMoveSpeed;          //移动速度
    public UISprite m_Tip;              //气泡提示
    public _HERODATA_ HeroData;         //英雄配置信息
    public DB_HERO_DATA m_HeroDBData;   //英雄真实信息
    public DB_ADVANTUREAP_DATA m_AP;    //英雄Ap信息
    public int m_Times;                 //挖土次数记录
    /// <summary>
    /// Only the sign matters in ClickFriend: a value above zero sends the AP push request, and zero
    /// or below sends the item push request.
    /// </summary>
    public int m_nPushFriendGetWhat;    //0 item 1 ap

    public TweenPosition m_BodyTweenPos;//主体移动脚本
    public float m_XRange;              //活动范围
    public float m_YRange;
    public float m_XOffset;
    public float m_YOffset;

    /// <summary>
    /// Set by Dig and cleared only by GetItem and RecoverAP. While it is set, ClickHero sends the
    /// collect request and Wait lets m_Times fall below zero.
    /// </summary>
    private bool m_bGetItem;            //是否挖到恢复道具
    private bool m_bShowGetItem;        //是否显示获得道具
    private bool m_bShowGetPushItem;
    private DateTime m_ShowItemTime;    //显示时间
    private int m_nIndex;               //显示索引
    /// <summary>
    /// Starts empty so that Update's length check ends the display loop before any items are
    /// collected.
    /// </summary>
    private uint[] m_NewGetIDs = new uint[] { };        //获得道具ID
    /// <summary>
    /// Filled by SetTipPos. Until then GetRandomV3 shrinks the area by zero, so the body can reach
    /// the edge.
    /// </summary>
    private float m_fBodyX;             //身体渲染图宽一半
    private float m_fBodyY;             //身体渲染图高一半
    /// <summary>
    /// Countdown for repeating the attack animation: each pass through BeAtk(GameObject) lowers it
    /// by one, and at zero the next end callback is Run.
    /// </summary>
    private int m_nAtkTimes;            //攻击我次数
    /// <summary>
    /// Set once the first push request is sent. Later clicks only replay the push hold.
    /// </summary>
    private bool bFriendPush;

    private string m_pCallWhenFinish;
    public EndCall m_EndCall;
    /// <summary>
    /// Tick deadline for the next AP tip check in Update. Setting it to zero forces a check on the
    /// next frame.
    /// </summary>
    private long lUadateApTime;

    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// Only stores the step name. SetTipPos later hands it to the tween, so this must be called
    /// first.
    /// </summary>
    public void Go(string pCallWhenFinish)
    {
        m_pCallWhenFinish = pCallWhenFinish;
    }

    private void SetFrom()
    {
        m_BodyTweenPos.from = GetRandomV3();
    }
    private void SetTo()
    {
        m_BodyTweenPos.to = GetRandomV3();
    }

    /// <summary>
    /// The sizes must be measured before SetFrom and SetTo, because GetRandomV3 shrinks the area by
    /// half the body size. The tip sits 10 units above the body's height, scaled by the parent, and
    /// one unit forward in z.
    /// </summary>
    public void SetTipPos()
    {
        m_Tip.transform.localPosition = new Vector3(0, m_Body.GetSpriteScale.height * m_Body.transform.parent.localScale.y + 10, -1);
        m_fBodyX = Math.Abs(m_Body.GetSpriteScale.width);
        m_fBodyY = Math.Abs(m_Body.GetSpriteScale.height);
        m_Body.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "r";
        SetFrom();
        SetTo();
        SetDurationAndFaceTo();
        m_BodyTweenPos.callWhenFinished = m_pCallWhenFinish;
        m_BodyTweenPos.Reset();
        m_BodyTweenPos.Play(true);
    }


    /// <summary>
    /// Example: from (0,0) to (30,40) gives fx = -30, so the body turns 180 degrees on Y. With
    /// m_fMoveSpeed 100 the duration is 50 / 100 = 0.5 s.
    /// </summary>
    private void SetDurationAndFaceTo()
    {
        float fx = m_BodyTweenPos.from.x - m_BodyTweenPos.to.x;
        float fy = m_BodyTweenPos.from.y - m_BodyTweenPos.to.y;
        if (fx >= 0)
        {
            m_Body.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        else
        {
            m_Body.transform.eulerAngles = new Vector3(0, 180, 0);
        }
        // Copies the body's rotation so the shadow flips with it.
        m_Shadow.transform.localEulerAngles = m_Body.transform.localEulerAngles;
        m_BodyTweenPos.duration = (float)(Math.Sqrt(fx * fx + fy * fy) / m_fMoveSpeed); //确定距离  
    }

    public void NoTip()
    {
        m_Tip.spriteName = string.Empty;
    }

    public void NoAPTip()
    {
        m_Tip.spriteName = "NoAP";
    }

    public void GetItemTip()
    {
        m_Tip.spriteName = "GetItem";
    }


    /// <summary>
    /// Holds for 5 s and chooses the next step from m_Times. Example with m_Times = 2: the first
    /// Wait leaves 1 and runs, and the next leaves 0 and digs if the hero has AP. After Dig sets
    /// m_bGetItem, the following Wait drops to -1 and keeps it there, so the hero only runs and
    /// waits until the item is collected.
    /// </summary>
    private void Wait()
    {
        m_Times--;
        m_Body.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "w";
        // Setting from equal to to makes the tween stand still at the last destination for the
        // whole wait.
        m_BodyTweenPos.from = m_BodyTweenPos.to;
        m_BodyTweenPos.duration = 5;
        // Clamped only while nothing is dug, so a hero without AP rechecks on every wait and digs
        // as soon as AP is available.
        if (m_Times < 0 && (!m_bGetItem))
            m_Times = 0;
        if (m_Times == 0 && GData.PlayerParams.GetAndSetNowHeroAp(((_GAMEDATA_<_HERODATA_>)HeroData).id) > 0)//如果次数用完，并且有AP 开始挖宝去
        {
            m_BodyTweenPos.callWhenFinished = "Dig";
        }
        else
        {
            m_BodyTweenPos.callWhenFinished = "Run";
        }
        m_BodyTweenPos.Reset();
        m_BodyTweenPos.Play(true);
    }

    /// <summary>
    /// The same 5 s hold as Wait, but with no counter and no digging; it always returns to
    /// RunFriend.
    /// </summary>
    private void WaitFriend()
    {
        m_Body.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "w";
        m_BodyTweenPos.from = m_BodyTweenPos.to;
        m_BodyTweenPos.duration = 5;
        m_BodyTweenPos.callWhenFinished = "RunFriend";
        m_BodyTweenPos.Reset();
        m_BodyTweenPos.Play(true);
    }

    /// <summary>
    /// Leaves from and to unchanged, so the hero stays at the wait position for 1 s before running.
    /// Setting m_bGetItem is what makes ClickHero request the item later.
    /// </summary>
    private void Dig()
    {
        m_bGetItem = true;
        m_Body.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "c";
        m_BodyTweenPos.duration = 1;
        m_BodyTweenPos.callWhenFinished = "Run";
        m_BodyTweenPos.Reset();
        m_BodyTweenPos.Play(true);
        GetItemTip();
    }

    /// <summary>
    /// Starts from the previous destination, which Wait copied into from, and picks a new random
    /// one.
    /// </summary>
    private void Run()
    {
        m_Body.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "r";
        SetTo();
        SetDurationAndFaceTo();
        m_BodyTweenPos.callWhenFinished = "Wait";
        m_BodyTweenPos.Reset();
        m_BodyTweenPos.Play(true);
    }

    private void RunFriend()
    {
        m_Body.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "r";
        SetTo();
        SetDurationAndFaceTo();
        m_BodyTweenPos.callWhenFinished = "WaitFriend";
        m_BodyTweenPos.Reset();
        m_BodyTweenPos.Play(true);
    }

    /// <summary>
    /// Used as the sprite-animation end callback after BeAtk. Unlike Run, it turns looping and
    /// playback back on, which BeAtk had switched off.
    /// </summary>
    private void Run(GameObject Obj)
    {
        m_Body.GetComponent<UISpriteAnimation>().loop = true;
        m_Body.GetComponent<UISpriteAnimation>().isPlaying = true;
        m_Body.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "r";
        SetTo();
        SetDurationAndFaceTo();
        m_BodyTweenPos.callWhenFinished = "Wait";
        m_BodyTweenPos.Reset();
        m_BodyTweenPos.Play(true);
    }


    private Vector3 GetRandomV3()
    {
        // Each axis is drawn inside the range shrunk by half the body size, then shifted by the
        // offset. Example: m_XRange 200 and body width 60 give x in [-170, 170] before m_XOffset
        // is subtracted. The z value comes from the hero's Flag() and does not vary between calls.
        return new Vector3(TELRELIN.Utility.GetRandomFloat(-1 * m_XRange + m_fBodyX / 2, m_XRange - m_fBodyX / 2) - m_XOffset, TELRELIN.Utility.GetRandomFloat(-1 * m_YRange + m_fBodyY / 2, m_YRange - m_fBodyY / 2) - m_YOffset, ((long)m_HeroDBData.Flag() - 18) * 3);
    }
    // Update is called once per frame
    void Update()
    {
        // Runs every frame so the shadow always shows the body's current animation frame.
        m_Shadow.spriteName = m_Body.spriteName;
        if (m_AP != null && HeroData != null)//AP刷新
        {
            // The AP tip is reconsidered only after the tick deadline passes and the stored AP
            // time lies in the past.
            if (lUadateApTime < DateTime.Now.Ticks)
            {
                if (m_AP.lAdvantureAP < DateTime.Now.Ticks)
                {
                    // Remainder of the gap against a 30-minute interval. When it is exactly zero,
                    // the next check is set a full 30 minutes ahead.
                    long time = (m_AP.lAdvantureAP - DateTime.Now.Ticks) % (30 * TimeSpan.TicksPerMinute);
                    if (time > 0)
                    {
                        lUadateApTime = DateTime.Now.Ticks + time;
                    }
                    else if (time == 0)
                    {
                        lUadateApTime = DateTime.Now.Ticks + 30 * TimeSpan.TicksPerMinute;
                    }

                    if (GData.PlayerParams.GetAndSetNowHeroAp(m_AP.uID) > 0)
                    {
                        // A dug-item tip survives; any other tip is cleared once AP is available.
                        if (m_Tip.spriteName != "GetItem")
                        {
                            NoTip();
                        }
                    }
                    else
                    {
                        NoAPTip();
                    }
                }
            }
        }



        // Pops one ShowAdvantureItem per ID every 0.1 s toward the item button, starting at
        // m_nIndex. Reaching the end of the array clears the flag and returns for this frame.
        if (m_bShowGetItem)
        {
            if (m_NewGetIDs.Length <= m_nIndex)
            {
                m_bShowGetItem = false;
                return;
            }
            if (m_ShowItemTime < DateTime.Now)
            {
                new ShowAdvantureItem(this.transform.localPosition, m_NewGetIDs[m_nIndex], MainScreenEx.m_MainScreenEx.m_MainScreen.m_ItemBtn);
                m_nIndex++;
                m_ShowItemTime = DateTime.Now.AddSeconds(0.1f);
            }
        }


        // Same pacing as above, but the items fly to the friend window's push display.
        if (m_bShowGetPushItem)
        {
            if (m_NewGetIDs.Length <= m_nIndex)
            {
                m_bShowGetPushItem = false;
                return;
            }
            if (m_ShowItemTime < DateTime.Now)
            {
                new ShowAdvantureItem(this.transform.localPosition, m_NewGetIDs[m_nIndex], MainScreenEx.m_MainScreenEx.m_FriendWnd.m_PushShow);
                m_nIndex++;
                m_ShowItemTime = DateTime.Now.AddSeconds(0.1f);
            }
        }
    }

    /// <summary>
    /// Sets how many Wait steps pass before the next dig check. It is rolled again after every
    /// collect and every AP recovery.
    /// </summary>
    public void Ini()
    {
        m_Times = TELRELIN.Utility.GetRandomInt(1, 10);
    }

    /// <summary>
    /// Holds the body in place with the "h" prefix for fTime seconds, then resumes Run when m_AP is
    /// set, or RunFriend when it is null.
    /// </summary>
    private void BePush(float fTime)
    {
        m_Body.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "h";
        m_BodyTweenPos.from = this.transform.localPosition;
        m_BodyTweenPos.to = this.transform.localPosition;
        m_BodyTweenPos.duration = fTime;
        if (m_AP != null)
            m_BodyTweenPos.callWhenFinished = "Run";
        else
            m_BodyTweenPos.callWhenFinished = "RunFriend";
        m_BodyTweenPos.Reset();
        m_BodyTweenPos.Play(true);
    }

    private void BePushFriend()
    {
        m_Body.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "h";
        m_BodyTweenPos.from = this.transform.localPosition;
        m_BodyTweenPos.to = this.transform.localPosition;
        m_BodyTweenPos.duration = 1;
        m_BodyTweenPos.callWhenFinished = "RunFriend";
        m_BodyTweenPos.Reset();
        m_BodyTweenPos.Play(true);
    }

    /// <summary>
    /// Restarts the sprite animation from its first frame as a one-shot, with the end callback
    /// chosen by m_nAtkTimes. The 5 s tween only pins the body and chains nothing, so the sprite
    /// callbacks decide when running resumes.
    /// </summary>
    private void BeAtk()
    {
        m_Body.GetComponent<UISpriteAnimation>().mEndCallBack = null;
        m_Body.GetComponent<UISpriteAnimation>().isPlaying = false;
        m_Body.GetComponent<UISpriteAnimation>().loop = false;
        m_Body.spriteName = HeroData.pHeroPicSprite + "a01";
        m_Body.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "a";
        if (m_nAtkTimes == 0)
            m_Body.GetComponent<UISpriteAnimation>().mEndCallBack = Run;
        else
            m_Body.GetComponent<UISpriteAnimation>().mEndCallBack = BeAtk;
        m_Body.GetComponent<UISpriteAnimation>().isPlaying = true;
        m_BodyTweenPos.from = this.transform.localPosition;
        m_BodyTweenPos.to = this.transform.localPosition;
        m_BodyTweenPos.duration = 5;
        m_BodyTweenPos.callWhenFinished = string.Empty;
        m_BodyTweenPos.Reset();
        m_BodyTweenPos.Play(true);
    }
    /// <summary>
    /// Example from RecoverAP: m_nAtkTimes = 1, so BeAtk registers BeAtk as the end callback. When
    /// that pass ends, this overload lowers the count to 0, registers Run and replays the frames
    /// once more, after which Run(GameObject) restarts movement.
    /// </summary>
    private void BeAtk(GameObject Obj)
    {
        m_nAtkTimes--;
        m_Body.GetComponent<UISpriteAnimation>().mEndCallBack = null;
        if (m_nAtkTimes == 0)
            m_Body.GetComponent<UISpriteAnimation>().mEndCallBack = Run;
        else
            m_Body.GetComponent<UISpriteAnimation>().mEndCallBack = BeAtk;
        m_Body.spriteName = HeroData.pHeroPicSprite + "a01";
        m_Body.GetComponent<UISpriteAnimation>().isPlaying = true;
        m_BodyTweenPos.from = this.transform.localPosition;
        m_BodyTweenPos.to = this.transform.localPosition;
    }


    /// <summary>
    /// Only the first click sends a push request. bFriendPush is set right after sending, before
    /// any reply, so later clicks only play BePushFriend. Both request types use GetPushItem as
    /// their callback.
    /// </summary>
    public void ClickFriend(GameObject Obj)//点击好友触发 推图
    {
        //播放音效
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_ADVENTURE_GET);
        if (bFriendPush)
        {
            BePushFriend();
            return;
        }
        // With no push attempts left, this shows a message, sends nothing and leaves bFriendPush
        // unset.
        if (GData.PlayerParams.m_cPushTimes <= 0)
        {
            new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(3511).pString, null, null, string.Empty, string.Empty);
            return;
        }
        if (m_nPushFriendGetWhat > 0)
        {
            C2M_PushAdvantureAP send = new C2M_PushAdvantureAP();
            send.FriendHeroData = m_HeroDBData;
            send.login_id = GData.m_lLoginID;
            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(send, GetPushItem, Loading.LoadingType.SimpleLoading, false);
        }
        else
        {
            C2M_PushItem send = new C2M_PushItem();
            send.FriendHeroData = m_HeroDBData;
            send.login_id = GData.m_lLoginID;
            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(send, GetPushItem, Loading.LoadingType.SimpleLoading, false);
        }
        bFriendPush = true;
    }

    public void ClickHero(GameObject Obj)
    {
        // Priority: with no AP, request recovery (callback RecoverAP). Otherwise, with a dug item,
        // request it (callback GetItem). Otherwise just play a 1 s push hold.
        if (GData.PlayerParams.GetAndSetNowHeroAp(((_GAMEDATA_<_HERODATA_>)HeroData).id) <= 0)
        {
            //播放音效
            MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_AD_DEATH);
            C2M_RecoverAdvantureAP send = new C2M_RecoverAdvantureAP();
            send.uHeroID = ((_GAMEDATA_<_HERODATA_>)HeroData).id;
            send.login_id = GData.m_lLoginID;
            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(send, RecoverAP, Loading.LoadingType.SimpleLoading, false);
            return;
        }
        if (m_bGetItem)
        {
            //播放音效
            MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_ADVENTURE_GET);
            C2M_GetAdvantureItem send = new C2M_GetAdvantureItem();
            send.login_id = GData.m_lLoginID;
            send.uHeroID = ((_GAMEDATA_<_HERODATA_>)HeroData).id;
            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(send, GetItem, Loading.LoadingType.SimpleLoading, false);
        }
        else
        {
            //播放音效
            MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_ADVENTURE_GET);
            BePush(1);
        }
    }

    /// <summary>
    /// Zeroes the AP deadline so Update rechecks at once, drops any dug item, rolls a new count and
    /// plays the attack sequence with m_nAtkTimes = 1.
    /// </summary>
    public void RecoverAP()
    {
        // TryGetValue overwrites m_AP even on a miss; in that case it becomes null.
        GData.PlayerParams.m_AdvantureAPData.TryGetValue(m_AP.uID, out m_AP);
        lUadateApTime = 0L;
        m_ShowItemTime = DateTime.Now;
        m_bGetItem = false;
        Ini();
        m_Body.GetComponent<UISpriteAnimation>().mEndCallBack = null;
        m_Body.GetComponent<UISpriteAnimation>().isPlaying = false;
        // Resets the animation to its first frame before BeAtk restarts it.
        m_Body.GetComponent<UISpriteAnimation>().nSetmIndex = 0;
        m_nAtkTimes = 1;
        BeAtk();
        NoTip();
    }

    /// <summary>
    /// Example: 5 collected IDs give a hold of 0.1 × 5 + 1 = 1.5 s, while Update spends about 0.5 s
    /// popping them.
    /// </summary>
    public void GetItem()
    {
        GData.PlayerParams.m_AdvantureAPData.TryGetValue(m_AP.uID, out m_AP);
        lUadateApTime = 0L;
        m_ShowItemTime = DateTime.Now;
        GData.PlayerParams.m_AdvantureItems.TryGetValue(m_AP.uID, out m_NewGetIDs);
        // The entry is removed after copying, so the shared dictionary no longer holds these IDs.
        GData.PlayerParams.m_AdvantureItems.Remove(m_AP.uID);
        m_nIndex = 0;
        m_bShowGetItem = true;
        m_bGetItem = false;
        Ini();
        BePush(0.1f * m_NewGetIDs.Length + 1);
        NoTip();
        // Collecting can leave the hero without AP; in that case the no-AP tip replaces the tip
        // just cleared.
        if (GData.PlayerParams.GetAndSetNowHeroAp(m_AP.uID) <= 0)
        {
            NoAPTip();
        }
    }
    /// <summary>
    /// Copies the shared push-item list and then clears it. The hold time follows the same rule as
    /// GetItem: 0.1 s per item plus 1 s.
    /// </summary>
    public void GetPushItem()
    {
        m_ShowItemTime = DateTime.Now;
        m_NewGetIDs = GData.PlayerParams.m_PushFriendItems.ToArray();
        GData.PlayerParams.m_PushFriendItems.Clear();
        m_nIndex = 0;
        m_bShowGetPushItem = true;
        BePush(0.1f * m_NewGetIDs.Length + 1);
        NoTip();
    }

    public delegate void EndCall();
}
