/*
 * Runs the window where the player buys stars and browses VIP perks. Showing it fills the VIP
 * progress, the star count, six shop price buttons and a fixed item, rune and hero showcase from
 * the game data tables, and slides VIP pages left or right with paired tweens. Price clicks go
 * either to 1758 billing, when the MyCard-only flag is set, or to the native store. Store
 * purchases are kept in the static list m_Iabs as json and signature pairs;
 * onQueryInventoryFinished fills it and sends it to the server, and UpdateInAppPurchase removes
 * entries by purchase token. When the application resumes after a 1758 request, the server is
 * asked to refresh MyCard billing.
 */
using UnityEngine;
using System.Collections;
using Newtonsoft.Json.Linq;

public class AddStarWnd : MonoBehaviour
{
    //为1758选游戏的GameID
    const string m_GameIDForRequestTo1758 = "90019";

    public GameObject m_ReturnBtn;
    //AddStarTab组件
    public GameObject m_AddStarTab;
    //VIPSpecialPowerTab组件
    public GameObject m_VIPSpecialPowerTab;
    //VIP图片介绍
    public GameObject m_BoxCommentObj;
    //CenterArea的parent
    public GameObject m_CenterAreaParent;
    //添加星星界面
    public GameObject m_AddStarObj;
    public GameObject m_AddStarObjButtons;
    public GameObject m_AddStarObjComments;
    //储值界面
    public SavePointWnd m_SavingPointWnd;
    //标题后方箭头
    public TweenPosition m_TitleArrow;
    public GameObject m_titleArea;
    //当前VIP等级
    public UILabel m_NowVip;
    //距离下一级VIP等级
    public UILabel m_NextVip;
    //经验
    public UILabel m_ExpValue;
    //可提升
    public UILabel m_MoreAdd;
    //VIP图片介绍文字
    public UILabel m_BoxComment;
    //经验条
    public UISprite m_ExpBar;
    //BoxCommentBg;
    public UISprite m_BoxcommentBg;
    //VIP特权TAB
    private TweenPosition m_CenterArea;
    /// <summary>
    /// Incoming VIP page during a slide; set by CreateNewCenterArea and moved into m_CenterArea by
    /// DestroyOldCenterArea when the old page's tween finishes.
    /// </summary>
    private TweenPosition m_NewCenterArea;
    //左右箭头切换用 判断动画运行中的bool值
    bool bIsPlaying = false;

    //星星数量
    public UILabel m_StarPoint;
    //价码表
    public UILabel m_ProductTitle1;
    public UILabel m_ProductTitle2;
    public UILabel m_ProductTitle3;
    public UILabel m_ProductTitle4;
    public UILabel m_ProductTitle5;
    public UILabel m_ProductTitle6;
    public UILabel m_Price1;
    public UILabel m_Price2;
    public UILabel m_Price3;
    public UILabel m_Price4;
    public UILabel m_Price5;
    public UILabel m_Price6;
    public GameObject m_Price1Obj;
    public GameObject m_Price2Obj;
    public GameObject m_Price3Obj;
    public GameObject m_Price4Obj;
    public GameObject m_Price5Obj;
    public GameObject m_Price6Obj;
    /// <summary>
    /// Filled in Init from the first six ids of _SHOP_.shopDataIds; uItemID feeds the titles,
    /// uPrice the price labels, and pComment is the store SKU that SendPrice1 to SendPrice6 look
    /// up.
    /// </summary>
    TELRELIN.GameData._SHOP_ m_ShopGameDataProduct1;
    TELRELIN.GameData._SHOP_ m_ShopGameDataProduct2;
    TELRELIN.GameData._SHOP_ m_ShopGameDataProduct3;
    TELRELIN.GameData._SHOP_ m_ShopGameDataProduct4;
    TELRELIN.GameData._SHOP_ m_ShopGameDataProduct5;
    TELRELIN.GameData._SHOP_ m_ShopGameDataProduct6;
    //神符图片
    public UISprite m_RunePic;
    //神符名字
    public UILabel m_RuneName;
    //装备图片
    public UISprite m_EquipPic;
    //装备名字
    public UILabel m_EquipName;
    //英雄名字
    public UILabel m_HeroNaem;
    //英雄图片
    public UISprite m_HeroPic;
    //英雄背景框
    public UISprite m_HeroRank;

