/*
 * Runs the lifecycle of the two-player versus page, where each player picks a race and one of four
 * units shown as hex pictures. Initialize builds the page under a black cover and sets READY, and
 * the first fade-out then switches the page to START. Update acts on Escape, page logic and swipes
 * only in START, but runs the cover timer every frame. The timer either reveals the page or, after
 * a fade-in, hands control to the next scene. The two hex refresh methods read the same race and
 * unit selections and the sprite arrays, and OnExit drops the button references before destroying
 * the page's root object.
 */
using UnityEngine;

public partial class VersusScene : Scene 
{
    /// <summary>
    /// NONE means Initialize has not run yet, READY means the page is built but still covered, and
    /// START is the only state in which input and page updates run.
    /// </summary>
    private enum State
    {
        NONE = 0,
        START,
        READY,
        INACTIVE,
    }
    
    /// <summary>
    /// Set just before a fade-in to choose where the finished fade goes: BACK opens ModeSelectScene
    /// and NEXT opens MapSelectionScene. With NONE the fade ends on a black screen and no scene is
    /// loaded.
    /// </summary>
    private enum NextSceneState
    {
        NONE = 0,
        BACK,
        NEXT,
    }
    
    /// <summary>
    /// The numeric values are used directly as indexes into the per-role sprite arrays, so WBC
    /// reads element 0 and PARASITE reads element 3.
    /// </summary>
    private enum CurRaceSelected
    {
        NONE = -1,
        WBC = 0,
        BACTERIA,
        VIRUS,
        PARASITE,
        RANDOM,
    };

    /// <summary>
    /// Says which of the four hex highlights is lit for a player; NONE lights none of them.
    /// </summary>
    private enum CurPlayerUnitSelected
    {
        NONE = 0,
        BASIC,
        TANK,
        SUPPORT,
        SCOUT,
    };

