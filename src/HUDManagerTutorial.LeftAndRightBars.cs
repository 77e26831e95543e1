/*
 * Builds and drives the left and right side bars of the tutorial HUD: each bar is anchored at a
 * viewport position, then its child transforms, text meshes, sprite renderers and per-race sprites
 * are cached and tap buttons are attached. The left bar shows the action and special counts,
 * slides an attack panel open while actions remain, and toggles the special move; the special
 * move's glow, colours and sprites follow the current player's race from QuestManager. The right
 * bar sets up pause and map buttons, and map taps record which player's map is shown before
 * calling _CheckCameraPos. The _Initialize methods must run first, because most setters and update
 * steps return early or need the references they cache. _UpdateAttackBG and
 * _UpdateActiveToggleButton take a deltaTime and reconcile the HUD with m_actionNum, the scout
 * counts and the current active move each time they are called.
 */
using UnityEngine;

public partial class HUDManagerTutorial : MonoBehaviour 
{        
    private void _InitializeLeftBar()
    {
        if (m_HUDObj == null)
            return;

        // The bar's y is taken from m_currentResolutionHeight, and ViewportToWorldPoint below
        // reads it as a viewport coordinate, where 0 is the bottom and 1 the top of the UI
        // camera's view.
        m_leftBarPos.y = m_currentResolutionHeight;
        m_leftBarObj = m_HUDObj.transform.FindChild("Left");
        if (m_leftBarObj != null)
        {
            // Storing the result in a Vector2 drops the returned z, so the bar's world position
            // gets z = 0 when it is assigned back.
            Vector2 wPos = m_uiCamera.ViewportToWorldPoint(m_leftBarPos);
            m_leftBarObj.position = wPos;
            // Each helper below searches for its child under m_leftBarObj, so they can only run
            // after the bar has been found. _InitializeSpecialColour and _InitializeSpecialButton
            // both use the "specialbutton" child: the first for its renderer, the second to attach
            // a TapButton.
            _InitializeAttackBg();
            _InitializeActionsCurrentText();
            _InitializeSpecialCurrentText();
            _InitializeSpecialTextSprite();
            _InitializeSpecialColour();
            _InitializeSpecialTextSprite();
            _InitializeSpecialImageSprite();
            _InitializeSpecialButton();
            _InitializeSpecialInfoButton();
        }
    }

    private void _InitializeActionsCurrentText()
    {
        if (m_leftBarObj == null)
            return;
        
        m_actionsCurrentObj = m_leftBarObj.transform.FindChild(ACTIONS_CURRENT_PATH);
        if (m_actionsCurrentObj != null)
        {
            // Putting the text mesh on the "UI" sorting layer at order 2 draws it over renderers
            // on that layer that have a lower order.
            m_actionsCurrentObj.renderer.sortingLayerName = "UI";
            m_actionsCurrentObj.renderer.sortingOrder = 2;
            m_actionsCurrentText = m_actionsCurrentObj.GetComponent<TextMesh>();
        }
    }

    public void SetActionsCurrentText(int actionNum)
    {
        if (m_actionsCurrentText != null)
        {
            // m_actionNum is stored only when the text mesh exists. _UpdateAttackBG reads it to
            // decide whether the attack panel slides open (above 0) or closed (0 or less).
            m_actionNum = actionNum;
            // The "00" custom format pads to at least two digits: 7 gives "07", 12 gives "12", 123
            // gives "123" and -3 gives "-03".
            m_actionsCurrentText.text = string.Format("{0:00}", actionNum);
        }
    }

