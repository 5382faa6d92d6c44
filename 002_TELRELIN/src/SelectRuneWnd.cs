/*
 * Shows the player's runes as cards in a horizontal grid, four per page, so one can be picked.
 * SetRune is the entry point. Its first call builds every card in a coroutine, one per frame
 * behind a loading screen, and later calls sync the existing cards with the player's rune data.
 * Each card receives the caller's send callback and ReturnBtn, which closes the window. The card
 * dictionary is keyed by rune unique ID for real runes and by small integer keys for blank
 * placeholders. ClearEmptyObj removes those blanks and CreateEmptyObj adds them back to fill the
 * last page, which also recomputes the page label.
 */
using UnityEngine;
using System.Collections;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.Network.Protocols;
using System.Collections.Generic;
using System.Linq;
using FY;

public class SelectRuneWnd : MonoBehaviour 
{
    public GameObject m_RuneList;
    public UILabel m_PageNum;

    /// <summary>
    /// Page count and 1-based current page; bIsChang is true while a page slide runs and blocks
    /// another slide from starting.
    /// </summary>
    private int nPageTotal;
    private int nPageNow = 1;
    private bool bIsChang = false;

    public GameObject m_ReturnBtn;

	private bool m_bInit;
    private bool m_bShow;

    /// <summary>
    /// Cards by rune unique ID, with placeholder blanks stored under keys 1 to 4.
    /// </summary>
    private Dictionary<long, RuneCard> m_RuneObjList = new Dictionary<long, RuneCard>();

    /// <summary>
    /// Stays true until LoadRune completes, so SetRune rebuilds from scratch until the first full
    /// load has finished.
    /// </summary>
    private bool bFirstIni = true;

    // Update is called once per frame
    void Update () 
    {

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

    /// <summary>
    /// The body runs once; Japanese builds get a different return button sprite, position and size.
    /// </summary>
    private void Init()
    {
		if (m_bInit)
		{
			return; 
		}
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_ReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
			m_ReturnBtn.transform.localPosition = new Vector3(435F, 290f, -50);
			m_ReturnBtn.transform.localScale = new Vector3(90, 60, 1);
        }
		m_bInit = true;
    }

    private void UpdateData()
    {

    }

    private void ChangePageRight()
    {
        // Ignored while a slide is running or when already on the last page.
        if(!bIsChang && nPageNow < nPageTotal)
        {
            bIsChang = true;
            StartCoroutine(OnChangePageToRight());
        }
    }

    private void ChangePageLeft()
    {
        if (!bIsChang && nPageNow > 1)
        {
            bIsChang = true;
            StartCoroutine(OnChangePageToLeft());
        }
    }

    private System.Collections.IEnumerator OnChangePageToRight()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        // 960 units is one page: four cards spaced 240 apart.
        float fAdd = 960;
        Vector3 NowPos = m_RuneList.transform.localPosition;

        // Moves the list left in proportion to elapsed time over 0.2 s. It then snaps to the exact
        // end so frame timing leaves no drift before the page number updates.
        while (Time.time - fStartTime < fEffectTime)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            m_RuneList.transform.localPosition = NowPos - new Vector3(fAdd * fFactor, 0, 0);

