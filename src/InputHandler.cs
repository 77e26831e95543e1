/*
 * Turns input into one touch-style value each frame. On the Windows editor, the macOS editor and
 * the Windows player, the mouse position and the left or right button are turned into a single
 * emulated touch, kept in static fields. On iPhone and Android, the first device touch is copied
 * instead. The static GetTouch and TouchCount read that state, so an InputHandler must be attached
 * and its Update must run for the mouse values to follow the current frame. On any other platform,
 * TouchCount is 0 and GetTouch returns a default-valued touch.
 */
using UnityEngine;

public class InputHandler : MonoBehaviour {
    /// <summary>
    /// A mutable copy of Unity's touch fields, so the mouse path can set each field by hand and
    /// callers get one type on every platform.
    /// </summary>
    public struct Touch 
    {
        public int fingerId;        // The unique index for the touch
        public Vector2 position;          // The screen position of the touch (pixel coordinates)
        public Vector2 deltaPosition;     // The screen position change since the last frame
        public float deltaTime;     // Amount of time that has passed since the last state change
        public int tapCount;        // The iPhone tap count for this finger
        public TouchPhase phase;    // Describes the phase of the touch - (Began, Move, Stationary, Ended or Canceled)

        /// <summary>
        /// Leaves the touch in the Ended phase with zero position, delta and tap count. deltaTime
        /// is set to the current frame time, not zero.
        /// </summary>
        public void Reset()
        {
            fingerId = 0;
            position = Vector2.zero;
            deltaPosition = Vector2.zero;
            deltaTime = Time.deltaTime;
            tapCount = 0;
            phase = TouchPhase.Ended;
        }

        /// <summary>
        /// Copies a device touch field by field into this struct.
        /// </summary>
        public void Copy(UnityEngine.Touch touch)
        {
            fingerId = touch.fingerId;
            position = touch.position;
            deltaPosition = touch.deltaPosition;
            deltaTime = touch.deltaTime;
            tapCount = touch.tapCount;
            phase = touch.phase;
        }
    }

    /// <summary>
    /// Mouse position from the previous event, used to work out deltaPosition while a button is
    /// held.
    /// </summary>
    private static Vector2 s_oldPosition = Vector2.zero;
    /// <summary>
    /// True only in frames where a mouse button was pressed, held or released; TouchCount turns
    /// this into 1 or 0.
    /// </summary>
    private static bool s_isTouch = false;
    /// <summary>
    /// The emulated touch that GetTouch returns on desktop; Update on mobile also writes into it.
    /// </summary>
    private static Touch s_touch ;

    // Use this for initialization
    private void Start()
    {
	    // Only the desktop path needs starting values, so the first drag delta is measured from
	    // where the mouse really is.
	    switch(Application.platform) {
	        case RuntimePlatform.WindowsEditor:
		    case RuntimePlatform.OSXEditor:
	        case RuntimePlatform.WindowsPlayer:
                s_touch.Reset();
                s_oldPosition = Input.mousePosition;
                s_touch.position = Input.mousePosition;
                break;
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                break;
	    }
    }
	
