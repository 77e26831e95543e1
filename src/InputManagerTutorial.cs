/*
 * Turns touches into board actions for the tutorial game. FrameUpdate returns early unless a game
 * manager exists, the game is RUNNING and the turn status is neither NOT_SET_UP nor
 * PLAYER_2_CHOOSING. Input must also be enabled with ToggleInput(true), with one or two touches
 * down; the first touch then goes to ProcessTouch1 and any second one to ProcessTouch2. During
 * set-up, touching and dragging select tiles and lifting confirms them. During a turn, the touched
 * tile becomes m_targetTile, dragging moves its highlight or scout area, and lifting explores it
 * if that move still has uses left.
 */
using UnityEngine;

public class InputManagerTutorial : MonoBehaviour 
{
	//Singleton Reference
	public static InputManagerTutorial Instance { get { return s_manager; } }
	/// <summary>
	/// Public and writable. Awake sets it to this component and OnDestroy sets it back to null.
	/// </summary>
	public static InputManagerTutorial s_manager = null;

	//Constants
	private const float TAP_TIME = 0.25f;
	private const float SWIPE_DIST_MIN = 50;

	private InputType m_inputType  = InputType.NONE;
	public InputType GetCurInput {get { return m_inputType; } }
    
	private float m_startTouch1Time  = 0;
	private float m_startTouch2Time  = 0;

	private Vector3 m_startTouch1Pos = Vector3.zero;
	private Vector3 m_startTouch2Pos = Vector3.zero;

	public enum InputType
	{
		NONE,
		TileSelection,
	}

	private Tile m_targetTile = null;

	//SOUNDS
	private InGameSoundObject m_clickDisabledSound = null;

	//Processes Touch Input
	private void ProcessTouch1(InputHandler.Touch touch1) 
	{
		switch (touch1.phase) 
		{
		case TouchPhase.Began:
			m_startTouch1Pos = touch1.position;
			m_startTouch1Time = Time.time;

            RaycastHit hit;
            Ray ray;

            if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP ||
                GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP)
            {
                // During set-up, a touch that lands on a UI button is left to the UI and never
                // selects the tile under it.
                if( UIManager.Instance.GetButton(m_startTouch1Pos) != null)
                {
                    return;
                }

				ray = Camera.main.ScreenPointToRay(m_startTouch1Pos);
				// Rays reach 100 units from the main camera, and only hits on an object that maps
				// to a tile count.
				if (Physics.Raycast (ray, out hit, 100.0f)) 
				{
					Tile hitTile = BoardManagerTutorial.Instance.GetTileFromGameObject(hit.transform.gameObject);
					if (hitTile != null) 
					{
                        BoardManagerTutorial.Instance.SelectTile(hitTile);
					}
				}
			}
			else if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_TURN ||
				GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_TURN) 
			{
				// On Began during a turn, the tile is only remembered; highlighting waits for
				// movement. In attack mode, a hit on a non-tile object clears the target, while in
				// special mode the previous target is kept.
				if (GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.ATTACK && UnitManager.Instance.HasAttacksLeft(GetPlayerTurn()))
				{
					ray = Camera.main.ScreenPointToRay(m_startTouch1Pos);
					if (Physics.Raycast(ray, out hit, 100.0f))
					{
						Tile hitTile = BoardManagerTutorial.Instance.GetTileFromGameObject(hit.transform.gameObject);
						if (hitTile != null)
						{
							m_targetTile = hitTile;
						}
						else
						{
							m_targetTile = null;
						}
					}
				}
				else if (GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.SPECIAL && UnitManager.Instance.HasScoutsLeft(GetPlayerTurn()))
				{
					ray = Camera.main.ScreenPointToRay(m_startTouch1Pos);
					if (Physics.Raycast(ray, out hit, 100.0f))
					{
						Tile hitTile = BoardManagerTutorial.Instance.GetTileFromGameObject(hit.transform.gameObject);
						if (hitTile != null)
						{
							m_targetTile = hitTile;
						}
					}
				}
			}

