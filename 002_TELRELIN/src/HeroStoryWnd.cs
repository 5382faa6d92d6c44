/*
 * Plays the hero story intro: the hero's portrait, name and random talk lines, plus a door that
 * starts the move into the hero's stage window. SetData loads the hero's sprites and hides the
 * talk box, small sprite and light. A click on the hero shows a talk line, and a click on the door
 * fades out the portrait and talk UI and zooms the door and background. LightEffect plays the
 * light tween, and when it finishes OpenHeroStoryStageWnd opens the stage window for the hero
 * passed to SetData, so SetData must run first.
 */
using UnityEngine;
using TELRELIN.GameData;
using FY;

public class HeroStoryWnd : MonoBehaviour 
{
    public GameObject m_TipIcon;

    //Door
    public GameObject m_DoorObj;
    public UISprite m_Door;
    public TweenPositionEx m_DoorPos;
    public TweenScaleEx m_DoorScale;
    public TweenPositionEx m_BGPos;
    public TweenScaleEx m_BGScale;
    public TweenAlpha m_LightEffect;

    //HeroPicSmall
    public UISprite m_SmallHeroPic;
    public GameObject m_Hero;

    //BigHeroPic
    public UISprite m_BigHeroPic;
    public TweenPositionEx m_BigHeroPos;
    public TweenAlpha m_BigHeroAlpha;

    //TalkBtn
    public TweenPositionEx m_HeroTalkBtnPos;
    public TweenAlpha m_HeroTalkBtnAlpha;

    //TalkBox
    public GameObject m_TalkBox;
    public TweenPositionEx m_TalkBoxPos;
    public TweenAlpha m_TalkBoxAlpha;

    //TalkText
    public UILabel m_TalkText;
    public TweenPositionEx m_TalkTextPos;
    public TweenAlpha m_TalkTextAlpha;

    //Name
    public UILabel m_HeroName;

    /// <summary>
    /// Duration of the portrait and talk fade-out; the next two fields are the door zoom factor and
    /// the duration of the door and background zoom.
    /// </summary>
    public float m_fHeroPicDisappear;
    public float m_fDoorScaleRate;
    public float m_fGoToStageDur;

    _HERODATA_ m_HeroData;

    // Use this for initialization
    void Start () 
    {
        // Japanese builds swap in a different tip sprite before its pulse tween starts.
        if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_TipIcon.GetComponent<UISprite>().SetIconEx("GoBattleTip", "atlas10jp_ui", "OOMDATA/ALLINONE");
        }
        m_TipIcon.GetComponent<TweenScaleEx>().Play(true);
        UIEventListener.Get(m_Hero).onClick = ShowTalk;
        UIEventListener.Get(m_DoorObj).onClick = PlayGoStageEffect;
    }
	
    // Update is called once per frame
    void Update () 
    {

    }

    public void SetData(_HERODATA_ HeroData)
    {
        m_TalkBox.SetActive(false);
        m_HeroData = HeroData;
        // Sprite names are built from the hero's data with fixed suffixes. The small sprite's
        // animation prefix is also set so that it plays this hero's frames.
        m_BigHeroPic.SetIconEx(HeroData.pHeroShowSprite + "f", HeroData.pOnlyForBigFace, "OOMDATA/ROLE/");
        m_SmallHeroPic.SetIconEx(HeroData.pHeroPicSprite + "w01", HeroData.pHeroPicAtlas, "OOMDATA/ROLE/");
        m_SmallHeroPic.gameObject.GetComponent<UISpriteAnimation>().namePrefix = HeroData.pHeroPicSprite + "r0";
        m_HeroName.text = HeroData.pName;
        m_SmallHeroPic.gameObject.SetActive(false);
        m_LightEffect.gameObject.SetActive(false);
    }

    void PlayGoStageEffect (GameObject Obj)
    {
        m_TipIcon.SetActive(false);
        m_SmallHeroPic.gameObject.SetActive(true);

        m_BigHeroPos.duration = m_fHeroPicDisappear;
        m_BigHeroAlpha.duration = m_fHeroPicDisappear;

        m_HeroTalkBtnPos.duration = m_fHeroPicDisappear;
        m_HeroTalkBtnAlpha.duration = m_fHeroPicDisappear;

        m_TalkBoxPos.duration = m_fHeroPicDisappear;
        m_TalkBoxAlpha.duration = m_fHeroPicDisappear;

            m_TalkTextPos.duration = m_fHeroPicDisappear;
            m_TalkTextAlpha.duration = m_fHeroPicDisappear;

        m_BigHeroPos.Play(true);
        m_BigHeroAlpha.Play(true);

        m_HeroTalkBtnPos.Play(true);
        m_HeroTalkBtnAlpha.Play(true);

        m_TalkBoxPos.Play(true);
        m_TalkBoxAlpha.Play(true);

        m_TalkTextPos.Play(true);
        m_TalkTextAlpha.Play(true);

        // The door scales from its current fill size to that size times the rate; for example, 200
        // by 100 with a rate of 3 grows to 600 by 300.
        m_DoorScale.m_from = new Vector3(m_Door.FillWidth, m_Door.FillHeight, 1);
        m_DoorScale.m_to = new Vector3(m_Door.FillWidth * m_fDoorScaleRate, m_Door.FillHeight * m_fDoorScaleRate, 1);

        m_DoorScale.duration = m_fGoToStageDur;
        m_DoorPos.duration = m_fGoToStageDur;
        m_DoorScale.Play(true);
        m_DoorPos.Play(true);

        m_BGScale.duration = m_fGoToStageDur;
        m_BGScale.Play(true);
    }

    void ShowTalk(GameObject Obj)
    {
        if(!m_TalkBox.activeInHierarchy)
        {
            m_TalkBox.SetActive(true);
        }
        // The roll gives 0, 1 or 2, so talk lines past the third are never shown; the count
        // check leaves the old text when the hero has fewer lines.
        int nRanNum = TELRELIN.Utility.GetRandomInt(0, 2);
        if(nRanNum < m_HeroData.pTalk.Count)
        {
            m_TalkText.text = m_HeroData.pTalk[nRanNum];
        }
    }

    void LightEffect()
    {
        m_LightEffect.gameObject.SetActive(true);
        m_LightEffect.Play(true);
        // The finish callback is given by method name, so it only fires while
        // OpenHeroStoryStageWnd keeps that exact name.
        m_LightEffect.callWhenFinished = "OpenHeroStoryStageWnd";
    }

    void OpenHeroStoryStageWnd()
    {
        // Resetting the light tween lets it play from the start next time, and the stage window
        // opens with stage 0.
        m_LightEffect.Reset();
        MainScreenEx.m_MainScreenEx.OpenHeroStoryStageWnd(m_HeroData.id, 0);
    }
}
