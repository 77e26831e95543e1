/*
 * Builds and runs the two staggered tile boards of a tutorial match. For each player it spawns 70
 * tile objects, links each Tile to its six neighbours and hides the cells listed for the current
 * map. It then places unit prefabs on the tiles the player selects, and resolves shots and
 * race-specific scouting against the opponent's board. Removed cells and off-board neighbours
 * carry the ID "null", and most methods skip tiles with that ID. Initialize must run before
 * FrameUpdate or any tile method, because it creates the input manager, the animation list and
 * both tile arrays. Turn, race, attack counts and tutorial text come from the GameManagerTutorial,
 * QuestManager, UnitManager and Tutorial singletons.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoardManagerTutorial : MonoBehaviour {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so Instance is null before the component wakes and
    /// after it is destroyed; a second instance replaces the first.
    /// </summary>
    private static BoardManagerTutorial s_boardManager = null;
    public static BoardManagerTutorial Instance { 
		get 
		{
			return s_boardManager;
		}
	}
	/// <summary>
	/// Row letters are read from this string by row index, so row 0 is "A" and row 6 is "G"; only
	/// the first RECTANGLE_ROWS letters are used.
	/// </summary>
	private const string ALPHABET = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
	
	/// <summary>
	/// CONSTANTS: TILE PATH
	/// </summary>
	private const string TILE_LOC = "Prefabs/Board/NewTile2";
	
	/// <summary>
	/// CONSTANTS: UNIT PATH 
	/// </summary>
	private const string UNIT_PATH = "Prefabs/Unit/";
	/// <summary>
	/// Suffixes appended to a unit's prefab path and object name to load its dead and hidden
	/// variants, for example "neutrophil_dead".
	/// </summary>
	private const string UNIT_DEAD_LOC = "_dead";
    private const string UNIT_HIDDEN_LOC = "_hidden";
	
	/// <summary>
	/// CONSTANTS: WBC PATHS
	/// </summary>
	private const string WBC_NAME = "WBC";
	/// <summary>
	/// Each *_NAME constant is matched against the second part of a unit type name split on '_'.
	/// The matching *_LOC constant is both the prefab file name and the spawned object's name.
	/// </summary>
	private const string WBC_NETRO_NAME = "NETRO";
	private const string WBC_MACRO_NAME = "MACRO";
	private const string WBC_BCELL_NAME = "BCELL";
	private const string WBC_TCELL_NAME = "TCELL";
	private const string WBC_PATH = "WBC/";
	private const string WBC_NETRO_LOC = "neutrophil";
	private const string WBC_MACRO_LOC = "macrophage";
	private const string WBC_BCELL_LOC = "bcell";
	private const string WBC_TCELL_LOC = "tcell";
	
	/// <summary>
	/// CONSTANTS: BAC PATHS
	/// </summary>
	private const string BAC_NAME = "BAC";
	private const string BAC_LISTE_NAME = "LISTE";
	private const string BAC_LEGIO_NAME = "LEGIO";
	private const string BAC_STAUR_NAME = "STAUR";
	private const string BAC_STPYO_NAME = "STPYO";
	private const string BAC_PATH = "BAC/";
    private const string BAC_LISTE_LOC = "listeria";
    private const string BAC_LEGIO_LOC = "legionella";
	private const string BAC_STAUR_LOC = "aureus";
	private const string BAC_STPYO_LOC = "pyogenes";
	
	/// <summary>
	/// CONSTANTS: VIR PATHS
	/// </summary>
	private const string VIR_NAME = "VIR";
	private const string VIR_PARVO_NAME = "PARVO";
	private const string VIR_ROTAV_NAME = "ROTAV";
	private const string VIR_PICOR_NAME = "PICOR";
	private const string VIR_RUBIV_NAME = "RUBIV";
	private const string VIR_PATH = "VIR/";
	private const string VIR_PARVO_LOC = "parvovirus";
	private const string VIR_ROTAV_LOC = "rotavirus";
	private const string VIR_PICOR_LOC = "picornavirus";
	private const string VIR_RUBIV_LOC = "rubivirus";
	
	
	/// <summary>
	/// CONSTANTS: PAR PATHS
	/// </summary>
	private const string PAR_NAME = "PAR";
	private const string PAR_PLASM_NAME = "PLASM";
	private const string PAR_AFTRY_NAME = "AFTRY";
	private const string PAR_AMOEB_NAME = "AMOEB";
	private const string PAR_TRICH_NAME = "TRICH";
	private const string PAR_PATH = "PAR/";
	private const string PAR_PLASM_LOC = "plasmodium";
	private const string PAR_AFTRY_LOC = "trypanosomiasis";
	private const string PAR_AMOEB_LOC = "amoeba";
	private const string PAR_TRICH_LOC = "trichomonas";
	
	
	/// <summary>
	/// CONSTANTS: Tile dimension scalers
	/// </summary>
	private const float TILE_SIZE = 2.5f;
	/// <summary>
	/// Odd rows shift right by half a tile (1.25 = 2.5 / 2), and each row steps along negative z by
	/// this amount. This gives the staggered layout that the neighbour rules in _SetAdjacentTiles
	/// assume.
	/// </summary>
	private const float ROW_X_OFFSET = 1.25f;
	private const float ROW_Z_OFFSET = 2.1625f;
	
	/// <summary>
	/// Player 2's board root is moved to x = 55 only after both boards are built, so the two boards
	/// sit side by side.
	/// </summary>
	private const float P2_BOARD_X_LOC = 55.0f;
	private const float P2_BOARD_Y_LOC = 0.0f;
	private const float P2_BOARD_Z_LOC = 0.0f;
    
    /// <summary>
    /// CONSTANTS: BOARD ROWS AND COLUMNS
    /// </summary>
    private const int RECTANGLE_COLUMNS = 10;
    /// <summary>
    /// 10 columns by 7 rows gives the 70 tiles per board. Tile IDs are a row letter plus a single
    /// column digit, which only holds while there are at most 10 columns.
    /// </summary>
    private const int RECTANGLE_ROWS = 7;
	
	/// <summary>
	/// Assigned Instances
	/// </summary>
	private InputManagerTutorial m_inputManager;
	
	/// <summary>
	/// Holders for the board spawned
	/// </summary>
	private Transform m_player1BoardRoot;
	/// <summary>
	/// The roots also act as a switch: _SetBoardUp compares its parent argument with
	/// m_player1BoardRoot to pick which object array to fill.
	/// </summary>
	private Transform m_player2BoardRoot;
	
	/// <summary>
	/// Arrays containing the tiles for each player
	/// </summary>
	private Tile[] m_player1Board;
	/// <summary>
	/// Both Tile arrays are indexed row * 10 + column, matching the GameObject arrays below, so an
	/// index found in one array locates the same tile in the other.
	/// </summary>
	private Tile[] m_player2Board;
	
	/// <summary>
	/// Tile GameObjects. Utilized for optimization for detecting slots and accessing the Tile data represented.
	/// </summary>
	private GameObject[] m_player1BoardObjects;
	/// <summary>
	/// Parallel to the Tile arrays: GetTileFromGameObject finds a clicked object's index here and
	/// reads the Tile at that index.
	/// </summary>
	private GameObject[] m_player2BoardObjects;

	/// <summary>
	/// Maximum 4 selected tiles that the player can select. Placeholder will be refactored once the UnitTilesInterface is implemented.
	/// </summary>
	private Tile m_selectedTile1;
	/// <summary>
	/// SelectTile fills these slots strictly in order 1 to 4, so the highest filled slot equals the
	/// number of selected tiles, which _GetSelectedTileCount depends on.
	/// </summary>
	private Tile m_selectedTile2;
	private Tile m_selectedTile3;
	private Tile m_selectedTile4;
	
	/// <summary>
	/// Tiles that are being animated
	/// </summary>
	private List<Tile> m_AnimatedTiles;
	
	/// <summary>
	/// Player selections made
	/// </summary>
	private int m_player1Selection;
	/// <summary>
	/// Units placed by each player; each is incremented after a confirmed placement and zeroed by
	/// Reset.
	/// </summary>
	private int m_player2Selection;
	
	/// <summary>
	/// Sudden Death variables
	/// </summary>
	private bool m_isSuddenDeath;
	/// <summary>
	/// Counts every ImplementSuddenDeath call, recursive ones included. This class never resets it,
	/// so once it reaches 10 the method returns at once for the rest of the manager's life.
	/// </summary>
	private int m_suddenDeathCounter;
	private const int SUDDEN_DEATH_MAX_COUNT = 10;
    
    /// <summary>
    /// Holds the map layouts
    /// </summary>
    private string[] m_heartBoardIDs = new string[] {
        "A0", "A4", "A5", "A9",
        "B4", "B9",
        "C0", "C9",
        "D0", "D8", "D9",
        "E0", "E1", "E8", "E9",
        "F0", "F1", "F7", "F8", "F9",
        "G0", "G1", "G2", "G7", "G8", "G9"
    };
    /// <summary>
    /// Each map array lists tile IDs that _SetBoardShape removes from both boards; "C4", for
    /// example, is row 2, column 4.
    /// </summary>
    private string[] m_brainBoardIDs = new string[] {
        "A0",
        "A9",
        "B9",
        "C4", "C5",
        "D3", "D4", "D5", "D9",
        "E4", "E5",
        "F9",
        "G0", "G9"
    };
    private string[] m_stomachBoardIDs = new string[] {
        "A3", "A4", "A5", "A6",
        "B0", "B1",
        "C0",
        "F7", "F8", "F9",
        "G3", "G4", "G5", "G6"
    };
    /// <summary>
    /// Empty, and the THROAT case in _SetBoardShape returns without reading it, so the throat map
    /// keeps all 70 tiles.
    /// </summary>
    private string[] m_throatBoardIDs = new string[] {
        
    };
    private string[] m_lungsBoardIDs = new string[] {
        "A0", "A3", "A6", "A9",
        "B9",
        "C4", "C5",
        "D4", "D9",
        "E4", "E5",
        "F4", "F9",
        "G0", "G4", "G5", "G9"
    };
	
	/// <summary>
	/// Variables for UI modification. Placeholder will be refactored backout when that UI is fully implemented.
	/// </summary>
	private bool b_isToggled = true;
	/// <summary>
	/// Variables for Tutorial Mode
	/// </summary>
	private Tile m_tutorialTile;
	
	#region UPDATE
	
	void Awake()
	{
		s_boardManager = this;
	}
	
	void OnDestroy()
	{
		s_boardManager = null;
	}
	
	/// <summary>
	/// Forwards the frame's delta time to the input manager created in Initialize. The class has no
	/// Update method, so this runs only when another object calls it.
	/// </summary>
	public void FrameUpdate(float deltaTime)
	{
		m_inputManager.FrameUpdate(deltaTime);
		if(m_AnimatedTiles.Count > 0)
		{
			for (int i = 0; i < m_AnimatedTiles.Count; i++)
			{
			}
		}
	}
    #endregion
	
	#region BOARD SET UP
	/// <summary>
	/// Creates the board objects and also sets their states
	/// </summary>
	/// <param name="parentObj">The Transform Parent of the board objects. This serves as the folder for these objects.</param>
	/// <returns>The Array of Tiles is returned to be stored in this instance's m_playerXBoard variables. </returns>
	/// <remarks>NOTE: Board is composed out of 70 tiles</remarks>
	private Tile[] _SetBoardUp(Transform parentObj)
	{
		const int n_BOARD_ARRAY_COUNT = 70; // 7(Letters) x 10(Numbers)
		// Tiles are created in row-major order. Example: row 1, column 3 gets ID "B3", position x
		// = 3 * 2.5 + 1.25 = 8.75 and z = 1 * -2.1625 = -2.1625, and array index 1 * 10 + 3 = 13.
		Tile[] m_board = new Tile[n_BOARD_ARRAY_COUNT];
		// Load Tile from prefab.
		GameObject m_tilePrefab = Resources.Load(TILE_LOC,typeof(GameObject)) as GameObject; // This loads an object from the resources folder.
		// Nested for loop for the creation of rows and columns of Tiles utilized.
		for (int i=0; i<RECTANGLE_ROWS; ++i)
		{
			for(int j=0; j<RECTANGLE_COLUMNS; j++)
			{
				string m_ID = ALPHABET[i].ToString() + j.ToString();
				Tile m_temp = new Tile(m_ID);
				GameObject t_temp = Instantiate(m_tilePrefab) as GameObject;
				float m_temp_x = j * TILE_SIZE;
				float m_temp_z = i * -ROW_Z_OFFSET;
				// (i & 1) is 1 exactly for odd rows (B, D, F), which receive the half-tile x
				// shift.
				if ((i&1) == 1)  // nice odd/even hack
				{
					m_temp_x += ROW_X_OFFSET; // Offsets the x location of the GameObject
				}
				t_temp.transform.position = new Vector3(m_temp_x,0.0f,m_temp_z);
				t_temp.name = m_ID;
				m_temp.TileGameObject = t_temp;
				t_temp.transform.parent = parentObj;
				
				int m_boardArrayIndex = i*RECTANGLE_COLUMNS+j;
				// The object array is chosen by comparing the parent with m_player1BoardRoot, so
				// any other parent writes into m_player2BoardObjects. Both arrays must already be
				// allocated, which Initialize does before each call.
				if (parentObj == m_player1BoardRoot)
				{
					m_player1BoardObjects[m_boardArrayIndex] = t_temp;
				}
				else
				{
					m_player2BoardObjects[m_boardArrayIndex] = t_temp;
				}
				m_board[m_boardArrayIndex] = m_temp;
			}
		}
		return m_board;
	}
	
	/// <summary>
	/// Sets the adjacent tiles in order is Top, Top_Right, Bottom_Right, Bottom, Bottom Left, Top_Left
	/// </summary>
	/// <param name="tile">The tile to be used as root</param>
	/// <param name="playerBoard">The board array in which the tiles are compared to</param>
	private void _SetAdjacentTiles(Tile tile,Tile[] playerBoard)
	{
		// Only two-character IDs are linked, so a tile already renamed "null" is skipped. During
		// Initialize every ID still has two characters, because linking runs before
		// _SetBoardShape.
		if(tile.ID.Length > 2 ) return;
		
		string tileAlphabet = tile.ID.Substring(0,1);
		int tileLetterID = 0;
		// The column comes from the digits after the letter; "B3" gives 3.
		int tileNumberID = int.Parse(tile.ID.Substring(1));
		int tileLetterDown = 0;
		int tileLetterUp = 0;
		int tileNumberBack = 0;
		int tileNumberFront = 0;

		// The row is found by scanning the alphabet. The previous and next rows may come out as -1
		// or 7; the switch below range-checks both.
		for (int i=0; i<RECTANGLE_ROWS; ++i)
		{
			if (ALPHABET[i].ToString() == tileAlphabet)
			{
				tileLetterID = i;
				tileLetterDown = i-1;
				tileLetterUp = i+1;
				break;
			}
		}
		
		// For columns 0 to 9 this sets back to column - 1 and front to column + 1. Back can be -1
		// and front can be 10; both are caught below.
		for(int i=0; i< RECTANGLE_COLUMNS; i++)
		{
			if(i == tileNumberID)
			{
				tileNumberBack = i-1;
				tileNumberFront = i+1;
			}
		}
		
		string tileIDInString = string.Empty;
		// Directions are: 0 previous row to the right, 1 same row right, 2 next row to the right,
		// 3 next row to the left, 4 same row left, 5 previous row to the left. Because odd rows
		// sit half a tile right, a diagonal neighbour's column depends on row parity. Example: odd
		// "B3" links A4, B4, C4, C3, B2, A3. Even "C0" links B0, C1, D0, then "null" placeholders
		// for 3, 4 and 5, since column -1 does not exist.
		for (int i=0; i < 6; i++)
		{
			// A new placeholder Tile with ID "null" fills any direction that runs off the board,
			// so callers can read GetAdjacentTile(i).ID without a null check. Removed map cells
			// are linked as real Tiles and renamed "null" later, so the same ID test covers both
			// cases.
			Tile dummyTile = new Tile("null");
			switch(i)
			{
				case 0:
					if (tileLetterDown < 0) 
					{
						tile.SetAdjacentTiles(i,dummyTile);
					}
					else
					{
						tileIDInString = ALPHABET[tileLetterDown].ToString();
						// Odd row: the previous row is unshifted, so the neighbour to the right is
						// one column over, and it does not exist at column 9. Even row: it has the
						// same column.
						if ((tileLetterID&1) == 1) 
						{
							if(tileNumberFront >= RECTANGLE_COLUMNS)
							{
								tile.SetAdjacentTiles(i,dummyTile);
							}
							else
							{
								tileIDInString+=tileNumberFront.ToString();
								tile.SetAdjacentTiles(i,_GetPlayerTile(tileIDInString,playerBoard));
							}
						}
						else
						{
							tileIDInString+=tileNumberID.ToString();
							tile.SetAdjacentTiles(i,_GetPlayerTile(tileIDInString,playerBoard));
						}
					}
	
					break;
				case 1:
					if(tileNumberFront >= RECTANGLE_COLUMNS)
					{
						tile.SetAdjacentTiles(i,dummyTile);
					}
					else
					{
						tileIDInString = ALPHABET[tileLetterID].ToString() + tileNumberFront.ToString();
						tile.SetAdjacentTiles(i,_GetPlayerTile(tileIDInString,playerBoard));
					}
					break;
				case 2:
					if(tileLetterUp >= RECTANGLE_ROWS)
					{
						tile.SetAdjacentTiles(i,dummyTile);
					}
					else
					{
						tileIDInString = ALPHABET[tileLetterUp].ToString();
						// Same parity rule as direction 0, applied to the next row.
						if ((tileLetterID&1) == 1) 
						{
							if(tileNumberFront >= RECTANGLE_COLUMNS)
							{
								tile.SetAdjacentTiles(i,dummyTile);
							}
							else
							{
								tileIDInString+=tileNumberFront.ToString();
								tile.SetAdjacentTiles(i,_GetPlayerTile(tileIDInString,playerBoard));
							}
						}
						else
						{
							tileIDInString+=tileNumberID.ToString();
							tile.SetAdjacentTiles(i,_GetPlayerTile(tileIDInString,playerBoard));
						}
					}
	
					break;
				case 3:
					if(tileLetterUp >= RECTANGLE_ROWS)
					{
						tile.SetAdjacentTiles(i,dummyTile);
					}
					else
					{
						tileIDInString = ALPHABET[tileLetterUp].ToString();
						// For the left-hand diagonals the parity rule flips. An odd row's
						// neighbour has the same column; an even row's is one column to the left
						// and does not exist at column 0.
						if ((tileLetterID&1) == 1) 
						{
							tileIDInString+=tileNumberID.ToString();
							tile.SetAdjacentTiles(i,_GetPlayerTile(tileIDInString,playerBoard));
						}
						else
						{
							if(tileNumberBack < 0)
							{
								tile.SetAdjacentTiles(i,dummyTile);
							}
							else
							{
								tileIDInString+=(tileNumberBack.ToString());
								tile.SetAdjacentTiles(i,_GetPlayerTile(tileIDInString,playerBoard));
							}
						}
					}
					break;
				case 4:
					if(tileNumberBack < 0)
					{
						tile.SetAdjacentTiles(i,dummyTile);
					}
					else
					{
						tileIDInString = ALPHABET[tileLetterID].ToString() + tileNumberBack.ToString();
						tile.SetAdjacentTiles(i,_GetPlayerTile(tileIDInString,playerBoard));
					}
					break;
				case 5:
					if(tileLetterDown < 0)
					{
						tile.SetAdjacentTiles(i,dummyTile);
					}
					else
					{
						tileIDInString = ALPHABET[tileLetterDown].ToString();
						// Same left-hand rule as direction 3, applied to the previous row.
						if ((tileLetterID&1) == 1) 
						{
							tileIDInString+=tileNumberID.ToString();
							tile.SetAdjacentTiles(i,_GetPlayerTile(tileIDInString,playerBoard));
						}
						else
						{
							if(tileNumberBack < 0)
							{
								tile.SetAdjacentTiles(i,dummyTile);
							}
							else
							{
								tileIDInString+=(tileNumberBack.ToString());
								tile.SetAdjacentTiles(i,_GetPlayerTile(tileIDInString,playerBoard));
							}
						}
					}
					break;
			}
		}
	}

    /// <summary>
    /// This method implements the map layout.
    /// </summary>
    /// <param name="tileBoard"></param>
    private void _SetBoardShape(Tile[] tileBoard)
    {
        // The map is read from QuestManager when this runs, and this class calls it only from
        // Initialize. Each listed tile is renamed "null" and its object deactivated; links to it
        // from neighbours remain but now read as "null".
        switch (QuestManager.Instance.Map)
        {
            case QuestManager.MAP.HEART:
                foreach (Tile t in tileBoard)
                {
                    foreach (string id in m_heartBoardIDs)
                    {
                        if (t.ID == id)
                        {
                            t.ResetTileID("null");
                            t.TileGameObject.SetActive(false);
                            // A tile can match at most one ID, so the inner search stops at the
                            // first match.
                            break;
                        }
                    }
                }
                break;

            case QuestManager.MAP.BRAIN:
                foreach (Tile t in tileBoard)
                {
                    foreach (string id in m_brainBoardIDs)
                    {
                        if (t.ID == id)
                        {
                            t.ResetTileID("null");
                            t.TileGameObject.SetActive(false);
                            break;
                        }
                    }
                }
                break;
            case QuestManager.MAP.STOMACH:
                foreach (Tile t in tileBoard)
                {
                    foreach (string id in m_stomachBoardIDs)
                    {
                        if (t.ID == id)
                        {
                            t.ResetTileID("null");
                            t.TileGameObject.SetActive(false);
                            break;
                        }
                    }
                }
                break;
            case QuestManager.MAP.THROAT:
                // Returns without scanning the empty throat list, leaving every tile in place.
                return;
            case QuestManager.MAP.LUNGS:
                foreach (Tile t in tileBoard)
                {
                    foreach (string id in m_lungsBoardIDs)
                    {
                        if (t.ID == id)
                        {
                            t.ResetTileID("null");
                            t.TileGameObject.SetActive(false);
                            break;
                        }
                    }
                }
                break;
            default:
                break;
        }
    }
	
	/// <summary>
	/// Linear search by ID over one board, returning the first match or null. It is called while
	/// neighbours are being linked, before any ID is renamed, so each in-range grid ID matches
	/// exactly one tile.
	/// </summary>
	Tile _GetPlayerTile(string tileID,Tile[] playerBoard)
	{
		foreach(Tile tile in playerBoard)
		{
			if(tile.ID == tileID)
			{
				return tile;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Obtains the player turn
	/// </summary>
	/// <returns>Returns the player turn. If none of the players are detected. The function retuns 0</returns>
	int _GetPlayerTurn()
	{
		// Set-up and choosing phases count as the player they belong to. Any other status returns
		// 0; the callers shown then pick no race, spawn nothing and count no placement.
		if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.SET_RACE || 
			GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_SET_UP ||
			GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_TURN)
		{
			return 1;
		}
		
		if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_CHOOSING ||
			GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_SET_UP ||
			GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_TURN)
		{
			return 2;
		}
		return 0;
	}
	
	/// <summary>
	/// Used by GetTileFromGameObject to test membership before System.Array.IndexOf gives the
	/// index.
	/// </summary>
	bool _ObjectExistsInArray(GameObject[] array, GameObject gameobj)
	{
		foreach(GameObject go in array)
		{
			if (go == gameobj)
			{
				return true;
			}
		}
		return false;	
	}
#endregion
	
	#region UNIT SPAWNING LOGIC
	/// <summary>
	/// Performs logical operations to determine if the spawning is done correctly. This method is seperate from InputTileSelectedLogic
	/// </summary>
	/// <param name="unitType">The type of unit to spawn</param>
	public void ConfirmSelectedTiles(UnitManager.UNIT_TYPE unitType)
	{
		// A selected slot holding a removed ("null") tile aborts the confirmation, and the
		// selection is left as it is.
		if (m_selectedTile1 != null)
		{
			if (m_selectedTile1.ID == "null")
			{
				return;
			}
		}
		if (m_selectedTile2 != null)
		{
			if (m_selectedTile2.ID == "null")
			{
				return;
			}
		}
		if(m_selectedTile3 != null)
		{
			if(m_selectedTile3.ID == "null")
			{
				return;
			}
		}
		if(m_selectedTile4 != null)
		{
			if(m_selectedTile4.ID == "null")
			{
				return;
			}
		}
		
		UnitManager.UNIT_TYPE type = unitType;
		// A DEFAULT type only logs a warning; execution continues into the tile count check.
		if (type == UnitManager.UNIT_TYPE.DEFAULT)
		{
			UnityEngine.Debug.LogWarning("Type is DEFAULT. No tiles to be spawned.");
		}
        // Build up a list for the UnitManager to process more simplified hence less hassling methods. 
		List<Tile> m_selectedTiles = new List<Tile>();

		// TileCount gives the number of tiles this type occupies, and a value of 5 is handled as 3
		// selected tiles. Example: with TileCount 5, three selected tiles pass the check below and
		// four do not.
		int tileCount = UnitManager.Instance.TileCount(type);
		if (tileCount == 5)
		{
			tileCount = 3;
		}

		
		// The selection must match the required count exactly. The UnitManager Confirm method for
		// that count then decides whether the chosen tiles are accepted, and only on acceptance
		// are they copied into the list.
		if (tileCount == _GetSelectedTileCount() )
		{
			if (_GetSelectedTileCount()  == 4)
			{
				if (UnitManager.Instance.Confirm4Tile(type,m_selectedTile1,m_selectedTile2,m_selectedTile3,m_selectedTile4))
				{
					m_selectedTiles.Add(m_selectedTile1);
					m_selectedTiles.Add(m_selectedTile2);
					m_selectedTiles.Add(m_selectedTile3);
					m_selectedTiles.Add(m_selectedTile4);
				}
			}
			
			else if (_GetSelectedTileCount()  == 3)
			{
				
				if (UnitManager.Instance.Confirm3Tile(type,m_selectedTile1,m_selectedTile2,m_selectedTile3))
				{
					m_selectedTiles.Add(m_selectedTile1);
					m_selectedTiles.Add(m_selectedTile2);
					m_selectedTiles.Add(m_selectedTile3);
				}
			}
			else if (_GetSelectedTileCount()  == 2)
			{
				
				if (UnitManager.Instance.Confirm2Tile(type,m_selectedTile1,m_selectedTile2))
				{
					m_selectedTiles.Add(m_selectedTile1);
					m_selectedTiles.Add(m_selectedTile2);
				}
			}
			else if (_GetSelectedTileCount()  == 1)
			{
				if (UnitManager.Instance.Confirm1Tile(type,m_selectedTile1))
				{
					m_selectedTiles.Add(m_selectedTile1);
				}
			}
			else
			{
				UnityEngine.Debug.LogWarning("No tiles were confirmed.");
				return;
			}
		}
		else
		{
			// On a count mismatch the tiles get visual states, then _ResetSelectedTiles sets every
			// filled slot back to normal and empties all four.
			UnityEngine.Debug.LogWarning("No tiles were spawned.");
			if (m_selectedTile1 != null)
			{
				m_selectedTile1.SetTileToNormal();
			}
			
			if (m_selectedTile2 != null)
			{
				m_selectedTile2.SetTileToSelected();
			}

			if (m_selectedTile3 != null)
			{
				m_selectedTile3.SetTileToSelected();
			}

			if (m_selectedTile4 != null)
			{
				m_selectedTile4.SetTileToSelected();
			}
			_ResetSelectedTiles();
			return;
		}
		
		// An empty list means the UnitManager rejected the tiles, so the selection is cleared and
		// nothing spawns.
		if (m_selectedTiles.Count == 0)
		{
			_ResetSelectedTiles();
			return;
		}
		
		// One root object per placed unit groups the visible, hidden and dead objects for all its
		// tiles; it is named after the type plus " Unit Root".
		GameObject unitRoot = new GameObject(type + " Unit Root");
		foreach (Tile unitTile in m_selectedTiles)
		{
			GameObject unitGameObject = _SpawnUnitGameObject(type);
			unitGameObject.transform.position = unitTile.TileGameObject.transform.position;
			unitGameObject.transform.parent = unitRoot.transform;
			
			unitTile.UnitGameObject = unitGameObject; // We can SetActive this to false for the purpose of hiding the units from the opponent
		
			// The hidden and dead variants sit on the same tile position and are deactivated at
			// once; the fog-of-war methods later decide which variant shows.
			GameObject unitHiddenGameObject = _SpawnHiddenUnitGameObject(type);
			if (unitHiddenGameObject != null)
			{
				unitHiddenGameObject.transform.position = unitTile.TileGameObject.transform.position;
				unitHiddenGameObject.transform.parent = unitRoot.transform;
				
				unitTile.UnitHiddenGameObject = unitHiddenGameObject;
				unitTile.UnitHiddenGameObject.SetActive(false);	
			}
			
			GameObject unitDeadGameObject = _SpawnDeadUnitGameObject(type);
			if(unitDeadGameObject != null)
			{
				unitDeadGameObject.transform.position = unitTile.TileGameObject.transform.position;
				unitDeadGameObject.transform.parent = unitRoot.transform;
				
				unitTile.UnitDeadGameObject = unitDeadGameObject;
				unitTile.UnitDeadGameObject.SetActive(false);
			}
		}	
		
		// SpawnUnit receives the tiles and the player from _GetPlayerTurn. The selection is
		// cleared afterwards so the same tiles are not confirmed twice, and the current player's
		// placement count goes up.
		UnitManager.Instance.SpawnUnit(type, m_selectedTiles, _GetPlayerTurn(), unitRoot);
		_ResetSelectedTiles();

		if (_GetPlayerTurn() == 1) {
			m_player1Selection++;
		}
		else if (_GetPlayerTurn() == 2) {
			m_player2Selection++;
		}
		
		UnitSelectManagerTutorial.Instance.UnitSelectedPlaced ();
	}
	
	/// <summary>
	/// Same confirmation steps as ConfirmSelectedTiles, but the type comes from the tutorial unit
	/// selector. A count mismatch or a rejected set of tiles returns every selected tile to normal,
	/// and a success can advance the tutorial text.
	/// </summary>
	private void _ConfirmSelectedTiles()
	{
		UnitManager.UNIT_TYPE type = _UnitToPlace();
		List<Tile> m_selectedTiles = new List<Tile>();
		bool isConfirmed = false;
		int tileCount = UnitManager.Instance.TileCount(type);
		if (tileCount == 5)
		{
			tileCount = 3;
		}
		if (tileCount  == _GetSelectedTileCount() )
		{
			if (_GetSelectedTileCount()  == 4)
			{
				if (UnitManager.Instance.Confirm4Tile(type,m_selectedTile1,m_selectedTile2,m_selectedTile3,m_selectedTile4))
				{
					m_selectedTiles.Add(m_selectedTile1);
					m_selectedTiles.Add(m_selectedTile2);
					m_selectedTiles.Add(m_selectedTile3);
					m_selectedTiles.Add(m_selectedTile4);
					isConfirmed = true;
				}
			}
			else if (_GetSelectedTileCount()  == 3)
			{
				if (UnitManager.Instance.Confirm3Tile(type,m_selectedTile1,m_selectedTile2,m_selectedTile3))
				{
					m_selectedTiles.Add(m_selectedTile1);
					m_selectedTiles.Add(m_selectedTile2);
					m_selectedTiles.Add(m_selectedTile3);
					isConfirmed = true;
				}
			}
			else if (_GetSelectedTileCount()  == 2)
			{
				if (UnitManager.Instance.Confirm2Tile(type,m_selectedTile1,m_selectedTile2))
				{
					m_selectedTiles.Add(m_selectedTile1);
					m_selectedTiles.Add(m_selectedTile2);
					isConfirmed = true;
				}
			}
			else if (_GetSelectedTileCount()  == 1)
			{
				if (UnitManager.Instance.Confirm1Tile(type,m_selectedTile1))
				{
					m_selectedTiles.Add(m_selectedTile1);
					isConfirmed = true;
				}
			}
			else
			{
				// With nothing selected the count is 0, and the method returns without any change.
				return;
			}
		}
		//To determine if the area is valid area for unit placement
		else 
		{
			if (m_selectedTile1 != null)
			{
				m_selectedTile1.SetTileToNormal();
			}
			
			if (m_selectedTile2 != null)
			{
				m_selectedTile2.SetTileToNormal();
			}

			if (m_selectedTile3 != null)
			{
				m_selectedTile3.SetTileToNormal();
			}

			if (m_selectedTile4 != null)
			{
				m_selectedTile4.SetTileToNormal();
			}
			_ResetSelectedTiles();
			return;
		}
		
		// isConfirmed is set only where the UnitManager accepted the tiles, so false here means
		// they were rejected.
		if(isConfirmed)
		{
		
		GameObject unitRoot = new GameObject(type + " Unit Root");
		foreach (Tile unitTile in m_selectedTiles)
		{
			GameObject unitGameObject = _SpawnUnitGameObject(type);
			unitGameObject.transform.position = unitTile.TileGameObject.transform.position;
			unitGameObject.transform.parent = unitRoot.transform;
			
			unitTile.UnitGameObject = unitGameObject; // We can SetActive this to false for the purpose of hiding the units from the opponent
			
			/// <summary>
			/// This is the hidden unit except this is not set to active. to signify that the said unit takes the form of an normal WBC unit
			/// </summary>
			GameObject unitHiddenGameObject = _SpawnHiddenUnitGameObject(type);
			if (unitHiddenGameObject != null)
			{
				unitHiddenGameObject.transform.position = unitTile.TileGameObject.transform.position;
				unitHiddenGameObject.transform.parent = unitRoot.transform;
				
				unitTile.UnitHiddenGameObject = unitHiddenGameObject;
				unitTile.UnitHiddenGameObject.SetActive(false);	
			}
			
			/// <summary>
			/// Assigns this game object to the tile
			/// </summary>
			GameObject unitDeadGameObject = _SpawnDeadUnitGameObject(type);
			if(unitDeadGameObject != null)
			{
				unitDeadGameObject.transform.position = unitTile.TileGameObject.transform.position;
				unitDeadGameObject.transform.parent = unitRoot.transform;
				
				unitTile.UnitDeadGameObject = unitDeadGameObject;
				unitTile.UnitDeadGameObject.SetActive(false);
			}
		}	
		
		UnitManager.Instance.SpawnUnit(type, m_selectedTiles, _GetPlayerTurn(), unitRoot);
		
		// When IsFullTutorial is false, placing a unit moves on to the next tutorial text; this
		// happens before the selection is cleared.
		if (Tutorial.Instance.IsFullTutorial == false)
			Tutorial.Instance._NextText();
		
		_ResetSelectedTiles();
		
		if (_GetPlayerTurn() == 1)
		{
			m_player1Selection++;
		}
		else if (_GetPlayerTurn() == 2)
		{
			m_player2Selection++;
		}
		
		UnitSelectManagerTutorial.Instance.UnitSelectedPlaced();
		}
		else
		{
			// Rejected tiles: each is set back to normal and the selection cleared, as for a count
			// mismatch.
			if (m_selectedTile1 != null)
			{
				m_selectedTile1.SetTileToNormal();
			}
			
			if (m_selectedTile2 != null)
			{
				m_selectedTile2.SetTileToNormal();
			}

			if (m_selectedTile3 != null)
			{
				m_selectedTile3.SetTileToNormal();
			}

			if (m_selectedTile4 != null)
			{
				m_selectedTile4.SetTileToNormal();
			}
			_ResetSelectedTiles();
		}
	}
	
	/// <summary>
	/// Both players take the tutorial selector's current-frame choice; a status that maps to no
	/// player gives DEFAULT.
	/// </summary>
	private UnitManager.UNIT_TYPE _UnitToPlace()
	{
		if (_GetPlayerTurn() == 1)
		{
			return UnitSelectManagerTutorial.Instance.GetCurFrameUnitSelected();
		}
		else if (_GetPlayerTurn() == 2)
		{
			return UnitSelectManagerTutorial.Instance.GetCurFrameUnitSelected();
		}
		
		return UnitManager.UNIT_TYPE.DEFAULT;
	}
	
	/// <summary>
	/// Slots are checked from 4 down, so the result is the highest filled slot. That equals the
	/// count because SelectTile fills slots in order.
	/// </summary>
	private int _GetSelectedTileCount()
	{
		if (m_selectedTile4 != null)
		{
			return 4;
		}
		if (m_selectedTile3 != null)
		{
			return 3;
		}
		if (m_selectedTile2 != null)
		{
			return 2;
		}
		if (m_selectedTile1 != null)
		{
			return 1;
		}
		return 0;
	}
	
	/// <summary>
	/// Each filled slot's tile is set back to normal before the slot is cleared, so a state set
	/// just before this call is replaced.
	/// </summary>
	private void _ResetSelectedTiles()
	{
		if (m_selectedTile1 != null)
		{
            m_selectedTile1.SetTileToNormal();
			m_selectedTile1 = null;
		}
		if (m_selectedTile2 != null)
		{
            m_selectedTile2.SetTileToNormal();
			m_selectedTile2 = null;
		}
		if (m_selectedTile3 != null)
		{
            m_selectedTile3.SetTileToNormal();
			m_selectedTile3 = null;
		}
		if (m_selectedTile4 != null)
		{
            m_selectedTile4.SetTileToNormal();
			m_selectedTile4 = null;
		}
	}
	
	/// <summary>
	/// Builds a Resources path from the unit type's name. The part before the first '_' picks the
	/// race folder, and the part after picks the prefab. Example: a type named WBC_NETRO gives
	/// "Prefabs/Unit/WBC/neutrophil", and the instance is named "neutrophil". An unmatched second
	/// part leaves only the race folder in the path and an empty name.
	/// </summary>
	GameObject _SpawnUnitGameObject(UnitManager.UNIT_TYPE unitType)
	{
		string[] race_unit = unitType.ToString().Split(new char[]{'_'});
		string RESOURCE_PATH = UNIT_PATH;
		string resName = string.Empty;
		
		switch(race_unit[0]) {
			case WBC_NAME:
				RESOURCE_PATH+= WBC_PATH;
				if (race_unit[1] == WBC_NETRO_NAME)  {
                    RESOURCE_PATH += WBC_NETRO_LOC;
                    resName = WBC_NETRO_LOC;
				} else if (race_unit[1] == WBC_MACRO_NAME) {
                    RESOURCE_PATH += WBC_MACRO_LOC;
                    resName = WBC_MACRO_LOC;
				} else if (race_unit[1] == WBC_BCELL_NAME) {
                    RESOURCE_PATH += WBC_BCELL_LOC;
                    resName = WBC_BCELL_LOC;
				} else if (race_unit[1] == WBC_TCELL_NAME) {
                    RESOURCE_PATH += WBC_TCELL_LOC;
                    resName = WBC_TCELL_LOC;
				}
				break;
				
			case BAC_NAME:
				RESOURCE_PATH+=BAC_PATH;
				if (race_unit[1] == BAC_LISTE_NAME) {
                    RESOURCE_PATH += BAC_LISTE_LOC;
                    resName = BAC_LISTE_LOC;
				} else if (race_unit[1] == BAC_LEGIO_NAME) {
                    RESOURCE_PATH += BAC_LEGIO_LOC;
                    resName = BAC_LEGIO_LOC;
				} else if (race_unit[1] == BAC_STAUR_NAME) {
                    RESOURCE_PATH += BAC_STAUR_LOC;
                    resName = BAC_STAUR_LOC;
				} else if (race_unit[1] == BAC_STPYO_NAME) {
                    RESOURCE_PATH += BAC_STPYO_LOC;
                    resName = BAC_STPYO_LOC;
                }
				break;
				
			case VIR_NAME:
				RESOURCE_PATH+=VIR_PATH;
				if (race_unit[1] == VIR_PARVO_NAME) {
                    RESOURCE_PATH += VIR_PARVO_LOC;
                    resName = VIR_PARVO_LOC;
				} else if (race_unit[1] == VIR_PICOR_NAME) {
                    RESOURCE_PATH += VIR_PICOR_LOC;
                    resName = VIR_PICOR_LOC;
				} else if (race_unit[1] == VIR_ROTAV_NAME) {
                    RESOURCE_PATH += VIR_ROTAV_LOC;
                    resName = VIR_ROTAV_LOC;
				} else if (race_unit[1] == VIR_RUBIV_NAME) {
                    RESOURCE_PATH += VIR_RUBIV_LOC;
                    resName = VIR_RUBIV_LOC;
                }
				break;
				
			case PAR_NAME:
				RESOURCE_PATH+=PAR_PATH;
				if (race_unit[1] == PAR_AFTRY_NAME) 
				{
					RESOURCE_PATH+=PAR_AFTRY_LOC;
					resName = PAR_AFTRY_LOC;
				} else if (race_unit[1] == PAR_AMOEB_NAME) 
				{
					RESOURCE_PATH+=PAR_AMOEB_LOC;
					resName = PAR_AMOEB_LOC;
				} else if (race_unit[1] == PAR_PLASM_NAME) 
				{
					RESOURCE_PATH+=PAR_PLASM_LOC;
					resName = PAR_PLASM_LOC;
				} else if (race_unit[1] == PAR_TRICH_NAME) 
				{
					RESOURCE_PATH+=PAR_TRICH_LOC;
					resName = PAR_TRICH_LOC;
				}
				break;
				
			default:
				break;
		}

        // Resources.Load is given the type GameObject, and the result is cast back after
        // Instantiate.
        GameObject unit = (GameObject)GameObject.Instantiate(Resources.Load(RESOURCE_PATH, typeof(GameObject)));
		unit.name = resName;
		return unit;
	}
	
	/// <summary>
	/// Same mapping as _SpawnUnitGameObject with "_hidden" appended to both path and name; a type
	/// named BAC_LISTE gives "Prefabs/Unit/BAC/listeria_hidden".
	/// </summary>
	GameObject _SpawnHiddenUnitGameObject(UnitManager.UNIT_TYPE unitType)
	{
		
		string[] race_unit = unitType.ToString().Split(new char[]{'_'});
		string RESOURCE_PATH = UNIT_PATH;
		string RESOURCE_NAME = string.Empty;
		
		switch(race_unit[0]) {
			case WBC_NAME:
				RESOURCE_PATH+= WBC_PATH;
				if (race_unit[1] == WBC_NETRO_NAME) {
                    RESOURCE_PATH += WBC_NETRO_LOC;
                    RESOURCE_NAME = WBC_NETRO_LOC;
				} else if (race_unit[1] == WBC_MACRO_NAME) {

                    RESOURCE_PATH += WBC_MACRO_LOC;
                    RESOURCE_NAME = WBC_MACRO_LOC;
				} else if (race_unit[1] == WBC_BCELL_NAME) {

                    RESOURCE_PATH += WBC_BCELL_LOC;
                    RESOURCE_NAME = WBC_BCELL_LOC;
				} else if (race_unit[1] == WBC_TCELL_NAME) {

                    RESOURCE_PATH += WBC_TCELL_LOC;
                    RESOURCE_NAME = WBC_TCELL_LOC;
				}
				break;
				
			case BAC_NAME:
				RESOURCE_PATH+=BAC_PATH;
				if (race_unit[1] == BAC_LISTE_NAME) {
                    RESOURCE_PATH += BAC_LISTE_LOC;
                    RESOURCE_NAME = BAC_LISTE_LOC;
				} else if (race_unit[1] == BAC_LEGIO_NAME) {
                    RESOURCE_PATH += BAC_LEGIO_LOC;
                    RESOURCE_NAME = BAC_LEGIO_LOC;
				} else if (race_unit[1] == BAC_STAUR_NAME) {
                    RESOURCE_PATH += BAC_STAUR_LOC;
                    RESOURCE_NAME = BAC_STAUR_LOC;
				} else if (race_unit[1] == BAC_STPYO_NAME) {
                    RESOURCE_PATH += BAC_STPYO_LOC;
                    RESOURCE_NAME = BAC_STPYO_LOC;
                }
				break;
				
			case VIR_NAME:
				RESOURCE_PATH+=VIR_PATH;
				if (race_unit[1] == VIR_PARVO_NAME) {
                    RESOURCE_PATH += VIR_PARVO_LOC;
                    RESOURCE_NAME = VIR_PARVO_LOC;
				} else if (race_unit[1] == VIR_PICOR_NAME) {
                    RESOURCE_PATH += VIR_PICOR_LOC;
                    RESOURCE_NAME = VIR_PICOR_LOC;
				} else if (race_unit[1] == VIR_ROTAV_NAME) {
                    RESOURCE_PATH += VIR_ROTAV_LOC;
                    RESOURCE_NAME = VIR_ROTAV_LOC;
				} else if (race_unit[1] == VIR_RUBIV_NAME) {
                    RESOURCE_PATH += VIR_RUBIV_LOC;
                    RESOURCE_NAME = VIR_RUBIV_LOC;
                }
				break;
				
			case PAR_NAME:
				RESOURCE_PATH+=PAR_PATH;
				if (race_unit[1] == PAR_AFTRY_NAME) 
				{
					RESOURCE_PATH+=PAR_AFTRY_LOC;
					RESOURCE_NAME = PAR_AFTRY_LOC;
				} else if (race_unit[1] == PAR_AMOEB_NAME) 
				{
					RESOURCE_PATH+=PAR_AMOEB_LOC;
					RESOURCE_NAME = PAR_AMOEB_LOC;
				} else if (race_unit[1] == PAR_PLASM_NAME) 
				{
					RESOURCE_PATH+=PAR_PLASM_LOC;
					RESOURCE_NAME = PAR_PLASM_LOC;
				} else if (race_unit[1] == PAR_TRICH_NAME) 
				{
					RESOURCE_PATH+=PAR_TRICH_LOC;
					RESOURCE_NAME = PAR_TRICH_LOC;
				}
				break;
				
			default:
				break;
		}
		
		// The suffix is appended after the switch, so it is added for every race.
		RESOURCE_PATH+=UNIT_HIDDEN_LOC;
		RESOURCE_NAME+=UNIT_HIDDEN_LOC;

        GameObject unit = (GameObject)GameObject.Instantiate(Resources.Load(RESOURCE_PATH, typeof(GameObject)));
		unit.name = RESOURCE_NAME;
		return unit;
		
	}
	
	/// <summary>
	/// Same mapping as _SpawnUnitGameObject with "_dead" appended to both path and name, giving for
	/// example "picornavirus_dead".
	/// </summary>
	GameObject _SpawnDeadUnitGameObject(UnitManager.UNIT_TYPE unitType)
	{
		
		string[] race_unit = unitType.ToString().Split(new char[]{'_'});
		string RESOURCE_PATH = UNIT_PATH;
		string RESOURCE_NAME = string.Empty;
		
		switch(race_unit[0]) {
			case WBC_NAME:
				RESOURCE_PATH+= WBC_PATH;
				if (race_unit[1] == WBC_NETRO_NAME) {
                    RESOURCE_PATH += WBC_NETRO_LOC;
                    RESOURCE_NAME = WBC_NETRO_LOC;
				} else if (race_unit[1] == WBC_MACRO_NAME) {

                    RESOURCE_PATH += WBC_MACRO_LOC;
                    RESOURCE_NAME = WBC_MACRO_LOC;
				} else if (race_unit[1] == WBC_BCELL_NAME) {

                    RESOURCE_PATH += WBC_BCELL_LOC;
                    RESOURCE_NAME = WBC_BCELL_LOC;
				} else if (race_unit[1] == WBC_TCELL_NAME) {

                    RESOURCE_PATH += WBC_TCELL_LOC;
                    RESOURCE_NAME = WBC_TCELL_LOC;
				}
				break;
				
			case BAC_NAME:
				RESOURCE_PATH+=BAC_PATH;
				if (race_unit[1] == BAC_LISTE_NAME) {
                    RESOURCE_PATH += BAC_LISTE_LOC;
                    RESOURCE_NAME = BAC_LISTE_LOC;
				} else if (race_unit[1] == BAC_LEGIO_NAME) {
                    RESOURCE_PATH += BAC_LEGIO_LOC;
                    RESOURCE_NAME = BAC_LEGIO_LOC;
				} else if (race_unit[1] == BAC_STAUR_NAME) {
                    RESOURCE_PATH += BAC_STAUR_LOC;
                    RESOURCE_NAME = BAC_STAUR_LOC;
				} else if (race_unit[1] == BAC_STPYO_NAME) {
                    RESOURCE_PATH += BAC_STPYO_LOC;
                    RESOURCE_NAME = BAC_STPYO_LOC;
                }
				break;
				
			case VIR_NAME:
				RESOURCE_PATH+=VIR_PATH;
				if (race_unit[1] == VIR_PARVO_NAME) {
                    RESOURCE_PATH += VIR_PARVO_LOC;
                    RESOURCE_NAME = VIR_PARVO_LOC;
				} else if (race_unit[1] == VIR_PICOR_NAME) {
                    RESOURCE_PATH += VIR_PICOR_LOC;
                    RESOURCE_NAME = VIR_PICOR_LOC;
				} else if (race_unit[1] == VIR_ROTAV_NAME) {
                    RESOURCE_PATH += VIR_ROTAV_LOC;
                    RESOURCE_NAME = VIR_ROTAV_LOC;
				} else if (race_unit[1] == VIR_RUBIV_NAME) {
                    RESOURCE_PATH += VIR_RUBIV_LOC;
                    RESOURCE_NAME = VIR_RUBIV_LOC;
                }
				break;
				
			case PAR_NAME:
				RESOURCE_PATH+=PAR_PATH;
				if (race_unit[1] == PAR_AFTRY_NAME) 
				{
					RESOURCE_PATH+=PAR_AFTRY_LOC;
					RESOURCE_NAME = PAR_AFTRY_LOC;
				} else if (race_unit[1] == PAR_AMOEB_NAME) 
				{
					RESOURCE_PATH+=PAR_AMOEB_LOC;
					RESOURCE_NAME = PAR_AMOEB_LOC;
				} else if (race_unit[1] == PAR_PLASM_NAME) 
				{
					RESOURCE_PATH+=PAR_PLASM_LOC;
					RESOURCE_NAME = PAR_PLASM_LOC;
				} else if (race_unit[1] == PAR_TRICH_NAME) 
				{
					RESOURCE_PATH+=PAR_TRICH_LOC;
					RESOURCE_NAME = PAR_TRICH_LOC;
				}
				break;
				
			default:
				break;
		}
		
		RESOURCE_PATH+=UNIT_DEAD_LOC;
		RESOURCE_NAME+=UNIT_DEAD_LOC;
		
		GameObject unit = (GameObject)GameObject.Instantiate(Resources.Load(RESOURCE_PATH,typeof(GameObject)));
		unit.name = RESOURCE_NAME;
		return unit;
		
	}
	#endregion

	#region LOGIC for FRAMEUPDATE
	/// <summary>
	/// Exploring actions
	/// </summary>
	private void ProcessAttack(QuestManager.RACE playerRace, Tile tileToExplore)
	{
		// The active move in GameManagerTutorial picks the path. ACTION fires one shot at
		// tileToExplore; SPECIAL runs the scout ability of playerRace around it. Each path first
		// checks the current player's remaining attacks or scouts.
		if (GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.ACTION)
		{
			// With no attacks left, a disabled-click sound plays and nothing changes.
			if (!UnitManager.Instance.HasAttacksLeft(_GetPlayerTurn()))
			{
                Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClickDisabled);
				return;
			}
			// A first shot at an unexplored tile reveals the tile and its unit object, then
			// damages any unit there. HP is read before Hit, so a segment at 1 HP gets the death
			// sound and a higher HP gets the hit sound; an empty tile gets the miss sound.
			if (!tileToExplore.IsExplored)
			{
				tileToExplore.SetTileToExplored();
				tileToExplore.IsExplored = true;
				if (tileToExplore.UnitGameObject != null)
				{
					tileToExplore.UnitGameObject.SetActive(true);
				}
				
				/**
				 * Calculates the damage being dealt to tile. Since the 1 tower does 1 damage, our attack damage is 1. This can be changed to towers added and upgraded.
				 */
				if (tileToExplore.ContainedUnit != null)
				{
					if(GameManagerTutorial.Instance.TurnCount > 0 &&
					   GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_TURN ||
					   GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_TURN)
					{
						if (tileToExplore.ContainedUnit.GetTileHP(tileToExplore) == 1)
						{
							Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellDeath);
						}
						else
						{
							Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellHit);
						}
						tileToExplore.ContainedUnit.Hit(tileToExplore);
					}
				}
				else
				{
					Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellMiss);
				}
				
				// The attack is counted whether or not a unit was there. The tutorial advances
				// when GetP1Attacks minus Player1CurrentAttacks is 0 or less, for example 3 and 3.
				if (UnitManager.Instance != null)
				{
					UnitManager.Instance.AddAttackCount(_GetPlayerTurn());
					
					if (Tutorial.Instance != null)
					{
						if (UnitManager.Instance.GetP1Attacks - UnitManager.Instance.Player1CurrentAttacks <= 0)
							Tutorial.Instance._NextText();
					}
				}
			}
			else
			{
				// Shooting an already explored tile counts as an attack only when it holds a unit
				// whose segment still has HP. Empty explored tiles and dead segments use nothing.
				if (tileToExplore.ContainedUnit != null)
				{
					if(GameManagerTutorial.Instance.TurnCount > 0 &&
					   GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_TURN ||
					   GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_TURN)
					{
						// HPList is indexed like the unit's Tiles list, so the tile's position in
						// Tiles locates its segment's HP.
						int unitIndex = tileToExplore.ContainedUnit.Tiles.IndexOf(tileToExplore);
                        // no more 1 hit kill bug. the kill method calls the destroy method. dont destroy prematurely for a one hit kill.
                        if (tileToExplore.ContainedUnit.HPList[unitIndex] > 0)
                        {
                            if (tileToExplore.ContainedUnit.GetTileHP(tileToExplore) == 1)
                            {
                                Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellDeath);
                            }
                            else
                            {
                                Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellHit);
                            }

                            tileToExplore.ContainedUnit.Hit(tileToExplore);
                            
							if (UnitManager.Instance != null)
							{
								UnitManager.Instance.AddAttackCount(_GetPlayerTurn());
					
								if (Tutorial.Instance != null)
								{
									if (UnitManager.Instance.GetP1Attacks - UnitManager.Instance.Player1CurrentAttacks <= 0)
										Tutorial.Instance._NextText();
								}
							}
						}
					}
				}
			}
		}
		/**
		 * Calculates the damage being dealt while inspecting the unit on a specific tile.
		 */
		else if (GameManagerTutorial.Instance.CurrentActiveMove == GameManagerTutorial.ActiveMove.SPECIAL)
		{
			// SPECIAL needs a scout charge; without one, or with a missing or removed target,
			// nothing happens.
			if (!UnitManager.Instance.HasScoutsLeft(_GetPlayerTurn()))
			{
				return;
			}
			
			if(tileToExplore == null)
			{
				return;
			}
			if (tileToExplore.ID == "null")
			{
				return;
			}
			bool m_isOneTileFound = false;
			bool m_hasHit = false;
			bool m_hasDied = false;
			switch(playerRace)
			{
				// The WBC scout reveals the target and all six neighbours without damage. The
				// found sound plays when at least one neighbour was newly explored, even with no
				// unit on it; otherwise the miss sound plays.
				case QuestManager.RACE.WBC:
					for (int i=0;i<6;i++)
					{
						if (tileToExplore.GetAdjacentTile(i).ID == "null")
						{
							continue;
						}
						
						// Each animated neighbour is added here, and StopAnimation removes it
						// again.
						m_AnimatedTiles.Add(tileToExplore.GetAdjacentTile(i));
						tileToExplore.GetAdjacentTile(i).BeginAnimation();
						if (!tileToExplore.GetAdjacentTile(i).IsExplored)
						{
							tileToExplore.GetAdjacentTile(i).SetTileToExplored();
							tileToExplore.GetAdjacentTile(i).IsExplored = true;
							if (tileToExplore.GetAdjacentTile(i).UnitGameObject != null)
							{
								tileToExplore.GetAdjacentTile(i).UnitGameObject.SetActive(true);
							}
							if(!m_isOneTileFound)
								m_isOneTileFound = true;
						}	
					}
					if (!tileToExplore.IsExplored)
					{
						tileToExplore.SetTileToExplored();
						tileToExplore.IsExplored = true;
						if (tileToExplore.UnitGameObject != null)
						{
							tileToExplore.UnitGameObject.SetActive(true);
						}
					}
					
					if (UnitManager.Instance != null)
					{
						UnitManager.Instance.AddScoutCount(_GetPlayerTurn());
					}
					
					if (m_isOneTileFound)
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellFound);
					}
					else
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellMiss);
					}
					break;
					
					
				// The BAC scout covers the target plus neighbours 0 to 2 (previous row right, same
				// row right, next row right) and hits any unit there. The sound follows death,
				// then hit, then found, then miss, with each flag set from HP read after the hit.
				case QuestManager.RACE.BAC:
					for (int i=0;i<3;i++)
					{
						if (tileToExplore.GetAdjacentTile(i).ID == "null")
						{
							continue;
						}
						
						m_AnimatedTiles.Add(tileToExplore.GetAdjacentTile(i));
						tileToExplore.GetAdjacentTile(i).BeginAnimation();
						// A newly explored neighbour is hit and revealed but sets no flag, so only
						// neighbours that were already explored affect the sound.
						if (!tileToExplore.GetAdjacentTile(i).IsExplored)
						{
							tileToExplore.GetAdjacentTile(i).SetTileToExplored();
							tileToExplore.GetAdjacentTile(i).IsExplored = true;
							if (tileToExplore.GetAdjacentTile(i).ContainedUnit != null)
							{
								tileToExplore.GetAdjacentTile(i).ContainedUnit.Hit(tileToExplore.GetAdjacentTile(i));
							}
							if (tileToExplore.GetAdjacentTile(i).UnitGameObject != null)
							{
								tileToExplore.GetAdjacentTile(i).UnitGameObject.SetActive(true);
							}
						}
						else
						{
							if (tileToExplore.GetAdjacentTile(i).ContainedUnit != null)
							{
								tileToExplore.GetAdjacentTile(i).ContainedUnit.Hit(tileToExplore.GetAdjacentTile(i));
								// HP above 0 after the hit marks a hit and exactly 0 marks a
								// death; each flag is set once and never cleared.
								if(tileToExplore.GetAdjacentTile(i).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(i)) > 0 && !m_hasHit)
								{
									m_hasHit = true;
								}
								else if (tileToExplore.GetAdjacentTile(i).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(i)) == 0 && !m_hasDied)
								{
									m_hasDied = true;
								}
							}
							if (tileToExplore.GetAdjacentTile(i).UnitGameObject != null)
							{
								tileToExplore.GetAdjacentTile(i).UnitGameObject.SetActive(true);
								if(!m_isOneTileFound)
									m_isOneTileFound = true;
							}
						}	
					}
					if (!tileToExplore.IsExplored)
					{
						tileToExplore.SetTileToExplored();
						tileToExplore.IsExplored = true;
						if (tileToExplore.ContainedUnit != null)
						{
							tileToExplore.ContainedUnit.Hit(tileToExplore);
							if(tileToExplore.ContainedUnit.GetTileHP(tileToExplore) > 0 && !m_hasHit)
							{
								m_hasHit = true;
							}
							else if (tileToExplore.ContainedUnit.GetTileHP(tileToExplore) == 0 && !m_hasDied)
							{
								m_hasDied = true;
							}
						}
						if (tileToExplore.UnitGameObject != null)
						{
							tileToExplore.UnitGameObject.SetActive(true);
							if(!m_isOneTileFound) m_isOneTileFound = true;
						}
					}
					else
					{
						if (tileToExplore.ContainedUnit != null)
						{
							tileToExplore.ContainedUnit.Hit(tileToExplore);
							if(tileToExplore.ContainedUnit.GetTileHP(tileToExplore) > 0 && !m_hasHit)
							{
								m_hasHit = true;
							}
							else if (tileToExplore.ContainedUnit.GetTileHP(tileToExplore) == 0 && !m_hasDied)
							{
								m_hasDied = true;
							}
						}
					}
					if (UnitManager.Instance != null)
					{
						UnitManager.Instance.AddScoutCount(_GetPlayerTurn());
					}
					
					if (m_hasDied)
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellDeath);
					}
					else if (m_hasHit)
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellHit);
					}
					else if (m_isOneTileFound)
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellFound);
					}
					else
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellMiss);
					}
					break;
					
				// The VIR scout covers only the target and its same-row right neighbour (direction
				// 1), and uses Hit2 instead of Hit. The sound follows the same death, hit, found,
				// miss order.
				case QuestManager.RACE.VIR:
					if (tileToExplore.GetAdjacentTile(1).ID != "null")
					{
						m_AnimatedTiles.Add(tileToExplore.GetAdjacentTile(1));
						tileToExplore.GetAdjacentTile(1).BeginAnimation();
						if (!tileToExplore.GetAdjacentTile(1).IsExplored)
						{
							tileToExplore.GetAdjacentTile(1).SetTileToExplored();
							tileToExplore.GetAdjacentTile(1).IsExplored = true;
							if (tileToExplore.GetAdjacentTile(1).ContainedUnit != null)
							{
								tileToExplore.GetAdjacentTile(1).ContainedUnit.Hit2(tileToExplore.GetAdjacentTile(1));
								if(tileToExplore.GetAdjacentTile(1).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(1)) > 0 && !m_hasHit)
								{
									m_hasHit = true;
								}
								else if (tileToExplore.GetAdjacentTile(1).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(1)) == 0 && !m_hasDied)
								{
									m_hasDied = true;
								}
							}
							if (tileToExplore.GetAdjacentTile(1).UnitGameObject != null)
							{
								if(!m_isOneTileFound)
									m_isOneTileFound = true;
							
								tileToExplore.GetAdjacentTile(1).UnitGameObject.SetActive(true);
							}
						}
						else
						{
							if (tileToExplore.GetAdjacentTile(1).ContainedUnit != null)
							{
								tileToExplore.GetAdjacentTile(1).ContainedUnit.Hit2(tileToExplore.GetAdjacentTile(1));
								if(tileToExplore.GetAdjacentTile(1).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(1)) > 0 && !m_hasHit)
								{
									m_hasHit = true;
								}
								else if (tileToExplore.GetAdjacentTile(1).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(1)) == 0 && !m_hasDied)
								{
									m_hasDied = true;
								}
							}
						}	
					}
					
					if (!tileToExplore.IsExplored)
					{
						tileToExplore.SetTileToExplored();
						tileToExplore.IsExplored = true;
						if (tileToExplore.ContainedUnit != null)
						{
							tileToExplore.ContainedUnit.Hit2(tileToExplore);
							if(tileToExplore.ContainedUnit.GetTileHP(tileToExplore) > 0 && !m_hasHit)
							{
								m_hasHit = true;
							}
							else if (tileToExplore.ContainedUnit.GetTileHP(tileToExplore) == 0 && !m_hasDied)
							{
								m_hasDied = true;
							}
						}
						if (tileToExplore.UnitGameObject != null)
						{
							m_isOneTileFound = true;
							tileToExplore.UnitGameObject.SetActive(true);
						}
					}
					else
					{
						if (tileToExplore.ContainedUnit != null)
						{
							tileToExplore.ContainedUnit.Hit2(tileToExplore);
							if(tileToExplore.ContainedUnit.GetTileHP(tileToExplore) > 0 && !m_hasHit)
							{
								m_hasHit = true;
							}
							else if (tileToExplore.ContainedUnit.GetTileHP(tileToExplore) == 0 && !m_hasDied)
							{
								m_hasDied = true;
							}
						}
					}
					if (UnitManager.Instance != null)
					{
						UnitManager.Instance.AddScoutCount(_GetPlayerTurn());
					}
					
					if (m_hasDied)
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellDeath);
					}
					else if (m_hasHit)
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellHit);
					}
					else if (m_isOneTileFound)
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellFound);
					}
					else
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellMiss);
					}
					break;
				// The PAR scout reveals the target even if it was already explored, and removes
				// its unit segment through Kill with the death sound. An empty target plays the
				// miss sound.
				case QuestManager.RACE.PAR:
					tileToExplore.SetTileToExplored();
					tileToExplore.IsExplored = true;
					if (tileToExplore.UnitGameObject != null)
					{
						tileToExplore.UnitGameObject.SetActive(true);
					}
					if (tileToExplore.ContainedUnit != null)
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellDeath);
						tileToExplore.ContainedUnit.Kill(tileToExplore);
					}
					else
					{
						Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellMiss);
					}
					
					// Every race branch counts the scout, whatever it found; a race outside the
					// four cases counts nothing.
					if (UnitManager.Instance != null)
					{
						UnitManager.Instance.AddScoutCount(_GetPlayerTurn());
					}

					break;
				default:
					break;
			}
		}
	}
	
	/// <summary>
	/// Creates the input manager, the animation list and both boards, and must run before
	/// FrameUpdate, ExploreTile or any selection method. For each board it allocates the object
	/// array, creates the tiles, links neighbours, sets the side and then removes map cells, so
	/// removed cells keep their links and read as "null". Player 2's root is moved to x = 55 last.
	/// </summary>
	public void Initialize()
	{
		m_inputManager = new GameObject("InputManagerTutorial").AddComponent<InputManagerTutorial>();
		m_AnimatedTiles = new List<Tile>();
		// Create empty GameObject for organizational purposes
		GameObject board1Holder = new GameObject("Player1Board");
		m_player1BoardRoot = board1Holder.transform;
		m_player1BoardRoot.parent = transform; 
		
		GameObject board2Holder = new GameObject("Player2Board");
		m_player2BoardRoot = board2Holder.transform;
		m_player2BoardRoot.parent = transform; 
		
		// Must exist before _SetBoardUp, which writes each tile object into it by index.
		m_player1BoardObjects = new GameObject[70]; // 7x10 tiles
		m_player1Board = _SetBoardUp(m_player1BoardRoot);
		foreach (Tile t in m_player1Board)
		{
			_SetAdjacentTiles(t,m_player1Board);
			t.SetPlayerSide(1);
		}
        // Runs after linking so that _SetAdjacentTiles could still find every tile by its grid ID.
        _SetBoardShape(m_player1Board);
		
		m_player2BoardObjects = new GameObject[70]; // 7x10 tiles
		m_player2Board = _SetBoardUp(m_player2BoardRoot);
		foreach (Tile t in m_player2Board)
		{
			_SetAdjacentTiles(t,m_player2Board);
			t.SetPlayerSide(2);
		}
        _SetBoardShape(m_player2Board);
		
		m_player2BoardRoot.transform.position = new Vector3(P2_BOARD_X_LOC,P2_BOARD_Y_LOC,P2_BOARD_Z_LOC);
	}
	
	/// <summary>
	/// Clears only the placement counts; the boards, the selection and the sudden-death counter are
	/// kept.
	/// </summary>
	public void Reset()
	{
		m_player1Selection = 0;
		m_player2Selection = 0;
	}
	
	public void DestroyManager()
	{
		m_player1BoardRoot = null;
		m_player2BoardRoot = null;
		
		m_player1BoardObjects = null;
		m_player2BoardObjects = null;
		
		m_inputManager.DestroyManager();

		Destroy(m_player1BoardRoot);
		Destroy(m_player2BoardRoot);
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Sets how each unit-bearing tile looks on both boards: unexplored if not yet explored, seen
	/// while its segment HP is above 0, dead at 0. Explored tiles with a unit object are expected
	/// to have ContainedUnit set.
	/// </summary>
	public void RemoveFogOfWar()
	{
		foreach(Tile tile in m_player1Board)
		{
			if (tile.UnitGameObject != null)
			{
                if (!tile.IsExplored)
                {
                    tile.SetTileUnitToUnexplored();
                }
                else
                {
                    int unitIndex = tile.ContainedUnit.Tiles.IndexOf(tile);
                    if (tile.ContainedUnit.HPList[unitIndex] > 0)
                    {
                        tile.SetTileUnitToSeen();
                    }
                    else
                    {
                        tile.SetTileUnitToDead();
                    }
                }
			}
		}
		
		foreach(Tile tile in m_player2Board)
		{
			if (tile.UnitGameObject != null)
			{
				if (!tile.IsExplored)
				{
					tile.SetTileUnitToUnexplored();
				}
				else
				{
					int unitIndex = tile.ContainedUnit.Tiles.IndexOf(tile);
					if (tile.ContainedUnit.HPList[unitIndex] > 0)
					{
						tile.SetTileUnitToSeen();
					}
					else
					{
						tile.SetTileUnitToDead();
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Applies fog from the current player's view. Their own board shows units as in
	/// RemoveFogOfWar. The opponent's units show seen or dead only where explored; unexplored ones
	/// are set unexplored with their hidden object switched off. In any other turn status, only
	/// sudden death runs.
	/// </summary>
	public void ImplementFogOfWar()
	{
		if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_TURN)
		{
			foreach (Tile tile in m_player1Board)
			{
				if (tile.UnitGameObject != null)
				{
					if (!tile.IsExplored)
					{
						tile.SetTileUnitToUnexplored();
					}
					else
					{
						int unitIndex = tile.ContainedUnit.Tiles.IndexOf(tile);
						if (tile.ContainedUnit.HPList[unitIndex] > 0)
						{
							tile.SetTileUnitToSeen();
						}
						else
						{
							tile.SetTileUnitToDead();
						}
					}
				}
			}
			foreach (Unitbase unit in UnitManager.Instance.Player2Units)
			{
				foreach (Tile tile in unit.Tiles)
				{
					if (tile.IsExplored)
					{
						int unitIndex = tile.ContainedUnit.Tiles.IndexOf(tile);
						if (tile.ContainedUnit.HPList[unitIndex] > 0)
						{
							tile.SetTileUnitToSeen();
						}
						else
						{
							tile.SetTileUnitToDead();
						}
					}
					else
					{
						tile.SetTileUnitToUnexplored();
						if (tile.UnitHiddenGameObject != null)
						{
							tile.UnitHiddenGameObject.SetActive(false);
						}
					}
				}
			}
		}
		else if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_2_TURN)
		{
			foreach (Tile tile in m_player2Board)
			{
				if (tile.UnitGameObject != null)
				{
					if (!tile.IsExplored)
					{
						tile.SetTileUnitToUnexplored();
					}
					else
					{
						int unitIndex = tile.ContainedUnit.Tiles.IndexOf(tile);
						if (tile.ContainedUnit.HPList[unitIndex] > 0)
						{
							tile.SetTileUnitToSeen();
						}
						else
						{
							tile.SetTileUnitToDead();
						}
					}
				}
			}
			foreach (Unitbase unit in UnitManager.Instance.Player1Units)
			{
				foreach (Tile tile in unit.Tiles)
				{
					if (tile.IsExplored)
					{
						int unitIndex = tile.ContainedUnit.Tiles.IndexOf(tile);
						if (tile.ContainedUnit.HPList[unitIndex] > 0)
						{
							tile.SetTileUnitToSeen();
						}
						else
						{
							tile.SetTileUnitToDead();
						}
					}
					else
					{
						tile.SetTileUnitToUnexplored();
						if (tile.UnitHiddenGameObject != null)
						{
							tile.UnitHiddenGameObject.SetActive(false);
						}
					}
				}
			}
		}
		// Sudden death is tried on both boards each time this runs, and each call adds to
		// m_suddenDeathCounter.
		ImplementSuddenDeath(m_player1Board);
		ImplementSuddenDeath(m_player2Board);
	}
	
	public void ImplementSuddenDeath(Tile[] playerboard)
	{
		// IsSuddenDeath reflects only the latest call: it is false once the counter reaches its
		// limit or while either player's attack value is above 4.
		m_isSuddenDeath = false;
		++m_suddenDeathCounter;
		if (m_suddenDeathCounter >= SUDDEN_DEATH_MAX_COUNT)
		{
			return;
		}
		// When both players' attack values are 4 or less, each call tries to reveal one random
		// tile that has no unit object.
		if (UnitManager.Instance.GetP1Attacks <= 4 && UnitManager.Instance.GetP2Attacks <= 4)
		{
			m_isSuddenDeath = true;
			// Range with int arguments excludes the upper bound, so the index is 0 to 69.
			int randomNumber = UnityEngine.Random.Range(0,playerboard.Length);
			
			Tile tile = playerboard[randomNumber];
			
			if (tile != null)
			{
				// Removed, occupied or explored picks retry by recursion. Each retry also
				// increments the counter, so the attempts stop once it reaches
				// SUDDEN_DEATH_MAX_COUNT.
				if (tile.ID == "null")
				{
					ImplementSuddenDeath(playerboard);
				}
				else if(!tile.IsExplored)
				{
					if (tile.UnitGameObject != null)
					{
                        ImplementSuddenDeath(playerboard);
					}
					else
					{
						tile.IsExplored = true;
						tile.SetTileToExplored();
					}
				}
				else // if tile is explored, implement sudden death again
				{
					ImplementSuddenDeath(playerboard);
				}
			}
			else
			{
				ImplementSuddenDeath(playerboard);
			}
		}
	}
	
	/// <summary>
	/// Sets the single tile the tutorial allows firing at; while it is set, ExploreTile rejects
	/// every other tile.
	/// </summary>
	public void AssignTutorialTile(Tile tile)
	{
		m_tutorialTile = tile;
	}
	
	/// <summary>
	/// Turns off the tutorial text advance that ExploreTile makes on each accepted tile.
	/// </summary>
	public void ToggleNext()
	{
		b_isToggled = false;
	}
	
	#endregion
	
	#region PUBLIC ACCESSORS METHODS
	/// <summary>
	/// For testing purposes, need to be made more robust.
	/// </summary>
	/// <param name="tile">Tile.</param>
	public void ExploreTile(Tile tile)
	{
		// Removed tiles are ignored. While a tutorial tile is set, any other tile only has its own
		// highlight and its scout-area highlight cleared.
		if (tile.ID == "null")
		{
			return;
		}
		if (m_tutorialTile != null && m_tutorialTile.ID != tile.ID)
		{
			tile.SetTileToNormal();
			RefreshScoutArea(tile);
			return;
		}
		// Each accepted tile advances the tutorial text, except that state TUTORIAL_5 showing text
		// TUTORIAL_12 jumps straight to text TUTORIAL_13. This runs before the side check, so a
		// click on the player's own board also advances it.
		if (b_isToggled)
		{
            if (Tutorial.Instance.CurrentState == Tutorial.TUTORIAL_STATE.TUTORIAL_5 && 
                Tutorial.Instance.CurrentText == Tutorial.TUTORIAL_STATE.TUTORIAL_12)
            {
                Tutorial.Instance._SetState(Tutorial.TUTORIAL_STATE.TUTORIAL_5);
                Tutorial.Instance._SetText(Tutorial.TUTORIAL_STATE.TUTORIAL_13);
            }
            else
            {
                Tutorial.Instance._NextText();
            }
		}
		
		// Only tiles on the opponent's side are processed, through ProcessAttack with the current
		// player's race. A click on one's own side returns before the move is reported.
		if (GameManagerTutorial.Instance.GetTurnStatus() == GameManagerTutorial.TurnStatus.PLAYER_1_TURN)
		{
			if (tile.PlayerSide == 1)
			{
				return;
			}
			
			m_AnimatedTiles.Add(tile);
			tile.BeginAnimation();
			ProcessAttack(QuestManager.Instance.P1Race, tile);
		}
		else if (GameManagerTutorial.Instance.GetTurnStatus()== GameManagerTutorial.TurnStatus.PLAYER_2_TURN)
		{
			if (tile.PlayerSide == 2)
			{
				return;
			}
			m_AnimatedTiles.Add(tile);
			tile.BeginAnimation();
			ProcessAttack(QuestManager.Instance.P2Race, tile);
		}
        // An ACTION move is reported and the HUD refreshed after every tile processed on the
        // opponent's side, and also when the status is neither player's turn.
        if (GameManagerTutorial.Instance != null)
        {
            GameManagerTutorial.Instance.NotifyMove(GameManagerTutorial.ActiveMove.ACTION);
        }
		HUDManagerTutorial.Instance.UpdateHUD();
	}
	
	/// <summary>
	/// Marks as exploring the unexplored tiles that the current race's scout would cover, using
	/// ProcessAttack's neighbour sets: all six for WBC, 0 to 2 for BAC, 1 only for VIR, and the
	/// target alone for other races. Tiles on the current player's side are ignored.
	/// </summary>
	public void ShowScoutArea(Tile tile)
	{
		if (_GetPlayerTurn() != tile.PlayerSide)
		{
			if (!tile.IsExplored)
			{
				tile.SetTileToExploring();
			}
			// A turn status with no player leaves DEFAULT, which matches no case, so only the
			// target itself is marked.
			QuestManager.RACE playerRace = QuestManager.RACE.DEFAULT;
			if (_GetPlayerTurn() == 1)
				playerRace = QuestManager.Instance.P1Race;
			else if (_GetPlayerTurn() == 2)
				playerRace = QuestManager.Instance.P2Race;
			switch(playerRace)
			{
				case QuestManager.RACE.WBC:
					for (int i=0;i<6;i++)
					{
						if (tile.GetAdjacentTile(i).ID == "null")
						{
							continue;
						}
						// Every direction holds a Tile after Initialize, so the ID test above
						// reads a placeholder rather than null.
						if (tile.GetAdjacentTile(i) != null && !tile.GetAdjacentTile(i).IsExplored)
						{
							tile.GetAdjacentTile(i).SetTileToExploring();
						}	
					}
					break;
					
				case QuestManager.RACE.BAC:
					for (int i=0;i<3;i++)
					{
						if (tile.GetAdjacentTile(i).ID == "null")
						{
							continue;
						}
						if (tile.GetAdjacentTile(i) != null && !tile.GetAdjacentTile(i).IsExplored)
						{
							tile.GetAdjacentTile(i).SetTileToExploring();
						}	
					}
					break;
					
				case QuestManager.RACE.VIR:
					if (tile.GetAdjacentTile(1).ID != "null")
					{
						if (tile.GetAdjacentTile(1) != null && !tile.GetAdjacentTile(1).IsExplored)
						{
							tile.GetAdjacentTile(1).SetTileToExploring();
						}	
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Reverses ShowScoutArea by setting the same unexplored tiles back to normal; explored tiles
	/// keep their state.
	/// </summary>
	public void RefreshScoutArea(Tile tile)
	{
		if (_GetPlayerTurn() != tile.PlayerSide)
		{
			if (!tile.IsExplored)
			{
				tile.SetTileToNormal();
			}
			QuestManager.RACE playerRace = QuestManager.RACE.DEFAULT;
			if (_GetPlayerTurn() == 1)
				playerRace = QuestManager.Instance.P1Race;
			else if (_GetPlayerTurn() == 2)
				playerRace = QuestManager.Instance.P2Race;
			switch(playerRace)
			{
				case QuestManager.RACE.WBC:
					for (int i=0;i<6;i++)
					{
						if (tile.GetAdjacentTile(i).ID == "null")
						{
							continue;
						}
						if (tile.GetAdjacentTile(i) != null && !tile.GetAdjacentTile(i).IsExplored)
						{
							tile.GetAdjacentTile(i).SetTileToNormal();
						}	
					}
					break;
					
				case QuestManager.RACE.BAC:
					for (int i=0;i<3;i++)
					{
						if (tile.GetAdjacentTile(i).ID == "null")
						{
							continue;
						}
						if (tile.GetAdjacentTile(i) != null && !tile.GetAdjacentTile(i).IsExplored)
						{
							tile.GetAdjacentTile(i).SetTileToNormal();
						}	
					}
					break;
					
				case QuestManager.RACE.VIR:
					if (tile.GetAdjacentTile(1).ID != "null")
					{
						if (tile.GetAdjacentTile(1) != null && !tile.GetAdjacentTile(1).IsExplored)
						{
							tile.GetAdjacentTile(1).SetTileToNormal();
						}	
					}
					break;
			}
		}
	}
	
	/// <summary>
	/// Puts an unselected tile into the first empty slot; a fifth tile or one already selected is
	/// ignored. Removed tiles can be selected here, and ConfirmSelectedTiles then stops on them.
	/// </summary>
	public void SelectTile (Tile tile) // Should only be used while in UnitSelectionPhase
	{
		if(!tile.IsSelected)
		{
			if (m_selectedTile1 == null)
			{
				m_selectedTile1 = tile;
				tile.SetTileToSelected();
			}
			else if (m_selectedTile2 == null)
			{
				m_selectedTile2 = tile;
				tile.SetTileToSelected();
			}
			else if (m_selectedTile3 == null)
			{
				m_selectedTile3 = tile;
				tile.SetTileToSelected();
			}
			else if (m_selectedTile4 == null)
			{
				m_selectedTile4 = tile;
				tile.SetTileToSelected();
			}
		}
	}
	
	/// <summary>
	/// Checks player 1's object array first, then player 2's, and returns the Tile at the same
	/// index; returns null when the object is not a board tile.
	/// </summary>
	public Tile GetTileFromGameObject(GameObject tileObject)
	{
		if (_ObjectExistsInArray(m_player1BoardObjects, tileObject))
		{
			return m_player1Board[ System.Array.IndexOf( m_player1BoardObjects, tileObject ) ];
		}
		else if (_ObjectExistsInArray(m_player2BoardObjects, tileObject))
		{
			return m_player2Board[ System.Array.IndexOf( m_player2BoardObjects, tileObject ) ];
		}
		return null;
	}
	
	/// <summary>
	/// Returns the array index of an ID by scanning player 1's board, which uses the same row-major
	/// layout as player 2's. "B3" gives 13, "null" gives -1, and an ID that is not found gives 70,
	/// the board length.
	/// </summary>
	public int GetIndexFromTileID(string ID)
	{
		if (ID == "null")
		{
			return -1;
		}
		int index = 0;
		foreach (Tile tile in m_player1Board)
		{
			if (tile.ID == ID)
			{
				break;
			}
			++index;
		}
		return index;
	}
	
	/// <summary>
	/// Public entry point for the tutorial confirmation path in _ConfirmSelectedTiles.
	/// </summary>
	public void ConfirmTiles()
	{
		_ConfirmSelectedTiles();
	}
	
	#endregion
	
	#region ACCESSORS
	/// <summary>
	/// The index must be 0 to 69 and uses the row * 10 + column layout.
	/// </summary>
	public Tile GetPlayer1Tile(int index)
	{
		return m_player1Board[index];
	}
	
	public Tile GetPlayer2Tile(int index)
	{
		return m_player2Board[index];
	}
	
	public Tile[] Player1Board
	{
		get{return m_player1Board;}
	}
	
	public Tile[] Player2Board
	{
		get{return m_player2Board;}
	}
	
	public bool IsSuddenDeath
	{
		get{return m_isSuddenDeath;}	
	}
	
	/// <summary>
	/// Removes the tile from the animated list; a tile not in the list leaves the list unchanged.
	/// </summary>
	public void StopAnimation(Tile tileToStop)
	{
		m_AnimatedTiles.Remove(tileToStop);
	}
	#endregion
}
