/*
 * Shows the player's runes as cards, four to a page, and lets the user pick runes to sell or to
 * feed as material into levelling one chosen target rune. ObjShow opens the window and wires the
 * buttons once through Init. SetSellRuneData or SetLvUpRuneData then fills the list. On first use
 * LoadRune builds every card over several frames; after that UpdateRuneList patches the cards
 * already built. Each card's click calls back into LvUpRune or SellRune, which fill m_LvUpList or
 * m_SellList and send protocol messages through MainScreenEx. The reply callbacks rebuild the list
 * from GData.PlayerParams.m_RuneDatas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class SelectRuneWndInGodDoorWnd : MonoBehaviour
{
    public GameObject m_RuneList;
    public GameObject m_DecideLvUp;
    public GameObject m_OneBtnLvUp;
    public GameObject m_OneBtnSell;
    public TweenPositionEx m_LvUpObj;
    public TweenPositionEx m_SellObj;
    public TweenPositionEx m_SellAllIron;
    public TweenPositionEx m_SellAllCopper;
    public TweenPositionEx m_SelectAllIron;
    public TweenPositionEx m_SelectAllCopper;
    public GameObject m_SelectRuneWnd_Left;
    public GameObject m_SelectRuneWnd_Right;
    public GameObject m_ReturnBtn;

    /// <summary>
    /// One-based index of the page in view. m_nPageTotal is recomputed from the count of active
    /// cards whenever the list changes.
    /// </summary>
    private int m_nPageNow = 1;
    private int m_nPageTotal;
    /// <summary>
    /// True while a page-slide coroutine runs. ChangePageLeft and ChangePageRight ignore requests
    /// until it is cleared, so slides cannot overlap and push the list off its page grid.
    /// </summary>
    private bool m_bIsChang = false;

    public UISprite m_LvUpObjRuneIcon;
    public UISprite m_LvUpObjRuneRankBox;
    public UISprite m_ExpBar;
    public UILabel m_RuneName;
    public UILabel m_RuneLv;
    public UILabel m_RuneComment;
    public UILabel m_Page;
    public UILabel m_Exp;
    public UILabel m_PageNum;
    public UILabel m_WndType;
    public UIGridSp m_RePos;

    public delegate void OpenWhitch();
    /// <summary>
    /// SetLvUpObjData sets this to SetLvUpRuneData once a target is chosen, and SetSellRuneData and
    /// SetLvUpRuneData clear it. ReturnBtn tests it to choose between going back to target
    /// selection and leaving to the main tab.
    /// </summary>
    OpenWhitch m_OpenWhitch;

    public delegate void SendData(DB_RUNE_DATA RuneDBData);
    /// <summary>
    /// The rune being levelled. While it is null, the next LvUpRune click picks the target instead
    /// of toggling material.
    /// </summary>
    DB_RUNE_DATA m_TargetRuneCard;
    /// <summary>
    /// The equipped card waiting for the user to confirm unequipping. The End callbacks read it
    /// back after the server replies.
    /// </summary>
    public RuneCard m_UnLoadRuneUse;
    RuneCard m_SellRuneUse;

    /// <summary>
    /// Real cards are keyed by rune unique ID. Placeholder cards that pad the last page are keyed
    /// by the small integers 1 to 4.
    /// </summary>
    Dictionary<long, RuneCard> m_RuneObjList = new Dictionary<long, RuneCard>();
    /// <summary>
    /// Unique IDs queued for one sell request, either from a single sale or from the rank-based
    /// sell-all.
    /// </summary>
    List<long> m_SellList = new List<long>();
    List<RuneCard> m_LvUpList = new List<RuneCard>();
    public List<UISprite> m_Star = new List<UISprite>();

    /// <summary>
    /// Stays true until LoadRune has finished the first full build. While it is true, opening the
    /// list does a full SetRune rebuild instead of an incremental update.
    /// </summary>
    public bool m_bFirstIni = true;
    /// <summary>
    /// Set by SellectManyRuneByRank when at least one card was added, so the caller can warn when
    /// nothing matched.
    /// </summary>
    bool m_SelectAllRuneNumFlag;
    bool m_bInit = false;
    bool m_bShow = false;

    public void ObjShow()
    {
        // Toggles visibility using the tracked flag rather than the active state of the
        // GameObject.
        ObjShow(!m_bShow);
    }

    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            gameObject.SetActive(true);
            m_bShow = true;

            // Init does its work only on the first show. UpdateData runs on every show, dropping
            // any target and pulling all sliding panels back to their start positions.
            Init();
            UpdateData();
        }
        else
        {
            gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    void SetBtn()
    {
        UIEventListener.Get(m_DecideLvUp).onClick = this.DecideLvUpRune;
        UIEventListener.Get(m_OneBtnLvUp).onClick = this.ShowOnebtnSelectLvUp;
        UIEventListener.Get(m_OneBtnSell).onClick = this.ShowOnebtnSelectSell;
        UIEventListener.Get(m_SelectAllIron.gameObject).onClick = this.SelectAllIron;
        UIEventListener.Get(m_SelectAllCopper.gameObject).onClick = this.SelectAllCopper;
        UIEventListener.Get(m_SellAllIron.gameObject).onClick = this.SellAllIron;
        UIEventListener.Get(m_SellAllCopper.gameObject).onClick = this.SellAllCopper;
    }


    void Init()
    {
        if (m_bInit)
        {
            return;
        }

        SetBtn();
        m_bInit = true;

        //JP_TEST, JP
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST
           || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            // Japanese builds swap the return button sprite and set its position and scale
            // directly.
            m_ReturnBtn.GetComponentInChildren<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_ReturnBtn.transform.localPosition = new Vector3(435, 290, -200);
            m_ReturnBtn.transform.localScale = new Vector3(90, 60, 1);
        }
    }

    void ShowOnebtnSelectLvUp(GameObject Obj)
    {  
        m_SelectAllIron.Play(true);
        m_SelectAllCopper.Play(true);
    }

    void ShowOnebtnSelectSell(GameObject Obj)
    {
        // Acts as a toggle. If the iron sell button still sits at its start position, both sell
        // buttons slide out; otherwise both slide back.
        if (m_SellAllIron.transform.localPosition == m_SellAllIron.m_from)
        {
            m_SellAllIron.Play(true);
            m_SellAllCopper.Play(true);
        }
        else
        {     
            m_SellAllIron.Play(false);
            m_SellAllCopper.Play(false);  
        }
    }

    void SellectManyRuneByRank(SVR_DEFINE.RANK Rank)
    {
        m_SelectAllRuneNumFlag = false;

        // A card qualifies only if it is not showing its empty face, matches the rank, is not
        // already selected, is not equipped and is not the target. This reads
        // m_TargetRuneCard.lUniqID, so a target must already be chosen. The dictionary values are
        // copied to a list before iterating.
        m_RuneObjList.Values.ToList().ForEach(r =>
            {
                if (!r.m_Empty.activeInHierarchy && r.m_Rune.cRank == Rank && !m_LvUpList.Contains(r) && r.m_DBRuneData.lWhoEquipUniqID == 0 && r.m_DBRuneData.lUniqID != m_TargetRuneCard.lUniqID)
                {
                    m_LvUpList.Add(r);
                    r.SetSelect();

                    m_SelectAllRuneNumFlag = true;
                }
            }
            );
    }

    void SelectAllIron(GameObject Obj)
    {
        SellectManyRuneByRank(SVR_DEFINE.RANK.IRON);
        // Recomputes the projected EXP after the bulk selection, then slides both select-all
        // buttons back.
        SetLvOpjExp();
        m_SelectAllIron.Play(false);
        m_SelectAllCopper.Play(false);

        if (!m_SelectAllRuneNumFlag)
        {
            // Shown only when no card matched, with the rank name formatted into the message.
            new Tip(TipWnd.TipType.TIP, string.Format(_STRINGDATA_.GetString(555), _GAMEDATA_<uint, _STRINGDATA_>.GetData(105).pString), null, null, String.Empty, String.Empty);
        }
    }

    void SelectAllCopper(GameObject Obj)
    {
        SellectManyRuneByRank(SVR_DEFINE.RANK.COPPER);
        SetLvOpjExp();
        m_SelectAllIron.Play(false);
        m_SelectAllCopper.Play(false);

        if (!m_SelectAllRuneNumFlag)
        {
            new Tip(TipWnd.TipType.TIP, string.Format(_STRINGDATA_.GetString(555), _GAMEDATA_<uint, _STRINGDATA_>.GetData(106).pString), null, null, String.Empty, String.Empty);
        }
    }

    /// <summary>
    /// Adds the sell price of each unequipped, non-empty card of the given rank to the total and
    /// queues its ID. Example: three iron runes priced 10, 10 and 25 give 45. IDs already queued
    /// are skipped, so pressing twice neither double-counts nor double-queues. The queue is not
    /// cleared first, so picks from earlier calls remain.
    /// </summary>
    int  SelectAllSellRuneByRankAndReturnPrice(SVR_DEFINE.RANK Rank)
    {
        int nTotal = 0;

        m_RuneObjList.Values.ToList().ForEach(r =>
        {
            if (!r.m_Empty.activeInHierarchy && r.m_Rune.cRank == Rank && r.m_DBRuneData.lWhoEquipUniqID == 0 && !m_SellList.Contains(r.m_DBRuneData.lUniqID))
            {
                nTotal +=r.m_Rune.GetSellPrice(r.m_DBRuneData.uLv);
                m_SellList.Add(r.m_DBRuneData.lUniqID);
            }                     
        }
        );
        return nTotal;
    }

    void SellAllIron(GameObject Obj)
    {
        int nTotal = SelectAllSellRuneByRankAndReturnPrice(SVR_DEFINE.RANK.IRON);
        // Passes the total to the parent window; the first argument is true for iron and false for
        // copper. DecideSellTotal later sends the queued IDs and CancelSellTotal discards them.
        MainScreenEx.m_MainScreenEx.m_MoldWnd.m_FindRuneWnd.OneBtnSell(true, nTotal);

        m_SellAllIron.Play(false);
        m_SellAllCopper.Play(false);
    }

    void SellAllCopper(GameObject Obj)
    {
        int nTotal = SelectAllSellRuneByRankAndReturnPrice(SVR_DEFINE.RANK.COPPER);
        MainScreenEx.m_MainScreenEx.m_MoldWnd.m_FindRuneWnd.OneBtnSell(false, nTotal);

        m_SellAllIron.Play(false);
        m_SellAllCopper.Play(false);
    }

    void UpdateData()
    {
        m_TargetRuneCard = null;
        SetBtnPos();
    }

    void SetBtnPos()
    {
        // Snaps every tweened panel to its m_from position so each opening starts with the panels
        // retracted, whatever state they were left in.
        m_SellObj.transform.localPosition = m_SellObj.m_from;
        m_LvUpObj.transform.localPosition = m_LvUpObj.m_from;

        m_SellAllIron.transform.localPosition = m_SellAllIron.m_from;
        m_SellAllCopper.transform.localPosition = m_SellAllCopper.m_from;
        m_SelectAllIron.transform.localPosition = m_SelectAllIron.m_from;
        m_SelectAllCopper.transform.localPosition = m_SelectAllCopper.m_from;
    }

    void ChangePageRight()
    {
        // The page bound and the busy flag are both checked before a slide starts. The page
        // counter itself changes only when the coroutine finishes.
        if (!m_bIsChang)
        {
            if (m_nPageNow < m_nPageTotal)
            {
                m_bIsChang = true;
                StartCoroutine(OnChangePageToRight());
            }
            else
            {
                /* do nothing */
            }
        }
    }

    void ChangePageLeft()
    {
        if (!m_bIsChang)
        {
            if (m_nPageNow > 1)
            {
                m_bIsChang = true;
                StartCoroutine(OnChangePageToLeft());
            }
            else
            {
                /* do nothing */
            }
        }
    }

    void SellRune(RuneCard RuneCard)
    {
        // An equipped rune cannot be sold directly. The user is first asked to unequip it, with
        // the rune name and the hero's name formatted into the prompt.
        if (RuneCard.m_DBRuneData.lWhoEquipUniqID != 0)
        {
            m_UnLoadRuneUse = RuneCard;
            string strTipText = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(541).pString, RuneCard.m_Rune.pName, _GAMEDATA_<uint, _HERODATA_>.GetData(RuneCard.m_DBRuneData.lWhoEquipUniqID).pName);
            new Tip(TipWnd.TipType.CHOOSE, strTipText, UnLoadRuneBySell, null);
        }
        else
        {
            new Tip(TipWnd.TipType.CHOOSE, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(192).pString, RuneCard.m_SellPrice.text), OnYes, null);
            // Recorded so that OnYes, which runs when the user confirms, knows which card to sell.
            m_SellRuneUse = RuneCard;
        }
    }

    void OnYes()
    {
        // Any queued IDs are replaced by this single rune, so a sell-all left pending is not sent
        // along with it.
        m_SellList.Clear();
        m_SellList.Add(m_SellRuneUse.m_DBRuneData.lUniqID);

        C2M_SellRune Send = new C2M_SellRune();
        Send.login_id = GData.m_lLoginID;
        Send.lRuneUID = m_SellList.ToArray();

        // ReSetSell runs after the reply and refreshes the list in sell mode from the player data.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(Send, this.ReSetSell);
        m_SellList.Clear();
    
        new Tip(TipWnd.TipType.TIP, string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(189).pString, m_SellRuneUse.m_SellPrice.text),null, null);
    }

    void UnLoadRuneBySell()
    {
        C2M_UnloadRune Send = new C2M_UnloadRune();
        Send.lRuneID = m_UnLoadRuneUse.m_DBRuneData.lUniqID;
        Send.login_id = GData.m_lLoginID;

        // Only unequips the rune. EndUnLoadRuneBySell then refreshes the card in sell mode, and
        // the user has to press sell again.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(Send, this.EndUnLoadRuneBySell);
    }
    void UnLoadRuneByLvUp()
    {
        C2M_UnloadRune Send = new C2M_UnloadRune();
        Send.lRuneID = m_UnLoadRuneUse.m_DBRuneData.lUniqID;
        Send.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(Send, this.EndUnLoadRuneByLvUp);
    }

    void EndUnLoadRuneBySell()
    {
        // Updates the card in place instead of rebuilding the list: the button label is reset and
        // both equip labels are blanked.
        if(m_UnLoadRuneUse != null)
        {
            m_UnLoadRuneUse.SetData(true);
            m_UnLoadRuneUse.m_SellBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(551).pString;
            m_UnLoadRuneUse.m_WhoEquip.text = string.Empty;
            m_UnLoadRuneUse.m_WhoEquipSecondRow.text = "-";
        }
    }
    void EndUnLoadRuneByLvUp()
    {
        if(m_UnLoadRuneUse != null)
        {
            // The same in-place refresh as EndUnLoadRuneBySell, but in level-up mode with the
            // level-up button label.
            m_UnLoadRuneUse.SetData(false);
            m_UnLoadRuneUse.m_LvUpBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(532).pString;
            m_UnLoadRuneUse.m_WhoEquip.text = string.Empty;
            m_UnLoadRuneUse.m_WhoEquipSecondRow.text = "-";
        }
    }

    void LvUpRune(RuneCard RuneCard)
    {      
        // The first click picks the target. The page resets, the level-up panel is filled and slid
        // in, and the list is rebuilt; that rebuild hides the target's own card.
        if (null == m_TargetRuneCard)
        {
            m_TargetRuneCard = RuneCard.m_DBRuneData;
            m_nPageNow = 1;
            SetLvUpObjData(RuneCard);
            m_LvUpObj.Play(true);

            ReSetRuneByLvUp();
        }
        else
        {
            // Clicking the target again does nothing, so a rune can never be fed to itself.
            if (RuneCard.m_DBRuneData.lUniqID == m_TargetRuneCard.lUniqID)
            {
                return;
            }

            // Equipped runes cannot be material until they are unequipped, so the user is asked to
            // unequip instead of the rune being selected.
            if (RuneCard.m_DBRuneData.lWhoEquipUniqID != 0)
            {
                m_UnLoadRuneUse = RuneCard;
                string strTipText = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(541).pString, RuneCard.m_Rune.pName, _GAMEDATA_<uint, _HERODATA_>.GetData(RuneCard.m_DBRuneData.lWhoEquipUniqID).pName);
                new Tip(TipWnd.TipType.CHOOSE, strTipText, UnLoadRuneByLvUp, null);
            }
            else
            {
                // Every other click toggles membership in the material list and then refreshes the
                // projected EXP bar.
                if (m_LvUpList.Contains(RuneCard))
                {
                    m_LvUpList.Remove(RuneCard);
                    RuneCard.CancelSelect();
                }
                else
                {
                    m_LvUpList.Add(RuneCard);
                    RuneCard.SetSelect();
                }

                SetLvOpjExp();
            }
        }
    }

    /// <summary>
    /// Adds the target's current EXP to the EXP each material gives at its own level. Example: a
    /// target with 40 EXP needing 200, fed materials worth 60 and 50, shows 150/200. The bar factor
    /// is 0.75 and the width is 0.75*935+10 = 711.25.
    /// </summary>
    void SetLvOpjExp()
    {
        _RUNE_ RuneData = _GAMEDATA_<uint, _RUNE_>.GetData(m_TargetRuneCard.uRuneID);
        int UsedExp = (int)m_TargetRuneCard.uEXP;

        foreach (RuneCard Card in m_LvUpList)
        {
            UsedExp += Card.m_Rune.GetThisExp(Card.m_DBRuneData.uLv);
        }
        m_Exp.text = "EXP:" + UsedExp + "/" + RuneData.GetNeedExp(m_TargetRuneCard.uLv);
        float Factor = (float)UsedExp / RuneData.GetNeedExp(m_TargetRuneCard.uLv);
        // Only the bar is capped, at full width 945. The text still shows the uncapped total, for
        // example 260/200.
        if (Factor > 1)
        {
            Factor = 1;
        }
        m_ExpBar.transform.localScale = new Vector3(Factor*935 + 10, m_ExpBar.transform.localScale.y, m_ExpBar.transform.localScale.z);
    }

    void ReSetSell()
    {
        UpdateRuneList(true, GData.PlayerParams.m_RuneDatas.Values.ToArray());
    }

    void DecideLvUpRune(GameObject Obj)
    {
        // Nothing is sent without material. The tip explains why the click did nothing.
        if (m_LvUpList.Count == 0)
        {
            new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(554).pString, null, null);
            return;
        }

        C2M_LevelUpRune Send = new C2M_LevelUpRune();
        Send.TargetID = m_TargetRuneCard.lUniqID;
        Send.login_id = GData.m_lLoginID;
        List<long> Oblation = new List<long>();
        m_LvUpList.ForEach(r =>
        {
            Oblation.Add(r.m_DBRuneData.lUniqID);
        });
        Send.Oblations = Oblation.ToArray();
        // The reply triggers ReSetLvUp, which clears the material list and rebuilds the cards,
        // since the consumed runes are gone from the player data.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(Send, this.ReSetLvUp);
    }

    void ReSetLvUp()
    {
        ReSetRuneByLvUp();      
    }

    void SetLvUpObjData(RuneCard RuneCard)
    {
        m_LvUpObjRuneIcon.SetIconEx(RuneCard.m_Rune.pIconID, "itemicon", "OOMDATA/ICON/");
        // The rank number picks the frame sprite, for example rank 3 gives ItemBox3.
        m_LvUpObjRuneRankBox.spriteName = "ItemBox" + RuneCard.m_Rune.cRank;
        m_RuneName.text = RuneCard.m_RuneName.text;
        m_RuneLv.text = RuneCard.m_RuneLv.text;
        m_RuneComment.text = RuneCard.m_Rune.GetCommentEx((int)RuneCard.m_DBRuneData.uLv);
        m_Page.text = m_PageNum.text;
        m_Exp.text = "EXP:" + RuneCard.m_EXP.text;
        // Sets the bar from the card's stored EXP alone. Unlike SetLvOpjExp, this value is not
        // capped.
        m_ExpBar.transform.localScale = new Vector3((float)RuneCard.m_DBRuneData.uEXP / RuneCard.m_Rune.GetNeedExp(RuneCard.m_DBRuneData.uLv) * 935 + 10, m_ExpBar.transform.localScale.y, m_ExpBar.transform.localScale.z);

        // Six star sprites: the first cRank are shown and the rest hidden. The row shifts right by
        // (6 - rank) * 10 to stay centred. For rank 3 the visible stars land at x = -20, 0 and 20;
        // for rank 6 they span -50 to 50.
        for (int i = 0; i < 6; i++)
        {
            m_Star[i].transform.localPosition = new Vector3(-50 + 20 * i, -40, -5) + new Vector3((6 - (int)RuneCard.m_Rune.cRank) * 10, 0, 0);
            if (i < (int)RuneCard.m_Rune.cRank)
            {
                m_Star[i].gameObject.SetActive(true);
            }
            else
            {
                m_Star[i].gameObject.SetActive(false);
            }
        }

        m_OpenWhitch = this.SetLvUpRuneData;
    }

    IEnumerator OnChangePageToRight()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        // 960 units equals four cards at the 240-unit spacing used by LoadRune, so one slide moves
        // exactly one page.
        float fAdd = 640 * 1.5f;
        Vector3 NowPos = m_RuneList.transform.localPosition;

        while (Time.time - fStartTime < fEffectTime)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            m_RuneList.transform.localPosition = NowPos - new Vector3(fAdd * fFactor, 0.0f, 0.0f);
            yield return new WaitForEndOfFrame();
        }
        // The loop stops at up to 0.2 s of progress, so the position is snapped to the exact full
        // offset to stop rounding drift across pages.
        m_RuneList.transform.localPosition = NowPos - new Vector3(fAdd, 0.0f, 0.0f);
        // Cleared before the page counter and labels update, so another slide can be requested as
        // soon as this one ends.
        m_bIsChang = false;

        ++m_nPageNow;
        m_PageNum.text = m_nPageNow + " / " + m_nPageTotal;
        m_Page.text = m_PageNum.text;

        if (m_nPageTotal > 1)
        {
            m_SelectRuneWnd_Left.SetActive(true);
            m_SelectRuneWnd_Right.SetActive(true);
        }
        else
        {
            m_SelectRuneWnd_Left.SetActive(false);
            m_SelectRuneWnd_Right.SetActive(false);
        }
    }

    IEnumerator OnChangePageToLeft()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        float fAdd = 640 * 1.5f;
        Vector3 NowPos = m_RuneList.transform.localPosition;

        while (Time.time - fStartTime < fEffectTime)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            m_RuneList.transform.localPosition = NowPos + new Vector3(fAdd * fFactor, 0.0f, 0.0f);
            yield return new WaitForEndOfFrame();
        }
        m_RuneList.transform.localPosition = NowPos + new Vector3(fAdd, 0.0f, 0.0f);
        m_bIsChang = false;

        --m_nPageNow;
        m_PageNum.text = m_nPageNow + " / " + m_nPageTotal;
        m_Page.text = m_PageNum.text;

        if (m_nPageTotal > 1)
        {
            m_SelectRuneWnd_Left.SetActive(true);
            m_SelectRuneWnd_Right.SetActive(true);
        }
        else
        {
            m_SelectRuneWnd_Left.SetActive(false);
            m_SelectRuneWnd_Right.SetActive(false);
        }

        // The check happens after the decrement, so if the page count has shrunk by several pages
        // the window keeps sliding left one page per call until it reaches a valid page.
        if (m_nPageNow > m_nPageTotal)
        {
            ChangePageLeft();
        }
    }

    void SetRune(bool bSell)
    {
        // Stops any running slide or earlier LoadRune before the cards they touch are destroyed.
        StopAllCoroutines();
        foreach (RuneCard Card in m_RuneObjList.Values)
        {
            DestroyImmediate(Card.gameObject);
        }
        m_RuneObjList.Clear();
        m_LvUpList.Clear();
        m_SellList.Clear();
        // Repositions the emptied grid before the new cards are loaded.
        m_RePos.Reposition();

        m_bIsChang = false;
        m_nPageNow = 1;
        // The list returns to its first-page origin, matching the page counter reset above.
        m_RuneList.transform.localPosition = new Vector3(-360, 40, -5);

        StartCoroutine(LoadRune(bSell));
    }

    /// <summary>
    /// Resets only the page and scroll position, leaving the cards as they are.
    /// </summary>
    void RePosition()
    {
        m_nPageNow = 1;
        m_RuneList.transform.localPosition = new Vector3(-360, 40, -5);
    }

    void UpdateRuneList(bool bSell, DB_RUNE_DATA[] AllChangeItem)
    {
        List<long> NeedDel = new List<long>();

        // Keys absent from the player's rune data are destroyed, for example sold or consumed
        // runes. Placeholder keys 1 to 4 normally fall in this set too.
        NeedDel = m_RuneObjList.Keys.ToList().Except(GData.PlayerParams.m_RuneDatas.Keys.ToList()).ToList();

        foreach (long luniqid in NeedDel)
        {
            DestroyImmediate(m_RuneObjList[luniqid].gameObject);
            m_RuneObjList.Remove(luniqid);
        }

        // ClearEmptyObj always returns true, so this block always runs.
        if (ClearEmptyObj())
        {
            foreach (DB_RUNE_DATA RuneDBData in AllChangeItem)
            {
                _RUNE_ RuneData = _GAMEDATA_<uint, _RUNE_>.GetData(RuneDBData.uRuneID);

                if (m_RuneObjList.ContainsKey(RuneDBData.lUniqID))
                {
                    // Existing cards get the new data and fresh callbacks, and are made active
                    // again. This undoes the hiding of a card that was the target in an earlier
                    // pass.
                    m_RuneObjList[RuneDBData.lUniqID].m_DBRuneData = RuneDBData;
                    m_RuneObjList[RuneDBData.lUniqID].SetData(bSell);
                    m_RuneObjList[RuneDBData.lUniqID].m_LvUpRune = this.LvUpRune;
                    m_RuneObjList[RuneDBData.lUniqID].m_SellRune = this.SellRune;
                    m_RuneObjList[RuneDBData.lUniqID].m_Retun = this.ReturnBtn;

                    m_RuneObjList[RuneDBData.lUniqID].gameObject.SetActive(true);

                    // When a target is chosen, its card feeds the level-up panel and is then
                    // hidden. Every other card's level-up button label is set by whether the rune
                    // is equipped.
                    if (null != m_TargetRuneCard)
                    {
                        if (m_TargetRuneCard.lUniqID == RuneDBData.lUniqID)
                        {
                            m_RuneLv.text = "Lv." + RuneDBData.uLv;
                            m_RuneComment.text = RuneData.GetCommentEx((int)RuneDBData.uLv);
                            m_Exp.text = "EXP:" + RuneDBData.uEXP + "/" + RuneData.GetNeedExp(RuneDBData.uLv);
                            m_ExpBar.transform.localScale = new Vector3((float)RuneDBData.uEXP / RuneData.GetNeedExp(RuneDBData.uLv) * 935.0f + 10.0f, m_ExpBar.transform.localScale.y, m_ExpBar.transform.localScale.z);
                            m_TargetRuneCard = RuneDBData;
                            // A hidden target no longer counts as active, so it is left out of the
                            // padding and page count below.
                            m_RuneObjList[RuneDBData.lUniqID].gameObject.SetActive(false);
                        }
                        else
                        {
                            if (m_RuneObjList[RuneDBData.lUniqID].m_DBRuneData.lWhoEquipUniqID != 0)
                            {
                                m_RuneObjList[RuneDBData.lUniqID].m_LvUpBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2525).pString;
                            }
                            else
                            {
                                m_RuneObjList[RuneDBData.lUniqID].m_LvUpBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(532).pString;
                            }
                        }
                    }
                }
                else
                {
                    // A rune missing from the dictionary, such as one newly gained, gets a card
                    // built the same way LoadRune builds one.
                    RuneCard RuneObj = GData.dataLoadManager.LoadObject("RuneCard", "OOMGUI/GodDoorWnd/").GetComponent<RuneCard>();
                    RuneObj.gameObject.transform.parent = m_RuneList.transform;
                    NGUITools.SetActive(RuneObj.gameObject, true);
                    RuneObj.m_Rune = RuneData;
                    RuneObj.SetEmpty(false);
                    RuneObj.m_Icon.SetIconEx(RuneData.pIconID, "itemicon", "OOMDATA/ICON/");
                    RuneObj.m_RankBox.spriteName = "ItemBox" + RuneData.cRank;
                    RuneObj.m_DBRuneData = RuneDBData;
                    RuneObj.m_RuneName.text = RuneData.pName;
                    RuneObj.SetData(bSell);
                    RuneObj.m_LvUpRune = this.LvUpRune;
                    RuneObj.m_SellRune = this.SellRune;
                    RuneObj.m_Retun = this.ReturnBtn;

                    m_RuneObjList.Add(RuneDBData.lUniqID, RuneObj);
                }
            }

            CreateEmptyObj();
            m_RuneList.GetComponent<UIGridSp>().Reposition();
            // The pages are the active cards rounded up to fours. Example: 9 active gives 8/4+1 =
            // 3 and 8 active gives 2. With 0 active, integer division gives -1/4 = 0, so the total
            // is still 1.
            m_nPageTotal = (m_RuneObjList.Count(r => r.Value.gameObject.activeInHierarchy) - 1) / 4 + 1;    
            m_PageNum.text = m_nPageNow + " / " + m_nPageTotal;
            m_Page.text = m_PageNum.text;

            if (m_nPageTotal > 1)
            {
                m_SelectRuneWnd_Left.SetActive(true);
                m_SelectRuneWnd_Right.SetActive(true);
            }
            else
            {
                m_SelectRuneWnd_Left.SetActive(false);
                m_SelectRuneWnd_Right.SetActive(false);
            }

            // If the list shrank below the current page, for example after selling, the view
            // slides back toward the last valid page.
            if (m_nPageNow > m_nPageTotal)
            {
                ChangePageLeft();
            }
        }
    }

    IEnumerator LoadRune(bool bSell)
    {
        // Called with no protocol, only to show the loading overlay during the build; CloseLoading
        // at the end removes it.
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(null, null);
        foreach (DB_RUNE_DATA RuneDBData in GData.PlayerParams.m_RuneDatas.Values)
        {
            _RUNE_ RuneData = _GAMEDATA_<uint, _RUNE_>.GetData(RuneDBData.uRuneID);

            RuneCard RuneObj = GData.dataLoadManager.LoadObject("RuneCard", "OOMGUI/GodDoorWnd/").GetComponent<RuneCard>();
            RuneObj.gameObject.transform.parent = m_RuneList.transform;
            // Each new card sits 240 units after the previous one, so the fifth card at x = 960
            // opens page two.
            RuneObj.gameObject.transform.localPosition = new Vector3(240 * m_RuneObjList.Count, 0, 0);
            NGUITools.SetActive(RuneObj.gameObject, true);
            RuneObj.m_Rune = RuneData;
            RuneObj.SetEmpty(false);
            RuneObj.m_Icon.SetIconEx(RuneData.pIconID, "itemicon", "OOMDATA/ICON/");
            RuneObj.m_RankBox.spriteName = "ItemBox" + RuneData.cRank;
            RuneObj.m_DBRuneData = RuneDBData;
            RuneObj.m_RuneName.text = RuneData.pName;
            RuneObj.SetData(bSell);
            RuneObj.m_LvUpRune = this.LvUpRune;
            RuneObj.m_SellRune = this.SellRune;
            RuneObj.m_Retun = this.ReturnBtn;

            m_RuneObjList.Add(RuneDBData.lUniqID, RuneObj);

            // Recomputed for every card so the page indicator and arrows grow while the build
            // runs.
            m_nPageTotal = (m_RuneObjList.Count(r => r.Value.gameObject.activeInHierarchy) - 1) / 4 + 1;
            m_PageNum.text = m_nPageNow + " / " + m_nPageTotal;
            m_Page.text = m_PageNum.text;

            if (m_nPageTotal > 1)
            {
                m_SelectRuneWnd_Left.SetActive(true);
                m_SelectRuneWnd_Right.SetActive(true);
            }
            else
            {
                m_SelectRuneWnd_Left.SetActive(false);
                m_SelectRuneWnd_Right.SetActive(false);
            }

            // Yields one frame per card so a large collection does not freeze the UI.
            yield return new WaitForEndOfFrame();
        }

        CreateEmptyObj();
        // Later openings use UpdateRuneList only after this point. A StopAllCoroutines before this
        // line leaves the flag true, so the next opening rebuilds from scratch.
        m_bFirstIni = false;
        m_RuneList.GetComponent<UIGridSp>().Reposition();


		MainScreenEx.m_MainScreenEx.CloseLoading();
    }

    void ReSetRuneByLvUp()
    {
        RePosition();
        // Materials are dropped whether they were just consumed or the target was just chosen, so
        // no stale selection survives a rebuild.
        m_LvUpList.Clear();
        m_bIsChang = false;
        UpdateRuneList(false, GData.PlayerParams.m_RuneDatas.Values.ToArray());
    }

    void ReturnBtn()
    {
        // The target is always dropped. If the level-up panel was in use, the window reopens into
        // fresh target selection; otherwise control passes to the parent window's main tab.
        m_TargetRuneCard = null;
        if (null != m_OpenWhitch)
        {
            ObjShow(true);
            SetLvUpRuneData();
        }
        else
        {
            MainScreenEx.m_MainScreenEx.m_MoldWnd.m_FindRuneWnd.OnMainTab(gameObject);
        }
    }

    public void SetSellRuneData()
    {
        m_WndType.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(530).pString;
        // Full build on first use, incremental update afterwards.
        if (m_bFirstIni)
        {
            SetRune(true);
        }
        else
        {
            UpdateRuneList(true, GData.PlayerParams.m_RuneDatas.Values.ToArray());
        }

        // The sell panel slides in, and m_OpenWhitch is cleared so that Return leaves to the main
        // tab.
        m_SellObj.Play(true);
        m_OpenWhitch = null;
    }

    public void SetLvUpRuneData()
    {
        m_WndType.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(529).pString;
        // Entering level-up mode always starts with no target, at page 1.
        m_TargetRuneCard = null;
        RePosition();
        if (m_bFirstIni)
        {
            SetRune(false);
        }
        else
        {
            UpdateRuneList(false, GData.PlayerParams.m_RuneDatas.Values.ToArray());
        }
        m_OpenWhitch = null;
    }

    public void DecideSellTotal(GameObject Obj)
    {
        // With nothing queued the click does nothing, and the confirmation window stays open.
        if (m_SellList.Count == 0)
        {
            return;
        }

        C2M_SellRune Send = new C2M_SellRune();
        Send.lRuneUID = m_SellList.ToArray();
        Send.login_id = GData.m_lLoginID;

        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(Send, this.ReSetSell);
        // The queue is cleared right after the request is built, so the reply refresh starts with
        // an empty selection.
        m_SellList.Clear();

        MainScreenEx.m_MainScreenEx.m_MoldWnd.m_FindRuneWnd.m_SellTotalwnd.SetActive(false);
    }

    public void CancelSellTotal(GameObject Obj)
    {
        m_SellList.Clear();
        MainScreenEx.m_MainScreenEx.m_MoldWnd.m_FindRuneWnd.m_SellTotalwnd.SetActive(false);
    }

    bool ClearEmptyObj()
    {
        // Dictionary.Remove on a missing key only returns false, so the removals need no guard.
        // Key 0 is also cleared, though CreateEmptyObj never uses it.
        for (int i = 0; i <= 4; i++)
        {
            if (m_RuneObjList.ContainsKey(i))
            {
                DestroyImmediate(m_RuneObjList[i].gameObject);
            }
            m_RuneObjList.Remove(i);
        }

        return true;
    }

    bool CreateEmptyObj()
    {
        // Padding is added only when the active count is not a multiple of 4, or is zero, so that
        // the last page always shows four slots.
        if ((m_RuneObjList.Count(r => r.Value.gameObject.activeInHierarchy) % 4) != 0 || m_RuneObjList.Count(r => r.Value.gameObject.activeInHierarchy) == 0)
        {
            // i is fixed once at loop start, so later additions do not change the bound. Example:
            // 6 active gives i = 2, creating placeholders at keys 4 and 3 for 8 slots. Zero active
            // creates keys 4 down to 1.
            for (int i = m_RuneObjList.Count(r => r.Value.gameObject.activeInHierarchy) % 4, j = 4; j > i; j--)
            {
                if (m_RuneObjList.ContainsKey(j))
                {
                    if (null != m_RuneObjList[j])
                    {
                        DestroyImmediate(m_RuneObjList[j].gameObject);
                    }
                    
                    m_RuneObjList.Remove(j);
                }

                // Each placeholder is placed at 240 times the current dictionary size, in the slot
                // after the last entry.
                EmptyRuneCard Empty = new EmptyRuneCard(m_RuneList.gameObject, new Vector3(240 * m_RuneObjList.Count, 0, 0));
                m_RuneObjList.Add(j, Empty.m_EmptyCard);
            }
        }

        return true;
    }
}
