/*
 * Draws one equipment slot. From m_ItemData it looks up the item and mold tables to fill in the
 * name, level, icon, rank frame, stars, bonus stat, grade text and wearer. A caller sets
 * m_ItemData and calls SetData, or uses ReSetData, and then calls one of the four button setters,
 * which picks the button label for the current screen. A null item switches the slot to its empty
 * state in each of these entry points. Clicks on the button reach OnClickBtn, which hands
 * m_ItemData to m_OnClickBtnCallback.
 */
using UnityEngine;
using FY;
using TELRELIN.GameData;
using System.Collections.Generic;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class EquipObj : MonoBehaviour
{
    // 参数
    public MoldWnd m_MoldWnd;
    public List<UISprite> m_EquipStar = new List<UISprite>();               // 隐藏等级前面用的星星(基础等级)
    public GameObject m_ClickBtn;
    public GameObject m_ClickBtnLabel;
    public GameObject m_Empty;
    public GameObject m_Bg;
    public UILabel m_EquipName;                                             // 名称
    public UILabel m_Lv;                                                    // 等级
    public UILabel m_Add;                                                   // 增加的属性
    public UILabel m_WhoEquip;                                              // 谁装备
    public UILabel m_Quality;                                               // 随机等级
    public UISprite m_EquipIcon;                                            // 图标
    public UISprite m_EquipRankBox;                                         // 图标等级框
    public List<Color32> m_QualityColor = new List<Color32>();              // 随机等级名字颜色
    public List<Color> m_RankColor = new List<Color>();                     // 文字用的颜色表
    public List<Color> m_OutLineColor = new List<Color>();                  // 文字用的描边颜色表

    // 伙伴数据
    public DB_ITEM_DATA m_ItemData;
    public UILabel m_WhoEquipSecondRow;

    // 自己的委托
    public CharacterWnd.Send m_Send;
    public delegate void Retun();
    public delegate void Reset(DB_ITEM_DATA Data);

    // 注册ClickBtn委托
    public delegate void OnClickBtnCallback(DB_ITEM_DATA itemDBData);
    /// <summary>
    /// OnClickBtn invokes this with m_ItemData, and EquipWnd assigns it when it builds a slot.
    /// </summary>
    public OnClickBtnCallback m_OnClickBtnCallback;

    void Start()
    {
        m_MoldWnd = MainScreenEx.m_MainScreenEx.m_MoldWnd;
        // Binds the button's click to OnClickBtn through NGUI's UIEventListener.
        UIEventListener.Get(m_ClickBtn).onClick = OnClickBtn;
    }
    

    void Update()
    {
    }

    public void OnClickBtn(GameObject obj)
    {
         // m_OnClickBtnCallback must be assigned before the first click.
         m_OnClickBtnCallback(m_ItemData);
    }

    // 显示
    public void SetMoldBtn()
    {
        if (null == m_ItemData)
        {
            SetEmpty();
            return;
        }

        m_Empty.SetActive(false);

        // The wearer is read from the player's item table by unique ID rather than from
        // m_ItemData. When nobody wears the item, the wearer name is cleared and string 1504 fills
        // the second row, as SetData does.
        if (GData.PlayerParams.m_ItemDatas[m_ItemData.lUniqID].lWhoEquipUniqID != 0)
        {
            m_ClickBtnLabel.GetComponent<UILabel>().text = _STRINGDATA_.GetString(2523);
        }
        else
        {
            m_ClickBtnLabel.GetComponent<UILabel>().text = _STRINGDATA_.GetString(2523);
            m_WhoEquip.text = string.Empty;
            m_WhoEquipSecondRow.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1504).pString;
        }
    }

    public void SetStrengtheningBtn()
    {
        if (null == m_ItemData)
        {
            SetEmpty();
            return;
        }

        m_Empty.SetActive(false);

        if (GData.PlayerParams.m_ItemDatas[m_ItemData.lUniqID].lWhoEquipUniqID != 0)
        {
            m_ClickBtnLabel.GetComponent<UILabel>().text = _STRINGDATA_.GetString(2524);
        }
        else
        {
            m_ClickBtnLabel.GetComponent<UILabel>().text = _STRINGDATA_.GetString(2524);
            m_WhoEquip.text = string.Empty;
            m_WhoEquipSecondRow.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1504).pString;
        }
    }

    public void SetEquipBtn()
    {
        if (null == m_ItemData)
        {
            SetEmpty();
            return;
        }

        m_Empty.SetActive(false);
        m_ClickBtnLabel.GetComponent<UILabel>().text = _STRINGDATA_.GetString(2522);
    }

    public void SetEquipToHeroBtn()
    {
        if (null == m_ItemData)
        {
            SetEmpty();
            return;
        }

        m_Empty.SetActive(false);

        // Unlike SetEquipBtn, this label depends on whether the item is already worn.
        if (GData.PlayerParams.m_ItemDatas[m_ItemData.lUniqID].lWhoEquipUniqID != 0)
        {
            m_ClickBtnLabel.GetComponent<UILabel>().text = _STRINGDATA_.GetString(2525);
        }
        else
        {
            m_ClickBtnLabel.GetComponent<UILabel>().text = _STRINGDATA_.GetString(2522);
            m_WhoEquip.text = string.Empty;
            m_WhoEquipSecondRow.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1504).pString;
        }
    }

    public void SetEmpty()
    {
        // Hides every direct child, then turns the placeholder and background back on, so they are
        // the only parts left showing when they sit among those children.
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            transform.GetChild(i).gameObject.SetActive(false);
        }
        m_Empty.SetActive(true);
        m_Bg.SetActive(true);
    }

    /// <summary>
    /// Swaps the shown item and redraws it. Passing null turns the slot into an empty one.
    /// </summary>
    public void ReSetData(DB_ITEM_DATA Data)
    {
        m_ItemData = Data;
        SetData();
    }
    public void SetData()
    {
        if (null == m_ItemData)
        {
            SetEmpty();
            return;
        }

        // Reverses SetEmpty: every direct child becomes active again before the placeholder is
        // hidden.
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            transform.GetChild(i).gameObject.SetActive(true);
        }
        m_Empty.SetActive(false);

        // The item template is found by item ID, and its mold entry supplies the bonus type used
        // below.
        _ITEMOOM_ Soul = _GAMEDATA_<uint, _ITEMOOM_>.GetData(m_ItemData.uItemID);
        _MOLD_ Mold = _GAMEDATA_<uint, _MOLD_>.GetData(Soul.uMoldID);

        // 名称
        m_EquipName.text = Soul.pName;

        // 等级
        m_Lv.text = "LV." + m_ItemData.uLv.ToString();

        // 头像
        m_EquipIcon.SetIconEx(Soul.pIconID, "itemicon", "OOMDATA/ICON/");

        // 框
        m_EquipRankBox.spriteName = "ItemBox" + (SVR_DEFINE.RANK)Soul.cRank;

        // 星
        for (int i = 0; i < 6; i++)
        {
            // Six stars start 20 apart from x = -50 and shift right by (6 - rank) * 10 so the
            // visible ones stay centered. Rank 3 puts stars 0, 1 and 2 at -20, 0 and 20.
            // m_EquipStar needs at least six entries.
            m_EquipStar[i].transform.localPosition = new Vector3(new Vector3(-50 + 20 * i, -40, -5).x + ((6 - Soul.cRank) * 10), new Vector3(-50 + 20 * i, -40, -5).y, new Vector3(-50 + 20 * i, -40, -5).z);
            if (i < Soul.cRank)
            {
                m_EquipStar[i].gameObject.SetActive(true);
            }
            else
            {
                m_EquipStar[i].gameObject.SetActive(false);
            }
        }

        // 增加的数值
        switch (Mold.cAddType)
        {
            // Only the attack, defense and HP types write m_Add, so any other type leaves the
            // previous text. Each value comes from the mold using the item's level, growth value
            // and start value.
            case _MOLD_.AddType.AType_ATK:
                {
                    // 基础等级的加容
                    m_Add.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(503).pString + " + " + Mold.GetAtk((int)m_ItemData.uLv, m_ItemData.GrowUpValue, m_ItemData.uStartValue);
                    break;
                }
            case _MOLD_.AddType.AType_DEF:
                {
                    // 基础等级的加容
                    m_Add.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(504).pString + " + " + Mold.GetDEF((int)m_ItemData.uLv, m_ItemData.GrowUpValue, m_ItemData.uStartValue);
                    break;
                }
            case _MOLD_.AddType.AType_HP:
                {
                    // 基础等级的加容
                    m_Add.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(505).pString + " + " + Mold.GetHP((int)m_ItemData.uLv, m_ItemData.GrowUpValue, m_ItemData.uStartValue);
                    break;
                }
        }
        // 随机等级
        switch (m_ItemData.cMoldLv)
        {
            // Grades 1 to 4 map to strings 111 to 114. The color below is indexed by grade minus
            // one, so the grade must be at least 1 and within m_QualityColor's count.
            case 1:
                {
                    m_Quality.text = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._STRINGDATA_>.GetData(111).pString;
                    break;
                }

            case 2:
                {
                    m_Quality.text = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._STRINGDATA_>.GetData(112).pString;
                    break;
                }

            case 3:
                {
                    m_Quality.text = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._STRINGDATA_>.GetData(113).pString;
                    break;
                }

            case 4:
                {
                    m_Quality.text = TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._STRINGDATA_>.GetData(114).pString;
                    break;
                }
        }
        m_Quality.color = m_QualityColor[m_ItemData.cMoldLv - 1];
        // 是否装备
        if (m_ItemData.lWhoEquipUniqID != 0)
        {
            // The wearer's ID is used as the key into the hero table. The hero's rank indexes both
            // the text color list and the outline color list.
            _HERODATA_ Hero = _GAMEDATA_<uint, _HERODATA_>.GetData(m_ItemData.lWhoEquipUniqID);

            m_WhoEquip.text = Hero.pName;
            m_WhoEquip.color = m_RankColor[(int)Hero.cRank];
            m_WhoEquip.effectColor = m_OutLineColor[(int)Hero.cRank];
            // The leading newline pushes this text under the wearer's name.
            m_WhoEquipSecondRow.text = "\n" + _GAMEDATA_<uint, _STRINGDATA_>.GetData(1503).pString;
        }
        else
        {
            m_WhoEquip.text = string.Empty;
            m_WhoEquipSecondRow.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(1504).pString;
        }
    }
}
