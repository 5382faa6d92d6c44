/*
 * Runs a treasure-hunt wheel: a map carrying ten item slots, turned in Update by a small state
 * machine. bPreView gives an idle spin, bRun a spin that slows down after Find, and bGoGetItem a
 * constant-speed turn until the won slot lines up. Find posts C2M_FindItem and starts the spin at
 * once; the public SetTarget supplies the winning slot and sets bStop. The map keeps turning until
 * the random effect time has passed and bStop is set, then moves toward the slot. When the slot
 * lines up, the flow hands off to callbacks named by string: Shock calls ItemObjShockOver, which
 * starts GetItemAni, and its callback KeepWalking puts the window back to idle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using FY;
using TELRELIN.NetworkTasks;

/************************************************************************/
/*寻宝                                                                  */
/************************************************************************/
public class FindItemWnd : MonoBehaviour 
{
	public GameObject m_Map;//地图
    public UISpriteAnimation m_Man;//人特效
    public GameObject m_StartBtn;//开始按钮
    public GameObject m_UpdateBtn; //更新按钮
    public UISprite m_StartBtnSprite;//开始按钮的Sprite
    public UILabel m_FreeFindItemNum;  //免费寻宝次数
    public UILabel m_FindItemCost;//寻宝的费用
	public UILabel m_UpdateCost;	//隐藏
    public GameObject m_NoFreeShow;//免费次数用完快速标记
    public UILabel m_APNum;//显示行动点的数目
    /// <summary>
    /// Exactly one of bPreView, bRun and bGoGetItem should be true while the wheel moves, because
    /// Update checks them in that order.
    /// </summary>
    private bool bRun;//是否在转动
    private bool bGoGetItem;//是否走向物品
    private float m_fEffectTime;//特效时间
    private float m_fStartTime;//开始时间
    public float m_Speed;//转动速度
    private float m_SpeedRange;//速度区间
    private GetItemAni m_ItemAni;//获得物品特效
    private float m_TargetAngles;//目标角度
    private FinditemObj m_Obj;//本次停止的对象
    public float m_fTimeMin;//最慢的特效时间
    public float m_fTimeMax;//最快的特效时间
    public List<FinditemObj> m_ItemList = new List<FinditemObj>();//寻宝的物体信息列表
    public List<TweenPositionEx> Ani = new List<TweenPositionEx>();//三个动画需要动画组件tween
    private bool bPreView = true;
	private bool m_bInit;
	private bool m_bShow;
    public GameObject m_BlackBtn;
	public bool bStop;
    public float m_RunSpeed = -1;//转动速度
    public float m_GetItemSpeed = -1;//拿物品时的转动速度
    /// <summary>
    /// Sum of the ten current slot ids, so any nonzero slot makes it positive; it decides whether
    /// the start button is shown.
    /// </summary>
    UInt32 uCheck;
    // Use this for initialization
    void Start () {
		
	}
	/// <summary>
	/// 更新行动点
	/// </summary>
	public void UpdateUIData()
	{
		int ap = GData.PlayerParams.GetAndSetNowAp();
		m_APNum.text = ap.ToString();
	}
	
