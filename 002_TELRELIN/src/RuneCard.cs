/*
 * Fills one rune card in a rune list. The SetData overloads write the name, level, description,
 * equipping hero and a centred row of rank stars from m_Rune (the rune definition) and
 * m_DBRuneData (the owned instance), so both must be set first. SetData(bool) switches between a
 * sell face and a level-up face, while the parameterless SetData sets the equip button label
 * instead. Actions leave the card through delegates the owning window must assign: m_SellRune,
 * m_LvUpRune, m_Send and m_Retun.
 */
using UnityEngine;
using System.Collections.Generic;

using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class RuneCard : MonoBehaviour
{
    public  UISprite m_Icon;
    public  UISprite m_RankBox;
    public  List<UISprite> m_Star = new List<UISprite>();
    public  GameObject m_SelectShow;
    public  UILabel m_RuneLv;

    public  GameObject m_Empty;
    public  GameObject m_UnEmptyShow;
    public  GameObject m_SellShow;
    public  GameObject m_LevelUpShow;
    public  GameObject m_ExchangeShow;
    public  GameObject m_WhoEquipShow;
    public  GameObject m_EquipShow;
    public  GameObject m_SelfExp;
    public  GameObject m_GetExp;
    public  UILabel m_RuneName;
    public  UILabel m_EXP;
    public  UILabel m_CanGetExp;
    public  UILabel m_SellPrice;
    public  UILabel m_GodGifePrice;
    public  UILabel m_Comment;
    public  UILabel m_WhoEquip;

    public UILabel m_LvUpBtnName;
    public UILabel m_SellBtnName;
    public UILabel m_EquipShowBtnName;

    public List<Color> m_RankColor = new List<Color>();
    public List<Color> m_OutLineColor = new List<Color>();

    public _RUNE_ m_Rune;
    public DB_RUNE_DATA m_DBRuneData;
    public UILabel m_WhoEquipSecondRow;
    /// <summary>
    /// Callback type that hands this card to its owner; Sell and LvUp use it.
    /// </summary>
    public delegate void SendRuneID(RuneCard RuneCard);
    public SendRuneID m_SellRune;
    public SendRuneID m_LvUpRune;
    public delegate void Retun();
    public Retun m_Retun;
    /// <summary>
    /// Receives the rune's unique id once equipping is decided; assigned by the owner.
    /// </summary>
    public CharacterWnd.Send m_Send;

    // Use this for initialization
    void Start()
    {
        // Clicking the equip area runs Send, which may ask for confirmation first.
        UIEventListener.Get(m_EquipShow).onClick += Send;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void SetEmpty(bool bEmpty)
    {
        // Empty placeholder cards all share one fixed name, while filled cards are named by rune
        // id; m_Rune must be set before calling with false.
        name = bEmpty ? 999999999.ToString() : m_Rune.id.ToString();
        m_Empty.SetActive(bEmpty);
        m_UnEmptyShow.SetActive(!bEmpty);
    }
    void Exchange()
    {
        // With too few god gift points this returns without sending anything.
        if (GData.PlayerParams.m_SelfData.nGodGiftPoint < m_Rune.uGodGiftExchange)
        {
            return;
        }

        C2M_ExchangeRune Exchange = new C2M_ExchangeRune();
        Exchange.uRuneID = (uint)m_Rune.id;
        Exchange.login_id = GData.m_lLoginID;

        TELRELIN.NetworkTasks.NetworkTask.PostPacket(Exchange);
    }
    void Sell()
    {
        m_SellRune(this);
    }
    public void Send(GameObject Obj)
    {
        // The equipper is read from the player's rune table by unique id rather than from this
        // card's copy, so a change made after SetData is seen.
        if (GData.PlayerParams.m_RuneDatas[m_DBRuneData.lUniqID].lWhoEquipUniqID != 0)
        {
            // A rune already worn by a hero needs confirmation, so DecideChangeRune is passed to a
            // CHOOSE tip as its callback instead of running at once.
            Tip t = new Tip(TipWnd.TipType.CHOOSE, _GAMEDATA_<uint, _STRINGDATA_>.GetData(168).pString, DecideChangeRune, null, string.Empty, string.Empty);
        }
        else
        {
            DecideChangeRune();
        }
    }
    /// <summary>
    /// Hands the id to the owner, then calls the return callback; both delegates must be assigned.
    /// </summary>
    void DecideChangeRune()
    {
        m_Send(m_DBRuneData.lUniqID);
        m_Retun();
    }
    void LvUp()
    {
        m_LvUpRune(this);
    }
    public void ShowSelfExp()
    {
        m_SelfExp.SetActive(true);
        m_GetExp.SetActive(false);
    }
    public void ShowGetExp()
    {
        m_SelfExp.SetActive(false);
        m_GetExp.SetActive(true);

    }

    public void SetData(bool bSell)
    {
        // The sell and level-up panels are exclusive. The exchange, equip and selection panels are
        // always hidden and the equipper panel is shown.
        m_LevelUpShow.SetActive(!bSell);
        m_SellShow.SetActive(bSell);
        
        m_ExchangeShow.SetActive(false);
        m_WhoEquipShow.SetActive(true);
        m_EquipShow.SetActive(false);
        m_SelectShow.SetActive(false);

        m_RuneName.text = m_Rune.pName;

        if (bSell)
        {
            m_SellBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(530).pString;

            m_SellPrice.text = m_Rune.GetSellPrice(m_DBRuneData.uLv).ToString();
        }
        else
        {
            
            // The level-up face shows the experience this rune would give and its own progress as
            // current/needed for its level, starting on the self-experience view.
            m_CanGetExp.text = string.Format(_STRINGDATA_.GetString(534), m_Rune.GetThisExp(m_DBRuneData.uLv));
            m_EXP.text = m_DBRuneData.uEXP + "/" + m_Rune.GetNeedExp(m_DBRuneData.uLv);

            ShowSelfExp();

            m_LvUpBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(531).pString;
        }
        // An equipped rune overrides the sell button label set above, on either face. The hero's
        // rank indexes both colour lists, which need an entry for each rank.
        if (0 != m_DBRuneData.lWhoEquipUniqID)
        {
            m_SellBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2525).pString;

            _HERODATA_ WhoEquipHero = _GAMEDATA_<uint, _HERODATA_>.GetData(m_DBRuneData.lWhoEquipUniqID);
            m_WhoEquip.text = WhoEquipHero.pName;
            m_WhoEquip.color = m_RankColor[(int)WhoEquipHero.cRank];
            m_WhoEquip.effectColor = m_OutLineColor[(int)WhoEquipHero.cRank];
            // The leading newline puts the second row under the hero name; with no equipper it
            // stays on the first line.
            m_WhoEquipSecondRow.text = "\n" + _GAMEDATA_<uint, _STRINGDATA_>.GetData(1503).pString;
        }
        else
        {
            m_WhoEquip.text = string.Empty;
            m_WhoEquipSecondRow.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1504).pString;
        }

        // Needs at least six star sprites. Stars sit 20 units apart, shifted by (6 - rank) * 10 so
        // the visible ones stay centred; rank 4 puts stars 0 to 3 at x -30, -10, 10, 30. Positions
        // are set absolutely, so repeated calls do not drift.
        for (int i = 0; i < 6; ++i)
        {
            m_Star[i].transform.localPosition = new Vector3(-50 + 20 * i, -40, -5) + new Vector3((6 - (int)m_Rune.cRank) * 10, 0, 0);

            if (i < (int)m_Rune.cRank)
            {
                m_Star[i].gameObject.SetActive(true);
            }
            else
            {
                m_Star[i].gameObject.SetActive(false);
            }
        }
        m_RuneLv.text = "Lv." + m_DBRuneData.uLv;
        m_Comment.text = m_Rune.GetComment((int)m_DBRuneData.uLv);
    }
    /// <summary>
    /// Like SetData(bool), but leaves the panels alone and picks the equip button label by whether
    /// a hero wears the rune.
    /// </summary>
    public void SetData()
    {
        m_RuneName.text = m_Rune.pName;

        if (0 != m_DBRuneData.lWhoEquipUniqID)
        {
            _HERODATA_ WhoEquipHero = _GAMEDATA_<uint, _HERODATA_>.GetData(m_DBRuneData.lWhoEquipUniqID);
            m_WhoEquip.text = WhoEquipHero.pName;
            m_WhoEquip.color = m_RankColor[(int)WhoEquipHero.cRank];
            m_WhoEquip.effectColor = m_OutLineColor[(int)WhoEquipHero.cRank];
            m_WhoEquipSecondRow.text = "\n" + _GAMEDATA_<uint, _STRINGDATA_>.GetData(1503).pString;
            m_EquipShowBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2525).pString;
        }
        else
        {
            m_WhoEquip.text = string.Empty;
            m_WhoEquipSecondRow.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1504).pString;
            m_EquipShowBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(2522).pString;
        }

        for (int i = 0; i < 6; ++i)
        {
            m_Star[i].transform.localPosition = new Vector3(-50 + 20 * i, -40, -5) + new Vector3((6 - (int)m_Rune.cRank) * 10, 0, 0);

            if (i < (int)m_Rune.cRank)
            {
                m_Star[i].gameObject.SetActive(true);
            }
            else
            {
                m_Star[i].gameObject.SetActive(false);
            }
        }

        m_RuneLv.text = "Lv." + m_DBRuneData.uLv;
        m_Comment.text = m_Rune.GetComment((int)m_DBRuneData.uLv);
    }

    /// <summary>
    /// Shows the highlight and swaps the level-up label; CancelSelect restores the other label.
    /// </summary>
    public void SetSelect()
    {
        m_SelectShow.SetActive(true);
        m_LvUpBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(533).pString;
    }

    public void CancelSelect()
    {
        m_SelectShow.SetActive(false);
        m_LvUpBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(532).pString;
    }

    public void SetCanGetExp()
    {
        m_GetExp.SetActive(true);
        m_SelfExp.SetActive(false);
    }
}
