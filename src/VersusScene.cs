/*
 * Builds player 1's half of the versus race and unit picker plus the screen titles: children of
 * m_versusScreenObj are found with FindChild, each half is placed at a viewport point through
 * m_uiCamera, and portraits and race icons come from Resources.Load. Every tappable child gets a
 * TapButton added at run time. Its start delegate checks m_state and the ready flags, plays the
 * click sound and calls OnPress, and its end delegate changes m_curRace1Selected or
 * m_curPlayer1UnitSelected and refreshes the view. m_versusScreenObj and m_uiCamera must be set,
 * and _InitializeRaceImages run, before _InitializePlayer1Elements.
 */
using UnityEngine;

public partial class VersusScene : Scene {
    private const string VERSUS_SCREEN_PATH = "Graphics/Menu/Versus/VersusScreen";
    private const string POPUP_PREFAB_PATH = "Graphics/Menu/Info/offGameInfo";
    /// <summary>
    /// Child paths looked up with FindChild under m_versusScreenObj, as _InitializePlayer1Elements
    /// does with PLAYER1_ELEMENTS_PATH; each slash steps one level deeper in the hierarchy, as in
    /// the back button path.
    /// </summary>
    private const string PLAYER1_ELEMENTS_PATH = "Player1Elements";
    private const string PLAYER2_ELEMENTS_PATH = "Player2Elements";
    private const string BACK_BUTTON_PATH = "BackButtonHolder/BackButton";

    /// <summary>
    /// Top title text picked by _InitializeTopTitleText from QuestManager's mode: SINGLE gets the
    /// first string, PASSPLAY the second, and any other mode keeps whatever text the TitleText
    /// object already had.
    /// </summary>
    private const string SINGLE_PLAYER = "SINGLE PLAYER";
    private const string MULTI_PLAYER = "MULTI PLAYER";

    /// <summary>
    /// A swipe on a player's half pages the race when it moves farther than this many screen
    /// pixels, as InputManager's SWIPE_DIST_MIN.
    /// </summary>
    private const int TOGGLE_SWIPE_DISTANCE = 50;

    private const string BACK_BUTTON_NORMAL = "Graphics/Menu/UnitSelectv2/Images/BackButton";
    private const string BACK_BUTTON_SELECT = "Graphics/Menu/UnitSelectv2/Images/BackButton2";
    private const string CONFIRM_BUTTON_NORMAL_SPRITE = "Graphics/Menu/UnitSelectv2/Images/CheckButton";
    private const string CONFIRM_BUTTON_SELECT_SPRITE = "Graphics/Menu/UnitSelectv2/Images/CheckButton2";

    /// <summary>
    /// Race icons loaded by _InitializeRaceImages. Like every path handed to Resources.Load here,
    /// they are relative to a Resources folder and carry no file extension. A path with no Sprite
    /// behind it loads as null instead of throwing.
    /// </summary>
    private const string WBC_IMAGE_PATH = "Graphics/Menu/InGame/ver2/icon_wbc";
    private const string BAC_IMAGE_PATH = "Graphics/Menu/InGame/ver2/icon_bacteria";
    private const string VIR_IMAGE_PATH = "Graphics/Menu/InGame/ver2/icon_virus";
    private const string PAR_IMAGE_PATH = "Graphics/Menu/InGame/ver2/icon_pathogen";
    private const string RAN_IMAGE_PATH = "Graphics/Menu/Versus/icon_random";

    private const string WBC_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/WBC/Highlight";
    private const string BAC_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/Bacteria/Highlight";
    private const string VIR_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/Virus/Highlight";
    private const string PAR_HIGHLIGHT = "Graphics/Menu/UnitSelectv2/Images/Pathogen/Highlight";

    /// <summary>
    /// Unit portraits in CurRaceSelected order: WBC, bacteria, virus, parasite, then the RANDOM
    /// picture.
    /// </summary>
    private const string RAN_UNIT_IMAGE = "Graphics/Menu/Versus/random_unit";
    /// <summary>
    /// Five paths per slot: four race portraits, then RAN_UNIT_IMAGE. Index 4 gives the random
    /// picture whichever of the four arrays is read.
    /// </summary>
    private static readonly string[] BASIC_IMAGES =
    {
        "Graphics/Menu/UnitSelectv2/Images/WBC/Tcell",
        "Graphics/Menu/UnitSelectv2/Images/Bacteria/Listeria",
        "Graphics/Menu/UnitSelectv2/Images/Virus/Parvovirus",
        "Graphics/Menu/UnitSelectv2/Images/Pathogen/Plasmodium",
        RAN_UNIT_IMAGE,
    };
    private static readonly string[] TANK_IMAGES =
    {
        "Graphics/Menu/UnitSelectv2/Images/WBC/macrophage",
        "Graphics/Menu/UnitSelectv2/Images/Bacteria/Legionella",
        "Graphics/Menu/UnitSelectv2/Images/Virus/Rotavirus",
        "Graphics/Menu/UnitSelectv2/Images/Pathogen/African",
        RAN_UNIT_IMAGE,
    };
    private static readonly string[] SUPPORT_IMAGES =
    {
        "Graphics/Menu/UnitSelectv2/Images/WBC/Neutrophil",
        "Graphics/Menu/UnitSelectv2/Images/Bacteria/Aureus",
        "Graphics/Menu/UnitSelectv2/Images/Virus/Piconavirus",
        "Graphics/Menu/UnitSelectv2/Images/Pathogen/amoeba",
        RAN_UNIT_IMAGE,
    };
    private static readonly string[] SCOUT_IMAGES =
    {
        "Graphics/Menu/UnitSelectv2/Images/WBC/Bcell",
        "Graphics/Menu/UnitSelectv2/Images/Bacteria/Pyogenes",
        "Graphics/Menu/UnitSelectv2/Images/Virus/Rubivirus",
        "Graphics/Menu/UnitSelectv2/Images/Pathogen/Tricht",
        RAN_UNIT_IMAGE,
    };

    private const string WBC_SCOUT_IMAGE = "Graphics/Menu/Info/scout_wbc";
    private const string BAC_SCOUT_IMAGE = "Graphics/Menu/Info/scout_bacteria";
    private const string VIR_SCOUT_IMAGE = "Graphics/Menu/Info/scout_virus";
    private const string PAR_SCOUT_IMAGE = "Graphics/Menu/Info/scout_parasite";
    private const string AREA_EFFECT_IMAGE = "Graphics/Menu/Info/area_effect";
    private const string UNIT_EFFECT_IMAGE = "Graphics/Menu/Info/unit_effect";

