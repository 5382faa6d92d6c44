/*
 * Runs a hero upgrade window with three panels (level-up, rank-up and special-skill inheritance),
 * switched through m_Type so that one panel shows at a time. A hero picked in the selection
 * sub-window arrives through SetData, which fills the card, the skill texts, the material slots
 * and the gold cost. Each action button checks local conditions first: a chosen hero, an idle
 * animation, player level, gold and materials. It then sends a request through MainScreenEx with
 * one of the ReSet methods as the callback. Those methods start RankUpWndAni sequences whose named
 * steps redraw the card and the sword area, and the free skill-change counter is recomputed before
 * the change-skill area is drawn.
 */
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using System.Collections.Generic;
using System;

//! 工资窗口类
//! 升级，突破，继承功能的处理
//! 工资，元气点，友情点的处理
public class RankUpWnd : MonoBehaviour {

    /// <summary>
    /// Panel currently shown. NULL is set when the window hides, so the next show redraws the
    /// level-up panel.
    /// </summary>
    public enum WndType : byte {
        NULL,
        RANKUP,
        LEVELUP,
        LEARNSKILL,
    }

    #region Object
        public GameObject m_ReturnBtn;
        public GameObject m_BtnObj3;
        public GameObject m_BtnObj2;

        //! 右下角显示职业图案
        public UISprite m_ArmyType;
        //! 右下角显示星级阶级图标
        public UISprite m_RankBox;
        /// <summary>
        /// Star icons toggled by SetStar, which indexes six entries, so this list needs at least
        /// six.
        /// </summary>
        public List<UISprite> m_Star = new List<UISprite>();
        public UILabel m_HeroName;
        public UILabel m_HeroLv;

        public UISprite m_Face;

        /// <summary>
        /// Material slots filled by SetOblation, which indexes four entries, so at least four are
        /// needed.
        /// </summary>
        public List<Oblation> OblationList = new List<Oblation>();

        public UISprite m_Icon;

        public GameObject m_SkillBg;
        public UILabel m_SpecialSkillName;
        public UILabel m_SpecialSkillComment;

        public UILabel m_LevelUpCost;
        public UILabel m_Lv;

        public UILabel m_SpecialSkillNameInSword;
        public UILabel m_SpecialSkillCommentInSword;

        public RankUpWndAni m_RankUpWndAni;

        public GameObject m_RankUpShow;
        public GameObject m_RankUpBtn;

        public GameObject m_LevelUpShow;
        public GameObject m_LevelUpBtn;

        public GameObject m_LearnSkillShow;
        public GameObject m_DecideLearnBtn;

        public GameObject m_TitleHeroData;
        public GameObject m_TitleSkillData;

        public GameObject m_SelectHeroBtn;

        public GameObject m_Empty;

        public GameObject m_TipShow;

        public GameObject m_EmptyShow;
        public GameObject m_NotEnoughShow;

        public GameObject m_FreeShow;
        public GameObject m_FreeUpdateBtn;
        public GameObject m_NoFreeShow;
        public GameObject m_UpdateBtn;
        public GameObject m_NeedIcon;

        public SelectHeroWndInRankUp m_SelectHeroWnd;

        public Color m_NotEnoughColor;
        public Color m_EnoughColor;

        /// <summary>
        /// Hero being upgraded. It is null until one is picked, and most actions and cost refreshes
        /// return early while it is null.
        /// </summary>
        public DB_HERO_DATA m_TargetHeroDBData;

        public UILabel m_ChangeSkillCost;

        public TipObj m_FreeTimes;
        public TipObj m_DBtnFreeTimes;
        /// <summary>
        /// Remaining VIP free changes plus plain free changes, written by getFreeChangeSkillTimes
        /// and read just after each call to it.
        /// </summary>
        private int FreeChangeSkillTimes;

        public UISprite m_1UP;
        public UISprite m_10UP;
        /// <summary>
        /// Levels bought per request, 1 or 10, set by LvNum1 and LvNum10. It is used both for the
        /// gold sum in SetLvNeedMoney and as C2M_HeroLvUp.nNum.
        /// </summary>
        private int m_nLevelUpNum = 1;

        public UISprite m_Select1;
        public UISprite m_Select3;
        public UISprite m_Select5;
        public UISprite m_Select7;
        public UISprite m_Select9;
        /// <summary>
        /// Rank-up multiplier, one of 1, 3, 5, 7 or 9. It multiplies every material count in
        /// SetOblation and is sent as C2M_HeroRankUp.nNum.
        /// </summary>
        private int m_nRankUpNum = 1;

        /// <summary>
        /// Level gain shown in the floating "+N LV" text. ChangeHeroDataLevelUp does nothing while
        /// it is 0 and clears it after showing.
        /// </summary>
        public int m_nAddNum;
    #endregion Object

    public WndType m_Type;

    #region Data
        //! 金币
        public UILabel m_Gold;
        //! 友情点
        public UILabel m_FriendPoint;
        //! 星石
        public UILabel m_StarPoint;
    #endregion Data

    //! 是否初始化
    private bool m_bInit;
    /// <summary>
    /// Visibility flag that the parameterless ObjShow inverts.
    /// </summary>
    private bool m_bShow;
    static Action<Oblation> gm;

    /// <summary>
    /// Copies gold, friendship points and GetPoints() from the player data into the three labels.
    /// Call it after any of those values changes.
    /// </summary>
    public void UpdateUIData() {
        m_Gold.text = GData.PlayerParams.m_SelfData.nGold.ToString();
        m_FriendPoint.text = GData.PlayerParams.m_SelfData.nFriendPoint.ToString();
        m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
    }
    
