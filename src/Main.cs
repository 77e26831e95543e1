/*
 * Starts the game through a state machine driven by Update. The first frame runs _Initialize,
 * which fixes the frame rate and orientation, works out aspect ratio and scale, and creates every
 * manager. Each later frame polls _WaitInitialize until the required managers exist and the sound
 * manager reports it is ready. It then starts SplashScene and from then on only forwards the frame
 * time to the scene manager. Most managers come from named resources through
 * ResourceLib.CreateManager, with their components cached here. Other code reaches them through
 * properties on the static Instance, which is set in Awake.
 */
using UnityEngine;
using System;

public class Main : MonoBehaviour
{
    /// <summary>
    /// NONE until Start; then INIT for one frame, WAIT_INIT until the checks pass, then RUNNING.
    /// </summary>
    private enum State
    {
        NONE = 0,
        INIT,
        WAIT_INIT,
        RUNNING,
    }

    private const int TARGET_FRAME_RATE = 60;
    private const float PIXELS_TO_UNITS = 100f;

    /// <summary>
    /// Resource names handed to ResourceLib.CreateManager, one for each manager object.
    /// </summary>
    private const string AD_MANAGER_NAME = "AdManager";
    private const string SFX_MANAGER_NAME = "SfxManager";
    private const string UI_MANAGER_NAME = "UIManager";
    private const string SOUND_BASE_NAME = "SoundBase";
    private const string QUEST_MANAGER_NAME = "QuestManager";
    private const string DATA_MANAGER_NAME = "DataManager";
    private const string TUTORIAL_MANAGER_NAME = "TutorialManager";
    private const string FACEBOOK_MANAGER_NAME = "FacebookManager";
    private const string SOCIAL_MANAGER_NAME = "SocialManager";
    private const string ACHIEVEMENT_TRACKER_NAME = "AchievementTracker";

    /// <summary>
    /// Length in seconds of each sampling window in _CheckFPS.
    /// </summary>
    private const float FRAME_CHECK_INTERVAL = 1f;

    // Temporarily using a base resolution of 1536 by 2048
    private const float BASE_WIDTH = 1536f;
    /// <summary>
    /// Reference resolution that _Setscale divides the screen size by.
    /// </summary>
    private const float BASE_HEIGHT = 2048f;

    private State m_state;

    private float m_aspectRatio;
    private Camera m_uiCamera;

    private GameObject m_adManagerObj;
    private AdManager m_adManager;

    private SFXManager m_sfxManager;
    private GameObject m_sfxManagerObj;

    private UIManager m_uiManager;
    private GameObject m_uiManagerObj;

    private GameSoundManager m_soundManager;
    private SoundBase m_soundBase;
    private GameObject m_soundBaseObj;

    private SceneManager m_sceneManager;

    private InputHandler m_inputHandler;

    private GameObject m_questManagerObj;
    private QuestManager m_questManager;

    private GameObject m_dataManagerObj;
    private DataManager m_dataManager;

    private TutorialManager m_tutorialManager;
    private GameObject m_tutorialManagerObj;

    private GameObject m_facebookManagerObj;
    private FacebookManager m_facebookManager;

    private GameObject m_socialManagerObj;
    private SocialManager m_socialManager;

    private GameObject m_achievementTrackerObj;
    private AchievementTracker m_achievementTracker;

	/// <summary>
	/// Frame and time accumulators plus the smoothed rate used by _CheckFPS.
	/// </summary>
	int m_frameCount;
    float m_timeCount;
    float m_aveFPS;
    int m_frameFreq = 30;

    /// <summary>
    /// Zero until _Setscale runs during _Initialize.
    /// </summary>
    private Vector3 m_scale = Vector3.zero;

    private static Main s_instance = null;
    public static Main Instance {
        get {
            return s_instance;
        }
    }

    /// <summary>
    /// Awake has already set Instance, so the first Update can run _Initialize with Instance in
    /// place.
    /// </summary>
    private void Start()
    {
        m_state = State.INIT;
    }