    private void _InitializeAttackBg()
    {
        if (m_leftBarObj == null)
            return;

        // All four race sprites for the attack background are loaded here. SetAttackBG refuses to
        // change anything unless every one of them loaded.
        m_bacAttackSprite = Resources.Load<Sprite>(BAC_ATTACK_SPRITE);
        m_wbcAttackSprite = Resources.Load<Sprite>(WBC_ATTACK_SPRITE);
        m_parAttackSprite = Resources.Load<Sprite>(PAR_ATTACK_SPRITE);
        m_virAttackSprite = Resources.Load<Sprite>(VIR_ATTACK_SPRITE);
        m_attackBG = m_leftBarObj.transform.FindChild("attack");

        if (m_attackBG != null)
        {
            m_attackBgRenderer = m_attackBG.GetComponent<SpriteRenderer>();
            // The authored local x becomes the open position, and the closed position lies
            // ATTACK_TRAVEL_DIST to its left. With an authored x of 10 and a travel distance of 4,
            // open is 10 and closed is 6, and the panel starts at 6.
            Vector3 attackPos = m_attackBG.localPosition;
            m_openPosAttack = attackPos.x;
            m_closePosAttack = attackPos.x-ATTACK_TRAVEL_DIST;
            attackPos.x = m_closePosAttack;
            m_attackBG.localPosition = attackPos;

            m_isMovingPanel = false;
            // Starting in the closed state means the first update that sees m_actionNum above 0
            // triggers an opening slide.
            m_isOpeningAttack = false;
        }
    }

    public void SetAttackBG(QuestManager.RACE r)
    {
        // If the renderer or any of the four race sprites is missing, the current sprite is left
        // as it is. A race not listed in the switch clears the sprite instead.
        if (m_attackBgRenderer == null || m_bacAttackSprite == null || m_wbcAttackSprite == null ||
            m_parAttackSprite == null || m_virAttackSprite == null)
            return;

        switch (r)
        {
            case QuestManager.RACE.WBC:
                m_attackBgRenderer.sprite = m_wbcAttackSprite;
                break;
            case QuestManager.RACE.BAC:
                m_attackBgRenderer.sprite = m_bacAttackSprite;
                break;
            case QuestManager.RACE.VIR:
                m_attackBgRenderer.sprite = m_virAttackSprite;
                break;
            case QuestManager.RACE.PAR:
                m_attackBgRenderer.sprite = m_parAttackSprite;
                break;
            default:
                m_attackBgRenderer.sprite = null;
                break;
        }
    }
    
    private void _UpdateAttackBG(float deltaTime)
    {
        if (m_attackBG == null)
            return;

        // A new direction is chosen only while no slide is running and no transition is active. If
        // the action count changes mid-slide, the panel finishes that slide first and reverses on
        // a later call.
        if (!m_isMovingAttack && !m_isTransition)
        {
            // The flag pair acts as a two-state latch. With m_actionNum 0 and the panel open, a
            // closing slide starts. With m_actionNum 3 and the panel closed, an opening slide
            // starts. In every other combination nothing new starts.
            if (m_actionNum <= 0 && m_isOpeningAttack == true)
            {
                m_isOpeningAttack = false;
                m_isMovingAttack = true;
            }
            else if (m_actionNum > 0 && m_isOpeningAttack == false)
            {
                m_isOpeningAttack = true;
                m_isMovingAttack = true;
            }
        }

        if (m_isMovingAttack)
        {
            if (m_isOpeningAttack)
            {
                // The panel keeps stepping until it reaches m_openPosAttack. At 60 frames per
                // second a step is about 0.53 units, so a 4-unit gap closes in 4 / 32 = 0.125 s.
                if (m_attackBG.localPosition.x < m_openPosAttack)
                {
                    // The panel slides at 32 local units per second; the step is scaled by
                    // deltaTime so the speed does not depend on frame rate.
                    float speed = 32f * deltaTime;
                    Vector3 attackPos = m_attackBG.localPosition;

                    attackPos.x += speed;
                    // Clamping stops the last step from overshooting. Without it the panel would
                    // settle past the open position, and the < test above would end the slide
                    // there.
                    if (attackPos.x > m_openPosAttack)
                    {
                        attackPos.x = m_openPosAttack;
                    }
                    m_attackBG.localPosition = attackPos;
                }
                else
                {
                    // The slide ends on the call after the panel reaches the target, so one call
                    // passes with no movement before a new direction can be chosen.
                    m_isMovingAttack = false;
                }
            }
            else
            {
                // This is the closing slide: the same speed and clamp as opening, but moving left
                // toward m_closePosAttack.
                if (m_attackBG.localPosition.x > m_closePosAttack)
                {
                    float speed = 32f * deltaTime;
                    Vector3 attackPos = m_attackBG.localPosition;

                    attackPos.x -= speed;
                    if (attackPos.x < m_closePosAttack)
                    {
                        attackPos.x = m_closePosAttack;
                    }
                    m_attackBG.localPosition = attackPos;
                }
                else
                {
                    m_isMovingAttack = false;
                }
            }
        }
    }

