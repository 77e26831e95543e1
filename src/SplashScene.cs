/*
 * A scene that the scene manager drives through Initialize, Update and OnExit. Initialize loads
 * the animation sprites, the splash prefab and the sound manager reference. The first Update
 * builds the splash object, stretches its background to the screen width and pre-instantiates menu
 * and body-part prefabs. From then on, Update cycles the sprite animation until LOAD_TIME. At that
 * point the preloaded objects are destroyed and a TitleScene replaces this one. OnExit destroys
 * the splash object.
 */
using UnityEngine;

public class SplashScene : Scene
{
    private enum State
    {
        NONE = 0,
        INITIALIZED,
        RUN,
        END,
    }

    private const string CUBEY_SPRITE_PATH =
        "Graphics/SplashScreen/Source/splash_cubey";
    private const string SPLASH_PREFAB_PATH =
        "Graphics/SplashScreen/SplashScreenLandscape";
    private const string CUBEY_NAME = "Cubey";
    private const string BACKGROUND_NAME = "BackGround";

    /// <summary>
    /// Two seconds until the title scene, with four animation frames each shown for 0.1 s.
    /// </summary>
    private const float LOAD_TIME = 2f;
    private const float SEC_PER_FRAMES = .1f;
    private const int FRAMES = 4;

    private const string TITLE_SCREEN_PATH = "Graphics/Menu/TitleScreen/TitleScreen";

    private const string LEVEL_SELECT_SCREEN =
        "Graphics/Menu/Body/LevelSelectScreen";

    private const string HEAD_PATH = "InGame/Body part prefabs/HEAD";
    private const string TORSO_PATH = "InGame/Body part prefabs/TORSO";
    private const string LEFT_ARM_PATH = "InGame/Body part prefabs/LEFT_ARM";
    private const string RIGHT_ARM_PATH = "InGame/Body part prefabs/RIGHT_ARM";
    private const string LEFT_LEG_PATH = "InGame/Body part prefabs/LEFT_LEG";
    private const string RIGHT_LEG_PATH = "InGame/Body part prefabs/RIGHT_LEG";

    private State m_state;

    private Sprite[] m_arrSplashSprite;
    private GameSoundManager m_soundManager;

    private GameObject m_splashPrefab;
    private GameObject m_splashObj;
    private SpriteRenderer m_splashRenderer;

    private float m_time;
    private float m_frameTime;
    private int m_frameIndex;

    private GameObject[] m_prefabList;

    private bool m_bHasInstantiate;

    /// <summary>
    /// True from the first Initialize call onward.
    /// </summary>
    public override bool IsInitialized
    {
        get
        {
            return m_state != State.NONE;
        }
    }

    /// <summary>
    /// Each load runs only while its field is null, so calling Initialize again keeps what was
    /// already loaded. Main.Instance must already exist.
    /// </summary>
    public override void Initialize()
    {
        if(m_arrSplashSprite == null)
        {
            m_arrSplashSprite =
                Resources.LoadAll<Sprite>(CUBEY_SPRITE_PATH);
        }

        if(m_splashPrefab == null)
        {
            m_splashPrefab =
                Resources.Load<GameObject>(SPLASH_PREFAB_PATH);
        }

        if(m_soundManager == null)
        {
            m_soundManager = Main.Instance.SoundManager;
        }

        m_state = State.INITIALIZED;
    }

    public override void OnExit()
    {
        ResourceLib.SafeDestroy(ref m_splashObj);
    }

