/*
 * Shows the end-of-battle result window and decides where the player goes when it is dismissed.
 * OpenWnd resets the panel and stores the return target. It then picks the main button's handler
 * and starts the StartEffect coroutine, which animates the stars, the money and exp counters, and
 * the reward items. The button then walks a chain of handlers: the level-up panel, an optional
 * friend invite, and finally CloseWnd. CloseWnd uses the stored return type, talk ID and stage ID
 * to open a talk window or a stage list. On a loss, FailTalkWnd reuses this window's fail panel to
 * suggest one of four other screens.
 */
using UnityEngine;
using TELRELIN;
using System.Collections;
using System.Collections.Generic;
using TELRELIN.GameData;

public class BattleResultWnd : MonoBehaviour {
    public GameObject m_FailTalkWnd;
    public UISprite m_HeroPic;
    public UILabel m_HeroName;
    public UILabel m_HeroTalk;
    public GameObject m_GoBtn;
    public GameObject m_CancelBtn;
    public GameObject m_Btn;
    public UISprite m_BG;
    public UISprite m_Title;
    public List<UISprite> m_Star = new List<UISprite>();
    public UILabel m_Money;
    public UILabel m_Exp;
    public GameObject m_GetListTitle;
    public List<BattleResultItem> m_GetObjList = new List<BattleResultItem>();
    public GameObject m_GetList;
    /// <summary>
    /// Duration in seconds used for the first-perfect zoom and for each of the money and exp
    /// count-ups.
    /// </summary>
    public float m_fEffectTime;
    public GameObject m_FirstPerfectObj;

    public GameObject m_LevelUpWnd;
    public UILabel m_Level;
    public UILabel m_LvUpAttrib; 
    public GameObject m_ResultDetail;

