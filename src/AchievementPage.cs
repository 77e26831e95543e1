/*
 * A Unity component holding state for a touch-scrolled achievement page: constants set the scroll
 * position range, velocity cap and timing limits, fields hold touch motion and inertia values, and
 * two arrays are sized for the achievement entries.
 */
using UnityEngine;

public class AchievementPage : MonoBehaviour
{
    /// <summary>
    /// The initializer calls InputHandler.GetTouch(0) once, when the component is constructed, not
    /// on every frame.
    /// </summary>
    InputHandler.Touch m_touch = InputHandler.GetTouch(0); 

    const float MIN_Y_POS = 0f;
    const float MAX_Y_POS = 44f; 
    const float MAX_DELTATIME = 0.2f; 
    const float SCROLL_SPEED_FACTOR = 0.015f; 
    const int ACHIEVEMENT_COUNT = 19;
    const int MAX_SCROLLVELOCITY = 8000;

    private DataManager m_dataManager = null;
    private Transform m_scrollAreaObj = null;
    private Camera m_mainCamera = null; 
    private float m_timeTouchPhaseEnded = 0f;
    private float m_scrollVelocity = 0f;
    private float m_inertiaDuration = 0f;
    private float m_deltaYPos = 0f;
    private float m_deltaTime = 0f; 
    private float m_maxYScrollPos = 0f;

   

    /// <summary>
    /// Created with ACHIEVEMENT_COUNT (19) slots, all of them null until filled; the
    /// ACHIEVEMENT_DESC array below has the same length.
    /// </summary>
    private string[] ACHIEVEMENT_TITLES = new string[ACHIEVEMENT_COUNT];

    private string[] ACHIEVEMENT_DESC = new string[ACHIEVEMENT_COUNT];

    
}
