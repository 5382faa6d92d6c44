using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// Drops an item found on an adventure next to the hero at Pos. It hops to a spot beside the hero
/// and, when tapped, flies to Target (the item button or the push counter).
/// </summary>
public class ShowAdvantureItem
{
    public AdvantureItem m_AdvantureItem;

    public ShowAdvantureItem(Vector3 Pos, uint uItemID, GameObject Target)
    {
        m_AdvantureItem = GData.dataLoadManager.LoadObject("AdvantureItem", "OOMGUI/MainScreen/").GetComponent<AdvantureItem>();
        // A friend's hero drops its items on the friend's map, a patrol hero on the main screen.
        FriendWnd FriendWnd = MainScreenEx.m_MainScreenEx.m_FriendWnd;
        m_AdvantureItem.transform.parent = FriendWnd != null && Target == FriendWnd.m_PushShow
            ? FriendWnd.m_FriendMapShow.m_AdvantureArea.transform : MainScreenEx.m_MainScreenEx.AdvantureArea.transform;
        m_AdvantureItem.transform.localPosition = new Vector3(Pos.x, Pos.y, -10);
        // Lands up to 80 units either side of the hero.
        m_AdvantureItem.m_EndPos = new Vector3(Pos.x + TELRELIN.Utility.GetRandomInt(-80, 80), Pos.y, -10);
        m_AdvantureItem.m_Target = Target;
        _ITEMOOM_ ItemData = _GAMEDATA_<uint, _ITEMOOM_>.GetData(uItemID);
        if (ItemData != null)
        {
            m_AdvantureItem.m_Icon.SetIconEx(ItemData.pIconID, "itemicon", "OOMDATA/ICON/");
        }
        NGUITools.SetActive(m_AdvantureItem.gameObject, true);
        m_AdvantureItem.ShowItem();
    }
}
