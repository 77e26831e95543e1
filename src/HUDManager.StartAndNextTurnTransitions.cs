/*
 * Builds, shows, animates and hides the HUD's turn banners, and loads and hides the end-turn
 * banner. Each banner is a prefab loaded from Resources, instantiated under the HUD object and
 * positioned through the UI camera. The per-frame update methods step through chained boolean
 * flags, where each stage sets the flag that starts the next. The show methods reset positions and
 * alphas before activating a banner, and m_isTransition is shared by all of them. Hiding the
 * next-turn banner opens a player's start-turn banner on that player's first turn, and hiding the
 * start-turn banner can show a one-time sudden-death banner and refresh player 1's attacks.
 */
using UnityEngine;

public partial class HUDManager : MonoBehaviour
{
    /// <summary>
    /// Maps a race to its banner logo. Any race outside the four cases, such as DEFAULT, falls to
    /// the default branch and returns null, which leaves the logo renderer with no sprite.
    /// </summary>
    private Sprite GetTransitionLogo (QuestManager.RACE r)
    {
        Sprite spriteToReturn = null;
        switch (r)
        {
            case QuestManager.RACE.WBC:
                spriteToReturn = wbcTransLogo;
                break;
            case QuestManager.RACE.BAC:
                spriteToReturn = bacteriaTransLogo;
                break;
            case QuestManager.RACE.VIR:
                spriteToReturn = virusTransLogo;
                break;
            case QuestManager.RACE.PAR:
                spriteToReturn = protozoaTransLogo;
                break;
            default:
                break;
        }
        return spriteToReturn;
    }

    /// <summary>
    /// Set true by the show methods and by start-banner setup, and cleared when a banner is hidden.
    /// For the next-turn banner it is cleared only once the relevant start banners have been seen.
    /// </summary>
    public bool IsTransitionActive
    {
        get { return m_isTransition; }
    }

    /// <summary>
    /// Panel in-positions are read before the panels are moved, so they keep the prefab's layout.
    /// The off-positions come from viewport points through the UI camera and are read back after
    /// assignment, so the stored values match what the transforms actually hold.
    /// </summary>
    private void _InitializeStartTransition()
    {
        GameObject go = Resources.Load(START_TRANSITION_PATH) as GameObject;
        m_startTrans = Instantiate(go) as GameObject;
        if (m_startTrans != null)
        {
            m_leftStart = m_startTrans.transform.FindChild("Left");
            m_leftInPosition = m_leftStart.position;
            Vector2 leftOffPosition = m_uiCamera.ViewportToWorldPoint(m_leftPartPos);
            m_leftStart.position = leftOffPosition;
            m_leftOffPosition = m_leftStart.position;

            m_rightStart = m_startTrans.transform.FindChild("Right");
            m_rightInPosition = m_rightStart.position;
            Vector2 rightOffPosition = m_uiCamera.ViewportToWorldPoint(m_rightPartPos);
            m_rightStart.position = rightOffPosition;
            m_rightOffPosition = m_rightStart.position;

            Transform fadeInObj = m_startTrans.transform.FindChild("fadeIn");
            m_textFadeIn = fadeInObj.GetComponent<SpriteRenderer>();
            // The text sprite and its label both start at alpha 0, so the fade-in stage begins
            // from invisible.
            Color color = new Color(m_textFadeIn.color.r, m_textFadeIn.color.g, m_textFadeIn.color.b, 0f);
            m_textFadeIn.color = color;

            Transform fadeInText = m_startTrans.transform.FindChild("fadeIn/label");
            // Puts the label on the Popup layer at order 8 so it draws over the banner sprites.
            fadeInText.renderer.sortingLayerName = "Popup";
            fadeInText.renderer.sortingOrder = 8;
            m_textFadeInCont = fadeInText.GetComponent<TextMesh>();
            color = new Color(m_textFadeInCont.color.r, m_textFadeInCont.color.g, m_textFadeInCont.color.b, 0f);
            m_textFadeInCont.color = color;

            Transform bgFadeInObj = m_startTrans.transform.FindChild("bg");
            m_bgFadeIn = bgFadeInObj.GetComponent<SpriteRenderer>();

            // Must run after m_startTrans is assigned, because the button setup returns early when
            // it is null.
            _InitializeStartTransButtons();

            // Parents the banner to the HUD object, so it now moves and is destroyed with the HUD.
            m_startTrans.transform.parent = gameObject.transform;

            m_leftStartLock = false;
            m_rightStartLock = false;
            m_fadeInStart = false;
            m_playStartTransOut = false;
            m_fadeOutTextStart = false;
            m_fadeOutBgStart = false;
            // m_isTransition is set here but cleared right away by the hide call below. That call
            // also deactivates the banner and, on player 1's turn, refreshes max attacks and the
            // HUD during setup.
            m_isTransition = true;
            m_isStartShown = false;
            m_isStart2Shown = false;
            
            _HideStartTurnTransition();
        }
    }

