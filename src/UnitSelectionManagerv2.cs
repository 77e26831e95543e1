/*
 * Builds and runs the unit selection HUD from one prefab instance: _InitializeHUD instantiates it
 * once, then a fixed chain of _Initialize helpers looks up child objects by path, places some of
 * them through the UI camera, loads per-race sprites from Resources and attaches TapButton
 * handlers. Each tap-start handler acts only while m_state is ACTIVE; it plays a click, swaps in
 * the pressed sprite and calls OnPress. The matching tap-end handler restores the sprite and acts
 * on GameManager's turn status, reading and changing UnitManager's player lists and calling
 * NextTurn. The back and confirm end handlers then move m_state away from ACTIVE, so further taps
 * are ignored until it is ACTIVE again.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

/// <summary>
/// Unit selection manager.
/// Selects units for game.
/// </summary>
public partial class UnitSelectionManagerv2 : MonoBehaviour 
{
	/// <summary>
	/// Strings starting with "Graphics/" are asset paths; the other paths are children of the unit
	/// selection prefab. The per-race tables are in QuestManager.RACE order (WBC, BAC, VIR, PAR),
	/// since the race value indexes them.
	/// </summary>
	private const string UNIT_SELECT_PATH = "Graphics/Menu/UnitSelectv2/UnitSelectv2";
	/// <summary>
	/// Asset path of the remove-button prefab, kept apart from the child paths because it is loaded
	/// rather than looked up in the instantiated HUD.
	/// </summary>
	private const string REMOVE_BUTTON_PATH = "Graphics/Menu/UnitSelectv2/RemoveButton";

	/// <summary>
	/// Each player's ATP budget, the same 15 as UnitManager's weight limit.
	/// </summary>
	private const int MAX_ATP = 15;
	/// <summary>
	/// Top panel slide speed in units per second, as in UnitSelectManagerTutorial.
	/// </summary>
	private const float MOVE_SPEED = 300.0f;

	/// <summary>
	/// Each button has a normal and a pressed image; the tap-start handler shows the pressed ("2")
	/// sprite and the tap-end handler puts the normal one back.
	/// </summary>
	private const string BACK_BUTTON_NORMAL_PATH = "Graphics/Menu/UnitSelectv2/Images/BackButton";
	private const string BACK_BUTTON_SELECT_PATH = "Graphics/Menu/UnitSelectv2/Images/BackButton2";
	private const string CONFIRM_BUTTON_NORMAL_PATH = "Graphics/Menu/UnitSelectv2/Images/CheckButton";
	private const string CONFIRM_BUTTON_SELECT_PATH = "Graphics/Menu/UnitSelectv2/Images/CheckButton2";
	private const string REMOVE_BUTTON_NORMAL = "Graphics/Menu/UnitSelectv2/Images/RemoveButton";
	private const string REMOVE_BUTTON_SELECT = "Graphics/Menu/UnitSelectv2/Images/RemoveButton2";

	/// <summary>
	/// One highlight sprite per race, held as four separate paths rather than a race-indexed table.
	/// </summary>
	private const string WBC_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/WBC/Highlight";
	private const string BAC_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/Bacteria/Highlight";
	private const string VIR_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/Virus/Highlight";
	private const string PAR_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/Pathogen/Highlight";

	/// <summary>
	/// Normal images of the top "get" buttons, one per race; TOP_GET_BUTTON_SELECT holds the
	/// pressed image at the same index.
	/// </summary>
	private static readonly string[] TOP_GET_BUTTON_NORMAL =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/GetButton",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/GetButton",
		"Graphics/Menu/UnitSelectv2/Images/Virus/GetButton",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/GetButton",
	};
	/// <summary>
	/// Pressed counterparts of TOP_GET_BUTTON_NORMAL, kept at the same indices so that one race
	/// value picks both images.
	/// </summary>
	private static readonly string[] TOP_GET_BUTTON_SELECT =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/GetButton2",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/GetButton2",
		"Graphics/Menu/UnitSelectv2/Images/Virus/GetButton2",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/GetButton2",
	};

	/// <summary>
	/// The unit images are HUDManager's; the small and confirm variants sit beside them.
	/// </summary>
	private static readonly string[] BASIC_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Tcell",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Listeria",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Parvovirus",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Plasmodium",
	};
	/// <summary>
	/// _LoadAllUnitImageSprites sizes each sprite array from the length of its path table, and
	/// _UpdateUnitImages indexes that array with (int)race, so every unit table needs exactly one
	/// entry per race, four in all.
	/// </summary>
	private static readonly string[] TANK_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/macrophage",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Legionella",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rotavirus",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/African",
	};
	/// <summary>
	/// Support unit image per race, loaded into m_supportImagesSprite at the same index.
	/// </summary>
	private static readonly string[] SUPPORT_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Neutrophil",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Aureus",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Piconavirus",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/amoeba",
	};
	/// <summary>
	/// Scout unit image per race, loaded into m_scoutImagesSprite at the same index.
	/// </summary>
	private static readonly string[] SCOUT_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Bcell",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Pyogenes",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rubivirus",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Tricht",
	};

	/// <summary>
	/// Smaller versions of the unit images, in the same per-race order, for the bottom panel slots.
	/// </summary>
	private static readonly string[] BASIC_SMALL_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Tcell_small",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Listeria_small",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Parvovirus_small",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Plasmodium_small",
	};
	/// <summary>
	/// Small tank images per race, matching TANK_IMAGES entry for entry.
	/// </summary>
	private static readonly string[] TANK_SMALL_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/macrophage_small",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Legionella_small",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rotavirus_small",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/African_small",
	};
	/// <summary>
	/// Small support images per race, matching SUPPORT_IMAGES entry for entry.
	/// </summary>
	private static readonly string[] SUPPORT_SMALL_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Neutrophil_small",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Aureus_small",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Piconavirus_small",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/amoeba_small",
	};
	/// <summary>
	/// Small scout images per race, matching SCOUT_IMAGES entry for entry.
	/// </summary>
	private static readonly string[] SCOUT_SMALL_IMAGES =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Bcell_small",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Pyogenes_small",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rubivirus_small",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Tricht_small",
	};

	/// <summary>
	/// Confirm-state images of the basic unit per race, held in m_confirmBasicHexSprites.
	/// </summary>
	private static readonly string[] CONFIRM_BASIC_SPRITE_PATH =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Tcell_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Listeria_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Parvovirus_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Plasmodium_confirm",
	};
	/// <summary>
	/// Confirm-state tank images per race, in the same race order as the other tables.
	/// </summary>
	private static readonly string[] CONFIRM_TANK_SPRITE_PATH =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/macrophage_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Legionella_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rotavirus_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/African_confirm",
	};
	/// <summary>
	/// Confirm-state support images per race.
	/// </summary>
	private static readonly string[] CONFIRM_SUPPORT_SPRITE_PATH =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Neutrophil_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Aureus_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Piconavirus_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/amoeba_confirm",
	};
	/// <summary>
	/// Confirm-state scout images per race.
	/// </summary>
	private static readonly string[] CONFIRM_SCOUT_SPRITE_PATH =
	{
		"Graphics/Menu/UnitSelectv2/Images/WBC/Bcell_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Bacteria/Pyogenes_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Virus/Rubivirus_confirm",
		"Graphics/Menu/UnitSelectv2/Images/Pathogen/Tricht_confirm",
	};

	/// <summary>
	/// The picture of each map, in QuestManager.MAP order.
	/// </summary>
	private static readonly string[] MAP_SPRITE_PATH =
	{
		"Graphics/Menu/Body/Images/Throat",
		"Graphics/Menu/Body/Images/Stomach",
		"Graphics/Menu/Body/Images/Brain",
		"Graphics/Menu/Body/Images/Heart",
		"Graphics/Menu/Body/Images/Lungs",
	};

	// POPUPS
	private const string NORMAL_POPUP_PATH = "Popups/NormalPopup";
	/// <summary>
	/// Child paths inside the instantiated HUD, found with FindChild rather than loaded.
	/// </summary>
	private const string SCOUT_POPUP = "Popups/ScoutPopup";
	private const string SPECIAL_POPUP = "Popups/SpecialPopup";
	private const string SPECIAL_UNIT_POPUP = "Popups/SpecialUnitPopup";
	private const string WARNING_POPUP = "Popups/WarningPopup";
	/// <summary>
	/// The drawing tutorial sits under its own holder object; _ShowDrawingTutObj and
	/// _HideDrawingTutObj switch it on and off during the confirm flow.
	/// </summary>
	private const string DRAWING_TUT_PATH = "DrawingTutHolder/DrawingTut";

	/// <summary>
	/// Shown by the warning popup when confirm is pressed during set-up while
	/// GetTotalAttackPoints() is zero or less.
	/// </summary>
	private const string WARNING_TEXT = "You need at least one\nattacking unit on\nyour team.";

	/// <summary>
	/// Scout action icons are HUDManager's scout labels; the action images and effect texts are
	/// UnitPopupManager's for the same units.
	/// </summary>
	private const string WBC_SCOUT_ACTION_IMAGE = "Graphics/Menu/InGame/ver4/text_reveal_wbc";
	/// <summary>
	/// Scout action label image per race, held in the m_*ScoutActionImageSprite fields.
	/// </summary>
	private const string BAC_SCOUT_ACTION_IMAGE = "Graphics/Menu/InGame/ver4/text_infection_bacteria";
	private const string VIR_SCOUT_ACTION_IMAGE = "Graphics/Menu/InGame/ver4/text_duodamage_virus";
	private const string PAR_SCOUT_ACTION_IMAGE = "Graphics/Menu/InGame/ver4/text_instadeath_parasite";
	/// <summary>
	/// Scout action info images, one per race, shown in the scout popup next to the action label.
	/// </summary>
	private const string WBC_SCOUT_ACTION = "Graphics/Menu/Info/scout_wbc";
	private const string BAC_SCOUT_ACTION = "Graphics/Menu/Info/scout_bacteria";
	private const string VIR_SCOUT_ACTION = "Graphics/Menu/Info/scout_virus";
	private const string PAR_SCOUT_ACTION = "Graphics/Menu/Info/scout_parasite";

	/// <summary>
	/// Only WBC and bacteria have a special action image path here; there are no virus or parasite
	/// entries.
	/// </summary>
	private const string WBC_SPECIAL_ACTION_IMAGE = "Graphics/Menu/UnitSelectv2/Images/WBC/SpecialAction";
	private const string BAC_SPECIAL_ACTION_IMAGE = "Graphics/Menu/UnitSelectv2/Images/Bacteria/SpecialAction";
	/// <summary>
	/// Header images that mark an effect as covering an area or a single unit.
	/// </summary>
	private const string AREA_EFFECT_TEXT_IMAGE = "Graphics/Menu/Info/area_effect";
	private const string UNIT_EFFECT_TEXT_IMAGE = "Graphics/Menu/Info/unit_effect";

	/// <summary>
	/// TextMesh does not wrap text by itself, so the line breaks are written into these strings.
	/// </summary>
	private const string WBC_SCOUT_EFFECT_TEXT = "Reveals an area of 7 tiles\nin the map";
	private const string BAC_SCOUT_EFFECT_TEXT = "Reveals and deals 1\ndamage to an area of 4\ntiles";
	private const string VIR_SCOUT_EFFECT_TEXT = "Reveals and deals 2\ndamage to an area of 2\ntiles";
	private const string PAR_SCOUT_EFFECT_TEXT = "Reveals and instantly\ndestroys any unit on 1\ntile";

	/// <summary>
	/// Effect text of each race's special unit, shown in the special popups.
	/// </summary>
	private const string WBC_SPECIAL_EFFECT_TEXT = "Adds +1 attack aura to\nsurrounding units";
	private const string BAC_SPECIAL_EFFECT_TEXT = "Adds +1 HP aura to\nsurrounding units as\nlife support";
	private const string VIR_SPECIAL_EFFECT_TEXT = "Gains +1 HP per turn\n(maximum of 4 HP)";
	private const string PAR_SPECIAL_EFFECT_TEXT = "Gains +1 HP and + 1 Attack\nper turn (maximum of\n4 HP and 4 attack)";

	/// <summary>
	/// Parasite basic and tank units have effect texts of their own, split from
	/// PAR_SPECIAL_EFFECT_TEXT, which raises both HP and attack.
	/// </summary>
	private const string PAR_BASIC_SPECIAL_EFFECT_TEXT = "Gains +1 attack per turn\n(maximum of 4 attack\npoints)";
	private const string PAR_TANK_SPECIAL_EFFECT_TEXT = "Gains +1 HP per turn\n(maximum of 4 HP)";

	/// <summary>
	/// Instance returns s_instance and offers no setter, so other classes can read the manager but
	/// not replace it.
	/// </summary>
	private static UnitSelectionManagerv2 s_instance;
	public static UnitSelectionManagerv2 Instance { get { return s_instance; } }

	/// <summary>
	/// Gates every tap-start handler: they act only when this is State.ACTIVE. _InitializeHUD sets
	/// it to ACTIVE, the back tap-end sets MOVETOPPANELREWIND and a confirm tap-end that passes all
	/// its checks sets MOVETOPPANEL.
	/// </summary>
	private State m_state;

	private DataManager m_dataManager;
	private GameSoundManager m_soundManager;
	private UIManager m_uiManager;
	private QuestManager m_questManager;
	private GameManager m_gameManager;
	/// <summary>
	/// Attacks holds four entries per race, in the order basic, tank, support, scout: index = race
	/// position × 4 + slot. For example, virus (third race) support is 2 × 4 + 2 = 10.
	/// </summary>
	private UnitParam m_unitParam;

	private Camera m_uiCamera;
	private Camera m_mainCamera;
	/// <summary>
	/// Main camera positions over each player's board; player 2's board lies 55 units along x.
	/// </summary>
	private Vector3 m_P1Position = new Vector3(11.875f, 20.0f, -6.5f);
	/// <summary>
	/// Difference from m_P1Position is 55 on x only; height and depth are the same for both boards.
	/// </summary>
	private Vector3 m_P2Position = new Vector3(66.875f, 20.0f, -6.5f);
	private bool m_moveCamera;
	/// <summary>
	/// Starts at 1, matching _InitializeHUD, which puts the main camera at m_P1Position.
	/// </summary>
	private int m_currentCamPos = 1;
	private float m_shiftSpeed = 100.0f;

	/// <summary>
	/// Root of the instantiated HUD. Every _Initialize helper returns at once while this is null,
	/// and _InitializeHUD builds it only when it is still null, so the HUD is created at most once.
	/// </summary>
	private GameObject m_unitSelectObj;

	/// <summary>
	/// Viewport positions (0 to 1) of the parts placed through the UI camera.
	/// </summary>
	private Vector3 m_topTextBarPos = new Vector3(0.5f, 0.93f, 0.0f);
	/// <summary>
	/// Each of these is passed to m_uiCamera.ViewportToWorldPoint and the result is kept as a
	/// Vector2, so the object ends up at z = 0. The back (0.12) and confirm (0.88) buttons are
	/// mirrored about the centre.
	/// </summary>
	private Vector3 m_botHUDPos = new Vector3(0.5f, 0.1f, 0.0f);
	private Vector3 m_backButtonPos = new Vector3(0.12f, 0.1f, 0.0f);
	private Vector3 m_confirmButtonPos = new Vector3(0.88f, 0.1f, 0.0f);
	private Vector3 m_drawingTutPos = new Vector3(0.5f, 0.5f, 0.0f);

	// Colours of the four races, as in UnitPopupManager.
	private Color m_wbcColor = new Color(0.24f, 0.84f, 0.466f);
	/// <summary>
	/// Used for the top text bar and the four top bars; _UpdateTopBarColor falls back to white when
	/// the race matches none of these.
	/// </summary>
	private Color m_bacteriaColor = new Color(0.81f, 0.18f, 0.26f);
	private Color m_virusColor = new Color(0.46f, 0.44f, 0.855f);
	private Color m_parasiteColor = new Color(0.87f, 0.54f, 0.13f);

	// TOP PANEL
	private Transform m_topHUDObj;
	private Transform m_botHUDObj;
	/// <summary>
	/// Local positions of the top panel: in view, and slid up out of view.
	/// </summary>
	private Vector3 m_initializeTopPanelPos = Vector3.zero;
	/// <summary>
	/// Slid-out panel position, 10 units above the rest position m_initializeTopPanelPos.
	/// </summary>
	private Vector3 m_finalTopPanelPos = new Vector3(0.0f, 10.0f, 0.0f);
	private Vector3 m_panelPos;
	/// <summary>
	/// Set false by the back tap-end and by the player 2 choosing confirm, and set true when player
	/// 1's set-up is confirmed.
	/// </summary>
	private bool m_bIsPanelHiding;

	private Transform m_topTextBarObj;
	private SpriteRenderer m_topTextBarRenderer;
	private TextMesh m_topText;

	private Transform m_atpLeftObj;
	private TextMesh m_atpLeftText;
	/// <summary>
	/// Reset to MAX_ATP when the ATP text is set up and shown by _UpdateATPLeft.
	/// </summary>
	private int m_currentAtpLeft;

	/// <summary>
	/// Full-size unit sprites indexed by race, filled by _LoadAllUnitImageSprites.
	/// </summary>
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

	/// <summary>
	/// The four top bars, tinted together with the current race colour by _UpdateTopBarColor.
	/// </summary>
	private SpriteRenderer m_topBarBasicRenderer;
	private SpriteRenderer m_topBarTankRenderer;
	private SpriteRenderer m_topBarSupportRenderer;
	private SpriteRenderer m_topBarScoutRenderer;

	/// <summary>
	/// Attack values from m_unitParam.Attacks for the current race, written by
	/// _UpdateTopAttackText.
	/// </summary>
	private TextMesh m_topAttackBasicText;
	private TextMesh m_topAttackTankText;
	private TextMesh m_topAttackSupportText;
	private TextMesh m_topAttackScoutText;

	private Transform m_basicInfoButtonObj;
	private Transform m_tankInfoButtonObj;
	private Transform m_supportInfoButtonObj;
	private Transform m_scoutInfoButtonObj;
	private TapButton m_basicInfoButton;
	private TapButton m_tankInfoButton;
	private TapButton m_supportInfoButton;
	private TapButton m_scoutInfoButton;

	/// <summary>
	/// Race-indexed sprites for the top get buttons, in normal and pressed form.
	/// </summary>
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

	// BACK AND CONFIRM BUTTONS
	private Transform m_backButtonObj;
	private SpriteRenderer m_backButtonRenderer;
	private Sprite m_backButtonNormalSprite;
	private Sprite m_backButtonSelectSprite;
	private TapButton m_backButton;

	private Transform m_confirmButtonObj;
	private SpriteRenderer m_confirmButtonRenderer;
	private Sprite m_confirmButtonNormalSprite;
	private Sprite m_confirmButtonSelectSprite;
	private TapButton m_confirmButton;

	// BOTTOM PANEL
	private TextMesh m_totalAttackPoints;

	/// <summary>
	/// Per-slot unit counts for the bottom panel.
	/// </summary>
	private int m_basicUnitCount;
	private int m_tankUnitCount;
	private int m_supportUnitCount;
	private int m_scoutUnitCount;

	/// <summary>
	/// Which unit a popup refers to, and which bottom slot is selected for placing; the back
	/// tap-end resets the latter to NONE.
	/// </summary>
	private CurUnitSelected m_curUnitPopupSelected;
	private CurUnitSelected m_curUnitConfirmSelected;

	private Sprite[] m_basicSmallImagesSprite;
	private Sprite[] m_tankSmallImagesSprite;
	private Sprite[] m_supportSmallImagesSprite;
	private Sprite[] m_scoutSmallImagesSprite;

	/// <summary>
	/// Confirm-state sprites indexed by race, loaded from the CONFIRM_*_SPRITE_PATH tables.
	/// </summary>
	private Sprite[] m_confirmBasicHexSprites;
	private Sprite[] m_confirmTankHexSprites;
	private Sprite[] m_confirmSupportHexSprites;
	private Sprite[] m_confirmScoutHexSprites;

	private Sprite m_wbcHighlightSprite;
	private Sprite m_bacHighlightSprite;
	private Sprite m_virHighlightSprite;
	private Sprite m_parHighlightSprite;

	private Sprite m_removeButtonNormalSprite;
	private Sprite m_removeButtonSelectSprite;

	/// <summary>
	/// Each bottom slot has its own box, image, highlight, attack and quantity texts, a remove
	/// TapButton and a confirm NormalButton; the tank, support and scout groups below repeat the
	/// same layout.
	/// </summary>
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

	// POPUPS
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

	/// <summary>
	/// Popup for regular units: a close button, a colour bar and a race image.
	/// </summary>
	private Transform m_normalPopup;
	private Transform m_normalCloseButtonObj;
	private TapButton m_normalClosebutton;
	private SpriteRenderer m_normalColorBarRenderer;
	private SpriteRenderer m_normalRaceImage;

	private Sprite m_wbcScoutActionImageSprite;
	private Sprite m_bacScoutActionImageSprite;
	private Sprite m_virScoutActionImageSprite;
	private Sprite m_parScoutActionImageSprite;
	private Sprite m_wbcScoutActionSprite;
	private Sprite m_bacScoutActionSprite;
	private Sprite m_virScoutActionSprite;
	private Sprite m_parScoutActionSprite;
	/// <summary>
	/// The scout popup adds an action image, an action label and an effect text to the normal popup
	/// layout.
	/// </summary>
	private Transform m_scoutPopup;
	private Transform m_scoutCloseButtonObj;
	private TapButton m_scoutCloseButton;
	private SpriteRenderer m_scoutColorBarRenderer;
	private SpriteRenderer m_scoutRaceImage;
	private SpriteRenderer m_scoutActionImageRenderer;
	private SpriteRenderer m_scoutActionRenderer;
	private TextMesh m_scoutEffectText;

	private Sprite m_wbcSpecialActionImageSprite;
	private Sprite m_bacSpecialActionImageSprite;
	private Sprite m_unitEffectTextImageSprite;
	private Sprite m_areaEffectTextImageSprite;
	/// <summary>
	/// The special popup shows the special action image, an area or unit effect header and the
	/// effect text.
	/// </summary>
	private Transform m_specialPopup;
	private Transform m_specialCloseButtonObj;
	private TapButton m_specialCloseButton;
	private SpriteRenderer m_specialColorBarRenderer;
	private SpriteRenderer m_specialRaceImage;
	private SpriteRenderer m_specialActionImageRenderer;
	private SpriteRenderer m_specialActionRenderer;
	private TextMesh m_effectText;

	private Transform m_specialUnitPopup;
	private Transform m_specialUnitCloseButtonObj;
	private TapButton m_specialUnitCloseButton;
	private SpriteRenderer m_specialUnitColorBarRenderer;
	private SpriteRenderer m_specialUnitRaceImage;
	private TextMesh m_specialUnitEffectText;

	/// <summary>
	/// Shown instead of moving on when confirm is pressed during set-up with no attack points.
	/// </summary>
	private Transform m_warningPopup;
	private Transform m_warningCloseButtonObj;
	private TapButton m_warningClosebutton;
	private SpriteRenderer m_warningColorBarRenderer;

	private Transform m_drawingTutObj;
	private Transform m_drawingTutCloseButtonObj;
	private TapButton m_drawingTutCloseButton;
	/// <summary>
	/// Cleared after player 1's set-up is confirmed, so the drawing tutorial can be shown again on
	/// the next turn.
	/// </summary>
	private bool m_bHasShownTutorial;

	// REMOVE BUTTONS OF PLACED UNITS
	private GameObject m_removeButtonPrefab;
	/// <summary>
	/// Added to each remove button's UI position, so it sits beside the unit's first tile.
	/// </summary>
	private Vector3 m_removeButtonOffset = new Vector3(0.5f, 0.5f, 0.0f);
	/// <summary>
	/// One remove button per entry. The dictionary maps each button to the GameObject it removes,
	/// and _ClearAllRemoveButtons empties these when a set-up turn is confirmed.
	/// </summary>
	private List<TapButton> m_removeButtonList = new List<TapButton>();
	private Dictionary<TapButton, GameObject> m_removeButtonDictionary = new Dictionary<TapButton, GameObject>();
	/// <summary>
	/// The button currently held down, if any.
	/// </summary>
	private Button m_curPressedButton;

	/// <summary>
	/// Builds the HUD on the first call and returns it to ACTIVE on every call. The helpers below
	/// rely on m_unitSelectObj and m_uiCamera being set, and they run in a fixed order so that
	/// later steps can use the references cached by earlier ones.
	/// </summary>
	private void _InitializeHUD()
	{
		if( m_unitSelectObj == null )
		{
			// Resources.Load returns null for a missing path; in that case nothing is built, yet
			// m_state still becomes ACTIVE.
			GameObject unitObj = Resources.Load(UNIT_SELECT_PATH) as GameObject;
			if( unitObj != null )
			{
				m_unitSelectObj = Instantiate(unitObj) as GameObject;
				
				if( m_unitSelectObj != null )
				{
					// At aspect ratios of 4:3 (≈1.333) or narrower, the HUD is shrunk to 90% so
					// its edges stay on screen; 16:9 (≈1.78) keeps full size.
					if( Main.Instance.CameraAspectRatio <= 1.34f )
					{
						Vector3 scale = m_unitSelectObj.transform.localScale;
						scale = scale * 0.9f;
						m_unitSelectObj.transform.localScale = scale;
					}

					// Each build starts on player 1's board.
					if( m_mainCamera != null )	{	m_mainCamera.transform.position = m_P1Position; }

					// _InitializeConfirmButton hides the confirm button, and
					// _UpdateUnitSelectElements runs after every lookup so that the refresh sees
					// all found objects.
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
					_UpdateUnitSelectElements();

					// Assigning transform.parent keeps the world position by default, so positions
					// already set through the UI camera stay in place.
					m_unitSelectObj.transform.parent = this.gameObject.transform;
				}
			}			
		}

		// Set even if the prefab failed to load or the HUD already existed.
		m_state = State.ACTIVE;
	}

	/// <summary>
	/// Positions the button's holder rather than the button itself, then adds a TapButton. The
	/// button is initialised before its delegates are set. m_uiCamera must already be set.
	/// </summary>
	private void _InitializeBackButton()
	{
		if( m_unitSelectObj == null )
		{ return; }

		m_backButtonNormalSprite = Resources.Load<Sprite>(BACK_BUTTON_NORMAL_PATH);
		m_backButtonSelectSprite = Resources.Load<Sprite>(BACK_BUTTON_SELECT_PATH);

		m_backButtonObj = m_unitSelectObj.transform.FindChild("BackButtonHolder/BackButton");

		if( m_backButtonObj != null )
		{
			Vector2 pos = m_uiCamera.ViewportToWorldPoint(m_backButtonPos);
			m_backButtonObj.transform.parent.position = pos;

			m_backButtonRenderer = m_backButtonObj.GetComponent<SpriteRenderer>();

			m_backButton = m_backButtonObj.gameObject.AddComponent<TapButton>();

			if( m_backButton != null )
			{
				m_backButton.Initialize();
				m_backButton.SetStartDelegate(_OnBackButtonTap);
				m_backButton.SetEndDelegate(_OnBackButtonTapEnd);
			}
		}
	}

	private void _OnBackButtonTap()
	{
		// Taps are ignored while a panel move or any state other than ACTIVE is in progress.
		if( m_backButton == null || m_state != State.ACTIVE )
		{ return; }

		_PlayButtonClickSound();

		if( m_backButtonRenderer != null )					{	m_backButtonRenderer.sprite = m_backButtonSelectSprite;	}
		
		m_backButton.OnPress();
	}

	/// <summary>
	/// Restores the normal sprite without checking m_state. In the set-up phases it brings back the
	/// selection HUD, hides remove buttons, refreshes totals and slot images and clears the slot
	/// selection. In every phase it then starts the rewind move.
	/// </summary>
	private void _OnBackButtonTapEnd()
	{
		if( m_backButtonRenderer != null )					{	m_backButtonRenderer.sprite = m_backButtonNormalSprite;	}

		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP || m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_SET_UP )
		{
			m_bIsPanelHiding = false;
			_ResetBottomUnitHighlight();
			ShowUnitSelectionHUD();
			_HideallRemoveButtons();
			_UpdateTotalAttackPoints();
			_UpdateBottomUnitImage();

			m_curUnitConfirmSelected = CurUnitSelected.NONE;
		}
		
		// Runs in every turn status, not only set-up, so a back tap always leaves ACTIVE.
		m_state = State.MOVETOPPANELREWIND;
	}

	/// <summary>
	/// Same pattern as the back button: the holder is placed at m_confirmButtonPos and the button
	/// starts hidden until _UpdateConfirmButton shows it.
	/// </summary>
	private void _InitializeConfirmButton()
	{
		if( m_unitSelectObj == null )
		{ return; }

		m_confirmButtonNormalSprite = Resources.Load<Sprite>(CONFIRM_BUTTON_NORMAL_PATH);
		m_confirmButtonSelectSprite = Resources.Load<Sprite>(CONFIRM_BUTTON_SELECT_PATH);

		m_confirmButtonObj = m_unitSelectObj.transform.FindChild("CheckButtonHolder/CheckButton");

		if( m_confirmButtonObj != null )
		{
			Vector2 pos = m_uiCamera.ViewportToWorldPoint(m_confirmButtonPos);
			m_confirmButtonObj.transform.parent.position = pos;

			m_confirmButtonRenderer = m_confirmButtonObj.GetComponent<SpriteRenderer>();
			
			m_confirmButton = m_confirmButtonObj.gameObject.AddComponent<TapButton>();
			
			if( m_confirmButton != null )
			{
				m_confirmButton.Initialize();
				m_confirmButton.SetStartDelegate(_OnConfirmButtonTap);
				m_confirmButton.SetEndDelegate(_OnConfirmButtonTapEnd);
 				_HideConfirmButton();
			}
		}
	}

	/// <summary>
	/// The activeSelf checks skip SetActive when nothing would change.
	/// </summary>
	private void _ShowConfirmButton()
	{
		if( m_confirmButtonObj != null && !m_confirmButtonObj.gameObject.activeSelf )
		{
			m_confirmButtonObj.gameObject.SetActive(true);
		}
	}

	private void _HideConfirmButton()
	{
		if( m_confirmButtonObj != null && m_confirmButtonObj.gameObject.activeSelf )
		{
			m_confirmButtonObj.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Hides confirm in the pregame turn of either player while that player has neither types nor
	/// units, and during set-up while that player's type list still has entries; in every other
	/// case it shows it. For example, in PLAYER_2_SET_UP with Player2Types.Count of 2 it is hidden,
	/// and with 0 it is shown.
	/// </summary>
	private void _UpdateConfirmButton()
	{
		// Player 1 pregame.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TUTORIAL && 
		    UnitManager.Instance.Player1Types.Count <= 0 && 
		    UnitManager.Instance.Player1Units.Count <= 0 )
			   {
					_HideConfirmButton();
					return;
			   }

		// Player 2 pregame.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_CHOOSING && 
		    UnitManager.Instance.Player2Types.Count <= 0 && 
		    UnitManager.Instance.Player2Units.Count <= 0 )
		{
			_HideConfirmButton();
			return;
		}

		// Player 1 ingame.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP && 
		    UnitManager.Instance.Player1Types.Count > 0 )
			   {
					_HideConfirmButton();
					return;
			   }

		// Player 2 ingame.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_SET_UP && 
		    UnitManager.Instance.Player2Types.Count > 0 )
		{
			_HideConfirmButton();
			return;
		}

		_ShowConfirmButton();
	}
	
	/// <summary>
	/// Plays the final click sound, unlike the back and info buttons.
	/// </summary>
	private void _OnConfirmButtonTap()
	{
		if( m_confirmButton == null || m_state != State.ACTIVE )
		{ return; }
			
		_PlayButtonClickSoundFinal();
		
		if( m_confirmButtonRenderer != null )					{	m_confirmButtonRenderer.sprite = m_confirmButtonSelectSprite;	}
		
		m_confirmButton.OnPress();
	}
	
	/// <summary>
	/// The blocks are separate ifs, and each one reads the turn status again, so a status changed
	/// by NextTurn in one block is seen by the blocks below it in the same call. Any early return
	/// skips the final switch to MOVETOPPANEL and leaves m_state unchanged.
	/// </summary>
	private void _OnConfirmButtonTapEnd()
	{
		if( m_confirmButtonRenderer != null )		{	m_confirmButtonRenderer.sprite = m_confirmButtonNormalSprite;	}
		
		// CHOOSE PLAYER 1 NOT TUTORIALED.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TUTORIAL )
		{
			// Cant do anythign if didnt select units.
			if( UnitManager.Instance.Player1Types.Count <= 0 && UnitManager.Instance.Player1Units.Count <= 0 )
			{ return;	}
			
			// In this pregame branch the only action is showing the drawing tutorial.
			_ShowDrawingTutObj();
		}

		// CHOOSE PLAYER 2.
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_CHOOSING )
		{
			// Cant do anythign if didnt select units.
			if( UnitManager.Instance.Player2Types.Count <= 0 && UnitManager.Instance.Player2Units.Count <= 0 )
			{ return;	}

			m_bIsPanelHiding = false;
			_ShowDrawingTutObj();
		}
		
		// SETUP PLAYER 1
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP )
		{
			// Cant do anythign if didnt select units.
			if( UnitManager.Instance.Player1Types.Count > 0 )
			{ return;	}
			
			// A team with zero total attack points cannot be confirmed: the warning popup opens
			// and the turn stays.
			if( GetTotalAttackPoints() <= 0 )		
			{ 
				_ShowWarningPopup();
				return;
			}
			
			m_bIsPanelHiding = true;
			// NextTurn runs before the reset and refresh calls, so those work with the turn that
			// follows.
			m_gameManager.NextTurn();
			_ResetVariables();
			_ClearAllRemoveButtons();			
			_UpdateUnitSelectElements();
			ShowUnitSelectionHUD();
			_HideDrawingTutObj();
			m_bHasShownTutorial = false;
		}
		
		// SETUP PLAYER 2
		if( m_gameManager.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_SET_UP )
		{
			// Cant do anythign if didnt select units.
			if( UnitManager.Instance.Player2Types.Count > 0 )
			{ return;	}
			
			if( GetTotalAttackPoints() <= 0 )		
			{ 
				_ShowWarningPopup();
				return;
			}

			// The last set-up step: it tidies up and advances, without resetting the HUD for
			// another player.
			_HideDrawingTutObj();
			_ClearAllRemoveButtons();
			m_gameManager.NextTurn();
		}
		
		m_state = State.MOVETOPPANEL;
	}

	private void _InitializeTopObj()
	{
		if( m_unitSelectObj == null )
		{ return; }

		// Holder of the top panel, the part that slides between m_initializeTopPanelPos and
		// m_finalTopPanelPos.
		m_topHUDObj = m_unitSelectObj.transform.FindChild("Top");
	}
	
	private void _InitializeBotObj()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		m_botHUDObj = m_unitSelectObj.transform.FindChild("Bottom");

		if( m_botHUDObj != null )
		{			
			// Unlike the buttons, the bottom panel object itself is placed, not a parent holder.
			Vector2 pos = m_uiCamera.ViewportToWorldPoint(m_botHUDPos);
			m_botHUDObj.transform.position = pos;
		}		
	}

	private void _InitializeTopTextBar()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		// Finds the bar, places its holder at m_topTextBarPos, raises its text to the Popup layer
		// and colours and fills it for the current race and turn.
		m_topTextBarObj = m_unitSelectObj.transform.FindChild("TopBarHolder/TopBar");
		
		if( m_topTextBarObj != null )
		{			
			Vector2 pos = m_uiCamera.ViewportToWorldPoint(m_topTextBarPos);
			m_topTextBarObj.transform.parent.position = pos;

			m_topTextBarRenderer = m_topTextBarObj.GetComponent<SpriteRenderer>();

			// Initialize the text.
			m_topText = m_topTextBarObj.FindChild("Text").GetComponent<TextMesh>();

			if( m_topText != null )
			{
				// Order 6 keeps the top text above the ATP and bar texts (3) and the attack texts
				// (5).
				m_topText.renderer.sortingLayerName = "Popup";
				m_topText.renderer.sortingOrder = 6;
			}


			_UpdateTopTextBar();
			_UpdateTopText();
		}
	}

	/// <summary>
	/// A race outside the four cases leaves the bar colour as it was.
	/// </summary>
	private void _UpdateTopTextBar()
	{
		switch(_GetCurRace())
		{
		case QuestManager.RACE.WBC:			m_topTextBarRenderer.color = m_wbcColor;			break;
		case QuestManager.RACE.BAC:			m_topTextBarRenderer.color = m_bacteriaColor;		break;
		case QuestManager.RACE.VIR:			m_topTextBarRenderer.color = m_virusColor;			break;
		case QuestManager.RACE.PAR:			m_topTextBarRenderer.color = m_parasiteColor;		break;
		default:																													break;
		}
	}

	/// <summary>
	/// Only the choosing and set-up statuses change the text; any other status, such as
	/// PLAYER_1_TUTORIAL, leaves the previous text. For example, with PLAYER_2_CHOOSING and
	/// GetPlayerTurn() returning 2, it reads "PLAYER 2 SELECT YOUR UNITS".
	/// </summary>
	private void _UpdateTopText()
	{
		if( m_topText != null )
		{
			switch( m_gameManager.GetTurnStatus() )
			{
				case GameManager.TurnStatus.PLAYER_1_CHOOSING:
				case GameManager.TurnStatus.PLAYER_2_CHOOSING:
					m_topText.text = "PLAYER " + m_gameManager.GetPlayerTurn() + " SELECT YOUR UNITS";
					break;
				case GameManager.TurnStatus.PLAYER_1_SET_UP:
				case GameManager.TurnStatus.PLAYER_2_SET_UP:
					m_topText.text = "PLAYER " + m_gameManager.GetPlayerTurn() + " THIS IS YOUR MAP. PLACE YOUR UNITS NOW";
					break;
			}
		}
	}

	/// <summary>
	/// Shows the picture of the map being played in the top bar.
	/// </summary>
	private void _InitializeMapSprites()
	{
		if( m_unitSelectObj == null )
		{ return; }

		Transform mapObj = m_unitSelectObj.transform.FindChild("TopBarHolder/Map");

		if( mapObj != null )
		{
			// The cast of QuestManager.Map indexes MAP_SPRITE_PATH, so the map value must lie
			// within its five entries.
			mapObj.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(MAP_SPRITE_PATH[(int)m_questManager.Map]);
		}
	}

	private void _InitializeATPLeft()
	{
		if( m_unitSelectObj == null )
		{ return; }

		// The sorting settings go on the found object's renderer, while the text goes through its
		// TextMesh.
		m_atpLeftObj = m_unitSelectObj.transform.FindChild("Top/ATPLeft/Text");

		if( m_atpLeftObj != null )
		{
			m_currentAtpLeft = MAX_ATP;
			m_atpLeftObj.renderer.sortingLayerName = "Popup";
			m_atpLeftObj.renderer.sortingOrder = 3;
			m_atpLeftText = m_atpLeftObj.GetComponent<TextMesh>();

			if( m_atpLeftText != null )
			{
				_UpdateATPLeft();
			}
		}
	}

	private void _UpdateATPLeft()
	{
		if( m_atpLeftText != null )
		{	
			// The custom format "0 0" puts a space between two digits, so 15 shows as "1 5" and 7
			// as "0 7".
			m_atpLeftText.text = m_currentAtpLeft.ToString("0 0");
		}
	}

	/// <summary>
	/// Loads every race's sprites up front so that a race change only swaps array entries. A path
	/// Resources cannot find leaves a null in that slot.
	/// </summary>
	private void _LoadAllUnitImageSprites()
	{
		m_basicImagesSprite = new Sprite[BASIC_IMAGES.Length];
		m_tankImagesSprite = new Sprite[TANK_IMAGES.Length];
		m_supportImagesSprite = new Sprite[SUPPORT_IMAGES.Length];
		m_scoutImagesSprite = new Sprite[SCOUT_IMAGES.Length];

		for( int i = 0; i < m_basicImagesSprite.Length; i++ )
		{
			m_basicImagesSprite[i] = Resources.Load<Sprite>(BASIC_IMAGES[i]);
		}

		for( int i = 0; i < m_tankImagesSprite.Length; i++ )
		{
			m_tankImagesSprite[i] = Resources.Load<Sprite>(TANK_IMAGES[i]);
		}

		for( int i = 0; i < m_supportImagesSprite.Length; i++ )
		{
			m_supportImagesSprite[i] = Resources.Load<Sprite>(SUPPORT_IMAGES[i]);
		}

		for( int i = 0; i < m_scoutImagesSprite.Length; i++ )
		{
			m_scoutImagesSprite[i] = Resources.Load<Sprite>(SCOUT_IMAGES[i]);
		}
	}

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
	/// Chooses P1Race or P2Race from GetPlayerTurn(); any turn value other than 1 or 2 leaves the
	/// images unchanged.
	/// </summary>
	private void _UpdateUnitImages()
	{
		if( m_gameManager.GetPlayerTurn() == 1 )
		{
			if( m_topBasicUnitImageRenderer != null )		{	m_topBasicUnitImageRenderer.sprite = m_basicImagesSprite[(int)m_questManager.P1Race];		}
			if( m_topTankUnitImageRenderer != null )		{	m_topTankUnitImageRenderer.sprite = m_tankImagesSprite[(int)m_questManager.P1Race];		}
			if( m_topSupportUnitImageRenderer != null )		{	m_topSupportUnitImageRenderer.sprite = m_supportImagesSprite[(int)m_questManager.P1Race];	}
			if( m_topScoutUnitImageRenderer != null )		{	m_topScoutUnitImageRenderer.sprite = m_scoutImagesSprite[(int)m_questManager.P1Race];		}
		}
		else if( m_gameManager.GetPlayerTurn() == 2 )
		{
			if( m_topBasicUnitImageRenderer != null )		{	m_topBasicUnitImageRenderer.sprite = m_basicImagesSprite[(int)m_questManager.P2Race];		}
			if( m_topTankUnitImageRenderer != null )		{	m_topTankUnitImageRenderer.sprite = m_tankImagesSprite[(int)m_questManager.P2Race];		}
			if( m_topSupportUnitImageRenderer != null )		{	m_topSupportUnitImageRenderer.sprite = m_supportImagesSprite[(int)m_questManager.P2Race];	}
			if( m_topScoutUnitImageRenderer != null )		{	m_topScoutUnitImageRenderer.sprite = m_scoutImagesSprite[(int)m_questManager.P2Race];		}
		}
	}

	private void _InitializeTopBasicUnitImage()
	{
		if( m_unitSelectObj == null )
		{ return; }

		m_topBasicUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Basic/Image");

		if( m_topBasicUnitImageObj != null )
		{
			m_topBasicUnitImageRenderer = m_topBasicUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void _InitializeTopTankUnitImage()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		m_topTankUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Tank/Image");
		
		if( m_topTankUnitImageObj != null )
		{
			m_topTankUnitImageRenderer = m_topTankUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void _InitializeTopSupportUnitImage()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		m_topSupportUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Support/Image");
		
		if( m_topSupportUnitImageObj != null )
		{
			m_topSupportUnitImageRenderer = m_topSupportUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	private void _InitializeTopScoutUnitImage()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		m_topScoutUnitImageObj = m_unitSelectObj.transform.FindChild("Top/Scout/Image");
		
		if( m_topScoutUnitImageObj != null )
		{
			m_topScoutUnitImageRenderer = m_topScoutUnitImageObj.GetComponent<SpriteRenderer>();
		}
	}

	/// <summary>
	/// Scout goes last because its setup calls _UpdateTopBarColor, which tints all four bar
	/// renderers and needs them found first.
	/// </summary>
	private void _InitializeTopBar()
	{
		_InitializeTopBarBasicTexts();
		_InitializeTopBarTankTexts();
		_InitializeTopBarSupportTexts();
		_InitializeTopBarScoutTexts();
	}

	private void _InitializeTopBarBasicTexts()
	{
		if( m_unitSelectObj == null )
		{ return; }

		Transform bar = m_unitSelectObj.transform.FindChild("Top/Basic/Bar");

		if( bar != null )			
		{	
			m_topBarBasicRenderer = bar.GetComponent<SpriteRenderer>();				
			if( bar.FindChild("Text") != null )
			{
				// Order 3 on the Popup layer, below the attack texts (5) and the top text (6).
				bar.FindChild("Text").renderer.sortingLayerName = "Popup";
				bar.FindChild("Text").renderer.sortingOrder = 3;
			}
		}
	}
	
	private void _InitializeTopBarTankTexts()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		Transform bar = m_unitSelectObj.transform.FindChild("Top/Tank/Bar");

		if( bar != null )			
		{	
			m_topBarTankRenderer = bar.GetComponent<SpriteRenderer>();				
			if( bar.FindChild("Text") != null )
			{
				bar.FindChild("Text").renderer.sortingLayerName = "Popup";
				bar.FindChild("Text").renderer.sortingOrder = 3;
			}
		}
	}

	private void _InitializeTopBarSupportTexts()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		Transform bar = m_unitSelectObj.transform.FindChild("Top/Support/Bar");
		
		if( bar != null )			
		{	
			m_topBarSupportRenderer = bar.GetComponent<SpriteRenderer>();			
			if( bar.FindChild("Text") != null )
			{
				bar.FindChild("Text").renderer.sortingLayerName = "Popup";
				bar.FindChild("Text").renderer.sortingOrder = 3;
			}
		}
	}

	private void _InitializeTopBarScoutTexts()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		Transform bar = m_unitSelectObj.transform.FindChild("Top/Scout/Bar");

		if( bar != null )			
		{	
			m_topBarScoutRenderer = bar.GetComponent<SpriteRenderer>();				
			if( bar.FindChild("Text") != null )
			{
				bar.FindChild("Text").renderer.sortingLayerName = "Popup";
				bar.FindChild("Text").renderer.sortingOrder = 3;
			}
			_UpdateTopBarColor();	
		}
	}

	private void _UpdateTopBarColor()
	{
		// White stays if the current race matches none of the four cases.
		Color color = Color.white;

		switch(_GetCurRace())
		{
		case QuestManager.RACE.WBC:			color = m_wbcColor;			break;
		case QuestManager.RACE.BAC:			color = m_bacteriaColor;	break;
		case QuestManager.RACE.VIR:			color = m_virusColor;		break;
		case QuestManager.RACE.PAR:			color = m_parasiteColor;	break;
		default:														break;
		}

		if( m_topBarBasicRenderer != null )		{	m_topBarBasicRenderer.color = color;		}
		if( m_topBarTankRenderer != null )		{	m_topBarTankRenderer.color = color;			}
		if( m_topBarSupportRenderer != null )	{ 	m_topBarSupportRenderer.color = color;		}
		if( m_topBarScoutRenderer != null )		{	m_topBarScoutRenderer.color = color;		}
	}

	/// <summary>
	/// Attack texts use order 5 so they draw above the bar texts (3). Each text is then filled from
	/// m_unitParam for the current race.
	/// </summary>
	private void _InitializeTopAttackText()
	{
		if( m_unitSelectObj == null )
		{ return; }
		
		Transform basicTransform = m_unitSelectObj.transform.FindChild("Top/Basic/AttackFrame/Text");

		if( basicTransform != null )
		{
			basicTransform.renderer.sortingLayerName = "Popup";
			basicTransform.renderer.sortingOrder = 5;
			m_topAttackBasicText = basicTransform.GetComponent<TextMesh>();
		}

		Transform tankTransform = m_unitSelectObj.transform.FindChild("Top/Tank/AttackFrame/Text");

		if( tankTransform != null )
		{
			tankTransform.renderer.sortingLayerName = "Popup";
			tankTransform.renderer.sortingOrder = 5;
			m_topAttackTankText = tankTransform.GetComponent<TextMesh>();
		}

		Transform supTransform = m_unitSelectObj.transform.FindChild("Top/Support/AttackFrame/Text");

		if( supTransform != null )
		{
			supTransform.renderer.sortingLayerName = "Popup";
			supTransform.renderer.sortingOrder = 5;
			m_topAttackSupportText = supTransform.GetComponent<TextMesh>();
		}

		Transform scoutTransform = m_unitSelectObj.transform.FindChild("Top/Scout/AttackFrame/Text");
		
		if( scoutTransform != null )
		{
			scoutTransform.renderer.sortingLayerName = "Popup";
			scoutTransform.renderer.sortingOrder = 5;
			m_topAttackScoutText = scoutTransform.GetComponent<TextMesh>();
		}

		_UpdateTopAttackText();
	}

	/// <summary>
	/// Reads four consecutive Attacks entries per race: WBC 0–3, bacteria 4–7, virus 8–11, parasite
	/// 12–15, each in basic, tank, support, scout order. A race matching no case leaves the texts
	/// unchanged.
	/// </summary>
	private void _UpdateTopAttackText()
	{
		switch( _GetCurRace() )
		{
		case QuestManager.RACE.WBC :
			if( m_topAttackBasicText != null )			{	m_topAttackBasicText.text = m_unitParam.Attacks[0].ToString();		}
			if( m_topAttackTankText != null )			{	m_topAttackTankText.text = m_unitParam.Attacks[1].ToString();		}
			if( m_topAttackSupportText != null )		{	m_topAttackSupportText.text = m_unitParam.Attacks[2].ToString();	}
			if( m_topAttackScoutText != null )			{	m_topAttackScoutText.text = m_unitParam.Attacks[3].ToString();		}
			break;

		case QuestManager.RACE.BAC :
			if( m_topAttackBasicText != null )			{	m_topAttackBasicText.text = m_unitParam.Attacks[4].ToString();		}
			if( m_topAttackTankText != null )			{	m_topAttackTankText.text = m_unitParam.Attacks[5].ToString();		}
			if( m_topAttackSupportText != null )		{	m_topAttackSupportText.text = m_unitParam.Attacks[6].ToString();	}
			if( m_topAttackScoutText != null )			{	m_topAttackScoutText.text = m_unitParam.Attacks[7].ToString();		}
			break;
			
		case QuestManager.RACE.VIR :
			if( m_topAttackBasicText != null )			{	m_topAttackBasicText.text = m_unitParam.Attacks[8].ToString();		}
			if( m_topAttackTankText != null )			{	m_topAttackTankText.text = m_unitParam.Attacks[9].ToString();		}
			if( m_topAttackSupportText != null )		{	m_topAttackSupportText.text = m_unitParam.Attacks[10].ToString();	}
			if( m_topAttackScoutText != null )			{	m_topAttackScoutText.text = m_unitParam.Attacks[11].ToString();		}
			break;
			
		case QuestManager.RACE.PAR :
			if( m_topAttackBasicText != null )			{	m_topAttackBasicText.text = m_unitParam.Attacks[12].ToString();		}
			if( m_topAttackTankText != null )			{	m_topAttackTankText.text = m_unitParam.Attacks[13].ToString();		}
			if( m_topAttackSupportText != null )		{	m_topAttackSupportText.text = m_unitParam.Attacks[14].ToString();	}
			if( m_topAttackScoutText != null )			{	m_topAttackScoutText.text = m_unitParam.Attacks[15].ToString();		}
			break;
		}
	}

	/// <summary>
	/// Adds a TapButton to each slot's info button; each one follows the same start and end
	/// delegate pattern.
	/// </summary>
	private void _InitializeTopInfoButtons()
	{
		_InitializeBasicInfoButton();
		_InitializeTankInfoButton();
		_InitializeSupportInfoButton();
		_InitializeScoutInfoButton();
	}

	private void _InitializeBasicInfoButton()
	{
		if( m_unitSelectObj == null )
		{ return; }

		m_basicInfoButtonObj = m_unitSelectObj.transform.FindChild("Top/Basic/InfoButton");

		if( m_basicInfoButtonObj != null )
		{
			m_basicInfoButton = m_basicInfoButtonObj.gameObject.AddComponent<TapButton>();

			if( m_basicInfoButton != null )
			{
				m_basicInfoButton.Initialize();
				m_basicInfoButton.SetStartDelegate(_OnBasicInfoButtonTap);
				m_basicInfoButton.SetEndDelegate(_OnBasicInfoButtonTapEnd);
			}
		}
	}

	private void _OnBasicInfoButtonTap()
	{
		// Like the other tap-start handlers, it does nothing unless the HUD is ACTIVE.
		if( m_basicInfoButton == null || m_state != State.ACTIVE )
		{ return; }
		
		_PlayButtonClickSound();
		
		// OnPress on the TapButton goes last, after the click sound.
		m_basicInfoButton.OnPress();
	}
}