    /// <summary>
    /// Creates the hero selection sub-window on first use and reuses it afterwards. On creation it
    /// is loaded from the OOMGUI/RankUpWnd/ prefab path, parented to this window at z -500, and its
    /// click handler is set to SetData so picking a hero fills this window. Later openings only
    /// call UpdateForReIn, so the handlers are not wired twice.
    /// </summary>
    private void CreateSelectHeroWndInRankUpWnd() {
	    if(m_SelectHeroWnd == null) {
		    m_SelectHeroWnd = GData.dataLoadManager.LoadObject("SelectHeroWndInRankUp","OOMGUI/RankUpWnd/").GetComponent<SelectHeroWndInRankUp>();
		    m_SelectHeroWnd.transform.parent = transform;
		    m_SelectHeroWnd.transform.localPosition = new Vector3(0,0,-500);
		    m_SelectHeroWnd.m_Click = SetData;
		    m_SelectHeroWnd.m_IsMatchNoShowCond = m_SelectHeroWnd.IsPatrol;
            m_SelectHeroWnd.m_clickReturnBtn = m_SelectHeroWnd.ClickReturnThenClose;
		    m_SelectHeroWnd.gameObject.SetActive(true);
	    } else {
            m_SelectHeroWnd.UpdateForReIn();
            m_SelectHeroWnd.gameObject.SetActive(true);
	    }
    }
	
    /// <summary>
    /// Toggle: shows when hidden and hides when shown, based on m_bShow.
    /// </summary>
    public void ObjShow() {
        ObjShow(!m_bShow);
    }

    //! 显示或者隐藏窗口
    public void ObjShow(bool bShow) {
        // Showing runs Init, which acts only once, and then UpdateData, so the window always
        // reopens on the level-up panel.
        if(bShow) {
                                gameObject.SetActive(true);
                                m_bShow = true;
                                Init();
                                UpdateData();

        } else {
            // Clearing m_Type lets OnLevelUpType get past its "already on this panel" check on the
            // next show.
            m_Type = WndType.NULL;
            gameObject.SetActive(false);
            m_bShow = false;

        }
    }

    #region TUTORIAL
        /// <summary>
        /// Each tutorial entry opens its tutorial window and then repeats the same steps as
        /// ObjShow(true).
        /// </summary>
        public void ShowTutorial() {
            TutorialWndCreator.CreateTutorialWnd(9);
            gameObject.SetActive(true);
            m_bShow = true;
            Init();
            UpdateData();
        }
        public void ShowTutorialBySkill() {
            TutorialWndCreator.CreateTutorialWnd(12);
            gameObject.SetActive(true);
            m_bShow = true;
            Init();
            UpdateData();
        }
        public void ShowTutorialByRankUp() {
            TutorialWndCreator.CreateTutorialWnd(14);
            gameObject.SetActive(true);
            m_bShow = true;
            Init();
            UpdateData();
        }
    #endregion TUTORIAL

    /// <summary>
    /// For the JP version types, swaps the button art for sprites from the jp atlases and moves and
    /// shrinks the return button to 0.8 scale. It then attaches the click handlers. Because the
    /// handlers are added with +=, this must run only once, which Init's m_bInit guard ensures.
    /// </summary>
    void SetBtn() {
        if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST ||
            GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP) {
            m_ReturnBtn.GetComponentInChildren<UISprite>().SetIconEx("BigReturnBtn",
                "atlas1jp_ui",
                "OOMDATA/ALLINONE");
            m_ReturnBtn.transform.localPosition = new Vector3(435, 290, -108);
            m_ReturnBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
            m_LevelUpBtn.GetComponentInChildren<UISprite>().SetIconEx("LevelUpBtnInRankUpWnd",
                "atlas4jp_ui",
                "OOMDATA/ALLINONE");
            m_RankUpBtn.GetComponent<UISprite>().SetIconEx("RankUpBtn",
                "atlas4jp_ui",
                "OOMDATA/ALLINONE");
            m_TipShow.GetComponent<UISprite>().SetIconEx("SelectOtherHeroWord",
                "atlas4jp_ui",
                "OOMDATA/ALLINONE");
            m_FreeUpdateBtn.GetComponent<UISprite>().SetIconEx("FreeUpDateBtn",
                "atlas4jp_ui",
                "OOMDATA/ALLINONE");
            m_UpdateBtn.GetComponent<UISprite>().SetIconEx("UpDateBtn",
                "atlas4jp_ui",
                "OOMDATA/ALLINONE");
            m_NotEnoughShow.GetComponent<UISprite>().SetIconEx("NoEnoughShow",
                "atlas4jp_ui",
                "OOMDATA/ALLINONE");
            m_DecideLearnBtn.GetComponentInChildren<UISprite>().SetIconEx("DecideLearnBtn",
                "atlas4jp_ui",
                "OOMDATA/ALLINONE");
            m_SkillBg.GetComponent<UISprite>().SetIconEx("SkillBg",
                "atlas4jp_ui",
                "OOMDATA/ALLINONE");
        }
	    UIEventListener.Get(m_SelectHeroBtn).onClick += SelectHeroBtnOnClick;
        UIEventListener.Get(m_1UP.gameObject).onClick += LvNum1;
        UIEventListener.Get(m_10UP.gameObject).onClick += LvNum10;

        UIEventListener.Get(m_Select1.gameObject).onClick += RankNum1;
        UIEventListener.Get(m_Select3.gameObject).onClick += RankNum3;
        UIEventListener.Get(m_Select5.gameObject).onClick += RankNum5;
        UIEventListener.Get(m_Select7.gameObject).onClick += RankNum7;
        UIEventListener.Get(m_Select9.gameObject).onClick += RankNum9;

