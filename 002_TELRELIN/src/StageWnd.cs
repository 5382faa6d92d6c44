using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// Story stage window: a row of stage buttons, the stages of the chosen button, the battle team,
/// two battle items and the reward area of the selected stage. The activity and hero-story
/// windows derive from it and replace how buttons and stages are filled.
/// </summary>
public class StageWnd : MonoBehaviour
{
    public GameObject m_StageArea;
    public GameObject m_BtnArea;
    public GameObject m_ReturnBtn;
    public GameObject m_TeamBtn;
    public GameObject m_StageTag_Left;
    public GameObject m_StageTag_Right;
    public GameObject m_BtnTag_Left;
    public GameObject m_BtnTag_Right;

    public SelectFriendWnd m_SelectFriendWnd;
    public SelectItemWnd m_SelectItemWnd;
    public SelectHeroWndInTeamEdit m_SelectHeroWnd;
    public TeamInStage m_Team;
    public List<BattleTeamObj> m_BattleTeam = new List<BattleTeamObj>();
    public BattleTeamObj m_BattleTeamObj;

    public GameObject m_BattleItem1;
    public GameObject m_BattleItem2;
    public UISprite m_BattleItem1Icon;
    public UISprite m_BattleItem2Icon;
    public UILabel m_BattleItem1Num;
    public UILabel m_BattleItem2Num;
    public GameObject m_ItemTip;

    // 奖励区
    public TweenPosition m_TweenRewardArea;
    public UILabel m_StageName;
    public UILabel m_StageAp;
    public UILabel m_RewardGold;
    public UILabel m_RewardExp;
    public UILabel m_StageComment;
    public UILabel m_BattleTimes;
    public List<UISprite> m_RewardIcon = new List<UISprite>();
    public GameObject m_RewardTip;
    public UILabel m_RewardTipName;
    public UILabel m_RewardTipComment;

    public UILabel m_Gold;
    public UILabel m_FriendPoint;
    public UILabel m_StarPoint;
    public UILabel m_Ap;

    public List<Stage> m_StageList = new List<Stage>();
    public List<StageBtn> m_BtnList = new List<StageBtn>();
    public StageObj m_SelectStage;

    public bool bOpenTeam;
    public bool m_bShow;
    public bool m_bFirstSetStage;
    private bool m_bInit;
    private bool m_bSelectHeroWndOpened;
    private uint m_uSelectItemFlag;
    private DB_ITEM_DATA m_OldBattleItem;
    private long m_lSelectItemID;

    public void UpdateUIData()
    {
        m_Gold.text = GData.PlayerParams.m_SelfData.nGold.ToString();
        m_FriendPoint.text = GData.PlayerParams.m_SelfData.nFriendPoint.ToString();
        m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
        m_Ap.text = GData.PlayerParams.GetAndSetNowAp().ToString();
        UpdateBattleTimes();
    }

    /// <summary>
    /// Runs on every show. The buttons are wired only once; the first-stage flag is set again each
    /// time so the first SetStage of a show only builds the list.
    /// </summary>
    public void Init()
    {
        m_bFirstSetStage = true;
        if (m_bInit)
            return;

        UIEventListener.Get(m_ReturnBtn).onClick = ClickReturnBtn;
        UIEventListener.Get(m_TeamBtn).onClick = OpenTeam;
        UIEventListener.Get(m_BattleItem1).onClick = ClickBattleItem;
        UIEventListener.Get(m_BattleItem2).onClick = ClickBattleItem;
        UIEventListener.Get(m_ItemTip).onClick = CloseTip;
        UIEventListener.Get(m_RewardTip).onClick = CloseTip;
        foreach (UISprite Icon in m_RewardIcon)
        {
            UIEventListener.Get(Icon.gameObject).onClick = ClickReward;
        }
        // Click must be set before the slots' Start, which subscribes it.
        foreach (BattleTeamObj TeamObj in m_BattleTeam)
        {
            TeamObj.Click = ClickBattleTeam;
        }
        m_SelectHeroWnd.m_Click = SelectHero;
        m_SelectHeroWnd.m_clickClearBtn = ClearHero;
        m_SelectHeroWnd.m_clickReturnBtn = m_SelectHeroWnd.ClickReturnThenClose;
        m_SelectHeroWnd.gameObject.SetActive(false);

        m_bInit = true;
    }

