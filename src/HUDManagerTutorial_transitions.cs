/*
 * Builds and runs four full-screen transitions for the tutorial HUD: a next-turn banner, an
 * end-turn pass screen, a race special screen and a sudden-death screen. Each one is cloned from a
 * Resources prefab and parented under this HUD object. It is shown or hidden by switching the
 * clone active, and Show sets m_isTransition while Hide clears it in some cases. The next-turn and
 * end-turn screens are animated by hand each frame through chains of boolean stage flags, where
 * every stage moves an alpha or an x scale by 4 per second before raising the next flag. The
 * special and sudden-death screens rely on an Animation component instead and hide themselves once
 * it stops; the end of the end-turn screen opens the next-turn banner, whose hide can in turn open
 * the start transition.
 */
using UnityEngine;

public partial class HUDManagerTutorial : MonoBehaviour {
  #region configuration and variables
  /// <summary>
  /// Loads and clones the next-turn prefab, caches its center parts and background, and then shows
  /// the banner at once. Everything after the instance check is skipped when the clone is null.
  /// </summary>
  private void _InitializeNextTurnTransition() {
    GameObject nextTransPrefab = Resources.Load (NEXT_TRANSITION_PATH) as GameObject;
    m_nextTrans = Instantiate(nextTransPrefab) as GameObject;

    if (m_nextTrans != null) {
      // Center part
      this.m_centerObj = this.m_nextTrans.transform.FindChild("center");
      if (this.m_centerObj != null) {
        // m_centerPartPos is a viewport point (0 to 1 on each axis) that the UI camera converts to
        // world space, so the center group lands on the same screen spot at any resolution.
        // Storing it through a Vector2 leaves the object's z at 0.
        Vector2 centerWorldPoint = m_uiCamera.ViewportToWorldPoint(m_centerPartPos);
        this.m_centerObj.position = centerWorldPoint;

        this.m_centerHolder = this.m_centerObj.FindChild("holder");

        Transform attackLabelTrans = this.m_centerObj.FindChild("attacklabel");
        if (attackLabelTrans != null) {
          // Sorting order 9 on the "Popup" layer draws the TextMesh in front of renderers on that
          // layer with a lower order.
          attackLabelTrans.renderer.sortingLayerName = "Popup";
          attackLabelTrans.renderer.sortingOrder = 9;
          this.m_centerAtttackLabel = attackLabelTrans.GetComponent<TextMesh>();
        }

        Transform lineTrans = this.m_centerObj.FindChild("line");
        if (lineTrans != null) {
          this.m_centerLine = lineTrans.GetComponent<SpriteRenderer>();
        }

        Transform logoTrans = this.m_centerObj.FindChild("logo");
        if (logoTrans != null) {
          this.m_centerLogo = logoTrans.GetComponent<SpriteRenderer>();
        }

        Transform titleTrans = this.m_centerObj.FindChild("title");
        if (titleTrans != null) {
          this.m_centerTitle = titleTrans.GetComponent<SpriteRenderer>();
        }

        Transform bgTrans = m_nextTrans.transform.FindChild("bg");
        m_nextBg = bgTrans.GetComponent<SpriteRenderer>();
      }

      // Zeroes the alphas and collapses the holder before anything is visible. It does nothing if
      // GameManagerTutorial.Instance is null, and the prefab's own values then remain.
      ResetNextTurnValues();

      // Link transition to hudmanager to other
      m_nextTrans.transform.parent = this.gameObject.transform;

      m_nextTurnAppear = false;
      m_nextLineAppear = false;
      m_nextTextAppear = false;
      m_nextLogoAppear = false;
      m_nextfadeOutBg = false;

      m_nextTurnDisappear = false;

      m_TransitionNextTurn = false;

      // ResetNextTurnValues never touches m_waitBeforeEnd or m_initialShow, so they start from
      // these values.
      m_waitBeforeEnd = 0.0f;

      m_initialShow = false;

      // Resets again, activates the clone and raises m_nextTurnAppear and m_isTransition, so the
      // first turn opens with this banner.
      _ShowNextTurnTransition();
    }
  }

