/*
 * Drives a rune window with a main menu and four tabs: find, level-up, sell and exchange. The
 * first show builds the select-rune and exchange sub-windows and wires the tab buttons, and every
 * show resets to the main menu. The find tab runs a chain of coroutines that share m_MapType,
 * m_FindData and bManWaiting. A find request is sent with Find or FindX10 as its callback, which
 * play the attack animation and open a RuneAni popup. Afterwards m_FindData.m_bUp picks between
 * the man walking out and a dragon striking him, and either path may scroll the map to
 * m_FindData.m_EndMap before he waits again.
 */
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class FindRuneWnd : MonoBehaviour
{
    /// <summary>
    /// Each tab handler returns at once when its own value is already set, so clicking the open tab
    /// does nothing.
    /// </summary>
    public enum WndType : byte
    {
        MAIN = 0,
        LEVELUP,
        SELL,
        EXCHANGE,
        FIND,
    }

    public GameObject m_FindRune = null;
    public GameObject m_MainArea = null;

    public GameObject m_Main_FindTabBtn = null;
    public GameObject m_Main_ExchangeTabBtn = null;
    public GameObject m_Main_SellTabBtn = null;
    public GameObject m_Main_LevelTabBtn = null;

    public GameObject m_Find_FinBtn = null;
    public GameObject m_Find_FindTenBtn = null;

    public GameObject m_FindRuneArea = null;

    public GameObject m_CancelBtn = null;
    public GameObject m_SellTotalwnd = null;
    public GameObject m_DecideSellTotalBtn = null;
    public GameObject m_CancelSellTotalBtn = null;

    public GameObject m_BlackBtn = null;
    public GameObject m_Map = null;
    public UISprite m_Man = null;
    public UISprite m_Dragon = null;
    public UILabel MoneyCost = null;
    public UILabel m_SellAllComment = null;
    public UILabel m_SellTotal = null;

    public RuneExchangeWnd m_RuneExchangeWnd = null;
    public SelectRuneWndInGodDoorWnd m_SelectRuneWnd = null;

    public WndType m_WndType = WndType.MAIN;

    /// <summary>
    /// Map the find scene shows. It feeds the cost formula and the map scroll, is reset from
    /// GData.PlayerParams.NowMap on every reset, and moves to the end map only when a scroll
    /// finishes.
    /// </summary>
    SVR_DEFINE.MAPNUM m_MapType = SVR_DEFINE.MAPNUM.MAP_INVALID;
    int m_nNeedMoney
    {
        get
        {
            // Cost doubles per map step: 2 to the power of the map's integer value, times 1000, so
            // a map value of 3 gives 8 * 1000 = 8000. Math.Pow returns a double, which the int
            // cast truncates.
            return ((int)Math.Pow(2, (int)m_MapType)) * 1000;
        }
    }

    /// <summary>
    /// Local positions for the tweens: the man walks in from right to center and out from center to
    /// left, and the dragon moves between the out point and the run point.
    /// </summary>
    Vector3 m_ManRightPos = new Vector3(410, -166, -10);
    Vector3 m_ManCenterPos = new Vector3(100, -166, -10);
    Vector3 m_ManLeftPos = new Vector3(-400, -166, -10);
    Vector3 m_DragonOutPos = new Vector3(-530, -190, -10);
    Vector3 m_DragonRunPos = new Vector3(-160, -190, -10);
    /// <summary>
    /// Runes for the ten-find popup. Only the first ten are shown, and empty slots are hidden.
    /// </summary>
    public List<_RUNE_> FindX10Use = new List<_RUNE_>();

    /// <summary>
    /// Current RuneAni popup or null. It is destroyed on every reset and on entering the find tab,
    /// so at most one is held.
    /// </summary>
    RuneAni Ani = null;

    /// <summary>
    /// Result of the current find. It is cleared before each request and read by GetRune,
    /// RuneAniOver and MapChange, so it must be set before the attack animation ends.
    /// </summary>
    public FindData m_FindData = null;

    bool m_bInit = false;
    bool m_bShow = false;

    public void ObjShow()
    {
        ObjShow(!m_bShow);
    }

    public void ObjShow(bool bShow)
    {
        if (bShow)
        {
            gameObject.SetActive(true);

            m_bShow = true;

            // Init builds the sub-windows only the first time, while UpdateData resets state on
            // every show.
            Init();
            UpdateData();
        }
        else
        {
            gameObject.SetActive(false);
            m_bShow = false;
        }
    }

    void Init()
    {
        if (m_bInit)
        {
            return;
        }
        // Skipping Ini on later shows also keeps the += handlers in SetBtn from being added more
        // than once.
        Ini();

        m_bInit = true;
    }

    void UpdateData()
    {
        m_MainArea.SetActive(true);
        m_SellTotalwnd.SetActive(false);
        m_WndType = WndType.MAIN;
        m_MapType = GData.PlayerParams.NowMap;
        m_FindRuneArea.SetActive(false);

        if (Ani != null)
        {
            // DestroyImmediate removes the popup at once instead of at the end of the frame.
            DestroyImmediate(Ani.gameObject);
            Ani = null;
        }

        MoneyCost.text = m_nNeedMoney.ToString();

        m_FindData = null;
        m_BlackBtn.SetActive(false);
    }

    void SetBtn()
    {
        // The cancel button is assigned with =, so it can only ever hold this handler; the others
        // use += and depend on the one-time Init.
        UIEventListener.Get(m_CancelBtn).onClick = OnMainTab;
        UIEventListener.Get(m_Main_FindTabBtn).onClick += OnFindTab;
        UIEventListener.Get(m_Main_LevelTabBtn).onClick += OnLevelUpTab;
        UIEventListener.Get(m_Main_SellTabBtn).onClick += OnSellTab;
        UIEventListener.Get(m_Main_ExchangeTabBtn).onClick += OnExchangeTab;

        // These bind to methods of m_SelectRuneWnd, so InstantiateSelectRuneWnd must have set it
        // before this runs, as Ini's order ensures.
        UIEventListener.Get(m_DecideSellTotalBtn).onClick += m_SelectRuneWnd.DecideSellTotal;
        UIEventListener.Get(m_CancelSellTotalBtn).onClick += m_SelectRuneWnd.CancelSellTotal;

    }

    void InstantiateRuneExchangeWnd()
    {
        // Loads the prefab, parents it under this window at z -800, and gives it a back-reference
        // to this window. It is activated through NGUITools and then hidden with its own
        // ObjShow(false).
        m_RuneExchangeWnd = GData.dataLoadManager.LoadObject("RuneExchangeWnd", "OOMGUI/GodDoorWnd/").GetComponent<RuneExchangeWnd>();
        m_RuneExchangeWnd.transform.parent = transform;
        m_RuneExchangeWnd.m_FindRuneWnd = this;
        m_RuneExchangeWnd.transform.localPosition = new Vector3(0f, 0f, -800f);
        NGUITools.SetActive(m_RuneExchangeWnd.gameObject, true);
        m_RuneExchangeWnd.ObjShow(false);
    }

    void InstantiateSelectRuneWnd()
    {
        m_SelectRuneWnd = GData.dataLoadManager.LoadObject("SelectRuneWndInGodDoorWnd", "OOMGUI/GodDoorWnd/").GetComponent<SelectRuneWndInGodDoorWnd>();
        m_SelectRuneWnd.transform.parent = transform;
        m_SelectRuneWnd.transform.localPosition = new Vector3(0f, 0f, -800f);
        NGUITools.SetActive(m_SelectRuneWnd.gameObject, true);
        m_SelectRuneWnd.ObjShow(false);
    }

    void Ini()
    {

        InstantiateRuneExchangeWnd();
        InstantiateSelectRuneWnd();

        SetBtn();

    }




    /// <summary>
    /// A total of zero only shows tip string 553. Otherwise the total and comment are filled in and
    /// the confirm panel opens; bIron true picks string 128, false picks 148.
    /// </summary>
    public void OneBtnSell(bool bIron, int nTotalSell)
    {
        if (nTotalSell == 0)
        {
            new Tip(TipWnd.TipType.TIP,
                _GAMEDATA_<uint, _STRINGDATA_>.GetData(553).pString,
                null, null, string.Empty, string.Empty);
            return;
        }
        m_SellTotal.text = nTotalSell.ToString();
        if (bIron)
        {
            m_SellAllComment.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(128).pString;
        }
        else
        {
            m_SellAllComment.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(148).pString;
        }
        m_SellTotalwnd.SetActive(true);
    }

    /// <summary>
    /// Outside code assigns these. The tab handlers call them without a null check, so both must be
    /// set before any tab is clicked.
    /// </summary>
    public delegate void BtnAreaAction();
    public BtnAreaAction m_OpenBtnArea;
    public BtnAreaAction m_CloseBtnArea;

    /// <summary>
    /// Rebuilds the find scene from scratch: every animation coroutine is stopped, the map is
    /// snapped to the current map, the dragon is sent to its out point and the man shows his first
    /// waiting frame.
    /// </summary>
    void OnFindTab(GameObject obj)
    {
        if (m_WndType == WndType.FIND)
        {
            return;
        }
        m_WndType = WndType.FIND;
        m_MapType = GData.PlayerParams.NowMap;
        m_FindData = null;

        m_FindRuneArea.SetActive(true);
        m_MainArea.SetActive(false);

        ManWalkIn(false);
        ManWalkOut(false);
        DragonShow(false);
        RunPlay(false);
        WaitingPlay(false, true);
        // WaitingPlay(false) has just cleared bManWaiting, so this AttackPlay(false) returns
        // early. That is why the attack coroutines are also stopped by name directly.
        AttackPlay(false);
        StopCoroutine("ShowManAttack");
        StopCoroutine("ShowManAttackX10");
        ManJump(false);
        MapChange(false);

        m_Man.GetComponent<TweenPositionEx>().Stop();

        // Map Y is 1800 minus 400 per map step above 1: a map value of 1 gives 1800 and 3 gives
        // 1000. OnMapChange uses the same formula.
        m_Map.transform.localPosition = new Vector3(0, 1800 - 400 * ((int)m_MapType - 1), 0);
        m_Dragon.transform.localPosition = m_DragonOutPos;
        m_Man.spriteName = "w01";

        if (Ani != null)
        {
            DestroyImmediate(Ani.gameObject);
            Ani = null;
        }

        m_Man.GetComponent<TweenPositionEx>().Play(true);

        m_OpenBtnArea();
    }

    /// <summary>
    /// Hides the main area, shows the shared select-rune sub-window filled with level-up data, and
    /// closes the button area.
    /// </summary>
    void OnLevelUpTab(GameObject obj)
    {
        if (m_WndType == WndType.LEVELUP)
        {
            return;
        }
        m_WndType = WndType.LEVELUP;
        m_MainArea.SetActive(false);
        m_SelectRuneWnd.ObjShow(true);
        m_SelectRuneWnd.SetLvUpRuneData();
        m_CloseBtnArea();
    }

    /// <summary>
    /// Same as OnLevelUpTab, but loads sell data into the shared select-rune sub-window.
    /// </summary>
    void OnSellTab(GameObject obj)
    {
        if (m_WndType == WndType.SELL)
        {
            return;
        }
        m_WndType = WndType.SELL;
        m_MainArea.SetActive(false);
        m_SelectRuneWnd.ObjShow(true);
        m_SelectRuneWnd.SetSellRuneData();
        m_CloseBtnArea();
    }

    void OnExchangeTab(GameObject obj)
    {
        if (m_WndType == WndType.EXCHANGE)
        {
            return;
        }
        m_WndType = WndType.EXCHANGE;
        m_MainArea.SetActive(false);
        m_RuneExchangeWnd.ObjShow(true);
        m_CloseBtnArea();
    }

    /// <summary>
    /// StopAllCoroutines halts every find animation at once. UpdateData then resets state and
    /// destroys any popup, and both sub-windows are hidden whichever tab was open.
    /// </summary>
    public void OnMainTab(GameObject obj)
    {
        if (m_WndType == WndType.MAIN)
        {
            return;
        }
        StopAllCoroutines();
        UpdateData();
        m_SelectRuneWnd.ObjShow(false);
        m_RuneExchangeWnd.ObjShow(false);
        m_OpenBtnArea();
    }

    /// <summary>
    /// Each of these bool helpers starts or stops a coroutine by string name. StopCoroutine(string)
    /// only stops coroutines started with the string overload, so every start here must use that
    /// form too.
    /// </summary>
    void ManWalkIn(bool bPlay)
    {
        if (bPlay == false)
        {
            StopCoroutine("OnManWalkIn");
        }
        else
        {
            StartCoroutine("OnManWalkIn");
        }
    }

    /// <summary>
    /// Moves the man linearly from right to center over 1 second while he runs; at 0.5s x is 410 +
    /// (100 - 410) * 0.5 = 255. The loop exits without placing the last step, so the snap lands him
    /// exactly on center. WaitingPlay(true, true) then sets bManWaiting, so requests are accepted
    /// again.
    /// </summary>
    IEnumerator OnManWalkIn()
    {
        float fStartTime = Time.time;
        float fEffectTime = 1f;

        m_Man.transform.localPosition = m_ManRightPos;

        RunPlay(true);
        while (fEffectTime != 0)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            if (fFactor > 1.0f) break;
            m_Man.transform.localPosition = m_ManRightPos + (m_ManCenterPos - m_ManRightPos) * fFactor;
            yield return new WaitForEndOfFrame();
        }

        m_Man.transform.localPosition = m_ManCenterPos;

        RunPlay(false);
        WaitingPlay(true, true);

        ManWalkIn(false);
        yield break;
    }

    void ManWalkOut(bool bPlay)
    {
        if (bPlay == false)
        {
            StopCoroutine("OnManWalkOut");
        }
        else
        {
            StartCoroutine("OnManWalkOut");
        }
    }

    /// <summary>
    /// Runs the man from center to left over 1 second. On MAP_FORTHWATCH the map is not scrolled
    /// and he walks straight back in. Otherwise MapChange scrolls to m_FindData.m_EndMap and, with
    /// m_bUp true, walks him in from there.
    /// </summary>
    IEnumerator OnManWalkOut()
    {
        float fStartTime = Time.time;
        float fEffectTime = 1f;

        m_Man.transform.localPosition = m_ManCenterPos;

        RunPlay(true);
        while (fEffectTime != 0)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            if (fFactor > 1.0f) break;
            m_Man.transform.localPosition = m_ManCenterPos + (m_ManLeftPos - m_ManCenterPos) * fFactor;
            yield return new WaitForEndOfFrame();
        }
        m_Man.transform.localPosition = m_ManLeftPos;
        RunPlay(false);


        if (m_MapType != SVR_DEFINE.MAPNUM.MAP_FORTHWATCH)
        {
            MapChange(true);
        }
        else
        {
            ManWalkIn(true);
        }
        ManWalkOut(false);
        yield break;
    }

    void DragonShow(bool bPlay)
    {
        if (bPlay == false)
        {
            StopCoroutine("OnDragonShow");
        }
        else
        {
            StartCoroutine("OnDragonShow");
        }
    }

    /// <summary>
    /// The dragon slides in over 0.3s, the man switches to hit frame h01 with the ATTACK sound, the
    /// dragon holds D3 for 0.3s and then slides back over 0.3s, about 0.9s in all. On MAP_FIRST the
    /// map is not scrolled and the man only jumps. On other maps MapChange scrolls, and since m_bUp
    /// is false here, it also ends in a jump.
    /// </summary>
    IEnumerator OnDragonShow()
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.3f;

        m_Dragon.spriteName = "D2";
        m_Dragon.transform.localPosition = m_DragonOutPos;
        while (true)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            if (fFactor > 1.0f) break;
            m_Dragon.transform.localPosition = m_DragonOutPos + (m_DragonRunPos - m_DragonOutPos) * fFactor;
            yield return new WaitForEndOfFrame();
        }

        m_Dragon.transform.localPosition = m_DragonRunPos;

        WaitingPlay(false, true);
        m_Man.spriteName = "h01";
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.ATTACK);

        m_Dragon.spriteName = "D3";
        yield return new WaitForSeconds(0.3f);

        fStartTime = Time.time;
        fEffectTime = 0.3f;
        while (true)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            if (fFactor > 1.0f) break;
            m_Dragon.transform.localPosition = m_DragonRunPos + (m_DragonOutPos - m_DragonRunPos) * fFactor;
            yield return new WaitForEndOfFrame();
        }

        m_Dragon.transform.localPosition = m_DragonOutPos;

        if (m_MapType != SVR_DEFINE.MAPNUM.MAP_FIRST)
        {
            MapChange(true);
        }

        if (m_MapType == SVR_DEFINE.MAPNUM.MAP_FIRST)
        {
            ManJump(true);
        }

        DragonShow(false);
        yield break;
    }


    void RunPlay(bool bPlay)
    {
        if (bPlay == false)
        {
            StopCoroutine("ShowManRun");
        }
        else
        {
            StartCoroutine("ShowManRun");
        }
    }

    bool bManWaiting = false;
    /// <summary>
    /// With bWait true, bManWaiting is set so AttackPlayForBtn and AttackPlayForBtnX10 accept
    /// requests, and m_BlackBtn is hidden. With bWait false the same idle loop runs, but requests
    /// stay ignored and m_BlackBtn is shown. The cost label is refreshed each time because
    /// m_MapType may have changed. Stopping always clears bManWaiting.
    /// </summary>
    void WaitingPlay(bool bPlay, bool bWait = true)
    {
        if (bPlay == true)
        {
            MoneyCost.text = m_nNeedMoney.ToString();
            StartCoroutine("ShowManWaiting");
            bManWaiting = bWait;
            m_BlackBtn.SetActive(!bWait);
        }
        else
        {
            StopCoroutine("ShowManWaiting");
            bManWaiting = false;
        }
    }

    /// <summary>
    /// Plays the GODDOOR_STRAFF sound and a jump; the jump ends in WaitingPlay(true, true).
    /// </summary>
    void ManJumpPlayForBtn()
    {
        MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.GODDOOR_STRAFF);
        StartCoroutine("OnManJump");
    }

    /// <summary>
    /// Does nothing unless bManWaiting is set. The WaitingPlay(false) call clears that flag, so a
    /// second call returns early.
    /// </summary>
    void AttackPlay(bool bPlay)
    {
        if (bManWaiting == false)
        {
            return;
        }

        WaitingPlay(false, true);

        if (bPlay == true)
        {
            StartCoroutine("ShowManAttack");

        }
        else
        {
            StopCoroutine("ShowManAttack");
        }
    }


    /// <summary>
    /// Ignored unless the man is waiting. It clears m_FindData and sends C2M_FindRune with the
    /// login id through ShowLoadingAndSendProtocol, passing Find as the callback.
    /// </summary>
    void AttackPlayForBtn()
    {
        if (bManWaiting == false)
        {
            return;
        }
        m_FindData = null;
        C2M_FindRune c2mFind = new C2M_FindRune();
        c2mFind.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(c2mFind, Find, Loading.LoadingType.SimpleLoading, false);

    }

    /// <summary>
    /// Ten-find version: sends C2M_FindRuneX10 and passes FindX10 as the callback.
    /// </summary>
    void AttackPlayForBtnX10()
    {
        if (bManWaiting == false)
        {
            return;
        }
        m_FindData = null;
        C2M_FindRuneX10 c2mFind = new C2M_FindRuneX10();
        c2mFind.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(c2mFind, FindX10, Loading.LoadingType.SimpleLoading, false);
    }

    /// <summary>
    /// Shows m_BlackBtn and stops the idle loop, which clears bManWaiting so further requests are
    /// ignored during the animation. It then starts the single-find attack.
    /// </summary>
    public void Find()
    {
        m_BlackBtn.SetActive(true);
        WaitingPlay(false, true);
        StartCoroutine("ShowManAttack");

    }

    public void FindX10()
    {
        m_BlackBtn.SetActive(true);
        WaitingPlay(false, true);
        StartCoroutine("ShowManAttackX10");
    }

    /// <summary>
    /// Cycles r01 to r04 every 0.1s until stopped by name. Because it starts at r01, the first tick
    /// shows r02.
    /// </summary>
    IEnumerator ShowManRun()
    {
        m_Man.spriteName = "r01";
        while (true)
        {
            if (m_Man.spriteName == "r04")
            {
                m_Man.spriteName = "r01";
            }
            else if (m_Man.spriteName == "r01")
            {
                m_Man.spriteName = "r02";
            }
            else if (m_Man.spriteName == "r02")
            {
                m_Man.spriteName = "r03";
            }
            else if (m_Man.spriteName == "r03")
            {
                m_Man.spriteName = "r04";
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Same cycle over w01 to w04. Any non-waiting sprite set by other code is left unchanged by
    /// later ticks.
    /// </summary>
    IEnumerator ShowManWaiting()
    {
        m_Man.spriteName = "w01";
        while (true)
        {
            if (m_Man.spriteName == "w04")
            {
                m_Man.spriteName = "w01";
            }
            else if (m_Man.spriteName == "w01")
            {
                m_Man.spriteName = "w02";
            }
            else if (m_Man.spriteName == "w02")
            {
                m_Man.spriteName = "w03";
            }
            else if (m_Man.spriteName == "w03")
            {
                m_Man.spriteName = "w04";
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Any sprite outside a01 to a04 restarts at a01. From a waiting frame the sequence is a01,
    /// a02, a03 (with the GET_RUNE sound), a04, then c01 and exit, after four 0.1s waits. Then the
    /// popup opens; AttackPlay(false) returns at once because bManWaiting is already false.
    /// </summary>
    IEnumerator ShowManAttack()
    {

        while (true)
        {
            if (m_Man.spriteName == "a04")
            {
                m_Man.spriteName = "c01";
                break;
            }
            else if (m_Man.spriteName == "a01")
            {
                m_Man.spriteName = "a02";
            }
            else if (m_Man.spriteName == "a02")
            {
                MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.GET_RUNE);
                m_Man.spriteName = "a03";
            }
            else if (m_Man.spriteName == "a03")
            {
                m_Man.spriteName = "a04";
            }
            else
            {
                m_Man.spriteName = "a01";
            }
            yield return new WaitForSeconds(0.1f);
        }
        GetRune();
        AttackPlay(false);
        yield break;
    }

    /// <summary>
    /// Same frame sequence as ShowManAttack, but it ends in the ten-rune popup.
    /// </summary>
    IEnumerator ShowManAttackX10()
    {

        while (true)
        {
            if (m_Man.spriteName == "a04")
            {
                m_Man.spriteName = "c01";
                break;
            }
            else if (m_Man.spriteName == "a01")
            {
                m_Man.spriteName = "a02";
            }
            else if (m_Man.spriteName == "a02")
            {
                MainScreenEx.m_MainScreenEx.PlaySound(SVR_DEFINE.SOUND.GET_RUNE);
                m_Man.spriteName = "a03";
            }
            else if (m_Man.spriteName == "a03")
            {
                m_Man.spriteName = "a04";
            }
            else
            {
                m_Man.spriteName = "a01";
            }
            yield return new WaitForSeconds(0.1f);
        }
        GetRuneX10();
        AttackPlay(false);
        yield break;
    }

    /// <summary>
    /// Loads a RuneAni popup under the find area and fills its name, rank box ("ItemBox" plus
    /// cRank) and icon from m_FindData.m_Rune. RuneAniOver is passed as its m_Do.
    /// </summary>
    void GetRune()
    {
        Ani = GData.dataLoadManager.LoadObject("RuneAni", "OOMGUI/Animation/").GetComponent<RuneAni>();
        Ani.m_Target = gameObject;
        Ani.m_RuneName.text = m_FindData.m_Rune.pName;
        Ani.gameObject.transform.parent = m_FindRuneArea.transform;
        // Sets the world position, not localPosition, so the parent's offset does not shift it.
        Ani.gameObject.transform.position = new Vector3(-105, 80, -1000);
        Ani.gameObject.SetActive(true);
        Ani.m_Icon.GetComponent<UISprite>().spriteName = "ItemBox" + m_FindData.m_Rune.cRank;
        Ani.m_Do = RuneAniOver;

        Ani.m_OneShow.m_Icon.SetIconEx(m_FindData.m_Rune.pIconID, "itemicon", "OOMDATA/ICON/");

        Ani.Play();
    }

    /// <summary>
    /// Same popup with an empty name. Slot i shows FindX10Use[i] while i is below the list count
    /// and is hidden otherwise: 7 runes fill slots 0 to 6 and hide slots 7 to 9.
    /// </summary>
    void GetRuneX10()
    {
        Ani = GData.dataLoadManager.LoadObject("RuneAni", "OOMGUI/Animation/").GetComponent<RuneAni>();
        Ani.m_Target = gameObject;
        Ani.m_RuneName.text = string.Empty;
        Ani.gameObject.transform.parent = m_FindRuneArea.transform;
        Ani.gameObject.transform.position = new Vector3(-105, 80, -1000);
        Ani.gameObject.SetActive(true);
        Ani.m_Do = RuneAniOver;
        NGUITools.SetActive(Ani.gameObject, true);
        for (int i = 0; i < 10; ++i)
        {
            if (i < FindX10Use.Count)
            {
                Ani.m_TenShowList[i].m_RankBox.spriteName = "ItemBox" + FindX10Use[i].cRank;
                Ani.m_TenShowList[i].m_Icon.SetIconEx(FindX10Use[i].pIconID, "itemicon", "OOMDATA/ICON/");
            }
            else
            {
                Ani.m_TenShowList[i].gameObject.SetActive(false);
            }

        }

        Ani.PlayX10();
    }


    /// <summary>
    /// Destroys the popup and branches on m_FindData.m_bUp: true walks the man out, false keeps him
    /// idling with requests blocked while the dragon strikes. Both paths end in WaitingPlay(true,
    /// true), through the walk-in or the jump.
    /// </summary>
    void RuneAniOver()
    {
        Destroy(Ani.gameObject);
        Ani = null;

        if (m_FindData.m_bUp)
        {
            ManWalkOut(true);
        }
        else
        {
            // Started before DragonShow so the idle loop runs while the dragon approaches;
            // OnDragonShow stops it at the hit.
            WaitingPlay(true, false);
            DragonShow(true);
        }
    }

    void ManJump(bool bPlay)
    {
        if (bPlay == false)
        {
            StopCoroutine("OnManJump");
        }
        else
        {
            StartCoroutine("OnManJump");
        }
    }

    /// <summary>
    /// Raises the man 50 units over 0.1s and lowers him over 0.1s, snapping to the peak and back to
    /// center between the phases. WaitingPlay(true, true) then makes him ready for the next
    /// request.
    /// </summary>
    IEnumerator OnManJump()
    {
        m_Man.transform.localPosition = m_ManCenterPos;

        float fStartTime = Time.time;
        float fEffectTime = 0.1f;

        while (fEffectTime != 0)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            if (fFactor > 1.0f) break;
            m_Man.transform.localPosition = m_ManCenterPos + new Vector3(0, 50 * fFactor, 0);
            yield return new WaitForEndOfFrame();
        }

        m_Man.transform.localPosition = m_ManCenterPos + new Vector3(0, 50, 0);

        fStartTime = Time.time;
        fEffectTime = 0.1f;
        while (fEffectTime != 0)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            if (fFactor > 1.0f) break;
            m_Man.transform.localPosition = m_ManCenterPos + new Vector3(0, 50, 0) - new Vector3(0, 50 * fFactor, 0);
            yield return new WaitForEndOfFrame();
        }

        m_Man.transform.localPosition = m_ManCenterPos;
        WaitingPlay(true, true);
        ManJump(false);
        yield break;
    }


    /// <summary>
    /// Passes m_FindData.m_EndMap through the string overload of StartCoroutine, so m_FindData must
    /// be non-null whenever true is passed.
    /// </summary>
    void MapChange(bool bPlay)
    {
        if (bPlay == false)
        {
            StopCoroutine("OnMapChange");
        }
        else
        {
            StartCoroutine("OnMapChange", m_FindData.m_EndMap);
        }
    }

    /// <summary>
    /// Scrolls m_Map from the current map's Y to To's Y over 0.5s, using the formula from
    /// OnFindTab. From map 2 (Y 1400) to map 3, the offset 400 * (3 - 2) * factor brings it to
    /// 1000.
    /// </summary>
    IEnumerator OnMapChange(SVR_DEFINE.MAPNUM To)
    {
        float fStartTime = Time.time;
        float fEffectTime = 0.5f;
        m_Map.transform.localPosition = new Vector3(0, 1800 - 400 * ((int)m_MapType - 1), 0);
        while (true)
        {
            float fFactor = (Time.time - fStartTime) / fEffectTime;
            if (fFactor > 1.0f) break;
            m_Map.transform.localPosition = new Vector3(0, 1800 - 400 * ((int)m_MapType - 1), 0) - new Vector3(0, 400 * ((int)To - (int)m_MapType) * fFactor, 0);
            yield return new WaitForEndOfFrame();
        }

        m_Map.transform.localPosition = new Vector3(0, 1800 - 400 * ((int)To - 1), 0);

        if (m_FindData.m_bUp)
        {
            ManWalkIn(true);
        }
        else
        {
            ManJump(true);
        }

        // Updated before the started walk-in or jump reaches WaitingPlay, so the cost label it
        // refreshes uses the new map.
        m_MapType = To;
        yield break;
    }

    /// <summary>
    /// Hides the find and exchange tabs, leaving sell and level-up. For JP and JP_TEST, it calls
    /// SetIconEx with sprite names from atlas9jp_ui.
    /// </summary>
    public void MoldWndOpen()
    {
        m_Main_FindTabBtn.SetActive(false);
        m_Main_ExchangeTabBtn.SetActive(false);

        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST ||
            GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_Main_SellTabBtn.GetComponent<UISprite>().SetIconEx("SellRuneTabBtn", "atlas9jp_ui", "OOMDATA/ALLINONE");
            m_Main_LevelTabBtn.GetComponent<UISprite>().SetIconEx("RuneLevelUpTabBtn", "atlas9jp_ui", "OOMDATA/ALLINONE");

            // m_SelectRuneWnd is created in Init, so ObjShow(true) must have run before this.
            m_SelectRuneWnd.m_OneBtnSell.GetComponent<UISprite>().SetIconEx("OneBtnSelectBtn", "atlas9jp_ui", "OOMDATA/ALLINONE");
            m_SelectRuneWnd.m_OneBtnLvUp.GetComponent<UISprite>().SetIconEx("OneBtnSelectBtn", "atlas9jp_ui", "OOMDATA/ALLINONE");

        }
    }

    /// <summary>
    /// Hides the sell and level-up tabs, leaving find and exchange, with the same JP sprite swap
    /// for those two tabs.
    /// </summary>
    public void GodDoorWndOpen()
    {
        m_Main_SellTabBtn.SetActive(false);
        m_Main_LevelTabBtn.SetActive(false);

        if (GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST ||
            GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP)
        {
            m_Main_FindTabBtn.GetComponent<UISprite>().SetIconEx("FindRuneTabBtn", "atlas9jp_ui", "OOMDATA/ALLINONE");
            m_Main_ExchangeTabBtn.GetComponent<UISprite>().SetIconEx("RuneExchangeTabBtn", "atlas9jp_ui", "OOMDATA/ALLINONE");
        }
    }
}