    public void ObjShow(bool bShow, uint uStageID = 0)
    {
        if (bShow)
        {
            this.gameObject.SetActive(true);
            m_bShow = true;
            Init();
            UpdateData(uStageID);
        }
        else
        {
            this.gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    /// <summary>
    /// Shows the buttons whose first stage is open and selects uStageID, or the last stage played
    /// when it is 0. A stage that is not shown falls back to the last open stage of the last button.
    /// </summary>
    public void UpdateData(uint uStageID = 0)
    {
        foreach (StageBtn Btn in m_BtnList)
        {
            DestroyImmediate(Btn.m_BtnObj.gameObject);
        }
        m_BtnList.Clear();

        foreach (_STAGEBTN_ BtnData in _STAGEBTN_.StageBtnList)
        {
            if (BtnData.StageIDList.Count == 0 || !IsOpenStage(_GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(BtnData.StageIDList[0])))
                continue;
            m_BtnList.Add(new StageBtn(m_BtnArea, new Vector3(-385F + (m_BtnList.Count * 192.5F), -264F, -20F), this.gameObject, BtnData, Click));
        }

        if (m_SelectStage != null)
        {
            m_SelectStage.CancelSelect();
        }

        SetBattleTeam();
        SetBattleItemData();

        m_TweenRewardArea.enabled = false;
        m_TweenRewardArea.transform.localPosition = m_TweenRewardArea.from;
        m_SelectFriendWnd.ObjShow(false);
        m_SelectItemWnd.ObjShow(false);
        m_Team.gameObject.SetActive(false);
        bOpenTeam = false;

        if (uStageID == 0)
        {
            uStageID = GData.PlayerParams.uLastStage;
        }
        _OOMSTAGEDATA_ Target = _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(uStageID);
        StageBtn TargetBtn = null;
        if (Target != null)
        {
            TargetBtn = m_BtnList.Find(r => r.m_BtnObj.m_BtnData.id == Target.uStageBtnID);
        }
        if (TargetBtn == null && m_BtnList.Count > 0)
        {
            TargetBtn = m_BtnList[m_BtnList.Count - 1];
        }
        if (TargetBtn != null)
        {
            SetStage(TargetBtn.m_BtnObj.gameObject);
            Stage TargetStage = m_StageList.Find(r => r.m_StageObj.m_StageData.id == uStageID);
            if (TargetStage == null && m_StageList.Count > 0)
            {
                TargetStage = m_StageList[m_StageList.Count - 1];
            }
            if (TargetStage != null)
            {
                CenterOnStage(TargetStage.m_StageObj);
                TargetStage.m_StageObj.SelectAndGoBattle(TargetStage.m_StageObj.gameObject);
            }
        }

        m_BtnTag_Left.SetActive(m_BtnList.Count >= 6);
        m_BtnTag_Right.SetActive(m_BtnList.Count >= 6);
        UpdateUIData();

        m_RewardTip.SetActive(false);
        m_ItemTip.SetActive(false);
    }

    /// <summary>
    /// A stage is open when it has no previous stage or that stage has been cleared.
    /// </summary>
    bool IsOpenStage(_OOMSTAGEDATA_ StageData)
    {
        if (StageData == null)
            return false;
        return StageData.nAreaPre == 0 || GData.PlayerParams.IsStage((uint)StageData.nAreaPre);
    }

    /// <summary>
    /// Builds the open stages of the clicked button. The same button twice keeps the list as it is;
    /// after the first call of a show the first stage is selected.
    /// </summary>
    public virtual void SetStage(GameObject obj)
    {
        BtnObj Btn = obj.GetComponent<BtnObj>();
        if (m_StageList.Count > 0 && m_StageList[0].m_StageObj.m_StageData.uStageBtnID == Btn.m_BtnData.id)
        {
            return;
        }

        foreach (Stage m_Stage in m_StageList)
        {
            DestroyImmediate(m_Stage.m_StageObj.gameObject);
        }
        m_StageList.Clear();

        foreach (uint uStageID in Btn.m_BtnData.StageIDList)
        {
            _OOMSTAGEDATA_ StageData = _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(uStageID);
            if (!IsOpenStage(StageData))
                continue;
            m_StageList.Add(new Stage(m_StageArea, new Vector3(-356.4F + (m_StageList.Count * 237.6F), -55F, -20F), StageData, this.gameObject, OpenSelectFriendWnd, ClickStage));
        }

        SpringPanel panel = m_StageArea.transform.parent.GetComponent<SpringPanel>();
        if (panel != null)
        {
            panel.enabled = false;
        }
        m_StageArea.transform.parent.GetComponent<UIPanel>().clipRange = new Vector4(-118.8F, -60F, 1180F, 240F);
        m_StageArea.transform.parent.position = new Vector3(0F, 0F, 0F);

        if (!m_bFirstSetStage && m_StageList.Count > 0)
        {
            m_StageList[0].m_StageObj.SelectAndGoBattle(this.gameObject);
        }
        else
        {
            m_bFirstSetStage = false;
        }

        m_StageTag_Left.SetActive(m_StageList.Count >= 5);
        m_StageTag_Right.SetActive(m_StageList.Count >= 5);
    }

    /// <summary>
    /// Scrolls the stage row so the given stage sits in the first slot, when the row is longer than
    /// one page.
    /// </summary>
    void CenterOnStage(StageObj Obj)
    {
        if (m_StageArea.transform.childCount <= m_StageArea.transform.parent.GetComponent<UIDraggablePanelSp>().m_nOnePageMaxObjNum)
            return;
        Vector3 Offset = Obj.transform.position - new Vector3(-356.4F, -55F, -21F);
        SpringPanel panel = m_StageArea.transform.parent.GetComponent<SpringPanel>();
        if (panel != null)
        {
            panel.enabled = false;
        }
        m_StageArea.transform.parent.GetComponent<UIPanel>().clipRange += new Vector4(Offset.x, Offset.y, Offset.z, 0);
        m_StageArea.transform.parent.position -= Offset;
        m_StageArea.GetComponent<UICenterOnChildEx>().Recenter();
    }

    /// <summary>
    /// Selects a stage by ID (the tutorial uses stages 1 to 3), showing its button first. The
    /// button is added when the list does not hold it.
    /// </summary>
    public void SelectStage(uint uStageID)
    {
        _OOMSTAGEDATA_ StageData = _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(uStageID);
        if (StageData == null)
            return;
        StageBtn Btn = m_BtnList.Find(r => r.m_BtnObj.m_BtnData.id == StageData.uStageBtnID);
        if (Btn == null)
        {
            _STAGEBTN_ BtnData = _GAMEDATA_<uint, _STAGEBTN_>.GetData(StageData.uStageBtnID);
            if (BtnData == null)
                return;
            Btn = new StageBtn(m_BtnArea, new Vector3(-385F + (m_BtnList.Count * 192.5F), -264F, -20F), this.gameObject, BtnData, Click);
            m_BtnList.Add(Btn);
        }
        SetStage(Btn.m_BtnObj.gameObject);
        Stage m_Stage = m_StageList.Find(r => r.m_StageObj.m_StageData.id == uStageID);
        if (m_Stage == null)
            return;
        CenterOnStage(m_Stage.m_StageObj);
        ClickStage(m_Stage.m_StageObj);
    }

    public void Click(GameObject obj)
    {
        SetStage(obj);
    }

    /// <summary>
    /// Selects the stage, marks its button and slides the reward area in.
    /// </summary>
    public void ClickStage(StageObj Obj)
    {
        if (m_SelectStage != null)
        {
            m_SelectStage.CancelSelect();
        }
        m_SelectStage = Obj;
        Obj.SetSelect();
        foreach (StageBtn Btn in m_BtnList)
        {
            if (Btn.m_BtnObj.m_BtnData.id == Obj.m_StageData.uStageBtnID)
                Btn.m_BtnObj.SetSelect();
            else
                Btn.m_BtnObj.CancelSelect();
        }

        _OOMSTAGEDATA_ StageData = Obj.m_StageData;
        m_StageName.text = StageData.pAreaName;
        m_StageAp.text = StageData.nStageAp.ToString();
        m_RewardGold.text = StageData.RewardGold.ToString();
        m_RewardExp.text = StageData.RewardEXP.ToString();
        m_StageComment.text = StageData.pComment;
        UpdateBattleTimes();
        for (int i = 0; i < m_RewardIcon.Count; ++i)
        {
            _ITEMOOM_ Item = i < StageData.nRewardId.Length ? _GAMEDATA_<uint, _ITEMOOM_>.GetData((uint)StageData.nRewardId[i]) : null;
            m_RewardIcon[i].gameObject.SetActive(Item != null);
            if (Item != null)
            {
                m_RewardIcon[i].SetIconEx(Item.pIconID, "itemicon", "OOMDATA/ICON/");
            }
        }
        m_RewardTip.SetActive(false);

        m_TweenRewardArea.Reset();
        m_TweenRewardArea.Play(true);
    }

    /// <summary>
    /// Battles done today over the daily limit of the selected stage; empty when it has no limit.
    /// </summary>
    void UpdateBattleTimes()
    {
        if (m_SelectStage == null || m_SelectStage.m_StageData.nDailyLimit == 0)
        {
            m_BattleTimes.text = string.Empty;
            return;
        }
        m_BattleTimes.text = GData.PlayerParams.GetStageBattleNum(m_SelectStage.m_StageData.id) + "/" + m_SelectStage.m_StageData.nDailyLimit;
    }

    void ClickReward(GameObject obj)
    {
        int nIndex = m_RewardIcon.FindIndex(r => r.gameObject == obj);
        _ITEMOOM_ Item = _GAMEDATA_<uint, _ITEMOOM_>.GetData((uint)m_SelectStage.m_StageData.nRewardId[nIndex]);
        m_RewardTipName.text = Item.pName;
        m_RewardTipComment.text = Item.pComment;
        m_RewardTip.SetActive(true);
    }

    void CloseTip(GameObject obj)
    {
        obj.SetActive(false);
    }

    /// <summary>
    /// At the daily limit the player is offered to buy more battles instead.
    /// </summary>
    public virtual void OpenSelectFriendWnd(StageObj Obj)
    {
        if (Obj.m_StageData.nDailyLimit != 0 && GData.PlayerParams.GetStageBattleNum(Obj.m_StageData.id) >= Obj.m_StageData.nDailyLimit)
        {
            string str = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(142).pString, _GAMEDATA_<uint, _SHOP_>.GetData(4).uPrice, _GAMEDATA_<uint, _STRINGDATA_>.GetData(117).pString + _GAMEDATA_<uint, _SHOP_>.GetData(4).pName);
            new Tip(TipWnd.TipType.CHOOSE, str, new TipWnd.YesDo(BuyStageBattleTimes), null, string.Empty, string.Empty);
            return;
        }
        m_SelectFriendWnd.ObjShow(true);
        m_SelectFriendWnd.SetStageIDAndInviteMaxNum(Obj.m_StageData);
    }

    /// <summary>
    /// Buys battles for the selected stage; the reply stores the stage record, then the count and
    /// the resources (the star points spent) are redrawn.
    /// </summary>
    public void BuyStageBattleTimes()
    {
        if (m_SelectStage == null)
            return;
        C2M_BuyStageBattleTimes protocol = new C2M_BuyStageBattleTimes();
        protocol.uStageID = m_SelectStage.m_StageData.id;
        protocol.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, UpdateUIData, Loading.LoadingType.SimpleLoading, false);
    }

