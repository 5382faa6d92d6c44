/*
 * Lists the player's usable items in pages of four, each with a use button, and pads the last page
 * with empty placeholders. The first show builds the list one item per frame in LoadItem, and
 * later shows update it in place through UpdateItemList. Paging slides m_ItemList by 960 units,
 * which is four 240-unit slots, and m_bIsChang blocks overlapping slides. Using an item posts
 * C2M_UseItem, except the name-change item, which opens the rename dialog. A set flag bit 4 is
 * cleared on each show.
 */
using System.Collections;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.NetworkTasks;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UseItemWnd : MonoBehaviour
{
    public GameObject m_ReturnBtn;
    /// <summary>
    /// One-based current page. It is reset to 1 on each show, together with the list position.
    /// </summary>
    private int m_nPageNow = 1;
    private int m_nPageTotal;
    public GameObject m_ChangeNameWnd;
    public UIInput m_ChangeName;
    public GameObject m_ChangeNameBtn;
    public GameObject m_ChangeNameExitBtn;
    public GameObject m_ItemList;
    public GameObject m_ItemList_Left;
    public GameObject m_ItemList_Right;
    public UILabel m_PageNum;
    public UILabel m_Gold;
    public UILabel m_FriendPoint;
    public UILabel m_StarPoint;
    public UILabel m_AP;
    /// <summary>
    /// Holds real entries by unique ID and placeholders by keys 1 to 4, so real unique IDs are
    /// expected to fall outside 0 to 4.
    /// </summary>
    private Dictionary<long, ItemObj> m_ItemObjList = new Dictionary<long, ItemObj>();
    /// <summary>
    /// True while a page slide runs. The page-change methods ignore requests until the slide clears
    /// it.
    /// </summary>
    private bool m_bIsChang;
    private bool m_bInit;
    private bool m_bShow;
    public ResultWnd m_ResultWnd;
    /// <summary>
    /// True until LoadItem finishes a full pass. While it is set, UpdateData rebuilds the list
    /// instead of updating it.
    /// </summary>
    private bool m_bFirstIni = true;

    public void UpdateUIData()
    {
        this.m_Gold.text = GData.PlayerParams.m_SelfData.nGold.ToString();
        this.m_FriendPoint.text = GData.PlayerParams.m_SelfData.nFriendPoint.ToString();
        this.m_StarPoint.text = GData.PlayerParams.GetPoints().ToString();
        // GetAndSetNowAp is called even when the AP label is hidden, as it is in the JP versions,
        // but the label is written only when it is visible.
        int num = GData.PlayerParams.GetAndSetNowAp();
        if (this.m_AP.gameObject.activeInHierarchy)
        {
            this.m_AP.text = num.ToString();
        }
    }

    public void ObjShow()
    {
        this.ObjShow(!this.m_bShow);
    }

    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            base.gameObject.SetActive(true);
            this.m_bShow = true;
            this.Init();
            this.UpdateData();
            this.UpdateFlag();
        }
        else
        {
            base.gameObject.SetActive(false);
            this.m_bShow = false;
        }
    }

    private void Init()
    {
        if (this.m_bInit)
        {
            return;
        }
        // The result window is shown once here before its buttons are wired. UpdateData hides it
        // again right after Init.
        this.m_ResultWnd.ObjShow(true);
        // These handlers are assigned with =, which replaces any handler already on the buttons.
        UIEventListener.Get(this.m_ResultWnd.m_CloseBtn).onClick = new UIEventListener.VoidDelegate(this.CloseResultWnd);
        UIEventListener.Get(this.m_ResultWnd.m_RetriveBtn).onClick = new UIEventListener.VoidDelegate(this.CloseResultWnd);
        UIEventListener.Get(this.m_ChangeNameBtn).onClick = new UIEventListener.VoidDelegate(this.SendChangeName);
        UIEventListener.Get(this.m_ChangeNameExitBtn).onClick = new UIEventListener.VoidDelegate(this.CloseChangeName);
        // JP versions use a larger return button from the JP atlas at a fixed position and scale,
        // and hide the AP display.
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            this.m_ReturnBtn.GetComponent<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui", "OOMDATA/ALLINONE");
            this.m_ReturnBtn.transform.localPosition = new Vector3(435f, 290f, -8f);
            this.m_ReturnBtn.transform.localScale = new Vector3(90f, 60f, 1f);
            this.m_AP.gameObject.transform.parent.gameObject.SetActive(false);
        }
        this.m_bInit = true;
    }

    private void UpdateData()
    {
        // Every show starts on page 1, and the list is moved back to its page-1 position below.
        this.m_nPageNow = 1;
        // The first show does a full rebuild and currency refresh. Later shows reconcile the
        // existing entries with the current inventory.
        if (!this.m_bFirstIni)
        {
            this.UpdateItemList(GData.PlayerParams.GetItemDataArray());
        }
        else
        {
            this.UpdateUIData();
            this.SetUseItemData();
        }
        // Cleared after the rebuild because SetUseItemData stops all coroutines, which can cut off
        // a slide before the slide resets this flag.
        this.m_bIsChang = false;
        this.m_ItemList.transform.localPosition = new Vector3(-360f, 40f, -5f);
        this.m_ResultWnd.ObjShow(false);
    }

    private void OpenChangeName()
    {
        this.m_ChangeName.text = string.Empty;
        this.m_ChangeNameWnd.gameObject.SetActive(true);
    }

    private void CloseChangeName(GameObject Obj)
    {
        this.m_ChangeNameWnd.gameObject.SetActive(false);
    }

    private void SendChangeName(GameObject Obj)
    {
        // The dialog is not closed here; the exit button's CloseChangeName hides it.
        NetworkTask.PostPacket(new C2M_ChangeName
        {
            pName = this.m_ChangeName.text,
            login_id = GData.m_lLoginID
        });
    }

    private void ChangePageRight()
    {
        // Slides right only when no slide is running and a later page exists.
        if (!this.m_bIsChang && this.m_nPageNow < this.m_nPageTotal)
        {
            this.m_bIsChang = true;
            base.StartCoroutine(this.OnChangePageToRight());
        }
    }

    private void ChangePageLeft()
    {
        if (!this.m_bIsChang && this.m_nPageNow > 1)
        {
            this.m_bIsChang = true;
            base.StartCoroutine(this.OnChangePageToLeft());
        }
    }

    private void SetUseItemData()
    {
        // Stops any running LoadItem or page slide before the objects they create or move are
        // destroyed.
        base.StopAllCoroutines();
        foreach (ItemObj current in this.m_ItemObjList.Values)
        {
            UnityEngine.Object.DestroyImmediate(current.gameObject);
        }
        this.m_ItemObjList.Clear();
        // With the list empty this is (0 − 1) / 4 + 1. Integer division truncates −1/4 to 0, which
        // gives one page.
        this.m_nPageTotal = (this.m_ItemObjList.Count - 1) / 4 + 1;
        base.StartCoroutine(this.LoadItem());
    }

    private IEnumerator LoadItem()
    {
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(null, null, Loading.LoadingType.SimpleLoading, false);
        // Creates one entry per frame and updates the page count after each one, so the page label
        // grows as items appear.
        foreach (DB_ITEM_DATA ItemDBData in GData.PlayerParams.m_ItemDatas.Values)
        {
            _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(ItemDBData.uItemID);
            // An item with no static data stops the load. Loading closes, no placeholders are
            // added and m_bFirstIni stays true, so the next show rebuilds again.
            if (ItemData == null)
            {
                MainScreenEx.m_MainScreenEx.CloseLoading(null);
                yield break;
            }
            if (this.UseItemShowCheck(ItemData.Type))
            {
                this.CreateItemObjByUseItem(ItemData, ItemDBData);
                this.SetPage();
                yield return new WaitForEndOfFrame();
            }
        }
        // After padding, the page is stepped back if the current page no longer exists.
        this.CreateEmptyObj();
        this.SetPage();
        if (this.m_nPageNow > this.m_nPageTotal)
        {
            this.ChangePageLeft();
        }
        this.m_bFirstIni = false;
        MainScreenEx.m_MainScreenEx.CloseLoading(null);
        yield break;
    }

    private void CreateItemObjByUseItem(_ITEMOOM_ ItemData, DB_ITEM_DATA ItemDBData)
    {
        // Each slot sits at 240 × the current count, so the fifth entry lands at 960, the first
        // slot of page two.
        Item item = new Item(this.m_ItemList.gameObject, new Vector3((float)(240 * this.m_ItemObjList.Count), 0f, 0f), ItemData, ItemDBData);
        item.m_ItemObj.m_SelectBtn.SetActive(false);
        item.m_ItemObj.m_UseBtn.SetActive(true);
        item.m_ItemObj.m_Empty.SetActive(false);
        item.m_ItemObj.m_UseItem = new ItemObj.UseItemAction(this.UseItem);
        // Dictionary.Add throws on a duplicate key, so UpdateItemList checks ContainsKey before
        // calling here.
        this.m_ItemObjList.Add(ItemDBData.lUniqID, item.m_ItemObj);
    }

    private void SetPage()
    {
        // Placeholders are counted too. After padding the count is a multiple of four, so six
        // items plus two placeholders make eight entries and two pages.
        this.m_nPageTotal = (this.m_ItemObjList.Count - 1) / 4 + 1;
        this.m_PageNum.text = this.m_nPageNow + " / " + this.m_nPageTotal;
        // The arrows are hidden when everything fits on one page.
        if (this.m_nPageTotal < 2)
        {
            this.m_ItemList_Left.SetActive(false);
            this.m_ItemList_Right.SetActive(false);
        }
        else
        {
            this.m_ItemList_Left.SetActive(true);
            this.m_ItemList_Right.SetActive(true);
        }
    }

    /// <summary>
    /// Hides equipment, inlay arrows, inlay stones, both key choice types and compose items. Every
    /// other type is listed.
    /// </summary>
    private bool UseItemShowCheck(_ITEMOOM_.ItemType Type)
    {
        if (Type == _ITEMOOM_.ItemType.EQUIP)
        {
            return false;
        }
        if (Type == _ITEMOOM_.ItemType.INLAY_ARROWS)
        {
            return false;
        }
        if (Type == _ITEMOOM_.ItemType.INLAYSTONE)
        {
            return false;
        }
        if (Type == _ITEMOOM_.ItemType.KEY_CHOICE_P)
        {
            return false;
        }
        if (Type == _ITEMOOM_.ItemType.KEY_CHOICE_R)
        {
            return false;
        }
        if (Type == _ITEMOOM_.ItemType.COMPOSE)
        {
            return false;
        }
        return true;
    }

    private void UseItem(DB_ITEM_DATA ItemData)
    {
        // Ignores a click on an item that is no longer in the inventory.
        if (!GData.PlayerParams.m_ItemDatas.ContainsKey(ItemData.lUniqID))
        {
            return;
        }
        // The name-change item is not sent for use; it opens the rename dialog instead.
        if (ItemData.uItemID == SVR_DEFINE.CHANGE_NAME_ID)
        {
            this.OpenChangeName();
            return;
        }
        C2M_UseItem c2M_UseItem = new C2M_UseItem();
        c2M_UseItem.lItemID = ItemData.lUniqID;
        c2M_UseItem.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(c2M_UseItem, null, Loading.LoadingType.SimpleLoading, false);
    }

    private IEnumerator OnChangePageToRight()
    {
        // Moves the list left linearly over 0.2 seconds and then snaps to exactly 960 units, so
        // uneven frame timing leaves no drift. The page number changes only after the slide ends.
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        float fAdd = 960f;
        Vector3 NowPos = this.m_ItemList.transform.localPosition;
        while (Time.time - fStartTime < fEffectTime)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            this.m_ItemList.transform.localPosition = NowPos - new Vector3(fAdd * fFactor, 0f, 0f);
            yield return new WaitForEndOfFrame();
        }
        this.m_ItemList.transform.localPosition = NowPos - new Vector3(fAdd, 0f, 0f);
        this.m_bIsChang = false;
        this.m_nPageNow++;
        this.m_PageNum.text = this.m_nPageNow + " / " + this.m_nPageTotal;
        yield break;
    }

    private IEnumerator OnChangePageToLeft()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        float fAdd = 960f;
        Vector3 NowPos = this.m_ItemList.transform.localPosition;
        while (Time.time - fStartTime < fEffectTime)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            this.m_ItemList.transform.localPosition = NowPos + new Vector3(fAdd * fFactor, 0f, 0f);
            yield return new WaitForEndOfFrame();
        }
        this.m_ItemList.transform.localPosition = NowPos + new Vector3(fAdd, 0f, 0f);
        this.m_bIsChang = false;
        this.m_nPageNow--;
        this.m_PageNum.text = this.m_nPageNow + " / " + this.m_nPageTotal;
        // If the list shrank by more than one page, keeps stepping left until the current page
        // exists.
        if (this.m_nPageNow > this.m_nPageTotal)
        {
            this.ChangePageLeft();
        }
        yield break;
    }

    private void ReturnBtn()
    {
        MainScreenEx.m_MainScreenEx.OpenMainScreen();
    }

    public void UpdateItemList(DB_ITEM_DATA[] ItemDatas)
    {
        // ClearEmptyObj always returns true. It removes the placeholders first, so Count holds
        // only real entries when new ones are positioned and the removal pass below never meets a
        // placeholder key.
        if (this.ClearEmptyObj())
        {
            DB_ITEM_DATA[] array = ItemDatas;
            for (int i = 0; i < array.Length; i++)
            {
                DB_ITEM_DATA dB_ITEM_DATA = array[i];
                _ITEMOOM_ data = _GAMEDATA_<uint, _ITEMOOM_>.GetData(dB_ITEM_DATA.uItemID);
                if (data != null)
                {
                    if (this.UseItemShowCheck(data.Type))
                    {
                        if (this.m_ItemObjList.ContainsKey(dB_ITEM_DATA.lUniqID))
                        {
                            // An entry whose count fell below 1 is destroyed. A new entry is
                            // created only for a count of at least 1.
                            if (dB_ITEM_DATA.uNum < 1u)
                            {
                                UnityEngine.Object.DestroyImmediate(this.m_ItemObjList[dB_ITEM_DATA.lUniqID].gameObject);
                                this.m_ItemObjList.Remove(dB_ITEM_DATA.lUniqID);
                            }
                            else
                            {
                                this.m_ItemObjList[dB_ITEM_DATA.lUniqID].m_ItemDBData = dB_ITEM_DATA;
                                this.m_ItemObjList[dB_ITEM_DATA.lUniqID].SetData(true, false);
                            }
                        }
                        else if (dB_ITEM_DATA.uNum >= 1u)
                        {
                            this.CreateItemObjByUseItem(data, dB_ITEM_DATA);
                        }
                    }
                }
            }
            List<long> source = new List<long>();
            // Removes entries whose unique ID is no longer in the inventory at all, including
            // items missing from the passed array.
            source = this.m_ItemObjList.Keys.ToList<long>().Except<long>(GData.PlayerParams.m_ItemDatas.Keys.ToList<long>()).ToList<long>();
            foreach (long current in source)
            {
                UnityEngine.Object.DestroyImmediate(this.m_ItemObjList[current].gameObject);
                this.m_ItemObjList.Remove(current);
            }
            // Asks the grid to lay its children out again after entries were destroyed or added.
            this.m_ItemList.GetComponent<UIGridSp>().Reposition(true);
            this.CreateEmptyObj();
            this.SetPage();
            // The list may now have fewer pages, so the view steps back from a page that no longer
            // exists.
            if (this.m_nPageNow > this.m_nPageTotal)
            {
                this.ChangePageLeft();
            }
            this.UpdateUIData();
            this.m_bIsChang = false;
        }
    }

    private bool ClearEmptyObj()
    {
        // Covers keys 0 to 4 inclusive. Remove on an absent key does nothing, so this works
        // whether or not placeholders exist.
        for (int i = 0; i <= 4; i++)
        {
            if (this.m_ItemObjList.ContainsKey((long)i))
            {
                UnityEngine.Object.DestroyImmediate(this.m_ItemObjList[(long)i].gameObject);
            }
            this.m_ItemObjList.Remove((long)i);
        }
        return true;
    }

    private bool CreateEmptyObj()
    {
        // Pads to the next multiple of four, or to four slots when the list is empty. With six
        // entries num is 2, so keys 4 and 3 get placeholders at x 1440 and 1680.
        if (this.m_ItemObjList.Count % 4 != 0 || this.m_ItemObjList.Count == 0)
        {
            int num = this.m_ItemObjList.Count % 4;
            for (int i = 4; i > num; i--)
            {
                if (this.m_ItemObjList.ContainsKey((long)i))
                {
                    if (this.m_ItemObjList[(long)i] != null)
                    {
                        UnityEngine.Object.DestroyImmediate(this.m_ItemObjList[(long)i].gameObject);
                    }
                    this.m_ItemObjList.Remove((long)i);
                }
                EmptyItem emptyItem = new EmptyItem(this.m_ItemList.gameObject, new Vector3((float)(240 * this.m_ItemObjList.Count), 0f, 0f));
                this.m_ItemObjList.Add((long)i, emptyItem.m_ItemObj);
            }
        }
        return true;
    }

    private void CloseResultWnd(GameObject obj)
    {
        this.m_ResultWnd.ObjShow(false);
    }

    public void ShowResultByHero(uint[] HeroDatas)
    {
        // Each ShowResultBy method hands the IDs to the result window and plays the open-box
        // sound.
        this.m_ResultWnd.SetHero(HeroDatas);
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SND_QUEST_OPEN_BOX);
    }

    public void ShowResultByItem(uint[] ItemDatas)
    {
        this.m_ResultWnd.SetItem(ItemDatas);
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SND_QUEST_OPEN_BOX);
    }

    public void ShowResultByRune(uint[] ItemDatas)
    {
        this.m_ResultWnd.SetRune(ItemDatas);
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SND_QUEST_OPEN_BOX);
    }

    private void UpdateFlag()
    {
        // When the bit with value 4 is set in the player flags, the server is asked to delete it
        // and the local copy is cleared through TransData.DelFlag.
        if ((GData.PlayerParams.m_SelfData.uFlag & 4u) != 0u)
        {
            NetworkTask.PostPacket(new C2M_ModifyFlag
            {
                del = 4u,
                add = 0u,
                login_id = GData.m_lLoginID
            });
            TransData.DelFlag(4u, ref GData.PlayerParams.m_SelfData.uFlag);
        }
    }
}
