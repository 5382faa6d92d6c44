/*
 * Shows every rune of the exchange list as a card with its god gift price, paged four cards at a
 * time. Init builds the cards once per component, guarded by m_bInit, and pads with empty cards to
 * a multiple of four; each opening then returns to page one. A page change slides the whole card
 * row 960 units, four 240-unit cards, in a 0.2 second coroutine, and bIsChang blocks another
 * change until the slide ends.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TELRELIN.GameData;

public class RuneExchangeWnd : MonoBehaviour
{
    public FindRuneWnd m_FindRuneWnd;

    public GameObject m_RuneList;

    public UILabel m_PageNum;
    private int nPageNow = 1;
    private int nPageTotal;
    private List<RuneCard> m_RuneObjList = new List<RuneCard>();
    /// <summary>
    /// True while a page slide runs; also cleared whenever the window opens.
    /// </summary>
    private bool bIsChang;

    public UILabel m_GodGift;

    public void UpdateUIData()
    {
        // Called here only from the first Init, so reopening the window does not refresh the shown
        // points.
        m_GodGift.text = GData.PlayerParams.m_SelfData.nGodGiftPoint.ToString();
    }
    // Update is called once per frame
    void Update()
    {
    }
    private bool m_bInit;
    private bool m_bShow;
    public void ObjShow()
    {
        ObjShow(!m_bShow);
    }
    public void ObjShow(bool bShow)
    {
        if (bShow)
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

    void Init()
    {
        // Cards stay alive while the window is hidden, so reopening reuses them.
        if (m_bInit)
        {
            return;
        }
        UpdateUIData();

        foreach (_RUNE_ Rune in _RUNE_.ExchangeList.Values)
        {
            RuneCard RuneCard = GData.dataLoadManager.LoadObject(@"RuneCard", "OOMGUI/" + @"GodDoorWnd/").GetComponent<RuneCard>();
            RuneCard.gameObject.transform.parent = m_RuneList.transform;
            // Cards form one row, 240 units apart in creation order.
            RuneCard.gameObject.transform.localPosition = new Vector3(240 * m_RuneObjList.Count, 0, 0);
            NGUITools.SetActive(RuneCard.gameObject, true);
            RuneCard.m_LevelUpShow.SetActive(false);
            RuneCard.m_WhoEquipShow.SetActive(false);
            RuneCard.m_RankBox.spriteName = "ItemBox" + Rune.cRank;
            RuneCard.m_SellShow.SetActive(false);
            RuneCard.m_EquipShow.SetActive(false);
            RuneCard.m_Rune = Rune;
            RuneCard.m_RuneName.text = Rune.pName;
            RuneCard.m_Icon.SetIconEx(Rune.pIconID, "itemicon", "OOMDATA/ICON/");
            RuneCard.m_GodGifePrice.text = Rune.uGodGiftExchange.ToString();
            RuneCard.m_RuneLv.text = "Lv.1";
            RuneCard.m_SelectShow.SetActive(false);

            for (int i = 0; i < 6; ++i)
            {
                // Adds the centring offset to the prefab's star positions instead of setting them,
                // which holds only because each card is set up exactly once.
                RuneCard.m_Star[i].transform.localPosition += new Vector3((6 - (int)Rune.cRank) * 10, 0, 0);
                if( i < (int)Rune.cRank)
                {
                    RuneCard.m_Star[i].gameObject.SetActive(true);
                }
                else
                {
                    RuneCard.m_Star[i].gameObject.SetActive(false);
                }
            }
            RuneCard.SetEmpty(false);
            RuneCard.m_Comment.text = Rune.GetComment(1);
            m_RuneObjList.Add(RuneCard);
        }

        // Pads the last page. For example, 6 runes leave remainder 2, so the loop runs for j = 4
        // and 3 and adds two empty cards, 8 in total. A count that is already a multiple of four
        // gets no padding.
        if (0 != m_RuneObjList.Count % 4)
        {
            for (int i = m_RuneObjList.Count % 4, j = 4; j > i; --j)
            {
                RuneCard RuneCard = GData.dataLoadManager.LoadObject(@"RuneCard", "OOMGUI/" + @"GodDoorWnd/").GetComponent<RuneCard>();
                RuneCard.gameObject.transform.parent = m_RuneList.transform;
                RuneCard.gameObject.transform.localPosition = new Vector3(240 * m_RuneObjList.Count, 0, 0);
                NGUITools.SetActive(RuneCard.gameObject, true);
                RuneCard.SetEmpty(true);
                m_RuneObjList.Add(RuneCard);
            }
        }
    
        // Rounds the card count up to whole pages: 8 cards give 7 / 4 + 1 = 2 pages, and no cards
        // give -1 / 4 + 1 = 1 page.
        nPageTotal = (m_RuneObjList.Count - 1) / 4 + 1;
        m_bInit = true;
    }
    void UpdateData()
    {
        bIsChang = false;
        // Puts page one in view and resets the counter each time the window opens.
        m_RuneList.transform.localPosition = new Vector3(-360, 40, -5);
        nPageNow = 1;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
    }

    /// <summary>
    /// Ignored during a slide or on the last page; ChangePageLeft likewise ignores the first page.
    /// </summary>
    void ChangePageRight()
    {
        if (!bIsChang)
        {
            if (nPageNow < nPageTotal)
            {
                bIsChang = true;
                StartCoroutine(OnChangePageToRight());
            }
        }
    }
    void ChangePageLeft()
    {
        if (!bIsChang)
        {
            if (1 < nPageNow)
            {
                bIsChang = true;
                StartCoroutine(OnChangePageToLeft());
            }
        }
    }
    void SelectItem()
    {

    }
    IEnumerator OnChangePageToRight()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        float fFactor;
        float fAdd = 960;

        Vector3 NowPos = m_RuneList.transform.localPosition;
        // Moves linearly with elapsed time; for example, 0.1 s in gives factor 0.5 and a 480
        // shift.
        while ((Time.time - fStartTime) < fEffectTime)
        {
            fFactor = (Time.time - fStartTime) / fEffectTime;
            m_RuneList.transform.localPosition = NowPos - new Vector3(fAdd * fFactor, 0, 0);
            yield return new WaitForEndOfFrame();
        }
        // Snaps to the exact full step because the loop exits before the factor reaches one; only
        // then is the page count advanced and the lock released.
        m_RuneList.transform.localPosition = NowPos - new Vector3(fAdd, 0, 0);
        bIsChang = false;
        nPageNow++;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
        yield break;
    }
    IEnumerator OnChangePageToLeft()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        float fFactor;
        float fAdd = 960;

        Vector3 NowPos = m_RuneList.transform.localPosition;
        while ((Time.time - fStartTime) < fEffectTime)
        {
            fFactor = (Time.time - fStartTime) / fEffectTime;
            m_RuneList.transform.localPosition = NowPos + new Vector3(fAdd * fFactor, 0, 0);
            yield return new WaitForEndOfFrame();
        }
        m_RuneList.transform.localPosition = NowPos + new Vector3(fAdd, 0, 0);
        bIsChang = false;
        nPageNow--;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
        yield break;
    }

    public void ReturnBtn()
    {
        // Tells the parent window to show its main tab, then hides this one.
        m_FindRuneWnd.OnMainTab(gameObject);
        ObjShow(false);
    }
}