	// Update is called once per frame
	void Update () {
		if(bPreView)
		{
            //m_Speed指转动的弧度
			m_Map.transform.RotateAroundLocal(new Vector3(0f, 0f, 1f), m_Speed);
		}
		else if(bRun)//如果正在运行
		{
			// Fraction of the effect time that has passed. Past 1 it is clamped, so the map comes
			// to a stop until bStop arrives from SetTarget.
			float InterPoint = (Time.time - m_fStartTime)/m_fEffectTime;
			if(InterPoint > 1 && bStop)//如果时间已经到了，而且停下的标记已经被设置为真
			{
				// bRun must be cleared before GoGetItem is called, because that method returns
				// early while bRun is true.
				bRun = false;
				GoGetItem();
				return;
			}
			if(InterPoint > 1)//时间到了
			{
				InterPoint = 1;
			}
            // Speed falls off in a straight line and is capped at m_GetItemSpeed. For example,
            // with a range of 10 at the halfway point, 9.95 × 0.5 gives 4.975, which is cut to 2
            // when m_GetItemSpeed is 2.
            float CurrentSpeed = (m_SpeedRange - 0.05f) * (1 - InterPoint);
            if(CurrentSpeed > m_GetItemSpeed)
            {
                CurrentSpeed = m_GetItemSpeed;
            }
			m_Map.transform.RotateAroundLocal(new Vector3(0f, 0f, 1f), CurrentSpeed);
      	}
		else if(bGoGetItem)//如果是走向物品状态
		{
			
			m_Map.transform.RotateAroundLocal(new Vector3(0f, 0f, 1f), m_GetItemSpeed);
			// Stops when the map's angle plus the slot's angle lies between 359 and 361, which
			// brings the slot to zero. For a target of 90, the map z must be between 269 and 271;
			// a step per frame larger than that 2-degree window can skip past it and send the map
			// round again.
			if(m_Map.transform.localEulerAngles.z % 360f + m_TargetAngles > 359)//如果之前有不注意转超过了目的地（因为速度太快）的话判断的时候要容错处理
			{
				if(m_Map.transform.eulerAngles.z % 360f + m_TargetAngles < 361)//当然如果转了1周还容错的话那就是你的网不好了
				{
					bGoGetItem = false;
					// Shock calls ItemObjShockOver on this object by name, so renaming that method
					// breaks the chain.
					m_Obj.GetComponent<Shock>().m_Target = gameObject;
					m_Obj.GetComponent<Shock>().m_functionName = "ItemObjShockOver";
					m_Obj.GetComponent<Shock>().Play();					
				}
			}
		}
	}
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
	/// The handler is added with +=, so this guard prevents a second subscription.
	/// </summary>
	private void Init()//初始化
    {
		if(m_bInit)
		{
			return;
		}
        UIEventListener.Get(m_UpdateBtn).onClick += IsReSet;
        m_UpdateCost.text = _GAMEDATA_<UInt32, _SHOP_>.GetData(10).uPrice.ToString();
        // The hard-coded 30 matches the AP threshold in Find, so the two values must change
        // together.
        m_FindItemCost.text = 30.ToString();
		
		m_bInit = true;
	}
	private void UpdateData()
	{
		int ap = GData.PlayerParams.GetAndSetNowAp();
		m_APNum.text = ap.ToString();
		uCheck = 0;
		// Reads exactly ten entries, so m_FindItemList and m_ItemList must each hold at least ten,
		// and Ani needs at least three.
		for(int i = 0; i < 10; ++i)
		{
			UInt32 temp = GData.PlayerParams.m_FindItemList[i];
			uCheck += temp;//检测用，判断有没有
		    m_ItemList[i].m_Item = _GAMEDATA_<UInt32, _FINDITEM_>.GetData(temp);
            m_ItemList[i].SetData();
		}
		m_BlackBtn.SetActive(true);
		Ani[1].transform.localPosition = Ani[1].m_from;
		Ani[2].transform.localPosition = Ani[2].m_from;
		m_Man.namePrefix = "Armyr";
		m_Map.transform.eulerAngles = Vector3.zero;
		m_Man.enabled = false;
		m_StartBtn.SetActive(false);
		m_UpdateCost.gameObject.SetActive(true);
		m_UpdateBtn.SetActive(true);
		bPreView = false;
		bGoGetItem = false;
		bRun = false;
		m_Obj = null;
		bStop = false;
		Ani[0].Play(true);
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SEARCH_BOX);
		
		// Today's unused VIP tries, worked out as the VIP allowance minus the tries already used.
		// When the result is negative, the method returns and leaves the free-count labels as they
		// were.
		int TodayVipFreeRefreshCount = _GAMEDATA_<UInt32, _VIP_>.GetData((UInt32)GData.PlayerParams.nVIP).cFindItemVipTimes -  GData.PlayerParams.cVIPFreeFindItemTimes;
		if (TodayVipFreeRefreshCount < 0) return ;
		
