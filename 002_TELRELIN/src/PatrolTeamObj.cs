/*
 * Drives one patrol slot on the main screen. SetShow redraws the slot from bLock and HeroData, and
 * keeps MainScreenEx's AdvantureList entry under key cCardNum in step with the hero shown.
 * ResetAdvantureApShow refreshes only the AP sprite. Callers set HeroData, bLock and cCardNum
 * first, then call SetShow. A stale entry is destroyed and removed before a new one is added, so
 * the list holds at most one Advanture per slot key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class PatrolTeamObj : MonoBehaviour
{
    /// <summary>
    /// Added to this object's click event in Start. Assign it before Start runs: += combines the
    /// delegate value held at that moment, so later reassignments are not picked up, and a null
    /// value adds nothing.
    /// </summary>
    public UIEventListener.VoidDelegate Click;
    public _HERODATA_ HeroData;   // 对应的伙伴配置数据
    public DB_HERO_DATA m_HeroDBData;  // 对应的伙伴数据
    public DB_ADVANTUREAP_DATA m_Ap;   // 对应的伙伴历练点数据
    public GameObject m_EmptyShow;
    public GameObject m_NoHeroShow;
    public UISprite m_HeroShow;
    public bool bLock = true;
    public Advanture m_Advanture;
    public UISprite m_AdvantureAp;
    /// <summary>
    /// Slot key into MainScreenEx's AdvantureList; SetShow reads, removes and adds the entry under
    /// this key.
    /// </summary>
    public byte cCardNum;
    // Use this for initialization
    void Start ()
    {
        UIEventListener.Get(gameObject).onClick += Click;
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    #region 功能函数

    public void SetShow()
    {
        // 清理以前的伙伴对象
        if (MainScreenEx.m_MainScreenEx.AdvantureList.ContainsKey(cCardNum))
        {
            // An entry whose Hero is null is left in place and is not recreated below, because the
            // creation step only runs when the key is missing.
            if (null != MainScreenEx.m_MainScreenEx.AdvantureList[cCardNum].Hero)
            {
                // 有历练格子
                if (null == HeroData)
                {
                    // 没有英雄了
                    UnityEngine.Object.DestroyImmediate(MainScreenEx.m_MainScreenEx.AdvantureList[cCardNum].Hero.gameObject);
                    MainScreenEx.m_MainScreenEx.AdvantureList.Remove(cCardNum);
                }
                else
                {
                    if (MainScreenEx.m_MainScreenEx.AdvantureList[cCardNum].Hero.HeroData.id != HeroData.id)
                    {
                        // 但不是同一个伙伴
                        UnityEngine.Object.DestroyImmediate(MainScreenEx.m_MainScreenEx.AdvantureList[cCardNum].Hero.gameObject);
                        MainScreenEx.m_MainScreenEx.AdvantureList.Remove(cCardNum);
                    }
                }
            }
        }

        // All four visuals are hidden first so only the visuals of one state (locked, no hero, or
        // hero) end up visible.
        m_EmptyShow.SetActive(false);
        m_AdvantureAp.gameObject.SetActive(false);

        m_NoHeroShow.SetActive(false);
        m_HeroShow.gameObject.SetActive(false);

        // 添加场景效果
        if (bLock)
        {
            m_EmptyShow.SetActive(true);
            return;
        }
        if (null == HeroData)
        {
            m_NoHeroShow.SetActive(true);
        }
        else
        {
            if (!MainScreenEx.m_MainScreenEx.AdvantureList.ContainsKey(cCardNum))
            {
                if (null != HeroData)
                {
                    Advanture advanture = new Advanture(MainScreenEx.m_MainScreenEx.m_MainScreen.gameObject, HeroData);
                    MainScreenEx.m_MainScreenEx.AdvantureList.Add(cCardNum, advanture);

                }

            }

            // Reuses the animation component if the sprite already has one, so repeated SetShow
            // calls do not stack components.
            UISpriteAnimation a = null;
            if (null != m_HeroShow.GetComponent<UISpriteAnimation>())
            {
                a = m_HeroShow.gameObject.GetComponent<UISpriteAnimation>();
            }
            else
            {
                a = m_HeroShow.gameObject.AddComponent<UISpriteAnimation>();
            }
            // Frames are named sprite + "w0" + frame number. For pHeroPicSprite "abc", the first
            // frame is "abcw01" and the animation prefix is "abcw0", played looping at 8 frames
            // per second.
            m_HeroShow.SetIconEx(HeroData.pHeroPicSprite + "w01", HeroData.pHeroPicAtlas, "OOMDATA/ROLE/");
            a.namePrefix = HeroData.pHeroPicSprite + "w0";
            a.loop = true;
            a.isPlaying = true;
            a.framesPerSecond = 8;
            
            // 伙伴大小修改
            m_HeroShow.transform.parent.localScale = new Vector3(HeroData.fSize, HeroData.fSize, 1.0f);
            m_HeroShow.gameObject.SetActive(true);
            m_AdvantureAp.gameObject.SetActive(true);
            m_AdvantureAp.spriteName = GData.PlayerParams.GetHeroApString(HeroData.id);
        }
    }

    /// <summary>
    /// Refreshes only the AP sprite without rebuilding the slot; with no hero it clears the sprite
    /// name.
    /// </summary>
    public void ResetAdvantureApShow()
    {
        if (null == HeroData)
        {
            m_AdvantureAp.spriteName = string.Empty;
        }
        else
        {
            m_AdvantureAp.spriteName = GData.PlayerParams.GetHeroApString(HeroData.id);
        }
    }

    #endregion
}
