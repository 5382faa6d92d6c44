/*
 * Settings window with three panels: the main options panel, a code panel and an account rebind
 * panel. Only one is shown at a time. SystemSet calls SetSystemSetWndData first to set the ON/OFF
 * labels from PlayerPrefs and the quit text. Start then fills text from the string table, opens on
 * the main panel and wires every button. The four toggles each flip an int in PlayerPrefs between
 * 1 and 0. The close and quit paths run the caller's hook before destroying the window, while code
 * requests pass a callback that destroys it with no hook.
 */
using System;
using System.Text;
using UnityEngine;
using TELRELIN.GameData;
using TELRELIN.Network.Protocols.GameClient.GameServer;

public class SystemSetWnd : MonoBehaviour
{
    /// <summary>
    /// Parameterless callback type used for the caller's quit and close hooks.
    /// </summary>
    public delegate void BtnDo();

    // 设置基础
    public GameObject m_SystemSetWndObj;
    public GameObject m_CloseSystemSetWndBtn;

    // 设置选项
    public GameObject m_Sound;
    public UILabel m_SoundLabel;
    public GameObject m_BGM;
    public UILabel m_BGMLabel;
    public GameObject m_SkillPic;
    public UILabel m_SkillPicLabel;
    public GameObject m_SPShock;
    public UILabel m_SPShockLabel;

    // 退出游戏
    public GameObject m_QuitGameBtn;
    public UILabel m_QuitWhat;
    /// <summary>
    /// Run by QuitWhat after the quit prompt calls back; may be null.
    /// </summary>
    public BtnDo m_QuitBtnDo;
    /// <summary>
    /// Run when any of the three panels' close buttons is clicked; may be null.
    /// </summary>
    public BtnDo m_CloseBtnDo;
    /// <summary>
    /// Chooses the quit label and prompt text; only SetSystemSetWndData sets it, so it stays false
    /// if that is never called.
    /// </summary>
    private bool m_bQuitGame;

    // 获得激活码
    public GameObject m_GetVitemBtn;
    public GameObject m_GetActVitemBtn;
    public GameObject m_SetLoadAccountBtn;
    public GameObject m_GetVitemWndObj;
    public GameObject m_VitemWndTitle;
    public GameObject m_VitemWndInputTitle;
    public GameObject m_VitemWndCloseBtn;
    public GameObject m_VitemWndCardnoInput;
    public GameObject m_VitemWndConfirmBtn;

    // 重登账号
    public GameObject m_SetLoadAccountWndObj;
    public GameObject m_SetLoadAccountWndCloseBtn;
    public GameObject m_SetLoadAccountYesBtn;
    public GameObject m_PasswordInput;
    public GameObject m_RePasswordInput;
    public UILabel m_AccountIDLabel;

    /// <summary>
    /// Read in Start, so it must be set before Start runs; false hides both code buttons.
    /// </summary>
    public bool m_bShowVitem = true;

