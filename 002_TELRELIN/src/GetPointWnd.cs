/*
 * Shows three reward boxes (bronze, silver and gold) from the player's save-point data and lets
 * each be claimed once per server day. ObjShow(true) hides the contents and plays m_TweenPos; its
 * step chain of UpEffect, DownEffect and EffectEnd ends by calling UpdateData and revealing the
 * contents. Clicking a box that has claims left, when CheckCanGet allows it, posts
 * C2M_GetSavePoint with that box's position. BoxEffect shows the gain and refreshes the display.
 * Clicking a box with no claims left plays a hero animation under m_Cover instead. Positions run
 * bronze 0 (cGetPoint1), silver 1 (cGetPoint2) and gold 2 (cGetPoint3).
 */
using UnityEngine;
using System.Collections;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using TELRELIN.GameData;

public class GetPointWnd : MonoBehaviour
{
    public TweenPositionEx m_TweenPos;
    public GameObject m_AllObj;
    public GameObject m_GoldBox;
    public GameObject m_SilverBox;
    public GameObject m_BronzeBox;
    public UILabel m_GoldNumber;
    public UILabel m_SilverNumber;
    public UILabel m_BronzeNumber;
    public UILabel m_GoldTip;
    public UILabel m_SilverTip;
    public UILabel m_BronzeTip;
    public UISprite m_Hero;
    public TweenPositionEx m_BigHero;
    public GameObject m_TalkBox;
    /// <summary>
    /// Activated by AttackEffect and hidden again by HeroEffectEnd or EffectEnd.
    /// </summary>
    public GameObject m_Cover;

