/*
 * Runs a hub panel that hosts one sub-window at a time (food, rune search, prayer, item search,
 * market, arena) as a child of itself. Each sub-window's prefab is loaded on demand through
 * GData.dataLoadManager, and every Open method first calls CloseWnd, which destroys whichever
 * sub-window exists and nulls its field. Showing the panel through ObjShow(true) or OpenTutorial
 * runs the one-time Init, refreshes the resource labels and then opens the food window. Start
 * wires the buttons to the Open methods and sets the two badge counters. Sub-windows later call
 * UpDateTip to hide or refresh those badges.
 */
using UnityEngine;
using TELRELIN;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.Network;


public class GodDoorWnd : MonoBehaviour 
{
	public bool m_bDoubleClickClose = true;
	
	public GameObject m_ReturnBtn;
	
	public FindRuneWnd m_FindRuneWnd;
	
	public GodFoodWnd m_GodFoodWnd;
	
	public PrayerWnd m_PrayerWnd;
	
	public FindItemWnd m_FindItemWnd;
	
	public BlackMarketWnd m_BlackMarketWnd;
	
	public PvpWnd m_PvpWnd;
	
	public GameObject m_OpenFoodBtn;
	
	public GameObject m_FindRuneBtn;
	
	public GameObject m_PrayerBtn;
	
	public GameObject m_TradeBtn;
	
	public GameObject m_TreasureBtn;
	
	public GameObject m_BtnArea;
	
	public GameObject m_PvpBtn;

	public bool m_bReOpen;

    #region 
	/// <summary>
	/// Visibility flag kept in step with SetActive; the argument-less ObjShow flips it.
	/// </summary>
	bool m_bShow = false;

    #region UI 
    public UILabel m_Gold;
    public UILabel m_FriendPoint;
    public UILabel m_StarPoint;
	public GameObject m_ResourceArea;
    #endregion
	#endregion
	
	/// <summary>
	/// Makes Init run InitUI only once per instance, however often the panel is shown.
	/// </summary>
	bool m_bInit = false;
	
	/// <summary>
	/// Badge on the item search button showing the number of free searches left.
	/// </summary>
	public TipObj m_Tip;
	
	/// <summary>
	/// Badge for the prayer button; FlagControl sets it to 1 while PrayerWnd.CheckCanSignIn() is
	/// true.
	/// </summary>
	public TipObj m_Tip2;
		
	/// <summary>
	/// Copies gold, friend points and star points from GData.PlayerParams into the labels. The AP
	/// label belongs to the item search window, so it is written only while that window is loaded.
	/// </summary>
	public void UpdateUIData()
	{
        m_Gold.text = GData.PlayerParams.m_SelfData.nGold.ToString();
        m_FriendPoint.text = GData.PlayerParams.m_SelfData.nFriendPoint.ToString();
        m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();

		// ap
	if(m_FindItemWnd != null)
		{
		int nAP = GData.PlayerParams.GetAndSetNowAp();
		m_FindItemWnd.m_APNum.text = nAP.ToString();
		}
	
	}
	
	private void InitUI()
	{
	}
	
	// Use this for initialization
	void Start () 
	{
		// Each handler receives the clicked GameObject as its parameter and ignores it, so the
		// Open methods can also be called directly with any object.
		UIEventListener.Get(m_OpenFoodBtn).onClick += OpenGodFoodWnd;
		UIEventListener.Get(m_FindRuneBtn).onClick += OpenFindRuneWnd;
		UIEventListener.Get(m_PrayerBtn).onClick += OpenPrayerWnd;
		UIEventListener.Get(m_TreasureBtn).onClick += OpenFindItemWnd;
		UIEventListener.Get(m_TradeBtn).onClick += OpenBlackMarketWnd;
		
		UIEventListener.Get(m_PvpBtn).onClick += OpenPvpWnd;
		
		FlagControl();
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}
	
	#region 
	public void ObjShow()
	{
		ObjShow(!m_bShow);
	}
	
