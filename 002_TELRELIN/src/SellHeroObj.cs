/*
 * Drives one row of a market list. UpdateData looks up a market entry by ID and fills in the
 * hero's face, rank, troop type, name, rarity stars and price. It also locks slots 3 to 5 behind
 * VIP levels and wires the button to either buy or sell. The click handlers look the entry up
 * again by the stored m_uID and check the player's gold, points or owned copies. They then open a
 * confirmation tip whose callback is the parameterless overload that sends the buy or sell
 * protocol. m_cPosition must be assigned before UpdateData, since both the VIP check and the sent
 * protocol read it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SellHeroObj : MonoBehaviour 
{
    public GameObject m_NotEnough;
    //绑定界面元素
    public UILabel m_HeroNum;
    public UISprite m_Face;
    public UISprite m_Rank;
	public UILabel m_HeroName;
    public List<UISprite> m_Stars = new List<UISprite>();
    public UILabel m_Price;
    public UISprite m_MoneyIcon;
    public UISprite m_Arms;
    public GameObject m_SellBtn;
	public UISprite m_SellBtnPic;
    public UILabel m_VIP;
    public BoxCollider m_BoxColl;
    public GameObject m_Arrow;

    //动态数据
	public byte m_cPosition;
	/// <summary>
	/// Market entry ID stored by UpdateData so the click handlers can look the entry up again.
	/// </summary>
	public uint m_uID;

	void Start () 
    {

	}

	void Update () 
    {
	
	}

    //设置
    public void UpdateData(uint uID, bool bBuyOrSell)
    {
        // An unknown ID returns here, so every field, m_uID and the earlier button handler stay as
        // they were.
        TELRELIN.GameData._BLACKMARKET_ pData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._BLACKMARKET_>.GetData(uID);
        if (pData == null)
            return;

        m_uID = uID;

        //武将信息
        TELRELIN.GameData._HERODATA_ pHeroData = null;
        pHeroData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._HERODATA_>.GetData(pData.uHeroID);

        if (pHeroData != null)
        {
            m_Face.SetIconEx(pHeroData.pHeroShowSprite + "l", pHeroData.pHeroShowAtlas, "OOMDATA/ROLE/");
            m_Rank.spriteName = pHeroData.cRank.ToString();
            m_Arms.spriteName = "ArmyType" + pHeroData.cArmyType;
            m_HeroName.text = pHeroData.pName;

            // A nonzero gold price wins. The point price is shown only when nMoney is 0, so an
            // entry with both prices at 0 shows "0" with the star icon.
            if (pData.nMoney != 0)
            {
                m_Price.text = pData.nMoney.ToString();
                m_MoneyIcon.spriteName = "Gold";
                m_MoneyIcon.transform.localScale = new Vector3(74, 73, 1);
            }
            else
            {
                m_Price.text = pData.nPoint.ToString();
                m_MoneyIcon.spriteName = "STAR";
                m_MoneyIcon.transform.localScale = new Vector3(74, 73, 1);
            }

            m_HeroNum.text = "1";

            //武将星级
            for (int i = 0; i < 6; ++i)
            {
                // Shows the first cRarity of six star sprites; for example, rarity 4 lights stars
                // 0 to 3. m_Stars must hold at least six entries, or the index throws.
                if (i < pHeroData.cRarity)
                    m_Stars[i].gameObject.SetActive(true);
                else
                    m_Stars[i].gameObject.SetActive(false);
            }
            //按钮
            m_SellBtn.SetActive(true);
            // The button is shown and the panel hidden first, so a reused row does not keep the
            // hidden state from an earlier locked slot.
            m_NotEnough.SetActive(false);
            // Slots 3, 4 and 5 need VIP 2, 4 and 6. Below that level, the button is swapped for
            // the not-enough panel and string 518 is filled with the required level; for example,
            // slot 4 with VIP 3 shows "4". Slots below 3 or above 5 are never locked.
            if (m_cPosition >= 3)
            {
                if (m_cPosition == 3)
                {
                    if (GData.PlayerParams.nVIP < 2)
                    {
                        m_SellBtn.SetActive(false);
                        m_NotEnough.SetActive(true);
                        m_VIP.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString((uint)518), "2");
                    }
                }
                else if (m_cPosition == 4)
                {
                    if (GData.PlayerParams.nVIP < 4)
                    {
                        m_SellBtn.SetActive(false);
                        m_NotEnough.SetActive(true);
                        m_VIP.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString((uint)518), "4");
                    }
                }
                else if(m_cPosition == 5) 
                {
                    if (GData.PlayerParams.nVIP < 6)
                    {
                        m_SellBtn.SetActive(false);
                        m_NotEnough.SetActive(true);
                        m_VIP.text = string.Format(TELRELIN.GameData._STRINGDATA_.GetString((uint)518), "6");
                    }
                }
            }
        }
		
		//按钮功能
        if (bBuyOrSell)
        {
			// Assigning onClick replaces any earlier handler, so a row switched between buy and
			// sell only triggers one of them.
			m_SellBtnPic.spriteName = "MercenaryBtn";
            UIEventListener.Get(m_SellBtn).onClick = BuyHero;
            m_Arrow.transform.Rotate(new Vector3(0, 0, -180));
        }
        else
        {
			m_SellBtnPic.spriteName = "TradeBtn";
            UIEventListener.Get(m_SellBtn).onClick = SellHero;
            m_Arrow.transform.Rotate(new Vector3(0, 0, 0));
        }
    }

    /// <summary>
    /// Validates the entry and the player's funds before asking for confirmation; the tip's
    /// callback is the parameterless BuyHero, which does the actual send.
    /// </summary>
    private void BuyHero(GameObject Obj)
    {
        TELRELIN.GameData._BLACKMARKET_ pData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._BLACKMARKET_>.GetData(m_uID);
        if (pData == null)
        {
            new Tip(TipWnd.TipType.TIP, TELRELIN.GameData._STRINGDATA_.GetString((uint)137), null);
            return;
        }

        TELRELIN.GameData._HERODATA_ pHeroData = null;
        pHeroData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._HERODATA_>.GetData(pData.uHeroID);
        if (pHeroData == null)
        {
            new Tip(TipWnd.TipType.TIP, TELRELIN.GameData._STRINGDATA_.GetString((uint)137), null);
            return;
        }

        // Gold is checked first, and points are used only when nMoney is not positive. When both
        // prices are 0, no tip appears at all.
        if (pData.nMoney > 0)
        {
            if (GData.PlayerParams.m_SelfData.nGold < pData.nMoney)
            {
                new Tip(TipWnd.TipType.TIP, TELRELIN.GameData._STRINGDATA_.GetString((uint)130), null);
            }
            else
            {
                new Tip(TipWnd.TipType.CHOOSE, string.Format(TELRELIN.GameData._STRINGDATA_.GetString((uint)528), pData.nMoney.ToString(), pHeroData.pName), BuyHero);
            }
        }
        else if (pData.nPoint > 0)
        {
            if (GData.PlayerParams.GetPoints() < pData.nPoint)
            {
                new Tip(TipWnd.TipType.TIP, TELRELIN.GameData._STRINGDATA_.GetString((uint)132), null);
            }
            else
            {
                new Tip(TipWnd.TipType.CHOOSE, string.Format(TELRELIN.GameData._STRINGDATA_.GetString((uint)549), pData.nPoint.ToString(), pHeroData.pName), BuyHero);
            }
        }
    }

    /// <summary>
    /// Runs the same lookups as BuyHero, then checks the player's owned copies of this hero before
    /// confirming.
    /// </summary>
    private void SellHero(GameObject Obj)
    {
        TELRELIN.GameData._BLACKMARKET_ pData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._BLACKMARKET_>.GetData(m_uID);
        if (pData == null)
        {
            new Tip(TipWnd.TipType.TIP, TELRELIN.GameData._STRINGDATA_.GetString((uint)137), null);
            return;
        }

        TELRELIN.GameData._HERODATA_ pHeroData = null;
        pHeroData = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._HERODATA_>.GetData(pData.uHeroID);
        if (pHeroData == null)
        {
            new Tip(TipWnd.TipType.TIP, TELRELIN.GameData._STRINGDATA_.GetString((uint)137), null);
            return;
        }

        TELRELIN.Network.Protocols.GameClient.GameServer.DB_HERO_DATA cHeroData = null;
        // These checks apply when the player has an entry for this hero. Selling is refused when
        // no copy is owned, or when uFlag is set and only one copy is left. For example, uNum 1
        // with a nonzero flag shows string 517, while uNum 2 goes on to the confirmation.
        if (GData.PlayerParams.m_HeroDatas.TryGetValue(pData.uHeroID, out cHeroData))
        {
            if (cHeroData.uNum < 1)
            {
                new Tip(TipWnd.TipType.TIP, TELRELIN.GameData._STRINGDATA_.GetString((uint)516), null);
                return;
            }
            else if (cHeroData.uFlag != 0 && cHeroData.uNum <= 1)
            {
                new Tip(TipWnd.TipType.TIP, TELRELIN.GameData._STRINGDATA_.GetString((uint)517), null);
                return;
            }
        }

        // The currency is chosen by nMoney != 0, as in UpdateData. The format arguments are name
        // then price, the reverse of BuyHero's order.
        if (pData.nMoney != 0)
        {
            new Tip(TipWnd.TipType.CHOOSE, string.Format(TELRELIN.GameData._STRINGDATA_.GetString((uint)526), pHeroData.pName, pData.nMoney.ToString()), SellHero);
        }
        else
        {
            new Tip(TipWnd.TipType.CHOOSE, string.Format(TELRELIN.GameData._STRINGDATA_.GetString((uint)547), pHeroData.pName, pData.nPoint.ToString()), SellHero);
        }
    }

    /// <summary>
    /// Called from the confirmation tip; sends the stored entry ID, login ID and slot behind a
    /// simple loading overlay.
    /// </summary>
    private void BuyHero()
    {
        TELRELIN.Network.Protocols.GameClient.GameServer.C2M_BuyHero pPro = new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_BuyHero();
        pPro.uID = m_uID;
        pPro.login_id = GData.m_lLoginID;
        pPro.cPosition = m_cPosition;

        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(pPro, null, Loading.LoadingType.SimpleLoading);
    }

    private void SellHero()
    {
        TELRELIN.Network.Protocols.GameClient.GameServer.C2M_SellHero pPro = new TELRELIN.Network.Protocols.GameClient.GameServer.C2M_SellHero();
        pPro.uID = m_uID;
        pPro.cPosition = m_cPosition;
        pPro.login_id = GData.m_lLoginID;

        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(pPro, null, Loading.LoadingType.SimpleLoading);
    }
}
