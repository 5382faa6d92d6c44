/*
 * Runs a compose window: the player picks a recipe item, offers up to four owned items to raise
 * its success chance, sends the request, and then sees a box-opening animation before the result.
 * Every choice goes through one shared SelectItemWnd, whose callback is switched between
 * SelectComposeItem and SelectOblation. Chosen sacrifices are kept in m_Oblations, keyed by unique
 * ID, and SetProb copies them into the four ItemOblation slots. SendComposeData builds its packet
 * from those slots. The reveal runs through BoxShow, OnShow and the Show coroutine, whose fade
 * tween calls UnShine and then OpenResult by name; OpenResult reads the background sprite that
 * SetResult chose.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.NetworkTasks;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using System.Linq;

public class PandoraWnd : MonoBehaviour
{
    public UISprite m_BoxShow,m_BoxTalk;
    public TweenScaleEx m_SetItemArea;
    public TweenPositionEx m_BoxUp;
    public SelectItemWnd m_SelectItemWnd;
    public UISprite m_GemShine;
    public GameObject m_Box;
    public TweenAlpha m_AllShine;
    public GameObject m_ResultWnd;
    public UILabel m_BoxTalkLabel;
    public GameObject m_SelectItemCollider;

    public UILabel m_ItemName;
    public UISprite m_ItemRankBox,m_Icon;
    /// <summary>
    /// The recipe currently chosen; null means none, and SetProb does nothing while it is null.
    /// </summary>
    public _PANDORA_ m_ComposeData;
    /// <summary>
    /// The slot widgets; SetProb indexes 0 to 3, so at least four must be assigned.
    /// </summary>
    public List<ItemOblation> m_ItemOblations = new List<ItemOblation>();
    /// <summary>
    /// Chosen sacrifices keyed by lUniqID; the key makes a second pick of the same item a deselect,
    /// and SelectOblation caps the count at four.
    /// </summary>
    public Dictionary<long, DB_ITEM_DATA> m_Oblations = new Dictionary<long, DB_ITEM_DATA>();
    public UILabel m_Prob;
    /// <summary>
    /// Probability label colours for when the sacrifices add no bonus and when they add some.
    /// </summary>
    public Color m_ZeroColor, m_NonZeroColor;

    public GameObject m_BoxTalkWndBodyIcon;

    public GameObject m_ResultItem;
    public UISprite m_ResultShow;
    public UILabel m_ResultComment;
    public UILabel m_ResultItemName;
    public UISprite m_ResultItemRankBox, m_ResultItemIcon;

    /// <summary>
    /// String IDs for the idle dialogue, rotated by PandoraTalk so each click shows the next line.
    /// </summary>
    public List<uint> m_PandoraTalkID = new List<uint>();


    /// <summary>
    /// Set once Init has run, so the selector is loaded and the click handlers are added only on
    /// the first show.
    /// </summary>
    bool m_bInit;
    bool m_bShow;

    public GameObject m_PandoraTalk;

    /// <summary>
    /// The equipped item waiting on the unequip confirmation; it is kept from SelectOblation
    /// through UnloadEquip to EndUnloadEquip.
    /// </summary>
    public DB_ITEM_DATA m_UnloadEquipUse;

    /// <summary>
    /// Overlay switched on by SendComposeData and switched off by the empty-send return,
    /// ContinueCompose and SelectOther.
    /// </summary>
    public GameObject m_BoxShowAniPlaying; 

	void Start ()
    {
	}

	void Update ()
    {
	}
    public void ObjShow()
    {
        // Toggles using the tracked m_bShow flag rather than the object's active state.
        ObjShow(!m_bShow);
    }

    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            gameObject.SetActive(true);
            m_bShow = true;
            // Init must come before UpdateData, because UpdateData uses m_SelectItemWnd, which
            // Init loads.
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
        if (m_bInit)
            return;

        // Loads the selector prefab and parents it under this window at local z -800.
        m_SelectItemWnd = GData.dataLoadManager.LoadObject("SelectItemWnd", "OOMGUI/EquipWnd/").GetComponent<SelectItemWnd>();
        m_SelectItemWnd.transform.parent = transform;
        m_SelectItemWnd.transform.localPosition = new Vector3(0, 0, -800);

        NGUITools.SetActive(m_SelectItemWnd.gameObject, true);

        foreach (var oblation in m_ItemOblations)
        {
            // The handlers are added with +=, and the m_bInit guard stops repeated shows from
            // stacking duplicates; the talk button below is assigned with = instead.
            UIEventListener.Get(oblation.gameObject).onClick += SetOblation;
        }

        UIEventListener.Get(m_PandoraTalk).onClick = PandoraTalk;

        m_BoxTalkWndBodyIcon.GetComponent<UISprite>().SetIconEx("4f", "heroface01", "OOMDATA/ROLE/");

        m_bInit = true;
        
    }
    void PandoraTalk(GameObject Obj)
    {
        // Shows the text for the front ID, then moves that ID to the back; with 2510, 2511 and
        // 2512, clicks show them in that order and wrap around. The list must not be empty, which
        // ReSetPandoraTalkID ensures.
        m_BoxTalkLabel.text = _GAMEDATA_<_STRINGDATA_>.GetData(m_PandoraTalkID[0]).pString;

        m_PandoraTalkID.Add(m_PandoraTalkID[0]);
        m_PandoraTalkID.RemoveAt(0);     
    }
    void ReSetPandoraTalkID()
    {
        m_PandoraTalkID.Clear();
        m_PandoraTalkID.Add(2510);
        m_PandoraTalkID.Add(2511);
        m_PandoraTalkID.Add(2512);
        // Also re-enables the talk button that SetProb, OpenBox and SelectComposeItem hide.
        m_PandoraTalk.SetActive(true);
    }
    void SetOblation(GameObject Obj)
    {
        // Points the shared selector's callback at SelectOblation before opening it, then passes
        // in the current picks.
        m_SelectItemWnd.m_SelectItem = SelectOblation;
        m_SelectItemWnd.ObjShow(true);
        m_SelectItemWnd.SetOblationData(m_Oblations.Values.ToArray());
    }

    void UnloadEquip()
    {
        var sendPacket = new C2M_UnloadEquip();
        sendPacket.login_id = GData.m_lLoginID;
        // Sends the unequip request through the loading overlay; m_UnloadEquipUse stays set for
        // EndUnloadEquip.
        sendPacket.lEquipID = m_UnloadEquipUse.lUniqID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(sendPacket);

    }

    public void EndUnloadEquip()
    {
        // Replaces the selector entry's data with the player's current copy of the item and
        // redraws it, then drops the held reference; m_UnloadEquipUse must be set.
        if (m_SelectItemWnd.m_ItemObjList.ContainsKey(m_UnloadEquipUse.lUniqID))
        {
            m_SelectItemWnd.m_ItemObjList[m_UnloadEquipUse.lUniqID].m_ItemDBData = GData.PlayerParams.m_ItemDatas[m_UnloadEquipUse.lUniqID];
            m_SelectItemWnd.m_ItemObjList[m_UnloadEquipUse.lUniqID].SetData(false, false);
        }
        m_UnloadEquipUse = null;
    }

    void SelectOblation(object Obj)
    {
        var itemData = Obj as DB_ITEM_DATA;
        // An equipped item (non-zero lWhoEquipUniqID) is not added; it is remembered instead, and
        // a confirm tip offers UnloadEquip.
        if (0 != itemData.lWhoEquipUniqID)
        {
            m_UnloadEquipUse = itemData;
            var msg = string.Format(_GAMEDATA_<_STRINGDATA_>.GetData(2526).pString);
            Tip tip = new Tip(TipWnd.TipType.CHOOSE, msg, UnloadEquip);
            return;
        }

        // Picking an item that is already chosen deselects it; otherwise it is added only while
        // fewer than four are chosen.
        if (m_Oblations.ContainsKey(itemData.lUniqID))
        {
            m_SelectItemWnd.m_ItemObjList[itemData.lUniqID].CancelSelect();
            m_Oblations.Remove(itemData.lUniqID);
        }
        else
        {
            if (m_Oblations.Count < 4)
            {
                m_SelectItemWnd.m_ItemObjList[itemData.lUniqID].SetSelect();
                m_Oblations.Add(itemData.lUniqID, itemData);
            }
            else
            {
                //鎮血丹只能放入4個道具，畫面上無法在顯示更多。
                Tip tip = new Tip(TipWnd.TipType.TIP, _GAMEDATA_<_STRINGDATA_>.GetData(2515).pString);
            }
        }
    }

    public void SetProb()
    {
        if (null == m_ComposeData)
            return;

        // Sums the per-rank bonus of each slotted item; OBLATION_PROB is indexed by rank minus
        // one.
        int addProb = 0;
        for (int i = 0; i < 4; i++)
        {
            // Slots past the number of picks are emptied, so removing a pick shifts the later ones
            // down; filled slots follow the dictionary's enumeration order.
            if (i >= m_Oblations.Count)
                m_ItemOblations[i].m_ItemOblation = null;
            else
            {
                m_ItemOblations[i].m_ItemOblation = m_Oblations.Values.ElementAt(i);
                var itemData = _ITEMOOM_.GetData(m_ItemOblations[i].m_ItemOblation.uItemID);
                if (null != itemData)
                    addProb += SVR_DEFINE.OBLATION_PROB[itemData.cRank-1];
            }

            m_ItemOblations[i].SetData();
            
        }
            // The shown chance is addProb times the recipe's fProb over 100: picks worth 30 with
            // fProb 50 show 15.
            m_Prob.text = string.Format(_STRINGDATA_.GetString(2506),(addProb*m_ComposeData.fProb/100).ToString());

        m_PandoraTalk.SetActive(false);

        // Any bonus starts the gem animation; no bonus stops it and hides the gem and its
        // collider.
        if (0 != addProb)
        {
            m_Prob.color = m_NonZeroColor;
            m_BoxTalkLabel.text = _GAMEDATA_<_STRINGDATA_>.GetData(2514).pString;
            GemShine();
        }
        else
        {
            m_Prob.color = m_ZeroColor;
            // Stopped by name because Shine is started by name, and Unity's string StopCoroutine
            // only stops coroutines started that way.
            StopCoroutine("Shine");
            m_GemShine.GetComponent<BoxCollider>().enabled = false;
            m_GemShine.alpha = 0;

            m_BoxTalkLabel.text = _GAMEDATA_<_STRINGDATA_>.GetData(2513).pString;
        }
        

    }

    public void SelectComposeItem(object Obj)
    {
        // Resets the chance label, the dialogue and the slot display; m_Oblations itself is not
        // touched here.
        m_Prob.text = string.Format(_STRINGDATA_.GetString(2506), 0);
        m_BoxTalkLabel.text = _GAMEDATA_<_STRINGDATA_>.GetData(2513).pString;
        m_PandoraTalk.SetActive(false);
        m_Prob.color = m_ZeroColor;

        foreach (var item in m_ItemOblations)
        {
            item.m_ItemOblation = null;
            item.SetData();
        }

        // Obj is cast to _PANDORA_; its uItemID gives the item whose name, frame and icon are
        // shown.
        m_ComposeData = Obj as _PANDORA_;
        var itemData = _ITEMOOM_.GetData(m_ComposeData.uItemID);
        m_ItemName.text = itemData.pName;
        m_ItemRankBox.spriteName = "ItemBox" + (SVR_DEFINE.RANK)itemData.cRank;
        m_ItemRankBox.gameObject.SetActive(true);
        m_Icon.gameObject.SetActive(true);
        m_Icon.SetIconEx(itemData.pIconID, "itemicon", "OOMDATA/ICON/");
        m_SelectItemWnd.ObjShow(false);
        OpenBox();
    }

    public void UpdateData()
    {

        // Clears each pick's highlight in the selector before the dictionary is emptied, looping
        // over a snapshot of the values.
        foreach ( var oblation in m_Oblations.Values.ToArray())
            m_SelectItemWnd.m_ItemObjList[oblation.lUniqID].CancelSelect();

        m_Oblations.Clear();

        m_ComposeData = null;
        
        m_AllShine.alpha = 0;
        
        StopCoroutine("Shine");
        StopCoroutine("Show");
        m_Prob.color = m_ZeroColor;

        // Refills the dialogue queue; PandoraTalk then shows the first line and rotates it.
        ReSetPandoraTalkID();

        PandoraTalk(gameObject);

        // Stops both tweens and snaps them back to their from values, further down.
        m_BoxUp.Stop();
        m_SetItemArea.Stop();

        m_AllShine.enabled = false;
        m_Box.SetActive(true);
        m_ResultWnd.SetActive(false);
        m_BoxTalk.gameObject.SetActive(false);
        m_BoxShow.gameObject.SetActive(false);
        m_GemShine.GetComponent<BoxCollider>().enabled = false;
        m_GemShine.alpha = 0;
        // Clears the function name that BoxShow sets to OnShow.
        m_BoxUp.m_functionName = "";
        m_BoxUp.m_target = gameObject;
        m_BoxUp.transform.localPosition = m_BoxUp.m_from;
        m_SetItemArea.transform.localScale = m_SetItemArea.m_from;

        m_SelectItemWnd.gameObject.SetActive(false);

        ClearComposeItem();
    }

    public void ClearComposeItem()
    {
        m_Icon.gameObject.SetActive(false);
        m_ItemRankBox.gameObject.SetActive(false);
        m_ItemName.text = "";
        m_ComposeData = null;
    }

    public void OpenBox()
    {
        m_BoxTalkLabel.text = _GAMEDATA_<_STRINGDATA_>.GetData(2513).pString;
        m_PandoraTalk.SetActive(false);
        m_BoxUp.m_target = gameObject;
        // Plays both tweens forward from the from values that UpdateData or SelectOther set.
        m_SetItemArea.Play(true);
        m_BoxUp.Play(true);
    }

    public void GemShine()
    {
        // Restarting rather than only starting keeps two Shine loops from running at once.
        StopCoroutine("Shine");
        StartCoroutine("Shine");
        m_BoxUp.m_functionName = "";
    }
    public IEnumerator Shine()
    {
        m_GemShine.GetComponent<BoxCollider>().enabled = true;
        // A three-step cycle every 0.2 s: show Gem1, switch to Gem2, then hide; one loop takes 0.6
        // s and repeats until stopped by name.
        while (true)
        {
            if (0 == m_GemShine.alpha)
            {
                m_GemShine.alpha = 1;
                m_GemShine.spriteName = "Gem1";
            }
            else if (m_GemShine.spriteName == "Gem1")
                m_GemShine.spriteName = "Gem2";
            else if (m_GemShine.spriteName == "Gem2")
                m_GemShine.alpha = 0;

            yield return new WaitForSeconds(0.2f);
        }
    }
    public void OpenSelectComposeItem()
    {
        // Clears the recipe, points the selector at SelectComposeItem and lists the compose
        // choices, then empties the slots and the picks.
        m_ComposeData = null;
        m_SelectItemWnd.m_SelectItem = SelectComposeItem;
        m_SelectItemWnd.ObjShow(true);

        m_SelectItemWnd.SetComposeData();

        foreach (var item in m_ItemOblations)
        {
            item.m_ItemOblation = null;
            item.SetData();
        }

        foreach (var oblation in m_Oblations.Values.ToArray())
            m_SelectItemWnd.m_ItemObjList[oblation.lUniqID].CancelSelect();

        m_Oblations.Clear();
    }

    public void ReturnBtn()
    {
        MainScreenEx.m_MainScreenEx.OpenMainScreen();
    }

    public void SendComposeData()
    {
        // The busy overlay turns on before the checks below, and a send with no sacrifices hides
        // it again before returning.
        BoxAniPlaying();
        C2M_ComposeItem compose = new C2M_ComposeItem();

        // A recipe must be chosen; its id becomes the compose ID.
        compose.uComposeID = m_ComposeData.id;
        compose.login_id = GData.m_lLoginID;
        List<long> uniqIDs = new List<long>();
        // IDs come from the slots SetProb filled, not from m_Oblations, so picks made after the
        // last SetProb call are not sent.
        foreach (var item in m_ItemOblations)
        {
            if (null != item.m_ItemOblation)
                uniqIDs.Add(item.m_ItemOblation.lUniqID);
        }
        // With no sacrifice nothing is sent.
        if (0 == uniqIDs.Count)
        {
            BoxAniStop();
            return;
        }

        compose.lOblationID = uniqIDs.ToArray();

        NetworkTask.PostPacket(compose);
    }

    public void BoxShow()
    {
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_OPEN_BOX);
        m_GemShine.GetComponent<BoxCollider>().enabled = false;
        
        // Stores OnShow as the tween's function name, with this object as target set elsewhere,
        // and plays both tweens in reverse.
        m_BoxUp.m_functionName = "OnShow";
        m_BoxUp.Play(false);
        m_SetItemArea.Play(false);

    }

    public void SetResult(bool bSuccess,bool bBigSuccess,DB_ITEM_DATA GetItemData)
    {
        // Only the dictionary is cleared; the slot widgets keep showing the items that were
        // sacrificed.
        m_Oblations.Clear();
        if (bSuccess)
        {
            m_ResultItem.SetActive(true);
            var itemData = _ITEMOOM_.GetData(GetItemData.uItemID);
            m_ResultItemRankBox.spriteName = "ItemBox" + (SVR_DEFINE.RANK)itemData.cRank;
            m_ResultItemIcon.SetIconEx(itemData.pIconID, "itemicon", "OOMDATA/ICON/");
            m_ResultComment.text = _GAMEDATA_<_STRINGDATA_>.GetData(2507).pString;
            if (bBigSuccess)
            {
                m_ResultShow.spriteName = "BigSuccessBg";
                // A big success labels the item name with X2.
                m_ResultItemName.text = itemData.pName + " X2";
            }
            else
            {
                m_ResultShow.spriteName = "SuccessBg";
                m_ResultItemName.text = itemData.pName;
            }

        }
        else
        {
            m_ResultItem.SetActive(false);
            // The FailBg sprite name also tells OpenResult which sound to play.
            m_ResultShow.spriteName = "FailBg";
            m_ResultComment.text = _GAMEDATA_<_STRINGDATA_>.GetData(2508).pString;
        }
    }

    void OnShow()
    {
        // Flattens the item area to zero height and returns the box to its start position before
        // hiding it for the Show frames.
        m_SetItemArea.transform.localScale = new Vector3(m_SetItemArea.transform.localScale.x, 0, m_SetItemArea.transform.localScale.z);
        m_BoxUp.transform.localPosition = m_BoxUp.m_from;
        StopCoroutine("Shine");
        m_GemShine.alpha = 0;
        m_Box.SetActive(false);
        m_BoxUp.m_functionName = "";

        StopCoroutine("Show");
        StartCoroutine("Show");
    }

    IEnumerator Show()
    {
        m_BoxShow.gameObject.SetActive(true);

        // Frames at 0.075 s each: Show1 to Show6, then Show3 to Show6 mirrored by a 180 degree Y
        // turn, then Show7 to Show12; 16 frames, or 1.2 s in all.
        for (int i = 1; i < 7; ++i)
        {

            m_BoxShow.spriteName = "Show" + i;
            yield return new WaitForSeconds(0.075f);
        }
        m_BoxShow.transform.eulerAngles = new Vector3(0, 180, 0);
        for (int i = 3; i < 7; ++i)
        {

            m_BoxShow.spriteName = "Show" + i;
            yield return new WaitForSeconds(0.075f);
        }

        m_BoxShow.transform.eulerAngles = new Vector3(0, 0, 0);

        for (int i = 7; i < 13; ++i)
        {

            m_BoxShow.spriteName = "Show" + i;
            yield return new WaitForSeconds(0.075f);
        }

        // Starts the flash from its from alpha; when the tween finishes, NGUI calls UnShine on
        // this object by name.
        m_AllShine.alpha = m_AllShine.from;
        m_AllShine.eventReceiver = gameObject;
        m_AllShine.callWhenFinished = "UnShine";
        m_AllShine.Play(true);
        m_Box.SetActive(true);
        m_BoxShow.gameObject.SetActive(false);
        yield return new WaitForEndOfFrame();
    }

    void UnShine()
    {
        // Plays the flash back out and chains OpenResult for when it is done.
        m_AllShine.eventReceiver = gameObject;
        m_AllShine.callWhenFinished = "OpenResult";
        m_AllShine.Play(false);
    }

    void OpenResult()
    {
        if ("FailBg" == m_ResultShow.spriteName)
            MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_FAIL_OPEN);
        else
            MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_SUCCESS_OPEN);

        m_ResultWnd.SetActive(true);
    }

    void ContinueCompose()
    {
        // Keeps the same recipe but empties the slots and resets the label, leaving the tweens at
        // their to values for another try.
        foreach (var item in m_ItemOblations)
        {
            item.m_ItemOblation = null;
            item.SetData();
        }

        m_Prob.text = string.Format(_STRINGDATA_.GetString(2506), 0);
        m_Prob.color = m_ZeroColor;
        m_BoxTalkLabel.text = _GAMEDATA_<_STRINGDATA_>.GetData(2513).pString;
        m_PandoraTalk.SetActive(false);
        m_ResultWnd.SetActive(false);
        m_BoxUp.transform.localPosition = m_BoxUp.m_to;
        m_SetItemArea.transform.localScale = m_SetItemArea.m_to;

        BoxAniStop();
    }

    void SelectOther()
    {
        // Resets the recipe, slots, dialogue and animations to the from layout, then hides the
        // overlay.
        m_ComposeData = null;
        foreach (var item in m_ItemOblations)
        {
            item.m_ItemOblation = null;
            item.SetData();
        }
        ReSetPandoraTalkID();

        PandoraTalk(gameObject);

        StopCoroutine("Shine");
        StopCoroutine("Show");
        m_BoxUp.Stop();
        m_SetItemArea.Stop();

        m_AllShine.enabled = false;
        m_Box.SetActive(true);
        m_ResultWnd.SetActive(false);
        m_BoxTalk.gameObject.SetActive(false);
        m_BoxShow.gameObject.SetActive(false);
        m_GemShine.GetComponent<BoxCollider>().enabled = false;
        m_GemShine.alpha = 0;
        m_BoxUp.m_functionName = "";
        m_BoxUp.m_target = gameObject;
        m_BoxUp.transform.localPosition = m_BoxUp.m_from;
        m_SetItemArea.transform.localScale = m_SetItemArea.m_from;

        ClearComposeItem();
        BoxAniStop();
    }

    void BoxAniPlaying()
    {
        m_BoxShowAniPlaying.SetActive(true);
    }
    void BoxAniStop()
    {
        m_BoxShowAniPlaying.SetActive(false);
    }
}