    /// <summary>
    /// Plays the start banner in two phases. In the in phase, each side panel overshoots its
    /// in-position by 0.5 units at 64 units/s, then its lock flag is set and it settles back at 128
    /// units/s. When the right panel is settled, the text fades in at 4 alpha/s, which takes about
    /// 0.25 s. The out phase waits for the in phase to finish and for a tap release.
    /// </summary>
    private void _UpdateStartTransition(float deltaTime)
    {
        if (m_playStartTransIn)
        {
            // At 60 fps, deltaTime is about 0.0167, so a panel moves about 1.07 units per frame
            // forward and about 2.13 units back. The clamps stop a panel exactly at the overshoot
            // point or at its rest point.
            if (m_leftStart.position.x < m_leftInPosition.x + 0.5f && !m_leftStartLock)
            {
                float dt = 64f * deltaTime;
                Vector3 pos = m_leftStart.position;
                pos += new Vector3(dt, 0, 0);
                if (pos.x > m_leftInPosition.x+0.5f)
                {
                    pos.x = m_leftInPosition.x + 0.5f;
                }
                m_leftStart.position = pos;
            }
            else
            {
                // Once set, the lock keeps the panel out of the overshoot branch even after it
                // drops back below in-position + 0.5.
                m_leftStartLock = true;
                if (m_leftStart.position.x > m_leftInPosition.x)
                {
                    float dt = 128f * deltaTime;
                    Vector3 pos = m_leftStart.position;
                    pos -= new Vector3(dt, 0, 0);
                    if (pos.x < m_leftInPosition.x)
                    {
                        pos.x = m_leftInPosition.x;
                    }
                    m_leftStart.position = pos;
                }
            }

            if (m_rightStart.position.x > m_rightInPosition.x - 0.5f && !m_rightStartLock)
            {
                float dt = 64f * deltaTime;
                Vector3 pos = m_rightStart.position;
                pos -= new Vector3(dt, 0, 0);
                if (pos.x < m_rightInPosition.x-0.5f)
                {
                    pos.x = m_rightInPosition.x - 0.5f;
                }
                m_rightStart.position = pos;
            }
            else
            {
                m_rightStartLock = true;
                if (m_rightStart.position.x < m_rightInPosition.x)
                {
                    float dt = 128f * deltaTime;
                    Vector3 pos = m_rightStart.position;
                    pos += new Vector3(dt, 0, 0);
                    if (pos.x > m_rightInPosition.x)
                    {
                        pos.x = m_rightInPosition.x;
                    }
                    m_rightStart.position = pos;
                }
                else
                {
                    // Only the right panel's arrival starts the text fade. The left panel is not
                    // checked, so it may still be settling when the text appears.
                    m_fadeInStart = true;
                }
            }

            if (m_fadeInStart)
            {
                if (m_textFadeIn.color.a < 1f)
                {
                    // The text sprite and the label get the same step but are clamped separately.
                    // If both start at 0, they stay in step.
                    float dc = 4f * deltaTime;
                    Color c = m_textFadeIn.color;
                    c.a += dc;
                    if (c.a > 1f)
                    {
                        c.a = 1f;
                    }
                    m_textFadeIn.color = c;
                    c = m_textFadeInCont.color;
                    c.a += dc;
                    if (c.a > 1f)
                    {
                        c.a = 1f;
                    }
                    m_textFadeInCont.color = c;
                }
                else
                {
                    // Clearing the in flag ends the in phase. It also lets the out branch below
                    // run, because that branch requires the in flag to be false.
                    m_playStartTransIn = false;
                    m_textFadeInCont.transform.GetComponent<Animation>().Play();
                }
            }
        }
        // The out phase mirrors the in phase. Each panel nudges inward to in-position ± 0.5 while
        // its lock is still set from the in phase, then clears the lock and slides to its
        // off-position at 128 units/s. The right panel reaching off-screen starts the text
        // fade-out, and the text reaching 0 starts the background fade.
        if (m_playStartTransOut && !m_playStartTransIn)
        {
            // Because the lock is cleared in the else branch, each panel nudges at most once per
            // out phase and then only slides outward.
            if (m_leftStart.position.x < m_leftInPosition.x + 0.5f && m_leftStartLock)
            {
                float dt = 64f * deltaTime;
                Vector3 pos = m_leftStart.position;
                pos += new Vector3(dt, 0, 0);
                if (pos.x > m_leftInPosition.x + 0.5f)
                {
                    pos.x = m_leftInPosition.x + 0.5f;
                }
                m_leftStart.position = pos;
            }
            else
            {
                m_leftStartLock = false;
                if (m_leftStart.position.x > m_leftOffPosition.x)
                {
                    float dt = 128f * deltaTime;
                    Vector3 pos = m_leftStart.position;
                    pos -= new Vector3(dt, 0, 0);
                    if (pos.x < m_leftOffPosition.x)
                    {
                        pos.x = m_leftOffPosition.x;
                    }
                    m_leftStart.position = pos;
                }
            }

            if (m_rightStart.position.x > m_rightInPosition.x - 0.5f && m_rightStartLock)
            {
                float dt = 64f * deltaTime;
                Vector3 pos = m_rightStart.position;
                pos -= new Vector3(dt, 0, 0);
                if (pos.x < m_rightInPosition.x - 0.5f)
                {
                    pos.x = m_rightInPosition.x - 0.5f;
                }
                m_rightStart.position = pos;
            }
            else
            {
                m_rightStartLock = false;
                if (m_rightStart.position.x < m_rightOffPosition.x)
                {
                    float dt = 128f * deltaTime;
                    Vector3 pos = m_rightStart.position;
                    pos += new Vector3(dt, 0, 0);
                    if (pos.x > m_rightOffPosition.x)
                    {
                        pos.x = m_rightOffPosition.x;
                    }
                    m_rightStart.position = pos;
                }
                else
                {
                    // Like the fade-in, this is triggered only by the right panel, so the left
                    // panel may still be sliding off.
                    m_fadeOutTextStart = true;
                }
            }

            if (m_fadeOutTextStart)
            {
                if (m_textFadeIn.color.a > 0f)
                {
                    float dc = 4f * deltaTime;
                    Color c = m_textFadeIn.color;
                    c.a -= dc;
                    if (c.a < 0f)
                    {
                        c.a = 0f;
                    }
                    m_textFadeIn.color = c;
                    c = m_textFadeInCont.color;
                    c.a -= dc;
                    if (c.a < 0f)
                    {
                        c.a = 0f;
                    }
                    m_textFadeInCont.color = c;
                }
                else
                {
                    m_fadeOutBgStart = true;
                }
            }

            if (m_fadeOutBgStart)
            {
                // The background starts at 185/255 (about 0.73) from the reset. At 4 alpha/s it
                // clears in about 0.18 s.
                if (m_bgFadeIn.color.a > 0f)
                {
                    float dc = 4f * deltaTime;
                    Color c = m_bgFadeIn.color;
                    c.a -= dc;
                    if (c.a < 0f)
                    {
                        c.a = 0f;
                    }
                    m_bgFadeIn.color = c;
                }
                else
                {
                    // Clearing the out flag stops further out-phase frames before the hide method
                    // deactivates the banner.
                    m_playStartTransOut = false;
                    _HideStartTurnTransition();
                }
            }
        }
    }

