using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

/// <summary>
/// Codex info of one unit: picture, name, stars, comment, and how many of its souls the player
/// holds. Enough souls compose the unit (C2M_SoulCompose NORMAL); holy power can make up for
/// missing souls (SPECIAL). The reply is handled in MainTask.M2C_SoulCompose.
/// </summary>
public class HeroCollInfo : MonoBehaviour
{
    public UISprite m_BigFace;                                  //立绘
    public UILabel m_Name;                                      //名字
    public UILabel m_Comment;                                   //说明
    public List<UISprite> m_Star = new List<UISprite>();        //星级
    public UILabel m_SoulNum;                                   //灵魂数量
    public UILabel m_HolyPower;                                 //圣力数量
    public GameObject m_ComposeBtn;                             //合成按钮
    public GameObject m_SpComposeBtn;                           //圣力合成按钮
    public GameObject m_ReturnBtn;                              //返回按钮

    public uint m_HeroID;                                       //单位ID

    void Start()
    {
        UIEventListener.Get(m_ComposeBtn).onClick = Compose;
        UIEventListener.Get(m_SpComposeBtn).onClick = SpCompose;
        UIEventListener.Get(m_ReturnBtn).onClick = Close;
    }

    public void UpdateHeroInfo(uint uHeroID)
    {
        m_HeroID = uHeroID;
        _HERODATA_ HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(uHeroID);
        if (HeroData == null)
        {
            return;
        }
        m_BigFace.SetIconEx(HeroData.pHeroShowSprite + "f", HeroData.pOnlyForBigFace, "OOMDATA/ROLE/");
        // Units the player does not own yet are drawn black; owned ones are drawn white.
        m_BigFace.color = GData.PlayerParams.m_HeroDatas.ContainsKey(uHeroID) ? Color.white : Color.black;
        m_Name.text = HeroData.pName;
        m_Comment.text = HeroData.pComment;
        for (int i = 0; i < m_Star.Count; ++i)
        {
            // Turns on as many stars as the rarity and hides the rest. A rarity above the sprite
            // count shows every sprite.
            m_Star[i].gameObject.SetActive(i < HeroData.cRarity);
        }

        _ITEMOOM_ Soul = GetSoul(uHeroID);
        // A unit with no soul item counts 0 souls, shows "-" and gets neither compose button.
        uint uSoulNum = Soul == null ? 0 : GData.PlayerParams.GetItemNum(Soul.id);
        uint uHolyPower = GData.PlayerParams.GetItemNum(SVR_DEFINE.HERO_COMPOSE);
        m_SoulNum.text = Soul == null ? "-" : uSoulNum + " / " + Soul.uComposeNum;
        m_HolyPower.text = uHolyPower.ToString();
        m_ComposeBtn.SetActive(Soul != null && uSoulNum >= Soul.uComposeNum);
        // Holy power only makes up a shortfall, so the two buttons never show together. For
        // example, 7 souls, 3 holy power and a cost of 10 show only this button; 10 souls show
        // only the normal one.
        m_SpComposeBtn.SetActive(Soul != null && uSoulNum < Soul.uComposeNum && uSoulNum + uHolyPower >= Soul.uComposeNum);
    }

    /// <summary>
    /// The soul of a unit is the compose item that names it.
    /// </summary>
    private _ITEMOOM_ GetSoul(uint uHeroID)
    {
        // Walks every item; the first compose item naming the unit is its soul.
        foreach (_ITEMOOM_ Item in _GAMEDATA_<uint, _ITEMOOM_>.GetDataList())
        {
            if (Item.Type == _ITEMOOM_.ItemType.COMPOSE && Item.uHeroID == uHeroID)
            {
                return Item;
            }
        }
        return null;
    }

    void Compose(GameObject obj)
    {
        Send(C2M_SoulCompose.NORMAL);
    }

    void SpCompose(GameObject obj)
    {
        Send(C2M_SoulCompose.SPECIAL);
    }

    void Send(byte cType)
    {
        C2M_SoulCompose protocol = new C2M_SoulCompose();
        protocol.login_id = GData.m_lLoginID;
        protocol.uID = m_HeroID;
        protocol.cType = cType;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(protocol, null, Loading.LoadingType.SimpleLoading, false);
    }

    void Close(GameObject obj)
    {
        gameObject.SetActive(false);
    }
}
