/*
 * Builds and runs the tutorial's unit selection screen. _InitializeHUD loads one selection prefab
 * from Resources, finds its child parts by path, places some of them at viewport positions of the
 * UI camera, and attaches TapButton handlers at runtime. Per-race sprite and text tables are
 * indexed by the current player's race, so the same parts are repainted for each player. The back
 * and confirm release handlers read GameManagerTutorial's turn status and UnitManager's per-player
 * lists. From these they decide whether to advance the tutorial, advance the turn or show a
 * warning, and they then set m_state to move the top panel. Tutorial flags such as b_readySkip and
 * Tutorial.IsFullTutorial decide which confirms are accepted.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class UnitSelectManagerTutorial : MonoBehaviour
{
	/// <summary>
	/// Paths starting with "Graphics/" are asset paths; the shorter ones are child paths below the
	/// loaded selection prefab. Per-race arrays follow QuestManager.RACE order (WBC, BAC, VIR, PAR),
	/// because they are indexed by the race cast to int.
	/// </summary>
	private const string UNIT_SELECT_PATH = "Graphics/Menu/UnitSelectv2/UnitSelectv2";
	private const string REMOVE_BUTTON_PATH = "Graphics/Menu/UnitSelectv2/RemoveButton";

	/// <summary>
	/// Each button has a normal and a select sprite. The confirm handlers show the select sprite
	/// while the button is pressed and put the normal sprite back on release.
	/// </summary>
	private const string BACK_BUTTON_NORMAL_PATH = "Graphics/Menu/UnitSelectv2/Images/BackButton";
	private const string BACK_BUTTON_SELECT_PATH = "Graphics/Menu/UnitSelectv2/Images/BackButton2";
	private const string CONFIRM_BUTTON_NORMAL_PATH = "Graphics/Menu/UnitSelectv2/Images/CheckButton";
	private const string CONFIRM_BUTTON_SELECT_PATH = "Graphics/Menu/UnitSelectv2/Images/CheckButton2";
	private const string REMOVE_BUTTON_NORMAL = "Graphics/Menu/UnitSelectv2/Images/RemoveButton";
	private const string REMOVE_BUTTON_SELECT = "Graphics/Menu/UnitSelectv2/Images/RemoveButton2";

	private const string WBC_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/WBC/Highlight";
	private const string BAC_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/Bacteria/Highlight";
	private const string VIR_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/Virus/Highlight";
	private const string PAR_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/Pathogen/Highlight";

	/// <summary>
	/// These are indexed by race cast to int, like the portrait arrays. The normal and select
	/// arrays must keep the same length and the same race order.
	/// </summary>
	private static readonly string[] TOP_GET_BUTTON_NORMAL =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/GetButton",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/GetButton",
		"Graphics/Menu/UnitSelectv2/Images/Virus/GetButton",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/GetButton"
	};
	private static readonly string[] TOP_GET_BUTTON_SELECT =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/GetButton2",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/GetButton2",
		"Graphics/Menu/UnitSelectv2/Images/Virus/GetButton2",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/GetButton2"
	};

	/// <summary>
	/// The unit portraits are the ones the in-game HUD shows (HUDManager's *_IMAGE_SPRITE paths).
	/// </summary>
	private static readonly string[] BASIC_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Tcell",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Listeria",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Parvovirus",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Plasmodium"
	};
	/// <summary>
	/// Index i of the tank, support and scout arrays must hold the same race as index i of
	/// BASIC_IMAGES, because _UpdateUnitImages uses one race index for all four.
	/// </summary>
	private static readonly string[] TANK_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/macrophage",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Legionella",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rotavirus",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/African"
	};
	private static readonly string[] SUPPORT_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Neutrophil",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Aureus",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Piconavirus",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/amoeba"
	};
	private static readonly string[] SCOUT_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Bcell",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Pyogenes",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rubivirus",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Tricht"
	};

	/// <summary>
	/// These are small versions of the portraits above, in the same race order, for the bottom-unit
	/// fields.
	/// </summary>
	private static readonly string[] BASIC_SMALL_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Tcell_small",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Listeria_small",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Parvovirus_small",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Plasmodium_small"
	};
	private static readonly string[] TANK_SMALL_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/macrophage_small",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Legionella_small",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rotavirus_small",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/African_small"
	};
	private static readonly string[] SUPPORT_SMALL_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Neutrophil_small",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Aureus_small",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Piconavirus_small",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/amoeba_small"
	};
	private static readonly string[] SCOUT_SMALL_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Bcell_small",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Pyogenes_small",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rubivirus_small",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Tricht_small"
	};

	/// <summary>
	/// The four arrays must have the same length: _InitializeAllConfirmHexSprites loops over the
	/// basic one for all of them.
	/// </summary>
	private static readonly string[] CONFIRM_BASIC_SPRITE_PATH =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Tcell_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Listeria_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Parvovirus_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Plasmodium_confirm"
	};
	private static readonly string[] CONFIRM_TANK_SPRITE_PATH =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/macrophage_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Legionella_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rotavirus_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/African_confirm"
	};
	private static readonly string[] CONFIRM_SUPPORT_SPRITE_PATH =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Neutrophil_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Aureus_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Piconavirus_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/amoeba_confirm"
	};
	private static readonly string[] CONFIRM_SCOUT_SPRITE_PATH =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Bcell_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Pyogenes_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rubivirus_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Tricht_confirm"
	};

	/// <summary>
	/// The picture of each map shown in the top bar, in QuestManager.MAP order.
	/// </summary>
	private static readonly string[] MAP_SPRITE_PATH =
	{
		"Graphics/Menu/Body/Images/Throat",
		"Graphics/Menu/Body/Images/Stomach",
		"Graphics/Menu/Body/Images/Brain",
		"Graphics/Menu/Body/Images/Heart",
		"Graphics/Menu/Body/Images/Lungs"
	};

	private const string NORMAL_POPUP_PATH = "Popups/NormalPopup";
	private const string SCOUT_POPUP = "Popups/ScoutPopup";
	private const string SPECIAL_POPUP = "Popups/SpecialPopup";
	private const string SPECIAL_UNIT_POPUP = "Popups/SpecialUnitPopup";
	private const string WARNING_POPUP = "Popups/WarningPopup";
	private const string DRAWING_TUT_PATH = "DrawingTutHolder/DrawingTut";

	/// <summary>
	/// Scout popup: the action icon is the in-game scout label (HUDManager's *_SPECIAL_TEXT_SPRITE)
	/// and the action image is the scout's area picture (UnitPopupManager's *_SCOUT_IMAGE).
	/// </summary>
	private const string WBC_SCOUT_ACTION_IMAGE = "Graphics/Menu/InGame/ver4/text_reveal_wbc";
	private const string BAC_SCOUT_ACTION_IMAGE = "Graphics/Menu/InGame/ver4/text_infection_bacteria";
	private const string VIR_SCOUT_ACTION_IMAGE = "Graphics/Menu/InGame/ver4/text_duodamage_virus";
	private const string PAR_SCOUT_ACTION_IMAGE = "Graphics/Menu/InGame/ver4/text_instadeath_parasite";
	private const string WBC_SCOUT_ACTION = "Graphics/Menu/Info/scout_wbc";
	private const string BAC_SCOUT_ACTION = "Graphics/Menu/Info/scout_bacteria";
	private const string VIR_SCOUT_ACTION = "Graphics/Menu/Info/scout_virus";
	private const string PAR_SCOUT_ACTION = "Graphics/Menu/Info/scout_parasite";

	/// <summary>
	/// Special popup: only WBC and BAC supports have an aura icon; the effect pictures are
	/// UnitPopupManager's area and unit effect images.
	/// </summary>
	private const string WBC_SPECIAL_ACTION_IMAGE = "Graphics/Menu/UnitSelectv2/Images/WBC/SpecialAction";
	private const string BAC_SPECIAL_ACTION_IMAGE = "Graphics/Menu/UnitSelectv2/Images/Bacteria/SpecialAction";
	private const string AREA_EFFECT_TEXT_IMAGE = "Graphics/Menu/Info/area_effect";
	private const string UNIT_EFFECT_TEXT_IMAGE = "Graphics/Menu/Info/unit_effect";

	/// <summary>
	/// Effect texts are the same as UnitPopupManager's info texts for the same units.
	/// </summary>
	private const string WBC_SCOUT_EFFECT_TEXT = "Reveals an area of 7 tiles\nin the map";
	private const string BAC_SCOUT_EFFECT_TEXT = "Reveals and deals 1\ndamage to an area of 4\ntiles";
	private const string VIR_SCOUT_EFFECT_TEXT = "Reveals and deals 2\ndamage to an area of 2\ntiles";
	private const string PAR_SCOUT_EFFECT_TEXT = "Reveals and instantly\ndestroys any unit on 1\ntile";
	private const string WBC_SPECIAL_EFFECT_TEXT = "Adds +1 attack aura to\nsurrounding units";
	private const string BAC_SPECIAL_EFFECT_TEXT = "Adds +1 HP aura to\nsurrounding units as\nlife support";
	private const string VIR_SPECIAL_EFFECT_TEXT = "Gains +1 HP per turn\n(maximum of 4 HP)";
	private const string PAR_SPECIAL_EFFECT_TEXT = "Gains +1 HP and + 1 Attack\nper turn (maximum of\n4 HP and 4 attack)";
	/// <summary>
	/// The parasite basic and tank units have their own effect texts, separate from
	/// PAR_SPECIAL_EFFECT_TEXT for the parasite support.
	/// </summary>
	private const string PAR_BASIC_SPECIAL_EFFECT_TEXT = "Gains +1 attack per turn\n(maximum of 4 attack\npoints)";
	private const string PAR_TANK_SPECIAL_EFFECT_TEXT = "Gains +1 HP per turn\n(maximum of 4 HP)";

	/// <summary>
	/// This matches the check in _OnConfirmButtonTapEnd, which opens the warning popup when total
	/// attack points are zero or less during set-up.
	/// </summary>
	private const string WARNING_TEXT = "You need at least one\nattacking unit on\nyour team.";

	/// <summary>
	/// The ATP budget of one selection turn. MOVE_SPEED is the top panel's slide speed per second.
	/// </summary>
	private const int MAX_ATP = 15;
	private const float MOVE_SPEED = 300.0f;

	private static UnitSelectManagerTutorial s_instance = null;
	/// <summary>
	/// This is the static access point to the manager. It returns null until s_instance is
	/// assigned.
	/// </summary>
	public static UnitSelectManagerTutorial Instance
	{
		get { return s_instance; }
	}

	/// <summary>
	/// _InitializeHUD sets this to ACTIVE, and _OnConfirmButtonTap accepts presses only in that
	/// state. The release handlers hand over to MOVETOPPANEL or MOVETOPPANELREWIND once they
	/// finish.
	/// </summary>
	private State m_state;

	private DataManager m_dataManager;
	private GameSoundManager m_soundManager;
	private UIManager m_uiManager;
	private Camera m_uiCamera;
	private Camera m_mainCamera;
	private QuestManager m_questManager;
	private GameManagerTutorial m_gameManager;
	private UnitParam m_unitParam;

	private GameObject m_unitSelectObj;
	private Transform m_topHUDObj;
	private Transform m_botHUDObj;

	/// <summary>
	/// Viewport positions (0..1 across the UI camera) of the parts placed at start-up.
	/// </summary>
	private Vector3 m_topTextBarPos = new Vector3(0.5f, 0.93f, 0.0f);
	private Vector3 m_botHUDPos = new Vector3(0.5f, 0.1f, 0.0f);
	private Vector3 m_backButtonPos = new Vector3(0.12f, 0.1f, 0.0f);
	private Vector3 m_confirmButtonPos = new Vector3(0.88f, 0.1f, 0.0f);
	private Vector3 m_drawingTutPos = new Vector3(0.5f, 0.5f, 0.0f);
	/// <summary>
	/// UI world offset of a placed unit's remove button from the unit.
	/// </summary>
	private Vector3 m_removeButtonOffset = new Vector3(0.5f, 0.5f, 0.0f);

	/// <summary>
	/// Main camera positions over each board; player 2's board lies 55 units along x
	/// (BoardManagerTutorial.P2_BOARD_X_LOC). m_shiftSpeed is the camera slide speed per second.
	/// </summary>
	private Vector3 m_P1Position = new Vector3(11.875f, 20.0f, -6.5f);
	private Vector3 m_P2Position = new Vector3(66.875f, 20.0f, -6.5f);
	private float m_shiftSpeed = 100.0f;
	private bool m_moveCamera;
	private int m_currentCamPos = 1;

	/// <summary>
	/// Local positions of the top panel: shown, and slid up out of view.
	/// </summary>
	private Vector3 m_initializeTopPanelPos = Vector3.zero;
	private Vector3 m_finalTopPanelPos = new Vector3(0.0f, 10.0f, 0.0f);
	private Vector3 m_panelPos;
	/// <summary>
	/// This is set true when player 1's set-up is confirmed. It is set false on a back release in
	/// set-up and on player 2's choosing confirm.
	/// </summary>
	private bool m_bIsPanelHiding;

	/// <summary>
	/// The components are RGB in the 0..1 range. One race color tints both the top text bar and all
	/// four top unit bars.
	/// </summary>
	private Color m_wbcColor = new Color(0.24f, 0.84f, 0.466f);
	private Color m_bacteriaColor = new Color(0.81f, 0.18f, 0.26f);
	private Color m_virusColor = new Color(0.46f, 0.44f, 0.855f);
	private Color m_parasiteColor = new Color(0.87f, 0.54f, 0.13f);

	// top text bar and ATP
	private Transform m_topTextBarObj;
	private SpriteRenderer m_topTextBarRenderer;
	private TextMesh m_topText;
	private Transform m_atpLeftObj;
	private TextMesh m_atpLeftText;
	/// <summary>
	/// _InitializeATPLeft starts this at MAX_ATP. _UpdateATPLeft shows it.
	/// </summary>
	private int m_currentAtpLeft;

	// back and confirm buttons
	private Transform m_backButtonObj;
	private SpriteRenderer m_backButtonRenderer;
	private TapButton m_backButton;
	private Sprite m_backButtonNormalSprite;
	private Sprite m_backButtonSelectSprite;
	private Transform m_confirmButtonObj;
	private SpriteRenderer m_confirmButtonRenderer;
	private TapButton m_confirmButton;
	private Sprite m_confirmButtonNormalSprite;
	private Sprite m_confirmButtonSelectSprite;

	// top unit images, bars and attack texts
	private Sprite[] m_basicImagesSprite;
	private Sprite[] m_tankImagesSprite;
	private Sprite[] m_supportImagesSprite;
	private Sprite[] m_scoutImagesSprite;
	private Transform m_topBasicUnitImageObj;
	private Transform m_topTankUnitImageObj;
	private Transform m_topSupportUnitImageObj;
	private Transform m_topScoutUnitImageObj;
	private SpriteRenderer m_topBasicUnitImageRenderer;
	private SpriteRenderer m_topTankUnitImageRenderer;
	private SpriteRenderer m_topSupportUnitImageRenderer;
	private SpriteRenderer m_topScoutUnitImageRenderer;
	private SpriteRenderer m_topBarBasicRenderer;
	private SpriteRenderer m_topBarTankRenderer;
	private SpriteRenderer m_topBarSupportRenderer;
	private SpriteRenderer m_topBarScoutRenderer;
	private TextMesh m_topAttackBasicText;
	private TextMesh m_topAttackTankText;
	private TextMesh m_topAttackSupportText;
	private TextMesh m_topAttackScoutText;

	// top info buttons
	private Transform m_basicInfoButtonObj;
	private Transform m_tankInfoButtonObj;
	private Transform m_supportInfoButtonObj;
	private Transform m_scoutInfoButtonObj;
	private TapButton m_basicInfoButton;
	private TapButton m_tankInfoButton;
	private TapButton m_supportInfoButton;
	private TapButton m_scoutInfoButton;

	// top get buttons
	private Sprite[] m_topGetButtonNormalSprites;
	private Sprite[] m_topGetButtonSelectSprites;
	private Transform m_topBasicGetButtonObj;
	private Transform m_topTankGetButtonObj;
	private Transform m_topSupportGetButtonObj;
	private Transform m_topScoutGetButtonObj;
	private SpriteRenderer m_topBasicGetButtonRenderer;
	private SpriteRenderer m_topTankGetButtonRenderer;
	private SpriteRenderer m_topSupportGetButtonRenderer;
	private SpriteRenderer m_topScoutGetButtonRenderer;
	private TapButton m_topBasicGetButton;
	private TapButton m_topTankGetButton;
	private TapButton m_topSupportGetButton;
	private TapButton m_topScoutGetButton;
	private TextMesh m_topBasicGetButtonText;
	private TextMesh m_topTankGetButtonText;
	private TextMesh m_topSupportGetButtonText;
	private TextMesh m_topScoutGetButtonText;

	/// <summary>
	/// Units of each type bought this turn (basic, tank, special = support, scout); each type can
	/// be bought once while its count is 0.
	/// </summary>
	private int basic;
	private int tank;
	private int special;
	private int scout;

	// bottom units
	private TextMesh m_totalAttackPoints;
	private int m_basicUnitCount;
	private int m_tankUnitCount;
	private int m_supportUnitCount;
	private int m_scoutUnitCount;
	private Sprite[] m_basicSmallImagesSprite;
	private Sprite[] m_tankSmallImagesSprite;
	private Sprite[] m_supportSmallImagesSprite;
	private Sprite[] m_scoutSmallImagesSprite;
	private Sprite m_removeButtonNormalSprite;
	private Sprite m_removeButtonSelectSprite;
	private Sprite m_wbcHighlightSprite;
	private Sprite m_bacHighlightSprite;
	private Sprite m_virHighlightSprite;
	private Sprite m_parHighlightSprite;

	private Transform m_bottomBasicObj;
	private Transform m_bottomBasicBox;
	private Transform m_bottomBasicImageObj;
	private SpriteRenderer m_bottomBasicImageRenderer;
	private Transform m_bottomBasicHighlight;
	private SpriteRenderer m_bottomBasicHighlightRenderer;
	private TextMesh m_bottomBasicAttackText;
	private TextMesh m_bottomBasicQtyText;
	private Transform m_bottomBasicRemoveButtonObj;
	private SpriteRenderer m_bottomBasicRemoveRenderer;
	private TapButton m_bottomBasicRemoveButton;
	private Transform m_bottomBasicConfirmButtonObj;
	private NormalButton m_bottomBasicConfirmButton;

	private Transform m_bottomTankObj;
	private Transform m_bottomTankBox;
	private Transform m_bottomTankImageObj;
	private SpriteRenderer m_bottomTankImageRenderer;
	private Transform m_bottomTankHighlight;
	private SpriteRenderer m_bottomTankHighlightRenderer;
	private TextMesh m_bottomTankAttackText;
	private TextMesh m_bottomTankQtyText;
	private Transform m_bottomTankRemoveButtonObj;
	private SpriteRenderer m_bottomTankRemoveRenderer;
	private TapButton m_bottomTankRemoveButton;
	private Transform m_bottomTankConfirmButtonObj;
	private NormalButton m_bottomTankConfirmButton;

	private Transform m_bottomSupportObj;
	private Transform m_bottomSupportBox;
	private Transform m_bottomSupportImageObj;
	private SpriteRenderer m_bottomSupportImageRenderer;
	private Transform m_bottomSupportHighlight;
	private SpriteRenderer m_bottomSupportHighlightRenderer;
	private TextMesh m_bottomSupportAttackText;
	private TextMesh m_bottomSupportQtyText;
	private Transform m_bottomSupportRemoveButtonObj;
	private SpriteRenderer m_bottomSupportRemoveRenderer;
	private TapButton m_bottomSupportRemoveButton;
	private Transform m_bottomSupportConfirmButtonObj;
	private NormalButton m_bottomSupportConfirmButton;

	private Transform m_bottomScoutObj;
	private Transform m_bottomScoutBox;
	private Transform m_bottomScoutImageObj;
	private SpriteRenderer m_bottomScoutImageRenderer;
	private Transform m_bottomScoutHighlight;
	private SpriteRenderer m_bottomScoutHighlightRenderer;
	private TextMesh m_bottomScoutAttackText;
	private TextMesh m_bottomScoutQtyText;
	private Transform m_bottomScoutRemoveButtonObj;
	private SpriteRenderer m_bottomScoutRemoveRenderer;
	private TapButton m_bottomScoutRemoveButton;
	private Transform m_bottomScoutConfirmButtonObj;
	private NormalButton m_bottomScoutConfirmButton;

	private Sprite[] m_confirmBasicHexSprites;
	private Sprite[] m_confirmTankHexSprites;
	private Sprite[] m_confirmSupportHexSprites;
	private Sprite[] m_confirmScoutHexSprites;

	// selections
	private CurUnitSelected m_curUnitConfirmSelected;
	private CurUnitSelected m_curUnitPopupSelected;

	// popup hexes and texts
	private Transform m_cell1;
	private Transform m_cell2;
	private Transform m_cell3a;
	private Transform m_cell3b;
	private Transform m_cell4;
	private TextMesh[] m_cell1Texts;
	private TextMesh[] m_cell2Texts;
	private TextMesh[] m_cell3aTexts;
	private TextMesh[] m_cell3bTexts;
	private TextMesh[] m_cell4Texts;
	private Transform m_unitTypeTextObj;
	private TextMesh m_unitTypeText;
	private Transform m_unitNameTextObj;
	private TextMesh m_unitNameText;
	private Transform m_unitAttackTextObj;
	private TextMesh m_unitAttackText;

	// normal popup
	private Transform m_normalPopup;
	private Transform m_normalCloseButtonObj;
	private TapButton m_normalClosebutton;
	private SpriteRenderer m_normalColorBarRenderer;
	private SpriteRenderer m_normalRaceImage;

	// scout popup
	private Sprite m_wbcScoutActionImageSprite;
	private Sprite m_bacScoutActionImageSprite;
	private Sprite m_virScoutActionImageSprite;
	private Sprite m_parScoutActionImageSprite;
	private Sprite m_wbcScoutActionSprite;
	private Sprite m_bacScoutActionSprite;
	private Sprite m_virScoutActionSprite;
	private Sprite m_parScoutActionSprite;
	private Transform m_scoutPopup;
	private Transform m_scoutCloseButtonObj;
	private TapButton m_scoutCloseButton;
	private SpriteRenderer m_scoutColorBarRenderer;
	private SpriteRenderer m_scoutRaceImage;
	private SpriteRenderer m_scoutActionImageRenderer;
	private SpriteRenderer m_scoutActionRenderer;
	private TextMesh m_scoutEffectText;

	// special popup
	private Sprite m_wbcSpecialActionImageSprite;
	private Sprite m_bacSpecialActionImageSprite;
	private Sprite m_unitEffectTextImageSprite;
	private Sprite m_areaEffectTextImageSprite;
	private Transform m_specialPopup;
	private Transform m_specialCloseButtonObj;
	private TapButton m_specialCloseButton;
	private SpriteRenderer m_specialColorBarRenderer;
	private SpriteRenderer m_specialRaceImage;
	private SpriteRenderer m_specialActionImageRenderer;
	private SpriteRenderer m_specialActionRenderer;
	private TextMesh m_effectText;

	// special unit popup
	private Transform m_specialUnitPopup;
	private Transform m_specialUnitCloseButtonObj;
	private TapButton m_specialUnitCloseButton;
	private SpriteRenderer m_specialUnitColorBarRenderer;
	private SpriteRenderer m_specialUnitRaceImage;
	private TextMesh m_specialUnitEffectText;

	// warning popup
	private Transform m_warningPopup;
	private Transform m_warningCloseButtonObj;
	private TapButton m_warningClosebutton;
	private SpriteRenderer m_warningColorBarRenderer;

	// drawing tutorial
	private Transform m_drawingTutObj;
	private Transform m_drawingTutCloseButtonObj;
	private TapButton m_drawingTutCloseButton;
	private bool m_bHasShownTutorial;

	/// <summary>
	/// Remove buttons put beside placed units; each one maps to the unit it removes.
	/// </summary>
	private GameObject m_removeButtonPrefab;
	private List<TapButton> m_removeButtonList = new List<TapButton>();
	private Dictionary<TapButton, GameObject> m_removeButtonDictionary = new Dictionary<TapButton, GameObject>();
	private Button m_curPressedButton;

	/// <summary>
	/// Tutorial controls: selection starts locked until Tutorial calls AllowSelection;
	/// SetUnitToPlace forces which unit may be confirmed; AddInstruction makes confirms advance
	/// the tutorial text; AddTestUnits sets the ready-skip and test flags.
	/// </summary>
	private bool b_lockSelection = true;
	private bool b_forcedUnitActive;
	private CurUnitSelected m_forcedUnit;
	private bool b_addInstruction;
	private bool b_readySkip;
	private bool b_testUnits;

	/// <summary>
	/// Builds the screen at most once, because the prefab is loaded and set up only while
	/// m_unitSelectObj is still null. The helpers then run in a fixed order: the part lookups and
	/// placements come before _UpdateUnitSelectElements, and reparenting comes last.
	/// </summary>
	private void	_InitializeHUD()
	{
		if(m_unitSelectObj == null)
		{
			// Resources.Load returns null for a path it cannot find, and "as GameObject" gives
			// null for the wrong type. Either way the screen stays unbuilt instead of throwing.
			var loadObj = (Resources.Load(UNIT_SELECT_PATH) as UnityEngine.GameObject);
			
			if(loadObj != null)
			{
				m_unitSelectObj = Instantiate(loadObj) as UnityEngine.GameObject;
				if(m_unitSelectObj != null)
				{
					// Aspect ratios up to 1.34 take a 90% scale of the whole prefab. For example,
					// 1024x768 gives 1.333 and shrinks, while a 16:9 screen (1.78) keeps full
					// size.
					if(Main.Instance.CameraAspectRatio <= 1.34f)	// iPads
					{
						Vector3	scale = m_unitSelectObj.transform.localScale;
						scale *= 0.9f;
						m_unitSelectObj.transform.localScale = scale;
					}

					if(m_mainCamera != null)
					{
						// The selection screen always begins with the main camera over player 1's
						// board.
						m_mainCamera.transform.position = m_P1Position;
					}

					_InitializeRemoveTapButton();
					_InitializeTopTextBar();
					_InitializeMapSprites();
					_InitializeTopObj();
					_InitializeBotObj();
					_InitializePopups();

					_InitializeBackButton();
					_InitializeConfirmButton();
					_InitializeATPLeft();
					_InitializeTopUnitImages();
					_InitializeTopInfoButtons();
					_InitializeTopBar();
					_InitializeTopAttackText();
					_InitializeTopGetButton();
					_InitializeTopGetButtonText();
					_InitializeTotalAttackPoints();
					_InitializeBottomUnits();
					_InitializeBottomConfirmButton();

					// This runs only after every lookup above, so the first refresh works with the
					// parts already found.
					_UpdateUnitSelectElements();
					// Setting transform.parent keeps world positions, so the viewport placements
					// made above survive the move under this manager.
					m_unitSelectObj.transform.parent = gameObject.transform;
				}
			}
		}
		// This is set outside the build block. A repeated call, or a call after a failed load,
		// still marks the screen ACTIVE.
		m_state = State.ACTIVE;
	}


	/// <summary>
	/// Loads both back sprites and finds the button under its holder. It moves the holder to the
	/// viewport position and attaches a TapButton wired to the two back handlers. It does nothing
	/// if the prefab was not loaded.
	/// </summary>
	private void	_InitializeBackButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}

		m_backButtonNormalSprite = Resources.Load<Sprite>(BACK_BUTTON_NORMAL_PATH);
		m_backButtonSelectSprite = Resources.Load<Sprite>(BACK_BUTTON_SELECT_PATH);

		m_backButtonObj = m_unitSelectObj.transform.FindChild("BackButtonHolder/BackButton");
		
		if(m_backButtonObj != null)
		{
			// Viewport (0.12, 0.1) is 12% in from the left and 10% up from the bottom. Storing the
			// result in a Vector2 drops z, so the holder sits at z = 0. Moving the holder rather
			// than the button keeps the button's local offset inside it.
			Vector2	worldBackButtonPos = m_uiCamera.ViewportToWorldPoint(m_backButtonPos);
			m_backButtonObj.transform.parent.position = worldBackButtonPos;
			m_backButtonRenderer = m_backButtonObj.GetComponent<SpriteRenderer>();
			// The TapButton is added at runtime, so the prefab carries no button component.
			// Initialize is called before the start and end delegates are set.
			m_backButton = m_backButtonObj.gameObject.AddComponent<TapButton>();
			if(m_backButton != null)
			{
				m_backButton.Initialize();
				m_backButton.SetStartDelegate(_OnBackButtonTap);
				m_backButton.SetEndDelegate(_OnBackButtonTapEnd);
			}
		}
	}
	
	private void	_OnBackButtonTap()
	{
	}
	
	/// <summary>
	/// Resets the screen only in the two set-up phases. It clears the bottom highlights, brings the
	/// selection HUD back, hides the remove buttons, refreshes the totals and bottom images, and
	/// drops the confirm selection.
	/// </summary>
	private void	_OnBackButtonTapEnd()
	{
		if(m_backButtonRenderer != null)
		{
			m_backButtonRenderer.sprite = m_backButtonNormalSprite;
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP || m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP)
		{
			m_bIsPanelHiding = false;
			
			_ResetBottomUnitHighlight();
			ShowUnitSelectionHUD();
			_HideallRemoveButtons();
			_UpdateTotalAttackPoints();
			_UpdateBottomUnitImage();
			m_curUnitConfirmSelected = CurUnitSelected.NONE;
		}
		
		// This is set in every phase, so a back release always starts the rewind of the top panel.
		m_state = State.MOVETOPPANELREWIND;
	}

	
	/// <summary>
	/// Sets up the confirm button the same way as the back button, but at viewport (0.88, 0.1) and
	/// starting hidden. _UpdateConfirmButton shows it later, once the turn allows a confirm.
	/// </summary>
	private void	_InitializeConfirmButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_confirmButtonNormalSprite = Resources.Load<Sprite>(CONFIRM_BUTTON_NORMAL_PATH);
		m_confirmButtonSelectSprite = Resources.Load<Sprite>(CONFIRM_BUTTON_SELECT_PATH);

		m_confirmButtonObj = m_unitSelectObj.transform.FindChild("CheckButtonHolder/CheckButton");
		
		if(m_confirmButtonObj != null)
		{
			Vector2	worldConfirmButtonPos = m_uiCamera.ViewportToWorldPoint(m_confirmButtonPos);
			m_confirmButtonObj.transform.parent.position = worldConfirmButtonPos;
			m_confirmButtonRenderer = m_confirmButtonObj.GetComponent<SpriteRenderer>();
			m_confirmButton = m_confirmButtonObj.gameObject.AddComponent<TapButton>();
			if(m_confirmButton != null)
			{
				m_confirmButton.Initialize();
				m_confirmButton.SetStartDelegate(_OnConfirmButtonTap);
				m_confirmButton.SetEndDelegate(_OnConfirmButtonTapEnd);
				
				_HideConfirmButton();
			}
		}
	}
	
	private void	_ShowConfirmButton()
	{
		if(m_confirmButtonObj != null)
		{
			// Checking activeSelf first skips SetActive when the visibility would not change.
			if(!m_confirmButtonObj.gameObject.activeSelf)
			{
				m_confirmButtonObj.gameObject.SetActive(true);
			}
		}
	}
	
	private void	_HideConfirmButton()
	{
		if(m_confirmButtonObj != null)
		{
			if(m_confirmButtonObj.gameObject.activeSelf)
			{
				m_confirmButtonObj.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// This only ever shows the button; each early return leaves the current visibility as it was.
	/// Choosing phases need at least one entry in that player's Types or Units list, and set-up
	/// phases need the Types list to be empty. For example, player 1 choosing with 0 types and 0
	/// units returns at the first check, while the same phase with 1 type falls through. Any other
	/// turn status also reaches _ShowConfirmButton.
	/// </summary>
	private void	_UpdateConfirmButton()
	{
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_CHOOSING &&
		   UnitManager.Instance.Player1Types.Count <= 0 &&
		   UnitManager.Instance.Player1Units.Count <= 0)
		{
			return;
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_CHOOSING &&
		   UnitManager.Instance.Player2Types.Count <= 0 &&
		   UnitManager.Instance.Player2Units.Count <= 0)
		{
			return;
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP &&
		   UnitManager.Instance.Player1Types.Count > 0)
		{
			return;
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP &&
		   UnitManager.Instance.Player2Types.Count > 0)
		{
			return;
		}
		
		_ShowConfirmButton();
	}
		
	/// <summary>
	/// Gives press feedback only. A tap is ignored unless the button exists, m_state is ACTIVE and
	/// the tutorial is the full one, so a press during a panel slide does nothing. Otherwise it
	/// plays the click, swaps in the select sprite and marks the TapButton pressed.
	/// </summary>
	private void	_OnConfirmButtonTap()
	{
		if(m_confirmButton == null || m_state != State.ACTIVE || !Tutorial.Instance.IsFullTutorial)
		{
			return;
		}
		
		_PlayButtonClickSoundFinal();
		
		if(m_confirmButtonRenderer != null)
		{
			m_confirmButtonRenderer.sprite = m_confirmButtonSelectSprite;
		}

		m_confirmButton.OnPress();
	}
	
	/// <summary>
	/// Acts on release. The phase checks are separate ifs that each read the turn status again, so
	/// after NextTurn changes the status, a later block can match within the same call. Every early
	/// return skips the final MOVETOPPANEL, which leaves the panel where it is.
	/// </summary>
	private void	_OnConfirmButtonTapEnd()
	{
		if(m_confirmButtonRenderer != null)
		{
			m_confirmButtonRenderer.sprite = m_confirmButtonNormalSprite;
		}

		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_CHOOSING)
		{
			// With b_readySkip set, a confirm needs at least one chosen type or unit. Without
			// b_readySkip, UnitsReady() must return true. For example, b_readySkip false with
			// UnitsReady false returns, and b_readySkip true with 0 types and 0 units also
			// returns.
			if((UnitManager.Instance.Player1Types.Count <= 0 && UnitManager.Instance.Player1Units.Count <= 0 && b_readySkip) || (!UnitsReady() && !b_readySkip))
			{
				return;
			}		
			
			// Player 1's choosing confirm moves the tutorial to TUTORIAL_4 and then lets the panel
			// slide. The turn itself does not advance here.
			Tutorial.Instance._SetState(Tutorial.TUTORIAL_STATE.TUTORIAL_4);	
			Tutorial.Instance._SetText(Tutorial.TUTORIAL_STATE.TUTORIAL_1);		
		}

		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_CHOOSING)
		{
			if(UnitManager.Instance.Player2Types.Count <= 0 && UnitManager.Instance.Player2Units.Count <= 0)
			{
				return;
			}
			
			// Player 2's choosing confirm keeps the panel shown and opens the drawing tutorial
			// object.
			m_bIsPanelHiding = false;
			_ShowDrawingTutObj();
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP)
		{
			// Player 1's set-up can finish only once the Types list is empty.
			if(UnitManager.Instance.Player1Types.Count > 0)
			{
				return;
			}
			
			// A team whose total attack is zero or less gets the warning popup instead. Returning
			// here keeps the turn and the panel unchanged.
			if(GetTotalAttackPoints() <= 0)
			{
				_ShowWarningPopup();
				return;
			}

			Tutorial.Instance._SetState(Tutorial.TUTORIAL_STATE.TUTORIAL_5);			
			Tutorial.Instance._SetText(Tutorial.TUTORIAL_STATE.TUTORIAL_1);

			m_bIsPanelHiding = true;
			
			// NextTurn runs before the resets and refreshes that follow, so anything they read
			// from the game manager already reflects the next turn.
			m_gameManager.NextTurn();
			_ResetVariables();
			_ClearAllRemoveButtons();
			_UpdateUnitSelectElements();
			ShowUnitSelectionHUD();
			
			_HideDrawingTutObj();

			// Clears the shown flag for the next player's turn.
			m_bHasShownTutorial = false;
		}
		
		if(m_gameManager.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP)
		{
			if(UnitManager.Instance.Player2Types.Count > 0)
			{
				return;
			}

			// Player 2's set-up confirm uses the same zero-attack rule as player 1's.
			if(GetTotalAttackPoints() <= 0)
			{
				_ShowWarningPopup();
				return;
			}

			// Player 2's set-up confirm removes the drawing tutorial and the remove buttons, then
			// advances the turn. No selection reset follows.
			_HideDrawingTutObj();
			_ClearAllRemoveButtons();
			m_gameManager.NextTurn();
		}
		
		m_state = State.MOVETOPPANEL;
	}

	
	//	//	//	//	//	//	//	//	//	//	//
	
	private void	_InitializeTopObj()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topHUDObj = m_unitSelectObj.transform.FindChild("Top");
	}
	
	private void	_InitializeBotObj()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_botHUDObj = m_unitSelectObj.transform.FindChild("Bottom");
		
		if(m_botHUDObj != null)
		{
			// Viewport (0.5, 0.1) centers the bottom row horizontally, 10% up from the bottom
			// edge.
			Vector2	worldBotPos = m_uiCamera.ViewportToWorldPoint(m_botHUDPos);
			m_botHUDObj.transform.position = worldBotPos;
		}
	}
	
	private void	_InitializeTopTextBar()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topTextBarObj = m_unitSelectObj.transform.FindChild("TopBarHolder/TopBar");

		if(m_topTextBarObj != null)
		{
			// Viewport (0.5, 0.93) puts the holder at the top center. The bar is then colored and
			// its text set for the current turn.
			Vector2	worldTopTextBarPos = m_uiCamera.ViewportToWorldPoint(m_topTextBarPos);
			m_topTextBarObj.transform.parent.position = worldTopTextBarPos;
			m_topTextBarRenderer = m_topTextBarObj.GetComponent<SpriteRenderer>();
			m_topText = m_topTextBarObj.FindChild("Text").GetComponent<TextMesh>();

			if(m_topText != null)
			{
				// The text goes on the Popup layer at order 6. That is the highest order used
				// here, compared with 3 for the ATP and bar texts and 5 for the attack texts.
				m_topText.renderer.sortingLayerName = "Popup";
				m_topText.renderer.sortingOrder = 6;
			}
			
			_UpdateTopTextBar();
			_UpdateTopText();
		}
	}
	
	/// <summary>
	/// Tints the top text bar with the current race's color. A race outside the four cases leaves
	/// the previous color in place.
	/// </summary>
	private void	_UpdateTopTextBar()
	{
		QuestManager.RACE	curRace = _GetCurRace();
		
		switch(curRace)
		{
		case QuestManager.RACE.WBC:			m_topTextBarRenderer.color = m_wbcColor;		break;
		case QuestManager.RACE.BAC:			m_topTextBarRenderer.color = m_bacteriaColor;	break;
		case QuestManager.RACE.VIR:			m_topTextBarRenderer.color = m_virusColor;		break;
		case QuestManager.RACE.PAR:			m_topTextBarRenderer.color = m_parasiteColor;	break;
		default:																			break;
		}
	}
	
	/// <summary>
	/// Builds the banner from the turn status and the player number. For example, PLAYER_2_SET_UP
	/// with GetPlayerTurn() returning 2 gives "PLAYER 2 THIS IS YOUR MAP. PLACE YOUR UNITS NOW".
	/// Any other status keeps the previous text.
	/// </summary>
	private void	_UpdateTopText()
	{
		if(m_topText != null)
		{
			switch(m_gameManager.GetTurnStatus())
			{
			case GameManagerTutorial.TurnStatus.PLAYER_1_CHOOSING:
			case GameManagerTutorial.TurnStatus.PLAYER_2_CHOOSING:
				m_topText.text = "PLAYER " + m_gameManager.GetPlayerTurn() + " SELECT YOUR UNITS";
				break;
				
			case GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP:
			case GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP:
				m_topText.text = "PLAYER " + m_gameManager.GetPlayerTurn() + " THIS IS YOUR MAP. PLACE YOUR UNITS NOW";
				break;
			}
		}
	}
	
	/// <summary>
	/// Shows the selected map's picture in the top bar, so each player sees which map is being
	/// set up.
	/// </summary>
	private void	_InitializeMapSprites()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	mapObj = m_unitSelectObj.transform.FindChild("TopBarHolder/Map");
		
		if(mapObj != null)
		{
			// Map is cast to int to index MAP_SPRITE_PATH, so every enum value needs an entry at
			// the same position.
			mapObj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(MAP_SPRITE_PATH[(int)m_questManager.Map]);
		}
	}
	
	/// <summary>
	/// The ATP budget is reset to MAX_ATP only when the ATP text object is found under the prefab.
	/// </summary>
	private void	_InitializeATPLeft()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_atpLeftObj = m_unitSelectObj.transform.FindChild("Top/ATPLeft/Text");

		if(m_atpLeftObj != null)
		{
			m_currentAtpLeft = MAX_ATP;
			m_atpLeftObj.renderer.sortingLayerName = "Popup";
			m_atpLeftObj.renderer.sortingOrder = 3;

			m_atpLeftText = m_atpLeftObj.GetComponent<TextMesh>();
		
			if(m_atpLeftText != null)
			{
				_UpdateATPLeft();
			}
		}
	}
	
	private void	_UpdateATPLeft()
	{
		if(m_atpLeftText != null)
		{
			// The format "0 0" writes two digit places with a literal space between them. For
			// example, 15 shows as "1 5" and 7 as "0 7".
			m_atpLeftText.text = m_currentAtpLeft.ToString("0 0");
		}
	}
	
	/// <summary>
	/// Sizes each sprite array from its path array and fills it by index. A missing asset leaves a
	/// null entry rather than failing the load.
	/// </summary>
	private void _LoadAllUnitImageSprites()
	{
		m_basicImagesSprite = new Sprite[BASIC_IMAGES.Length];
		m_tankImagesSprite = new Sprite[TANK_IMAGES.Length];
		m_supportImagesSprite = new Sprite[SUPPORT_IMAGES.Length];
		m_scoutImagesSprite = new Sprite[SCOUT_IMAGES.Length];
		
		for(int i = 0; i < m_basicImagesSprite.Length; ++i)
		{
			m_basicImagesSprite[i] = Resources.Load<Sprite>(BASIC_IMAGES[i]);
		}
		
		for(int i = 0; i < m_tankImagesSprite.Length; ++i)
		{
			m_tankImagesSprite[i] = Resources.Load<Sprite>(TANK_IMAGES[i]);
		}
		
		for(int i = 0; i < m_supportImagesSprite.Length; ++i)
		{
			m_supportImagesSprite[i] = Resources.Load<Sprite>(SUPPORT_IMAGES[i]);
		}
		
		for(int i = 0; i < m_scoutImagesSprite.Length; ++i)
		{
			m_scoutImagesSprite[i] = Resources.Load<Sprite>(SCOUT_IMAGES[i]);
		}
	}
	
	/// <summary>
	/// The sprites load before the renderers are found, because _UpdateUnitImages indexes these
	/// arrays as soon as the lookups finish.
	/// </summary>
	private void _InitializeTopUnitImages()
	{
		_LoadAllUnitImageSprites();
		
		_InitializeTopBasicUnitImage();
		_InitializeTopTankUnitImage();
		_InitializeTopSupportUnitImage();
		_InitializeTopScoutUnitImage();
		
		_UpdateUnitImages();
	}
	
	/// <summary>
	/// Shows the current player's race in all four top slots. For example, player 2 with P2Race VIR
	/// (index 2) gets Parvovirus, Rotavirus, Piconavirus and Rubivirus. A turn number other than 1
	/// or 2 changes nothing, and null renderers are skipped.
	/// </summary>
	private void	_UpdateUnitImages()
	{
		if(m_gameManager.GetPlayerTurn() == 1)
		{
			if(m_topBasicUnitImageRenderer != null)
			{
				m_topBasicUnitImageRenderer.sprite = m_basicImagesSprite[(int)m_questManager.P1Race];
			}
			
			if(m_topTankUnitImageRenderer != null)
			{
				m_topTankUnitImageRenderer.sprite = m_tankImagesSprite[(int)m_questManager.P1Race];
			}
			
			if(m_topSupportUnitImageRenderer != null)
			{
				m_topSupportUnitImageRenderer.sprite = m_supportImagesSprite[(int)m_questManager.P1Race];
			}
			
			if(m_topScoutUnitImageRenderer != null)
			{
				m_topScoutUnitImageRenderer.sprite = m_scoutImagesSprite[(int)m_questManager.P1Race];
			}	
		}
		else if(m_gameManager.GetPlayerTurn() == 2)
		{
			if(m_topBasicUnitImageRenderer != null)
			{
				m_topBasicUnitImageRenderer.sprite = m_basicImagesSprite[(int)m_questManager.P2Race];
			}
			
			if(m_topTankUnitImageRenderer != null)
			{
				m_topTankUnitImageRenderer.sprite = m_tankImagesSprite[(int)m_questManager.P2Race];
			}
			
			if(m_topSupportUnitImageRenderer != null)
			{
				m_topSupportUnitImageRenderer.sprite = m_supportImagesSprite[(int)m_questManager.P2Race];
			}
			
			if(m_topScoutUnitImageRenderer != null)
			{
				m_topScoutUnitImageRenderer.sprite = m_scoutImagesSprite[(int)m_questManager.P2Race];
			}
		}
	}
	
	/// <summary>
	/// Leaves the renderer null when the child is missing. _UpdateUnitImages checks for that before
	/// assigning a sprite.
	/// </summary>
	private void	_InitializeTopBasicUnitImage()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topBasicUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Basic/Image");
		
		if(m_topBasicUnitImageObj != null)
		{
			m_topBasicUnitImageRenderer = m_topBasicUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void	_InitializeTopTankUnitImage()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topTankUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Tank/Image");
		
		if(m_topTankUnitImageObj != null)
		{
			m_topTankUnitImageRenderer = m_topTankUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void	_InitializeTopSupportUnitImage()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topSupportUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Support/Image");
		
		if(m_topSupportUnitImageObj != null)
		{
			m_topSupportUnitImageRenderer = m_topSupportUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void	_InitializeTopScoutUnitImage()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_topScoutUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Scout/Image");
		
		if(m_topScoutUnitImageObj != null)
		{
			m_topScoutUnitImageRenderer = m_topScoutUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	//	//	//	//	//	//	//	//	//	//	//
	
	private void	_InitializeTopBar()
	{
		// Scout runs last because _InitializeTopBarScoutTexts calls _UpdateTopBarColor, which
		// colors all four bars. The other three renderers have to be found before that call.
		_InitializeTopBarBasicTexts();
		_InitializeTopBarTankTexts();
		_InitializeTopBarSupportTexts();
		_InitializeTopBarScoutTexts();
	}
	
	/// <summary>
	/// Finds the basic bar, keeps its renderer for coloring, and moves the bar's Text child to the
	/// Popup layer at order 3.
	/// </summary>
	private void	_InitializeTopBarBasicTexts()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	topBarObj = m_unitSelectObj.transform.FindChild("Top/Basic/Bar");
		
		if(topBarObj != null)
		{
			m_topBarBasicRenderer = topBarObj.GetComponent<SpriteRenderer>();
			
			Transform	textObj = topBarObj.FindChild("Text");
			
			if(textObj != null)
			{
				textObj.renderer.sortingLayerName = "Popup";
				textObj.renderer.sortingOrder = 3;
			}
		}
	}
	
	private void	_InitializeTopBarTankTexts()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	topBarObj = m_unitSelectObj.transform.FindChild("Top/Tank/Bar");
		
		if(topBarObj != null)
		{
			m_topBarTankRenderer = topBarObj.GetComponent<SpriteRenderer>();
			
			Transform	textObj = topBarObj.FindChild("Text");
			
			if(textObj != null)
			{
				textObj.renderer.sortingLayerName = "Popup";
				textObj.renderer.sortingOrder = 3;
			}
		}
	}
	
	private void	_InitializeTopBarSupportTexts()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	topBarObj = m_unitSelectObj.transform.FindChild("Top/Support/Bar");
		
		if(topBarObj != null)
		{
			m_topBarSupportRenderer = topBarObj.GetComponent<SpriteRenderer>();
			
			Transform	textObj = topBarObj.FindChild("Text");
			
			if(textObj != null)
			{
				textObj.renderer.sortingLayerName = "Popup";
				textObj.renderer.sortingOrder = 3;
			}
		}
	}
	
	private void	_InitializeTopBarScoutTexts()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	topBarObj = m_unitSelectObj.transform.FindChild("Top/Scout/Bar");
		
		if(topBarObj != null)
		{
			m_topBarScoutRenderer = topBarObj.GetComponent<SpriteRenderer>();
			
			Transform	textObj = topBarObj.FindChild("Text");
			
			if(textObj != null)
			{
				textObj.renderer.sortingLayerName = "Popup";
				textObj.renderer.sortingOrder = 3;
			}
			
			// Coloring happens here rather than in each bar's method, after all four renderers
			// have been looked up.
			_UpdateTopBarColor();
		}
	}

	/// <summary>
	/// The color starts as white, so a race outside the four cases gives white bars. Each renderer
	/// that was not found is skipped.
	/// </summary>
	private void	_UpdateTopBarColor()
	{
		Color	topColor = Color.white;
		QuestManager.RACE	curRace = _GetCurRace();
		
		switch(curRace)
		{
		case QuestManager.RACE.WBC:			topColor = m_wbcColor;			break;
		case QuestManager.RACE.BAC:			topColor = m_bacteriaColor;		break;
		case QuestManager.RACE.VIR:			topColor = m_virusColor;		break;
		case QuestManager.RACE.PAR:			topColor = m_parasiteColor;		break;
		default:																break;
		}
		
		if(m_topBarBasicRenderer != null)
		{
			m_topBarBasicRenderer.color = topColor;
		}
		
		if(m_topBarTankRenderer != null)
		{
			m_topBarTankRenderer.color = topColor;
		}
		
		if(m_topBarSupportRenderer != null)
		{
			m_topBarSupportRenderer.color = topColor;
		}
		
		if(m_topBarScoutRenderer != null)
		{
			m_topBarScoutRenderer.color = topColor;
		}
	}
	
	/// <summary>
	/// Finds the attack text of each of the four slots and puts it on the Popup layer at order 5,
	/// above the order 3 bar texts. It then fills the values for the current race.
	/// </summary>
	private void	_InitializeTopAttackText()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		Transform	topAttackObj = m_unitSelectObj.transform.FindChild("Top/Basic/AttackFrame/Text");
		
		if(topAttackObj != null)
		{
			topAttackObj.renderer.sortingLayerName = "Popup";
			topAttackObj.renderer.sortingOrder = 5;
			m_topAttackBasicText = topAttackObj.GetComponent<TextMesh>();
		}
		
		topAttackObj = m_unitSelectObj.transform.FindChild("Top/Tank/AttackFrame/Text");
		
		if(topAttackObj != null)
		{
			topAttackObj.renderer.sortingLayerName = "Popup";
			topAttackObj.renderer.sortingOrder = 5;
			m_topAttackTankText = topAttackObj.GetComponent<TextMesh>();
		}
		
		topAttackObj = m_unitSelectObj.transform.FindChild("Top/Support/AttackFrame/Text");
		
		if(topAttackObj != null)
		{
			topAttackObj.renderer.sortingLayerName = "Popup";
			topAttackObj.renderer.sortingOrder = 5;
			m_topAttackSupportText = topAttackObj.GetComponent<TextMesh>();
		}
		
		topAttackObj = m_unitSelectObj.transform.FindChild("Top/Scout/AttackFrame/Text");
		
		if(topAttackObj != null)
		{
			topAttackObj.renderer.sortingLayerName = "Popup";
			topAttackObj.renderer.sortingOrder = 5;
			m_topAttackScoutText = topAttackObj.GetComponent<TextMesh>();
		}
		
		_UpdateTopAttackText();
	}
	
	/// <summary>
	/// Reads each slot's attack from UnitParam.Attacks, indexed by the UnitManager unit type cast
	/// to int. The four types per race follow the portrait arrays' order of basic, tank, support
	/// and scout. For example, a WBC player sees the WBC_TCELL attack in the basic slot. An
	/// unlisted race leaves the texts unchanged.
	/// </summary>
	private void	_UpdateTopAttackText()
	{
		QuestManager.RACE	curRace = _GetCurRace();
		
		switch(curRace)
		{
		case QuestManager.RACE.WBC:
			if(m_topAttackBasicText != null)		{	m_topAttackBasicText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.WBC_TCELL].ToString();			}
			if(m_topAttackTankText != null)			{	m_topAttackTankText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.WBC_MACRO].ToString();				}
			if(m_topAttackSupportText != null)		{	m_topAttackSupportText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.WBC_NETRO].ToString();		}
			if(m_topAttackScoutText != null)		{	m_topAttackScoutText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.WBC_BCELL].ToString();			}
			break;
			
		case QuestManager.RACE.BAC:
			if(m_topAttackBasicText != null)		{	m_topAttackBasicText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.BAC_LISTE].ToString();			}
			if(m_topAttackTankText != null)			{	m_topAttackTankText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.BAC_LEGIO].ToString();				}
			if(m_topAttackSupportText != null)		{	m_topAttackSupportText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.BAC_STAUR].ToString();		}
			if(m_topAttackScoutText != null)		{	m_topAttackScoutText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.BAC_STPYO].ToString();			}
			break;
			
		case QuestManager.RACE.VIR:
			if(m_topAttackBasicText != null)		{	m_topAttackBasicText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.VIR_PARVO].ToString();			}
			if(m_topAttackTankText != null)			{	m_topAttackTankText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.VIR_ROTAV].ToString();				}
			if(m_topAttackSupportText != null)		{	m_topAttackSupportText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.VIR_PICOR].ToString();		}
			if(m_topAttackScoutText != null)		{	m_topAttackScoutText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.VIR_RUBIV].ToString();			}
			break;
			
		case QuestManager.RACE.PAR:
			if(m_topAttackBasicText != null)		{	m_topAttackBasicText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.PAR_PLASM].ToString();			}
			if(m_topAttackTankText != null)			{	m_topAttackTankText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.PAR_AFTRY].ToString();				}
			if(m_topAttackSupportText != null)		{	m_topAttackSupportText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.PAR_AMOEB].ToString();		}
			if(m_topAttackScoutText != null)		{	m_topAttackScoutText.text = m_unitParam.Attacks[(int)UnitManager.UNIT_TYPE.PAR_TRICH].ToString();			}
			break;
			
		default:																										break;
		}
	}
	
	//	//	//	//	//	//	//	//	//	//	//
	
	private void	_InitializeTopInfoButtons()
	{
		// Each info button gets its own TapButton and handlers, so the four slots open their info
		// separately.
		_InitializeBasicInfoButton();
		_InitializeTankInfoButton();
		_InitializeSupportInfoButton();
		_InitializeScoutInfoButton();
	}
	
	/// <summary>
	/// Attaches a TapButton to the basic slot's info button and wires its start and end handlers.
	/// Nothing is attached when the prefab or the child is missing.
	/// </summary>
	private void	_InitializeBasicInfoButton()
	{
		if(m_unitSelectObj == null)
		{
			return;
		}
		
		m_basicInfoButtonObj = m_unitSelectObj.transform.FindChild("Top/Basic/InfoButton");
		
		if(m_basicInfoButtonObj != null)
		{
			m_basicInfoButton = m_basicInfoButtonObj.gameObject.AddComponent<TapButton>();
			
			if(m_basicInfoButton != null)
			{
				m_basicInfoButton.Initialize();
				m_basicInfoButton.SetStartDelegate(_OnBasicInfoButtonTap);
				m_basicInfoButton.SetEndDelegate(_OnBasicInfoButtonTapEnd);
			}
		}
	}
}