    /// <summary>
    /// Set by OpenWnd and read by CloseWnd. A value of 1 returns to the normal stage list, 2 to the
    /// activity stage list, and any other value to the hero story stage list.
    /// </summary>
    private byte cReturnType;
    private uint uTalkID;
    private uint uStageID;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// When talk data exists for uTalkID, a hero talk window is opened with the matching return
    /// type and the stage lists are not opened. Otherwise the stage list for cReturnType is opened
    /// directly. Either way this window is then destroyed and unused assets are unloaded.
    /// </summary>
    public void CloseWnd(GameObject Obj)
    {
       
        _TALKGROUP_ _HerotalkData = _GAMEDATA_<uint, _TALKGROUP_>.GetData(uTalkID);
        if (_HerotalkData != null)
        {
            if (cReturnType == 1)
            {
                HeroTalkWndCreator.CreateHeroTalkWnd(uTalkID, HeroTalkWnd.ReturnType.NORMAL, MainScreenEx.m_MainScreenEx.gameObject, false, 0);
            }
            else if (cReturnType == 2)
            {
                HeroTalkWndCreator.CreateHeroTalkWnd(uTalkID, HeroTalkWnd.ReturnType.ACTIVITY, MainScreenEx.m_MainScreenEx.gameObject, false, uStageID);
            }
            else
            {
                HeroTalkWndCreator.CreateHeroTalkWnd(uTalkID, HeroTalkWnd.ReturnType.HERO, MainScreenEx.m_MainScreenEx.gameObject, false, uStageID);
            }
        }
        else
        {
            if (cReturnType == 1)
            {
                MainScreenEx.m_MainScreenEx.OpenStageWnd();
            }
            else if (cReturnType == 2)
            {
                MainScreenEx.m_MainScreenEx.OpenActivityStageWnd(uStageID);
            }
            else
            {
                MainScreenEx.m_MainScreenEx.OpenHeroStoryStageWnd(GData.PlayerParams.m_uHeroStageID, uStageID);
            }
        }
       
        GameObject.Destroy(this.gameObject);
        Resources.UnloadUnusedAssets();
    }
    public void OpenFailTalk(GameObject Obj)
    {
        new FailTalkWnd(this);
    }
    /// <summary>
    /// Offers a friend invite only when all of these hold: fewer than 40 friends, fewer than 8
    /// pending requests, exactly one borrowed friend hero, and that hero's cFriendType is 3. If any
    /// check fails, the window closes straight away.
    /// </summary>
    void IsAddFriendWhenEndBattle(GameObject Obj)
    {
        if (GData.PlayerParams.m_FriendSomeData.nFriendNum >= 40)
        {
            NoAddFriendWhendEndBattle();
            return;
        }
        if (GData.PlayerParams.m_FriendSomeData.nWaitOtherAgreeNum >= 8)
        {
            NoAddFriendWhendEndBattle();
            return;
        }
        if (GData.PlayerParams.m_friendHeroForBattle.Count != 1)
        {
            NoAddFriendWhendEndBattle();
            return;
        }
        if (GData.PlayerParams.m_friendHeroForBattle[0].cFriendType != 3)
        {
            NoAddFriendWhendEndBattle();
            return;
        }
        // The choice tip calls AddFriendWhenEndBattle on yes and NoAddFriendWhendEndBattle on no,
        // so only the no branch closes the window immediately.
        new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(5702).pString, GData.PlayerParams.m_friendHeroForBattle[0].pFriendName), AddFriendWhenEndBattle, NoAddFriendWhendEndBattle, string.Empty, string.Empty);
    }
    void NoAddFriendWhendEndBattle()
    {
        CloseWnd(null);
    }
    /// <summary>
    /// Sends an invite for the borrowed hero's owner, then rebinds the main button so the next
    /// press runs CloseWnd.
    /// </summary>
    void AddFriendWhenEndBattle()
    {
        TELRELIN.Network.Protocols.GameClient.GameServer.C2M_InviteFriend _protocols = new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_InviteFriend();
        _protocols.pInviteID = GData.PlayerParams.m_friendHeroForBattle[0].pInviteID;
        // Inviting one's own ID shows a tip and returns early. The window stays open with the
        // button still bound to the friend check.
        if (_protocols.pInviteID == GData.PlayerParams.m_SelfData.pInviteID)
        {
            new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(3524).pString, null, null, string.Empty, string.Empty);
            return;
        }
        _protocols.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(_protocols, null, Loading.LoadingType.SimpleLoading, false);
        // The window is not closed here; the player must press the button again to leave.
        UIEventListener.Get(m_Btn).onClick = CloseWnd;

    }

    /// <summary>
    /// Only destroys the window. Unlike CloseWnd(GameObject), it neither opens a stage list or talk
    /// window nor unloads assets, so callers open their own destination first.
    /// </summary>
    public void CloseWnd()
    {
        GameObject.Destroy(this.gameObject);
    }

	/// <summary>
	/// Resets everything a previous call could have left behind before filling the panel: stars,
	/// counters, reward items, the fail panel and the level-up panel.
	/// </summary>
	public void OpenWnd(int nMoney, int nExp, byte cRate, uint[] GetList, byte[] TypeList, byte t_cReturnType, uint t_uTalkID, uint t_uStageID, bool bFirstPerfect, bool bLevelUp, byte cLevel, byte cBefLevel)
    {
        // Each link in the chain is null-checked so the tutorial overlay is hidden only if it
        // exists.
        if (MainScreenEx.m_MainScreenEx != null && MainScreenEx.m_MainScreenEx.m_BattleWnd != null && MainScreenEx.m_MainScreenEx.m_BattleWnd.m_BattleTutorialWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_BattleWnd.m_BattleTutorialWnd.gameObject.SetActive(false);
        }
        foreach(UISprite t_Star in m_Star)
        {
            t_Star.gameObject.SetActive(false);
        }
        m_Money.text = "0";
        m_Exp.text = "0";
        m_FirstPerfectObj.SetActive(false);
        m_ResultDetail.SetActive(true);
        foreach (BattleResultItem t_BattleResultItem in m_GetObjList)
        { 
            // DestroyImmediate removes old items before new ones are parented under m_GetList by
            // StartEffect.
            GameObject.DestroyImmediate(t_BattleResultItem.gameObject);
        }
        m_GetObjList.Clear();
        m_FailTalkWnd.SetActive(false);
        // A cRate of 0 means a loss. Players at level 5 or higher get the fail-talk advice panel;
        // lower levels close straight away.
        if (cRate == 0)
        {
            m_BG.spriteName = "ResultWndFail";
            m_Title.spriteName = "Result-FailTitle";
            m_GetListTitle.SetActive(false);
            if (GData.PlayerParams.m_SelfData.cLevel >= 5)
            {
                UIEventListener.Get(m_Btn).onClick = OpenFailTalk;
            }
            else
            {
                UIEventListener.Get(m_Btn).onClick = CloseWnd;
            }
        }
        else
        {
            m_BG.spriteName = "ResultWndWin";
            m_Title.spriteName = "Result-WinTitle";
            m_GetListTitle.SetActive(true);
            UIEventListener.Get(m_Btn).onClick = IsAddFriendWhenEndBattle;
        }
        cReturnType = t_cReturnType;
        uTalkID = t_uTalkID;
        uStageID = t_uStageID;
        m_LevelUpWnd.SetActive(false);
        // SetLevelUpWnd runs after the branch above because it replaces the button handler. The
        // level-up panel is then shown before the friend check.
        if (bLevelUp == true)
        {
            SetLevelUpWnd(cLevel, cBefLevel);
        }
        StartCoroutine(StartEffect(nMoney, nExp, cRate, GetList, TypeList, bFirstPerfect));
    }

    /// <summary>
    /// Keeps the main button hidden until every animation step has finished, so no handler can run
    /// mid-animation.
    /// </summary>
    IEnumerator StartEffect(int nMoney, int nExp, byte cRate, uint[] GetList, byte[] TypeList, bool bFirstPerfect)
    {
        m_Btn.SetActive(false);
        // Only the first cRate stars are shown, each followed by a 0.25 s pause. For example,
        // cRate 2 shows stars 0 and 1. For i = 2 the continue skips both the star and the pause.
        for (int i = 0; i < 3; ++i)
        {
            if (i < cRate)
            { 
                m_Star[i].gameObject.SetActive(true);
            }
            else
            {
                continue;
            }
            yield return new WaitForSeconds(0.25f);
        }
        yield return new WaitForSeconds(0.1f);
        float fStartTime = Time.realtimeSinceStartup;
        if (bFirstPerfect == true)
        {
            m_FirstPerfectObj.transform.localScale = new Vector3(10, 10, 1);
            m_FirstPerfectObj.SetActive(true);
            if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
            {
               m_FirstPerfectObj.GetComponentInChildren<UISprite>().SetIconEx("FirstPerfectPic", "atlas15jp_ui", "OOMDATA/ALLINONE");
            }
            // Scale is 10 / (10 * fFactor) = 1 / fFactor once fFactor reaches 0.1. So the badge
            // holds at 10x for the first tenth of m_fEffectTime, is 2x at the halfway point, and
            // approaches 1x. It is set to exactly 1 afterwards.
            float fRate = 10;
            while (Time.realtimeSinceStartup - fStartTime < m_fEffectTime)
            {
                
                float fFactor = (Time.realtimeSinceStartup - fStartTime) / m_fEffectTime;
                if (fRate * fFactor >= 1)
                {
                    m_FirstPerfectObj.transform.localScale = new Vector3(10 / (fRate * fFactor), 10 / (fRate * fFactor), 1);
                }
                yield return new WaitForEndOfFrame();
            }
            m_FirstPerfectObj.transform.localScale = new Vector3(1, 1, 1);
        }
        fStartTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - fStartTime < m_fEffectTime)
        { 
            float fFactor = (Time.realtimeSinceStartup - fStartTime) / m_fEffectTime;
            // Counts up linearly over m_fEffectTime, truncating to int. The exact total is written
            // after the loop because the last frame can stop short of it.
            int t_nMoney = (int)(nMoney * fFactor);
            m_Money.text = t_nMoney.ToString();
            yield return new WaitForSeconds(0.01f);
        }
        m_Money.text = nMoney.ToString();
        yield return new WaitForSeconds(0.1f);
        fStartTime = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup - fStartTime < m_fEffectTime)
        {
            float fFactor = (Time.realtimeSinceStartup - fStartTime) / m_fEffectTime;
            int t_nExp = (int)(nExp * fFactor);
            m_Exp.text = t_nExp.ToString();
            yield return new WaitForSeconds(0.01f);
        }

        m_Exp.text = nExp.ToString();
        int nIndex = 0;
        // Centres the items 120 units apart around x = 0. With 3 items, fStart is -120, so the
        // targets are -120, 0 and 120.
        float fStart = -(GetList.Length - 1) / 2.0f * 120;
        foreach (uint uID in GetList)
        {
            // nIndex does not advance on a skip, so once GetList outruns TypeList every remaining
            // ID is skipped.
            if (nIndex + 1 > TypeList.Length)
            {
                continue;
            }
            BattleResultItem t_GetObj = GData.dataLoadManager.LoadObject("BattleResultItem", "OOMGUI/BattleWnd/").GetComponent<BattleResultItem>();
            t_GetObj.gameObject.transform.parent = m_GetList.transform;
            NGUITools.SetActive(t_GetObj.gameObject, true);
            t_GetObj.UpdateData(uID, TypeList[nIndex]);
            m_GetObjList.Add(t_GetObj);
            t_GetObj.transform.localPosition = new Vector3(400, 0, 0);
            // Each item slides in from x = 400 at 1000 units per second, one after another. The
            // first of 3 items travels 520 units in 0.52 s.
            float fEffectTime = (400 - (fStart + 120 * nIndex)) / 1000;
            float fDistance = (400 - (fStart + 120 * nIndex));
            fStartTime = Time.realtimeSinceStartup;
            while (Time.realtimeSinceStartup - fStartTime < fEffectTime)
            {
                float fFactor = (Time.realtimeSinceStartup - fStartTime) / fEffectTime;
                t_GetObj.transform.localPosition = new Vector3(400 - fDistance * fFactor, 0, 0);
                yield return new WaitForSeconds(0.01f);
            }
            t_GetObj.transform.localPosition = new Vector3(400 - fDistance, 0, 0);
            ++nIndex;
        }
        m_Btn.SetActive(true);
    }

    /// <summary>
    /// Shows the new level and the player AP gained between the two levels' exp data, plus an extra
    /// line when the new level's cAdvantureOpen is positive. It then makes the main button open the
    /// level-up panel first.
    /// </summary>
    public void SetLevelUpWnd(byte cLevel, byte cBefLevel)
    {
        m_Level.text = "LV." + cLevel.ToString();
        _EXPDATA_ t_BefExpData = _GAMEDATA_<uint, _EXPDATA_>.GetData(cBefLevel);
        _EXPDATA_ t_ExpData = _GAMEDATA_<uint, _EXPDATA_>.GetData(cLevel);
        uint uNum = t_ExpData.uPlayerAP - t_BefExpData.uPlayerAP;
        m_LvUpAttrib.text = string.Empty;
        if (uNum > 0)
        {
            m_LvUpAttrib.text = string.Format(_STRINGDATA_.GetString(5703), uNum.ToString());
        }
        if(t_ExpData.cAdvantureOpen > 0)
        {
            m_LvUpAttrib.text += "\n" + _STRINGDATA_.GetString(5704);
        }
        UIEventListener.Get(m_Btn).onClick = OpenLevelUpWnd;
    }

    /// <summary>
    /// Swaps the result details for the level-up panel. It then points the button at the friend
    /// check, whatever handler OpenWnd had set for the result.
    /// </summary>
    void OpenLevelUpWnd(GameObject Obj)
    {
        m_LevelUpWnd.SetActive(true);
        m_ResultDetail.SetActive(false);
        m_LevelUpWnd.GetComponent<TweenPositionEx>().Play(true);
        UIEventListener.Get(m_Btn).onClick = IsAddFriendWhenEndBattle;
    }

    void ShowLevelUpWndPar()
    {
        StartCoroutine(SkillEffect(new SkillPicObj("par0006", (byte)0, (byte)0, string.Empty, 0, 0, "player_levelup")));
    }

    /// <summary>
    /// Loads the named particle prefab under this window at z = -250, loops it and plays the named
    /// sound once through the BGM player's audio source. It yields break immediately, so all the
    /// work happens on the coroutine's first step.
    /// </summary>
    IEnumerator SkillEffect(SkillPicObj SkillPicObj)
    {
        ParticleSystem BeHitEff = GData.dataLoadManager.LoadObject(SkillPicObj.m_pPreFabName, "OOMDATA/PARTICLE/" + SkillPicObj.m_pPreFabName + "/").GetComponent<ParticleSystem>();
        BeHitEff.transform.parent = (gameObject.transform);
        BeHitEff.transform.localPosition = new Vector3(0, 0, -250);
        BeHitEff.gameObject.SetActive(true);
        BeHitEff.loop = true;
        BeHitEff.Play();
        GData.SoundManager.BgmPlayer.PlayerObj.audio.PlayOneShot((AudioClip)Resources.Load("OOMDATA/SOUND/" + SkillPicObj.m_pSoundName, typeof(AudioClip)));
        yield break;
    }
}