    private void _InitializeSpecialCurrentText()
    {
        if (m_leftBarObj != null)
        {
            // Both the "X" label and the special count are cached here, because
            // _SetSpecialTextColor tints them together.
            m_specialXObj = m_leftBarObj.transform.FindChild(SPECIAL_X_PATH);
            if (m_specialXObj != null)
            {
                m_specialXObj.renderer.sortingLayerName = "UI";
                m_specialXObj.renderer.sortingOrder = 2;
                m_specialXText = m_specialXObj.GetComponent<TextMesh>();
            }

            m_specialCurrentObj = m_leftBarObj.transform.FindChild(SPECIAL_CURRENT_PATH);
            if (m_specialCurrentObj != null)
            {
                m_specialCurrentObj.renderer.sortingLayerName = "UI";
                m_specialCurrentObj.renderer.sortingOrder = 2;
                m_specialCurrentText = m_specialCurrentObj.GetComponent<TextMesh>();
            }
        }
    }

    public void SetSpecialCurrentText(int specialNum)
    {
        if (m_specialCurrentText != null)
        {
            // This uses the same two-digit padding as the action count, so 5 shows as "05".
            m_specialCurrentText.text = string.Format("{0:00}", specialNum);
        }
    }

    // ONLY CHANGE THE COLOUR OF THE TEXT
    private void _SetSpecialTextColor(bool isActive)
    {
        if (GameManagerTutorial.Instance == null || QuestManager.Instance == null)
            return;
        
        // Both text meshes are used without a null check, so _InitializeSpecialCurrentText must
        // have found them. When active, the text takes the race colour of player 1 if
        // GetPlayerTurn returns 1, or of player 2 for any other value.
        if (isActive)
        {
            if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
            {
                m_specialXText.color = GetRaceColor(QuestManager.Instance.P1Race); 
                m_specialCurrentText.color = GetRaceColor(QuestManager.Instance.P1Race); 
            }
            else
            {
                m_specialXText.color = GetRaceColor(QuestManager.Instance.P2Race); 
                m_specialCurrentText.color = GetRaceColor(QuestManager.Instance.P2Race); 
            }
        }
        else
        {
            // When inactive, the text is plain white whatever the race.
            m_specialXText.color = Color.white;
            m_specialCurrentText.color = Color.white;
        }      
    }

    private void _InitializeSpecialTextSprite()
    {
        if (m_leftBarObj == null)
            return;

        m_bacSpecialTextSprite = Resources.Load<Sprite>(BAC_SPECIAL_TEXT_SPRITE);
        m_wbcSpecialTextSprite = Resources.Load<Sprite>(WBC_SPECIAL_TEXT_SPRITE);
        m_parSpecialTextSprite = Resources.Load<Sprite>(PAR_SPECIAL_TEXT_SPRITE);
        m_virSpecialTextSprite = Resources.Load<Sprite>(VIR_SPECIAL_TEXT_SPRITE);

        // The text and image sprites are children of the special button, so their renderers sit
        // under "specialbutton/text" and "specialbutton/image".
        Transform specialTextObj = m_leftBarObj.transform.FindChild("specialbutton/text");
        if (specialTextObj != null)
        {
            m_SpecialTextRenderer = specialTextObj.GetComponent<SpriteRenderer>();
        }
    }

    public void SetSpecialTextSprite(QuestManager.RACE r)
    {
        // As with the attack background, all four sprites and the renderer must exist, or the
        // sprite is left unchanged. An unlisted race clears it.
        if (m_SpecialTextRenderer == null || m_bacSpecialTextSprite == null || m_wbcSpecialTextSprite == null ||
            m_parSpecialTextSprite == null || m_virSpecialTextSprite == null)
            return;

        switch (r)
        {
            case QuestManager.RACE.WBC:
                m_SpecialTextRenderer.sprite = m_wbcSpecialTextSprite;
                break;
            case QuestManager.RACE.BAC:
                m_SpecialTextRenderer.sprite = m_bacSpecialTextSprite;
                break;
            case QuestManager.RACE.VIR:
                m_SpecialTextRenderer.sprite = m_virSpecialTextSprite;
                break;
            case QuestManager.RACE.PAR:
                m_SpecialTextRenderer.sprite = m_parSpecialTextSprite;
                break;
            default:
                m_SpecialTextRenderer.sprite = null;
                break;
        }
    }

