/*
 * Runs the tutorial HUD's unit-info buttons, damage flashes, the side glow and the pause screen
 * with its resume and two-step surrender controls. Unit-info taps look up the list for the side
 * other than the current turn's and open the race-specific unit popup. The glow and pause objects
 * are built from Resources prefabs, parented under this HUD and then driven each frame through the
 * update helpers here. Pause handlers act only while m_state is PAUSED, and resuming returns it to
 * ACTIVE and destroys the pause object, so the pause screen must be initialized again before the
 * next pause.
 */
using UnityEngine;

public partial class HUDManagerTutorial : MonoBehaviour 
{
    /// <summary>
    /// Opens the popup for the unit in slot 1 of the shown info list when a tap is released. Unlike
    /// the press handlers, this guard does not check m_isTransition, so a release during a
    /// transition can still open a popup.
    /// </summary>
    private void _OnUnitInfoTankButtonTapEnd()
    {
        if (GameManagerTutorial.Instance == null ||
            m_p1UnitInfoList == null ||
            m_p2UnitInfoList == null ||
            m_state != State.ACTIVE)
        {
            return;
        }

        // On turn 1 the player-2 list and P2Race are used and the popup gets owner 2; on any other
        // turn value it is player 1's list, race and owner. For example, with turn 1 and P2Race
        // BAC, the result is ShowPopup(BAC_LEGIO, 2).
        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
        {
            if (m_p2UnitInfoList.ContainsKey(1))
            {
                // Only the four listed races map to a unit, so any other race value, such as
                // DEFAULT, leaves the switch without showing a popup.
                switch (QuestManager.Instance.P2Race)
                { 
                    case QuestManager.RACE.WBC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_MACRO, 2);
                        break;
                    case QuestManager.RACE.BAC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_LEGIO, 2);
                        break;
                    case QuestManager.RACE.VIR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_ROTAV, 2);
                        break;
                    case QuestManager.RACE.PAR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_AFTRY, 2);
                        break;
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            if (m_p1UnitInfoList.ContainsKey(1))
            {
                switch (QuestManager.Instance.P1Race)
                {
                    case QuestManager.RACE.WBC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_MACRO, 1);
                        break;
                    case QuestManager.RACE.BAC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_LEGIO, 1);
                        break;
                    case QuestManager.RACE.VIR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_ROTAV, 1);
                        break;
                    case QuestManager.RACE.PAR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_AFTRY, 1);
                        break;
                }
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Press handler for the slot-2 info button. It picks the TapButton from the list for the side
    /// other than the current turn's and presses it, doing nothing if that slot was never
    /// registered or a transition is running.
    /// </summary>
    private void _OnUnitInfoSpecialButtonTap()
    {
        if (GameManagerTutorial.Instance == null ||
            m_p1UnitInfoList == null ||
            m_p2UnitInfoList == null ||
            m_state != State.ACTIVE ||
            m_isTransition)
        {
            return;
        }

        // Stays null only on the early-return paths, so by the time OnPress is reached it always
        // holds a list entry.
        TapButton button = null;

        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
        {
            if (m_p2UnitInfoList.ContainsKey(2))
            {
                button = m_p2UnitInfoList[2];
            }
            else
            {
                return;
            }
        }
        else
        {
            if (m_p1UnitInfoList.ContainsKey(2))
            {
                button = m_p1UnitInfoList[2];
            }
            else
            {
                return;
            }
        }

        // The click sound plays before the button's own press state changes, so a press ignored by
        // the guards above makes no sound.
        _PlayButtonClickSound();

        button.OnPress();
    }

    /// <summary>
    /// Release handler for slot 2, built like the slot-1 handler with the same turn-to-side mapping
    /// and owner number but with each race's slot-2 unit type.
    /// </summary>
    private void _OnUnitInfoSpecialButtonTapEnd()
    {
        if (GameManagerTutorial.Instance == null ||
            m_p1UnitInfoList == null ||
            m_p2UnitInfoList == null ||
            m_state != State.ACTIVE)
        {
            return;
        }

        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
        {
            if (m_p2UnitInfoList.ContainsKey(2))
            {
                switch (QuestManager.Instance.P2Race)
                {
                    case QuestManager.RACE.WBC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_NETRO, 2);
                        break;
                    case QuestManager.RACE.BAC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_STAUR, 2);
                        break;
                    case QuestManager.RACE.VIR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_PICOR, 2);
                        break;
                    case QuestManager.RACE.PAR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_AMOEB, 2);
                        break;
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            if (m_p1UnitInfoList.ContainsKey(2))
            {
                switch (QuestManager.Instance.P1Race)
                {
                    case QuestManager.RACE.WBC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_NETRO, 1);
                        break;
                    case QuestManager.RACE.BAC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_STAUR, 1);
                        break;
                    case QuestManager.RACE.VIR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_PICOR, 1);
                        break;
                    case QuestManager.RACE.PAR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_AMOEB, 1);
                        break;
                }
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Press handler for the slot-3 info button. It follows the slot-2 handler step by step,
    /// including the m_isTransition guard, but reads key 3 from the chosen list.
    /// </summary>
    private void _OnUnitInfoScoutButtonTap()
    {
        if (GameManagerTutorial.Instance == null ||
            m_p1UnitInfoList == null ||
            m_p2UnitInfoList == null ||
            m_state != State.ACTIVE ||
            m_isTransition)
        {
            return;
        }

        TapButton button = null;
        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
        {
            if (m_p2UnitInfoList.ContainsKey(3))
            {
                button = m_p2UnitInfoList[3];
            }
            else
            {
                return;
            }
        }
        else
        {
            if (m_p1UnitInfoList.ContainsKey(3))
            {
                button = m_p1UnitInfoList[3];
            }
            else
            {
                return;
            }
        }

        _PlayButtonClickSound();

        button.OnPress();
    }

    /// <summary>
    /// Release handler for slot 3. It uses the same guards and turn mapping as the other release
    /// handlers, with each race's slot-3 unit type.
    /// </summary>
    private void  _OnUnitInfoScoutButtonTapEnd()
    {
        if (GameManagerTutorial.Instance == null ||
            m_p1UnitInfoList == null ||
            m_p2UnitInfoList == null ||
            m_state != State.ACTIVE)
        {
            return;
        }

        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
        {
            if (m_p2UnitInfoList.ContainsKey(3))
            {
                switch (QuestManager.Instance.P2Race)
                {
                    case QuestManager.RACE.WBC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_BCELL, 2);
                        break;
                    case QuestManager.RACE.BAC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_STPYO, 2);
                        break;
                    case QuestManager.RACE.VIR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_RUBIV, 2);
                        break;
                    case QuestManager.RACE.PAR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_TRICH, 2);
                        break;
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            if (m_p1UnitInfoList.ContainsKey(3))
            {
                switch (QuestManager.Instance.P1Race)
                {
                    case QuestManager.RACE.WBC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_BCELL, 1);
                        break;
                    case QuestManager.RACE.BAC:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_STPYO, 1);
                        break;
                    case QuestManager.RACE.VIR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_RUBIV, 1);
                        break;
                    case QuestManager.RACE.PAR:
                        UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_TRICH, 1);
                        break;
                }
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Flashes the frame of the unit with the given key by playing the Animation on its "info/red"
    /// child and on its "image" child. On turn 1 the key is looked up in player 2's frames,
    /// otherwise in player 1's, matching the side the info buttons show.
    /// </summary>
    public void NotifyDamaged(int reference)
    {
        if (GameManagerTutorial.Instance == null)
        {
            return;
        }

        GameObject frame = null;
        Transform border = null;
        Transform image = null;

        // If the key is not in the chosen frame list, border and image stay null and both play
        // steps below are skipped.
        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1)
        {
            if (m_p2FrameList.TryGetValue(reference, out frame))
            {
                border = frame.transform.FindChild("info/red");
                image = frame.transform.FindChild("image");
            }
        }
        else
        {
            if (m_p1FrameList.TryGetValue(reference, out frame))
            {
                border = frame.transform.FindChild("info/red");
                image = frame.transform.FindChild("image");
            }
        }

        // An animation that is already playing is left alone rather than restarted, so repeated
        // hits within one flash do not reset it.
        if (border != null && !border.GetComponent<Animation>().isPlaying)
        {
            border.GetComponent<Animation>().Play();
        }

        if (image != null && !image.GetComponent<Animation>().isPlaying)
        {
            image.GetComponent<Animation>().Play();
        }
    }

    /// <summary>
    /// Per-frame pump that passes deltaTime to every HUD TapButton that exists, including every
    /// entry of both unit-info lists. Buttons not yet created are skipped one by one, so this can
    /// run before all of them are set up.
    /// </summary>
    private void _UpdateButtons(float deltaTime)
    {
        if (m_pauseButton != null)
        {
            m_pauseButton.UpdateButton(deltaTime);
        }

        if (m_endTurnButton != null)
        {
            m_endTurnButton.UpdateButton(deltaTime);
        }

        if (m_p1MapButton != null)
        {
            m_p1MapButton.UpdateButton(deltaTime);
        }

        if (m_p2MapButton != null)
        {
            m_p2MapButton.UpdateButton(deltaTime);
        }

        if (m_unitToggleButton != null)
        {
            m_unitToggleButton.UpdateButton(deltaTime);
        }

        if (m_specialButton != null)
        {
            m_specialButton.UpdateButton(deltaTime);
        }

        if (m_specialInfoButton != null)
        {
            m_specialInfoButton.UpdateButton(deltaTime);
        }

        // Both lists are updated whatever the turn is, while the tap handlers only read the list
        // for one side.
        if (m_p1UnitInfoList != null)
        {
            foreach (TapButton tapButton in m_p1UnitInfoList.Values)
            {
                tapButton.UpdateButton(deltaTime);
            }
        }

        if (m_p2UnitInfoList != null)
        {
            foreach (TapButton tapButton in m_p2UnitInfoList.Values)
            {
                tapButton.UpdateButton(deltaTime);
            }
        }

    }

    /// <summary>
    /// Loads the five glow sprites every time it runs but creates the glow object only while
    /// m_glowObj is null. The "Left" and "Right" halves are placed from viewport positions, and
    /// each one's "line" and "line2" renderers are cached as m_glow1 to m_glow4 for _ShowGlow.
    /// </summary>
    private void _InitializeGlow()
    {
        m_wbcGlowSprite = Resources.Load<Sprite>(WBC_GLOW_SPRITE);
        m_bacGlowSprite = Resources.Load<Sprite>(BAC_GLOW_SPRITE);
        m_virGlowSprite = Resources.Load<Sprite>(VIR_GLOW_SPRITE);
        m_parGlowSprite = Resources.Load<Sprite>(PAR_GLOW_SPRITE);
        m_SDGlowSprite = Resources.Load<Sprite>(SD_GLOW_SPRITE);

        // A later call keeps the existing glow object and its positions and refreshes only the
        // sprite references.
        if (m_glowObj == null)
        {
            GameObject glowPrefab = Resources.Load(GLOW_PATH) as GameObject;

            if (glowPrefab != null)
            {
                m_glowObj = Instantiate(glowPrefab) as GameObject;

                if (m_glowObj != null)
                {
                    m_glowLeftPos.y = m_currentResolutionHeight;

                    Transform left = m_glowObj.transform.FindChild("Left");
                    if (left != null)
                    {
                        // m_leftBarPos and m_glowRightPos are read as viewport coordinates, where
                        // (0,0) is bottom-left and (1,1) is top-right of m_uiCamera. Each is
                        // converted to a world point before the half is moved there.
                        Vector2 position = m_uiCamera.ViewportToWorldPoint(m_leftBarPos);
                        left.position = position;
                        m_glow1 = left.FindChild("line").GetComponent<SpriteRenderer>();
                        m_glow2 = left.FindChild("line2").GetComponent<SpriteRenderer>();
                    }

                    Transform right = m_glowObj.transform.FindChild("Right");
                    if (right != null)
                    {
                        Vector2 position = m_uiCamera.ViewportToWorldPoint(m_glowRightPos);
                        right.position = position;
                        m_glow3 = right.FindChild("line").GetComponent<SpriteRenderer>();
                        m_glow4 = right.FindChild("line2").GetComponent<SpriteRenderer>();
                    }

                    // The glow is parented under the HUD only after it has been positioned in
                    // world space.
                    m_glowObj.transform.parent = gameObject.transform;
                }
            }
        }

        // The HUD becomes ACTIVE even if the glow prefab failed to load, which lets the unit-info
        // handlers run. In that case _ShowGlow and _HideGlow return early because m_glowObj stays
        // null.
        m_state = State.ACTIVE;
    }

    /// <summary>
    /// Hides the whole glow object. It also does nothing while BoardManagerTutorial.Instance is
    /// null.
    /// </summary>
    private void _HideGlow()
    {
        if (m_glowObj == null ||
            BoardManagerTutorial.Instance == null)
        {
            return;
        }

        m_glowObj.SetActive(false);
    }

    /// <summary>
    /// Gives all four glow lines the sprite of race r and then shows the glow. It needs
    /// _InitializeGlow to have found both halves, since the four renderers are used without null
    /// checks.
    /// </summary>
    private void _ShowGlow(QuestManager.RACE r)
    {
        if (m_glowObj == null)
        {
            return;
        }

        // A race value not listed here keeps whatever sprites were set last, but the glow is still
        // shown.
        switch (r)
        {
            case QuestManager.RACE.WBC:
                m_glow1.sprite = m_wbcGlowSprite;
                m_glow2.sprite = m_wbcGlowSprite;
                m_glow3.sprite = m_wbcGlowSprite;
                m_glow4.sprite = m_wbcGlowSprite;
                break;

            case QuestManager.RACE.BAC:
                m_glow1.sprite = m_bacGlowSprite;
                m_glow2.sprite = m_bacGlowSprite;
                m_glow3.sprite = m_bacGlowSprite;
                m_glow4.sprite = m_bacGlowSprite;
                break;

            case QuestManager.RACE.VIR:
                m_glow1.sprite = m_virGlowSprite;
                m_glow2.sprite = m_virGlowSprite;
                m_glow3.sprite = m_virGlowSprite;
                m_glow4.sprite = m_virGlowSprite;
                break;

            case QuestManager.RACE.PAR:
                m_glow1.sprite = m_parGlowSprite;
                m_glow2.sprite = m_parGlowSprite;
                m_glow3.sprite = m_parGlowSprite;
                m_glow4.sprite = m_parGlowSprite;
                break;

            case QuestManager.RACE.DEFAULT:
                m_glow1.sprite = m_SDGlowSprite;
                m_glow2.sprite = m_SDGlowSprite;
                m_glow3.sprite = m_SDGlowSprite;
                m_glow4.sprite = m_SDGlowSprite;
                break;
        }

        m_glowObj.SetActive(true);
    }

    /// <summary>
    /// Builds the pause screen from its prefab and wires its controls. It is called again for each
    /// pause, because resuming destroys the object.
    /// </summary>
    private void _InitializePause()
    {
        GameObject obj = Resources.Load(MAIN_PAUSE_PATH) as GameObject;
        if (obj != null)
        {
            m_pauseObj = Instantiate(obj) as GameObject;
            if (m_pauseObj != null)
            {
                // if wide offset scale by 90%
                if (Main.Instance.CameraAspectRatio >= 1.59f)
                {
                    // For example, a 16:9 screen (about 1.78) is scaled to 90% on both axes, while
                    // a 3:2 screen (1.5) stays at full size.
                    Vector2 newScale = m_pauseObj.transform.localScale;
                    newScale *= 0.9f;
                    m_pauseObj.transform.localScale = newScale;
                }

                // The mute flags are read first, and every button setup after it looks up children
                // of m_pauseObj, so they must run after the object exists.
                _InitializeSettings();
                _InitializeResumeButton();
                _InitializeSurrender();
                _InitializeRestart();
                _InitializeBGMButton();
                _InitializeSFXButton();

                // It is parented under the HUD only after all children are found and set up.
                m_pauseObj.transform.parent = gameObject.transform;
            }
        }
    }

    /// <summary>
    /// Copies the saved mute settings into local flags when the pause screen is built, so they
    /// match the stored values each time it opens.
    /// </summary>
    private void _InitializeSettings()
    {
        m_bIsSFXMuted = m_dataManager.IsSFXMuted;
        m_bIsBGMMuted = m_dataManager.IsBGMMuted;
    }

    /// <summary>
    /// Clearing the reference afterwards lets the null checks elsewhere treat the pause screen as
    /// closed.
    /// </summary>
    private void DestroyPauseScreen()
    {
        if (m_pauseObj != null)
        {
            Destroy(m_pauseObj);
            m_pauseObj = null;
        }
    }

    /// <summary>
    /// Per-frame pump for the pause-screen buttons, matching _UpdateButtons and skipping any button
    /// not yet created.
    /// </summary>
    private void _UpdatePauseButtons(float deltaTime)
    {
        if (m_resumeButton != null)
        {
            m_resumeButton.UpdateButton(deltaTime);
        }

        if (m_surrenderYesButton != null)
        {
            m_surrenderYesButton.UpdateButton(deltaTime);
        }

        if (m_surrenderNoButton != null)
        {
            m_surrenderNoButton.UpdateButton(deltaTime);
        }

        if (m_surrenderButton != null)
        {
            m_surrenderButton.UpdateButton(deltaTime);
        }

        if (m_restartYesButton != null)
        {
            m_restartYesButton.UpdateButton(deltaTime);
        }

        if (m_restartNoButton != null)
        {
            m_restartNoButton.UpdateButton(deltaTime);
        }

        if (m_restartButton != null)
        {
            m_restartButton.UpdateButton(deltaTime);
        }

        if (m_bgmButton != null)
        {
            m_bgmButton.UpdateButton(deltaTime);
        }

        if (m_sfxButton != null)
        {
            m_sfxButton.UpdateButton(deltaTime);
        }
    }

    /// <summary>
    /// Loads the pressed and normal resume sprites and turns the resume child into a TapButton
    /// whose press and release go to the handlers below. The title label is moved to the "Popup"
    /// sorting layer at order 9 so it draws in front of the button.
    /// </summary>
    private void _InitializeResumeButton()
    {
        m_resumeSelected = Resources.Load<Sprite>(RESUME_BUTTON_ACTIVE_PATH);
        m_resumeDefault = Resources.Load<Sprite>(RESUME_BUTTON_INACTIVE_PATH);

        if (m_pauseObj != null)
        {
            // If this child is missing, m_resumeButton keeps its earlier value and the resume
            // handlers check that field rather than the new object.
            m_resumeButtonObj = m_pauseObj.transform.FindChild(RESUME_BUTTON_PATH);
            if (m_resumeButtonObj != null)
            {
                m_resumeButton = m_resumeButtonObj.gameObject.AddComponent<TapButton>();
                m_resumeButtonRenderer = m_resumeButtonObj.GetComponent<SpriteRenderer>();

                // setup
                if (m_resumeButton != null)
                {
                    m_resumeButton.Initialize();
                    m_resumeButton.SetStartDelegate(_OnResumeButtonTap);
                    m_resumeButton.SetEndDelegate(_OnResumeButtonTapEnd);
                }
            }

            Transform label = m_pauseObj.transform.FindChild("resume/title");
            if (label != null)
            {
                label.renderer.sortingLayerName = "UI";
                label.renderer.sortingLayerName = "Popup";
                label.renderer.sortingOrder = 9;
            }
        }
    }

    /// <summary>
    /// On press, and only while paused, this plays the click, presses the button and shows the
    /// selected sprite, which stays until the release handler restores it.
    /// </summary>
    private void _OnResumeButtonTap()
    {
        if (m_resumeButton == null ||
            m_state != State.PAUSED)
        {
            return;
        }

        // Play sound
        _PlayButtonClickSound();

        m_resumeButton.OnPress();

        _ResumeActiveChangeSprite();
    }

    /// <summary>
    /// On release this tells the game manager to resume, restores the normal sprite, sets the state
    /// back to ACTIVE and destroys the pause screen.
    /// </summary>
    private void _OnResumeButtonTapEnd()
    {
        if (m_resumeButton == null ||
            m_state != State.PAUSED)
        {
            return;
        }

        //inform game manager
        if (GameManagerTutorial.Instance != null)
        {
            // The game manager is told first, and a missing manager is skipped without blocking
            // the local resume.
            GameManagerTutorial.Instance.OnResume();
        }

        _ResumeInactiveChangeSprite();

        // Once ACTIVE, every pause handler here ignores further input, even before the destroy
        // below has fully taken effect.
        m_state = State.ACTIVE;

        // destroy
        DestroyPauseScreen();
    }

    private void _ResumeActiveChangeSprite()
    {
        if (m_resumeSelected != null &&
            m_resumeButtonRenderer != null)
        {
            m_resumeButtonRenderer.sprite = m_resumeSelected;
        }
    }

    private void _ResumeInactiveChangeSprite()
    {
        if (m_resumeDefault != null &&
            m_resumeButtonRenderer != null)
        {
            m_resumeButtonRenderer.sprite = m_resumeDefault;
        }
    }

    /// <summary>
    /// Sets up the two-step surrender control: a surrender button, red and black highlights, a
    /// label, an icon, and hidden yes/no buttons. It uses the path constants and the
    /// "surrender/..." children of the pause object.
    /// </summary>
    private void _InitializeSurrender()
    {
        if (m_pauseObj != null)
        {
            m_surrenderRedHiglight = m_pauseObj.transform.FindChild("surrender/highlightred").gameObject;
            if (m_surrenderRedHiglight != null)
            {
                m_surrenderRedHiglight.SetActive(false);
            }

            // The black highlight starts at m_initialPos and m_initialSize and is hidden, and both
            // animation flags are cleared so no open or close animation carries over from an
            // earlier pause screen.
            m_surrenderBlackHiglight = m_pauseObj.transform.FindChild("surrender/highlightblack").gameObject;
            if (m_surrenderBlackHiglight != null)
            {
                m_surrenderBlackHiglight.transform.localPosition = m_initialPos;
                m_surrenderBlackHiglight.transform.localScale = m_initialSize;
                m_surrenderBlackHiglight.SetActive(false);

                m_isSurrenderOpen = false;
                m_isSurrenderClose = false;
            }

            // The label is moved to the "Popup" layer at order 10, just above the resume title's
            // 9, and starts out black.
            Transform text = m_pauseObj.transform.FindChild("surrender/label");
            if (text != null)
            {
                text.renderer.sortingLayerName = "UI";
                text.renderer.sortingLayerName = "Popup";
                text.renderer.sortingOrder = 10;

                m_surrenderText = text.GetComponent<TextMesh>();
                if (m_surrenderText != null)
                {
                    m_surrenderText.color = Color.black;
                }
            }

            Transform icon = m_pauseObj.transform.FindChild("surrender/icon");
            if (icon != null)
            {
                m_surrenderActive = Resources.Load<Sprite>(SURRENDER_ACTIVE_PATH);
                m_surrenderInactive = Resources.Load<Sprite>(SURRENDER_INACTIVE_PATH);

                m_surrenderIcon = icon.GetComponent<SpriteRenderer>();
                if (m_surrenderIcon != null)
                {
                    m_surrenderIcon.sprite = m_surrenderInactive;
                }
            }

            // Yes and no get their TapButtons now but are hidden with their colliders off, so they
            // cannot be tapped until something enables them again.
            m_surrenderYesButtonObj = m_pauseObj.transform.FindChild("surrender/yes");
            if (m_surrenderYesButtonObj != null)
            {
                m_surrenderYesButton = m_surrenderYesButtonObj.gameObject.AddComponent<TapButton>();

                //setup 
                if (m_surrenderYesButton != null)
                {
                    m_surrenderYesButton.Initialize();
                    m_surrenderYesButton.SetStartDelegate(_OnYesSurrenderButtonTap);
                    m_surrenderYesButton.SetEndDelegate(_OnYesSurrenderButtonTapEnd);
                }

                m_surrenderYesButtonObj.GetComponent<BoxCollider2D>().enabled = false;
                m_surrenderYesButtonObj.gameObject.SetActive(false);
            }

            m_surrenderNoButtonObj = m_pauseObj.transform.FindChild("surrender/no");
            if (m_surrenderNoButtonObj != null)
            {
                m_surrenderNoButton = m_surrenderNoButtonObj.gameObject.AddComponent<TapButton>();

                //setup
                if (m_surrenderNoButton != null)
                {
                    m_surrenderNoButton.Initialize();
                    m_surrenderNoButton.SetStartDelegate(_OnNoSurrenderButtonTap);
                    m_surrenderNoButton.SetEndDelegate(_OnNoSurrenderButtonTapEnd);
                }

                m_surrenderNoButtonObj.GetComponent<BoxCollider2D>().enabled = false;
                m_surrenderNoButtonObj.gameObject.SetActive(false);
            }

            // A 4.25 by 1 BoxCollider2D is added here, while yes and no use colliders already on
            // the prefab.
            m_surrenderButtonObj = m_pauseObj.transform.FindChild(SURRENDER_PATH);
            if (m_surrenderButtonObj != null)
            {
                m_surrenderButtonObj.gameObject.AddComponent<BoxCollider2D>();
                m_surrenderButtonObj.GetComponent<BoxCollider2D>().size = new Vector2(4.25f, 1f);
                m_surrenderButton = m_surrenderButtonObj.gameObject.AddComponent<TapButton>();

                //setup
                if (m_surrenderButton != null)
                {
                    m_surrenderButton.Initialize();
                    m_surrenderButton.SetStartDelegate(_OnSurrenderButtonTap);
                    m_surrenderButton.SetEndDelegate(_OnSurrenderButtonTapEnd);
                }
            }
        }
    }

    /// <summary>
    /// The confirm press uses the final click sound rather than the normal one.
    /// </summary>
    private void _OnYesSurrenderButtonTap()
    {
        if (m_surrenderYesButton == null ||
            m_state != State.PAUSED)
        {
            return;
        }

        _PlayButtonClickSoundFinal();
        m_surrenderYesButton.OnPress();
    }

    /// <summary>
    /// Confirming surrender sets the surrendered flag and moves straight to the result screen,
    /// without changing m_state here.
    /// </summary>
    private void _OnYesSurrenderButtonTapEnd()
    {
        if (m_surrenderYesButton == null ||
            m_state != State.PAUSED)
        {
            return;
        }

        m_bIsSurrendered = true;

        NotifyResultScreen();
    }

    private void _OnNoSurrenderButtonTap()
    {
        if (m_surrenderNoButton == null ||
            m_state != State.PAUSED)
        {
            return;
        }

        _PlayButtonClickSound();

        m_surrenderNoButton.OnPress();
    }

    /// <summary>
    /// Every object that _CloseSurrenderSequence touches is checked here, because that method has
    /// no null checks of its own.
    /// </summary>
    private void _OnNoSurrenderButtonTapEnd()
    {
        if (m_surrenderNoButton == null ||
            m_state != State.PAUSED ||
            m_surrenderText == null ||
            m_surrenderYesButtonObj == null ||
            m_surrenderNoButtonObj == null ||
            m_surrenderIcon == null)
        {
            return;
        }

        // The controls are reset at once, and the flag then lets _UpdateSurrenderBlackHighlight
        // shrink the highlight on the following frames.
        _CloseSurrenderSequence();

        m_isSurrenderClose = true;
    }

    private void _OnSurrenderButtonTap()
    {
        if (m_surrenderButton == null ||
            m_state != State.PAUSED)
        {
            return;
        }

        _PlayButtonClickSound();

        m_surrenderButton.OnPress();
    }

    /// <summary>
    /// Starts opening the surrender choice. It disables the surrender button's collider so it
    /// cannot be tapped twice, shows both highlights and sets the open flag, then sets the restart
    /// close flag and calls _CloseRestartSequence so the restart choice closes.
    /// </summary>
    private void _OnSurrenderButtonTapEnd()
    {
        if (m_surrenderButton == null ||
            m_surrenderButtonObj == null ||
            m_state != State.PAUSED ||
            m_surrenderBlackHiglight == null ||
            m_surrenderRedHiglight == null)
        {
            return;
        }

        m_surrenderButtonObj.GetComponent<BoxCollider2D>().enabled = false;

        m_surrenderBlackHiglight.SetActive(true);
        m_surrenderRedHiglight.SetActive(true);

        m_isSurrenderOpen = true;
        m_isrestartClose = true;
        _CloseRestartSequence();
    }

    /// <summary>
    /// Returns the surrender area to its idle look: black label, yes and no hidden with colliders
    /// off, and the inactive icon. Callers must make sure every object used here is non-null.
    /// </summary>
    private void _CloseSurrenderSequence()
    {
        m_surrenderText.color = Color.black;
        m_surrenderYesButtonObj.GetComponent<BoxCollider2D>().enabled = false;
        m_surrenderYesButtonObj.gameObject.SetActive(false);
        m_surrenderNoButtonObj.GetComponent<BoxCollider2D>().enabled = false;
        m_surrenderNoButtonObj.gameObject.SetActive(false);

        m_surrenderIcon.sprite = m_surrenderInactive;
    }

    /// <summary>
    /// Animates the black highlight's width once per frame. While opening, scale.x rises at
    /// m_highlightSpeed per second up to 1; while closing, it falls to 0. The frame after a limit
    /// is reached, the show or hide option step runs and that flag is cleared.
    /// </summary>
    private void _UpdateSurrenderBlackHighlight(float deltaTime)
    {
        if (m_surrenderBlackHiglight == null)
        {
            return;
        }

        if (m_isSurrenderOpen == true)
        {
            if (m_surrenderBlackHiglight.transform.localScale.x < 1.0f)
            {
                // For example, with a speed of 4 and a deltaTime of 0.1, scale.x goes 0 to 0.4 to
                // 0.8 to 1.0 (clamped), and ShowSurrenderOption runs on the next frame.
                float scalar = m_highlightSpeed * deltaTime;
                Vector3 newScale = m_surrenderBlackHiglight.transform.localScale;
                newScale.x += scalar;

                if (newScale.x > 1.0f)
                {
                    newScale.x = 1.0f;
                }

                m_surrenderBlackHiglight.transform.localScale = newScale;

                Vector3 newPos = m_surrenderBlackHiglight.transform.localPosition;
                // The x position tracks the width, so a full width sits at x 0 and a zero width at
                // m_initialPos.x. With m_initialPos.x of -2 and a scale of 0.5, x becomes -1.
                newPos.x = m_initialPos.x * (1.0f - newScale.x);
                m_surrenderBlackHiglight.transform.localPosition = newPos;
            }
            else
            {
                ShowSurrenderOption();
                m_isSurrenderOpen = false;
            }
        }
        if (m_isSurrenderClose == true)
        {
            // Closing is checked separately from opening, so if both flags were set in the same
            // frame, both steps would run one after the other.
            if (m_surrenderBlackHiglight.transform.localScale.x > 0.0f)
            {
                float scalar = m_highlightSpeed * deltaTime;
                Vector3 newScale = m_surrenderBlackHiglight.transform.localScale;
                newScale.x -= scalar;

                if (newScale.x < 0.0f)
                {
                    newScale.x = 0.0f;
                }

                m_surrenderBlackHiglight.transform.localScale = newScale;

                Vector3 newPos = m_surrenderBlackHiglight.transform.localPosition;
                newPos.x = m_initialPos.x * (1.0f - newScale.x);
                m_surrenderBlackHiglight.transform.localPosition = newPos;
            }
            else
            {
                HideSurrenderOption();
                m_isSurrenderClose = false;
            }
        }
    }

}
