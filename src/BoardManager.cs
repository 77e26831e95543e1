/*
 * Builds two tile boards laid out as offset-row hex grids, one per player, and turns clicks on
 * them into unit placement, attacks, scouts and fog-of-war updates. Initialize instantiates a
 * 7-row by 10-column grid of tile prefabs for each player and links each tile to its six
 * neighbours. It then masks out the tiles the current map leaves unused by renaming them "null"
 * and hiding them, and the other methods read the boards it fills. During setup, SelectTile
 * collects up to four tiles, and a confirm call checks them through UnitManager, spawns visible,
 * hidden and dead prefabs on each tile and registers the unit. During play, ExploreTile sends a
 * click on the opponent's board into ProcessAttack, which explores, hits or kills according to the
 * active move and the acting player's race, while FrameUpdate drives input and the animation of
 * tiles queued during exploring.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoardManager : MonoBehaviour {
	
	private static BoardManager s_boardManager = null;
	/// <summary>
	/// Singleton access for the other managers; it holds whichever BoardManager last ran Awake and
	/// goes back to null when that object is destroyed.
	/// </summary>
	public static BoardManager Instance{ get{ return s_boardManager; } }
	private void Awake() { s_boardManager = this; }
	private void OnDestroy() { s_boardManager = null; }

	/// <summary>
	/// This is used to update input, not all the functions of the BoardManager
	/// </summary>
	public void FrameUpdate(float deltaTime){

		// Input is advanced before tile animation, so a click handled this frame can queue a tile
		// into m_AnimatedTiles that is animated in the same frame.
		m_inputManager.FrameUpdate (deltaTime);

		// m_AnimatedTiles is created in Initialize, so FrameUpdate must not run before Initialize.
		// Tiles enter the list from ExploreTile and scout moves and leave it through
		// StopAnimation.
		if (m_AnimatedTiles.Count > 0) {
			for (int i = 0; i < m_AnimatedTiles.Count; i++) {
				m_AnimatedTiles[i].Animate(deltaTime);
			}		
		}
	}
	#region Constants
		#region General Constants
		//Start of Constants:
		/// <summary>
		/// Alphabet that is used to identify where our tiles go
		/// </summary>
		private const string ALPHABET = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		/// <summary>
		/// Location of the Tiles
		/// </summary>
		private const string TILE_LOC = "Prefabs/Board/NewTile2";
		/// <summary>
		/// Location of the Unit
		/// </summary>
		private const string UNIT_PATH = "Prefabs/Unit/";
		/// <summary>
		/// Suffixes appended to a unit's prefab path and object name for its dead and hidden
		/// variants, for example "Prefabs/Unit/WBC/neutrophil_dead".
		/// </summary>
		private const string UNIT_DEAD_LOC = "_dead";
		private const string UNIT_HIDDEN_LOC = "_hidden";
	
		/// <summary>
		/// White Blood Cell Constants;
		/// </summary>
		private const string WBC_NAME = "WBC";
		/// <summary>
		/// Each *_NAME value must match the text after the underscore in a UnitManager.UNIT_TYPE
		/// name, such as "WBC_NETRO". The matching *_LOC value is both the prefab file name under
		/// the race folder and the name given to the spawned object.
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
		/// Bacteria Constants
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
		/// Virus Constants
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
		/// Parasite Constants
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
		#endregion

		//Tile Constants
		private const float TILE_SIZE = 2.5f;
		/// <summary>
		/// Odd rows are shifted right by half a tile width (2.5 / 2 = 1.25), and rows are spaced
		/// 2.1625 apart in z, so that each tile touches six others.
		/// </summary>
		private const float ROW_X_OFFSET = 1.25f;
		private const float ROW_Z_OFFSET = 2.1625f;

		//Board Centering Constants
		private const float P2_BOARD_X_LOC = 55.0f;
		/// <summary>
		/// Player 2's board root is moved 55 units along x. The widest tile on a board sits at 9 *
		/// 2.5 + 1.25 = 23.75, so the two boards do not overlap.
		/// </summary>
		private const float P2_BOARD_Y_LOC = 0.0f;
		private const float P2_BOARD_Z_LOC = 0.0f;

		//Board dimentions
		private const int RECTANGLE_COLUMNS = 10;
		/// <summary>
		/// Seven rows use the letters A to G and ten columns the digits 0 to 9, which keeps every
		/// real tile ID exactly two characters long. _SetAdjacentTiles relies on that length to
		/// tell real IDs from "null".
		/// </summary>
		private const int RECTANGLE_ROWS = 7;
		private const int SUDDEN_DEATH_MAX_COUNT = 10;
	#endregion

	#region VariablesAndProperties
	//Reference to the inputManager which will handle clicks
	private InputManager m_inputManager;

	//Reference to the GameObjects that will represent our player 
	private Transform m_player1BoardRoot;
	/// <summary>
	/// Parent transforms for each player's tile objects, both placed under this manager's own
	/// transform.
	/// </summary>
	private Transform m_player2BoardRoot;

	//Array of tile objects representing the board we will instantiate
	private Tile[] m_player1Board;
	/// <summary>
	/// Tile[] and GameObject[] are parallel arrays: the tile and its prefab instance for row i and
	/// column j share index i * 10 + j. GetTileFromGameObject depends on that pairing.
	/// </summary>
	private Tile[] m_player2Board;
	private GameObject[] m_player1BoardObjects;
	private GameObject[] m_player2BoardObjects;

	//Tiles that are currently selected
	private Tile m_selectedTile1;
	/// <summary>
	/// Up to four selection slots, filled strictly in order from 1 to 4, so the highest filled slot
	/// gives the selection count.
	/// </summary>
	private Tile m_selectedTile2;
	private Tile m_selectedTile3;
	private Tile m_selectedTile4;

	/// <summary>
	/// Tiles whose Animate is called every frame; a tile can appear more than once if it is
	/// explored repeatedly.
	/// </summary>
	private List<Tile> m_AnimatedTiles;

	//variable to keep track of how many 
	private int m_player1Selection;
	/// <summary>
	/// Number of units each player has placed. Each successful confirm increments it and Reset
	/// zeroes it.
	/// </summary>
	private int m_player2Selection;

	/// <summary>
	/// Tile IDs cut out of the rectangle on the heart map. _SetBoardShape renames them "null" and
	/// deactivates their objects.
	/// </summary>
	private string[] m_heartBoardIDs = {"A0", "A4", "A5", "A9",
										"B4", "B9",
										"C0", "C9",
										"D0", "D8", "D9", 
										"E0", "E1", "E8", "E9", 
										"F0", "F1", "F7", "F8", "F9",
										"G0", "G1", "G2", "G7", "G8", "G9"};

	private string[] m_brainBoardIDs = {"A0", "A9",
										"B9",
										"C4", "C5",
										"D3", "D4", "D5", "D9", 
										"E4", "E5", 
										"F9",
										"G0", "G9"};

	private string[] m_stomachBoardIDs = {"A3", "A4", "A5", "A6",
										"B0", "B1", 
										"C0", 
										"F7", "F8", "F9",
										"G3", "G4", "G5", "G6"};

	/// <summary>
	/// Empty and unread; the THROAT map returns early from _SetBoardShape and keeps the full
	/// rectangle.
	/// </summary>
	private string[] m_throatBoardIDs = {};

	private string[] m_lungsBoardIDs = {"A0", "A3", "A6", "A9",
										"B9",
										"C4", "C5",
										"D4", "D9",
										"E4", "E5",
										"F4", "F9",
										"G0", "G4", "G5", "G9"};

	private bool m_isSuddenDeath;
	private int m_suddenDeathCounter;
	/// <summary>
	/// Pools of board indices not yet drawn for sudden death, filled with 0 to 69 in Initialize.
	/// Each draw removes its index, so an index is never drawn twice.
	/// </summary>
	private  List<int> m_player1AvlblInts = new List<int>();
	private  List<int> m_player2AvlblInts = new List<int>();

	/// <summary>
	/// Holds the last disabled-click sound started here; a new one is started only while this
	/// compares equal to null.
	/// </summary>
	private InGameSoundObject m_clickDisabledSound;

	#endregion

	#region Initialization
	/// <summary>
	/// Build the board
	/// </summary>
	public void Initialize()
	{
		//Create the input manager
		m_inputManager = new GameObject("InputManager").AddComponent<InputManager>();
		
		// Everything below must happen in this order. The root transforms and object arrays are
		// assigned before _SetBoardUp because it writes into the array matching its parent.
		// Adjacency is computed while all 70 IDs are still real, and only then does _SetBoardShape
		// rename the masked ones.
		m_AnimatedTiles = new List<Tile> ();

		//Create the game objects for our players where we will store the board
		GameObject player1Obj = new GameObject("Player1Board");
		m_player1BoardRoot = player1Obj.transform;
		m_player1BoardRoot.parent = transform;
		
		GameObject player2Obj = new GameObject("Player2Board");
		m_player2BoardRoot = player2Obj.transform;
		m_player2BoardRoot.parent = transform;

		//Set up boards
		m_player1BoardObjects = new GameObject[RECTANGLE_COLUMNS * RECTANGLE_ROWS];
		// Neighbours are linked before the map shape is applied, so a tile next to a masked tile
		// still references it. Its ID later reads "null", which is why the code checks neighbour
		// IDs against "null" instead of relying on null references.
		m_player1Board = _SetBoardUp(m_player1BoardRoot);
		foreach(Tile tile in m_player1Board)
		{
			_SetAdjacentTiles(tile, m_player1Board);
			tile.SetPlayerSide(1);
		}
		// Both boards are shaped from the same QuestManager.Map, so they have identical layouts.
		_SetBoardShape(m_player1Board);
		
		m_player2BoardObjects = new GameObject[RECTANGLE_COLUMNS * RECTANGLE_ROWS];
		m_player2Board = _SetBoardUp(m_player2BoardRoot);
		foreach(Tile tile in m_player2Board)
		{
			_SetAdjacentTiles(tile, m_player2Board);
			tile.SetPlayerSide(2);
		}
		_SetBoardShape(m_player2Board);
		
		//Set the postition of the player boards
		m_player2BoardRoot.transform.position = new Vector3(P2_BOARD_X_LOC, P2_BOARD_Y_LOC, P2_BOARD_Z_LOC);

		// Every index, including ones that become masked or occupied later, enters the
		// sudden-death pools; ImplementSuddenDeath skips unusable ones after drawing them.
		for(int i=0; i< m_player1Board.Length; i++){			
			m_player1AvlblInts.Add(i);
		}

		for(int i=0; i< m_player2Board.Length; i++){			
			m_player2AvlblInts.Add(i);
		}

	}

	/// <summary>
	/// Reset the instance of BoardManager.
	/// Basically, resets anything that should be zero at the start of a turn. Such as a round count or number of units placed on the gameboard.
	/// </summary>
	public void Reset()
	{
		// Only the placement counters are cleared; selected tiles, explored state and the
		// sudden-death pools are left as they are.
		m_player1Selection = 0; 
		m_player2Selection = 0;
	}
	#endregion

	#region Clean Up
	/// <summary>
	/// Currently not part of the loop but if we choose that path we should make sure we clean up everything cleared by the manager when restarting game
	/// </summary>
	public void DestroyManager ()
	{
		// Destroying gameObject takes the child board roots with it, since Initialize parented
		// them to this transform. The input manager is a separate GameObject and is shut down
		// through its own DestroyManager.
		m_player1BoardRoot = null;
		m_player2BoardRoot = null;

		m_player1BoardObjects = null;
		m_player2BoardObjects = null;

		m_inputManager.DestroyManager();
		
		Destroy(m_player1BoardRoot);
		Destroy(m_player2BoardRoot);
		Destroy (gameObject);
	}
	#endregion

	#region FogOfWar
	//Function to cancel out FogOfWar, set all types of tile to their explored states
	public void RemoveFogOfWar()
	{
		//Player1Board
		foreach(Tile tileP1 in m_player1Board)
		{
			// Only tiles holding a unit change. Unexplored ones get the unexplored look; explored
			// ones show as seen or dead depending on the HP stored for that tile. HPList is
			// indexed in step with the unit's Tiles list, so IndexOf on Tiles gives the matching
			// HP entry.
			if(tileP1.UnitGameObject != null)
			{
				if(!tileP1.IsExplored)
				{
					tileP1.SetTileUnitToUnexplored();
				}
				else
				{
					int ind = tileP1.ContainedUnit.Tiles.IndexOf(tileP1);
					if(tileP1.ContainedUnit.HPList[ind] > 0)
					{
						tileP1.SetTileUnitToSeen();
					}
					else{
						tileP1.SetTileUnitToDead();
					}
					
				}
			}
		}

		//Player2Board
		foreach(Tile tileP2 in m_player2Board)
		{
			if(tileP2.UnitGameObject != null)
			{
				if(!tileP2.IsExplored)
				{
					tileP2.SetTileUnitToUnexplored();
				}
				else
				{
					int ind = tileP2.ContainedUnit.Tiles.IndexOf(tileP2);
					if(tileP2.ContainedUnit.HPList[ind] > 0)
					{
						tileP2.SetTileUnitToSeen();
					}
					else{
						tileP2.SetTileUnitToDead();
					}
				}
			}
		}
	}

	/// <summary>
	/// This function implements fog of war. Player 1 should not see what tiles Player 2 explores, and vice versa
	/// </summary>
	public void ImplementFogOfWar()
	{
		//Player1Board
		if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN)
		{
			// On player 1's turn, player 1's own board is redrawn with the same explored, seen or
			// dead rules as RemoveFogOfWar.
			foreach(Tile tile in m_player1Board)
			{
				if(tile.UnitGameObject != null)
				{
					if(!tile.IsExplored)
					{
						tile.SetTileUnitToUnexplored();
					}
					else
					{
						int index = tile.ContainedUnit.Tiles.IndexOf(tile);
						if(tile.ContainedUnit.HPList[index] > 0)
						{
							tile.SetTileUnitToSeen();
						}
						else{
							tile.SetTileUnitToDead();
						}
					}
				}
			}
			// Opponent tiles are reached through UnitManager's unit list, not the board array, so
			// only tiles that hold units are touched. Unexplored ones also have their hidden-unit
			// object turned off, so the acting player sees nothing there.
			foreach(Unitbase unit in UnitManager.Instance.Player2Units)
			{
				foreach(Tile tileP2 in unit.Tiles)
				{
					if(tileP2.IsExplored)
					{
						int ind = tileP2.ContainedUnit.Tiles.IndexOf(tileP2);
						if(tileP2.ContainedUnit.HPList[ind] > 0)
						{
							tileP2.SetTileUnitToSeen();
						}
						else{
							tileP2.SetTileUnitToDead();
						}
					}
					else
					{
						// SetTileUnitToUnexplored runs before the hidden object is deactivated, so
						// the hidden object ends up inactive whatever that call does to it.
						tileP2.SetTileUnitToUnexplored();
						if(tileP2.UnitHiddenGameObject != null)
						{
							tileP2.UnitHiddenGameObject.SetActive(false);
						}
					}
				}
			}
		}

		//Player 2 board
		else if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_TURN)
		{
			// Mirror of the player 1 branch with the boards swapped. Any other turn status leaves
			// both boards unchanged but still reaches the sudden-death calls below.
			foreach(Tile tile in m_player2Board)
			{
				if(tile.UnitGameObject != null)
				{
					if(!tile.IsExplored)
					{
						tile.SetTileUnitToUnexplored();
					}
					else
					{
						int index = tile.ContainedUnit.Tiles.IndexOf(tile);
						if(tile.ContainedUnit.HPList[index] > 0)
						{
							tile.SetTileUnitToSeen();
						}
						else{
							tile.SetTileUnitToDead();
						}
					}
				}
			}
			foreach(Unitbase unit in UnitManager.Instance.Player1Units)
			{
				foreach(Tile tileP1 in unit.Tiles)
				{
					if(tileP1.IsExplored)
					{
						int ind = tileP1.ContainedUnit.Tiles.IndexOf(tileP1);
						if(tileP1.ContainedUnit.HPList[ind] > 0)
						{
							tileP1.SetTileUnitToSeen();
						}
						else{
							tileP1.SetTileUnitToDead();
						}
					}
					else
					{
						tileP1.SetTileUnitToUnexplored();
						if(tileP1.UnitHiddenGameObject != null)
						{
							tileP1.UnitHiddenGameObject.SetActive(false);
						}
					}
				}
			}
		}

		// Sudden death runs on both boards after each fog-of-war refresh, so each call can reveal
		// one more random empty tile per board.
		ImplementSuddenDeath(m_player1Board);
		ImplementSuddenDeath(m_player2Board);
	}

	/// <summary>
	/// While both players have made four or fewer attacks, reveals one random tile on the given
	/// board that is real, empty and unexplored. Draws that land on a masked, occupied or already
	/// explored tile recurse to draw again. Each draw removes its index from the pool, so the
	/// recursion ends at the latest when the pool is empty and the index comes back as -1.
	/// </summary>
	public void ImplementSuddenDeath(Tile[] playerboard){
		
		// Example: with 3 attacks for P1 and 4 for P2 the branch runs; once either count reaches 5
		// nothing is revealed and m_isSuddenDeath is not touched.
		if (UnitManager.Instance.GetP1Attacks <= 4 && UnitManager.Instance.GetP2Attacks <= 4) {
			m_isSuddenDeath = true;

			// A negative index means the pool for this board is exhausted or the board is neither
			// player's array.
			int rand_ind = GenerateSuddenDeathIndex(playerboard);
			if(rand_ind<0)
			{
				Debug.Log("rand ind is -1");
				return;
			}

			Tile temptile = playerboard [rand_ind];
			if (temptile != null) {
				// Masked tiles keep their place in the array under the ID "null", so they are
				// drawn like any other index and simply skipped.
				if (temptile.ID == "null") {
					Debug.Log ("null ID "+temptile.TileGameObject.name);
					ImplementSuddenDeath (playerboard);
						return;
				} else if (!temptile.IsExplored) {
					// Tiles with a unit on them are never revealed by sudden death. Their index is
					// already gone from the pool, so they are not drawn again.
					if (temptile.UnitGameObject != null) {
						Debug.Log ("occupied with unit "+temptile.TileGameObject.name);
						ImplementSuddenDeath (playerboard);
							return;
					} else {
						// Both the visual state and the IsExplored flag are set; later fog-of-war
						// passes and attacks read only the flag.
						temptile.SetTileToExplored ();
						temptile.IsExplored = true;
					}
				} else {
					Debug.Log ("explored tile  "+temptile.TileGameObject.name);
					ImplementSuddenDeath (playerboard);
						return;
				}
			} else {
				Debug.Log ("temptile instance is null "+temptile.TileGameObject.name);
				ImplementSuddenDeath (playerboard);
					return;
			}
		}
	}
	/// <summary>
	/// Draws a random entry from the pool that matches the board and removes it. Equals on arrays
	/// compares references, so only the two stored board arrays are recognised.
	/// </summary>
	private int GenerateSuddenDeathIndex(Tile[] playerboard){
		int rand_ind = 0;

		if (playerboard.Equals (m_player1Board)) {
			Debug.Log("board 1 "+m_player1AvlblInts.Count);
			if (m_player1AvlblInts.Count > 0) {				
				// Random.Range with int arguments excludes the upper bound, so the position always
				// falls inside the list. Example: a pool of 12 entries yields a position from 0 to
				// 11, and the value stored there is the board index returned.
				rand_ind =Random.Range(0,(m_player1AvlblInts.Count));
				int val = m_player1AvlblInts[rand_ind];
				Debug.Log ("board 11111111: "+val);
				// Pool values are unique, so removing by value drops exactly the drawn entry.
				m_player1AvlblInts.Remove (val);


				return val;
			} else {
				return -1;
			}
		}else if (playerboard.Equals (m_player2Board)) {
			Debug.Log("board 2 "+m_player2AvlblInts.Count);
			if (m_player2AvlblInts.Count > 0) {				
				rand_ind =Random.Range(0,(m_player2AvlblInts.Count));
				int val = m_player2AvlblInts[rand_ind];
				Debug.Log ("board 2222222222: "+val);
				m_player2AvlblInts.Remove(val);

				return val;
			} else {
				return -1;
			}
		}
		// An array other than the two boards has no pool and yields -1.
		return -1;
	}
	#endregion

	#region GameTurns
	/// <summary>
	/// This is the main function for setting up moves for players.
	/// This function explores a selected tile. This function can be used by either player.
	/// Also handles the scout functionality choice for a selected tile.
	/// </summary>
	/// <param name="tile">Tile.</param>
	public void ExploreTile(Tile tile)
	{
		// Masked and off-board tiles carry the ID "null" and ignore clicks.
		if(tile.ID == "null")
		{
			return;
		}
		
		// A player may only act on the opponent's board; clicking a tile on their own side plays
		// the disabled sound and ends without notifying GameManager or refreshing the HUD.
		if(GameManager.Instance.GetTurnStatus () == GameManager.TurnStatus.PLAYER_1_TURN)
		{
			if(tile.PlayerSide == 1)
			{
				_PlayButtonClickDisabledSound();
				return;
			}
			
			// The clicked tile is queued for animation before the attack is resolved, even if
			// ProcessAttack then rejects the move.
			m_AnimatedTiles.Add(tile);
			tile.BeginAnimation();
			
			ProcessAttack(QuestManager.Instance.P1Race, tile);
		}
		else if(GameManager.Instance.GetTurnStatus () == GameManager.TurnStatus.PLAYER_2_TURN)
		{
			if(tile.PlayerSide == 2)
			{
				_PlayButtonClickDisabledSound();
				return;
			}
			
			m_AnimatedTiles.Add(tile);
			tile.BeginAnimation();
			
			ProcessAttack(QuestManager.Instance.P2Race, tile);
		}

		//Notify the Game Manager, that an action move has been taken 
		if(GameManager.Instance != null)
		{
			// Reached after any attack branch, and also when the turn status is neither player's
			// turn, so GameManager is told of an action even if no attack ran.
			GameManager.Instance.NotifyMove(GameManager.ActiveMove.ACTION);
		}

		HUDManager.Instance.UpdateHUD();
	}

	//Shows where player can scout on tile to explore
	public void ShowScoutArea(Tile tile)
	{	
		// Highlights the area a scout would cover, only on the opponent's board. Unexplored tiles
		// switch to the exploring look; already explored tiles keep theirs.
		if(_GetPlayerTurn()!=tile.PlayerSide)
		{
			if(!tile.IsExplored)
			{
				tile.SetTileToExploring();
			}
	
			// A turn status that maps to player 0 leaves the race at DEFAULT, which matches no
			// case and highlights only the clicked tile.
			QuestManager.RACE actingRace = QuestManager.RACE.DEFAULT; 
			if(_GetPlayerTurn()==1)
			{
				actingRace = QuestManager.Instance.P1Race;
			}
			else if(_GetPlayerTurn()==2)
			{
				actingRace = QuestManager.Instance.P2Race;
			}
			
			switch (actingRace) 
			{
				// Neighbour slots run 0 to 5 around the tile (see _SetAdjacentTiles). WBC covers
				// all six, BAC slots 0 to 2 (the previous-row right, same-row right and next-row
				// right neighbours), and VIR only slot 1, the next column in the same row. These
				// ranges must match the ones ProcessAttack uses for the actual scout.
				case QuestManager.RACE.WBC:
				for(int i=0; i<6; i++)
				{
					//Hide tiles that are off the board
					
					if(tile.GetAdjacentTile(i).ID == "null")
					{
						continue;
					}
					
					if(tile.GetAdjacentTile(i) != null)
					{
						if(!tile.GetAdjacentTile(i).IsExplored)
						{
							tile.GetAdjacentTile(i).SetTileToExploring();
						}
					}
				}
				break;
				case QuestManager.RACE.BAC:
				for(int i=0; i<3; i++)
				{
					//Hide tiles that are off the board
					
					if(tile.GetAdjacentTile(i).ID == "null")
					{
						continue;
					}
					
					//Otherwise it may exists in game so modify
					if(tile.GetAdjacentTile(i) != null)
					{
						if(!tile.GetAdjacentTile(i).IsExplored)
						{
							tile.GetAdjacentTile(i).SetTileToExploring();
						}
					}
				}
				break;
				case QuestManager.RACE.VIR:
				if(tile.GetAdjacentTile(1).ID != "null")
				{
					if(tile.GetAdjacentTile(1) != null)
					{
						if(!tile.GetAdjacentTile(1).IsExplored)
						{
							tile.GetAdjacentTile(1).SetTileToExploring();
						}
					}
				}
				break;
			//Nothing for PAR so no need for default break
			}
		}
	}
	
	//Repeat the process backwards to refresh the area after scouting has been finished
	public void RefreshScoutArea(Tile tile)
	{
		// Undoes ShowScoutArea over the same slots for the same race, returning unexplored tiles
		// to normal. The turn and race must still be the same as when the area was shown, or a
		// different set of tiles is cleared.
		if(_GetPlayerTurn()!=tile.PlayerSide)
		{
			if(!tile.IsExplored)
			{
				tile.SetTileToNormal();
			}
			
			QuestManager.RACE actingRace = QuestManager.RACE.DEFAULT; 
			if(_GetPlayerTurn()==1)
			{
				actingRace = QuestManager.Instance.P1Race;
			}
			else if(_GetPlayerTurn()==2)
			{
				actingRace = QuestManager.Instance.P2Race;
			}
			
			switch (actingRace) 
			{
				case QuestManager.RACE.WBC:
				for(int i=0; i<6; i++)
				{
					//Hide tiles that are off the board
					
					if(tile.GetAdjacentTile(i).ID == "null")
					{
						continue;
					}
					
					//Otherwise it may exists in game so modify
					if(tile.GetAdjacentTile(i) != null)
					{
						if(!tile.GetAdjacentTile(i).IsExplored)
						{
							tile.GetAdjacentTile(i).SetTileToNormal();
						}
					}
				}
				break;
				case QuestManager.RACE.BAC:
				for(int i=0; i<3; i++)
				{
					//Hide tiles that are off the board
					
					if(tile.GetAdjacentTile(i).ID == "null")
					{
						continue;
					}
					
					//Otherwise it may exists in game so modify
					if(tile.GetAdjacentTile(i) != null)
					{
						if(!tile.GetAdjacentTile(i).IsExplored)
						{
							tile.GetAdjacentTile(i).SetTileToNormal();
						}
					}
				}
				break;
				case QuestManager.RACE.VIR:
				if(tile.GetAdjacentTile(1).ID != "null")
				{
					if(tile.GetAdjacentTile(1) != null)
					{
						if(!tile.GetAdjacentTile(1).IsExplored)
						{
							tile.GetAdjacentTile(1).SetTileToNormal();
						}
					}
				}
				break;
				//Nothing for PAR so no need for default break
			}
		}
	}
	#endregion

	#region TileSelection(and unit placement)
	/// <summary>
	/// This is the selected tiles
	/// It adds tiles to the selected tile if the tile isn't already the selected tile
	/// </summary>
	/// <param name="tile">Tile.</param>
	public void SelectTile(Tile tile)
	{
		// A tile already selected is ignored, and once all four slots are full further tiles are
		// ignored without any feedback.
		if(!tile.IsSelected)
		{
			if(m_selectedTile1 == null)
			{
				m_selectedTile1 = tile;
				tile.SetTileToSelected();
			}
			else if(m_selectedTile2 == null)
			{
				m_selectedTile2 = tile;
				tile.SetTileToSelected();
			}
			else if(m_selectedTile3 == null)
			{
				m_selectedTile3 = tile;
				tile.SetTileToSelected();
			}
			else if(m_selectedTile4 == null)
			{
				m_selectedTile4 = tile;
				tile.SetTileToSelected();
			}
		}
	}

	/// <summary>
	/// This is the function to confirm which tiles have been selected in order to place units  -- DEPRECIATED
	/// Despite the depreciation, this function is used to place the units to the tiles, to be able to be used for selection later.
	/// </summary>
	public void ConfirmSelectedTiles(UnitManager.UNIT_TYPE unitType)
	{
		// If any selected tile is a masked "null" tile the whole confirm is abandoned, and the
		// selection is left in place rather than reset.
		if(m_selectedTile1 != null && m_selectedTile1.ID == "null")
		{
			return;
		}
		if(m_selectedTile2 != null && m_selectedTile2.ID == "null")
		{
			return;
		}
		if(m_selectedTile3 != null && m_selectedTile3.ID == "null")
		{
			return;
		}
		if(m_selectedTile4 != null && m_selectedTile4.ID == "null")
		{
			return;
		}

		UnitManager.UNIT_TYPE tempUnit = unitType;

		List<Tile> selectedTiles = new List<Tile>();

		// The count UnitManager reports must equal the number of selected tiles. A count of 5 is
		// treated as 3, so a unit reporting 5 is placed with three selected tiles.
		int correctTileAmount = UnitManager.Instance.TileCount(tempUnit);
		if (correctTileAmount==5) //Temp fix for pyogenes
			correctTileAmount = 3;
		// Example: a unit needing 3 tiles with only two selected falls to the else branch, which
		// clears the selection; with three selected, Confirm3Tile decides whether their
		// arrangement is acceptable.
		if(correctTileAmount == _GetSelectedTileCount())
		{
			//Checkposition doesn't work if you're not at the top left hand of the unit atm
			//May have to shuffle tiles around before sending them to unit
			if(_GetSelectedTileCount() == 4)
			{
				if(UnitManager.Instance.Confirm4Tile(tempUnit, m_selectedTile1, m_selectedTile2, m_selectedTile3, m_selectedTile4))
				{
					selectedTiles.Add(m_selectedTile1);
					selectedTiles.Add(m_selectedTile2);
					selectedTiles.Add(m_selectedTile3);
					selectedTiles.Add(m_selectedTile4);
				}
			}
			else if(_GetSelectedTileCount() == 3)
			{
				if(UnitManager.Instance.Confirm3Tile(tempUnit, m_selectedTile1, m_selectedTile2, m_selectedTile3))
				{	
					selectedTiles.Add(m_selectedTile1);
					selectedTiles.Add(m_selectedTile2);
					selectedTiles.Add(m_selectedTile3);
				}
			}
			else if(_GetSelectedTileCount() == 2)
			{
				if(UnitManager.Instance.Confirm2Tile(tempUnit, m_selectedTile1, m_selectedTile2))
				{
					selectedTiles.Add(m_selectedTile1);
					selectedTiles.Add(m_selectedTile2);
				}
			}
			else if(_GetSelectedTileCount() == 1)
			{
				if(UnitManager.Instance.Confirm1Tile(tempUnit, m_selectedTile1))
				{
					selectedTiles.Add(m_selectedTile1);
				}
			}
			else
			{
				return;
			}

		}
		else
		{
			//Set Tile back to normal
			if(m_selectedTile1 != null)
				m_selectedTile1.SetTileToNormal();
			if(m_selectedTile2 != null)
				m_selectedTile2.SetTileToSelected();
			if(m_selectedTile3 != null)
				m_selectedTile3.SetTileToSelected();
			if(m_selectedTile4 != null)
				m_selectedTile4.SetTileToSelected();
			//Unselect all tiles
			_ResetSelectedTiles();
			return;
		}
		// An empty list here means the UnitManager confirm call rejected the tiles' arrangement.
		if(selectedTiles.Count == 0)
		{
			//Unselect all tiles
			_ResetSelectedTiles();
			return;
		}
		// One root object per placed unit groups the visible, hidden and dead objects of all its
		// tiles and is handed to UnitManager.SpawnUnit.
		GameObject unitGameObjRoot = new GameObject(tempUnit + " Unit Root");

		foreach(Tile tile in selectedTiles)
		{
			// Each tile gets three instances at its own position: the visible unit, a hidden
			// variant and a dead variant. The last two start inactive so the fog-of-war and hit
			// logic can switch them on later.
			GameObject unitGameObj = _SpawnUnitGameObject(tempUnit);
			unitGameObj.transform.position = tile.TileGameObject.transform.position;
			unitGameObj.transform.parent = unitGameObjRoot.transform;

			tile.UnitGameObject = unitGameObj;

			// Only the first tile's visible object is registered with UnitSelectionManagerv2 as
			// the tap target for the whole unit.
			if(selectedTiles.IndexOf(tile) == 0)
			{
				UnitSelectionManagerv2.Instance.SetTapButtonList(unitGameObjRoot , unitGameObj);
			}

			GameObject unitHiddenGameObj = _SpawnHiddenUnitGameObject(tempUnit);
			if(unitHiddenGameObj != null)
			{
				unitHiddenGameObj.transform.position = tile.TileGameObject.transform.position;
				unitHiddenGameObj.transform.parent = unitGameObjRoot.transform;
				
				tile.UnitHiddenGameObject = unitHiddenGameObj;
				tile.UnitHiddenGameObject.SetActive(false);
			}

			GameObject unitDeadGameObj = _SpawnDeadUnitGameObject(tempUnit);
			if(unitDeadGameObj != null)
			{
				unitDeadGameObj.transform.position = tile.TileGameObject.transform.position;
				unitDeadGameObj.transform.parent = unitGameObjRoot.transform;

				tile.UnitDeadGameObject = unitDeadGameObj;
				tile.UnitDeadGameObject.SetActive(false);
			}
		}

		// The selection is cleared only after SpawnUnit, because the tile list passed to it was
		// built from the selection slots.
		UnitManager.Instance.SpawnUnit(tempUnit, selectedTiles, _GetPlayerTurn(), unitGameObjRoot);

		//Unselect all tiles
		_ResetSelectedTiles();

		//Add this turn!
		if(_GetPlayerTurn() == 1)
		{
			m_player1Selection++;
		}
		else if(_GetPlayerTurn() == 2)
		{
			m_player2Selection++;
		}	

		UnitSelectionManagerv2.Instance.UnitSelectedPlaced();
	}

	/// <summary>
	/// This is the function to confirm which tiles have been selected in order to place units  -- NEW CURRENT
	/// Despite the depreciation, this function is used to place the units to the tiles, to be able to be used for selection later.
	/// </summary>
	private void _ConfirmSelectedTiles()
	{
		// Current confirm path, reached through ConfirmTiles. The unit type comes from
		// UnitSelectionManagerv2 rather than a parameter, there is no "null"-tile check, and a
		// rejected arrangement resets the selected tiles to normal before clearing the slots.
		UnitManager.UNIT_TYPE tempUnit = _UnitToPlace();
		
		List<Tile> selectedTiles = new List<Tile>();
		
		// As in ConfirmSelectedTiles, a reported count of 5 is matched against three selected
		// tiles.
		int correctTileAmount = UnitManager.Instance.TileCount(tempUnit);
		bool confirmationResult = false;
		if (correctTileAmount==5) //Pseudo fix for pyogenes since attack has 5 but selection is only 3
			correctTileAmount = 3;
		if(correctTileAmount == _GetSelectedTileCount())
		{
			//Checkposition doesn't work if you're not at the top left hand of the unit atm
			//May have to shuffle tiles around before sending them to unit
			if(_GetSelectedTileCount() == 4)
			{
				if(UnitManager.Instance.Confirm4Tile(tempUnit, m_selectedTile1, m_selectedTile2, m_selectedTile3, m_selectedTile4))
				{
					selectedTiles.Add(m_selectedTile1);
					selectedTiles.Add(m_selectedTile2);
					selectedTiles.Add(m_selectedTile3);
					selectedTiles.Add(m_selectedTile4);

					confirmationResult = true;
				}
			}
			else if(_GetSelectedTileCount() == 3)
			{
				if(UnitManager.Instance.Confirm3Tile(tempUnit, m_selectedTile1, m_selectedTile2, m_selectedTile3))
				{	
					selectedTiles.Add(m_selectedTile1);
					selectedTiles.Add(m_selectedTile2);
					selectedTiles.Add(m_selectedTile3);

					confirmationResult = true;
				}
			}
			else if(_GetSelectedTileCount() == 2)
			{
				if(UnitManager.Instance.Confirm2Tile(tempUnit, m_selectedTile1, m_selectedTile2))
				{
					selectedTiles.Add(m_selectedTile1);
					selectedTiles.Add(m_selectedTile2);
					confirmationResult = true;
				}
			}
			else if(_GetSelectedTileCount() == 1)
			{
				if(UnitManager.Instance.Confirm1Tile(tempUnit, m_selectedTile1))
				{
					selectedTiles.Add(m_selectedTile1);
					confirmationResult = true;
				}
			}
			else
			{
				return;
			}
			
		}
		else
		{
			//Set Tile back to normal
			if(m_selectedTile1 != null)
				m_selectedTile1.SetTileToNormal();
			if(m_selectedTile2 != null)
				m_selectedTile2.SetTileToNormal();
			if(m_selectedTile3 != null)
				m_selectedTile3.SetTileToNormal();
			if(m_selectedTile4 != null)
				m_selectedTile4.SetTileToNormal();
			//Unselect all tiles
			_ResetSelectedTiles();
			return;
		}

		//Should not of pass this point if confirmation result is not true
		if(confirmationResult)
		{
			// confirmationResult is true only when the UnitManager confirm call for the selected
			// count accepted the tiles, so reaching here means selectedTiles holds them in slot
			// order.
			GameObject unitGameObjRoot = new GameObject(tempUnit + " Unit Root");

			//Will not get to this point if check tile sizes doesn't return true
			foreach(Tile tile in selectedTiles)
			{
				GameObject unitGameObj = _SpawnUnitGameObject(tempUnit);
				unitGameObj.transform.position = tile.TileGameObject.transform.position;
				unitGameObj.transform.parent = unitGameObjRoot.transform;
				
				tile.UnitGameObject = unitGameObj;

				if(selectedTiles.IndexOf(tile) == 0)
				{
					UnitSelectionManagerv2.Instance.SetTapButtonList(unitGameObjRoot , unitGameObj);
				}

				GameObject unitHiddenGameObj = _SpawnHiddenUnitGameObject(tempUnit);
				if(unitHiddenGameObj != null)
				{
					unitHiddenGameObj.transform.position = tile.TileGameObject.transform.position;
					unitHiddenGameObj.transform.parent = unitGameObjRoot.transform;
					
					tile.UnitHiddenGameObject = unitHiddenGameObj;
					tile.UnitHiddenGameObject.SetActive(false);
				}

				GameObject unitDeadGameObj = _SpawnDeadUnitGameObject(tempUnit);
				if(unitDeadGameObj != null)
				{
					unitDeadGameObj.transform.position = tile.TileGameObject.transform.position;
					unitDeadGameObj.transform.parent = unitGameObjRoot.transform;
					
					tile.UnitDeadGameObject = unitDeadGameObj;
					tile.UnitDeadGameObject.SetActive(false);
				}
			}

			UnitManager.Instance.SpawnUnit(tempUnit, selectedTiles, _GetPlayerTurn(), unitGameObjRoot);
			
			//Unselect all tiles
			_ResetSelectedTiles();
			
			//Add this turn!
			if(_GetPlayerTurn() == 1)
			{
				m_player1Selection++;
			}
			else if(_GetPlayerTurn() == 2)
			{
				m_player2Selection++;
			}
			UnitSelectionManagerv2.Instance.UnitSelectedPlaced();
		}
		else
		{
			//Incorrect orientation of units is given -- reset the tiles!
			if(m_selectedTile1 != null)
				m_selectedTile1.SetTileToNormal();
			if(m_selectedTile2 != null)
				m_selectedTile2.SetTileToNormal();
			if(m_selectedTile3 != null)
				m_selectedTile3.SetTileToNormal();
			if(m_selectedTile4 != null)
				m_selectedTile4.SetTileToNormal();
			//Unselect all tiles
			_ResetSelectedTiles();
		}
	}

	
	/// <summary>
	/// Both players read the same current selection from UnitSelectionManagerv2; DEFAULT is
	/// returned only when the turn status maps to neither player.
	/// </summary>
	private UnitManager.UNIT_TYPE _UnitToPlace()
	{
		if(_GetPlayerTurn() == 1)
		{
			return UnitSelectionManagerv2.Instance.GetCurFrameUnitSelected();

		}
		else if(_GetPlayerTurn() == 2)
		{
			return UnitSelectionManagerv2.Instance.GetCurFrameUnitSelected();
		}
		return UnitManager.UNIT_TYPE.DEFAULT;
	}

	/// <summary>
	/// This function determines how many tiles have been selected.
	/// We want the max that has been selected
	/// </summary>
	/// <returns>The selected tile count.</returns>
	private int _GetSelectedTileCount()
	{		
		// Slots fill in order and are cleared together, so the highest non-null slot equals the
		// number of selected tiles.
		if(m_selectedTile4 != null)
		{
			return 4;
		}
		else if(m_selectedTile3 != null)
		{
			return 3;
		}
		else if(m_selectedTile2 != null)
		{
			return 2;
		}
		else if(m_selectedTile1 != null)
		{
			return 1;
		}
		return 0;
	}

	/// <summary>
	/// Every filled slot is drawn normal again before being emptied, so no tile keeps the selected
	/// look after a confirm or rejection.
	/// </summary>
	private void _ResetSelectedTiles()
	{
		if(m_selectedTile1 != null)
		{
			m_selectedTile1.SetTileToNormal();
			m_selectedTile1 = null;
		}
		if(m_selectedTile2 != null)
		{
			m_selectedTile2.SetTileToNormal();
			m_selectedTile2 = null;
		}
		if(m_selectedTile3 != null)
		{
			m_selectedTile3.SetTileToNormal();
			m_selectedTile3 = null;
		}
		if(m_selectedTile4 != null)
		{
			m_selectedTile4.SetTileToNormal();
			m_selectedTile4 = null;
		}
	}
	#endregion

	#region UnitGameObjects
	/// <summary>
	/// Spawns the unit game object. DAMN u switch statements
	/// </summary>
	/// <returns>The unit game object.</returns>
	/// <param name="unitType">Unit type.</param>
	private GameObject _SpawnUnitGameObject(UnitManager.UNIT_TYPE unitType)
	{
		// The enum name is split on '_' into a race prefix and a unit name. Example: "WBC_NETRO"
		// gives path "Prefabs/Unit/WBC/neutrophil" and the object name "neutrophil". The prefab is
		// loaded from Resources and instantiated fresh on each call.
		string[] seperatedUnitType = unitType.ToString().Split('_');
		
		string path = UNIT_PATH;
		string unitName = string.Empty;
		switch(seperatedUnitType[0])
		{
		case WBC_NAME:
			path += WBC_PATH;
			if(seperatedUnitType[1] == WBC_NETRO_NAME)
			{
				path += WBC_NETRO_LOC;
				unitName = WBC_NETRO_LOC;
			}
			else if(seperatedUnitType[1] == WBC_MACRO_NAME)
			{
				path += WBC_MACRO_LOC;
				unitName = WBC_MACRO_LOC;
			}
			else if(seperatedUnitType[1] == WBC_BCELL_NAME)
			{
				path += WBC_BCELL_LOC;
				unitName = WBC_BCELL_LOC;
			}
			else if(seperatedUnitType[1] == WBC_TCELL_NAME)
			{
				path += WBC_TCELL_LOC;
				unitName = WBC_TCELL_LOC;
			}
			break;
			
		case BAC_NAME:
			path += BAC_PATH;
			if(seperatedUnitType[1] == BAC_LISTE_NAME)
			{
				path += BAC_LISTE_LOC;
				unitName = BAC_LISTE_LOC;
			}
			else if(seperatedUnitType[1] == BAC_LEGIO_NAME)
			{
				path += BAC_LEGIO_LOC;
				unitName = BAC_LEGIO_LOC;
			}
			else if(seperatedUnitType[1] == BAC_STAUR_NAME)
			{
				path += BAC_STAUR_LOC;
				unitName = BAC_STAUR_LOC;
			}
			else if(seperatedUnitType[1] == BAC_STPYO_NAME)
			{
				path += BAC_STPYO_LOC;
				unitName = BAC_STPYO_LOC;
			}
			break;
			
		case VIR_NAME:
			path += VIR_PATH;
			if(seperatedUnitType[1] == VIR_PARVO_NAME)
			{
				path += VIR_PARVO_LOC;
				unitName = VIR_PARVO_LOC;
			}
			else if(seperatedUnitType[1] == VIR_PICOR_NAME)
			{
				path += VIR_PICOR_LOC;
				unitName = VIR_PICOR_LOC;
			}
			else if(seperatedUnitType[1] == VIR_ROTAV_NAME)
			{
				path += VIR_ROTAV_LOC;
				unitName = VIR_ROTAV_LOC;
			}
			else if(seperatedUnitType[1] == VIR_RUBIV_NAME)
			{
				path += VIR_RUBIV_LOC;
				unitName = VIR_RUBIV_LOC;
			}
			break;
			
		case PAR_NAME:
			path += PAR_PATH;
			if(seperatedUnitType[1] == PAR_AFTRY_NAME)
			{
				path += PAR_AFTRY_LOC;
				unitName = PAR_AFTRY_LOC;
			}
			else if(seperatedUnitType[1] == PAR_AMOEB_NAME)
			{
				path += PAR_AMOEB_LOC;
				unitName = PAR_AMOEB_LOC;
			}
			else if(seperatedUnitType[1] == PAR_PLASM_NAME)
			{
				path += PAR_PLASM_LOC;
				unitName = PAR_PLASM_LOC;
			}
			else if(seperatedUnitType[1] == PAR_TRICH_NAME)
			{	
				path += PAR_TRICH_LOC;
				unitName = PAR_TRICH_LOC;
			}
			break;
		}
		
		//Load the unit prefab with the right unit
		GameObject newUnitPrefab = Instantiate(Resources.Load(path, typeof (GameObject))) as GameObject;
		
		//Set it's name
		newUnitPrefab.name = unitName;
		
		return newUnitPrefab;
	}

	private GameObject _SpawnHiddenUnitGameObject(UnitManager.UNIT_TYPE unitType)
	{
		string[] seperatedUnitType = unitType.ToString().Split('_');
		
		string path = UNIT_PATH;
		string unitName = string.Empty;
		switch(seperatedUnitType[0])
		{
		case WBC_NAME:
			path += WBC_PATH;
			if(seperatedUnitType[1] == WBC_NETRO_NAME)
			{
				path += WBC_NETRO_LOC;
				unitName = WBC_NETRO_LOC;
			}
			else if(seperatedUnitType[1] == WBC_MACRO_NAME)
			{
				path += WBC_MACRO_LOC;
				unitName = WBC_MACRO_LOC;
			}
			else if(seperatedUnitType[1] == WBC_BCELL_NAME)
			{
				path += WBC_BCELL_LOC;
				unitName = WBC_BCELL_LOC;
			}
			else if(seperatedUnitType[1] == WBC_TCELL_NAME)
			{
				path += WBC_TCELL_LOC;
				unitName = WBC_TCELL_LOC;
			}
			break;
			
		case BAC_NAME:
			path += BAC_PATH;
			if(seperatedUnitType[1] == BAC_LISTE_NAME)
			{
				path += BAC_LISTE_LOC;
				unitName = BAC_LISTE_LOC;
			}
			else if(seperatedUnitType[1] == BAC_LEGIO_NAME)
			{
				path += BAC_LEGIO_LOC;
				unitName = BAC_LEGIO_LOC;
			}
			else if(seperatedUnitType[1] == BAC_STAUR_NAME)
			{
				path += BAC_STAUR_LOC;
				unitName = BAC_STAUR_LOC;
			}
			else if(seperatedUnitType[1] == BAC_STPYO_NAME)
			{
				path += BAC_STPYO_LOC;
				unitName = BAC_STPYO_LOC;
			}
			break;
			
		case VIR_NAME:
			path += VIR_PATH;
			if(seperatedUnitType[1] == VIR_PARVO_NAME)
			{
				path += VIR_PARVO_LOC;
				unitName = VIR_PARVO_LOC;
			}
			else if(seperatedUnitType[1] == VIR_PICOR_NAME)
			{
				path += VIR_PICOR_LOC;
				unitName = VIR_PICOR_LOC;
			}
			else if(seperatedUnitType[1] == VIR_ROTAV_NAME)
			{
				path += VIR_ROTAV_LOC;
				unitName = VIR_ROTAV_LOC;
			}
			else if(seperatedUnitType[1] == VIR_RUBIV_NAME)
			{
				path += VIR_RUBIV_LOC;
				unitName = VIR_RUBIV_LOC;
			}
			break;
			
		case PAR_NAME:
			path += PAR_PATH;
			if(seperatedUnitType[1] == PAR_AFTRY_NAME)
			{
				path += PAR_AFTRY_LOC;
				unitName = PAR_AFTRY_LOC;
			}
			else if(seperatedUnitType[1] == PAR_AMOEB_NAME)
			{
				path += PAR_AMOEB_LOC;
				unitName = PAR_AMOEB_LOC;
			}
			else if(seperatedUnitType[1] == PAR_PLASM_NAME)
			{
				path += PAR_PLASM_LOC;
				unitName = PAR_PLASM_LOC;
			}
			else if(seperatedUnitType[1] == PAR_TRICH_NAME)
			{	
				path += PAR_TRICH_LOC;
				unitName = PAR_TRICH_LOC;
			}
			break;
		}
		
		//Same as above
		path += UNIT_HIDDEN_LOC;
		unitName += UNIT_HIDDEN_LOC;
		GameObject newUnitPrefab = Instantiate(Resources.Load(path, typeof (GameObject))) as GameObject;
		newUnitPrefab.name = unitName;
		
		return newUnitPrefab;
	}

	private GameObject _SpawnDeadUnitGameObject(UnitManager.UNIT_TYPE unitType)
	{
		string[] seperatedUnitType = unitType.ToString().Split('_');
		
		string path = UNIT_PATH;
		string unitName = string.Empty;
		switch(seperatedUnitType[0])
		{
		case WBC_NAME:
			path += WBC_PATH;
			if(seperatedUnitType[1] == WBC_NETRO_NAME)
			{
				path += WBC_NETRO_LOC;
				unitName = WBC_NETRO_LOC;
			}
			else if(seperatedUnitType[1] == WBC_MACRO_NAME)
			{
				path += WBC_MACRO_LOC;
				unitName = WBC_MACRO_LOC;
			}
			else if(seperatedUnitType[1] == WBC_BCELL_NAME)
			{
				path += WBC_BCELL_LOC;
				unitName = WBC_BCELL_LOC;
			}
			else if(seperatedUnitType[1] == WBC_TCELL_NAME)
			{
				path += WBC_TCELL_LOC;
				unitName = WBC_TCELL_LOC;
			}
			break;
			
		case BAC_NAME:
			path += BAC_PATH;
			if(seperatedUnitType[1] == BAC_LISTE_NAME)
			{
				path += BAC_LISTE_LOC;
				unitName = BAC_LISTE_LOC;
			}
			else if(seperatedUnitType[1] == BAC_LEGIO_NAME)
			{
				path += BAC_LEGIO_LOC;
				unitName = BAC_LEGIO_LOC;
			}
			else if(seperatedUnitType[1] == BAC_STAUR_NAME)
			{
				path += BAC_STAUR_LOC;
				unitName = BAC_STAUR_LOC;
			}
			else if(seperatedUnitType[1] == BAC_STPYO_NAME)
			{
				path += BAC_STPYO_LOC;
				unitName = BAC_STPYO_LOC;
			}
			break;
			
		case VIR_NAME:
			path += VIR_PATH;
			if(seperatedUnitType[1] == VIR_PARVO_NAME)
			{
				path += VIR_PARVO_LOC;
				unitName = VIR_PARVO_LOC;
			}
			else if(seperatedUnitType[1] == VIR_PICOR_NAME)
			{
				path += VIR_PICOR_LOC;
				unitName = VIR_PICOR_LOC;
			}
			else if(seperatedUnitType[1] == VIR_ROTAV_NAME)
			{
				path += VIR_ROTAV_LOC;
				unitName = VIR_ROTAV_LOC;
			}
			else if(seperatedUnitType[1] == VIR_RUBIV_NAME)
			{
				path += VIR_RUBIV_LOC;
				unitName = VIR_RUBIV_LOC;
			}
			break;
			
		case PAR_NAME:
			path += PAR_PATH;
			if(seperatedUnitType[1] == PAR_AFTRY_NAME)
			{
				path += PAR_AFTRY_LOC;
				unitName = PAR_AFTRY_LOC;
			}
			else if(seperatedUnitType[1] == PAR_AMOEB_NAME)
			{
				path += PAR_AMOEB_LOC;
				unitName = PAR_AMOEB_LOC;
			}
			else if(seperatedUnitType[1] == PAR_PLASM_NAME)
			{
				path += PAR_PLASM_LOC;
				unitName = PAR_PLASM_LOC;
			}
			else if(seperatedUnitType[1] == PAR_TRICH_NAME)
			{	
				path += PAR_TRICH_LOC;
				unitName = PAR_TRICH_LOC;
			}
			break;
		}
		// Same lookup again with the "_dead" suffix, for example "Prefabs/Unit/PAR/amoeba_dead".
		path += UNIT_DEAD_LOC;
		unitName += UNIT_DEAD_LOC;

		//Same as above
		GameObject newUnitPrefab = Instantiate(Resources.Load(path, typeof (GameObject))) as GameObject;
		newUnitPrefab.name = unitName;
		
		return newUnitPrefab;
	}
	#endregion	
	#region Board Set Up Functions
	/// <summary>
	/// This function creates our board
	/// </summary>
	/// <returns>The board.</returns>
	/// <param name="parentObj">Parent object.</param>
	private Tile[] _SetBoardUp(Transform parentObj)
	{
		// Creates 70 tiles with IDs made from the row letter and column digit ("A0" to "G9") and
		// stores them row by row.
		Tile[] board = new Tile[RECTANGLE_COLUMNS * RECTANGLE_ROWS];
		
		GameObject tilePrefab = Resources.Load(TILE_LOC, typeof (GameObject)) as GameObject;

		for(int i=0; i < RECTANGLE_ROWS; i++)
		{
			for(int j=0; j < RECTANGLE_COLUMNS; j++)
			{
				//Logically assign locations
				string id = ALPHABET[i].ToString() + j;
				Tile newTile = new Tile(id);

				//Create Visual Representation on the board
				GameObject newTileObj = Instantiate(tilePrefab) as GameObject;
				// Example: row B (i = 1), column 3 sits at x = 3 * 2.5 + 1.25 = 8.75 and z =
				// -2.1625, and is stored at index 1 * 10 + 3 = 13.
				float xPos = j * TILE_SIZE;
				float zPos = i * -ROW_Z_OFFSET;
				if( i%2 == 1)
				{
					xPos += ROW_X_OFFSET;
				}
				newTileObj.transform.position = new Vector3(xPos , 0, zPos);
				newTileObj.name = id;
				newTile.TileGameObject = newTileObj;
				newTileObj.transform.parent = parentObj;

				// The object goes into the array for player 1 only when parentObj is player 1's
				// root; any other parent writes into player 2's array. Both arrays must exist
				// before this call.
				int index = (i*RECTANGLE_COLUMNS) + j;
				if(parentObj == m_player1BoardRoot)
				{
					m_player1BoardObjects[index] = newTileObj;
				}
				else
				{
					m_player2BoardObjects[index] = newTileObj;
				}

				board[index] = newTile;
			}
		}
		
		return board;
	}
	
	/// <summary>
	/// Links a tile to its six neighbours. Slots 0, 1 and 2 are the previous-row, same-row and
	/// next-row neighbours on the higher-column side, and 3, 4 and 5 the next-row, same-row and
	/// previous-row neighbours on the lower-column side. Because odd rows are shifted right, the
	/// diagonal column depends on row parity. Off-board directions get a fresh Tile("null"). IDs
	/// longer than two characters, such as "null", are skipped.
	/// </summary>
	private void _SetAdjacentTiles(Tile tile, Tile[] playerBoard)
	{		
		//Don't calculate adjacent tiles of the "null" type
		if(tile.ID.Length > 2) // So this only applies to null tiles
			return;

		string rowLetter = tile.ID.Substring(0,1);
		int originalRowIndex = 0;
		// Parsing everything after the row letter as the column assumes real IDs, so this must run
		// before _SetBoardShape renames tiles.
		int currentColumn = int.Parse(tile.ID.Substring(1));

		int rowBeforeIndex = 0;
		int rowAfterIndex = 0;
		
		//Find the row of the tile we are currently trying to configure
		for(int i=0; i< RECTANGLE_ROWS; i++)
		{
			if(ALPHABET[i].ToString() == rowLetter)
			{
				originalRowIndex = i;
				rowBeforeIndex = i-1;
				rowAfterIndex = i+1;
				break;
			}
		}
		
		//Find the columns of the tile we are current trying to configure theoretically we edge columns won't support adjacency if untouched
		int colFrontIndex = 0;
		int colBackIndex = 0;
		for(int i=0; i< RECTANGLE_COLUMNS; i++)
		{
			if( i == currentColumn )
			{
				colFrontIndex = i-1;
				colBackIndex = i+1;
			}
		}
		
		string id = string.Empty;

		for(int i =0; i < 6; i++)
		{
			Tile temp = new Tile("null");
			
			switch(i)
			{
				//Top Left Tile
				case 0:
				// Example: for B3 (odd row) the slots resolve to A4, B4, C4, C3, B2 and A3. For C0
				// (even row) they resolve to B0, C1 and D0, and slots 3 to 5 all need column -1
				// and become "null" placeholders.
				if(rowBeforeIndex < 0)
				{
					tile.SetAdjacentTiles(i, temp);
				}
				else
				{
					id = ALPHABET[rowBeforeIndex].ToString();
					if(originalRowIndex%2 == 1)
					{
						if(colBackIndex >= RECTANGLE_COLUMNS)
						{
							tile.SetAdjacentTiles(i, temp);
						}
						else
						{
							id += colBackIndex.ToString();
							tile.SetAdjacentTiles(i, _GetPlayerTile(id, playerBoard));
						}
					}
					else
					{
						id += currentColumn.ToString();
						tile.SetAdjacentTiles(i, _GetPlayerTile(id, playerBoard));
					}
				}
				break;
				
				//Top Right Tile
				case 1:
				// Same-row neighbour in the next column; column 9 has none.
				if(colBackIndex >= RECTANGLE_COLUMNS)
				{
					tile.SetAdjacentTiles(i, temp);
				}
				else
				{
					id = ALPHABET[originalRowIndex].ToString() + colBackIndex.ToString();
					tile.SetAdjacentTiles(i, _GetPlayerTile(id, playerBoard));
				}
				break;
				
				//Right Tile
				case 2:
				// Next-row neighbour on the higher-column side: the same column from an even row,
				// the next column from an odd row.
				if(rowAfterIndex >= RECTANGLE_ROWS)
				{
					tile.SetAdjacentTiles(i, temp);
				}
				else
				{
					id = ALPHABET[rowAfterIndex].ToString();
					if(originalRowIndex%2 == 1)
					{
						if(colBackIndex >= RECTANGLE_COLUMNS)
						{
							tile.SetAdjacentTiles(i, temp);
						}
						else
						{
							id += colBackIndex.ToString();
							tile.SetAdjacentTiles(i, _GetPlayerTile(id, playerBoard));
						}
					}
					else
					{
						id += currentColumn.ToString();
						tile.SetAdjacentTiles(i, _GetPlayerTile(id, playerBoard));
					}
				}				
				break;
				
				//Bottom Right Tile
				case 3:
				// Next-row neighbour on the lower-column side: the same column from an odd row,
				// the previous column from an even row.
				if(rowAfterIndex >= RECTANGLE_ROWS)
				{
					tile.SetAdjacentTiles(i, temp);
				}
				else
				{
					id = ALPHABET[rowAfterIndex].ToString();
					if(originalRowIndex%2 == 1)
					{
						id += currentColumn.ToString();
						tile.SetAdjacentTiles(i, _GetPlayerTile(id, playerBoard));
					}
					else
					{
						if(colFrontIndex < 0)
						{
							tile.SetAdjacentTiles(i, temp);
						}
						else
						{
							id += colFrontIndex.ToString();
							tile.SetAdjacentTiles(i, _GetPlayerTile(id, playerBoard));
						}
					}
				}
				break;
				
				//Bottom Left Tile
				case 4:
				// Same-row neighbour in the previous column; column 0 has none.
				if(colFrontIndex < 0)
				{
					tile.SetAdjacentTiles(i, temp);
				}
				else
				{
					id = ALPHABET[originalRowIndex].ToString() + colFrontIndex.ToString();
					tile.SetAdjacentTiles(i, _GetPlayerTile(id, playerBoard));
				}
				break;
				
				//Left Tile
				case 5:
				// Previous-row neighbour on the lower-column side, chosen by the same row-parity
				// rule as slot 3.
				if(rowBeforeIndex < 0)
				{
					tile.SetAdjacentTiles(i, temp);
				}
				else
				{
					id = ALPHABET[rowBeforeIndex].ToString();
					if(originalRowIndex%2 == 1)
					{
						id += currentColumn.ToString();
						tile.SetAdjacentTiles(i, _GetPlayerTile(id, playerBoard));
					}
					else
					{
						if(colFrontIndex < 0)
						{
							tile.SetAdjacentTiles(i, temp);
						}
						else
						{
							id += colFrontIndex.ToString();
							tile.SetAdjacentTiles(i, _GetPlayerTile(id, playerBoard));
						}
					}
				}
				break;
				default:
				break;
				
			}
		}	
	}
	
	private void _SetBoardShape(Tile[] tileBoard)
	{
		//Consider switch case here if we add more stuffs
		switch(QuestManager.Instance.Map)
		{
		// Each listed ID is renamed "null" and its tile object deactivated. The Tile stays in the
		// array at its index, so board indices and the object arrays stay aligned.
		case QuestManager.MAP.HEART:
			foreach(Tile tile in tileBoard)
			{
				foreach(string ID in m_heartBoardIDs)
				{
					if(tile.ID == ID)
					{
						tile.ResetTileID("null");
						tile.TileGameObject.SetActive(false);
						break;
					}
				}
			}
			break;
		case QuestManager.MAP.BRAIN:
			foreach(Tile tile in tileBoard)
			{
				foreach(string ID in m_brainBoardIDs)
				{
					if(tile.ID == ID)
					{
						tile.ResetTileID("null");
						tile.TileGameObject.SetActive(false);
						break;
					}
				}
			}
			break;
		case QuestManager.MAP.STOMACH:
			foreach(Tile tile in tileBoard)
			{
				foreach(string ID in m_stomachBoardIDs)
				{
					if(tile.ID == ID)
					{
						tile.ResetTileID("null");
						tile.TileGameObject.SetActive(false);
						break;
					}
				}
			}
			break;
		case QuestManager.MAP.THROAT:
			return;
		case QuestManager.MAP.LUNGS:
			foreach(Tile tile in tileBoard)
			{
				foreach(string ID in m_lungsBoardIDs)
				{
					if(tile.ID == ID)
					{
						tile.ResetTileID("null");
						tile.TileGameObject.SetActive(false);
						break;
					}
				}
			}
			break;
		default:
			return;
		}
	}
		
	/// <summary>
	/// Linear search by ID; returns null when no tile matches, including for IDs already renamed
	/// "null".
	/// </summary>
	private Tile _GetPlayerTile(string tileID, Tile[] playerBoard)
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
	/// Do an iteration to see if tile obj exists in array;
	/// </summary>
	/// <returns><c>true</c>, if object exists in array was objected, <c>false</c> otherwise.</returns>
	/// <param name="array">Array.</param>
	/// <param name="gameobj">Gameobj.</param>
	private bool _ObjectExistsInArray(GameObject[] array, GameObject gameobj)
	{
		// Uses UnityEngine.Object equality, so an array slot holding a destroyed object also
		// matches a null argument.
		foreach(GameObject obj in array)
		{
			if(obj == gameobj)
			{
				return true;
			}
		}
		
		return false;
	}
	#endregion
	/// <summary>
	/// Return what player should be making a move or currently making a move
	/// </summary>
	/// <returns>The player turn.</returns>
	private int _GetPlayerTurn()
	{
		// DEFAULT and player 1 setup count as player 1; PLAYER_2_CHOOSING counts as player 2 along
		// with player 2's setup and turn.
		if(GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.DEFAULT ||
		   GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_SET_UP ||
		   GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN)
		{
			return 1;
		}
		else if(GameManager.Instance.GetTurnStatus () == GameManager.TurnStatus.PLAYER_2_CHOOSING || //Temp fix to have AI go attack
		        GameManager.Instance.GetTurnStatus () == GameManager.TurnStatus.PLAYER_2_SET_UP ||
		        GameManager.Instance.GetTurnStatus () == GameManager.TurnStatus.PLAYER_2_TURN)
		{
			return 2;
		}

		// Any other status yields 0, which matches neither player's branches in the callers.
		return 0;
	}
	
	/// <summary>
	/// Given the type attack, will determine the type of race so it can calculate damage accordingly
	/// </summary>
	/// <param name="playerRace">Player race.</param>
	/// <param name="tileToExplore">Tile to explore.</param>
	private void ProcessAttack(QuestManager.RACE playerRace, Tile tileToExplore)
	{
		//If player is making a regular attack i.e.not within scout range
		if(GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.ACTION)
		{
			// ACTION move: one attack against a single tile, refused with the disabled sound when
			// the player has no attacks left.
			if(!UnitManager.Instance.HasAttacksLeft(_GetPlayerTurn()))
			{
				_PlayButtonClickDisabledSound();
				return;
			}

			if(!tileToExplore.IsExplored)
			{		
				tileToExplore.SetTileToExplored();
				tileToExplore.IsExplored = true;
				if(tileToExplore.UnitGameObject != null){
					tileToExplore.UnitGameObject.SetActive(true);
				}

				if(tileToExplore.ContainedUnit != null)
				{					
					// Because && binds tighter than ||, this is true on any player 2 turn but on a
					// player 1 turn only once TurnCount exceeds 1. On player 1's first turn a unit
					// found here is only revealed, with the found sound below. HP is read before
					// Hit, so a tile at 1 HP plays the death sound.
					if(GameManager.Instance.TurnCount> 1 && GameManager.Instance.GetTurnStatus() ==GameManager.TurnStatus.PLAYER_1_TURN || GameManager.Instance.GetTurnStatus() ==GameManager.TurnStatus.PLAYER_2_TURN) {
						if(tileToExplore.ContainedUnit.GetTileHP(tileToExplore)==1){
							Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellDeath, 0);
						} else{
							Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellHit, 0);
						}
						tileToExplore.ContainedUnit.Hit(tileToExplore);
					}

					if(GameManager.Instance.TurnCount <= 1 && GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN) { 	
						Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellFound, 0f);
					}
				}else{
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellMiss, 0);
				}
		
				//Increment Attack Count
				if(UnitManager.Instance != null)
				{			
					// Any newly explored tile uses up an attack, whether it held a unit or not.
					UnitManager.Instance.AddAttackCount(_GetPlayerTurn());
				}
			}
			else if(tileToExplore.ContainedUnit != null)
			{
				// Re-attacking an explored tile hits again only while that tile's HP is above
				// zero, and only then spends an attack. A dead tile plays the disabled sound. When
				// the turn condition above is false, nothing happens and no attack is spent.
				if (GameManager.Instance.TurnCount > 1 && GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN || GameManager.Instance.GetTurnStatus() ==GameManager.TurnStatus.PLAYER_2_TURN) {
					int index = tileToExplore.ContainedUnit.Tiles.IndexOf(tileToExplore);
					if(tileToExplore.ContainedUnit.HPList[index] > 0){				
						if(tileToExplore.ContainedUnit.GetTileHP(tileToExplore)==1){
							Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellDeath, 0);
						} else{
							Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellHit, 0);
						}
					
						tileToExplore.ContainedUnit.Hit(tileToExplore);
					
						if(UnitManager.Instance != null) {		
							UnitManager.Instance.AddAttackCount(_GetPlayerTurn());
						}
					} else {
						_PlayButtonClickDisabledSound();
					}

				}
			}
			else
			{
				_PlayButtonClickDisabledSound();
			}
		}
		
		//If player is taking on a scout move, AKA exploring in addition to the radius of attack
		else if(GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.SPECIAL)
		{
			// SPECIAL move: a scout centred on the tile. Without scouts left, or on a null or
			// masked tile, it returns without sound or scout count.
			if(!UnitManager.Instance.HasScoutsLeft(_GetPlayerTurn()))
			{
				return;
			}

			if(tileToExplore == null)
			{
				return;
			}

			if(tileToExplore.ID == "null")
			{
				return;
			}

			bool isFoundAny = false;
			bool isHitAny = false;
			bool isKilledAny = false;

			// Races scout differently. WBC reveals all six neighbours and the tile without damage.
			// BAC and VIR explore their areas and hit each unit tile in them, including explored
			// ones. PAR explores only the clicked tile and kills the unit part there.
			switch (playerRace) {
				case QuestManager.RACE.WBC:
				for(int i=0; i<6; i++){
					//If adjacent tiles are null then it's an off beat tile so just skip it
					if(tileToExplore.GetAdjacentTile(i).ID == "null")
					{
						continue;
					}

					// Each real neighbour is queued for animation even if already explored; the
					// centre tile was already queued by ExploreTile.
					m_AnimatedTiles.Add(tileToExplore.GetAdjacentTile(i));
					tileToExplore.GetAdjacentTile(i).BeginAnimation();
					
					if(!tileToExplore.GetAdjacentTile(i).IsExplored)
					{
						tileToExplore.GetAdjacentTile(i).SetTileToExplored();
						tileToExplore.GetAdjacentTile(i).IsExplored = true;
						if(tileToExplore.GetAdjacentTile(i).UnitGameObject != null){
							tileToExplore.GetAdjacentTile(i).UnitGameObject.SetActive(true);
							if(!isFoundAny){
								isFoundAny = true;
							}
						}
					}
				}
				//Then explore self as well
				if(!tileToExplore.IsExplored)
				{
					tileToExplore.SetTileToExplored();
					tileToExplore.IsExplored = true;

					if(tileToExplore.UnitGameObject != null){
						tileToExplore.UnitGameObject.SetActive(true);
					}
				}
				
				//Increment Scout Count
				if(UnitManager.Instance != null)
				{		
					UnitManager.Instance.AddScoutCount(_GetPlayerTurn());
				}	
				// WBC only reveals, so it chooses just between found and miss sounds.
				if(isFoundAny){
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellFound, 0);
				} else {
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellMiss, 0);
				}
				break;
				
				// BAC calls Hit on units in slots 0 to 2 and on the centre whether or not the tile
				// was explored before, and then reads the remaining HP to choose the sound.
				case QuestManager.RACE.BAC:
				for(int i=0; i<3; i++)
				{	//If adjacent tiles are null then it's an off beat tile so just skip it
					if(tileToExplore.GetAdjacentTile(i).ID == "null")
					{
						continue;
					}
					
					m_AnimatedTiles.Add(tileToExplore.GetAdjacentTile(i));
					tileToExplore.GetAdjacentTile(i).BeginAnimation();
					
					if(!tileToExplore.GetAdjacentTile(i).IsExplored)
					{			
						tileToExplore.GetAdjacentTile(i).SetTileToExplored();
						tileToExplore.GetAdjacentTile(i).IsExplored = true;
						
						if(tileToExplore.GetAdjacentTile(i).ContainedUnit != null)
						{
							tileToExplore.GetAdjacentTile(i).ContainedUnit.Hit(tileToExplore.GetAdjacentTile(i));

							if(tileToExplore.GetAdjacentTile(i).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(i)) > 0 && !isHitAny){
								isHitAny = true;
							} else if (tileToExplore.GetAdjacentTile(i).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(i)) == 0 && !isKilledAny){
								isKilledAny = true;
							}
						}
						
						if(tileToExplore.GetAdjacentTile(i).UnitGameObject != null){
							tileToExplore.GetAdjacentTile(i).UnitGameObject.SetActive(true);
							if(!isFoundAny){
								isFoundAny = true;
							}
						}
						
					}else if(tileToExplore.GetAdjacentTile(i).ContainedUnit != null)
					{						
						tileToExplore.GetAdjacentTile(i).ContainedUnit.Hit(tileToExplore.GetAdjacentTile(i));

						if(tileToExplore.GetAdjacentTile(i).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(i)) > 0 && !isHitAny){
							isHitAny = true;
						} else if (tileToExplore.GetAdjacentTile(i).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(i)) == 0 && !isKilledAny){
							isKilledAny = true;
						}
					}
				}
				//Then explore self
				if(!tileToExplore.IsExplored)
				{
					tileToExplore.SetTileToExplored();
					tileToExplore.IsExplored = true;
					if(tileToExplore.ContainedUnit != null)
					{
					tileToExplore.ContainedUnit.Hit(tileToExplore);

					if(tileToExplore.ContainedUnit.GetTileHP(tileToExplore) > 0 && !isHitAny){
						isHitAny = true;
					} else if (tileToExplore.ContainedUnit.GetTileHP(tileToExplore) == 0 && !isKilledAny){
						isKilledAny = true;
					}
					}
					if(tileToExplore.UnitGameObject != null){
						tileToExplore.UnitGameObject.SetActive(true);
						if(!isFoundAny){
							isFoundAny = true;
						}
					}
				}else if(tileToExplore.ContainedUnit != null)
				{
					tileToExplore.ContainedUnit.Hit(tileToExplore);

					if(tileToExplore.ContainedUnit.GetTileHP(tileToExplore) > 0 && !isHitAny){
						isHitAny = true;
					} else if (tileToExplore.ContainedUnit.GetTileHP(tileToExplore) == 0 && !isKilledAny){
						isKilledAny = true;
					}
				}
				
				//Increment Scout Count
				if(UnitManager.Instance != null)
				{			
					UnitManager.Instance.AddScoutCount(_GetPlayerTurn());
				}
				// One sound per scout, by priority: death if any tile reached 0 HP, else hit if
				// any unit tile still has HP, else found if a unit object was revealed, else miss.
				if(isKilledAny){
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellDeath, 0);
				}else if(isHitAny){
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellHit, 0);
				}else if(isFoundAny){
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellFound, 0);
				}else if(!isKilledAny && !isHitAny){
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellMiss, 0f);
				}
				break;
				
				case QuestManager.RACE.VIR:
				if(tileToExplore.GetAdjacentTile(1).ID != "null")
				{
					m_AnimatedTiles.Add(tileToExplore.GetAdjacentTile(1));
					tileToExplore.GetAdjacentTile(1).BeginAnimation();
					
					if(!tileToExplore.GetAdjacentTile(1).IsExplored)
					{						
						tileToExplore.GetAdjacentTile(1).SetTileToExplored();
						tileToExplore.GetAdjacentTile(1).IsExplored = true;
						
						if(tileToExplore.GetAdjacentTile(1).ContainedUnit != null)
						{
							// VIR uses Hit2 instead of Hit on slot 1 and on the centre tile; the
							// damage rules are in the unit's own code.
							tileToExplore.GetAdjacentTile(1).ContainedUnit.Hit2(tileToExplore.GetAdjacentTile(1));

							if(tileToExplore.GetAdjacentTile(1).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(1)) > 0 && !isHitAny){
								isHitAny = true;
							} else if (tileToExplore.GetAdjacentTile(1).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(1)) == 0 && !isKilledAny){
								isKilledAny = true;
							}
						}
						
						if(tileToExplore.GetAdjacentTile(1).UnitGameObject != null)
						{
							if(!isFoundAny){
								isFoundAny = true;
							}
							tileToExplore.GetAdjacentTile(1).UnitGameObject.SetActive(true);
						}
						
					}else if(tileToExplore.GetAdjacentTile(1).ContainedUnit != null)
					{
						tileToExplore.GetAdjacentTile(1).ContainedUnit.Hit2(tileToExplore.GetAdjacentTile(1));

						if(tileToExplore.GetAdjacentTile(1).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(1)) > 0 && !isHitAny){
							isHitAny = true;
						} else if (tileToExplore.GetAdjacentTile(1).ContainedUnit.GetTileHP(tileToExplore.GetAdjacentTile(1)) == 0 && !isKilledAny){
							isKilledAny = true;
						}
					}
				}
				
				//Regardless explore self
				if(!tileToExplore.IsExplored)
				{			
					tileToExplore.SetTileToExplored();
					tileToExplore.IsExplored = true;
					
					if(tileToExplore.ContainedUnit != null)
					{
						tileToExplore.ContainedUnit.Hit2(tileToExplore);

						if(tileToExplore.ContainedUnit.GetTileHP(tileToExplore) > 0 && !isHitAny){
							isHitAny = true;
						} else if (tileToExplore.ContainedUnit.GetTileHP(tileToExplore) == 0 && !isKilledAny){
							isKilledAny = true;
						}
					}
					
					if(tileToExplore.UnitGameObject != null)
					{
						isFoundAny = true;
						tileToExplore.UnitGameObject.SetActive(true);
					}
				}else if(tileToExplore.ContainedUnit != null)
				{
					tileToExplore.ContainedUnit.Hit2(tileToExplore);

					if(tileToExplore.ContainedUnit.GetTileHP(tileToExplore) > 0 && !isHitAny){
						isHitAny = true;
					} else if (tileToExplore.ContainedUnit.GetTileHP(tileToExplore) == 0 && !isKilledAny){
						isKilledAny = true;
					}
				}
				//Increment Scout Count
				if(UnitManager.Instance != null)
				{			
					UnitManager.Instance.AddScoutCount(_GetPlayerTurn());
				}
				if(isKilledAny){
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellDeath, 0);
				}else if(isHitAny){
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellHit, 0);
				}else if(isFoundAny){
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellFound, 0);
				}else if(!isKilledAny && !isHitAny){
					Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellMiss, 0f);
				}
				break;
				
				// PAR sets the tile explored even if it already was, and calls Kill on any unit
				// part there instead of Hit.
				case QuestManager.RACE.PAR:
					
					tileToExplore.SetTileToExplored();
					tileToExplore.IsExplored = true;
					
					if(tileToExplore.UnitGameObject != null){
						tileToExplore.UnitGameObject.SetActive(true);
					}
					if(tileToExplore.ContainedUnit != null)
					{			
						Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellDeath, 0);
						tileToExplore.ContainedUnit.Kill(tileToExplore);
					}else{
						Main.Instance.SoundManager.PlaySoundOnce (GameSoundManager.GameSoundName.CellMiss, 0);
					}
	
					//Increment Scout Count
					if(UnitManager.Instance != null)
					{			
						UnitManager.Instance.AddScoutCount(_GetPlayerTurn());
					}
					
					break;
			}
		}
	}
	#region TileLocationAndCleanUp
	/// <summary>
	/// Returns the tile object given the gameobject within the board manager
	/// </summary>
	/// <returns>The tile for the game object.</returns>
	/// <param name="tileObject">Tile game object.</param>
	public Tile GetTileFromGameObject(GameObject tileObject)
	{
		// The position of the object in the object array is also the position of its Tile in the
		// matching board array, because _SetBoardUp fills both at the same index. Returns null for
		// objects on neither board.
		if(_ObjectExistsInArray(m_player1BoardObjects, tileObject))
		{
			int index = System.Array.IndexOf(m_player1BoardObjects, tileObject);
			return m_player1Board[index];
		}
		else if(_ObjectExistsInArray(m_player2BoardObjects, tileObject))
		{
			int index = System.Array.IndexOf(m_player2BoardObjects, tileObject);
			return m_player2Board[index];
		}

		return null;
	}
	/// <summary>
	/// Given a tile ID derive its index in addition to the length of the board
	/// </summary>
	/// <returns>The index from tile I.</returns>
	/// <param name="ID">I.</param>
	public int GetIndexFromTileID(string ID)
	{
		// Searches player 1's board only; both boards share one layout, so the index fits either.
		// Example: "B3" gives 13. An ID not found, such as one renamed "null" by the map shape,
		// returns the board length, 70.
		if(ID == "null")
		{
			return -1;
		}
		
		int index = 0;
		foreach(Tile tile in m_player1Board)
		{
			if(tile.ID == ID)
			{
				break;
			}
			index++;
		}
		return index;
	}
	#endregion
	private void _PlayButtonClickDisabledSound()
	{
		if (Main.Instance.SoundManager == null && Main.Instance.SoundManager.ToggleSounds)
		{
			return;
		}
		
		// Plays only when SFX is not muted and no earlier disabled-click sound is held here, so
		// repeated rejected clicks do not stack copies.
		if (!Main.Instance.DataManager.IsSFXMuted && m_clickDisabledSound==null)
		{
			m_clickDisabledSound = Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.ButtonClickDisabled,0);

		}
	}

	/// <summary>
	/// Public entry point for placing the currently selected unit on the selected tiles.
	/// </summary>
	public void ConfirmTiles()
	{
		_ConfirmSelectedTiles();
	}
	/// <summary>
	/// Direct array access: index must lie in 0 to 69, and masked tiles are returned with the ID
	/// "null".
	/// </summary>
	public  Tile GetPlayer1Tile(int index){
		return m_player1Board[index];
	}
	public  Tile GetPlayer2Tile(int index){
		return m_player2Board[index];
	}

	public Tile[] Player1Board {
		get {
			return this.m_player1Board;
		}
	}

	public Tile[] Player2Board {
		get {
			return this.m_player2Board;
		}
	}
	/// <summary>
	/// List.Remove drops only the first occurrence, so a tile queued twice keeps animating until it
	/// is removed again.
	/// </summary>
	public void StopAnimation(Tile tileToStop){
		m_AnimatedTiles.Remove (tileToStop);
	}
     
	/// <summary>
	/// Becomes true the first time ImplementSuddenDeath finds both attack counts at four or fewer;
	/// nothing here sets it back to false.
	/// </summary>
	public bool IsSuddenDeath {
		get {
			return m_isSuddenDeath;
		}
	}
}
