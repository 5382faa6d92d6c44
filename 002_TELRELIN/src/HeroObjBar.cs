/*
 * Drives the battle-screen bar of hero, item and god slots. It fills each slot from caller data,
 * runs and reacts to cooldowns, forwards clicks to the parent BattleWnd, and keeps the tutorial
 * highlight frames in step. Three bar objects share one spot, and a 0.2-second coroutine rolls the
 * current one out and the next one in along a circular arc in Y and Z, moving m_nowBarSeq through
 * a fixed three-step cycle. Slot click handlers are removed when a cooldown starts or a count
 * reaches zero, and the cooldown-up callbacks registered here put them back. Init must run before
 * clicks or cooldowns, since those paths read the BattleWnd it looks up.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

///////////////////////////////////////////////////////////////////////////////////////////
public class HeroObjBar : MonoBehaviour
{
    /////////////////////////////////////////////////////////////////////////////////////////////
    private enum BarSeq
    {
        /// <summary>
        /// Order of the three bars in the roll cycle: GetNextBarSeq goes 01 to 02 to friend and
        /// back to 01, and GetPrevBarSeq walks the same ring backwards.
        /// </summary>
        playerHeroObjBar01 = 0,
        playerHeroObjBar02,
        friendHeroObjBar,
    }

    /// <summary>
    /// The three bar roots that share one on-screen spot in rolling mode; only the one named by
    /// m_nowBarSeq sits at the resting position.
    /// </summary>
    public GameObject m_playerHeroObjBar01;
    public GameObject m_playerHeroObjBar02;
    public GameObject m_friendHeroObjBar;
    /// <summary>
    /// Slot roots; each carries a HeroObjBattleWnd and a Shock component that the methods below
    /// fetch with GetComponent on every call.
    /// </summary>
    public GameObject m_godSelectArea;
    public GameObject m_item1Area;
    public GameObject m_item2Area;
    /// <summary>
    /// Column of three icons showing the previous, current and next bar; filled by
    /// UpdateBarStatusArea.
    /// </summary>
    public GameObject m_barStatusArea;
    public UISprite m_barStatusAreaTopPic;
    public UISprite m_barStatusAreaMidPic;
    public UISprite m_barStatusAreaBotPic;
    public UISprite m_godAreaFaithNotEnoughPic;
    public UISprite m_godAreaAvailablePic;
    /// <summary>
    /// Flash played with m_godAreaAvailablePic while the god slot is usable; Init stops it so it
    /// starts off.
    /// </summary>
    public GameObject m_AvailableFlashParticle;
    /// <summary>
    /// Drag target whose downward drags ask BattleWnd to roll the bar down.
    /// </summary>
    public GameObject m_BarDragArea;

    /// <summary>
    /// Last value given to SetGodHeroObjCostEnough; CheckAndSetGodHeroObjActive reads it whenever
    /// the god slot is re-evaluated.
    /// </summary>
    private bool m_bGodCostEnough = false;

    /// <summary>
    /// Which bar is showing now. Rolls change it only after the animation ends, and ResetAllBar
    /// sets it back to bar 01.
    /// </summary>
    private BarSeq m_nowBarSeq = BarSeq.playerHeroObjBar01;
    /// <summary>
    /// Hero slots by team index. Entries 0 to 3 drive the four tutorial highlight frames, and in
    /// the side-by-side layout entries 9 to 11 are hidden, so Start needs at least 12 entries
    /// there.
    /// </summary>
    public List<HeroObjBattleWnd> m_heroObjList = new List<HeroObjBattleWnd>();

    /// <summary>
    /// True while RollingBar runs; RollUpBar and RollDownBar refuse to start a second roll, and
    /// hero clicks are ignored until it clears.
    /// </summary>
    private bool m_bRolling = false;
    /// <summary>
    /// Parent window found in Init; stays null until Init is called.
    /// </summary>
    private BattleWnd m_battleWndInstance;
    ///////////////////////////////////////////////////////////////////////////////////////////	Start
    void Start()
    {
        // Registered once here, so drags work from the first frame even before Init; the handler
        // itself still needs Init to have set m_battleWndInstance.
        UIEventListener.Get(m_BarDragArea).onDrag = OnDragHeroBarDragArea;

        //以下为塔防模式的UI特殊处理
        if ((GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST) || (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP) ||
            (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW2) || (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.CN))
        {
            // Side-by-side layout: the status column has no use when all three bars are visible at
            // once, so it is hidden and the bars are placed 416 units apart at the same Y.
            m_barStatusArea.SetActive(false);
            m_playerHeroObjBar01.transform.localPosition = new Vector3(-416, -268, -1);
            m_playerHeroObjBar02.transform.localPosition = new Vector3(0, -268, -1);
            m_friendHeroObjBar.transform.localPosition = new Vector3(416, -268, -1);

            // The last three list entries are hidden in this layout; indexing them throws if
            // m_heroObjList holds fewer than 12 slots.
            m_heroObjList[9].gameObject.SetActive(false);
            m_heroObjList[10].gameObject.SetActive(false);
            m_heroObjList[11].gameObject.SetActive(false);

            // The god and item slots are moved to fixed spots for this layout, replacing whatever
            // positions the scene gave them.
            m_godSelectArea.transform.localPosition = new Vector3(405, 230, -1);
            m_item1Area.transform.localPosition = new Vector3(150, 210, -1);
            m_item2Area.transform.localPosition = new Vector3(255, 210, -1);
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	Update
    void Update()
    {
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	Init
    public void Init()
    {
        // Assumes this bar is a direct child of the BattleWnd object; if the parent has no
        // BattleWnd the field stays null and later clicks will throw.
        m_battleWndInstance = transform.parent.gameObject.GetComponent<BattleWnd>();

        // Keeps the available flash off until CheckAndSetGodHeroObjActive decides the god slot is
        // ready.
        m_AvailableFlashParticle.GetComponent<ParticleSystem>().Stop();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	RollUpBar
    public void RollUpBar()
    {
        //以下为塔防模式的处理
        if ((GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST) || (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP) ||
            (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW2) || (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.CN))
        {
            // Rolling is off in the side-by-side layout because the bars are already all on screen
            // and placed by Start.
            return;
        }

        // Drops the request instead of queueing it, so a swipe during a roll is lost rather than
        // replayed.
        if (m_bRolling) return;

        // Up means show the next bar in the cycle; the move and the state change both happen
        // inside the coroutine.
        StartCoroutine(RollingBar(true));
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	RollDownBar
    public void RollDownBar()
    {
        //以下为塔防模式的处理
        if ((GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST) || (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP) ||
            (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW2) || (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.CN))
        {
            return;
        }

        // Same guard as RollUpBar: one roll at a time.
        if (m_bRolling) return;

        // Down means show the previous bar in the cycle.
        StartCoroutine(RollingBar(false));
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	RollingBar
    IEnumerator RollingBar(bool bUpTrueDownFalse)
    {
        // 关掉教程界面上的头像框光
        if (MainScreenEx.m_MainScreenEx.m_BattleWnd != null &&
            MainScreenEx.m_MainScreenEx.m_BattleWnd.m_BattleTutorialWnd != null)
        {
            // Clears all four tutorial frames before the bars move; UpdateBarStatusArea turns the
            // right ones back on once the roll ends.
            m_battleWndInstance.m_BattleTutorialWnd.Hero1CDDown(false);
            m_battleWndInstance.m_BattleTutorialWnd.Hero2CDDown(false);
            m_battleWndInstance.m_BattleTutorialWnd.Hero3CDDown(false);
            m_battleWndInstance.m_BattleTutorialWnd.Hero4CDDown(false);
        }
    
        // Set before the first yield so any click or roll request in the same frame already sees
        // the roll as running.
        m_bRolling = true;

        GameObject rollInBar = null;
        GameObject rollOutBar = null;

        // Total roll time in seconds; progress is elapsed time divided by this.
        float fDurationTime = 0.2f;
        float fStartTime = Time.time;

        float fRollingProgress = 0.0f;
        
        float fRollinFromRadian = 0.0f;
        float fRollinToRadian = 0.0f;
        float fRollOutFromRadian = 0.0f;
        float fRollOutToRadian = 0.0f;

        // Angle moved so far, in radians. Both bars ride a circle of radius 40 centred at Y -268,
        // Z 0, with Y from sine and Z from cosine of the angle.
        float fchangeRadian = 0.0f; //改变弧度

        float fPosY = 0.0f;
        float fPosZ = 0.0f;

        if (bUpTrueDownFalse)
        {
            rollOutBar = GetBarObjBySeq(m_nowBarSeq);
            rollInBar = GetBarObjBySeq(GetNextBarSeq());

            // Rolling up: the incoming bar goes from 2π to π, passing 1.5π where sin is -1, so it
            // swings below the centre (Y -308, Z 0) and ends at Y -268, Z -40.
            fRollinFromRadian = Mathf.PI * 2;
            fRollinToRadian = Mathf.PI;

            // The outgoing bar goes from π down to 0, passing π/2 where sin is 1, so it swings
            // above (Y -228) and ends at Z 40, behind the incoming one.
            fRollOutFromRadian = Mathf.PI;
            fRollOutToRadian = 0;


        }
        else
        {
            rollOutBar = GetBarObjBySeq(m_nowBarSeq);
            rollInBar = GetBarObjBySeq(GetPrevBarSeq());

            // Rolling down mirrors this: the incoming bar goes 0 to π over the top and the
            // outgoing bar goes π to 2π under the bottom.
            fRollinFromRadian = 0.0f;
            fRollinToRadian = Mathf.PI;

            fRollOutFromRadian = Mathf.PI;
            fRollOutToRadian = Mathf.PI * 2;
        }

        // The incoming bar must be active before its first move, since it may have been inactive
        // while off screen.
        rollInBar.SetActive(true);
        // Runs while elapsed time is at most 0.2 s, so progress stays in 0..1. Example, rolling up
        // at 0.1 s: progress 0.5, incoming angle 2π - π·0.5 = 1.5π, so Y = -268 - 40 = -308 and Z
        // ≈ 0.
        while (fStartTime + fDurationTime >= Time.time)
        {
            fRollingProgress = (Time.time - fStartTime) / fDurationTime;

            fchangeRadian = (fRollinToRadian - fRollinFromRadian) * fRollingProgress;
            fPosY = -268 + 40 * Mathf.Sin(fRollinFromRadian + fchangeRadian);
            fPosZ = 40 * Mathf.Cos(fRollinFromRadian + fchangeRadian);
            // X is fixed at -59 in rolling mode; only Y and Z change along the arc.
            rollInBar.transform.localPosition = new Vector3(-59, fPosY, fPosZ);
            
            fchangeRadian = (fRollOutToRadian - fRollOutFromRadian) * fRollingProgress;
            fPosY = -268 + 40 * Mathf.Sin(fRollOutFromRadian + fchangeRadian);
            fPosZ = 40 * Mathf.Cos(fRollOutFromRadian + fchangeRadian);
            rollOutBar.transform.localPosition = new Vector3(-59, fPosY, fPosZ);
            
            // One step per frame; the last frame in the loop can land short of the target angle,
            // which the snap below covers.
            yield return new WaitForEndOfFrame();
        }
        // Snaps both bars to their exact end angles. The incoming bar rests at angle π: Y -268, Z
        // -40.
        rollInBar.transform.localPosition = new Vector3(-59, -268 + 40 * Mathf.Sin(fRollinToRadian), 40 * Mathf.Cos(fRollinToRadian));
        // The outgoing bar also gets 500 added to Z, which moves it far out along Z so it stops
        // sharing the resting position with the bar now in front.
        rollOutBar.transform.localPosition = new Vector3(-59, -268 + 40 * Mathf.Sin(fRollOutToRadian), 40 * Mathf.Cos(fRollOutToRadian) + 500);

        if (bUpTrueDownFalse)
        {
            // Updated only after the animation, so GetNextBarSeq and GetPrevBarSeq above were both
            // taken against the old bar.
            m_nowBarSeq = GetNextBarSeq();
        }
        else
        {
            m_nowBarSeq = GetPrevBarSeq();
        }

        // Refresh icons and tutorial frames for the new bar before clearing the flag, so a click
        // accepted right after sees the final state.
        UpdateBarStatusArea();
        m_bRolling = false;
        yield break;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	UpdateBarStatusArea		
    void UpdateBarStatusArea()
    {
        // The column shows the ring around the current bar. Example: current bar 02 gives top
        // playerHeroBar1Icon, middle playerHeroBar2Icon, bottom friendBarIcon.
        m_barStatusAreaTopPic.spriteName = GetBarStatusSpriteNameBySeq(GetPrevBarSeq());
        m_barStatusAreaMidPic.spriteName = GetBarStatusSpriteNameBySeq(m_nowBarSeq);
        m_barStatusAreaBotPic.spriteName = GetBarStatusSpriteNameBySeq(GetNextBarSeq());

       
        //修正教程头像框
        if (m_nowBarSeq == BarSeq.playerHeroObjBar01)
        {
            // Tutorial frames belong to slots 0 to 3, which this code ties to bar 01. Each frame
            // is lit only if that slot is not cooling down and its count label is not "0".
            if (m_battleWndInstance != null && m_battleWndInstance.m_BattleTutorialWnd != null)
            {
                if (!m_heroObjList[0].m_bIsCDing && m_heroObjList[0].m_BattleTimesLabel.text != "0")
                {
                    m_battleWndInstance.m_BattleTutorialWnd.Hero1CDDown(true);
                }
                if (!m_heroObjList[1].m_bIsCDing && m_heroObjList[1].m_BattleTimesLabel.text != "0")
                { 
                    m_battleWndInstance.m_BattleTutorialWnd.Hero2CDDown(true);
                }
                if (!m_heroObjList[2].m_bIsCDing && m_heroObjList[2].m_BattleTimesLabel.text != "0")
                { 
                    m_battleWndInstance.m_BattleTutorialWnd.Hero3CDDown(true);
                }
                if (!m_heroObjList[3].m_bIsCDing && m_heroObjList[3].m_BattleTimesLabel.text != "0")
                { 
                    m_battleWndInstance.m_BattleTutorialWnd.Hero4CDDown(true);
                }
            }
        }
        else
        {
            // On any other bar all four frames are switched off, since their slots are out of
            // view.
            if (m_battleWndInstance != null && m_battleWndInstance.m_BattleTutorialWnd != null)
            {
                m_battleWndInstance.m_BattleTutorialWnd.Hero1CDDown(false);
                m_battleWndInstance.m_BattleTutorialWnd.Hero2CDDown(false);
                m_battleWndInstance.m_BattleTutorialWnd.Hero3CDDown(false);
                m_battleWndInstance.m_BattleTutorialWnd.Hero4CDDown(false);
            }
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	GetPrevBarSeq
    BarSeq GetPrevBarSeq()
    {
        // The starting value is only returned if m_nowBarSeq holds none of the three named values.
        BarSeq barseq = BarSeq.playerHeroObjBar01;
        if (m_nowBarSeq == BarSeq.friendHeroObjBar)
        {
            // Each case steps back one place in the ring, wrapping from bar 01 to the friend bar.
            barseq = BarSeq.playerHeroObjBar02;
        }
        else if (m_nowBarSeq == BarSeq.playerHeroObjBar02)
        {
            barseq = BarSeq.playerHeroObjBar01;
        }
        else if (m_nowBarSeq == BarSeq.playerHeroObjBar01)
        {
            barseq = BarSeq.friendHeroObjBar;
        }
        return barseq;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	GetNextBarSeq
    BarSeq GetNextBarSeq()
    {
        // Same fallback as GetPrevBarSeq; each named case below steps forward one place, wrapping
        // from the friend bar to bar 01.
        BarSeq barseq = BarSeq.playerHeroObjBar01;
        if (m_nowBarSeq == BarSeq.playerHeroObjBar01)
        {
            barseq = BarSeq.playerHeroObjBar02;
        }
        else if (m_nowBarSeq == BarSeq.playerHeroObjBar02)
        {
            barseq = BarSeq.friendHeroObjBar;
        }
        else if (m_nowBarSeq == BarSeq.friendHeroObjBar)
        {
            barseq = BarSeq.playerHeroObjBar01;
        }
        return barseq;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	GetBarObjBySeq
    GameObject GetBarObjBySeq(BarSeq barseq)
    {
        // Returns null for a value outside the three cases; RollingBar would then throw when it
        // activates or moves the bar.
        GameObject barObj = null;
        if (barseq == BarSeq.playerHeroObjBar01)
        {
            barObj = m_playerHeroObjBar01;
        }
        else if (barseq == BarSeq.playerHeroObjBar02)
        {
            barObj = m_playerHeroObjBar02;
        }
        else if (barseq == BarSeq.friendHeroObjBar)
        {
            barObj = m_friendHeroObjBar;
        }
        return barObj;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	GetBarStatusSpriteNameBySeq
    string GetBarStatusSpriteNameBySeq(BarSeq seq)
    {
        // Stays empty for an unnamed value, which leaves the icon sprite name blank.
        string barStatusSpriteName = string.Empty;
        if (seq == BarSeq.playerHeroObjBar01)
        {
            barStatusSpriteName = "playerHeroBar1Icon";
        }
        else if (seq == BarSeq.playerHeroObjBar02)
        {
            barStatusSpriteName = "playerHeroBar2Icon";
        }
        else if (seq == BarSeq.friendHeroObjBar)
        {
            barStatusSpriteName = "friendBarIcon";
        }
        return barStatusSpriteName;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	ResetAllBar
    public void ResetAllBar()
    {
        Debug.Log("ResetAllBar");

        // Puts every hero slot, hidden ones included, into its empty state: forbidden cover on,
        // head hidden, count "0", and no click handler.
        foreach (HeroObjBattleWnd heroObjBattle in m_heroObjList)
        {
            heroObjBattle.m_forbiddenPic.enabled = true;
            heroObjBattle.m_Head.enabled = false;
            heroObjBattle.m_BattleTimesLabel.text = "0";
            UIEventListener.Get(heroObjBattle.gameObject).onClick = null;
        }
        // Back to bar 01. Because every count label is now "0", the refresh below leaves all
        // tutorial frames off.
        m_nowBarSeq = BarSeq.playerHeroObjBar01;
        UpdateBarStatusArea();

        // The god slot loses its click here; SetGodSelectArea or the god cooldown-up callback
        // gives it back. Item slot handlers are left as they are.
        UIEventListener.Get(m_godSelectArea).onClick = null;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetPlayerTeamHeroObj
    public void SetPlayerTeamHeroObj(int nIndex, string pIconName, string pPrefab, string pPrefabPath, string pRankPrefix, int nCount)
    {
        // reset() runs first so the fields set below are not wiped by it.
        m_heroObjList[nIndex].reset();
        // Stored so the click and cooldown-up callbacks, which only get the GameObject, can map
        // back to this list index and to the team index passed to BattleWnd.
        m_heroObjList[nIndex].m_nPlayerTeamIndex = nIndex;
        // Box sprite is the prefix plus "RankBox"; for example a prefix "gold" gives
        // "goldRankBox".
        m_heroObjList[nIndex].m_Box.spriteName = pRankPrefix + "RankBox";
        m_heroObjList[nIndex].m_Head.SetIconEx(pIconName, pPrefab, pPrefabPath);
        m_heroObjList[nIndex].m_Head.enabled = true;
        m_heroObjList[nIndex].m_forbiddenPic.enabled = false;
        // The count is kept only as label text; other methods compare it with the string "0" to
        // tell whether the slot is used up.
        m_heroObjList[nIndex].m_BattleTimesLabel.text = nCount.ToString();
        UIEventListener.Get(m_heroObjList[nIndex].gameObject).onClick = OnClickSendPlayerHero;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetPlayerTeamHeroObjCDTime
    public void SetPlayerTeamHeroObjCDTime(int nIndex, float fCDTime)
    {
        // Zero or negative times are ignored, so the slot keeps its click handler and shows no
        // timer.
        if (fCDTime <= 0) return;
        m_heroObjList[nIndex].SetHeroCDTimer(fCDTime);
        // The callback runs when the timer ends and restores the click and the Shock component;
        // until then the slot takes no clicks.
        m_heroObjList[nIndex].onCDTimeUp = this.onPlayerTeamHeroObjCDTimeUp;
        UIEventListener.Get(m_heroObjList[nIndex].gameObject).onClick = null;
        m_heroObjList[nIndex].gameObject.GetComponent<Shock>().m_bStopWorking = true;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	isPlayerTeamHeroObjInCD
    public bool isPlayerTeamHeroObjInCD(int nIndex)
    {
        // Reads the slot's own flag; nIndex must be a valid list index or this throws.
        bool bIsInCD = m_heroObjList[nIndex].m_bIsCDing;
        return bIsInCD;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	onPlayerTeamHeroObjCDTimeUp
    private void onPlayerTeamHeroObjCDTimeUp(GameObject obj)
    {
        // The index comes from the component set by SetPlayerTeamHeroObj, not from the order of
        // the list.
        int nIndex = obj.GetComponent<HeroObjBattleWnd>().m_nPlayerTeamIndex;
        StartCoroutine(showPlayerTeamHeroObjCDEffect(obj));
        // Handler restored even when the count label is "0"; SetPlayerTeamHeroObjCount is what
        // clears it for used-up slots.
        UIEventListener.Get(m_heroObjList[nIndex].gameObject).onClick = OnClickSendPlayerHero;
        Shock shock = m_heroObjList[nIndex].gameObject.GetComponent<Shock>();
       
        //修正教程头像框
        if (m_battleWndInstance.m_BattleTutorialWnd != null)
        {
            // Frames are touched only for the DEFAULT and THREE tutorial battle types, and lit
            // only when bar 01 is showing and the slot still has a non-"0" count.
            if (m_battleWndInstance.m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.DEFAULT || m_battleWndInstance.m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.THREE)
            {
                if (nIndex == 0)
                {
                    if (m_nowBarSeq == BarSeq.playerHeroObjBar01 && m_heroObjList[0].m_BattleTimesLabel.text != "0")
                    {
                        m_battleWndInstance.m_BattleTutorialWnd.Hero1CDDown(true);
                    }
                }
                else if (nIndex == 1)
                {
                    if (m_nowBarSeq == BarSeq.playerHeroObjBar01 && m_heroObjList[1].m_BattleTimesLabel.text != "0")
                    {
                        m_battleWndInstance.m_BattleTutorialWnd.Hero2CDDown(true);
                    }
                }
                else if (nIndex == 2)
                {
                    if (m_nowBarSeq == BarSeq.playerHeroObjBar01 && m_heroObjList[2].m_BattleTimesLabel.text != "0")
                    {
                        m_battleWndInstance.m_BattleTutorialWnd.Hero3CDDown(true);
                    }
                }
                else if (nIndex == 3)
                {
                    if (m_nowBarSeq == BarSeq.playerHeroObjBar01 && m_heroObjList[3].m_BattleTimesLabel.text != "0")
                    {
                        m_battleWndInstance.m_BattleTutorialWnd.Hero4CDDown(true);
                    }
                }
            }
        }
        
        // Re-enabled last so it follows the click being restored above.
        shock.m_bStopWorking = false;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	showPlayerTeamHeroObjCDEffect
    IEnumerator showPlayerTeamHeroObjCDEffect(GameObject obj)
    {
        // A new instance is loaded for each call and owned by this coroutine, so several slots can
        // run the effect at once.
        ParticleSystem parBurst = GData.dataLoadManager.LoadObject("par0007_1", "OOMDATA/PARTICLE/par0007_1/").GetComponent<ParticleSystem>();
        parBurst.gameObject.transform.parent = obj.transform;
        // Placed at Z -5 relative to the slot, in front of it along Z.
        parBurst.gameObject.transform.localPosition = new Vector3(0, 0, -5);
        parBurst.gameObject.SetActive(true);
        parBurst.Play();

        // Polled once per frame until the system stops, then the object is destroyed at once; if
        // the slot is destroyed first, the loop's next read of parBurst fails.
        while (parBurst.isPlaying == true)
        {
            yield return new WaitForEndOfFrame();
        }
        GameObject.DestroyImmediate(parBurst.gameObject);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetPlayerTeamHeroObjCount
    public void SetPlayerTeamHeroObjCount(int nIndex, int nCount)
    {
        // Zero or below means used up: the cooldown mask is filled to 1 to cover the icon, the
        // click is removed, Shock is stopped and the cooldown-ready particle is turned off.
        if (nCount <= 0)
        {
            m_heroObjList[nIndex].m_CDMask.fillAmount = 1.0f;
            UIEventListener.Get(m_heroObjList[nIndex].gameObject).onClick = null;
            m_heroObjList[nIndex].gameObject.GetComponent<Shock>().m_bStopWorking = true;
            m_heroObjList[nIndex].SetCDTimingUpParticle(false);
            

            // Only slots 0 to 3 have tutorial frames; other indexes change nothing here.
            if (m_battleWndInstance.m_BattleTutorialWnd != null)
            {
                if (nIndex == 0)
                {
                    m_battleWndInstance.m_BattleTutorialWnd.Hero1CDDown(false);
                }
                else if (nIndex == 1)
                {
                    m_battleWndInstance.m_BattleTutorialWnd.Hero2CDDown(false);
                }
                else if (nIndex == 2)
                {
                    m_battleWndInstance.m_BattleTutorialWnd.Hero3CDDown(false);
                }
                else if (nIndex == 3)
                {
                    m_battleWndInstance.m_BattleTutorialWnd.Hero4CDDown(false);
                }
            }

        }
        // Written in every case, so a count of 0 also makes the label "0" that the tutorial checks
        // look for.
        m_heroObjList[nIndex].m_BattleTimesLabel.text = nCount.ToString();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetPlayerTeamHeroObjForbidden
    public void SetPlayerTeamHeroObjForbidden(int nIndex)
    {
        // Only adds the cover and removes input; the head icon and count label are left as they
        // are.
        m_heroObjList[nIndex].m_forbiddenPic.enabled = true;
        UIEventListener.Get(m_heroObjList[nIndex].gameObject).onClick = null;
        m_heroObjList[nIndex].gameObject.GetComponent<Shock>().m_bStopWorking = true;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	OnClickSendPlayerHero
    private void OnClickSendPlayerHero(GameObject obj)
    {
        // Clicks during a roll are dropped so a hero is not sent from a bar that is moving.
        if (m_bRolling == true) return;

        HeroObjBattleWnd heroObjBattle = obj.GetComponent<HeroObjBattleWnd>();

        // The actual send is done by BattleWnd using the team index stored on the slot.
        m_battleWndInstance.doClickPlayerTeamHeroObj(heroObjBattle.m_nPlayerTeamIndex);

        //修正教程头像框
        if (m_battleWndInstance.m_BattleTutorialWnd != null)
        {
            if (m_battleWndInstance.m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.DEFAULT || m_battleWndInstance.m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.THREE)
            {
                // An else-if chain: only the first slot, in order 0 to 3, that is the clicked one
                // or has count "0" gets its frame turned off. Example: clicking slot 2 while slot
                // 0 shows "0" clears frame 1 only.
                if (heroObjBattle.m_nPlayerTeamIndex == 0 || m_heroObjList[0].m_BattleTimesLabel.text == "0")
                {
                    m_battleWndInstance.m_BattleTutorialWnd.Hero1CDDown(false);
                }
                else if (heroObjBattle.m_nPlayerTeamIndex == 1 || m_heroObjList[1].m_BattleTimesLabel.text == "0")
                {
                    m_battleWndInstance.m_BattleTutorialWnd.Hero2CDDown(false);
                }
                else if (heroObjBattle.m_nPlayerTeamIndex == 2 || m_heroObjList[2].m_BattleTimesLabel.text == "0")
                {
                    m_battleWndInstance.m_BattleTutorialWnd.Hero3CDDown(false);
                }
                else if (heroObjBattle.m_nPlayerTeamIndex == 3 || m_heroObjList[3].m_BattleTimesLabel.text == "0")
                {
                    m_battleWndInstance.m_BattleTutorialWnd.Hero4CDDown(false);
                }
            }
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetItem1Obj
    public void SetItem1Obj(string pIconName, string pPrefab, string pPrefabPath, int nCount)
    {
        // Item slots reuse HeroObjBattleWnd but have no team index; their clicks go to
        // OnClickUseItem1.
        HeroObjBattleWnd item1Obj = m_item1Area.GetComponent<HeroObjBattleWnd>();
        item1Obj.reset();
        item1Obj.m_Head.SetIconEx(pIconName, pPrefab, pPrefabPath);
        item1Obj.m_Head.enabled = true;
        item1Obj.m_forbiddenPic.enabled = false;
        item1Obj.m_BattleTimesLabel.text = nCount.ToString();
        UIEventListener.Get(item1Obj.gameObject).onClick = OnClickUseItem1;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetItem1ObjCDTime
    public void SetItem1ObjCDTime(float fCDTime)
    {
        // Only negative times are ignored here, so 0 still starts a timer, unlike the hero and god
        // versions which also skip 0.
        if (fCDTime < 0.0f) return;
        HeroObjBattleWnd item1Obj = m_item1Area.GetComponent<HeroObjBattleWnd>();
        item1Obj.SetHeroCDTimer(fCDTime);
        item1Obj.onCDTimeUp = this.onItem1ObjCDTimeUp;
        // Click and Shock are restored by onItem1ObjCDTimeUp when the timer ends.
        UIEventListener.Get(item1Obj.gameObject).onClick = null;
        item1Obj.gameObject.GetComponent<Shock>().m_bStopWorking = true;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	onItem1ObjCDTimeUp
    public void onItem1ObjCDTimeUp(GameObject obj)
    {
        // Unlike the hero callback, items get both a burst and a shine, and Shock is started with
        // Play().
        StartCoroutine(showItemObjCDEffect(obj));
        UIEventListener.Get(m_item1Area).onClick = OnClickUseItem1;
        Shock shock = m_item1Area.GetComponent<Shock>();
        shock.m_bStopWorking = false;
        shock.Play();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetItem1ObjCount
    public void SetItem1ObjCount(int nCount)
    {
        HeroObjBattleWnd item1Obj = m_item1Area.GetComponent<HeroObjBattleWnd>();
        // Zero or below covers the icon and removes input; a later SetItem1Obj or cooldown end
        // puts the handler back.
        if (nCount <= 0)
        {
            item1Obj.m_CDMask.fillAmount = 1.0f;
            UIEventListener.Get(item1Obj.gameObject).onClick = null;
            item1Obj.gameObject.GetComponent<Shock>().m_bStopWorking = true;
        }
        item1Obj.m_BattleTimesLabel.text = nCount.ToString();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetItem2Obj
    public void SetItem2Obj(string pIconName, string pPrefab, string pPrefabPath, int nCount)
    {
        // Same setup as SetItem1Obj, for the second item slot and OnClickUseItem2.
        HeroObjBattleWnd item2Obj = m_item2Area.GetComponent<HeroObjBattleWnd>();
        item2Obj.reset();
        item2Obj.m_Head.SetIconEx(pIconName, pPrefab, pPrefabPath);
        item2Obj.m_Head.enabled = true;
        item2Obj.m_forbiddenPic.enabled = false;
        item2Obj.m_BattleTimesLabel.text = nCount.ToString();
        UIEventListener.Get(item2Obj.gameObject).onClick = OnClickUseItem2;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetItem2ObjCDTime
    public void SetItem2ObjCDTime(float fCDTime)
    {
        // As with item 1, a time of 0 passes this check.
        if (fCDTime < 0.0f) return;
        HeroObjBattleWnd item2Obj = m_item2Area.GetComponent<HeroObjBattleWnd>();
        item2Obj.SetHeroCDTimer(fCDTime);
        item2Obj.onCDTimeUp = this.onItem2ObjCDTimeUp;
        UIEventListener.Get(item2Obj.gameObject).onClick = null;
        item2Obj.gameObject.GetComponent<Shock>().m_bStopWorking = true;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	onItem2ObjCDTimeUp
    public void onItem2ObjCDTimeUp(GameObject obj)
    {
        // Mirrors onItem1ObjCDTimeUp for the second item slot.
        StartCoroutine(showItemObjCDEffect(obj));
        UIEventListener.Get(m_item2Area).onClick = OnClickUseItem2;
        Shock shock = m_item2Area.GetComponent<Shock>();
        shock.m_bStopWorking = false;
        shock.Play();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetItem2ObjCount
    public void SetItem2ObjCount(int nCount)
    {
        HeroObjBattleWnd item2Obj = m_item2Area.GetComponent<HeroObjBattleWnd>();
        // Same used-up handling as SetItem1ObjCount.
        if (nCount <= 0)
        {
            item2Obj.m_CDMask.fillAmount = 1.0f;
            UIEventListener.Get(item2Obj.gameObject).onClick = null;
            item2Obj.gameObject.GetComponent<Shock>().m_bStopWorking = true;
        }
        item2Obj.m_BattleTimesLabel.text = nCount.ToString();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetItem1ObjCostEnough
    public void SetItem1ObjCostEnough(bool bEnough)
    {
        // Only shows or hides the cover; clickability is not changed here.
        if (bEnough)
        {
            m_item1Area.GetComponent<HeroObjBattleWnd>().m_FaithNotEnoughMask.SetActive(false);
        }
        else
        {
            m_item1Area.GetComponent<HeroObjBattleWnd>().m_FaithNotEnoughMask.SetActive(true);
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetItem2ObjCostEnough
    public void SetItem2ObjCostEnough(bool bEnough)
    {
        // Same as SetItem1ObjCostEnough for the second item.
        if (bEnough)
        {
            m_item2Area.GetComponent<HeroObjBattleWnd>().m_FaithNotEnoughMask.SetActive(false);
        }
        else
        {
            m_item2Area.GetComponent<HeroObjBattleWnd>().m_FaithNotEnoughMask.SetActive(true);
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	OnClickUseItem1
    private void OnClickUseItem1(GameObject obj)
    {
        // Passes the clicked object through; cost and cooldown checks are left to BattleWnd.
        m_battleWndInstance.DoClickItem1Obj(obj);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	OnClickUseItem2
    private void OnClickUseItem2(GameObject obj)
    {
        m_battleWndInstance.DoClickItem2Obj(obj);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	showItemObjCDEffect
    IEnumerator showItemObjCDEffect(GameObject obj)
    {
        // Both effects sit at Z -100 under the item slot, in front of the slot along Z.
        ParticleSystem parBurst = GData.dataLoadManager.LoadObject("par0007_1", "OOMDATA/PARTICLE/par0007_1/").GetComponent<ParticleSystem>();
        parBurst.gameObject.transform.parent = obj.transform;
        parBurst.gameObject.transform.localPosition = new Vector3(0, 0, -100);
        parBurst.gameObject.SetActive(true);
        parBurst.Play();

        ParticleSystem parShine = GData.dataLoadManager.LoadObject("sys0002", "OOMDATA/PARTICLE/sys0002/").GetComponent<ParticleSystem>();
        parShine.gameObject.transform.parent = obj.transform;
        parShine.gameObject.transform.localPosition = new Vector3(0, 0, -100);
        parShine.gameObject.SetActive(true);
        parShine.Play();

        // Waits until both systems have stopped before destroying either one.
        while ((parBurst.isPlaying == true) || (parShine.isPlaying == true))
        {
            yield return new WaitForEndOfFrame();
        }
        GameObject.DestroyImmediate(parBurst.gameObject);
        GameObject.DestroyImmediate(parShine.gameObject);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetGodSelectArea
    public void SetGodSelectArea(string pIconName, string pPrefab, string pPrefabPath)
    {
        // Only the icon is set here; availability visuals come from CheckAndSetGodHeroObjActive.
        HeroObjBattleWnd godSelectArea = m_godSelectArea.GetComponent<HeroObjBattleWnd>();
        godSelectArea.reset();
        godSelectArea.m_Head.SetIconEx(pIconName, pPrefab, pPrefabPath);
        UIEventListener.Get(m_godSelectArea).onClick = OnClickGodSelectArea;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	OnClickGodSelectArea
    private void OnClickGodSelectArea(GameObject obj)
    {
        HeroObjBattleWnd godSelectArea = m_godSelectArea.GetComponent<HeroObjBattleWnd>();
        // A click during the god cooldown is ignored here rather than by removing the handler,
        // since SetGodHeroObjCDTime leaves the handler in place.
        if (godSelectArea.m_bIsCDing) return;

        m_battleWndInstance.DoClickGodSelectArea(obj);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetGodHeroObjCDTime
    public void SetGodHeroObjCDTime(float fCDTime)
    {
        // Zero or negative times are ignored, leaving the current god slot state untouched.
        if (fCDTime <= 0) return;
        HeroObjBattleWnd godSelectArea = m_godSelectArea.GetComponent<HeroObjBattleWnd>();
        godSelectArea.SetHeroCDTimer(fCDTime);
        godSelectArea.onCDTimeUp = this.onGodHeroObjCDTimeUp;
        // Called with false: the slot is re-checked, and while it reports m_bIsCDing it stays
        // masked with no flash.
        CheckAndSetGodHeroObjActive(false);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	onGodHeroObjCDTimeUp
    private void onGodHeroObjCDTimeUp(GameObject obj)
    {
        // True marks that the cooldown has just ended, so the burst and shine play once if the
        // cost is met.
        CheckAndSetGodHeroObjActive(true);
        UIEventListener.Get(m_godSelectArea).onClick = OnClickGodSelectArea;
        Shock shock = m_godSelectArea.GetComponent<Shock>();
        shock.m_bStopWorking = false;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	StopGodHeroObjTiming
    public void StopGodHeroObjTiming()
    {
        HeroObjBattleWnd godSelectArea = m_godSelectArea.GetComponent<HeroObjBattleWnd>();

        // Same call as BeginGodHeroObjTiming; which wrapper is used makes no difference to what
        // the slot receives.
        godSelectArea.SwitchStopCDTiming();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	BeginGodHeroObjTiming
    public void BeginGodHeroObjTiming()
    {
        HeroObjBattleWnd godSelectArea = m_godSelectArea.GetComponent<HeroObjBattleWnd>();

        godSelectArea.SwitchStopCDTiming();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	showGodHeroObjCDEffect
    IEnumerator showGodHeroObjCDEffect()
    {
        // Loads its own burst and shine each time and destroys both once neither is playing.
        ParticleSystem parBurst = GData.dataLoadManager.LoadObject("par0007", "OOMDATA/PARTICLE/par0007/").GetComponent<ParticleSystem>();
        parBurst.gameObject.transform.parent = m_godSelectArea.transform;
        parBurst.gameObject.transform.localPosition = new Vector3(0, 0, -100);
        parBurst.gameObject.SetActive(true);
        parBurst.Play();

        ParticleSystem parShine = GData.dataLoadManager.LoadObject("sys0003", "OOMDATA/PARTICLE/sys0003/").GetComponent<ParticleSystem>();
        parShine.gameObject.transform.parent = m_godSelectArea.transform;
        // The shine is placed slightly off centre at (10, -10) relative to the god slot.
        parShine.gameObject.transform.localPosition = new Vector3(10, -10, -100);
        parShine.gameObject.SetActive(true);
        parShine.Play();

        while ((parBurst.isPlaying == true) || (parShine.isPlaying == true))
        {
            yield return new WaitForEndOfFrame();
        }
        GameObject.DestroyImmediate(parBurst.gameObject);
        GameObject.DestroyImmediate(parShine.gameObject);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	showGodHeroObjAvailableEffect
    void showGodHeroObjAvailableEffect(bool bAvailable)
    {
        // Sprite and flash are switched together, so they never disagree after this call.
        ParticleSystem FlashParticle = m_AvailableFlashParticle.GetComponent<ParticleSystem>();
        if (bAvailable)
        {
            m_godAreaAvailablePic.enabled = true;
            FlashParticle.Play();
        }
        else
        {
            m_godAreaAvailablePic.enabled = false;
            FlashParticle.Stop();
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	SetGodHeroObjCostEnough
    public void SetGodHeroObjCostEnough(bool bEnough)
    {
        // The flag is saved first so the re-check below uses the new value.
        m_bGodCostEnough = bEnough;
        CheckAndSetGodHeroObjActive(false);
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	CheckAndSetGodHeroObjActive
    private void CheckAndSetGodHeroObjActive(bool bCDTimeJustUp)
    {
        HeroObjBattleWnd godSelectArea = m_godSelectArea.GetComponent<HeroObjBattleWnd>();
        // Starts from the unavailable state every time, so any path that does not meet the
        // conditions below leaves the slot masked and without flash.
        showGodHeroObjAvailableEffect(false);
        godSelectArea.m_FaithNotEnoughMask.SetActive(true);
        if (bCDTimeJustUp)
        {
            // Cooldown just ended: with enough cost, play the one-off burst and shine and show it
            // as available; without it, it stays masked.
            if (m_bGodCostEnough)
            {
                StartCoroutine(showGodHeroObjCDEffect());
                showGodHeroObjAvailableEffect(true);
                godSelectArea.m_FaithNotEnoughMask.SetActive(false);
            }
        }
        else
        {
            // Any other re-check: shown as available only if the slot is not cooling down and the
            // cost is met, with no burst.
            if (!godSelectArea.m_bIsCDing)
            {
                if (m_bGodCostEnough)
                {
                    showGodHeroObjAvailableEffect(true);
                    godSelectArea.m_FaithNotEnoughMask.SetActive(false);
                }
            }
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	PauseAllCDTiming
    public void PauseAllCDTiming()
    {
        // Every hero slot gets the switch, including ones hidden in the side-by-side layout, then
        // both items and the god slot.
        foreach (HeroObjBattleWnd heroObjBattle in m_heroObjList)
        {
            heroObjBattle.SwitchPauseCDTiming();
        }
        m_item1Area.GetComponent<HeroObjBattleWnd>().SwitchPauseCDTiming();
        m_item2Area.GetComponent<HeroObjBattleWnd>().SwitchPauseCDTiming();
        m_godSelectArea.GetComponent<HeroObjBattleWnd>().SwitchPauseCDTiming();
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	ShowFaithNotEnoughEffect
    public IEnumerator ShowFaithNotEnoughEffect(GameObject obj, uint uCost)
    {
        Vector3 pos = new Vector3(0, 0, -150);
        // The text offset depends on the target: a larger drop for the god slot, a smaller one for
        // items, and the default for anything else.
        if (obj == m_godSelectArea)
        {
            pos = new Vector3(-10, -70, -150);
        }
        else if (obj == m_item1Area || obj == m_item2Area)
        {
            pos = new Vector3(0, -40, -150);
        }
        // String entry 5701u is used as a format string with the cost as argument {0}. The
        // WordAnimation is not stored, so any later handling of it must come from its own code.
        WordAnimation faithNotEnoughWindAnim = new WordAnimation(obj, pos, new Vector3(0.7f, 0.7f, 1.0f), string.Format(TELRELIN.GameData._GAMEDATA_<uint, TELRELIN.GameData._STRINGDATA_>.GetData(5701u).pString, uCost.ToString()), Color.red, 2.0f);

        // As an iterator, the body runs only when the enumerator is stepped, such as by
        // StartCoroutine; calling the method alone shows nothing.
        yield break;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	ShowTarget
    public void ShowTarget(bool bShow, int nIndex)
    {
        // Sets frame 0 to 3 to bShow under the same rules as the cooldown-up callback: tutorial
        // type DEFAULT or THREE, bar 01 showing, and count not "0".
        if(m_battleWndInstance.m_BattleTutorialWnd != null)
        {
            if (m_battleWndInstance.m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.DEFAULT || m_battleWndInstance.m_BattleTutorialWnd.m_BattleType == BattleTutorialWnd.BattleType.THREE)
            {
                if (nIndex == 0)
                {
                    if (m_nowBarSeq == BarSeq.playerHeroObjBar01 && m_heroObjList[0].m_BattleTimesLabel.text != "0")
                    {
                        m_battleWndInstance.m_BattleTutorialWnd.Hero1CDDown(bShow);
                    }
                } 
                else if (nIndex == 1)
                {
                    if (m_nowBarSeq == BarSeq.playerHeroObjBar01 && m_heroObjList[1].m_BattleTimesLabel.text != "0")
                    {
                        m_battleWndInstance.m_BattleTutorialWnd.Hero2CDDown(bShow);
                    }
                }
                else if (nIndex == 2)
                {
                    if (m_nowBarSeq == BarSeq.playerHeroObjBar01 && m_heroObjList[2].m_BattleTimesLabel.text != "0")
                    {
                        m_battleWndInstance.m_BattleTutorialWnd.Hero3CDDown(bShow);
                    }
                }
                else if (nIndex == 3)
                {
                    if (m_nowBarSeq == BarSeq.playerHeroObjBar01 && m_heroObjList[3].m_BattleTimesLabel.text != "0")
                    {
                        m_battleWndInstance.m_BattleTutorialWnd.Hero4CDDown(bShow);
                    }
                }
            }
        }
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	DisableAllBar
    public void DisableAllBar()
    {
        // Removes input from every slot at once. The cooldown-up callbacks and the Set methods
        // reattach handlers, so a timer ending later can make a slot clickable again.
        foreach (HeroObjBattleWnd heroObjBattle in m_heroObjList)
        {
            UIEventListener.Get(heroObjBattle.gameObject).onClick = null;
        }
        UIEventListener.Get(m_item1Area).onClick = null;
        UIEventListener.Get(m_item2Area).onClick = null;
        UIEventListener.Get(m_godSelectArea).onClick = null;
    }

    ///////////////////////////////////////////////////////////////////////////////////////////	OnDragHeroBarDragArea
    void OnDragHeroBarDragArea(GameObject obj, Vector2 delta)
    {
        // Only a negative Y delta counts; upward and sideways drags are ignored. It fires for
        // every drag event, so repeat calls during a roll rely on what BattleWnd does with them.
        if (delta.y < 0.0f)
        {
            m_battleWndInstance.OnRollingDownHeroObjBar();
        }
    }
}
