/*
 * Per-frame HUD helpers: one call advances every transition and its tap button, and a camera check
 * records which player board the camera should move to.
 */
using UnityEngine;

public partial class HUDManagerTutorial : MonoBehaviour {
  #region helper functions
  /// <summary>
  /// Next-turn updates before end-turn, so a banner opened by the end-turn finish first animates on
  /// the following frame.
  /// </summary>
  void _UpdateTransitions(float deltaTime) {
    // start transition
    _UpdateStartTransition(deltaTime);
    if (m_startTransButton != null) {
      m_startTransButton.UpdateButton(deltaTime);
    }

    // next turn
    _UpdateNextTurnTransition(deltaTime);

    // end turn
    _UpdateEndTurnTransition(deltaTime);
    if (m_endTransButton != null) {
      m_endTransButton.UpdateButton(deltaTime);
    }

    // special appear
    _UpdateSpecialTransition(deltaTime);
    if (m_specialTransButton != null) {
      m_specialTransButton.UpdateButton(deltaTime);
    }

    // sudden death
    _UpdateSuddenDeathTransition(deltaTime);
  }

  private void _CheckCameraPos() {
    if (GameManagerTutorial.Instance == null) {
      return;
    }

    // move camera to active player board
    if (m_isP1MapShown) {
      _NotifyMoveCamera(1);
    }
    else {
      _NotifyMoveCamera(2);
    }
  }

  /// <summary>
  /// m_moveCamera is raised only when the board changes, so repeated calls for the same board
  /// request a single move.
  /// </summary>
  private void _NotifyMoveCamera(int playerBoard) {
    if (playerBoard != m_currentCamPos) {
      m_moveCamera = true;
      m_currentCamPos = playerBoard;
    }
  }
  #endregion
}
