using UnityEngine;

public partial class VersusScene : Scene {

    /*************Top Title***************/
    void _InitializeTopTitleText() {
        if (m_versusScreenObj == null) {
            return;
        }
        m_topTitleTextObj = m_versusScreenObj.transform.FindChild("Top/TitleText");
        if (m_topTitleTextObj != null) {
            //Adjust layer
            m_topTitleTextObj.renderer.sortingLayerName = "UI";
            // Text meshes go on the UI sorting layer at order 4 so that they draw above the
            // sprites on that layer with lower orders.
            m_topTitleTextObj.renderer.sortingOrder = 4;
            //Get the title text
            m_topTitleText = m_topTitleTextObj.GetComponent<TextMesh>();
            // Modes other than single play and pass-and-play keep whatever text the scene object
            // already has.
            if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLEPLAY) {
                _SetTopTitleText(SINGLE_PLAYER);
            }
            else if (QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY) {
                _SetTopTitleText(MULTI_PLAYER);
            }
        }
    }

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
            // Only x is taken from the viewport position. y comes from the frame's current
            // position, and assigning to a Vector2 drops z.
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
            // The player two title is shown only in pass-and-play. Every other mode hides it.
            if (QuestManager.Instance.Mode != QuestManager.MODE.PASSPLAY) {
                m_player2TitleTextObj.gameObject.SetActive(false);
            }
        }
    }

    /********************************* ALL UNIT IMAGES **********************************/
    void _LoadAllUnitImageSprites() {
        //Initializing all sprite array pointers
        m_basicImagesSprite = new Sprite[BASIC_IMAGES.Length];
        m_tankImagesSprite = new Sprite[TANK_IMAGES.Length];
        m_supportImagesSprite = new Sprite[SUPPORT_IMAGES.Length];
        m_scoutImagesSprite = new Sprite[SCOUT_IMAGES.Length];

        //Loads all images
        for (int i = 0; i < m_basicImagesSprite.Length; i++) {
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
        // Race sprites are loaded once here and shared by every redraw of the race image.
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
                    // RACE has no random case, so a RANDOM pick can never be restored here. Only
                    // the four concrete races map across, and any other value falls through
                    // unchanged.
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
                m_curRace1Selected = CurRaceSelected.WBC;
            }
        }
    }

    //***Race Selector***
    void _InitializePlayer1RaceSelect() {
        if (m_player1ElementsObj == null) {
            return;
        }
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
        if (m_wbcButtonObj1 != null) {
            // SetActive is called only when the state would actually change, so repeated hides are
            // no-ops.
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

    void _ShowPlayer1RaceButtons() {
        if (m_wbcButtonObj1 != null) {
            // Showing skips buttons that are already active, and it skips null buttons whose scene
            // child was not found.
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
        m_wbcButtonObj1 = m_player1RaceSelectObj.FindChild("WBCButton");
        if (m_wbcButtonObj1 != null) {
            // TapButton is added at runtime, so calling this twice would stack a second component
            // and a second delegate pair on the same object.
            m_wbcButton1 = m_wbcButtonObj1.gameObject.AddComponent<TapButton>();
            if (m_wbcButton1 != null) {
                m_wbcButton1.Initialize();
                m_wbcButton1.SetStartDelegate(_OnWBCButton1Tap);
                m_wbcButton1.SetEndDelegate(_OnWBCButton1TapEnd);
            }
        }
    }
    void _OnWBCButton1Tap() {
        // Race picks are ignored once the match is about to start, outside the START state, or
        // after player one is ready. The TapEnd handlers do not repeat this check.
        if (m_wbcButton1 == null || m_bIsReadyToStart || m_state != State.START || m_bIsPlayer1Ready) {
            return;
        }
        _PlayButtonClickSound();
        m_wbcButton1.OnPress();
    }
    void _OnWBCButton1TapEnd() {
        m_curRace1Selected = CurRaceSelected.WBC;
        _HidePopup1();
        _ShowPlayer1RaceButtons();
        _UpdatePlayerElements();
        // Every race pick runs the same steps in the same order: close the unit popup, bring back
        // the race buttons it hid, redraw for the new race, then clear the unit selection and its
        // highlight.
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
        // Portraits stay inert while RANDOM is shown, because no concrete race exists whose units
        // could be detailed.
        if (m_state != State.START || m_bIsReadyToStart || m_curRace1Selected == CurRaceSelected.RANDOM) {
            return;
        }

        //Play sound as a button
        _PlayButtonClickSound();
        //Find out which button was pressed
        _SetCurPressedButton();
        //Highlight that portrait
        if (m_curPressedButton != null) {
            // The pressed portrait is looked up through its own TapButton, so each portrait must
            // have had one added in _InitializePlayer1RaceUnits.
            m_curPressedButton.gameObject.GetComponent<TapButton>().OnPress();
        }
    }

    void _OnPlayer1UnitTapEnd() {
        //Check the current highlighted unit
        switch (m_curPressedButton.name) {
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
        _UpdatePlayerHexSelectSprites();
        _UpdatePopup1Elements();
        _ShowPopup1();
        // The race buttons are hidden while the unit popup is open. Every race or arrow TapEnd
        // shows them again.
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
        // The arrows are also locked once player one is ready, so the race cannot change after
        // confirming.
        if (m_player1LeftArrow == null || m_state != State.START || m_bIsReadyToStart || m_bIsPlayer1Ready) {
            return;
        }
        _PlayButtonClickSound();
        m_player1LeftArrow.OnPress();
    }

    /// <summary>
    /// The arrows step through CurRaceSelected by its numeric value, so they assume WBC is 0,
    /// RANDOM is the last value and the values between are contiguous. Adding or reordering a race
    /// changes both the paging order and the wrap points.
    /// </summary>
    void _OnPlayer1LeftArrowTapEnd() {
        // Paging left from WBC (0) wraps to RANDOM instead of going below the first value.
        if (m_curRace1Selected > 0) {
            //Left to Right
            m_curRace1Selected--;
        }
        //Go from first index to last
        else {
            m_curRace1Selected = CurRaceSelected.RANDOM;
        }
        _HidePopup1();
        _ShowPlayer1RaceButtons();
        _UpdatePlayerElements();
        // The unit choice is cleared after the race changes, so the hex highlight does not point
        // at a portrait of the previous race.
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
        if (m_player1RightArrow == null || m_state != State.START || m_bIsReadyToStart || m_bIsPlayer1Ready) {
            return;
        }
        _PlayButtonClickSound();
        m_player1RightArrow.OnPress();
    }

    void _OnPlayer1RightArrowTapEnd() {
        // Paging right from RANDOM wraps back to WBC, mirroring the left arrow.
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
