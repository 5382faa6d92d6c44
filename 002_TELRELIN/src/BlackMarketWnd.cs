/*
 * Drives the black-market window, which has a main pane and three sub-panes: selling heroes,
 * recruiting (buying) heroes, and buying money. ObjShow toggles visibility, and the first time it
 * shows the window it calls Init once to wire the buttons and create the nested BuyMoneyWnd. Each
 * Open* handler records the active pane in m_WndType, swaps the pane objects, and for the hero
 * panes rebuilds m_HeroList from an id string held in the player data. Buying money and resetting
 * a hero list first show a confirmation Tip, and the confirmed choice sends the matching protocol
 * to the server. OpenBuyGoldWnd must not run before Init, because m_BuyMoneyWnd is only created
 * there.
 */
using UnityEngine;
using TELRELIN.GameData;
using System;
using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using FY;
using TELRELIN.NetworkTasks;
/************************************************************************/
/* 黑市                                                                     */
/************************************************************************/

public class BlackMarketWnd : MonoBehaviour 
{
	public GameObject m_SellHeroBtn;//出售hero按钮
	public GameObject m_BuyGoldBtn;	//购买金币按钮
    public GameObject m_MercenaryHeroBtn;	//招募佣兵按钮
    public GameObject m_BackMainBtn;	//回到主界面按钮
    public UILabel m_Talk;//文字和音效
    public GameObject m_MainWnd;//主界面
    public GameObject m_SellHeroWnd;//出卖Hero界面
    public GameObject m_BuyGoldWnd;//出购买金币界面
    public GameObject m_NotMainWnd;//非主界面
    public GameObject m_SellWnd;//卖和买的界面
    public List<SellHeroObj> m_HeroList = new List<SellHeroObj>();//Hero的列表
	public GameObject m_HeroListParent;//父节点
    public UIGridSp m_HeroGrid;//表格
    public UIDraggablePanelSp m_HeroDragPanel;//表格的Panel
    public UIPanel m_HeroPanel;//表格的所属panel
    public enum WndType : byte
	{
        NONE = 0,	//没有操作
        BUYHERO = 1,	//购买hero
        SELLHERO = 2,	//出售hero
        BUYGOLD = 3,	//购买金币
    }
    /// <summary>
    /// Holds the sub-pane currently open, and each Open* handler returns early when it is already
    /// set to its own pane. OpenMainWnd and ObjShow(false) put it back to NONE so that the next
    /// click on any pane goes through.
    /// </summary>
    public WndType m_WndType;
    //购买和出售
    public GameObject m_ResetBtn;
    public UILabel m_ResetPrice;
    public SellHeroResultWnd m_ResultWnd;
    public UILabel m_Price;
    public UILabel m_Money;
    public UILabel m_Times;

    //购买金币
    public BuyMoneyWnd m_BuyMoneyWnd;	//购买钱的窗口
    public GameObject m_BuyMoneyBtn;	//购买钱的按钮
    public BoxCollider m_Black;	//进行购买或者收取的时候要将所有按钮无效，就是这个用
    public GameObject m_BodyIcon;
	private bool m_bInit;
	private bool m_bShow;
    void Start()
    {
    	
    }
    void Update()
    {
    	
    }
	/// <summary>
	/// Keeps the money-purchase labels and actions apart from the outer window. It holds its own
	/// references to the labels that Init passes in.
	/// </summary>
	public class BuyMoneyWnd//购买羊皮卷
	{
        public UILabel m_Price;
        public UILabel m_Money;
        public UILabel m_Times;
		public BlackMarketWnd m_BmWnd;//黑市对象
		public BuyMoneyWnd(UILabel t_Price, UILabel t_Money,  UILabel t_Times, BlackMarketWnd t_BmWnd)
		{
            m_Price = t_Price;
            m_Money = t_Money;
            m_Times = t_Times;
			m_BmWnd = t_BmWnd;
		}
		/// <summary>
		/// 更新数据
		/// </summary>
		public void UpdateData()
		{
           
			uint id = 0;
			// The remaining purchase count picks the shop row: 3 gives 9, 2 gives 12, 1 gives 13,
			// and any other count leaves id at 0.
			switch (GData.PlayerParams.m_SelfData.cBuyMoneyTimes)
			{
			    case 3:
				    id = 9;
				    break;
			    case 2:
				    id = 12;
				    break;
			    case 1:
				    id = 13;
				    break;
			    default:
				   break;
			}
			_SHOP_ data = null;
			data = _GAMEDATA_<uint, _SHOP_>.GetData(id);
			// When no row is found, the labels show row 13's price and item and a count of 0,
			// rather than being left blank.
			if (data == null)
			{
				m_Price.text = _GAMEDATA_<uint, _SHOP_>.GetData(13).uPrice.ToString();
				m_Money.text = _GAMEDATA_<uint, _SHOP_>.GetData(13).uItemID.ToString();
				m_Times.text = "0";
			}
			else
			{
				m_Price.text = data.uPrice.ToString();
				m_Money.text = data.uItemID.ToString();	
				m_Times.text = (GData.PlayerParams.m_SelfData.cBuyMoneyTimes).ToString();
			}
		}