    void Awake()
    {
        UIEventListener.Get(m_GoldBox).onClick = ClickGoldBox;
        UIEventListener.Get(m_SilverBox).onClick = ClickSilverBox;
        UIEventListener.Get(m_BronzeBox).onClick = ClickBronzeBox;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    /// <summary>
    /// Moves the panel from 0 to -100 on x over 0.15 s and stores DownEffect as the next step's
    /// name.
    /// </summary>
    void UpEffect()
    {
        m_TweenPos.m_from = new Vector3(0f, 0f, 0f);
        m_TweenPos.m_to = new Vector3(-100f, 0f, 0f);
        m_TweenPos.duration = 0.15f;
        m_TweenPos.m_functionName = "DownEffect";
        m_TweenPos.Play(true);
    }

    /// <summary>
    /// Plays the same tween in reverse, back toward 0, with EffectEnd stored as the next step.
    /// </summary>
    void DownEffect()
    {
        m_TweenPos.m_functionName = "EffectEnd";
        m_TweenPos.Play(false);
    }

    /// <summary>
    /// Refreshes and reveals the contents, then restores the tween to a 0.3 s slide in from -1000
    /// with UpEffect as the next step, so the next ObjShow(true) runs the same sequence again.
    /// </summary>
    void EffectEnd()
    {
        UpdateData();
        m_Cover.SetActive(false);
        m_AllObj.SetActive(true);
        m_TweenPos.m_from = new Vector3(-1000f, 0f, 0f);
        m_TweenPos.m_to = new Vector3(0f, 0f, 0f);
        m_TweenPos.duration = 0.3f;
        m_TweenPos.m_functionName = "UpEffect";
    }

    public void UpdateData()
    {
        DB_SAVEPOINT_DATA SavePointData = null;
        SavePointData = GData.PlayerParams.m_SavePointData;

        // With no save data, the labels and boxes keep their previous state.
        if (SavePointData == null)
        {
            return;
        }
        m_GoldNumber.text = SavePointData.cGetPoint3.ToString();
        m_SilverNumber.text = SavePointData.cGetPoint2.ToString();
        m_BronzeNumber.text = SavePointData.cGetPoint1.ToString();

        // Each box follows the same rule. With no claims left, only the tip changes and the box's
        // active state is left as it was. With claims left, the box is shown when CheckCanGet
        // allows a claim today and hidden otherwise.
        if (SavePointData.cGetPoint1 <= 0)
        {
            m_BronzeTip.text = _STRINGDATA_.GetString(4518u);
        }
        else
        {
            if (CheckCanGet(SavePointData.lGetPoint1Time))
            {
                m_BronzeTip.text = _STRINGDATA_.GetString(4520u);
                m_BronzeBox.SetActive(true);
            }
            else
            {
                m_BronzeTip.text = _STRINGDATA_.GetString(4516u);
                m_BronzeBox.SetActive(false);
            }
        }

        if (SavePointData.cGetPoint2 <= 0)
        {
            m_SilverTip.text = _STRINGDATA_.GetString(4518u);
        }
        else
        {
            if (CheckCanGet(SavePointData.lGetPoint2Time))
            {
                m_SilverTip.text = _STRINGDATA_.GetString(4520u);
                m_SilverBox.SetActive(true);
            }
            else
            {
                m_SilverTip.text = _STRINGDATA_.GetString(4516u);
                m_SilverBox.SetActive(false);
            }
        }

        if (SavePointData.cGetPoint3 <= 0)
        {
            m_GoldTip.text = _STRINGDATA_.GetString(4518u);
        }
        else
        {
            if (CheckCanGet(SavePointData.lGetPoint3Time))
            {
                m_GoldTip.text = _STRINGDATA_.GetString(4520u);
                m_GoldBox.SetActive(true);
            }
            else
            {
                m_GoldTip.text = _STRINGDATA_.GetString(4516u);
                m_GoldBox.SetActive(false);
            }
        }
        // Clears any talk box or big hero left over from AttackEffect.
        m_TalkBox.SetActive(false);
        m_BigHero.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns true for a time of 0 or when the server date falls in a later year, or on a later
    /// day of the year, than the stored time. The server clock is the local DateTime.Now ticks plus
    /// the lServerTime offset. Example: stored day 120 and server day 120 of the same year give a
    /// difference of 0, so the result is false; server day 121 gives 1, so it is true.
    /// </summary>
    bool CheckCanGet(long lTime)
    {
        if (lTime == 0)
        {
            return true;
        }

        System.DateTime PointData = new System.DateTime(lTime);
        System.DateTime ServerData = new System.DateTime(System.DateTime.Now.Ticks + GData.PlayerParams.m_SelfData.lServerTime);
        if (ServerData.Year > PointData.Year)
        {
            return true;
        }

        if (ServerData.DayOfYear - PointData.DayOfYear < 1)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Gold uses cGetPoint3 and lGetPoint3Time and sends position 2. With no claims left it plays
    /// AttackEffect; with a claim already taken today it shows the wait tip.
    /// </summary>
    void ClickGoldBox(GameObject Obj)
    {
        if (GData.PlayerParams.m_SavePointData.cGetPoint3 <= 0)
        {
            AttackEffect();
        }
        else
        {
            if (CheckCanGet(GData.PlayerParams.m_SavePointData.lGetPoint3Time))
            {
                C2M_GetSavePoint GoldPoint = new C2M_GetSavePoint();
                GoldPoint.cPosition = 2;
                GoldPoint.login_id = GData.m_lLoginID;
                // Nothing changes locally after posting; the display changes only through
                // BoxEffect or UpdateData.
                NetworkTask.PostPacket(GoldPoint);
            }
            else
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(4516u), null, null, string.Empty, string.Empty);
            }
        }
    }

    /// <summary>
    /// Same as ClickGoldBox for silver: cGetPoint2, lGetPoint2Time and position 1.
    /// </summary>
    void ClickSilverBox(GameObject Obj)
    {
        if (GData.PlayerParams.m_SavePointData.cGetPoint2 <= 0)
        {
            AttackEffect();
        }
        else
        {
            if (CheckCanGet(GData.PlayerParams.m_SavePointData.lGetPoint2Time))
            {
                C2M_GetSavePoint SilverPoint = new C2M_GetSavePoint();
                SilverPoint.cPosition = 1;
                SilverPoint.login_id = GData.m_lLoginID;
                NetworkTask.PostPacket(SilverPoint);
            }
            else
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(4516u), null, null, string.Empty, string.Empty);
            }
        }
    }

    /// <summary>
    /// Same as ClickGoldBox for bronze: cGetPoint1, lGetPoint1Time and position 0.
    /// </summary>
    void ClickBronzeBox(GameObject Obj)
    {
        if (GData.PlayerParams.m_SavePointData.cGetPoint1 <= 0)
        {
            AttackEffect();
        }
        else
        {
            if (CheckCanGet(GData.PlayerParams.m_SavePointData.lGetPoint1Time))
            {
                C2M_GetSavePoint BronzePoint = new C2M_GetSavePoint();
                BronzePoint.cPosition = 0;
                BronzePoint.login_id = GData.m_lLoginID;
                NetworkTask.PostPacket(BronzePoint);
            }
            else
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(4516u), null, null, string.Empty, string.Empty);
            }
        }
    }

    /// <summary>
    /// Starts a chain. The hero sprite plays the "7a" frames once, and its end callback
    /// BigHeroEffectIn slides the big hero in. BigHeroEffectEnd then shows the talk box for one
    /// second. After that the big hero tweens back, and HeroEffectEnd drops the cover.
    /// </summary>
    public void AttackEffect()
    {
        m_Cover.SetActive(true);
        m_Hero.GetComponent<UISpriteAnimation>().Reset();
        m_Hero.GetComponent<UISpriteAnimation>().namePrefix = "7a";
        m_Hero.GetComponent<UISpriteAnimation>().loop = false;
        m_Hero.GetComponent<UISpriteAnimation>().mEndCallBack = BigHeroEffectIn;
        m_Hero.GetComponent<UISpriteAnimation>().enabled = true;
        m_Hero.GetComponent<UISpriteAnimation>().isPlaying = true;
    }

    void BigHeroEffectIn(GameObject Obj)
    {
        m_BigHero.m_functionName = "BigHeroEffectEnd";
        // Placed at x -1000 before playing forward, so every run starts from the same spot.
        m_BigHero.transform.localPosition = new Vector3(-1000f, 0f, -50f);
        m_BigHero.gameObject.SetActive(true);
        m_BigHero.Play(true);
    }

    void BigHeroEffectEnd()
    {
        m_TalkBox.SetActive(true);
        StartCoroutine(WaitTime());
    }

    IEnumerator WaitTime()
    {
        yield return new WaitForSeconds(1f);
        m_TalkBox.SetActive(false);
        m_BigHero.m_functionName = "HeroEffectEnd";
        m_BigHero.Play(false);
        // Sets the small hero to a fixed frame once the sequence finishes.
        m_Hero.spriteName = "7c01";
    }

    void HeroEffectEnd()
    {
        m_Cover.SetActive(false);
    }

    /// <summary>
    /// Positions 0 and 1 are bronze and silver; every other value, including 2, is treated as gold.
    /// The box is hidden and a floating "+N" Word appears at its spot with z -500. N is the
    /// GetPoint constant divided by 30 with integer division; for example, 95 gives 3.
    /// </summary>
    public void BoxEffect(byte cPosition)
    {
        if (cPosition == 0)
        {
            m_BronzeBox.gameObject.SetActive(false);
            Vector3 WordPos = new Vector3(m_BronzeBox.transform.localPosition.x, m_BronzeBox.transform.localPosition.y, -500f);
            new Word((SVR_DEFINE.GetPoint1 / 30).ToString(), WordPos, 1f);
        }
        else if (cPosition == 1)
        {
            m_SilverBox.gameObject.SetActive(false);
            Vector3 WordPos = new Vector3(m_SilverBox.transform.localPosition.x, m_SilverBox.transform.localPosition.y, -500f);
            new Word((SVR_DEFINE.GetPoint2 / 30).ToString(), WordPos, 1f);
        }
        else
        {
            m_GoldBox.gameObject.SetActive(false);
            Vector3 WordPos = new Vector3(m_GoldBox.transform.localPosition.x, m_GoldBox.transform.localPosition.y, -500f);
            new Word((SVR_DEFINE.GetPoint3 / 30).ToString(), WordPos, 1f);
        }
        // Runs last: the box just hidden reappears only if claims remain and CheckCanGet allows
        // one.
        UpdateData();
    }

    /// <summary>
    /// Showing leaves m_AllObj hidden until the tween chain reaches EffectEnd.
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            this.gameObject.SetActive(true);
            m_AllObj.SetActive(false);
            m_TweenPos.Play(true);
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }
}