    /// <summary>
    /// Race names as the HUD labels them; the descriptions repeat what the tutorial, the unit info
    /// texts and the Facebook texts say about each race.
    /// </summary>
    private const string WBC_NAME = "WHITE BLOOD CELL";
    private const string BAC_NAME = "BACTERIA";
    private const string VIR_NAME = "VIRUS";
    private const string PAR_NAME = "PROTOZOA";
    private const string RAN_NAME = "RANDOM";

    /// <summary>
    /// The line breaks are written into the strings because a TextMesh does not wrap text by
    /// itself, so each \n decides where a line ends on the label.
    /// </summary>
    private const string WBC_DESC = "The body's defenders.\nTheir scout reveals a\nlarge area of the map.";
    private const string BAC_DESC = "Invading bacteria.\nTheir scout reveals and\ndamages an area of 4 tiles.";
    private const string VIR_DESC = "Invading viruses.\nTheir scout reveals and deals\n2 damage to 2 tiles.";
    private const string PAR_DESC = "Parasites that grow\nstronger every turn to\noverpower other microbes.";
    private const string RAN_DESC = "A race is picked at\nrandom when the\nmatch starts.";

    /// <summary>
    /// Popup info lines, broken by hand with \n for the same reason as the race descriptions.
    /// </summary>
    private const string PAR_BASIC_INFO_TEXT = "Gains +1 attack per turn\n(maximum of 4 attack\npoints)";

    private const string WBC_SPECIAL_INFO_TEXT = "Adds +1 attack aura to\nsurrounding units";
    private const string BAC_SPECIAL_INFO_TEXT = "Adds +1 HP aura to\nsurrounding units as\nlife support";
    private const string PAR_SPECIAL_INFO_TEXT = "Gains +1 HP and + 1 Attack\nper turn (maximum of\n4 HP and 4 attack)";

    private const string WBC_SCOUT_INFO_TEXT = "Reveals an area of 7 tiles\nin the map";
    private const string BAC_SCOUT_INFO_TEXT = "Reveals and deals 1\ndamage to an area of 4\ntiles";
    private const string VIR_SCOUT_INFO_TEXT = "Reveals and deals 2\ndamage to an area of 2\ntiles";
    private const string PAR_SCOUT_INFO_TEXT = "Reveals and instantly\ndestroys any unit on 1\ntile";

    /// <summary>
    /// Scene phase. Every press handler below returns early unless it equals State.START; the
    /// release handlers do not look at it.
    /// </summary>
    private State m_state;
    private NextSceneState m_nextSceneState;

    /// <summary>
    /// m_sceneManager.PrevScene decides whether player 1's race is restored from QuestManager or
    /// reset to WBC in _InitializePlayer1RaceImage.
    /// </summary>
    private SceneManager m_sceneManager;
    private UIManager m_uiManager;
    private GameSoundManager m_soundManager;
    /// <summary>
    /// Camera used for each viewport-to-world placement here. The title and element initializers
    /// call it without a null check, so it must be assigned before they run.
    /// </summary>
    private Camera m_uiCamera;
    private UnitParam m_unitParam;

    private Transform m_versusScreenObj;

    private Transform m_topTitleTextObj;
    private TextMesh m_topTitleText;

    /// <summary>
    /// Viewport positions: each player's title and elements sit at the centre of its half.
    /// </summary>
    private Vector3 m_player1TitlePos = new Vector3(0.25f, 0.5f, 0.0f);
    private Vector3 m_player2TitlePos = new Vector3(0.75f, 0.5f, 0.0f);
    private Vector3 m_player1ElementsPos = new Vector3(0.25f, 0.5f, 0.0f);
    private Vector3 m_player2ElementsPos = new Vector3(0.75f, 0.5f, 0.0f);

    private Transform m_player1TitleTextObj;
    private TextMesh m_player1TitleText;
    private Transform m_player2TitleTextObj;
    private TextMesh m_player2TitleText;

    //Unit images
    private Sprite[] m_basicImagesSprite;
    /// <summary>
    /// Like m_basicImagesSprite, these arrays run parallel to the path arrays above and are filled
    /// by _LoadAllUnitImageSprites. An entry is null when its path found no Sprite.
    /// </summary>
    private Sprite[] m_tankImagesSprite;
    private Sprite[] m_supportImagesSprite;
    private Sprite[] m_scoutImagesSprite;

    private Sprite m_wbcHighlightSprite;
    private Sprite m_bacHighlightSprite;
    private Sprite m_virHighlightSprite;
    private Sprite m_parHighlightSprite;

    //Race images
    private Sprite m_wbcImageSprite;
    private Sprite m_bacImageSprite;
    private Sprite m_virImageSprite;
    private Sprite m_parImageSprite;
    private Sprite m_ranImageSprite;

    /// <summary>
    /// Current race per player, set by the race buttons and stepped by the arrows. The arrow
    /// handlers treat it as ordered, running from 0 up to RANDOM, and wrap at both ends.
    /// </summary>
    private CurRaceSelected m_curRace1Selected;
    private CurRaceSelected m_curRace2Selected;
    /// <summary>
    /// Which unit portrait each player has opened. Every race change writes NONE here before
    /// _UpdatePlayerHexSelectSprites runs.
    /// </summary>
    private CurPlayerUnitSelected m_curPlayer1UnitSelected;
    private CurPlayerUnitSelected m_curPlayer2UnitSelected;

    /// <summary>
    /// Ready flags. m_bIsReadyToStart blocks every press handler below. m_bIsPlayer1Ready blocks
    /// player 1's race buttons and arrows, but _OnPlayer1UnitTap does not check it.
    /// </summary>
    private bool m_bIsPlayer1Ready;
    private bool m_bIsPlayer2Ready;
    private bool m_bIsReadyToStart;

    //Player 1 elements
    private Transform m_player1ElementsObj;

    /// <summary>
    /// Player 1's large race icon. _InitializePlayer1RaceImage sets it to the WBC sprite regardless
    /// of which race it then restores.
    /// </summary>
    private Transform m_race1ImageObj;
    private SpriteRenderer m_race1ImageRenderer;

    private Transform m_player1RaceSelectObj;
    private Transform m_player1WbcRaceObj;
    private Transform m_player1BacRaceObj;
    private Transform m_player1VirRaceObj;
    private Transform m_player1ParRaceObj;
    private Transform m_player1RanRaceObj;

    /// <summary>
    /// Buttons of the race select popup, found under RaceSelect. The Transforms are what
    /// _HidePlayer1RaceButtons and _ShowPlayer1RaceButtons toggle, and the TapButtons below carry
    /// the delegates.
    /// </summary>
    private Transform m_wbcButtonObj1;
    private Transform m_bacteriaButtonObj1;
    private Transform m_virusButtonObj1;
    private Transform m_parasiteButtonObj1;
    private Transform m_randomButtonObj1;
    /// <summary>
    /// Each TapButton is added to its object at run time and stays null until its
    /// _Initialize...Button1 method finds that object.
    /// </summary>
    private TapButton m_wbcButton1;
    private TapButton m_bacteriaButton1;
    private TapButton m_virusButton1;
    private TapButton m_parasiteButton1;
    private TapButton m_randomButton1;