    /// <summary>
    /// Unity destroys the object at the end of the frame. Nulling the reference makes the show and
    /// hide methods skip their bodies from now on.
    /// </summary>
    private void _DestroyStartTransition()
    {
        Destroy(m_startTrans);
        m_startTrans = null;
        m_playStartTransIn = false;
        m_playStartTransOut = false;
    }

    /// <summary>
    /// Adds a TapButton at runtime to the same "bg" child that is faded as m_bgFadeIn, so the whole
    /// backdrop is the tap target.
    /// </summary>
    private void _InitializeStartTransButtons()
    {
        if (m_startTrans == null)
        {
            return;
        }
        m_startTransButtonObj = m_startTrans.transform.FindChild("bg");
        if (m_startTransButtonObj != null)
        {
            m_startTransButton = m_startTransButtonObj.gameObject.AddComponent<TapButton>();
            if (m_startTransButton != null)
            {
                m_startTransButton.Initialize();
                m_startTransButton.SetStartDelegate(_OnStartTransButtonTap);
                m_startTransButton.SetEndDelegate(_OnStartTransButtonTapEnd);
            }
        }
    }

    private void _OnStartTransButtonTap()
    {
        // Taps are ignored while the HUD is not ACTIVE or the out phase is running, so a second
        // press does not replay the click sound.
        if (m_startTransButton == null || m_state != State.ACTIVE || m_playStartTransOut)
        {
            return;
        }
        _PlayButtonClickSound();
        m_startTransButton.OnPress();
    }

