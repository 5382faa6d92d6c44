/*
 * Both classes build an ItemObj from the EquipWnd ItemObj prefab and place it under a parent at a
 * local position. Item fills it with the item's icon and inventory record and then calls SetData.
 * EmptyItem gives it the same fixed numeric name that empty rune cards use and calls SetEmpty.
 */
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using UnityEngine;

public class Item
{
    public ItemObj m_ItemObj;

    public Item(GameObject Parent, Vector3 Pos, _ITEMOOM_ ItemData, DB_ITEM_DATA ItemDBData)
    {
        this.m_ItemObj = (Object.Instantiate(Resources.Load("OOMGUI/EquipWnd/ItemObj")) as GameObject).GetComponent<ItemObj>();
        this.m_ItemObj.gameObject.transform.parent = Parent.transform;
        this.m_ItemObj.gameObject.transform.localPosition = Pos;
        this.m_ItemObj.m_Icon.SetIconEx(ItemData.pIconID, "itemicon", "OOMDATA/ICON/");
        // The record is stored before SetData is called, because SetData takes no record argument
        // of its own.
        this.m_ItemObj.m_ItemDBData = ItemDBData;
        this.m_ItemObj.SetData(true, false);
    }
}

public class EmptyItem
{
    public ItemObj m_ItemObj;

    public EmptyItem(GameObject Parent, Vector3 Pos)
    {
        this.m_ItemObj = (Object.Instantiate(Resources.Load("OOMGUI/EquipWnd/ItemObj")) as GameObject).GetComponent<ItemObj>();
        this.m_ItemObj.gameObject.transform.parent = Parent.transform;
        this.m_ItemObj.gameObject.transform.localPosition = Pos;
        this.m_ItemObj.gameObject.name = "999999999";
        this.m_ItemObj.SetEmpty();
    }
}
