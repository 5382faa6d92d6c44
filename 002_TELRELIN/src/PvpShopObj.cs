/*
 * Shows one PvP shop item as a cell: name, description, a rank box, rank stars and the PvP reward
 * cost. With no item data, SetData blanks the cell through SetEmpty instead. SetSelect and
 * CancelSelect toggle the highlight and swap the button caption between two string-table entries.
 * SelectItem passes this cell's shop entry to the m_SelectItem delegate, which must be assigned
 * first.
 */
using UnityEngine;
using System.Collections.Generic;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class PvpShopObj : MonoBehaviour
{
    public UISprite m_Icon;
    public GameObject m_SelectBtn;
    public GameObject m_Empty;
    public GameObject m_Bg;
    public GameObject m_SelectShow;
    public _PVPDATA_ m_PvpShopGameData;
    public _ITEMOOM_ m_ItemGameData = null;
    public UILabel m_ItemNum;
    public UILabel m_ItemName;
    public UILabel m_Comment;
    public UILabel m_Comment2;
    public UILabel m_Comment3;
    public GameObject m_ItemShow;
    public UISprite m_RankBox;
    /// <summary>
    /// Needs at least six entries, because SetData positions stars 0 to 5.
    /// </summary>
    public List<UISprite> m_Star = new List<UISprite>();
    public delegate void SelectItemAction(_PVPDATA_ pvpShopGameData);
    public UILabel m_SelectBtnName;
    public SelectItemAction m_SelectItem = null;
    public List<Color32> m_QualityColor = new List<Color32>();
    public List<Color> m_RankColor = new List<Color>();
    public List<Color> m_OutLineColor = new List<Color>();
	
	void Start()
	{
        m_SelectShow.SetActive(false);
	}

	void Update()
	{
	
	}

    /// <summary>
    /// Hides every child, then shows only the empty marker and the background.
    /// </summary>
    public void SetEmpty()
    {
        int nChildCount = transform.GetChildCount();
        for (int i = 0; i < nChildCount; ++i)
        {
            GameObject child = transform.GetChild(i).gameObject;
            child.SetActive(false);
        }
        m_Empty.SetActive(true);
        m_Bg.SetActive(true);
    }

    void SelectItem()
    {
        m_SelectItem(m_PvpShopGameData);
    }

	public void SetData(bool bShowNum = true, bool bShowEquip = false)
    {
        if (m_ItemGameData == null)
        {
            this.SetEmpty();
            return;
        }
        m_ItemNum.text = string.Empty;
        m_ItemName.text = m_ItemGameData.pName;
        m_Comment.text = m_ItemGameData.pComment;
        m_Comment2.text = string.Empty;
        m_Comment3.text = string.Empty;
        m_ItemShow.SetActive(true);
        m_SelectBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(532).pString;
        m_RankBox.spriteName = "ItemBox" + (TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.RANK)(m_ItemGameData.cRank);
        for (int i = 0; i < 6; ++i)
        {
            // Stars are spaced 20 apart and shifted by (6 - rank) * 10 so the visible ones stay
            // centred. For rank 3 the shift is 30, which puts stars 0 to 2 at x = -20, 0 and 20.
            m_Star[i].transform.localPosition = new Vector3(-50 + 20 * (float)i, -40, -5) + new Vector3((6 - (byte)m_ItemGameData.cRank) * 10, 0, 0);
            if (i < (int)(byte)m_ItemGameData.cRank)
            {
                m_Star[i].gameObject.SetActive(true);
            }
            else
            {
                m_Star[i].gameObject.SetActive(false);
            }
        }

        m_Comment3.text = m_PvpShopGameData.nPvpReward.ToString();
    }

    public void SetSelect()
    {
        m_SelectShow.SetActive(true);
        m_SelectBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(533).pString;
    }

    public void CancelSelect()
    {
        m_SelectShow.SetActive(false);
        m_SelectBtnName.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(532).pString;
    }
}