  /// <summary>
  /// Runs the banner once per frame. On appear the holder widens, then the line fades in, then the
  /// title and attack label, then the logo. At 4 units per second each stage takes 0.25 s; at 60
  /// fps the step is about 0.067, so the holder reaches full width in 15 frames. The next stage
  /// starts at half alpha, so stages overlap. After a short hold, the disappear phase plays the
  /// stages in reverse and ends by fading the background or hiding at once.
  /// </summary>
  private void _UpdateNextTurnTransition(float deltaTime) {
    if (m_nextTurnAppear) {
      if(m_centerHolder.localScale.x < 1.0f) {
        float deltaScale = 4.0f * deltaTime;
        Vector3 newScale = m_centerHolder.localScale;
        newScale.x += deltaScale;
        if (newScale.x > 1.0f) {
          newScale.x = 1.0f;
        }
        m_centerHolder.localScale = newScale;
      }
      else {
        // Once the holder is full width this branch runs every frame, so the line flag stays set
        // until the logo stage clears it.
        m_nextLineAppear = true;
      }

      if(m_nextLineAppear) {
        if(m_centerLine.color.a < 1.0f) {
          float deltaAlpha = 4.0f * deltaTime;
          Color newColor = m_centerLine.color;
          newColor.a += deltaAlpha;
          if (newColor.a > 1.0f) {
            newColor.a = 1.0f;
          }
          m_centerLine.color = newColor;
          // The title starts once the line passes 0.5 alpha, which is about 0.125 s into the
          // line's fade.
          if (newColor.a > 0.5f) {
            m_nextTextAppear = true;
          }
        }
      }

      if(m_nextTextAppear) {
        if(m_centerTitle.color.a < 1.0f) {
          float deltaAlpha = 4.0f * deltaTime;
          Color newColor = m_centerTitle.color;
          newColor.a += deltaAlpha;
          if (newColor.a > 1.0f) {
            newColor.a = 1.0f;
          }
          m_centerTitle.color = newColor;
          // The whole title color, RGB included, is copied to the label, so the label takes the
          // title's tint as well as its alpha.
          m_centerAtttackLabel.color = newColor;
          if (newColor.a > 0.5f) {
            m_nextLogoAppear = true;
          }
        }
      }


      if(m_nextLogoAppear) {
        if(m_centerLogo.color.a < 1.0f) {
          float deltaAlpha = 4.0f * deltaTime;
          Color newColor = m_centerLogo.color;
          newColor.a += deltaAlpha;
          if (newColor.a > 1.0f) {
            newColor.a = 1.0f;
          }
          m_centerLogo.color = newColor;
        }
        else {
          // When the logo is fully opaque, all appear flags are cleared and a 0.5 s hold begins.
          m_nextLineAppear = false;
          m_nextTextAppear = false;
          m_nextLogoAppear = false;
          m_nextTurnAppear = false;

          m_TransitionNextTurn = true;
          m_waitBeforeEnd = 0.5f;
        }
      }
    }

    // The hold check is a strict less-than that runs before the decrement, so the banner stays a
    // little longer than 0.5 s before disappearing.
    if (m_TransitionNextTurn) {
      if (m_waitBeforeEnd < 0.0f) {
        this.m_TransitionNextTurn = false;
        this.m_nextTurnDisappear = true;
      }
      else {
        this.m_waitBeforeEnd -= deltaTime;
      }
    }

    // The disappear phase reuses the appear flags with new meanings: the text flag gates the title
    // fade-out, the line flag gates the line, and the logo flag gates the holder shrink. Requiring
    // m_nextTurnAppear to be false keeps the two phases from running in the same frame.
    if (m_nextTurnDisappear && !m_nextTurnAppear) {
      if(m_centerLogo.color.a > 0.0f) {
        float deltaAlpha = 4.0f * deltaTime;
        Color newColor = m_centerLogo.color;
        newColor.a -= deltaAlpha;
        if (newColor.a < 0.0f) {
          newColor.a = 0.0f;
        }
        m_centerLogo.color = newColor;
      }
      else {
        // Only a fully transparent logo starts the title fade-out.
        m_nextTextAppear = true;
      }

      if(m_nextTextAppear) {
        if(m_centerTitle.color.a > 0.0f) {
          float deltaAlpha = 4.0f * deltaTime;
          Color newColor = m_centerTitle.color;
          newColor.a -= deltaAlpha;
          if (newColor.a < 0.0f) {
            newColor.a = 0.0f;
          }
          m_centerTitle.color = newColor;
          m_centerAtttackLabel.color = newColor;
          // The line starts fading once the title drops below half alpha, which again overlaps the
          // two stages.
          if (newColor.a < 0.5f) {
            m_nextLineAppear = true;
          }
        }
      }

      if(m_nextLineAppear) {
        if(m_centerLine.color.a > 0.0f) {
          float deltaAlpha = 4.0f * deltaTime;
          Color newColor = m_centerLine.color;
          newColor.a -= deltaAlpha;
          if (newColor.a < 0.0f) {
            newColor.a = 0.0f;
          }
          m_centerLine.color = newColor;
        }
        else {
          // When the line is gone, the holder begins to collapse.
          m_nextLogoAppear = true;
        }
      }

      if (m_nextLogoAppear) {
        if(m_centerHolder.localScale.x > 0.0f) {
          float deltaScale = 4.0f * deltaTime;
          Vector3 newScale = m_centerHolder.localScale;
          newScale.x -= deltaScale;
          if (newScale.x < 0.0f) {
            newScale.x = 0.0f;
          }
          m_centerHolder.localScale = newScale;
        }
        else {
          // The background stage starts only once the holder's x scale reaches 0.
          m_nextfadeOutBg = true;
        }
      }

      if (m_nextfadeOutBg) {
        // Initial
        if (!m_isStartShown || !m_isStart2Shown) {
          m_nextTurnDisappear = false;
          _HideNextTurnTransition();

          m_initialShow = true;
        }
        else {
          if (m_nextBg.color.a > 0.0f) {
            float deltaAlpha = 4.0f * deltaTime;
            Color bgColor = m_nextBg.color;
            bgColor.a -= deltaAlpha;
            if (bgColor.a < 0.0f) {
              bgColor.a = 0.0f;
            }
            m_nextBg.color = bgColor;
          }
          else {
            m_nextTurnDisappear = false;
            _HideNextTurnTransition();

            m_initialShow = true;
          }
        }
      }
    }
  }