    public GameObject m_DownAreaBtn01ForBilling;
    public GameObject m_DownAreaBtn02ForVIP;
    public GameObject m_DownAreaBtn03ForSavingPoint;

    public GameObject m_DownAreaBtn04ForMyCardBilling;
    //主要5个对象，AddStarTab，VIPSpecialPowerTab，和星星价码表，神符英雄装备，VIP说明，
    //标题后箭头是根据物件变化播放指定动画
    private bool m_bInit;
    /// <summary>
    /// Current visibility, read by the parameterless ObjShow to toggle.
    /// </summary>
    private bool m_bShow;
    //记录动作阶段
    private int m_nAniStep = 1;

    /// <summary>
    /// Set before a 1758 billing request and consumed by OnApplicationPause on the next resume.
    /// </summary>
    private bool m_bIsJustRequestMyCardBilling = false;
    /// <summary>
    /// One store purchase record: pJson and pSignature are what the server receives, pProduct (the
    /// productId) is matched against a price button's SKU, and pToken (the purchaseToken) is
    /// matched against the server's reply.
    /// </summary>
    class InAppBilling
    {
        public string pJson;
        public string pSignature;

        public string pProduct;
        public string pToken;
    }
    /// <summary>
    /// Static, so pending purchases outlive any single window instance and reopening; within this
    /// class entries are removed only in UpdateInAppPurchase.
    /// </summary>
    static System.Collections.Generic.List<InAppBilling> m_Iabs = new System.Collections.Generic.List<InAppBilling>();
    /// <summary>
    /// Packs every record in m_Iabs, not just one, into parallel arrays at the same index; for
    /// example two pending records give pJson and pSignature arrays of length 2, and an empty list
    /// gives empty arrays.
    /// </summary>
    TELRELIN.Network.Protocols.GameClient.GameServer.C2M_InAppPurchaseGooglePLay GetSendInAppBilling()
    {
        TELRELIN.Network.Protocols.GameClient.GameServer.C2M_InAppPurchaseGooglePLay pt = new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_InAppPurchaseGooglePLay();
        pt.login_id = GData.m_lLoginID;
        pt.pJson = new string[m_Iabs.Count];
        pt.pSignature = new string[m_Iabs.Count];
        for(int ii = 0; ii < m_Iabs.Count; ii ++)
        {
            pt.pJson[ii] = m_Iabs[ii].pJson;
            pt.pSignature[ii] = m_Iabs[ii].pSignature;
        }
        return pt;
    }

    /// <summary>
    /// Called by name from the native layer, which UpdateData and SendPriceN register with this
    /// object's name. The text alternates json and signature separated by semicolons, so
    /// "j1;s1;j2;s2" yields two records. Empty segments are dropped before pairing, and fewer than
    /// two pieces returns without sending anything.
    /// </summary>
    void onQueryInventoryFinished(string p)
    {
        string [] pArray = p.Split(new char[]{';'}, System.StringSplitOptions.RemoveEmptyEntries);
        if(pArray.Length < 2)
            return;

        for(int ii = 0; ii < pArray.Length; ii += 2)
        {
            InAppBilling iab = new InAppBilling();
            iab.pJson = pArray[ii];
            iab.pSignature = pArray[ii+1];

            // A missing productId or purchaseToken key leaves that field null, so such a record
            // never matches a SKU or a server token.
            JObject json = JObject.Parse(pArray[ii]);
            JToken token = null;
            if(json.TryGetValue("productId", out token))
            {
                iab.pProduct = token.ToString();
            }
            if(json.TryGetValue("purchaseToken", out token))
            {
                iab.pToken = token.ToString();
            }
            // Records are appended as they come, even when the same token is already in the list.
            m_Iabs.Add(iab);
        }

        // Sends the whole list, including records from earlier callbacks that the server has not
        // yet acknowledged.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(GetSendInAppBilling(),null,Loading.LoadingType.SimpleLoading, false);
    }