    void ClickReturnBtn(GameObject obj)
    {
        ReturnBtn();
    }

    public virtual void ReturnBtn()
    {
        MainScreenEx.m_MainScreenEx.OpenMainScreen();
    }

    void OpenTeam(GameObject obj)
    {
        bOpenTeam = !bOpenTeam;
        m_Team.ObjShow(bOpenTeam);
    }

    #region 出战队伍
    /// <summary>
    /// Slot i shows the hero at battle position i + 1.
    /// </summary>
    public void SetBattleTeam()
    {
        for (int i = 0; i < m_BattleTeam.Count; ++i)
        {
            uint uHeroID = 0;
            if (GData.PlayerParams.m_BattleHeroDatas.TryGetValue((uint)(i + 1), out uHeroID))
                m_BattleTeam[i].HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(uHeroID);
            else
                m_BattleTeam[i].HeroData = null;
            m_BattleTeam[i].SetShow();
        }
    }

    void ClickBattleTeam(GameObject obj)
    {
        m_BattleTeamObj = obj.GetComponent<BattleTeamObj>();
        m_SelectHeroWnd.gameObject.SetActive(true);
        // The first show fills the list in its Start.
        if (m_bSelectHeroWndOpened)
        {
            m_SelectHeroWnd.UpdateData();
        }
        m_bSelectHeroWndOpened = true;
    }

