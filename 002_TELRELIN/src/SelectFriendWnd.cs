/*
 * Builds the friend-hero picker shown before a stage. Each show rebuilds one card, keyed by invite
 * ID, for every entry in the player's friend and non-invite collections, and clears the shared
 * selection list GData.PlayerParams.m_friendHeroForBattle. Card clicks add or remove heroes in
 * that list within the limit set by SetStageIDAndInviteMaxNum, so that call should come before the
 * player picks. The skip handler checks the stage against whichever stage window is active and
 * sends a battle check carrying the selected invite IDs; OnBattle opens the battle.
 */
using System;
using System.Collections.Generic;
using FY;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;

public class SelectFriendWnd : MonoBehaviour
{


    public GameObject m_ObjList;
    public GameObject m_HeroListBtn_Left;
    public GameObject m_HeroListBtn_Right;
    public GameObject m_GoBattleBtn;
    public GameObject m_ReturnBtn;
    public GameObject m_TitleWordIcon;
    public _OOMSTAGEDATA_ m_StageData;
    private bool m_bInit = false;
    private bool m_bShow = false;
    /// <summary>
    /// The selection limit; it stays 1 unless the stage data sets another value.
    /// </summary>
    private int m_nMaxSelectedCount = 1;
    /// <summary>
    /// ClickFriend uses this map to find the card of an already selected hero.
    /// </summary>
    public Dictionary<string, HeroObj> m_HeroList = new Dictionary<string, HeroObj>();//<好友佣兵ID，obj>
    // Use this for initialization
    void Start()
    {
        // The arrows appear only when there are 9 or more cards. Start runs once, when the window
        // first becomes active; by then ObjShow(true) has built the list, but later rebuilds do
        // not re-evaluate the arrows.
        if (m_HeroList.Count < 9)
        {
            m_HeroListBtn_Left.gameObject.SetActiveRecursively(false);
            m_HeroListBtn_Right.gameObject.SetActiveRecursively(false);
        }
        else
        {
            m_HeroListBtn_Left.gameObject.SetActiveRecursively(true);
            m_HeroListBtn_Right.gameObject.SetActiveRecursively(true);
        }

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ObjShow()
    {
        // Toggles according to m_bShow, not the object's active state.
        ObjShow(!m_bShow);
    }

    /// <summary>
    /// Showing always rebuilds the card list, which also drops any earlier selection.
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            this.gameObject.SetActive(true);
            m_bShow = true;
            Init();
            UpdateData();
        }
        else
        {
            this.gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    /// <summary>
    /// The body runs once per window instance. For the two JP version types it swaps the title and
    /// return-button sprites and moves and rescales the return button.
    /// </summary>
    private void Init()
    {
        if (m_bInit)
        {
            return;
        }
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST ||
            GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_TitleWordIcon.GetComponent<UISprite>().SetIconEx("SelectFriendWord", "atlas5jp_ui", "OOMDATA/ALLINONE");
            m_ReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_ReturnBtn.transform.localPosition = new Vector3(435, 290, -5);
            m_ReturnBtn.transform.localScale = new Vector3(90, 60, 1f);
        }

        m_bInit = true;
    }

    private void UpdateData()
    {
        SetFriend();

    }
    private void ReturnBtn()
    {
        ObjShow(false);
    }

