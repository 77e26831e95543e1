/*
 * Runs a scripted, step-by-step tutorial as a Unity singleton. Each frame Update calls
 * _DisplayText, which switches first on m_currentState (the chapter) and then on m_textState (the
 * step inside it), creating, placing and destroying overlays built from prefabs that
 * _InitializeTutorial loads. A step either advances itself (mostly the steps that tear down the
 * previous message), waits for a tap that Update routes through _ProcessTouch1 to _NextText while
 * b_tapToNext is set, or waits for outside code to call the public _NextText, _SetText or
 * _SetState. Overlays live in fields that are set to null as soon as they are destroyed, because
 * the display helpers only build an object while its field is null. m_timer, b_isTimerPaused and
 * b_animComplete are shared by many steps to gate timed waits and the closing banner, and
 * EndTutorial tears everything down and switches scenes while PartialTutorial jumps straight into
 * chapter 7, 8 or 9.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null whenever no Tutorial component is
	/// alive; Instance returns it.
	/// </summary>
	public static Tutorial s_manager = null;
	/// <summary>
	/// Resources paths for the overlay prefabs; _InitializeTutorial loads each one once into the
	/// matching m_loaded field, and the display helpers instantiate copies of those.
	/// </summary>
	private const string ARROW_BLINK = "Prefabs/Tutorial/prefabs/ImmTut_ARROWBLINK_NEW";
	private const string BLACK_BLINK = "Prefabs/Tutorial/prefabs/ImmTut_Blackblink";
	private const string GREEN_BLINK = "Prefabs/Tutorial/prefabs/ImmTut_BLINKGREEN";
	private const string PURPLE_BLINK = "Prefabs/Tutorial/prefabs/ImmTut_BLINKPURPLE";
	private const string RED_BLINK = "Prefabs/Tutorial/prefabs/ImmTut_BLINKRED";
	private const string HAND = "Prefabs/Tutorial/prefabs/ImmTut_HAND";
	private const string POPUP = "Prefabs/Tutorial/prefabs/ImmTut_POPUP_NEW";
	private const string SHADE = "Prefabs/Tutorial/prefabs/ImmTut_SHADE";
	private const string UNDERSTOOD = "Prefabs/Tutorial/prefabs/ImmTut_UNDERSTOOD";
	private const string UNIT_PLACEMENT = "Prefabs/Tutorial/prefabs/ImmTut_UnitPlacement";
	private const string EXIT_BUTTON = "Prefabs/Tutorial/prefabs/ExitHolder";
	private const string LINE_GUIDE = "Prefabs/Tutorial/prefabs/line_big";
	private const string TRIANGLE_GUIDE = "Prefabs/Tutorial/prefabs/triangle_big";
	private const string TUTORIAL_BG = "Prefabs/Tutorial/prefabs/Tutorial_Complete_BG";
	private const string TUTORIAL_TEXT = "Prefabs/Tutorial/prefabs/Tutorial_Complete_White_Title";
	private const string TEXT = "Prefabs/Tutorial/prefabs/TextMesh";
	
	/// <summary>
	/// Heights, in 160-dpi units, of a band kept free at the screen edge; _InitializeTutorial picks
	/// one of the three Android values from the device's diagonal and turns it into
	/// m_currentResolutionHeight.
	/// </summary>
	private const float ANDROID_MOBILE_AD_HEIGHT = 35.0f;
	private const float ANDROID_TABLET_AD_HEIGHT = 50.0f;
	private const float ANDROID_BIGTABLET_AD_HEIGHT = 92.0f;
	private const float IOS_MOBILE_AD_HEIGHT = 32.0f;
	private const float IOS_TABLET_AD_HEIGHT = 66.0f;
	/// <summary>
	/// Standard wait in seconds; it is also reused as a popup width and as the timer preset before
	/// several steps.
	/// </summary>
	private const float DELAY_TIMER = 2.5f;

	/// <summary>
	/// Serves twice: as the chapter in m_currentState and as the step index in m_textState, so
	/// TUTORIAL_n means chapter n or step n depending on the field. SIZE is the bound that
	/// _NextText and _NextState stop below.
	/// </summary>
	public enum TUTORIAL_STATE
	{
		TUTORIAL_1,
		TUTORIAL_2,
		TUTORIAL_3,
		TUTORIAL_4,
		TUTORIAL_5,
		TUTORIAL_6,
		TUTORIAL_7,
		TUTORIAL_8,
		TUTORIAL_9,
		TUTORIAL_10,
		TUTORIAL_11,
		TUTORIAL_12,
		TUTORIAL_13,
		TUTORIAL_14,
		TUTORIAL_15,
		TUTORIAL_16,
		TUTORIAL_17,
		TUTORIAL_18,
		TUTORIAL_19,
		TUTORIAL_20,
		TUTORIAL_21,
		TUTORIAL_22,
		TUTORIAL_23,
		TUTORIAL_24,
		TUTORIAL_25,
		TUTORIAL_26,
		TUTORIAL_27,
		TUTORIAL_28,
		TUTORIAL_29,

		TUTORIAL_DOUBLEARROW,
		TUTORIAL_RETURN1,
		TUTORIAL_RETURN2,

		SIZE
	}

	/// <summary>
	/// Chapter selector for the outer switch in _DisplayText; it starts at TUTORIAL_1, the enum's
	/// zero value, whose branch initializes and moves on at once.
	/// </summary>
	private TUTORIAL_STATE m_currentState;
	/// <summary>
	/// Step inside the current chapter; _NextState resets it to TUTORIAL_1, and PartialTutorial
	/// presets it.
	/// </summary>
	private TUTORIAL_STATE m_textState;
	
	private GameObject m_activeWindow;

	private GameObject m_enemyOne;
	private GameObject m_enemyTwo;

	private bool m_needsInteraction;
	private bool m_isDone;
	/// <summary>
	/// While false, Update ignores taps; steps that wait for a board action or a timer clear it,
	/// and a later step sets it again.
	/// </summary>
	private bool b_tapToNext = true;
	private bool m_readyToSpawn;

	/// <summary>
	/// Countdown shared by the timed steps; each step that relies on it has it preset by an earlier
	/// step or by PartialTutorial, e.g. 1.5 s before the closing banner text accepts a tap.
	/// </summary>
	private float m_timer;
	/// <summary>
	/// Half-second blink period used by _AnimateBlink for both the blink overlay and the arrow.
	/// </summary>
	private float m_blinkTimer = 0.5f;
	/// <summary>
	/// Seconds the animated hand holds at the end of its path before _AnimateGuide snaps it back;
	/// m_resetDelay1 serves guide animations 0, 2 and 3, m_resetDelay2 serves 1 and 4.
	/// </summary>
	private float m_resetDelay1 = 1.0f;
	private float m_resetDelay2 = 1.0f;

	private GameObject m_loadedArrow;
	private GameObject m_loadedBlack;
	private GameObject m_loadedGreen;
	private GameObject m_loadedRed;
	private GameObject m_loadedPurple;
	private GameObject m_loadedHand;
	private GameObject m_loadedPopup;
	private GameObject m_loadedShade;
	private GameObject m_loadedUnderstood;
	private GameObject m_loadedPlacement;
	private GameObject m_loadedExit;
	private GameObject m_loadedLine;
	private GameObject m_loadedTriangle;
	private GameObject m_loadedBG;
	private GameObject m_loadedTutText;

	/// <summary>
	/// Text prefab, the live text object and its cached TextMesh; m_text must be nulled along with
	/// m_textObject, or _UpdateText keeps writing to the old component and never sets a new
	/// message.
	/// </summary>
	private GameObject m_loadedText;
	private GameObject m_textObject;
	private TextMesh m_text;

	private GameObject m_textIndicator;
	private GameObject m_popUp;
	private GameObject m_shade;
	private GameObject m_hand;
	private GameObject m_hand2;
	private GameObject m_hand3;
	private GameObject m_blink;
	private GameObject m_placement;
	private GameObject m_arrow;
	private GameObject m_exit;
	private GameObject m_guide;
	private GameObject m_bg;
	private GameObject m_tutText;

	private Camera m_uiCamera;
	private TapButton m_exitButton;
	/// <summary>
	/// Share of the screen height left above the reserved band, in viewport units; 1 minus this
	/// value is the band's height, which several placements subtract from their y coordinate.
	/// </summary>
	private float m_currentResolutionHeight;

	private float m_heightToUse;
	/// <summary>
	/// Seconds since the last step change, counted up to 0.5 by Update; a tap only advances once it
	/// has reached 0.5, so a single release cannot skip two steps.
	/// </summary>
	private float m_nextDelay;
	/// <summary>
	/// Set once the tutorial-complete banner has finished growing; the closing step of chapters 6
	/// to 9 waits on it before showing its text. Nothing in this class clears it again.
	/// </summary>
	private bool b_animComplete = false;
	/// <summary>
	/// Set by PauseTimer: blocks taps in Update and freezes the countdowns in chapters 8 and 9 that
	/// check it.
	/// </summary>
	private bool b_isTimerPaused = false;

	/// <summary>
	/// Cleared by PartialTutorial and read through IsFullTutorial.
	/// </summary>
	private bool b_isFullTutorial = true;
	
	/// <summary>
	/// Registers this component as the shared instance; a later Tutorial would replace the
	/// reference.
	/// </summary>
	void Awake()
	{
		s_manager = this;
	}
	
	public static Tutorial Instance
	{
		get{ return s_manager; }
	}
	
	/// <summary>
	/// Prepares everything the display helpers need: resets the quest data, loads every overlay
	/// prefab, finds the UI camera once and works out m_currentResolutionHeight. It runs from
	/// chapter 1 of _DisplayText or from PartialTutorial, and must come before any helper call
	/// because they instantiate the loaded prefabs and place them through m_uiCamera.
	/// </summary>
	void _InitializeTutorial()
	{
		QuestManager.Instance.Reset();

		m_loadedArrow = (GameObject) Resources.Load(ARROW_BLINK, typeof(GameObject));
		m_loadedBlack = (GameObject) Resources.Load(BLACK_BLINK, typeof(GameObject));
		m_loadedGreen = (GameObject) Resources.Load(GREEN_BLINK, typeof(GameObject));
		m_loadedRed = (GameObject) Resources.Load(RED_BLINK, typeof(GameObject));
		m_loadedPurple = (GameObject) Resources.Load(PURPLE_BLINK, typeof(GameObject));
		m_loadedHand = (GameObject) Resources.Load(HAND, typeof(GameObject));
		m_loadedPopup = (GameObject) Resources.Load(POPUP, typeof(GameObject));
		m_loadedUnderstood = (GameObject) Resources.Load(UNDERSTOOD, typeof(GameObject));
		m_loadedPlacement = (GameObject) Resources.Load(UNIT_PLACEMENT, typeof(GameObject));
		m_loadedShade = (GameObject) Resources.Load(SHADE, typeof(GameObject));
		m_loadedText = (GameObject) Resources.Load(TEXT, typeof(GameObject));
		m_loadedExit = (GameObject) Resources.Load(EXIT_BUTTON, typeof(GameObject));
		m_loadedLine = (GameObject) Resources.Load(LINE_GUIDE, typeof(GameObject));
		m_loadedTriangle = (GameObject) Resources.Load(TRIANGLE_GUIDE, typeof(GameObject));
		m_loadedBG = (GameObject) Resources.Load(TUTORIAL_BG, typeof(GameObject));
		m_loadedTutText = (GameObject) Resources.Load(TUTORIAL_TEXT, typeof(GameObject));

		if(m_uiCamera == null)
			m_uiCamera = GameObject.Find("UICamera").camera;

		// The tablet test comes first, so a 6 to 8 inch diagonal gets 50 and only a diagonal above
		// 8 gets 92; every other device, and every platform other than Android and iPhone, keeps
		// 35.
		m_heightToUse = ANDROID_MOBILE_AD_HEIGHT;
		if(IsTablet())
			m_heightToUse = ANDROID_TABLET_AD_HEIGHT;
		else if(IsBigTablet())
			m_heightToUse = ANDROID_BIGTABLET_AD_HEIGHT;

		// Converts the band from 160-dpi units to pixels and then to the share of the screen above
		// it. Example: 35 at 320 dpi is 70 px; on a 1920 px tall screen (1920 - 70) / 1920 ≈
		// 0.964, so the band takes about 0.036 of the viewport height.
		float notchHeight = m_heightToUse * (Screen.dpi/160);
		m_currentResolutionHeight = (Screen.height - notchHeight)/Screen.height;
	}

	/// <summary>
	/// Counts a diagonal of 6 to 8 inches, both ends included, as a tablet; only Android and iPhone
	/// players are measured, all others return false.
	/// </summary>
	bool IsTablet()
	{
		if(Application.platform == RuntimePlatform.Android ||
		   Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// Screen.width is an int but Screen.dpi a float, so this is float division giving
			// inches. Example: 1200 x 1920 at 320 dpi is 3.75 x 6 inches, diagonal about 7.08, a
			// tablet; 1080 x 1920 at 480 dpi gives about 4.59, neither kind.
			float width = Screen.width/Screen.dpi;
			float height = Screen.height/Screen.dpi;
			double diagonal = Mathf.Sqrt(Mathf.Pow(width,2) + Mathf.Pow(height,2));
			if(diagonal >= 6 && diagonal <= 8)
				return true;
			else
				return false;
		}
		return false;
	}

	/// <summary>
	/// Only a diagonal strictly above 8 inches counts; exactly 8 is a tablet in IsTablet. Example:
	/// 1536 x 2048 at 264 dpi is about 5.82 x 7.76 inches, diagonal about 9.7.
	/// </summary>
	bool IsBigTablet()
	{
		if(Application.platform == RuntimePlatform.Android ||
		   Application.platform == RuntimePlatform.IPhonePlayer)
		{
			float width = Screen.width/Screen.dpi;
			float height = Screen.height/Screen.dpi;
			double diagonal = Mathf.Sqrt(Mathf.Pow(width,2) + Mathf.Pow(height,2));
			if(diagonal > 8)
				return true;
			else
				return false;
		}
		return false;
	}

	/// <summary>
	/// Clears the shared reference so Instance returns null once this object is gone.
	/// </summary>
	void OnDestroy()
	{
		s_manager = null;
	}

	// Update is called once per frame
	void Update () {

		// The exit button only exists after _DisplayExit, and it is ticked from here.
		if(m_exitButton != null)
		{
			m_exitButton.UpdateButton(Time.deltaTime);
		}

		// Grows from 0 after each step change and stops growing on the first frame past 0.5.
		if(m_nextDelay < 0.5f)
		{
			m_nextDelay += Time.deltaTime;
		}

		// Runs the current step before taps are read, so a step that changes b_tapToNext this
		// frame already governs the tap check below.
		_DisplayText();

		//USE THIS FOR ALL TUTORIAL TAPS
		if( InputHandler.TouchCount > 0 && b_tapToNext && !b_isTimerPaused)
		{
			// Only the first touch is read. A touch over the EXIT_TUT button, the child that
			// _DisplayExit wires to EndTutorial, is dropped so that pressing exit never also
			// advances a step.
			Button overlapButton = UIManager.Instance.GetButton(InputHandler.GetTouch(0).position);
			
			//if the exit button was hit, ignore tile
			if(overlapButton != null && overlapButton.name == "EXIT_TUT")
			{
				return;
			}
			
			InputHandler.Touch firstTouch = InputHandler.GetTouch(0);
			
			_ProcessTouch1(firstTouch);
		}

	}

	/// <summary>
	/// Advances on release (Ended or Canceled), not on press, and only when at least 0.5 s have
	/// passed since the last step change.
	/// </summary>
	void _ProcessTouch1(InputHandler.Touch touch1)
	{	
		switch(touch1.phase)
		{
		case TouchPhase.Ended :
		case TouchPhase.Canceled :
			if(m_nextDelay >= 0.5f)
			{
				_NextText();
				m_nextDelay = 0;
			}
			break;
		}
	}
	
	/// <summary>
	/// Shows or hides the current message and popup and sets whether taps advance; both objects are
	/// dereferenced without a check, so a message must be on screen.
	/// </summary>
	public void ToggleText(bool b)
	{
		b_tapToNext = b;
		if(b)
		{
			m_textObject.SetActive(true);
			m_popUp.SetActive(true);
		}
		else
		{
			m_textObject.SetActive(false);
			m_popUp.SetActive(false);
		}
	}

	//
	//MESSAGE BLOCK
	//
	void _DisplayText()
	{
		// Runs every frame from Update, and a step is re-entered every frame until m_textState
		// changes, so message steps call _UpdateText, _AdjustPopUp and _DisplayGuide repeatedly;
		// those helpers only create objects while their fields are null, which leaves each later
		// frame to reposition.
		_AnimateBlink();

		switch(m_currentState)
		{
		// Chapter 1 lasts one frame: _NextState moves to chapter 2 and sets m_timer to 5, and the
		// next line then overrides that with 2.5, so the order of these two lines matters.
		case TUTORIAL_STATE.TUTORIAL_1:
			_InitializeTutorial();
			_NextState();
			m_timer = DELAY_TIMER;
			break;
		case TUTORIAL_STATE.TUTORIAL_2:

			#region TUTORIAL 2
			// Chapter 2: odd steps show a message and wait for a tap (b_tapToNext is still true
			// from its initializer), even steps remove it and advance in the same frame.
			switch(m_textState)
			{
			case TUTORIAL_STATE.TUTORIAL_1:
				// The first message also lays a full-screen shade (8 x 8 at the viewport centre)
				// behind it and creates the exit button used by every later chapter.
				_UpdateText("Welcome to the latest version of the \n microbial battle simulator, Immunition!", 4.5f, 1f);
				_AdjustPopUp(0.5f, 0.5f, 0f, 1f);
				_DisplayShade(0.5f, 0.5f, 8f, 8f);
				_DisplayExit();
				break;
			case TUTORIAL_STATE.TUTORIAL_2:
				// Text, shade and popup are destroyed and their fields nulled so the next step's
				// _UpdateText builds fresh objects rather than keeping the old text.
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_shade);
				m_shade = null;
				Destroy(m_popUp);
				m_popUp = null;
				break;
				
			case TUTORIAL_STATE.TUTORIAL_3:
				_UpdateText("Here is where you can select your team. \n For now, we'll try out the body's defenders, \n the White Blood Cells!", 4.5f, 1f);
				_AdjustPopUp(0.5f, 0.85f, 4f, 1f);
				break;
			case TUTORIAL_STATE.TUTORIAL_4:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;

				Destroy(m_popUp);
				m_popUp = null;
				// Switches the scene to map selection; this object keeps running across the
				// change.
				SceneManager.Instance.SetCurrentSceneChild(new MapSelectionSceneTutorial());
				break;

			case TUTORIAL_STATE.TUTORIAL_5:
				_UpdateText("You can also select a map to battle on. \n But we'll start with just the throat.", 4f, 1f);
				_AdjustPopUp(0.5f, 0.25f, 4f, 1f);
				break;
			case TUTORIAL_STATE.TUTORIAL_6:
				// Opens chapter 3 at its step 1 and loads the game scene.
				_NextState();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				SceneManager.Instance.SetCurrentSceneChild(new GameSceneTutorial());
				break;
			}


			#endregion

			break;

		case TUTORIAL_STATE.TUTORIAL_3:
			#region TUTORIAL 3
			// Chapter 3 walks through unit selection; the popup stays on the left at viewport
			// (0.18, 0.45) for the whole chapter.
			switch(m_textState)
			{
			case TUTORIAL_STATE.TUTORIAL_1:
				_UpdateText("It's time to choose \n your units.", 1.75f, 1f);
				_AdjustPopUp(0.18f, 0.45f, 1.8f, 1.25f);
				break;
			case TUTORIAL_STATE.TUTORIAL_2:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;

				Destroy(m_popUp);
				m_popUp = null;
				break;
			case TUTORIAL_STATE.TUTORIAL_3:
				_UpdateText("Tap on the 'i' icon to \n view information \n about each unit.", 1.75f, 1f);
				_AdjustPopUp(0.18f, 0.45f, 1.8f, 1.25f);
				// Guide 1 points a hand and a black blink at the info button, placed relative to
				// InfoButtonPos.
				_DisplayGuide(1);
				break;
			case TUTORIAL_STATE.TUTORIAL_4:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;

				Destroy(m_popUp);
				m_popUp = null;
				// The guide's hand and blink must be destroyed and nulled here; _DisplayGuide does
				// nothing while m_hand is set, so the next guide would never appear otherwise.
				Destroy(m_hand);
				Destroy(m_blink);
				m_hand = null;
				m_blink = null;
				break;
			case TUTORIAL_STATE.TUTORIAL_5:
				_UpdateText("Note that each unit \n costs ATP. \n You have 15 ATP \n to spend on \n unit selection.", 1.75f, 1f);
				_AdjustPopUp(0.18f, 0.45f, 1.8f, 1.25f);
				break;
			case TUTORIAL_STATE.TUTORIAL_6:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				break;
			case TUTORIAL_STATE.TUTORIAL_7:
				_UpdateText("Press the button \n beside the unit name \n to acquire the unit.", 1.75f, 1f);
				_AdjustPopUp(0.18f, 0.45f, 1.8f, 1.25f);
				_DisplayGuide(2);
				UnitSelectManagerTutorial.Instance.AllowSelection();
				break;
			case TUTORIAL_STATE.TUTORIAL_8:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				break;
			case TUTORIAL_STATE.TUTORIAL_9:
				_UpdateText("You'll always want \n at least one attacker \n on your team.", 1.75f, 1f);
				_AdjustPopUp(0.18f, 0.45f, 1.8f, 1.25f);
				break;
			case TUTORIAL_STATE.TUTORIAL_10:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				Destroy(m_hand);
				Destroy(m_blink);
				m_hand = null;
				m_blink = null;
				break;
			case TUTORIAL_STATE.TUTORIAL_11:
				_UpdateText("Please choose just \n one of each unit \n to continue.", 1.75f, 1f);
				_AdjustPopUp(0.18f, 0.45f, 1.8f, 1.25f);
				// Taps are switched off and the step only passes once UnitsReady returns true,
				// checked again on every frame; the next step turns taps back on.
				b_tapToNext = false;
				if(UnitSelectManagerTutorial.Instance.UnitsReady())
				{
					_NextText();
					Destroy(m_textObject);
					m_textObject = null;
					m_text = null;
					Destroy(m_popUp);
					m_popUp = null;
				}
				break;
			case TUTORIAL_STATE.TUTORIAL_12:
				_UpdateText("You can also \n remove units in \n your possession.", 1.75f, 1f);
				_AdjustPopUp(0.18f, 0.45f, 1.8f, 1.25f);
				_DisplayGuide(3);
				b_tapToNext = true;
				break;
			case TUTORIAL_STATE.TUTORIAL_13:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				Destroy(m_hand);
				Destroy(m_blink);
				m_hand = null;
				m_blink = null;
				break;
			case TUTORIAL_STATE.TUTORIAL_14:
				_UpdateText("Once you have \n one of each unit, \n please press \n confirm.", 1.75f, 1f);
				_AdjustPopUp(0.18f, 0.45f, 1.8f, 1.25f);
				_DisplayGuide(4);
				// With taps off, this step waits for an outside call to advance; step 15 then
				// closes the chapter and opens chapter 4.
				b_tapToNext = false;
				break;
			case TUTORIAL_STATE.TUTORIAL_15:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				_NextState();
				break;
			}
		
			#endregion

			break;
		case TUTORIAL_STATE.TUTORIAL_4:
			#region TUTORIAL 4
			// Step 1 clears whatever chapter 3 left, checking the hand and blink because they may
			// already be gone, and advances in the same frame.
			switch(m_textState)
			{
			case TUTORIAL_STATE.TUTORIAL_1:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;

				Destroy(m_popUp);
				m_popUp = null;
				if(m_hand != null)
				{
					Destroy(m_hand);
					m_hand = null;
				}
				if(m_blink != null)
				{
					Destroy(m_blink);
					m_blink = null;
				}
				_NextText();
				break;

			case TUTORIAL_STATE.TUTORIAL_2:
				// Shows the placement picture at viewport (0.5, 0.6) and turns taps on; the tap
				// leads to step 3, which removes it.
				_DisplayPlacement(0.5f, 0.6f, 1.5f, 1.5f);
				b_tapToNext = true;
				break;
			case TUTORIAL_STATE.TUTORIAL_3:
				_NextText();
				InputManagerTutorial.Instance.ToggleInput(true);
				Destroy(m_placement);
				m_placement = null;
				break;

			case TUTORIAL_STATE.TUTORIAL_4:
				// Taps are off, so step 5 is only reached through an outside call; it clears the
				// overlays and opens chapter 5.
				b_tapToNext = false;
				_UpdateText("Place all units, \n and then press \n confirm.", 1.5f, 1f);
				_AdjustPopUp(0.15f, 0.35f, 1.8f, 1f);
				_DisplayGuide(4);
				break;

			case TUTORIAL_STATE.TUTORIAL_5:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				Destroy(m_hand);
				Destroy(m_blink);
				m_hand = null;
				m_blink = null;
				_NextState();
				break;

			}
			
			#endregion

			break;
		case TUTORIAL_STATE.TUTORIAL_5:
			#region TUTORIAL 5
			switch(m_textState)
			{
			case TUTORIAL_STATE.TUTORIAL_1:
				//NEEDED FOR CERTAIN RESOLUTIONS ONLY
				Vector2 tempVector = Vector2.one;
				// Moves the exit holder to 0.11 below the top of the area above the reserved band.
				// Example: with m_currentResolutionHeight 0.964 the holder sits at viewport (1,
				// 0.854).
				tempVector.y = m_currentResolutionHeight - 0.11f;
				Vector2 newVector = m_uiCamera.ViewportToWorldPoint(tempVector);
				m_exit.transform.parent.position = newVector;

				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				if(m_hand != null)
				{
					Destroy(m_hand);
					Destroy(m_blink);
					m_hand = null;
					m_blink = null;
				}
				// Input is switched off and the step never advances itself; it waits for an
				// outside call to _NextText or _SetText.
				InputManagerTutorial.Instance.ToggleInput(false);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_2:
				// The text and taps only come once the HUD transition has ended; the check repeats
				// each frame until then.
				if(!HUDManagerTutorial.Instance.IsTransitionActive)
				{
					_UpdateText("You can attack tiles continuously as long as \n you still have attacks remaining, as seen on \n the upper left corner of the screen.", 4f, 1f);
					_AdjustPopUp(0.5f, 0.8f, 4f, 1f);
					b_tapToNext = true;
				}
				break;
			case TUTORIAL_STATE.TUTORIAL_3:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				InputManagerTutorial.Instance.ToggleInput(true);
				break;

			case TUTORIAL_STATE.TUTORIAL_4:
				b_tapToNext = false;
				_UpdateText("Tap on this tile \n to attack it.", 1.5f, 1f);
				// Tile 44 of player 2's board becomes the tutorial tile; with taps off, the step
				// waits for an outside advance.
				BoardManagerTutorial.Instance.AssignTutorialTile(BoardManagerTutorial.Instance.GetPlayer2Tile(44));
				_AdjustPopUp(0.5f, 0.65f, 1.5f, 1f);
				_DisplayGuide(5);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_5:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				_NextText();
				break;

			case TUTORIAL_STATE.TUTORIAL_6:
				b_tapToNext = true;
				_UpdateText("An enemy has been revealed \n and damage has been dealt. \n Note that on normal games, \n attacks deal no damage on the first turn.", 4f, 1.25f);
				_AdjustPopUp(0.65f, 0.65f, 3.5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(false);
				// Any blink still present is removed, leaving just the hand that guide 5 created.
				if(m_blink != null)
				{
					Destroy(m_blink);
					m_blink = null;
				}
				break;
				
			case TUTORIAL_STATE.TUTORIAL_7:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				InputManagerTutorial.Instance.ToggleInput(true);
				break;

			case TUTORIAL_STATE.TUTORIAL_8:
				b_tapToNext = false;
				_UpdateText("Attack the tile again \n to destroy the enemy unit.", DELAY_TIMER, 1f);
				_AdjustPopUp(0.5f, 0.65f, DELAY_TIMER, 1f);
				break;

			case TUTORIAL_STATE.TUTORIAL_9:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				m_timer = DELAY_TIMER * 2;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_10:
				b_tapToNext = true;
				_UpdateText("Destroying an attacking unit reduces your opponent's \n total attack power. \n You win when your opponent has no attacks remaining!", 5.5f, 1f);
				// Lowers the popup by the band height. Example: 0.7 - (1 - 0.964) ≈ 0.664.
				_AdjustPopUp(0.5f, 0.7f - (1f - m_currentResolutionHeight), 4.75f, 1f);
				// Guide 6 creates only the arrow and is skipped while m_hand is set; this step
				// then destroys the hand, so the arrow appears on the following frame.
				_DisplayGuide(6);
				InputManagerTutorial.Instance.ToggleInput(false);
				if(m_hand != null)
				{
					Destroy(m_hand);
					m_hand = null;
				}
				break;
				
			case TUTORIAL_STATE.TUTORIAL_11:
				_NextText();
				InputManagerTutorial.Instance.ToggleInput(true);
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				// Destroying and nulling the arrow also stops _AnimateBlink from toggling it.
				Destroy(m_arrow);
				m_arrow = null;
				break;

			case TUTORIAL_STATE.TUTORIAL_12:
				b_tapToNext = false;
				_UpdateText("Now try attacking \n this tile.", 1.75f, 1f);
				// The tutorial tile moves to tile 45 for the second attack, again waiting for an
				// outside advance.
				BoardManagerTutorial.Instance.AssignTutorialTile(BoardManagerTutorial.Instance.GetPlayer2Tile(45));
				_AdjustPopUp(0.5f, 0.65f, 1.5f, 1f);
				_DisplayGuide(7);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_13:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				// Steps 13 and 14 run the same clean-up, each clearing the hand and blink only if
				// they are still there, and each presets DELAY_TIMER.
				if(m_hand != null)
				{
					Destroy(m_hand);
					Destroy(m_blink);
					m_hand = null;
					m_blink = null;
				}
				m_timer = DELAY_TIMER;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_14:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				if(m_hand != null)
				{
					Destroy(m_hand);
					Destroy(m_blink);
					m_hand = null;
					m_blink = null;
				}
				m_timer = DELAY_TIMER;	
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_15:
				b_tapToNext = true;
				_UpdateText("Attacking an empty tile simply \n marks the tile as explored", 3f, 1f);
				_AdjustPopUp(0.5f, 0.65f, 3f, 1f);
				InputManagerTutorial.Instance.ToggleInput(false);
				break;

			case TUTORIAL_STATE.TUTORIAL_16:
				// Chapter 5 ends; chapter 6 starts at its step 1 with m_timer 5.
				_NextState();
				Destroy(m_hand);
				m_hand = null;
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				break;
				
			}
			
			#endregion

			break;
		case TUTORIAL_STATE.TUTORIAL_6:
			#region TUTORIAL 6
			switch(m_textState)
			{
			case TUTORIAL_STATE.TUTORIAL_1:
				_UpdateText("Each scout unit you have added to your unit \n selection gives you a scout action, which is \n different for each race.", 4f, 1f);
				_AdjustPopUp(0.45f, 0.35f, 4f, 1f);
				// Guide 8 is an arrow only, so it is placed again on every frame of this step
				// while m_hand stays null.
				_DisplayGuide(8);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_2:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				break;

			case TUTORIAL_STATE.TUTORIAL_3:
				b_tapToNext = false;
				_UpdateText("Click the icon to activate the \n special scout action.", 2.75f, 1f);
				_AdjustPopUp(0.25f, 0.4f, DELAY_TIMER, 1f);
				// The arrow from step 1 goes before guide 9 points a hand and green blink at the
				// scout icon.
				if(m_arrow != null)
				{
					Destroy(m_arrow);
					m_arrow = null;
				}
				_DisplayGuide(9);
				HUDManagerTutorial.Instance.UnlockSpecial();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_4:

				// Clean-up runs only while the guide-9 hand still exists; the step advances in
				// either case.
				if(m_hand != null)
				{
					Destroy(m_hand);
					Destroy(m_blink);
					m_hand = null;
					m_blink = null;
					Destroy(m_textObject);
					m_textObject = null;
					m_text = null;
					Destroy(m_popUp);
					m_popUp = null;
				}
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_5:
				_UpdateText("The White Blood Cell's scout move reveals a large area. \n Tap on this tile to reveal it and \n its surrounding tiles.", 5f, 1f);
				_AdjustPopUp(0.45f, 0.25f, 4.5f, 1f);
				_DisplayGuide(10);
				InputManagerTutorial.Instance.ToggleInput(true);
				// Tile 23 of player 2's board is the target; taps are still off from step 3, so an
				// outside advance is awaited.
				BoardManagerTutorial.Instance.AssignTutorialTile(BoardManagerTutorial.Instance.GetPlayer2Tile(23));
				break;

			case TUTORIAL_STATE.TUTORIAL_6:
				if(m_hand != null)
				{
					Destroy(m_hand);
					Destroy(m_blink);
					m_hand = null;
					m_blink = null;
				}
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_7:
				b_tapToNext = true;
				_UpdateText("Scout moves can be used at any time \n during your round, as long as \n you still have remaining scout moves.", 4f, 1f);
				_AdjustPopUp(0.5f, 0.25f, 3.5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(false);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_8:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				break;

			case TUTORIAL_STATE.TUTORIAL_9:
				b_tapToNext = false;
				//wait until player has no more attacks
				if(UnitManager.Instance.Player1CurrentAttacks >= UnitManager.Instance.GetP1Attacks)
				{
					_NextText();
				}
				_UpdateText("Now use up any remaining attacks and scout moves.", 5f, 0.5f);
				_AdjustPopUp(0.5f, 0.85f, 4.5f, 0.5f);
				InputManagerTutorial.Instance.ToggleInput(true);
				BoardManagerTutorial.Instance.ToggleNext();
				BoardManagerTutorial.Instance.AssignTutorialTile(null);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_10:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				m_timer = DELAY_TIMER;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_11:
				b_tapToNext = true;
				_UpdateText("Once you've used up all your moves, you can end your turn \n by clicking the button at the lower right.", 4.5f, 1f);
				_AdjustPopUp(0.5f, 0.5f, 4.75f, 1f);
				_DisplayGuide(11);
				break;

			case TUTORIAL_STATE.TUTORIAL_12:
				b_tapToNext = false;
				// Presets 1.5 s for step 13, which only starts counting once the banner has
				// finished, and clears every guide overlay.
				m_timer = 1.5f;
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				Destroy(m_hand);
				m_hand = null;
				Destroy(m_blink);
				m_blink = null;
				_NextText();
				break;
			
			case TUTORIAL_STATE.TUTORIAL_13:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				Destroy(m_hand);
				m_hand = null;
				Destroy(m_blink);
				m_blink = null;
				Destroy(m_arrow);
				m_arrow = null;
				// While the banner grows no text is shown; once b_animComplete is set the message
				// appears and taps open 1.5 s later. _AnimateTutorialComplete runs on every frame
				// but changes nothing once both parts are full size.
				if(b_animComplete)
				{
					_UpdateText("Now you're ready to play. \n Try a practice round or play \n against your friends.", 1.5f, 1f);
					_AdjustPopUp(0.5f, 0.475f, 4.75f, 1f);
					m_timer-=Time.deltaTime;
					if(m_timer < 0)
					{
						b_tapToNext = true;
					}
				}
				_AnimateTutorialComplete();
				break;

            case TUTORIAL_STATE.TUTORIAL_14:
                // The tap allowed by step 13 lands here and ends the tutorial.
                EndTutorial();
                break;
			}
			
			#endregion

			break;
		case TUTORIAL_STATE.TUTORIAL_7:
			#region TUTORIAL 7
			switch(m_textState)
			{
			// Entry point for PartialTutorial(0): creates the exit button, lowers it below the
			// band, shows the placement picture and selects unit 3 on every frame until a tap.
			case TUTORIAL_STATE.TUTORIAL_1:
				_DisplayExit();
				//NEEDED FOR CERTAIN RESOLUTIONS ONLY
				Vector2 tempVector = Vector2.one;
				tempVector.y = m_currentResolutionHeight - 0.11f;
				Vector2 newVector = m_uiCamera.ViewportToWorldPoint(tempVector);
				m_exit.transform.parent.position = newVector;

				b_tapToNext = true;
				_DisplayPlacement(0.5f, 0.6f, 1.5f, 1.5f);
				UnitSelectManagerTutorial.Instance.SetUnitToPlace(3);
				break;
			case TUTORIAL_STATE.TUTORIAL_2:
				_NextText();
				Destroy(m_placement);
				m_placement = null;
				break;
				
			case TUTORIAL_STATE.TUTORIAL_3:
				_UpdateText("Single Units are drawn on the board \n by simply tapping on an empty tile.", 3.75f, 0.75f);
				_AdjustPopUp(0.5f, 0.8f, 4.5f, 1f);
				break;

			case TUTORIAL_STATE.TUTORIAL_4:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				Destroy(m_hand);
				m_hand = null;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_5:
				b_tapToNext = false;
				_UpdateText("Select the White Blood Cell's basic unit and place it on the board.", 4.5f, 0.5f);
				_AdjustPopUp(0.5f, 0.8f, 5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(true);
				UnitSelectManagerTutorial.Instance.SetUnitToPlace(0);
				// Guide 12 shows two hands; step 6 destroys both.
				_DisplayGuide(12);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_6:
				Destroy(m_hand);
				m_hand = null;
				Destroy(m_hand2);
				m_hand2 = null;
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_7:
				b_tapToNext = true;
				_UpdateText("Line-shaped units are drawn on the board \n by selecting any 2 or 3 adjacent tiles in a straight line.", 4f, 0.75f);
				_AdjustPopUp(0.5f, 0.8f, 5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(false);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_8:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				m_timer = DELAY_TIMER;
				_NextText();
				break;

			case TUTORIAL_STATE.TUTORIAL_9:
				b_tapToNext = false;
				_UpdateText("Select the White Blood Cell's Scout unit at the bottom.", 4.5f, 0.5f);
				_AdjustPopUp(0.5f, 0.8f, 5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(false);
				UnitSelectManagerTutorial.Instance.AddInstruction();
				UnitSelectManagerTutorial.Instance.SetUnitToPlace(2);
				_DisplayGuide(13);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_10:
				Destroy(m_hand);
				m_hand = null;
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				m_timer = DELAY_TIMER;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_11:
				b_tapToNext = false;
				_UpdateText("Try placing this line-unit horizontally.", 4f, 0.5f);
				_AdjustPopUp(0.5f, 0.8f, 5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(true);
				// Guide 16 draws a hand and a horizontal line; animation 0 then slides the hand
				// right and loops it each frame.
				_DisplayGuide(16);
				_AnimateGuide(0);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_12:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				Destroy(m_hand);
				// Hand and line are nulled so the next step's guide can create its own.
				Destroy(m_guide);
				m_hand = null;
				m_guide = null;
				m_timer = DELAY_TIMER;
				_NextText();
				break;

			case TUTORIAL_STATE.TUTORIAL_13:
				b_tapToNext = false;
				_UpdateText("You can also place it diagonally.", 3.5f, 0.5f);
				_AdjustPopUp(0.5f, 0.85f, 5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(true);
				// Guide 17 turns the line by 60 degrees, and animation 1 moves the hand up and
				// right along it.
				_DisplayGuide(17);
				_AnimateGuide(1);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_14:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				Destroy(m_hand);
				Destroy(m_guide);
				m_hand = null;
				m_guide = null;
				m_timer = DELAY_TIMER;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_15:
				b_tapToNext = true;
				_UpdateText("Great! Let's move on to Three-tile Triangle units \n and Four tile diamond units!", 3.75f, 0.75f);
				_AdjustPopUp(0.5f, 0.8f, 5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(false);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_16:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				_NextText();
				break;

			case TUTORIAL_STATE.TUTORIAL_17:
				b_tapToNext = true;
				_UpdateText("These units are drawn on the board \n by selecting tiles that make up their shape.", 3.5f, 0.75f);
				_AdjustPopUp(0.5f, 0.8f, 5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(false);
				break;

			case TUTORIAL_STATE.TUTORIAL_18:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				m_timer = DELAY_TIMER;
				_NextText();
				break;

			case TUTORIAL_STATE.TUTORIAL_19:
				b_tapToNext = false;
				_UpdateText("Select the White Blood Cell's Tank unit.", 3.75f, 0.5f);
				_AdjustPopUp(0.5f, 0.8f, 5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(false);
				UnitSelectManagerTutorial.Instance.AddInstruction();
				UnitSelectManagerTutorial.Instance.SetUnitToPlace(1);
				_DisplayGuide(14);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_20:
				Destroy(m_hand);
				m_hand = null;
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				m_timer = DELAY_TIMER;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_21:
				b_tapToNext = false;
				_UpdateText("Place it on 3 tiles in a triangular pattern.", 3.75f, 0.5f);
				_AdjustPopUp(0.5f, 0.8f, 5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(true);
				// Guide 19 places a triangle outline and a hand at (0.3, 0.35); animation 4 moves
				// the hand up and then down across the triangle.
				_DisplayGuide(19);
				_AnimateGuide(4);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_22:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				Destroy(m_hand);
				Destroy(m_guide);
				m_hand = null;
				m_guide = null;
				m_timer = DELAY_TIMER;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_23:
				b_tapToNext = false;
				_UpdateText("You can also try an inverted triangle pattern.", 3.75f, 0.5f);
				_AdjustPopUp(0.5f, 0.8f, 5f, 1f);
				InputManagerTutorial.Instance.ToggleInput(true);
				// Guide 18 uses the triangle turned by 300 degrees; animation 3 moves the hand
				// right and then down-left.
				_DisplayGuide(18);
				_AnimateGuide(3);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_24:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				Destroy(m_hand);
				Destroy(m_guide);
				m_hand = null;
				m_guide = null;
				m_timer = 1.5f;
				// Taps are cut and 1.5 s preset so step 25's message only accepts a tap 1.5 s
				// after the banner finishes.
				b_tapToNext = false;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_25:
				if(b_animComplete)
				{
					_UpdateText("Try different placement strategies \n in practice mode!", 2f, 0.75f);
					_AdjustPopUp(0.5f, 0.475f, 4.25f, 0.6f);
					m_timer-=Time.deltaTime;
					if(m_timer < 0)
					{
						b_tapToNext = true;
					}
				}
				_AnimateTutorialComplete();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_26:
				EndTutorial();
				break;
			}
			
			#endregion

			break;
		case TUTORIAL_STATE.TUTORIAL_8:
			#region TUTORIAL 8
			switch(m_textState)
			{
			// Entry point for PartialTutorial(1). Step 1 turns input off, presets 0.5 s and waits
			// for an outside advance; step 2 then counts those 0.5 s down once the HUD transition
			// has ended.
			case TUTORIAL_STATE.TUTORIAL_1:
				b_tapToNext = false;
				InputManagerTutorial.Instance.ToggleInput(false);
				m_timer = 0.5f;

				break;
			case TUTORIAL_STATE.TUTORIAL_2:
				if(!HUDManagerTutorial.Instance.IsTransitionActive)
				{
					m_timer -= Time.deltaTime;
					if(m_timer < 0)
					{
						_NextText();
					}
				}
				break;
			case TUTORIAL_STATE.TUTORIAL_3:
				//NEEDED FOR CERTAIN RESOLUTIONS ONLY
				_DisplayExit();
				// Same exit placement as in chapters 5 and 7: 0.11 below the top of the area above
				// the band.
				Vector2 tempVector = Vector2.one;
				tempVector.y = m_currentResolutionHeight - 0.11f;
				Vector2 newVector = m_uiCamera.ViewportToWorldPoint(tempVector);
				m_exit.transform.parent.position = newVector;
				b_tapToNext = true;
				_UpdateText("This is your enemy's board.", 3.5f, 0.5f);
				_AdjustPopUp(0.5f, 0.8f, 5.25f, 1.4f);
				InputManagerTutorial.Instance.ToggleInput(false);

				break;
				
			case TUTORIAL_STATE.TUTORIAL_4:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				break;
				
			case TUTORIAL_STATE.TUTORIAL_5:
				_UpdateText("Tiles will be revealed once attacked. \n Each attack counts as 1 damage to the enemy!", 4f, 0.75f);
				_AdjustPopUp(0.5f, 0.8f, 4.25f, 0.5f);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_6:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_7:
				_UpdateText("You may need to attack an enemy multiple times \n to completely destroy it.", 4f, 0.75f);
				_AdjustPopUp(0.5f, 0.8f, 4.25f, 0.5f);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_8:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_9:
				_UpdateText("For this tutorial, you will have 15 Attack Points", 4f, 0.5f);
				_AdjustPopUp(0.5f, 0.8f, 4.25f, 0.5f);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_10:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				_NextText();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_11:
				b_tapToNext = false;
				_UpdateText("Try to hit as many enemies as you can.", 3.75f, 0.5f);
				_AdjustPopUp(0.5f, 0.8f, 4.25f, 0.6f);
				InputManagerTutorial.Instance.ToggleInput(true);
				BoardManagerTutorial.Instance.ToggleNext();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_12:
				_NextText();
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				// Presets 1 s for step 13, where taps only open after the countdown, which
				// PauseTimer holds.
				m_timer = 1.0f;
				break;
				
			case TUTORIAL_STATE.TUTORIAL_13:
				_UpdateText("You can no longer attack when you run out of attack points.", 4.5f, 0.5f);
				_AdjustPopUp(0.5f, 0.8f, 4.25f, 0.6f);

				if(!b_isTimerPaused)
				{
					m_timer -= Time.deltaTime;
				}
				if(m_timer < 0)
				{
					b_tapToNext = true;
				}
				break;
				
			case TUTORIAL_STATE.TUTORIAL_14:
				_NextText();
				m_timer = 1.5f;
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				b_tapToNext = false;
				break;

			case TUTORIAL_STATE.TUTORIAL_15:
				if(b_animComplete)
				{
					_UpdateText("Try out your attack strategy \n in practice mode!", 2f, 0.5f);
					_AdjustPopUp(0.5f, 0.475f, 4.25f, 0.6f);
					m_timer-=Time.deltaTime;
					if(m_timer < 0)
					{
						b_tapToNext = true;
					}
				}
				_AnimateTutorialComplete();
				break;

			case TUTORIAL_STATE.TUTORIAL_16:
				EndTutorial();
				// EndTutorial's Destroy calls take effect at the end of the frame, so these lines
				// still run against live fields.
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				break;
				
			}
			
			#endregion

			break;
		case TUTORIAL_STATE.TUTORIAL_9:
			#region TUTORIAL 9
			switch(m_textState)
			{
			case TUTORIAL_STATE.TUTORIAL_1:
				// Entry point for PartialTutorial(2); step 1 only turns input off and waits for an
				// outside advance.
				InputManagerTutorial.Instance.ToggleInput(false);
				break;
				
			case TUTORIAL_STATE.TUTORIAL_2:
				b_tapToNext = false;

				//NEEDED FOR CERTAIN RESOLUTIONS ONLY
				_DisplayExit();
				Vector2 tempVector = Vector2.one;
				tempVector.y = m_currentResolutionHeight - 0.11f;
				Vector2 newVector = m_uiCamera.ViewportToWorldPoint(tempVector);
				m_exit.transform.parent.position = newVector;

				// Counts down the timer preset by PartialTutorial unless paused, then jumps to
				// step 3 and leaves 0.25 s for step 4.
				if(!b_isTimerPaused)
				{
					m_timer -= Time.deltaTime;
				}

				if(m_timer < 0)
				{
					_SetText(TUTORIAL_STATE.TUTORIAL_3);
					m_timer = 0.25f;
				}
				break;
			case TUTORIAL_STATE.TUTORIAL_3:
				// The text and taps only come after the HUD transition ends; the tap leads to step
				// 4.
				if(!HUDManagerTutorial.Instance.IsTransitionActive)
				{
					b_tapToNext = true;
					_UpdateText("Each race has its own scout unit with unique abilities", 4f, 0.5f);
					_AdjustPopUp(0.5f, 0.2f, 4f, 1f);
				}
				break;
			case TUTORIAL_STATE.TUTORIAL_4:
				b_tapToNext = false;
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				// Taps are off while the 0.25 s pause runs, then step 5 starts with DELAY_TIMER
				// preset.
				if(!b_isTimerPaused)
				{
					m_timer -= Time.deltaTime;
				}
				if(m_timer < 0)
				{
					_NextText();
					m_timer = DELAY_TIMER;
				}
				break;
			case TUTORIAL_STATE.TUTORIAL_5:
				b_tapToNext = false;
				_UpdateText("Tap on the scout icon to use a race's scout move.", 4f, 0.5f);
				_AdjustPopUp(0.5f, 0.2f, 4f, 1f);
				_DisplayGuide(9);
				InputManagerTutorial.Instance.ToggleInput(false);
				HUDManagerTutorial.Instance.UnlockSpecial();
				break;
			case TUTORIAL_STATE.TUTORIAL_6:

				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				if(m_hand != null)
				{
					Destroy(m_hand);
					m_hand = null;
					Destroy(m_blink);
					m_blink = null;
				}
				_NextText();

				break;
			case TUTORIAL_STATE.TUTORIAL_7:

				_UpdateText("Tap on the map then drag to determine \n on which area the move will be used.", 3.5f, 0.75f);
				_AdjustPopUp(0.5f, 0.2f, 3.5f, 0.5f);
				// Guide 15 places a hand at (0.3, 0.6) and, when it creates the hand, resets its
				// hold delay; animation 2 loops it right. m_timer is set to 1.25 on every frame of
				// this step, so step 8 always counts down from 1.25.
				_DisplayGuide(15);
				_AnimateGuide(2);
				InputManagerTutorial.Instance.ToggleInput(true);
				m_timer = 1.25f;

				break;
			case TUTORIAL_STATE.TUTORIAL_8:
				Destroy(m_textObject);
				m_textObject = null;
				m_text = null;
				Destroy(m_popUp);
				m_popUp = null;
				if(m_hand != null)
				{
					Destroy(m_hand);
					m_hand = null;
				}
				InputManagerTutorial.Instance.ToggleInput(false);
				// Counts the 1.25 s down unless paused, then presets 1.5 s for the banner step.
				if(!b_isTimerPaused)
				{
					m_timer -= Time.deltaTime;
				}
				if(m_timer < 0)
				{
					m_timer = 1.5f;
					b_tapToNext = false;
					_NextText();
				}
				break;

			case TUTORIAL_STATE.TUTORIAL_9:
				if(b_animComplete)
				{
					_UpdateText("Try out all the other races' scout \n actions in practice mode.", 1.5f, 1f);
					_AdjustPopUp(0.5f, 0.475f, 4.25f, 0.6f);
					m_timer-=Time.deltaTime;
					if(m_timer < 0)
					{
						b_tapToNext = true;
					}
				}
				_AnimateTutorialComplete();
				break;
				
			case TUTORIAL_STATE.TUTORIAL_10:
				EndTutorial();
				break;
			}
			
			#endregion

			break;
		}
	}

	/// <summary>
	/// Removes the tutorial's helper managers, picks the next scene, destroys every overlay and
	/// finally this object. IsFromInfoTutorial chooses the route: when it is false the game manager
	/// restarts the game, or if there is none the mode-select scene loads; when true the game is
	/// reset mid-way if a game manager exists and the title scene loads.
	/// </summary>
	public void EndTutorial()
	{
		if(InputManagerTutorial.Instance != null)
			Destroy(InputManagerTutorial.Instance.gameObject);
		if(BoardManagerTutorial.Instance != null)
			Destroy(BoardManagerTutorial.Instance.gameObject);
		if(HUDManagerTutorial.Instance != null)
			Destroy(HUDManagerTutorial.Instance.gameObject);

        if (!DataManager.Instance.IsFromInfoTutorial)
        {
            if (GameManagerTutorial.Instance != null)
                GameManagerTutorial.Instance.RestartGame();
            else
            {
                SceneManager s = SceneManager.Instance;
                if (s != null)
                {
                    s.SetCurrentSceneChild(new ModeSelectScene());
                }
            }
        }
        else
        {
            if (GameManagerTutorial.Instance != null)
                GameManagerTutorial.Instance.ResetMiddleGame();
            SceneManager s = SceneManager.Instance;
            if (s != null)
            {
                s.SetCurrentSceneChild(new TitleScene());
            }
        }

		
		Destroy(m_shade);
		Destroy(m_hand);
		Destroy(m_hand2);
		Destroy(m_hand3);
		Destroy(m_popUp);
		Destroy(m_blink);
		Destroy(m_arrow);
		Destroy(m_textObject);
		// The exit holder is reached through m_exit, so _DisplayExit must have run first; every
		// path in this class that reaches EndTutorial, the exit button included, creates it
		// before.
		Destroy(m_exit.transform.parent.gameObject);
		Destroy(m_tutText);
		Destroy(m_bg);
        Destroy(m_placement);
        Destroy(m_guide);
		Main.Instance.SoundManager.PlayBGM(GameSoundManager.GameSoundName.MainMenu, 0, true);

		if(BoardFiller.Instance != null)
			Destroy(BoardFiller.Instance.gameObject);
		
		if(UnitSelectManagerTutorial.Instance != null)
			UnitSelectManagerTutorial.Instance.DestroyManager();
        m_exitButton = null;
		Destroy(this.gameObject);
	}
	
	/// <summary>
	/// Advances one step, stopping below SIZE so the counter never leaves the enum, and restarts
	/// the 0.5 s tap lock.
	/// </summary>
	public void _NextText()
	{
		if((int)m_textState + 1 < (int)TUTORIAL_STATE.SIZE)
		{
			m_textState++;
		}
		m_nextDelay = 0;
	}
	
	/// <summary>
	/// Moves to the next chapter and restarts it at step 1 with m_timer 5 and the tap lock reset; a
	/// caller needing another timer value sets it after this call, as chapter 1 does.
	/// </summary>
	public void _NextState()
	{
		if((int)m_currentState + 1 < (int)TUTORIAL_STATE.SIZE)
		{
			m_currentState++;
		}
		
		m_textState = TUTORIAL_STATE.TUTORIAL_1;
		m_timer = 5f;
		m_nextDelay = 0;
	}
	
	/// <summary>
	/// Jumps to any step with no bounds check and restarts the tap lock.
	/// </summary>
	public void _SetText(TUTORIAL_STATE state)
	{
		m_textState = state;
		m_nextDelay = 0;
	}
	
	/// <summary>
	/// Changes the chapter but leaves m_textState as it is, unlike _NextState.
	/// </summary>
	public void _SetState(TUTORIAL_STATE state)
	{
		m_currentState = state;
		m_nextDelay = 0;
	}

	/// <summary>
	/// Both objects must exist; they are hidden, not destroyed, so ShowText brings back the same
	/// message.
	/// </summary>
	public void HideText()
	{
		m_textObject.SetActive(false);
		m_popUp.SetActive(false);
	}
	
	public void ShowText()
	{
		m_textObject.SetActive(true);
		m_popUp.SetActive(true);
	}

	/// <summary>
	/// While paused, Update ignores taps and the countdowns in chapters 8 and 9 that check the flag
	/// stop; the banner steps keep counting.
	/// </summary>
	public void PauseTimer()
	{
		b_isTimerPaused = true;
	}

	public void ResumeTimer()
	{
		b_isTimerPaused = false;
	}

	#region MOCKUPS
	/// <summary>
	/// Builds the exit button once: instantiates the holder at the top-right viewport corner, finds
	/// its EXIT_TUT child and attaches a TapButton whose press plays the click sound and whose
	/// release calls EndTutorial.
	/// </summary>
	void _DisplayExit()
	{
		if(m_exit == null)
		{
			GameObject exit = Instantiate(m_loadedExit) as GameObject;
			m_exit = exit.transform.FindChild("EXIT_TUT").gameObject;

			Vector2 newVector = m_uiCamera.ViewportToWorldPoint(new Vector2(1, 1));
			exit.transform.position = newVector;
			if(m_exit != null)
			{
			
				m_exitButton = m_exit.gameObject.AddComponent<TapButton>();
				if(m_exitButton != null)
				{
					m_exitButton.Initialize();
					m_exitButton.SetStartDelegate(_OnExitButtonTap);
					m_exitButton.SetEndDelegate(_OnExitButtonTapEnd);
				}
			}
		}
	}

	void _OnExitButtonTap()
	{
		// Press only plays the sound and puts the button in its pressed state; the tutorial ends
		// on the end delegate.
		if(m_exitButton != null)
		{
			Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClick, 0.0f);
			m_exitButton.OnPress();
		}
	}

	void _OnExitButtonTapEnd()
	{
		EndTutorial();
	}

	/// <summary>
	/// Builds the message text and popup only while they are missing, and writes the string only
	/// while m_text is null, so to change the message a step must first destroy m_textObject and
	/// null both fields. x and y are the popup's scale and take effect only when the popup is
	/// created.
	/// </summary>
	void _UpdateText(string text, float x, float y)
	{
		if(m_textObject == null)
		{
			m_textObject = Instantiate(m_loadedText) as GameObject;
			if(Main.Instance.CameraAspectRatio >= 1.59f)
			{
				Vector2 scaleVec = m_textObject.transform.localScale;
				scaleVec *= 0.9f;
				m_textObject.transform.localScale = scaleVec;
			}

			// Draws the text on the Popup sorting layer at order 11; once parented it takes the
			// popup's layer ID.
			m_textObject.renderer.sortingLayerName = "Popup";
			m_textObject.renderer.sortingOrder = 11;
		}
		if(m_text == null)
		{
			m_text = m_textObject.GetComponent<TextMesh>();
			m_text.text = text;
			m_text.fontSize = 1;
		}

		if(m_popUp == null)
		{
			m_popUp = Instantiate(m_loadedPopup) as GameObject;
			if(Main.Instance.CameraAspectRatio >= 1.59f)
			{
				Vector2 scaleVec = m_popUp.transform.localScale;
				scaleVec *= 0.9f;
				m_popUp.transform.localScale = scaleVec;
			}
			m_popUp.transform.position = new Vector3(0,0,10f);
			m_popUp.transform.localScale = new Vector3(x, y, 0);
			// Parents the text to the popup and scales it by the inverse of the popup's scale so
			// it keeps one size: for a 4.5 x 1 popup the text gets 0.075/4.5 ≈ 0.0167 by 0.075.
			m_textObject.transform.parent = m_popUp.transform;
			m_textObject.renderer.sortingLayerID = m_popUp.renderer.sortingLayerID;
			m_textObject.transform.localScale = new Vector3(0.075f/x, 0.075f/y, 0f);


		}
	
	}

	/// <summary>
	/// Places the popup at a viewport point on m_uiCamera and sets z to 10; m_popUp must exist, and
	/// every call in this class follows _UpdateText.
	/// </summary>
	void _AdjustPopUp(float x, float y, float scaleX, float scaleY)
	{
		m_popUp.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(x, y));
		m_popUp.transform.position = new Vector3(m_popUp.transform.position.x, m_popUp.transform.position.y, 10f);
	}

	/// <summary>
	/// The shade is created once but moved and rescaled on every call.
	/// </summary>
	void _DisplayShade(float x, float y, float scaleX, float scaleY)
	{
		if(m_shade == null)
		{
			m_shade = Instantiate(m_loadedShade) as GameObject;
			if(Main.Instance.CameraAspectRatio >= 1.59f)
			{
				Vector2 scaleVec = m_shade.transform.localScale;
				scaleVec *= 0.9f;
				m_shade.transform.localScale = scaleVec;
			}
		}

		m_shade.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(x, y));
		m_shade.transform.position = new Vector3(m_shade.transform.position.x, m_shade.transform.position.y, 10f);
		m_shade.transform.localScale = new Vector3(scaleX, scaleY, 0);
	}

	/// <summary>
	/// The placement picture is created once but moved and rescaled on every call.
	/// </summary>
	void _DisplayPlacement(float x, float y, float scaleX, float scaleY)
	{
		if(m_placement == null)
		{
			m_placement = Instantiate(m_loadedPlacement) as GameObject;
			if(Main.Instance.CameraAspectRatio >= 1.59f)
			{
				Vector2 scaleVec = m_placement.transform.localScale;
				scaleVec *= 0.9f;
				m_placement.transform.localScale = scaleVec;
			}
		}
		
		m_placement.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(x, y));
		m_placement.transform.position = new Vector3(m_placement.transform.position.x, m_placement.transform.position.y, 10f);
		m_placement.transform.localScale = new Vector3(scaleX, scaleY, 0);
	}

	/// <summary>
	/// Builds the pointer overlays for guide number level. Nothing happens while m_hand exists, so
	/// the guides with a hand are placed once, on the frame the hand appears, while the arrow-only
	/// levels 6 and 8 are placed on every call. Blinks are black for the info button, red for
	/// remove and green elsewhere; unlisted levels do nothing.
	/// </summary>
	void _DisplayGuide(int level)
	{
		if(m_hand == null)
		{
			switch(level)
			{
			case 1:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
				}
				
				if(m_blink == null)
				{
					m_blink = Instantiate(m_loadedBlack) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_blink.transform.localScale;
						scaleVec *= 0.9f;
						m_blink.transform.localScale = scaleVec;
					}
				}
				// In world units, the hand sits 0.56 right of and 0.41 below the info button, and
				// the blink 0.37 left of it.
				m_hand.transform.position = UnitSelectManagerTutorial.Instance.InfoButtonPos;
				m_hand.transform.position = new Vector3(m_hand.transform.position.x + 0.56f, m_hand.transform.position.y - 0.41f, 0);
				m_blink.transform.position = UnitSelectManagerTutorial.Instance.InfoButtonPos;
				m_blink.transform.position = new Vector3(m_blink.transform.position.x - 0.37f, m_blink.transform.position.y, 0);
				break;
			case 2:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
				}
				
				if(m_blink == null)
				{
					m_blink = Instantiate(m_loadedBlack) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_blink.transform.localScale;
						scaleVec *= 0.9f;
						m_blink.transform.localScale = scaleVec;
					}
				}
				m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.625f, 0.625f));
				m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				m_blink.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.535f, 0.665f));
				m_blink.transform.position = new Vector3(m_blink.transform.position.x, m_blink.transform.position.y, 0);
				break;
			case 3:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
				}
				
				if(m_blink == null)
				{
					m_blink = Instantiate(m_loadedRed) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_blink.transform.localScale;
						scaleVec *= 0.9f;
						m_blink.transform.localScale = scaleVec;
					}
				}
				m_hand.transform.position = UnitSelectManagerTutorial.Instance.RemoveButtonPos;
				m_hand.transform.position = new Vector3(m_hand.transform.position.x + 0.72f, m_hand.transform.position.y - 0.643f, 0);
				m_blink.transform.position = UnitSelectManagerTutorial.Instance.RemoveButtonPos;
				m_blink.transform.position = new Vector3(m_blink.transform.position.x - 0.62f, m_blink.transform.position.y, 0);
				break;
			case 4:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
				}
				
				if(m_blink == null)
				{
					m_blink = Instantiate(m_loadedGreen) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_blink.transform.localScale;
						scaleVec *= 0.9f;
						m_blink.transform.localScale = scaleVec;
					}
				}
				m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.975f, 0.04f));
				m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				m_blink.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.88f, 0.1f));
				m_blink.transform.position = new Vector3(m_blink.transform.position.x, m_blink.transform.position.y, 0);
				break;

			case 5:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
				}
				m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.5f, 0.325f));
				m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0f);
				break;

			case 6:
				if(m_arrow == null)
				{
					m_arrow = Instantiate(m_loadedArrow) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_arrow.transform.localScale;
						scaleVec *= 0.9f;
						m_arrow.transform.localScale = scaleVec;
					}
				}
				// The arrow is lowered by the band height, as the popup is in the same step, and
				// turned 270 degrees about z.
				m_arrow.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.65f, 0.9f - (1f - m_currentResolutionHeight)));
				m_arrow.transform.position = new Vector3(m_arrow.transform.position.x, m_arrow.transform.position.y, 0);
				m_arrow.transform.localScale = new Vector3(2f, 2f, 1f);
				m_arrow.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 270f));
				break;

			case 7:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
				}
				m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.575f, 0.325f));
				m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0f);
				break;

			case 8:
				if(m_arrow == null)
				{
					m_arrow = Instantiate(m_loadedArrow) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_arrow.transform.localScale;
						scaleVec *= 0.9f;
						m_arrow.transform.localScale = scaleVec;
					}
				}
				m_arrow.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.15f, 0.55f));
				m_arrow.transform.position = new Vector3(m_arrow.transform.position.x, m_arrow.transform.position.y, 0);
				m_arrow.transform.localScale = new Vector3(2f, 2f, 1f);
				break;

			case 9:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
				}

				if(m_blink == null)
				{
					m_blink = Instantiate(m_loadedGreen) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_blink.transform.localScale;
						scaleVec *= 0.9f;
						m_blink.transform.localScale = scaleVec;
					}
				}

				// Hand and blink are lowered by the band height, and the blink is turned 180
				// degrees.
				m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.1f, 0.6f - (1f - m_currentResolutionHeight)));
				m_blink.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.125f, 0.65f - (1f - m_currentResolutionHeight)));
				m_blink.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
				m_blink.transform.position = new Vector3(m_blink.transform.position.x, m_blink.transform.position.y, 0);
				m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				break;

			case 10:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
				}
				
				m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.425f, 0.5f));
				m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				break;
				
			case 11:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
				}
				
				if(m_blink == null)
				{
					m_blink = Instantiate(m_loadedGreen) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_blink.transform.localScale;
						scaleVec *= 0.9f;
						m_blink.transform.localScale = scaleVec;
					}
				}
				m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.95f, 0.05f));
				m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				m_blink.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.825f, 0.1f));
				m_blink.transform.position = new Vector3(m_blink.transform.position.x, m_blink.transform.position.y, 0);
				break;
				
			case 12:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
				}
				m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.3f, 0.05f));
				m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				// A second hand goes 0.2 viewport higher than the first, so guide 12 marks two
				// spots.
				if(m_hand2 == null)
				{
					m_hand2 = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand2.transform.localScale = scaleVec;
					}
					m_hand2.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.3f, 0.25f));
					m_hand2.transform.position = new Vector3(m_hand2.transform.position.x, m_hand2.transform.position.y, 0);
				}
				break;
				
			case 13:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.75f, 0.05f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				}
				break;
				
			case 14:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.45f, 0.05f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				}
				break;

			case 15:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.3f, 0.6f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				}
				// Restarts the hold delay used by animation 2 whenever this hand is created.
				m_resetDelay1 = 1f;
				break;

			case 16:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.3f, 0.55f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				}

				if(m_guide == null)
				{
					m_guide = Instantiate(m_loadedLine) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_guide.transform.localScale;
						scaleVec *= 0.9f;
						m_guide.transform.localScale = scaleVec;
					}
					m_guide.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.325f, 0.6125f));
					m_guide.transform.position = new Vector3(m_guide.transform.position.x, m_guide.transform.position.y, 0);
				}
				break;

			case 17:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.45f, 0.55f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				}
				
				if(m_guide == null)
				{
					m_guide = Instantiate(m_loadedLine) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_guide.transform.localScale;
						scaleVec *= 0.9f;
						m_guide.transform.localScale = scaleVec;
					}
					m_guide.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.45f, 0.665f));
					m_guide.transform.position = new Vector3(m_guide.transform.position.x, m_guide.transform.position.y, 0);
					m_guide.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 60f));
				}
				break;

			case 18:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.45f, 0.35f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				}
				
				if(m_guide == null)
				{
					m_guide = Instantiate(m_loadedTriangle) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_guide.transform.localScale;
						scaleVec *= 0.9f;
						m_guide.transform.localScale = scaleVec;
					}
					m_guide.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.475f, 0.39f));
					m_guide.transform.position = new Vector3(m_guide.transform.position.x, m_guide.transform.position.y, 0);
					m_guide.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 300f));
				}
				break;
				
			case 19:
				if(m_hand == null)
				{
					m_hand = Instantiate(m_loadedHand) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_hand.transform.localScale;
						scaleVec *= 0.9f;
						m_hand.transform.localScale = scaleVec;
					}
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.3f, 0.35f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0);
				}
				
				if(m_guide == null)
				{
					m_guide = Instantiate(m_loadedTriangle) as GameObject;
					if(Main.Instance.CameraAspectRatio >= 1.59f)
					{
						Vector2 scaleVec = m_guide.transform.localScale;
						scaleVec *= 0.9f;
						m_guide.transform.localScale = scaleVec;
					}
					m_guide.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.325f, 0.45f));
					m_guide.transform.position = new Vector3(m_guide.transform.position.x, m_guide.transform.position.y, 0);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Two-stage grow-in called every frame: the background widens from x-scale 0 by 5 per second
	/// until it passes 1.5, is clamped there and spawns the title, which widens by 8 per second to
	/// 1.5 and then sets b_animComplete. At 60 fps the background takes about 18 frames and the
	/// title about 12.
	/// </summary>
	void _AnimateTutorialComplete()
	{
		if(m_bg == null)
		{
			m_bg = Instantiate(m_loadedBG) as GameObject;
			if(Main.Instance.CameraAspectRatio >= 1.59f)
			{
				Vector2 scaleVec = m_bg.transform.localScale;
				scaleVec *= 0.9f;
				m_bg.transform.localScale = scaleVec;
			}
			m_bg.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.5f, 0.5f));
			m_bg.transform.position = new Vector3(m_bg.transform.position.x, m_bg.transform.position.y, 0);
			m_bg.transform.localScale = new Vector3(0f, m_bg.transform.localScale.y, 1);
		}
		// The background only grows until the title exists; the title is created on the same frame
		// the background is clamped.
		if(m_bg != null && m_tutText == null)
		{
			if(m_bg.transform.localScale.x < 1.5f)
			{
				m_bg.transform.localScale = new Vector3(m_bg.transform.localScale.x + 5*Time.deltaTime, m_bg.transform.localScale.y, 1);
				if(m_bg.transform.localScale.x > 1.5f)
				{
					m_bg.transform.localScale = new Vector3(1.5f, m_bg.transform.localScale.y, 1);
					if(m_tutText == null)
					{
						m_tutText = Instantiate(m_loadedTutText) as GameObject;
						if(Main.Instance.CameraAspectRatio >= 1.59f)
						{
							Vector2 scaleVec = m_tutText.transform.localScale;
							scaleVec *= 0.9f;
							m_tutText.transform.localScale = scaleVec;
						}
						m_tutText.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.5f, 0.6875f));
						m_tutText.transform.position = new Vector3(m_tutText.transform.position.x, m_tutText.transform.position.y, 0);
						m_tutText.transform.localScale = new Vector3(0f, m_tutText.transform.localScale.y, 1);
					}
					
				}
			}
		}
		if(m_tutText != null)
		{
			if(m_tutText.transform.localScale.x < 1.5f)
			{
				m_tutText.transform.localScale = new Vector3(m_tutText.transform.localScale.x + 8*Time.deltaTime, m_tutText.transform.localScale.y, 1);
				if(m_tutText.transform.localScale.x > 1.5f)
				{
					m_tutText.transform.localScale = new Vector3(1.5f, m_tutText.transform.localScale.y, 1);
					b_animComplete = true;
				}
			}
		}
	}
	/// <summary>
	/// Flips the blink overlay and the arrow between shown and hidden every 0.5 s. Both draw on
	/// m_blinkTimer: when both exist the countdown drops twice per frame, and whichever check takes
	/// it to zero or below flips its own object and resets it. The reset to 0.5 happens the moment
	/// it reaches zero, so the &gt; 0 checks pass on every call.
	/// </summary>
	void _AnimateBlink()
	{
		if(m_blink != null && m_blinkTimer > 0)
		{
			m_blinkTimer -= Time.deltaTime;
			if(m_blinkTimer <= 0)
			{
				m_blinkTimer = 0.5f;
				if(m_blink.gameObject.activeSelf)
				{
					m_blink.gameObject.SetActive(false);
				}
				else
				{
					m_blink.gameObject.SetActive(true);
				}
			}
		}
		if(m_arrow != null && m_blinkTimer > 0)
		{
			m_blinkTimer -= Time.deltaTime;
			if(m_blinkTimer <= 0)
			{
				m_blinkTimer = 0.5f;
				if(m_arrow.gameObject.activeSelf)
				{
					m_arrow.gameObject.SetActive(false);
				}
				else
				{
					m_arrow.gameObject.SetActive(true);
				}
			}
		}
	}

	/// <summary>
	/// Called each frame by the step that shows the matching guide; moves m_hand in world units per
	/// second until its viewport position passes a stop value, holds it for the reset delay, then
	/// snaps it back to its start. m_hand must exist, so each call follows the _DisplayGuide that
	/// creates it.
	/// </summary>
	void _AnimateGuide(int type)
	{
		switch(type)
		{
		// Type 0: right at 2 units per second to viewport x 0.4, then restart at (0.3, 0.55), the
		// point guide 16 uses.
		case 0:
			if(m_uiCamera.WorldToViewportPoint(m_hand.transform.position).x < 0.4f)
			{
				m_hand.transform.position = new Vector3(m_hand.transform.position.x + 2.0f*Time.deltaTime, m_hand.transform.position.y, m_hand.transform.position.z);
			}
			else
			{
				if(m_resetDelay1 > 0)
				{
					m_resetDelay1 -= Time.deltaTime;
				}
				else
				{
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.3f, 0.55f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0f);
					m_resetDelay1 = 1f;
				}	
			}					
			break;
		// Type 1: diagonally up-right at 1 unit per second on each axis to x 0.5, then restart at
		// guide 17's (0.45, 0.55).
		case 1:
			if(m_uiCamera.WorldToViewportPoint(m_hand.transform.position).x < 0.5f)
			{
				m_hand.transform.position = new Vector3(m_hand.transform.position.x + Time.deltaTime, m_hand.transform.position.y + Time.deltaTime, m_hand.transform.position.z);
			}
			else
			{
				if(m_resetDelay2 > 0)
				{
					m_resetDelay2 -= Time.deltaTime;
				}
				else
				{
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.45f, 0.55f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0f);
					m_resetDelay2 = 1f;
				}	
			}
			break;
		// Type 2: right at 2 units per second to x 0.55, then restart at guide 15's (0.3, 0.6).
		case 2:
			if(m_uiCamera.WorldToViewportPoint(m_hand.transform.position).x < 0.55f)
			{
				m_hand.transform.position = new Vector3(m_hand.transform.position.x + 2.0f*Time.deltaTime, m_hand.transform.position.y, m_hand.transform.position.z);
			}
			else
			{
				if(m_resetDelay1 > 0)
				{
					m_resetDelay1 -= Time.deltaTime;
				}
				else
				{
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.3f, 0.6f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0f);
					m_resetDelay1 = 1f;
				}	
			}	
			break;
		// Type 3 traces two sides of the inverted triangle: right while the hand is at or above y
		// 0.35 and left of x 0.5525, then down-left until x is 0.51 or less, then the hold and a
		// restart at (0.4625, 0.35).
		case 3:
			if(m_uiCamera.WorldToViewportPoint(m_hand.transform.position).x < 0.5525f && m_uiCamera.WorldToViewportPoint(m_hand.transform.position).y >= 0.35f)
			{
				m_hand.transform.position = new Vector3(m_hand.transform.position.x + 2.0f*Time.deltaTime, m_hand.transform.position.y, m_hand.transform.position.z);
			}
			else if(m_uiCamera.WorldToViewportPoint(m_hand.transform.position).x > 0.51f)
			{
				m_hand.transform.position = new Vector3(m_hand.transform.position.x - Time.deltaTime, m_hand.transform.position.y - Time.deltaTime, m_hand.transform.position.z);
			}
			else
			{
				if(m_resetDelay1 > 0)
				{
					m_resetDelay1 -= Time.deltaTime;
				}
				else
				{
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.4625f, 0.35f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0f);
					m_resetDelay1 = 1f;
				}
			}
			break;
		// Type 4: up-right until x 0.36, then down-right until x 0.4, then the hold and a restart
		// at guide 19's (0.3, 0.35).
		case 4:
			if(m_uiCamera.WorldToViewportPoint(m_hand.transform.position).x < 0.36f)
			{
				m_hand.transform.position = new Vector3(m_hand.transform.position.x + Time.deltaTime, m_hand.transform.position.y + Time.deltaTime, m_hand.transform.position.z);
			}
			else if(m_uiCamera.WorldToViewportPoint(m_hand.transform.position).x < 0.4f)
			{
				m_hand.transform.position = new Vector3(m_hand.transform.position.x + Time.deltaTime, m_hand.transform.position.y - Time.deltaTime, m_hand.transform.position.z);
			}
			else
			{
				if(m_resetDelay2 > 0)
				{
					m_resetDelay2 -= Time.deltaTime;
				}
				else
				{
					m_hand.transform.position = m_uiCamera.ViewportToWorldPoint(new Vector2(0.3f, 0.35f));
					m_hand.transform.position = new Vector3(m_hand.transform.position.x, m_hand.transform.position.y, 0f);
					m_resetDelay2 = 1f;
				}	
			}		
			break;
		}

	}
	#endregion

	public Tutorial.TUTORIAL_STATE CurrentState
	{
		get { return m_currentState;}
	}

	public Tutorial.TUTORIAL_STATE CurrentText
	{
		get { return m_textState;}
	}

	public bool IsFullTutorial
	{
		get{return b_isFullTutorial;}
	}

	/// <summary>
	/// Starts a single chapter instead of the full run: calls _InitializeTutorial itself, sets
	/// races, map and game scene, adds test units and turns input off. Type 0 opens chapter 7;
	/// types 1 and 2 also fill both boards by stepping the game manager through both setup turns
	/// and then NextTurn, opening chapters 8 and 9. Any other type leaves both state fields
	/// unchanged.
	/// </summary>
	public void PartialTutorial(int type)
	{
		b_isFullTutorial = false;
		// Taps stay off until a step of the chosen chapter turns them on.
		b_tapToNext = false;
		_InitializeTutorial();
		QuestManager.Instance.SetRace(1, QuestManager.RACE.WBC);
		QuestManager.Instance.SetRace(2, QuestManager.RACE.BAC);
		QuestManager.Instance.SetMap(QuestManager.MAP.THROAT);
		SceneManager.Instance.SetCurrentSceneChild(new GameSceneTutorial());
		UnitSelectManagerTutorial.Instance.AddTestUnits();
		InputManagerTutorial.Instance.ToggleInput(false);
		switch(type)
		{
		case 0:
			m_timer = 5;
			m_currentState = TUTORIAL_STATE.TUTORIAL_7;
			m_textState = TUTORIAL_STATE.TUTORIAL_1;
			break;

		case 1:
			m_timer = 1.25f;
			GameManagerTutorial.Instance.SetTurn(GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP);
			BoardFiller.Instance.SetUpPlayerBoard2();
			GameManagerTutorial.Instance.SetTurn(GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP);
			BoardFiller.Instance.SetUpAIBoard();
			GameManagerTutorial.Instance.NextTurn();

			m_currentState = TUTORIAL_STATE.TUTORIAL_8;
			m_textState = TUTORIAL_STATE.TUTORIAL_1;
			break;

		case 2:
			m_timer = 1.25f;
			GameManagerTutorial.Instance.SetTurn(GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP);
			BoardFiller.Instance.SetUpPlayerBoard();
			GameManagerTutorial.Instance.SetTurn(GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP);
			BoardFiller.Instance.SetUpAIBoard();
			GameManagerTutorial.Instance.NextTurn();
			m_textState = TUTORIAL_STATE.TUTORIAL_1;
			m_currentState = TUTORIAL_STATE.TUTORIAL_9;
			break;
		}
	}
}
