/*
 * Turns one or two touches per frame into board actions while a GameManager round is running.
 * FrameUpdate is called from outside each frame; it runs a chain of guards and then sends the
 * first touch either to the result-map swipe handler or to ProcessTouch1. ProcessTouch1 acts by
 * turn status: during set-up, touching or dragging selects tiles and lifting the finger confirms
 * them. During a turn, the touch aims an attack or a scout at m_targetTile and lifting explores
 * it. m_targetTile carries the target from Began through Moved to Ended and is cleared at the end
 * of each turn-phase touch.
 */
using UnityEngine;

public class InputManager : MonoBehaviour {

	public enum InputType
	{
		NONE,
		SWIPE_RIGHT,
		SWIPE_LEFT,
	}

	private const float TAP_TIME = 0.25f;
	private const float SWIPE_DIST_MIN = 50f;

	private InputType m_inputType;

	private float m_startTouchTime;
	private float m_startTouch1Time;
	private float m_startTouch2Time;

	private Vector3 m_startTouchPos = Vector3.zero;
	private Vector3 m_startTouch1Pos = Vector3.zero;
	private Vector3 m_startTouch2Pos = Vector3.zero;

	private Tile m_targetTile;
	private InGameSoundObject m_clickDisabledSound;

	void ProcessTouch1(InputHandler.Touch touch1)
	{
		switch (touch1.phase)
		{
		case TouchPhase.Began:
			m_startTouch1Pos = touch1.position;
			m_startTouch1Time = Time.time;

			RaycastHit hit;

			// In set-up, a touch that starts on a UI button is left to the button, so no tile is
			// selected under it.
			if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP || GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_SET_UP)
			{
				if(UIManager.Instance.GetButton(m_startTouch1Pos) != null)
					return;

				Ray ray = Camera.main.ScreenPointToRay(m_startTouch1Pos);

				if(Physics.Raycast (ray, out hit, 100.0f)) 
				{
					Tile c = BoardManager.Instance.GetTileFromGameObject(hit.transform.gameObject);
					
					if (c != null)
					{
						BoardManager.Instance.SelectTile(c);
					}				
				}
			}
			else if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN || GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_TURN)
			{
				// An attack target is marked only while the current player has attacks left; the
				// scout branch below needs scouts left instead. GetPlayerTurn gives 1 or 2 here
				// because this branch runs only on a player turn.
				if(GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.ATTACK)
				{
					if(UnitManager.Instance.HasAttacksLeft(GetPlayerTurn()))
					{
						Ray ray = Camera.main.ScreenPointToRay(m_startTouch1Pos);

						if(Physics.Raycast (ray, out hit, 100.0f)) 
						{
							Tile c = BoardManager.Instance.GetTileFromGameObject(hit.transform.gameObject);
							
							if (c != null)
							{
								m_targetTile = c;
								m_targetTile.SetTileToExploring(GetPlayerTurn());
							}				
						}
					}
				}
				else if(GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.SPECIAL && UnitManager.Instance.HasScoutsLeft(GetPlayerTurn()))
				{
					Ray ray = Camera.main.ScreenPointToRay(m_startTouch1Pos);
					
					if(Physics.Raycast (ray, out hit, 100.0f)) 
					{
						Tile c = BoardManager.Instance.GetTileFromGameObject(hit.transform.gameObject);
						
						if (c != null)
						{
							m_targetTile = c;
							BoardManager.Instance.ShowScoutArea(m_targetTile);
						}				
					}
				}
			}
			break;
		case TouchPhase.Moved:
			if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP || GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_SET_UP)
			{
				Ray ray = Camera.main.ScreenPointToRay(touch1.position);
				
				if(Physics.Raycast (ray, out hit, 100.0f)) 
				{
					Tile c = BoardManager.Instance.GetTileFromGameObject(hit.transform.gameObject);
					
					if (c != null)
					{
						BoardManager.Instance.SelectTile(c);
					}				
				}
			}
			else if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN || GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_TURN)
			{
				if(GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.ATTACK)
				{
					if(UnitManager.Instance.HasAttacksLeft(GetPlayerTurn()))
					{
						Ray ray = Camera.main.ScreenPointToRay(touch1.position);

						if(Physics.Raycast (ray, out hit, 100.0f)) 
						{
							Tile c = BoardManager.Instance.GetTileFromGameObject(hit.transform.gameObject);
							
							if (c != null)
							{
								// When dragging, the old target is set back to normal before the
								// new one is marked, so only one tile shows as exploring. A target
								// whose ID is the literal "null" stops the new tile from being
								// taken.
								if( m_targetTile != null)
								{
									if(m_targetTile.ID != "null")
									{	
										m_targetTile.SetTileToNormal();
										m_targetTile = c;
										m_targetTile.SetTileToExploring(GetPlayerTurn());
									}			
								}
								else
								{
									m_targetTile = c;
									m_targetTile.SetTileToExploring(GetPlayerTurn());
								}
							}				
						}
					}
				}
				else if(GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.SPECIAL && UnitManager.Instance.HasScoutsLeft(GetPlayerTurn()))
				{
					Ray ray = Camera.main.ScreenPointToRay(touch1.position);
					
					if(Physics.Raycast (ray, out hit, 100.0f)) 
					{
						Tile c = BoardManager.Instance.GetTileFromGameObject(hit.transform.gameObject);
						
						if (c != null)
						{
							if( m_targetTile != null)
							{
								// The same swap for the scout area: the old area is refreshed
								// before the new one is shown.
								if(m_targetTile.ID != "null")
								{	
									BoardManager.Instance.RefreshScoutArea(m_targetTile);
									m_targetTile = c;
									BoardManager.Instance.ShowScoutArea(m_targetTile);
								}			
							}
							else
							{
								m_targetTile = c;
								BoardManager.Instance.ShowScoutArea(m_targetTile);
							}
						}				
					}
				}
			}
			break;
		case TouchPhase.Stationary:
			break;
		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			
			if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP || GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_SET_UP)
			{
				// Lifting the finger in set-up confirms whatever tiles the touch selected.
				BoardManager.Instance.ConfirmTiles();
			}
			else if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN || GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_TURN)
			{
				if(GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.ATTACK)
				{
					if(UnitManager.Instance.HasAttacksLeft(GetPlayerTurn()))
					{
						// A release with no target, for example when the touch never hit a tile,
						// explores nothing.
						if(m_targetTile != null)
						{
							BoardManager.Instance.RefreshScoutArea(m_targetTile);
							BoardManager.Instance.ExploreTile(m_targetTile);
						}
					}
					else
					{
						// With no attacks left, a release over a board tile that is not on a UI
						// button plays the disabled click sound instead.
						if(UIManager.Instance.GetButton(touch1.position) == null)
						{
							if(_CheckIsMouseOnTile(touch1.position))
							{
								_PlayButtonClickDisabledSound();	
							}
						}
					}
				}
				else if(GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.SPECIAL)
				{
					if(UnitManager.Instance.HasScoutsLeft(GetPlayerTurn()))
					{
						if(m_targetTile != null)
						{
							BoardManager.Instance.ExploreTile(m_targetTile);
						}
					}
					else
					{
						if(UIManager.Instance.GetButton(touch1.position) == null)
						{
							if(_CheckIsMouseOnTile(touch1.position))
							{
								_PlayButtonClickDisabledSound();
							}
						}
					}
				}

				// Cleared so the next touch starts without a target.
				m_targetTile = null;
			}
			break;
		}
	}

	void ProcessTouch2(InputHandler.Touch touch2)
	{
		switch(touch2.phase)
		{
		case TouchPhase.Began:
			m_startTouch2Pos = touch2.position;
			m_startTouch2Time = Time.time;
			
			break;
		case TouchPhase.Moved:
			
			break;
		case TouchPhase.Stationary:
			
			break;
		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			break;
		}
	}

	void ProcessResultMapTouch(InputHandler.Touch touch)
	{
		switch(touch.phase)
		{
		case TouchPhase.Began:
			m_startTouchPos = touch.position;
			m_startTouchTime = Time.time;
			
			break;
		case TouchPhase.Moved:
			
			break;
		case TouchPhase.Stationary:
			
			break;
		case TouchPhase.Ended:
		case TouchPhase.Canceled:
			
			// Only horizontal distance in screen units counts. A move from x 100 to x 180 is 80,
			// which passes the 50 minimum and gives SWIPE_RIGHT and the left map; a 30 unit move
			// does nothing.
			Vector2 swipeDir = (Vector3)touch.position - m_startTouchPos;
			
			if(Mathf.Abs(swipeDir.x) >= SWIPE_DIST_MIN)
			{
				
				if(swipeDir.x > 0.0f)
				{
					m_inputType = InputType.SWIPE_RIGHT;
					HUDManager.Instance.ShowLeftMap();
				}
				else if(swipeDir.x < 0.0f)
				{
					m_inputType = InputType.SWIPE_LEFT;
					HUDManager.Instance.ShowRightMap();
				}
				else
				{
					
					m_inputType = InputType.NONE;
				}
			}
			
			break;
		}
	}

	#region Public Functions

	public void DestroyManager()
	{
		Destroy (this.gameObject);
	}

	/// <summary>
	/// Guards run in this order: a GameManager must exist, and the game must be RUNNING or showing
	/// RESULTS. The turn must not be STARTING or PLAYER_2_CHOOSING, player 2 is ignored in single
	/// mode, and no HUD transition or unit popup may be active. Frames with no touch or more than
	/// two touches are skipped.
	/// </summary>
	public void FrameUpdate(float deltaTime)
	{
		// This script doesn't consider the status of game... Trying to call it externally...
		if(!IsGameManagerInstantiated())
			return;
		
		if(GameManager.Instance.GameState != GameManager.State.RUNNING && GameManager.Instance.GameState != GameManager.State.RESULTS)
			return;
		
		if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.STARTING || GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_CHOOSING)
			return;

		if(QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
		{
			if(GameManager.Instance.GetPlayerTurn() == 2)
				return;
		}

		if(HUDManager.Instance.IsTransitionActive)
			return;

		if(UnitPopupManager.Instance.IsActive)
			return;
		
		if(InputHandler.TouchCount == 0 || InputHandler.TouchCount > 2)
			return;
		
		if(HUDManager.Instance.IsResultMap)
		{	// Allow swiping figures for result map
			if(InputHandler.TouchCount > 0)
			{
				InputHandler.Touch touch1 = InputHandler.GetTouch(0);
				ProcessResultMapTouch(touch1);
			}
		}
		else
		{
			if(InputHandler.TouchCount > 0)
			{
				InputHandler.Touch touch1 = InputHandler.GetTouch(0);
				ProcessTouch1(touch1);
				
				if(InputHandler.TouchCount == 2)
				{
					InputHandler.Touch touch2 = InputHandler.GetTouch(0);
					ProcessTouch2(touch2);
				}
			}
		}

		// The swipe type lasts only until the end of the FrameUpdate that set it; GetCurInput
		// reads NONE afterwards.
		ResetInputType();
	}

	#endregion

	#region Private Functions

	/// <summary>
	/// Returns 1 or 2 on those players' turns and 0 in any other turn status, set-up included.
	/// </summary>
	int GetPlayerTurn()
	{
		if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN)
		{
			return 1;
		}
		else if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_TURN)
		{
			return 2;
		}

		return 0;
	}

	private bool IsGameManagerInstantiated()
	{
		if(GameManager.Instance == null)
			return false;
		
		return true;
	}

	private void ResetInputType()
	{
		m_inputType = InputType.NONE;
	}

	/// <summary>
	/// Does nothing without a sound manager or when SFX are muted. Once a sound object is stored in
	/// m_clickDisabledSound, later calls play nothing while the field holds it.
	/// </summary>
	private void _PlayButtonClickDisabledSound()
	{
		if (Main.Instance.SoundManager == null)
			return;
		
		if (Main.Instance.DataManager.IsSFXMuted == false && 
		    m_clickDisabledSound == null)
		{
			m_clickDisabledSound = Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.ButtonClickDisabled, 0.0f);
		}
	}

	/// <summary>
	/// Casts up to 100 units from the main camera through the screen point and reports whether the
	/// object hit maps to a tile.
	/// </summary>
	private bool _CheckIsMouseOnTile(Vector2 position)
	{
		RaycastHit hit;

		Ray ray = Camera.main.ScreenPointToRay(position);
		
		if(Physics.Raycast (ray, out hit, 100.0f)) 
		{
			Tile c = BoardManager.Instance.GetTileFromGameObject(hit.transform.gameObject);
			
			if (c != null)
			{
				return true;
			}				
		}

		return false;
	}

	#endregion

	#region Getters

	public InputType GetCurInput
	{
		get{ return m_inputType; }
	}

	#endregion
}
