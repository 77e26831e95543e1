/*
 * Models one board unit that may cover several tiles, with a hit-point count for each tile and a
 * row of hit-point pips above each tile. SetUp stores the stats. AssignTiles then claims the tiles
 * and gives each one the base HP. GameStartTrigger then applies start-of-game bonuses and builds
 * the pip objects, so these three calls must run in that order. Hit, Hit2 and Kill lower the HP of
 * one tile, swap pips and mark the tile dead, and they report the unit to UnitManager once every
 * tile is at zero. EndTurnTrigger applies the per-turn attack and repair effects chosen by unit
 * type and support value.
 */
using System.Collections.Generic;
using UnityEngine;

public class Unitbase : MonoBehaviour {
	/// <summary>
	/// Cleared only when every tile's HP reaches zero; a single dead tile leaves it true.
	/// </summary>
	bool b_isAlive = true;
	int m_hp = 1;
	int m_attack = 0;
	int m_tiles = 1;
	int m_support = 0;
	int m_scout = 0;
	int m_player = 0;
	/// <summary>
	/// m_tileList and m_hpList are parallel, so m_hpList[i] is the HP of m_tileList[i], and
	/// m_HPBars below uses the same index.
	/// </summary>
	List<Tile> m_tileList = new List<Tile>();
	List<int> m_hpList = new List<int>();
	UnitManager.UNIT_TYPE m_type = UnitManager.UNIT_TYPE.DEFAULT;

	Transform m_HPRoot;
	/// <summary>
	/// One list of holder transforms per tile, in m_tileList order; each holder's first child is
	/// the coloured pip for one HP point, so holder k without a child means point k is lost.
	/// </summary>
	List<List<Transform>> m_HPBars = new List<List<Transform>>();

	GameObject m_HPBgObj;
	GameObject m_HPGreen;
	GameObject m_HPYellow;
	GameObject m_HPRed;
	
	/// <summary>
	/// Must run before AssignTiles, which copies m_hp into each tile's HP entry.
	/// </summary>
	public void SetUp(int player, int hp, int attack, int tiles, int support, int scout, UnitManager.UNIT_TYPE type){
		m_player = player;
		m_hp = hp;
		m_attack = attack;
		m_tiles = tiles;
		m_support = support;
		m_scout = scout;
		m_type = type;
	}
	
	/// <summary>
	/// Keeps the passed list itself rather than a copy and appends one HP entry per tile, so it
	/// should be called once; TileCount then holds the real tile count instead of the SetUp value.
	/// </summary>
	public void AssignTiles(List<Tile> tiles){
		m_tileList = tiles;
		foreach(Tile t in tiles){
			m_hpList.Add(m_hp);
			t.ContainedUnit = this;
		}
		m_tiles = tiles.Count;
	}
	
	/// <summary>
	/// Matches by tile ID, not by reference; a tile this unit does not hold returns 0, the same as
	/// a dead tile.
	/// </summary>
	public int GetTileHP(Tile t){
		for(int i = 0; i < m_tileList.Count; i++){
			if(m_tileList[i].ID == t.ID){
				return m_hpList[i];
			}
		}
		return 0;
	}

	/// <summary>
	/// Total across tiles; tiles at 2, 0 and 1 give 3.
	/// </summary>
	public int GetRemainingHP(){
		int count = 0;
		foreach(int i in m_hpList){
			count += i;
		}
		return count;
	}
	