    private void _SetSpecialSpriteTextColor(bool isActive)
    {
        if (GameManagerTutorial.Instance == null || QuestManager.Instance == null)
            return;

        // m_SpecialTextRenderer is used without a null check, so _InitializeSpecialTextSprite must
        // have found it. The colour choice mirrors _SetSpecialTextColor: the race colour while
        // active, white while inactive.
        if (isActive)
        {
            if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
            {
                m_SpecialTextRenderer.color = GetRaceColor(QuestManager.Instance.P1Race);
            }
            else
            {
                m_SpecialTextRenderer.color = GetRaceColor(QuestManager.Instance.P2Race);
            }
        }
        else
        {
            m_SpecialTextRenderer.color = Color.white;
        }
    }

    private void _InitializeSpecialImageSprite()
    {
        if (m_leftBarObj == null)
            return;

        Transform specialImageObj = m_leftBarObj.transform.FindChild("specialbutton/image");
        if (specialImageObj != null)
        {
            m_SpecialImageRenderer = specialImageObj.GetComponent<SpriteRenderer>();
        }
    }

    public void SetSpecialImageSprite(QuestManager.RACE r)
    {
        // The image comes from element 3 of the race's image sprite array. Each of the four arrays
        // must therefore exist and hold at least four entries, or this throws.
        if (m_SpecialImageRenderer == null || m_BACImageSprite == null || m_WBCImageSprite == null ||
            m_PARImageSprite == null || m_VIRImageSprite == null)
            return;

        switch (r)
        {
            case QuestManager.RACE.WBC:
                m_SpecialImageRenderer.sprite = m_WBCImageSprite[3];
                break;
            case QuestManager.RACE.BAC:
                m_SpecialImageRenderer.sprite = m_BACImageSprite[3];
                break;
            case QuestManager.RACE.VIR:
                m_SpecialImageRenderer.sprite = m_VIRImageSprite[3];
                break;
            case QuestManager.RACE.PAR:
                m_SpecialImageRenderer.sprite = m_PARImageSprite[3];
                break;
            default:
                m_SpecialImageRenderer.sprite = null;
                break;
        }
    }

    private void _InitializeSpecialColour()
    {
        if (m_leftBarObj == null)
            return;

        Transform specialObj = m_leftBarObj.transform.FindChild("specialbutton");
        if (specialObj != null)
        {
            m_specialColourRenderer = specialObj.GetComponent<SpriteRenderer>();
        }
    }

    // ONLY CHANGE THE COLOUR OF THE BACKGROUND SPRITE
    private void _SetSpecialColour(bool isActive)
    {
        if (m_specialColourRenderer == null || GameManagerTutorial.Instance == null ||
            QuestManager.Instance == null)
            return;

        // The background is never white. When active it takes GetSpecialColor for the current
        // player's race, and when inactive it falls back to GetRaceColor for that race. Only the
        // text parts turn white.
        if (isActive)
        {
            if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
            {
                m_specialColourRenderer.color = GetSpecialColor(QuestManager.Instance.P1Race);
            }
            else
            {
                m_specialColourRenderer.color = GetSpecialColor(QuestManager.Instance.P2Race);
            }
        }
        else
        {
            if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
            {
                m_specialColourRenderer.color = GetRaceColor(QuestManager.Instance.P1Race);
            }
            else
            {
                m_specialColourRenderer.color = GetRaceColor(QuestManager.Instance.P2Race);
            }
        }
    }
    