    // Use this for initialization
    public void Awake()
    {
        // Loads the storage window prefab, parents it under this window at z -1 so it sits in
        // front, and leaves it inactive until OpenSavingPoint shows it.
        m_SavingPointWnd = GData.dataLoadManager.LoadObject("SavePointWnd", "OOMGUI/AddStarWnd/")
                                .GetComponent<SavePointWnd>();
        m_SavingPointWnd.transform.parent = this.transform;
        m_SavingPointWnd.transform.localPosition = new Vector3(0, 0, -1.0f);
        NGUITools.SetActive(m_SavingPointWnd.gameObject, true);
        m_SavingPointWnd.gameObject.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Reads the data row for the next VIP level and scales the 281-wide bar by progress toward its
    /// threshold. For example, 150 points against a threshold of 300 gives width 140.5, the label
    /// "150 / 300" and 150 more to go. At VIP 10, or when no next row exists, the bar is full and
    /// both labels read "Max".
    /// </summary>
    public void UpdateUIData()
    {
        int nNewVip = GData.PlayerParams.nVIP;
        m_NowVip.text = nNewVip.ToString();
        TELRELIN.GameData._VIP_ pTempVip = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._VIP_>.GetData((uint)(nNewVip + 1));

        int nExp = GData.PlayerParams.m_SelfData.nTotalPoints;

        if ((nNewVip < 10) && (pTempVip != null))
        {
            uint ujExp = pTempVip.uTotalPoints;
            m_ExpBar.FillWidth = 281*(nExp / (float)ujExp);
            m_ExpValue.text = nExp + " / " + ujExp;
            m_MoreAdd.text =(ujExp - nExp).ToString();
            m_NextVip.text = (nNewVip + 1).ToString();
        }
        else
        {
            m_ExpBar.FillWidth = 281;
            m_ExpValue.text = nExp + " /0";
            m_MoreAdd.text = "Max";
            m_NextVip.text = "Max";
        }

        // Star count comes from the player's points, refreshed on every show.
        m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
    }

    /// <summary>
    /// Toggles visibility using m_bShow.
    /// </summary>
    public void ObjShow()
    {
        ObjShow(!m_bShow);
    }

    /// <summary>
    /// Showing runs Init (which does its work only once) and then UpdateData on every show; hiding
    /// only deactivates the object.
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow == true)
        {
            gameObject.SetActive(true);
            m_bShow = true;
            Init();
            UpdateData();
        }
        else
        {
            gameObject.SetActive(false);
            m_bShow = false;
        }


    }

    //初始化基本面板数据
    private void Init()
    {
        if (m_bInit)
        {
            return;
        }


        //赋值在Wnd上的常量
        m_DownAreaBtn01ForBilling.GetComponentInChildren<UILabel>().text = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._STRINGDATA_>.GetData(4533).pString;
        //台服
        if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW)
        {
            // In TW builds using only MyCard billing, the MyCard button is hidden, the billing
            // button gets string 4536, and the VIP and storage buttons move into the freed space.
            if(GData.gameMainObject.m_bIsOnlyUsingMyCardBilling)
            {
                m_DownAreaBtn04ForMyCardBilling.SetActive(false);
                m_DownAreaBtn01ForBilling.GetComponentInChildren<UILabel>().text = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._STRINGDATA_>.GetData(4536).pString;

                m_DownAreaBtn02ForVIP.transform.localPosition = new Vector3(-186f,-264f,-1f);
                m_DownAreaBtn03ForSavingPoint.transform.localPosition = new Vector3(10f,-264f,-1f);

                m_Price1.text = TELRELIN.GameData._STRINGDATA_.GetString(4536);
                m_Price2.text = TELRELIN.GameData._STRINGDATA_.GetString(4536);
                m_Price3.text = TELRELIN.GameData._STRINGDATA_.GetString(4536);
                m_Price4.text = TELRELIN.GameData._STRINGDATA_.GetString(4536);
                m_Price5.text = TELRELIN.GameData._STRINGDATA_.GetString(4536);
                m_Price6.text = TELRELIN.GameData._STRINGDATA_.GetString(4536);
            }
        }
        //日服
        if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            // JP builds hide the MyCard, VIP and storage buttons, the title area and the comments,
            // and shift the purchase buttons 120 to the left.
            m_DownAreaBtn04ForMyCardBilling.SetActive(false);

            m_DownAreaBtn02ForVIP.SetActive(false);
            m_DownAreaBtn03ForSavingPoint.SetActive(false);

            m_titleArea.SetActive(false);
            m_AddStarObjComments.SetActive(false);
            m_AddStarObjButtons.transform.localPosition = new Vector3(-120,0,0);
        }


        //绑定物件功能
        UIEventListener.Get(m_Price1Obj).onClick = SendPrice1;
        UIEventListener.Get(m_Price2Obj).onClick = SendPrice2;
        UIEventListener.Get(m_Price3Obj).onClick = SendPrice3;
        UIEventListener.Get(m_Price4Obj).onClick = SendPrice4;
        UIEventListener.Get(m_Price5Obj).onClick = SendPrice5;
        UIEventListener.Get(m_Price6Obj).onClick = SendPrice6;
        m_ShopGameDataProduct1 = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._SHOP_>.GetData(TELRELIN.GameData._SHOP_.shopDataIds[0]);
        m_ShopGameDataProduct2 = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._SHOP_>.GetData(TELRELIN.GameData._SHOP_.shopDataIds[1]);
        m_ShopGameDataProduct3 = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._SHOP_>.GetData(TELRELIN.GameData._SHOP_.shopDataIds[2]);
        m_ShopGameDataProduct4 = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._SHOP_>.GetData(TELRELIN.GameData._SHOP_.shopDataIds[3]);
        m_ShopGameDataProduct5 = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._SHOP_>.GetData(TELRELIN.GameData._SHOP_.shopDataIds[4]);
        m_ShopGameDataProduct6 = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._SHOP_>.GetData(TELRELIN.GameData._SHOP_.shopDataIds[5]);
        m_ProductTitle1.text = m_ShopGameDataProduct1.uItemID + TELRELIN.GameData._STRINGDATA_.GetString(117);
        m_ProductTitle2.text = m_ShopGameDataProduct2.uItemID + TELRELIN.GameData._STRINGDATA_.GetString(117);
        m_ProductTitle3.text = m_ShopGameDataProduct3.uItemID + TELRELIN.GameData._STRINGDATA_.GetString(117);
        m_ProductTitle4.text = m_ShopGameDataProduct4.uItemID + TELRELIN.GameData._STRINGDATA_.GetString(117);
        m_ProductTitle5.text = m_ShopGameDataProduct5.uItemID + TELRELIN.GameData._STRINGDATA_.GetString(117);
        m_ProductTitle6.text = m_ShopGameDataProduct6.uItemID + TELRELIN.GameData._STRINGDATA_.GetString(117);
        m_Price1.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(4532), m_ShopGameDataProduct1.uPrice.ToString());
        m_Price2.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(4532), m_ShopGameDataProduct2.uPrice.ToString());
        m_Price3.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(4532), m_ShopGameDataProduct3.uPrice.ToString());
        m_Price4.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(4532), m_ShopGameDataProduct4.uPrice.ToString());
        m_Price5.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(4532), m_ShopGameDataProduct5.uPrice.ToString());
        m_Price6.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString(4532), m_ShopGameDataProduct6.uPrice.ToString());


        //装备数据从数据表读出
        TELRELIN.GameData._ITEMOOM_ pTempItemData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._ITEMOOM_>.GetData(1401);
        if (pTempItemData != null)
        {
            m_EquipPic.SetIconEx(pTempItemData.pIconID, "itemicon", "OOMDATA/ICON/");
            m_EquipName.text = pTempItemData.pName;
        }
        //神符数据从数据表读出
        TELRELIN.GameData._RUNE_ pTempRuneData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._RUNE_>.GetData(5503);
        if (pTempRuneData != null)
        {
            m_RunePic.SetIconEx(pTempRuneData.pIconID, "itemicon", "OOMDATA/ICON/");
            m_RuneName.text = pTempRuneData.pName;
        }
        //英雄数据从数据表读出
        TELRELIN.GameData._HERODATA_ pTempHeroData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._HERODATA_>.GetData(34011);
        if (pTempHeroData != null)
        {
            m_HeroNaem.text = pTempHeroData.pName;
            // The hero icon is the show sprite name with "s" appended, and the frame sprite name
            // joins cRank with "RankBox".
            m_HeroPic.SetIconEx(pTempHeroData.pHeroShowSprite + "s",
                pTempHeroData.pHeroShowAtlas, "OOMDATA/ROLE/");
            m_HeroRank.spriteName = pTempHeroData.cRank + "RankBox";
        }
        if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            // JP builds swap the return button to a larger sprite and reposition and rescale it.
            m_ReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_ReturnBtn.transform.localPosition = new Vector3(435,290,-100);
            m_ReturnBtn.transform.localScale = new Vector3(90,60,1);
        }
        // Set last, so the setup above is skipped on later shows.
        m_bInit = true;
    }

    //设置背景图片大小
    public void SetBgWH()
    {
        // Sizes the background to the label: relativeSize times the label scale gives its extent,
        // then the left and right borders (x, z) are added to the width and only border.y to the
        // height. For example, size (2,1), scale (20,20) and borders x=5, z=5, y=4 give a
        // background of (50,24,1).
        Transform tempBg = m_BoxcommentBg.transform;
        Transform tempText = m_BoxComment.transform;
        Vector3 temp3DPos = tempText.localPosition;
        Vector3 temp3DScl = tempText.localScale;
        Vector3 temp3DBgScl = (Vector3)m_BoxComment.relativeSize;
        temp3DBgScl.x = temp3DBgScl.x * temp3DScl.x;
        temp3DBgScl.y = temp3DBgScl.y * temp3DScl.y;

        float fWH = temp3DBgScl.x;

        //背景图片框调节
        temp3DBgScl.x = temp3DBgScl.x + m_BoxcommentBg.border.x +
            m_BoxcommentBg.border.z;
        temp3DBgScl.y = temp3DBgScl.y + m_BoxcommentBg.border.y;
        temp3DBgScl.z = 1;
        tempBg.localScale = temp3DBgScl;
        //背景位置调节
        m_BoxComment.transform.localPosition = (new Vector3(-10, 130, -1)) - new Vector3(fWH / 2, 0, 0);
    }
    /// <summary>
    /// Refreshes the numbers, forces the star tab, rebuilds the VIP page at level 1, then asks the
    /// native store for its inventory.
    /// </summary>
    private void UpdateData()
    {
        //更新基础数据
        UpdateUIData();
        OpenAddStarTab();
        //初始化VIP切换信息
        if (m_CenterArea != null) GameObject.Destroy(m_CenterArea.gameObject);
        m_CenterArea = GData.dataLoadManager.LoadObject("CenterArea", "OOMGUI/AddStarWnd/")
                                .GetComponent<TweenPosition>();
        m_CenterArea.gameObject.transform.parent = this.m_CenterAreaParent.transform;

        m_BoxCommentObj.SetActive(false);
        NGUITools.SetActive(m_CenterArea.gameObject, true);
        m_CenterArea.GetComponent<CenterArea>().SetData(1);

        // The native layer replies through onQueryInventoryFinished on the object with this name.
        FY.Native.RequestProduct(name, "onQueryInventoryFinished");
    }

    //根据动画步数，改变标题箭头动画
    private void SetTitleArrowAnimationTween()
    {
        // Four-step cycle at y 281, z -3: slide -140 to -96, hold at -96, slide -96 to -52, then
        // sit at -140 before restarting.
        switch (m_nAniStep)
        {
            case 1:
                m_TitleArrow.from = new Vector3(-140, 281, -3);
                m_TitleArrow.to = new Vector3(-96, 281, -3);
                m_nAniStep = m_nAniStep + 1;
                break;
            case 2:
                m_TitleArrow.from = new Vector3(-96, 281, -3);
                m_TitleArrow.to = new Vector3(-96, 281, -3);
                m_nAniStep = m_nAniStep + 1;
                break;
            case 3:
                m_TitleArrow.from = new Vector3(-96, 281, -3);
                m_TitleArrow.to = new Vector3(-52, 281, -3);
                m_nAniStep = m_nAniStep + 1;
                break;
            case 4:
                m_TitleArrow.from = new Vector3(-140, 281, -3);
                m_TitleArrow.to = new Vector3(-140, 281, -3);
                m_nAniStep = 1;
                break;
        }

    }

    //标题箭头动画
    private void TitleArrowAnimation()
    {
        // Set the new endpoints before Reset so the replay starts from the updated from value.
        SetTitleArrowAnimationTween();
        m_TitleArrow.Reset();
        m_TitleArrow.Play(true);
    }

    private void ReturnBtn()
    {
        // Leaving during a slide is ignored so the tween's finish callback still finds this
        // window.
        if (bIsPlaying)
        {
            return;
        }

        MainScreenEx.m_MainScreenEx.OpenMainScreen();
    }
    //切换向右时，动画话程序
    private void ChangeRight()
    {
        if (bIsPlaying)
        {
            return;
        }

        bIsPlaying = true;
        CreateNewCenterArea(false);
        uint uTemp = 0;
        if (uint.TryParse(m_CenterArea.GetComponent<CenterArea>().m_VIPNum.text, out uTemp))
        {
            if (uTemp == 1)
            {
                m_NewCenterArea.GetComponent<CenterArea>().SetData(10);
            }
            else if (uTemp == 0)
            {
                return;
            }
            else
            {
                m_NewCenterArea.GetComponent<CenterArea>().SetData(uTemp - 1);
            }

            VipAreaTween(false);
        }
        else
        {
            return;
        }

    }
    //切换左侧时，动画话程序
    private void ChangeLeft()
    {
        if (bIsPlaying)
        {
            return;
        }

        bIsPlaying = true;

        CreateNewCenterArea(true);
        uint uTemp = 0;
        if (uint.TryParse(m_CenterArea.GetComponent<CenterArea>().m_VIPNum.text, out uTemp))
        {
            if (uTemp == 10)
            {
                m_NewCenterArea.GetComponent<CenterArea>().SetData(1);
            }
            else if (uTemp == 0)
            {
                return;
            }
            else
            {
                m_NewCenterArea.GetComponent<CenterArea>().SetData(uTemp + 1);
            }

            VipAreaTween(true);
        }
        else
        {
            return;
        }


    }
    //创建一个新的CenterArea
    private void CreateNewCenterArea(bool bLeft)
    {
        m_NewCenterArea = GData.dataLoadManager.LoadObject("CenterArea", "OOMGUI/AddStarWnd/")
                                .GetComponent<TweenPosition>();
        m_NewCenterArea.gameObject.transform.parent = this.m_CenterAreaParent.transform;
        if (bLeft)
        {
            m_NewCenterArea.transform.localPosition = new Vector3(960, 0, 0);
        }
        else
        {
            m_NewCenterArea.transform.localPosition = new Vector3(-960, 0, 0);
        }


        NGUITools.SetActive(m_NewCenterArea.gameObject, true);

    }
    //Centerarea切换动画设置函数
    private void VipAreaTween(bool bLeft)
    {
        // Both pages move 960 in the same direction at once. Only the old page's tween reports
        // back, by calling DestroyOldCenterArea by name on this object; a left slide moves the old
        // page 0 to -960 and the new page 960 to 0.
        m_CenterArea.from = Vector3.zero;
        m_CenterArea.eventReceiver = this.gameObject;
        m_CenterArea.callWhenFinished = "DestroyOldCenterArea";
        if (bLeft)
        {
            m_CenterArea.to = new Vector3(-960, 0, 0);
            m_NewCenterArea.from = new Vector3(960, 0, 0);
        }
        else
        {
            m_CenterArea.to = new Vector3(960, 0, 0);
            m_NewCenterArea.from = new Vector3(-960, 0, 0);
        }

        m_NewCenterArea.to = Vector3.zero;
        m_CenterArea.Reset();
        m_NewCenterArea.Reset();
        m_CenterArea.Play(true);
        m_NewCenterArea.Play(true);

    }
    //删除旧的CenterArea
    private void DestroyOldCenterArea()
    {
        // The new page becomes m_CenterArea before the old one is destroyed, so the next slide
        // reads the label of the visible page. Clearing bIsPlaying last re-enables input.
        TweenPosition Temp = m_CenterArea;
        m_CenterArea = m_NewCenterArea;
        m_NewCenterArea = null;
        GameObject.Destroy(Temp.gameObject);
        bIsPlaying = false;
    }
    //打开 添加星星界面
    private void OpenAddStarTab()
    {
        // Ignored during a slide; shows the star tab and hides the VIP tab and the storage window.
        if (bIsPlaying)
        {
            return;
        }

        m_AddStarObj.SetActive(true);

        m_AddStarTab.SetActive(true);
        m_VIPSpecialPowerTab.SetActive(false);
        m_SavingPointWnd.ObjShow(false);
    }
    //打开 VIP特权界面
    private void OpenVIPSpecialPowerTab()
    {
        // Same panel as the star tab, but with the VIP tab shown instead.
        m_AddStarObj.SetActive(true);

        m_AddStarTab.SetActive(false);
        m_VIPSpecialPowerTab.SetActive(true);
        m_SavingPointWnd.ObjShow(false);
    }
    //打开 储值界面
    private void OpenSavingPoint()
    {
        // Hides the whole star panel, not just a tab, while the storage window is open.
        m_AddStarObj.SetActive(false);

        m_SavingPointWnd.ObjShow(true);
    }

    private void OpenMyCardBilling()
    {
        // The flag must be set before the request so that OnApplicationPause, on the following
        // resume, sends the MyCard refresh.
        m_bIsJustRequestMyCardBilling = true;

        FY.Native.Request1758Billing(GData.Player1758AccountID, m_GameIDForRequestTo1758);
    }

    //购买星星价码1
    private void SendPrice1(GameObject Obj)
    {
        if(GData.gameMainObject.m_bIsOnlyUsingMyCardBilling)
        {
            OpenMyCardBilling();
            return;
        }

        string pSku = m_ShopGameDataProduct1.pComment;
        InAppBilling iab = m_Iabs.Find(x => {return x.pProduct == pSku;});
        if(iab == null)
        {
            FY.Native.AskToBuy(pSku, name, "onQueryInventoryFinished");
            return;
        }
        TELRELIN.NetworkTasks.NetworkTask.PostPacket(GetSendInAppBilling());
    }

    /// <summary>
    /// Same flow as SendPrice1, for the second product row.
    /// </summary>
    private void SendPrice2(GameObject Obj)
    {
        if(GData.gameMainObject.m_bIsOnlyUsingMyCardBilling)
        {
            OpenMyCardBilling();
            return;
        }

        string pSku = m_ShopGameDataProduct2.pComment;
        InAppBilling iab = m_Iabs.Find(x => {return x.pProduct == pSku;});
        if(iab == null)
        {
            FY.Native.AskToBuy(pSku, name, "onQueryInventoryFinished");
            return;
        }
        TELRELIN.NetworkTasks.NetworkTask.PostPacket(GetSendInAppBilling());
    }

    /// <summary>
    /// Same flow as SendPrice1, for the third product row.
    /// </summary>
    private void SendPrice3(GameObject Obj)
    {
        if(GData.gameMainObject.m_bIsOnlyUsingMyCardBilling)
        {
            OpenMyCardBilling();
            return;
        }

        string pSku = m_ShopGameDataProduct3.pComment;
        InAppBilling iab = m_Iabs.Find(x => {return x.pProduct == pSku;});
        if(iab == null)
        {
            FY.Native.AskToBuy(pSku, name, "onQueryInventoryFinished");
            return;
        }
        TELRELIN.NetworkTasks.NetworkTask.PostPacket(GetSendInAppBilling());
    }

    /// <summary>
    /// Same flow as SendPrice1, for the fourth product row.
    /// </summary>
    private void SendPrice4(GameObject Obj)
    {
        if(GData.gameMainObject.m_bIsOnlyUsingMyCardBilling)
        {
            OpenMyCardBilling();
            return;
        }

        string pSku = m_ShopGameDataProduct4.pComment;
        InAppBilling iab = m_Iabs.Find(x => {return x.pProduct == pSku;});
        if(iab == null)
        {
            FY.Native.AskToBuy(pSku, name, "onQueryInventoryFinished");
            return;
        }
        TELRELIN.NetworkTasks.NetworkTask.PostPacket(GetSendInAppBilling());
    }

    /// <summary>
    /// Same flow as SendPrice1, for the fifth product row.
    /// </summary>
    private void SendPrice5(GameObject Obj)
    {
        if(GData.gameMainObject.m_bIsOnlyUsingMyCardBilling)
        {
            OpenMyCardBilling();
            return;
        }

        string pSku = m_ShopGameDataProduct5.pComment;
        InAppBilling iab = m_Iabs.Find(x => {return x.pProduct == pSku;});
        if(iab == null)
        {
            FY.Native.AskToBuy(pSku, name, "onQueryInventoryFinished");
            return;
        }
        TELRELIN.NetworkTasks.NetworkTask.PostPacket(GetSendInAppBilling());
    }

    /// <summary>
    /// Same flow as SendPrice1, for the sixth product row.
    /// </summary>
    private void SendPrice6(GameObject Obj)
    {
        if(GData.gameMainObject.m_bIsOnlyUsingMyCardBilling)
        {
            OpenMyCardBilling();
            return;
        }

        string pSku = m_ShopGameDataProduct6.pComment;
        InAppBilling iab = m_Iabs.Find(x => {return x.pProduct == pSku;});
        if(iab == null)
        {
            FY.Native.AskToBuy(pSku, name, "onQueryInventoryFinished");
            return;
        }
        TELRELIN.NetworkTasks.NetworkTask.PostPacket(GetSendInAppBilling());
    }

    /// <summary>
    /// For each token in the server's reply, removes the first record with that token; tokens with
    /// no match are ignored. For example, records with tokens [a, b, a] and a reply of [a] leave
    /// [b, a].
    /// </summary>
    public void UpdateInAppPurchase(TELRELIN.Network.Protocols.GameClient.GameServer.M2C_InAppPurchase protocol)
    {
        foreach (string pToken in protocol.pToken) 
        {
            int idx = m_Iabs.FindIndex(iab => {return iab.pToken == pToken;});
            if(idx >= 0 && idx < m_Iabs.Count)
            {
                m_Iabs.RemoveAt(idx);
            }
        }
    }
    //安驹、同步授权用的发点数的点数
    public void AddPointByPP()
    {
        // Carries only the login id; the server decides what points to grant.
        TELRELIN.Network.Protocols.GameClient.GameServer.C2M_UpdatePPBilling pt =
            new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_UpdatePPBilling();
        pt.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(
            pt, null, Loading.LoadingType.SimpleLoading, true);
    }

    /// <summary>
    /// Unity can run this message as a coroutine; it waits for the end of the frame, then on resume
    /// with a pending 1758 request clears the flag before sending, so a later resume does not send
    /// again.
    /// </summary>
    private IEnumerator OnApplicationPause(bool pauseStatus)
    {
        yield return new WaitForEndOfFrame();

        Debug.Log("AddStarWnd OnApplicationPause:"+pauseStatus);
        if(!pauseStatus && m_bIsJustRequestMyCardBilling)
        {
            m_bIsJustRequestMyCardBilling = false;

            TELRELIN.Network.Protocols.GameClient.GameServer.C2M_UpdateMyCardBilling send = new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_UpdateMyCardBilling();
            send.login_id = GData.m_lLoginID;
            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(send,null,Loading.LoadingType.SimpleLoading,true);
        }
        yield break;
    }
}
