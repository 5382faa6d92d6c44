/*
 * Runs a timed food reward screen. GodFoodWnd uses a server-adjusted clock and the last claim time
 * to decide whether food is on offer, and the first click sends C2M_GodFood. EffectWnd takes the
 * M2C_GodFood reply, fills the resource labels, stores the item list and sets index to 10. After
 * that each click pops one item: NewGodFoodItem loads a GodFoodItem that flies along an arc and
 * fades out, while the food's Shock component calls BeSmall to re-enable clicking and shrink the
 * food.
 */
using UnityEngine;
using System;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.Network.Protocols;
using TELRELIN;
using TELRELIN.GameData;

public class GodFoodItem : MonoBehaviour
{
	public TweenAlpha m_TweenAlpha;
	public UISprite m_Icon;
	public Vector3 m_EndPos;
	
	/// <summary>
	/// Start of the fly animation in Time.time seconds; the animation lasts m_fDurationTime (0.5
	/// s).
	/// </summary>
	float m_fStarTime = 0;
	float m_fDurationTime = 0.5f;
	
	/// <summary>
	/// Horizontal distance from the start x to m_EndPos.x, captured in ShowItem.
	/// </summary>
	float m_fXRange;
	bool bShowItemAni = false;
	bool bDisappeared = false;
	void Update()
	{
		if(bShowItemAni)
		{
			if(m_fStarTime + m_fDurationTime >= Time.time)
			{
				float TimeRatio = (Time.time-m_fStarTime)/m_fDurationTime;
				// TimeRatio goes from 0 to 1, so the lift sin(PI*t)*100 peaks at 100 when t = 0.5.
				// The y value is m_EndPos.y plus that lift, so the arc rises 100 above the end
				// height and lands on it.
				float p_value = Mathf.Sin(Mathf.PI*TimeRatio)*100.0f;
				float X = (TimeRatio - 1.0f)* m_fXRange;
				// X runs from -m_fXRange to 0, so the position starts at the start x and ends at
				// m_EndPos.x.
				transform.localPosition = m_EndPos - new Vector3(X,-1.0f * p_value,0);
			}
			else
			{
				// bDisappeared makes the fade start only once; later frames do nothing.
				if(!bDisappeared)
				{
					bDisappeared = true;
					m_TweenAlpha.Play(true);
				}
			}
		}
	}
	void DestoryThis()
	{
		Destroy(gameObject);
	}
	/// <summary>
	/// Must be called after localPosition and m_EndPos are set, because m_fXRange is derived from
	/// both. NewGodFoodItem follows this order.
	/// </summary>
	public void ShowItem()
	{
		m_fStarTime = Time.time;
		
		m_fXRange = transform.localPosition.x - m_EndPos.x; 
		
		bShowItemAni = true;
		
		MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.Sound022);
	}
}

/// <summary>
/// All the work happens in the constructor: it looks up the item's icon by uID, spawns a
/// GodFoodItem at StarPos and starts its animation.
/// </summary>
public class NewGodFoodItem 
{
	GodFoodItem m_Item = null;
	public NewGodFoodItem(Vector3 StarPos,uint uID)
	{
		_ITEMOOM_ pItemDorvovex = _GAMEDATA_<uint, _ITEMOOM_>.GetData(uID);
		
		m_Item = GData.dataLoadManager.LoadObject("GodFoodItem", "OOMGUI/GodDoorWnd/").GetComponent<GodFoodItem>();
		
		m_Item.m_Icon.spriteName = pItemDorvovex.pIconID;
		// The landing point is offset in x by up to 50 and in y by up to 30, each scaled by
		// GetRandomAddOrCost(). The y value is then lowered a further 20, and z is fixed at -200.
		m_Item.m_EndPos = new Vector3(StarPos.x + Utility.GetRandomAddOrCost()*Utility.GetRandomFloat(0,50),StarPos.y + Utility.GetRandomAddOrCost()*Utility.GetRandomFloat(0,30) - 20,-200);
		m_Item.transform.localPosition = StarPos;
		NGUITools.SetActive(m_Item.gameObject,true);
		
		m_Item.ShowItem();
	}
}

public class GodFoodWnd : MonoBehaviour 
{
	#region 
	public GameObject m_Food;
	public GameObject m_FoodObj;
	public UILabel m_Talk;
	public GodDoorWnd m_GodDoorWnd;
	public UILabel m_Gold;
	public UILabel m_StarPoint;
	public UILabel m_FriendPoint;
	public UILabel m_Ap;
	public GameObject m_ApObj;
	public GameObject m_Resorse;
	public GameObject m_TalkIcon;
	#endregion
	
