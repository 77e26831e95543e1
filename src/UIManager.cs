using UnityEngine;

/// <summary>
/// Finds the button under a screen point through the UI camera and the 2D colliders there.
/// </summary>
public class UIManager : MonoBehaviour
{
    private const string UI_CAMERA_NAME = "UICamera";

    private Camera m_uiCamera;

    private static UIManager s_instance = null;
    public static UIManager Instance
    {
        get
        {
            return s_instance;
        }
    }

    private void Awake()
    {
        s_instance = this;
    }

    private void OnDestroy()
    {
        s_instance = null;
    }

    /// <summary>
    /// The first Button whose enabled collider on an active object covers the point, or null.
    /// </summary>
    public Button GetButton(Vector3 screenPoint)
    {
        if (m_uiCamera == null)
        {
            m_uiCamera = GameObject.Find(UI_CAMERA_NAME).camera;
        }

        Vector2 worldPoint = m_uiCamera.ScreenToWorldPoint(screenPoint);
        Collider2D[] hits = Physics2D.OverlapPointAll(worldPoint);
        for (int i = 0; i < hits.Length; i++)
        {
            if (hits[i].enabled && hits[i].gameObject.activeInHierarchy)
            {
                Button button = hits[i].GetComponent<Button>();
                if (button != null)
                {
                    return button;
                }
            }
        }
        return null;
    }
}