    private void _OnStartTransButtonTapEnd()
    {
        if (m_startTransButton == null || m_state != State.ACTIVE)
        {
            return;
        }
        // Release starts the out phase even during the in phase, but the update runs it only after
        // the in flag is cleared, so the banner always finishes appearing first.
        m_playStartTransOut = true;
    }
        
    /// <summary>
    /// Deactivates the banner and clears the in and transition flags. During sudden death it shows
    /// the sudden-death banner and a DEFAULT-race glow once per player: for player 1 in any mode,
    /// and for player 2 only in pass-and-play. On player 1's turn it then refreshes max attacks and
    /// the HUD.
    /// </summary>
    private void _HideStartTurnTransition()
    {
        if (m_startTrans != null)
        {
            m_startTrans.SetActive(false);
            m_playStartTransIn = false;
            m_isTransition = false;

            if (BoardManager.Instance != null && QuestManager.Instance != null)
            {
                if (BoardManager.Instance.IsSuddenDeath)
                {
                    if (GameManager.Instance.GetPlayerTurn() == 1)
                    {
                        if (!m_p1SeenSuddenDeath)
                        {
                            _ShowSuddenDeathTransition();
                            _ShowGlow(QuestManager.RACE.DEFAULT);
                            // The seen flag limits this to once per player. Later hides during
                            // sudden death skip the banner.
                            m_p1SeenSuddenDeath = true;
                        }
                    }
                    else if (GameManager.Instance.GetPlayerTurn() == 2 && QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY && !m_p2SeenSuddenDeath)
                    {
                        _ShowSuddenDeathTransition();
                        _ShowGlow(QuestManager.RACE.DEFAULT);
                            m_p2SeenSuddenDeath = true;
                    }
                }
            }

            // This runs on every start-banner hide, including the one during setup, not only after
            // sudden-death checks.
            if (GameManager.Instance.GetPlayerTurn() == 1)
            {
                UnitManager.Instance.RefreshMaxAttacks();
                UpdateHUD();
            }
        }
    }

    private void _ShowStartTurnTransition()
    {
        if (m_startTrans != null)
        {
            // Resets first, so the banner is activated with its panels off-screen and its text
            // transparent rather than where the last play left them.
            ResetStartTurnValues();

            m_startTrans.SetActive(true);
            m_playStartTransIn = true;
            m_isTransition = true;
        }
    }

    /// <summary>
    /// Returns without resetting when GameManager or the banner is missing, and the show method
    /// then activates the banner with stale positions and alphas. The background alpha 185/255 is
    /// about 0.73. The text sprite and label are set to 0, and every stage flag is cleared.
    /// </summary>
    private void ResetStartTurnValues()
    {
        if (GameManager.Instance == null || m_startTrans == null)
        {
            return;
        }

        m_leftStart.position = m_leftOffPosition;
        m_rightStart.position = m_rightOffPosition;
        Color color = new Color(m_textFadeIn.color.r, m_textFadeIn.color.g, m_textFadeIn.color.b, 0f);
        m_textFadeIn.color = color;
        color = new Color(m_textFadeInCont.color.r, m_textFadeInCont.color.g, m_textFadeInCont.color.b, 0f);
        m_textFadeInCont.color = color;
        color = new Color(m_bgFadeIn.color.r, m_bgFadeIn.color.g, m_bgFadeIn.color.b, 185f / 255f);
        m_bgFadeIn.color = color;

        m_leftStartLock = false;
        m_rightStartLock = false;
        m_fadeInStart = false;
        m_playStartTransOut = false;
        m_fadeOutTextStart = false;
        m_fadeOutBgStart = false;
    }

