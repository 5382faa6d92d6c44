/*
 * Shows one friend's land and patrol team, and builds the walking hero figures used both there and
 * on the player's own map. SetData stores the friend record, land and team, sets the name, map
 * sprite and portrait, and then rebuilds one FriendAdvanture figure per team member under
 * m_AdvantureArea. Advanture builds the same AdvantureHero prefab for the player's own heroes,
 * reading its data and AP from GData.PlayerParams. The delete button asks for confirmation, sends
 * a delete request by invite ID, and the success callback drops the friend from the cached
 * dictionary and refreshes the friend window.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.Security.Cryptography;
using TELRELIN;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using TELRELIN.GameData;
using Newtonsoft.Json;

/// <summary>
/// 这个类是解析和显示一个朋友的类
/// </summary>
public class FriendMapShow : MonoBehaviour
{
    public DB_GODHOUSE_DATA m_Land;
    public DB_HERO_DATA[] m_Team;
    public FriendHeroData m_FriendHeroData;

    public UISprite m_Map;
    public UILabel m_FriendName;
    public UISprite m_FriendHero;
    public GameObject m_AdvantureArea;
    public GameObject m_ReturnSelectBtn;
    public GameObject m_DeleteFriendBtn;
    public GameObject m_PushBtn;

    public List<GameObject> m_Advanture = new List<GameObject>();
    void Start()
    {
        // Assigned with = rather than +=, so it replaces whatever onClick the listener already
        // held for this button.
        UIEventListener.Get(m_DeleteFriendBtn).onClick = IsDeleteFriend;

        // Only the two Japanese version types swap these buttons to jp atlas sprites; other
        // versions keep the scene's sprites.
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_ReturnSelectBtn.GetComponent<UISprite>().SetIconEx("ReturnTableBtn", "atlas2jp_ui", "OOMDATA/ALLINONE");

            m_DeleteFriendBtn.GetComponent<UISprite>().SetIconEx("DeleteFriend", "atlas15jp_ui", "OOMDATA/ALLINONE");
            m_PushBtn.GetComponent<UISprite>().SetIconEx("Push", "atlas2jp_ui", "OOMDATA/ALLINONE");
        }
    }

    void Update()
    {
    }

    void IsDeleteFriend(GameObject Obj)
    {
        // Confirmation tip using string 5204, with DeleteFriend passed as its callback.
        new Tip(
            TipWnd.TipType.CHOOSE,
            _GAMEDATA_<uint, _STRINGDATA_>.GetData(5204).pString,
            DeleteFriend
            );
    }
    void DeleteFriend()
    {
        C2M_DeleteFriend Cmd = new C2M_DeleteFriend();
        // The invite ID comes from the record stored by SetData, so SetData must have run before
        // this button can delete anything.
        Cmd.pInviteID = this.m_FriendHeroData.pInviteID;
        Cmd.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(Cmd, DeleteFriendSuccess, Loading.LoadingType.SimpleLoading, false);
    }
    void DeleteFriendSuccess()
    {
        // m_Friend is keyed by invite ID; UpdateData then hides this map view and requests the
        // friend list again.
        GData.PlayerParams.m_Friend.Remove(m_FriendHeroData.pInviteID);
        MainScreenEx.m_MainScreenEx.m_FriendWnd.UpdateData();
    }

    /// <summary>
    /// 将返回的数据显示在图版上
    /// </summary>
    /// <param name="FriendHeroData"></param>
    /// <param name="Land"></param>
    /// <param name="Team"></param>
    public void SetData(FriendHeroData FriendHeroData, DB_GODHOUSE_DATA Land, DB_HERO_DATA[] Team)
    {
        // Kept so the delete path can read the invite ID later.
        m_FriendHeroData = FriendHeroData;
        m_Land = Land;
        m_Team = Team;

        m_FriendName.text = FriendHeroData.pFriendName;

        _GODHOUSE_ GodHouseData = _GAMEDATA_<uint, _GODHOUSE_>.GetData(Land.uGodHouseID);
        // The map uses the god house show sprite plus "l" and the portrait uses the hero show
        // sprite plus "s", e.g. "abc" gives "abcl" and "abcs".
        m_Map.SetIconEx(GodHouseData.pHeroShowSprite + "l", GodHouseData.pHeroShowAtlas, "OOMDATA/ROLE/");
        _HERODATA_ HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(FriendHeroData.HeroData.uID);
        m_FriendHero.SetIconEx(HeroData.pHeroShowSprite + "s", HeroData.pHeroShowAtlas, "OOMDATA/ROLE/");

        // Figures from the previous SetData call are destroyed at once, so showing another friend
        // does not stack teams.
        foreach (GameObject Hero in m_Advanture)
        {
            GameObject.DestroyImmediate(Hero.gameObject);
        }
        m_Advanture.Clear();

        // One figure per team entry; an empty Team leaves the area empty.
        foreach (DB_HERO_DATA Hero in Team)
        {
            _HERODATA_ Data = _GAMEDATA_<uint, _HERODATA_>.GetData(Hero.uID);
            FriendAdvanture Advanture = new FriendAdvanture(m_AdvantureArea, Data, Hero);
            m_Advanture.Add(Advanture.Hero.gameObject);
        }

    }

}

public class FriendAdvanture
{
    public AdvantureHero Hero;
    public FriendAdvanture(GameObject Obj, TELRELIN.GameData._HERODATA_ HeroData, TELRELIN.Network.Protocols.GameClient.GameServer.DB_HERO_DATA HeroDBData)
    {
        Hero = GData.dataLoadManager.LoadObject("AdvantureHero", "OOMGUI/HeroWnd/").GetComponent<AdvantureHero>();
        Hero.gameObject.transform.parent = Obj.transform;

        Hero.HeroData = HeroData;
        Hero.m_HeroDBData = HeroDBData;

        // Friend figures use the "WaitFriend" state, while the player's own figures use "Wait".
        Hero.Go("WaitFriend");
        // The body's parent is scaled to 0.7 times the hero size, e.g. fSize 1.5 gives 1.05 on x
        // and y.
        Hero.m_Body.transform.parent.localScale = new Vector3(0.7f * HeroData.fSize, 0.7f * HeroData.fSize, 1);
        Hero.m_Body.SetIconEx(HeroData.pHeroPicSprite + "w01", HeroData.pHeroPicAtlas, "OOMDATA/ROLE/");
        Hero.m_Shadow.SetIconEx(HeroData.pHeroPicSprite + "w01", HeroData.pHeroPicAtlas, "OOMDATA/ROLE/");

        Hero.SetTipPos();
        NGUITools.SetActive(Hero.gameObject, true);

        UIEventListener.Get(Hero.m_Body.gameObject).onClick += Hero.ClickFriend;

        // A positive random value shows NoAPTip; zero or negative shows GetItemTip.
        Hero.m_nPushFriendGetWhat = TELRELIN.Utility.GetRandomAddOrCost();

        if (Hero.m_nPushFriendGetWhat > 0)
        {
            Hero.NoAPTip();
        }
        else
        {
            Hero.GetItemTip();
        }
    }
}

/// <summary>
/// 展示我的图版
/// </summary>
public class Advanture
{
    public AdvantureHero Hero;
    public Advanture(GameObject Obj, TELRELIN.GameData._HERODATA_ HeroData)
    {
        Hero = GData.dataLoadManager.LoadObject("AdvantureHero", "OOMGUI/HeroWnd/").GetComponent<AdvantureHero>();
        // Parented under the main screen's adventure area, whichever object is passed in.
        Hero.gameObject.transform.parent = MainScreenEx.m_MainScreenEx.AdvantureArea.transform;

        Hero.HeroData = HeroData;
        Hero.m_HeroDBData = GData.PlayerParams.m_HeroDatas[Hero.HeroData.id];
        // If the hero has no AP entry, TryGetValue leaves m_AP at its default value.
        GData.PlayerParams.m_AdvantureAPData.TryGetValue(Hero.HeroData.id, out Hero.m_AP);

        Hero.m_Body.transform.parent.localScale = new Vector3(0.7f * HeroData.fSize, 0.7f * HeroData.fSize, 1);
        Hero.Go("Wait");
        Hero.m_Body.SetIconEx(HeroData.pHeroPicSprite + "w01", HeroData.pHeroPicAtlas, "OOMDATA/ROLE/");
        Hero.m_Shadow.SetIconEx(HeroData.pHeroPicSprite + "w01", HeroData.pHeroPicAtlas, "OOMDATA/ROLE/");

        Hero.SetTipPos();
        NGUITools.SetActive(Hero.gameObject, true);

        UIEventListener.Get(Hero.m_Body.gameObject).onClick += Hero.ClickHero;

        Hero.Ini();

        // The current AP for the hero's AP ID picks the tip: zero or less shows NoAPTip, otherwise
        // NoTip.
        if (GData.PlayerParams.GetAndSetNowHeroAp(Hero.m_AP.uID) <= 0)
        {
            Hero.NoAPTip();
        }
        else
        {
            Hero.NoTip();
        }
    }
}
