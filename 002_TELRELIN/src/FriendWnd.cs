/*
 * Runs the friend window: listing friends, listing pending and random players, opening a friend's
 * land, and posting invite replies. ObjShow toggles the window; showing it runs Init once, which
 * caches drag panels, wires buttons, fills the own invite ID label and applies jp sprites, and
 * then runs UpdateData. UpdateData resets every sub view and requests friend data, and its
 * callback rebuilds the friend list from GData.PlayerParams.m_Friend. The add-friend list is built
 * from three other PlayerParams dictionaries. Clicking any entry routes on its friend type: a
 * friend triggers a land-and-team request that ends in FriendMapShow.SetData, while other types
 * open a popup whose buttons post invite, accept, refuse or cancel packets.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.Linq;
using System.Security.Cryptography;
using TELRELIN;
using NetworkTasks = TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;
using Newtonsoft.Json;

/// <summary>
/// OOM友情界面
/// </summary>
public class FriendWnd : MonoBehaviour 
{
    public FriendMapShow m_FriendMapShow;
    public GameObject m_NotFriendMapshow;
    public GameObject m_AddNewFriendShow;
    public GameObject m_AddNewFriendShowReturnBtn;
    public GameObject m_AddNewFriendShowTitleIcon;
    public GameObject m_SelectSeeFriendshow;
    public GameObject m_SelectSeeFriendshowReturnBtn;
    public GameObject m_SelectSeeFriendTitleWordIcon;

    public GameObject m_AgreeInviteWnd;
    public GameObject m_FindFriendWnd;
    public GameObject m_IsAgreeWnd;
    public GameObject m_WaitAgreeWnd;
    public GameObject m_ObjList;
    public GameObject m_InviteObjList;
    public GameObject m_HeroListBtn_Left;
    public GameObject m_HeroListBtn_Right;
    public GameObject m_InviteObjListBtn_Left;
    public GameObject m_InviteObjListBtn_Right;

    /// <summary>
    /// Drag panels that own the two lists, found in Init from each list's parent and reset after
    /// the grid repositions.
    /// </summary>
    UIDraggablePanelSp m_Reset;
    UIDraggablePanelSp m_InviteReset;

    public HeroObj m_WaitMeAgree;
    public HeroObj m_WaitOtherAgree;
    public HeroObj m_Invite;

    public UIInput m_Input;

    public GameObject m_CloseInviteFriendBtn;
    public GameObject m_CloseFindFriendBtn;
    public GameObject m_CloseWaitMeAgreeBtn;
    public GameObject m_CloseWaitOtherAgreeBtn;

    public GameObject m_WaitMeAgreeAcceptBtn;
    public GameObject m_WaitMeAgreeNotAcceptBtn;
    public GameObject m_WaitOtherAgreeCancelBtn;
    public GameObject m_InviteFriendBtn;
    public GameObject m_FindFriendBtn;
    public GameObject m_ReturnSelectBtn;
    public GameObject m_PushShow;
    public GameObject m_GetRandomFriend;
    public UILabel m_PushTimes;
    public UILabel m_InviteID;

    public List<HeroObj> m_HeroList = new List<HeroObj>();
    public List<HeroObj> m_InviteHeroList = new List<HeroObj>();

    public DB_GODHOUSE_DATA m_FriendLand;
    public DB_HERO_DATA[] m_FriendTeam;
    public FriendHeroData m_FriendHeroData;
    public UILabel m_FriendNum;
    public GameObject m_SelectSeeFriendShowNoFriendLabel;


    /// <summary>
    /// Guards Init, so the += handler wiring is done once instead of adding duplicates on every
    /// show.
    /// </summary>
    bool m_bInit = false;
    bool m_bShow = false;

    public TipObj m_Tip;

    public void ObjShow()
    {
        // Toggles on the stored flag rather than the GameObject's active state.
        ObjShow(!m_bShow);
    }
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            this.gameObject.SetActive(true);
            m_bShow = true;
            // Init must run before UpdateData, since its callback reaches SetFriend, which uses
            // m_Reset found in Init.
            Init();
            UpdateData();
        }
        else
        {
            this.gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    void Start()
    {
        // Scroll arrows appear only with 9 or more entries; SetFriend repeats the same test after
        // each rebuild.
        if (m_HeroList.Count < 9)
        {
            m_HeroListBtn_Left.SetActive(false);
            m_HeroListBtn_Right.SetActive(false);
        }
        else
        {
            m_HeroListBtn_Left.SetActive(true);
            m_HeroListBtn_Right.SetActive(true);
        }

        FlagControl();
    }

    void Init()
    {
        // Later shows skip all wiring and label setup.
        if (m_bInit) { return; }

        m_Reset = m_ObjList.transform.parent.GetComponent<UIDraggablePanelSp>();
        m_InviteReset = m_InviteObjList.transform.parent.GetComponent<UIDraggablePanelSp>();

        UIEventListener.Get(m_CloseInviteFriendBtn).onClick += CloseInviteFriendWnd;
        UIEventListener.Get(m_CloseFindFriendBtn).onClick += CloseFindFriendWnd;
        UIEventListener.Get(m_CloseWaitMeAgreeBtn).onClick += CloseWaitMeAgreeWnd;
        UIEventListener.Get(m_CloseWaitOtherAgreeBtn).onClick += CloseWaitOtherAgreeWnd;

        UIEventListener.Get(m_WaitMeAgreeAcceptBtn).onClick += AcceptInvite;
        UIEventListener.Get(m_WaitMeAgreeNotAcceptBtn).onClick += NoAcceptInvite;
        UIEventListener.Get(m_WaitOtherAgreeCancelBtn).onClick += CancelInvite;
        UIEventListener.Get(m_InviteFriendBtn).onClick += Invite;
        UIEventListener.Get(m_FindFriendBtn).onClick += FindFriend;
        // The return button goes through the GameObject overload of UpdateData, so it resets all
        // views and requests data again.
        UIEventListener.Get(m_ReturnSelectBtn).onClick += UpdateData;
        UIEventListener.Get(m_GetRandomFriend).onClick += GetRandomFriend;

        // The player's own invite ID, which Invite and SendFindFriend compare against to block
        // self invites.
        m_InviteID.text = GData.PlayerParams.m_SelfData.pInviteID;

        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            // In the jp layout both return buttons move to (435, 290, -10) and scale to 90 by 60.
            m_AddNewFriendShowReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_AddNewFriendShowReturnBtn.transform.localPosition = new Vector3(435f,290f,-10f);
            m_AddNewFriendShowReturnBtn.transform.localScale = new Vector3(90f, 60f, 1f);

            m_AddNewFriendShowTitleIcon.GetComponent<UISprite>().SetIconEx("AddNewFriendWnd", "atlas12jp_ui", "OOMDATA/ALLINONE");


            m_SelectSeeFriendshowReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_SelectSeeFriendshowReturnBtn.transform.localPosition = new Vector3(435f, 290f, -10f);
            m_SelectSeeFriendshowReturnBtn.transform.localScale = new Vector3(90f, 60f, 1f);

            m_SelectSeeFriendTitleWordIcon.GetComponent<UISprite>().SetIconEx("SeeFriendWord", "atlas12jp_ui", "OOMDATA/ALLINONE");
        }//jp

        m_bInit = true;
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public void UpdateData()
    {
        m_PushTimes.text = GData.PlayerParams.m_cPushTimes.ToString();

        // Back to the default state: friend map hidden, placeholder and friend list view shown,
        // all four popups closed.
        m_FriendMapShow.gameObject.SetActive(false);
        m_NotFriendMapshow.SetActive(true);
        m_AddNewFriendShow.SetActive(false);
        m_SelectSeeFriendshow.SetActive(true);

        m_AgreeInviteWnd.SetActive(false);
        m_FindFriendWnd.SetActive(false);
        m_IsAgreeWnd.SetActive(false);
        m_WaitAgreeWnd.SetActive(false);

        //请求数据
        C2M_UpdateFriendData Cmd = new C2M_UpdateFriendData();
        Cmd.login_id = GData.m_lLoginID;
        // GetDo is the callback and rebuilds the list through SetFriend.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(Cmd, GetDo, Loading.LoadingType.SimpleLoading, false);
    }
    /// <summary>
    /// Overload with the VoidDelegate signature so a button can trigger the refresh.
    /// </summary>
    void UpdateData(GameObject Obj)
    {
        UpdateData();
    }
    void GetDo()
    {
        SetFriend();
    }

    void ReturnBtn()
    {
        MainScreenEx.m_MainScreenEx.OpenMainScreen();
    }


    /// <summary>
    /// 获得随机邀请来的好友
    /// </summary>
    /// <param name="Obj"></param>
    void GetRandomFriend(GameObject Obj)
    {
        
        C2M_GetRandomFriend Cmd = new C2M_GetRandomFriend();
        Cmd.login_id = GData.m_lLoginID;
        // No callback is given, so nothing here rebuilds the list after this request.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(Cmd, null, Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// Switches back to the friend list and rebuilds it from cached data, without sending a
    /// request.
    /// </summary>
    void OpenSeeFriendWnd()
    {
        m_AddNewFriendShow.SetActive(false);
        m_SelectSeeFriendshow.SetActive(true);

        m_AgreeInviteWnd.SetActive(false);
        m_FindFriendWnd.SetActive(false);
        m_IsAgreeWnd.SetActive(false);
        m_WaitAgreeWnd.SetActive(false);

        SetFriend();
    }
    void OpenAddNewFriendWnd()
    {
        m_AddNewFriendShow.SetActive(true);
        m_SelectSeeFriendshow.SetActive(false);

        // Rebuilds the pending and random player list from cached dictionaries.
        SetInviteFriend();
    }
    void OpenFindFriendWnd()
    {
        m_FindFriendWnd.SetActive(true);
    }
    /// <summary>
    /// Parameterless variant; the button is wired to the GameObject overload below.
    /// </summary>
    void CloseFindFriendWnd()
    {
        m_FindFriendWnd.SetActive(false);
    }

    /// <summary>
    /// 设置列表里的好友
    /// </summary>
    public void SetFriend()
    {
        // Old entries are destroyed at once before rebuilding, so the list never holds stale or
        // duplicate objects.
        foreach (HeroObj Obj in m_HeroList)
        {
            GameObject.DestroyImmediate(Obj.gameObject);
        }
        m_HeroList.Clear();

        foreach (FriendHeroData FriendData in GData.PlayerParams.m_Friend.Values)
        {
            // Entries fill two rows column by column: x = -400 + (count / 2) * 240 and y = 200 for
            // even counts, -30 for odd. Index 4 gives (80, 200), index 5 gives (80, -30).
            FriendObjInFriendWnd FriendObj = new FriendObjInFriendWnd(m_ObjList, new Vector3(-400 + m_HeroList.Count / 2 * 240, 200 - 230 * (m_HeroList.Count % 2), -20), FriendData, ClickFriend);
            m_HeroList.Add(FriendObj.m_HeroObj);
        }
        // The panel's scroll position is reset only when the grid reposition returns true.
        if (m_ObjList.GetComponent<UIGridSp>().RepositionEndReturnTrue())
        {
            m_Reset.ResetPosition();
        }

        // The count is shown against a fixed cap of 40.
        m_FriendNum.text = GData.PlayerParams.m_Friend.Count.ToString() + "/" + 40.ToString();
        if (GData.PlayerParams.m_Friend.Count == 0)
        {
            m_SelectSeeFriendShowNoFriendLabel.SetActive(true);
        }
        else
        {
            m_SelectSeeFriendShowNoFriendLabel.SetActive(false);
        }

        if (m_HeroList.Count < 9)
        {
            m_HeroListBtn_Left.SetActive(false);
            m_HeroListBtn_Right.SetActive(false);
        }
        else
        {
            m_HeroListBtn_Left.SetActive(true);
            m_HeroListBtn_Right.SetActive(true);
        }
    }

    /// <summary>
    /// 邀请列表里的好友
    /// </summary>
    public void SetInviteFriend()
    {
        foreach (HeroObj Obj in m_InviteHeroList)
        {
            GameObject.DestroyImmediate(Obj.gameObject);
        }
        m_InviteHeroList.Clear();

        // i counts entries across all three loops, so it gives distinct sort prefixes and ends
        // equal to the list count, used for the arrow test.
        int i = 0;
        foreach (FriendHeroData FriendData in GData.PlayerParams.m_WaitAgreeFriend.Values)
        {
            i++;
            FriendObjInFriendWnd FriendObj = new FriendObjInFriendWnd(m_InviteObjList, new Vector3(-400 + m_InviteHeroList.Count / 2 * 240, 200 - 230 * (m_InviteHeroList.Count % 2), -20), FriendData, ClickFriend);
            // The name combines the sort number for i with a category suffix; the
            // pending-my-acceptance entries come first.
            FriendObj.m_HeroObj.name = UIGridSp.GetSortNum(i) + "-WaitMeAgreeFriend";

            // Entries awaiting my acceptance show the accept marker; those awaiting others show
            // the wait marker; random ones show neither.
            FriendObj.m_HeroObj.m_Wait.SetActive(false);
            FriendObj.m_HeroObj.m_Accept.SetActive(true);

            m_InviteHeroList.Add(FriendObj.m_HeroObj);
        }

        foreach (FriendHeroData FriendData in GData.PlayerParams.m_WaitOtherAgreeFriend.Values)
        {
            i++;
            FriendObjInFriendWnd FriendObj = new FriendObjInFriendWnd(m_InviteObjList, new Vector3(-400 + m_InviteHeroList.Count / 2 * 240, 200 - 230 * (m_InviteHeroList.Count % 2), -20), FriendData, ClickFriend);
            FriendObj.m_HeroObj.name = UIGridSp.GetSortNum(i) + "-WaitOtherAgreeFriend";

            FriendObj.m_HeroObj.m_Wait.SetActive(true);
            FriendObj.m_HeroObj.m_Accept.SetActive(false);

            m_InviteHeroList.Add(FriendObj.m_HeroObj);
        }

        foreach (FriendHeroData FriendData in GData.PlayerParams.m_NoInviteFriend.Values)
        {
            i++;
            FriendObjInFriendWnd FriendObj = new FriendObjInFriendWnd(m_InviteObjList, new Vector3(-400 + m_InviteHeroList.Count / 2 * 240, 200 - 230 * (m_InviteHeroList.Count % 2), -20), FriendData, ClickFriend);
            FriendObj.m_HeroObj.name = UIGridSp.GetSortNum(i) + "-RandomFriend";

            FriendObj.m_HeroObj.m_Wait.SetActive(false);
            FriendObj.m_HeroObj.m_Accept.SetActive(false);

            m_InviteHeroList.Add(FriendObj.m_HeroObj);
        }

        // Any open popup is closed because its entry may no longer be in the list.
        m_IsAgreeWnd.SetActive(false);
        m_FindFriendWnd.SetActive(false);
        m_AgreeInviteWnd.SetActive(false);
        m_WaitAgreeWnd.SetActive(false);

        if (m_InviteObjList.GetComponent<UIGridSp>().RepositionEndReturnTrue())
        {
            m_InviteReset.ResetPosition();
        }

        if (i < 9)
        {
            m_InviteObjListBtn_Left.SetActive(false);
            m_InviteObjListBtn_Right.SetActive(false);
        }
        else
        {
            m_InviteObjListBtn_Left.SetActive(true);
            m_InviteObjListBtn_Right.SetActive(true);
        }
    }
    /// <summary>
    /// Callback for the land request: passes the friend chosen in ClickFriend plus m_FriendLand and
    /// m_FriendTeam as they stand when it runs.
    /// </summary>
    void OpenFriendLand()
    {
        m_NotFriendMapshow.SetActive(false);
        m_FriendMapShow.gameObject.SetActive(true);
        m_FriendMapShow.SetData(m_FriendHeroData, m_FriendLand, m_FriendTeam);
    }

    void ClickFriend(GameObject Obj)
    {
        FriendHeroData FriendData = Obj.GetComponent<HeroObj>().m_FriendData;
        // Friend types not listed here do nothing on click.
        switch ((SVR_DEFINE.FRIENDTYPE)FriendData.cFriendType)
        {
            case SVR_DEFINE.FRIENDTYPE.TYPE_FRIEND://好友
                // Stored before the request so OpenFriendLand shows the clicked friend.
                m_FriendHeroData = FriendData;
                C2M_RequestFriendLandAndPatrolTeamData Cmd = new C2M_RequestFriendLandAndPatrolTeamData();
                Cmd.pInviteID = FriendData.pInviteID;
                Cmd.login_id = GData.m_lLoginID;
                MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(Cmd, OpenFriendLand, Loading.LoadingType.SimpleLoading, false);
                break;

            case SVR_DEFINE.FRIENDTYPE.TYPE_STRANGER://陌生人
                SetInviteWndHeroData(FriendData);
                break;

            case SVR_DEFINE.FRIENDTYPE.TYPE_WAITINGFORMEACCEPT://待我接受
                SetWaitMeAgreeWndHeroData(FriendData);
                break;

            case SVR_DEFINE.FRIENDTYPE.TYPE_WAITINGFOROTHERACCEPT://等待别人接受
                SetWaitOtherAgreeWndHeroData(FriendData);
                break;
        }
    }

    void SetWaitMeAgreeWndHeroData(FriendHeroData FriendHeroData)
    {
        // Each popup's HeroObj keeps the record, and the popup buttons later read m_FriendData
        // from it.
        m_WaitMeAgree.SetDataInAddFriendWnd(FriendHeroData);
        m_AgreeInviteWnd.SetActive(true);
    }
    void SetWaitOtherAgreeWndHeroData(FriendHeroData FriendHeroData)
    {
        m_WaitOtherAgree.SetDataInAddFriendWnd(FriendHeroData);
        m_WaitAgreeWnd.SetActive(true);
    }
    void SetInviteWndHeroData(FriendHeroData FriendHeroData)
    {
        m_Invite.SetDataInAddFriendWnd(FriendHeroData);
        m_IsAgreeWnd.SetActive(true);
    }

    void CloseInviteFriendWnd(GameObject Obj)
    {
        m_IsAgreeWnd.SetActive(false);
    }
    void CloseFindFriendWnd(GameObject Obj)
    {
        m_FindFriendWnd.SetActive(false);
    }
    void CloseWaitMeAgreeWnd(GameObject Obj)
    {
        m_AgreeInviteWnd.SetActive(false);
    }
    void CloseWaitOtherAgreeWnd(GameObject Obj)
    {
        m_WaitAgreeWnd.SetActive(false);
    }
    void Invite(GameObject Obj)
    {
        C2M_InviteFriend InviteData = new C2M_InviteFriend();
        // Uses the record stored by SetInviteWndHeroData; an invite to one's own ID shows string
        // 3524 and sends nothing.
        InviteData.pInviteID = m_Invite.m_FriendData.pInviteID;
        if (InviteData.pInviteID == GData.PlayerParams.m_SelfData.pInviteID)
        {
            new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(3524).pString);
            return;
        }

        InviteData.login_id = GData.m_lLoginID;
        // Posted directly, with no loading screen or callback, unlike the requests sent through
        // MainScreenEx.
        NetworkTasks.NetworkTask.PostPacket(InviteData);
    }
    void CancelInvite(GameObject Obj)
    {
        C2M_CancelInvite InviteData = new C2M_CancelInvite();
        // The pInviteName field carries the other player's invite ID, as in AcceptInvite and
        // NoAcceptInvite.
        InviteData.pInviteName = m_WaitOtherAgree.m_FriendData.pInviteID;
        InviteData.login_id = GData.m_lLoginID;
        NetworkTasks.NetworkTask.PostPacket(InviteData);
    }

    void AcceptInvite(GameObject Obj)
    {
        C2M_AgreeInvite InviteData = new C2M_AgreeInvite();
        InviteData.pInviteName = m_WaitMeAgree.m_FriendData.pInviteID;
        InviteData.login_id = GData.m_lLoginID;
        NetworkTasks.NetworkTask.PostPacket(InviteData);
    }
    void NoAcceptInvite(GameObject Obj)
    {
        C2M_NotAgreeInvite InviteData = new C2M_NotAgreeInvite();
        InviteData.pInviteName = m_WaitMeAgree.m_FriendData.pInviteID;
        InviteData.login_id = GData.m_lLoginID;
        NetworkTasks.NetworkTask.PostPacket(InviteData);
    }
    void FindFriend(GameObject Obj)
    {
        // Confirmation tip using string 5217; SendFindFriend reads the input text only when that
        // callback runs.
        new Tip(
            TipWnd.TipType.CHOOSE,
            _GAMEDATA_<uint, _STRINGDATA_>.GetData(5217).pString,
            SendFindFriend
            );
    }
    void SendFindFriend()
    {
        C2M_InviteFriend InviteData = new C2M_InviteFriend();
        InviteData.pInviteID = m_Input.text;
        InviteData.login_id = GData.m_lLoginID;
        // The raw input text is compared with the own invite ID, with the same refusal tip as
        // Invite.
        if (InviteData.pInviteID == GData.PlayerParams.m_SelfData.pInviteID)
        {
            new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(3524).pString);
            return;
        }
        NetworkTasks.NetworkTask.PostPacket(InviteData);
    }

    /// <summary>
    /// The badge is hidden when no one waits for my acceptance; otherwise it shows that count.
    /// </summary>
    public void FlagControl()
    {
        if (GData.PlayerParams.m_WaitAgreeFriend.Count <= 0)
        {
            m_Tip.gameObject.SetActive(false);
        }
        else
        {
            m_Tip.gameObject.SetActive(true);
            m_Tip.SetNum(GData.PlayerParams.m_WaitAgreeFriend.Count);
        }
    }
}

/// <summary>
/// 这个类是列表里的好友物体
/// </summary>
public class FriendObjInFriendWnd
{
    public HeroObj m_HeroObj;
    /// <summary>
    /// Builds one list entry from the HeroObj prefab, placed at Pos under Parent, with the click
    /// delegate attached.
    /// </summary>
    public FriendObjInFriendWnd(GameObject Parent, Vector3 Pos, FriendHeroData FriendData, UIEventListener.VoidDelegate VoidDelegate)
    {
        // Portrait, rank, army type and rarity come from static hero data; battle count, level and
        // name come from the friend record.
        _HERODATA_ HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(FriendData.HeroData.uID);

        m_HeroObj = GData.dataLoadManager.LoadObject("HeroObj", "OOMGUI/HeroWnd/").GetComponent<HeroObj>();
        m_HeroObj.gameObject.transform.parent = Parent.transform;
        m_HeroObj.transform.localPosition = Pos;
        m_HeroObj.m_Face.SetIconEx(HeroData.pHeroShowSprite + "l", HeroData.pHeroShowAtlas, "OOMDATA/ROLE/");
        // Rank sprite is named by the rank number and army sprite by "ArmyType" plus the type
        // number.
        m_HeroObj.m_Rank.spriteName = (HeroData.cRank).ToString();
        m_HeroObj.m_Arms.spriteName = "ArmyType" + (HeroData.cArmyType).ToString();
        m_HeroObj.gameObject.AddComponent<UIDragPanelContentsSp>();


        m_HeroObj.m_BattleTimes.text = FriendData.HeroData.uNum.ToString();
        m_HeroObj.m_Level.text = FriendData.HeroData.uLv.ToString();
        m_HeroObj.m_FriendName.text = FriendData.pFriendName;

        m_HeroObj.m_FriendData = FriendData;

        UIEventListener.Get(m_HeroObj.gameObject).onClick += VoidDelegate;

        NGUITools.SetActive(m_HeroObj.gameObject, true);
        // Both markers start hidden; SetInviteFriend turns one back on after construction when
        // needed.
        m_HeroObj.m_Wait.SetActive(false);
        m_HeroObj.m_Accept.SetActive(false);
        m_HeroObj.CancelSelect();

        m_HeroObj.m_AddFriendPointShow.SetActive(false);
        m_HeroObj.m_NewGetTip.SetActive(false);


        // Six star slots; stars at indexes from cRarity upward are hidden, e.g. cRarity 4 hides
        // stars 4 and 5.
        for (int i = 0; i < 6; i++)
        {
            if (i >= HeroData.cRarity)
            {
                m_HeroObj.m_StarList[i].gameObject.SetActive(false);
            }
        }
    }
}