    // Use this for initialization
    void Start()
    {
        // Text comes from the string table by id; one id serves the code button, the code panel
        // title and its confirm button.
        m_GetVitemBtn.GetComponentInChildren<UILabel>().text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(181).pString;
        m_GetActVitemBtn.GetComponentInChildren<UILabel>().text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(185).pString;
        m_VitemWndTitle.GetComponent<UILabel>().text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(181).pString;
        m_VitemWndInputTitle.GetComponent<UILabel>().text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(182).pString;
        m_VitemWndConfirmBtn.GetComponentInChildren<UILabel>().text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(181).pString;
        // Shows the player's invite id in the rebind panel's account label.
        m_AccountIDLabel.GetComponent<UILabel>().text = GData.PlayerParams.m_SelfData.pInviteID;
        // Start always opens on the main panel with both sub-panels hidden.
        m_SystemSetWndObj.SetActive(true);
        m_GetVitemWndObj.SetActive(false);
        m_SetLoadAccountWndObj.SetActive(false);

        if (!m_bShowVitem)
        {
            m_GetVitemBtn.SetActive(false);
            m_GetActVitemBtn.SetActive(false);
        }
        SetBtn();
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Each handler is assigned with =, replacing any earlier handler on those objects rather than
    /// adding to it. The sub-panels' close buttons share CloseSystemSetWnd, so they close the whole
    /// window rather than returning to the main panel.
    /// </summary>
    void SetBtn()
    {
        UIEventListener.Get(m_CloseSystemSetWndBtn).onClick = CloseSystemSetWnd;
        UIEventListener.Get(m_Sound).onClick = ControlSound;
        UIEventListener.Get(m_BGM).onClick = ControlBGM;
        UIEventListener.Get(m_SkillPic).onClick = ControlSkillPic;
        UIEventListener.Get(m_SPShock).onClick = ControlSPShock;
        UIEventListener.Get(m_QuitGameBtn).onClick = IsQuitGame;  // 可被屏蔽功能
        UIEventListener.Get(m_GetVitemBtn).onClick = OnClickGetVitemBtn;
        UIEventListener.Get(m_GetActVitemBtn).onClick = OnClickGetActVitemBtn;
        UIEventListener.Get(m_SetLoadAccountBtn).onClick = OnClickSetLoadAccountBtn;

        UIEventListener.Get(m_VitemWndCloseBtn).onClick = CloseSystemSetWnd;
        UIEventListener.Get(m_VitemWndConfirmBtn).onClick = OnClickGetVitemWndConfirmBtn;

        UIEventListener.Get(m_SetLoadAccountWndCloseBtn).onClick = CloseSystemSetWnd;
        UIEventListener.Get(m_SetLoadAccountYesBtn).onClick = OnClickSetLoadAccountYesBtn;
    }

    /// <summary>
    /// Runs the caller's close hook, if any, then destroys the window; Destroy takes effect after
    /// the current frame's update.
    /// </summary>
    void CloseSystemSetWnd(GameObject Obj)
    {
        if (null != m_CloseBtnDo)
        {
            m_CloseBtnDo();
        }
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 重登账号确认按钮
    /// </summary>
    /// <param name="Obj"></param>
    void OnClickSetLoadAccountYesBtn(GameObject Obj)
    {
        string pass = m_PasswordInput.GetComponent<UIInput>().text;
        string repass = m_RePasswordInput.GetComponent<UIInput>().text;
        // Checks run in order and stop at the first failure, each showing a tip. First comes
        // length under 6 characters ("abc12" fails here), then a special-word match, then a
        // mismatch with the repeated entry.
        if (pass.Length < 6)
        {
            new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(204), null, null, string.Empty, string.Empty);
            return;
        }
        else if (_GAMEDATA_.IsSpecialWord(pass))
        {
            new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(205), null, null, string.Empty, string.Empty);
            return;
        }
        else if (pass != repass)
        {
            new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(206), null, null, string.Empty, string.Empty);
            return;
        }
        // Sends the rebind request with the login id, the token stored under "AccountToken", the
        // invite id and the entered password; no completion callback is passed.
        C2M_CreateReloadNumber A = new C2M_CreateReloadNumber();
        A.login_id = GData.m_lLoginID;
        A.acc_id = PlayerPrefs.GetString("AccountToken");
        A.invite_id = GData.PlayerParams.m_SelfData.pInviteID;
        A.password = pass;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(A, null, Loading.LoadingType.SimpleLoading, false);
    }


    /// <summary>
    /// 声音开关控制
    /// </summary>
    /// <param name="obj"></param>
    void ControlSound(GameObject obj)
    {
        int Sound = PlayerPrefs.GetInt("Sound", 1);

        // 改变Sound的有效数据
        // 减法实现
        Sound = System.Math.Abs(Sound - 1);

        PlayerPrefs.SetInt("Sound", Sound);

        if (Sound == 0)
        {
            m_SoundLabel.text = "OFF";
        }
        else
        {
            m_SoundLabel.text = "ON";
        }
        // Volume is 0 when off and 0.75 when on.
        GData.SoundManager.SoundVolume = Sound * 0.75f;
    }

    /// <summary>
    /// 背景声音开关控制
    /// </summary>
    /// <param name="obj"></param>
    void ControlBGM(GameObject obj)
    {
        int BGM = PlayerPrefs.GetInt("BGM", 1);

        // 改变BGM的有效数据
        // 减法实现
        BGM = System.Math.Abs(BGM - 1);

        PlayerPrefs.SetInt("BGM", BGM);
        if (BGM == 0)
        {
            m_BGMLabel.text = "OFF";
        }
        else
        {
            m_BGMLabel.text = "ON";
        }

        // BGM volume becomes 0 or 0.75, the same mapping as the sound toggle.
        GData.SoundManager.BgmVolume = BGM * 0.75f;
    }

    /// <summary>
    /// 技能图片控制
    /// </summary>
    /// <param name="obj"></param>
    void ControlSkillPic(GameObject obj)
    {
        int SkillPic = PlayerPrefs.GetInt("SkillPic", 1);

        // 改变SkillPic的有效数据
        // 减法实现
        SkillPic = System.Math.Abs(SkillPic - 1);

        // Only the stored value and the label change here; nothing in this window applies the
        // setting beyond saving it under the SkillPic key.
        PlayerPrefs.SetInt("SkillPic", SkillPic);

        if (SkillPic == 0)
        {
            m_SkillPicLabel.text = "OFF";
        }
        else
        {
            m_SkillPicLabel.text = "ON";
        }
    }

    /// <summary>
    /// 震屏开关
    /// </summary>
    /// <param name="obj"></param>
    void ControlSPShock(GameObject obj)
    {
        int SPShock = PlayerPrefs.GetInt("SPShock", 1);

        // 改变震屏的有效数据
        // 减法实现
        SPShock = System.Math.Abs(SPShock - 1);

        // As with SkillPic, only the PlayerPrefs value and the label change.
        PlayerPrefs.SetInt("SPShock", SPShock);

        if (SPShock == 0)
        {
            m_SPShockLabel.text = "OFF";
        }
        else
        {
            m_SPShockLabel.text = "ON";
        }
    }

    /// <summary>
    /// Syncs the four labels with PlayerPrefs using the same default of 1 as the toggles, so an
    /// unset key shows ON. It also records bQuitGame for IsQuitGame.
    /// </summary>
    public void SetSystemSetWndData(bool bQuitGame = true)
    {
        m_bQuitGame = bQuitGame;
        if (PlayerPrefs.GetInt("Sound", 1) == 0)
        {
            m_SoundLabel.text = "OFF";
        }
        else
        {
            m_SoundLabel.text = "ON";
        }

        if (PlayerPrefs.GetInt("BGM", 1) == 0)
        {
            m_BGMLabel.text = "OFF";
        }
        else
        {
            m_BGMLabel.text = "ON";
        }

        if (PlayerPrefs.GetInt("SkillPic", 1) == 0)
        {
            m_SkillPicLabel.text = "OFF";
        }
        else
        {
            m_SkillPicLabel.text = "ON";
        }

        if (PlayerPrefs.GetInt("SPShock", 1) == 0)
        {
            m_SPShockLabel.text = "OFF";
        }
        else
        {
            m_SPShockLabel.text = "ON";
        }

        // The label here and the prompt in IsQuitGame both follow m_bQuitGame, each with its own
        // string id per mode.
        if (bQuitGame)
        {
            m_QuitWhat.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(159).pString;
        }
        else
        {
            m_QuitWhat.text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(169).pString;
        }
    }

    /// <summary>
    /// Opens a choose-type tip with QuitWhat passed as its callback; the prompt text differs by
    /// mode but the callback is the same.
    /// </summary>
    public void IsQuitGame(GameObject Obj)
    {
        if (m_bQuitGame)
        {
            new Tip(TipWnd.TipType.CHOOSE, _GAMEDATA_<uint, _STRINGDATA_>.GetData(160).pString, QuitWhat, null, string.Empty, string.Empty);
        }
        else
        {
            new Tip(TipWnd.TipType.CHOOSE, _GAMEDATA_<uint, _STRINGDATA_>.GetData(161).pString, QuitWhat, null, string.Empty, string.Empty);
        }
    }

    /// <summary>
    /// Runs the caller's quit hook, if any, then destroys the window.
    /// </summary>
    void QuitWhat()
    {
        if (null != m_QuitBtnDo)
        {
            m_QuitBtnDo();
        }
        Destroy(this.gameObject);
    }

    // 激活码按钮
    void OnClickGetVitemBtn(GameObject obj)
    {
        // Swaps the main panel for the code panel; that panel's close button closes the whole
        // window.
        m_SystemSetWndObj.SetActive(false);
        m_GetVitemWndObj.SetActive(true);
    }

    /// <summary>
    /// 重登账号按钮
    /// </summary>
    /// <param name="obj"></param>
    void OnClickSetLoadAccountBtn(GameObject obj)
    {
        m_SystemSetWndObj.SetActive(false);
        m_SetLoadAccountWndObj.SetActive(true);
    }

    /// <summary>
    /// Sends a request carrying only the login id, passing GetVitemGetDo as the callback just as
    /// the code path does.
    /// </summary>
    void OnClickGetActVitemBtn(GameObject obj)
    {
        C2M_GetActivityVitem A = new C2M_GetActivityVitem();
        A.login_id = GData.m_lLoginID;
        MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(A, GetVitemGetDo, Loading.LoadingType.SimpleLoading, false);
    }

    void OnClickGetVitemWndConfirmBtn(GameObject obj)
    {
        string CardNo = m_VitemWndCardnoInput.GetComponent<UIInput>().text;
        // An empty card number sends nothing and leaves the panel open.
        if (CardNo != string.Empty)
        {
            C2M_GetVitem GetVitem = new C2M_GetVitem();
            GetVitem.login_id = GData.m_lLoginID;
            GetVitem.cardno = CardNo;
            MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(GetVitem, GetVitemGetDo, Loading.LoadingType.SimpleLoading, false);
        }
    }

    /// <summary>
    /// Uses DestroyImmediate, and runs neither the close nor the quit hook.
    /// </summary>
    void GetVitemGetDo()
    {
        DestroyImmediate(this.gameObject);
    }
}
