/////////////////////////////////////////////////////////
/// 类名：Hero
/// 作用：设置Hero对象
////////////////////////////////////////////////////////
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;
public class Hero
{
    public HeroObj m_HeroObj;
    /// <summary>
    /// Loads the HeroObj prefab from Resources and instantiates it under Parent. It then names it,
    /// positions it at Pos and adds a drag component. Finally it stores the hero data, DB data and
    /// click callback on the new component.
    /// </summary>
    public Hero(GameObject Parent, _HERODATA_ HeroData, DB_HERO_DATA HeroDBData, HeroObj.ClickHeroObj Click, Vector3 Pos)
    {
        m_HeroObj = (GameObject.Instantiate(Resources.Load("OOMGUI/HeroWnd/HeroObj")) as GameObject).GetComponent<HeroObj>();
        m_HeroObj.gameObject.transform.parent = Parent.transform;
        // The name is the sort number for the level, a hyphen, then the rank cast to byte, so a
        // rank of 3 ends the name in "-3" and a rank of 260 would wrap to "-4".
        m_HeroObj.name = UIGridSp.GetSortNum((int)HeroDBData.uLv) + "-" + (byte)(int)HeroData.cRank;
        m_HeroObj.transform.localPosition = Pos;
        m_HeroObj.gameObject.AddComponent<UIDragPanelContentsSp>();
        m_HeroObj.m_HeroData = HeroData;
        m_HeroObj.m_DBHeroData = HeroDBData;
        m_HeroObj.m_Click = Click;
        // The same Pos is used for localPosition and m_Center.
        m_HeroObj.m_Center = Pos;
    }
    /// <summary>
    /// Adds a second HeroObj component to src's own GameObject rather than creating a new object.
    /// Display fields are taken from src, while the data, callback and center come from the
    /// arguments.
    /// </summary>
    public static HeroObj Clone(HeroObj src,_HERODATA_ HeroData, DB_HERO_DATA HeroDBData, HeroObj.ClickHeroObj Click, Vector3 Pos)
    {
        HeroObj CloneHeroObj = src.gameObject.AddComponent<HeroObj>();
        CloneHeroObj.m_Face = src.m_Face;
        CloneHeroObj.m_BounsProbabilityShow = src.m_BounsProbabilityShow;
        CloneHeroObj.m_OnlyFriendShow = src.m_OnlyFriendShow;
        CloneHeroObj.m_BattleTimesShow = src.m_BattleTimesShow;
        CloneHeroObj.m_FriendName = src.m_FriendName;
        CloneHeroObj.m_Level = src.m_Level;
        CloneHeroObj.m_BattleTimes = src.m_BattleTimes;
        CloneHeroObj.m_Arms = src.m_Arms;
        CloneHeroObj.m_Rank = src.m_Rank;
        CloneHeroObj.m_StarList = src.m_StarList;
        CloneHeroObj.m_Wait = src.m_Wait;
        CloneHeroObj.m_Accept = src.m_Accept;
        CloneHeroObj.m_NotSelectUse = src.m_NotSelectUse;
        CloneHeroObj.m_SelectUse = src.m_SelectUse;
        CloneHeroObj.m_AddFriendNum = src.m_AddFriendNum;
        CloneHeroObj.m_AddFriendPointShow = src.m_AddFriendPointShow;
        CloneHeroObj.m_NewGetTip = src.m_NewGetTip;
        // From here on, values come from the arguments and not from src.
        CloneHeroObj.m_DBHeroData = HeroDBData;
        CloneHeroObj.m_HeroData = HeroData;
        CloneHeroObj.m_Click = Click;
        CloneHeroObj.m_Center = Pos;
        return CloneHeroObj;
    }
}