            yield return new WaitForEndOfFrame();
        }
        m_RuneList.transform.localPosition = NowPos - new Vector3(fAdd, 0, 0);
        bIsChang = false;
        ++nPageNow;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
        yield break;
    }

    private System.Collections.IEnumerator OnChangePageToLeft()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        float fAdd = 960;
        Vector3 NowPos = m_RuneList.transform.localPosition;

        while (Time.time - fStartTime < fEffectTime)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            // Mirror of the right slide: the list moves right by one page and the page number
            // drops by one.
            m_RuneList.transform.localPosition = NowPos + new Vector3(fAdd * fFactor, 0, 0);

            yield return new WaitForEndOfFrame();
        }
        m_RuneList.transform.localPosition = NowPos + new Vector3(fAdd, 0, 0);
        bIsChang = false;
        --nPageNow;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
        yield break;
    }

    public void SetRune(CharacterWnd.Send Send)
    {
        bIsChang = false;
        // Every call starts back on page 1 at the list's home position.
        m_RuneList.transform.localPosition = new Vector3(-360, 40, -5);
        nPageNow = 1;

        if (bFirstIni)
        {
            // A call made before the first load finishes stops that load and destroys its partial
            // cards before starting over.
            StopAllCoroutines();
            foreach (RuneCard Obj in m_RuneObjList.Values)
            {
                DestroyImmediate(Obj.gameObject);
            }
            m_RuneObjList.Clear();

            StartCoroutine(LoadRune(Send));
        }
        else
        {
            UpdateRuneList(Send);
        }
    }

    public void UpdateRuneList(CharacterWnd.Send Send)
    {
        List<long> LostRune = new List<long>();
        // Runes that still have cards but are gone from the player's data are destroyed and
        // dropped first.
        LostRune = m_RuneObjList.Keys.ToList().Except(GData.PlayerParams.m_RuneDatas.Keys.ToList()).ToList();

        foreach (long llRuneID in LostRune)
        {
            DestroyImmediate(m_RuneObjList[llRuneID].gameObject);
            m_RuneObjList.Remove(llRuneID);
        }

        // ClearEmptyObj always returns true, so this block always runs once the blanks are gone.
        if (ClearEmptyObj())
        {
            foreach (DB_RUNE_DATA RuneDBData in GData.PlayerParams.m_RuneDatas.Values)
            {
                if (m_RuneObjList.ContainsKey(RuneDBData.lUniqID))
                {
                    // Existing cards get the new data and callbacks. New runes get a fresh card at
                    // x = 240 times the current card count, placed after the cards already kept.
                    m_RuneObjList[RuneDBData.lUniqID].m_DBRuneData = RuneDBData;
                    m_RuneObjList[RuneDBData.lUniqID].SetData();
                    m_RuneObjList[RuneDBData.lUniqID].m_Send = Send;
                    m_RuneObjList[RuneDBData.lUniqID].m_Retun = ReturnBtn;
                }
                else
                {
                    _RUNE_ RuneData = _GAMEDATA_<uint, _RUNE_>.GetData(RuneDBData.uRuneID);
                    RuneCard RuneObj = GData.dataLoadManager.LoadObject("RuneCard", "OOMGUI/GodDoorWnd/").GetComponent<RuneCard>();
                    RuneObj.gameObject.transform.parent = m_RuneList.transform;
                    RuneObj.gameObject.transform.localPosition = new Vector3(240 * m_RuneObjList.Count, 0, 0);
                    NGUITools.SetActive(RuneObj.gameObject, true);
                    RuneObj.m_Rune = RuneData;
                    RuneObj.SetEmpty(false);
                    RuneObj.m_Icon.SetIconEx(RuneData.pIconID, "itemicon", "OOMDATA/ICON/");
                    RuneObj.m_RankBox.spriteName = "ItemBox" + RuneData.cRank;

                    //Tip
                    RuneObj.m_LevelUpShow.SetActive(false);
                    RuneObj.m_SellShow.SetActive(false);
                    RuneObj.m_ExchangeShow.SetActive(false);
                    RuneObj.m_EquipShow.SetActive(true);

                    RuneObj.m_WhoEquipShow.SetActive(true);
                    RuneObj.m_DBRuneData = RuneDBData;
                    RuneObj.SetData();
                    RuneObj.m_Send = Send;
                    RuneObj.m_Retun = ReturnBtn;
                    RuneObj.m_RuneLv.text = "Lv." + RuneDBData.uLv;         //Lv
                    RuneObj.m_Comment.text = RuneData.GetComment((int)RuneDBData.uLv);
                    RuneObj.m_SelectShow.SetActive(false);

                    m_RuneObjList.Add(RuneDBData.lUniqID, RuneObj);	
                }
            }
        }
        // Blanks are added back, and the grid repositions to close any gaps left by removed runes.
        CreateEmptyObj();
        m_RuneList.GetComponent<UIGridSp>().Reposition(true);
    }

    private System.Collections.IEnumerator LoadRune(CharacterWnd.Send Send)
    {
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(null, null, Loading.LoadingType.SimpleLoading, false);

        foreach (DB_RUNE_DATA RuneDBData in GData.PlayerParams.m_RuneDatas.Values)
        {
            _RUNE_ RuneData = _GAMEDATA_<uint, _RUNE_>.GetData(RuneDBData.uRuneID);
            RuneCard RuneObj = GData.dataLoadManager.LoadObject("RuneCard", "OOMGUI/GodDoorWnd/").GetComponent<RuneCard>();
            RuneObj.gameObject.transform.parent = m_RuneList.transform;
            RuneObj.gameObject.transform.localPosition = new Vector3(240 * m_RuneObjList.Count, 0, 0);
            NGUITools.SetActive(RuneObj.gameObject, true);
            RuneObj.m_Rune = RuneData;
            RuneObj.SetEmpty(false);
            RuneObj.m_Icon.SetIconEx(RuneData.pIconID, "itemicon", "OOMDATA/ICON/");
            RuneObj.m_RankBox.spriteName = "ItemBox" + RuneData.cRank;

            //Tip
            RuneObj.m_LevelUpShow.SetActive(false);
            RuneObj.m_SellShow.SetActive(false);
            RuneObj.m_ExchangeShow.SetActive(false);
            RuneObj.m_WhoEquipShow.SetActive(true);
            RuneObj.m_DBRuneData = RuneDBData;
            RuneObj.SetData();
            RuneObj.m_Send = Send;
            RuneObj.m_Retun = ReturnBtn;
            RuneObj.m_SelectShow.SetActive(false);
            RuneObj.m_EquipShow.SetActive(true);

            m_RuneObjList.Add(RuneDBData.lUniqID, RuneObj);
            // The page count updates as each card arrives; for example, 5 cards give (4 / 4) + 1 =
            // 2 pages.
            nPageTotal = ((m_RuneObjList.Count - 1) / 4) + 1;
            m_PageNum.text = nPageNow + " / " + nPageTotal;
            yield return new WaitForEndOfFrame();
        }

        // First load is marked done only after the blanks exist, so later SetRune calls take the
        // update path.
        CreateEmptyObj();
        bFirstIni = false;
        m_RuneList.GetComponent<UIGridSp>().Reposition(true);

        MainScreenEx.m_MainScreenEx.CloseLoading(null);

        yield break;
    }

    public bool ClearEmptyObj()
    {
        // Removes keys 0 to 4, destroying any card stored under them.
        for (int i = 0; i <= 4; i++ )
        {
            if (m_RuneObjList.ContainsKey(i))
            {
                DestroyImmediate(m_RuneObjList[i].gameObject);
            }

            m_RuneObjList.Remove(i);
        }
        return true;
    }

    public bool CreateEmptyObj()
    {
        // Pads the card count to a multiple of four and gives an empty list one page of four
        // blanks. With 6 cards, i is 2 and j runs 4 then 3, adding two blanks for 8 cards and (7 /
        // 4) + 1 = 2 pages.
        if (m_RuneObjList.Count % 4 != 0 || m_RuneObjList.Count == 0)
        {
            for (int i = m_RuneObjList.Count % 4, j = 4; j > i; --j)
            {
                // Any card already stored under key j is destroyed and replaced by the blank.
                if (m_RuneObjList.ContainsKey(j))
                {
                    if (m_RuneObjList[j] != null)
                    {
                        DestroyImmediate(m_RuneObjList[j].gameObject);
                    }
                    m_RuneObjList.Remove(j);
                }

                RuneCard RuneObj = GData.dataLoadManager.LoadObject("RuneCard", "OOMGUI/GodDoorWnd/").GetComponent<RuneCard>();
                RuneObj.gameObject.transform.parent = m_RuneList.transform;
                RuneObj.gameObject.transform.localPosition = new Vector3(240 * (m_RuneObjList.Count), 0, 0);
                NGUITools.SetActive(RuneObj.gameObject, true);
                RuneObj.SetEmpty(true);

                m_RuneObjList.Add(j, RuneObj);
            }
        }

        nPageTotal = ((m_RuneObjList.Count - 1) / 4) + 1;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
        return true;
    }

    public void ReturnBtn()
    {
        ObjShow(false);
    }
}