    /// <summary>
    /// Full refresh of both players' hexes. It re-enables every unit picture, turns every highlight
    /// off, reloads the tile-count indices and the race highlight sprite, sets the unit pictures,
    /// and then lights only the selected unit.
    /// </summary>
    private void _UpdatePlayerHexSprites()
    {
        m_player1TankUnit.gameObject.SetActive(true);
        m_player1BasicUnit.gameObject.SetActive(true);
        m_player1SupportUnit.gameObject.SetActive(true);
        m_player1ScoutUnit.gameObject.SetActive(true);
        
        m_player2TankUnit.gameObject.SetActive(true);
        m_player2BasicUnit.gameObject.SetActive(true);
        m_player2SupportUnit.gameObject.SetActive(true);
        m_player2ScoutUnit.gameObject.SetActive(true);
        
        // Every highlight is switched off first, so that exactly one of them, or none, is lit when
        // the selection switches below turn one back on.
        m_player1BasicHighlight.gameObject.SetActive(false);
        m_player1TankHighlight.gameObject.SetActive(false);
        m_player1SupportHighlight.gameObject.SetActive(false);
        m_player1ScoutHighlight.gameObject.SetActive(false);
        
        m_player2BasicHighlight.gameObject.SetActive(false);
        m_player2TankHighlight.gameObject.SetActive(false);
        m_player2SupportHighlight.gameObject.SetActive(false);
        m_player2ScoutHighlight.gameObject.SetActive(false);

        Sprite playerRaceImage = null;
        // Each race maps its tank, basic, support and scout roles to four UnitManager unit types
        // and stores the TileCount of each one as that role's index. For example, BACTERIA stores
        // the counts of BAC_LEGIO, BAC_LISTE, BAC_STAUR and BAC_STPYO.
        switch (m_curRace1Selected)
        {
            case CurRaceSelected.WBC:
                m_player1TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_MACRO);
                m_player1BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_TCELL);
                m_player1SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_NETRO);
                m_player1ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_BCELL);
                playerRaceImage = m_wbcHighlightSprite;
                break;
            case CurRaceSelected.BACTERIA:
                m_player1TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_LEGIO);
                m_player1BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_LISTE);
                m_player1SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_STAUR);
                m_player1ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_STPYO);
                playerRaceImage = m_bacHighlightSprite;
                break;
            case CurRaceSelected.VIRUS:
                m_player1TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_ROTAV);
                m_player1BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_PARVO);
                m_player1SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_PICOR);
                m_player1ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_RUBIV);
                playerRaceImage = m_virHighlightSprite;
                break;
            case CurRaceSelected.PARASITE:
                m_player1TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_AFTRY);
                m_player1BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_PLASM);
                m_player1SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_AMOEB);
                m_player1ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_TRICH);
                playerRaceImage = m_parHighlightSprite;
                break;
            // RANDOM leaves the four index fields at their earlier values and leaves
            // playerRaceImage null, so all four of this player's highlights get a null sprite
            // below.
            case CurRaceSelected.RANDOM:
                break;
        }

        {
            // The race value is the array index, so VIRUS (2) gives each role the third sprite of
            // its array.
            m_player1BasicUnit.sprite = m_basicImagesSprite[(int) m_curRace1Selected];
            m_player1TankUnit.sprite = m_tankImagesSprite[(int) m_curRace1Selected];
            m_player1SupportUnit.sprite = m_supportImagesSprite[(int) m_curRace1Selected];
            m_player1ScoutUnit.sprite = m_scoutImagesSprite[(int) m_curRace1Selected];

            // All four highlights share the race's highlight sprite. Only the one enabled by the
            // next switch is visible.
            m_player1BasicHighlight.sprite = playerRaceImage;
            m_player1TankHighlight.sprite = playerRaceImage;
            m_player1SupportHighlight.sprite = playerRaceImage;
            m_player1ScoutHighlight.sprite = playerRaceImage;
        }

        switch (m_curPlayer1UnitSelected)
        {
            case CurPlayerUnitSelected.NONE:
                break;
            case CurPlayerUnitSelected.BASIC:
                m_player1BasicHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.TANK:
                m_player1TankHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.SUPPORT:
                m_player1SupportHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.SCOUT:
                m_player1ScoutHighlight.gameObject.SetActive(true);
                break;
        }

        // Cleared again so that a RANDOM choice for player 2 does not reuse player 1's highlight
        // sprite.
        playerRaceImage = null;
        switch (m_curRace2Selected)
        {
            case CurRaceSelected.WBC:
                m_player2TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_MACRO);
                m_player2BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_TCELL);
                m_player2SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_NETRO);
                m_player2ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_BCELL);
                playerRaceImage = m_wbcHighlightSprite;
                break;
            case CurRaceSelected.BACTERIA:
                m_player2TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_LEGIO);
                m_player2BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_LISTE);
                m_player2SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_STAUR);
                m_player2ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_STPYO);
                playerRaceImage = m_bacHighlightSprite;
                break;
            case CurRaceSelected.VIRUS:
                m_player2TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_ROTAV);
                m_player2BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_PARVO);
                m_player2SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_PICOR);
                m_player2ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_RUBIV);
                playerRaceImage = m_virHighlightSprite;
                break;
            case CurRaceSelected.PARASITE:
                m_player2TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_AFTRY);
                m_player2BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_PLASM);
                m_player2SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_AMOEB);
                m_player2ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_TRICH);
                playerRaceImage = m_parHighlightSprite;
                break;
            case CurRaceSelected.RANDOM:
                break;
        }

        {
            m_player2BasicUnit.sprite = m_basicImagesSprite[(int) m_curRace2Selected];
            m_player2TankUnit.sprite = m_tankImagesSprite[(int) m_curRace2Selected];
            m_player2SupportUnit.sprite = m_supportImagesSprite[(int) m_curRace2Selected];
            m_player2ScoutUnit.sprite = m_scoutImagesSprite[(int) m_curRace2Selected];
            
            m_player2BasicHighlight.sprite = playerRaceImage;
            m_player2TankHighlight.sprite = playerRaceImage;
            m_player2SupportHighlight.sprite = playerRaceImage;
            m_player2ScoutHighlight.sprite = playerRaceImage;
        }

        switch (m_curPlayer2UnitSelected)
        {
            case CurPlayerUnitSelected.NONE:
                break;
            case CurPlayerUnitSelected.BASIC:
                m_player2BasicHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.TANK:
                m_player2TankHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.SUPPORT:
                m_player2SupportHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.SCOUT:
                m_player2ScoutHighlight.gameObject.SetActive(true);
                break;
        }
    }
    
    /// <summary>
    /// Lighter refresh for a change of unit selection. It does not touch the unit pictures' active
    /// state, the tile-count indices or the highlight sprites. It only resets which highlight is
    /// lit and sets the unit pictures.
    /// </summary>
    private void _UpdatePlayerHexSelectSprites()
    {
        m_player1BasicHighlight.gameObject.SetActive(false);
        m_player1TankHighlight.gameObject.SetActive(false);
        m_player1SupportHighlight.gameObject.SetActive(false);
        m_player1ScoutHighlight.gameObject.SetActive(false);

        m_player2BasicHighlight.gameObject.SetActive(false);
        m_player2TankHighlight.gameObject.SetActive(false);
        m_player2SupportHighlight.gameObject.SetActive(false);
        m_player2ScoutHighlight.gameObject.SetActive(false);
        
        // A RANDOM race skips the sprite update, so the player's hexes keep whatever pictures they
        // showed before.
        if (m_curRace1Selected != CurRaceSelected.RANDOM)
        {
            m_player1BasicUnit.sprite = m_basicImagesSprite[(int) m_curRace1Selected];
            m_player1TankUnit.sprite = m_tankImagesSprite[(int) m_curRace1Selected];
            m_player1SupportUnit.sprite = m_supportImagesSprite[(int) m_curRace1Selected];
            m_player1ScoutUnit.sprite = m_scoutImagesSprite[(int) m_curRace1Selected];
        }
        
        switch (m_curPlayer1UnitSelected)
        {
            case CurPlayerUnitSelected.NONE:
                break;
            case CurPlayerUnitSelected.BASIC:
                m_player1BasicHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.TANK:
                m_player1TankHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.SUPPORT:
                m_player1SupportHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.SCOUT:
                m_player1ScoutHighlight.gameObject.SetActive(true);
                break;
        }
        
        if (m_curRace2Selected != CurRaceSelected.RANDOM)
        {
            m_player2BasicUnit.sprite = m_basicImagesSprite[(int) m_curRace2Selected];
            m_player2TankUnit.sprite = m_tankImagesSprite[(int) m_curRace2Selected];
            m_player2SupportUnit.sprite = m_supportImagesSprite[(int) m_curRace2Selected];
            m_player2ScoutUnit.sprite = m_scoutImagesSprite[(int) m_curRace2Selected];
        }
        
        switch (m_curPlayer2UnitSelected)
        {
            case CurPlayerUnitSelected.NONE:
                break;
            case CurPlayerUnitSelected.BASIC:
                m_player2BasicHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.TANK:
                m_player2TankHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.SUPPORT:
                m_player2SupportHighlight.gameObject.SetActive(true);
                break;
            case CurPlayerUnitSelected.SCOUT:
                m_player2ScoutHighlight.gameObject.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// Called by OnExit before the page root is destroyed, so this scene no longer holds references
    /// to the buttons that go away with it.
    /// </summary>
    private void _FinalizeVersusPage()
    {
        m_backButton = null;
        
        m_player1LeftArrow = null;
        m_player1RightArrow = null;
        
        m_player2LeftArrow = null;
        m_player2RightArrow = null;
        
        m_player1ConfirmButton = null;
        m_player2ConfirmButton = null;
        
        m_player1BasicUnitButton = null;
        m_player1TankUnitButton = null;
        m_player1SupportUnitButton = null;
        m_player1ScoutUnitButton = null;
        
        m_player2BasicUnitButton = null;
        m_player2TankUnitButton = null;
        m_player2SupportUnitButton = null;
        m_player2ScoutUnitButton = null;
        
        m_closeButton2 = null;
        m_closeButton1 = null;
    }
    
    #region SCENE

    /// <summary>
    /// True from the moment Initialize sets READY, even though input is still blocked until the
    /// fade-out finishes.
    /// </summary>
    public override bool IsInitialized
    {
        get
        {
            return m_state != State.NONE;
        }
    }

    /// <summary>
    /// Builds the page under the black cover, which then fades out; input starts (START) when the
    /// fade ends. Player 1 comes before player 2, whose confirm button reuses player 1's sprites.
    /// </summary>
    public override void Initialize()
    {
        // The managers and the UI camera are cached here. The later _CheckTitleInput uses the
        // camera to turn touch positions into viewport coordinates.
        m_sceneManager = SceneManager.Instance;
        m_uiManager = UIManager.Instance;
        m_soundManager = Main.Instance.SoundManager;
        m_uiCamera = GameObject.Find("UICamera").camera;
        m_unitParam = new UnitParam();

        // The hex pictures read the unit tile counts from UnitManager.
        if (UnitManager.Instance == null)
        {
            // Creates a UnitManager holder only when none exists yet, so UnitManager.Instance can
            // be used by the setup below.
            new GameObject("UnitManager").AddComponent<UnitManager>();
        }

        // Everything on the page, including the black cover, lives under this instantiated root.
        // OnExit destroys this root.
        m_versusScreenObj = (Instantiate(Resources.Load(VERSUS_SCREEN_PATH)) as GameObject).transform;
        m_blackCoverRenderer = m_versusScreenObj.FindChild("BlackCover").GetComponent<SpriteRenderer>();

        // The four race highlight sprites and the unit images are loaded before any element setup
        // that assigns sprites.
        m_wbcHighlightSprite = Resources.Load<Sprite>(WBC_HIGHLIGHT);
        m_bacHighlightSprite = Resources.Load<Sprite>(BAC_HIGHLIGHT);
        m_virHighlightSprite = Resources.Load<Sprite>(VIR_HIGHLIGHT);
        m_parHighlightSprite = Resources.Load<Sprite>(PAR_HIGHLIGHT);
        _LoadAllUnitImageSprites();
        _InitializeRaceImages();

        _InitializeTopTitleText();
        _InitializePlayer1TitleText();
        _InitializePlayer2TitleText();
        _InitializePlayer1Elements();
        _InitializePlayer2Elements();
        _InitializeBackButton();
        _InitializeHex();
        _InitializePopup();
        _UpdatePlayerElements();

        // READY goes first and then the cover starts at full black and fades out. Only when that
        // fade ends does _UpdateLoadingCover move the page to START.
        m_state = State.READY;
        _ShowBlackCover(false);
    }

    public override void OnExit()
    {
        // References are cleared before the root is destroyed, and the root destruction takes all
        // the page objects with it.
        _FinalizeVersusPage();
        Object.Destroy(m_versusScreenObj.gameObject);
    }

    public override void Update(float deltaTime)
    {
        // Escape works only in START. It is ignored when there is no scene manager, when a scene
        // switch is already under way, or when either popup is open.
        if(Input.GetKeyDown(KeyCode.Escape) && m_state == State.START)
        {
            if (m_sceneManager == null || m_bIsReadyToStart || 
                m_popup1Obj.gameObject.activeSelf || m_popup2Obj.gameObject.activeSelf)
                return;
            
            // Setting m_bIsReadyToStart blocks further Escape presses and swipes, and the fade-in
            // then opens ModeSelectScene when it ends.
            m_bIsReadyToStart = true;
            _ShowBlackCover(true);
            m_nextSceneState = NextSceneState.BACK;
        }
        
        // Page updates and touch handling run only in START, so nothing reacts during the opening
        // fade or the closing fade.
        switch(m_state)
        {
            case State.START:
                _UpdateVersusPage(deltaTime);
                _CheckTitleInput();
                break;
        }
        
        // Update the timer to load the next scene behind the black cover
        _UpdateLoadingCover(deltaTime);
    }

    /// <summary>
    /// Drives the 0.5-second cover fade armed by _ShowBlackCover, and acts when it runs out: it
    /// reveals the page or loads the chosen scene.
    /// </summary>
    private void _UpdateLoadingCover(float deltaTime)
    {
        if (m_startTimer)
        {
            // Fade the black cover until the time runs out.
            if (m_loadingTime > 0.0f)
            {
                // The frame that crosses zero still writes an alpha from the negative remainder.
                // The finish branch runs on the next frame.
                m_loadingTime -= deltaTime;

                if (!m_bIsFadeIn)
                {
                    // Fade-out takes alpha from 1 to 0. For example, with 0.4 s left the alpha is
                    // 0.4 / 0.5 = 0.8.
                    m_blackCoverColor.a = m_loadingTime / 0.5f;
                }
                else
                {
                    // Fade-in takes alpha from 0 to 1. With 0.4 s left the alpha is 1 - 0.8 = 0.2.
                    m_blackCoverColor.a = 1.0f - ( m_loadingTime / 0.5f);
                }
                m_blackCoverRenderer.color = m_blackCoverColor;
            }
            else
            {
                m_loadingTime = 0.0f;
                // The timer stops here, so the finish actions below run only once per fade.
                m_startTimer = false;
                
                if (!m_bIsFadeIn)
                {
                    // End of the opening fade: the cover is hidden, input is enabled and the hexes
                    // appear.
                    _HideBlackCover();
                    m_state = State.START;
                    _ShowHex();
                }
                else
                {
                    // End of a fade-in: the screen is fully black and the scene manager switches
                    // to the chosen scene. With NONE nothing happens and the cover stays black.
                    switch (m_nextSceneState)
                    {
                        case NextSceneState.BACK:
                            m_sceneManager.SetCurrentSceneChild(new ModeSelectScene());
                            break;
                        
                        case NextSceneState.NEXT:
                            m_sceneManager.SetCurrentSceneChild(new MapSelectionScene());
                            break;
                    }
                }
            } 
        }
    }

    /// <summary>
    /// Starts the 0.5 s fade that _UpdateLoadingCover runs: in to black before a scene switch, or
    /// out from black once the page is built.
    /// </summary>
    private void _ShowBlackCover(bool isFadeIn)
    {
        m_bIsFadeIn = isFadeIn;
        // The fade starts at the opposite end of its target: transparent for a fade to black, and
        // opaque for a reveal.
        m_blackCoverColor.a = isFadeIn ? 0.0f : 1.0f;
        m_blackCoverRenderer.color = m_blackCoverColor;
        m_blackCoverRenderer.gameObject.SetActive(true);
        m_loadingTime = 0.5f;
        m_startTimer = true;
    }

    private void _HideBlackCover()
    {
        m_blackCoverRenderer.gameObject.SetActive(false);
    }

    #endregion

    #region GUI

    /// <summary>
    /// Detects horizontal swipes that cycle a player's choice. The half of the screen where the
    /// touch began picks the player, and the pixel distance moved picks the direction.
    /// </summary>
    private void _CheckTitleInput()
    {
        // Any touch count other than one, including zero when the finger lifts, counts as the end
        // of the gesture.
        if(InputHandler.TouchCount == 1)
        {
            if(!m_pressed)
            {
                // On the first frame of a touch it records the start x in screen pixels, the start
                // x as a viewport fraction, and the button under the finger.
                Vector2 src = InputHandler.GetTouch(0).position;
                
                m_startTap = src.x;
                m_viewPortStartTap = m_uiCamera.ScreenToViewportPoint(src).x;
                
                m_endTap = m_startTap;
                            
                m_startButton = m_uiManager.GetButton(src);
                m_endButton = m_startButton;
                
                m_pressed = true;
            }
            else
            {   
                Vector2 src = InputHandler.GetTouch(0).position;
                
                m_endTap = src.x;
                
                m_endButton = m_uiManager.GetButton(src);
                
                // The delta is in screen pixels and updates on every frame the finger stays down.
                // For example, a start of 100 and a current x of 300 give 200.
                m_deltaPos = m_endTap - m_startTap;
            }
        }
        
        else
        {
            if(m_pressed)
            {
                // A swipe that started left of viewport x 0.49 belongs to player 1. Starts between
                // 0.49 and 0.51 are ignored. Swipes that start on either confirm button, come
                // after the player is ready, or come during a scene switch are also ignored.
                if (m_viewPortStartTap < 0.49f && !m_bIsPlayer1Ready &&
                    m_startButton != m_player1ConfirmButton &&
                    m_startButton != m_player2ConfirmButton &&
                    !m_bIsReadyToStart)
                {
                    // A swipe must be longer than TOGGLE_SWIPE_DISTANCE either way. A positive
                    // delta, meaning a move to the right, acts like tapping the right arrow, and a
                    // negative delta acts like tapping the left arrow.
                    if (m_deltaPos > TOGGLE_SWIPE_DISTANCE)
                    {
                        _PlayButtonClickSound();
                        _OnPlayer1RightArrowTapEnd();
                    }
                    else if (m_deltaPos < -TOGGLE_SWIPE_DISTANCE)
                    {
                        _PlayButtonClickSound();
                        _OnPlayer1LeftArrowTapEnd();
                    }
                }
                else if (m_viewPortStartTap > 0.51f && !m_bIsPlayer2Ready &&
                         m_startButton != m_player1ConfirmButton &&
                         m_startButton != m_player2ConfirmButton &&
                         !m_bIsReadyToStart)
                {
                    if (m_deltaPos > TOGGLE_SWIPE_DISTANCE)
                    {
                        _PlayButtonClickSound();
                        _OnPlayer2RightArrowTapEnd();
                    }
                    else if (m_deltaPos < -TOGGLE_SWIPE_DISTANCE)
                    {
                        _PlayButtonClickSound();
                        _OnPlayer2LeftArrowTapEnd();
                    }
                }
                
                // The gesture state is cleared so the next touch starts a fresh gesture.
                m_startButton = null;
                m_endButton = null;
                
                m_startTap = 0.0f;
                m_endTap = 0.0f;
                
                m_pressed = false;
                
                m_viewPortStartTap = 0.0f;
            }
        }
    }

    /// <summary>
    /// Stores the button under the first touch. At least one touch must exist when this is called,
    /// because it reads GetTouch(0).
    /// </summary>
    private void _SetCurPressedButton()
    {
        Vector2 src = InputHandler.GetTouch(0).position;
        m_curPressedButton = UIManager.Instance.GetButton(src);
    }

    /// <summary>
    /// One-shot click sound played before each swipe-driven change.
    /// </summary>
    private void _PlayButtonClickSound()
    {
        m_soundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClick);
    }

    /// <summary>
    /// One-shot sound for a tap on a disabled button.
    /// </summary>
    private void _PlayButtonDisabledClickSound()
    {
        m_soundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClickDisabled);
    }

    #endregion
}