        // The badge is set only when free changes remain; otherwise it keeps its prefab state
        // until SetVipFreeTimes runs.
        getFreeChangeSkillTimes();
        if(FreeChangeSkillTimes > 0) {
            m_DBtnFreeTimes.SetNum(FreeChangeSkillTimes, true);
		}
    }

    void Init() {
        if(m_bInit){
            return;
        }

        //! 换技能需要的元气点
	    m_ChangeSkillCost.text = _GAMEDATA_<uint,_SHOP_>.GetData(3).uPrice.ToString();
        SetBtn();
        AllSelectLvNumToZero();
        AllSelectRankNumToZero();
        // The initial choice is 1 level and x1 rank. Lerp(white, white, 0) gives plain white for
        // the active button, and Lerp(black, white, 0.494) gives a mid grey of about 0.494 per
        // channel for the inactive one.
        m_1UP.GetComponent<Shock>().Play();
        m_1UP.color = Color.Lerp(Color.white, Color.white, 0.0f);
        m_10UP.color = Color.Lerp(Color.black, Color.white, 0.494f);
        m_Select1.GetComponent<Shock>().Play();

	    m_bInit = true;

    }

    /// <summary>
    /// Resets all five rank buttons to a 52 x 52 scale; the RankNum handlers then only set the
    /// multiplier and refresh the materials.
    /// </summary>
    void AllSelectRankNumToZero() {
        m_Select1.transform.localScale = new Vector3(52, 52, 1);
        m_Select3.transform.localScale = new Vector3(52, 52, 1);
        m_Select5.transform.localScale = new Vector3(52, 52, 1);
        m_Select7.transform.localScale = new Vector3(52, 52, 1);
        m_Select9.transform.localScale = new Vector3(52, 52, 1);
    }

    /// <summary>
    /// Resets both level buttons to the same 89.6 x 49.6 scale before a new choice is marked by
    /// colour.
    /// </summary>
    void AllSelectLvNumToZero() {

        m_1UP.transform.localScale = new Vector3(89.6f, 49.6f, 1);
        m_10UP.transform.localScale = new Vector3(89.6f, 49.6f, 1);
    }

    /// <summary>
    /// Recomputes the gold cost for one level and swaps the highlight: white for the active button,
    /// grey for the inactive one.
    /// </summary>
    void LvNum1(GameObject Obj) {
        AllSelectLvNumToZero();
        m_nLevelUpNum = 1;
        SetLvNeedMoney();
        m_1UP.color = Color.Lerp(Color.white, Color.white, 0.0f);
        m_10UP.color = Color.Lerp(Color.black, Color.white, 0.494f);
    }

    void LvNum10(GameObject Obj) {
        AllSelectLvNumToZero();
        m_nLevelUpNum = 10;
        SetLvNeedMoney();
        m_1UP.color = Color.Lerp(Color.black, Color.white, 0.494f);
        m_10UP.color = Color.Lerp(Color.white, Color.white, 0.0f);
    }

    /// <summary>
    /// Each RankNum handler sets the multiplier and then rebuilds the material slots, so the counts
    /// and the enough/not-enough colours follow it.
    /// </summary>
    void RankNum1(GameObject Obj) {
        AllSelectRankNumToZero();
        m_nRankUpNum = 1;
        SetOblationList();
    }

    void RankNum3(GameObject Obj) {
        AllSelectRankNumToZero();
        m_nRankUpNum = 3;
        SetOblationList();
    }

    void RankNum5(GameObject Obj) {
        AllSelectRankNumToZero();
        m_nRankUpNum = 5;
        SetOblationList();
    }

    void RankNum7(GameObject Obj) {
       AllSelectRankNumToZero();
        m_nRankUpNum = 7;
        SetOblationList();
    }

    void RankNum9(GameObject Obj) {
        AllSelectRankNumToZero();
        m_nRankUpNum = 9;
        SetOblationList();
    }

    /// <summary>
    /// Refreshes the currency labels and switches to the level-up panel.
    /// </summary>
    void UpdateData() {
        UpdateUIData();
        OnLevelUpType();

    }
  

    /// <summary>
    /// Recomputes the free changes. A positive count is shown both in the panel and on the button
    /// badge; otherwise the paid view shows and the badge hides.
    /// </summary>
    void SetVipFreeTimes()
    {
        getFreeChangeSkillTimes();
        if (FreeChangeSkillTimes > 0)
        {
            m_FreeTimes.SetNum(FreeChangeSkillTimes, true);
            m_DBtnFreeTimes.SetNum(FreeChangeSkillTimes, true);
            m_FreeShow.SetActive(true);
            m_NoFreeShow.SetActive(false);
        }
        else
        {
            m_NoFreeShow.SetActive(true);
            m_FreeShow.SetActive(false);
            m_DBtnFreeTimes.gameObject.SetActive(false);
        }
    }

    //! 升级类型的界面选择
    void OnLevelUpType() {
        // Re-entering the current panel is ignored, so repeated clicks do not redraw it.
        if(m_Type == WndType.LEVELUP) {
            return;
        }
        //! 如果选择卡牌动画还没有完毕，不能进行双球切换
        if(m_RankUpWndAni.bIsPlaying) {
            return;
        }
        m_Type = WndType.LEVELUP;
         // With no hero, the empty placeholder shows and the cost widgets hide; with a hero, the
         // card and cost widgets show.
         if(m_TargetHeroDBData == null) {

            m_Face.gameObject.SetActive(false);
            m_Empty.SetActive(true);
            m_NeedIcon.SetActive(false);
            m_LevelUpCost.gameObject.SetActive(false);
            m_EmptyShow.SetActive(false);

        } else {
            m_Face.gameObject.SetActive(true);
            m_Empty.SetActive(false);
            m_NeedIcon.SetActive(true);
            m_LevelUpCost.gameObject.SetActive(true);
            m_EmptyShow.SetActive(true);
        }
        m_RankUpShow.SetActive(false);
        m_LearnSkillShow.SetActive(false);
        m_TitleSkillData.SetActive(false);


        m_LevelUpShow.SetActive(true);
        m_TitleHeroData.SetActive(true);
        m_TipShow.SetActive(true);
    }
    //! 升段阶类型界面选择
    public void OnRankUpType() {
        // Rank-up is refused below player level 4, and string 154 is formatted with "4".
        if(GData.PlayerParams.m_SelfData.cLevel < 4){
            new Tip(TipWnd.TipType.TIP,string.Format(TELRELIN.GameData._STRINGDATA_.GetString(154),"4"));
            return;
        }
        if(m_Type == WndType.RANKUP) {
            return;
        }
        if(m_RankUpWndAni.bIsPlaying) {
            return;
        }
        m_Type = WndType.RANKUP;

	    if(m_TargetHeroDBData == null) {
            m_Face.gameObject.SetActive(false);
            m_Empty.SetActive(true);
            // Without a hero, every material slot is hidden along with the not-enough marker.
            OblationList.ForEach(delegate(Oblation r){
                r.gameObject.SetActive(false);
            });
            m_EmptyShow.SetActive(false);
            m_NotEnoughShow.SetActive(false);
	    } else {
            m_Face.gameObject.SetActive(true);
            m_Empty.SetActive(false);
            m_EmptyShow.SetActive(true);

	    }
        m_LevelUpShow.SetActive(false);
        m_LearnSkillShow.SetActive(false);

        m_TitleSkillData.SetActive(false);
        m_TitleHeroData.SetActive(true);

        m_RankUpShow.SetActive(true);
        m_TipShow.SetActive(true);

    }

    //! 继承技能类型界面选择
    public void OnLearnSkillType() {
        // Inheritance is refused below player level 5, using the same string 154 formatted with
        // "5".
        if(GData.PlayerParams.m_SelfData.cLevel < 5){
            new Tip(TipWnd.TipType.TIP,string.Format(TELRELIN.GameData._STRINGDATA_.GetString(154),"5"));
            return;
        }
        if(m_Type == WndType.LEARNSKILL) {
            return;
        }
        if(m_RankUpWndAni.bIsPlaying) {
            return;
        }
        m_Type = WndType.LEARNSKILL;

        // The free change counters are refreshed each time this panel opens.
        SetVipFreeTimes();

	    if(m_TargetHeroDBData == null) {
            m_Face.gameObject.SetActive(false);
            m_Empty.SetActive(true);
            m_EmptyShow.SetActive(false);
	    } else {
            m_Face.gameObject.SetActive(true);
            m_Empty.SetActive(false);
            m_EmptyShow.SetActive(true);
	    }
        m_TitleSkillData.SetActive(true);

        m_RankUpShow.SetActive(false);
        m_LevelUpShow.SetActive(false);

        m_LearnSkillShow.SetActive(true);

        m_TitleHeroData.SetActive(false);
        m_TipShow.SetActive(false);
        // The sword area shows the player's current inheritable skill, or the fallback text when
        // its id is 0.
        ChangeSKillDataInSword(GData.PlayerParams.m_SelfData.uSpecialSkillID);

    }

    
    //! 升段阶按纽
    void OnRankUp() {
	    // The checks run in this order: a hero is chosen, it has a rank-up target (uRankUpID
	    // non-zero), materials suffice, the animation is idle, and the level cap is reached.
	    if(m_TargetHeroDBData == null) {
		    return;
	    }

        _HERODATA_ RankUpHero = _GAMEDATA_<uint,_HERODATA_>.GetData(m_TargetHeroDBData.uID);
        if(RankUpHero.uRankUpID == 0){
            new Tip(TipWnd.TipType.TIP,_GAMEDATA_<uint, _STRINGDATA_>.GetData(4001).pString);
            return;
        }

        // Material sufficiency is read from m_NotEnoughShow, which SetOblation sets whenever any
        // slot lacks material.
        if(m_NotEnoughShow.activeInHierarchy){
            new Tip(TipWnd.TipType.TIP,_GAMEDATA_<uint, _STRINGDATA_>.GetData(4002).pString);
            return;
        }
        //! 如果动画没播完，不让点
	    if(m_RankUpWndAni.bIsPlaying) {
		    return;
	    }

        if(!CanRankUpByLv(m_TargetHeroDBData)) {
            return;
        }
	    // The request carries the hero id, the rank multiplier and the login id, and
	    // ReSetRankUpData is passed as the callback.
	    C2M_HeroRankUp RankUpHero2 = new C2M_HeroRankUp();
	    RankUpHero2.uHeroID = m_TargetHeroDBData.uID;
        RankUpHero2.nNum = m_nRankUpNum;
        RankUpHero2.login_id = GData.m_lLoginID;
	    MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(RankUpHero2, ReSetRankUpData, Loading.LoadingType.SimpleLoading, false);
    }

    //! 判断转职的武将等级是否达到最大值
    bool CanRankUpByLv(DB_HERO_DATA RankUpHero) {
        // Rank-up needs the hero at its level cap of 10 times cRank. For example, cRank 3 gives a
        // cap of 30, so at level 29 string 4004 is shown with "30" and false is returned. Missing
        // hero data shows string 137.
        _HERODATA_ Hero = _GAMEDATA_<uint, _HERODATA_>.GetData(RankUpHero.uID);
        if(Hero != null) {
            int nMaxLv = 10 * (int)Hero.cRank;
            if(RankUpHero.uLv >= nMaxLv) {
                return true;
            }
            new Tip(TipWnd.TipType.TIP, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(4004).pString, nMaxLv.ToString()));
        } else {
            new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(137).pString);
        }

        return false;
    }

    //! 当重新获得C2S_MS_HeroRankUp消息时，对剑部分进行替换ani处理
    void ChangeInSwordDataRankUp(){
        // Rebuilds the material slots for the same hero and calls AlphaOver only when a hero is
        // set.
        if(SetRankUpCost(m_TargetHeroDBData)) {
        m_RankUpWndAni.AlphaOver();
        }
    }

    //! 当重新获得M2C_ServerResponseProHeroRankUp消息时，对武将部分进行替换ani处理
    void ChangeHeroDataRankUp() {
	    // Redraws the card title area after rank-up from the hero record, which the rank-up
	    // callback path does not reassign here.
	    SetTitleData(m_TargetHeroDBData);
    }

    //! 升级按纽
    void OnLevelUp() {
	    if(m_TargetHeroDBData == null) {
		    return;
	    }
        //! 如果动画没播完，不让点
	    if(m_RankUpWndAni.bIsPlaying) {
		    return;
	    }

	    // The gold check parses the cost label written by SetLvNeedMoney, so the label must
	    // reflect the current level multiplier.
	    if(GData.PlayerParams.m_SelfData.nGold < uint.Parse(m_LevelUpCost.text)) {
		    new Tip(TipWnd.TipType.TIP,_GAMEDATA_<uint,_STRINGDATA_>.GetData(130).pString);
		    return;
	    }

        _HERODATA_ Hero = _GAMEDATA_<uint, _HERODATA_>.GetData(m_TargetHeroDBData.uID);
        // Level-up is refused at the cap of 10 times cRank, the same cap CanRankUpByLv requires
        // for rank-up.
        if(m_TargetHeroDBData.uLv >= 10 * (int)Hero.cRank) {
            new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(138).pString);
            return;

        }
	    C2M_HeroLvUp HeroLvUp = new C2M_HeroLvUp();
	    HeroLvUp.uHeroID = this.m_TargetHeroDBData.uID;
        HeroLvUp.nNum = m_nLevelUpNum;
        HeroLvUp.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(HeroLvUp, ReSetLvUpData, Loading.LoadingType.SimpleLoading, false);

    }

    //! 当重新获得C2S_MS_HeroLvUp消息时，对剑部分进行替换ani处理
    void ChangeInSwordDataLevelUp() {
        //! 重置剑上的借条
        if(SetLevelUpCost(m_TargetHeroDBData)) {
            m_RankUpWndAni.AlphaOver();
        }
    }

    //! 当重新获得C2S_MS_HeroLvUp消息时，对武将部分进行替换ani处理
    void ChangeHeroDataLevelUp() {
        // Shows floating "+N LV" text from the WordAni prefab at a fixed world position, then
        // updates both level labels. Clearing m_nAddNum afterwards makes a repeated call show
        // nothing.
        if(m_nAddNum == 0)return;
        WordAni Word = GData.dataLoadManager.LoadObject("WordAni","OOMGUI/Animation/").GetComponent<WordAni>();
        Word.gameObject.transform.parent = transform;
        Word.gameObject.transform.position = new Vector3(-60f, 250f, -1400f);
        Word.transform.localScale = new Vector3(1f, 1f, 1f);
        Word.SetData("+"+m_nAddNum + " LV", Color.white, 1.0f);
        NGUITools.SetActive(Word.gameObject, true);
        m_Lv.text = "Lv." + m_TargetHeroDBData.uLv;
        m_HeroLv.text = "LV." + m_TargetHeroDBData.uLv;
        m_nAddNum = 0;
    }

    //! 转职按纽
    void OnChangeSkill() {
        //! 如果动画没播完，不让点
        if(m_RankUpWndAni.bIsPlaying) {

            return;
        }

        //! 当没有元气点时的处理
	    if(GData.PlayerParams.cFreeChangeSkillTimes == 0 && _GAMEDATA_<uint, _VIP_>.GetData((uint)GData.PlayerParams.nVIP).cVipFreeChangeSkillTimes <= GData.PlayerParams.cVIPFreeChangeSkillTimes &&
            GData.PlayerParams.GetPoints() < _GAMEDATA_<uint,_SHOP_>.GetData(3).uPrice) {
		    new Tip(TipWnd.TipType.TIP,_GAMEDATA_<uint, _STRINGDATA_>.GetData(3518).pString);
		    return;
	    }

        
        // The request carries only the login id; ReSetChangeSkillData is passed as the callback.
        C2M_ChangeSkill ChangeSkill = new C2M_ChangeSkill();
        ChangeSkill.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(ChangeSkill, ReSetChangeSkillData, Loading.LoadingType.SimpleLoading, false);

    }

    void IsOnChangeSkill() {
        //! 如果动画没播完，不让点
        if(m_RankUpWndAni.bIsPlaying) {

            return;
        }
        
        // Builds the confirmation from string 187 with the shop entry 3 price and passes
        // OnChangeSkill as the CHOOSE tip's action.
        string sTemp = string.Format(_STRINGDATA_.GetString(187), _GAMEDATA_<uint,_SHOP_>.GetData(3).uPrice);
            new Tip(TipWnd.TipType.CHOOSE,
                                      sTemp,
                                      OnChangeSkill);

    }

    //! 当重新获得C2S_MS_ChangeSkill消息时，对武将和剑部分进行替换ani处理
    public void ChangeSkill() {
        // Refreshes the sword skill text from the player's current special skill, then calls
        // NoShine on the animator.
        ChangeSKillDataInSword(GData.PlayerParams.m_SelfData.uSpecialSkillID);
        m_RankUpWndAni.NoShine();
    }

    //! 学习技能按纽波
    void OnLearnSkill() {
	    if(m_TargetHeroDBData == null) {
		    return;
	    }

        //! 如果动画没播完，不让点
	    if(m_RankUpWndAni.bIsPlaying) {
		    return;
	    }

        //! 如果技能继承UD没有，不让点
	    if(GData.PlayerParams.m_SelfData.uSpecialSkillID == 0) {
		    new Tip(TipWnd.TipType.TIP,_GAMEDATA_<uint,_STRINGDATA_>.GetData(4003).pString);
		    return;
	    }

        //! 是否继承技能会弹出提示
        string sTemp;
        // The confirmation text is string 139 formatted with the target hero's name and the
        // player's special skill name; OnLearnSpecialSkill is passed as the CHOOSE tip's action.
        _HERODATA_ HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(m_TargetHeroDBData.uID);
        sTemp = string.Format(_GAMEDATA_<uint,_STRINGDATA_>.GetData(139).pString
              ,HeroData.pName
              ,_GAMEDATA_<uint,_SKILL_>.GetData(GData.PlayerParams.m_SelfData.uSpecialSkillID).pName);
        new Tip(TipWnd.TipType.CHOOSE,
                                      sTemp,
                                      OnLearnSpecialSkill);

    }

    //! 学习技能
    void OnLearnSpecialSkill() {
	    // Repeats the hero and animation checks because they are read again when the confirm
	    // action runs, after the dialog.
	    if(this.m_TargetHeroDBData == null) {
		    return;
	    }
        //! 如果动画没播完，不让点
	    if(m_RankUpWndAni.bIsPlaying) {
		    return;
	    }

        // Only the hero id and login id are sent; ReSetLearnSkillData is passed as the callback.
        C2M_HeroLearnSpecialSkill msg = new C2M_HeroLearnSpecialSkill();
        msg.uHeroID = m_TargetHeroDBData.uID;
        msg.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(msg, ReSetLearnSkillData, Loading.LoadingType.SimpleLoading, false);
    }

    //! 当重新获得C2S_MS_HeroLearnSpecialSkill消息时，对剑部分进行替换ani处理
    public void LearnSkill() {
	    // After inheritance the sword shows the player's current special skill, and the card shows
	    // the target hero's uSkill using pEasyComment, whereas SetData uses pComment.
	    if(this.m_TargetHeroDBData == null) {
		    return;
	    }

	    ChangeSKillDataInSword(GData.PlayerParams.m_SelfData.uSpecialSkillID);

	    _SKILL_ Skill = _GAMEDATA_<uint, _SKILL_>.GetData(this.m_TargetHeroDBData.uSkill);
	    m_SpecialSkillName.text = Skill.pName;
	    m_SpecialSkillComment.text = Skill.pEasyComment;
        //! 继承技能完成，剑不反光
        m_RankUpWndAni.SwordUnShine();
    }

    //!返回主画面
    void ReturnBtn() {
        // Leaving is ignored while an animation plays, so a sequence is never cut short by this
        // button.
        if(m_RankUpWndAni.bIsPlaying) { 
            return;
        }
        MainScreenEx.m_MainScreenEx.OpenMainScreen();
    }

    //! 选择另外的武将按纽 
    void SelectHeroBtnOnClick(GameObject obj) {
        // Opening the selection sub-window is blocked while an animation plays.
        if(m_RankUpWndAni.bIsPlaying) {
            return;
        }
        CreateSelectHeroWndInRankUpWnd();
    }

    #region SetData
    /// <summary>
    /// Hides the selection sub-window first, even when the hero data is missing; in that case it
    /// returns and the previous hero stays. Otherwise it stores the hero, restores the card if the
    /// placeholder was shown, and refreshes the face, skill, icon, stars, labels, materials and
    /// gold cost.
    /// </summary>
    public void SetData(DB_HERO_DATA HeroDBData) {
        m_SelectHeroWnd.gameObject.SetActive(false);

        _HERODATA_ Hero = _GAMEDATA_<uint,_HERODATA_>.GetData(HeroDBData.uID);
	    if(Hero == null) {
		    return;
	    }
        this.m_TargetHeroDBData = HeroDBData;
	    _SKILL_ Skill = _GAMEDATA_<uint,_SKILL_>.GetData(HeroDBData.uSkill);

        if(m_Empty.activeInHierarchy) {
            m_Empty.SetActive(false);
            m_EmptyShow.SetActive(true);
            m_Face.gameObject.SetActive(true);
            
        }

        // Reuses an existing UISpriteAnimation on the face or adds one, so repeated calls do not
        // stack components. Frames share the prefix sprite + "w0", the first frame is "w01", and
        // the animation loops at 8 fps.
        UISpriteAnimation sa = null;
        if(m_Face.GetComponent<UISpriteAnimation>() != null) {
            sa = m_Face.gameObject.GetComponent<UISpriteAnimation>();
        } else {
            sa = m_Face.gameObject.AddComponent<UISpriteAnimation>();
        }
        m_Face.SetIconEx(Hero.pHeroPicSprite + "w01",
            Hero.pHeroPicAtlas,
            "OOMDATA/ROLE/");
        sa.namePrefix = Hero.pHeroPicSprite + "w0";
        sa.loop = true;
        sa.isPlaying = true;
        sa.framesPerSecond = 8;
        // The face's parent is scaled uniformly by the hero's fSize.
        m_Face.transform.parent.localScale = new Vector3(Hero.fSize, Hero.fSize, 1f);

        // Without a skill record, the fallback string 1502 is shown with an empty comment.
        if(Skill == null) {
		    m_SpecialSkillName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1502).pString;
		    m_SpecialSkillComment.text = string.Empty;
        } else {
		    m_SpecialSkillName.text = Skill.pName;
		    m_SpecialSkillComment.text = Skill.pComment;
        }

	    m_Icon.SetIconEx(Hero.pHeroShowSprite + "s",
            Hero.pHeroShowAtlas,
            "OOMDATA/ROLE/");

        // Sprite names are built from the data; for example, cRank 2 gives "2RankBox" and
        // cArmyType 1 gives "ArmyType1".
        m_ArmyType.spriteName = "ArmyType" + Hero.cArmyType;
        m_RankBox.spriteName = Hero.cRank + "RankBox";

        SetStar(Hero.cRarity);
        m_HeroName.text = Hero.pName;
        m_HeroLv.text = "LV." + HeroDBData.uLv;
        m_Lv.text = "Lv." + HeroDBData.uLv;

        // Clearing m_NotEnoughShow before SetOblation means it ends up active only if some slot
        // lacks material.
        m_NotEnoughShow.SetActive(false);
        SetOblation(Hero);
        m_NeedIcon.SetActive(true);
        m_LevelUpCost.gameObject.SetActive(true);

        // Computes the gold cost for the current level multiplier and the newly chosen hero.
        SetLvNeedMoney();
    }
    /// <summary>
    /// Shows the first nStar of the six stars. nStar 4 shows indices 0 to 3 and hides 4 and 5, and
    /// any value of 6 or more shows all six.
    /// </summary>
    void SetStar(int nStar){
        for(int i = 0; i < 6; i++){
            if(i < nStar) {
                m_Star[i].gameObject.SetActive(true);
            } else {
                m_Star[i].gameObject.SetActive(false);
            }
            
        }

    }
    /// <summary>
    /// For each of the four slots: slots past nEvoNeedID.Count hide, and the others show the
    /// material's icon, its rank box and the needed count nEvoNeedNum[i] times the multiplier. The
    /// owned count is looked up in m_HeroDatas by material id, and a missing entry or a short count
    /// colours the number with m_NotEnoughColor and sets m_NotEnoughShow.
    /// </summary>
    void SetOblation(_HERODATA_ HeroData) {
        for(int i = 0; i < 4; i++){
            if(i < HeroData.nEvoNeedID.Count) {
                OblationList[i].gameObject.SetActive(true);
                _HERODATA_ OblationData = _GAMEDATA_<uint, _HERODATA_>.GetData((uint)HeroData.nEvoNeedID[i]);
                if(OblationData == null) {
                    // A missing material record returns at once, leaving this slot's icon and
                    // every later slot as they were.
                    return;
                }

                OblationList[i].m_Icon.SetIconEx(OblationData.pHeroShowSprite + "s",
                    OblationData.pHeroShowAtlas,
                    "OOMDATA/ROLE/");
                OblationList[i].m_Box.spriteName = OblationData.cRank + "RankBox";
                OblationList[i].m_Num.text = (HeroData.nEvoNeedNum[i] * m_nRankUpNum).ToString();
                

                // This instance is replaced by the out value of TryGetValue.
                DB_HERO_DATA DBOblation = new DB_HERO_DATA();

                if(GData.PlayerParams.m_HeroDatas.TryGetValue(OblationData.id,out DBOblation)) {
                    // When the stored record's uID equals the material id, the required count is
                    // need times multiplier, for example 2 x 3 = 6. Otherwise one more per
                    // multiplier is required, for example 2 x 3 + 3 = 9.
                    if(DBOblation.uID == OblationData.id) {
                        if(DBOblation.uNum < HeroData.nEvoNeedNum[i] * m_nRankUpNum) {
                            OblationList[i].m_Num.color = m_NotEnoughColor;
                            m_NotEnoughShow.SetActive(true);
                        } else {
                            OblationList[i].m_Num.color = m_EnoughColor;
                        }
                    } else {
                        if(DBOblation.uNum < (HeroData.nEvoNeedNum[i] * m_nRankUpNum + m_nRankUpNum)) {
                            OblationList[i].m_Num.color = m_NotEnoughColor;
                            m_NotEnoughShow.SetActive(true);
                        } else {
                            OblationList[i].m_Num.color = m_EnoughColor;
                        }
                    }
                } else {
                    OblationList[i].m_Num.color = m_NotEnoughColor;
                    m_NotEnoughShow.SetActive(true);
                }
            } else {
                OblationList[i].gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Sums uHeroNeed over the EXPDATA rows for each level to gain. A hero at level 5 with
    /// multiplier 10 adds rows 6 through 15. Without a hero the label is left unchanged.
    /// </summary>
    void SetLvNeedMoney() {
        if(m_TargetHeroDBData == null) {
            return;
        }

        uint Sum = 0;
        for(uint i = 1 ; i <= m_nLevelUpNum; i++) {
            Sum += _GAMEDATA_<uint, _EXPDATA_>.GetData(m_TargetHeroDBData.uLv + i).uHeroNeed;
        }

        m_LevelUpCost.text = Sum.ToString();
    }

    /// <summary>
    /// Rebuilds the slots for the current hero after the multiplier changes, clearing the
    /// not-enough marker first so the new counts decide it.
    /// </summary>
    void SetOblationList() {
        if(m_TargetHeroDBData == null) {
            return;
        }

        _HERODATA_ Hero = _GAMEDATA_<uint,_HERODATA_>.GetData(m_TargetHeroDBData.uID);

        //! 目标武将素材是否足够为标识
        m_NotEnoughShow.SetActive(false);
        SetOblation(Hero);
    }

    //! 设置用于升段阶的素材
    bool SetRankUpCost(DB_HERO_DATA HeroDBData) {
        if(HeroDBData == null){
            return false;
        }
        _HERODATA_ Hero = _GAMEDATA_<uint, _HERODATA_>.GetData(HeroDBData.uID);
        //! 目标武将素材是否足够为标识
        m_NotEnoughShow.SetActive(false);
        SetOblation(Hero);
        m_NeedIcon.SetActive(true);
        m_LevelUpCost.gameObject.SetActive(true);
         return true;
    }

    /// <summary>
    /// Stores the hero again, shows the cost widgets and recomputes the gold for the current
    /// multiplier; it returns false only for null.
    /// </summary>
    bool SetLevelUpCost(DB_HERO_DATA HeroDBData) {
        if(HeroDBData == null){
            return false;
        }
        this.m_TargetHeroDBData = HeroDBData;

        m_NeedIcon.SetActive(true);
        m_LevelUpCost.gameObject.SetActive(true);

        SetLvNeedMoney();
        return true;
    }

    /// <summary>
    /// Redraws the card after rank-up. The face sprite, its animation and its scale are refreshed
    /// only inside the branch where the empty placeholder is active. Otherwise only the skill text,
    /// icon, army type, rank box, stars, name and the LV label change, and m_Lv is left as is.
    /// </summary>
    void SetTitleData(DB_HERO_DATA HeroDBData) {
        if(HeroDBData == null) {
            return;
        }
	    _HERODATA_ Hero = _GAMEDATA_<uint,_HERODATA_>.GetData(HeroDBData.uID);
	    if(Hero == null) {
		    return;
	    }

	    _SKILL_ Skill = _GAMEDATA_<uint,_SKILL_>.GetData(HeroDBData.uSkill);



        if(m_Empty.activeInHierarchy) {
            m_Empty.SetActive(false);
            m_EmptyShow.SetActive(true);
            m_Face.gameObject.SetActive(true);

        UISpriteAnimation sa = null;
        if(m_Face.GetComponent<UISpriteAnimation>() != null) {
            sa = m_Face.gameObject.GetComponent<UISpriteAnimation>();
        } else {
            sa = m_Face.gameObject.AddComponent<UISpriteAnimation>();
        }
        m_Face.SetIconEx(Hero.pHeroPicSprite + "w01",
            Hero.pHeroPicAtlas,
            "OOMDATA/ROLE/");
        sa.namePrefix = Hero.pHeroPicSprite + "w0";
        sa.loop = true;
        sa.isPlaying = true;
        sa.framesPerSecond = 8;

		    m_Face.transform.parent.localScale = new Vector3(Hero.fSize, Hero.fSize, 1f);
            
        }



        if(Skill == null) {
		    m_SpecialSkillName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1502).pString;
		    m_SpecialSkillComment.text = string.Empty;
        } else {
		    m_SpecialSkillName.text = Skill.pName;
		    m_SpecialSkillComment.text = Skill.pComment;
        }

	    m_Icon.SetIconEx(Hero.pHeroShowSprite + "s",
            Hero.pHeroShowAtlas,
            "OOMDATA/ROLE/");

        m_ArmyType.spriteName = "ArmyType" + Hero.cArmyType;
        m_RankBox.spriteName = Hero.cRank + "RankBox";

        SetStar(Hero.cRarity);
        m_HeroName.text = Hero.pName;
        m_HeroLv.text =  "LV." + HeroDBData.uLv;

    }
    #endregion

    public void ReSetRankUpData() {
        // Gives the animator the names of this window's methods for the hero phase and the sword
        // phase of the rank-up sequence.
        m_RankUpWndAni.Play("ChangeHeroDataRankUp","ChangeInSwordDataRankUp");
    }

    /// <summary>
    /// Refreshes the face with the same setup as SetData, then calls ChangeHeroDataLevelUp for the
    /// floating text and level labels. It reads m_TargetHeroDBData without a null check, so a hero
    /// must already be chosen.
    /// </summary>
    public void ChangeCardFace() {
        _HERODATA_ Hero = _GAMEDATA_<uint,_HERODATA_>.GetData(m_TargetHeroDBData.uID);

        UISpriteAnimation sa = null;
        if(m_Face.GetComponent<UISpriteAnimation>() != null) {
            sa = m_Face.gameObject.GetComponent<UISpriteAnimation>();
        } else {
            sa = m_Face.gameObject.AddComponent<UISpriteAnimation>();
        }
        m_Face.SetIconEx(Hero.pHeroPicSprite + "w01",
            Hero.pHeroPicAtlas,
            "OOMDATA/ROLE/");
        sa.namePrefix = Hero.pHeroPicSprite + "w0";
        sa.loop = true;
        sa.isPlaying = true;
        sa.framesPerSecond = 8;
	    m_Face.transform.parent.localScale = new Vector3(Hero.fSize, Hero.fSize, 1f);

        ChangeHeroDataLevelUp();
    }

    public void ReSetLvUpData() {
        // Gives the animator FinishLevelUpAni and ChangeInSwordDataLevelUp as the named steps of
        // the level-up sequence.
        m_RankUpWndAni.Play("FinishLevelUpAni","ChangeInSwordDataLevelUp");
    }

    public void FinishLevelUpAni() {
        // Opens tutorial 27 while the tested bit of uFlag is clear.
        if( (GData.PlayerParams.m_SelfData.uFlag & 2097152u) == 0) {
            TutorialWndExCreator.CreateTutorialWndEx(27);
        }
    }
    /// <summary>
    /// Plays the change-skill animation and refreshes the free counters with the same branching as
    /// SetVipFreeTimes.
    /// </summary>
    public void ReSetChangeSkillData() {
        m_RankUpWndAni.ChangeSkillAni();
        getFreeChangeSkillTimes();
        if(FreeChangeSkillTimes > 0) {
            m_FreeTimes.SetNum(FreeChangeSkillTimes, true);
            m_DBtnFreeTimes.SetNum(FreeChangeSkillTimes, true);
            m_FreeShow.SetActive(true);
            m_NoFreeShow.SetActive(false);
		} else {
            m_NoFreeShow.SetActive(true);
            m_FreeShow.SetActive(false);
            m_DBtnFreeTimes.gameObject.SetActive(false);
        }
    }

    public void ReSetLearnSkillData() {
        m_RankUpWndAni.LearnSkillAni();
    }

    #region 剑部分的继承技能的替换
    /// <summary>
    /// Skill id 0 means the player has no inheritable skill, so the fallback string 1502 is shown
    /// as in SetData.
    /// </summary>
    void ChangeSKillDataInSword(uint uSkillID){
	    if(uSkillID != 0) {
		    _SKILL_ Skill = _GAMEDATA_<uint, _SKILL_>.GetData(uSkillID);
                m_SpecialSkillNameInSword.text = Skill.pName;
			m_SpecialSkillCommentInSword.text = Skill.pEasyComment;
	    } else {
		    m_SpecialSkillNameInSword.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1502).pString;
		    m_SpecialSkillCommentInSword.text = string.Empty;
	    }


    }
    #endregion
    /// <summary>
    /// Computes the VIP allowance for the current VIP level minus the VIP free changes used, plus
    /// the plain free changes. For example, an allowance of 3 with 1 used and 1 plain gives 3. If
    /// more were used than allowed, the difference is negative and the method returns without
    /// writing, so the field keeps its previous value.
    /// </summary>
    void getFreeChangeSkillTimes()
    {
	    int VIPFreeTimes = (int)_GAMEDATA_<uint, _VIP_>.GetData((uint)GData.PlayerParams.nVIP).cVipFreeChangeSkillTimes -
	               GData.PlayerParams.cVIPFreeChangeSkillTimes;
	    if(VIPFreeTimes < 0){
		    return;
	    }
	    int FreeTimes = GData.PlayerParams.cFreeChangeSkillTimes;
	    FreeChangeSkillTimes = VIPFreeTimes + FreeTimes;
    }
}