    private Transform m_player1RaceDescriptionObj;
    private TextMesh m_player1RaceDescription;
    private Transform m_player1RaceNameObj;
    private TextMesh m_player1RaceName;

    /// <summary>
    /// For each unit slot, these hold the portrait renderer, the renderer of its Highlight child
    /// and the TapButton added to the slot. All four buttons share _OnPlayer1UnitTap and
    /// _OnPlayer1UnitTapEnd.
    /// </summary>
    private SpriteRenderer m_player1BasicUnit;
    private SpriteRenderer m_player1BasicHighlight;
    private TapButton m_player1BasicUnitButton;
    private SpriteRenderer m_player1TankUnit;
    private SpriteRenderer m_player1TankHighlight;
    private TapButton m_player1TankUnitButton;
    private SpriteRenderer m_player1SupportUnit;
    private SpriteRenderer m_player1SupportHighlight;
    private TapButton m_player1SupportUnitButton;
    private SpriteRenderer m_player1ScoutUnit;
    private SpriteRenderer m_player1ScoutHighlight;
    private TapButton m_player1ScoutUnitButton;

    /// <summary>
    /// Arrow buttons that move m_curRace1Selected one place left or right, with wrap-around at both
    /// ends.
    /// </summary>
    private Transform m_player1LeftArrowObj;
    private TapButton m_player1LeftArrow;
    private Transform m_player1RightArrowObj;
    private TapButton m_player1RightArrow;

    /// <summary>
    /// Confirm button sprites and parts, set up by _InitializePlayer1ConfirmButton, which
    /// _InitializePlayer1Elements calls last.
    /// </summary>
    private Sprite m_player1ConfirmButtonNormalSprite;
    private Sprite m_player1ConfirmButtonSelectSprite;
    private Transform m_player1ConfirmButtonObj;
    private SpriteRenderer m_player1ConfirmButtonRenderer;
    private TapButton m_player1ConfirmButton;

    //Player 2 elements
    private Transform m_player2ElementsObj;

    /// <summary>
    /// Player 2 counterparts of the player 1 fields above.
    /// </summary>
    private Transform m_race2ImageObj;
    private SpriteRenderer m_race2ImageRenderer;

    private Transform m_player2RaceSelectObj;
    private Transform m_player2WbcRaceObj;
    private Transform m_player2BacRaceObj;
    private Transform m_player2VirRaceObj;
    private Transform m_player2ParRaceObj;
    private Transform m_player2RanRaceObj;

    private Transform m_wbcButtonObj2;
    private Transform m_bacteriaButtonObj2;
    private Transform m_virusButtonObj2;
    private Transform m_parasiteButtonObj2;
    private Transform m_randomButtonObj2;
    private TapButton m_wbcButton2;
    private TapButton m_bacteriaButton2;
    private TapButton m_virusButton2;
    private TapButton m_parasiteButton2;
    private TapButton m_randomButton2;

    private Transform m_player2RaceDescriptionObj;
    private TextMesh m_player2RaceDescription;
    private Transform m_player2RaceNameObj;
    private TextMesh m_player2RaceName;

    private SpriteRenderer m_player2BasicUnit;
    private SpriteRenderer m_player2BasicHighlight;
    private TapButton m_player2BasicUnitButton;
    private SpriteRenderer m_player2TankUnit;
    private SpriteRenderer m_player2TankHighlight;
    private TapButton m_player2TankUnitButton;
    private SpriteRenderer m_player2SupportUnit;
    private SpriteRenderer m_player2SupportHighlight;
    private TapButton m_player2SupportUnitButton;
    private SpriteRenderer m_player2ScoutUnit;
    private SpriteRenderer m_player2ScoutHighlight;
    private TapButton m_player2ScoutUnitButton;

    private Transform m_player2LeftArrowObj;
    private TapButton m_player2LeftArrow;
    private Transform m_player2RightArrowObj;
    private TapButton m_player2RightArrow;

    private Transform m_player2ConfirmButtonObj;
    private SpriteRenderer m_player2ConfirmButtonRenderer;
    private TapButton m_player2ConfirmButton;

    //Unit info popups
    private GameObject m_popup1Obj;
    private GameObject m_popup2Obj;
    private Vector3 m_popupScale = Vector3.one;

    private Transform m_popup1TopBarObj;
    private SpriteRenderer m_popup1TopBarRenderer;
    private Transform m_popup2TopBarObj;
    private SpriteRenderer m_popup2TopBarRenderer;

    /// <summary>
    /// Race colours as RGB values in the 0 to 1 range that Color expects; alpha defaults to 1.
    /// </summary>
    private Color m_wbcColor = new Color(0.24f, 0.84f, 0.466f);
    private Color m_bacteriaColor = new Color(0.81f, 0.18f, 0.26f);
    private Color m_virusColor = new Color(0.46f, 0.44f, 0.855f);
    private Color m_parasiteColor = new Color(0.87f, 0.54f, 0.13f);

    private Sprite m_wbcScoutImage;
    private Sprite m_bacScoutImage;
    private Sprite m_virScoutImage;
    private Sprite m_parScoutImage;
    private Sprite m_areaEffectImage;
    private Sprite m_unitEffectImage;

    private Transform m_effectImage1Obj;
    private SpriteRenderer m_effectImage1Renderer;
    private Transform m_effectImage2Obj;
    private SpriteRenderer m_effectImage2Renderer;

    private Transform m_cell1Obj;
    private Transform m_cell2Obj;
    private Transform m_cell3Obj;
    private Transform m_cell3bObj;
    private Transform m_cell4Obj;
    private TextMesh[] m_cell1ObjText;
    private TextMesh[] m_cell2ObjText;
    private TextMesh[] m_cell3ObjText;
    private TextMesh[] m_cell3bObjText;
    private TextMesh[] m_cell4ObjText;

    private Transform m_cell1Obj2;
    private Transform m_cell2Obj2;
    private Transform m_cell3Obj2;
    private Transform m_cell3bObj2;
    private Transform m_cell4Obj2;
    private TextMesh[] m_cell1ObjText2;
    private TextMesh[] m_cell2ObjText2;
    private TextMesh[] m_cell3ObjText2;
    private TextMesh[] m_cell3bObjText2;
    private TextMesh[] m_cell4ObjText2;