    /// <summary>
    /// Loads the next-turn prefab, places its center group at a viewport point and caches its
    /// parts. It then resets and shows the banner at once, so setup also plays the first next-turn
    /// banner.
    /// </summary>
    private void _InitializeNextTurnTransition()
    {
        GameObject go = Resources.Load(NEXT_TRANSITION_PATH) as GameObject;
        m_nextTrans = Instantiate(go) as GameObject;
        if (m_nextTrans != null)
        {
            m_centerObj = m_nextTrans.transform.FindChild("center");
            if (m_centerObj != null)
            {
                Vector2 centerPosition = m_uiCamera.ViewportToWorldPoint(m_centerPartPos);
                m_centerObj.position = centerPosition;
                // The holder is scaled on x from 0 to 1 as the banner's opening wipe and back to 0
                // when it closes.
                m_centerHolder = m_centerObj.FindChild("holder");
                Transform attackObj = m_centerObj.FindChild("attacklabel");
                if (attackObj != null)
                {
                    attackObj.renderer.sortingLayerName = "Popup";
                    attackObj.renderer.sortingOrder = 9;
                    // The label is raised to Popup order 9, above the start banner's label at 8.
                    m_centerAtttackLabel = attackObj.GetComponent<TextMesh>();
                }
                Transform lineObj = m_centerObj.FindChild("line");
                if (lineObj != null)
                {
                    m_centerLine = lineObj.GetComponent<SpriteRenderer>();
                }
                Transform logoAttackObj = m_centerObj.FindChild("logo");
                if (logoAttackObj != null)
                {
                    m_centerLogo = logoAttackObj.GetComponent<SpriteRenderer>();
                }
                Transform titleObj = m_centerObj.FindChild("title");
                if (titleObj != null)
                {
                    m_centerTitle = titleObj.GetComponent<SpriteRenderer>();
                }
				// The background is looked up only when the center group exists, so m_nextBg stays
				// unset otherwise.
				Transform bgObj = m_nextTrans.transform.FindChild("bg");
                m_nextBg = bgObj.GetComponent<SpriteRenderer>();
            }

            // Resetting before reparenting and before the flag clears gives the parts their start
            // values. The show call below resets again and sets the appear flag.
            ResetNextTurnValues();

            m_nextTrans.transform.parent = gameObject.transform;
            m_nextTurnAppear = false;
            m_nextLineAppear = false;
            m_nextTextAppear = false;
            m_nextLogoAppear = false;
            m_nextfadeOutBg = false;
            m_nextTurnDisappear = false;
            m_TransitionNextTurn = false;
            m_waitBeforeEnd = 0f;
            m_initialShow = false;
            _ShowNextTurnTransition();
        }
    }

