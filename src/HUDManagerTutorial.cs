/*
 * Holds the constants and per-instance state of a tutorial match's on-screen interface: the
 * in-game HUD bars, the pause menu, the results screen, the turn transitions and the camera pan
 * between two boards. Strings that begin with Graphics/ name assets. The shorter slash-separated
 * strings are paths of child objects under a loaded object, so renaming a child in a prefab means
 * changing its string here. Object references start null and most flags start false, so a field is
 * usable only after its object has been looked up. The class is a MonoBehaviour, so its fields
 * belong to one component on one GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class HUDManagerTutorial : MonoBehaviour
{
	//PATHS
	private const string HUD_PATH = "Graphics/Menu/InGame/HUD";

	//CONSTANTS
	private const float ANDROID_MOBILE_AD_HEIGHT = 35f;
	/// <summary>
	/// Ad banner heights for the Android phone (the constant above), the Android tablet and large
	/// tablet, and the iOS phone and tablet. iOS has no large-tablet value. They are plain floats
	/// with no unit stated, so a new value has to use the same unit as the ones beside it.
	/// </summary>
	private const float ANDROID_TABLET_AD_HEIGHT = 50f;
	private const float ANDROID_BIGTABLET_AD_HEIGHT = 92f;
	private const float IOS_MOBILE_AD_HEIGHT = 32f;
	private const float IOS_TABLET_AD_HEIGHT = 66f;

	//TurnManager 
	private const string TURN_COLOUR_PATH = "turnholder/indicator";
	/// <summary>
	/// The title and label paths both run through the colour path's object, turnholder/indicator,
	/// so renaming that child breaks all three lookups at once.
	/// </summary>
	private const string TURN_TITLE_PATH = "turnholder/indicator/title";
	private const string TURN_TEXT_PATH = "turnholder/indicator/label";

	/// <summary>
	/// The BAC, WBC, PAR and VIR prefixes recur through the file as four races, with one sprite per
	/// race for each use. A new race therefore needs a new constant in every such group of four.
	/// </summary>
	private const string BAC_HUD_LOGO_SPRITE = "Graphics/Menu/InGame/ver2/icon_bacteria";
	private const string WBC_HUD_LOGO_SPRITE = "Graphics/Menu/InGame/ver2/icon_wbc";
	private const string PAR_HUD_LOGO_SPRITE = "Graphics/Menu/InGame/ver2/icon_pathogen";
	private const string VIR_HUD_LOGO_SPRITE = "Graphics/Menu/InGame/ver2/icon_virus";

	/// <summary>
	/// Player 1's side of the HUD is the playerholder branch and player 2's is the enemyholder
	/// branch. The hex counter holders below follow the same split: left for player 1, right for
	/// player 2.
	/// </summary>
	private const string PLAYER_1_TITLE_PATH = "playerholder/player/indicator/title";
	private const string PLAYER_2_TITLE_PATH = "enemyholder/enemy/indicator/title";

	/// <summary>
	/// HEX_COUNT_PATH names an asset, while the LEFT and RIGHT paths are holders inside the HUD.
	/// The paths ending in 2 are a second unitholder on each side.
	/// </summary>
	private const string HEX_COUNT_PATH = "Graphics/Menu/InGame/hexCounter";
	private const string HEX_LEFT_PATH = "playerholder/player/unitholder";
	private const string HEX_RIGHT_PATH = "enemyholder/enemy/unitholder";
	private const string HEX_LEFT_PATH_2 = "playerholder/player/unitholder2";
	private const string HEX_RIGHT_PATH_2 = "enemyholder/enemy/unitholder2";
	/// <summary>
	/// One hex counter per unit: up to HEX_ROW_SIZE in a side's first row, HEX_SPACING apart.
	/// </summary>
	private const int HEX_ROW_SIZE = 8;
	/// <summary>
	/// With 8 counters in a row at 0.5 apart, the first and last centres of a full row are 7 × 0.5
	/// = 3.5 units apart. Raising either constant widens the row.
	/// </summary>
	private const float HEX_SPACING = 0.5f;
	
	/// <summary>
	/// This path and the special button's current and x paths point at text children inside their
	/// panels, not at the panels themselves.
	/// </summary>
	private const string ACTIONS_CURRENT_PATH = "attack/current";

	private const string BAC_ATTACK_SPRITE = "Graphics/Menu/InGame/ver4/AtackLeft_red";
	private const string WBC_ATTACK_SPRITE = "Graphics/Menu/InGame/ver4/AttackLeft_green";
	private const string PAR_ATTACK_SPRITE = "Graphics/Menu/InGame/ver4/AttackLeft_orange";
	private const string VIR_ATTACK_SPRITE = "Graphics/Menu/InGame/ver4/AtackLeft_violet";
	/// <summary>
	/// The attack panel's travel of 4 is less than half the 8.85 of TRAVEL_DIST, so the two panels
	/// cover different distances.
	/// </summary>
	private const float ATTACK_TRAVEL_DIST = 4f;

	private const string SPECIAL_CURRENT_PATH = "specialbutton/current";
	private const string SPECIAL_X_PATH = "specialbutton/x";

	/// <summary>
	/// Each race's special move has its own caption sprite: infection for bacteria, reveal for WBC,
	/// instadeath for the parasite and duodamage for the virus.
	/// </summary>
	private const string BAC_SPECIAL_TEXT_SPRITE = "Graphics/Menu/InGame/ver4/text_infection_bacteria";
	private const string WBC_SPECIAL_TEXT_SPRITE = "Graphics/Menu/InGame/ver4/text_reveal_wbc";
	private const string PAR_SPECIAL_TEXT_SPRITE = "Graphics/Menu/InGame/ver4/text_instadeath_parasite";
	private const string VIR_SPECIAL_TEXT_SPRITE = "Graphics/Menu/InGame/ver4/text_duodamage_virus";

	/// <summary>
	/// SPECIAL_COLOUR_PATH and SPECIAL_PATH hold the same string, so both find the one
	/// specialbutton object. Changing one without the other splits them onto different objects.
	/// </summary>
	private const string SPECIAL_COLOUR_PATH = "specialbutton";
	private const string SPECIAL_PATH = "specialbutton";
	
	private const string SPECIAL_INFO_BUTTON_PATH = "specialInfo";

	/// <summary>
	/// The pause button child with its two looks: pause is the active sprite and pause2 the
	/// inactive one.
	/// </summary>
	private const string PAUSE_BUTTON_PATH = "pausebutton";
	private const string PAUSE_BUTTON_ACTIVE_PATH = "Graphics/Menu/InGame/ver2/pause";
	private const string PAUSE_BUTTON_INACTIVE_PATH = "Graphics/Menu/InGame/ver2/pause2";

	/// <summary>
	/// EndTurn is the normal look and EndTurn2 the selected one. Both are asset paths, unlike the
	/// child paths around them.
	/// </summary>
	private const string END_TURN_NORMAL_SPRITE = "Graphics/Menu/InGame/ver4/EndTurn";
	private const string END_TURN_SELECT_SPRITE = "Graphics/Menu/InGame/ver4/EndTurn2";

	private const float TRAVEL_DIST = 8.85f;

	/// <summary>
	/// Each race has one portrait per unit type (basic, tank, special and scout), taken from that
	/// race's folder under UnitSelectv2/Images.
	/// </summary>
	private const string WBC_BASIC_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/WBC/Tcell";
	private const string WBC_TANK_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/WBC/macrophage";
	private const string WBC_SPECIAL_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/WBC/Neutrophil";
	private const string WBC_SCOUT_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/WBC/Bcell";

	private const string BAC_BASIC_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Bacteria/Listeria";
	private const string BAC_TANK_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Bacteria/Legionella";
	private const string BAC_SPECIAL_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Bacteria/Aureus";
	private const string BAC_SCOUT_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Bacteria/Pyogenes";

	private const string VIR_BASIC_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Virus/Parvovirus";
	private const string VIR_TANK_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Virus/Rotavirus";
	private const string VIR_SPECIAL_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Virus/Piconavirus";
	private const string VIR_SCOUT_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Virus/Rubivirus";

	private const string PAR_BASIC_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Pathogen/Plasmodium";
	private const string PAR_TANK_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Pathogen/African";
	private const string PAR_SPECIAL_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Pathogen/amoeba";
	private const string PAR_SCOUT_IMAGE_SPRITE = "Graphics/Menu/UnitSelectv2/Images/Pathogen/Tricht";

	/// <summary>
	/// UNIT_FRAME_PARENT_PATH names a child in the HUD, while UNIT_FRAME_PREFAB_PATH names an
	/// asset; only the second is loaded.
	/// </summary>
	private const string UNIT_INFO_BLACK_SPRITE = "Graphics/Menu/InGame/ver3/unit_info_black";
	private const string UNIT_INFO_GREY_SPRITE = "Graphics/Menu/InGame/ver3/unit_info_grey";
	private const string UNIT_FRAME_PARENT_PATH = "unitholder";
	private const string UNIT_FRAME_PREFAB_PATH = "Graphics/Menu/InGame/unitbox";

	/// <summary>
	/// One glow asset, one glow colour per race, and a black glow marked SD. SD_TRANSITION_PATH
	/// uses the same prefix for the sudden death transition.
	/// </summary>
	private const string GLOW_PATH = "Graphics/Menu/InGame/GlowLines";
	private const string WBC_GLOW_SPRITE = "Graphics/Menu/InGame/ver4/glow_green";
	private const string BAC_GLOW_SPRITE = "Graphics/Menu/InGame/ver4/glow_red";
	private const string VIR_GLOW_SPRITE = "Graphics/Menu/InGame/ver4/glow_purple";
	private const string PAR_GLOW_SPRITE = "Graphics/Menu/InGame/ver4/glow_orange";
	private const string SD_GLOW_SPRITE = "Graphics/Menu/InGame/ver4/glow_black";


	//PAUSE

	//PATHS
	private const string MAIN_PAUSE_PATH = "Graphics/Menu/Pause/Pause";
	/// <summary>
	/// Pause-screen children are found under the asset at MAIN_PAUSE_PATH. resume/button is the tap
	/// target, and the onclick sprite is its pressed look.
	/// </summary>
	private const string RESUME_BUTTON_PATH = "resume/button";
	private const string RESUME_BUTTON_ACTIVE_PATH = "Graphics/Menu/Pause/Images/Pause_resume_icon_onclick";
	private const string RESUME_BUTTON_INACTIVE_PATH = "Graphics/Menu/Pause/Images/Pause_resume_icon";

	//SURRENDER 
	private const string RED_HIGLIGHT_PATH = "highlightred";
	/// <summary>
	/// The surrender and restart rows share these relative names: each row has a red and a black
	/// highlight, an icon, a label and yes and no children.
	/// </summary>
	private const string BLACK_HIGLIGHT_PATH = "highlightblack";
	private const string BUTTON_PAUSE_ICON_PATH = "icon";
	private const string BUTTON_PAUSE_LABEL_PATH = "label";
	private const string YES_PATH = "yes";
	private const string NO_PATH = "no";
	private const string SURRENDER_PATH = "surrender";
	/// <summary>
	/// As with the other sprite pairs here, the asset ending in _2 is the active look.
	/// </summary>
	private const string SURRENDER_ACTIVE_PATH = "Graphics/Menu/Pause/Images/Pause_surrender_2";
	private const string SURRENDER_INACTIVE_PATH = "Graphics/Menu/Pause/Images/Pause_surrender";

	//RESTART
	private const string RESTART_PATH = "restart";
	private const string RESTART_ACTIVE_PATH = "Graphics/Menu/Pause/Images/Pause_restart_2";
	private const string RESTART_INACTIVE_PATH = "Graphics/Menu/Pause/Images/Pause_restart";
	
	//BGM
	private const string BGM_ON_SPRITE = "Graphics/Menu/Pause/Images/Pause_bgm_on";
	private const string BGM_OFF_SPRITE = "Graphics/Menu/Pause/Images/Pause_bgm_off";
	private const string BGM_PATH = "bgm/circle";
	
	//SFX
	private const string SFX_ON_SPRITE = "Graphics/Menu/Pause/Images/Pause_sound_on";
	private const string SFX_OFF_SPRITE = "Graphics/Menu/Pause/Images/Pause_sound_off";
	private const string PAUSE_SFX_PATH = "sound/circle";	
	/// <summary>
	/// Local positions of the BGM and sound knobs on their switches, on at the right and off at the
	/// left; SlideButton moves a knob between the two.
	/// </summary>
	private static readonly Vector3 BGM_ON_POS = new Vector3(0.5f, 0f, 0f);
	/// <summary>
	/// Both switches use the same ±0.5 offsets, so a knob moves 1 unit between off and on. The
	/// collider centres further down use the mirror values.
	/// </summary>
	private static readonly Vector3 BGM_OFF_POS = new Vector3(-0.5f, 0f, 0f);
	private static readonly Vector3 SFX_ON_POS = new Vector3(0.5f, 0f, 0f);
	private static readonly Vector3 SFX_OFF_POS = new Vector3(-0.5f, 0f, 0f);
							
	//RESULTS																		

	//PATHS
	private const string MAIN_RESULT_PATH = "Graphics/Menu/Results/Prefabs/Results";
	
	//ANCHORS
	private const string TOP_ANCHOR_RESULT_PATH = "anchor/top";
	private const string BOTTOM_ANCHOR_RESULT_PATH = "anchor/bottom";
	private const string RIGHT_ANCHOR_RESULT_PATH = "anchor/right";
	private const string LEFT_ANCHOR_RESULT_PATH = "anchor/left";

	// BUTTONS
	private const string FB_BUTTON_PATH = "buttons/fb";
	/// <summary>
	/// Each results button has a child path under buttons, a pressed sprite whose name ends in 2,
	/// and a default sprite.
	/// </summary>
	private const string FB_BUTTON_ACTIVE_PATH = "Graphics/Menu/Results/Images/Immunition2_Results_fbshare2";
	private const string FB_BUTTON_INACTIVE_PATH = "Graphics/Menu/Results/Images/Immunition2_Results_fbshare";
	private const string NEXT_BUTTON_PATH = "buttons/next";
	private const string NEXT_BUTTON_ACTIVE_PATH = "Graphics/Menu/Results/Images/Immunition2_Results_nextBtn2";
	private const string NEXT_BUTTON_INACTIVE_PATH = "Graphics/Menu/Results/Images/Immunition2_Results_nextBtn";
	/// <summary>
	/// buttons is the common parent of the fb, next and rematch paths. Deactivating that one
	/// GameObject therefore deactivates all three in the hierarchy.
	/// </summary>
	private const string MAIN_BUTTONS_PATH = "buttons";
	
	//INFO
	private const string MAIN_INFO_PATH = "info";

	//OVERLAY
	private const string MAIN_OVERLAY_PATH =  "overlay";
	/// <summary>
	/// The three backgrounds all sit under overlay, so deactivating m_overlayGameObj takes them out
	/// together.
	/// </summary>
	private const string OVERLAY_BG_PATH = "overlay/bg";
	private const string OVERLAY_BLACK_PATH = "overlay/bg_black";
	private const string OVERLAY_WHITE_PATH = "overlay/bg_white";
	
	//REMATCH
	private const string REMATCH_BUTTON_PATH = "buttons/rematch";
	private const string REMATCH_BUTTON_ACTIVE_PATH = "Graphics/Menu/Results/Images/Immunition2_Results_rematch2";
	private const string REMATCH_BUTTON_INACTIVE_PATH = "Graphics/Menu/Results/Images/Immunition2_Results_rematch";
	
	//FINAL MAP RESULT
	private const string FINAL_MAP_EXIT_PATH = "final/exitHolder/exit";
	/// <summary>
	/// The hex and hex logo are children of the current player label, so they follow its transform
	/// when it moves or scales.
	/// </summary>
	private const string FINAL_MAP_LABEL_PATH = "final/labelHolder/currentplayer";
	private const string FINAL_MAP_HEX_PATH = "final/labelHolder/currentplayer/playerHex";
	private const string FINAL_MAP_HEXLOGO_PATH = "final/labelHolder/currentplayer/playerHexLogo";
	private const string FINAL_MAP_REMATCH_PATH = "final/rematchHolder/rematch";

	private const string FINAL_REMATCH_BUTTON_ACTIVE_PATH = "Graphics/Menu/Results/Images/rematch_v2"; //2
	private const string FINAL_REMATCH_BUTTON_INACTIVE_PATH = "Graphics/Menu/Results/Images/Rematch_v1"; //1

	private const string FINAL_EXIT_BUTTON_ACTIVE_PATH = "Graphics/Menu/Results/Images/EXIT_V2"; //2
	private const string FINAL_EXIT_BUTTON_INACTIVE_PATH = "Graphics/Menu/Results/Images/EXIT_V1"; //1

	private const string FINAL_LABEL_WINNER_PATH = "Graphics/Menu/Results/Images/Immunition2_Results_winner";
	private const string FINAL_LABEL_LOSER_PATH = "Graphics/Menu/Results/Images/Immunition2_Results_loser";

	/// <summary>
	/// Each player's final map button sits inside its own holder, so the holder and the button can
	/// be moved or hidden separately.
	/// </summary>
	private const string FINAL_MAP_P1_HOLDER_PATH = "map/HolderP1";
	private const string FINAL_MAP_P1_BUTTON_PATH = "map/HolderP1/P1FinalMapButton";
	private const string FINAL_MAP_P2_HOLDER_PATH = "map/HolderP2";
	private const string FINAL_MAP_P2_BUTTON_PATH = "map/HolderP2/P2FinalMapButton";
	
	//STATUS
	private const string STATUS_LABEL_PATH = "info/status/label";
	/// <summary>
	/// Status rows under info/status: completion time, a remaining count for the left and right
	/// sides with a dividing line between them, and turns taken. Each row has a label and, where
	/// shown, a value.
	/// </summary>
	private const string COMPLETION_LABEL_PATH = "info/status/time/label";
	private const string COMPLETION_VALUE_PATH = "info/status/time/value";
	private const string REMAIN_LABEL_PATH = "info/status/remain/label";
	private const string REMAIN_LABEL_PATH_L = "info/status/remain/playerLeft/label";
	private const string REMAIN_VALUE_PATH_L = "info/status/remain/playerLeft/value";
	private const string REMAIN_LABEL_PATH_R = "info/status/remain/playerRight/label";
	private const string REMAIN_VALUE_PATH_R = "info/status/remain/playerRight/value";
	private const string REMAIN_LINE_PATH = "info/status/remain/line";

	private const string TURNS_LABEL_PATH = "info/status/turns/label";
	private const string TURNS_VALUE_PATH = "info/status/turns/value";

	//TITLE
	private const string TITLE_PATH = "info/title/label";
	private const string PLAYER_LABEL_PATH = "info/title/player";
	
	//HEXES
	private const string BAC_R_LOGO_SPRITE = "Graphics/Menu/Results/Images/Results_hex_red_bacteria";
	private const string WBC_R_LOGO_SPRITE = "Graphics/Menu/Results/Images/Results_hex_green_wbc";
	private const string PAR_R_LOGO_SPRITE = "Graphics/Menu/Results/Images/Results_hex_orange_pathogen";
	private const string VIR_R_LOGO_SPRITE = "Graphics/Menu/Results/Images/Results_hex_violet_virus";
	private const string BAC_R_HEX_SPRITE = "Graphics/Menu/Results/Images/Results_hex_red";
	private const string WBC_R_HEX_SPRITE = "Graphics/Menu/Results/Images/Results_hex_green";
	private const string PAR_R_HEX_SPRITE = "Graphics/Menu/Results/Images/Results_hex_orange";
	private const string VIR_R_HEX_SPRITE = "Graphics/Menu/Results/Images/Results_hex_violet";
	private const string LOSE_R_HEX_SPRITE = "Graphics/Menu/Results/Images/Results_hex_gray";
	
	//TRANSITION
	//LOGOS
	private const string BACTERIA_TRANS_PATH = "Graphics/Menu/Transition/NextTurn/transition_bacteria_big";
	/// <summary>
	/// PROTOZOA_TRANS_PATH sits where the other groups use PAR, and its asset name says pathogen.
	/// These are three names in use for the same slot among the four.
	/// </summary>
	private const string WBC_TRANS_PATH = "Graphics/Menu/Transition/NextTurn/transition_wbc_big";
	private const string VIRUS_TRANS_PATH = "Graphics/Menu/Transition/NextTurn/transition_virus_big";
	private const string PROTOZOA_TRANS_PATH = "Graphics/Menu/Transition/NextTurn/transition_pathogen_big";
	
	//START TRANSITION
	private const string START_TRANSITION_PATH = "Graphics/Menu/Transition/startTransition";
	
	//NEXT TRANSITION
	private const string NEXT_TRANSITION_PATH = "Graphics/Menu/Transition/NextTurnTransition";

	//END TRANSITION
	private const string END_TRANSITION_PATH = "Graphics/Menu/Transition/EndTurnTransition";
	/// <summary>
	/// At 0.5 s per step, two steps make one second.
	/// </summary>
	private const float BLINK_TIME = 0.5f;

	//SPECIAL TRANSITION
	private const string SPECIAL_TRANSITION_PATH = "Graphics/Menu/Transition/SpecialMoveTransition";
	/// <summary>
	/// One full-screen special sprite per race, shown by the SpecialMoveTransition asset.
	/// </summary>
	private const string WBC_SPECIAL_SPRITE = "Graphics/Menu/Transition/Special/_HUD_Transition_SPECIAL_WBC";
	private const string BAC_SPECIAL_SPRITE = "Graphics/Menu/Transition/Special/_HUD_Transition_SPECIAL_BAC";
	private const string VIR_SPECIAL_SPRITE = "Graphics/Menu/Transition/Special/_HUD_Transition_SPECIAL_VIR";
	private const string PAR_SPECIAL_SPRITE = "Graphics/Menu/Transition/Special/_HUD_Transition_SPECIAL_PAR";

	//SUDDEN DEATH TRANSITION
	private const string SD_TRANSITION_PATH = "Graphics/Menu/Transition/SuddenDeathTransition";



	/// <summary>
	/// The HUD starts in INACTIVE before any of the objects below have been looked up.
	/// </summary>
	private State m_state = State.INACTIVE;

	/// <summary>
	/// Static, so a single reference is shared by every HUDManagerTutorial rather than held per
	/// component.
	/// </summary>
	private static HUDManagerTutorial s_instance;

	/// <summary>
	/// The UI camera is separate from m_mainCamera further down; the viewport points below are
	/// relative to the UI camera.
	/// </summary>
	private Camera m_uiCamera;
	private GameSoundManager m_soundManager;
	private DataManager m_dataManager;
	private UIManager m_uiManager;
	private GameObject m_HUDObj;
	private float m_currentResolutionHeight;
	private float m_heightToUse;

	/// <summary>
	/// Viewport points (x and y from 0 to 1, z the distance in front of the UI camera) where the
	/// bars, the glow and the start-transition panels are placed. The top bars' y is replaced by
	/// m_currentResolutionHeight, the top edge below the ad banner.
	/// </summary>
	private Vector3 m_leftBarPos = new Vector3(0f, 1f, 10f);
	/// <summary>
	/// Left items take x 0 and right items x 1; top items take y 1 and bottom items y 0. A z of 10
	/// keeps every item 10 units in front of the UI camera, so they all share one depth.
	/// </summary>
	private Vector3 m_rightBarPos = new Vector3(1f, 1f, 10f);
	private Vector3 m_bottomBarPos = new Vector3(0f, 0f, 10f);
	private Vector3 m_rightBottomBarPos = new Vector3(1f, 0f, 10f);
	private Vector3 m_glowLeftPos = new Vector3(0f, 1f, 10f);
	private Vector3 m_glowRightPos = new Vector3(1f, 1f, 10f);
	/// <summary>
	/// An x of -0.5 or 1.5 puts a start panel half a screen width beyond the left or right edge,
	/// while m_centerPartPos is the screen centre. A panel moving from -0.5 to the centre crosses
	/// half the screen.
	/// </summary>
	private Vector3 m_leftPartPos = new Vector3(-0.5f, 0.5f, 10f);
	private Vector3 m_rightPartPos = new Vector3(1.5f, 0.5f, 10f);
	private Vector3 m_centerPartPos = new Vector3(0.5f, 0.5f, 10f);

	/// <summary>
	/// Race colours (WBC green, bacteria red, virus purple, parasite orange, as in UnitPopupManager)
	/// and the grey of a loser or a spent unit.
	/// </summary>
	private Color m_greenStatusColor = new Color(0.24f, 0.84f, 0.466f);
	/// <summary>
	/// Channels are 0-to-1 floats, and this Color constructor leaves alpha at 1. The grey at 0.5 on
	/// every channel is mid-grey.
	/// </summary>
	private Color m_redStatusColor = new Color(0.81f, 0.18f, 0.26f);
	private Color m_purpleStatusColor = new Color(0.46f, 0.44f, 0.855f);
	private Color m_orangeStatusColor = new Color(0.87f, 0.54f, 0.13f);
	private Color m_greyStatusColor = new Color(0.5f, 0.5f, 0.5f);

	//GENERAL
	private bool m_bIsSFXMuted = false;
	
	// Top Bar
	private Transform m_topBarObj;

	//TURN INDICATOR
	private SpriteRenderer m_turnRenderer;
	private TextMesh m_turnText;
	
	//LEFT BAR
	private Sprite m_bacHUDLogoSprite;
	/// <summary>
	/// One HUD logo sprite per race. Separate logo and hex renderers per player let each side show
	/// a different race.
	/// </summary>
	private Sprite m_wbcHUDLogoSprite;
	private Sprite m_parHUDLogoSprite;
	private Sprite m_virHUDLogoSprite;
	
	private SpriteRenderer m_raceP1HUDLogoRenderer;
	private SpriteRenderer m_raceP2HUDLogoRenderer;
	private SpriteRenderer m_raceP1HUDHexRenderer;
	private SpriteRenderer m_raceP2HUDHexRenderer;
	
	private Transform m_player1TitleObj;
	private TextMesh m_player1TitleText;
	private Transform m_player2TitleObj;
	private TextMesh m_player2TitleText;
	
	private GameObject m_hexCountPrefab;
	/// <summary>
	/// Counter objects per side, left for player 1 and right for player 2. A List keeps the order
	/// in which objects were added and allows the same object twice.
	/// </summary>
	private List<GameObject> m_leftHexList;
	private List<GameObject> m_rightHexList;
	
	private SpriteRenderer m_indicatorbarP1HUDRenderer;
	private SpriteRenderer m_indicatorbarP2HUDRenderer;
	
	private Transform m_leftBarObj;
	private Transform m_actionsCurrentObj;
	private TextMesh m_actionsCurrentText;
	private int m_actionNum;

	private Sprite m_bacAttackSprite;
	private Sprite m_wbcAttackSprite;
	private Sprite m_parAttackSprite;
	private Sprite m_virAttackSprite;

	private SpriteRenderer m_attackBgRenderer;
	private Transform m_attackBG;

	/// <summary>
	/// The two floats are the attack panel's open and closed coordinates. The two flags are a pair:
	/// one says a move is under way, the other which of the two coordinates it heads for.
	/// </summary>
	private float m_openPosAttack;
	private float m_closePosAttack;
	private bool m_isMovingAttack;
	private bool m_isOpeningAttack;

	private Transform m_specialCurrentObj;
	private TextMesh m_specialCurrentText;
	private Transform m_specialXObj;
	private TextMesh m_specialXText;

	private Sprite m_bacSpecialTextSprite;
	private Sprite m_wbcSpecialTextSprite;
	private Sprite m_parSpecialTextSprite;
	private Sprite m_virSpecialTextSprite;

	private SpriteRenderer m_SpecialTextRenderer;
	private SpriteRenderer m_SpecialImageRenderer;

	private SpriteRenderer m_specialColourRenderer;

	private Transform m_specialButtonObj;
	/// <summary>
	/// Each tappable control keeps both its Transform and its TapButton, so position and input
	/// handling are reached without another lookup.
	/// </summary>
	private TapButton m_specialButton;

	private Transform m_specialInfoButtonObj;
	private TapButton m_specialInfoButton;
	/// <summary>
	/// Set once the special move has been switched on; UnlockSpecial clears it.
	/// </summary>
	private bool b_lockSpecial;

	//RIGHT BAR
	private Transform m_rightBarObj;

	private Sprite m_pauseSelected;
	private Sprite m_pauseDefault;

	private Transform m_pauseButtonObj;
	private TapButton m_pauseButton;
	private SpriteRenderer m_pauseButtonRenderer;

	private Transform m_p1MapButtonObj;
	private TapButton m_p1MapButton;
	private TextMesh m_p1MapButtonText;
	private Transform m_p2MapButtonObj;
	private TapButton m_p2MapButton;
	private TextMesh m_p2MapButtonText;
	/// <summary>
	/// One bool tracks which player's map is showing, so only one of the two can be marked as shown
	/// at a time.
	/// </summary>
	private bool m_isP1MapShown;
	
	//BOTTOM RIGHT SIDE
	private Transform m_rightBottomBarObj;

	private Transform m_endTurnButtonObj;
	private SpriteRenderer m_endTurnButtonRenderer;

	private Sprite m_endTurnNormalSprite;
	private Sprite m_endTurnSelectSprite;

	private TapButton m_endTurnButton;
	
	//BOTTOM
	private Transform m_BottomBarObj;

	private Transform m_unitToggleButtonObj;
	private TapButton m_unitToggleButton;
	/// <summary>
	/// Starts false, so the unit panel toggle counts as closed until it is set.
	/// </summary>
	private bool m_isToggleOpen;

	private Transform m_unitPanelObj;
	/// <summary>
	/// The unit panel and its holder keep separate open and closed coordinates, so the two can rest
	/// at different places.
	/// </summary>
	private float m_openPos;
	private float m_closePos;

	private float m_openPosHldr;
	private float m_closePosHldr;

	private bool m_isMovingPanel;

	/// <summary>
	/// Race portraits are held as arrays, and the virus also has two single sprites beside its
	/// array.
	/// </summary>
	private Sprite[] m_WBCImageSprite;
	private Sprite[] m_BACImageSprite;
	private Sprite m_virBasicImageSprite;
	private Sprite m_virSpecialImageSprite;
	private Sprite[] m_VIRImageSprite;
	private Sprite[] m_PARImageSprite;

	private Sprite m_unitInfoBlackSprite;
	private Sprite m_unitInfoGreySprite;
	private GameObject m_unitFramePrefab;

	/// <summary>
	/// Frames and info buttons per player, each keyed by an int. Dictionary.Add throws on a
	/// repeated key, while assigning through the indexer replaces the old entry.
	/// </summary>
	private Dictionary<int, GameObject> m_p1FrameList;
	private Dictionary<int, GameObject> m_p2FrameList;

	private List<TapButton> m_unitInfoButton;

	private Transform m_unitFrameHolder;

	private Dictionary<int, TapButton> m_p1UnitInfoList;
	private Dictionary<int, TapButton> m_p2UnitInfoList;

	//GLOW
	private GameObject m_glowObj;

	private Sprite m_wbcGlowSprite;
	private Sprite m_bacGlowSprite;
	private Sprite m_virGlowSprite;
	private Sprite m_parGlowSprite;
	private Sprite m_SDGlowSprite;

	/// <summary>
	/// Four glow renderers held as separate fields rather than an array, so a change to the glow
	/// colour has to touch each one.
	/// </summary>
	private SpriteRenderer m_glow1;
	private SpriteRenderer m_glow2;
	private SpriteRenderer m_glow3;
	private SpriteRenderer m_glow4;


	//PAUSE

	//GENERAL
	private GameObject m_pauseObj;
	
	//RESUME
	private Sprite m_resumeSelected;
	private Sprite m_resumeDefault;
	
	private Transform m_resumeButtonObj;
	private TapButton m_resumeButton;
	private SpriteRenderer m_resumeButtonRenderer;

	//SURRENDER
	private GameObject m_surrenderRedHiglight;
	private GameObject m_surrenderBlackHiglight;

	private TextMesh m_surrenderText;

	private Sprite m_surrenderActive;
	private Sprite m_surrenderInactive;
	
	private SpriteRenderer m_surrenderIcon;
	
	private TapButton m_surrenderYesButton;
	private Transform m_surrenderYesButtonObj;

	private TapButton m_surrenderNoButton;
	private Transform m_surrenderNoButtonObj;

	private TapButton m_surrenderButton;
	private Transform m_surrenderButtonObj;

	/// <summary>
	/// Open and closing are separate flags, so both can be false when the surrender row is at rest.
	/// </summary>
	private bool m_isSurrenderOpen;
	private bool m_isSurrenderClose;
	/// <summary>
	/// Starts false; nothing here sets it, so surrendering has to be recorded elsewhere.
	/// </summary>
	private bool m_bIsSurrendered = false;

	//RESTART
	private GameObject m_restartRedHiglight;
	private GameObject m_restartBlackHiglight;

	private TextMesh m_restartText;

	private Sprite m_restartActive;
	private Sprite m_restartInactive;
	
	private SpriteRenderer m_restartIcon;
	
	private TapButton m_restartYesButton;
	private Transform m_restartYesButtonObj;

	private TapButton m_restartNoButton;
	private Transform m_restartNoButtonObj;

	private TapButton m_restartButton;
	private Transform m_restartButtonObj;

	/// <summary>
	/// As with surrender, the restart row has separate opening and closing flags.
	/// </summary>
	private bool m_isrestartOpen;
	private bool m_isrestartClose;

	/// <summary>
	/// A black highlight starts closed at the left edge of its 4.25-wide row (width 0) and opens
	/// to width 1 at m_highlightSpeed per second.
	/// </summary>
	private float m_highlightSpeed = 4f;
	/// <summary>
	/// Opening from width 0 at 4 per second reaches width 1 in 0.25 s.
	/// </summary>
	private Vector3 m_initialPos = new Vector3(-2.125f, 0f, 0f);
	private Vector3 m_initialSize = new Vector3(0f, 1f, 1f);

	/// <summary>
	/// Switch colours and collider centres; the centre is offset against the knob so the hit area
	/// stays on the middle of the switch.
	/// </summary>
	private bool m_bIsBGMMuted;
	/// <summary>
	/// The off colour of both switches is the same mid-grey as m_greyStatusColor.
	/// </summary>
	private Color m_onBgmColor = Color.white;
	private Color m_offBgmColor = new Color(0.5f, 0.5f, 0.5f);
	private Vector2 m_bgmOnColliderPos = new Vector2(-0.5f, 0f);
	private Vector2 m_bgmOffColliderPos = new Vector2(0.5f, 0f);
	private Color m_onSfxColor = Color.white;
	private Color m_offSfxColor = new Color(0.5f, 0.5f, 0.5f);
	private Vector2 m_sfxColliderOnPos = new Vector2(-0.5f, 0f);
	private Vector2 m_sfxColliderOffPos = new Vector2(0.5f, 0f);

	//BGM
	private Sprite m_bgmOnSprite;
	private Sprite m_bgmOffSprite;

	private Transform m_bgmButtonObj;
	private SpriteRenderer m_bgmButtonRenderer;
	private SpriteRenderer m_bgmIconRenderer;
	/// <summary>
	/// The BGM switch keeps its knob, renderers, slide control and collider as separate fields, and
	/// the sound switch mirrors them.
	/// </summary>
	private SlideButton m_bgmButton;
	private BoxCollider2D m_bgmCollider;

	//SFX
	private Sprite m_sfxOnSprite;
	private Sprite m_sfxOffSprite;

	private SpriteRenderer m_sfxButtonRenderer;
	private SpriteRenderer m_sfxIconRenderer;
	private Transform m_sfxButtonObj;
	private BoxCollider2D m_sfxButtonCollider;
	private SlideButton m_sfxButton;

	//RESULTS
	
	//MAIN
	private GameObject m_resultObj;
	/// <summary>
	/// Holds a player number as an int; its default of 0 is neither 1 nor 2, which the camera
	/// fields use for the boards.
	/// </summary>
	private int m_winningPlayer;
	private bool m_AnimationResultStarted = false;

	//ANCHORS
	private Transform m_resultAnchorTop;
	private Transform m_resultAnchorBottom;
	private Transform m_resultAnchorLeft;
	private Transform m_resultAnchorRight;
	
	//BUTTONS
	private TapButton m_resultTransButton;
	/// <summary>
	/// Starts false before any results tap.
	/// </summary>
	private bool m_doubleTap = false;

	//FB
	private Sprite m_fbSelected;
	private Sprite m_fbDefault;

	private Transform m_fbButtonObj;
	private TapButton m_fbButton;
	private SpriteRenderer m_fbButtonRenderer;
											
	//NEXT
	private Sprite m_nextSelected;
	private Sprite m_nextDefault;
	
	private Transform m_nextButtonObj;
	private TapButton m_nextButton;
	
	//INFO
	private GameObject m_buttonsGameObj;
	private GameObject m_infoGameObj;
	
	//OVERLAY
	private GameObject m_overlayGameObj;
	private GameObject m_overlayBGGameObj;
	private GameObject m_overlayBlackGameObj;
	private GameObject m_overlayWhiteGameObj;

	private SpriteRenderer m_nextButtonRenderer;
	/// <summary>
	/// Starts false, so the results screen begins with the map result hidden.
	/// </summary>
	private bool m_isShowingMapResult;
	
	//MATCH
	private Sprite m_rematchSelected;
	private Sprite m_rematchDefault;
	
	private Transform m_rematchButtonObj;
	private TapButton m_rematchButton;
	private SpriteRenderer m_rematchButtonRenderer;
	
	//FINAL MAP RESULT
	private Sprite m_finalLabelWinner;
	private Sprite m_finalLabelLoser;

	/// <summary>
	/// Default and selected sprites for the final rematch and exit buttons, each paired with a
	/// renderer below.
	/// </summary>
	private Sprite m_finalRematchDefault;
	private Sprite m_finalRematchSelected;
	
	private Sprite m_finalExitDefault;
	private Sprite m_finalExitSelected;
	
	private Transform m_finalRematchButtonObj;
	private Transform m_finalRematchHolderObj;
	private Transform m_finalExitButtonObj;
	private Transform m_finalExitHolderObj;
	private Transform m_finalLabelObj;
	private Transform m_finalLabelHolderObj;
	private Transform m_finalHexObj;
	private Transform m_finalHexLogoObj;
	
	private TapButton m_finalRematchButton;
	private TapButton m_finalExitButton;

	private SpriteRenderer m_finalRematchButtonRenderer;
	private SpriteRenderer m_finalExitButtonRenderer;

	private SpriteRenderer m_finalLabelRenderer;
	private SpriteRenderer m_finalHexRenderer;
	private SpriteRenderer m_finalHexLogoRenderer;

	/// <summary>
	/// Each player's final map button has a holder, a Transform, a TapButton and a renderer, so P1
	/// and P2 are fully separate.
	/// </summary>
	private Transform m_finalMapHolderP1Obj;
	private Transform m_finalMapButtonP1Obj;
	private TapButton m_finalMapButtonP1;
	private SpriteRenderer m_finalMapButtonP1Renderer;

	private Transform m_finalMapHolderP2Obj;
	private Transform m_finalMapButtonP2Obj;
	private TapButton m_finalMapButtonP2;
	private SpriteRenderer m_finalMapButtonP2Renderer;
	
	//STATUS
	private Transform m_statusObj;
	private SpriteRenderer m_statusRenderer;
	
	private Transform m_completionTimeObj;
	private TextMesh m_completionTimeText;
	
	private Transform m_remainObj;
	private TextMesh m_remainLabelLeft;
	private TextMesh m_remainLabelRight;
	private TextMesh m_remainTextLeft;
	private TextMesh m_remainTextRight;
	private GameObject m_remainLine;
	
	private Transform m_turnsTakenObj;
	private TextMesh m_turnsTakenText;
	
	//TITLE
	private Transform m_titleObj;
	private TextMesh m_titleText;
	
	private Transform m_playerLabelObj;
	private TextMesh m_playerLabelText;
	
	//HEXES
	private Sprite m_bacResultsLogoSprite;
	private Sprite m_wbcResultsLogoSprite;
	private Sprite m_parResultsLogoSprite;
	private Sprite m_virResultsLogoSprite;
	
	/// <summary>
	/// Left and right results renderers, each taking one of the race logo or hex sprites above.
	/// </summary>
	private SpriteRenderer m_raceResultsLogoRendererLeft;
	private SpriteRenderer m_raceResultsLogoRendererRight;
	
	private Sprite m_bacResultsHexSprite;
	private Sprite m_wbcResultsHexSprite;
	private Sprite m_parResultsHexSprite;
	private Sprite m_virResultsHexSprite;
	private Sprite m_loseResultsHexSprite;
	
	private SpriteRenderer m_raceResultsHexRendererLeft;
	private SpriteRenderer m_raceResultsHexRendererRight;
	
	//TRANSITION
	//LOGOS
	private Sprite bacteriaTransLogo;
	private Sprite wbcTransLogo;
	private Sprite virusTransLogo;
	private Sprite protozoaTransLogo;
	
	//GENERAL
	private bool m_isTransition = false;
	
	//START TRANSITION
	private GameObject m_startTrans;
	
	private Transform m_leftStart;
	private Transform m_rightStart;
	/// <summary>
	/// World positions of the start panels: on screen (their place in the prefab) and off screen.
	/// </summary>
	private Vector3 m_leftInPosition;
	/// <summary>
	/// In positions are where the panels sit in the prefab; off positions lie beyond the screen
	/// edges, like the -0.5 and 1.5 viewport points.
	/// </summary>
	private Vector3 m_leftOffPosition;
	private Vector3 m_rightInPosition;
	private Vector3 m_rightOffPosition;
	
	private SpriteRenderer m_textFadeIn;
	private TextMesh m_textFadeInCont;
	private SpriteRenderer m_bgFadeIn;
	
	/// <summary>
	/// All the start transition flags begin false, so no stage runs until one is switched on. The
	/// left and right locks are separate, one per panel.
	/// </summary>
	private bool m_playStartTransIn = false;
	private bool m_leftStartLock = false;
	private bool m_rightStartLock = false;
	private bool m_fadeInStart = false;
	private bool m_playStartTransOut = false;
	private bool m_fadeOutTextStart = false;
	private bool m_fadeOutBgStart = false;

	/// <summary>
	/// Two separate flags record whether the first and the second start screens have been shown.
	/// </summary>
	private bool m_isStartShown = false;
	private bool m_isStart2Shown = false;

	private Transform m_startTransButtonObj;
	private TapButton m_startTransButton;

	//NEXT TRANSITION
	private GameObject m_nextTrans;
	
	private Transform m_centerObj;
	private Transform m_centerHolder;
	private TextMesh m_centerAtttackLabel;
	private SpriteRenderer m_centerLine;
	private SpriteRenderer m_centerLogo;
	private SpriteRenderer m_centerTitle;
	private SpriteRenderer m_nextBg;
	
	/// <summary>
	/// The next-turn stage flags likewise begin false. Each stage (appear, line, text, logo,
	/// disappear and background fade) has its own flag.
	/// </summary>
	private bool m_nextTurnAppear = false;
	private bool m_nextLineAppear = false;
	private bool m_nextTextAppear = false;
	private bool m_nextLogoAppear = false;
	private bool m_nextTurnDisappear = false;
	private bool m_nextfadeOutBg = false;
	private bool m_TransitionNextTurn = false;
	/// <summary>
	/// Defaults to 0 until it is set.
	/// </summary>
	private float m_waitBeforeEnd;
	private bool m_initialShow;

	//END TURN TRANSITION
	private GameObject m_endTrans;

	private Transform m_centerEndObj;
	private Transform m_EndLogoObj;
	private Transform m_endLine;
	private TextMesh m_endAtttackLabel;
	private TextMesh m_endPassLabel;
	private SpriteRenderer m_endLogo;
	private SpriteRenderer m_endLogoGhost;
	private SpriteRenderer m_endTitle;
	private SpriteRenderer m_endPass;
	private SpriteRenderer m_endBg;
	
	/// <summary>
	/// The end-turn flags mirror the next-turn set, with an extra pass stage and a stay flag; all
	/// begin false.
	/// </summary>
	private bool m_endTurnAppear = false;
	private bool m_endLineAppear = false;
	private bool m_endTextAppear = false;
	private bool m_endPassAppear = false;
	private bool m_endLogoAppear = false;
	private bool m_endTurnDisappear = false;
	private bool m_endTurnStay = false;

	/// <summary>
	/// Starts equal to BLINK_TIME (0.5) rather than 0, so it already holds one full blink interval.
	/// </summary>
	private float m_Textblink = BLINK_TIME;

	private TapButton m_endTransButton;

	//SPECIAL TRANSITION
	private GameObject m_specialTrans;

	private Sprite m_wbcSpecialSprite;
	private Sprite m_bacSpecialSprite;
	private Sprite m_virSpecialSprite;
	private Sprite m_parSpecialSprite;

	private TapButton m_specialTransButton;

	//SUDDEN DEATH TRANSITION
	private GameObject m_suddenDeathTrans;

	/// <summary>
	/// Sudden death is tracked per player, so each side's flag can be set on its own; both start
	/// false.
	/// </summary>
	private bool m_p1SeenSuddenDeath = false;
	private bool m_p2SeenSuddenDeath = false;

	// CAMERA
	private Camera m_mainCamera;
	/// <summary>
	/// Starts false, so the main camera stays put until a pan is requested.
	/// </summary>
	private bool m_moveCamera = false;
	/// <summary>
	/// Main camera positions over board 1 and board 2 (placed 55 further along x), the board the
	/// camera is on or panning to (1 or 2), and the pan speed in units per second.
	/// </summary>
	private Vector3 m_P1Position = new Vector3(11.875f, 20f, -6.5f);
	/// <summary>
	/// Board 2 sits 66.875 − 11.875 = 55 units along x from board 1, with the same height and
	/// depth. At m_shiftSpeed of 100 units per second, a full pan between them takes 0.55 s.
	/// </summary>
	private Vector3 m_P2Position = new Vector3(66.875f, 20f, -6.5f);
	private int m_currentCamPos;
	private float m_shiftSpeed = 100f;

}