    private void _InitializeSpecialButton()
    {
        if (m_leftBarObj == null)
            return;

        m_specialButtonObj = m_leftBarObj.transform.FindChild("specialbutton");
        if (m_specialButtonObj != null)
        {
            // The TapButton is attached at runtime and must be initialized before its delegates
            // are set. Start fires _OnSpecialButtonTap (press feedback and sound), and end fires
            // _OnSpecialButtonTapEnd (the actual toggle).
            m_specialButton = m_specialButtonObj.gameObject.AddComponent<TapButton>();
            if (m_specialButton != null)
            {
                m_specialButton.Initialize();
                m_specialButton.SetStartDelegate(_OnSpecialButtonTap);
                m_specialButton.SetEndDelegate(_OnSpecialButtonTapEnd);
            }
        }
    }

    private void _OnSpecialButtonTap()
    {
        // Press feedback is skipped outside the ACTIVE state, during a transition, or once
        // b_lockSpecial has been set by the first activation.
        if (m_specialButton == null || m_state != State.ACTIVE || m_isTransition || b_lockSpecial)
            return;
            
        _PlayButtonClickSound();
        m_specialButton.OnPress();
    }

    private void _OnSpecialButtonTapEnd()
    {
        if (m_specialButton == null || m_state != State.ACTIVE)
            return;

        if (GameManagerTutorial.Instance == null || QuestManager.Instance == null)
            return;

        // The handler toggles the move. If SPECIAL is active, it switches back to ACTION and
        // strips the glow, tints and transition. Otherwise it switches to SPECIAL and applies them
        // for the current player's race.
        if (GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.SPECIAL)
        {
            GameManagerTutorial.Instance.NotifyMove(GameManagerTutorial.ActiveMove.ACTION);
            _SetSpecialTextColor(false);
            _SetSpecialColour(false);
            _SetSpecialSpriteTextColor(false);
            _HideGlow();
            _HideSpecialTransition();
        }
        else
        {
            GameManagerTutorial.Instance.NotifyMove(GameManagerTutorial.ActiveMove.SPECIAL);
            if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
            {
                _ShowGlow(QuestManager.Instance.P1Race);
                _ShowSpecialTransition(QuestManager.Instance.P1Race);
            }
            else
            {
                _ShowGlow(QuestManager.Instance.P2Race);
                _ShowSpecialTransition(QuestManager.Instance.P2Race);
            }

            _SetSpecialTextColor(true);
            _SetSpecialColour(true);
            _SetSpecialSpriteTextColor(true);
            // Tutorial.Instance is used without a null check, so a Tutorial instance must exist
            // here. Turning the special on advances the tutorial's text.
            Tutorial.Instance._NextText();  // tutorial
            // Setting the lock makes later presses of the special button return early in
            // _OnSpecialButtonTap.
            b_lockSpecial = true;
        }
    }

    private void _InitializeSpecialInfoButton()
    {
        if (m_leftBarObj != null)
        {
            m_specialInfoButtonObj = m_leftBarObj.transform.FindChild(SPECIAL_INFO_BUTTON_PATH);
            if (m_specialInfoButtonObj != null)
            {
                // The info button object is hidden at startup. _UpdateActiveToggleButton only
                // shows or hides it through m_specialInfoButton.
                m_specialInfoButtonObj.gameObject.SetActive(false);
            }
        }
    }

    private void _OnSpecialInfoButtonTap()
    {
        if (m_specialInfoButton == null || m_state != State.ACTIVE || m_isTransition)
            return;
        
        _PlayButtonClickSound();
        m_specialInfoButton.OnPress();
    }

