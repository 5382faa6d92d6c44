/*
 * Runs the login window. Start wires NGUI click handlers, swaps art for the JP version types and
 * opens the panel named by m_type. The start button branches on version type: the FY, TW2, JP and
 * CN types send a connect request with the saved AccountToken. The TW types instead open a panel
 * backed by an external account web API. Coroutines sign each web request with a SHA-256 hash of
 * concatenated fields and read ReturnMsgNo, otp and userId from the JSON replies. Once a user id
 * is known, they store it in GData and connect through the shared TitleTask.
 */
using UnityEngine;
using System.Collections;
using Oblefen.Tasks;
using TELRELIN.Network.Protocols.GameClient;
using TELRELIN.Network.Protocols.GameClient.GameServer;
using FY;
using Oblefen;
using TELRELIN;
using TELRELIN.GameData;
using Newtonsoft.Json.Linq;

public class LoginWnd : MonoBehaviour {
	/// <summary>
	/// Selects the panel Start opens, and each value maps to one show method. A value outside these
	/// five leaves every panel as the scene set it.
	/// </summary>
	public enum LoginWndType : byte {
		LOGINAREA,
		LOGINCHOOSEAREA,
		LOGINAREA1758,
		OPANI,
		CREATECHARAREA
	}

	public OpenAni m_OpenAni;
	public TweenScaleEx m_CreateCharacterObj;
	public GameObject m_CCUpObj;

	public GameObject m_LoginArea;
	public GameObject m_LoginAreaTitleIcon;
	public GameObject m_LoginChooseArea;
	public GameObject m_LoginChooseAreaTitleIcon;
	public GameObject m_CreateCharacterArea;
	public GameObject m_LoadAccountArea;

	public GameObject m_1758LoginArea;
	public GameObject m_1758LoginLoginBtn;
	public GameObject m_1758LoginRegisterBtn;
	public GameObject m_1758LoginChangePwdBtn;
	public GameObject m_1758LoginQuickRegisterBtn;
	public GameObject m_1758LoginAccountInput;
	public GameObject m_1758LoginPwdInput;
	public GameObject m_1758LoginQuickRegisterDialog;
	public GameObject m_1758LoginQuickRegisterDialogCloseBtn;
	public GameObject m_1758LoginQuickRegisterDialogAcc;
	public GameObject m_1758LoginQuickRegisterDialogPwd;
	public GameObject m_1758LoginQuickRegisterDialogChangePwdBtn;
	public GameObject m_1758LoginQuickRegisterDialogLoginBtn;
	public GameObject m_1758ChangePwdDialog;
	public GameObject m_1758ChangePwdDialogPwdInput;
	public GameObject m_1758ChangePwdDialogConfirmBtn;
	public GameObject m_1758ChangePwdDialogCloseBtn;
	/// <summary>
	/// Settings for the external account API. Awake fills the id, the default user-ip value and the
	/// key for every version type, but fills the endpoint fields only for TW_TEST and TW, so for
	/// other types they stay empty.
	/// </summary>
	private string m_1758FACID = string.Empty;
	private string m_1758USERIPDEFAULT = string.Empty;
	private string m_1758KEY = string.Empty;
	private string m_1758LOGINAPI = string.Empty;
	private string m_1758GETACCOUNTINFOAPI = string.Empty;
	private string m_1758QUICKREGISTERACCANDPWDAPI = string.Empty;
	private string m_1758JOINAPI = string.Empty;
	private string m_1758CHANGEPASSWDAPI = string.Empty;
	private string m_pAccountLoginName = string.Empty;
	private string m_pAccountLoginPasswd = string.Empty;
	/// <summary>
	/// One-time password from the last successful login in send1758LoginThenShowChangePwdDialog.
	/// OnClick1758ChangePwdConfirmBtn sends it with the new password, so the confirm button depends
	/// on that coroutine having run first. Until then it is null, and both string concatenation and
	/// string.Format turn a null into empty text.
	/// </summary>
	private string m_pOtpTempForChangePasswdDialog;

	public GameObject m_StartBtn;
	public TweenPositionEx m_SelectSeverBg;
	public float fSpeed;
	public GameObject m_Version;

	/// <summary>
	/// Direction of the next server-list tween. It is flipped on each accepted click, so the tween
	/// alternates between playing forward and back.
	/// </summary>
	private bool bSelectSeverBgOpen = false;
	/// <summary>
	/// Server index passed to every send_C2A_RequestConnect call. Awake replaces the initial 1 with
	/// GData.g_DefaultServerIndex, and nothing in this class changes it afterwards.
	/// </summary>
	private int m_nServerIndex = 1;
	/// <summary>
	/// True while the server-list tween runs. SelectSeverBgControl sets it and PlayEnd clears it,
	/// so clicks in between are dropped.
	/// </summary>
	private bool m_bPlaying = false;

	public Oblefen.Tasks.TitleTask m_TitleTask;

	public GameObject m_NoAccLoginBtn;
	public GameObject m_FacebookLoginBtn;
	public GameObject m_GoogleLoginBtn;
	public GameObject m_OtherLoginBtn;
	public GameObject m_LoadAccountBtn;

	public GameObject m_PlayerNameInput;
	public GameObject m_DecideNameBtn;
	public GameObject m_RandomNameBtn;
	public GameObject m_PlayerNameCanUse;
	public GameObject m_PlayerNameMaxComment;

	public GameObject m_YesBtn;
	public GameObject m_AccountAreaInput;
	public GameObject m_PasswordAreaInput;
	public GameObject m_FacebookBtn;
	public GameObject m_TwitterBtn;

	public LoginWndType m_type;