    private void Update()
    {
        float deltaTime = Time.deltaTime;

        // In NONE nothing runs.
        switch (m_state)
        {
            case State.INIT:
                _Initialize();
                break;
            case State.WAIT_INIT:
                _WaitInitialize();
                break;
            case State.RUNNING:
                _Update(deltaTime);
                break;
        }
    }

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// Orientation is set before _Setscale, which branches on it, and m_aspectRatio must be
    /// computed first because _Setscale reads it.
    /// </summary>
    private void _Initialize()
    {
        Application.targetFrameRate = TARGET_FRAME_RATE;
        Screen.orientation = ScreenOrientation.LandscapeLeft;

        m_aspectRatio = (float)Screen.width /
            (float)Screen.height;
        _Setscale();

        // If no object named UICamera exists, Find returns null and reading .camera throws.
        m_uiCamera = GameObject.Find("UICamera").camera;

        // The data manager is created, initialized and loaded before any other manager.
        _CreateDataManager();
        _CreateQuestManager();
        _CreateSoundManager();
        _CreateUIManager();
        _CreateSfxManager();
        _CreateAdManager();
        _CreateSceneManager();
        _CreateInputHandler();

        _CreateTutorialManager();

    	_CreateFacebookManager();
    	_CreateSocialManager();
		_CreateAchievementTracker();

        // The state advances even if some creations failed; _WaitInitialize then reports the first
        // missing one.
        m_state = State.WAIT_INIT;
    }

    /// <summary>
    /// The first failed check logs and returns, so the state stays WAIT_INIT and is retried next
    /// frame. Nothing here creates the managers again. The ad, UI, social and achievement managers
    /// are not checked.
    /// </summary>
    private void _WaitInitialize()
    {
        if(m_dataManager == null)
        {
            Debug.Log("Data Error");
            return;
        }

        if(m_questManager == null)
        {
            Debug.Log("Quest Error");
            return;
        }

        if(m_soundBase == null)
        {
            Debug.Log("Sound Base Error");
            return;
        }

        if(m_soundManager == null)
        {
            Debug.Log("Sound Error");
            return;
        }

        // The sound manager may finish initializing over several frames; until it does, the scene
        // does not start.
        if(m_soundManager.IsInitialized == false)
        {
            Debug.Log("Sound Manager is initializing");
            return;
        }

        // SFX blocks start-up only when its object exists but has no SFXManager component.
        if(m_sfxManagerObj != null && m_sfxManager == null)
        {
            Debug.Log("Ad Error");
            return;
        }

        if(m_sceneManager == null)
        {
            Debug.Log("Scene Error");
            return;
        }

        if(m_inputHandler == null)
        {
            Debug.Log("Input Error");
            return;
        }

        if(m_tutorialManager == null)
        {
            Debug.Log("Tutorial Error");
            return;
        }

        if(m_facebookManager == null)
        {
            Debug.Log("Facebook Error");
            return;
        }

        // The splash scene becomes the first scene only after every check has passed.
        m_sceneManager.SetCurrentSceneChild(new SplashScene());
        m_state = State.RUNNING;
    }

    private void _Update(float deltaTime)
    {
        _UpdateSceneManager(deltaTime);
    }

    /// <summary>
    /// CreateManager fills m_adManagerObj through ref and returns true on success; only then is the
    /// component fetched and initialized. On failure, m_adManager keeps its old value.
    /// </summary>
    private void _CreateAdManager()
    {
        if(ResourceLib.CreateManager<AdManager>(
        	ref m_adManagerObj, AD_MANAGER_NAME))
        { 
            m_adManager = m_adManagerObj.GetComponent<AdManager>();
            m_adManager.Initialize();
        }
    }

    private void _CreateSfxManager()
    {
        if(ResourceLib.CreateManager<SFXManager>(
            ref m_sfxManagerObj, SFX_MANAGER_NAME))
        {
            m_sfxManager = m_sfxManagerObj.GetComponent<SFXManager>();
            m_sfxManager.Reset();
        }
    }

    private void _CreateUIManager()
    {
        if(ResourceLib.CreateManager<UIManager>(
            ref m_uiManagerObj, UI_MANAGER_NAME))
        {
            m_uiManager = m_uiManagerObj.GetComponent<UIManager>();
        }
    }

    /// <summary>
    /// Two steps. First, a SoundBase object is built from a resource. Second, the plain
    /// GameSoundManager is created and initialized once; later calls keep the existing one.
    /// </summary>
    private void _CreateSoundManager()
    {
        if(ResourceLib.CreateManager<SoundBase>(
            ref m_soundBaseObj, SOUND_BASE_NAME))
        {
            m_soundBase = m_soundBaseObj.GetComponent<SoundBase>();
        }

        if(m_soundManager == null)
        {
            m_soundManager = new GameSoundManager();
            m_soundManager.Initialize();
        }
    }