    /// <summary>
    /// The reply (M2C_ChangeBattleTeam) redraws m_BattleTeamObj and closes the hero list.
    /// </summary>
    void SendChangeBattleTeam(uint uHeroID)
    {
        if (m_BattleTeamObj == null)
            return;
        C2M_ChangeBattleTeam protocol = new C2M_ChangeBattleTeam();
        protocol.NewHero = uHeroID;
        protocol.cIndex = (byte)(m_BattleTeam.IndexOf(m_BattleTeamObj) + 1);
        protocol.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, null, Loading.LoadingType.SimpleLoading, false);
    }

    void SelectHero(DB_HERO_DATA HeroDBData)
    {
        SendChangeBattleTeam(HeroDBData.uID);
    }

    void ClearHero(GameObject obj)
    {
        SendChangeBattleTeam(0);
    }
    #endregion

    #region 出战道具
    /// <summary>
    /// Item flag bit 1 fills slot 1 and bit 2 fills slot 2.
    /// </summary>
    public void SetBattleItemData()
    {
        SetBattleItem(m_BattleItem1Icon, m_BattleItem1Num, FindBattleItem(1u));
        SetBattleItem(m_BattleItem2Icon, m_BattleItem2Num, FindBattleItem(2u));
    }

    void SetBattleItem(UISprite Icon, UILabel Num, DB_ITEM_DATA ItemDBData)
    {
        _ITEMOOM_ Item = ItemDBData == null ? null : _GAMEDATA_<uint, _ITEMOOM_>.GetData(ItemDBData.uItemID);
        Icon.gameObject.SetActive(Item != null);
        if (Item == null)
        {
            Num.text = string.Empty;
            return;
        }
        Icon.SetIconEx(Item.pIconID, "itemicon", "OOMDATA/ICON/");
        Num.text = ItemDBData.uNum.ToString();
    }

    DB_ITEM_DATA FindBattleItem(uint uFlag)
    {
        foreach (DB_ITEM_DATA ItemDBData in GData.PlayerParams.m_ItemDatas.Values)
        {
            if ((ItemDBData.uFlag & uFlag) != 0)
                return ItemDBData;
        }
        return null;
    }

    /// <summary>
    /// Opens the item list for the clicked slot, or the item tip when no free battle item is owned.
    /// </summary>
    void ClickBattleItem(GameObject obj)
    {
        m_uSelectItemFlag = (obj == m_BattleItem1) ? 1u : 2u;
        bool bHasItem = false;
        foreach (DB_ITEM_DATA ItemDBData in GData.PlayerParams.m_ItemDatas.Values)
        {
            _ITEMOOM_ Item = _GAMEDATA_<uint, _ITEMOOM_>.GetData(ItemDBData.uItemID);
            if (Item != null && (Item.Type == _ITEMOOM_.ItemType.BATTLE || Item.Type == _ITEMOOM_.ItemType.BATTLE_UNLIMITED) && (ItemDBData.uFlag & (DB_ITEM_DATA.FLAG_BATTLEITEM1 | DB_ITEM_DATA.FLAG_BATTLEITEM2)) == 0)
            {
                bHasItem = true;
                break;
            }
        }
        if (!bHasItem)
        {
            m_ItemTip.SetActive(true);
            return;
        }
        m_SelectItemWnd.m_SelectItem = SelectBattleItem;
        m_SelectItemWnd.ObjShow(true);
        m_SelectItemWnd.SetBattleItemData();
    }

    void SelectBattleItem(object Obj)
    {
        DB_ITEM_DATA ItemDBData = Obj as DB_ITEM_DATA;
        if (ItemDBData == null)
            return;
        m_OldBattleItem = FindBattleItem(m_uSelectItemFlag);
        m_lSelectItemID = ItemDBData.lUniqID;
        C2M_SetBattleItem protocol = new C2M_SetBattleItem();
        protocol.uFlag = m_uSelectItemFlag;
        protocol.lItemUniqID = ItemDBData.lUniqID;
        protocol.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, SetBattleItemEnd, Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// The reply stores only the new item, so the slot bit is taken off the item that held it.
    /// </summary>
    void SetBattleItemEnd()
    {
        if (m_OldBattleItem != null && m_OldBattleItem.lUniqID != m_lSelectItemID)
        {
            m_OldBattleItem.uFlag &= ~m_uSelectItemFlag;
        }
        m_OldBattleItem = null;
        SetBattleItemData();
        m_SelectItemWnd.ObjShow(false);
    }
    #endregion
}
