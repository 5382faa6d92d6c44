using UnityEngine;
using TELRELIN.GameData;

/// <summary>
/// One unit picture in the codex; units the player does not own show as a dark silhouette. A tap
/// opens the unit's info.
/// </summary>
public class HeroCollPicObj : MonoBehaviour
{
    public UISprite m_Face;                 //头像
    public UILabel m_Name;                  //名字
    public uint m_uID;                      //单位ID
    public HeroCollWnd m_HeroCollWnd;       //图鉴界面

    void Start()
    {
        UIEventListener.Get(gameObject).onClick = ClickPic;
    }

    public void UpdateHero(uint uID)
    {
        m_uID = uID;
        _HERODATA_ HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(uID);
        if (HeroData == null)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        m_Face.SetIconEx(HeroData.pHeroShowSprite + "l", HeroData.pHeroShowAtlas, "OOMDATA/ROLE/");
        m_Face.color = GData.PlayerParams.m_HeroDatas.ContainsKey(uID) ? Color.white : Color.black;
        m_Name.text = HeroData.pName;
    }

    void ClickPic(GameObject obj)
    {
        m_HeroCollWnd.m_TargetObj = this;
        m_HeroCollWnd.m_HeroCollInfo.gameObject.SetActive(true);
        m_HeroCollWnd.m_HeroCollInfo.UpdateHeroInfo(m_uID);
    }
}