    /// <summary>
    /// SceneManager is a singleton; this creates it and caches the instance.
    /// </summary>
    private void _CreateSceneManager()
    {
        SceneManager.CreateInstance();
        m_sceneManager = SceneManager.Instance;
    }

    private void _UpdateSceneManager(float deltaTime)
    {
        if(m_sceneManager != null)
        {
            m_sceneManager.Update(deltaTime);
        }
    }

    /// <summary>
    /// Adds the component to this object, so its Update keeps the static touch state current; each
    /// call adds another component.
    /// </summary>
    private void _CreateInputHandler()
    {
        m_inputHandler = gameObject.AddComponent<InputHandler>();
    }

    private void _CreateQuestManager()
    {
        if (ResourceLib.CreateManager<QuestManager>(
            ref m_questManagerObj, QUEST_MANAGER_NAME))
        {
            m_questManager = m_questManagerObj.GetComponent<QuestManager>();
        }
    }

    private void _CreateDataManager()
    {
        if (ResourceLib.CreateManager<DataManager>(
            ref m_dataManagerObj, DATA_MANAGER_NAME))
        {
            m_dataManager = m_dataManagerObj.GetComponent<DataManager>();
            m_dataManager.Initialize();
            m_dataManager.Load();
        }
    }

    private void _CreateTutorialManager()
    {
        if (ResourceLib.CreateManager<TutorialManager>(
            ref m_tutorialManagerObj, TUTORIAL_MANAGER_NAME))
        {
            m_tutorialManager = m_tutorialManagerObj.GetComponent<TutorialManager>();
            m_tutorialManager.Initialize();
        }
    }

    /// <summary>
    /// Once a FacebookManager exists, later calls do nothing; the social and achievement creators
    /// below use the same guard.
    /// </summary>
    private void _CreateFacebookManager()
    {
        if(m_facebookManager != null)
        {
            return;
        }

        if(ResourceLib.CreateManager<FacebookManager>(
            ref m_facebookManagerObj, FACEBOOK_MANAGER_NAME))
        {
            m_facebookManager = m_facebookManagerObj.GetComponent<FacebookManager>();
            m_facebookManager.Initialize();
        }
    }

    private void _CreateSocialManager()
    {
        if(m_socialManager != null)
        {
            return;
        }

        if(ResourceLib.CreateManager<SocialManager>(
            ref m_socialManagerObj, SOCIAL_MANAGER_NAME))
        {
            m_socialManager = m_socialManagerObj.GetComponent<SocialManager>();
            // The social manager is authenticated here rather than given an Initialize call.
            m_socialManager.Authenticate();
        }
    }

    private void _CreateAchievementTracker()
    {
        if(m_achievementTracker != null)
        {
            return;
        }

        if(ResourceLib.CreateManager<AchievementTracker>(
            ref m_achievementTrackerObj, ACHIEVEMENT_TRACKER_NAME))
        {
            m_achievementTracker = m_achievementTrackerObj.GetComponent<AchievementTracker>();
            m_achievementTracker.Initialize();
        }
    }

    /// <summary>
    /// Each destroy helper removes the object through ResourceLib and clears the cached component.
    /// </summary>
    private void _DestroyDataManager()
    {
        ResourceLib.SafeDestroy(ref m_dataManagerObj);
        m_dataManager = null;
    }

    private void _DestroyQuestManager()
    {
        ResourceLib.SafeDestroy(ref m_questManagerObj);
        m_questManager = null;
    }

    private void _DestroyAdManager()
    {
        ResourceLib.SafeDestroy(ref m_adManagerObj);
        m_adManager = null;
    }

    private void _DestroyFaceBookManager()
    {
        ResourceLib.SafeDestroy(ref m_facebookManagerObj);
        m_facebookManager = null;
    }

    private void _DestroySceneManager()
    {
        ResourceLib.SafeDispose<SceneManager>(ref m_sceneManager);
        m_sceneManager = null;
    }

    private void _DestroySFXManager()
    {
        ResourceLib.SafeDestroy(ref m_sfxManagerObj);
        m_sfxManager = null;
    }

    /// <summary>
    /// GameSoundManager is not a scene object, so only the reference is dropped.
    /// </summary>
    private void _DestroySoundManager()
    {
        m_soundManager = null;
    }

    private void _DestroySoundBase()
    {
        ResourceLib.SafeDestroy(ref m_soundBaseObj);
        m_soundBase = null;
    }