	/// <summary>
	/// Runs before Start, so the version label, the API settings and the server index are in place
	/// before any click handler wired in Start can run.
	/// </summary>
	void Awake () {
		m_Version.GetComponent<UILabel>().text = Native.GetVersionName();

		m_1758FACID = "YOUR_1758_FACID";
		m_1758USERIPDEFAULT = "1758";
		m_1758KEY = "YOUR_1758_API_KEY";
		// Only the two TW version types get endpoints. The test type points at a test host and TW
		// at the live host, and both use the same five operations.
		if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW_TEST) {
			m_1758LOGINAPI = "https://test.b2b.1758play.com/MemberCenterServiceForSDK/Account/LoginForFac";
			m_1758GETACCOUNTINFOAPI = "https://test.b2b.1758play.com/MemberCenterServiceForSDK/Account/GetAccountInfo";
			m_1758QUICKREGISTERACCANDPWDAPI = "https://test.b2b.1758play.com/MemberCenterServiceForSDK/Account/GenAccountForFac";
			m_1758JOINAPI = "https://test.b2b.1758play.com/MemberCenterServiceForSDK/Account/JoinForFac";
			m_1758CHANGEPASSWDAPI = "https://test.b2b.1758play.com/MemberCenterServiceForSDK/Account/ChangePasswordForFac";
		} else if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW) {
			m_1758LOGINAPI = "https://api.1758play.com/MemberCenterServiceForSDK/Account/LoginForFac";
			m_1758GETACCOUNTINFOAPI = "https://api.1758play.com/MemberCenterServiceForSDK/Account/GetAccountInfo";
			m_1758QUICKREGISTERACCANDPWDAPI = "https://api.1758play.com/MemberCenterServiceForSDK/Account/GenAccountForFac";
			m_1758JOINAPI = "https://api.1758play.com/MemberCenterServiceForSDK/Account/JoinForFac";
			m_1758CHANGEPASSWDAPI = "https://api.1758play.com/MemberCenterServiceForSDK/Account/ChangePasswordForFac";
		}

		m_nServerIndex = GData.g_DefaultServerIndex;
	}

	// Use this for initialization
	void Start () {
		Debug.Log("LoginWnd Start");
		UIEventListener.Get(m_StartBtn).onClick += OnClickStartBtn;
		UIEventListener.Get(m_SelectSeverBg.gameObject).onClick += SelectSeverBgControl;
		
		m_StartBtn.GetComponent<TweenScaleEx>().Play(true);

		UIEventListener.Get(m_NoAccLoginBtn).onClick += OnClickNoAccLogin;
		UIEventListener.Get(m_FacebookLoginBtn).onClick += OnClickFacebookLogin;
		UIEventListener.Get(m_GoogleLoginBtn).onClick += OnClickGoogleLogin;
		UIEventListener.Get(m_OtherLoginBtn.gameObject).onClick += OnClickOtherLogin;
		UIEventListener.Get(m_LoadAccountBtn.gameObject).onClick += OnClickLoadAccountLogin;
		// These use = rather than +=, which replaces any handler already on the listener instead
		// of appending to it.
		UIEventListener.Get(m_YesBtn).onClick = OnClickYesBtn;
		UIEventListener.Get(m_FacebookBtn).onClick = OnClickFacebookBtn;
		UIEventListener.Get(m_TwitterBtn).onClick = OnClickTwitterBtn;

		m_PlayerNameMaxComment.SetActive(false);
		// JP and JP_TEST swap the four login-button sprites and the title logos for JP art, hide
		// the random-name button, and show the name-length note and the load-account button. Other
		// types keep the scene defaults, except that the note stays off because of the line above.
		if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP) {
			m_NoAccLoginBtn.GetComponent<UISprite>().SetIconEx("LoginNoAcc_jp","atlas10_ui","OOMDATA/ALLINONE");
			m_FacebookLoginBtn.GetComponent<UISprite>().SetIconEx("LoginFB_jp","atlas10_ui","OOMDATA/ALLINONE");
			m_GoogleLoginBtn.GetComponent<UISprite>().SetIconEx("LoginGoogle_jp","atlas10_ui","OOMDATA/ALLINONE");
			m_OtherLoginBtn.GetComponent<UISprite>().SetIconEx("LoginOther_jp","atlas10_ui","OOMDATA/ALLINONE");

			// The logo is only swapped and rescaled if it is active in the hierarchy when Start
			// runs; a logo activated later keeps its default sprite and scale.
			if(m_LoginAreaTitleIcon.activeInHierarchy) {
				m_LoginAreaTitleIcon.GetComponentInChildren<UISprite>().SetIconEx("TitleLogoJp","atlas10jp_ui","OOMDATA/ALLINONE");
				m_LoginAreaTitleIcon.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
			}
			if(m_LoginChooseAreaTitleIcon.activeInHierarchy) {
				m_LoginChooseAreaTitleIcon.GetComponentInChildren<UISprite>().SetIconEx("TitleLogoJp","atlas10jp_ui","OOMDATA/ALLINONE");
				m_LoginChooseAreaTitleIcon.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
			}

			m_DecideNameBtn.GetComponent<UISprite>().SetIconEx("DecideBtn","atlas5jp_ui","OOMDATA/ALLINONE");
			m_RandomNameBtn.SetActive(false);

			m_PlayerNameMaxComment.SetActive(true);
			m_LoadAccountBtn.SetActive(true);
		}
		// The random-name handler is wired for every version, including JP, where its button has
		// just been deactivated.
		UIEventListener.Get(m_DecideNameBtn).onClick += OnClickDecideNameBtn;
		UIEventListener.Get(m_RandomNameBtn).onClick += OnClickRandomNameBtn;

		UIEventListener.Get(m_1758LoginLoginBtn).onClick = OnClick1758LoginBtn;
		UIEventListener.Get(m_1758LoginRegisterBtn).onClick = OnClick1758RegisterBtn;
		UIEventListener.Get(m_1758LoginChangePwdBtn).onClick = OnClick1758ChangePwdBtn;
		UIEventListener.Get(m_1758LoginQuickRegisterBtn).onClick = OnClick1758QuickRegisterBtn;
		UIEventListener.Get(m_1758LoginQuickRegisterDialogCloseBtn).onClick = OnClick1758QuickRegDiaClostBtn;
		UIEventListener.Get(m_1758LoginQuickRegisterDialogChangePwdBtn).onClick = OnClick1758QuickRegDiaChangePwdBtn;
		UIEventListener.Get(m_1758LoginQuickRegisterDialogLoginBtn).onClick = OnClick1758QuickRegDiaLoginBtn;
		UIEventListener.Get(m_1758ChangePwdDialogConfirmBtn).onClick = OnClick1758ChangePwdConfirmBtn;
		UIEventListener.Get(m_1758ChangePwdDialogCloseBtn).onClick = OnClick1758ChangePwdCloseBtn;

		// Fetched once here and reused by every connect request in this class, so handlers that
		// run before Start would find it unset.
		m_TitleTask = (Oblefen.Tasks.TitleTask)GData.GetTask(TELRELIN.Tasks.Base.TaskType.TitleTask);

		MainScreenEx.m_MainScreenEx.PlayBgm("Login");

		if(m_type == LoginWndType.LOGINAREA) {
			showLoginArea();
		} else if(m_type == LoginWndType.LOGINCHOOSEAREA) {
			showLoginChooseArea();
		} else if(m_type == LoginWndType.LOGINAREA1758) {
			show1758LoginArea();
		} else if(m_type == LoginWndType.OPANI) {
			ShowOP();
		} else if(m_type == LoginWndType.CREATECHARAREA) {
			showCreateCharacterArea();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// showLoginArea, showLoginChooseArea and show1758LoginArea each activate their own panel and
	/// deactivate the other two panels, the create-character area and the opening animation.
	/// </summary>
	public void showLoginArea() {
		m_LoginArea.SetActive(true);
		m_1758LoginArea.SetActive(false);
		m_LoginChooseArea.SetActive(false);
		m_CreateCharacterArea.SetActive(false);
		m_OpenAni.gameObject.SetActive(false);
	}

	public void showLoginChooseArea() {
		m_LoginArea.SetActive(false);
		m_1758LoginArea.SetActive(false);
		m_LoginChooseArea.SetActive(true);
		m_CreateCharacterArea.SetActive(false);
		m_OpenAni.gameObject.SetActive(false);
	}

	public void show1758LoginArea() {
		m_1758LoginArea.SetActive(true);
		m_LoginArea.SetActive(false);
		m_LoginChooseArea.SetActive(false);
		m_CreateCharacterArea.SetActive(false);
		m_OpenAni.gameObject.SetActive(false);

		// PlayerPrefs.GetString returns an empty string for a missing key. In that case the
		// input's label gets a string-table hint instead of the input text being filled; otherwise
		// the saved account is put into the input.
		string pAccount = PlayerPrefs.GetString("LastLogin_1758Account");
		if(pAccount == string.Empty) {
			m_1758LoginAccountInput.GetComponentInChildren<UILabel>().text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(21).pString;
		} else {
			m_1758LoginAccountInput.GetComponentInChildren<UIInput>().text = pAccount;
		}
		// The password is saved as empty after each successful web login, so this normally shows
		// the hint from string entry 28 rather than a password.
		string pPwd = PlayerPrefs.GetString("LastLogin_1758Pwd");
		if(pPwd == string.Empty) {
			m_1758LoginPwdInput.GetComponentInChildren<UILabel>().text = _GAMEDATA_<uint, _STRINGDATA_>.GetData(28).pString;
		} else {
			m_1758LoginPwdInput.GetComponentInChildren<UIInput>().text = pPwd;
		}
	}

	/// <summary>
	/// The JP types load a separate OpenAniJp prefab, give it a back-reference to this window and
	/// parent it under this object, leaving m_OpenAni inactive. Other types show m_OpenAni. OpStart
	/// is called on m_OpenAni in both cases.
	/// </summary>
	public void ShowOP() {
		m_LoginArea.SetActive(false);
		m_1758LoginArea.SetActive(false);
		m_LoginChooseArea.SetActive(false);
		m_CreateCharacterArea.SetActive(false);
		if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP) {
			GameObject pOpenAni = GData.dataLoadManager.LoadObject("OpenAniJp", "OOMGUI/LoginWnd/");
			pOpenAni.GetComponent<OpenAniJp>().m_LoginWnd = this;
			pOpenAni.transform.parent = this.gameObject.transform;
			pOpenAni.SetActive(true);
		} else {
			m_OpenAni.gameObject.SetActive(true);
		}

		m_OpenAni.OpStart();
	}

	/// <summary>
	/// Hides the name-taken indicator and the upper object, then plays the panel's scale tween
	/// forward. m_CCUpObj stays hidden until ShowCCUpObj is called.
	/// </summary>
	public void showCreateCharacterArea() {
		m_LoginArea.SetActive(false);
		m_LoginChooseArea.SetActive(false);
		m_CreateCharacterArea.SetActive(true);
		showNameRepeatInCreateCharArea(false);
		m_OpenAni.gameObject.SetActive(false);

		m_CCUpObj.SetActive(false);
		m_CreateCharacterObj.Play(true);
	}

	public void ShowCCUpObj() {
		m_CCUpObj.SetActive(true);
	}

	/// <summary>
	/// Public. Within this class it is only called with false, when the create-character panel
	/// opens.
	/// </summary>
	public void showNameRepeatInCreateCharArea(bool bShow) {
		m_PlayerNameCanUse.SetActive(bShow);
	}

	/// <summary>
	/// FY, TW2, JP, JP_TEST and CN send a connect request with the saved AccountToken and show the
	/// loading overlay. The TW types open the web-account panel instead, and any other version type
	/// does nothing.
	/// </summary>
	void OnClickStartBtn(GameObject obj) {
		if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.FY || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW2) {
			string pAccount = PlayerPrefs.GetString("AccountToken");
			m_TitleTask.send_C2A_RequestConnect(m_nServerIndex, pAccount);
			MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
		} else if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.JP_TEST) {
			string pAccount = PlayerPrefs.GetString("AccountToken");
			m_TitleTask.send_C2A_RequestConnect(m_nServerIndex, pAccount);
			MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
		} else if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW || GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.TW_TEST) {
			this.show1758LoginArea();
		} else if(GData.gameMainObject.m_VersionType == GData.VERSIONTYPE.CN) {
			string pAccount = PlayerPrefs.GetString("AccountToken");
			m_TitleTask.send_C2A_RequestConnect(m_nServerIndex, pAccount);
			MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
		}
	}

	/// <summary>
	/// Checks the typed credentials before sending them. A password shorter than six characters,
	/// for example five-character input, shows string 204. A special word in either field shows
	/// string 205. Both checks return before any request is sent.
	/// </summary>
	void OnClickYesBtn(GameObject obj) 
	{
		string pAccount = this.m_AccountAreaInput.GetComponent<UIInput>().text;
		string pPassword = this.m_PasswordAreaInput.GetComponent<UIInput>().text;

		if (pPassword.Length < 6)
		{
			new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString (204));
			return;
		}
		if (_GAMEDATA_.IsSpecialWord (pPassword) ||
			_GAMEDATA_.IsSpecialWord (pAccount))
		{
			new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString (205));
			return;
		}

		// The saved AccountToken goes first, three empty strings fill the middle arguments, and
		// the typed account and password go last.
		string pOtp = PlayerPrefs.GetString("AccountToken");
		m_TitleTask.send_C2A_RequestConnect(m_nServerIndex, pOtp, string.Empty, string.Empty, string.Empty, pAccount, pPassword);
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
	}

	void OnClickFacebookBtn(GameObject obj) 
	{
		;
	}

	void OnClickTwitterBtn(GameObject obj) 
	{
		;
	}

	/// <summary>
	/// Toggles the server-list panel. The tween is given this object and the method name PlayEnd as
	/// its target. m_bPlaying stays true until PlayEnd runs, so a second click during the slide is
	/// ignored rather than reversing it midway.
	/// </summary>
	void SelectSeverBgControl(GameObject obj){
		if(m_bPlaying)
			return;
		m_bPlaying = true;
		m_SelectSeverBg.m_target = this.gameObject;
		m_SelectSeverBg.m_functionName = "PlayEnd";
		bSelectSeverBgOpen = !bSelectSeverBgOpen;
		m_SelectSeverBg.Play(bSelectSeverBgOpen);
	}

	/// <summary>
	/// An empty name shows string 30 and stops. Otherwise a C2M_CreateRole carrying the typed name,
	/// sex 0 and GData.m_lLoginID is handed to the loading overlay to send.
	/// </summary>
	void OnClickDecideNameBtn(GameObject obj) {
		UIInput pUIInput = this.m_PlayerNameInput.GetComponent<UIInput> ();
		if(pUIInput.text == string.Empty) {
			new Tip(TipWnd.TipType.TIP, _STRINGDATA_.GetString(30));
			return;
		}

		//send playerName to server
		Debug.Log ("OnClickDecideNameBtn");
		var pSendCreateRole = new C2M_CreateRole ();
		pSendCreateRole.pName = pUIInput.text;
		pSendCreateRole.cSex = 0;
		pSendCreateRole.login_id = GData.m_lLoginID;

		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol(pSendCreateRole);
	}

	void OnClickRandomNameBtn(GameObject obj) {
		UIInput pUIInput = this.m_PlayerNameInput.GetComponent<UIInput> ();

		// Even random values pick a male name and odd ones a female name. For example, 7 % 2 is 1,
		// which gives a female name. Because C# keeps the sign in %, a negative odd value gives -1
		// and also lands on the female branch.
		pUIInput.text = Utility.GetRandomInt() % 2 == 0 ? _RANDOMNAME_.GetManName() : _RANDOMNAME_.GetWomanName();
	}

	/// <summary>
	/// Cleared here so SelectSeverBgControl accepts the next click.
	/// </summary>
	void PlayEnd () {
		m_bPlaying = false;
	}
	
	/// <summary>
	/// Sends a connect request with the saved AccountToken but, unlike the start button, does not
	/// show the loading overlay.
	/// </summary>
	void OnClickNoAccLogin(GameObject obj) 
	{
		string pUserID = PlayerPrefs.GetString("AccountToken");
		m_TitleTask.send_C2A_RequestConnect (m_nServerIndex, pUserID);
	}
	
	void OnClickFacebookLogin(GameObject obj) 
	{
		;
	}
	
	void OnClickGoogleLogin(GameObject obj) 
	{
		;
	}
	
	void OnClickOtherLogin(GameObject obj) 
	{
		;
	}
	
	/// <summary>
	/// Opens the load-account panel; CloseLoadAccount hides it again.
	/// </summary>
	void OnClickLoadAccountLogin(GameObject obj) 
	{
		m_LoadAccountArea.SetActive(true);
	}

	/// <summary>
	/// The login, register and change-password buttons share the same guard. If either input is
	/// empty, nothing happens and no overlay is shown. Otherwise the overlay is shown before the
	/// coroutine starts, and each coroutine closes it on every failure path.
	/// </summary>
	void OnClick1758LoginBtn(GameObject obj) {
		UIInput pUIInput_Acc = m_1758LoginAccountInput.GetComponentInChildren<UIInput>();
		UIInput pUIInput_Pwd = m_1758LoginPwdInput.GetComponentInChildren<UIInput>();
		if(pUIInput_Acc.text == string.Empty || pUIInput_Pwd.text == string.Empty) { return; }

		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
		StartCoroutine(send1758LoginThenEnterGame(pUIInput_Acc.text, pUIInput_Pwd.text));
	}

	void OnClick1758RegisterBtn(GameObject obj) {
		UIInput pUIInput_Acc = m_1758LoginAccountInput.GetComponentInChildren<UIInput>();
		UIInput pUIInput_Pwd = m_1758LoginPwdInput.GetComponentInChildren<UIInput>();
		if(pUIInput_Acc.text == string.Empty || pUIInput_Pwd.text == string.Empty) { return; }

		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
		StartCoroutine(send1758CreateAccAndLoginToWebApi(pUIInput_Acc.text, pUIInput_Pwd.text));
	}

	void OnClick1758ChangePwdBtn(GameObject obj) {
		UIInput pUIInput_Acc = m_1758LoginAccountInput.GetComponentInChildren<UIInput>();
		UIInput pUIInput_Pwd = m_1758LoginPwdInput.GetComponentInChildren<UIInput>();
		if(pUIInput_Acc.text == string.Empty || pUIInput_Pwd.text == string.Empty) { return; }

		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
		StartCoroutine(send1758LoginThenShowChangePwdDialog(pUIInput_Acc.text, pUIInput_Pwd.text));
	}

	/// <summary>
	/// Takes no input: the service is asked to generate an account and password, which
	/// get1758QuickRegisterAccountAndPasswd shows in a dialog.
	/// </summary>
	void OnClick1758QuickRegisterBtn(GameObject obj) {
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
		StartCoroutine(get1758QuickRegisterAccountAndPasswd());
	}

	void OnClick1758QuickRegDiaClostBtn(GameObject obj) {
		m_1758LoginQuickRegisterDialog.SetActive(false);
	}

	/// <summary>
	/// Clears the generated password, masks the field and focuses it, so the player can type their
	/// own password before pressing the dialog's login button.
	/// </summary>
	void OnClick1758QuickRegDiaChangePwdBtn(GameObject obj) {
		m_1758LoginQuickRegisterDialogPwd.GetComponentInChildren<UIInput>().text = string.Empty;
		m_1758LoginQuickRegisterDialogPwd.GetComponentInChildren<UIInput>().isPassword = true;
		m_1758LoginQuickRegisterDialogPwd.GetComponentInChildren<UIInput>().selected = true;
	}

	/// <summary>
	/// The account comes from the dialog's label and the password from its input. The input holds
	/// either the generated value or one the player typed after pressing the change button. Both go
	/// to the join API, so the account is only created at this point.
	/// </summary>
	void OnClick1758QuickRegDiaLoginBtn(GameObject obj) {
		string pAccount = m_1758LoginQuickRegisterDialogAcc.GetComponentInChildren<UILabel>().text;
		string pPwd = m_1758LoginQuickRegisterDialogPwd.GetComponentInChildren<UIInput>().text;
		if(pAccount == string.Empty || pPwd == string.Empty) { return; }

		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
		StartCoroutine(send1758CreateAccAndLoginToWebApi(pAccount, pPwd));
	}

	/// <summary>
	/// Sends the new password together with the otp saved by the earlier change-password login; an
	/// empty field does nothing.
	/// </summary>
	void OnClick1758ChangePwdConfirmBtn(GameObject obj) {
		string pPwd = m_1758ChangePwdDialogPwdInput.GetComponentInChildren<UIInput>().text;
		if(pPwd == string.Empty) { return; }

		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
		StartCoroutine(send1758ChangePwd(m_pOtpTempForChangePasswdDialog, pPwd));
	}

	void OnClick1758ChangePwdCloseBtn(GameObject obj) {
		m_1758ChangePwdDialog.SetActive(false);
	}

	/// <summary>
	/// Unix time in seconds, computed from UtcNow. Convert.ToInt32 rounds the double to the nearest
	/// integer with ties to even, so 100.5 seconds gives 100 and 101.5 gives 102. A value above
	/// Int32.MaxValue would make it throw OverflowException.
	/// </summary>
	private int getUnixTimeStamp() {
		int pUnixTimeStamp = System.Convert.ToInt32((System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds);
		return pUnixTimeStamp;
	}

	void onClickBundleAccountCN_PP()
	{
		Native.Openurl(string.Empty, this.name, 4);
	}

	void CloseLoadAccount() {
		m_LoadAccountArea.SetActive(false);
	}

	/// <summary>
	/// Posts the received code as ASCII form data and reads the reply synchronously, so the calling
	/// thread blocks until the server answers. GetRequestStream or GetResponse throw on network or
	/// HTTP errors, which ends the method before any connect request.
	/// </summary>
	public void onSDKReceivedCN2(string ReceivedCode) {
		byte[] postData = System.Text.Encoding.ASCII.GetBytes(ReceivedCode);
		string URI = "http://passport_i.25pp.com:8080/index?tunnel-command=2852126756";
		
		System.Net.HttpWebRequest request = System.Net.WebRequest.Create(URI) as System.Net.HttpWebRequest;
		string result = null;
		request.Method = "POST";
		request.KeepAlive = true;
		request.ContentType = "application/x-www-form-urlencoded";
		request.ContentLength = postData.Length;
		using (System.IO.Stream reqStream = request.GetRequestStream())
		{
			reqStream.Write(postData, 0, postData.Length);
		}
		using (System.Net.WebResponse response = request.GetResponse())
		{
			System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream());
			result = sr.ReadToEnd();
			sr.Close();
		}
		
		Debug.Log("result = " + result);
		// The reply is not parsed as JSON. It is split on commas, then each piece on colons, and
		// only pieces with exactly two parts are checked. For example, the piece "username":"bob"
		// splits into the quoted key and the quoted value, and stripping the quotes gives bob. A
		// piece whose value itself contains a colon has three parts and is skipped.
		var resultString = result.Split (',');

		int status = 0;
		string username = string.Empty;
		foreach (var s in resultString) 
		{
			var keyValues = s.Split(':');
			if(keyValues.Length != 2)
				continue;

			// Keys are compared including their double quotes. int.TryParse sets status to 0 when
			// parsing fails.
			if(keyValues[0] == "\"status\"") 	{ int.TryParse(keyValues[1], out status); }
			if(keyValues[0] == "\"username\"") 	{ username = keyValues[1].Replace("\"",string.Empty); }

		}

		// Status starts at 0, so a reply with no matching status piece is treated like status 0.
		// It then goes on to connect with whatever username was found, possibly empty.
		if(status != 0) { return ; }//send failed

		m_TitleTask.send_C2A_RequestConnect(m_nServerIndex, username);
		MainScreenEx.m_MainScreenEx.ShowLoadingAndSendProtocol();
	}

	/// <summary>
	/// Two-step web login. The first request checks the account and password and, when ReturnMsgNo
	/// is 1, returns a one-time otp; the second exchanges that otp for the account's userId. Only
	/// after both succeed are the account saved, the password slot emptied, the id stored and the
	/// connect request sent. Every failure closes the overlay and shows string 22.
	/// </summary>
	IEnumerator send1758LoginThenEnterGame(string pAccount, string pPasswd) {
		string nowTime = getUnixTimeStamp().ToString();
		string deviceUniqueID = SystemInfo.deviceUniqueIdentifier;

		//call login api to check account and password
		string checkString = m_1758FACID +
							 pAccount +
							 pPasswd +
							 m_1758USERIPDEFAULT +
							 nowTime +
							 deviceUniqueID +
							 m_1758KEY;
		// SHA-256 over the fields joined with no separator, in the order the query sends them,
		// with the key last. With facid F, account a, password p, user ip U, time 100, device D
		// and key K, the input is FapU100DK. The key itself is not put into the query.
		string checkHash = Utility.GetSHA256Hash(checkString);
		// Account and password are URL-escaped in the query but hashed unescaped, and the device
		// identifier is sent as extradata.
		string httpSend = string.Format("{0}?facid={1}&accountid={2}&accountpwd={3}&userip={4}&timestamp={5}&extradata={6}&hash={7}",
										m_1758LOGINAPI,
										m_1758FACID,
										WWW.EscapeURL(pAccount),	//帳號
										WWW.EscapeURL(pPasswd),	//密碼
										m_1758USERIPDEFAULT,
										nowTime,	//timestamp	(C#以1970年1月1日為初始時間)
										deviceUniqueID,
										checkHash);
		WWW http = new WWW(httpSend);
		yield return http;
		// A transport error or an empty body counts as failure.
		if(!string.IsNullOrEmpty(http.error) || string.IsNullOrEmpty(http.text)) {
			MainScreenEx.m_MainScreenEx.CloseLoading();
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(22).pString);
			yield break;
		}

		string returnMsgNo = string.Empty;
		string returnMsg = string.Empty;
		string pOtp = string.Empty;
		bool bLoginApiResult = false;

		// JObject.Parse throws on a body that is not a JSON object, which ends the coroutine here.
		// JValue.ToString gives the raw value, so ReturnMsgNo reads as 1 whether the service sends
		// a number or a string.
		JObject jo = JObject.Parse(http.text);
		JToken jt = null;
		if(jo.TryGetValue("ReturnMsgNo", out jt)) { returnMsgNo = jt.ToString(); }
		if(jo.TryGetValue("ReturnMsg", out jt)) { returnMsg = jt.ToString(); }
		if(jo.TryGetValue("otp", out jt)) { pOtp = jt.ToString(); }

		if(returnMsgNo == "1") { bLoginApiResult = true; } else { bLoginApiResult = false; }
		if(!bLoginApiResult) {
			MainScreenEx.m_MainScreenEx.CloseLoading();
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(22).pString);
			yield break;
		}

		//call getaccountinfo api to get accountid
		string userIP = Network.player.ipAddress;
		// The second step uses a fresh timestamp and the device's IP address from Network.player
		// rather than the default user-ip value, and sends the otp unescaped.
		nowTime = getUnixTimeStamp().ToString();
		checkString = m_1758FACID +
					  pOtp +
					  userIP +
					  nowTime +
					  m_1758KEY;
		checkHash = Utility.GetSHA256Hash(checkString);
		httpSend = string.Format("{0}?facid={1}&otp={2}&userip={3}&timestamp={4}&hash={5}",
								 m_1758GETACCOUNTINFOAPI,
								 m_1758FACID,
								 pOtp,
								 userIP,
								 nowTime,
								 checkHash);
		WWW http2 = new WWW(httpSend);
		yield return http2;
		Debug.Log(http2.text);
		if(!string.IsNullOrEmpty(http2.error) || string.IsNullOrEmpty(http2.text)) {
			MainScreenEx.m_MainScreenEx.CloseLoading();
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(22).pString);
			yield break;
		}
		
		string pAccountID = string.Empty;
		returnMsgNo = string.Empty;
		returnMsg = string.Empty;
		jo = JObject.Parse(http2.text);
		jt = null;
		if(jo.TryGetValue("ReturnMsgNo", out jt)) { returnMsgNo = jt.ToString(); }
		if(jo.TryGetValue("ReturnMsg", out jt)) { returnMsg = jt.ToString(); }
		// A missing userId leaves the id empty; only ReturnMsgNo decides success.
		if(jo.TryGetValue("userId", out jt)) { pAccountID = jt.ToString(); }
		
		if(returnMsgNo != "1") {
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(22).pString);
			MainScreenEx.m_MainScreenEx.CloseLoading();
			yield break;
		}

		// The account is remembered for show1758LoginArea, while the saved password is overwritten
		// with empty.
		PlayerPrefs.SetString("LastLogin_1758Account", pAccount);
		PlayerPrefs.SetString("LastLogin_1758Pwd", string.Empty);
		// Unlike the failure paths, this path leaves the loading overlay open while the connect
		// request is sent.
		GData.Player1758AccountID = pAccountID;
		m_TitleTask.send_C2A_RequestConnect(m_nServerIndex, pAccountID);
	}

	/// <summary>
	/// Runs only the first login step of send1758LoginThenEnterGame, with the same signing. On
	/// success it keeps the otp for the confirm button, closes the overlay and opens the
	/// change-password dialog with an empty input.
	/// </summary>
	IEnumerator send1758LoginThenShowChangePwdDialog(string pAccount, string pPasswd) {
		string nowTime = getUnixTimeStamp().ToString();
		string deviceUniqueID = SystemInfo.deviceUniqueIdentifier;

		//call login api to check account and password
		string checkString = m_1758FACID +
							 pAccount +
							 pPasswd +
							 m_1758USERIPDEFAULT +
							 nowTime +
							 deviceUniqueID +
							 m_1758KEY;
		string checkHash = Utility.GetSHA256Hash(checkString);
		string httpSend = string.Format("{0}?facid={1}&accountid={2}&accountpwd={3}&userip={4}&timestamp={5}&extradata={6}&hash={7}",
										m_1758LOGINAPI,
										m_1758FACID,
										WWW.EscapeURL(pAccount),	//帳號
										WWW.EscapeURL(pPasswd),	//密碼
										m_1758USERIPDEFAULT,
										nowTime,	//timestamp	(C#以1970年1月1日為初始時間)
										deviceUniqueID,
										checkHash);
		WWW http = new WWW(httpSend);
		yield return http;
		if(!string.IsNullOrEmpty(http.error) || string.IsNullOrEmpty(http.text)) {
			MainScreenEx.m_MainScreenEx.CloseLoading();
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(22).pString);
			yield break;
		}
		
		string returnMsgNo = string.Empty;
		string returnMsg = string.Empty;
		string pOtp = string.Empty;
		bool bLoginApiResult = false;
		
		JObject jo = JObject.Parse(http.text);
		JToken jt = null;
		if(jo.TryGetValue("ReturnMsgNo", out jt)) { returnMsgNo = jt.ToString(); }
		if(jo.TryGetValue("ReturnMsg", out jt)) { returnMsg = jt.ToString(); }
		if(jo.TryGetValue("otp", out jt)) { pOtp = jt.ToString(); }
		
		if(returnMsgNo == "1") { bLoginApiResult = true; } else { bLoginApiResult = false; }
		if(!bLoginApiResult) {
			MainScreenEx.m_MainScreenEx.CloseLoading();
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(22).pString);
			yield break;
		}

		m_pOtpTempForChangePasswdDialog = pOtp;
		MainScreenEx.m_MainScreenEx.CloseLoading();
		m_1758ChangePwdDialog.SetActive(true);
		m_1758ChangePwdDialogPwdInput.GetComponentInChildren<UIInput>().text = string.Empty;
	}

	/// <summary>
	/// Signs facid, otp, new password, default user ip, timestamp and key in that order, without
	/// the device id. The otp goes into the query unescaped and the password escaped. Failures show
	/// string 24; success hides the dialog, clears the login password input and shows string 23.
	/// </summary>
	IEnumerator send1758ChangePwd(string pOtp, string pPasswd) {
		string nowTime = getUnixTimeStamp().ToString();
		string checkString = m_1758FACID +
							 pOtp +
							 pPasswd +
							 m_1758USERIPDEFAULT +
							 nowTime +
							 m_1758KEY;
		string checkHash = Utility.GetSHA256Hash(checkString);
		string httpSend = string.Format("{0}?facid={1}&otp={2}&newpassword={3}&userip={4}&timestamp={5}&hash={6}",
										m_1758CHANGEPASSWDAPI,
										m_1758FACID,
										pOtp,
										WWW.EscapeURL(pPasswd),
										m_1758USERIPDEFAULT,
										nowTime,
										checkHash);
		WWW http = new WWW(httpSend);
		yield return http;
		Debug.Log(http.text);
		if(!string.IsNullOrEmpty(http.error) || string.IsNullOrEmpty(http.text)) {
			MainScreenEx.m_MainScreenEx.CloseLoading();
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(24).pString);
			yield break;
		}

		string returnMsgNo = string.Empty;
		string returnMsg = string.Empty;
		bool bChangePwdResult = false;

		JObject jo = JObject.Parse(http.text);
		JToken jt = null;
		if(jo.TryGetValue("ReturnMsgNo", out jt)) { returnMsgNo = jt.ToString(); }
		if(jo.TryGetValue("ReturnMsg", out jt)) { returnMsg = jt.ToString(); }

		if(returnMsgNo == "1") { bChangePwdResult = true; }
		if(!bChangePwdResult) {
			MainScreenEx.m_MainScreenEx.CloseLoading();
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(24).pString);
			yield break;
		}

		m_1758ChangePwdDialog.SetActive(false);
		m_1758LoginPwdInput.GetComponentInChildren<UIInput>().text = string.Empty;	//清掉 pwd 欄位
		MainScreenEx.m_MainScreenEx.CloseLoading();
		new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(23).pString);
	}

	/// <summary>
	/// The signature covers only facid, timestamp and key. A network failure closes the overlay
	/// without showing a tip.
	/// </summary>
	IEnumerator get1758QuickRegisterAccountAndPasswd() {
		string nowTime = getUnixTimeStamp().ToString();
		string checkString = m_1758FACID +
							 nowTime +
							 m_1758KEY;
		string checkHash = Utility.GetSHA256Hash(checkString);
		string httpSend = string.Format("{0}?facid={1}&timestamp={2}&hash={3}",
										m_1758QUICKREGISTERACCANDPWDAPI,
										m_1758FACID,
										nowTime,
										checkHash);
		WWW http = new WWW(httpSend);
		yield return http;
		if(!string.IsNullOrEmpty(http.error) || string.IsNullOrEmpty(http.text)) {
			MainScreenEx.m_MainScreenEx.CloseLoading();
			yield break;
		}

		string pAcc = string.Empty;
		string pPwd = string.Empty;

		JObject jo = JObject.Parse(http.text);
		JToken jt = null;
		// ReturnMsgNo is only logged, so the dialog opens even when the service reports failure,
		// and a missing accountId or accountPwd shows as an empty field.
		if(jo.TryGetValue("ReturnMsgNo", out jt)) { Debug.Log("ReturnMsgNo:" + jt.ToString()); }
		if(jo.TryGetValue("ReturnMsg", out jt)) { Debug.Log("ReturnMsg:" + jt.ToString()); }
		if(jo.TryGetValue("accountId", out jt)) { pAcc = jt.ToString(); }
		if(jo.TryGetValue("accountPwd", out jt)) { pPwd = jt.ToString(); }

		m_1758LoginQuickRegisterDialog.SetActive(true);
		m_1758LoginQuickRegisterDialogAcc.GetComponentInChildren<UILabel>().text = pAcc;
		// The generated password is shown unmasked so the player can read it;
		// OnClick1758QuickRegDiaChangePwdBtn masks the field again.
		m_1758LoginQuickRegisterDialogPwd.GetComponentInChildren<UIInput>().isPassword = false;
		m_1758LoginQuickRegisterDialogPwd.GetComponentInChildren<UIInput>().text = pPwd;
		MainScreenEx.m_MainScreenEx.CloseLoading();
	}

	/// <summary>
	/// Same two steps as send1758LoginThenEnterGame, except that the first request goes to the join
	/// endpoint to create the account, and its failures show string 27. The account-info step and
	/// the success path match the login flow.
	/// </summary>
	IEnumerator send1758CreateAccAndLoginToWebApi(string pAccount, string pPasswd) {
		string nowTime = getUnixTimeStamp().ToString();
		string deviceUniqueID = SystemInfo.deviceUniqueIdentifier;

		//call join api to create account
		string checkString = m_1758FACID +
							 pAccount +
							 pPasswd +
							 m_1758USERIPDEFAULT +
							 nowTime +
							 deviceUniqueID +
							 m_1758KEY;
		string checkHash = Utility.GetSHA256Hash(checkString);
		// The hash input matches the login request's field for field; only the endpoint differs.
		string httpSend = string.Format("{0}?facid={1}&accountid={2}&accountpwd={3}&userip={4}&timestamp={5}&extradata={6}&hash={7}",
										m_1758JOINAPI,
										m_1758FACID,
										WWW.EscapeURL(pAccount),	//帳號
										WWW.EscapeURL(pPasswd),	//密碼
										m_1758USERIPDEFAULT,
										nowTime,	//timestamp	(C#以1970年1月1日為初始時間)
										deviceUniqueID,
										checkHash);
		WWW http = new WWW(httpSend);
		yield return http;
		if(!string.IsNullOrEmpty(http.error) || string.IsNullOrEmpty(http.text)) {
			MainScreenEx.m_MainScreenEx.CloseLoading();
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(27).pString);
			yield break;
		}

		string returnMsgNo = string.Empty;
		string returnMsg = string.Empty;
		string pOtp = string.Empty;

		JObject jo = JObject.Parse(http.text);
		JToken jt = null;
		if(jo.TryGetValue("ReturnMsgNo", out jt)) { returnMsgNo = jt.ToString(); }
		if(jo.TryGetValue("ReturnMsg", out jt)) { returnMsg = jt.ToString(); }
		if(jo.TryGetValue("otp", out jt)) { pOtp = jt.ToString(); }

		if(returnMsgNo != "1") {
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(27).pString);
			MainScreenEx.m_MainScreenEx.CloseLoading();
			yield break;
		}

		//call getaccountinfo api to get accountid
		string userIP = Network.player.ipAddress;
		nowTime = getUnixTimeStamp().ToString();
		checkString = m_1758FACID +
					  pOtp +
					  userIP +
					  nowTime +
					  m_1758KEY;
		checkHash = Utility.GetSHA256Hash(checkString);
		httpSend = string.Format("{0}?facid={1}&otp={2}&userip={3}&timestamp={4}&hash={5}",
								 m_1758GETACCOUNTINFOAPI,
								 m_1758FACID,
								 pOtp,
								 userIP,
								 nowTime,
								 checkHash);
		WWW http2 = new WWW(httpSend);
		yield return http2;
		Debug.Log(http2.text);
		if(!string.IsNullOrEmpty(http2.error) || string.IsNullOrEmpty(http2.text)) {
			MainScreenEx.m_MainScreenEx.CloseLoading();
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(22).pString);
			yield break;
		}
		
		string pAccountID = string.Empty;
		returnMsgNo = string.Empty;
		returnMsg = string.Empty;
		jo = JObject.Parse(http2.text);
		jt = null;
		if(jo.TryGetValue("ReturnMsgNo", out jt)) { returnMsgNo = jt.ToString(); }
		if(jo.TryGetValue("ReturnMsg", out jt)) { returnMsg = jt.ToString(); }
		if(jo.TryGetValue("userId", out jt)) { pAccountID = jt.ToString(); }
		
		if(returnMsgNo != "1") {
			new Tip(TipWnd.TipType.TIP, _GAMEDATA_<uint, _STRINGDATA_>.GetData(22).pString);
			MainScreenEx.m_MainScreenEx.CloseLoading();
			yield break;
		}

		// On success the account name is remembered and the id is sent, as at the end of the login
		// flow.
		PlayerPrefs.SetString("LastLogin_1758Account", pAccount);
		PlayerPrefs.SetString("LastLogin_1758Pwd", string.Empty);
		GData.Player1758AccountID = pAccountID;
		m_TitleTask.send_C2A_RequestConnect(m_nServerIndex, pAccountID);
	}
}
