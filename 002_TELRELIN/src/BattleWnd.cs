/*
 * Drives the battle screen. CreateBattle lays out the stage background pictures side by side and
 * derives the horizontal scroll bounds and the minimap field-bar scale from their total width. It
 * then adds a BattleHandle component and hands it the stage. Almost every handler, including the
 * per-frame camera follow in Update, dereferences m_battlehandle, which is only assigned in
 * CreateBattle, so that call must come first. Button clicks for heroes, items and the god slot are
 * forwarded to BattleHandle or HeroObjBar. Coroutines play skill and hit particles, floating
 * damage numbers and the end-of-battle picture, and then hand off to the stage window or, for PvP,
 * to a result request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FY;
using TELRELIN.GameData;
using TELRELIN.Network;
using UnityEngine;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class BattleWnd : MonoBehaviour
{
    /// <summary>
    /// Resource folder for the stage background sprites used with SetIconEx in CreateBattle.
    /// </summary>
    public const string BATTLE_BG_PIC_PATH = "OOMDATA/BATTLESTAGEBG/";
    public const string HERO_PIC_PATH = "OOMDATA/ROLE/";
    /// <summary>
    /// Upper bound on the stage picture slots scanned in CreateBattle; it also sets the numeric
    /// suffix of each picture name.
    /// </summary>
    public const int MAX_STAGE_PICS = 7;
    /// <summary>
    /// Offsets used to place the skill-position indicator relative to the left hero start point.
    /// HERO_OUT_X is also subtracted from the z of button effects in BtnSkillEffect.
    /// </summary>
    public const float HERO_OUT_X = 100.0f;
    public const float HERO_OUT_Y = -200.0f;
    public const float HERO_OUT_Z = -2.0f;

    public BattleTutorialWnd m_BattleTutorialWnd;
    public HeroObjBar m_HeroObjBar;
    /// <summary>
    /// Static and writable, unlike the constants above; it gives the z of the cast-range indicator.
    /// </summary>
    public static float HERO_CASTLE_OUT_Z = -1.0f;
    public GameObject m_BattleStage;
    public UILabel m_faithUILabel;
    public GameObject m_AutoBtn;
    public GameObject m_SwitchSettingBtn;
    public GameObject m_PauseBattleBtn;
    public GameObject m_LeaveBattleBtn;
    public GameObject m_MinLimitTimeLabel;
    public GameObject m_UnitPointArea;
    public GameObject m_AutoBattleIndicator1;
    public GameObject m_AutoBattleIndicator2;
    public GameObject m_AutoBattleIndicator3;
    public GameObject m_PauseBattleIndicator;
    public GameObject m_ClickGodEffect;
    public GameObject m_ClickItem1Effect;
    public GameObject m_ClickItem2Effect;
    public const string SKILL_PIC = "OOMDATA/PARTICLE/";

    /// <summary>
    /// Set to this window's GameObject on the first Init, so other code can reach the battle window
    /// statically.
    /// </summary>
    public static GameObject m_battleWndInstance;
    /// <summary>
    /// Lower and upper limits for m_BattleStage local x, computed in CreateBattle. Every scroll
    /// path (follow, drag, jump to castle) clamps to or jumps to these values.
    /// </summary>
    private float m_ScrollMinDragX;
    private float m_ScrollMaxDragX;
    /// <summary>
    /// Half the width of the first stage picture. Pictures are centred on their position, so this
    /// is how far the stage's x = 0 lies from the first picture's left edge.
    /// </summary>
    private float m_ScreenXZeroToStageX;
    /// <summary>
    /// Sum of the widths of all placed stage pictures. Scrolling is disabled when it does not
    /// exceed the 960-unit view.
    /// </summary>
    private float m_StageMaxWidth;
    
    private BattleHandle m_battlehandle;

    /// <summary>
    /// Set by every drag and cleared on press, so OnReleaseBattleStage can tell a tap from the end
    /// of a drag.
    /// </summary>
    private bool m_bIsDraging = false;

    /// <summary>
    /// Position-picking state: while the mode is on, a tap on the stage casts m_uDecideCastSkillID
    /// at the tapped point. The two objects are the indicator and its range bar, built once and
    /// then reused.
    /// </summary>
    private bool m_bDecideCastSkillPosMode = false;
    private uint m_uDecideCastSkillID = 0;
    private GameObject m_DecideCastSkillShow = null;
    private GameObject m_DecideCastSkillShowRange = null;

    public const float m_UnitPointAreaRange = 525f;

    public GameObject m_FieldBar;
    /// <summary>
    /// Field-bar movement per unit of stage scroll, derived in CreateBattle. Drags move the bar by
    /// the negative of the scroll times this value.
    /// </summary>
    private float m_fFieldBarProportion;
    /// <summary>
    /// Width of the field-bar track. CreateBattle repeats the same 580 as a literal when computing
    /// the proportion.
    /// </summary>
    private float m_FieldBarRange = 580f;

    public GameObject m_LeftCastleHpBar;
    public GameObject m_RightCastleHpBar;
    public UISprite m_EndPic;
    /// <summary>
    /// Loaded from the "SkillPic" player preference (default 1 = on). It gates every particle
    /// effect in SkillEffect, SkillEffectByHit and BtnSkillEffect.
    /// </summary>
    public bool m_bPlaySkillPic = false;
    public GameObject m_BattleRuleIcon;

    /// <summary>
    /// Callback run at the end of SkillEffect, receiving the effect's parent object.
    /// </summary>
    public delegate void SkillEffectEndCallBack(object Obj);
    private bool m_bInit = false;
    private bool m_bShow = false;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Camera follow runs every frame. It requires m_battlehandle, so CreateBattle must have
        // run before this object is active.
        BattleStageFollowUpdate();
    }

    /// <summary>
    /// While BattleHandle reports a named action for the first right-side unit and following is on,
    /// the stage is slid so that unit stays in view. Stage x becomes the negative of the unit x,
    /// clamped. With bounds [-1920, 0], a unit at 300 gives -300, and a unit at -100 gives 100,
    /// clamped to 0. Dragging turns following off.
    /// </summary>
    void BattleStageFollowUpdate()
    {
        if (m_battlehandle.m_pFirstRightUnitActionName != string.Empty)
        {
            if (m_battlehandle.m_bFollowFirstRightUnitAction)
            {
                float fMoveDistanceX = -m_battlehandle.m_fFirstRightUnitActionPosX;
                if (fMoveDistanceX > m_ScrollMaxDragX)
                    fMoveDistanceX = m_ScrollMaxDragX;
                if (fMoveDistanceX < m_ScrollMinDragX)
                    fMoveDistanceX = m_ScrollMinDragX;
                m_BattleStage.transform.localPosition =
                    new UnityEngine.Vector3(fMoveDistanceX, m_BattleStage.transform.localPosition.y,
                                    m_BattleStage.transform.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Toggles visibility based on the last state recorded by ObjShow(bool).
    /// </summary>
    public void ObjShow()
    {
        ObjShow(!m_bShow);
    }

    /// <summary>
    /// Showing runs the one-time Init and then UpdateData on every show. Hiding only deactivates
    /// the object and changes no battle state.
    /// </summary>
    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            this.gameObject.SetActive(true);
            m_bShow = true;

            Init();
            UpdateData();
        }
        else
        {
            this.gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    void Init()
    {
        // Guards the one-time setup, so button listeners are not re-assigned on later shows.
        if (m_bInit)
            return;

        m_bInit = true;

        UIEventListener.Get(m_AutoBtn).onClick = OnClickAutoBattle;
        UIEventListener.Get(m_SwitchSettingBtn).onClick = OnClickSwitchSettingButton;
        // The pause button shares the settings handler, so pressing it pauses and opens the
        // settings dialog. OnClickPauseButton is not bound here.
        UIEventListener.Get(m_PauseBattleBtn).onClick = OnClickSwitchSettingButton;
        UIEventListener.Get(m_LeaveBattleBtn).onClick = OnClickLeaveBattle;

        m_battleWndInstance = this.gameObject;

        m_HeroObjBar.Init();
        m_MinLimitTimeLabel.GetComponent<UILabel>().enabled = false;

        // The preference is re-read in SystemSetEnd, so a change made in settings takes effect
        // mid-battle.
        m_bPlaySkillPic = PlayerPrefs.GetInt("SkillPic", 1) == 1 ? true : false;
        //暂停按钮,TW,CN三国志测试版的按钮位置挪错开（auto,暂停）
        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST ||
            GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP ||
            GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW2 ||
            GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.CN)
        {
            // For these version types the pause and auto buttons are moved to fixed positions side
            // by side.
            m_PauseBattleBtn.transform.localPosition = new UnityEngine.Vector3(-270.0f, 210.0f, -170.0f);
            m_AutoBtn.transform.localPosition = new UnityEngine.Vector3(-190.0f, 210.0f, -170.0f);
        }
    }

    /// <summary>
    /// Runs on every show: picks one of two battle tracks by the sign of a random value, and hides
    /// the end picture that a previous EndBattleAndDoingStuff left active.
    /// </summary>
    private void UpdateData()
    {
        if (TELRELIN.Utility.GetRandomAddOrCost() > 0)
        {
            MainScreenEx.m_MainScreenEx.PlayBgm("Battle1");
        }
        else
        {
            MainScreenEx.m_MainScreenEx.PlayBgm("Battle2");
        }

        m_EndPic.gameObject.SetActive(false);
    }

    /// <summary>
    /// Maps a 0–1 ratio to bar width as ratio × 250 + 10. A ratio of 0 gives 10, 0.5 gives 135 and
    /// 1 gives 260, so the bar never reaches zero width.
    /// </summary>
    public void SetLeftCastleHp(float Precent)
    {
        m_LeftCastleHpBar.transform.localScale = new Vector3(Precent * 250.0f + 10, m_LeftCastleHpBar.transform.localScale.y, m_LeftCastleHpBar.transform.localScale.z);
    }

    public void SetRightCastleHp(float Precent)
    {
        m_RightCastleHpBar.transform.localScale = new Vector3(Precent * 250.0f + 10, m_RightCastleHpBar.transform.localScale.y, m_RightCastleHpBar.transform.localScale.z);
    }

    public void OnRollingUpHeroObjBar()
    {
        m_HeroObjBar.RollUpBar();
    }

    public void OnRollingDownHeroObjBar()
    {
        m_HeroObjBar.RollDownBar();
    }

    /// <summary>
    /// The argument is expected to be the drag delta as a Vector2. Following is cancelled and the
    /// drag flag is set before any early return, so even a drag that cannot scroll still suppresses
    /// the tap-to-cast on release.
    /// </summary>
    public void OnDragBattleStage(object obj)
    {
        m_battlehandle.m_bFollowFirstRightUnitAction = false;
        m_bIsDraging = true;

        Vector2 pos = (Vector2)obj;
        float fMoveDistanceX = pos.x;
        if (m_StageMaxWidth <= 960)
            return;

        // If the stage already sits outside the bounds, the drag is ignored rather than corrected.
        if (m_BattleStage.transform.localPosition.x > m_ScrollMaxDragX)
            return;
        if (m_BattleStage.transform.localPosition.x < m_ScrollMinDragX)
            return;

        // Clamps the delta so the new x stays within bounds. At x = -100 with max 0, a delta of
        // +150 becomes +100 and the stage lands on 0.
        if (m_BattleStage.transform.localPosition.x + fMoveDistanceX < m_ScrollMinDragX)
            fMoveDistanceX = m_ScrollMinDragX - m_BattleStage.transform.localPosition.x;
        if (m_BattleStage.transform.localPosition.x + fMoveDistanceX > m_ScrollMaxDragX)
            fMoveDistanceX = m_ScrollMaxDragX - m_BattleStage.transform.localPosition.x;
        m_BattleStage.transform.localPosition = new Vector3(m_BattleStage.transform.localPosition.x + fMoveDistanceX, m_BattleStage.transform.localPosition.y, m_BattleStage.transform.localPosition.z);
        // The field bar moves opposite to the stage, scaled by m_fFieldBarProportion, so it tracks
        // the visible part of the stage on the minimap.
        m_FieldBar.transform.localPosition = new Vector3(m_FieldBar.transform.localPosition.x - fMoveDistanceX * m_fFieldBarProportion, m_FieldBar.transform.localPosition.y, m_FieldBar.transform.localPosition.z);
    }

    /// <summary>
    /// Both jumps set the stage directly to a bound. Unlike a drag, they do not move the field bar.
    /// </summary>
    public void ScrollToEnemyCastle()
    {
        m_BattleStage.transform.localPosition =
              new UnityEngine.Vector3(m_ScrollMaxDragX, m_BattleStage.transform.localPosition.y,
                              m_BattleStage.transform.localPosition.z);
    }

    public void ScrollToPlayerCastle()
    {
        m_BattleStage.transform.localPosition =
                      new UnityEngine.Vector3(m_ScrollMinDragX, m_BattleStage.transform.localPosition.y,
                                      m_BattleStage.transform.localPosition.z);
    }

    /// <summary>
    /// Builds the battle view for a stage and adds a new BattleHandle component. Each call adds
    /// another component and more picture objects, with no removal of earlier ones.
    /// </summary>
    public void CreateBattle(uint uStageID, bool bIsPvp = false, DB_PVP_PLAYER pvpOppDbData = null)
    {
        _OOMSTAGEDATA_ sData = _GAMEDATA_<uint, _OOMSTAGEDATA_>.GetData(uStageID);

        m_battlehandle = transform.gameObject.AddComponent<BattleHandle>();

        m_StageMaxWidth = 0;
        float nPicPos = 0;
        bool bFirst = true;
        for (int i = 0; i < MAX_STAGE_PICS; i++)
        {
            // Only slots within stagePicList whose value is positive get a picture. The sprite
            // name uses the suffix 7 − i, so slot 0 loads name+7 and slot 6 loads name+1.
            if (i < sData.stagePicList.Count && sData.stagePicList[i] > 0)
            {
                string nPicName = sData.pStagePic + (MAX_STAGE_PICS - i);

                GameObject battleStagePic = new GameObject("stagepic" + i);
                battleStagePic.transform.parent = m_BattleStage.transform;
                battleStagePic.transform.localPosition = new Vector3(0, 0, 0);
                battleStagePic.transform.localScale = new Vector3(1, 1, 1);
                battleStagePic.transform.localRotation = Quaternion.Euler(0, 0, 0);

                UISprite back_ground = battleStagePic.AddComponent<UISprite>();
                back_ground.SetIconEx(nPicName, nPicName, BATTLE_BG_PIC_PATH);
                back_ground.transform.localPosition = new Vector3(nPicPos, 0, 0);
                // Pictures are laid left to right. Each one's localScale.x is taken as its width,
                // advancing both the next position and the total width.
                nPicPos += back_ground.transform.localScale.x;
                m_StageMaxWidth += back_ground.transform.localScale.x;
                if (bFirst)
                {
                    m_ScreenXZeroToStageX = back_ground.transform.localScale.x / 2;
                    bFirst = false;
                }
            }
        }
        // These bounds assume a 960-wide view (half = 480). For a first picture 960 wide and a
        // total of 2880: max = -(480 − 480) = 0 and min = -(2880 − 480 − 480) = -1920.
        m_ScrollMaxDragX = -(480 - m_ScreenXZeroToStageX);
        m_ScrollMinDragX = -(m_StageMaxWidth - 480 - m_ScreenXZeroToStageX);

        // The bar's width is the visible share of the stage times the track: 960 / 2880 × 580 ≈
        // 193.3. The proportion is then (580 − 193.3) / (0 − (-1920)) ≈ 0.2014 per stage unit.
        m_FieldBar.transform.localScale = new Vector3(960 / m_StageMaxWidth * m_FieldBarRange, m_FieldBar.transform.localScale.y, m_FieldBar.transform.localScale.z);
        m_fFieldBarProportion = (580 - m_FieldBar.transform.localScale.x) / (m_ScrollMaxDragX - m_ScrollMinDragX);


        // Every battle starts scrolled to the minimum bound, with the field bar at 290, half the
        // 580 track.
        m_BattleStage.transform.localPosition =
                new UnityEngine.Vector3(m_ScrollMinDragX, m_BattleStage.transform.localPosition.y,
                                m_BattleStage.transform.localPosition.z);
        m_FieldBar.transform.localPosition = new Vector3(290, m_FieldBar.transform.localPosition.y, m_FieldBar.transform.localPosition.z);

        m_HeroObjBar.ResetAllBar();

        // The stage width is passed truncated to an int. The auto button is hidden for the whole
        // battle if auto is not allowed at start.
        m_battlehandle.InitBattle((int)m_StageMaxWidth, uStageID, bIsPvp, pvpOppDbData);
        if (m_battlehandle.CanAutoBattle() == false)
        {
            m_AutoBtn.SetActive(false);
        }

        // Tutorial selection checks flag bits 64, 256 and 512 in that order, and only the first
        // unset one opens a window (16, 21 or 24). The first two cases also hide the battle-rule
        // icon.
        if ((GData.PlayerParams.m_SelfData.uFlag & 64u) == 0)
        {
            m_BattleRuleIcon.SetActive(false);
            TutorialWndExCreator.CreateTutorialWndEx(16);
        }
        else if ((GData.PlayerParams.m_SelfData.uFlag & 256u) == 0)
        {
            m_BattleRuleIcon.SetActive(false);
            TutorialWndExCreator.CreateTutorialWndEx(21);
        }
        else if ((GData.PlayerParams.m_SelfData.uFlag & 512u) == 0)
        {
            TutorialWndExCreator.CreateTutorialWndEx(24);
        }
    }

    /// <summary>
    /// The methods down to setPlayerFaithPoint forward hero-slot state to HeroObjBar by slot index,
    /// or a slot click to BattleHandle, without checking the index.
    /// </summary>
    public void setPlayerTeamHeroObj(int nIndex, string pIconName, string pPrefab, string pPrefabPath, string pRankPrefix, int nCount)
    {
        m_HeroObjBar.SetPlayerTeamHeroObj(nIndex, pIconName, pPrefab, pPrefabPath, pRankPrefix, nCount);
    }

    public void setPlayerTeamHeroObjCDTime(int nIndex, int nCDTime)
    {
        m_HeroObjBar.SetPlayerTeamHeroObjCDTime(nIndex, nCDTime);
    }

    public bool getIsPlayerTeamHeroObjInCD(int nIndex)
    {
        return m_HeroObjBar.isPlayerTeamHeroObjInCD(nIndex);
    }

    public void setPlayerTeamHeroObjCount(int nIndex, int nCount)
    {
        m_HeroObjBar.SetPlayerTeamHeroObjCount(nIndex, nCount);
    }

    public void SetPlayerTeamHeroObjForbidden(int nIndex)
    {
        m_HeroObjBar.SetPlayerTeamHeroObjForbidden(nIndex);
    }

    public void doClickPlayerTeamHeroObj(int nIndex)
    {
        m_battlehandle.AddOneHeroByPlayerTeamIndex(nIndex);
    }

    public void setPlayerFaithPoint(int nFaithPoint)
    {
        m_faithUILabel.text = nFaithPoint.ToString();
    }

    /// <summary>
    /// Converts a stage x into this window's x by subtracting half the first picture's width. With
    /// a 960-wide first picture, 480 maps to 0.
    /// </summary>
    public float getScreenPosXFromStagePosX(float fStagePosX)
    {
        float fScreenPosX;
        fScreenPosX = fStagePosX - m_ScreenXZeroToStageX;
        return fScreenPosX;
    }

    /// <summary>
    /// Pauses only if the battle is not already paused, then opens the settings dialog with
    /// QuitBattle and SystemSetEnd as its callbacks.
    /// </summary>
    public void OnClickSwitchSettingButton(GameObject obj)
    {
        if (m_battlehandle.IsPauseBattle == false)
            PauseBattle();
        SystemSet systemset = new SystemSet(gameObject, QuitBattle, SystemSetEnd, false, false);
    }
    public void QuitBattle()
    {
        m_battlehandle.EndBattle();
        return;
    }
    /// <summary>
    /// After settings close, PauseBattle is called again with the same false argument, and the
    /// skill-effect preference is reloaded.
    /// </summary>
    public void SystemSetEnd()
    {
        PauseBattle();
        m_bPlaySkillPic = PlayerPrefs.GetInt("SkillPic", 1) == 1 ? true : false;
        return;
    }

    /// <summary>
    /// Unlike PauseBattle, this path passes true to BattleHandle.PauseBattle. Both paths also pause
    /// the hero-bar cooldown timers.
    /// </summary>
    public void OnClickPauseButton(GameObject obj)
    {
        m_battlehandle.PauseBattle(true);
        m_HeroObjBar.PauseAllCDTiming();
    }

    public void PauseBattle()
    {
        m_battlehandle.PauseBattle(false);
        m_HeroObjBar.PauseAllCDTiming();
    }

    /// <summary>
    /// Leaving pauses, then runs the end sequence with result 0 and no delay, so the fail picture
    /// shows and the hand-off happens on the next frame.
    /// </summary>
    public void OnClickLeaveBattle(GameObject obj)
    {
        m_battlehandle.PauseBattle(true);
        m_HeroObjBar.PauseAllCDTiming();

        StartCoroutine(EndBattleAndDoingStuff(m_battlehandle.m_uStageID, 0, 0.0f));
    }

    /// <summary>
    /// When auto is not allowed, a particle message is played at the button instead.
    /// </summary>
    public void OnClickAutoBattle(GameObject obj)
    {
        if (m_battlehandle.CanAutoBattle() == true)
        {
            m_battlehandle.AutoBattle();
        }
        else
        {
            StartCoroutine(ShowMustReachPerfectToUseAuto(obj));
        }
    }
    
    /// <summary>
    /// Normal battle end keeps the result picture on screen for 2 seconds before moving on.
    /// </summary>
    public void EndBattle(uint uStageID, byte cBattleResult)
    {
        StartCoroutine(EndBattleAndDoingStuff(uStageID, cBattleResult, 2.0f));
    }

    /// <summary>
    /// Disables the hero bar and picks the end picture by result: 0 fail, 1 victory, 2 nice, 3
    /// perfect. Any other value leaves the previous sprite name. After the delay it closes any
    /// loading window, then either sends the PvP result with GetPvpBattleResultData as the reply
    /// handler or opens the stage window with the result.
    /// </summary>
    public IEnumerator EndBattleAndDoingStuff(uint uStageID, byte cBattleResult, float fDelayTime)
    {
        m_HeroObjBar.DisableAllBar();

        switch (cBattleResult)
        {
            case 0:
                m_EndPic.spriteName = "EndBattle-Fail";
                break;
            case 1:
                m_EndPic.spriteName = "EndBattle-Victory";
                break;
            case 2:
                m_EndPic.spriteName = "EndBattle-Nice";
                break;
            case 3:
                m_EndPic.spriteName = "EndBattle-Perfect";
                break;
        }

        m_EndPic.gameObject.SetActive(true);
        yield return new WaitForSeconds(fDelayTime);

		if (MainScreenEx.m_MainScreenEx.m_LoadingWnd != null)
		{
			MainScreenEx.m_MainScreenEx.CloseLoading(null);
		}

        if (m_battlehandle.m_bIsPvPBattle)
        {
            C2M_RequestPvpBattleResultData sendData = new C2M_RequestPvpBattleResultData();
            sendData.cRate = cBattleResult;
            sendData.login_id = GData.m_lLoginID;
            sendData.Opplogin_id = m_battlehandle.m_lPvpOppLoginId;
            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(sendData, GetPvpBattleResultData, Loading.LoadingType.SimpleLoading, false);
        }
        else
        {
            MainScreenEx.m_MainScreenEx.OpenStageWndWhenBattleEnd((uint)uStageID, cBattleResult);
        }
    }
    /// <summary>
    /// Reply handler for the PvP result request; opens the PvP window once the server has answered.
    /// </summary>
    public void GetPvpBattleResultData()
    {
        //被动回傳PVP對戰結果
        MainScreenEx.m_MainScreenEx.OpenPvpBattleWnd();
    }

    /// <summary>
    /// Plays one skill particle under Parent at world position Pos plus the configured offset,
    /// flipped 180° on Y when bIsParentLeft. With effects turned off it skips straight to EndDo, so
    /// the callback still runs. A null SkillPicObj ends the coroutine without calling EndDo.
    /// </summary>
    public IEnumerator SkillEffect(GameObject Parent, SkillPicObj SkillPicObj, Vector3 Pos, SkillEffectEndCallBack EndDo = null, bool bIsParentLeft = false)
    {
        if (m_bPlaySkillPic)
        {
            if (SkillPicObj == null)
            {
                yield break;
            }

            if (SkillPicObj.m_fDelay > 0.0f)
            {
                yield return new WaitForSeconds(SkillPicObj.m_fDelay);
            }

            ParticleSystem BeHitEff = GData.dataLoadManager.LoadObject(SkillPicObj.m_pPreFabName, SKILL_PIC + SkillPicObj.m_pPreFabName + "/").GetComponent<ParticleSystem>();
            BeHitEff.transform.parent = Parent.transform;
            BeHitEff.transform.position = Pos + new Vector3(SkillPicObj.m_vPosX, SkillPicObj.m_vPosY, SkillPicObj.m_vPosZ);
            if (bIsParentLeft)
                BeHitEff.transform.localRotation = Quaternion.Euler(0, 180, 0);
            BeHitEff.gameObject.SetActive(true);
            BeHitEff.Play();

            //音效
            if (SkillPicObj.m_pSoundName != string.Empty)
            {
                GData.SoundManager.SoundPlayerOneShot.PlayerObj.audio.PlayOneShot((AudioClip)Resources.Load(@"OOMDATA/SOUND/" + SkillPicObj.m_pSoundName, typeof(AudioClip)), GData.SoundManager.SoundVolume);
            }

            // A positive play time forces looping and destroys the effect after that many seconds.
            // Otherwise the effect is kept until the particle system stops by itself.
            if (SkillPicObj.m_fPlayTime > 0.0f)
            {
                BeHitEff.loop = true;
                yield return new WaitForSeconds(SkillPicObj.m_fPlayTime);
            }
            else
            {
                while (BeHitEff.isPlaying)
                {
                    yield return new WaitForEndOfFrame();
                }
            }

            GameObject.DestroyImmediate(BeHitEff.gameObject);
        }

        if (EndDo != null)
        {
            EndDo(Parent);
        }
    }

    /// <summary>
    /// Hit effect with no callback. Prefab and sound names are comma-separated pairs, where entry 0
    /// is for hits on units and entry 1 for hits on a castle. With "a,b" as prefabs, a castle hit
    /// loads b. A castle hit therefore needs at least two prefab names.
    /// </summary>
    public IEnumerator SkillEffectByHit(GameObject Parent, SkillPicObj SkillPicObj, Vector3 pos, bool bHitCastal)
    {
        if (!m_bPlaySkillPic)
        {
            yield break;
        }

        if (SkillPicObj == null)
        {
            yield break;
        }

        if (SkillPicObj.m_fDelay > 0.0f)
        {
            yield return new WaitForSeconds(SkillPicObj.m_fDelay);
        }

        string[] pSoundName = SkillPicObj.m_pSoundName.Split(',');
        string[] pPrefabName = SkillPicObj.m_pPreFabName.Split(',');

        //攻击城池的特效
        ParticleSystem BeHitEff;
        if (bHitCastal)
        {
            BeHitEff = GData.dataLoadManager.LoadObject(pPrefabName[1], SKILL_PIC + pPrefabName[1] + "/").GetComponent<ParticleSystem>();
            // A sound plays only when exactly two sound names are listed. A single name, or none,
            // means the hit is silent.
            if (pSoundName.Length == 2)
            {
                GData.SoundManager.SoundPlayerOneShot.PlayerObj.audio.PlayOneShot((AudioClip)Resources.Load(@"OOMDATA/SOUND/" + pSoundName[1], typeof(AudioClip)), GData.SoundManager.SoundVolume);
            }
        }
        else
        {
            //攻击士兵的特效
            BeHitEff = GData.dataLoadManager.LoadObject(pPrefabName[0], SKILL_PIC + pPrefabName[0] + "/").GetComponent<ParticleSystem>();
            if (pSoundName.Length == 2)
            {
                GData.SoundManager.SoundPlayerOneShot.PlayerObj.audio.PlayOneShot((AudioClip)Resources.Load(@"OOMDATA/SOUND/" + pSoundName[0], typeof(AudioClip)), GData.SoundManager.SoundVolume);
            }
        }
        BeHitEff.transform.parent = Parent.transform;
        BeHitEff.transform.position = pos + new Vector3(SkillPicObj.m_vPosX, SkillPicObj.m_vPosY, SkillPicObj.m_vPosZ);
        BeHitEff.gameObject.SetActive(true);

        // Same lifetime rule as SkillEffect: a fixed looping time if m_fPlayTime is positive,
        // otherwise until the particles stop.
        if (SkillPicObj.m_fPlayTime > 0.0f)
        {
            BeHitEff.loop = true;
            BeHitEff.Play();
            yield return new WaitForSeconds(SkillPicObj.m_fPlayTime);
        }
        else
        {
            BeHitEff.Play();
            while (BeHitEff.isPlaying)
            {
                yield return new WaitForEndOfFrame();
            }
        }

        GameObject.DestroyImmediate(BeHitEff.gameObject);
    }

    /// <summary>
    /// Shows a floating number that arcs upward and sideways. The height is 40 + GetRandomInt(0,
    /// 30), the sideways distance has the same size and moves toward negative x for the left side,
    /// and the duration is 1 + GetRandomInt(0, 100)/100 seconds.
    /// </summary>
    public IEnumerator DamageNumberEffect(float fDelayTime, int nHP_ChangeAmount, Vector3 pos, bool bIsLeft)
    {
        if (fDelayTime > 0.0f)
        {
            yield return new WaitForSeconds(fDelayTime);
        }

        float fMoveHeightDistance = 40 + TELRELIN.Utility.GetRandomInt(0, 30);
        float fMoveWidthDistance = 0;
        if (bIsLeft)
        {
            fMoveWidthDistance = -40 - TELRELIN.Utility.GetRandomInt(0, 30);
        }
        else
        {
            fMoveWidthDistance = 40 + TELRELIN.Utility.GetRandomInt(0, 30);
        }

        float fDurationTime = 1 + TELRELIN.Utility.GetRandomInt(0, 100) / 100.0f;
        float fFadeOutTime = 1.0f;

        // Adding startPos to pos cancels pos.z, so the label always sits at local z = -270 on the
        // stage, whatever depth is passed in.
        UnityEngine.Vector3 startPos = new UnityEngine.Vector3(0.0f, 0.0f, -(pos.z + 270));

        UILabel objLabel = null;

        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST ||
            GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            objLabel = GData.dataLoadManager.LoadObject("DamageTextJp", "OOMGUI/BattleWnd/").GetComponent<UILabel>();
        }
        else
        {
            objLabel = GData.dataLoadManager.LoadObject("DamageText", "OOMGUI/BattleWnd/").GetComponent<UILabel>();
        }
        UnityEngine.Vector3 OriginScale = objLabel.transform.localScale;

        objLabel.transform.parent = m_BattleStage.transform;
        objLabel.transform.localPosition = pos + startPos;
        objLabel.transform.localScale = OriginScale;
        objLabel.gameObject.SetActive(true);

        // Non-negative amounts are red on the left side and blue on the right. Negative amounts
        // are shown green as their absolute value, so -25 prints "25".
        if (nHP_ChangeAmount >= 0)
        {
            if (bIsLeft)
            {
                objLabel.color = Color.red;
            }
            else
            {
                objLabel.color = Color.blue;
            }
        }
        else if (nHP_ChangeAmount < 0)
        {
            nHP_ChangeAmount *= -1;
            objLabel.color = Color.green;
        }

        objLabel.text = nHP_ChangeAmount.ToString();

        float fStartTime = Time.time;

        while ((fStartTime + fDurationTime) >= Time.time)
        {
            // The fraction t runs from 0 to about 1. Height follows sin(πt) × H, peaking at t =
            // 0.5 and returning to 0, while width grows linearly. With H = 50, halfway gives 50 up
            // and half the sideways distance.
            float fDropDownPercetage = (Time.time - fStartTime) / fDurationTime;
            float fHeight = Mathf.Sin(Mathf.PI * fDropDownPercetage) * fMoveHeightDistance;
            float fWidth = fDropDownPercetage * fMoveWidthDistance;

            if (objLabel != null)
            {
                objLabel.transform.localPosition = pos + startPos + new Vector3(fWidth, fHeight, 0.0f);
            }

            yield return new WaitForEndOfFrame();
        }

        NGUITools.SetActive(objLabel.gameObject, false);
        GameObject.DestroyImmediate(objLabel.gameObject);
    }

    /// <summary>
    /// The item and god-slot setters down to setGodHeroObjCDTime only forward to HeroObjBar.
    /// </summary>
    public void setItem1Obj(string pIconName, string pPrefab, string pPrefabPath, int nCount)
    {
        m_HeroObjBar.SetItem1Obj(pIconName, pPrefab, pPrefabPath, nCount);
    }

    public void setItem1ObjCDTime(float fCDTime)
    {
        m_HeroObjBar.SetItem1ObjCDTime(fCDTime);
    }

    public void setItem1ObjCount(int nCount)
    {
        m_HeroObjBar.SetItem1ObjCount(nCount);
    }

    public void setItem2Obj(string pIconName, string pPrefab, string pPrefabPath, int nCount)
    {
        m_HeroObjBar.SetItem2Obj(pIconName, pPrefab, pPrefabPath, nCount);
    }

    public void setItem2ObjCDTime(float fCDTime)
    {
        m_HeroObjBar.SetItem2ObjCDTime(fCDTime);
    }

    public void setItem2ObjCount(int nCount)
    {
        m_HeroObjBar.SetItem2ObjCount(nCount);
    }

    public void SetItem1ObjCostEnough(bool bEnough)
    {
        m_HeroObjBar.SetItem1ObjCostEnough(bEnough);
    }

    public void SetItem2ObjCostEnough(bool bEnough)
    {
        m_HeroObjBar.SetItem2ObjCostEnough(bEnough);
    }

    /// <summary>
    /// If the item skill can be cast, the other buttons' highlight effects are removed, a looping
    /// highlight is added to this button, and the skill is cast. In the second tutorial type this
    /// also removes the tutorial circle and shows the tip. Otherwise a faith-shortage effect shows
    /// the skill's faith cost.
    /// </summary>
    public void DoClickItem1Obj(GameObject obj)
    {
        if (m_battlehandle.CanManuallyCastSkill(m_battlehandle.m_uUseItem1SkillID))
        {
            if (m_ClickGodEffect != null)
                Destroy(m_ClickGodEffect);
            if (m_ClickItem2Effect != null)
                Destroy(m_ClickItem2Effect);

            // BtnSkillEffect fills the field only when effects are on. With effects off the field
            // stays null, and later clicks try again.
            if (m_ClickItem1Effect == null)
                BtnSkillEffect(obj, new SkillPicObj("par0007_3", 0, 0, string.Empty, 0, 0, string.Empty), ref m_ClickItem1Effect);
            m_battlehandle.ManuallyCastSkill(m_battlehandle.m_uUseItem1SkillID);
            //新手戰鬥教學
            if (m_BattleTutorialWnd != null)
            {
                if (m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.TWO)
                {
                    if (m_BattleTutorialWnd.m_CircleTarget1 != null)
                        Destroy(m_BattleTutorialWnd.m_CircleTarget1);
                }
            }

            if (m_BattleTutorialWnd != null)
            {
                if (m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.TWO)
                {
                    m_BattleTutorialWnd.m_GodTip.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            StartCoroutine(m_HeroObjBar.ShowFaithNotEnoughEffect(obj, _GAMEDATA_<uint, _SKILL_>.GetData(m_battlehandle.m_uUseItem1SkillID).uFaithCost));
        }
    }

    /// <summary>
    /// Same flow as DoClickItem1Obj for the second item slot, except the tutorial circle is not
    /// removed.
    /// </summary>
    public void DoClickItem2Obj(GameObject obj)
    {
        if (m_battlehandle.CanManuallyCastSkill(m_battlehandle.m_uUseItem2SkillID))
        {
            if (m_ClickGodEffect != null)
                Destroy(m_ClickGodEffect);
            if (m_ClickItem1Effect != null)
                Destroy(m_ClickItem1Effect);

            if (m_ClickItem2Effect == null)
                BtnSkillEffect(obj, new SkillPicObj("par0007_3", 0, 0, string.Empty, 0, 0, string.Empty), ref m_ClickItem2Effect);

            m_battlehandle.ManuallyCastSkill(m_battlehandle.m_uUseItem2SkillID);

            //新手戰鬥教學
            if (m_BattleTutorialWnd != null)
            {
                if (m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.TWO)
                {
                    m_BattleTutorialWnd.m_GodTip.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            StartCoroutine(m_HeroObjBar.ShowFaithNotEnoughEffect(obj, _GAMEDATA_<uint, _SKILL_>.GetData(m_battlehandle.m_uUseItem2SkillID).uFaithCost));
        }
    }

    public void SetGodSelectArea(string pIconName, string pPrefab, string pPrefabPath)
    {
        m_HeroObjBar.SetGodSelectArea(pIconName, pPrefab, pPrefabPath);
    }

    public void SetGodHeroObjCostEnough(bool bEnough)
    {
        m_HeroObjBar.SetGodHeroObjCostEnough(bEnough);
    }

    public void setGodHeroObjCDTime(float fCDTime)
    {
        m_HeroObjBar.SetGodHeroObjCDTime(fCDTime);
    }

    /// <summary>
    /// God slot: same exclusive-highlight flow with its own effect prefab. The tutorial tip here
    /// applies to the first tutorial type and is shown before the cast, not after.
    /// </summary>
    public void DoClickGodSelectArea(GameObject obj)
    {
        if (m_battlehandle.CanManuallyCastSkill(m_battlehandle.m_uSummonGodSkillID))
        {
            if (m_ClickItem1Effect != null)
                Destroy(m_ClickItem1Effect);
            if (m_ClickItem2Effect != null)
                Destroy(m_ClickItem2Effect);

            if (m_ClickGodEffect == null)
                BtnSkillEffect(obj, new SkillPicObj("par0007_4", 0, 0, "13.0,-13.0,0", 0, 0, string.Empty), ref m_ClickGodEffect);

            if (m_BattleTutorialWnd != null)
            {
                if (m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.ONE)
                {
                    m_BattleTutorialWnd.m_GodTip.gameObject.SetActive(true);
                }
            }

            m_battlehandle.ManuallyCastSkill(m_battlehandle.m_uSummonGodSkillID);
        }
        else
        {
            StartCoroutine(m_HeroObjBar.ShowFaithNotEnoughEffect(obj, _GAMEDATA_<uint, _SKILL_>.GetData(m_battlehandle.m_uSummonGodSkillID).uFaithCost));
        }
    }

    public void StopGodHeroObjTiming()
    {
        m_HeroObjBar.StopGodHeroObjTiming();
    }

    public void BeginGodHeroObjTiming()
    {
        m_HeroObjBar.BeginGodHeroObjTiming();
    }

    /// <summary>
    /// Each press starts a potential tap; any drag before release sets the flag again.
    /// </summary>
    public void OnPressBattleStage(GameObject obj)
    {
        m_bIsDraging = false;
    }

    /// <summary>
    /// A release with no drag, while in position mode, casts the chosen skill at the tapped point.
    /// Subtracting the stage offset turns the hit point into stage coordinates.
    /// </summary>
    public void OnReleaseBattleStage(GameObject obj)
    {
        if (m_bIsDraging == false && m_bDecideCastSkillPosMode == true)
        {
            _SKILL_ pSkill = _GAMEDATA_<uint, _SKILL_>.GetData(m_uDecideCastSkillID);
            Vector3 pos = -m_BattleStage.transform.localPosition + UICamera.lastHit.point;

            //預判技用座標
            m_battlehandle.ManuallyCastSkillOnPos(m_uDecideCastSkillID, pos);
            // The mode is on at this point, so this call takes the turn-off branch; the 0 argument
            // is not used there.
            SwitchDecideCastSkillPosMode(0);
            return;
        }
    }

    /// <summary>
    /// Toggles position-picking mode. Turning it off clears the skill id, hides the indicator,
    /// removes all button highlights and hides the tutorial tip. Turning it on records the skill
    /// and shows the indicator, building it on first use and repositioning it afterwards.
    /// </summary>
    public void SwitchDecideCastSkillPosMode(uint uSkillID)
    {
        if (m_bDecideCastSkillPosMode == true)
        {
            m_uDecideCastSkillID = 0;
            m_bDecideCastSkillPosMode = false;
            m_DecideCastSkillShow.SetActive(false);

            if (m_ClickGodEffect != null)
                Destroy(m_ClickGodEffect);
            if (m_ClickItem1Effect != null)
                Destroy(m_ClickItem1Effect);
            if (m_ClickItem2Effect != null)
                Destroy(m_ClickItem2Effect);

            if (m_BattleTutorialWnd != null)
            {
                if (m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.ONE)
                {
                    m_BattleTutorialWnd.m_GodTip.gameObject.SetActive(false);
                }
            }

            if (m_BattleTutorialWnd != null)
            {
                if (m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.TWO)
                {
                    m_BattleTutorialWnd.m_GodTip.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            m_uDecideCastSkillID = uSkillID;
            _SKILL_ pSkill = _GAMEDATA_<uint, _SKILL_>.GetData(uSkillID);
            // StageLength is the right hero start x minus the left one. The indicator x = right −
            // StageLength + HERO_OUT_X reduces to left + 100. With left -200 and right 1800:
            // StageLength 2000, indicator at -100.
            float StageLength = (m_battlehandle.getHeroInitPosX(false) - m_battlehandle.getHeroInitPosX(true));
            m_bDecideCastSkillPosMode = true;
            if (m_DecideCastSkillShow == null)
            {
                m_DecideCastSkillShow = new GameObject("Cast range indicator");
                m_DecideCastSkillShow.transform.parent = m_BattleStage.transform;
                m_DecideCastSkillShow.transform.localPosition = new Vector3(m_battlehandle.getHeroInitPosX(false) - StageLength + BattleWnd.HERO_OUT_X, BattleWnd.HERO_OUT_Y, BattleWnd.HERO_CASTLE_OUT_Z);

                GameObject damageEffBase = GData.dataLoadManager.LoadObject("par0008_1", "OOMDATA/PARTICLE/par0008_1/");
                damageEffBase.transform.parent = m_DecideCastSkillShow.transform;
                damageEffBase.transform.localPosition = new Vector3(0, 0, 0);
                damageEffBase.transform.localScale = new Vector3(-20.0f, 20.0f, 1.0f);
                damageEffBase.SetActive(true);

                // The range bar covers StageLength − 200. In the example that is 1800, giving an x
                // scale of 18000 and a centre at 100 + 900 = 1000 inside the indicator.
                float fRange = StageLength - 200f;
                float fLengthScale = fRange / 0.1f;

                GameObject incidateRangeBase = GData.dataLoadManager.LoadObject("par0008_2", "OOMDATA/PARTICLE/par0008_2/");
                m_DecideCastSkillShowRange = incidateRangeBase;
                incidateRangeBase.transform.parent = m_DecideCastSkillShow.transform;
                incidateRangeBase.transform.localPosition = new Vector3(BattleWnd.HERO_OUT_X + fRange * 0.5f, 0.0f, 0.0f);
                incidateRangeBase.transform.localScale = new Vector3(fLengthScale, 20.0f, 1.0f);
                incidateRangeBase.SetActive(true);
            }
            else
            {
                m_DecideCastSkillShow.transform.localPosition = new Vector3(m_battlehandle.getHeroInitPosX(false) - StageLength + BattleWnd.HERO_OUT_X, BattleWnd.HERO_OUT_Y, BattleWnd.HERO_CASTLE_OUT_Z);
                float fRange = StageLength - 200f;
                float fLengthScale = fRange / 0.1f;
                m_DecideCastSkillShowRange.transform.localPosition = new Vector3(BattleWnd.HERO_OUT_X + fRange * 0.5f, 0.0f, 0.0f);
                m_DecideCastSkillShowRange.transform.localScale = new Vector3(fLengthScale, 20.0f, 1.0f);
            }
            m_DecideCastSkillShow.SetActive(true);
        }
    }

    /// <summary>
    /// Returns the handle added by CreateBattle, or null before then.
    /// </summary>
    public BattleHandle GetBattleHendle()
    {
        if (m_battlehandle != null)
        {
            return m_battlehandle;
        }
        return null;
    }

    /// <summary>
    /// Toggles only the label component, leaving the GameObject active.
    /// </summary>
    public void ShowMinLimitTimeLabel( bool bShow )
    {
        UILabel limitTimeLabel = m_MinLimitTimeLabel.GetComponent<UILabel>();
        limitTimeLabel.enabled = bShow;
    }
    public void UpdateMinLimitTimeLabel( float fTime )
    {
        // Fills string 5705 with the whole seconds, truncated, so 12.9 shows as "12".
        string sShowText = string.Format(_GAMEDATA_<uint, _STRINGDATA_>.GetData(5705).pString, ((int)fTime).ToString());
        m_MinLimitTimeLabel.GetComponent<UILabel>().text = sShowText;
    }

    /// <summary>
    /// Plays a message particle just below and in front of the given button (y − 20, z − 20), then
    /// destroys it once it stops.
    /// </summary>
    public IEnumerator ShowMustReachPerfectToUseAuto(GameObject obj)
    {
        ParticleSystem parWord = GData.dataLoadManager.LoadObject("sys0006", "OOMDATA/PARTICLE/sys0006/").GetComponent<ParticleSystem>();
        parWord.gameObject.transform.parent = this.gameObject.transform;
        parWord.gameObject.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y - 20, obj.transform.localPosition.z - 20f);
        parWord.gameObject.SetActive(true);
        parWord.Play();
        while (parWord.isPlaying)
        {
            yield return new WaitForEndOfFrame();
        }
        DestroyImmediate(parWord.gameObject);
    }

    /// <summary>
    /// The three auto-battle indicators are always shown or hidden together.
    /// </summary>
    public void ShowAutoBattleIndicator(bool bShow)
    {
        if (bShow == true)
        {
            m_AutoBattleIndicator1.SetActive(true);
            m_AutoBattleIndicator2.SetActive(true);
            m_AutoBattleIndicator3.SetActive(true);
        }
        else
        {
            m_AutoBattleIndicator1.SetActive(false);
            m_AutoBattleIndicator2.SetActive(false);
            m_AutoBattleIndicator3.SetActive(false);
        }
    }

    public void ShowPauseBattleIndicator(bool bShow)
    {
        if (bShow == true)
        {
            m_PauseBattleIndicator.SetActive(true);
        }
        else
        {
            m_PauseBattleIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Adds a looping particle to a button, offset by the configured position with z reduced by
    /// HERO_OUT_X, and hands it back through Obj. It loops until the caller destroys it, which the
    /// click handlers and SwitchDecideCastSkillPosMode do. It does nothing when effects are off or
    /// the description is null.
    /// </summary>
    public void BtnSkillEffect(GameObject Parent, SkillPicObj SkillPicObj, ref GameObject Obj)
    {
        if (m_bPlaySkillPic)
        {
            if (SkillPicObj == null)
            {
                return;
            }

            ParticleSystem SkillEffObj = GData.dataLoadManager.LoadObject(SkillPicObj.m_pPreFabName, SKILL_PIC + SkillPicObj.m_pPreFabName + "/").GetComponent<ParticleSystem>();
            SkillEffObj.transform.parent = Parent.transform;
            SkillEffObj.transform.localPosition = new Vector3(SkillPicObj.m_vPosX, SkillPicObj.m_vPosY, SkillPicObj.m_vPosZ - BattleWnd.HERO_OUT_X);
            SkillEffObj.loop = true;
            SkillEffObj.gameObject.SetActive(true);
            SkillEffObj.Play();
            Obj = SkillEffObj.gameObject;

            //音效
            if (SkillPicObj.m_pSoundName != string.Empty)
            {
                GData.SoundManager.SoundPlayerOneShot.PlayerObj.audio.PlayOneShot((AudioClip)Resources.Load(@"OOMDATA/SOUND/" + SkillPicObj.m_pSoundName, typeof(AudioClip)), GData.SoundManager.SoundVolume);
            }
        }
    }
    
    #region 給TOUCH台用新手教學需要的函式 //TW_CODE_TOUCH
    /// <summary>
    /// These tutorial helpers use hero slot 0, so the hero bar must hold at least one hero object.
    /// </summary>
    public GameObject GetFirstHeroObjButton()
    {
        return m_HeroObjBar.m_heroObjList[0].gameObject;
    }

    public void SetFirstHeroCDUp()
    {
        m_HeroObjBar.m_heroObjList[0].SetCDTimeUpNow();
    }

    public void SetGodCDUp()
    {
        // Expects the god slot to carry a HeroObjBattleWnd component, whose cooldown is finished
        // at once.
        m_HeroObjBar.m_godSelectArea.GetComponent<HeroObjBattleWnd>().SetCDTimeUpNow();
    }
    #endregion
}
