/*
 * Drives the equipment screen: a horizontally paged strip of equipment slots, four per page, whose
 * click behaviour switches between molding, strengthening and equipping to a hero, plus child
 * Pandora and FindRune windows. Showing the window runs Init once, which clears the strip and
 * starts the LoadEquip coroutine to build one slot for each equipment entry that has item data,
 * then refreshes currency labels and the player flag. Later shows rebuild the strip in place
 * through UpdateEquipList. The strip is padded with blank placeholder slots so its count is a
 * multiple of four, and m_nPageTotal is recomputed from that count. Equipping goes through a hero
 * picker and a C2M_ChangeEquip request, whose reply refreshes the strip.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using TELRELIN.Network;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;


public class MoldWnd : MonoBehaviour
{
	public GameObject m_ReturnBtn;
	public GameObject m_BtnObj4;
	public GameObject m_BtnObj1;
	public GameObject m_BtnObj3;
	public GameObject m_FindRuneBtn;
	public FindRuneWnd m_FindRuneWnd;
	public GameObject m_BtnArea;
	
	public UILabel m_Gold;
	public UILabel m_FriendPoint;
	public UILabel m_StarPoint;
	public UILabel m_MoldItemNum;
	public GameObject m_EquipList;
	public GameObject m_MoldAndStrengtheningShow;
	public MoldResultWnd m_MoldResultWnd;
	public StrengtheningResultWnd m_StrengtheningResultWnd;
	public PandoraWnd m_PandoraWnd;
	public GameObject m_EquipObjListBtn_Left;
	public GameObject m_EquipObjListBtn_Right;
	/// <summary>
	/// Slots keyed by the item's lUniqID for real equipment and by 1 to 4 for blank placeholders
	/// added by CreateEmptyObj; each value's GameObject is a child of m_EquipList.
	/// </summary>
	public Dictionary<long, EquipObj> m_EquipObjList = new Dictionary<long, EquipObj>();
	
	/// <summary>
	/// One-based index of the page in view; UpdateData resets it to 1 along with the strip
	/// position, and the slide coroutines change it by one.
	/// </summary>
	int m_nPageNow = 1;
	/// <summary>
	/// Number of four-slot pages, computed as (count - 1) / 4 + 1, so 8 slots give 2 pages and 5
	/// slots also give 2.
	/// </summary>
	int m_nPageTotal = 0;
	/// <summary>
	/// True while a page slide runs, so ChangePageLeft and ChangePageRight ignore clicks until it
	/// finishes.
	/// </summary>
	bool m_bIsChang = false;
	/// <summary>
	/// Stays true until a load coroutine completes; UpdateData skips UpdateEquipList while it is
	/// true so slots are not built alongside the coroutine.
	/// </summary>
	bool m_bFirstIni =true;
	bool m_bInit = false;
	bool m_bShow = false;
	
	public SelectHeroWnd m_SelectHeroWnd;
	/// <summary>
	/// Item chosen for equipping or unequipping and the hero chosen for it; both feed the
	/// C2M_ChangeEquip packet and are cleared by OpenEquipToHeroWnd.
	/// </summary>
	DB_ITEM_DATA m_itemDBDataForEquip = null;
	DB_HERO_DATA m_heroDBDataForEquip = null; 
	
	public void UpdateUIData()
	{
		m_Gold.text = GData.PlayerParams.m_SelfData.nGold.ToString();
		m_FriendPoint.text = GData.PlayerParams.m_SelfData.nFriendPoint.ToString();
		m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
		
		// Sums uNum over every entry whose uItemID is 6001, since the same item id can sit in
		// several entries of m_ItemDatas.
		DB_ITEM_DATA[] ItemDatas =  GData.PlayerParams.m_ItemDatas.Values.ToList().FindAll(r=> r.uItemID==6001).ToArray();
		uint num = 0;
		foreach(DB_ITEM_DATA data in ItemDatas)
		{
			if(data != null)
			{
				num = num + data.uNum;
			}
		}
		m_MoldItemNum.text = num.ToString();
	}
	
	void Start ()
	{
	}
	
	public void ObjShow()
	{
		ObjShow(!m_bShow);
	}
	/// <summary>
	/// Showing runs Init before UpdateData, so on the first show the load coroutine has already
	/// started and UpdateData leaves the strip alone; hiding only deactivates.
	/// </summary>
	public void ObjShow(bool bShow)
	{
		if(bShow)
		{
			gameObject.SetActive(true);
			m_bShow = true;
			Init();
			UpdateData();
			UpdateFlag();	
		}
		else
		{
			gameObject.SetActive(false);
			m_bShow = false;
		}
	}
	
	/// <summary>
	/// Runs once per instance: clears the strip and starts loading it, and for the JP version types
	/// swaps the return button sprite and moves and shrinks the button.
	/// </summary>
	void Init()
	{
		if(m_bInit)
			return;
		
		SetEquip(false);
		if((GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST)||(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP))
		{
			m_ReturnBtn.GetComponentInChildren<UISprite>().SetIconEx("BigReturnBtn","atlas1jp_ui","OOMDATA/ALLINONE");
			m_ReturnBtn.transform.localPosition = new Vector3(435.0f, 290.0f, -20.0f);
			m_ReturnBtn.transform.localScale = new Vector3(0.8f, 0.8f, 1.0f);
		}
		m_bInit = true;
	}
	void InstantiatePandoraWnd()
	{
		GameObject capsule = GData.dataLoadManager.LoadObject("PandoraWnd","OOMGUI/PandoraWnd/");
		m_PandoraWnd = capsule.GetComponent<PandoraWnd>();
		m_PandoraWnd.transform.parent = this.transform;
		m_PandoraWnd.transform.localPosition = new Vector3(0.0f, 0.0f, -1.0f);
		m_PandoraWnd.gameObject.SetActive(true);
	}
	/// <summary>
	/// Refreshes the labels, returns the strip to page one at its starting position, shows the slot
	/// area and closes both result windows.
	/// </summary>
	void UpdateData()
	{
		UpdateUIData();
		m_bIsChang = false;
		m_nPageNow = 1;
		m_MoldAndStrengtheningShow.SetActive(true);
		m_EquipList.transform.localPosition = new Vector3(-360.0f, 40.0f, -5.0f);
		m_StrengtheningResultWnd.ObjShow(false);
		m_MoldResultWnd.ObjShow(false);	
		
		if(!m_bFirstIni)
			UpdateEquipList();
	}
		
	/// <summary>
	/// StopAllCoroutines comes first so a load still in progress cannot keep adding slots to the
	/// dictionary after it is cleared; this also stops any page slide.
	/// </summary>
	void SetEquip(bool bMold = false)
	{
		StopAllCoroutines();
		foreach(EquipObj capsule in  m_EquipObjList.Values)
			DestroyImmediate(capsule.gameObject);
		m_EquipObjList.Clear();
		StartCoroutine(LoadEquip());
	}
	
	/// <summary>
	/// Same rebuild as SetEquip, but with the load variant that does not switch the slots to
	/// equip-to-hero mode at the end.
	/// </summary>
	public void SetEquipForPandoraWnd(bool bMold = false)
	{
		StopAllCoroutines();
		foreach(EquipObj capsule in  m_EquipObjList.Values)
			DestroyImmediate(capsule.gameObject);
		m_EquipObjList.Clear();
		StartCoroutine(LoadEquipForPandoraWnd());
	}
	
	
	/// <summary>
	/// Placeholders are removed first, then each equipment entry with item data either refreshes
	/// its existing slot or gets a new one; padding is then added back and the page count and
	/// arrows are recomputed.
	/// </summary>
	public void UpdateEquipList()
	{
		if(ClearEmptyObj())
		{
			foreach(var data in GData.PlayerParams.m_EquipDatas)
			{
				DB_ITEM_DATA ItemDBData;
				if(!GData.PlayerParams.m_ItemDatas.TryGetValue(data.Key,out ItemDBData))
					continue;
				if(m_EquipObjList.ContainsKey(ItemDBData.lUniqID))
				{
					m_EquipObjList[ItemDBData.lUniqID].m_ItemData = ItemDBData;
					m_EquipObjList[ItemDBData.lUniqID].SetData();
				}
				else
				{
					GameObject capsule = GData.dataLoadManager.LoadObject("EquipObj","OOMGUI/EquipWnd/");
					EquipObj EquipObj = capsule.GetComponent<EquipObj>();
					EquipObj.gameObject.transform.parent = m_EquipList.transform;
					// Each slot sits 240 units to the right of the previous one, so four slots
					// span the 960-unit width that a page slide moves.
					EquipObj.gameObject.transform.localPosition = new Vector3(240*m_EquipObjList.Count, 0, 0);
					EquipObj.m_ItemData = ItemDBData;
					// The name joins the item's sort number from UIGridSp with 10 minus the mold
					// level, so a mold level of 3 gives the suffix 7.
					EquipObj.name = UIGridSp.GetSortNum((int)ItemDBData.uItemID) +"-"+ (10-ItemDBData.cMoldLv);

					NGUITools.SetActive(EquipObj.gameObject, true);
					EquipObj.SetData();
					
					m_EquipObjList.Add(ItemDBData.lUniqID, EquipObj);
				}	
			}
			CreateEmptyObj();
		}
		
		m_EquipList.GetComponent<UIGrid>().Reposition();
		m_nPageTotal = (m_EquipObjList.Count-1)/4 + 1;
		
		SetEquipObjListBtn();
	}
	/// <summary>
	/// Destroys and removes any entry under keys 0 to 4, the keys CreateEmptyObj uses for
	/// placeholders; Remove on an absent key does nothing. Always returns true.
	/// </summary>
	bool ClearEmptyObj()
	{
		for(int i=0;i<=4;i++)
		{
			if(m_EquipObjList.ContainsKey(i))
			{
				DestroyImmediate(m_EquipObjList[i].gameObject);	
			}
			m_EquipObjList.Remove(i);	
		}
		return true;
	}
	/// <summary>
	/// Pads the strip to a full page. The start i is fixed at count % 4 when the loop begins, so
	/// with 6 slots i is 2 and j runs 4 then 3, adding two blanks for 8 slots and 2 pages; with 0
	/// slots it adds four blanks under keys 4 to 1. A nonzero multiple of four adds nothing.
	/// </summary>
	bool CreateEmptyObj()
	{
		if(m_EquipObjList.Count%4 != 0 || m_EquipObjList.Count == 0)
		{
			for(int i = (m_EquipObjList.Count%4), j=4; j>i; j--)
			{
				// An old slot under the same key is destroyed before its replacement is added,
				// because Dictionary.Add throws on a duplicate key.
				if(m_EquipObjList.ContainsKey(j))
				{
					if(m_EquipObjList[j]!=null)
						DestroyImmediate(m_EquipObjList[j].gameObject);		
					m_EquipObjList.Remove(j);
				}
				GameObject capsule = GData.dataLoadManager.LoadObject("EquipObj","OOMGUI/EquipWnd/");
				EquipObj EquipObj = capsule.GetComponent<EquipObj>();
				EquipObj.gameObject.transform.parent = m_EquipList.transform;
				EquipObj.gameObject.transform.localPosition = new Vector3(240*m_EquipObjList.Count, 0, 0);
				EquipObj.m_ItemData =  null;
				EquipObj.name = "999999999";
				NGUITools.SetActive(EquipObj.gameObject, true);
				EquipObj.SetEmpty();	
				m_EquipObjList.Add(j, EquipObj);
			}
		}
		m_nPageTotal = (m_EquipObjList.Count-1)/4 + 1;
		return true;
	}
	
	/// <summary>
	/// Keys are copied with ToArray because the loop yields between slots and the equipment
	/// dictionary may change meanwhile; one slot is built per frame while the loading overlay,
	/// opened without a packet, stays up.
	/// </summary>
	IEnumerator LoadEquip()
	{
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(null, null, Loading.LoadingType.SimpleLoading, false);
		foreach (var data in GData.PlayerParams.m_EquipDatas.Keys.ToArray())
		{
			DB_ITEM_DATA ItemDBData;
			if(!GData.PlayerParams.m_ItemDatas.TryGetValue(data,out ItemDBData))
				continue;
			GameObject capsule = GData.dataLoadManager.LoadObject("EquipObj","OOMGUI/EquipWnd/");
			EquipObj EquipObj = capsule.GetComponent<EquipObj>();
			EquipObj.gameObject.transform.parent = m_EquipList.transform;
			EquipObj.gameObject.transform.localPosition = new Vector3(240*m_EquipObjList.Count, 0, 0);
			EquipObj.m_ItemData = ItemDBData;
			EquipObj.name = UIGridSp.GetSortNum((int)ItemDBData.uItemID) +"-"+ (10-ItemDBData.cMoldLv);
			NGUITools.SetActive(EquipObj.gameObject, true);
			EquipObj.SetData();
			
			m_EquipObjList.Add(ItemDBData.lUniqID, EquipObj);
			m_nPageTotal = (m_EquipObjList.Count-1)/4 + 1;
			yield return new WaitForEndOfFrame();
		}
		
		CreateEmptyObj();
		m_EquipList.GetComponent<UIGrid>().Reposition();
		
		// After the first load the slots default to equip-to-hero mode, unless the Pandora window
		// was opened while they loaded (a compose quest's Go).
		if( m_PandoraWnd == null)
			OpenEquipToHeroWnd();
		MainScreenEx.m_MainScreenEx.CloseLoading(null);
		// From here on UpdateData refreshes the strip through UpdateEquipList.
		m_bFirstIni = false;
		yield break;
	}
	
	/// <summary>
	/// Same as LoadEquip except it never switches the slots to equip-to-hero mode.
	/// </summary>
	IEnumerator LoadEquipForPandoraWnd()
	{
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(null, null, Loading.LoadingType.SimpleLoading, false);
		foreach(var data in GData.PlayerParams.m_EquipDatas.Keys.ToArray())
		{
			DB_ITEM_DATA ItemDBData;
			if(!GData.PlayerParams.m_ItemDatas.TryGetValue(data ,out ItemDBData))
				continue;
			GameObject capsule = GData.dataLoadManager.LoadObject("EquipObj","OOMGUI/EquipWnd/");
			EquipObj EquipObj = capsule.GetComponent<EquipObj>();
			EquipObj.gameObject.transform.parent = m_EquipList.transform;
			EquipObj.gameObject.transform.localPosition = new Vector3(240*m_EquipObjList.Count, 0, 0);
			EquipObj.m_ItemData = ItemDBData;
			EquipObj.name = UIGridSp.GetSortNum((int)ItemDBData.uItemID) +"-"+ (10-ItemDBData.cMoldLv);
			NGUITools.SetActive(EquipObj.gameObject, true);
			EquipObj.SetData();
			
			m_EquipObjList.Add(ItemDBData.lUniqID, EquipObj);
			m_nPageTotal = (m_EquipObjList.Count-1)/4 + 1;
			yield return new WaitForEndOfFrame();
		}
		
		CreateEmptyObj();
		m_EquipList.GetComponent<UIGrid>().Reposition();
		MainScreenEx.m_MainScreenEx.CloseLoading(null);
		m_bFirstIni = false;
		yield break;
	}
	
	/// <summary>
	/// Starts a slide only when none is running and a further page exists.
	/// </summary>
	void ChangePageRight()
	{
		if(!m_bIsChang && m_nPageNow < m_nPageTotal)
		{
			m_bIsChang = true;
			StartCoroutine(OnChangePageToRight());
		}
	}
	void ChangePageLeft()
	{
		if(!m_bIsChang && m_nPageNow > 1)
		{
			m_bIsChang = true;
			StartCoroutine(OnChangePageToLeft());
		}
	}
	
	/// <summary>
	/// Slides the strip 960 units left over 0.2 seconds by scaling with elapsed time, so at 0.1
	/// seconds it has moved 480; the final snap places it exactly 960 away even if the last frame
	/// fell short, and the page index changes only after the slide.
	/// </summary>
	IEnumerator OnChangePageToRight()
	{
	    float fStartTime = Time.time;
	    float fEffectTime = 0.2f;
		float fAdd = 960.0f;
	    Vector3 NowPos = m_EquipList.transform.localPosition;
	    while (Time.time - fStartTime < fEffectTime)
	    {
	        float fFactor = ((Time.time - fStartTime) / fEffectTime);
	
	        m_EquipList.transform.localPosition = NowPos - new Vector3(fAdd*fFactor,0,0);
	        yield return new WaitForEndOfFrame();
	    }
	    m_EquipList.transform.localPosition = NowPos - new Vector3(fAdd,0,0);
		m_bIsChang = false;
		m_nPageNow++;
	}
	/// <summary>
	/// Mirror of the right slide: moves 960 units right and decrements the page.
	/// </summary>
	IEnumerator OnChangePageToLeft()
	{
	    float fStartTime = Time.time;
	    float fEffectTime = 0.2f;
		float fAdd = 960.0f;
	    Vector3 NowPos = m_EquipList.transform.localPosition;
	    while (Time.time - fStartTime < fEffectTime)
	    {
	        float fFactor = ((Time.time - fStartTime) / fEffectTime);
	
	        m_EquipList.transform.localPosition = NowPos + new Vector3(fAdd*fFactor,0,0);
	        yield return new WaitForEndOfFrame();
	    }
	    m_EquipList.transform.localPosition = NowPos + new Vector3(fAdd,0,0);
		m_bIsChang = false;
		m_nPageNow--;
	}
	void ReturnBtn()
	{
		
		MainScreenEx.m_MainScreenEx.OpenMainScreen();
	}
	public void MoldAni()
	{
		GameObject capsule = GData.dataLoadManager.LoadObject("MoldAni","OOMGUI/EquipWnd/");
		MoldAni MoldAni= capsule.GetComponent<MoldAni>();
		MoldAni.gameObject.transform.parent = this.transform;
		MoldAni.gameObject.transform.position = new Vector3(0.0f, 0.0f, -1400.0f);
		NGUITools.SetActive(MoldAni.gameObject, true);
	}

	void CloseResultWnd()
	{
		m_MoldResultWnd.ObjShow(false);
		m_StrengtheningResultWnd.ObjShow(false);
	}
	
	/// <summary>
	/// Requires level 5, otherwise showing string 154 formatted with that level. Creates the
	/// Pandora window on first use, removes any FindRune window and hides the slot area.
	/// </summary>
	public void OpenPandoraWnd()
	{
		if (GData.PlayerParams.m_SelfData.cLevel < 5) 
		{
			new Tip(TipWnd.TipType.TIP,string.Format(TELRELIN.GameData._STRINGDATA_.GetString(154),"5"),null,null,string.Empty,string.Empty);
			return; 
		}
		
		if( m_PandoraWnd == null)
			InstantiatePandoraWnd();
		
		if( m_FindRuneWnd != null)
			Destroy(m_FindRuneWnd.gameObject);
		
		m_PandoraWnd.ObjShow(true);
		m_MoldAndStrengtheningShow.SetActive(false);
	}
	
	/// <summary>
	/// Switches every slot to mold mode by swapping its button and click callback, shows the slot
	/// area and removes both child windows.
	/// </summary>
	void OpenMoldWnd()
	{
		m_MoldAndStrengtheningShow.SetActive(true);
		foreach(KeyValuePair<long, EquipObj> capsule in m_EquipObjList)
		{
			capsule.Value.SetMoldBtn();
			capsule.Value.m_OnClickBtnCallback = OnClickEquipObjThenShowMold;
		}
		SetEquipObjListBtn();
		
		if( m_PandoraWnd != null)
			Destroy(m_PandoraWnd.gameObject);
		if( m_FindRuneWnd != null)
			Destroy(m_FindRuneWnd.gameObject);
	}
	
	/// <summary>
	/// Mold details require level 4; below that a tip naming the level is shown.
	/// </summary>
	void OnClickEquipObjThenShowMold(DB_ITEM_DATA itemDBData)
	{
		if(GData.PlayerParams.m_SelfData.cLevel < 4) 
		{
			new Tip(TipWnd.TipType.TIP,string.Format(TELRELIN.GameData._STRINGDATA_.GetString(154),"4"),null,null,string.Empty,string.Empty);
			return; 
		}
			
		m_MoldResultWnd.ObjShow(true);
		m_MoldResultWnd.SetDataForOnlyOne(itemDBData);
	}
	
	/// <summary>
	/// Same as OpenMoldWnd with the strengthening button and callback.
	/// </summary>
	void OpenStrengtheningWnd()
	{
		m_MoldAndStrengtheningShow.SetActive(true);
		foreach(KeyValuePair<long, EquipObj> capsule in m_EquipObjList)
		{
			capsule.Value.SetStrengtheningBtn();
			capsule.Value.m_OnClickBtnCallback = OnClickEquipObjThenShowStrenghthen;
		}
		SetEquipObjListBtn();
		
		if( m_PandoraWnd != null)
			Destroy(m_PandoraWnd.gameObject);
		if( m_FindRuneWnd != null)
			Destroy(m_FindRuneWnd.gameObject);
	}
	
	/// <summary>
	/// Strengthening details require level 3.
	/// </summary>
	void OnClickEquipObjThenShowStrenghthen(DB_ITEM_DATA itemDBData)
	{
		if(GData.PlayerParams.m_SelfData.cLevel < 3)  
		{
			new Tip(TipWnd.TipType.TIP,string.Format(TELRELIN.GameData._STRINGDATA_.GetString(154),"3"),null,null,string.Empty,string.Empty);
			return; 
		}
			
		m_StrengtheningResultWnd.ObjShow(true);
		m_StrengtheningResultWnd.SetDataForOnlyOne(itemDBData);
	}
	
	/// <summary>
	/// Also forgets any previously chosen item and hero, so a later unequip sends hero id 0.
	/// </summary>
	void OpenEquipToHeroWnd()
	{
		m_itemDBDataForEquip = null;
		m_heroDBDataForEquip = null; 
		m_MoldAndStrengtheningShow.SetActive(true);
		foreach(KeyValuePair<long, EquipObj> capsule in m_EquipObjList)
		{
			capsule.Value.SetEquipToHeroBtn();
			capsule.Value.m_OnClickBtnCallback = OnClickEquipObjThenShowHeroListWnd;
		}
		SetEquipObjListBtn();
		
		if( m_PandoraWnd != null)
			Destroy(m_PandoraWnd.gameObject);
		if( m_FindRuneWnd != null)
			Destroy(m_FindRuneWnd.gameObject);
	}
	
	/// <summary>
	/// An item already worn (lWhoEquipUniqID non-zero) asks for confirmation and unequips;
	/// otherwise a hero picker is loaded as a child wired to this window's callbacks.
	/// </summary>
	public void OnClickEquipObjThenShowHeroListWnd(DB_ITEM_DATA itemDBData)
	{
		m_itemDBDataForEquip = itemDBData;
		if(GData.PlayerParams.m_ItemDatas[m_itemDBDataForEquip.lUniqID].lWhoEquipUniqID != 0)
		{
			new Tip(TipWnd.TipType.CHOOSE, TELRELIN.GameData._STRINGDATA_.GetString(2526), SendUnLoadEquip, null, string.Empty, string.Empty);
		}
		else
		{
			GameObject capsule = GData.dataLoadManager.LoadObject("SelectHeroWnd","OOMGUI/HeroWnd/");
			m_SelectHeroWnd = capsule.GetComponent<SelectHeroWnd>();
			m_SelectHeroWnd.transform.parent = this.gameObject.transform;
			m_SelectHeroWnd.transform.localPosition = new Vector3(0, 0, -100);
			m_SelectHeroWnd.m_Click = OnClickHeroListOneHero;
			m_SelectHeroWnd.m_clickReturnBtn = OnClickHeroListReturn;
		}
	}
	/// <summary>
	/// Sends the change request with the stored hero's id or 0, and with no completion callback,
	/// unlike SendChangeEquip.
	/// </summary>
	void SendUnLoadEquip()
	{
		C2M_ChangeEquip packet = new C2M_ChangeEquip();
		packet.login_id = GData.m_lLoginID;
		packet.lEquipUID = m_itemDBDataForEquip.lUniqID;
		packet.uHeroID = (uint)(m_heroDBDataForEquip == null ? 0 : m_heroDBDataForEquip.uID);
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(packet, null,Loading.LoadingType.SimpleLoading, false);	
	}
	
	public void OnClickHeroListReturn(GameObject obj)
	{
		m_SelectHeroWnd.gameObject.SetActive(false);
		DestroyImmediate(m_SelectHeroWnd.gameObject);
	}
	
	/// <summary>
	/// If the item is still worn, a confirmation with string 167 precedes the change request.
	/// </summary>
	public void OnClickHeroListOneHero(DB_HERO_DATA heroDBData)
	{
		m_heroDBDataForEquip = heroDBData;		
		if(GData.PlayerParams.m_ItemDatas[m_itemDBDataForEquip.lUniqID].lWhoEquipUniqID != 0)
		{
			new Tip(TipWnd.TipType.CHOOSE, TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._STRINGDATA_>.GetData(167).pString, SendChangeEquip, null, string.Empty, string.Empty);
		}
		else
		{
			SendChangeEquip();
		}
	}
	void SendChangeEquip()
	{
		C2M_ChangeEquip packet = new C2M_ChangeEquip();
		packet.login_id = GData.m_lLoginID;
		packet.lEquipUID = m_itemDBDataForEquip.lUniqID;
		packet.uHeroID = (uint)(m_heroDBDataForEquip == null ? 0 : m_heroDBDataForEquip.uID);
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(packet, OnReceiveChangeEquip, Loading.LoadingType.SimpleLoading,false);	
	}
	
	/// <summary>
	/// Rebuilds slots from the updated data, returns to equip-to-hero mode and destroys the picker
	/// if it still exists; a destroyed Unity object tests false.
	/// </summary>
	public void OnReceiveChangeEquip()
	{
		UpdateEquipList();
		OpenEquipToHeroWnd();
		if(m_SelectHeroWnd)
		{
			m_SelectHeroWnd.gameObject.SetActive(false);
			DestroyImmediate(m_SelectHeroWnd.gameObject);
		}
	}
	
	/// <summary>
	/// Clears bit 2 of the player flags, only when it is set, both on the server through
	/// C2M_ModifyFlag and in the local copy.
	/// </summary>
	void UpdateFlag()
	{
		if((GData.PlayerParams.m_SelfData.uFlag & 2u) != 0)
		{
			NetworkTask.PostPacket(new C2M_ModifyFlag(){del = 2u,add = 0, login_id = GData.m_lLoginID});
			TransData.DelFlag(2u, ref GData.PlayerParams.m_SelfData.uFlag);
		}
	}
	
	/// <summary>
	/// Requires level 5. Any existing FindRune window is destroyed and the field nulled, so a fresh
	/// one is always loaded after unused assets are released; its callbacks let it hide or show
	/// m_BtnArea. The slot area, arrows and Pandora window are removed while it is open.
	/// </summary>
	public void OpenFindRuneWnd(GameObject obj)
	{
		if (GData.PlayerParams.m_SelfData.cLevel < 5) 
		{
			new Tip(TipWnd.TipType.TIP,string.Format(TELRELIN.GameData._STRINGDATA_.GetString(154),"5"),null,null,string.Empty,string.Empty);
			return; 
		}
		if( m_FindRuneWnd != null )
		{
			m_FindRuneWnd.ObjShow(false);
			DestroyImmediate(m_FindRuneWnd.gameObject);
			m_FindRuneWnd = null;
		}
		
		Resources.UnloadUnusedAssets();
		
		if(m_FindRuneWnd == null)
		{
			GameObject capsule = GData.dataLoadManager.LoadObject("FindRuneWnd","OOMGUI/GodDoorWnd/");
			m_FindRuneWnd = capsule.GetComponent<FindRuneWnd>();
			m_FindRuneWnd.transform.parent = this.transform;
			m_FindRuneWnd.transform.localPosition = new Vector3(0.0f, 0.0f, -351.0f);
			m_FindRuneWnd.m_CloseBtnArea = CloseBtnArea;
			m_FindRuneWnd.m_OpenBtnArea =  OpenBtnArea;
			m_FindRuneWnd.ObjShow(true);
		}
		else
			m_FindRuneWnd.ObjShow(true);
		m_FindRuneWnd.MoldWndOpen();
		m_ReturnBtn.SetActive(true);
		m_MoldAndStrengtheningShow.SetActive(false);
		m_EquipObjListBtn_Left.SetActive(false);
		m_EquipObjListBtn_Right.SetActive(false);
		
		if( m_PandoraWnd != null)
			Destroy(m_PandoraWnd.gameObject);
	}
	void CloseBtnArea()
	{
		m_BtnArea.SetActive(false);
	}
	void OpenBtnArea()
	{
		m_BtnArea.SetActive(true);
	}
	/// <summary>
	/// Arrows show whenever the page count is anything other than exactly one.
	/// </summary>
	void SetEquipObjListBtn()
	{
		if(m_nPageTotal == 1)
		{
			m_EquipObjListBtn_Left.SetActive(false);
			m_EquipObjListBtn_Right.SetActive(false);
		}
		else
		{
			m_EquipObjListBtn_Left.SetActive(true);
			m_EquipObjListBtn_Right.SetActive(true);
		}
	}
}
