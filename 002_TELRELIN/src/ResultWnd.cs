/*
 * Shows a popup listing the rewards for an array of hero, item or rune IDs. Each Set method
 * destroys the previous rows, creates one row per ID found in that kind's data table, and lays out
 * the grid. If the grid reports success, it then resets the scroll panel, plays the lottery sound
 * and shows the window. Showing wires both buttons once, and either button destroys the whole
 * window object.
 */
using UnityEngine;
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class ResultWnd : MonoBehaviour
{
    public GameObject       m_ItemArea;
    public GameObject       m_ItemList;
    public GameObject       m_CloseBtn;
    public GameObject       m_RetriveBtn;

    /// <summary>
    /// Rows made by CreateItemObjInResultWnd, kept so the next Set call can destroy them.
    /// </summary>
    public List<GameObject> m_ObjList = new List<GameObject>();

    /// <summary>
    /// Set by Init so that button handlers are assigned only on the first show.
    /// </summary>
    bool m_bInit;
    bool m_bShow;

    void ReturnBtn()
    {
        ObjShow(false);
    }


    /// <summary>
    /// Toggles visibility from m_bShow, which tracks only changes made through ObjShow.
    /// </summary>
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
        if (m_bInit)
            return;

        // Assigning onClick replaces any earlier handler, and both buttons share the same close
        // handler.
        UIEventListener.Get(m_CloseBtn).onClick = OnClickCloseBtn;
        UIEventListener.Get(m_RetriveBtn).onClick = OnClickCloseBtn;

        m_bInit = true;
    }

    void UpdateData()
    {
        m_ItemList.GetComponent<UIGridSp>().Reposition(true);
    }

    public void SetHero(uint[] IDs)
    {
        foreach (GameObject go in m_ObjList)
        {
            // DestroyImmediate removes the old rows from the grid at once, so the reposition below
            // does not lay them out again, as a deferred Destroy would.
            DestroyImmediate(go);
        }
        m_ObjList.Clear();

        foreach (uint ID in IDs)
        {
            // IDs with no data row are skipped, so [5, 999] with 999 unknown gives one row; an
            // empty array leaves the grid empty.
            CreateItemObjInResultWnd(_OPENBOX_.ItemType.HeroId, ID);
        }

        // Panel reset, sound and show happen only when this returns true; otherwise the rows exist
        // but visibility is unchanged.
        if (m_ItemList.GetComponent<UIGridSp>().RepositionEndReturnTrue(true))
        {
            m_ItemArea.GetComponent<UIDraggablePanelSp>().ResetPosition(true);
            MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_DRAW_LOTTERY);
            ObjShow(true);
       }
    }

    public void SetItem(uint[] IDs)
    {
        foreach (GameObject go in m_ObjList)
        {
            DestroyImmediate(go);
        }
        m_ObjList.Clear();

        foreach (uint ID in IDs)
        {
            CreateItemObjInResultWnd(_OPENBOX_.ItemType.ItemId, ID);
        }

        if (m_ItemList.GetComponent<UIGridSp>().RepositionEndReturnTrue(true))
        {
            m_ItemArea.GetComponent<UIDraggablePanelSp>().ResetPosition(true);
            MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_DRAW_LOTTERY);
            ObjShow(true);
        }
    }
    public void SetRune(uint[] IDs)
    {
        foreach (GameObject go in m_ObjList)
        {
            DestroyImmediate(go);
        }
        m_ObjList.Clear();

        foreach (uint ID in IDs)
        {
            CreateItemObjInResultWnd(_OPENBOX_.ItemType.RuneId, ID);
        }

        if (m_ItemList.GetComponent<UIGridSp>().RepositionEndReturnTrue(true))
        {
            m_ItemArea.GetComponent<UIDraggablePanelSp>().ResetPosition(true);
            MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.SOUND_DRAW_LOTTERY);
            ObjShow(true);
        }
    }


    void CreateItemObjInResultWnd(_OPENBOX_.ItemType type, uint ID)
    {
        // The ID is checked against its table before any prefab is loaded, so unknown IDs or types
        // create nothing.
        if (type == _OPENBOX_.ItemType.HeroId)
        {
            if (_GAMEDATA_<uint, _HERODATA_>.GetData(ID) == null)
                return;
        }
        else if (type == _OPENBOX_.ItemType.ItemId)
        {
            if (_GAMEDATA_<uint, _ITEMOOM_>.GetData(ID) == null)
                return;
        }
        else if (type == _OPENBOX_.ItemType.RuneId)
        {
            if (_GAMEDATA_<uint, _RUNE_>.GetData(ID) == null)
                return;
        }
        else
            return;

        ResultObjInUseItemWnd objObj = GData.dataLoadManager.LoadObject("ItemObjInUseItemResultWnd", "OOMGUI/EquipWnd/").GetComponent<ResultObjInUseItemWnd>();

        objObj.gameObject.transform.parent = m_ItemList.transform;
		// Keeps x and y and sets z to -50.
		objObj.transform.localPosition = new Vector3(objObj.transform.localPosition.x, objObj.transform.localPosition.y, -50);
        NGUITools.SetActive(objObj.gameObject, true);

        // Every row shows string entry 126 followed by " : 1", whatever the ID.
        objObj.m_Num.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(126).pString + " : 1";

        if (type == _OPENBOX_.ItemType.HeroId)
        {
            _HERODATA_ hData = _GAMEDATA_<uint, _HERODATA_>.GetData(ID);

            // Hero frames put the rank first, so rank 3 gives "3RankBox", while item and rune
            // frames put it last, as in "ItemBox3".
            objObj.m_HeroRankBox.spriteName = hData.cRank + "RankBox";
            // The hero icon uses the show sprite name with an "s" appended.
            objObj.m_HeroIcon.SetIconEx(hData.pHeroShowSprite + "s", hData.pHeroShowAtlas, eHyperType.PureAtlas,"OOMDATA/ROLE/");

            objObj.m_ResultName.text = hData.pName;

            // Hero rows show the m_Hero group and hide m_Item, and item and rune rows do the
            // reverse.
            objObj.m_Item.SetActive(false);
            objObj.m_Hero.SetActive(true);
        }
        else if (type == _OPENBOX_.ItemType.ItemId)
        {
            _ITEMOOM_ Idata = _GAMEDATA_<uint, _ITEMOOM_>.GetData(ID);

            objObj.m_ItemRankBox.spriteName = "ItemBox" + Idata.cRank;
            objObj.m_ResultName.text = Idata.pName;
            objObj.m_ItemIcon.SetIconEx(Idata.pIconID, "itemicon", "OOMDATA/ICON/");

            objObj.m_Item.SetActive(true);
            objObj.m_Hero.SetActive(false);
        }
        else if (type == _OPENBOX_.ItemType.RuneId)
        {
            _RUNE_ data = _GAMEDATA_<uint, _RUNE_>.GetData(ID);

            objObj.m_ItemRankBox.spriteName = "ItemBox" + data.cRank;
            objObj.m_ResultName.text = data.pName;
            objObj.m_ItemIcon.SetIconEx(data.pIconID, "itemicon", "OOMDATA/ICON/");

            objObj.m_Item.SetActive(true);
            objObj.m_Hero.SetActive(false);
        }

        m_ObjList.Add(objObj.gameObject);
    }
    
    void OnClickCloseBtn(GameObject obj)
    {
        // Destroys the window object rather than hiding it, so it must be created again to be
        // reused.
        DestroyImmediate(gameObject);
    }

    /// <summary>
    /// Loads the window prefab under parent, fills it with items and returns the new object.
    /// </summary>
    static public GameObject CreateResultWndWithItemDatas(GameObject parent, uint[] itemDataIdArray)
    {
        GameObject go = GData.dataLoadManager.LoadObject("ResultWnd", "OOMGUI/EquipWnd/");
        go.transform.parent = parent.transform;

        ResultWnd script = go.GetComponent<ResultWnd>();
        script.SetItem(itemDataIdArray);
		// Shows the window even when SetItem did not because the grid reposition returned false.
		script.ObjShow(true);
		return go;
    }

}
