/*
 * Base class for a player-side manager. Initialize finds the UI camera, reads the aspect ratio and
 * creates an InputManager on a new GameObject. Subclasses then use InitializeButton to wire up
 * buttons found under a parent object. The pause, resume, game-over and reset notifications only
 * switch m_state between PLAY, PAUSE and INACTIVE. DestroyManager destroys the created input
 * manager before destroying its own GameObject.
 */
using UnityEngine;

public abstract class AbstractPlayerManager : MonoBehaviour {
	
	#region Inner Classes

	protected enum InputPhase
	{
		COLOR_SELECTION,
		LANE_SELECTION,
		LASER_LAUNCH,
		NONE,
	}
	
	protected enum State
	{
		PLAY,
		PAUSE,
		INACTIVE,
	}

	#endregion
	
	#region Private Variables

	protected Camera m_uiCamera;
	protected float m_aspectRatio;
	protected InputManager m_inputManager;
	
	protected InputPhase m_inputPhase = InputPhase.NONE;
	protected State m_state = State.INACTIVE;
	#endregion
	
	#region Protected Functions

	/// <summary>
	/// Needs m_uiCamera, so Initialize must have run first. Expects the found button to have a
	/// child named Highlight, which starts hidden; the blaster renderer is set only when
	/// colorBlasterPath resolves. The horizontal position comes from the viewport point while the
	/// current y is kept, and z ends at 0 because the value passes through a Vector2.
	/// </summary>
	protected void InitializeButton<T>(GameObject parentObject, 
	                                 ref Transform buttonObj, ref Transform buttonHighLight, 
	                                 ref SpriteRenderer blasterRenderer, 
	                                 ref T actualButton, ref SpriteRenderer buttonRenderer,
	                                 Vector2 buttonPos, 
	                                 string folderPath, string normalButtonPath, string selectedButtonPath, string colorBlasterPath) where T : Button
	{
		if (parentObject == null)
			return;

		buttonObj = parentObject.transform.FindChild(normalButtonPath);
		
		if (buttonObj != null)
		{
			buttonRenderer = buttonObj.GetComponent<SpriteRenderer>();
			buttonHighLight = buttonObj.transform.FindChild("Highlight");
			buttonHighLight.gameObject.SetActive(false);

			if (buttonObj.FindChild(colorBlasterPath) != null)
				blasterRenderer = buttonObj.FindChild(colorBlasterPath).GetComponent<SpriteRenderer>();

			buttonObj.gameObject.AddComponent<CircleCollider2D>();
			
			Vector2 screenPos = m_uiCamera.ViewportToWorldPoint(buttonPos);
			screenPos.y = buttonObj.transform.position.y;
			
			buttonObj.transform.position = screenPos;
			
			// Attach type
			actualButton = (T)buttonObj.gameObject.AddComponent(typeof(T));
			// GetMethod only finds a public method named Initialize; SendMessage then calls
			// Initialize on each component of the button object that has one.
			if (actualButton != null && actualButton.GetType().GetMethod("Initialize") != null)
				actualButton.SendMessage("Initialize");
		}
	}

	protected virtual void _DestroyPlayerElements()
	{
		Destroy(m_inputManager.gameObject);
		m_inputManager = null;
	}
	#endregion
	
	#region Public Functions
	
	public virtual void Initialize()
	{
		m_uiCamera = GameObject.Find("UICamera").camera;
		m_aspectRatio = Main.Instance.CameraAspectRatio;
		
		m_inputManager = new GameObject("InputManager").AddComponent<InputManager>();
	}
	
	public void DestroyManager()
	{
		_DestroyPlayerElements();
		if (gameObject != null)
			Destroy(gameObject);
	}
	
	public virtual void FrameUpdate(float deltaTime)
	{

	}
	
	public virtual void OnPause()
	{
		m_state = State.PAUSE;
	}
	
	public virtual void OnResume()
	{
		m_state = State.PLAY;
	}
	
	public virtual void NotifyGameOver()
	{
		m_state = State.INACTIVE;
	}
	
	public virtual void NotifyGameReset()
	{
		m_state = State.PLAY;
	}
	
	#endregion
}