	/// <summary>
	/// Works like Hit but can remove two HP points per call, and it skips Hit's pip cleanup on an
	/// already-dead tile and its WBC attack recalculation on death.
	/// </summary>
	public void Hit2(Tile t){
		// Reports the hit to whichever HUD exists, with a category from 0 to 3 shared by four unit
		// types each; any other type sends no notice.
		switch(m_type)
		{
		case UnitManager.UNIT_TYPE.WBC_TCELL:
		case UnitManager.UNIT_TYPE.BAC_LISTE:
		case UnitManager.UNIT_TYPE.VIR_PARVO:
		case UnitManager.UNIT_TYPE.PAR_PLASM:
		{
			if(HUDManager.Instance != null)
				HUDManager.Instance.NotifyDamaged(0);
			if(HUDManagerTutorial.Instance != null)
				HUDManagerTutorial.Instance.NotifyDamaged(0);
			break;
		}
		case UnitManager.UNIT_TYPE.WBC_MACRO:
		case UnitManager.UNIT_TYPE.BAC_LEGIO:
		case UnitManager.UNIT_TYPE.VIR_ROTAV:
		case UnitManager.UNIT_TYPE.PAR_AFTRY:
		{
			if(HUDManager.Instance != null)
				HUDManager.Instance.NotifyDamaged(1);
			if(HUDManagerTutorial.Instance != null)
				HUDManagerTutorial.Instance.NotifyDamaged(1);
			break;
		}
		case UnitManager.UNIT_TYPE.WBC_NETRO:
		case UnitManager.UNIT_TYPE.BAC_STAUR:
		case UnitManager.UNIT_TYPE.VIR_PICOR:
		case UnitManager.UNIT_TYPE.PAR_AMOEB:
		{
			if(HUDManager.Instance != null)
				HUDManager.Instance.NotifyDamaged(2);
			if(HUDManagerTutorial.Instance != null)
				HUDManagerTutorial.Instance.NotifyDamaged(2);
			break;
		}
		case UnitManager.UNIT_TYPE.WBC_BCELL:
		case UnitManager.UNIT_TYPE.BAC_STPYO:
		case UnitManager.UNIT_TYPE.VIR_RUBIV:
		case UnitManager.UNIT_TYPE.PAR_TRICH:
		{
			if(HUDManager.Instance != null)
				HUDManager.Instance.NotifyDamaged(3);
			if(HUDManagerTutorial.Instance != null)
				HUDManagerTutorial.Instance.NotifyDamaged(3);
			break;
		}
		}
		int tileRef = -1;
		for(int i = 0; i < m_tileList.Count; i++){
			if(m_tileList[i].ID == t.ID){
				tileRef = i;
				break;
			}
		}
		
		if(tileRef != -1){
			if(m_hpList[tileRef] <= 0){ //already dead
				return;
			}
			// Reveals hidden holders and their pips in order and stops at the first one already
			// visible, so an explored tile shows its pips from its first hit on.
			if(m_tileList[tileRef].IsExplored){
				foreach(Transform hpBar in m_HPBars[tileRef]){
					if(!hpBar.gameObject.activeSelf){
						hpBar.gameObject.SetActive(true);
						foreach(Transform hp in hpBar){
							hp.gameObject.SetActive(true);
						}
					}else{
						break;
					}
				}
			}
			
			// The new HP value is also the index of the pip to drop: going from 3 HP, holder 2
			// loses its pip.
			m_hpList[tileRef]--;
			
			Transform hpD = m_HPBars[tileRef][m_hpList[tileRef]];
			Destroy(hpD.GetChild(0).gameObject);
			
			// The second point of damage applies only if the tile survived the first; going from 3
			// HP, this also drops holder 1's pip and leaves 1.
			if(m_hpList[tileRef] > 0){
				m_hpList[tileRef]--;
				Transform hpD2 = m_HPBars[tileRef][m_hpList[tileRef]];
				Destroy(hpD2.GetChild(0).gameObject);
			}
			// Comparing with the holder count skips the swap for a tile whose only point is still
			// full. With 3 holders at 1 HP, holder 0's green pip is replaced with the red prefab,
			// placed the same way as the pips built in GameStartTrigger.
			if(m_hpList[tileRef] == 1 && m_hpList[tileRef] != m_HPBars[tileRef].Count){ //low health; show red hp bar
				Transform hpD3 = m_HPBars[tileRef][0];
				Destroy(hpD3.GetChild(0).gameObject);
				GameObject redBar = Instantiate(m_HPRed) as GameObject;
				Transform rBarT = redBar.transform;
				rBarT.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				rBarT.position = hpD3.position; //applied offset when instantiated
				rBarT.parent = hpD3;
				rBarT.position = new Vector3(hpD3.position.x, hpD3.position.y+0.05f, hpD3.position.z);
				// A holder that is still hidden keeps its red pip hidden too, and the reveal loop
				// above switches it on later.
				if(!hpD3.gameObject.activeSelf){
					redBar.SetActive(false);
				}
			}
			
			if(m_hpList[tileRef] <= 0){ //death
				t.SetTileToDeadUnit();
				// Calls Hit, not Hit2, on every living unit on an adjacent on-board tile,
				// whichever player owns it; a neighbouring BAC_STAUR killed this way explodes in
				// turn.
				if(m_type == UnitManager.UNIT_TYPE.BAC_STAUR){ //explosion damage
					Tile tRef = m_tileList[0]; //bac_stauri only has one tile
					for(int i = 0; i < 6; i++){
						if(tRef.GetAdjacentTile(i).ID == "null"){ //outside board
							continue;
						}
						if(tRef.GetAdjacentTile(i).ContainedUnit != null && tRef.GetAdjacentTile(i).ContainedUnit.IsAlive){
							tRef.GetAdjacentTile(i).ContainedUnit.Hit(tRef.GetAdjacentTile(i));
						}
					}
				}
			}
		}
		
		// The unit is reported destroyed only once no tile has HP left; an earlier tile death only
		// marks that tile.
		if(!StillAlive()){
			b_isAlive = false;
			UnitManager.Instance.NotifyUnitDestroyed(this);
			foreach(Transform hpBar in m_HPBars[tileRef]){
				foreach(Transform hp in hpBar){
					Destroy(hp.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Removes exactly one HP point from this unit's tile t and otherwise follows the same steps as
	/// Hit2, with extra handling for an already-dead tile and on death.
	/// </summary>
	public void Hit(Tile t){
		switch(m_type)
		{
		case UnitManager.UNIT_TYPE.WBC_TCELL:
		case UnitManager.UNIT_TYPE.BAC_LISTE:
		case UnitManager.UNIT_TYPE.VIR_PARVO:
		case UnitManager.UNIT_TYPE.PAR_PLASM:
		{
			if(HUDManager.Instance != null)
				HUDManager.Instance.NotifyDamaged(0);
			if(HUDManagerTutorial.Instance != null)
				HUDManagerTutorial.Instance.NotifyDamaged(0);
			break;
		}
		case UnitManager.UNIT_TYPE.WBC_MACRO:
		case UnitManager.UNIT_TYPE.BAC_LEGIO:
		case UnitManager.UNIT_TYPE.VIR_ROTAV:
		case UnitManager.UNIT_TYPE.PAR_AFTRY:
		{
			if(HUDManager.Instance != null)
				HUDManager.Instance.NotifyDamaged(1);
			if(HUDManagerTutorial.Instance != null)
				HUDManagerTutorial.Instance.NotifyDamaged(1);
			break;
		}
		case UnitManager.UNIT_TYPE.WBC_NETRO:
		case UnitManager.UNIT_TYPE.BAC_STAUR:
		case UnitManager.UNIT_TYPE.VIR_PICOR:
		case UnitManager.UNIT_TYPE.PAR_AMOEB:
		{
			if(HUDManager.Instance != null)
				HUDManager.Instance.NotifyDamaged(2);
			if(HUDManagerTutorial.Instance != null)
				HUDManagerTutorial.Instance.NotifyDamaged(2);
			break;
		}
		case UnitManager.UNIT_TYPE.WBC_BCELL:
		case UnitManager.UNIT_TYPE.BAC_STPYO:
		case UnitManager.UNIT_TYPE.VIR_RUBIV:
		case UnitManager.UNIT_TYPE.PAR_TRICH:
		{
			if(HUDManager.Instance != null)
				HUDManager.Instance.NotifyDamaged(3);
			if(HUDManagerTutorial.Instance != null)
				HUDManagerTutorial.Instance.NotifyDamaged(3);
			break;
		}
		}
		int tileRef = -1;
		for(int i = 0; i < m_tileList.Count; i++){
			if(m_tileList[i].ID == t.ID){
				tileRef = i;
				break;
			}
		}
		
		if(tileRef != -1){
			// A hit on a tile already at zero clears whatever pips remain above it and changes
			// nothing else.
			if(m_hpList[tileRef] <= 0){ //already dead
				foreach(Transform hpBar in m_HPBars[tileRef]){
					foreach(Transform hp in hpBar){
						Destroy(hp.gameObject);
					}
				}
				return;
			}
			if(m_tileList[tileRef].IsExplored){
				foreach(Transform hpBar in m_HPBars[tileRef]){
					if(!hpBar.gameObject.activeSelf){
						hpBar.gameObject.SetActive(true);
						foreach(Transform hp in hpBar){
							hp.gameObject.SetActive(true);
						}
					}else{
						break;
					}
				}
			}
			
			// Going from 2 HP, this leaves 1 and drops holder 1's pip, which then triggers the red
			// swap below.
			m_hpList[tileRef]--;
			
			Transform hpD = m_HPBars[tileRef][m_hpList[tileRef]];
			Destroy(hpD.GetChild(0).gameObject);
			
			if(m_hpList[tileRef] == 1 && m_hpList[tileRef] != m_HPBars[tileRef].Count){ //low health; show red hp bar
				Transform hpD3 = m_HPBars[tileRef][0];
				Destroy(hpD3.GetChild(0).gameObject);
				GameObject redBar = Instantiate(m_HPRed) as GameObject;
				Transform rBarT = redBar.transform;
				rBarT.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				rBarT.position = hpD3.position; //applied offset when instantiated
				rBarT.parent = hpD3;
				rBarT.position = new Vector3(hpD3.position.x, hpD3.position.y+0.05f, hpD3.position.z);
				if(!hpD3.gameObject.activeSelf){
					redBar.SetActive(false);
				}
			}
			
			if(m_hpList[tileRef] <= 0){ //death
				t.SetTileToDeadUnit();
				if(m_type == UnitManager.UNIT_TYPE.BAC_STAUR){ //explosion damage
					Tile tRef = m_tileList[0]; //bac_stauri only has one tile
					for(int i = 0; i < 6; i++){
						if(tRef.GetAdjacentTile(i).ID == "null"){ //outside board
							continue;
						}
						if(tRef.GetAdjacentTile(i).ContainedUnit != null && tRef.GetAdjacentTile(i).ContainedUnit.IsAlive){
							tRef.GetAdjacentTile(i).ContainedUnit.Hit(tRef.GetAdjacentTile(i));
						}
					}
				}
				// If the dead tile's owner plays the WBC race, every living unit of that player
				// recomputes its attack, then the HUD and attack checks refresh. This runs before
				// b_isAlive is cleared, but the dead tile is already left out because
				// RecalculateAttack checks per-tile HP.
				if(m_player == 1){
					if(QuestManager.Instance.P1Race == QuestManager.RACE.WBC){
						foreach(Unitbase unit in UnitManager.Instance.Player1Units){
							if(unit.IsAlive){
								unit.RecalculateAttack();
							}
						}
						if(HUDManager.Instance != null)
							HUDManager.Instance.UpdateHUD();
						UnitManager.Instance.CheckAttack(1);
					}
				}else if(m_player == 2){
					if(QuestManager.Instance.P2Race == QuestManager.RACE.WBC){
						foreach(Unitbase unit in UnitManager.Instance.Player2Units){
							if(unit.IsAlive){
								unit.RecalculateAttack();
							}
						}
						if(HUDManager.Instance != null)
							HUDManager.Instance.UpdateHUD();
						UnitManager.Instance.CheckAttack(2);
					}
				}
			}
		}
		
		if(!StillAlive()){
			b_isAlive = false;
			UnitManager.Instance.NotifyUnitDestroyed(this);
			foreach(Transform hpBar in m_HPBars[tileRef]){
				foreach(Transform hp in hpBar){
					Destroy(hp.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// Drops one tile straight to zero: it reveals the tile's holders, destroys all its pips and
	/// runs the death handling, including the BAC_STAUR explosion, without Hit's HUD notice or WBC
	/// recalculation.
	/// </summary>
	public void Kill(Tile t){
		int tileRef = -1;
		for(int i = 0; i < m_tileList.Count; i++){
			if(m_tileList[i].ID == t.ID){
				tileRef = i;
				break;
			}
		}
		
		if(tileRef != -1){
			foreach(Transform hpBar in m_HPBars[tileRef]){
				if(!hpBar.gameObject.activeSelf){
					hpBar.gameObject.SetActive(true);
				}
				foreach(Transform hp in hpBar){
					Destroy(hp.gameObject);
				}
			}
			m_hpList[tileRef] = 0;
			// Always true right after the assignment above.
			if(m_hpList[tileRef] <= 0){ //death
				t.SetTileToDeadUnit();
				if(m_type == UnitManager.UNIT_TYPE.BAC_STAUR){ //explosion damage
					Tile tRef = m_tileList[0]; //bac_stauri only has one tile
					for(int i = 0; i < 6; i++){
						if(tRef.GetAdjacentTile(i).ID == "null"){ //outside board
							continue;
						}
						if(tRef.GetAdjacentTile(i).ContainedUnit != null && tRef.GetAdjacentTile(i).ContainedUnit.IsAlive){
							tRef.GetAdjacentTile(i).ContainedUnit.Hit(tRef.GetAdjacentTile(i));
						}
					}
				}
			}
		}
		
		if(!StillAlive()){
			b_isAlive = false;
			UnitManager.Instance.NotifyUnitDestroyed(this);
			foreach(Transform hpBar in m_HPBars[tileRef]){
				foreach(Transform hp in hpBar){
					Destroy(hp.gameObject);
				}
			}
		}
	}
	
	/// <summary>
	/// True while any tile has HP above zero; an empty HP list counts as dead.
	/// </summary>
	bool StillAlive(){
		foreach(int hp in m_hpList){
			if(hp > 0){
				return true;
			}
		}
		return false;
	}
	
	public bool IsAlive{
		get{ return b_isAlive; }
	}
	
	public UnitManager.UNIT_TYPE Type{
		get{ return m_type; }
	}
	
	/// <summary>
	/// The base per-tile HP passed to SetUp, not the current HP; GetTileHP or HPList give the
	/// current value.
	/// </summary>
	public int HP{
		get{ return m_hp; }
	}
	
	/// <summary>
	/// The cap of 4 applies only to EndTurnTrigger's own increment; this setter accepts any value.
	/// </summary>
	public int Attack{
		get{ return m_attack; }
		set{ m_attack = value; }
	}
	
	/// <summary>
	/// Holds SetUp's tile count until AssignTiles replaces it with the real count.
	/// </summary>
	public int TileCount{
		get{ return m_tiles; }
	}
	
	public int SupportType{
		get{ return m_support; }
	}
	
	public int ScoutType{
		get{ return m_scout; }
	}
	
	public int Player{
		get{ return m_player; }
	}
	
	/// <summary>
	/// Both return the live lists, so a caller's changes alter this unit's state.
	/// </summary>
	public List<Tile> Tiles{
		get{ return m_tileList; }
	}
	public List<int> HPList{
		get{ return m_hpList; }
	}
	
	/// <summary>
	/// Requires AssignTiles to have run first; the four prefabs passed in are kept for all later
	/// pip rebuilding.
	/// </summary>
	public void GameStartTrigger(GameObject bg, GameObject green, GameObject yellow, GameObject red){
		// A unit with no child objects is removed, but Unity's Destroy takes effect only at the
		// end of the frame, so the rest of this method still runs on it.
		if(transform.childCount < 1){
			Destroy(gameObject);
			UnitManager.Instance.NotifyUnitDestroyed(this);
		}
		// Support type 1 adds one attack for each distinct unit, of either player, on the six
		// neighbours of its first tile; a unit touching on two sides counts once.
		if(m_support == 1){ //supporter gives attack boost during turn start
			Tile mainTile = m_tileList[0]; //supporter only has one tile
			List<Unitbase> neighborUnits = new List<Unitbase>();
			for(int i = 0; i < 6; i++){
				if(mainTile.GetAdjacentTile(i).ContainedUnit != null && !neighborUnits.Contains(mainTile.GetAdjacentTile(i).ContainedUnit)){
					m_attack++;
					neighborUnits.Add(mainTile.GetAdjacentTile(i).ContainedUnit);
				}
			}
		}

		// Bacterial units gain one HP on a tile for each adjacent tile holding a BAC_STAUR,
		// counted per tile rather than per unit, so a tile with base 2 and two such neighbours
		// starts at 4. This must come before the pip build below so the bonus points get pips.
		if(m_type == UnitManager.UNIT_TYPE.BAC_LEGIO || m_type == UnitManager.UNIT_TYPE.BAC_LISTE
		   || m_type == UnitManager.UNIT_TYPE.BAC_STAUR || m_type == UnitManager.UNIT_TYPE.BAC_STPYO){
			for(int i = 0; i < m_tileList.Count; i++){
				for(int j = 0; j < 6; j++){
					if(m_tileList[i].GetAdjacentTile(j).ContainedUnit != null && m_tileList[i].GetAdjacentTile(j).ContainedUnit.Type == UnitManager.UNIT_TYPE.BAC_STAUR){
						m_hpList[i]++;
					}
				}
			}
		}
		m_HPBgObj = bg;
		m_HPGreen = green;
		m_HPYellow = yellow;
		m_HPRed = red;
		for(int i = 0; i < m_tileList.Count; i++){
			List<Transform> tileHPs = new List<Transform>();
			// Builds one holder per HP point, four to a row: points 0-3 sit 0.5 forward, points
			// 4-7 at 0.3 and point 8 and above at 0.1. Each column sits 0.35 right of the last,
			// starting at -0.5, so point 5 lands at x -0.15, z +0.3 before the tile-ID offsets.
			for(int j = 0; j < m_hpList[i]; j++){
				GameObject hpHolder = Instantiate(m_HPBgObj) as GameObject;
				Transform hpT = hpHolder.transform;
				hpT.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				hpT.position = m_tileList[i].TileGameObject.transform.position;
				if(j > 7){
					hpT.position = new Vector3(hpT.position.x - 0.5f + 0.35f*(j-8) + _TileOffsetX(m_tileList[i].ID),
					                           hpT.position.y + 2.0f,
					                           hpT.position.z + 0.1f + _TileOffsetZ(m_tileList[i].ID));
				}else if(j > 3){
					hpT.position = new Vector3(hpT.position.x - 0.5f + 0.35f*(j-4) + _TileOffsetX(m_tileList[i].ID),
					                           hpT.position.y + 2.0f,
					                           hpT.position.z + 0.3f + _TileOffsetZ(m_tileList[i].ID));
				}else{
					hpT.position = new Vector3(hpT.position.x - 0.5f + 0.35f*j + _TileOffsetX(m_tileList[i].ID),
					                           hpT.position.y + 2.0f,
					                           hpT.position.z + 0.5f + _TileOffsetZ(m_tileList[i].ID));
				}
				// Each holder gets a green pip child, and both start hidden until the tile is hit
				// while explored.
				GameObject greenHP = Instantiate(m_HPGreen) as GameObject;
				Transform greenT = greenHP.transform;
				greenT.localScale = new Vector3(0.1f, 0.1f, 0.1f);
				greenT.position = hpT.position; //applied offset when instantiated
				greenT.parent = hpT;
				greenT.position = new Vector3(hpT.position.x, hpT.position.y+0.05f, hpT.position.z);
				hpT.parent = m_tileList[i].TileGameObject.transform;
				tileHPs.Add(hpT);
				hpT.gameObject.SetActive(false);
				greenT.gameObject.SetActive(false);
			}
			m_HPBars.Add(tileHPs);
		}
	}
	
	/// <summary>
	/// Maps the second ID character, a digit, to an X shift from 0.9 down to -0.9 in steps of 0.2;
	/// the "null" ID and any other character give 0. The ID must have at least two characters for
	/// Substring.
	/// </summary>
	float _TileOffsetX(string ID){
		if(ID == "null") return 0.0f;
		switch(ID.Substring(1,1)){
		case "0":
			return 0.9f;
		case "1":
			return 0.7f;
		case "2":
			return 0.5f;
		case "3":
			return 0.3f;
		case "4":
			return 0.1f;
		case "5":
			return -0.1f;
		case "6":
			return -0.3f;
		case "7":
			return -0.5f;
		case "8":
			return -0.7f;
		case "9":
			return -0.9f;
		default: return 0.0f;
		}
	}
	
	/// <summary>
	/// Maps a first ID character from A to G to a Z shift from -0.6 to 0.6 in steps of 0.2; for
	/// example, C3 gives -0.2 here and 0.3 from _TileOffsetX.
	/// </summary>
	float _TileOffsetZ(string ID){
		if(ID == "null") return 0.0f;
		switch(ID.Substring(0,1)){
		case "A":
			return -0.6f;
		case "B":
			return -0.4f;
		case "C":
			return -0.2f;
		case "D":
			return 0.0f;
		case "E":
			return 0.2f;
		case "F":
			return 0.4f;
		case "G":
			return 0.6f;
		default: return 0.0f;
		}
	}
	
	/// <summary>
	/// Only a WBC_NETRO unit changes here: its attack becomes the number of distinct living units
	/// whose tile next to this unit's first tile still has HP. Unit A on two neighbouring tiles
	/// plus unit B on one gives 2.
	/// </summary>
	public void RecalculateAttack(){
		if(m_type == UnitManager.UNIT_TYPE.WBC_NETRO){
			m_attack = 0;
			Tile mainTile = m_tileList[0];
			List<Unitbase> neighborUnits = new List<Unitbase>();
			for(int i = 0; i < 6; i++){
				if(mainTile.GetAdjacentTile(i).ContainedUnit != null
				   && mainTile.GetAdjacentTile(i).ContainedUnit.IsAlive
				   && mainTile.GetAdjacentTile(i).ContainedUnit.GetTileHP(mainTile.GetAdjacentTile(i)) > 0
				   && !neighborUnits.Contains(mainTile.GetAdjacentTile(i).ContainedUnit)){
					m_attack++; 
					neighborUnits.Add(mainTile.GetAdjacentTile(i).ContainedUnit);
				}
			}
		}
	}

	/// <summary>
	/// The WBC_NETRO part repeats RecalculateAttack so attack follows the current neighbours at
	/// each turn end.
	/// </summary>
	public void EndTurnTrigger(){
		if(m_type == UnitManager.UNIT_TYPE.WBC_NETRO){ //passive
			m_attack = 0;
			Tile mainTile = m_tileList[0];
			List<Unitbase> neighborUnits = new List<Unitbase>();
			for(int i = 0; i < 6; i++){
				if(mainTile.GetAdjacentTile(i).ContainedUnit != null
				   && mainTile.GetAdjacentTile(i).ContainedUnit.IsAlive
				   && mainTile.GetAdjacentTile(i).ContainedUnit.GetTileHP(mainTile.GetAdjacentTile(i)) > 0
				   && !neighborUnits.Contains(mainTile.GetAdjacentTile(i).ContainedUnit)){
					m_attack++; 
					neighborUnits.Add(mainTile.GetAdjacentTile(i).ContainedUnit);
				}
			}
		}
		
		// Support 3 or 5 heals each living tile by one point up to 4 and then repairs the pips; a
		// tile at 3 HP becomes 4, and a tile at 0 stays dead.
		if(m_support == 3 || m_support == 5){//repair hp on active tiles
			for(int i = 0; i < m_tileList.Count; i++){
				if(m_hpList[i] < 4 && m_hpList[i] > 0){
					m_hpList[i]++;

					// Back at 2 HP, the pip in holder 0, which is red after the low-health swap,
					// is replaced with one made from the green prefab.
					if(m_hpList[i] == 2){
						Transform hpD = m_HPBars[i][0];
						Destroy(hpD.GetChild(0).gameObject);
						GameObject yellowBar = Instantiate(m_HPGreen) as GameObject;
						Transform yBarT = yellowBar.transform;
						yBarT.localScale = new Vector3(0.1f, 0.1f, 0.1f);
						yBarT.position = hpD.position; //applied offset when instantiated
						yBarT.parent = hpD;
						yBarT.position = new Vector3(hpD.position.x, hpD.position.y+0.05f, hpD.position.z);
					}
					// If the tile now has more HP than holders and the holder below still has a
					// pip, a new holder is added at index HP minus 1, laid out in the first two
					// rows only; it stays hidden while the tile's first holder is hidden.
					if(m_HPBars[i].Count < m_hpList[i] && m_HPBars[i][m_hpList[i]-2].childCount != 0){
						int j = m_hpList[i]-1;
						Tile hpTarget = m_tileList[i];
						GameObject hpHolder = Instantiate(m_HPBgObj) as GameObject;
						Transform hpT = hpHolder.transform;
						hpT.localScale = new Vector3(0.1f, 0.1f, 0.1f);
						hpT.position = hpTarget.TileGameObject.transform.position;
						if(j > 3){
							hpT.position = new Vector3(hpT.position.x - 0.5f + 0.35f*(j-4) + _TileOffsetX(hpTarget.ID),
							                           hpT.position.y + 2.0f,
							                           hpT.position.z + 0.3f + _TileOffsetZ(hpTarget.ID));
						}else{
							hpT.position = new Vector3(hpT.position.x - 0.5f + 0.35f*j + _TileOffsetX(hpTarget.ID),
							                           hpT.position.y + 2.0f,
							                           hpT.position.z + 0.5f + _TileOffsetZ(hpTarget.ID));
						}
						GameObject yellowBar = Instantiate(m_HPGreen) as GameObject;
						Transform yBarT = yellowBar.transform;
						yBarT.localScale = new Vector3(0.1f, 0.1f, 0.1f);
						yBarT.position = hpT.position; //applied offset when instantiated
						yBarT.parent = hpT;
						yBarT.position = new Vector3(hpT.position.x, hpT.position.y+0.05f, hpT.position.z);
						hpT.parent = hpTarget.TileGameObject.transform;
						m_HPBars[i].Add(hpT);
						if(!m_HPBars[i][0].gameObject.activeSelf){
							hpT.gameObject.SetActive(false);
							yBarT.gameObject.SetActive(false);
						}
					}else if(m_HPBars[i][m_hpList[i]-1].childCount == 0){
						Transform hpD = m_HPBars[i][m_hpList[i]-1];
						GameObject yellowBar = Instantiate(m_HPGreen) as GameObject;
						Transform yBarT = yellowBar.transform;
						yBarT.localScale = new Vector3(0.1f, 0.1f, 0.1f);
						yBarT.position = hpD.position; //applied offset when instantiated
						yBarT.parent = hpD;
						yBarT.position = new Vector3(hpD.position.x, hpD.position.y+0.05f, hpD.position.z);
					}
				}
			}
		}
		// Support 4 or 5 raises attack by one, up to 4, and tells UnitManager to raise that
		// player's maximum attack.
		if(m_support == 4 || m_support == 5){//repair atk
			if(m_attack < 4){
				m_attack++;
				UnitManager.Instance.AddMaxAttack(m_player);
			}
		}
	}
}