	#region 
	/// <summary>
	/// True while items from the last reply are waiting to be popped; while false, a click sends
	/// the request instead.
	/// </summary>
	bool bEat = false;
	DB_ITEM_DATA[] ItemArray = new DB_ITEM_DATA[10];
	/// <summary>
	/// Number of items not yet popped; EffectWnd sets it to 10 and each Eat decrements it.
	/// </summary>
	int index = 0;
	bool m_bShow = false;
	#endregion
	// Use this for initialization
	void Start () 
	{
		UIEventListener.Get(m_Food).onClick += Eat;
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	#region 
	/// <summary>
	/// The collider stays disabled until Shock calls BeSmall. Items pop from ItemArray[9] down to
	/// [0], so the reply must carry at least 10 entries. The start y is 100 - 20*(10-index): the
	/// first pop (index 9) starts at 80 and the last (index 0) at -100.
	/// </summary>
	void Eat(GameObject obj)
	{
		if(bEat)
		{
			MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.Sound020);
			
			m_Food.GetComponent<BoxCollider>().enabled = false;
			index --;
			m_FoodObj.transform.localPosition += new Vector3(0,10,0);
			NewGodFoodItem ShowItem = new NewGodFoodItem(new Vector3(0,100 + -20*(10-index),-1400),ItemArray[index].uItemID);
			
			
			if(index == 0)
			{
				bEat = false;
				m_Food.SetActive(false);
				m_FoodObj.SetActive(false);
				m_Talk.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(502).pString;
			}
		}
		else
		{
			// Sends the client's current resource values and login id, shown behind a simple
			// loading overlay.
			C2M_GodFood SendData = new C2M_GodFood();
			
			SendData.nGold = GData.PlayerParams.m_SelfData.nGold;
			SendData.nFriendPoint = GData.PlayerParams.m_SelfData.nFriendPoint;
			SendData.nStarPoint = GData.PlayerParams.GetPoints();
			SendData.nAP = GData.PlayerParams.GetAndSetNowAp();
			SendData.login_id = GData.m_lLoginID;
			
			MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(SendData,null,Loading.LoadingType.SimpleLoading,false);
		}
	}
	/// <summary>
	/// Called by name through Shock (see EffectWnd). It scales the food to index/10, so 7 items
	/// left gives 0.7, and hides the food once none are left.
	/// </summary>
	void BeSmall()
	{
		m_Food.GetComponent<BoxCollider>().enabled = true;
		if(index == 0)
		{
			m_Food.SetActive(false);
			m_FoodObj.SetActive(false);
    		m_Food.GetComponent<Shock>().fMult = 1;
			bEat = false;
		}
		else
		{
		m_FoodObj.transform.localScale = new Vector3(index/10f,index/10f,0);
		m_Food.GetComponent<Shock>().fMult = index/10f;
		}
	}
	/// <summary>
	/// Swaps the panel's shared resource area for this window's own labels; ObjShow(false) restores
	/// the shared one.
	/// </summary>
	public void EffectWnd(M2C_GodFood SendData)
	{
		m_FriendPoint.text = SendData.nFriendPoint.ToString();
		m_Gold.text = SendData.nGold.ToString();
		m_StarPoint.text = SendData.nStarPoint.ToString();
		m_Ap.text = SendData.nAP.ToString();
		
		ItemArray = SendData.GetItemList;
		
		// Set to 10 whatever the length of the received list.
		index = 10;
		
		m_GodDoorWnd.m_ResourceArea.SetActive(false);
		m_ApObj.SetActive(false);
		m_Resorse.SetActive(true);
		m_Food.GetComponent<Shock>().m_Target = gameObject;
		m_Food.GetComponent<Shock>().m_functionName = "BeSmall";
		
		bEat = true;
	}
	#endregion
	
	#region 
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
			m_GodDoorWnd.m_ResourceArea.SetActive(true);
			gameObject.SetActive(false);
			m_bShow = false;
		}
	}
	#endregion
	
	#region 
	/// <summary>
	/// Runs on every show, resetting the food's visuals and index. Hides the food; UpdateData
	/// decides whether it reappears.
	/// </summary>
	void Init()
	{
		m_Food.SetActive(false);
		m_FoodObj.SetActive(false);
		m_ApObj.SetActive(false);
		m_Resorse.SetActive(false);
		m_Food.GetComponent<Shock>().fMult = 1;
		m_TalkIcon.GetComponent<UISprite>().SetIconEx("20f","godface02","OOMDATA/ROLE/");
		index = 0;
	}
	#endregion
	
	#region 
	/// <summary>
	/// Ticks of local now plus lServerTime give the server-adjusted time. Food is offered only
	/// during hours 12 and 18, and always when lGodFoodTime is 0. Otherwise the year, month, day
	/// and hour fields are compared in turn, and any one that is greater enables the food. For
	/// example, a 12:05 claim checked at 18:10 the same day enables it, while the same claim
	/// checked at 12:40 does not.
	/// </summary>
	void UpdateData()
	{
		DateTime NewTime = new DateTime(DateTime.Now.Ticks + GData.PlayerParams.m_SelfData.lServerTime);
		
		if(NewTime.Hour == 12 || NewTime.Hour == 18)
		{
			if(GData.PlayerParams.m_SelfData.lGodFoodTime != 0)
			{
				DateTime OldTime = new DateTime((long)GData.PlayerParams.m_SelfData.lGodFoodTime);
				
				if(NewTime.Year > OldTime.Year)
				{
					m_Food.SetActive(true);
					m_FoodObj.SetActive(true);
					
					m_Talk.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(501).pString;
				}
				else if(NewTime.Month > OldTime.Month)
				{
					m_Food.SetActive(true);
					m_FoodObj.SetActive(true);
					
					m_Talk.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(501).pString;
				}
				else if(NewTime.Day > OldTime.Day)
				{
					m_Food.SetActive(true);
					m_FoodObj.SetActive(true);
					
					m_Talk.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(501).pString;
				}
				else if(NewTime.Hour > OldTime.Hour)
				{
					m_Food.SetActive(true);
					m_FoodObj.SetActive(true);
					
					m_Talk.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(501).pString;
				}
				else
				{
					bEat = false;
					m_Food.SetActive(false);
					m_FoodObj.SetActive(false);
					
					m_Talk.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(502).pString;
				}
			}
			else
			{
				
				m_Food.SetActive(true);
				m_FoodObj.SetActive(true);
				
				m_Talk.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(501).pString;
			}
		}
		else
		{
			bEat = false;
			m_Food.SetActive(false);
			m_FoodObj.SetActive(false);
			
			m_Talk.text =_GAMEDATA_<uint, _STRINGDATA_>.GetData(502).pString;
		}
		// The AP and resource panes stay hidden until a reply reaches EffectWnd.
		m_ApObj.SetActive(false);
		m_Resorse.SetActive(false);
	}
	#endregion
}