    /// <summary>
    /// The state moves to RUN even when the prefab failed to load, so the timer still leads on to
    /// the title scene.
    /// </summary>
    private void CreateAssets()
    {
        if(m_splashPrefab != null)
        {
            m_splashObj = Object.Instantiate(m_splashPrefab) as GameObject;
            if(m_splashObj != null)
            {
                // If the prefab has no BackGround child, FindChild returns null and reading
                // .gameObject throws.
                GameObject background = m_splashObj.transform.FindChild(BACKGROUND_NAME).gameObject;
                
                // Viewport corners taken at the camera's distance from z = 0, which gives the
                // visible world width at that plane.
                Vector3 BOTTOM_LEFT = Camera.main.ViewportToWorldPoint(new Vector3(0f, 0f, -Camera.main.transform.position.z));
                Vector3 BOTTOM_RIGHT = Camera.main.ViewportToWorldPoint(new Vector3(1f, 0f, -Camera.main.transform.position.z));

                float xScale = background.renderer.bounds.extents.x*2;
                float xScreen = (BOTTOM_RIGHT-BOTTOM_LEFT).x;

                // The background is only ever scaled up. Example: 10 units wide on a 12.8-unit
                // screen gives a factor of 1.28.
                if(xScale<xScreen)
                {
                    background.transform.localScale *= xScreen/xScale;
                }

                Transform sprite = m_splashObj.transform.FindChild(CUBEY_NAME);
                if(sprite != null)
                {
                    m_splashRenderer = sprite.renderer as SpriteRenderer;
                }
            }

            _InitialInstantiate();
        }
        
        m_time = 0f;
        m_state = State.RUN;
    }

    public override void Update(float deltaTime)
    {
        switch(m_state)
        {
            case State.INITIALIZED:
                CreateAssets();
                break;
            case State.RUN:
                AnimateSplashScreen(deltaTime);
                break;
        }
    }

    /// <summary>
    /// This will instantiate initial gameplay objects inside the splash scene rendering.
    /// This makes no unendurable flicker chugging during its transition, nor during game start.
    /// </summary>
    private void _InitialInstantiate()
    {
        if(m_bHasInstantiate == false)
        {
            // Eight slots, one for each path; a missing resource leaves its slot null.
            m_prefabList = new GameObject[8];

            m_prefabList[0] = _InstantiatePrefab(TITLE_SCREEN_PATH);
            m_prefabList[1] = _InstantiatePrefab(LEVEL_SELECT_SCREEN);
            m_prefabList[2] = _InstantiatePrefab(HEAD_PATH);
            m_prefabList[3] = _InstantiatePrefab(TORSO_PATH);
            m_prefabList[4] = _InstantiatePrefab(LEFT_ARM_PATH);
            m_prefabList[5] = _InstantiatePrefab(RIGHT_ARM_PATH);
            m_prefabList[6] = _InstantiatePrefab(LEFT_LEG_PATH);
            m_prefabList[7] = _InstantiatePrefab(RIGHT_LEG_PATH);
        }
    }

    /// <summary>
    /// Does nothing when _InitialInstantiate has not run, since m_prefabList is only set there.
    /// </summary>
    private void _DestroyAllPrefabs()
    {
        for(int i=0; m_prefabList != null && i<m_prefabList.Length; i++)
        {
            ResourceLib.SafeDestroy(ref m_prefabList[i]);
            m_prefabList[i] = null;
        }
    }

    /// <summary>
    /// Returns null when the path does not load as a GameObject.
    /// </summary>
    private GameObject _InstantiatePrefab(string path)
    {
        GameObject load = Resources.Load(path) as GameObject;
        if(load!=null)
        {
            return Object.Instantiate(load) as GameObject;
        }

        return null;
    }

    private void AnimateSplashScreen(float deltaTime)
    {
        m_time += deltaTime;
        m_frameTime += deltaTime;

        // Once two seconds have passed, the preloaded objects are destroyed and the scene is
        // replaced; the frame step below still runs in the same call.
        if(m_time >= LOAD_TIME)
        {
            _DestroyAllPrefabs();
            SceneManager sceneManager = SceneManager.Instance;
            if(sceneManager != null)
            {
                sceneManager.ReplaceCurrentScene(new TitleScene());
            }
        }

        // Needs at least FRAMES sprites. m_frameTime is reset to zero, dropping any overshoot, and
        // the index wraps. Example: 3 becomes (3+1)%4 = 0.
        if(m_splashRenderer != null &&
           m_arrSplashSprite != null &&
           m_frameTime >= SEC_PER_FRAMES)
        {
            m_frameTime = 0f;
            m_frameIndex = (m_frameIndex+1) % FRAMES;
            
            m_splashRenderer.sprite = m_arrSplashSprite[m_frameIndex];
        }
    }
}