		/// <summary>
		/// Runs only after the player confirms the dialog opened by BuyMoney(GameObject), and sends
		/// C2M_BuyMoney behind a simple loading screen.
		/// </summary>
		private void BuyMoney()//通知后台购买
		{
			C2M_BuyMoney protocol = new C2M_BuyMoney();
			protocol.login_id = GData.m_lLoginID;
			MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, null, Loading.LoadingType.SimpleLoading, false);
		}
		/// <summary>
		/// 购买钱
		/// </summary>
		/// <param name="Obj"></param>
		public void BuyMoney(GameObject Obj)
		{
			// Stops before any lookup when no purchases remain, and shows the "none left" tip
			// instead of a confirmation.
			if (GData.PlayerParams.m_SelfData.cBuyMoneyTimes <= 0)
			{
				new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(525), null, null, string.Empty, string.Empty);
				return;
			}
			uint id = 0;
			// Uses the same count-to-row mapping as UpdateData, so the price the player confirms
			// matches the price shown on the labels.
			switch (GData.PlayerParams.m_SelfData.cBuyMoneyTimes)
			{
			    case 3:
				    id = 9;
				    break;
			    case 2:
				    id = 12;
				    break;
			    case 1:
				    id = 13;
				    break;
			    default:
				   break;
			}
			_SHOP_ data = null;
			data = _GAMEDATA_<uint, _SHOP_>.GetData(id);
			if (data != null)
			{
			   // The confirmation text is filled with the row's price and item id, and the private
			   // BuyMoney is passed as the Yes action.
			   new Tip(TipWnd.TipType.CHOOSE, string.Format(_STRINGDATA_.GetString(527),data.uPrice.ToString(), data.uItemID.ToString()), new TipWnd.YesDo(BuyMoney), null, string.Empty, string.Empty);
			   return;
			}
			else
			{
				new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(525), null, null, string.Empty, string.Empty);
			    return;
			}
		}
	}
	/// <summary>
	/// 设置偶的数据
	/// </summary>
	/// <param name="bBuyOrSell"></param>
	public void SetHeroList(bool bBuyOrSell)
	{
        // Destroys the previous entries immediately rather than at the end of the frame, so the
        // grid repositioned below sees only the new entries.
        foreach(SellHeroObj Obj in m_HeroList)//把原来的Hero删除
        {
            DestroyImmediate(Obj.gameObject);
        }
        m_HeroList.Clear();
        string heroinfo = string.Empty;
        if (bBuyOrSell)
        {
            heroinfo = GData.PlayerParams.m_SelfData.pBuyHero;
        }
        else
        {
            heroinfo = GData.PlayerParams.m_SelfData.pSellHero;
        }
        // An empty id string leaves the list empty and skips the grid and panel reset below.
        if (heroinfo == string.Empty)
        {
            return;
        }
        UInt32[] Airy = TELRELIN.GameData.TransData.StringTransID(heroinfo, 5, '-');
        // i is the 1-based slot and advances for every id, including zeros and ids with no row.
        // For ids {0, 7, 0}, one entry is created with m_cPosition 2, so entries keep their slot
        // order.
        byte i = 1;
        int j = 0;
        foreach (UInt32 id in Airy)
        {
            if (id > 0)
            {
                _BLACKMARKET_ data = null;
                data = _GAMEDATA_<UInt32, _BLACKMARKET_>.GetData(id);
                if (data != null)
                {
                    SellHeroObj Obj = GData.dataLoadManager.LoadObject("SellHeroObj", "OOMGUI/GodDoorWnd/").GetComponent<SellHeroObj>();
                    // Saves the local scale before parenting, because assigning transform.parent
                    // keeps the world scale and would otherwise change the prefab's local scale.
                    Vector3 scale = Obj.gameObject.transform.localScale;
                    Obj.gameObject.transform.parent = m_HeroListParent.transform;
                    Obj.gameObject.transform.localScale = scale;
                    Obj.gameObject.transform.localPosition = new Vector3(0f, 0f, -600f);
                    NGUITools.SetActive(Obj.gameObject, true);
                    Obj.m_cPosition = i;//达到排序的作用
                    Obj.UpdateData(id, bBuyOrSell);
                    m_HeroList.Add(Obj);
                    j++;
                }
            }
            i++;
        }
        // Resets the drag panel only once the grid reports that its reposition has finished.
        if (m_HeroGrid.RepositionEndReturnTrue(true))
        {
            m_HeroDragPanel.ResetPosition(true);
        }
        // Puts the clip range and panel position back to their starting values so that each
        // rebuilt list starts scrolled to the top.
        m_HeroPanel.clipRange = new Vector4(0, -110f, 580, 440);
        m_HeroPanel.gameObject.transform.localPosition = new Vector3(-210f, 130f, -10f);
        // Retargets any SpringPanel already on the panel, so that it does not pull the panel back
        // to the old scroll position.
        if (m_HeroPanel.gameObject.GetComponent<SpringPanel>() != null)
        {
            m_HeroPanel.gameObject.GetComponent<SpringPanel>().target = new Vector3(-210f, 130f, -10f);
        }
		
	}
	    /// <summary>
	    /// Flips the current visibility.
	    /// </summary>
	    public void ObjShow()
	    {
		    ObjShow(!m_bShow);
	    }
	
	    public void ObjShow(bool bShow)
	    {
		    if(bShow)
		    {
			    gameObject.SetActive(true);
			    m_bShow = true;
	             // Init runs once and UpdateData runs on every show, so the window always reopens
	             // on the main pane.
	             Init();
	             UpdateData();
			
		    }
		    else
		    {
		    	m_WndType = WndType.NONE;
			    gameObject.SetActive(false);
			    m_bShow = false;
		    }
	    }

	    private void Init()
        {
		    // The handlers are added with +=, so this guard keeps them from being added again,
		    // which would make each click fire twice.
		    if(m_bInit)
		    {
			    return;
		    }
            UIEventListener.Get(m_BackMainBtn).onClick += OpenMainWnd;
            UIEventListener.Get(m_SellHeroBtn).onClick += OpenSellHeroWnd;
		    UIEventListener.Get(m_BuyGoldBtn).onClick += OpenBuyGoldWnd;
		    UIEventListener.Get(m_MercenaryHeroBtn).onClick += OpenMercenaryHeroWnd;
            m_BuyMoneyWnd = new BuyMoneyWnd(m_Price, m_Money, m_Times, this);
            UIEventListener.Get(m_BuyMoneyBtn).onClick += m_BuyMoneyWnd.BuyMoney;
		
			// Sets a fixed portrait sprite; the trailing comment marks it as temporary.
			m_BodyIcon.GetComponent<UISprite>().SetIconEx("4f","godface02","OOMDATA/ROLE/");//暂用
		    m_bInit = true;
	    }
	/// <summary>
	/// 更新UI的数据
	/// </summary>
	    private void UpdateData()
	    {
		    m_MainWnd.SetActive(true);
		    m_NotMainWnd.SetActive(false);
	    }
	/// <summary>
	/// 打开出售Hero的界面
	/// </summary>
	/// <param name="Obj"></param>
	    private void OpenSellHeroWnd(GameObject Obj)
	    {
		    if(m_WndType == WndType.SELLHERO)
		    {
			    return;
		    }
		    m_WndType = WndType.SELLHERO;
		    // String 509 is the talk text for the sell pane.
		    m_Talk.text = _GAMEDATA_<UInt32, _STRINGDATA_>.GetData(509).pString;
		    m_NotMainWnd.SetActive(true);
		    m_MainWnd.SetActive(false);
		    m_SellHeroWnd.SetActive(true);
		    m_BuyGoldWnd.SetActive(false);
		    m_SellWnd.SetActive(true);
		    // false loads the sell list (pSellHero).
		    SetHeroList(false);
		    _SHOP_ data = null;
		    data = _GAMEDATA_<UInt32, _SHOP_>.GetData(11);
		    // Shop row 11 prices the sell-list reset, and without that row the reset button is
		    // hidden. The handler is assigned with = so that switching panes replaces it instead
		    // of stacking it.
		    if(data == null)
		    {
			    m_ResetBtn.SetActive(false);
			    UIEventListener.Get(m_ResetBtn).onClick = null;
		    }
		    else
		    {
			    m_ResetBtn.SetActive(true);
			    UIEventListener.Get(m_ResetBtn).onClick = ResetSellHero;
			    m_ResetPrice.text = data.uPrice.ToString();
		    }
		
	    }
	/// <summary>
	/// 打开购买金币的界面
	/// </summary>
	/// <param name="Obj"></param>
	    private void OpenBuyGoldWnd(GameObject Obj)
	    {
		    if(m_WndType == WndType.BUYGOLD)
		    {
			    return;
		    }
		    m_WndType = WndType.BUYGOLD;
		    m_Talk.text = _GAMEDATA_<UInt32, _STRINGDATA_>.GetData(510).pString;
		    m_NotMainWnd.SetActive(true);
		    m_MainWnd.SetActive(false);
		    m_SellHeroWnd.SetActive(false);
		    m_BuyGoldWnd.SetActive(true);
        	// Refreshes the price, item and count labels from the current remaining purchase
        	// count.
        	m_BuyMoneyWnd.UpdateData();
		    // The buy-money pane has no reset, so the button is hidden and its handler cleared.
		    m_ResetBtn.SetActive(false);
		    UIEventListener.Get(m_ResetBtn).onClick = null;
	    }
	/// <summary>
	/// 打开购买Hero的界面
	/// </summary>
	/// <param name="Obj"></param>
	    private void OpenMercenaryHeroWnd(GameObject Obj)
	    {
		   if(m_WndType == WndType.BUYHERO)
		   {
			   return;
		   }
		    m_WndType = WndType.BUYHERO;
		    m_Talk.text = _GAMEDATA_<UInt32, _STRINGDATA_>.GetData(511).pString;
		    m_NotMainWnd.SetActive(true);
		    m_MainWnd.SetActive(false);
		    // The recruit pane reuses the sell-hero pane objects, and the list loaded into them
		    // decides which one it is.
		    m_SellHeroWnd.SetActive(true);
		    m_BuyGoldWnd.SetActive(false);
		    m_SellWnd.SetActive(true);
		    // true loads the buy list (pBuyHero).
		    SetHeroList(true);
		    _SHOP_ data = null;
		    // Shop row 8 prices the buy-list reset, in the same way that row 11 does for the sell
		    // list.
		    data = _GAMEDATA_<UInt32, _SHOP_>.GetData(8);
		    if(data == null)
            {
                m_ResetBtn.SetActive(false);
                UIEventListener.Get(m_ResetBtn).onClick = null;
            }
            else
            {
                m_ResetBtn.SetActive(true);
                UIEventListener.Get(m_ResetBtn).onClick = ResetBuyHero;
                m_ResetPrice.text = data.uPrice.ToString();
            }
	    }
	/// <summary>
	/// 打开主窗口
	/// </summary>
	/// <param name="Obj"></param>
	    private void OpenMainWnd(GameObject Obj)
	    {
		    m_WndType = WndType.NONE;
		    m_MainWnd.SetActive(true);
		    m_NotMainWnd.SetActive(false);
	    }
	/// <summary>
	/// 重置购买Hero
	/// </summary>
	/// <param name="Obj"></param>
	private void ResetBuyHero(GameObject Obj)
	    {
		    // Formats string 535 with the row 8 price and passes the parameterless ResetBuyHero as
		    // the Yes action.
		    new Tip(TipWnd.TipType.CHOOSE, string.Format(_STRINGDATA_.GetString(535),_GAMEDATA_<UInt32, _SHOP_>.GetData(8).uPrice.ToString()), new TipWnd.YesDo(ResetBuyHero), null, string.Empty, string.Empty);
	    }
	    private void ResetBuyHero()
	    {
		    // Posts C2M_ResetBuyHeroList directly, without the loading screen that BuyMoney uses.
		    NetworkTask.PostPacket(new C2M_ResetBuyHeroList() { login_id = GData.m_lLoginID } );
	    }
	/// <summary>
	/// 重置出卖Hero
	/// </summary>
	/// <param name="Obj"></param>
	    private void ResetSellHero(GameObject Obj)
	    {
		    // Formats the same string 535, using the row 11 price, for the sell-list reset.
		    new Tip(TipWnd.TipType.CHOOSE, string.Format(_STRINGDATA_.GetString(535),_GAMEDATA_<UInt32, _SHOP_>.GetData(11).uPrice.ToString()), new TipWnd.YesDo(ResetSellHero), null, string.Empty, string.Empty);
	    }
	    private void ResetSellHero()
	    {
		    // Posts C2M_ResetSellHeroList once the dialog is confirmed.
		    NetworkTask.PostPacket(new C2M_ResetSellHeroList() { login_id = GData.m_lLoginID } );
	    }
}
