/*
 * A selection window that lists item entries in a horizontal strip, four to a page, under one of
 * several modes: unequipped fruit items, battle items, compose recipes or equipment offered for an
 * oblation. Every entry is kept in m_ItemObjList, and placeholder empty slots pad the visible
 * entries up to a multiple of four. The loaders run as coroutines that add one entry per frame and
 * refresh the page count as they go. Paging slides the strip one page over 0.2 seconds, and
 * bIsChang blocks a second slide until the first has finished. The decide button is hooked once,
 * on the first showing, and it closes the window.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;

public class SelectItemWnd : MonoBehaviour
{
    public GameObject m_TitleObj;
    public GameObject m_DecideBtn;
    public GameObject m_ItemList;
    public GameObject m_OblationList;
    public GameObject m_ReturnBtn;
    public UILabel m_PageNum;
    /// <summary>
    /// The current page is 1-based, and each reload resets it to 1.
    /// </summary>
    private int nPageNow = 1;
    private int nPageTotal;
    /// <summary>
    /// True while a page slide coroutine runs, so that paging requests are ignored until it ends.
    /// </summary>
    private bool bIsChang;
    public UILabel m_Gold;
    public UILabel m_FriendPoint;
    public UILabel m_StarPoint;
    /// <summary>
    /// Keyed by the item's unique ID for fruit, battle and equipment entries, by the item ID for
    /// compose entries, and by 1 to 4 for padding slots.
    /// </summary>
    public Dictionary<long, ItemObj> m_ItemObjList = new Dictionary<long, ItemObj>();
    /// <summary>
    /// The callback that every entry built here receives, so a click on any entry reaches the same
    /// handler.
    /// </summary>
    public ItemObj.SelectItemAction m_SelectItem;

    private bool m_bInit = false;
    private bool m_bShow = false;
    /// <summary>
    /// True until FirstSetItemList has run to its end. SetComposeData uses it to choose between
    /// building the compose entries and refreshing them.
    /// </summary>
    private bool bFirstIni = true;

    public void UpdateUIData()
    {
        // Shows the gold, the friend points and the value from GetPoints, read at the moment of
        // the call. UpdateData calls it each time the window is shown.
        m_Gold.text = GData.PlayerParams.m_SelfData.nGold.ToString();
        m_FriendPoint.text = GData.PlayerParams.m_SelfData.nFriendPoint.ToString();
        m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
    }

    void Start()
    {
        // For the JP and JP_TEST version types, the return button gets a different sprite and is
        // moved and rescaled.
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST ||
                GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_ReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            m_ReturnBtn.transform.localPosition = new Vector3(435, 290, -200);
            m_ReturnBtn.transform.localScale = new Vector3(90, 60, 1);
        }
    }

    void Update()
    {
    }

    public void ObjShow()
    {
        // Toggles visibility based on the stored m_bShow flag rather than the GameObject's active
        // state.
        ObjShow(!m_bShow);
    }

    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            gameObject.SetActive(true);
            m_bShow = true;
            // Init runs before UpdateData so the decide button's click handler is in place before
            // the button is shown or hidden.
            Init();
            UpdateData();
        }
        else
        {
            gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    private void Init()
    {
        // Guards against adding the listener again on later showings.
        if (m_bInit)
            return;

        UIEventListener.Get(m_DecideBtn).onClick = DecideBtn;

        m_bInit = true;
    }

    public void SetFruitItemData()
    {
        // Stops any loader still running so it cannot keep adding entries into the dictionary that
        // is about to be cleared.
        StopAllCoroutines();
        foreach (ItemObj tmp in m_ItemObjList.Values)
            DestroyImmediate(tmp.gameObject);
        m_ItemObjList.Clear();
        // Puts the strip back at its first-page position, because new entries are placed at x =
        // 240 × index from the strip's origin.
        m_ItemList.transform.localPosition = new Vector3(-360, 40, -5);
        nPageNow = 1;
        StartCoroutine(LoadFruitItem());
    }

    private IEnumerator LoadFruitItem()
    {
        foreach (DB_ITEM_DATA ItemDBData in GData.PlayerParams.m_ItemDatas.Values)
        {
            // A missing item definition ends the whole scan with yield break, so the padding step
            // below is also skipped.
            _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(ItemDBData.uItemID);
            if (ItemData == null)
                yield break;
            if (ItemData.Type != _ITEMOOM_.ItemType.FRUIT)
                continue;

            // Skips fruit that is already equipped, and the fruit currently chosen in the
            // character window if that window exists.
            if (ItemDBData.lWhoEquipUniqID != 0)
                continue;
            if (MainScreenEx.m_MainScreenEx.m_CharacterWnd != null && MainScreenEx.m_MainScreenEx.m_CharacterWnd.m_lSelectFruitID == ItemDBData.lUniqID)
                continue;

            Item Item = new Item(m_ItemList, new Vector3(240 * m_ItemObjList.Count, 0, 0), ItemData, ItemDBData);
            Item.m_ItemObj.m_SelectBtn.SetActive(true);
            Item.m_ItemObj.m_UseBtn.SetActive(false);
            Item.m_ItemObj.m_Empty.SetActive(false);
            Item.m_ItemObj.m_SelectItem = m_SelectItem;
            m_ItemObjList.Add(ItemDBData.lUniqID, Item.m_ItemObj);
            // Counts only active entries. For example, 5 gives (5 - 1) / 4 + 1 = 2 pages, and 0
            // gives -1 / 4 + 1 = 1, because integer division truncates toward zero.
            nPageTotal = ((from r in m_ItemObjList where r.Value.gameObject.activeInHierarchy select r).Count() - 1) / 4 + 1;
            m_PageNum.text = nPageNow + " / " + nPageTotal;
            yield return new WaitForEndOfFrame();
        }
        // Pads the last page to four slots. With 5 entries, nAdd is 1 and the loop adds slots
        // keyed 4, 3 and 2, for 8 in total. With 0 entries it adds four slots keyed 4 to 1.
        if (m_ItemObjList.Count % 4 != 0 || m_ItemObjList.Count == 0)
        {
            int nAdd = m_ItemObjList.Count % 4;
            for (int i = 4; i > nAdd; i--)
            {
                EmptyItem EmptyItem = new EmptyItem(m_ItemList.gameObject, new Vector3(240 * m_ItemObjList.Count, 0, 0));
                m_ItemObjList.Add(i, EmptyItem.m_ItemObj);
                nPageTotal = ((from r in m_ItemObjList where r.Value.gameObject.activeInHierarchy select r).Count() - 1) / 4 + 1;
                m_PageNum.text = nPageNow + " / " + nPageTotal;
                yield return new WaitForEndOfFrame();
            }
        }
    }

    public void SetBattleItemData()
    {
        StopAllCoroutines();
        foreach (ItemObj tmp in m_ItemObjList.Values)
            DestroyImmediate(tmp.gameObject);
        m_ItemObjList.Clear();
        m_ItemList.transform.localPosition = new Vector3(-360, 40, -5);
        nPageNow = 1;
        StartCoroutine(LoadBattleItem());
    }

    private IEnumerator LoadBattleItem()
    {
        foreach (DB_ITEM_DATA ItemDBData in GData.PlayerParams.m_ItemDatas.Values)
        {
            _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(ItemDBData.uItemID);
            if (ItemData == null)
                yield break;
            if (ItemData.Type != _ITEMOOM_.ItemType.BATTLE && ItemData.Type != _ITEMOOM_.ItemType.BATTLE_UNLIMITED)
                continue;
            // Skips battle items whose flag has either of its two lowest bits set.
            if ((ItemDBData.uFlag & 1u) != 0 ||
                (ItemDBData.uFlag & 2u) != 0)
                continue;

            Item Item = new Item(m_ItemList, new Vector3(240 * m_ItemObjList.Count, 0, 0), ItemData, ItemDBData);
            Item.m_ItemObj.m_SelectBtn.SetActive(true);
            Item.m_ItemObj.m_UseBtn.SetActive(false);
            Item.m_ItemObj.m_Empty.SetActive(false);
            Item.m_ItemObj.m_SelectItem = m_SelectItem;
            m_ItemObjList.Add(ItemDBData.lUniqID, Item.m_ItemObj);
            nPageTotal = ((from r in m_ItemObjList where r.Value.gameObject.activeInHierarchy select r).Count() - 1) / 4 + 1;
            m_PageNum.text = nPageNow + " / " + nPageTotal;
            yield return new WaitForEndOfFrame();
        }

        if (m_ItemObjList.Count % 4 != 0 || m_ItemObjList.Count == 0)
        {
            int nAdd = m_ItemObjList.Count % 4;
            for (int i = 4; i > nAdd; i--)
            {
                EmptyItem EmptyItem = new EmptyItem(m_ItemList.gameObject, new Vector3(240 * m_ItemObjList.Count, 0, 0));
                m_ItemObjList.Add(i, EmptyItem.m_ItemObj);
                nPageTotal = ((from r in m_ItemObjList where r.Value.gameObject.activeInHierarchy select r).Count() - 1) / 4 + 1;
                m_PageNum.text = nPageNow + " / " + nPageTotal;
                yield return new WaitForEndOfFrame();
            }
        }

        // Once the list and its padding are complete, tells the tutorial window, if one is open,
        // that item selection is ready.
        if (MainScreenEx.m_MainScreenEx.m_TutorialWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_TutorialWnd.SelectItem();
        }
    }

    private void UpdateOblationItem(DB_ITEM_DATA[] Oblations)
    {
        // Removes the padding slots first, so that only real entries are compared with the
        // player's items.
        if (ClearEmptyObj() == false)
            return;
        List<long> ListRemove = new List<long>();
        // Finds entries whose keys are no longer among the player's item data keys. Compose
        // entries among them are only hidden, so SetComposeData can reuse them, and all others are
        // destroyed.
        ListRemove = m_ItemObjList.Keys.ToList().Except(GData.PlayerParams.m_ItemDatas.Keys.ToList()).ToList();
        foreach (long keyOb in ListRemove)
        {
            if (m_ItemObjList[keyOb].m_ComposeItemData == null)
            {
                DestroyImmediate(m_ItemObjList[keyOb].gameObject);
                m_ItemObjList.Remove(keyOb);
            }
            else
            {
                m_ItemObjList[keyOb].gameObject.SetActive(false);
            }
        }
        // Walks the player's equipment. Entries already present are refreshed in place, and
        // missing ones are built from the ItemObj prefab at the end of the strip.
        foreach (KeyValuePair<long, uint> name in GData.PlayerParams.m_EquipDatas)
        {
            DB_ITEM_DATA _data = null;
            if (!GData.PlayerParams.m_ItemDatas.TryGetValue(name.Key, out _data))
                continue;

            _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(_data.uItemID);

            if (m_ItemObjList.ContainsKey(_data.lUniqID))
            {
                m_ItemObjList[_data.lUniqID].m_ItemDBData = _data;
                m_ItemObjList[_data.lUniqID].SetData(false, true);
                if (_data.lWhoEquipUniqID != 0)
                    m_ItemObjList[_data.lUniqID].m_SelectBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2525).pString;
                else
                {
                    m_ItemObjList[_data.lUniqID].m_SelectBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(532).pString;
                    // An unequipped item already in the oblation array is marked as selected, so
                    // earlier choices show again when the list reopens.
                    foreach (DB_ITEM_DATA tmp in Oblations)
                    {
                        if(_data.lUniqID == tmp.lUniqID)
                        {
                            m_ItemObjList[_data.lUniqID].SetSelect();
                        }
                    }

                }
                m_ItemObjList[_data.lUniqID].m_SelectItem = m_SelectItem;
                m_ItemObjList[_data.lUniqID].gameObject.SetActive(true);

            }
            else
            {
                ItemObj NewData = GData.dataLoadManager.LoadObject("ItemObj", "OOMGUI/EquipWnd/").GetComponent<ItemObj>();
                NewData.gameObject.transform.parent = m_ItemList.transform;
                NewData.gameObject.transform.localPosition = new Vector3(240 * m_ItemObjList.Count, 0, 0);
                NewData.m_Icon.SetIconEx(ItemData.pIconID, "itemicon", "OOMDATA/ICON/");
                NewData.m_ItemDBData = _data;
                // The name joins GetSortNum for the item ID with 10 minus the mold level. For
                // example, mold level 3 gives the suffix 7.
                NewData.name = (UIGridSp.GetSortNum((int)_data.uItemID) + "-" + (10 - _data.cMoldLv)).ToString();
                NewData.m_SelectBtn.SetActive(true);
                NewData.m_UseBtn.SetActive(false);
                NewData.m_Empty.SetActive(false);
                NewData.SetData(false, false);
                NewData.m_SelectItem = m_SelectItem;
                if (_data.lWhoEquipUniqID != 0)
                    NewData.m_SelectBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(152).pString;
                else
                    NewData.m_SelectBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(532).pString;
                m_ItemObjList.Add(_data.lUniqID, NewData);
            }
        }
        // Pads the visible entries to four per page, then regroups the strip and resets it to page
        // 1.
        CreateEmptyObj();
        RePosition();
        nPageTotal = ((from r in m_ItemObjList where r.Value.gameObject.activeInHierarchy select r).Count() - 1) / 4 + 1;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
    }

    private IEnumerator FirstSetItemList()
    {
        // Builds one entry for each Pandora row on the Compose tab, keyed by the row's first base
        // item ID.
        List<_PANDORA_> Pandora = _GAMEDATA_<uint, _PANDORA_>.FindAll(r => r.nTab == (int)_PANDORA_.MenuTab.Compose);
        foreach (_PANDORA_ tmp in Pandora)
        {
            // Closing the window stops this build part way; the entries it made are kept when it
            // runs again on the next opening.
            if (m_ItemObjList.ContainsKey(tmp.pBase[0]))
                continue;
            _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(tmp.pBase[0]);
            ItemObj NewObj = GData.dataLoadManager.LoadObject("ItemObj", "OOMGUI/EquipWnd/").GetComponent<ItemObj>();
            NewObj.gameObject.transform.parent = m_ItemList.transform;
            NewObj.gameObject.transform.localPosition = new Vector3(240 * m_ItemObjList.Count, 0, 0);
            NewObj.m_Icon.SetIconEx(ItemData.pIconID, "itemicon", "OOMDATA/ICON/");
            NewObj.m_ItemBorder.SetIcon("éĶ?į°ĨįąģåŪž-čŠäđē? ");
            NewObj.SetData(ItemData);
            NewObj.m_ComposeItemData = tmp;
            NewObj.m_SelectItem = m_SelectItem;
            NewObj.name = (UIGridSp.GetSortNum((int)tmp.pBase[0]) + "-" + (10 - 1)).ToString();
            NewObj.m_SelectBtn.SetActive(false);
            NewObj.m_UseBtn.SetActive(false);
            NewObj.m_Empty.SetActive(false);
            // A count line is shown only for items the player already has in the compose list.
            if (GData.PlayerParams.m_ComposeItemList.ContainsKey(tmp.pBase[0]))
            {
                NewObj.m_ItemNum.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2517).pString + GData.PlayerParams.m_ComposeItemList[tmp.pBase[0]];
            }
            // Created hidden, so the page count, which counts active entries only, ignores them
            // until SetComposeData shows them.
            NewObj.gameObject.SetActive(false);

            m_ItemObjList.Add(tmp.pBase[0], NewObj);
            nPageTotal = ((from r in m_ItemObjList where r.Value.gameObject.activeInHierarchy select r).Count() - 1) / 4 + 1;
            m_PageNum.text = nPageNow + " / " + nPageTotal;
            yield return new WaitForEndOfFrame();
        }

        // Clearing the flag before the call makes SetComposeData take its refresh branch, which
        // shows the entries just built and pads them.
        bFirstIni = false;
        SetComposeData();
    }

    public void SetComposeData()
    {
        // Until one build has run to its end, a call builds the compose entries. Later calls only
        // refresh their counts and visibility.
        if (bFirstIni)
        {
            StartCoroutine(FirstSetItemList());
        }
        else
        {
            // Shows every compose entry with a refreshed count and hides all other entries,
            // including equipment entries left by UpdateOblationItem.
            if (ClearEmptyObj())
                m_ItemObjList.ToList().ForEach(r =>
                {
                    if (r.Value.m_ComposeItemData != null)
                    {
                        if (GData.PlayerParams.m_ComposeItemList.ContainsKey(r.Value.m_ComposeItemData.uItemID))
                        {
                            r.Value.m_ItemNum.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2517).pString + GData.PlayerParams.m_ComposeItemList[r.Value.m_ComposeItemData.uItemID];
                        }
                        r.Value.gameObject.SetActive(true);
                    }
                    else
                        r.Value.gameObject.SetActive(false);
                });

            CreateEmptyObj();
        }
        // Also runs right after FirstSetItemList starts, while the list is still partly built. The
        // build calls SetComposeData again at its end, which repositions once more.
        RePosition();
    }

    private void RePosition()
    {
        // Lets the grid component rearrange the children, then returns the strip to page 1 and
        // recounts the visible pages.
        m_ItemList.GetComponent<UIGridSp>().Reposition(true);
        m_ItemList.transform.localPosition = new Vector3(-360, 40, -5);
        nPageNow = 1;
        nPageTotal = ((from r in m_ItemObjList where r.Value.gameObject.activeInHierarchy select r).Count() - 1) / 4 + 1;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
    }

    public void SetOblationData(DB_ITEM_DATA[] Oblations)
    {
        // Oblation mode hides the title and shows the decide button, which UpdateData had hidden
        // when the window was shown.
        m_TitleObj.SetActive(false);
        m_DecideBtn.SetActive(true);
        UpdateOblationItem(Oblations);
    }

    private void UpdateData()
    {
        UpdateUIData();
        m_DecideBtn.SetActive(false);
        m_ReturnBtn.SetActive(true);
        m_TitleObj.SetActive(true);
        // Clears the paging lock on each showing. Deactivating the GameObject stops a running
        // slide before it can clear the lock itself.
        bIsChang = false;
    }

    private void ChangePageRight()
    {
        // Moves only when no slide is running and a further page exists.
        if (!bIsChang && nPageNow < nPageTotal)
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

    private IEnumerator OnChangePageToRight()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        // One page is four slots of 240 units, so 960 units.
        float fAdd = 4 * 240;
        Vector3 NowPos = m_ItemList.transform.localPosition;
        while (Time.time - fStartTime < fEffectTime)
        {
            // Linear progress from 0 to 1 over 0.2 seconds. For example, after 0.1 seconds the
            // strip has moved 480 units.
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            m_ItemList.transform.localPosition = NowPos - new Vector3(fAdd * fFactor, 0, 0);
            yield return new WaitForEndOfFrame();
        }
        // Snaps to the exact end position, because the last frame of the loop usually stops short
        // of a factor of 1.
        m_ItemList.transform.localPosition = NowPos - new Vector3(fAdd, 0, 0);
        bIsChang = false;
        // The page number changes only after the slide ends, while bIsChang has kept any other
        // slide from starting.
        nPageNow++;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
        yield break;
    }
    private IEnumerator OnChangePageToLeft()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        float fAdd = 4 * 240;
        Vector3 NowPos = m_ItemList.transform.localPosition;
        while (Time.time - fStartTime < fEffectTime)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            m_ItemList.transform.localPosition = NowPos + new Vector3(fAdd * fFactor, 0, 0);
            yield return new WaitForEndOfFrame();
        }
        m_ItemList.transform.localPosition = NowPos + new Vector3(fAdd, 0, 0);
        bIsChang = false;
        nPageNow--;
        m_PageNum.text = nPageNow + " / " + nPageTotal;
        yield break;
    }

    public bool ClearEmptyObj()
    {
        // Removes keys 0 to 4, the range that the padding slots use, and destroys any object found
        // there. It always returns true.
        for (int i = 0; i <= 4; i++)
        {
            if (m_ItemObjList.ContainsKey(i))
            {
                DestroyImmediate(m_ItemObjList[i].gameObject);

            }
            m_ItemObjList.Remove(i);
        }
        return true;
    }

    public bool CreateEmptyObj()
    {
        // Counts active entries only, so hidden compose or equipment entries do not affect the
        // padding.
        if ((from r in m_ItemObjList where r.Value.gameObject.activeInHierarchy select r).Count() % 4 != 0 || (from r in m_ItemObjList where r.Value.gameObject.activeInHierarchy select r).Count() == 0)
        {
            int nAdd = (from r in m_ItemObjList where r.Value.gameObject.activeInHierarchy select r).Count() % 4;
            for (int i = 4; i > nAdd; i--)
            {
                // Replaces a padding slot that already holds the same key instead of adding a
                // duplicate key.
                if (m_ItemObjList.ContainsKey((int)i))
                {
                    if (m_ItemObjList[(int)i] != null)
                        DestroyImmediate(m_ItemObjList[(int)i].gameObject);
                    m_ItemObjList.Remove((int)i);
                }
                // The x position uses the total entry count, hidden entries included. RePosition
                // then regroups the strip.
                EmptyItem NewItem = new EmptyItem(m_ItemList.gameObject, new Vector3(240 * m_ItemObjList.Count, 0, 0));
                m_ItemObjList.Add((int)i, NewItem.m_ItemObj);
            }
        }
        return true;
    }
    public void ReturnBtn()
    {
        ObjShow(false);
    }

    private void DecideBtn(GameObject Obj)
    {
        // If the mold window's Pandora window is open, it is told to recompute with SetProb before
        // this window closes.
        if (MainScreenEx.m_MainScreenEx.m_MoldWnd != null && MainScreenEx.m_MainScreenEx.m_MoldWnd.m_PandoraWnd != null)
        {
            MainScreenEx.m_MainScreenEx.m_MoldWnd.m_PandoraWnd.SetProb();
        }
        ObjShow(false);
    }
}