    private void _OnSpecialInfoButtonTapEnd()
    {
        if (m_specialInfoButton == null || m_state != State.ACTIVE || QuestManager.Instance == null || 
            GameManagerTutorial.Instance == null) 
            return;
        
        // DEFAULT is only a starting value, because both branches below overwrite it with a
        // player's race.
        QuestManager.RACE race = QuestManager.RACE.DEFAULT;
        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
        {
            race = QuestManager.Instance.P1Race;
        }
        else
        {
            race = QuestManager.Instance.P2Race;
        }

        // Each race maps to one unit type, and that unit's popup opens for the current player.
        // DEFAULT or any unlisted race shows no popup.
        switch (race)
        {
            case QuestManager.RACE.WBC:
                UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_BCELL, GameManagerTutorial.Instance.GetPlayerTurn());
                break;
            case QuestManager.RACE.BAC:
                UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_STPYO, GameManagerTutorial.Instance.GetPlayerTurn());
                break;
            case QuestManager.RACE.VIR:
                UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_RUBIV, GameManagerTutorial.Instance.GetPlayerTurn());
                break;
            case QuestManager.RACE.PAR:
                UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_TRICH, GameManagerTutorial.Instance.GetPlayerTurn());
                break;
            default:
                break;
        }
    }

    public void SetSpecialSetUp()
    {
        if(GameManagerTutorial.Instance == null || QuestManager.Instance == null)
            return;

        // The special button is reset to its inactive look first. Then its text and image sprites
        // are swapped to the race of the player GetPlayerTurn reports.
        _HideGlow();
        _SetSpecialTextColor(false);
        _SetSpecialColour(false);
        _SetSpecialSpriteTextColor(false);

        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
        {
            SetSpecialTextSprite(QuestManager.Instance.P1Race);
            SetSpecialImageSprite(QuestManager.Instance.P1Race);
        }
        else
        {
            SetSpecialTextSprite(QuestManager.Instance.P2Race);
            SetSpecialImageSprite(QuestManager.Instance.P2Race);
        }
    }

    private void _UpdateActiveToggleButton(float deltaTime)
    {
        if (GameManagerTutorial.Instance == null || UnitManager.Instance == null)
            return;

        //Deactivate special toggle button when he has 0 scout.
        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
        {
            // The remaining scouts are the scout total minus the scouts currently in use: 3 and 3
            // leave 0, which forces an active special back to ACTION. 3 and 1 leave 2, which keeps
            // SPECIAL allowed.
            if ((UnitManager.Instance.GetP1Scouts - UnitManager.Instance.Player1CurrentScouts) <= 0 &&
                GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.SPECIAL)
            {
                GameManagerTutorial.Instance.NotifyMove(GameManagerTutorial.ActiveMove.ACTION);
                _SetSpecialTextColor(false);
                _SetSpecialColour(false);
                _SetSpecialSpriteTextColor(false);
                _HideGlow();
                _HideSpecialTransition();
            }
        }
        else
        {
            if ((UnitManager.Instance.GetP2Scouts - UnitManager.Instance.Player2CurrentScouts) <= 0 &&
                GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.SPECIAL)
            {
                GameManagerTutorial.Instance.NotifyMove(GameManagerTutorial.ActiveMove.ACTION);
                _SetSpecialTextColor(false);
                _SetSpecialColour(false);
                _SetSpecialSpriteTextColor(false);
                _HideGlow();
                _HideSpecialTransition();
            }
        }

        // SetActive is called only when the wanted state differs from activeSelf. With 0 scouts
        // left the button hides, and once at least 1 is left it shows again.
        if (m_specialButton != null)
        {
            if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
            {
                if ((UnitManager.Instance.GetP1Scouts - UnitManager.Instance.Player1CurrentScouts) <= 0 &&
                    m_specialButton.gameObject.activeSelf == true)
                {
                    m_specialButton.gameObject.SetActive(false);
                }
                else if ((UnitManager.Instance.GetP1Scouts - UnitManager.Instance.Player1CurrentScouts) > 0 &&
                    m_specialButton.gameObject.activeSelf == false)
                {
                    m_specialButton.gameObject.SetActive(true);
                }
            }
            else
            {
                if ((UnitManager.Instance.GetP2Scouts - UnitManager.Instance.Player2CurrentScouts) <= 0 &&
                    m_specialButton.gameObject.activeSelf == true)
                {
                    m_specialButton.gameObject.SetActive(false);
                }
                else if ((UnitManager.Instance.GetP2Scouts - UnitManager.Instance.Player2CurrentScouts) > 0 &&
                    m_specialButton.gameObject.activeSelf == false)
                {
                    m_specialButton.gameObject.SetActive(true);
                }
            }
        }

        // The info button follows the same scout rule as the special button.
        if (m_specialInfoButton != null)
        {
            if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
            {
                if ((UnitManager.Instance.GetP1Scouts - UnitManager.Instance.Player1CurrentScouts) <= 0 &&
                    m_specialInfoButton.gameObject.activeSelf == true)
                {
                    m_specialInfoButton.gameObject.SetActive(false);
                }
                else if ((UnitManager.Instance.GetP1Scouts - UnitManager.Instance.Player1CurrentScouts) > 0 &&
                    m_specialInfoButton.gameObject.activeSelf == false)
                {
                    m_specialInfoButton.gameObject.SetActive(true);
                }
            }
            else
            {
                if ((UnitManager.Instance.GetP2Scouts - UnitManager.Instance.Player2CurrentScouts) <= 0 &&
                    m_specialInfoButton.gameObject.activeSelf == true)
                {
                    m_specialInfoButton.gameObject.SetActive(false);
                }
                else if ((UnitManager.Instance.GetP2Scouts - UnitManager.Instance.Player2CurrentScouts) > 0 &&
                    m_specialInfoButton.gameObject.activeSelf == false)
                {
                    m_specialInfoButton.gameObject.SetActive(true);
                }
            }
        }

        // Update Specials Glow
        switch (GameManagerTutorial.Instance.CurrentActiveMove)
        {
            case GameManagerTutorial.ActiveMove.ACTION:
                _HideGlow();
                _SetSpecialTextColor(false);
                _SetSpecialColour(false);
                _SetSpecialSpriteTextColor(false);
                break;

            case GameManagerTutorial.ActiveMove.NO_MOVE:
                _HideGlow();
                _SetSpecialTextColor(false);
                _SetSpecialColour(false);
                _SetSpecialSpriteTextColor(false);
                break;
            
            case GameManagerTutorial.ActiveMove.SPECIAL:
                if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
                {
                    _ShowGlow(QuestManager.Instance.P1Race);
                }
                else
                {
                    _ShowGlow(QuestManager.Instance.P2Race);
                }

                _SetSpecialTextColor(true);
                _SetSpecialColour(true);
                _SetSpecialSpriteTextColor(true);
                break;

            default:
                break;
        }
    }
    
    private void _InitializeRightBar()
    {
        if (m_HUDObj == null)
            return;
            
        // This anchors the right bar the same way as the left bar: the y comes from
        // m_currentResolutionHeight, the position is converted through the UI camera, and z ends
        // up as 0.
        m_rightBarPos.y = m_currentResolutionHeight;
        m_rightBarObj = m_HUDObj.transform.FindChild("Right");
        if (m_rightBarObj != null)
        {
            Vector2 wPos = m_uiCamera.ViewportToWorldPoint(m_rightBarPos);
            m_rightBarObj.position = wPos;
            _InitializePauseButton();
            _InitializeMapButtons();
            _InitializeEndTurnButton();
        }
    }
    
    private void _InitializePauseButton()
    {
        // The pause sprites are loaded before the right-bar check, so they are available even when
        // the bar is missing. The button object itself starts hidden.
        m_pauseSelected = Resources.Load<Sprite>(PAUSE_BUTTON_ACTIVE_PATH);
        m_pauseDefault = Resources.Load<Sprite>(PAUSE_BUTTON_INACTIVE_PATH);

        if (m_rightBarObj == null)
            return;

        m_pauseButtonObj = m_rightBarObj.FindChild(PAUSE_BUTTON_PATH);
        if (m_pauseButtonObj != null)
        {
            m_pauseButtonObj.gameObject.SetActive(false);
        }
    }

    private void _OnPauseButtonTap()
    {
        if (m_pauseButton == null || m_state != State.ACTIVE || m_isTransition)
            return;

        m_pauseButton.OnPress();
        // On press the button swaps to the selected sprite. Only the release, in
        // _OnPauseButtonTapEnd, actually pauses the game.
        _PauseActiveChangeSprite();
    }

    private void _OnPauseButtonTapEnd()
    {
        if (m_pauseButton == null || m_state != State.ACTIVE)
            return;

        if (GameManagerTutorial.Instance != null)
        {
            GameManagerTutorial.Instance.OnPause();
        }

        // Leaving the ACTIVE state makes every tap handler here that requires State.ACTIVE return
        // early until the state changes again.
        m_state = State.PAUSED;
        _InitializePause();
    }

    private void _PauseActiveChangeSprite()
    {
        if (m_pauseSelected != null && m_pauseButtonRenderer != null)
        {
            m_pauseButtonRenderer.sprite = m_pauseSelected;
        }
    }

    private void _PauseInactiveChangeSprite()
    {
        if (m_pauseDefault != null && m_pauseButtonRenderer != null)
        {
            m_pauseButtonRenderer.sprite = m_pauseDefault;
        }
    }

    private void _InitializeMapButtons()
    {
        if (m_rightBarObj == null)
            return;

        // Map selection starts with m_isP1MapShown set to false. The p1 map button is looked up
        // under the left bar and the p2 button under the right bar.
        m_isP1MapShown = false;

        m_p1MapButtonObj = m_leftBarObj.FindChild("p1mapbutton");
        if (m_p1MapButtonObj != null)
        {
            m_p1MapButton = m_p1MapButtonObj.gameObject.AddComponent<TapButton>();
            if (m_p1MapButton != null)
            {
                m_p1MapButton.Initialize();
                m_p1MapButton.SetStartDelegate(_OnP1MapButtonTap);
                m_p1MapButton.SetEndDelegate(_OnP1MapButtonTapEnd);
            }

            // The label lookup is chained, so each map button needs a child at
            // BUTTON_PAUSE_LABEL_PATH with a TextMesh. The "\n" splits the label over two lines.
            m_p1MapButtonText = m_p1MapButtonObj.transform.FindChild(BUTTON_PAUSE_LABEL_PATH).GetComponent<TextMesh>();
            if (m_p1MapButtonText != null)
            {
                m_p1MapButtonText.transform.renderer.sortingLayerName = "UI";
                m_p1MapButtonText.transform.renderer.sortingOrder = 2;
                m_p1MapButtonText.text = "Your\nMap";
            }
        }

        m_p2MapButtonObj = m_rightBarObj.FindChild("p2mapbutton");
        if (m_p2MapButtonObj != null)
        {
            m_p2MapButton = m_p2MapButtonObj.gameObject.AddComponent<TapButton>();
            if (m_p2MapButton != null)
            {
                m_p2MapButton.Initialize();
                m_p2MapButton.SetStartDelegate(_OnP2MapButtonTap);
                m_p2MapButton.SetEndDelegate(_OnP2MapButtonTapEnd);
            }

            m_p2MapButtonText = m_p2MapButtonObj.transform.FindChild(BUTTON_PAUSE_LABEL_PATH).GetComponent<TextMesh>();
            if (m_p2MapButtonText != null)
            {
                m_p2MapButtonText.transform.renderer.sortingLayerName = "UI";
                m_p2MapButtonText.transform.renderer.sortingOrder = 2;
                m_p2MapButtonText.text = "Enemy\nMap";
            }
        }

        // UpdateMapButtonState runs only after both buttons have been looked up and the shown-map
        // flag has been reset.
        UpdateMapButtonState();
    }

    private void _OnP1MapButtonTap()
    {
        if (m_p1MapButton == null || m_state != State.ACTIVE || m_isTransition)
            return;
        
        _PlayButtonClickSound();
        m_p1MapButton.OnPress();
    }

    private void _OnP1MapButtonTapEnd()
    {
        if (m_p1MapButton == null || m_state != State.ACTIVE)
            return;

        // Releasing "Your Map" sets the flag to true before _CheckCameraPos is called. Releasing
        // "Enemy Map" below sets it to false in the same order.
        m_isP1MapShown = true;
        _CheckCameraPos();
    }

    private void _OnP2MapButtonTap()
    {
        if (m_p2MapButton == null || m_state != State.ACTIVE || m_isTransition)
            return;
        
        _PlayButtonClickSound();
        // Press feedback here follows the same rule as the other buttons: it plays only in the
        // ACTIVE state and outside transitions.
        m_p2MapButton.OnPress();
    }

    private void _OnP2MapButtonTapEnd()
    {
        if (m_p2MapButton == null || m_state != State.ACTIVE)
            return;
        
        m_isP1MapShown = false;
        _CheckCameraPos();
    }
}
