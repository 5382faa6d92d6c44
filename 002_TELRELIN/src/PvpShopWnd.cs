/*
 * Runs the PVP reward shop window: the first showing builds a row of shop slots from the PVP shop
 * table, four per page, and paging slides that row sideways. A slot's select button buys its entry
 * with PVP reward points. ObjShow drives the flow: Init runs once to wire the result window's
 * buttons, then UpdateData refreshes the currency labels and starts the LoadItem coroutine on the
 * first showing. The loader and the page-slide coroutines share m_ShopObjList, m_nPageNow,
 * m_nPageTotal and m_bIsChang.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Timers;
using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient;
using  TELRELIN.Network.Protocols.GameClient.GameServer ;
using GameData = TELRELIN.GameData;
using FY;

public class PvpShopWnd : MonoBehaviour
{
    public GameObject m_ItemList;

	public UILabel m_PageNum;
	public UILabel m_Gold;
	public UILabel m_FriendPoint;
	public UILabel m_StarPoint;
	public UILabel m_PvpPoint;

	public ResultWnd m_ResultWnd;

    private int m_nPageNow=1;
    private int m_nPageTotal;
    /// <summary>
    /// Slots by key: real entries use their shop data id, and empty fillers use negative keys.
    /// Count sets both the next slot's x position and the page total.
    /// </summary>
    private Dictionary<long, PvpShopObj> m_ShopObjList = new Dictionary<long,PvpShopObj>();
    /// <summary>
    /// Set while a page slide runs, so a second slide request is ignored until the first one
    /// finishes.
    /// </summary>
    private bool m_bIsChang;
    private bool m_bInit;
    private bool m_bShow;

    /// <summary>
    /// Stays true until LoadItem completes, and while it is true each showing rebuilds the slot
    /// list from scratch.
    /// </summary>
    private bool m_bFirstIni = true;

    /// <summary>
    /// Must be assigned before the window is shown, since UpdateUIData and OnSelectItem read the
    /// reward point balance from it.
    /// </summary>
    public DB_PVP_PLAYER m_PvpPlayerDbData;

    public void UpdateUIData()
    {
		m_Gold.text = GData.PlayerParams.m_SelfData.nGold.ToString();
		m_FriendPoint.text = GData.PlayerParams.m_SelfData.nFriendPoint.ToString();
		m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
        int nowTime = GData.PlayerParams.GetAndSetNowAp();
		m_PvpPoint.text = m_PvpPlayerDbData.nPvpRewardPoint.ToString();
    }

    public void ObjShow()
    {
        ObjShow(!m_bShow);
    }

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

    private void Init()
    {
        if (m_bInit)
            return;

		m_ResultWnd.ObjShow(true);
		
        UIEventListener.Get(m_ResultWnd.m_CloseBtn).onClick = CloseResultWnd;
        UIEventListener.Get(m_ResultWnd.m_RetriveBtn).onClick = CloseResultWnd;
        
        m_bInit = true;
    }

    private void UpdateData()
    {
        m_nPageNow = 1;

        if ( !m_bFirstIni )
        {
            UpdateItemList(GData.PlayerParams.GetItemDataArray() );
        }
        else
        {
            UpdateUIData();
            SetUseItemData();
        }
        m_bIsChang = false;
        m_ItemList.transform.localPosition = new Vector3(-360, 40, -5);
		m_ResultWnd.ObjShow(false);
    }

    private void ChangePageRight()
    {
        // Right slides are allowed only below the last page, and left slides only above page 1;
        // setting the flag before the coroutine starts blocks repeat taps.
        if (!m_bIsChang && m_nPageNow < m_nPageTotal)
        {
            m_bIsChang = true;
            StartCoroutine(OnChangePageToRight());
        }
    }

    private void ChangePageLeft()
    {
        if (!m_bIsChang && m_nPageNow > 1)
        {
            m_bIsChang = true;
            StartCoroutine(OnChangePageToLeft());
        }
    }

    private void SetUseItemData()
    {
        // Stopping coroutines first keeps a running LoadItem or slide from touching slots that are
        // destroyed next.
        StopAllCoroutines();

        foreach (PvpShopObj obj in m_ShopObjList.Values)
        {
            DestroyImmediate(obj.gameObject);
        }
        m_ShopObjList.Clear();

        // With the list just cleared this gives 1: (0 - 1) / 4 is 0 in C# integer division, plus
        // 1.
        m_nPageTotal = (m_ShopObjList.Count - 1) / 4 + 1;

        StartCoroutine(LoadItem());
    }

    IEnumerator LoadItem()
    {
        // A loading screen with no protocol covers the build, and it is closed at the end of this
        // coroutine.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(null, null, Loading.LoadingType.SimpleLoading, false);

        foreach (uint pvpShopID in GameData._PVPDATA_.ShopList)
        {
            GameData._PVPDATA_ pvpShopGameData = GameData._PVPDATA_.GetData(pvpShopID);
            GameData._ITEMOOM_ itemGameData = GameData._ITEMOOM_.GetData(pvpShopGameData.uItemID);
            
            if (itemGameData == null)
                continue;

            CreateShopObj(pvpShopGameData, itemGameData);
            SetPage();
            // Yields a frame after each slot, so slots appear one by one instead of in one long
            // frame.
            yield return new WaitForEndOfFrame();
        }

        CreateEmptyObj();
        SetPage();

        if (m_nPageNow > m_nPageTotal)
        {
            ChangePageLeft();
        }

        m_bFirstIni = false;
        MainScreenEx.m_MainScreenEx.CloseLoading(null);
    } 

    private void CreateShopObj(GameData._PVPDATA_ pvpShopGameData,GameData._ITEMOOM_ itemGameData)
    {
        GameObject goPvpShopObj = Instantiate(Resources.Load("OOMGUI/PvpWnd/PvpShopObj")) as GameObject;
        PvpShopObj nPvpShopObj = goPvpShopObj.GetComponent<PvpShopObj>();

        nPvpShopObj.gameObject.transform.parent = m_ItemList.gameObject.transform;
        // Slots sit 240 units apart in insertion order, so four slots span 960 units, the distance
        // one page slide moves the row.
        nPvpShopObj.gameObject.transform.localPosition = new Vector3(240 * m_ShopObjList.Count, 0, 0);

        nPvpShopObj.m_Icon.SetIconEx(itemGameData.pIconID, "itemicon", "OOMDATA/ICON/");
        nPvpShopObj.m_PvpShopGameData = pvpShopGameData;
        nPvpShopObj.m_ItemGameData = itemGameData;
        nPvpShopObj.SetData(true,false);
        nPvpShopObj.m_SelectBtn.SetActive(true);
		nPvpShopObj.m_Empty.SetActive(false);

        nPvpShopObj.m_SelectItem = OnSelectItem;
        // Dictionary.Add throws on a key already present, so each shop id may appear only once in
        // the shop list.
        m_ShopObjList.Add(pvpShopGameData.id, nPvpShopObj);
    }

    private void SetPage()
    {
        // Four slots per page, rounding up: 5 slots give 4 / 4 + 1 = 2 pages, 8 give 7 / 4 + 1 =
        // 2, and 9 give 3.
        m_nPageTotal = (m_ShopObjList.Count - 1) / 4 + 1;

		m_PageNum.text = m_nPageNow + " / " + m_nPageTotal;
    }

    private void OnSelectItem(GameData._PVPDATA_ pvpShopGameData)
    {
        // With too few reward points the request is not sent and nothing else happens.
        if (m_PvpPlayerDbData.nPvpRewardPoint >= pvpShopGameData.nPvpReward)
        {
            C2M_BuyPvpShopItem pak = new C2M_BuyPvpShopItem();
            pak.login_id = GData.m_lLoginID;
            pak.pvpShopGameDataId = pvpShopGameData.id;
            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(pak, null, Loading.LoadingType.SimpleLoading, false);
        }
    }

    IEnumerator OnChangePageToRight()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        float fAdd = 960;

        Vector3 NowPos = m_ItemList.transform.localPosition;

        // Moves the row linearly over 0.2 seconds: after 0.1 seconds the factor is 0.5, so the row
        // is 480 units from its start.
        while (Time.time - fStartTime < fEffectTime)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            m_ItemList.transform.localPosition = NowPos - new Vector3(fAdd * fFactor, 0, 0);
            yield return new WaitForEndOfFrame();
        }

        // Snaps to the exact 960 offset, since the last frame of the loop usually stops short of
        // it.
        m_ItemList.transform.localPosition = NowPos - new Vector3(fAdd, 0, 0);
        m_bIsChang = false;
        m_nPageNow++;
		m_PageNum.text = m_nPageNow + " / " + m_nPageTotal;
    }

    IEnumerator OnChangePageToLeft()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        float fAdd = 960;

        Vector3 NowPos = m_ItemList.transform.localPosition;

        while (Time.time - fStartTime < fEffectTime)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            m_ItemList.transform.localPosition = NowPos + new Vector3(fAdd * fFactor, 0, 0);
            yield return new WaitForEndOfFrame();
        }

        m_ItemList.transform.localPosition = NowPos + new Vector3(fAdd, 0, 0);
        m_bIsChang = false;
        m_nPageNow--; 
		m_PageNum.text = m_nPageNow + " / " + m_nPageTotal;
        if (m_nPageNow > m_nPageTotal)
        {
            ChangePageLeft();
        }
    }

    private void ReturnBtn()
    {
        DestroyImmediate(this.gameObject);
    }

    public void UpdateItemList(DB_ITEM_DATA[] ItemDatas)
    {
    }

    private bool ClearEmptyObj()
    {
        //清空空的Obj
        for (int i = 0; i <= 4; i++)
        {
            if (m_ShopObjList.ContainsKey(-i))
            {
                DestroyImmediate(m_ShopObjList[-i].gameObject);
            }
            m_ShopObjList.Remove(-i);
        }
        return true;
    }

    private bool CreateEmptyObj()
    {
        // Fillers are added when the last page is partly filled. With no entries at all, k is 0
        // and four empty slots fill page 1.
        if (m_ShopObjList.Count % 4 != 0 || m_ShopObjList.Count == 0)
        {
            // Pads the last page up to four slots, keyed by negated slot numbers -(k+1)..-4.
            // With 6 entries, k = 2 and keys -4 and -3 are added. Negative keys stay apart from the
            // shop data ids; an existing filler under the same key is destroyed and replaced first.
            for (int k = m_ShopObjList.Count % 4, i = 4; i > k; i--)
            {
                if (m_ShopObjList.ContainsKey(-i))
                {
                    if (m_ShopObjList[-i] != null)
                    {
                        DestroyImmediate(m_ShopObjList[-i].gameObject);
                    }
                    m_ShopObjList.Remove(-i);
                }
                GameObject Empty = Instantiate(Resources.Load("OOMGUI/PvpWnd/PvpShopObj")) as GameObject;
                PvpShopObj item = Empty.GetComponent<PvpShopObj>();
                item.gameObject.transform.parent = m_ItemList.gameObject.transform;
                // Fillers take x positions after the real slots, since Count grows with each one
                // added.
                item.gameObject.transform.localPosition = new Vector3(240 * m_ShopObjList.Count, 0, 0);
                item.gameObject.name = "999999999";
                item.SetEmpty();
                m_ShopObjList.Add(-i, item);
            }
        }
        return true;
    }
	
	private void CloseResultWnd(GameObject obj )
	{
		m_ResultWnd.ObjShow(false);
	}
	
	public void ShowResultByItem(uint[] itemDatas)
	{	
		// Hands the granted item ids to the result window, then plays the PVP reward sound.
		m_ResultWnd.SetItem(itemDatas);
		
		MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SND_PVP_REWARD);
	}
}
