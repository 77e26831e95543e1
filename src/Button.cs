using UnityEngine;

/// <summary>
/// A touch button on a 2D collider. The start delegate runs when a touch begins on the button; the
/// end delegate runs when that touch ends on it, but only if the start handler accepted the press
/// by calling OnPress.
/// </summary>
public class Button : MonoBehaviour
{
    public delegate void TapDelegate();

    protected TapDelegate m_startDelegate;
    protected TapDelegate m_endDelegate;
    protected Collider2D m_collider;

    // Set by OnPress while the touch that began on this button is held.
    protected bool m_isPressed;

    public virtual void Initialize()
    {
        m_collider = GetComponent<Collider2D>();
        m_isPressed = false;
    }

    public void SetStartDelegate(TapDelegate startDelegate)
    {
        m_startDelegate = startDelegate;
    }

    public void SetEndDelegate(TapDelegate endDelegate)
    {
        m_endDelegate = endDelegate;
    }

    public virtual void UpdateButton(float deltaTime)
    {
        if (InputHandler.TouchCount <= 0)
        {
            return;
        }

        InputHandler.Touch touch = InputHandler.GetTouch(0);
        switch (touch.phase)
        {
            case TouchPhase.Began:
                m_isPressed = false;
                if (_IsTouchOnButton(touch.position) && m_startDelegate != null)
                {
                    m_startDelegate();
                }
                break;
            case TouchPhase.Ended:
                // The press is used up by this touch, whether or not it ends on the button.
                bool wasPressed = m_isPressed;
                m_isPressed = false;
                if (wasPressed && _IsTouchOnButton(touch.position))
                {
                    _OnRelease();
                }
                break;
            case TouchPhase.Canceled:
                m_isPressed = false;
                break;
        }
    }

    /// <summary>
    /// Accepts the current press: called by the start handler once its checks pass, so the end
    /// delegate runs when the touch ends on the button.
    /// </summary>
    public virtual void OnPress()
    {
        m_isPressed = true;
    }

    protected virtual void _OnRelease()
    {
        if (m_endDelegate != null)
        {
            m_endDelegate();
        }
    }

    /// <summary>
    /// The touch is on the button when its collider is enabled, its object active, and UIManager
    /// finds it under the point.
    /// </summary>
    private bool _IsTouchOnButton(Vector2 position)
    {
        if (m_collider == null)
        {
            m_collider = GetComponent<Collider2D>();
        }

        return m_collider != null && m_collider.enabled && gameObject.activeInHierarchy
            && UIManager.Instance != null && UIManager.Instance.GetButton(position) == this;
    }
}