			break;
		case TouchPhase.Moved:
			{
			if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP ||
					GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP)
			{
				ray = Camera.main.ScreenPointToRay(touch1.position);
				if (Physics.Raycast(ray, out hit, 100.0f))
				{
					Tile hitTile = BoardManagerTutorial.Instance.GetTileFromGameObject(hit.transform.gameObject);
					if (hitTile != null)
					{
						BoardManagerTutorial.Instance.SelectTile(hitTile);
					}
				}
			}
				else if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_TURN ||
					GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_TURN) 
			{
				if (GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.ATTACK && UnitManager.Instance.HasAttacksLeft(GetPlayerTurn()))
				{
					ray = Camera.main.ScreenPointToRay(touch1.position);
					if (Physics.Raycast(ray, out hit, 100.0f))
					{
						Tile hitTile = BoardManagerTutorial.Instance.GetTileFromGameObject(hit.transform.gameObject);
						if (hitTile != null)
						{
							// Moving restores the old target to normal and marks the new tile as
							// exploring for the player on turn. A target whose ID is the text
							// "null" is dropped instead of being moved.
							if (m_targetTile != null)
							{
								if (m_targetTile.ID != "null")
								{
									m_targetTile.SetTileToNormal();
									m_targetTile = hitTile;
									m_targetTile.SetTileToExploring(GetPlayerTurn());
								}
								else
								{
									m_targetTile = null;
								}
							}
							else
							{
								m_targetTile = hitTile;
								m_targetTile.SetTileToExploring(GetPlayerTurn());
							}
						}
					}
				}
					else if (GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.SPECIAL && UnitManager.Instance.HasScoutsLeft(GetPlayerTurn()))
				{
					ray = Camera.main.ScreenPointToRay(touch1.position);
					if (Physics.Raycast(ray, out hit, 100.0f))
					{
						Tile hitTile = BoardManagerTutorial.Instance.GetTileFromGameObject(hit.transform.gameObject);
						if (hitTile != null)
						{
							if (m_targetTile != null)
							{
								if (m_targetTile.ID != "null")
								{
									// In special mode the old scout area is refreshed before the
									// new one is shown, so only one area is displayed at a time.
									BoardManagerTutorial.Instance.RefreshScoutArea(m_targetTile);
									m_targetTile = hitTile;
									BoardManagerTutorial.Instance.ShowScoutArea(m_targetTile);
								}
								else
								{
									m_targetTile = null;
								}
							}
							else
							{
								m_targetTile = hitTile;
								BoardManagerTutorial.Instance.ShowScoutArea(m_targetTile);
							}
						}
					}
				}
			}
		
			break;
			}
		case TouchPhase.Stationary:
			break;
		case TouchPhase.Ended:
		// A cancelled touch is handled exactly like a lifted one.
		case TouchPhase.Canceled:
			{
				if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP ||
						GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP)
				{
					// Lifting the finger in set-up confirms the tiles selected while it was down.
					BoardManagerTutorial.Instance.ConfirmTiles();
				}
				else if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_TURN ||
						GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_TURN)
				{
					// Lifting with no target does nothing. Otherwise the explore runs only if the
					// move still has uses left, and the target is cleared afterwards either way.
					if (m_targetTile == null)
					{
						return;	
					}

					if (GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.ATTACK)
					{
						if (UnitManager.Instance.HasAttacksLeft(GetPlayerTurn()))
						{
							if (m_targetTile != null) 
							{
								// An attack refreshes the scout area around the target before
								// exploring it; the special move explores directly.
								BoardManagerTutorial.Instance.RefreshScoutArea(m_targetTile);
								BoardManagerTutorial.Instance.ExploreTile(m_targetTile);
							}
						}
					}
					else if (GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.SPECIAL)
					{
						if (UnitManager.Instance.HasScoutsLeft(GetPlayerTurn()))
						{
							BoardManagerTutorial.Instance.ExploreTile(m_targetTile);
						}
					}
					m_targetTile = null;
				}
			}
			break;
		}
	}
	
	private void ProcessTouch2(InputHandler.Touch touch2) 
	{
		// Records the second finger's start position and time on Began; the other phases do
		// nothing.
		switch (touch2.phase) 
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

	/// <summary>
	/// Maps the turn status to 1 or 2, and to 0 during set-up or any other status.
	/// </summary>
	private int GetPlayerTurn()
	{

		if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_TURN)
		{
			return 1;
		}
		else if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_TURN)
		{
			return 2;
		}
		return 0;
	}

	private bool IsGameManagerInstantiated()
	{
		if (GameManagerTutorial.Instance == null)
		{
			return false;
		}

		return true;
	}

	private void ResetInputType()
	{
		m_inputType = InputType.NONE;
	}
	
	public void DestroyManager()
	{
		GameObject.Destroy(this.gameObject);
	}

	public void FrameUpdate(float deltaTime) 
	{
		if (!IsGameManagerInstantiated()) 
		{
			return;
		}

		if (GameManagerTutorial.Instance.GameState != GameManagerTutorial.State.RUNNING)
		{
			return;
		}

		if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.NOT_SET_UP || 
			GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_CHOOSING)
		{
			return;
		}

		// With three or more touches, all of them are ignored, not just the extra ones.
		if (InputHandler.TouchCount == 0 || InputHandler.TouchCount > 2) 
		{
			//Zero touches or more than 2 touches
			return;
		}

		// b_toggleInput starts false, so no touch is processed until ToggleInput(true) is called.
		if (InputHandler.TouchCount > 0 && b_toggleInput)
		{
			InputHandler.Touch touch1 = InputHandler.GetTouch(0);
			ProcessTouch1(touch1);

			if (InputHandler.TouchCount == 2) 
			{
				InputHandler.Touch touch2 = InputHandler.GetTouch(1);
				ProcessTouch2(touch2);
			}
		}
	}

	private void _PlayButtonClickDisabledSound()
	{
		if (Main.Instance.SoundManager == null && Main.Instance.SoundManager.ToggleSounds)
		{
			return;
		}

		// Keeps the returned sound object, and while it is held, a later call plays nothing.
		if (Main.Instance.DataManager.IsSFXMuted == false && m_clickDisabledSound == null)
		{
			m_clickDisabledSound = Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClickDisabled, 0.0f);
		}
	}

	private void Awake()
	{
		s_manager = this;
	}

	private void OnDestroy()
	{
		s_manager = null;
	}

	/// <summary>
	/// The gate that FrameUpdate checks; it is false until ToggleInput sets it.
	/// </summary>
	private bool b_toggleInput = false;
	public void ToggleInput(bool b)
	{
		b_toggleInput = b;
	}
	
}
