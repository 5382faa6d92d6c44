/*
 * Shows one battle reward slot as either a hero portrait or an item icon, each inside a rank
 * frame. UpdateData looks the id up in the hero or item game-data table, chosen by the flag, then
 * sets the icon and frame sprites and switches which of the m_Hero, m_Item and m_Text objects is
 * visible. If the id is not found, the component is destroyed and no sprites are set.
 */
using UnityEngine;
using TELRELIN.GameData;
using Parameter = TELRELIN.Network.Protocols.GameClient.GameServer;

public class BattleResultItem : MonoBehaviour
{
	//data
    public GameObject   m_Hero ;
    public UISprite     m_HeroPic ;
    public UISprite     m_HeroRank ;
    public GameObject   m_Item ;
    public UISprite     m_ItemPic ;
    public UISprite     m_ItemRank ;
    public GameObject   m_Text ;
    private void Start()
    {
        
    }
    private void Update()
    {

    }
    //type = 1是英雄,0是道具,其他为道具并显示文字
    public void UpdateData(uint uID,byte bHeroOrItem)
    {
        // Flag 1 reads the hero table, 0 reads the item table, and any other value also reads the
        // item table but shows m_Text.
        if (bHeroOrItem == 1)
        {
            _HERODATA_ pHero = null ;
            pHero = _GAMEDATA_<uint,_HERODATA_>.GetData(uID) ;
            //设置数据
            if (pHero != null)
            {
                // The hero icon uses the hero's sprite name plus an "s" suffix, taken from the
                // hero's own atlas.
                m_HeroPic.SetIconEx(pHero.pHeroShowSprite + "s",pHero.pHeroShowAtlas,"OOMDATA/ROLE/") ;
                // The frame name is built from the numeric rank, so rank 3 gives "3RankBox".
                m_HeroRank.spriteName = pHero.cRank.ToString() + "RankBox" ;
                m_Item.SetActive(false) ;
                m_Hero.SetActive(true) ;
                m_Text.SetActive(false) ;
            }//Role
            else
                GameObject.Destroy(this) ;
        }
        else if (bHeroOrItem == 0)
        {
            _ITEMOOM_ pItem = null ;
            pItem = _GAMEDATA_<uint,_ITEMOOM_>.GetData(uID) ;
            if (pItem != null)
            {
                m_ItemPic.SetIconEx(pItem.pIconID,"itemicon","OOMDATA/ICON/") ;
                // Casting the rank to the server RANK enum makes the concatenation use the enum
                // member's name, not the number.
                m_ItemRank.spriteName = "ItemBox" + (Parameter.SVR_DEFINE.RANK)pItem.cRank ;
                m_Item.SetActive(true) ;
                m_Hero.SetActive(false) ;
                m_Text.SetActive(false) ;
            }
            else
                GameObject.Destroy(this) ;
        }
        else
        {
            _ITEMOOM_ pItem = null ;
            pItem = _GAMEDATA_<uint,_ITEMOOM_>.GetData(uID) ;
            if (pItem != null)
            {
                m_ItemPic.SetIconEx(pItem.pIconID,"itemicon","OOMDATA/ICON/") ;
                m_ItemRank.spriteName = "ItemBox" + (Parameter.SVR_DEFINE.RANK)pItem.cRank ;
                m_Item.SetActive(true) ;
                m_Hero.SetActive(false) ;
                // Only this branch turns the text object on; it otherwise repeats the item branch.
                m_Text.SetActive(true) ;
            }
            else
                GameObject.Destroy(this) ;
        }
    }
}