		int FreeRefreshCount = GData.PlayerParams.cFreeFindItemTimes;
		// For example, an allowance of 3 with 1 used plus 2 ordinary free tries shows 4.
		if (TodayVipFreeRefreshCount + FreeRefreshCount > 0)
		{
			m_FreeFindItemNum.text = string.Format( _STRINGDATA_.GetString(515), (TodayVipFreeRefreshCount + FreeRefreshCount).ToString());
			m_NoFreeShow.SetActive(false);
		}
		else
		{
			m_NoFreeShow.SetActive(true);
			m_FreeFindItemNum.gameObject.SetActive(false);
		}
		
	}

    /// <summary>
    /// 寻宝按钮所对应的函数
    /// </summary>
    /// <param name="obj"></param>
    private void Find(GameObject obj)
    {
        // Ignores clicks while the wheel is spinning or moving toward an item.
        if (bRun || bGoGetItem)
        {
            return;
        }
		int ap = GData.PlayerParams.GetAndSetNowAp();
        // The unused VIP tries are clamped at 0, so an overused VIP allowance does not cancel out
        // ordinary free tries.
        int VipFreeLeft = Math.Max(0, _GAMEDATA_<UInt32, _VIP_>.GetData((UInt32)GData.PlayerParams.nVIP).cFindItemVipTimes - GData.PlayerParams.cVIPFreeFindItemTimes);
        if(GData.PlayerParams.cFreeFindItemTimes + VipFreeLeft < 1)
        {
			// AP is checked only when no free tries remain, and too little AP opens the buy-AP
			// prompt instead of searching.
			if(ap< 30)
			{
				IsBuyAp();
                return;
			}
        }
        m_StartBtn.SetActive(false);
        m_UpdateBtn.SetActive(false);
        m_UpdateCost.gameObject.SetActive(false);
        NetworkTask.PostPacket(new C2M_FindItem() { login_id = GData.m_lLoginID });
        // The spin starts without waiting for the server, and the result arrives later through
        // SetTarget.
        Run();
    }
    private void Run()//轮盘开始转动
    {
        if (bRun || bGoGetItem)
        {
            return;
        }
        m_BlackBtn.SetActive(true);
        m_fStartTime = Time.time;
        // A random duration between the two bounds changes where the slowdown ends on each search.
        m_fEffectTime = TELRELIN.Utility.GetRandomFloat(m_fTimeMin, m_fTimeMax);
        m_SpeedRange = m_RunSpeed;
        bPreView = false;
        bRun = true;
    }
    /// <summary>
    /// 开始走向物品
    /// </summary>
    void GoGetItem()
    {
        if(bRun || bGoGetItem)
        {
            return ;
        }
        bGoGetItem = true;
    }
    void ManAni()
    {
		// Shows the start button only when some slot holds an item, then clears the sum.
		if(uCheck > 0)//如果calendar获有没有，没有就不能让开始按钮显示出来
		{
			m_StartBtn.SetActive(true);
		}
		else
		{
			m_StartBtn.SetActive(false);
		}
		uCheck = 0;
	    m_Man.GetComponent<UpDownEx>().Play(false);
	    ArmyStepDown();
    }
    void MapAni()
    {
        Ani[0].GetComponent<UpDown>().Play(true);
    }
    void End()
    {
        m_BlackBtn.SetActive(false);
    }
    void BtnAni()
    {
        m_Man.enabled = true;
        bPreView = true;
        Ani[2].Play(true);
    }
	/// <summary>
	/// 询问是否重置
	/// </summary>
	/// <param name="Obj"></param>
	private void IsReSet(GameObject Obj)
	{
        // Resetting is allowed only while the wheel is idling in preview.
        if (bRun || bGoGetItem || !bPreView)
        {
            return;
        }
		string str = string.Format(_GAMEDATA_<UInt32, _STRINGDATA_>.GetData(142).pString,_GAMEDATA_<UInt32, _SHOP_>.GetData(10).uPrice, _GAMEDATA_<UInt32, _STRINGDATA_>.GetData(143).pString);
		new Tip(TipWnd.TipType.CHOOSE, str, new TipWnd.YesDo(ReSet), null, string.Empty, string.Empty);
	}
	private void ReSet()
	{
        // Checks the state again because the wheel may have started while the dialog was open.
        if (bRun || bGoGetItem || !bPreView)
        {
            return;
        }
		C2M_GetNewItemList protocol = new C2M_GetNewItemList();
		protocol.login_id = GData.m_lLoginID;
		// GetNewItem runs after the server replies, to reload the slots.
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, GetNewItem, Loading.LoadingType.SimpleLoading, false); 
	}
	/// <summary>
	/// 计谋士开始指挥的动画
	/// </summary>
	void ArmyAni()
	{
	    Ani[1].Play(true);
	}
	void ArmyStepDown()
	{
		MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.FIND_SELECT);
	}
	void GetItemAni()
	{
	    m_Man.namePrefix = "Armyc";
		m_ItemAni = GData.dataLoadManager.LoadObject("GetItemAni", "OOMGUI/Animation/").GetComponent<GetItemAni>();
		m_ItemAni.m_Target = gameObject;
		// Looks up the item of the stopped slot for the reward popup.
		_ITEMOOM_ ii = _GAMEDATA_<uint, _ITEMOOM_>.GetData(m_Obj.m_Item.uItemID);
		m_ItemAni.m_RuneName.text = ii.pName;
		m_ItemAni.m_Icon.GetComponent<UISprite>().SetIconEx(ii.pIconID, "itemicon", "OOMDATA/ICON/");
	    m_ItemAni.gameObject.transform.parent = transform;
		m_ItemAni.m_Target = gameObject;
		// The popup calls KeepWalking by name when it finishes.
		m_ItemAni.m_functionName = "KeepWalking";
		// The box sprite name is "ItemBox" followed by the name of the item's rank enum value.
		m_ItemAni.m_In.GetComponent<UISprite>().spriteName = "ItemBox" + (SVR_DEFINE.RANK)ii.cRank;
		m_ItemAni.gameObject.transform.position = new Vector3(-140f, 60f, -1000f);
		m_ItemAni.gameObject.SetActive(true);
		m_ItemAni.m_Title.spriteName = "ItemGetPic";
		m_ItemAni.Play();
	}
	
	/// <summary>
	/// cIndex must be a valid index into m_ItemList. The slot's own z angle becomes the target that
	/// Update aligns the map to.
	/// </summary>
	public void SetTarget(byte cIndex)
	{
		m_Obj = m_ItemList[cIndex];	
		m_TargetAngles = m_Obj.transform.localEulerAngles.z;
		bStop = true;
	}
	
    public void GetNewItem()
    {
        for (int i = 0; i < 10; ++i)
        {
	        m_ItemList[i].m_Item = _GAMEDATA_<UInt32, _FINDITEM_>.GetData(GData.PlayerParams.m_FindItemList[i]);
	        m_ItemList[i].SetData();
        }
		m_BlackBtn.SetActive(false);
		// Shows the start button whatever the new slots contain.
		m_StartBtn.SetActive(true);
    }
	
    /// <summary>
    /// Reloads the slots after a win, counts them again, and returns the wheel to its idle spin
    /// with the controls shown again.
    /// </summary>
    void KeepWalking()
    {
		uCheck = 0;
        for (int i = 0; i < 10; ++i)
        {
			UInt32 temp = GData.PlayerParams.m_FindItemList[i];
			uCheck += temp;
		    m_ItemList[i].m_Item = _GAMEDATA_<UInt32, _FINDITEM_>.GetData(temp);
            m_ItemList[i].SetData();
        }
        m_Man.namePrefix = "Armyr";
    	bPreView = true;
    	bGoGetItem = false;
		bStop = false;
		m_BlackBtn.SetActive(false);
		if(uCheck > 0)
		{
			m_StartBtn.SetActive(true);
		}
		else
		{
			m_StartBtn.SetActive(false);
		}
		m_UpdateBtn.SetActive(true);
		m_UpdateCost.gameObject.SetActive(true);
		int TodayVipFreeRefreshCount = _GAMEDATA_<UInt32, _VIP_>.GetData((UInt32)GData.PlayerParams.nVIP).cFindItemVipTimes -  GData.PlayerParams.cVIPFreeFindItemTimes;
		// Returns early in the same way as UpdateData when the VIP count is negative.
		if (TodayVipFreeRefreshCount < 0) return ;
		
		int FreeRefreshCount = GData.PlayerParams.cFreeFindItemTimes;
		if (TodayVipFreeRefreshCount + FreeRefreshCount > 0)
		{
			m_FreeFindItemNum.text = string.Format( _STRINGDATA_.GetString(515), (TodayVipFreeRefreshCount + FreeRefreshCount).ToString());
			m_NoFreeShow.SetActive(false);
		}
		else
		{
			m_NoFreeShow.SetActive(true);
			m_FreeFindItemNum.gameObject.SetActive(false);
		}
		uCheck = 0;
	}
	void ItemObjShockOver()
	{
		GetItemAni();
		// Hides the won slot on the map while the reward popup plays.
		m_Obj.gameObject.SetActive(false);
	}
    /// <summary>
    /// 询问是否购买行动点
    /// </summary>
    private void IsBuyAp()
    {
        string str = string.Format(_GAMEDATA_<UInt32, _STRINGDATA_>.GetData(135).pString, _GAMEDATA_<UInt32, _SHOP_>.GetData(5).uPrice);
        new Tip(TipWnd.TipType.CHOOSE, str, new TipWnd.YesDo(BuyAp), null, string.Empty, string.Empty);
    }
    /// <summary>
    /// 和后台通讯购买行动点
    /// </summary>
    private void BuyAp()
    {
		// Refuses the purchase when the stored full-AP time is not later than now, comparing both
		// in ticks.
		if (GData.PlayerParams.m_lFullApTime <= System.DateTime.Now.Ticks)
		{
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<UInt32, _STRINGDATA_>.GetData(3503).pString, null, null, string.Empty, string.Empty);
			return;
		}
        // Checks the player's points against the price in shop row 5 before posting C2M_BuyAp.
        if (GData.PlayerParams.GetPoints() < _GAMEDATA_<UInt32, _SHOP_>.GetData(5).uPrice)
        {
            new Tip(TipWnd.TipType.TIP, _GAMEDATA_<UInt32, _STRINGDATA_>.GetData(132).pString, null, null, string.Empty, string.Empty);
            return;
        }
        NetworkTask.PostPacket(new C2M_BuyAp() { login_id = GData.m_lLoginID});
    }
}