    public void SetStageIDAndInviteMaxNum(_OOMSTAGEDATA_ StageData)
    {
        // A null stage is still stored and shows a message, while the previous limit is kept. With
        // condition 4 the limit comes from nStageCondParam; for example, a value of 3 allows three
        // friend heroes. Any other condition allows one.
        m_StageData = StageData;
        if (StageData == null)
        {
            new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(137), null, null, string.Empty, string.Empty);
            return;
        }
        if (m_StageData.nStageCond == 4)
        {
            m_nMaxSelectedCount = m_StageData.nStageCondParam;
        }
        else
        {
            m_nMaxSelectedCount = 1;
        }
    }

    /// <summary>
    /// Only one stage-window branch applies, tested in the order regular, activity, hero story, and
    /// each rejects a missing stage with a message. The activity branch also rejects a stage whose
    /// map check fails at the adjusted time. If nothing rejects and a stage is set, the check is
    /// sent even when none of those windows is active.
    /// </summary>
    private void OnSkipBtnClick()
    {
        if (MainScreenEx.m_MainScreenEx.m_StageWnd != null && MainScreenEx.m_MainScreenEx.m_StageWnd.gameObject.activeInHierarchy)
        {
            if (m_StageData == null)
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(137), null, null, string.Empty, string.Empty);
                return;
            }


        }
        else if (MainScreenEx.m_MainScreenEx.m_ActivityStageWnd != null && MainScreenEx.m_MainScreenEx.m_ActivityStageWnd.gameObject.activeInHierarchy)
        {
            if (m_StageData != null)
            {
                uint uOrdID = m_StageData.uStageBtnID;
                // The current time shifted by lServerTime ticks, passed to CheakActMap.
                DateTime _open_time = new DateTime(DateTime.Now.Ticks + GData.PlayerParams.m_SelfData.lServerTime);
                if (!TransData.CheakActMap(uOrdID, GData.PlayerParams.m_ActMapData, _open_time))
                {
                    new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(3534), null, null, string.Empty, string.Empty);
                    return;
                }
            }
            else
            {
                new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(137), null, null, string.Empty, string.Empty);
                return;
            }
        }
        else if (MainScreenEx.m_MainScreenEx.m_HeroStoryStageWnd != null &&
            MainScreenEx.m_MainScreenEx.m_HeroStoryStageWnd.gameObject.activeInHierarchy && m_StageData == null)
        {
            new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(137), null, null, string.Empty, string.Empty);
            return;
        }
        if (m_StageData != null)
        {
            C2M_CanOnBattleCheck send = new C2M_CanOnBattleCheck();
            send.uStageID = ((_GAMEDATA_<_OOMSTAGEDATA_>)m_StageData).id;
            send.login_id = GData.m_lLoginID;
            // Every selected friend hero contributes its invite ID in list order; an empty
            // selection sends an empty array.
            List<string> _sInvatbattleIds = new List<string>();
            foreach (FriendHeroData _fhd in GData.PlayerParams.m_friendHeroForBattle)
            {
                _sInvatbattleIds.Add(_fhd.pInviteID);
            }
            send.pInviteIDs = _sInvatbattleIds.ToArray();
            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(send);
        }
    }

    public void OnBattle(uint uStageID)
    {
        // Opens the battle window first, then asks it to build the battle for uStageID.
        MainScreenEx.m_MainScreenEx.OpenBattleWnd();
        MainScreenEx.m_MainScreenEx.m_BattleWnd.CreateBattle(uStageID);
    }

    public void SetFriend()
    {
        // Clearing the shared selection first keeps it consistent with the unselected cards
        // rebuilt below.
        GData.PlayerParams.m_friendHeroForBattle.Clear();
        foreach (HeroObj temp in m_HeroList.Values)
        {
            // DestroyImmediate removes the old cards at once, so the grid repositioning at the end
            // sees only the new ones.
            GameObject.DestroyImmediate(temp.gameObject);
        }
        m_HeroList.Clear();
        // Cards for this group differ from the non-invite group below only in the name "0-Friend"
        // and the value 20 instead of 10.
        foreach (FriendHeroData _fhd in GData.PlayerParams.m_Friend.Values)
        {
            _HERODATA_ pHero = _GAMEDATA_<uint, _HERODATA_>.GetData(_fhd.HeroData.uID);

            HeroObj nowhero = GData.dataLoadManager.LoadObject("HeroObj", "OOMGUI/HeroWnd/").GetComponent<HeroObj>();
            nowhero.gameObject.transform.parent = m_ObjList.transform;
            nowhero.transform.localPosition = new Vector3(nowhero.transform.localPosition.x, nowhero.transform.localPosition.y, -20);
            nowhero.m_Face.SetIconEx(pHero.pHeroShowSprite + "l", pHero.pHeroShowAtlas, "OOMDATA/ROLE/");
            nowhero.m_Rank.spriteName = pHero.cRank.ToString();
            nowhero.m_Arms.spriteName = "ArmyType" + pHero.cArmyType;
            nowhero.gameObject.AddComponent<UIDragPanelContentsSp>();
            nowhero.m_BattleTimes.text = _fhd.HeroData.uNum.ToString();
            nowhero.name = "0-Friend";
            nowhero.m_Level.text = _fhd.HeroData.uLv.ToString();
            nowhero.m_FriendName.text = _fhd.pFriendName;
            nowhero.m_FriendData = _fhd;
            UIEventListener.Get(nowhero.gameObject).onClick += ClickFriend;
            NGUITools.SetActive(nowhero.gameObject, true);
            nowhero.m_BattleTimesShow.SetActive(true);


            // Shows 0 for a hero whose invite ID is already in m_AllInviteBattleID, and 20
            // otherwise.
            if (GData.PlayerParams.m_AllInviteBattleID.Contains(_fhd.pInviteID))
            {
                nowhero.m_AddFriendNum.text = "0";
            }
            else
            {
                nowhero.m_AddFriendNum.text = 20.ToString();
            }
            nowhero.m_OnlyFriendShow.SetActive(true);
            nowhero.m_NotSelectUse.SetActive(false);
            nowhero.m_Wait.SetActive(false);
            nowhero.m_Accept.SetActive(false);
            nowhero.m_NewGetTip.SetActive(false);

            // Every card starts unselected, matching the cleared selection list.
            nowhero.CancelSelect();
            // Six star slots, with the first cRarity shown; for example, rarity 4 shows slots 0–3
            // and hides 4–5.
            for (int i = 0; i < 6; ++i)
            {
                if (i < pHero.cRarity)
                {
                    nowhero.m_StarList[i].gameObject.SetActive(true);
                }
                else
                {
                    nowhero.m_StarList[i].gameObject.SetActive(false);
                }
            }
            // Dictionary.Add throws if two heroes share an invite ID, including one found in both
            // collections.
            m_HeroList.Add(nowhero.m_FriendData.pInviteID, nowhero);
        }
        foreach (FriendHeroData _fhd in GData.PlayerParams.m_NoInviteFriend.Values)
        {
            _HERODATA_ pHero = _GAMEDATA_<uint, _HERODATA_>.GetData(_fhd.HeroData.uID);

            HeroObj nowhero = GData.dataLoadManager.LoadObject("HeroObj", "OOMGUI/HeroWnd/").GetComponent<HeroObj>();
            nowhero.gameObject.transform.parent = m_ObjList.transform;
            nowhero.transform.localPosition = new Vector3(nowhero.transform.localPosition.x, nowhero.transform.localPosition.y, -20);
            nowhero.m_Face.SetIconEx(pHero.pHeroShowSprite + "l", pHero.pHeroShowAtlas, "OOMDATA/ROLE/");
            nowhero.m_Rank.spriteName = pHero.cRank.ToString();
            nowhero.m_Arms.spriteName = "ArmyType" + pHero.cArmyType;
            nowhero.gameObject.AddComponent<UIDragPanelContentsSp>();
            nowhero.m_BattleTimes.text = _fhd.HeroData.uNum.ToString();
            nowhero.m_Level.text = _fhd.HeroData.uLv.ToString();
            nowhero.name = "1-NotFriend";
            nowhero.m_FriendName.text = _fhd.pFriendName;
            nowhero.m_FriendData = _fhd;
            UIEventListener.Get(nowhero.gameObject).onClick += ClickFriend;
            NGUITools.SetActive(nowhero.gameObject, true);
            nowhero.m_BattleTimesShow.SetActive(true);
            nowhero.m_OnlyFriendShow.SetActive(true);
            nowhero.m_NotSelectUse.SetActive(false);
            if (GData.PlayerParams.m_AllInviteBattleID.Contains(_fhd.pInviteID))
            {
                nowhero.m_AddFriendNum.text = "0";
            }
            else
            {
                nowhero.m_AddFriendNum.text = 10.ToString();
            }
            nowhero.m_Wait.SetActive(false);
            nowhero.m_Accept.SetActive(false);
            nowhero.m_NewGetTip.SetActive(false);

            nowhero.CancelSelect();
            for (int i = 0; i < 6; ++i)
            {
                if (i < pHero.cRarity)
                {
                    nowhero.m_StarList[i].gameObject.SetActive(true);
                }
                else
                {
                    nowhero.m_StarList[i].gameObject.SetActive(false);
                }
            }
            m_HeroList.Add(nowhero.m_FriendData.pInviteID, nowhero);
        }
        // Lays out the rebuilt cards, then notifies an open tutorial window.
        m_ObjList.GetComponent<UIGridSp>().Reposition(true);
        if (MainScreenEx.m_MainScreenEx.m_TutorialWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_TutorialWnd.SelectFriend();
        }
    }

    //点击某个佣兵之后
    private void ClickFriend(GameObject obj)
    {
        // Three cases: clicking a selected hero removes it; with a limit of 1, the earlier pick is
        // deselected and replaced; with a higher limit, the hero is added only while below the
        // limit. Example with limit 3 and three picks: a fourth card does nothing, and clicking a
        // picked card frees a slot.
        HeroObj nowHero = obj.GetComponent<HeroObj>();

        //要是玩家选择了第N个上阵的佣兵 将第N个佣兵从上阵列表中移除，然后将该佣兵bg撤销
        if (GData.PlayerParams.m_friendHeroForBattle.Contains(nowHero.m_FriendData))// 如果玩家当前选择的佣兵包含了所在佣兵对象的FriendData
        {
            GData.PlayerParams.m_friendHeroForBattle.Remove(nowHero.m_FriendData);// 玩家当前上阵的佣兵列表中，删除掉所点击的那个佣兵的友情数据
            nowHero.CancelSelect();//取消所点击的这个佣兵对象
        }
        //如果上阵佣兵只有一个人
        else if (m_nMaxSelectedCount == 1)
        {
            if (GData.PlayerParams.m_friendHeroForBattle.Count > 0)// 如果玩家当前上阵的佣兵列表大于0了
            {
                foreach (FriendHeroData _fhd in GData.PlayerParams.m_friendHeroForBattle)// 找到这个佣兵，然后把相应的对象拿到，取消
                {
                    // Expects a card for every selected invite ID; SetFriend clears the selection
                    // whenever it rebuilds the cards.
                    m_HeroList[_fhd.pInviteID].CancelSelect();
                }
                GData.PlayerParams.m_friendHeroForBattle.Clear();
            }
            GData.PlayerParams.m_friendHeroForBattle.Add(nowHero.m_FriendData);//添加所点击的佣兵
            nowHero.SetSelect();//设置该佣兵为选中
        }
        //***如果能接受多个上阵佣兵
        else
        {
            if (GData.PlayerParams.m_friendHeroForBattle.Count >= m_nMaxSelectedCount)//如果玩家当前上阵的佣兵个数已达上限
            {
                return;//不能再点击去加入进来
            }
            GData.PlayerParams.m_friendHeroForBattle.Add(nowHero.m_FriendData); //将该对象的友情信息添加到玩家当前上阵的忧情存储列表中
            nowHero.SetSelect();// 设置该对象为选中
        }

    }
}
