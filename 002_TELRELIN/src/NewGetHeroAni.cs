/*
 * Plays a reveal for each newly obtained hero, one at a time, from the player's
 * m_NeverGetHeroDatas queue. CheckPlayEnd takes the next id and calls Play, which starts a chain
 * of timed coroutines that turn on particle stages in turn. The chain ends with the rank badge's
 * scale tween, whose finish calls EndShowRank. PlayingFlag is shared by the whole chain: clearing
 * it stops pending steps, and it tells a tap whether to skip or move on. Heroes with a big-face
 * picture get a second stage first; an empty queue ends the display.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using FY;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class NewGetHeroAni : MonoBehaviour 
{
    public GameObject m_par0173;
    public GameObject m_par0174;
    public GameObject m_par0175;
    public GameObject m_par0176;
    public GameObject m_par0177;
    public GameObject m_par0178;
    public GameObject m_Character;
    public GameObject m_HeroObj;
    public GameObject m_RankObj;
    public GameObject m_TouchScreem;
    public GameObject m_ReturnBtn;
    public GameObject m_HeroNameObj;
	
    public TweenScale m_Rank;
    public UISprite m_HeroPic;
    public UISprite m_HeroRank;
    public UISprite m_HeroAtals;
    public UILabel m_HeroName;
    public TweenPositionEx m_HeroPos;
    public TweenPositionEx m_HeroNamePos;
	
    public ParticleSystem m_par0173_1;
    public ParticleSystem m_par0173_2;
    public ParticleSystem m_par0173_3;
    public ParticleSystem m_par0173_4;
	
    private bool PlayingFlag;//动画播放标志
    private bool LegendFlag;//是不是传说
    /// <summary>
    /// Set by SetHeroAtlas when the hero has a comment, so the tap after the reveal opens the
    /// second stage.
    /// </summary>
    private bool AtalsFlag;
	
    private _HERODATA_ HeroData;
    private uint HreoID;

    void Start() 
    {
        // Starts the first reveal at once, or ends the display immediately if the queue is already
        // empty.
        CheckPlayEnd();
        
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_ReturnBtn.GetComponentInChildren<UISprite>().SetIconEx("BigReturnBtn", "atlas1jp_ui","OOMDATA/ALLINONE");
            m_ReturnBtn.transform.localPosition = new Vector3(435,290,-101);
            m_ReturnBtn.transform.localScale = new Vector3(90,60,1);
        }
    }

    void Play()
    {
        HeroData = _GAMEDATA_<uint, _HERODATA_>.GetData(HreoID);
        SetHeroPic();
        SetHeroAtlas();
        
		// GOD and LEGEND heroes get the extra par0175 effect, both in the normal sequence and when
		// skipped.
		if (HeroData.cRank == SVR_DEFINE.RANK.GOD || HeroData.cRank ==  SVR_DEFINE.RANK.LEGEND)//不是金银铜映现
        {
            LegendFlag = true;
        }
        else
        {
            LegendFlag = false;
        }

        m_HeroObj.SetActive(false);
        PlayingFlag = true;
        m_par0177.SetActive(true);
        m_par0177.particleSystem.Play();
        // Timeline from here: par0178 and par0173 start after 1 s; par0173's four inner systems
        // stop looping at about 2.7 s; par0174, the character and, for legends, par0175 appear at
        // about 3.4 s; the hero and the rank tween follow at about 3.6 s.
        StartCoroutine("Waitpar0177");
    }

    IEnumerator Waitpar0177()
    {
        float fStartTime = Time.time;
        float fEffectTime = 1f;
        // Each wait loop polls Time.time once per frame and quits silently if PlayingFlag is
        // cleared, so a skip tap stops the chain before the next stage starts.
        while (PlayingFlag)
        {
            if (Time.time - fStartTime > fEffectTime)
            {
                m_par0178.SetActive(true);
                m_par0178.particleSystem.Play();
                Playpar0173();

                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    void Playpar0173()
    {
        m_par0173.SetActive(true);
        m_par0173.particleSystem.Play();

        StartCoroutine("Waitpar0173");
    }


    IEnumerator Waitpar0173()
    {
        float fStartTime = Time.time;
        float fEffectTime = 1.7f;
        while (PlayingFlag)
        {
            if (Time.time - fStartTime > fEffectTime)
            {
                // Turning looping off lets the current particles run out instead of being cut;
                // ResetAll turns looping back on for the next hero.
                m_par0173_1.loop = false;
                m_par0173_2.loop = false;
                m_par0173_3.loop = false;
                m_par0173_4.loop = false;
                break;
            }
            yield return new WaitForEndOfFrame();
        }

        fStartTime = Time.time;
        fEffectTime = 0.7f;
        while (PlayingFlag)
        {
            if (Time.time - fStartTime > fEffectTime)
            {
                WaitRankPlay();
                break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator WaitForOpeneroObj()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.2f;
        while (PlayingFlag)
        {
            if (Time.time - fStartTime > fEffectTime)
            {
                m_HeroObj.SetActive(true);
                ShowRank();

                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    void ShowRank()
    {
        m_RankObj.SetActive(true);
        m_Rank.enabled = true;
        // The tween calls EndShowRank on this object by name when it completes, which is how the
        // playing state ends normally.
        m_Rank.eventReceiver = gameObject;
        m_Rank.callWhenFinished = "EndShowRank";
        m_Rank.Play(true);
    }

    void WaitRankPlay()
    {
        m_par0174.SetActive(true);
        m_par0174.particleSystem.Play();
        if (LegendFlag)
        {
            m_par0175.SetActive(true);
            m_par0175.particleSystem.Play();
        }
        m_Character.SetActive(true);

        StartCoroutine("WaitForOpeneroObj");
    }

    void EndShowRank()
    {
        // par0175, par0178, the hero and the rank stay on as the resting state the player taps
        // away from.
        m_par0173.SetActive(false);
        m_par0174.SetActive(false);
        m_par0176.SetActive(false);
        m_par0177.SetActive(false);

        m_par0173.particleSystem.Stop();
        m_par0173.particleSystem.Clear();
        PlayingFlag = false;
    }

    void OnTouchScreem(GameObject Obj)
    {
        // A tap during the sequence jumps to the final state; otherwise it either opens the second
        // stage or moves on to the next hero.
        if (PlayingFlag)//播放过程点击事件
        {
            PlayingFlag = false;
            ShowTheEnd();
        }
        else
        {
            if (AtalsFlag)//显示第二阶段
            {
                // ResetAll also clears AtalsFlag, so the tap after this stage takes the else
                // branch and moves on. It also puts the hero and name back at their tween start
                // positions before they replay.
                ResetAll();
                m_HeroNameObj.SetActive(true);
                m_Character.SetActive(true);
                m_par0176.SetActive(true);
                m_par0176.particleSystem.Play();
                m_HeroPos.Play(true);
                m_HeroNamePos.Play(true);
                StartCoroutine("WaitAtlas");
                // The tap target stays hidden until WaitAtlas turns it back on 0.4 s later, so no
                // taps are taken during the slide.
                m_TouchScreem.SetActive(false);
            }
            else//结束效果
            {
                PlayingFlag = false;
                CheckPlayEnd();
            }
        }
    }

    IEnumerator WaitAtlas()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.4f;
        while (true)
        {
            if (Time.time - fStartTime > fEffectTime)
            {
                m_TouchScreem.SetActive(true);

                yield break;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    void SetHeroPic()
    {
        m_HeroPic.gameObject.SetActive(false);
        UISpriteAnimation AniSprite = null;
        if(m_HeroPic.GetComponent<UISpriteAnimation>() != null)
        {
            AniSprite = m_HeroPic.gameObject.GetComponent<UISpriteAnimation>();
        }
        else
        {
            AniSprite = m_HeroPic.gameObject.AddComponent<UISpriteAnimation>();
        }
        
        // Same animated-portrait setup as the team slot: the first frame is the sprite plus "w01",
        // then all frames with the prefix plus "w0" loop at 8 fps, scaled by fSize on the parent.
        m_HeroPic.SetIconEx(HeroData.pHeroPicSprite + "w01",HeroData.pHeroPicAtlas,"OOMDATA/ROLE/");
        AniSprite.namePrefix = HeroData.pHeroPicSprite + "w0";
        AniSprite.loop = true;
        AniSprite.isPlaying = true;
        AniSprite.framesPerSecond = 8;
        m_HeroPic.transform.parent.localScale = new Vector3(HeroData.fSize,HeroData.fSize,1);
        
        m_HeroPic.gameObject.SetActive(true);

        // A rank other than these six leaves the badge icon unchanged.
        if (HeroData.cRank == SVR_DEFINE.RANK.GOD)
        {
            m_HeroRank.SetIconEx("God","atlas17_ui","OOMDATA/ALLINONE/");
        }
        if (HeroData.cRank == SVR_DEFINE.RANK.LEGEND)
        {
            m_HeroRank.SetIconEx("Legend","atlas17_ui","OOMDATA/ALLINONE/");
        }
        if (HeroData.cRank == SVR_DEFINE.RANK.GOLD)
        {
            m_HeroRank.SetIconEx("Gold","atlas17_ui","OOMDATA/ALLINONE/");
        }
        if (HeroData.cRank == SVR_DEFINE.RANK.SILVER)
        {
            m_HeroRank.SetIconEx("Silver","atlas17_ui","OOMDATA/ALLINONE/");
        }
        if (HeroData.cRank == SVR_DEFINE.RANK.COPPER)
        {
            m_HeroRank.SetIconEx("Copper","atlas17_ui","OOMDATA/ALLINONE/");
        }
        if (HeroData.cRank == SVR_DEFINE.RANK.IRON)
        {
            m_HeroRank.SetIconEx("Iron","atlas17_ui","OOMDATA/ALLINONE/");
        }

        // Both rank effects sit at half the portrait's local y scale, par0174 at z = -1 and
        // par0175 at z = 1.
        float fHeight = m_HeroPic.gameObject.transform.localScale.y / 2;

        m_par0174.transform.localPosition = new Vector3(0,fHeight,-1);
        m_par0175.transform.localPosition = new Vector3(0,fHeight,1);
    }

    void SetHeroAtlas()
    {
        // With an empty comment, no big-face picture or name is set and AtalsFlag stays false, so
        // the hero gets no second stage.
        if (HeroData.pComment == string.Empty)
        {
            return;
        }

        m_HeroAtals.SetIconEx(HeroData.pHeroShowSprite + "f",HeroData.pOnlyForBigFace,"OOMDATA/ROLE/");
        m_HeroName.text = HeroData.pName;

        AtalsFlag = true;
    }

    void CheckPlayEnd()
    {
        if (GData.PlayerParams.m_NeverGetHeroDatas.Count == 0)//播放完毕
        {
            MainScreenEx.m_MainScreenEx.m_MagicDoorWnd.EndAllShowNewHero();
        }
        else
        {
            ResetAll();
            // Each pass takes one id and removes it from the queue; ResetAll runs first so the
            // previous hero's effects and flags are cleared.
            HreoID = GData.PlayerParams.m_NeverGetHeroDatas.First();
            GData.PlayerParams.m_NeverGetHeroDatas.Remove(HreoID);
            Play();
        }
    }

    void ShowTheEnd()
    {
        // Puts the rank badge at scale 1 and turns on what the full sequence would have shown,
        // then reuses EndShowRank's cleanup.
        m_Rank.eventReceiver = gameObject;
        m_Rank.gameObject.transform.localScale = new Vector3(1f,1f,1f);
        m_Character.SetActive(true);
        m_HeroObj.SetActive(true);
        m_RankObj.SetActive(true);
        m_par0178.SetActive(true);
        if (LegendFlag)
        {
            m_par0175.SetActive(true);
            m_par0175.particleSystem.Play();
        }
        EndShowRank();
    }

    void ResetAll()
    {
        m_par0173.SetActive(false);
        m_par0174.SetActive(false);
        m_par0175.SetActive(false);
        m_par0176.SetActive(false);
        m_par0177.SetActive(false);
        m_par0178.SetActive(false);

        m_par0173_1.loop = true;
        m_par0173_2.loop = true;
        m_par0173_3.loop = true;
        m_par0173_4.loop = true;

        m_par0173.particleSystem.Stop();
        m_par0173.particleSystem.Clear();
        m_par0174.particleSystem.Stop();
        m_par0174.particleSystem.Clear();
        m_par0175.particleSystem.Stop();
        m_par0175.particleSystem.Clear();
        m_par0176.particleSystem.Stop();
        m_par0176.particleSystem.Clear();
        m_par0177.particleSystem.Stop();
        m_par0177.particleSystem.Clear();
        m_par0178.particleSystem.Stop();
        m_par0178.particleSystem.Clear();
        
        m_Rank.enabled = false;
        m_Character.SetActive(false);
        m_HeroObj.SetActive(false);
        m_RankObj.SetActive(false);
        m_HeroNameObj.SetActive(false);
        
        // Clears the hero data and flags and puts both sliding objects back at their tween start
        // positions.
        m_Rank.Reset();
        HreoID = 0;
        HeroData = null;
        LegendFlag = false;
        m_HeroPos.transform.localPosition = m_HeroPos.m_from;
        m_HeroNamePos.transform.localPosition = m_HeroNamePos.m_from;
        AtalsFlag = false;
    }

    public void ReturnBtn()
    {
        // Ends the display at once, even with heroes still in the queue.
        MainScreenEx.m_MainScreenEx.m_MagicDoorWnd.EndAllShowNewHero();
    }
}
