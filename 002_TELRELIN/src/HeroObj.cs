/*
 * Displays one hero as a selectable card: portrait, rank, army type, level, battle count, name, up
 * to six rarity stars and a new-hero marker. UpdateData stores the player's hero record and looks
 * up its static table row, and UpdateWidges then draws from both, so it must run after UpdateData.
 * SetDataInAddFriendWnd does the lookup and the drawing in one call for a friend's hero. Press and
 * click events go through a static pressed-tile slot and the m_Click callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using TELRELIN;
using TELRELIN.GameData;
using TELRELIN.Network;
using TELRELIN.Network.Protocols;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer; 

public class HeroObj : MonoBehaviour 
{
    public UISprite m_Face;
    public GameObject m_BounsProbabilityShow;
    public GameObject m_OnlyFriendShow;
    public GameObject m_BattleTimesShow;
    public UILabel m_FriendName;
    public UILabel m_Level;
    public UILabel m_BattleTimes;
    public UISprite m_Arms;
    public UISprite m_Rank;
    public List<UISprite> m_StarList;
    public GameObject m_Wait;
    public GameObject m_Accept;
    public GameObject m_NotSelectUse;
    public GameObject m_SelectUse;
    public UILabel m_AddFriendNum;
    public GameObject m_AddFriendPointShow;

    public _HERODATA_ m_HeroData;
    public DB_HERO_DATA m_DBHeroData;
    public FriendHeroData m_FriendData;

    public delegate void ClickHeroObj(DB_HERO_DATA HeroDBData);

    public GameObject m_NewGetTip;
    /// <summary>
    /// Shared by every HeroObj: holds the tile that last received a press-down, and is cleared on
    /// each release.
    /// </summary>
    public static HeroObj g_PressedHeroObj = null;

    public Vector3 m_Center;
    public ClickHeroObj m_Click;
    // Use this for initialization
	void Start () 
    {
        // Japanese builds swap the accept and wait badges for sprites from the Japanese atlases.
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_Accept.GetComponent<UISprite>().SetIconEx("AgreeAddFriendTip", "atlas11jp_ui", "OOMDATA/ALLINONE");
            m_Wait.GetComponent<UISprite>().SetIconEx("WaitDecideTip", "atlas12jp_ui", "OOMDATA/ALLINONE");
        }
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    /// <summary>
    /// 介面更新
    /// </summary>
    public void UpdateData(DB_HERO_DATA HeroData)
    {
        m_DBHeroData = HeroData;
        // m_DBHeroData carries the per-player values (level, battle count) and m_HeroData the
        // static table row found by uID.
        m_HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(m_DBHeroData.uID);
    }
    /// <summary>
    /// 更新窗口
    /// </summary>
    public void UpdateWidges()
    {
        // The portrait sprite name is the table's show sprite with an "l" suffix added.
        m_Face.SetIconEx(m_HeroData.pHeroShowSprite + "l", m_HeroData.pHeroShowAtlas, "OOMDATA/ROLE/");
        m_Rank.spriteName = m_HeroData.cRank.ToString();
        m_Arms.spriteName = "ArmyType" + m_HeroData.cArmyType;
        m_BattleTimes.text = m_DBHeroData.uNum.ToString();
        m_Level.text = m_DBHeroData.uLv.ToString();
        m_FriendName.text = m_HeroData.pName;
        // m_StarList needs at least six entries; with cRarity 3, stars 0 to 2 are shown and stars
        // 3 to 5 are hidden.
        for(int i = 0; i < 6; i ++ )
        {
            if (i < m_HeroData.cRarity)
            {
                m_StarList[i].gameObject.SetActive(true);
            }
            else
            {
                m_StarList[i].gameObject.SetActive(false);
            }
        }

        // The new marker follows whether this hero's uID is still among the player's newly
        // obtained heroes.
        if (GData.PlayerParams.m_NewGetHeroDatas.ContainsKey(m_DBHeroData.uID))
        {
            m_NewGetTip.SetActive(true);
        }
        else
        {
            m_NewGetTip.SetActive(false);
        }
    }

    public void SetSelect()
    {
        m_SelectUse.SetActive(true);
    }

    public void CancelSelect()
    {
        m_SelectUse.SetActive(false);
    }

    /// <summary>
    /// UI上更新在新增好友视窗里的数据
    /// </summary>
    public void SetDataInAddFriendWnd(FriendHeroData FriendData)
    {
        m_FriendData = FriendData;
        m_DBHeroData = m_FriendData.HeroData;
        m_HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(m_FriendData.HeroData.uID);
        m_Face.SetIconEx(m_HeroData.pHeroShowSprite + "l", m_HeroData.pHeroShowAtlas, "OOMDATA/ROLE/");
        m_Rank.spriteName = m_HeroData.cRank.ToString();
        m_Arms.spriteName = "ArmyType" + m_HeroData.cArmyType;
        m_BattleTimes.text = m_FriendData.HeroData.uNum.ToString();
        m_Level.text = m_FriendData.HeroData.uLv.ToString();
        // The label shows the friend's name rather than the hero name that UpdateWidges uses.
        m_FriendName.text = m_FriendData.pFriendName;

        NGUITools.SetActive(gameObject, true);

        // The battle count stays visible while the friend-only, wait and accept badges are hidden.
        m_BattleTimesShow.SetActive(true);
        m_OnlyFriendShow.SetActive(false);
        m_Wait.SetActive(false);
        m_Accept.SetActive(false);
        for (int i = 0; i < 6; i++)
        {
            if (i < m_HeroData.cRarity)
            {
                m_StarList[i].gameObject.SetActive(true);
            }
            else
            {
                m_StarList[i].gameObject.SetActive(false);
            }
        }
    }

    IEnumerator OnPress(bool isPressed)
    {
        // A disabled component ignores presses; on press-down the tile only records itself and
        // stops.
        if (!enabled) yield break;

        if (isPressed)
        {
            g_PressedHeroObj = this;
            yield break;
        }

        UIButtonScale scale = GetComponent<UIButtonScale>();

        // If the release reaches a tile other than the one last pressed, its UIButtonScale is
        // switched off across one yielded frame and then back on.
        if (scale != null && g_PressedHeroObj != this)
        {
            scale.enabled = false;
            yield return null;
            scale.enabled = true;
        }

        g_PressedHeroObj = null;
    }

    void OnClick()
    {
        // The callback receives the per-player record, not the table row, and a disabled tile
        // reports no clicks.
        if (enabled && m_Click != null)
        {
            m_Click(m_DBHeroData);
        }
    }
}