    private void _DestroyUIManager()
    {
        ResourceLib.SafeDestroy(ref m_uiManagerObj);
    }

    private void _DestroyTutorialManager()
    {
        ResourceLib.SafeDestroy(ref m_tutorialManagerObj);
        m_tutorialManager = null;
    }

    /// <summary>
    /// Counts frames in one-second windows and averages each window's count with the previous
    /// average. Example: 61 frames in a window and a previous average of 59 give 60.
    /// </summary>
    private void _CheckFPS(float deltaTime)
	{
		
		// deltaTime is the completion time for the last frame
		if ( deltaTime > 0 )
		{
			// Count the total frames which have passed, and total time elapsed
			m_frameCount++;
			m_timeCount += deltaTime;
			
			// Time to update the fps?
			if (m_timeCount >= FRAME_CHECK_INTERVAL)
			{
				// Calculate the fps for this period
				float fpsNow = m_frameCount / FRAME_CHECK_INTERVAL;
				
				// Smooth it over time to make it easier to read
				m_aveFPS = ( (m_aveFPS + fpsNow) / 2.0f);
				
				// Reset the counters
				m_frameCount = 0;
				// Subtracts one interval instead of zeroing, so overshoot carries into the next
				// window. Example: 1.02 leaves 0.02.
				m_timeCount--;
			}
		}
	}

    /// <summary>
    /// Scale of the screen against the base resolution, set once during _Initialize.
    /// </summary>
    public Vector3 GetScale
    {
        get
        {
            return m_scale;
        }
    }

    /// <summary>
    /// In landscape, m_aspectRatio times Screen.height equals Screen.width, so x is width/2048 and
    /// y is height/1536. Example: 1024x768 gives (0.5,0.5,1).
    /// </summary>
    private void _Setscale()
    {
        if (Screen.orientation == ScreenOrientation.LandscapeLeft)
        {
            m_scale.x = m_aspectRatio *
                Screen.height / BASE_HEIGHT;
           
            m_scale.y = Screen.height / BASE_WIDTH;
            m_scale.z = 1;
        }
        else
        {
			// In any other orientation, the axes swap: x is height/1536 and y is width/2048.
			m_scale.x = Screen.height / BASE_WIDTH;
            m_scale.y = m_aspectRatio *
                Screen.height / BASE_HEIGHT;
            m_scale.z = 1;
        }
    }

    /// <summary>
    /// Picks a creator by exact type. Tutorial, social and achievement types, and any other type,
    /// do nothing. Passing GameSoundManager also builds a new SoundBase.
    /// </summary>
    public void CreateManager<T>()
    {
        System.Type t = typeof(T);
        if(t == typeof(FacebookManager))
        {
            _CreateFacebookManager();
        }
        else if(t == typeof(AdManager))
        { 
            _CreateAdManager();
        }
        else if(t == typeof(DataManager))
        {
            _CreateDataManager();
        }
        else if(t == typeof(InputHandler))
        {
            _CreateInputHandler();
        }
        else if(t == typeof(SceneManager))
        {
            _CreateSceneManager();
        }
        else if(t == typeof(SFXManager))
        {
            _CreateSfxManager();
        }
        else if(t == typeof(GameSoundManager))
        {
            _CreateSoundManager();
        }
        else if(t == typeof(UIManager))
        {
            _CreateUIManager();
        }
        else if(t == typeof(QuestManager))
        {
            _CreateQuestManager();
        }
    }

    /// <summary>
    /// These properties return the cached references, which are null until the matching creation
    /// succeeds.
    /// </summary>
    public SFXManager SfxManager
    {
        get
        {
            return m_sfxManager;
        }
    }

    public AdManager AdManager
    {
        get
        {
            return m_adManager;
        }
    }

    public GameSoundManager SoundManager
    {
        get
        {
            return m_soundManager;
        }
    }

    public SoundBase SoundBase
    {
        get
        {
            return m_soundBase;
        }
    }

    public DataManager DataManager
    {
        get
        {
            return m_dataManager;
        }
    }

    public QuestManager QuestManager
    {
        get
        {
            return m_questManager;
        }
    }

    public TutorialManager TutorialManager
    {
        get
        {
            return m_tutorialManager;
        }
    }

    /// <summary>
    /// Screen width over height as measured in _Initialize; zero before then.
    /// </summary>
    public float CameraAspectRatio
    {
        get
        {
            return m_aspectRatio;
        }
    }
}