    /// <summary>
    /// Runs the next-turn banner as a staggered sequence. The holder widens in 0.25 s, then the
    /// line fades in. When the line passes alpha 0.5, the title and label start, and when the title
    /// passes 0.5, the logo starts. A full logo starts a 0.5 s hold, followed by the reverse
    /// sequence and then either an immediate hide or a background fade. The stage flags are reused
    /// in the reverse phase to mean fade-out stages.
    /// </summary>
    private void _UpdateNextTurnTransition(float deltaTime)
    {
        // The label is not in this guard, but the title stage writes to it, so the title stage
        // needs it set as well.
        if (m_centerHolder == null || m_centerLine == null || m_centerTitle == null || m_centerLogo == null)
        {
            return;
        }
        if (m_nextTurnAppear)
        {
            if (m_centerHolder.localScale.x < 1f)
            {
                float dt = 4f * deltaTime;
                Vector3 scale = m_centerHolder.localScale;
                scale.x += dt;
                if (scale.x > 1f)
                {
                    scale.x = 1f;
                }
                m_centerHolder.localScale = scale;
            }
            else
            {
                m_nextLineAppear = true;
            }
            if (m_nextLineAppear)
            {
                if (m_centerLine.color.a < 1f)
                {
                    float dc = 4f * deltaTime;
                    Color c = m_centerLine.color;
                    c.a += dc;
                    if (c.a > 1f)
                    {
                        c.a = 1f;
                    }
                    m_centerLine.color = c;
                    // At 4 alpha/s, the line passes 0.5 after about 0.125 s. The title therefore
                    // starts while the line is still fading, and the stages overlap.
                    if (c.a > 0.5f)
                    {
                        m_nextTextAppear = true;
                    }
                }
            }
            if (m_nextTextAppear)
            {
                if (m_centerTitle.color.a < 1f)
                {
                    float dc = 4f * deltaTime;
                    Color c = m_centerTitle.color;
                    c.a += dc;
                    if (c.a > 1f)
                    {
                        c.a = 1f;
                    }
                    m_centerTitle.color = c;
                    // The label receives the title's whole color, RGB included, not only its
                    // alpha.
                    m_centerAtttackLabel.color = c;
                    if (c.a > 0.5f)
                    {
                        m_nextLogoAppear = true;
                    }
                }
            }
            if (m_nextLogoAppear)
            {
                if (m_centerLogo.color.a < 1f)
                {
                    float dc = 4f * deltaTime;
                    Color c = m_centerLogo.color;
                    c.a += dc;
                    if (c.a > 1f)
                    {
                        c.a = 1f;
                    }
                    m_centerLogo.color = c;
                }
                else
                {
                    // Clearing these flags ends the appear phase and frees them for reuse as
                    // fade-out stage markers in the disappear branch.
                    m_nextLineAppear = false;
                    m_nextTextAppear = false;
                    m_nextLogoAppear = false;
                    m_nextTurnAppear = false;
                    m_TransitionNextTurn = true;
                    // The countdown must fall below zero, so the hold lasts at least 0.5 s plus
                    // one frame. At 60 fps that is about 31 frames.
                    m_waitBeforeEnd = 0.5f;
                }
            }
        }

        if (m_TransitionNextTurn)
        {
            if (m_waitBeforeEnd < 0f)
            {
                m_TransitionNextTurn = false;
                m_nextTurnDisappear = true;
            }
            else
            {
                m_waitBeforeEnd -= deltaTime;
            }
        }
        // In reverse, the logo fades out first. At alpha 0 it sets m_nextTextAppear, which now
        // means the title fade-out. The title below 0.5 starts the line fade-out, the line at 0
        // starts the holder collapse, and a collapsed holder starts the background stage.
        if (m_nextTurnDisappear && !m_nextTurnAppear)
        {
            if (m_centerLogo.color.a > 0f)
            {
                float dc = 4f * deltaTime;
                Color c = m_centerLogo.color;
                c.a -= dc;
                if (c.a < 0f)
                {
                    c.a = 0f;
                }
                m_centerLogo.color = c;
            }
            else
            {
                m_nextTextAppear = true;
            }
            if (m_nextTextAppear)
            {
                if (m_centerTitle.color.a > 0f)
                {
                    float dc = 4f * deltaTime;
                    Color c = m_centerTitle.color;
                    c.a -= dc;
                    if (c.a < 0f)
                    {
                        c.a = 0f;
                    }
                    m_centerTitle.color = c;
                    // The label again copies the title color, so it fades out together with the
                    // title.
                    m_centerAtttackLabel.color = c;
                    if (c.a < 0.5f)
                    {
                        m_nextLineAppear = true;
                    }
                }
            }
            if (m_nextLineAppear)
            {
                if (m_centerLine.color.a > 0f)
                {
                    float dc = 4f * deltaTime;
                    Color c = m_centerLine.color;
                    c.a -= dc;
                    if (c.a < 0f)
                    {
                        c.a = 0f;
                    }
                    m_centerLine.color = c;
                }
                else
                {
                    m_nextLogoAppear = true;
                }
            }
            if (m_nextLogoAppear)
            {
                if (m_centerHolder.localScale.x > 0f)
                {
                    float dt = 4f * deltaTime;
                    Vector3 scale = m_centerHolder.localScale;
                    scale.x -= dt;
                    if (scale.x < 0f)
                    {
                        scale.x = 0f;
                    }
                    m_centerHolder.localScale = scale;
                }
                else
                {
                    m_nextfadeOutBg = true;
                }
            }
            if (m_nextfadeOutBg)
            {
                // Until both start flags are set, the banner is hidden with its background still
                // opaque, which covers the board until the start banner appears. In single mode
                // the player-2 flag is set without a banner, so the background fades only after
                // both turns have occurred once.
                if (!m_isStartShown || !m_isStart2Shown)
                {
                    m_nextTurnDisappear = false;
                    _HideNextTurnTransition();
                    m_initialShow = true;
                }
                else
                {
                    if (m_nextBg.color.a > 0f)
                    {
                        // The background fades from 1 at 4 alpha/s, which takes about 0.25 s
                        // before the hide.
                        float dc = 4f * deltaTime;
                        Color c = m_nextBg.color;
                        c.a -= dc;
                        if (c.a < 0f)
                        {
                            c.a = 0f;
                        }
                        m_nextBg.color = c;
                    }
                    else
                    {
                        m_nextTurnDisappear = false;
                        _HideNextTurnTransition();
                        m_initialShow = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Deactivates the banner and clears m_isTransition only once the start banners have been seen:
    /// both players' in pass-and-play, and player 1's in single mode. It then gives each player a
    /// start banner on their first turn.
    /// </summary>
    private void _HideNextTurnTransition()
    {
        if (m_nextTrans != null)
        {
            m_nextTrans.SetActive(false);
            m_nextTurnAppear = false;
            if (QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY)
            {
                if (m_isStartShown && m_isStart2Shown)
                {
                    m_isTransition = false;
                }
            }
            else if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
            {
                if (m_isStartShown)
                {
                    m_isTransition = false;
                }
            }

            if (BoardManager.Instance != null && QuestManager.Instance != null)
            {
                // The sudden-death banner is shown only after both start banners have been seen
                // and the start banner is no longer active, so it does not overlap the start
                // banner. This branch reads m_startTrans, so the start banner must exist whenever
                // sudden death is on.
                if (BoardManager.Instance.IsSuddenDeath && m_isStartShown && m_isStart2Shown && !m_startTrans.activeSelf)
                {
                    if (GameManager.Instance.GetPlayerTurn() == 1)
                    {
                        if (!m_p1SeenSuddenDeath)
                        {
                            _ShowSuddenDeathTransition();
                            _ShowGlow(QuestManager.RACE.DEFAULT);
                            m_p1SeenSuddenDeath = true;
                        }
                    }
                    else if (GameManager.Instance.GetPlayerTurn() == 2 && QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY && !m_p2SeenSuddenDeath)
                    {
                        _ShowSuddenDeathTransition();
                        _ShowGlow(QuestManager.RACE.DEFAULT);
                        m_p2SeenSuddenDeath = true;
                    }
                }
            }

            if (QuestManager.Instance != null)
            {
                if (GameManager.Instance.GetPlayerTurn() == 1)
                {
                    // Player 1 gets the start banner on their first turn in every mode, and the
                    // flag prevents it from repeating.
                    if (!m_isStartShown)
                    {
                        _ShowStartTurnTransition();
                        m_isStartShown = true;
                    }
                }
                else if (GameManager.Instance.GetPlayerTurn() == 2)
                {
                    // In single mode player 2 gets no start banner, but the flag is still set, so
                    // this check runs once per game for player 2 in either mode.
                    if (!m_isStart2Shown)
                    {
                        if (QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY)
                        {
                            _ShowStartTurnTransition();
                        }
                        m_isStart2Shown = true;
                    }
                }
            }
        }
    }

    private void _ShowNextTurnTransition()
    {
        if (m_nextTrans != null)
        {
            // Resets before activation, so the banner opens collapsed and transparent, with the
            // label and logo matching the current player.
            ResetNextTurnValues();

            m_nextTrans.SetActive(true);
            m_nextTurnAppear = true;
            m_isTransition = true;
        }
    }

    /// <summary>
    /// Collapses the holder, hides the label, line, logo and title, and makes the background fully
    /// opaque. The label shows the turn number through "{0:0}", so turn 2 gives "2", or "AI" for
    /// player 2 in single mode. The logo is chosen from the race of the player whose turn it is.
    /// </summary>
    private void ResetNextTurnValues()
    {
        if (GameManager.Instance == null)
        {
            return;
        }

        if (m_centerHolder != null)
        {
            // An x scale of 0 with y and z at 1 gives the wipe a zero-width start.
            m_centerHolder.localScale = new Vector3(0f, 1f, 1f);
        }
        if (m_centerAtttackLabel != null)
        {
            if (GameManager.Instance.GetPlayerTurn() == 1)
            {
                m_centerAtttackLabel.text = string.Format("{0:0}", GameManager.Instance.GetPlayerTurn());
            }
            else
            {
				// This reads QuestManager.Instance, which is not null-checked here, unlike
				// GameManager above.
				if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
                {
                    m_centerAtttackLabel.text = "AI";
                }
                else
                {
                    m_centerAtttackLabel.text = string.Format("{0:0}", GameManager.Instance.GetPlayerTurn());
                }
            }
            Color color = m_centerAtttackLabel.color;
            color.a = 0f;
            m_centerAtttackLabel.color = color;
        }
        if (m_centerLine != null)
        {
            Color color = m_centerLine.color;
            color.a = 0f;
            m_centerLine.color = color;
        }
        if (m_centerLogo != null)
        {
            if (GameManager.Instance.GetPlayerTurn() == 1)
            {
                m_centerLogo.sprite = GetTransitionLogo(QuestManager.Instance.P1Race);
            }
            else
            {
                m_centerLogo.sprite = GetTransitionLogo(QuestManager.Instance.P2Race);
            }
            Color color = m_centerLogo.color;
            color.a = 0f;
            m_centerLogo.color = color;
        }
        if (m_centerTitle != null)
        {
            Color color = m_centerTitle.color;
            color.a = 0f;
            m_centerTitle.color = color;
        }
        if (m_nextBg != null)
        {
            Color color = m_nextBg.color;
            color.a = 1f;
            m_nextBg.color = color;
        }

        // Clearing every stage flag means a replay starts only when the show method sets
        // m_nextTurnAppear.
        m_nextTurnAppear = false;
        m_nextLineAppear = false;
        m_nextTextAppear = false;
        m_nextLogoAppear = false;
        m_nextfadeOutBg = false;
        m_nextTurnDisappear = false;
        m_TransitionNextTurn = false;
    }

    /// <summary>
    /// Loads the end-turn prefab, centers its group at the same viewport point as the next-turn
    /// banner and caches its labels, line, logo, logo ghost, title, pass sprite and background. It
    /// then parents the banner to the HUD, hooks up its buttons, hides it and clears its stage
    /// flags.
    /// </summary>
    private void _InitializeEndTurnTransition()
    {
        GameObject go = Resources.Load(END_TRANSITION_PATH) as GameObject;
        m_endTrans = Instantiate(go) as GameObject;
        if (m_endTrans != null)
        {
            //End turn
            m_centerEndObj = m_endTrans.transform.FindChild("center");
            if (m_centerEndObj != null)
            {
                Vector2 centerPosition = m_uiCamera.ViewportToWorldPoint(m_centerPartPos);
                m_centerEndObj.position = centerPosition;
                Transform attackObj = m_centerEndObj.FindChild("attacklabel");
                if (attackObj != null)
                {
                    // The attack label and pass label both use Popup order 9, matching the
                    // next-turn banner's label.
                    attackObj.renderer.sortingLayerName = "Popup";
                    attackObj.renderer.sortingOrder = 9;
                    m_endAtttackLabel = attackObj.GetComponent<TextMesh>();
                }
                Transform passObj = m_centerEndObj.FindChild("passPlayer");
                if (passObj != null)
                {
                    passObj.renderer.sortingLayerName = "Popup";
                    passObj.renderer.sortingOrder = 9;
                    m_endPassLabel = passObj.GetComponent<TextMesh>();
                }
                // The line is kept as a Transform, not a renderer, unlike the next-turn line.
                m_endLine = m_centerEndObj.FindChild("line");
                m_EndLogoObj = m_centerEndObj.FindChild("logo");
                if (m_EndLogoObj != null)
                {
                    m_endLogo = m_EndLogoObj.GetComponent<SpriteRenderer>();
                }
                Transform endGhostObj = m_centerEndObj.FindChild("logoghost");
                if (endGhostObj != null)
                {
                    m_endLogoGhost = endGhostObj.GetComponent<SpriteRenderer>();
                }
                Transform endTitleObj = m_centerEndObj.FindChild("title");
                if (endTitleObj != null)
                {
                    m_endTitle = endTitleObj.GetComponent<SpriteRenderer>();
                }
                Transform endPassObj = m_centerEndObj.FindChild("pass");
                if (endPassObj != null)
                {
                    m_endPass = endPassObj.GetComponent<SpriteRenderer>();
                }
				Transform bgObj = m_endTrans.transform.FindChild ("bg");
                m_endBg = bgObj.GetComponent<SpriteRenderer>();
            }

            m_endTrans.transform.parent = gameObject.transform;

            _InitializeEndTransButtons();

            // The hide runs before the stage flags below are cleared, so the flags hold their
            // false values only after the hide has returned.
            _HideEndTurnTransition();

            m_endTurnAppear = false;
            m_endLineAppear = false;
            m_endTextAppear = false;
            m_endPassAppear = false;
            m_endLogoAppear = false;
            m_endTurnDisappear = false;
            m_endTurnStay = false;
        }
    }
}
