/*
 * Starts the client as a per-frame state machine on a Unity MonoBehaviour. Awake publishes the
 * panel, cameras and data loader into GData, fits the GUI camera to a 3:2 area and decides whether
 * patching runs first. Update then moves through StartPatch (polled until the patcher reports
 * success), Opening and Openend (one frame each) and FirstSetup. FirstSetup builds the sound
 * manager, task scheduler and player params, queues the first tasks, loads the region's XML
 * settings and enters WayToGo. In WayToGo, Update, LateUpdate and FixedUpdate hand each frame to
 * GData.taskScheduler.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using TELRELIN.Tasks;


public class GameMainObject : MonoBehaviour
{
    /// <summary>
    /// Update only moves these states forward, from StartPatch through FirstSetup; WayToGo is the
    /// running state that the per-frame scheduler calls wait for.
    /// </summary>
    private enum StartState
    {
        Initialize = 0,
        StartPatch,
        Opening,
        Openend,
        FirstSetup,
        WayToGo,
        ErrorOccured,
    }
    
    /// <summary>
    /// Holds Initialize, the default zero value, until Awake picks StartPatch or Opening.
    /// </summary>
    StartState          m_StartState;
    
    public UIPanel      m_MainPanel;
    public Camera       m_MainCamera;
    public Camera       m_EffCamera;
    public Camera       m_MainGUICamera;

    public bool         m_bIsUsingLocalOrPatch = true;
    public bool         m_bIsOnlyUsingMyCardBilling = false;

	/// <summary>
	/// Chooses which setting and connection XML pair FirstSetup asks the loader for.
	/// </summary>
	public GData.VERSIONTYPE m_VersionType = GData.VERSIONTYPE.FY;

	public int m_DefaultServerIndex = 1;

    void Awake()
    {
		if (m_VersionType == GData.VERSIONTYPE.CN)
		{
		}

		TELRELIN.Utility.Initialize();
		Application.runInBackground = true;

		GData.gameMainObject	= this;
        GData.m_MainPanel       = m_MainPanel	  ;
        GData.m_MainGUICamera   = m_MainGUICamera		  ;
        GData.m_MainEffCamera    = m_EffCamera;
        
        // The GUI camera is held to 3:2 by shrinking its viewport on the axis that is too long, so
        // bars appear on the other sides.
        float iAspect = 1.5f;

        m_MainGUICamera.aspect = iAspect;
		
        //종횡비를 유지
        if (Screen.width > Screen.height * iAspect)
        {
            // Screen too wide: 1920x1080 gives 1080*1.5 = 1620 < 1920, so iMod = 1620/1920 =
            // 0.84375 and the viewport is centred at x = 0.078125 with that width.
            float iMod = Screen.height * iAspect / Screen.width;
            ((Component)m_MainGUICamera).camera.rect = new Rect(0.5f - iMod / 2.0f, 0.0f, iMod, 1.0f);
        }
        else
        {
            // Screen too tall or exact: 1024x768 gives iMod = 1024/1.5/768 ≈ 0.889, centred at y ≈
            // 0.056 with full width.
            float iMod = Screen.width / iAspect / Screen.height;
            ((Component)m_MainGUICamera).camera.rect = new Rect(0.0f, 0.5f - iMod / 2.0f, 1.0f, iMod);
        }
        
        GData.dataLoadManager = GetComponent<DataLoadManager>();

        // A configured patch server URL sends startup through the patcher first; without one,
        // patching is skipped and the opening states start next frame.
        if (GData.HttpServerURL != string.Empty)
        {
            m_StartState = StartState.StartPatch;
        }
        else
        {
            m_StartState = StartState.Opening;
        }


		// The coroutine reports back by method name, so OnNotifyToken must keep exactly that name
		// and its single string parameter.
		StartCoroutine(FY.Native.GetNotifyToken(this, "OnNotifyToken"));
    }

    void OnDestroy()
    {
       // Shader keywords set this way are global, so this clears PARTICLE_SCALER for every
       // material once this object goes away.
       Shader.DisableKeyword ("PARTICLE_SCALER");
    }


    private void LoadedXML(object obj)
    {
        m_StartState = StartState.Opening;
    }
    
    void Start()
    {
        
    }

    void Update()
    {
        // Every start-up state returns early, so the task scheduler below is only updated from
        // WayToGo or ErrorOccured.
        switch (m_StartState)
        {
            case StartState.Initialize:
                return;
            case StartState.StartPatch:
                // Called on every frame in this state; it moves the state to Opening once the
                // patcher reports success.
                CheckIsPatched();
                return;
            case StartState.Opening:
                m_StartState = StartState.Openend;
                return;
            case StartState.Openend:
                m_StartState = StartState.FirstSetup;
                return;
            case StartState.FirstSetup:
                FirstSetup();
                return;
            case StartState.WayToGo:

                break;

            case StartState.ErrorOccured:

                break;
        }

        // The scheduler exists only after FirstSetup has created it, hence the null check.
        if( GData.taskScheduler != null )
            GData.taskScheduler.Update();

    }

    void LateUpdate()
    {
        if (m_StartState != StartState.WayToGo)
            return;

        // Time.fixedTime is used for all game clocks, so a frame's delta is the fixed time elapsed
        // since the last LateUpdate: 10.02 after 10.00 gives 0.02.
        float currentTime = Time.fixedTime;
        GData.gameMainDeltaTime = currentTime - GData.gameMainTotalTime;
        GData.gameMainTotalTime = currentTime;
        GData.gameMainUpdateTime = GData.gameMainTotalTime;

        if ( GData.taskScheduler != null )
            GData.taskScheduler.LateUpdate();
    }

	// Task FixedUpdate Commnad ADD
    void FixedUpdate()
    {
        if (m_StartState != StartState.WayToGo)
            return;

        if( GData.taskScheduler != null )
            GData.taskScheduler.FixedUpdate();
    }


    /// <summary>
    /// Runs on the one frame spent in the FirstSetup state and finishes by switching to WayToGo.
    /// </summary>
    void FirstSetup()
    {
        // MAIN CAMERA SetUp - GameSound
        GameObject mainCamera = GameObject.FindWithTag("MainCamera");

        // Requires a GameObject tagged MainCamera that carries a SoundManager component.
        GData.SoundManager = mainCamera.GetComponent<SoundManager>();
        GData.SoundManager.InitializeSound( mainCamera );

        m_MainCamera = mainCamera.GetComponent<Camera>();

        // The scheduler is Awake-ed, the player params are created and initialized, and only then
        // is the scheduler started; the first tasks are added after that.
        GData.taskScheduler = new TELRELIN.Tasks.TaskScheduler(this);
        GData.taskScheduler.Awake();
		GData.PlayerParams = new TELRELIN.Data.PlayerParams();
		GData.PlayerParams.Initialize();
		GData.taskScheduler.Start();

        GData.gameMainTotalTime = Time.fixedTime;
        // This is taken before this object's LateUpdate first stores gameMainUpdateTime in
        // WayToGo.
        GData.gameMainOverAllTime = GData.gameMainTotalTime - GData.gameMainUpdateTime;

		GData.AddTask(new TELRELIN.NetworkTasks.NetworkTask(50));		
		GData.AddTask(new Oblefen.Tasks.TitleTask(50));
		
        // The patcher UI is hidden once the game proper starts; without a patch URL it was never
        // created.
        if (GData.m_PatcherMainObject != null)
        {
            GData.m_PatcherMainObject.gameObject.SetActive(false);
        }

		// Defaults used by FY, TW and any version type not matched below; JP and CN load suffixed
		// files instead.
		string strSettingName = "setting";
		string strConnectionName = "connection";

		if (m_VersionType == GData.VERSIONTYPE.FY)
		{
			strSettingName = "setting";
			strConnectionName = "connection";
		}
		else if (m_VersionType == GData.VERSIONTYPE.TW_TEST
					|| m_VersionType == GData.VERSIONTYPE.TW
					|| m_VersionType == GData.VERSIONTYPE.TW2)
		{
			strSettingName = "setting";
			strConnectionName = "connection";
		}
		else if (m_VersionType == GData.VERSIONTYPE.JP_TEST
					|| m_VersionType == GData.VERSIONTYPE.JP)
		{
			strSettingName = "setting_jp";
			strConnectionName = "connection_jp";
		}
		//중국어버전.
		else if (m_VersionType == GData.VERSIONTYPE.CN)
		{
			strSettingName = "setting_cn";
			strConnectionName = "connection_cn";
		}
		
		// The loader callback turns each requested (path, name) into an XML reader over the text
		// of the setting asset that DataLoadManager returns.
		TELRELIN.GameData._GAMEDATA_.LoadDataFromXmlUnity((string path, string name) =>
												{
													TextAsset settingAsset = GData.dataLoadManager.LoadSetting(name, path);
													StringReader stringReader = new StringReader(settingAsset.text);
													XmlTextReader xmlReader = new XmlTextReader(stringReader);
													// With no resolver, DTDs or external entities named
													// in the setting files are not fetched.
													xmlReader.XmlResolver = null;
													return xmlReader;
												},
												strSettingName, strConnectionName );

        // From the next frame on, LateUpdate and FixedUpdate also start driving the scheduler.
        m_StartState = StartState.WayToGo;
    }

    private void SetCollisionIgnore()
    {
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("GUI"), LayerMask.NameToLayer("Character"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("GUI"), LayerMask.NameToLayer("FieldGUI"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Character"), LayerMask.NameToLayer("Character"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("Character"), LayerMask.NameToLayer("FieldGUI"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("FadeGUI"), LayerMask.NameToLayer("Character"));
        Physics.IgnoreLayerCollision(LayerMask.NameToLayer("FadeGUI"), LayerMask.NameToLayer("FieldGUI"));
    }
    
    /// <summary>
    /// The patcher prefab is loaded and activated only on the first call; later frames just poll
    /// its success flag.
    /// </summary>
    void CheckIsPatched()
    {
        if (GData.m_PatcherMainObject == null)
        {
			GData.m_PatcherMainObject = GData.dataLoadManager.LoadObject("PatcherMainObj", "OOMGUI/LoginWnd/").GetComponent<PatcherMainObject>();
            
			GData.m_PatcherMainObject.gameObject.SetActive(true);
        }

        if (GData.m_PatcherMainObject.m_UpdateSucess)
        {
            m_StartState = StartState.Opening;
        }
    }

	void OnNotifyToken(string token)
	{
		UnityEngine.Debug.Log("OnNotifyToken:" + token);
		// The token is stored in GData together with its platform type.
		GData.g_NotifyToken = token;
		GData.g_NotifyTokenType = TELRELIN.Network.Protocols.GameClient.GameServer.SVR_DEFINE.NotifyTokenPlatformType.PLATFORM_TOKEN_TYPE_NOTIFICATION;
	}
}