    private int m_player1BasicIndex;
    private int m_player1TankIndex;
    private int m_player1SupportIndex;
    private int m_player1ScoutIndex;
    private int m_player2BasicIndex;
    private int m_player2TankIndex;
    private int m_player2SupportIndex;
    private int m_player2ScoutIndex;

    private Transform m_unitTypePopupTextObj1;
    private TextMesh m_unitTypePopupText1;
    private Transform m_unitNamePopupTextObj1;
    private TextMesh m_unitNamePopupText1;
    private Transform m_unitCostPopupTextObj1;
    private TextMesh m_unitCostPopupText1;
    private Transform m_unitAttackPopupTextObj1;
    private TextMesh m_unitAttackPopupText1;
    private Transform m_unitInfoPopupTextObj1;
    private TextMesh m_uniInfoPopupText1;

    private Transform m_unitTypePopupTextObj2;
    private TextMesh m_unitTypePopupText2;
    private Transform m_unitNamePopupTextObj2;
    private TextMesh m_unitNamePopupText2;
    private Transform m_unitCostPopupTextObj2;
    private TextMesh m_unitCostPopupText2;
    private Transform m_unitAttackPopupTextObj2;
    private TextMesh m_unitAttackPopupText2;
    private Transform m_unitInfoPopupTextObj2;
    private TextMesh m_uniInfoPopupText2;

    private Transform m_closeButton1Obj;
    private TapButton m_closeButton1;
    private Transform m_closeButton2Obj;
    private TapButton m_closeButton2;

    //Back button
    private Sprite m_backButtonNormalSprite;
    private Sprite m_backButtonSelectSprite;
    private Transform m_backButtonObj;
    private SpriteRenderer m_backButtonRenderer;
    private TapButton m_backButton;

    private Transform m_hexObj;

    //Black cover fade
    private SpriteRenderer m_blackCoverRenderer;
    private Color m_blackCoverColor = Color.black;
    private bool m_startTimer;
    private bool m_bIsFadeIn;
    private float m_loadingTime;

    //Swipe input
    private bool m_pressed;
    private float m_startTap;
    private float m_endTap;
    private float m_viewPortStartTap;
    private float m_deltaPos;
    private Button m_startButton;
    private Button m_endButton;
    /// <summary>
    /// m_curPressedButton is set by _SetCurPressedButton inside _OnPlayer1UnitTap and read by
    /// _OnPlayer1UnitTapEnd to learn which portrait slot was tapped.
    /// </summary>
    private Button m_curPressedButton;