  /// <summary>
  /// Hides the banner, then decides whether m_isTransition clears and whether the start transition
  /// follows. The shown flags are checked before they are updated below. On the call that first
  /// sets m_isStartShown, the flag is still false, so m_isTransition stays true while the start
  /// transition opens.
  /// </summary>
  private void _HideNextTurnTransition() {
    if (m_nextTrans != null) {
      this.m_nextTrans.SetActive(false);
      this.m_nextTurnAppear = false;

      // if passplay, show start transition again when 2nd player's turn
      if (QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY) {
        if (m_isStartShown && m_isStart2Shown) {
          m_isTransition = false;
        }
      }
      else {
        // if AI mode, shows start transition after first 2 transitions
        if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE) {
          if (m_isStartShown) {
            m_isTransition = false;
          }
        }
      }

      if (null != QuestManager.Instance) {
        // On turn 1 the start transition opens once. On turn 2 it opens only in PASSPLAY, but
        // m_isStart2Shown is set in every mode, so in SINGLE mode the background fade at the end
        // of the banner becomes active after turn 2.
        if (GameManagerTutorial.Instance.GetPlayerTurn() == 1) {
          if (!this.m_isStartShown) {
            this._ShowStartTurnTransition();
            this.m_isStartShown = true;
          }
        }
        else if (GameManagerTutorial.Instance.GetPlayerTurn() == 2) {
          if (!this.m_isStart2Shown) {
            if (QuestManager.Instance.Mode == QuestManager.MODE.PASSPLAY) {
              this._ShowStartTurnTransition();
            }
            this.m_isStart2Shown = true;
          }
        }
      }
    }
  }

  private void _ShowNextTurnTransition() {
    if (m_nextTrans != null) {
      // Resetting before activation means the first visible frame shows the start state rather
      // than the end state of the previous run.
      ResetNextTurnValues();
      m_nextTrans.SetActive(true);
      m_nextTurnAppear = true;

      m_isTransition = true;
    }
  }

  /// <summary>
  /// Puts the banner into its start state: holder x scale 0, label, line, logo and title at alpha
  /// 0, background at alpha 1, and every stage flag cleared. The label text and logo sprite follow
  /// the current player turn. It returns before changing anything, the flags included, if the game
  /// manager is missing.
  /// </summary>
  private void ResetNextTurnValues() {
    if (GameManagerTutorial.Instance == null) {
      return;
    }

    // initialize mask holder
    if (m_centerHolder != null) {
      m_centerHolder.localScale = new Vector3(0.0f, 1.0f, 1.0f);
    }

    if (m_centerAtttackLabel != null) {
      // Turn 1 shows "1". Any other turn shows "AI" in SINGLE mode and the formatted turn number
      // otherwise, so turn 2 in PASSPLAY gives "2".
      if (GameManagerTutorial.Instance.GetPlayerTurn() == 1) {
        m_centerAtttackLabel.text = string.Format("{0:0}", GameManagerTutorial.Instance.GetPlayerTurn());
      }
      else {
        if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE) {
          m_centerAtttackLabel.text = "AI";
        }
        else {
          m_centerAtttackLabel.text = string.Format("{0:0}", GameManagerTutorial.Instance.GetPlayerTurn());
        }
      }

      Color color = m_centerAtttackLabel.color;
      color.a = 0.0f;
      m_centerAtttackLabel.color = color;
    }

    if (m_centerLine != null) {
      Color color = m_centerLine.color;
      color.a = 0.0f;
      m_centerLine.color = color;
    }

    if (m_centerLogo != null) {
      // The logo uses P1Race on turn 1 and P2Race on any other turn.
      if (GameManagerTutorial.Instance.GetPlayerTurn() == 1) {
        m_centerLogo.sprite = GetTransitionLogo(QuestManager.Instance.P1Race);
      }
      else {
        m_centerLogo.sprite = GetTransitionLogo(QuestManager.Instance.P2Race);
      }

      Color color = m_centerLogo.color;
      color.a = 0.0f;
      m_centerLogo.color = color;
    }


    if (m_centerTitle != null) {
      Color color = m_centerTitle.color;
      color.a = 0.0f;
      m_centerTitle.color = color;
    }

    if (m_nextBg != null) {
      Color color = m_nextBg.color;
      // The background starts opaque; only the disappear phase fades it, and only after both start
      // transitions have been shown.
      color.a = 1.0f;
      m_nextBg.color = color;
    }

    m_nextTurnAppear = false;
    m_nextLineAppear = false;
    m_nextTextAppear = false;
    m_nextLogoAppear = false;
    m_nextfadeOutBg = false;
    m_nextTurnDisappear = false;

    m_TransitionNextTurn = false;
  }

  // End of turn functions
  private void _InitializeEndTurnTransition() {
    GameObject nextTransPrefab = Resources.Load (END_TRANSITION_PATH) as GameObject;
    m_endTrans = Instantiate(nextTransPrefab) as GameObject;

    if (m_endTrans != null) {
      // Center part
      this.m_centerEndObj = this.m_endTrans.transform.FindChild("center");
      if (this.m_centerEndObj != null) {
        Vector2 centerWorldPoint = m_uiCamera.ViewportToWorldPoint(m_centerPartPos);
        this.m_centerEndObj.position = centerWorldPoint;

        Transform attackLabelTrans = this.m_centerEndObj.FindChild("attacklabel");
        if (attackLabelTrans != null) {
          attackLabelTrans.renderer.sortingLayerName = "Popup";
          attackLabelTrans.renderer.sortingOrder = 9;
          this.m_endAtttackLabel = attackLabelTrans.GetComponent<TextMesh>();
        }

        Transform passTrans = this.m_centerEndObj.FindChild("passPlayer");
        if (passTrans != null) {
          passTrans.renderer.sortingLayerName = "Popup";
          passTrans.renderer.sortingOrder = 9;
          this.m_endPassLabel = passTrans.GetComponent<TextMesh>();
        }

        // The line is animated by x scale rather than alpha, so only its Transform is kept.
        this.m_endLine = this.m_centerEndObj.FindChild("line");

        this.m_EndLogoObj = this.m_centerEndObj.FindChild("logo");
        if (m_EndLogoObj != null) {
          m_endLogo = m_EndLogoObj.GetComponent<SpriteRenderer>();
        }


        Transform logoGhostTrans = this.m_centerEndObj.FindChild("logoghost");
        if (logoGhostTrans != null) {
          m_endLogoGhost = logoGhostTrans.GetComponent<SpriteRenderer>();
        }

        Transform titleTrans = this.m_centerEndObj.FindChild("title");
        if (titleTrans != null) {
          this.m_endTitle = titleTrans.GetComponent<SpriteRenderer>();
        }

        Transform passBgTrans = this.m_centerEndObj.FindChild("pass");
        if (passBgTrans != null) {
          this.m_endPass = passBgTrans.GetComponent<SpriteRenderer>();
        }

        Transform bgTrans = m_endTrans.transform.FindChild("bg");
        m_endBg = bgTrans.GetComponent<SpriteRenderer>();
      }

      // Link transition to hudmanager to other
      m_endTrans.transform.parent = this.gameObject.transform;

      _InitializeEndTransButtons();
      // Starts hidden with the logo's BoxCollider2D disabled, so taps do nothing until
      // _ShowEndTurnTransition enables it.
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

  /// <summary>
  /// Appear order is: line widens, title and attack label fade in, pass panel and label fade in,
  /// then the logo fades in. Unlike the next-turn banner, each stage waits for the previous one to
  /// finish. The screen then stays with the logo animations playing until a tap release sets
  /// m_endTurnDisappear.
  /// </summary>
  private void _UpdateEndTurnTransition(float deltaTime) {
    if (m_endTurnAppear) {
      if(m_endLine.localScale.x < 1.0f) {
        float deltaScale = 4.0f * deltaTime;
        Vector3 newScale = m_endLine.localScale;
        newScale.x += deltaScale;
        if (newScale.x > 1.0f) {
          newScale.x = 1.0f;
        }
        m_endLine.localScale = newScale;
      }
      else {
        m_endTextAppear = true;
      }

      if(m_endTextAppear) {
        if(m_endTitle.color.a < 1.0f) {
          float deltaAlpha = 4.0f * deltaTime;
          Color newColor = m_endTitle.color;
          newColor.a += deltaAlpha;
          if (newColor.a > 1.0f) {
            newColor.a = 1.0f;
          }
          m_endTitle.color = newColor;
          m_endAtttackLabel.color = newColor;
        }
        else {
          m_endPassAppear = true;
        }
      }

      if(m_endPassAppear) {
        if(m_endPass.color.a < 1.0f) {
          float deltaAlpha = 4.0f * deltaTime;
          Color newColor = m_endPass.color;
          newColor.a += deltaAlpha;
          if (newColor.a > 1.0f) {
            newColor.a = 1.0f;
          }
          m_endPass.color = newColor;
          m_endPassLabel.color = newColor;
        }
        else {
          m_endLogoAppear = true;
        }
      }

      if(m_endLogoAppear) {
        if(m_endLogo.color.a < 1.0f) {
          float deltaAlpha = 4.0f * deltaTime;
          Color newColor = m_endLogo.color;
          newColor.a += deltaAlpha;
          if (newColor.a > 1.0f) {
            newColor.a = 1.0f;
          }
          m_endLogo.color = newColor;

          // The ghost copies the logo color only while alpha is at most 0.5, so it keeps the last
          // such value. With steps of about 0.067 it stops near 0.47.
          if (newColor.a <= 0.5) {
            m_endLogoGhost.color = newColor;
          }
        }
        else {
          m_endTurnAppear = false;
          m_endLineAppear = false;
          m_endTextAppear = false;
          m_endPassAppear = false;
          m_endLogoAppear = false;

          // m_endTurnStay marks the idle phase between appearing and the tap that dismisses it.
          m_endTurnStay = true;
          m_Textblink = BLINK_TIME;

          m_endLogo.transform.GetComponent<Animation>().Play();
          m_endLogoGhost.transform.GetComponent<Animation>().Play();
        }
      }
    }

    // A release during the appear phase only takes effect once appear has finished. The reverse
    // order is logo with ghost, then pass, then title, then line, and each stage again waits for
    // the previous one to reach zero.
    if (m_endTurnDisappear && !m_endTurnAppear) {
      m_endTurnStay = false;

      m_endPass.gameObject.SetActive(true);
      m_endPassLabel.gameObject.SetActive(true);

      if (m_endLogo.color.a > 0.0f) {
        float deltaAlpha = 4.0f * deltaTime;
        Color newColor = m_endLogo.color;
        newColor.a -= deltaAlpha;
        if (newColor.a < 0.0f) {
          newColor.a = 0.0f;
        }
        m_endLogo.color = newColor;

        if (newColor.a <= 0.5) {
          m_endLogoGhost.color = newColor;
        }
      }
      else {
        m_endPassAppear = true;
      }

      if(m_endPassAppear) {
        if(m_endPass.color.a > 0.0f) {
          float deltaAlpha = 4.0f * deltaTime;
          Color newColor = m_endPass.color;
          newColor.a -= deltaAlpha;
          if (newColor.a < 0.0f) {
            newColor.a = 0.0f;
          }
          m_endPass.color = newColor;
          m_endPassLabel.color = newColor;
        }
        else {
          m_endTextAppear = true;
        }
      }

      if(m_endTextAppear) {
        if(m_endTitle.color.a > 0.0f) {
          float deltaAlpha = 4.0f * deltaTime;
          Color newColor = m_endTitle.color;
          newColor.a -= deltaAlpha;
          if (newColor.a < 0.0f) {
            newColor.a = 0.0f;
          }
          m_endTitle.color = newColor;
          m_endAtttackLabel.color = newColor;
        }
        else {
          m_endLineAppear = true;
        }
      }

      if(m_endLineAppear) {
        if(m_endLine.localScale.x > 0.0f) {
          float deltaScale = 4.0f * deltaTime;
          Vector3 newScale = m_endLine.localScale;
          newScale.x -= deltaScale;
          if (newScale.x < 0.0f) {
            newScale.x = 0.0f;
          }
          m_endLine.localScale = newScale;
        }
        else {
          // Hands over to the next-turn banner in the same frame. The hide can clear
          // m_isTransition, and _ShowNextTurnTransition then sets it true again.
          m_endTurnDisappear = false;
          _HideEndTurnTransition();
          _ShowNextTurnTransition();
        }
      }
    }
  }

  /// <summary>
  /// Disabling the logo collider stops taps on a hidden screen. m_isTransition is cleared only when
  /// the logo object was found.
  /// </summary>
  private void _HideEndTurnTransition() {
    if (m_endTrans != null) {
      this.m_endTrans.SetActive(false);
      m_endTurnAppear = false;

      if (m_EndLogoObj != null) {
        m_EndLogoObj.transform.GetComponent<BoxCollider2D>().enabled = false;
        m_isTransition = false;
      }
    }
  }

  private void _ShowEndTurnTransition() {
    if (m_endTrans != null) {
      ResetEndTurnValues();
      m_endTrans.SetActive(true);
      m_endTurnAppear = true;

      m_isTransition = true;

      // Enabling the logo collider is what makes the screen tappable while it is shown.
      if (m_EndLogoObj != null) {
        m_EndLogoObj.transform.GetComponent<BoxCollider2D>().enabled = true;
        m_isTransition = true;
      }
    }
  }

  /// <summary>
  /// Puts the end-turn screen into its start state. The attack label shows the other player ("2" on
  /// turn 1, otherwise "1"), the pass label shows the current turn, and the logo and ghost use the
  /// other player's race. Alphas go to 0 except the background at 1, and the line collapses to x
  /// scale 0.
  /// </summary>
  private void ResetEndTurnValues() {
    if (GameManagerTutorial.Instance == null) {
      return;
    }

    if (m_endAtttackLabel != null) {
      if (GameManagerTutorial.Instance.GetPlayerTurn() == 1) {
        m_endAtttackLabel.text = "2";
      }
      else {
        m_endAtttackLabel.text = "1";
      }

      Color color = m_endAtttackLabel.color;
      color.a = 0.0f;
      m_endAtttackLabel.color = color;
    }

    if (m_endPassLabel != null) {
      m_endPassLabel.text = string.Format("{0:0}", GameManagerTutorial.Instance.GetPlayerTurn());
      Color color = m_endPassLabel.color;
      color.a = 0.0f;
      m_endPassLabel.color = color;
    }

    if (m_endLine != null) {
      m_endLine.localScale = new Vector3(0.0f, 1.0f, 1.0f);
    }

    if (m_EndLogoObj != null) {
      // Sets the logo object back to unit scale before each showing.
      m_EndLogoObj.localScale = Vector3.one;
    }

    if (m_endLogo != null) {
      if (GameManagerTutorial.Instance.GetPlayerTurn() == 1) {
        m_endLogo.sprite = GetTransitionLogo(QuestManager.Instance.P2Race);
      }
      else {
        m_endLogo.sprite = GetTransitionLogo(QuestManager.Instance.P1Race);
      }

      Color color = m_endLogo.color;
      color.a = 0.0f;
      m_endLogo.color = color;
    }

    if (m_endLogoGhost != null) {
      if (GameManagerTutorial.Instance.GetPlayerTurn() == 1) {
        m_endLogoGhost.sprite = GetTransitionLogo(QuestManager.Instance.P2Race);
      }
      else {
        m_endLogoGhost.sprite = GetTransitionLogo(QuestManager.Instance.P1Race);
      }

      Color color = m_endLogoGhost.color;
      color.a = 0.0f;
      m_endLogoGhost.color = color;
    }


    if (m_endTitle != null) {
      Color color = m_endTitle.color;
      color.a = 0.0f;
      m_endTitle.color = color;
    }

    if (m_endPass != null) {
      Color color = m_endPass.color;
      color.a = 0.0f;
      m_endPass.color = color;
    }

    if (m_endBg != null) {
      Color color = m_endBg.color;
      color.a = 1.0f;
      m_endBg.color = color;
    }

    m_endTurnAppear = false;
    m_endLineAppear = false;
    m_endTextAppear = false;
    m_endPassAppear = false;
    m_endLogoAppear = false;
    m_endTurnDisappear = false;
    m_endTurnStay = false;
  }

  /// <summary>
  /// Adds a TapButton to the logo object at runtime and wires press and release callbacks into it.
  /// It does nothing when no logo child was found.
  /// </summary>
  private void _InitializeEndTransButtons() {
    if (m_EndLogoObj == null) {
      return;
    }

    if (m_EndLogoObj != null) {
      m_endTransButton = m_EndLogoObj.gameObject.AddComponent<TapButton>();
      if (m_endTransButton != null) {
        m_endTransButton.Initialize();
        m_endTransButton.SetStartDelegate(_OnEndTransButtonTap);
        m_endTransButton.SetEndDelegate(_OnEndTransButtonTapEnd);
      }
    }
  }

  /// <summary>
  /// Press is ignored unless m_state is ACTIVE; otherwise it plays the click sound and the button's
  /// press feedback.
  /// </summary>
  private void _OnEndTransButtonTap() {
    if (m_endTransButton == null ||
        m_state != State.ACTIVE) {
      return;
    }

    _PlayButtonClickSound();

    m_endTransButton.OnPress();
  }

  /// <summary>
  /// Release, again only while ACTIVE, starts the disappear phase and stops the logo and ghost
  /// animations begun in the stay phase.
  /// </summary>
  private void _OnEndTransButtonTapEnd() {
    if (m_endTransButton == null ||
        m_state != State.ACTIVE) {
      return;
    }

    m_endTurnDisappear = true;
    this.m_endLogo.transform.GetComponent<Animation>().Stop();
    m_endLogoGhost.transform.GetComponent<Animation>().Stop();
  }
  #endregion

  #region special transition
  /// <summary>
  /// Preloads one special sprite per race, then clones the special screen, adds its tap button and
  /// starts it hidden.
  /// </summary>
  private void _InitializeSpecialTransition() {
    m_wbcSpecialSprite = Resources.Load<Sprite>(WBC_SPECIAL_SPRITE);
    m_bacSpecialSprite = Resources.Load<Sprite>(BAC_SPECIAL_SPRITE);
    m_virSpecialSprite = Resources.Load<Sprite>(VIR_SPECIAL_SPRITE);
    m_parSpecialSprite = Resources.Load<Sprite>(PAR_SPECIAL_SPRITE);

    GameObject specialTransPrefab = Resources.Load (SPECIAL_TRANSITION_PATH) as GameObject;
    m_specialTrans = Instantiate(specialTransPrefab) as GameObject;

    if (m_specialTrans != null) {
      // Link transition to hudmanager to other
      m_specialTrans.transform.parent = this.gameObject.transform;

      _InitializeSpecialTransButtons();
      _HideSpecialTransition();
    }
  }

  private void _HideSpecialTransition() {
    if (m_specialTrans != null) {
      // Stopping the animation first means a later show plays the clip again from the start.
      m_specialTrans.transform.GetComponent<Animation>().Stop();
      this.m_specialTrans.SetActive(false);

      m_isTransition = false;
    }
  }

  /// <summary>
  /// Sets the top sprite by race; a race outside the four listed keeps whatever sprite was there
  /// before. The clip is started only if it is not already playing, so a repeated show does not
  /// restart it.
  /// </summary>
  private void _ShowSpecialTransition(QuestManager.RACE r) {
    if (m_specialTrans != null) {
      SpriteRenderer topRend = m_specialTrans.transform.FindChild("top").GetComponent<SpriteRenderer>();
      switch (r) {
      case QuestManager.RACE.WBC:
        topRend.sprite = m_wbcSpecialSprite;
        break;
      case QuestManager.RACE.BAC:
        topRend.sprite = m_bacSpecialSprite;
        break;
      case QuestManager.RACE.VIR:
        topRend.sprite = m_virSpecialSprite;
        break;
      case QuestManager.RACE.PAR:
        topRend.sprite = m_parSpecialSprite;
        break;
      default:
        break;
      }

      this.m_specialTrans.SetActive(true);
      if (!m_specialTrans.transform.GetComponent<Animation>().isPlaying) {
        m_specialTrans.transform.GetComponent<Animation>().Play();
      }

      m_isTransition = true;
    }
  }

  /// <summary>
  /// Hides the screen by itself once its clip ends. The activeSelf check makes this a no-op while
  /// the screen is hidden.
  /// </summary>
  private void _UpdateSpecialTransition(float deltaTime) {
    if (m_specialTrans != null && m_specialTrans.activeSelf) {
      if (!m_specialTrans.transform.GetComponent<Animation>().isPlaying) {
        _HideSpecialTransition();
      }
    }
  }

  void _InitializeSpecialTransButtons() {
    if (m_specialTrans == null) {
      return;
    }

      // The TapButton sits on the root of the special screen, so a tap anywhere it detects can
      // dismiss it.
      m_specialTransButton = m_specialTrans.AddComponent<TapButton>();
      if (m_specialTransButton != null) {
        m_specialTransButton.Initialize();
        m_specialTransButton.SetStartDelegate(_OnSpecialTransButtonTap);
        m_specialTransButton.SetEndDelegate(_OnSpecialTransButtonTapEnd);
      }
  }

  public void UnlockSpecial() {
    b_lockSpecial = false;
  }

  void _OnSpecialTransButtonTap() {
    if (m_specialTransButton == null ||
        m_state != State.ACTIVE) {
      return;
    }

    _PlayButtonClickSound();

    m_specialTransButton.OnPress();
  }

  /// <summary>
  /// Release while ACTIVE dismisses the screen before its clip ends.
  /// </summary>
  void _OnSpecialTransButtonTapEnd() {
    if (m_specialTransButton == null ||
        m_state != State.ACTIVE) {
      return;
    }

    _HideSpecialTransition();
  }
  #endregion

  #region Suddent Death
  /// <summary>
  /// Clones the sudden-death screen, starts it hidden and clears both players' seen flags.
  /// </summary>
  private void _InitializeSuddenDeathTransition() {
    GameObject suddentTransPrefab = Resources.Load (SD_TRANSITION_PATH) as GameObject;
    m_suddenDeathTrans = Instantiate(suddentTransPrefab) as GameObject;

    if (m_suddenDeathTrans != null) {
      // Link transition to hudmanager to other
      m_suddenDeathTrans.transform.parent = this.gameObject.transform;

      _HideSuddenDeathTransition();

      m_p1SeenSuddenDeath = false;
      m_p2SeenSuddenDeath = false;
    }
  }

  private void _HideSuddenDeathTransition() {
    if (m_suddenDeathTrans != null) {
      m_suddenDeathTrans.transform.GetComponent<Animation>().Stop();
      this.m_suddenDeathTrans.SetActive(false);

      m_isTransition = false;
    }
  }

  /// <summary>
  /// Follows the same pattern as the special screen: activate, play the clip if it is idle, and set
  /// m_isTransition. _UpdateSuddenDeathTransition then hides it when the clip ends.
  /// </summary>
  private void _ShowSuddenDeathTransition() {
    if (m_suddenDeathTrans != null) {
      this.m_suddenDeathTrans.SetActive(true);

      if (!m_suddenDeathTrans.transform.GetComponent<Animation>().isPlaying) {
        m_suddenDeathTrans.transform.GetComponent<Animation>().Play();
      }

      m_isTransition = true;
    }
  }

  private void _UpdateSuddenDeathTransition(float deltaTime) {
    if (m_suddenDeathTrans != null && m_suddenDeathTrans.activeSelf) {
      if (!m_suddenDeathTrans.transform.GetComponent<Animation>().isPlaying) {
        _HideSuddenDeathTransition();
      }
    }
  }
  #endregion
}
