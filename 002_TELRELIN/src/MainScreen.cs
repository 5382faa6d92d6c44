/*
 * Shows the town screen and lets the player edit both teams. MainScreenEx opens it and calls
 * ObjShow(true), which wires the buttons once in Init and then, in UpdateData, refreshes the
 * labels, head picture, team slots and badges, and starts the message rotation. Tapping a team
 * slot stores that slot in m_BattleTeamObj or m_PatrolTeamObj and opens the shared hero list with
 * a select and a clear callback. Each callback sends a change request under the loading cover, and
 * the slot number sent is computed from the stored slot. The other buttons only ask MainScreenEx
 * to open their window, which replaces this screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// The town screen: the player's name, level and resources, a button for each window, the battle
/// team (positions 1-8) and patrol team (9-16) edited in m_Team, and the system messages in turn.
/// </summary>
public class MainScreen : MonoBehaviour
{
    /// <summary>
    /// Seconds, passed to WaitForSeconds in WaitSystemMessage.
    /// </summary>
    public const float SYSTEM_MESSAGE_TIME = 10.0f;    //每条系统消息显示时间

    public UILabel m_Name;
    public UILabel m_Level;
    public UILabel m_Gold;
    public UILabel m_FriendPoint;
    public UILabel m_StarPoint;
    public UILabel m_AP;
    public UILabel m_SystemMessage;
    public UISprite m_HeadPic;

    public GameObject m_HeadIcon;       //头像(设置头像)
    public GameObject m_StageBtn;
    public GameObject m_StageBtnJp;
    public GameObject m_ActivityStageBtn;
    public GameObject m_MagicBtn;
    public GameObject m_TeamEditBtn;
    public GameObject m_HeroBtn;
    public GameObject m_EquipBtn;
    public GameObject m_RankUpBtn;
    public GameObject m_ItemBtn;
    public GameObject m_GodDoorBtn;
    public GameObject m_GodHouseBtn;
    public GameObject m_FriendBtn;
    public GameObject m_QuestBtn;
    public GameObject m_AddStarBtn;
    public GameObject m_TalkBtn;
    public GameObject m_SystemSetBtn;
    public TipObj m_FriendTip;
    public TipObj m_GodDoorTip;

    public Team m_Team;
    public SelectHeroWndInTeamEdit m_SelectHeroWnd;
    public List<BattleTeamObj> m_BattleTeam = new List<BattleTeamObj>();
    public List<PatrolTeamObj> m_PatrolTeam = new List<PatrolTeamObj>();
    /// <summary>
    /// Set by a battle slot tap and read later by SendChangeBattleTeam to get the slot number, so
    /// it must still point at that slot when the hero list calls back.
    /// </summary>
    [System.NonSerialized] public BattleTeamObj m_BattleTeamObj;    //正在编辑的出战位置
    [System.NonSerialized] public PatrolTeamObj m_PatrolTeamObj;    //正在编辑的历练位置
    /// <summary>
    /// True while a WaitSystemMessage coroutine is pending. UpdateData checks it so that showing
    /// the screen again does not start a second rotation.
    /// </summary>
    [System.NonSerialized] public bool m_bSystemMessagePlaying;

    private bool m_bInit;
    private bool m_bSelectHeroWndOpened;
    /// <summary>
    /// Starts at -1 so the first advance shows entry 0. With three messages the index runs -1, 0,
    /// 1, 2, 0.
    /// </summary>
    private int m_nSystemMessageIndex = -1;

    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            gameObject.SetActive(true);
            // Init has to come before UpdateData so the slots and the hero list are set up before
            // SetTeam fills them.
            Init();
            UpdateData();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Wires the buttons once; the slots' Click must be set before their Start subscribes it.
    /// </summary>
    void Init()
    {
        // ObjShow can run many times, but the listeners and slot numbers are set only on the first
        // call.
        if (m_bInit)
            return;

        UIEventListener.Get(m_HeadIcon).onClick = OnClickHeadIcon;
        UIEventListener.Get(m_StageBtn).onClick = OnClickStageBtn;
        // Both stage buttons open the same stage window.
        UIEventListener.Get(m_StageBtnJp).onClick = OnClickStageBtn;
        UIEventListener.Get(m_ActivityStageBtn).onClick = OnClickActivityStageBtn;
        UIEventListener.Get(m_MagicBtn).onClick = OnClickMagicBtn;
        UIEventListener.Get(m_TeamEditBtn).onClick = OnClickTeamEditBtn;
        UIEventListener.Get(m_HeroBtn).onClick = OnClickHeroBtn;
        UIEventListener.Get(m_EquipBtn).onClick = OnClickEquipBtn;
        UIEventListener.Get(m_RankUpBtn).onClick = OnClickRankUpBtn;
        UIEventListener.Get(m_ItemBtn).onClick = OnClickItemBtn;
        UIEventListener.Get(m_GodDoorBtn).onClick = OnClickGodDoorBtn;
        UIEventListener.Get(m_GodHouseBtn).onClick = OnClickGodHouseBtn;
        UIEventListener.Get(m_FriendBtn).onClick = OnClickFriendBtn;
        UIEventListener.Get(m_QuestBtn).onClick = OnClickQuestBtn;
        UIEventListener.Get(m_AddStarBtn).onClick = OnClickAddStarBtn;
        UIEventListener.Get(m_TalkBtn).onClick = OnClickTalkBtn;
        UIEventListener.Get(m_SystemSetBtn).onClick = OnClickSystemSetBtn;
        // Decide and return both just close the editor, because each slot change was already sent
        // on its own.
        UIEventListener.Get(m_Team.m_DecideBtn).onClick = CloseTeamEdit;
        UIEventListener.Get(m_Team.m_ReturnBtn).onClick = CloseTeamEdit;
        UIEventListener.Get(m_Team.m_PatrolTab).onClick = ChangeTeamTab;
        UIEventListener.Get(m_Team.m_BattleTeamTab).onClick = ChangeTeamTab;

        // Battle slots get no card number here; their slot number comes from their list position
        // in SendChangeBattleTeam.
        for (int i = 0; i < m_BattleTeam.Count; i++)
        {
            m_BattleTeam[i].Click = OnClickBattleTeam;
        }
        for (int i = 0; i < m_PatrolTeam.Count; i++)
        {
            m_PatrolTeam[i].Click = OnClickPatrolTeam;
            // Patrol slots are numbered from 9: list slot 0 is card 9 and slot 7 is card 16, the
            // same keys SetTeam and SendChangePatrolTeam use.
            m_PatrolTeam[i].cCardNum = (byte)(i + 9);
        }

        // Hands the hero list its own IsTeam as the condition it filters with in team editing.
        m_SelectHeroWnd.m_IsMatchNoShowCond = m_SelectHeroWnd.IsTeam;
        m_SelectHeroWnd.m_clickReturnBtn = m_SelectHeroWnd.ClickReturnThenClose;
        m_SelectHeroWnd.gameObject.SetActive(false);
        // The editor starts hidden; OpenTeamEdit shows it.
        m_Team.ObjShow(false);

        m_bInit = true;
    }

    void UpdateData()
    {
        UpdateUIData();
        SetHeadIcon();
        SetTeam();
        FlagControl();
        // Starts the rotation only when none is pending, so messages are not advanced twice as
        // fast.
        if (!m_bSystemMessagePlaying)
        {
            SystemMessagePlayEnd();
        }
    }

    public void UpdateUIData()
    {
        M2C_SelfData selfData = GData.PlayerParams.m_SelfData;
        m_Name.text = selfData.pName;
        m_Level.text = selfData.cLevel.ToString();
        m_Gold.text = selfData.nGold.ToString();
        m_FriendPoint.text = selfData.nFriendPoint.ToString();
        m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
        // The level's exp row supplies the AP maximum. Without a row only the current value shows,
        // for example "35" instead of "35/60".
        int nAP = GData.PlayerParams.GetAndSetNowAp();
        _EXPDATA_ expData = _GAMEDATA_<uint, _EXPDATA_>.GetData(selfData.cLevel);
        m_AP.text = expData == null ? nAP.ToString() : nAP + "/" + expData.uPlayerAP;
        // Each patrol slot redraws its own AP display from its own data.
        foreach (PatrolTeamObj patrolTeamObj in m_PatrolTeam)
        {
            patrolTeamObj.ResetAdvantureApShow();
        }
    }

    /// <summary>
    /// The head is the hero lent to friends (FLAG_FRIEND_BATTLE).
    /// </summary>
    void SetHeadIcon()
    {
        // The first flagged hero found sets the picture. If no hero has the flag, the picture
        // keeps whatever it showed before.
        foreach (DB_HERO_DATA heroDBData in GData.PlayerParams.m_HeroDatas.Values)
        {
            _HERODATA_ heroData = _GAMEDATA_<uint, _HERODATA_>.GetData(heroDBData.uID);
            // A flagged hero with no table row is skipped, and the loop moves on to the next hero.
            if ((heroDBData.uFlag & DB_HERO_DATA.FLAG_FRIEND_BATTLE) != 0 && heroData != null)
            {
                m_HeadPic.SetIconEx(heroData.pHeroShowSprite + "s", heroData.pHeroShowAtlas, "OOMDATA/ROLE/");
                return;
            }
        }
    }

    /// <summary>
    /// Patrol slots past the level's open count (exp table) stay locked.
    /// </summary>
    void SetTeam()
    {
        uint uHeroID = 0;
        for (int i = 0; i < m_BattleTeam.Count; i++)
        {
            // List slot i reads key i+1, so slot 0 is position 1. A missing key or a missing table
            // row leaves HeroData null, which shows an empty slot.
            m_BattleTeam[i].HeroData = GData.PlayerParams.m_BattleHeroDatas.TryGetValue((uint)(i + 1), out uHeroID) ? _GAMEDATA_<uint, _HERODATA_>.GetData(uHeroID) : null;
            m_BattleTeam[i].SetShow();
        }

        _EXPDATA_ expData = _GAMEDATA_<uint, _EXPDATA_>.GetData(GData.PlayerParams.m_SelfData.cLevel);
        // With no exp row nothing is open and all patrol slots lock. With cAdvantureNum 3, slots
        // 0-2 are open and slots 3-7 are locked.
        int nOpenNum = expData == null ? 0 : expData.cAdvantureNum;
        for (int i = 0; i < m_PatrolTeam.Count; i++)
        {
            PatrolTeamObj patrolTeamObj = m_PatrolTeam[i];
            patrolTeamObj.bLock = i >= nOpenNum;
            // Cleared first so that a hero removed since the last refresh does not stay in the
            // slot.
            patrolTeamObj.HeroData = null;
            if (GData.PlayerParams.m_PatrolHeroDatas.TryGetValue((uint)(i + 9), out uHeroID))
            {
                patrolTeamObj.HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(uHeroID);
                // TryGetValue writes the default value into the slot's field when the hero is
                // missing.
                GData.PlayerParams.m_HeroDatas.TryGetValue(uHeroID, out patrolTeamObj.m_HeroDBData);
                GData.PlayerParams.m_AdvantureAPData.TryGetValue(uHeroID, out patrolTeamObj.m_Ap);
            }
            patrolTeamObj.SetShow();
        }
    }

    /// <summary>
    /// Badges: invites waiting for the player's answer, and the god door's free searches and
    /// prayer.
    /// </summary>
    public void FlagControl()
    {
        int nNum = GData.PlayerParams.m_WaitAgreeFriend.Count;
        // The badge is hidden when the count is zero.
        m_FriendTip.gameObject.SetActive(nNum > 0);
        m_FriendTip.SetNum(nNum);

        // Free treasure searches plus one if prayer sign-in is available. For example, 2 free
        // searches with sign-in open gives 3.
        nNum = GData.PlayerParams.cFreeFindItemTimes + (PrayerWnd.CheckCanSignIn() ? 1 : 0);
        m_GodDoorTip.gameObject.SetActive(nNum > 0);
        m_GodDoorTip.SetNum(nNum);
    }

    public void ItemShock()
    {
        // The shake is optional; if the item button has no Shock component, nothing happens.
        Shock shock = m_ItemBtn.GetComponent<Shock>();
        if (shock != null)
        {
            shock.Play();
        }
    }

    /// <summary>
    /// Shows the next system message (the login-gift entry, type 0, is not one) for
    /// SYSTEM_MESSAGE_TIME.
    /// </summary>
    public void SystemMessagePlayEnd()
    {
        m_bSystemMessagePlaying = false;
        // The list is filtered again on every turn, so added or removed messages take effect on
        // the next advance.
        List<DB_BULLETINBOARD_DATA> list = GData.PlayerParams.m_BulletinBoardDbDataList.FindAll(data => data.nType != 0);
        if (list.Count == 0)
        {
            // Returns with the flag still false, so the next UpdateData tries again.
            m_SystemMessage.text = string.Empty;
            return;
        }
        // The modulo wraps the index around. If the list has shrunk, the index also stays in
        // range: index 4 with 3 messages gives (4+1)%3 = 2.
        m_nSystemMessageIndex = (m_nSystemMessageIndex + 1) % list.Count;
        m_SystemMessage.text = list[m_nSystemMessageIndex].message;
        m_bSystemMessagePlaying = true;
        // The coroutine calls this method again after the delay, which keeps the rotation going.
        StartCoroutine(WaitSystemMessage());
    }

    IEnumerator WaitSystemMessage()
    {
        yield return new WaitForSeconds(SYSTEM_MESSAGE_TIME);
        SystemMessagePlayEnd();
    }

    #region 编队
    public void OpenTeamEdit()
    {
        m_Team.ObjShow(true);
    }

    void OnClickTeamEditBtn(GameObject obj)
    {
        OpenTeamEdit();
    }

    void CloseTeamEdit(GameObject obj)
    {
        // The hero list closes together with the editor so that it does not stay over the main
        // screen.
        m_SelectHeroWnd.gameObject.SetActive(false);
        m_Team.ObjShow(false);
    }

    void ChangeTeamTab(GameObject obj)
    {
        m_Team.ChangeTeamTab();
    }

    void OpenSelectHeroWnd(HeroObj.ClickHeroObj click, SelectHeroWndInTeamEdit.ClickClearBtn clickClear)
    {
        // The callbacks are replaced on every slot tap, so the hero list always acts for the slot
        // tapped last.
        m_SelectHeroWnd.m_Click = click;
        m_SelectHeroWnd.m_clickClearBtn = clickClear;
        m_SelectHeroWnd.gameObject.SetActive(true);
        // The first show fills the list in its Start.
        if (m_bSelectHeroWndOpened)
        {
            m_SelectHeroWnd.UpdateData();
        }
        // Set after the first show, so later opens refresh the list themselves.
        m_bSelectHeroWndOpened = true;
    }

    /// <summary>
    /// The replies (M2C_ChangeBattleTeam / M2C_ChangePatrolTeam) redraw the slot being edited and
    /// close the hero list; hero 0 clears the slot.
    /// </summary>
    void OnClickBattleTeam(GameObject obj)
    {
        // Kept until the hero list calls SelectBattleHero or ClearBattleHero.
        m_BattleTeamObj = obj.GetComponent<BattleTeamObj>();
        OpenSelectHeroWnd(SelectBattleHero, ClearBattleHero);
    }

    void SelectBattleHero(DB_HERO_DATA heroDBData)
    {
        SendChangeBattleTeam(heroDBData.uID);
    }

    void ClearBattleHero(GameObject obj)
    {
        SendChangeBattleTeam(0);
    }

    void SendChangeBattleTeam(uint uHeroID)
    {
        C2M_ChangeBattleTeam protocol = new C2M_ChangeBattleTeam();
        protocol.NewHero = uHeroID;
        // The list position plus one gives battle positions 1-8, matching the keys read in
        // SetTeam.
        protocol.cIndex = (byte)(m_BattleTeam.IndexOf(m_BattleTeamObj) + 1);
        protocol.login_id = GData.m_lLoginID;
        // No callback is given and the request may be resent on reconnect; the reply does the
        // redraw.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, null, Loading.LoadingType.SimpleLoading, false);
    }

    void OnClickPatrolTeam(GameObject obj)
    {
        PatrolTeamObj patrolTeamObj = obj.GetComponent<PatrolTeamObj>();
        // A tap on a locked slot returns before the stored slot changes, so a pending edit keeps
        // its target.
        if (patrolTeamObj.bLock)
        {
            return;
        }
        m_PatrolTeamObj = patrolTeamObj;
        OpenSelectHeroWnd(SelectPatrolHero, ClearPatrolHero);
    }

    void SelectPatrolHero(DB_HERO_DATA heroDBData)
    {
        SendChangePatrolTeam(heroDBData.uID);
    }

    void ClearPatrolHero(GameObject obj)
    {
        SendChangePatrolTeam(0);
    }

    void SendChangePatrolTeam(uint uHeroID)
    {
        C2M_ChangePatrolTeam protocol = new C2M_ChangePatrolTeam();
        protocol.NewHero = uHeroID;
        // Adding 9 matches the cCardNum set in Init and the keys read in SetTeam.
        protocol.cIndex = (byte)(m_PatrolTeam.IndexOf(m_PatrolTeamObj) + 9);
        protocol.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, null, Loading.LoadingType.SimpleLoading, false);
    }

    public GameObject GetTeamEdit()
    {
        return m_TeamEditBtn;
    }

    public GameObject GetTeamOne()
    {
        return m_BattleTeam[0].gameObject;
    }

    public GameObject GetAdventureTeamOne()
    {
        return m_PatrolTeam[0].gameObject;
    }
    #endregion

    #region 按钮
    public GameObject GetMagicBtn()
    {
        return m_MagicBtn;
    }

    public GameObject GetEquipBtn()
    {
        return m_EquipBtn;
    }

    public GameObject GetRankUpBtn()
    {
        return m_RankUpBtn;
    }

    /// <summary>
    /// The head is set by picking a hero from the hero list.
    /// </summary>
    void OnClickHeadIcon(GameObject obj)
    {
        // OpenSelectHeroWnd sets m_Click to open the character window. The head setter must be
        // assigned after that call, or it would be overwritten.
        MainScreenEx.m_MainScreenEx.OpenSelectHeroWnd();
        MainScreenEx.m_MainScreenEx.m_SelectHeroWnd.m_Click = MainScreenEx.m_MainScreenEx.m_SelectHeroWnd.SetHead;
    }

    void OnClickStageBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenStageWnd();
    }

    void OnClickActivityStageBtn(GameObject obj)
    {
        // Stage id 0 is passed when no particular stage is asked for.
        MainScreenEx.m_MainScreenEx.OpenActivityStageWnd(0);
    }

    void OnClickMagicBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenMagicDoorWnd();
    }

    void OnClickHeroBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenSelectHeroWnd();
    }

    void OnClickEquipBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenMoldWnd();
    }

    void OnClickRankUpBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenRankUpWnd();
    }

    void OnClickItemBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenUseItemWnd();
    }

    void OnClickGodDoorBtn(GameObject obj)
    {
        // Type 0 opens the god feeding page, because OpenGodDoorWnd handles only 1-3 specially.
        MainScreenEx.m_MainScreenEx.OpenGodDoorWnd(0);
    }

    void OnClickGodHouseBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenGodHouseWnd();
    }

    void OnClickFriendBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenFriendWnd();
    }

    void OnClickQuestBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenQuestWnd();
    }

    void OnClickAddStarBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenAddStarWnd();
    }

    void OnClickTalkBtn(GameObject obj)
    {
        MainScreenEx.m_MainScreenEx.OpenTalkWnd();
    }

    void OnClickSystemSetBtn(GameObject obj)
    {
        // The settings object is built over this screen and gets Application.Quit as its quit
        // action.
        new SystemSet(gameObject, Application.Quit);
    }
    #endregion
}