    /*************Top Title***************/
    void _InitializeTopTitleText() {
        // Without the versus screen, nothing is looked up and the title fields keep the values
        // they had.
        if (m_versusScreenObj == null) {
            return;
        }
        // The path is relative to the versus screen root. A missing child gives null, and the
        // whole title setup is then skipped.
        m_topTitleTextObj = m_versusScreenObj.transform.FindChild("Top/TitleText");
        if (m_topTitleTextObj != null) {
            //Adjust layer
            m_topTitleTextObj.renderer.sortingLayerName = "UI";
            m_topTitleTextObj.renderer.sortingOrder = 4;
            //Get the title text
            m_topTitleText = m_topTitleTextObj.GetComponent<TextMesh>();
            // Only SINGLE and PASSPLAY choose a title; any other mode leaves the text that was
            // authored on the object.
            if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE) {
                _SetTopTitleText(SINGLE_PLAYER);
            }
            else if (QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY) {
                _SetTopTitleText(MULTI_PLAYER);
            }
        }
    }

    /// <summary>
    /// Does nothing until _InitializeTopTitleText has found the TextMesh, so a title set before
    /// that is dropped.
    /// </summary>
    void _SetTopTitleText(string titleText) {
        if (m_topTitleText != null) {
            m_topTitleText.text = titleText;
        }
    }

    /************Player1 Title************/
    void _InitializePlayer1TitleText() {
        if (m_versusScreenObj == null) {
            return;
        }
        m_player1TitleTextObj = m_versusScreenObj.transform.FindChild("Top/Player1Title");
        if (m_player1TitleTextObj != null) {
            //Fix the position
            Transform childT = m_player1TitleTextObj.FindChild("Text");
            // Only x is moved to the viewport point, and y stays where the prefab put it. Going
            // through a Vector2 sets z to 0 when the value is assigned back. With
            // m_player1TitlePos.x at 0.25, the title lands a quarter of the way across the
            // camera's view.
            Vector2 framePos = m_player1TitleTextObj.transform.position;
            framePos.x = m_uiCamera.ViewportToWorldPoint(m_player1TitlePos).x;
            m_player1TitleTextObj.position = framePos;
            //Adjust layer
            childT.renderer.sortingLayerName = "UI";
            childT.renderer.sortingOrder = 4;
            //Get the title text
            m_player1TitleText = childT.GetComponent<TextMesh>();
            if (m_player1TitleText != null) {
                m_player1TitleText.text = "P L A Y E R  1";
            }
        }
    }

    /************Player2 Title************/
    void _InitializePlayer2TitleText() {
        if (m_versusScreenObj == null) {
            return;
        }
        m_player2TitleTextObj = m_versusScreenObj.transform.FindChild("Top/Player2Title");
        if (m_player2TitleTextObj != null) {
            //Fix the position
            Transform childT = m_player2TitleTextObj.FindChild("Text");
            Vector2 framePos = m_player2TitleTextObj.transform.position;
            // Same placement as player 1's title, but at viewport x 0.75, the middle of the right
            // half.
            framePos.x = m_uiCamera.ViewportToWorldPoint(m_player2TitlePos).x;
            m_player2TitleTextObj.position = framePos;
            //Adjust layer
            childT.renderer.sortingLayerName = "UI";
            childT.renderer.sortingOrder = 4;
            //Get the title text
            m_player2TitleText = childT.GetComponent<TextMesh>();
            if (m_player2TitleText != null) {
                m_player2TitleText.text = "P L A Y E R  2";
            }
            // The second title is kept only in PASSPLAY. In any other mode the object is
            // deactivated after its text has been set.
            if (QuestManager.Instance.Mode != QuestManager.MODE.PASSPLAY) {
                m_player2TitleTextObj.gameObject.SetActive(false);
            }
        }
    }

    /********************************* ALL UNIT IMAGES **********************************/
    void _LoadAllUnitImageSprites() {
        //Initializing all sprite array pointers
        m_basicImagesSprite = new Sprite[BASIC_IMAGES.Length];
        // Each sprite array takes its length from the matching path array, which keeps sprite
        // index i paired with path i.
        m_tankImagesSprite = new Sprite[TANK_IMAGES.Length];
        m_supportImagesSprite = new Sprite[SUPPORT_IMAGES.Length];
        m_scoutImagesSprite = new Sprite[SCOUT_IMAGES.Length];

        //Loads all images
        for (int i = 0; i < m_basicImagesSprite.Length; i++) {
            // A path with no Sprite yields null here instead of an exception, so a bad path shows
            // up only as a null slot in the array.
            m_basicImagesSprite[i] = (Sprite)Resources.Load(BASIC_IMAGES[i], typeof(Sprite));
        }
        for (int i = 0; i < m_tankImagesSprite.Length; i++) {
            m_tankImagesSprite[i] = (Sprite)Resources.Load(TANK_IMAGES[i], typeof(Sprite));
        }
        for (int i = 0; i < m_supportImagesSprite.Length; i++) {
            m_supportImagesSprite[i] = (Sprite)Resources.Load(SUPPORT_IMAGES[i], typeof(Sprite));
        }
        for (int i = 0; i < m_scoutImagesSprite.Length; i++) {
            m_scoutImagesSprite[i] = (Sprite)Resources.Load(SCOUT_IMAGES[i], typeof(Sprite));
        }
    }

    /********************************* PLAYER 1 ELEMENTS **********************************/
    void _InitializePlayer1Elements() {
        if (m_versusScreenObj == null) {
            return;
        }
        // If the Player1Elements child is missing, all of player 1's setup is skipped and every
        // player 1 field stays unset.
        m_player1ElementsObj = m_versusScreenObj.transform.FindChild(PLAYER1_ELEMENTS_PATH);
        if (m_player1ElementsObj != null) {
            //Fix the position
            Vector2 framePos = m_uiCamera.ViewportToWorldPoint(m_player1ElementsPos);
            m_player1ElementsObj.position = framePos;
            //Initialize all child elements
            _InitializePlayer1LeftArrow();
            _InitializePlayer1RightArrow();
            _InitializePlayer1RaceImage();
            _InitializePlayer1RaceSelect();
            _InitializePlayer1RaceDescription();
            _InitializePlayer1RaceName();
            _InitializePlayer1RaceUnits();
            _InitializePlayer1ConfirmButton();
        }
    }

    /**************************** PLAYER 1 ELEMENT INITIALIZATIONS ************************/
    //***Race Image***
    void _InitializeRaceImages() {
        // Each of the five icons stays null if its path holds no Sprite.
        // _InitializePlayer1RaceImage assigns the WBC one as soon as it runs.
        m_wbcImageSprite = (Sprite)Resources.Load(WBC_IMAGE_PATH, typeof(Sprite));	
        m_bacImageSprite = (Sprite)Resources.Load(BAC_IMAGE_PATH, typeof(Sprite));	
        m_virImageSprite = (Sprite)Resources.Load(VIR_IMAGE_PATH, typeof(Sprite));
        m_parImageSprite = (Sprite)Resources.Load(PAR_IMAGE_PATH, typeof(Sprite));
        m_ranImageSprite = (Sprite)Resources.Load(RAN_IMAGE_PATH, typeof(Sprite));
    }

    void _InitializePlayer1RaceImage() {
        if (m_player1ElementsObj == null) {
            return;
        }
        m_race1ImageObj = m_player1ElementsObj.FindChild("RaceImage");
        if (m_race1ImageObj != null) {
            //Grab the sprite renderer
            m_race1ImageRenderer = m_race1ImageObj.GetComponent<SpriteRenderer>();
            if (m_race1ImageRenderer != null) {
                //Put the element on the scene
                m_race1ImageRenderer.sprite = m_wbcImageSprite;
            }
            //Check if player came from map selection already and has selected a player1 race
            if (m_sceneManager.PrevScene.GetType().Equals(typeof(MapSelectionScene))) {
                //If he has, set player1 race to the race he selected before
                if (QuestManager.Instance.P1Race != QuestManager.RACE.DEFAULT) {
                    // Maps QuestManager's race to the picker's race. DEFAULT skips the switch, and
                    // any value outside the four cases falls to default. Both leave
                    // m_curRace1Selected at whatever it held before, which is its enum default if
                    // nothing set it.
                    switch (QuestManager.Instance.P1Race) {
                    case QuestManager.RACE.WBC:
                        m_curRace1Selected = CurRaceSelected.WBC;
                        break;
                    case QuestManager.RACE.BAC:
                        m_curRace1Selected = CurRaceSelected.BACTERIA;
                        break;
                    case QuestManager.RACE.VIR:
                        m_curRace1Selected = CurRaceSelected.VIRUS;
                        break;
                    case QuestManager.RACE.PAR:
                        m_curRace1Selected = CurRaceSelected.PARASITE;
                        break;
                    default:
                        break;
                    }
                }
            }
            //Check if player already played the game and is comming from the game scene, if he is
            else if (m_sceneManager.PrevScene.GetType().Equals(typeof(GameScene))) {
                // Same mapping as after map selection, so returning from GameScene reopens the
                // picker on the race player 1 last used.
                if (QuestManager.Instance.P1Race != QuestManager.RACE.DEFAULT) {
                    switch (QuestManager.Instance.P1Race) {
                    case QuestManager.RACE.WBC:
                        m_curRace1Selected = CurRaceSelected.WBC;
                        break;
                    case QuestManager.RACE.BAC:
                        m_curRace1Selected = CurRaceSelected.BACTERIA;
                        break;
                    case QuestManager.RACE.VIR:
                        m_curRace1Selected = CurRaceSelected.VIRUS;
                        break;
                    case QuestManager.RACE.PAR:
                        m_curRace1Selected = CurRaceSelected.PARASITE;
                        break;
                    default:
                        break;
                    }
                }
            }
            //Default goes to the first race that is wbc
            else {
                // Unlike the two branches above, this path ignores QuestManager.Instance.P1Race
                // entirely.
                m_curRace1Selected = CurRaceSelected.WBC;
            }
        }
    }

    //***Race Selector***
    void _InitializePlayer1RaceSelect() {
        if (m_player1ElementsObj == null) {
            return;
        }
        // RaceSelect holds both the race rows and the race buttons. The button initializers below
        // read m_player1RaceSelectObj, so it must be assigned before they are called.
        m_player1RaceSelectObj = m_player1ElementsObj.FindChild("RaceSelect");
        if (m_player1RaceSelectObj != null) {
            //Grab the race select pop up child elements and allow to use these elements in the rest of the scene
            m_player1WbcRaceObj = m_player1RaceSelectObj.FindChild("WBC");
            m_player1BacRaceObj = m_player1RaceSelectObj.FindChild("Bacteria");
            m_player1VirRaceObj = m_player1RaceSelectObj.FindChild("Virus");
            m_player1ParRaceObj = m_player1RaceSelectObj.FindChild("Parasite");
            m_player1RanRaceObj = m_player1RaceSelectObj.FindChild("Random");
            _InitializeWbcButton1();
            _InitializeBacteriaButton1();
            _InitializeVirusButton1();
            _InitializeParasiteButton1();
            _InitializeRandomButton1();
        }
    }

    /*************HIDE PLAYER 1 RACE SELECT BUTTONS IN THE POP UP******************/
    void _HidePlayer1RaceButtons() {
        // Each button is checked for null and for its current state, so missing buttons are
        // skipped and SetActive runs only when the state actually changes.
        if (m_wbcButtonObj1 != null) {
            if (m_wbcButtonObj1.gameObject.activeSelf) {
                m_wbcButtonObj1.gameObject.SetActive(false);
            }
        }
        if (m_bacteriaButtonObj1 != null) {
            if (m_bacteriaButtonObj1.gameObject.activeSelf) {
                m_bacteriaButtonObj1.gameObject.SetActive(false);
            }
        }
        if (m_virusButtonObj1 != null) {
            if (m_virusButtonObj1.gameObject.activeSelf) {
                m_virusButtonObj1.gameObject.SetActive(false);
            }
        }
        if (m_parasiteButtonObj1 != null) {
            if (m_parasiteButtonObj1.gameObject.activeSelf) {
                m_parasiteButtonObj1.gameObject.SetActive(false);
            }
        }
        if (m_randomButtonObj1 != null) {
            if (m_randomButtonObj1.gameObject.activeSelf) {
                m_randomButtonObj1.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Reverse of _HidePlayer1RaceButtons. The race and arrow handlers call it right after
    /// _HidePopup1, so the race buttons return whenever popup 1 closes that way.
    /// </summary>
    void _ShowPlayer1RaceButtons() {
        if (m_wbcButtonObj1 != null) {
            if (!m_wbcButtonObj1.gameObject.activeSelf) {
                m_wbcButtonObj1.gameObject.SetActive(true);
            }
        }
        if (m_bacteriaButtonObj1 != null) {
            if (!m_bacteriaButtonObj1.gameObject.activeSelf) {
                m_bacteriaButtonObj1.gameObject.SetActive(true);
            }
        }
        if (m_virusButtonObj1 != null) {
            if (!m_virusButtonObj1.gameObject.activeSelf) {
                m_virusButtonObj1.gameObject.SetActive(true);
            }
        }
        if (m_parasiteButtonObj1 != null) {
            if (!m_parasiteButtonObj1.gameObject.activeSelf) {
                m_parasiteButtonObj1.gameObject.SetActive(true);
            }
        }
        if (m_randomButtonObj1 != null) {
            if (!m_randomButtonObj1.gameObject.activeSelf) {
                m_randomButtonObj1.gameObject.SetActive(true);
            }
        }
    }

    /**************POPUP1 BUTTONS*****************/
    void _InitializeWbcButton1() {
        if (m_player1RaceSelectObj == null) {
            return;
        }
        // AddComponent attaches a new TapButton at run time. Initialize is called on it before
        // both delegates are set.
        m_wbcButtonObj1 = m_player1RaceSelectObj.FindChild("WBCButton");
        if (m_wbcButtonObj1 != null) {
            m_wbcButton1 = m_wbcButtonObj1.gameObject.AddComponent<TapButton>();
            if (m_wbcButton1 != null) {
                m_wbcButton1.Initialize();
                m_wbcButton1.SetStartDelegate(_OnWBCButton1Tap);
                m_wbcButton1.SetEndDelegate(_OnWBCButton1TapEnd);
            }
        }
    }
    void _OnWBCButton1Tap() {
        // Press handler: it ignores the tap unless the scene is in State.START, the match is not
        // about to start and player 1 is not ready. Otherwise it plays the click and calls OnPress
        // on the button.
        if (m_wbcButton1 == null || m_bIsReadyToStart || m_state != State.START || m_bIsPlayer1Ready) {
            return;
        }
        _PlayButtonClickSound();
        m_wbcButton1.OnPress();
    }
    void _OnWBCButton1TapEnd() {
        // Release handler: it selects WBC, closes popup 1, restores the race buttons and refreshes
        // the player elements. It then clears the unit choice before the hex sprites are
        // refreshed, so that refresh sees NONE.
        m_curRace1Selected = CurRaceSelected.WBC;
        _HidePopup1();
        _ShowPlayer1RaceButtons();
        _UpdatePlayerElements();
        m_curPlayer1UnitSelected = CurPlayerUnitSelected.NONE;
        _UpdatePlayerHexSelectSprites();
    }


    void _InitializeBacteriaButton1() {
        if (m_player1RaceSelectObj == null) {
            return;
        }
        m_bacteriaButtonObj1 = m_player1RaceSelectObj.FindChild("BacteriaButton");
        if (m_bacteriaButtonObj1 != null) {
            m_bacteriaButton1 = m_bacteriaButtonObj1.gameObject.AddComponent<TapButton>();
            if (m_bacteriaButton1 != null) {
                m_bacteriaButton1.Initialize();
                m_bacteriaButton1.SetStartDelegate(_OnBacteriaButton1Tap);
                m_bacteriaButton1.SetEndDelegate(_OnBacteriaButton1TapEnd);
            }
        }
    }
    void _OnBacteriaButton1Tap() {
        if (m_bacteriaButton1 == null || m_bIsReadyToStart || m_state != State.START || m_bIsPlayer1Ready) {
            return;
        }
        _PlayButtonClickSound();
        m_bacteriaButton1.OnPress();
    }
    /// <summary>
    /// Same steps as the WBC release handler, with BACTERIA as the race.
    /// </summary>
    void _OnBacteriaButton1TapEnd() {
        m_curRace1Selected = CurRaceSelected.BACTERIA;
        _HidePopup1();
        _ShowPlayer1RaceButtons();
        _UpdatePlayerElements();
        m_curPlayer1UnitSelected = CurPlayerUnitSelected.NONE;
        _UpdatePlayerHexSelectSprites();
    }


    void _InitializeVirusButton1() {
        if (m_player1RaceSelectObj == null) {
            return;
        }
        m_virusButtonObj1 = m_player1RaceSelectObj.FindChild("VirusButton");
        if (m_virusButtonObj1 != null) {
            m_virusButton1 = m_virusButtonObj1.gameObject.AddComponent<TapButton>();
            if (m_virusButton1 != null) {
                m_virusButton1.Initialize();
                m_virusButton1.SetStartDelegate(_OnVirusButton1Tap);
                m_virusButton1.SetEndDelegate(_OnVirusButton1TapEnd);
            }
        }
    }
    void _OnVirusButton1Tap() {
        if (m_virusButton1 == null || m_bIsReadyToStart || m_state != State.START || m_bIsPlayer1Ready) {
            return;
        }
        _PlayButtonClickSound();
        m_virusButton1.OnPress();
    }
    void _OnVirusButton1TapEnd() {
        // Same sequence again for VIRUS. The unit choice is cleared only after
        // _UpdatePlayerElements, but before _UpdatePlayerHexSelectSprites reads it.
        m_curRace1Selected = CurRaceSelected.VIRUS;
        _HidePopup1();
        _ShowPlayer1RaceButtons();
        _UpdatePlayerElements();
        m_curPlayer1UnitSelected = CurPlayerUnitSelected.NONE;
        _UpdatePlayerHexSelectSprites();
    }


    void _InitializeParasiteButton1() {
        if (m_player1RaceSelectObj == null) {
            return;
        }
        m_parasiteButtonObj1 = m_player1RaceSelectObj.FindChild("ParasiteButton");
        if (m_parasiteButtonObj1 != null) {
            m_parasiteButton1 = m_parasiteButtonObj1.gameObject.AddComponent<TapButton>();
            if (m_parasiteButton1 != null) {
                m_parasiteButton1.Initialize();
                m_parasiteButton1.SetStartDelegate(_OnParasiteButton1Tap);
                m_parasiteButton1.SetEndDelegate(_OnParasiteButton1TapEnd);
            }
        }
    }
    void _OnParasiteButton1Tap() {
        if (m_parasiteButton1 == null || m_bIsReadyToStart || m_state != State.START || m_bIsPlayer1Ready) {
            return;
        }
        _PlayButtonClickSound();
        m_parasiteButton1.OnPress();
    }
    void _OnParasiteButton1TapEnd() {
        // Same sequence for PARASITE.
        m_curRace1Selected = CurRaceSelected.PARASITE;
        _HidePopup1();
        _ShowPlayer1RaceButtons();
        _UpdatePlayerElements();
        m_curPlayer1UnitSelected = CurPlayerUnitSelected.NONE;
        _UpdatePlayerHexSelectSprites();
    }


    void _InitializeRandomButton1() {
        if (m_player1RaceSelectObj == null) {
            return;
        }
        m_randomButtonObj1 = m_player1RaceSelectObj.FindChild("RandomButton");
        if (m_randomButtonObj1 != null) {
            m_randomButton1 = m_randomButtonObj1.gameObject.AddComponent<TapButton>();
            if (m_randomButton1 != null) {
                m_randomButton1.Initialize();
                m_randomButton1.SetStartDelegate(_OnRandomButton1Tap);
                m_randomButton1.SetEndDelegate(_OnRandomButton1TapEnd);
            }
        }
    }
    void _OnRandomButton1Tap() {
        if (m_randomButton1 == null || m_bIsReadyToStart || m_state != State.START || m_bIsPlayer1Ready) {
            return;
        }
        _PlayButtonClickSound();
        m_randomButton1.OnPress();
    }
    void _OnRandomButton1TapEnd() {
        // Choosing RANDOM also makes _OnPlayer1UnitTap ignore portrait taps until another race is
        // chosen.
        m_curRace1Selected = CurRaceSelected.RANDOM;
        _HidePopup1();
        _ShowPlayer1RaceButtons();
        _UpdatePlayerElements();
        m_curPlayer1UnitSelected = CurPlayerUnitSelected.NONE;
        _UpdatePlayerHexSelectSprites();
    }


    //**********Description**********
    void _InitializePlayer1RaceDescription() {
        if (m_player1ElementsObj == null) {
            return;
        }
        // The Description object's renderer is used without a null check once the object is found,
        // so the object must have one.
        m_player1RaceDescriptionObj = m_player1ElementsObj.FindChild("Description");
        if (m_player1RaceDescriptionObj != null) {
            //Adjust layer
            m_player1RaceDescriptionObj.renderer.sortingLayerName = "UI"; 
            m_player1RaceDescriptionObj.renderer.sortingOrder = 4;
            //Grab the text mesh component from the run time race description
            m_player1RaceDescription = m_player1RaceDescriptionObj.GetComponent<TextMesh>();
        }
    }

    //**********Name**********
    void _InitializePlayer1RaceName() {
        if (m_player1ElementsObj == null) {
            return;
        }
        // The name label is the Text child of RaceName, not RaceName itself.
        m_player1RaceNameObj = m_player1ElementsObj.FindChild("RaceName/Text");
        if (m_player1RaceNameObj != null) {
            //Adjust layer
            m_player1RaceNameObj.renderer.sortingLayerName = "UI"; 
            m_player1RaceNameObj.renderer.sortingOrder = 4;
            //Grab the text mesh component from the run time race name
            m_player1RaceName = m_player1RaceNameObj.GetComponent<TextMesh>();
        }
    }

    //*********Units********
    void _InitializePlayer1RaceUnits() {
        if (m_player1ElementsObj == null) {
            return;
        }
        //**Basic**
        Transform childT = m_player1ElementsObj.FindChild("UnitFrame/Basic");
        m_player1BasicUnit = childT.GetComponent<SpriteRenderer>();
        m_player1BasicHighlight = childT.FindChild("Highlight").GetComponent<SpriteRenderer>();
        // Every slot gets the same two delegates, and the slot that was hit is worked out later by
        // _SetCurPressedButton.
        m_player1BasicUnitButton = childT.gameObject.AddComponent<TapButton>();
        if (m_player1BasicUnitButton != null) {
            m_player1BasicUnitButton.Initialize();
            m_player1BasicUnitButton.SetStartDelegate(_OnPlayer1UnitTap);
            m_player1BasicUnitButton.SetEndDelegate(_OnPlayer1UnitTapEnd);
        }
        //**Tank**
        childT = m_player1ElementsObj.FindChild("UnitFrame/Tank");
        m_player1TankUnit = childT.GetComponent<SpriteRenderer>();
        m_player1TankHighlight = childT.FindChild("Highlight").GetComponent<SpriteRenderer>();
        m_player1TankUnitButton = childT.gameObject.AddComponent<TapButton>();
        if (m_player1TankUnitButton != null) {
            m_player1TankUnitButton.Initialize();
            m_player1TankUnitButton.SetStartDelegate(_OnPlayer1UnitTap);
            m_player1TankUnitButton.SetEndDelegate(_OnPlayer1UnitTapEnd);
        }
        //**Support**
        childT = m_player1ElementsObj.FindChild("UnitFrame/Support");
        m_player1SupportUnit = childT.GetComponent<SpriteRenderer>();
        m_player1SupportHighlight = childT.FindChild("Highlight").GetComponent<SpriteRenderer>();
        m_player1SupportUnitButton = childT.gameObject.AddComponent<TapButton>();
        if (m_player1SupportUnitButton != null) {
            m_player1SupportUnitButton.Initialize();
            m_player1SupportUnitButton.SetStartDelegate(_OnPlayer1UnitTap);
            m_player1SupportUnitButton.SetEndDelegate(_OnPlayer1UnitTapEnd);
        }
        //**Scout**
        childT = m_player1ElementsObj.FindChild("UnitFrame/Scout");
        m_player1ScoutUnit = childT.GetComponent<SpriteRenderer>();
        m_player1ScoutHighlight = childT.FindChild("Highlight").GetComponent<SpriteRenderer>();
        m_player1ScoutUnitButton = childT.gameObject.AddComponent<TapButton>();
        if (m_player1ScoutUnitButton != null) {
            m_player1ScoutUnitButton.Initialize();
            m_player1ScoutUnitButton.SetStartDelegate(_OnPlayer1UnitTap);
            m_player1ScoutUnitButton.SetEndDelegate(_OnPlayer1UnitTapEnd);
        }
    }

    void _OnPlayer1UnitTap() {
        // Portrait taps need State.START and no pending start, and they are ignored while player
        // 1's race is RANDOM. m_bIsPlayer1Ready is not checked here, unlike on the race buttons
        // and arrows.
        if (m_state != State.START || m_bIsReadyToStart || m_curRace1Selected == CurRaceSelected.RANDOM) {
            return;
        }

        //Play sound as a button
        _PlayButtonClickSound();
        //Find out which button was pressed
        _SetCurPressedButton();
        //Highlight that portrait
        if (m_curPressedButton != null) {
            // OnPress goes to the TapButton found with GetComponent on the pressed object, not to
            // a stored field, because all four slots share this handler.
            m_curPressedButton.gameObject.GetComponent<TapButton>().OnPress();
        }
    }

    void _OnPlayer1UnitTapEnd() {
        //Check the current highlighted unit
        switch (m_curPressedButton.name) {
        // The names Basic, Tank, Support and Scout match the FindChild paths in
        // _InitializePlayer1RaceUnits. An unmatched name leaves m_curPlayer1UnitSelected as it
        // was. m_curPressedButton must already be set by _OnPlayer1UnitTap, since its name is read
        // without a null check.
        case "Basic":
            m_curPlayer1UnitSelected = CurPlayerUnitSelected.BASIC;
            break;
        case "Tank":
            m_curPlayer1UnitSelected = CurPlayerUnitSelected.TANK;
            break;
        case "Support":
            m_curPlayer1UnitSelected = CurPlayerUnitSelected.SUPPORT;
            break;
        case "Scout":
            m_curPlayer1UnitSelected = CurPlayerUnitSelected.SCOUT;
            break;
        default:
            break;
        }
        // The highlights are refreshed first, then popup 1 is filled for the chosen unit before it
        // is shown. The race buttons are hidden while the popup is open, and the race and arrow
        // handlers show them again.
        _UpdatePlayerHexSelectSprites();
        _UpdatePopup1Elements();
        _ShowPopup1();
        _HidePlayer1RaceButtons();
    }

    //****Left Arrow*****
    void _InitializePlayer1LeftArrow() {
        if (m_player1ElementsObj == null) {
            return;
        }
        m_player1LeftArrowObj = m_player1ElementsObj.FindChild("LeftArrow");
        if (m_player1LeftArrowObj != null) {
            m_player1LeftArrow = m_player1LeftArrowObj.gameObject.AddComponent<TapButton>();
            if (m_player1LeftArrow != null) {
                m_player1LeftArrow.Initialize();
                m_player1LeftArrow.SetStartDelegate(_OnPlayer1LeftArrowTap);
                m_player1LeftArrow.SetEndDelegate(_OnPlayer1LeftArrowTapEnd);
            }
        }
    }

    void _OnPlayer1LeftArrowTap() {
        // Same gate as the race buttons: START state, no pending start and player 1 not ready.
        if (m_player1LeftArrow == null || m_state != State.START || m_bIsReadyToStart || m_bIsPlayer1Ready) {
            return;
        }
        _PlayButtonClickSound();
        m_player1LeftArrow.OnPress();
    }

    void _OnPlayer1LeftArrowTapEnd() {
        // Steps one race back, wrapping from the lowest value to RANDOM. With the order WBC,
        // BACTERIA, VIRUS, PARASITE, RANDOM, a tap from VIRUS lands on BACTERIA and a tap from WBC
        // (0) lands on RANDOM.
        if (m_curRace1Selected > 0) {
            //Left to Right
            m_curRace1Selected--;
        }
        //Go from first index to last
        else {
            m_curRace1Selected = CurRaceSelected.RANDOM;
        }
        // Then the same refresh as a race button: popup closed, race buttons shown, elements
        // updated, and the unit choice cleared before the hex sprites refresh.
        _HidePopup1();
        _ShowPlayer1RaceButtons();
        _UpdatePlayerElements();
        m_curPlayer1UnitSelected = CurPlayerUnitSelected.NONE;
        _UpdatePlayerHexSelectSprites();
    }

    //****Right Arrow*****
    void _InitializePlayer1RightArrow() {
        if (m_player1ElementsObj == null) {
            return;
        }
        m_player1RightArrowObj = m_player1ElementsObj.FindChild("RightArrow");
        if (m_player1RightArrowObj != null) {
            m_player1RightArrow = m_player1RightArrowObj.gameObject.AddComponent<TapButton>();
            if (m_player1RightArrow != null) {
                m_player1RightArrow.Initialize();
                m_player1RightArrow.SetStartDelegate(_OnPlayer1RightArrowTap);
                m_player1RightArrow.SetEndDelegate(_OnPlayer1RightArrowTapEnd);
            }
        }
    }

    void _OnPlayer1RightArrowTap() {
        // Same gate as the left arrow and the race buttons.
        if (m_player1RightArrow == null || m_state != State.START || m_bIsReadyToStart || m_bIsPlayer1Ready) {
            return;
        }
        _PlayButtonClickSound();
        m_player1RightArrow.OnPress();
    }

    void _OnPlayer1RightArrowTapEnd() {
        // Steps one race forward until RANDOM, then wraps to WBC. From PARASITE it goes to RANDOM,
        // and from RANDOM back to WBC.
        if (m_curRace1Selected < CurRaceSelected.RANDOM) {
            //Right to Left
            m_curRace1Selected++;
        }
        //Go from last index to first
        else {
            m_curRace1Selected = CurRaceSelected.WBC;
        }
        _HidePopup1();
        _ShowPlayer1RaceButtons();
        _UpdatePlayerElements();
        m_curPlayer1UnitSelected = CurPlayerUnitSelected.NONE;
        _UpdatePlayerHexSelectSprites();
    }
}