/// <summary>
/// Fills this window's fail-talk panel with one randomly chosen hero's advice. It hides the main
/// button and binds cancel to the plain CloseWnd.
/// </summary>
public class FailTalkWnd
{
    public BattleResultWnd m_BattleResultWnd;
    public FailTalkWnd(BattleResultWnd t_BattleResultWnd)
    {
        m_BattleResultWnd = t_BattleResultWnd;
        m_BattleResultWnd.m_FailTalkWnd.SetActive(true);
        m_BattleResultWnd.m_Btn.SetActive(false);
        UIEventListener.Get(m_BattleResultWnd.m_CancelBtn).onClick = m_BattleResultWnd.CloseWnd;
        int t_nIndex = Utility.GetRandomInt(1, 4);
        // Each index from 1 to 4 picks one hero setup; the default case sets nothing.
        switch (t_nIndex)
        {
            case 1:
                Hero1();
                break;
            case 2:
                Hero2();
                break;
            case 3:
                Hero3();
                break;
            case 4:
                Hero4();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each HeroN method sets a portrait, a line formatted with the player's name, a hero name
    /// label, and the screen the go button opens.
    /// </summary>
    void Hero1()
    { 
        m_BattleResultWnd.m_HeroPic.SetIconEx("22f", "godface02", "OOMDATA/ROLE/");
        m_BattleResultWnd.m_HeroTalk.text = string.Format(_STRINGDATA_.GetString(5021), GData.PlayerParams.m_SelfData.pName);
        UIEventListener.Get(m_BattleResultWnd.m_GoBtn).onClick = OpenMagicArea;
        m_BattleResultWnd.m_HeroName.text = _STRINGDATA_.GetString(5026);
    }

    void Hero2()
    {
        m_BattleResultWnd.m_HeroPic.SetIconEx("4f", "godface02", "OOMDATA/ROLE/");
        m_BattleResultWnd.m_HeroTalk.text = string.Format(_STRINGDATA_.GetString(5022), GData.PlayerParams.m_SelfData.pName);
        UIEventListener.Get(m_BattleResultWnd.m_GoBtn).onClick = OpenRankUpWnd;
        m_BattleResultWnd.m_HeroName.text = _STRINGDATA_.GetString(5025);
    }

    void Hero3()
    {
        m_BattleResultWnd.m_HeroPic.SetIconEx("20f", "godface02", "OOMDATA/ROLE/");
        m_BattleResultWnd.m_HeroTalk.text = string.Format(_STRINGDATA_.GetString(5023), GData.PlayerParams.m_SelfData.pName);
        UIEventListener.Get(m_BattleResultWnd.m_GoBtn).onClick = OpenTeamEdit;
        m_BattleResultWnd.m_HeroName.text = _STRINGDATA_.GetString(5027);
    }

    void Hero4()
    {
        m_BattleResultWnd.m_HeroPic.SetIconEx("21f", "godface02", "OOMDATA/ROLE/");
        m_BattleResultWnd.m_HeroTalk.text = string.Format(_STRINGDATA_.GetString(5024), GData.PlayerParams.m_SelfData.pName);
        UIEventListener.Get(m_BattleResultWnd.m_GoBtn).onClick = OpenEquipWnd;
        m_BattleResultWnd.m_HeroName.text = _STRINGDATA_.GetString(5028);
    }

    /// <summary>
    /// Each go handler opens its main-screen window first and then destroys the result window
    /// through the plain CloseWnd.
    /// </summary>
    void OpenMagicArea(GameObject Obj)
    {
        MainScreenEx.m_MainScreenEx.OpenMagicDoorWnd();
        m_BattleResultWnd.CloseWnd();
    }

    void OpenRankUpWnd(GameObject Obj)
    {
        MainScreenEx.m_MainScreenEx.OpenRankUpWnd();
        m_BattleResultWnd.CloseWnd();
    }

    void OpenEquipWnd(GameObject Obj)
    {
        MainScreenEx.m_MainScreenEx.OpenMoldWnd();
        m_BattleResultWnd.CloseWnd();
    }

    void OpenTeamEdit(GameObject Obj)
    {
        MainScreenEx.m_MainScreenEx.OpenTeamEdit();
        m_BattleResultWnd.CloseWnd();
    }
}
