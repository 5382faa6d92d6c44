/*
 * Holds every screen of the game and switches between them. Awake stores the instance in a static
 * field, through which the other classes reach it. Each Open…Wnd goes through OpenWnd: CloseWnd
 * first destroys all windows and clears their fields, then the main music plays and the new prefab
 * loads under this object at z 0. Requests go through ShowLoadingAndSendProtocol, which keeps one
 * cover at z -1900 together with its callback; CloseLoading later removes the cover and runs that
 * callback. After login, RequestAllDataThenWaitDataCome sends every data request and polls for
 * three reply flags before opening the main screen.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Oblefen.Tasks;
using TELRELIN.Network;
using TELRELIN.NetworkTasks;
using TELRELIN.Tasks.Base;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// Root of every screen, under the main panel. One window is open at a time: each Open…Wnd closes
/// the others (their fields go back to null) and loads its own prefab under this object. The
/// Loading cover, tips and tutorial windows sit on top of it.
/// </summary>
public class MainScreenEx : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; if two instances exist, the one that woke last wins.
    /// </summary>
    public static MainScreenEx m_MainScreenEx;

    public GameObject AdvantureArea;        // 历练伙伴活动区域(只在主界面显示)
    public GameObject m_AdvantureItems;     // 历练道具
    public Dictionary<byte, Advanture> AdvantureList = new Dictionary<byte, Advanture>();

    [System.NonSerialized] public LoginWnd m_LoginWnd;
    [System.NonSerialized] public MainScreen m_MainScreen;
    [System.NonSerialized] public StageWnd m_StageWnd;
    [System.NonSerialized] public ActivityStageWnd m_ActivityStageWnd;
    [System.NonSerialized] public HeroStoryStageWnd m_HeroStoryStageWnd;
    [System.NonSerialized] public BattleWnd m_BattleWnd;
    [System.NonSerialized] public PvpBattleWnd m_PvpBattleWnd;
    [System.NonSerialized] public SelectHeroWnd m_SelectHeroWnd;
    [System.NonSerialized] public CharacterWnd m_CharacterWnd;
    [System.NonSerialized] public RankUpWnd m_RankUpWnd;
    [System.NonSerialized] public MoldWnd m_MoldWnd;
    [System.NonSerialized] public MagicDoorWnd m_MagicDoorWnd;
    [System.NonSerialized] public GodDoorWnd m_GodDoorWnd;
    [System.NonSerialized] public GodHouseWnd m_GodHouseWnd;
    [System.NonSerialized] public FriendWnd m_FriendWnd;
    [System.NonSerialized] public QuestWnd m_QuestWnd;
    [System.NonSerialized] public AddStarWnd m_AddStarWnd;
    [System.NonSerialized] public UseItemWnd m_UseItemWnd;
    [System.NonSerialized] public TalkWnd m_TalkWnd;
    [System.NonSerialized] public SelectGodWnd m_SelectGodWnd;
    [System.NonSerialized] public TutorialWnd m_TutorialWnd;
    /// <summary>
    /// Left alone by CloseWnd, so the cover survives window changes. Loading.DestroyThis clears
    /// this field.
    /// </summary>
    [System.NonSerialized] public Loading m_LoadingWnd;

    void Awake()
    {
        m_MainScreenEx = this;
    }

    public void ObjShow()
    {
        gameObject.SetActive(true);
        // The patrol area is hidden until OpenMainScreen turns it on.
        AdvantureArea.SetActive(false);
    }

    #region Loading
    /// <summary>
    /// Shows the cover (one at a time: a second call takes over the shown one), keeps getDo for
    /// CloseLoading and sends protocol, if any, through the network task.
    /// </summary>
    public void ShowLoadingAndSendProtocol(ProtocolBase protocol = null, Loading.GetDo getDo = null, Loading.LoadingType type = Loading.LoadingType.SimpleLoading, bool bNoReSend = false)
    {
        // A shown cover is reused. SetData overwrites its request and callback, so the earlier
        // callback is never run.
        if (m_LoadingWnd == null)
        {
            m_LoadingWnd = GData.dataLoadManager.LoadObject("Loading", "OOMGUI/MainScreenEx/").GetComponent<Loading>();
            m_LoadingWnd.transform.parent = transform;
            // Placed at z -1900, in front of the windows (z 0), the battle result (-1000) and the
            // talk (-1500).
            m_LoadingWnd.transform.localPosition = new Vector3(0, 0, -1900);
            m_LoadingWnd.gameObject.SetActive(true);
        }
        m_LoadingWnd.SetData(protocol, getDo, type, bNoReSend);

        // Without a protocol only the cover is shown, as RequestAllDataThenWaitDataCome does.
        if (protocol != null)
        {
            NetworkTask.PostPacket(protocol);
        }
    }

    /// <summary>
    /// Removes the cover, then runs the callback given with the request.
    /// </summary>
    public void CloseLoading(ProtocolBase protocol = null)
    {
        if (m_LoadingWnd == null)
        {
            return;
        }
        // The callback is read before DestroyThis, because DestroyThis clears m_LoadingWnd.
        Loading.GetDo getDo = m_LoadingWnd.m_GetDo;
        m_LoadingWnd.DestroyThis();
        if (getDo != null)
        {
            getDo();
        }
    }
    #endregion

    #region Sound
    public void PlaySound(SVR_DEFINE.SOUND eSound)
    {
        // The clip file is named after the enum member, so a member without a matching resource
        // plays nothing.
        AudioClip clip = (AudioClip)Resources.Load(SoundManager.SOUND_PATH + eSound.ToString(), typeof(AudioClip));
        if (clip != null)
        {
            // A one-shot clip, so sounds can overlap with each other and with the music.
            GData.SoundManager.SoundPlayerOneShot.PlayerObj.audio.PlayOneShot(clip, GData.SoundManager.SoundVolume);
        }
    }

    /// <summary>
    /// Loops the named music; the music already playing is not restarted.
    /// </summary>
    public void PlayBgm(string pName)
    {
        AudioSource bgm = GData.SoundManager.BgmPlayer.PlayerObj.audio;
        // The check is by clip name. Each OpenWnd asks for "Main" again, and music that is already
        // playing continues without a restart.
        if (bgm.clip != null && bgm.clip.name == pName)
        {
            return;
        }
        AudioClip clip = (AudioClip)Resources.Load(SoundManager.BGM_PATH + pName, typeof(AudioClip));
        // If the clip is missing, the current music keeps playing.
        if (clip == null)
        {
            return;
        }
        bgm.clip = clip;
        bgm.loop = true;
        bgm.volume = GData.SoundManager.BgmVolume;
        bgm.Play();
    }
    #endregion

    #region Login
    public void OpenLoginWndWithLoginArea()
    {
        OpenLoginWnd(LoginWnd.LoginWndType.LOGINAREA);
    }

    public void OpenLoginWndWithCreateCharacterArea()
    {
        OpenLoginWnd(LoginWnd.LoginWndType.CREATECHARAREA);
    }

    /// <summary>
    /// A new log-in window shows the area from its Start; a shown one switches at once.
    /// </summary>
    void OpenLoginWnd(LoginWnd.LoginWndType type)
    {
        if (m_LoginWnd == null)
        {
            m_LoginWnd = OpenWnd<LoginWnd>("LoginWnd", "OOMGUI/LoginWnd/");
            // OpenWnd has already closed the other windows. m_type is set before the window's
            // Start runs, and Start reads it to pick the area.
            m_LoginWnd.m_type = type;
            return;
        }
        // The window may have been hidden, so it is shown again before the area switches.
        m_LoginWnd.gameObject.SetActive(true);
        if (type == LoginWnd.LoginWndType.CREATECHARAREA)
        {
            m_LoginWnd.showCreateCharacterArea();
        }
        else
        {
            m_LoginWnd.showLoginArea();
        }
    }

    /// <summary>
    /// Asks for all of the player's data and opens the main screen once the shop, quest-condition
    /// and treasure-list replies (the flags PlayerParams.ReGetData clears) are in.
    /// </summary>
    public void RequestAllDataThenWaitDataCome()
    {
        // The cover is shown without a protocol, so a reconnect resends nothing for it; each
        // request goes out through MainTask.
        ShowLoadingAndSendProtocol();

        MainTask mainTask = (MainTask)GData.GetTask(TaskType.MainTask);
        mainTask.C2M_RequestPlayerData();
        mainTask.C2M_RequestHeroData();
        mainTask.C2M_RequestQuestData();
        mainTask.C2M_RequestStageData();
        mainTask.C2M_RequestRuneData();
        mainTask.C2M_RequestItemData();
        mainTask.C2M_RequestLoginInLoadData();
        mainTask.C2M_RequestQuestConditionData();
        mainTask.C2M_RequestAchievementData();
        mainTask.C2M_RequestFriendData();
        mainTask.C2M_RequestShopData();
        mainTask.C2M_RequestActMap();
        mainTask.C2M_RequestPvpData();
        mainTask.C2M_RequestSavePoint();
        mainTask.C2M_RequestSystemMessage();

        // Started by name so it can be stopped by name. Calling this method twice leaves a single
        // waiter.
        StopCoroutine("WaitDataCome");
        StartCoroutine("WaitDataCome");
    }

    IEnumerator WaitDataCome()
    {
        // Polls once per frame. Only these three flags gate the main screen, so other replies may
        // still arrive after it opens.
        while (!GData.PlayerParams.bGetShopData || !GData.PlayerParams.bGetQuestConditionData || !GData.PlayerParams.bGetItemListData)
        {
            yield return null;
        }
        CloseLoading(null);
        OpenMainScreen();
    }
    #endregion

    #region Windows
    /// <summary>
    /// Destroys every open window (not the tips, tutorials or the cover) and hides the patrol
    /// heroes, which are only shown on the main screen.
    /// </summary>
    public void CloseWnd()
    {
        DestroyWnd(m_LoginWnd); m_LoginWnd = null;
        DestroyWnd(m_MainScreen); m_MainScreen = null;
        DestroyWnd(m_StageWnd); m_StageWnd = null;
        DestroyWnd(m_ActivityStageWnd); m_ActivityStageWnd = null;
        DestroyWnd(m_HeroStoryStageWnd); m_HeroStoryStageWnd = null;
        DestroyWnd(m_BattleWnd); m_BattleWnd = null;
        DestroyWnd(m_PvpBattleWnd); m_PvpBattleWnd = null;
        DestroyWnd(m_SelectHeroWnd); m_SelectHeroWnd = null;
        DestroyWnd(m_CharacterWnd); m_CharacterWnd = null;
        DestroyWnd(m_RankUpWnd); m_RankUpWnd = null;
        DestroyWnd(m_MoldWnd); m_MoldWnd = null;
        DestroyWnd(m_MagicDoorWnd); m_MagicDoorWnd = null;
        DestroyWnd(m_GodDoorWnd); m_GodDoorWnd = null;
        DestroyWnd(m_GodHouseWnd); m_GodHouseWnd = null;
        DestroyWnd(m_FriendWnd); m_FriendWnd = null;
        DestroyWnd(m_QuestWnd); m_QuestWnd = null;
        DestroyWnd(m_AddStarWnd); m_AddStarWnd = null;
        DestroyWnd(m_UseItemWnd); m_UseItemWnd = null;
        DestroyWnd(m_TalkWnd); m_TalkWnd = null;
        // Only OpenMainScreen turns the patrol area back on.
        AdvantureArea.SetActive(false);
    }

    void DestroyWnd(Component wnd)
    {
        if (wnd != null)
        {
            // Deactivated first because Destroy takes effect only at the end of the frame; the
            // window disappears at once.
            wnd.gameObject.SetActive(false);
            Destroy(wnd.gameObject);
        }
    }

    T OpenWnd<T>(string pName, string pPath) where T : Component
    {
        // Every open closes all windows, including one of the same kind. For example, OpenTeamEdit
        // destroys the current main screen and builds a new one.
        CloseWnd();
        PlayBgm("Main");
        T wnd = GData.dataLoadManager.LoadObject(pName, pPath).GetComponent<T>();
        wnd.transform.parent = transform;
        // Windows sit at z 0, behind the result (-1000), talk (-1500) and cover (-1900).
        wnd.transform.localPosition = Vector3.zero;
        wnd.gameObject.SetActive(true);
        return wnd;
    }

    /// <summary>
    /// A player without a god in battle picks the first one over the main screen.
    /// </summary>
    public void OpenMainScreen()
    {
        m_MainScreen = OpenWnd<MainScreen>("MainScreen", "OOMGUI/MainScreen/");
        AdvantureArea.SetActive(true);
        m_MainScreen.ObjShow(true);

        // The null check on m_SelectGodWnd stops a second picker from opening; CloseWnd does not
        // clear that field.
        if (GData.PlayerParams.FindBattleGod() == null && m_SelectGodWnd == null)
        {
            SelectGodWndCreator.CreateSelectGodWnd();
        }
    }

    public void OpenTeamEdit()
    {
        // Rebuilds the main screen first, because the team editor lives inside it.
        OpenMainScreen();
        m_MainScreen.OpenTeamEdit();
    }

    public void OpenStageWnd()
    {
        m_StageWnd = OpenWnd<StageWnd>("StageWnd", "OOMGUI/StageWnd/");
        m_StageWnd.ObjShow(true);
    }

    public void OpenActivityStageWnd(uint uStageID)
    {
        m_ActivityStageWnd = OpenWnd<ActivityStageWnd>("ActivityStageWnd", "OOMGUI/StageWnd/");
        m_ActivityStageWnd.ObjShow(true, uStageID);
    }

    public void OpenHeroStoryStageWnd(uint uHeroID, uint uStageID)
    {
        m_HeroStoryStageWnd = OpenWnd<HeroStoryStageWnd>("HeroStoryStageWnd", "OOMGUI/StageWnd/");
        m_HeroStoryStageWnd.ObjShow(true, uHeroID, uStageID);
    }

    public void OpenBattleWnd()
    {
        m_BattleWnd = OpenWnd<BattleWnd>("BattleWnd", "OOMGUI/BattleWnd/");
        m_BattleWnd.ObjShow(true);
    }

    /// <summary>
    /// Reports the battle; the reply (M2C_GetBattleResult) opens the result over the battle window,
    /// and the result window opens the stage window it came from.
    /// </summary>
    public void OpenStageWndWhenBattleEnd(uint uStageID, byte cBattleResult)
    {
        // The battle window stays open until the reply, so its counters can be read here.
        BattleHandle battleHandle = m_BattleWnd.GetBattleHendle();
        C2M_GetBattleResult protocol = new C2M_GetBattleResult();
        protocol.uStageID = uStageID;
        protocol.cRate = cBattleResult;
        protocol.login_id = GData.m_lLoginID;
        protocol.nBattleItem1Count = battleHandle.m_nUseItem1Count;
        protocol.nBattleItem2Count = battleHandle.m_nUseItem2Count;
        protocol.nEnemyKillNum = battleHandle.GetBattleRecordOfEnemyKilled();
        protocol.nEnemyMainCastleDamage = battleHandle.GetBattleRecordOfEnemyCastleHpDamage();
        // No callback is given; the reply handler opens the result.
        ShowLoadingAndSendProtocol(protocol);
    }

    public void OpenBattleResult(M2C_GetBattleResult protocol)
    {
        BattleResultWnd resultWnd = GData.dataLoadManager.LoadObject("BattleResultWnd", "OOMGUI/BattleWnd/").GetComponent<BattleResultWnd>();
        resultWnd.transform.parent = transform;
        // z -1000 places the result over the battle window and under the talk and the cover.
        resultWnd.transform.localPosition = new Vector3(0, 0, -1000);
        resultWnd.gameObject.SetActive(true);
        resultWnd.OpenWnd(protocol.nMoney, protocol.nExp, protocol.cRate, protocol.GetList, protocol.TypeList, protocol.cReturnType, protocol.uPlayTalkID, protocol.uStageID, protocol.bFirstPerfect, protocol.bLevelUp, protocol.cLevel, protocol.cBefLevel);
    }

    public void OpenPvpBattleWnd()
    {
        m_PvpBattleWnd = OpenWnd<PvpBattleWnd>("PvpBattleWnd", "OOMGUI/PvpWnd/");
        m_PvpBattleWnd.ObjShow(true);
    }

    /// <summary>
    /// The hero list: a tap opens the hero's character window, return goes to the main screen.
    /// </summary>
    public void OpenSelectHeroWnd()
    {
        m_SelectHeroWnd = OpenWnd<SelectHeroWnd>("SelectHeroWnd", "OOMGUI/HeroWnd/");
        // These are the defaults. The main screen's head icon replaces m_Click after this call.
        m_SelectHeroWnd.m_Click = m_SelectHeroWnd.OpenCharacterWnd;
        m_SelectHeroWnd.m_clickReturnBtn = ReturnToMainScreen;
    }

    void ReturnToMainScreen(GameObject obj)
    {
        OpenMainScreen();
    }

    public void OpenCharacterWnd()
    {
        m_CharacterWnd = OpenWnd<CharacterWnd>("CharacterWnd", "OOMGUI/HeroWnd/");
        m_CharacterWnd.ObjShow(true);
    }

    public void OpenRankUpWnd()
    {
        m_RankUpWnd = OpenWnd<RankUpWnd>("RankUpWnd", "OOMGUI/RankUpWnd/");
        m_RankUpWnd.ObjShow(true);
    }

    public void OpenMoldWnd()
    {
        m_MoldWnd = OpenWnd<MoldWnd>("MoldWnd", "OOMGUI/EquipWnd/");
        m_MoldWnd.ObjShow(true);
    }

    public void OpenMagicDoorWnd()
    {
        m_MagicDoorWnd = OpenWnd<MagicDoorWnd>("MagicDoorWnd", "OOMGUI/MagicDoorWnd/");
        m_MagicDoorWnd.ObjShow(true);
    }

    /// <summary>
    /// nType picks the page: 1 rune search, 2 treasure search, 3 PvP, otherwise feeding the god.
    /// </summary>
    public void OpenGodDoorWnd(int nType)
    {
        m_GodDoorWnd = OpenWnd<GodDoorWnd>("GodDoorWnd", "OOMGUI/GodDoorWnd/");
        m_GodDoorWnd.ObjShow(true);
        // Any other value, including 0, leaves the default page the window shows itself.
        if (nType == 1)
        {
            m_GodDoorWnd.OpenFindRuneWnd(m_GodDoorWnd.m_FindRuneBtn);
        }
        else if (nType == 2)
        {
            m_GodDoorWnd.OpenFindItemWnd(m_GodDoorWnd.m_TreasureBtn);
        }
        else if (nType == 3)
        {
            m_GodDoorWnd.OpenPvpWnd(m_GodDoorWnd.m_PvpBtn);
        }
    }

    public void OpenGodHouseWnd()
    {
        m_GodHouseWnd = OpenWnd<GodHouseWnd>("GodHouseWnd", "OOMGUI/GodHouseWnd/");
    }

    public void OpenFriendWnd()
    {
        m_FriendWnd = OpenWnd<FriendWnd>("FriendWnd", "OOMGUI/FriendWnd/");
        m_FriendWnd.ObjShow(true);
    }

    public void OpenQuestWnd()
    {
        m_QuestWnd = OpenWnd<QuestWnd>("QuestWnd", "OOMGUI/QuestWnd/");
    }

    public void OpenTalkWnd()
    {
        m_TalkWnd = OpenWnd<TalkWnd>("TalkWnd", "OOMGUI/TalkWnd/");
        m_TalkWnd.ObjShow(true);
    }

    public void OpenAddStarWnd()
    {
        m_AddStarWnd = OpenWnd<AddStarWnd>("AddStarWnd", "OOMGUI/AddStarWnd/");
        m_AddStarWnd.ObjShow(true);
    }

    public void OpenUseItemWnd()
    {
        m_UseItemWnd = OpenWnd<UseItemWnd>("UseItemWnd", "OOMGUI/EquipWnd/");
        m_UseItemWnd.ObjShow(true);
    }
    #endregion
}
