/*
 * Shows one team slot: taps go to the Click delegate, and SetShow switches the slot between a "no
 * hero" placeholder and a looping animated hero portrait with its rank frame and level. HeroData
 * picks the branch, but the level comes from the player's own hero table, so it shows the player's
 * current level for that hero.
 */
using UnityEngine;

using FY;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class BattleTeamObj : MonoBehaviour 
{
    public UIEventListener.VoidDelegate Click;//点击
    public _HERODATA_ HeroData;//武将信息
    public bool bLock;//锁定
    public GameObject m_EmptyShow;//空显示
    public GameObject m_NoHeroShow;//没有英雄其显示
    public UISprite m_HeroShow;//显示
    public UISprite m_HeroRank;//英雄品阶
    public UILabel m_HeroLevel;//英雄等级
    public GameObject m_RankLvBox;//英雄品阶与英雄等级的整体
    public byte cCardNum = 0;//我的英雄卡片数量

    void Start() 
    {
        // The delegate's value at this moment is what gets subscribed, so Click must be assigned
        // before Start runs; assigning it later has no effect on taps.
        UIEventListener.Get(gameObject).onClick += Click;
	}

	/// <summary>
	/// Update is called once per frame
	/// </summary>
    void Update() 
    {
	
	}

    public void SetShow()
    {
        if (m_HeroShow != null)
        {
            // Everything is hidden first, so only the branch below decides what is visible.
            m_EmptyShow.SetActive(false);
            m_NoHeroShow.SetActive(false);
            m_HeroShow.gameObject.SetActive(false);
            m_RankLvBox.SetActive(false);

            if (HeroData == null)
            {
                m_NoHeroShow.SetActive(true);
            }
            else
            {
                m_RankLvBox.SetActive(true);

                // If the player has no record for this id, the level label keeps whatever text it
                // already had.
                if (GData.PlayerParams.m_HeroDatas.ContainsKey(HeroData.id))
                {
                    m_HeroLevel.text = GData.PlayerParams.m_HeroDatas[HeroData.id].uLv.ToString();
                }

                m_HeroRank.spriteName = HeroData.cRank + "RankLvBox";

                // An existing UISpriteAnimation is reused so repeated SetShow calls don't stack
                // components. The first frame is the sprite name plus "w01", and the animation
                // cycles every frame whose name starts with the name plus "w0", at 8 frames per
                // second.
                UISpriteAnimation AniSprite = null;
                if(m_HeroShow.GetComponent<UISpriteAnimation>() != null)
                {
                    AniSprite = m_HeroShow.gameObject.GetComponent<UISpriteAnimation>();
                }
                else
                {
                    AniSprite = m_HeroShow.gameObject.AddComponent<UISpriteAnimation>();
                }

                m_HeroShow.SetIconEx(HeroData.pHeroPicSprite + "w01",HeroData.pHeroPicAtlas,"OOMDATA/ROLE/");
                AniSprite.namePrefix = HeroData.pHeroPicSprite + "w0";
                AniSprite.loop = true;
                AniSprite.isPlaying = true;
                AniSprite.framesPerSecond = 8;
                
                m_HeroShow.transform.parent.localScale = new Vector3(HeroData.fSize,HeroData.fSize,1);
                m_HeroShow.gameObject.SetActive(true);
            }
        }
    }
}