	/// <summary>
	/// The show path runs Init and then UpdateData, so every show reopens the food window from a
	/// fresh prefab. Hiding only deactivates the object and leaves any loaded sub-window in place.
	/// </summary>
	public void ObjShow(bool bShow)
	{
		if(bShow)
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

	/// <summary>
	/// Shows the panel exactly as ObjShow(true) does, after asking TutorialWndCreator for a
	/// tutorial window.
	/// </summary>
	public void OpenTutorial()
	{
		TutorialWndCreator.CreateTutorialWnd(15);
		gameObject.SetActive(true);
		m_bShow = true;

		Init();			
		UpdateData();
	}
	
	void Init()
	{
		if(m_bInit)return;
		
		InitUI();
		
		m_bInit = true;
	}
	
	/// <summary>
	/// The order matters. The labels are refreshed, all sub-windows are destroyed, then the food
	/// window opens as if its button had been clicked. Because of this, showing the panel always
	/// lands on the food window.
	/// </summary>
	void UpdateData()
	{
		UpdateUIData();
		CloseWnd();
		
		OpenGodFoodWnd(m_OpenFoodBtn);
	}
	#endregion
	
	#region 
	/// <summary>
	/// For each loaded sub-window, this hides it, destroys it at once and sets its field to null,
	/// so the next Open reloads the prefab. UnloadUnusedAssets then frees the assets that only the
	/// destroyed windows referenced.
	/// </summary>
	public void CloseWnd()
	{
		if(m_FindRuneWnd != null)
		{
			m_FindRuneWnd.ObjShow(false);
			// DestroyImmediate removes the object before UnloadUnusedAssets runs below, so that
			// call no longer sees its assets as in use.
			GameObject.DestroyImmediate(m_FindRuneWnd.gameObject);
			m_FindRuneWnd = null;			
		}
		
		if(m_GodFoodWnd != null)
		{
			m_GodFoodWnd.ObjShow(false);
			GameObject.DestroyImmediate(m_GodFoodWnd.gameObject);
			m_GodFoodWnd = null;			
		}
		
		
		if(m_PrayerWnd != null)
		{
			m_PrayerWnd.ObjShow(false);
			GameObject.DestroyImmediate(m_PrayerWnd.gameObject);
			m_PrayerWnd = null;			
		}
		
		
		if(m_FindItemWnd != null)
		{
			m_FindItemWnd.ObjShow(false);
			GameObject.DestroyImmediate(m_FindItemWnd.gameObject);
			m_FindItemWnd = null;			
		}
		
		
		if(m_BlackMarketWnd != null)
		{
			m_BlackMarketWnd.ObjShow(false);
			GameObject.DestroyImmediate(m_BlackMarketWnd.gameObject);
			m_BlackMarketWnd = null;			
		}

		if(m_PvpWnd != null)
		{
			m_PvpWnd.ObjShow(false);
			GameObject.DestroyImmediate(m_PvpWnd.gameObject);
			m_PvpWnd = null;			
		}
		
		Resources.UnloadUnusedAssets();
	}
	#endregion
	
	#region 
	/// <summary>
	/// Passed to the rune window as a delegate so it can hide this panel's button row and show it
	/// again.
	/// </summary>
	void CloseBtnArea()
	{
		m_BtnArea.SetActive(false);
	}
	
	void OpenBtnArea()
	{
		m_BtnArea.SetActive(true);
	}
	#endregion
	
	#region 
	public void OpenFindRuneWnd(GameObject obj)
	{
		// Below level 5 this shows a tip built from string 154 with "5" inserted. It returns
		// before CloseWnd, so whatever sub-window is open stays open.
		if(GData.PlayerParams.m_SelfData.cLevel < 5)
		{
			string strText = string.Format(_STRINGDATA_.GetString(154), "5");
			
			Tip Tips = new Tip(TipWnd.TipType.TIP,strText,null,null);
			return;	
		}
		
		
		CloseWnd();
		
		if(m_FindRuneWnd == null)
		{
			GameObject obj_wnd = GData.dataLoadManager.LoadObject("FindRuneWnd", "OOMGUI/GodDoorWnd/");
			m_FindRuneWnd = obj_wnd.GetComponent<FindRuneWnd>();
			
			m_FindRuneWnd.transform.parent = transform;
			
			m_FindRuneWnd.transform.localPosition = new Vector3(0,0,-351);
			
			// Gives the rune window control of the button row through the two delegates defined
			// above.
			m_FindRuneWnd.m_CloseBtnArea = CloseBtnArea;
			m_FindRuneWnd.m_OpenBtnArea = OpenBtnArea;
			
			m_FindRuneWnd.ObjShow(true);
		}
		else 
		{
			m_FindRuneWnd.ObjShow(true);
		}
		
		m_ReturnBtn.SetActive(true);
		
		// Runs on every open, after ObjShow(true).
		m_FindRuneWnd.GodDoorWndOpen();
	}
	#endregion
	
	#region 
    public void OpenGodFoodWnd(GameObject obj)
	{
		CloseWnd();
		
		if(m_GodFoodWnd == null)
		{
			GameObject obj_wnd = GData.dataLoadManager.LoadObject("GodFoodWnd", "OOMGUI/GodDoorWnd/");
			m_GodFoodWnd = obj_wnd.GetComponent<GodFoodWnd>();
			
			m_GodFoodWnd.transform.parent = transform;
			m_GodFoodWnd.transform.localPosition = new Vector3(0,0,-1);
			// Back-reference the food window uses to hide and restore m_ResourceArea.
			m_GodFoodWnd.m_GodDoorWnd = this;
			
			m_GodFoodWnd.ObjShow(true);
		}
		else 
		{
			m_GodFoodWnd.ObjShow(true);
		}
		
		m_ReturnBtn.SetActive(true);
	}
	#endregion
	
	#region 
    public void OpenPrayerWnd(GameObject obj)
	{		
		CloseWnd();
		
		if(m_PrayerWnd == null)
		{
			GameObject obj_wnd = GData.dataLoadManager.LoadObject("PrayerWnd", "OOMGUI/GodDoorWnd/");
			m_PrayerWnd = obj_wnd.GetComponent<PrayerWnd>();
			
			m_PrayerWnd.transform.parent = transform;
			m_PrayerWnd.transform.localPosition = new Vector3(0,0,-1);
			
			m_PrayerWnd.ObjShow(true);
		}
		else 
		{
			m_PrayerWnd.ObjShow(true);
		}
		
		m_ReturnBtn.SetActive(true);
	}
	#endregion
	
	#region 
    public void OpenFindItemWnd(GameObject obj)
	{		
		CloseWnd();
		
		if(m_FindItemWnd == null)
		{
			GameObject obj_wnd = GData.dataLoadManager.LoadObject("FindItemWnd", "OOMGUI/GodDoorWnd/");
			m_FindItemWnd = obj_wnd.GetComponent<FindItemWnd>();
			
			m_FindItemWnd.transform.parent = transform;
			m_FindItemWnd.transform.localPosition = new Vector3(0,0,-1);
			
			m_FindItemWnd.ObjShow(true);
		}
		else 
		{
			m_FindItemWnd.ObjShow(true);
		}
		
		m_ReturnBtn.SetActive(true);
	}
	#endregion
	
	#region 
	public void OpenBlackMarketWnd(GameObject obj)
	{
		CloseWnd();
		
		if(m_BlackMarketWnd == null)
		{
			GameObject obj_wnd = GData.dataLoadManager.LoadObject("BlackMarketWnd", "OOMGUI/GodDoorWnd/");
			
			m_BlackMarketWnd = obj_wnd.GetComponent<BlackMarketWnd>();
			
			m_BlackMarketWnd.transform.parent = transform;
			m_BlackMarketWnd.transform.localPosition = new Vector3(0,0,-1);
			
			m_BlackMarketWnd.ObjShow(true);
		}
		else 
		{
			m_BlackMarketWnd.ObjShow(true);
		}
		
		m_ReturnBtn.SetActive(true);
	}

	#endregion


	#region 竞技场
	public void OpenPvpWnd(GameObject obj)
	{
		CloseWnd();
		
		if(m_PvpWnd == null)
		{
			// Unlike the other sub-windows, the arena prefab loads from its own folder.
			GameObject obj_wnd = GData.dataLoadManager.LoadObject("PvpWnd", "OOMGUI/PvpWnd/");
			
			m_PvpWnd = obj_wnd.GetComponent<PvpWnd>();
			
			m_PvpWnd.transform.parent = transform;
			m_PvpWnd.transform.localPosition = new Vector3(0,0,-1);
			
			m_PvpWnd.ObjShow(true);
		}
		else 
		{
			m_PvpWnd.ObjShow(true);
		}
		
		m_ReturnBtn.SetActive(true);
	}

	#endregion
	
	
	#region 
    /// <summary>
    /// Hands control back to the main screen through the MainScreenEx singleton.
    /// </summary>
    void ReturnBtn()
    {        
		MainScreenEx.m_MainScreenEx.OpenMainScreen();
    }
	#endregion

	/// <summary>
	/// Sets both badges from the current state. For example, cFreeFindItemTimes = 3 shows m_Tip
	/// with 3, while 0 or a negative value hides it. m_Tip2 shows 1 when sign-in is possible and is
	/// hidden otherwise.
	/// </summary>
	public void FlagControl()
	{
		int temp = 0;
		if(GData.PlayerParams.cFreeFindItemTimes > 0)
		{
			temp = GData.PlayerParams.cFreeFindItemTimes;
		}
		if(temp <= 0)
		{
			m_Tip.gameObject.SetActive(false);
		}
		else
		{
			m_Tip.gameObject.SetActive(true);
			m_Tip.SetNum(temp, true);
		}
		temp = 0;
		
		if(PrayerWnd.CheckCanSignIn())
		{
			temp ++;
		}
		
		if(temp <= 0)
		{
			m_Tip2.gameObject.SetActive(false);
		}
		else
		{
			m_Tip2.gameObject.SetActive(true);
			m_Tip2.SetNum(temp, true);
		}
	}

	/// <summary>
	/// Name identifies the sub-window reporting in, and any other name does nothing. For
	/// "PrayerWnd" the badge can only be hidden, never shown. For "FindItemWnd" the count is
	/// updated, but m_Tip is not reactivated if it was hidden.
	/// </summary>
	public void UpDateTip(string Name)
	{
		if((Name == "PrayerWnd") && (!PrayerWnd.CheckCanSignIn()))
		{
			m_Tip2.gameObject.SetActive(false);
		}
		if(Name == "FindItemWnd")
		{
			if(GData.PlayerParams.cFreeFindItemTimes <= 0)
			{
				m_Tip.gameObject.SetActive(false);
			}
			else
			{
				m_Tip.SetNum(GData.PlayerParams.cFreeFindItemTimes, true);
			}
		}
	}
	
}
