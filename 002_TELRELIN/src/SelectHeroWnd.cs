/*
 * Drives the hero list window. It builds a scrolling grid of hero cards from the player's hero
 * data, filters the cards by army type or camp, and sorts them by level. It also offers buying
 * more hero slots and breaking all listed heroes of one rank, or all of them, at once. UpdateData
 * and each Sequence handler gather DB_HERO_DATA through the FindHeroType predicate, then hand the
 * list to UpdateHeroList, which rebuilds the HeroObj children and m_HeroList; RePosition and
 * UpdateWidges then reset the scroll panel and enable only the cards near its clip area. The
 * filter and sort choice live in the shared GData.PlayerParams.SelectHeroType and bSortByLvUp, so
 * they must be set before FindHeroType and SortByLevel run. The sort, level and sell button areas
 * move with TweenPositionEx, and bIsPlaying blocks another toggle until PlayOver or UpdateData
 * clears it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TELRELIN.NetworkTasks;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;

/// <summary>
/// The virtual handlers can be overridden. Awake wires the buttons, Start fills the list, and
/// LateUpdate keeps card enabling in step with the scroll position.
/// </summary>
public class SelectHeroWnd : MonoBehaviour
{
	public GameObject m_HeroListBtn_Left;
	public GameObject m_HeroListBtn_Right;
	public GameObject m_ObjList;
	public GameObject m_SelectBtn;
	public GameObject m_SwordBtn;
	public GameObject m_AxeBtn;
	public GameObject m_BowBtn;
	public GameObject m_HeroBtn;
	public GameObject m_HumanBtn;
	public GameObject m_MonsterBtn;
	public GameObject m_LvBtn;
	public GameObject m_UpBtn;
	public GameObject m_LowBtn;
	public GameObject m_BuyHeroLimitBtn;
	public GameObject m_ReturnBtn;
	
	/// <summary>
	/// Slides between m_from (closed) and m_to (open). OpenCloseSequenceBtnArea compares the
	/// transform to these exact values to pick the direction.
	/// </summary>
	public TweenPositionEx m_BtnArea;
	public TweenPositionEx m_LvSequence;
	public UILabel m_Num;
	public GameObject m_TitleWordIcon;
	
	/// <summary>
	/// Set when a toggle starts a tween; while it is true, the three OpenClose methods return at
	/// once. Only PlayOver and UpdateData clear it in this class.
	/// </summary>
	public bool bIsPlaying;
	/// <summary>
	/// Keyed by hero uID, so enumeration follows uID order, not on-screen order. A repeated uID
	/// reaching UpdateHeroList makes SortedList.Add throw.
	/// </summary>
	public SortedList<uint, HeroObj> m_HeroList = new SortedList<uint, HeroObj>();
	/// <summary>
	/// Filled by SelectAllBreakHeroByRank and read later by DoBreakHero when the confirm tip is
	/// accepted. The most recent selection is what gets sent.
	/// </summary>
	private List<uint> m_BreakList = new List<uint>();
	public bool m_bInit;
	public bool m_bShow;

	//可上下拖动控件
	public UIDraggablePanelSp m_Reset;
	//点击
	public HeroObj.ClickHeroObj m_Click;
	
	public delegate bool IsMatchNoShowCond(DB_HERO_DATA HeroDBData);
	/// <summary>
	/// When set and it returns true for a hero, FindHeroType drops that hero before the null or
	/// filter checks run.
	/// </summary>
	public IsMatchNoShowCond m_IsMatchNoShowCond;

	private void Awake()
	{
		// The draggable panel is the parent of m_ObjList; UpdateWidges reads its clip range and
		// RePosition resets it.
		m_Reset = m_ObjList.transform.parent.GetComponent<UIDraggablePanelSp>();
		UIEventListener.Get(m_SelectBtn).onClick += OpenCloseSequenceBtnArea;
		UIEventListener.Get(m_LvBtn).onClick += OpenCloseLvSequence;
		UIEventListener.Get(m_SwordBtn).onClick += SequenceBySword;
		UIEventListener.Get(m_AxeBtn).onClick += SequenceByAxe;
		UIEventListener.Get(m_BowBtn).onClick += SequenceByBow;
		UIEventListener.Get(m_HeroBtn).onClick += SequenceByHero;
		UIEventListener.Get(m_HumanBtn).onClick += SequenceByHuman;
		UIEventListener.Get(m_MonsterBtn).onClick += SequenceByMonster;
		UIEventListener.Get(m_UpBtn).onClick += SequenceByUp;
		UIEventListener.Get(m_LowBtn).onClick += SequenceByLow;
		UIEventListener.Get(m_BuyHeroLimitBtn).onClick += IsBuyHeroLimit;
		UIEventListener.Get(m_ReturnBtn).onClick += OnClickReturnBtn;
		// The sell buttons open the rank area, and each rank button picks heroes and asks for
		// confirmation before anything is sent.
		UIEventListener.Get (m_SellBtn).onClick += OpenCloseSellBtnArea;
		UIEventListener.Get (m_Sell_IronrBtn).onClick += BreakHeroByIronr;
		UIEventListener.Get (m_Sell_CopperBtn).onClick += BreakHeroByCopper;
		UIEventListener.Get (m_Sell_SilverBtn).onClick += BreakHeroBySilver;
		UIEventListener.Get (m_Sell_GoldBtn).onClick += BreakHeroByGold;
		UIEventListener.Get (m_Sell_LegendBtn).onClick += BreakHeroByLegend;
		UIEventListener.Get (m_Sell_GodBtn).onClick += BreakHeroByGod;
		UIEventListener.Get (m_Sell_AllBtn).onClick += BreakHeroByAll;

		// JP builds swap in their own sprites for the order and title buttons, move and resize the
		// return button, and hide the whole sell UI.
		if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
		{
			m_UpBtn.GetComponent<UISprite>().SetIconEx("SelectBtnlower", "atlas19_ui", "OOMDATA/ALLINONE");
			m_LowBtn.GetComponent<UISprite>().SetIconEx("Upper", "atlas19_ui", "OOMDATA/ALLINONE");
			m_TitleWordIcon.GetComponent<UISprite>().SetIconEx("SelectHeroWord", "atlas19_ui", "OOMDATA/ALLINONE");
			m_ReturnBtn.GetComponentInChildren<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
			m_ReturnBtn.transform.localPosition = new Vector3(435, 290, -16);
			m_ReturnBtn.transform.localScale = new Vector3(90, 60, 1);
			m_SellBtn.SetActive (false);
			m_SellBtnAreaobj.SetActive (false);
		}

		if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.CN) 
		{
			m_SellBtn.SetActive (false);
			m_SellBtnAreaobj.SetActive (false);
		}



		// The grid layout is turned off; UpdateHeroList gives each card an explicit position
		// instead.
		m_ObjList.GetComponent<UIGridSp>().enabled = false;
	}
	
	private void Start() 
	{
		UpdateData();
		UpdateFlag();
		
		// Fewer than 9 cards hides the paging arrows. UpdateHeroList applies the same rule after
		// every rebuild.
		if(m_HeroList.Count < 9)
		{
			m_HeroListBtn_Left.SetActive(false);
			m_HeroListBtn_Right.SetActive(false);
		}
		else
		{
			m_HeroListBtn_Left.SetActive(true);
			m_HeroListBtn_Right.SetActive(true);	
		}

		// When m_MoldWnd exists, the sell controls are hidden as well, whatever the version checks
		// in Awake decided.
		if(MainScreenEx.m_MainScreenEx.m_MoldWnd!=null)
		{
			m_SellBtn.SetActive(false);
			m_SellBtnAreaobj.SetActive(false);
		}
	}
	
	// Update is called once per frame
	private void Update() 
	{
	}
	
	private void UpdateWidges()
	{
		// Visible bounds in m_ObjList space, padded by 122.5 sideways and 113.5 vertically and
		// shifted down 65. Example: clip (0,0,960,600) with m_ObjList at the origin gives x from
		// -602.5 to 602.5 and y from -478.5 to 348.5.
		float xMin = m_Reset.panel.clipRange.x - m_Reset.panel.clipRange.z / 2 - m_ObjList.transform.localPosition.x - 122.5f;
		float xMax = m_Reset.panel.clipRange.x + m_Reset.panel.clipRange.z / 2 - m_ObjList.transform.localPosition.x + 122.5f;
		float yMin = m_Reset.panel.clipRange.y - m_Reset.panel.clipRange.w / 2 - m_ObjList.transform.localPosition.y - 113.5f - 65f;
		float yMax = m_Reset.panel.clipRange.y + m_Reset.panel.clipRange.w / 2 - m_ObjList.transform.localPosition.y + 113.5f - 65f;
		
		foreach(HeroObj heroObj in m_HeroList.Values)
		{
			bool enabledOld = heroObj.enabled;
			
			// A card is enabled only while its m_Center lies inside those bounds, so off-screen
			// cards stay disabled.
			heroObj.enabled = heroObj.m_Center.x >= xMin && heroObj.m_Center.x <= xMax && heroObj.m_Center.y >= yMin && heroObj.m_Center.y <= yMax;
			
			// A card that has just become visible refreshes its widgets and snaps back to its
			// stored centre.
			if(!enabledOld && heroObj.enabled)
			{
				heroObj.UpdateWidges();
				
				heroObj.transform.localPosition = heroObj.m_Center;
			}
			
			TweenScale ts;
			// Enabled cards with a TweenScale are normalised. Cards other than the pressed one go
			// back to scale one, and the pressed card holds the tween's end scale once the tween
			// has stopped.
			if(heroObj.enabled && (ts = heroObj.GetComponent<TweenScale>()) != null)
			{
				if(HeroObj.g_PressedHeroObj != heroObj)
				{
					heroObj.transform.localScale = Vector3.one;
				}
				else if(!ts.enabled)
				{
					heroObj.transform.localScale = ts.to;
				}
			}
		}
		
		// The panel is refreshed after enabled states change so the drawn widgets match.
		m_Reset.panel.Refresh();
	}
	
	private void LateUpdate()
	{
		// The card pass runs only while the panel reports CheckVisibility.
		if(m_Reset.panel.CheckVisibility)
		{
			UpdateWidges();
		}
	}
	
	/// <summary>
	/// FindAll predicate that decides which heroes are shown. Order of checks: custom hide
	/// condition, missing HeroData, then the filter in SelectHeroType.
	/// </summary>
	private bool FindHeroType(DB_HERO_DATA dbdata)
	{
		if(m_IsMatchNoShowCond != null)
		{
			if (m_IsMatchNoShowCond(dbdata))
			{
				return false;
			}
		}
		
		if(dbdata.HeroData == null)
		{
			return false;
		}
		
		// SelectHeroType[1] is the filter mode: 1 matches cArmyType against SelectHeroType[0], and
		// 2 matches cCamp. For example, {2,1} keeps heroes whose cArmyType is 2.
		if(GData.PlayerParams.SelectHeroType[1] == 1)
		{
			return  (byte)dbdata.HeroData.cArmyType == GData.PlayerParams.SelectHeroType[0];
		}
		else if(GData.PlayerParams.SelectHeroType[1] == 2)
		{
			return  (byte)dbdata.HeroData.cCamp == GData.PlayerParams.SelectHeroType[0];
		}
		else
		{
			// Any other mode, such as the 0 set by UpdateData and the level sorts, keeps every
			// hero that has data.
			return true;
		}
	}
	
	//按等级排序
	private void SortByLevel(List<DB_HERO_DATA> list)
	{
		//升序降序
		if (GData.PlayerParams.bSortByLvUp)
		{
			// With bSortByLvUp true, higher levels come first and equal levels put higher cRank
			// first. Levels 5, 10, 7 become 10, 7, 5. HeroData is non-null here because
			// FindHeroType already dropped null entries.
			list.Sort((DB_HERO_DATA x, DB_HERO_DATA y) => { return x.uLv == y.uLv ? y.HeroData.cRank.CompareTo(x.HeroData.cRank) : y.uLv.CompareTo(x.uLv); });
		}
		else
		{
			// With bSortByLvUp false, lower levels come first and equal levels put lower cRank
			// first.
			list.Sort((DB_HERO_DATA x, DB_HERO_DATA y) => { return x.uLv == y.uLv ? x.HeroData.cRank.CompareTo(y.HeroData.cRank) : x.uLv.CompareTo(y.uLv); });
		}
	}
	
	/// <summary>
	/// 更新数据
	/// </summary>
	public virtual void UpdateData()
	{
		// Resets to no filter and bSortByLvUp false. No SortByLevel call follows, so the list
		// keeps collection order.
		GData.PlayerParams.SelectHeroType[0] = 0;
		GData.PlayerParams.SelectHeroType[1] = 0;
		GData.PlayerParams.bSortByLvUp = false;
		
		List<DB_HERO_DATA> list;
		
		// Newly obtained heroes are listed first, then the bag heroes that are not among them.
		if (GData.PlayerParams.m_NewGetHeroDatas.Count != 0)
		{
			list = new List<DB_HERO_DATA>(GData.PlayerParams.m_NewGetHeroDatas.Values.ToArray()).FindAll(FindHeroType);
			
			List<DB_HERO_DATA> listHeroBag = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);
			
			foreach (DB_HERO_DATA hero in listHeroBag)
			{
				// Skipping a uID already in m_NewGetHeroDatas avoids adding the same key twice,
				// which would make UpdateHeroList's SortedList.Add throw.
				if (GData.PlayerParams.m_NewGetHeroDatas.ContainsKey(hero.uID))	//当PlayerParams中的卡牌已经在m_NewGetHeroDatas中就不添加卡牌
				{
				}
				else
				{
					list.Add(hero);
				}
			}
		}
		else
		{
			list = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);	//如果没有卡牌进来就直接查询并添加卡牌
		}
		UpdateHeroList(list);
		
		// All three sliding areas snap to their closed positions and the tween lock is released,
		// so the toggles work again after a refresh.
		m_BtnArea.transform.localPosition = m_BtnArea.m_from;
		m_SellBtnArea.transform.localPosition = m_SellBtnArea.m_from;
		m_LvSequence.transform.localPosition = m_LvSequence.m_from;
		bIsPlaying = false;
		
		m_Num.text = GData.PlayerParams.GetHeroString();
		
		// The scroll panel is reset before UpdateWidges, so visibility is measured from the
		// top-left clip position.
		RePosition();
		
		UpdateWidges();

	}
	
	/// <summary>
	/// 是否购买背包格子
	/// </summary>
	/// <param name="Obj">Object.</param>
	public virtual void IsBuyHeroLimit(GameObject Obj)
	{
		// Reads shop record 6; its uLimit caps how many times it can be bought.
		_SHOP_ shopData = _GAMEDATA_<uint, _SHOP_>.GetData(6u);
		DB_SHOP_DATA dbshopData = new DB_SHOP_DATA();
		
		// A shop entry the player has no record of skips the limit check and goes straight to the
		// prompt.
		if (GData.PlayerParams.m_ShopDatas.TryGetValue(shopData.id, out dbshopData))
		{
			if (dbshopData.nNum >= shopData.uLimit)
			{
				new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(3510u).pString, null, null, string.Empty, string.Empty);
				return;
			}
		}
		
		// A choice tip; confirming calls BuyHeroLimit.
		new Tip(TipWnd.TipType.CHOOSE, _GAMEDATA_<uint, _STRINGDATA_>.GetData(219u).pString, BuyHeroLimit, null, string.Empty, string.Empty);
	}
	
	/// <summary>
	/// 购买背包格子
	/// </summary>
	public virtual void BuyHeroLimit()
	{
		C2M_BuyShopItem protocol = new C2M_BuyShopItem();
		protocol.uShopID = 6u;
		protocol.login_id = GData.m_lLoginID;
		// Sends shop id 6 behind a loading screen and calls ReSetNum afterwards to refresh the
		// hero count label.
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, ReSetNum, Loading.LoadingType.SimpleLoading, false);
	}
	
	public virtual void ReSetNum()
	{
		m_Num.text = GData.PlayerParams.GetHeroString();
	}
	
	/// <summary>
	/// 打开将领属性窗口
	/// </summary>
	/// <param name="HeroDBData"></param>
	public virtual void OpenCharacterWnd(DB_HERO_DATA HeroDBData)
	{

		// The window is opened first, then the hero's data is set on m_CharacterWnd.
		MainScreenEx.m_MainScreenEx.OpenCharacterWnd();
		MainScreenEx.m_MainScreenEx.m_CharacterWnd.SetData(HeroDBData);
	}
	
	//设置头像
	public virtual void SetHead(DB_HERO_DATA HeroDBData)
	{
		// Only posts the request; no local field changes here.
		NetworkTask.PostPacket(new C2M_SetHeadHero() { login_id = GData.m_lLoginID, uHeroID = HeroDBData.uID });

	
	}
	
	//返回按钮方法
	public delegate void ClickReturnBtn(GameObject obj);
	public ClickReturnBtn m_clickReturnBtn;
	
	public virtual void OnClickReturnBtn(GameObject Obj)
	{
		// The optional return callback runs first, and then the newly obtained heroes are cleared.
		if (m_clickReturnBtn != null)
		{
			m_clickReturnBtn(Obj);
		}

		// Clearing means the next UpdateData builds the list from the bag alone.
		GData.PlayerParams.m_NewGetHeroDatas.Clear();
	}

	/// <summary>
	/// 打开关闭排序区域
	/// </summary>
	public virtual void OpenCloseSequenceBtnArea(GameObject obj)
	{
		// Ignored while any area tween holds the lock, which stops two tweens from fighting.
		if (bIsPlaying)
		{
			return;
		}
		
		bIsPlaying = true;
		
		// Direction is chosen by exact position. If the area sits at neither end, no tween plays
		// but bIsPlaying stays set.
		if (m_BtnArea.transform.localPosition == m_BtnArea.m_from)
		{
			m_BtnArea.Play(true);
		}
		else if (m_BtnArea.transform.localPosition == m_BtnArea.m_to)
		{
			m_BtnArea.Play(false);
			
			// Closing the sort area also closes the level area if that one is open.
			if(m_LvSequence.transform.localPosition == m_LvSequence.m_to)
			{
				m_LvSequence.Play(false);
			}
		}
	}


	/// <summary>
	/// Button tints; each Sequence handler makes the chosen button white and greys the rest.
	/// </summary>
	public UISprite m_SwordBtnText;
	public UISprite m_AxeBtnText;
	public UISprite m_BowBtnText;
	public UISprite m_HeroBtnText;
	public UISprite m_HumanBtnText;
	public UISprite m_MonsterBtnText;
	public UISprite m_LvBtnText;

	public UILabel m_SwordBtnText_Label;
	public UILabel m_AxeBtnText_Label;
	public UILabel m_BowBtnText_Label;
	public UILabel m_HeroBtnText_Label;
	public UILabel m_HumanBtnText_Label;
	public UILabel m_MonsterBtnText_Label;
	public UILabel m_LvBtnText_Label;

	public GameObject m_SellBtn;
	public GameObject m_SellBtnAreaobj;
	/// <summary>
	/// Tweened sell area, toggled by OpenCloseSellBtnArea the same way as m_BtnArea.
	/// </summary>
	public TweenPositionEx m_SellBtnArea;

	public GameObject m_Sell_IronrBtn;
	public GameObject m_Sell_CopperBtn;
	public GameObject m_Sell_SilverBtn;
	public GameObject m_Sell_GoldBtn;
	public GameObject m_Sell_LegendBtn;
	public GameObject m_Sell_GodBtn;
	public GameObject m_Sell_AllBtn;

	/// <summary>
	/// 打开关闭出售大界面
	/// </summary>
	public virtual void OpenCloseSellBtnArea(GameObject obj)
	{
		// Uses the same bIsPlaying lock as the other two areas, so only one of them can start
		// moving at a time.
		if (bIsPlaying)
		{
			return;
		}
		
		bIsPlaying = true;
		
		if (m_SellBtnArea.transform.localPosition == m_SellBtnArea.m_from)
		{
			m_SellBtnArea.Play(true);
		}
		else if (m_SellBtnArea.transform.localPosition == m_SellBtnArea.m_to)
		{
			m_SellBtnArea.Play(false);

		}
	}
	/// <summary>
	/// 打开或关闭等级排序区域
	/// </summary>
	public virtual void OpenCloseLvSequence(GameObject obj)
	{
		if (bIsPlaying)
		{
			return;
		}
		
		bIsPlaying = true;
		
		// Opens or closes only the level area; closing the sort area closes it as well.
		if (m_LvSequence.transform.localPosition == m_LvSequence.m_from)
		{
			m_LvSequence.Play(true);
		}
		else if (m_LvSequence.transform.localPosition == m_LvSequence.m_to)
		{
			m_LvSequence.Play(false);
		}
	}
	
	/// <summary>
	/// 更新将领列表
	/// </summary>
	/// <param name="dbheros"></param>
	public void UpdateHeroList(List<DB_HERO_DATA> dbheros)
	{
		// Clears the map and children before rebuilding; with no heroes, the grid ends up empty.
		m_HeroList.Clear();
		
		// Children are walked from the last index down. Destroy takes effect at the end of the
		// frame, so the old cards still exist during this call.
		for(int i = m_ObjList.transform.childCount - 1; i >= 0; --i)
		{
			Destroy(m_ObjList.transform.GetChild(i).gameObject);
		}
		
		
		// Splits the list into 10 chains j, j+10, j+20, and so on. Within a chain, later cards are
		// cloned from the previous card instead of being built from scratch.
		for(int j = 0; j < 10; ++j)
		{
			HeroObj heroObj =  null;
			
			for(int i = 0; true; ++i)
			{
				// Example with 25 heroes: chain 4 covers 4, 14 and 24. Card 4 is built new and 14
				// is cloned from it, while 24 is built new because it is the last entry.
				int index = i * 10 + j;
				if(index >= dbheros.Count)
				{
					break;
				}
				
				// The last entry is built fresh rather than cloned.
				if(index == (dbheros.Count - 1))
				{
					heroObj = null;
				}
				
				// Two rows, 230 apart, with a new column every two cards, 240 apart. Index 0 is at
				// (-45,200), index 1 at (-45,-30), and index 5 at (435,-30).
				Vector3 pos = new Vector3(-45 + 240 * (index / 2), 200 - 230 * (index % 2), 0);
				
				if(heroObj == null)
				{
					// A freshly built card shows its battle-count object and hides its friend-only
					// object.
					Hero hero = new Hero(m_ObjList, dbheros[index].HeroData, dbheros[index], m_Click, pos);
					hero.m_HeroObj.m_BattleTimesShow.SetActive(true);
					hero.m_HeroObj.m_OnlyFriendShow.SetActive(false);
					m_HeroList.Add(dbheros[index].uID, hero.m_HeroObj);
					heroObj = hero.m_HeroObj;
				}
				else
				{
					// A clone takes the new hero's data, click handler and position.
					heroObj = Hero.Clone(heroObj, dbheros[index].HeroData, dbheros[index], m_Click, pos);
					m_HeroList.Add(dbheros[index].uID, heroObj);
				}
				
				// Every card starts disabled; UpdateWidges enables those in view.
				heroObj.enabled = false;


				
				// After card 0, chain 0 starts again, so card 10 is also built new.
				if(index == 0)
				{
					heroObj = null;
				}
			}
		}
		
		if(m_HeroList.Count < 9)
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
	
	public virtual void RePosition()
	{
		// Stops any running spring so it does not carry the panel away from the reset position.
		SpringPanel sp = m_Reset.transform.GetComponent<SpringPanel>();
		
		if(sp != null)
		{
			sp.enabled = false;
		}
		
		m_Reset.transform.localPosition = new Vector3(0, 0, 0);
		// Clip of 960 by 600 centred at the origin; UpdateWidges derives the visible bounds from
		// it.
		m_Reset.GetComponent<UIPanel>().clipRange = new Vector4(0,0,960,600);
	}
	
	/// <summary>
	/// 按剑盾排序
	/// </summary>
	public virtual void SequenceBySword(GameObject obj)
	{
		// Filter {1,1}: cArmyType equals 1.
		GData.PlayerParams.SelectHeroType[0] = 1;
		GData.PlayerParams.SelectHeroType[1] = 1;
		// The toggle may return early under the lock, but the rebuild below still runs.
		OpenCloseSequenceBtnArea(obj);
		
		// Only bag heroes are used here; newly obtained heroes are not merged in.
		List<DB_HERO_DATA> list = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);	
		SortByLevel(list);
		UpdateHeroList(list);
		RePosition();

		// After any manual filter, the new-hero set is emptied so later refreshes list the bag
		// only.
		GData.PlayerParams.m_NewGetHeroDatas.Clear();

		UpdateWidges();
		
		// The chosen button is plain white; the others lerp from black to white to grey, 0.212 for
		// sprites, giving (0.212,0.212,0.212,1), and 0.312 for labels.
		m_SwordBtnText.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_AxeBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_BowBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HeroBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HumanBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_MonsterBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_LvBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);

		m_SwordBtnText_Label.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_AxeBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_BowBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HeroBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HumanBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_MonsterBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_LvBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
	}
	
	/// <summary>
	/// 按斧兵排序
	/// </summary>
	public virtual void SequenceByAxe(GameObject obj)
	{
		// Filter {2,1}: cArmyType equals 2.
		GData.PlayerParams.SelectHeroType[0] = 2;
		GData.PlayerParams.SelectHeroType[1] = 1;
		OpenCloseSequenceBtnArea(obj);
		
		List<DB_HERO_DATA> list = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);	
		
		SortByLevel(list);
		
		UpdateHeroList(list);
		
		RePosition();

		GData.PlayerParams.m_NewGetHeroDatas.Clear();
		
		UpdateWidges();
		
		m_SwordBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_AxeBtnText.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_BowBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HeroBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HumanBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_MonsterBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_LvBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);

		m_SwordBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_AxeBtnText_Label.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_BowBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HeroBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HumanBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_MonsterBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_LvBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
	}
	
	/// <summary>
	/// 按弓手排序
	/// </summary>
	public virtual void SequenceByBow(GameObject obj)
	{
		// Filter {3,1}: cArmyType equals 3.
		GData.PlayerParams.SelectHeroType[0] = 3;
		GData.PlayerParams.SelectHeroType[1] = 1;
		OpenCloseSequenceBtnArea(obj);
		
		List<DB_HERO_DATA> list = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);	
		
		SortByLevel(list);
		
		UpdateHeroList(list);
		
		RePosition();

		GData.PlayerParams.m_NewGetHeroDatas.Clear();

		UpdateWidges();
		
		m_SwordBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_AxeBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_BowBtnText.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_HeroBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HumanBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_MonsterBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_LvBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);

		m_SwordBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_AxeBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_BowBtnText_Label.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_HeroBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HumanBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_MonsterBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_LvBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
	}

	/// <summary>
	/// PlayOver
	/// </summary>
	public virtual void PlayOver()
	{
		// Releases the tween lock so the OpenClose toggles respond again.
		bIsPlaying = false;
	}
	
	/// <summary>
	/// 按英雄排序
	/// </summary>
	public virtual void SequenceByHero(GameObject obj)
	{
		// Filter {3,2}: cCamp equals 3.
		GData.PlayerParams.SelectHeroType[0] = 3;
		GData.PlayerParams.SelectHeroType[1] = 2;
		OpenCloseSequenceBtnArea(obj);
		
		List<DB_HERO_DATA> list = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);	
		
		SortByLevel(list);
		
		UpdateHeroList(list);
		
		RePosition();

		GData.PlayerParams.m_NewGetHeroDatas.Clear();
		
		UpdateWidges();
		
		m_SwordBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_AxeBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_BowBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HeroBtnText.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_HumanBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_MonsterBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_LvBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);

		m_SwordBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_AxeBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_BowBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HeroBtnText_Label.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_HumanBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_MonsterBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_LvBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
	}
	
	/// <summary>
	/// 按人类排序
	/// </summary>
	public virtual void SequenceByHuman(GameObject obj)
	{
		// Filter {1,2}: cCamp equals 1.
		GData.PlayerParams.SelectHeroType[0] = 1;
		GData.PlayerParams.SelectHeroType[1] = 2;
		OpenCloseSequenceBtnArea(obj);
		
		List<DB_HERO_DATA> list = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);	
		
		SortByLevel(list);
		
		UpdateHeroList(list);
		
		RePosition();

		GData.PlayerParams.m_NewGetHeroDatas.Clear();
		
		UpdateWidges();
		
		m_SwordBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_AxeBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_BowBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HeroBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HumanBtnText.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_MonsterBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_LvBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);

		m_SwordBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_AxeBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_BowBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HeroBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HumanBtnText_Label.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_MonsterBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_LvBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
	}
	
	/// <summary>
	/// 按怪物排序
	/// </summary>
	public virtual void SequenceByMonster(GameObject obj)
	{
		// Filter {2,2}: cCamp equals 2.
		GData.PlayerParams.SelectHeroType[0] = 2;
		GData.PlayerParams.SelectHeroType[1] = 2;
		OpenCloseSequenceBtnArea(obj);
		
		List<DB_HERO_DATA> list = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);	
		
		SortByLevel(list);
		
		UpdateHeroList(list);
		
		RePosition();

		GData.PlayerParams.m_NewGetHeroDatas.Clear();
		
		UpdateWidges();
		
		m_SwordBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_AxeBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_BowBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HeroBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HumanBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);	
		m_MonsterBtnText.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_LvBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);

		m_SwordBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_AxeBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_BowBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HeroBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HumanBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_MonsterBtnText_Label.color = Color.Lerp(Color.white, Color.white, 0.0f);
		m_LvBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
	}
	
	/// <summary>
	/// 按等级升序
	/// </summary>
	public virtual void SequenceByUp(GameObject obj)
	{
		// Clears any filter so every hero is listed.
		GData.PlayerParams.SelectHeroType[0] = 0;
		GData.PlayerParams.SelectHeroType[1] = 0;
		// With true, SortByLevel puts the highest level first.
		GData.PlayerParams.bSortByLvUp = true;
		OpenCloseSequenceBtnArea(obj);
		
		List<DB_HERO_DATA> list = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);	
		
		
		SortByLevel(list);
		
		UpdateHeroList(list);
		
		RePosition();

		GData.PlayerParams.m_NewGetHeroDatas.Clear();

		UpdateWidges();
		
		m_SwordBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_AxeBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_BowBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HeroBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HumanBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_MonsterBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_LvBtnText.color = Color.Lerp(Color.white, Color.white, 0.0f);

		m_SwordBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_AxeBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_BowBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HeroBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HumanBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_MonsterBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_LvBtnText_Label.color = Color.Lerp(Color.white, Color.white, 0.0f);
	}
	
	/// <summary>
	/// 按等级降序
	/// </summary>
	public virtual void SequenceByLow(GameObject obj)
	{
		GData.PlayerParams.SelectHeroType[0] = 0;
		GData.PlayerParams.SelectHeroType[1] = 0;
		// With false, SortByLevel puts the lowest level first.
		GData.PlayerParams.bSortByLvUp = false;
		OpenCloseSequenceBtnArea(obj);
		
		List<DB_HERO_DATA> list = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);	
		
		
		SortByLevel(list);
		
		UpdateHeroList(list);
		
		RePosition();

		GData.PlayerParams.m_NewGetHeroDatas.Clear();
		
		UpdateWidges();
		
		m_SwordBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_AxeBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_BowBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HeroBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_HumanBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_MonsterBtnText.color = Color.Lerp(Color.black, Color.white, 0.212f);
		m_LvBtnText.color = Color.Lerp(Color.white, Color.white, 0.0f);

		m_SwordBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_AxeBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_BowBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HeroBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_HumanBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_MonsterBtnText_Label.color = Color.Lerp(Color.black, Color.white, 0.312f);
		m_LvBtnText_Label.color = Color.Lerp(Color.white, Color.white, 0.0f);
	}

	#region 出售将领操作
	/// <summary>
	/// 一级卡牌
	/// </summary>
	public virtual void BreakHeroByIronr(GameObject obj)
	{
		
		// Picks listed heroes of rank IRON. A nonzero total asks for confirmation with that total
		// in the message; zero only shows a tip.
		int nNum = SelectAllBreakHeroByRank(TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK.IRON);
		if(nNum != 0)
		{
			new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(202u).pString, nNum), DoBreakHero, null, string.Empty, string.Empty);
		}
		else
		{
			new Tip(TipWnd.TipType.TIP, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData( 203u).pString), null, null, string.Empty, string.Empty);
		}

		// The sell area is toggled after either tip is shown.
		OpenCloseSellBtnArea(obj);
		
	}
	/// <summary>
	/// 二级卡牌
	/// </summary>
	public virtual void BreakHeroByCopper(GameObject obj)
	{
		
		int nNum = SelectAllBreakHeroByRank(TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK.COPPER);
		if(nNum != 0)
		{
			new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(202u).pString, nNum), DoBreakHero, null, string.Empty, string.Empty);
		}
		else
		{
			new Tip(TipWnd.TipType.TIP, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(203u).pString), null, null, string.Empty, string.Empty);
		}
		OpenCloseSellBtnArea(obj);
		
	}
	/// <summary>
	/// 三级卡牌
	/// </summary>
	public virtual void BreakHeroBySilver(GameObject obj)
	{
		
		int nNum = SelectAllBreakHeroByRank(TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK.SILVER);
		if(nNum != 0)
		{
			new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(202u).pString, nNum), DoBreakHero, null, string.Empty, string.Empty);
		}
		else
		{
			new Tip(TipWnd.TipType.TIP, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(203u).pString), null, null, string.Empty, string.Empty);
		}
		OpenCloseSellBtnArea(obj);
		
	}
	/// <summary>
	/// 四级卡牌
	/// </summary>
	public virtual void BreakHeroByGold(GameObject obj)
	{	
		int nNum = SelectAllBreakHeroByRank(TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK.GOLD);
		if(nNum != 0)
		{
			new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(202u).pString, nNum), DoBreakHero, null, string.Empty, string.Empty);
		}
		else
		{
			new Tip(TipWnd.TipType.TIP, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(203u).pString), null, null, string.Empty, string.Empty);
		}
		OpenCloseSellBtnArea(obj);
		
	}
	/// <summary>
	/// 五级卡牌
	/// </summary>
	public virtual void BreakHeroByLegend(GameObject obj)
	{		
		int nNum = SelectAllBreakHeroByRank(TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK.LEGEND);
		if(nNum != 0)
		{
			new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(202u).pString, nNum), DoBreakHero, null, string.Empty, string.Empty);
		}
		else
		{
			new Tip(TipWnd.TipType.TIP, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(203u).pString), null, null, string.Empty, string.Empty);
		}
		OpenCloseSellBtnArea(obj);
		
	}
	/// <summary>
	/// 六级卡牌
	/// </summary>
	public virtual void BreakHeroByGod(GameObject obj)
	{		
		int nNum = SelectAllBreakHeroByRank(TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK.GOD);
		if(nNum != 0)
		{
			new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(202u).pString, nNum), DoBreakHero, null, string.Empty, string.Empty);
		}
		else
		{
			new Tip(TipWnd.TipType.TIP, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(203u).pString), null, null, string.Empty, string.Empty);
		}
		OpenCloseSellBtnArea(obj);
	}

    /// <summary>
    /// 全部卡牌
    /// </summary>
    public virtual void BreakHeroByAll(GameObject obj)
    {
        // With the flag false, the rank argument is ignored and every listed hero is picked.
        int nNum = SelectAllBreakHeroByRank(TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK.IRON, false);
        if (nNum != 0)
        {
            new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(202u).pString, nNum), DoBreakHero, null, string.Empty, string.Empty);
        }
        else
        {
            new Tip(TipWnd.TipType.TIP, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(203u).pString), null, null, string.Empty, string.Empty);
        }
        OpenCloseSellBtnArea(obj);

    }


	void DoBreakHero()
	{
		// Nothing is sent when the last selection found no heroes.
		if (m_BreakList.Count == 0)
			return;

		C2M_BreakHeroByRank protocol = new C2M_BreakHeroByRank();
		protocol.lHeroUID = m_BreakList.ToArray();
		protocol.login_id = GData.m_lLoginID;
		// No completion callback is passed, so the list is not rebuilt from here.
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol,null, Loading.LoadingType.SimpleLoading, false);
		
	}
	/// <summary>
	/// Picks from m_HeroList, which holds only the heroes shown under the current filter. It
	/// returns the summed uNum, not the number of entries.
	/// </summary>
	private int SelectAllBreakHeroByRank(TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK Rank, bool Type = true)
	{
		int nTotal = 0;
		m_BreakList.Clear();

		if (Type)
		{
			// Matches on cRank; the Contains check keeps each uID once in the list.
			m_HeroList.Values.ToList().ForEach(r =>
				                                   {
					if (r.m_HeroData.cRank == Rank && !m_BreakList.Contains(r.m_DBHeroData.uID))
					{
						m_BreakList.Add(r.m_DBHeroData.uID);
						// Example: two matching heroes with uNum 3 and 1 give a return of 4, while
						// m_BreakList holds two uIDs.
						nTotal += ((int)r.m_DBHeroData.uNum) ;
					}
				});
		}
		else
		{
			// Same pass without the rank test.
			m_HeroList.Values.ToList().ForEach(r =>
				                                   {
					if (!m_BreakList.Contains(r.m_DBHeroData.uID))
					{
						m_BreakList.Add(r.m_DBHeroData.uID);
						nTotal += ((int)r.m_DBHeroData.uNum) ;
					}
				});
		}

		return nTotal;
	}
	#endregion
	/// <summary>
	/// 按一般显示
	/// </summary>
	public virtual void SelectTypeNormal(GameObject Obj)
	{
		// Rebuilds with the current filter and sort settings, leaving the tweens and the new-hero
		// set untouched.
		List<DB_HERO_DATA> list = new List<DB_HERO_DATA>(GData.PlayerParams.GetHeroDataArray()).FindAll(FindHeroType);	
		
		SortByLevel(list);

		UpdateHeroList(list);

		RePosition();

		UpdateWidges();
	}
		
		
	/// <summary>
	/// 清除将领标记
	/// </summary>
	public virtual void UpdateFlag()
	{
		// Acts only when bit 1 is set on the player's flag. The server is told to delete it, and
		// the local copy is cleared at once.
		if ((GData.PlayerParams.m_SelfData.uFlag & 1u) != 0)
		{
			NetworkTask.PostPacket(new C2M_ModifyFlag() { del = 1u, add = 0, login_id = GData.m_lLoginID });
			
			TransData.DelFlag(1u, ref GData.PlayerParams.m_SelfData.uFlag);
		}
	}
		
	public void ClickReturnAndOpenMainScreen(GameObject obj)
	{
		// Hides this window before the main screen opens.
		gameObject.SetActive(false);
		MainScreenEx.m_MainScreenEx.OpenMainScreen();
	}
	/// <summary>
	/// 判断卡牌是否是头像
	/// </summary>
	/// <returns><c>true</c>, if head was ised, <c>false</c> otherwise.</returns>
	/// <param name="heroDBData">Hero DBD ata.</param>
	public bool IsHead(DB_HERO_DATA heroDBData)
	{
		//0x00010000u判断卡牌的头像显示？
		if ((heroDBData.uFlag & 0x00010000u) != 0u)
		{
			return true;
		}
		return false;
	}

	public virtual bool IsBattle(uint uFlag)
	{
		// True only for values 1 through 8; 0 and 9 give false.
		if (uFlag > 0 && uFlag < 9)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// Same refresh as Start, and the paging arrows are updated inside UpdateHeroList.
	/// </summary>
	public void RefreshAll()
	{
		UpdateData();
		UpdateFlag();
	}
		
}