	// Update is called once per frame
	private void Update ()
    {
	    switch(Application.platform) {
	        case RuntimePlatform.WindowsEditor:
	        case RuntimePlatform.OSXEditor:
	        case RuntimePlatform.WindowsPlayer:
                // Cleared every frame, so TouchCount reads 0 unless a button event is seen below.
                s_isTouch = false;
                // A mouse outside the window ends the touch without updating its position and
                // leaves s_isTouch false.
                if (Input.mousePosition.x < 0
                    || Input.mousePosition.x > Screen.width
                    || Input.mousePosition.y < 0
                    || Input.mousePosition.y > Screen.height)
                {
                    s_touch.phase = TouchPhase.Ended;
                }
                else
                {
                    s_touch.position = Input.mousePosition;
                    s_touch.deltaTime = Time.deltaTime;
                    if (Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                    {
                        s_isTouch = true;
                        // The first press frame gets deltaTime 0. A press arriving while the phase
                        // is already Began keeps the frame time.
                        if (s_touch.phase != TouchPhase.Began)
                        {
                            s_touch.deltaTime = 0f;
                        }
                        else
                        {
                            s_touch.deltaTime = Time.deltaTime;
                        }
                        s_touch.phase = TouchPhase.Began;
                        s_touch.deltaPosition = Vector2.zero;
                        s_oldPosition = s_touch.position;
                    }
                    else if (Input.GetMouseButton(0) || Input.GetMouseButton(1))
                    {
                        s_isTouch = true; 
                        // Example: old (100,200) and new (110,195) give Moved with deltaPosition
                        // (10,-5); an unchanged position gives Stationary.
                        if (s_touch.position != s_oldPosition)
                        {
                            s_touch.phase = TouchPhase.Moved;
                            s_touch.deltaPosition = s_touch.position - s_oldPosition;
                            s_oldPosition = s_touch.position;
                        }
                        else
                        {
                            s_touch.phase = TouchPhase.Stationary;
                            s_touch.deltaPosition = Vector2.zero;
                        }
                    }
                    else if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
                    {
                        // The release frame still counts as a touch, but Reset turns it into Ended
                        // with zero delta at the current mouse position.
                        s_isTouch = true;
                        s_touch.Reset();
                        s_touch.position = Input.mousePosition;
                        s_oldPosition = Input.mousePosition;
                    }
                }
                break;
	        case RuntimePlatform.IPhonePlayer:
		    case RuntimePlatform.Android:
                // With no fingers down, s_touch keeps whatever it last copied.
                if (Input.touchCount == 0)
                {
                    return;
                }
                s_touch.Copy(Input.GetTouch(0));
                switch(s_touch.phase)
                {
                    case TouchPhase.Began:
                        break;
                    case TouchPhase.Moved:
                        // Rescales the delta from the time since the last change to this frame's
                        // time. Example: (30,0) over 0.05 s at a 0.02 s frame gives (12,0).
                        // GetTouch reads Input directly on these platforms, so this value stays in
                        // s_touch.
                        if (s_touch.deltaTime != 0f)
                        {
                            s_touch.deltaPosition *= Time.deltaTime / s_touch.deltaTime;
                        }
                        break;
                    case TouchPhase.Stationary:
                        break;
                    case TouchPhase.Ended:
                        break;
                    case TouchPhase.Canceled:
                        break;
                }
                break;
	    }
    }

    /// <summary>
    /// Divides by the screen size, so on-screen points land in 0 to 1. Example: (768,512) on a
    /// 1536x1024 screen gives (0.5,0.5).
    /// </summary>
    private Vector2 _NormalizeScreenDim(Vector3 mousePos)
    {
        float dimX = mousePos.x / Screen.width;
        float dimY = mousePos.y / Screen.height;
        return new Vector2(dimX, dimY); 
    }

    /// <summary>
    /// On desktop, touchId is ignored and a copy of s_touch is returned. On mobile, touchId goes to
    /// Input.GetTouch and should be below TouchCount.
    /// </summary>
    public static Touch GetTouch(int touchId)
    {
        Touch touch = new Touch();
        switch(Application.platform) {
            case RuntimePlatform.WindowsEditor:
            case RuntimePlatform.OSXEditor:
            case RuntimePlatform.WindowsPlayer:
                return s_touch;
            case RuntimePlatform.IPhonePlayer:
            case RuntimePlatform.Android:
                touch.Copy(Input.GetTouch(touchId));
                return touch;
        }
        return touch;
    }

    /// <summary>
    /// Desktop reports at most one touch, from s_isTouch; mobile forwards Input.touchCount.
    /// </summary>
    public static int TouchCount
    {
        get
        {
            switch(Application.platform) {
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.WindowsPlayer:
                    if (s_isTouch)
                    {
                        return 1;
                    }
                    return 0;
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.Android:
                    return Input.touchCount;
            }
            return 0;
        }
    }
}
