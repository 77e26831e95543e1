/*
 * Holds session-wide game settings and unlock state in one scene object reached through a static
 * reference: each player's race, the selected map, the play mode, a weight limit, which races and
 * maps are unlocked, and per-race achievement flags. Awake publishes the instance and OnDestroy
 * clears it, so Instance is null before Awake runs and after the object is destroyed. Reset
 * restores defaults through the same setters other code uses. AddAchievement records achievements
 * by race and numeric type, and the Check methods read them back.
 */
using UnityEngine;

public class QuestManager : MonoBehaviour {

	public enum RACE{
		DEFAULT = -1,
		WBC,
		BAC,
		VIR,
		PAR
	};

	public enum MAP
	{
		DEFAULT = -1,
		THROAT,
		STOMACH,
		BRAIN,
		HEART,
		LUNGS
	};

	public enum MODE{
		SINGLE,
		PASSPLAY,
		MULTI
	}

	RACE m_player1Race;
	/// <summary>
	/// Player 2 starts as BAC, while player 1 starts at the enum's zero value, WBC; these match
	/// what Reset later sets.
	/// </summary>
	RACE m_player2Race = RACE.BAC;

	bool b_virusActive;
	bool b_parasiteActive;

	MAP m_selectedMap;

	bool b_stomachActive;
	bool b_brainActive;
	bool b_heartActive;
	bool b_lungsActive;

	/// <summary>
	/// Starts at 15 until SetWeight changes it, and Reset does not restore it.
	/// </summary>
	int m_weightLimit = 15;

	MODE m_mode;

	//Check for Achievement

	public bool
		b_wbcAllBasic, b_wbcAllTank, b_wbcAllSpecial, 
		b_bacAllBasic, b_bacAllTank, b_bacAllSpecial, 
		b_virAllBasic, b_virAllTank, b_virAllSpecial, 
		b_parAllBasic, b_parAllTank, b_parAllSpecial, b_parAllScout;


	public static QuestManager s_manager = null;
	/// <summary>
	/// Each Awake overwrites the static reference, so if two instances exist, the one awakened last
	/// is the one returned.
	/// </summary>
	void Awake(){
		s_manager = this;
	}
	void OnDestroy(){
		// Clearing the reference makes Instance return null once this object is gone.
		s_manager = null;
	}

	public static QuestManager Instance{
		get{
			return s_manager;
		}
	}

	/// <summary>
	/// Unlock flags, achievement flags and the weight limit are left as they are.
	/// </summary>
	public void Reset () {
		SetRace(1, RACE.WBC);
		SetRace(2, RACE.BAC);
		SetMap(MAP.THROAT);
		SetMode(MODE.SINGLE);
	}

	public RACE P1Race{
		get{
			return m_player1Race;
		}
	}
	public RACE P2Race{
		get{
			return m_player2Race;
		}
	}

	/// <summary>
	/// Player numbers other than 1 or 2 are ignored without error; for example, SetRace(3,
	/// RACE.VIR) changes nothing.
	/// </summary>
	public void SetRace(int player, RACE race){
		if(player == 1){
			m_player1Race = race;
		}
		else if(player == 2){
			m_player2Race = race;
		}
	}

	public void ActivateVirus(){
		b_virusActive = true;
	}
	public void ActivateParasite(){
		b_parasiteActive = true;
	}

	public bool IsVirusUnlocked{
		get{
			return b_virusActive;
		}
	}
	public bool IsParasiteUnlocked{
		get{
			return b_parasiteActive;
		}
	}

	public void SetMap(MAP map){
		m_selectedMap = map;
	}

	public MAP Map{
		get{
			return m_selectedMap;
		}
	}

	public void ActivateStomach(){ b_stomachActive = true; }
	public void ActivateBrain(){ b_brainActive = true; }
	public void ActivateHeart(){ b_heartActive = true; }
	public void ActivateLungs(){ b_lungsActive = true; }

	public bool IsStomachUnlocked{
		get{ return b_stomachActive; }
	}
	public bool IsBrainUnlocked{
		get{ return b_brainActive; }
	}
	public bool IsHeartUnlocked{
		get{ return b_heartActive; }
	}
	public bool IsLungsUnlocked{
		get{ return b_lungsActive; }
	}

	public void SetWeight(int weight){
		m_weightLimit = weight;
	}
	public int WeightLimit{
		get{
			return m_weightLimit;
		}
	}

	public void SetMode(MODE m){
		m_mode = m;
	}

	public MODE Mode{
		get{
			return m_mode;
		}
	}

	//Check for Achievement
	public bool CheckAllBasic(RACE race){
		// DEFAULT, or any value outside the four named races, falls through to false.
		switch(race){
		case RACE.WBC:
			return b_wbcAllBasic;
		case RACE.BAC:
			return b_bacAllBasic;
		case RACE.VIR:
			return b_virAllBasic;
		case RACE.PAR:
			return b_parAllBasic;
		}
		return false;
	}

	public bool CheckAllTank(RACE race){
		switch(race){
		case RACE.WBC:
			return b_wbcAllTank;
		case RACE.BAC:
			return b_bacAllTank;
		case RACE.VIR:
			return b_virAllTank;
		case RACE.PAR:
			return b_parAllTank;
		}
		return false;
	}

	public bool CheckAllSpecial(RACE race){
		switch(race){
		case RACE.WBC:
			return b_wbcAllSpecial;
		case RACE.BAC:
			return b_bacAllSpecial;
		case RACE.VIR:
			return b_virAllSpecial;
		case RACE.PAR:
			return b_parAllSpecial;
		}
		return false;
	}

	/// <summary>
	/// Only PAR has a scout flag, so every other race reports false.
	/// </summary>
	public bool CheckAllScout(RACE race){
		switch(race){
		case RACE.WBC:
			return false;
		case RACE.BAC:
			return false;
		case RACE.VIR:
			return false;
		case RACE.PAR:
			return b_parAllScout;
		}
		return false;
	}

	/// <summary>
	/// Type 0 sets basic, 1 sets tank and 2 sets special; type 3 sets scout only for PAR. Any other
	/// combination, such as (WBC, 3), changes nothing. Flags are only ever set to true here and
	/// never cleared.
	/// </summary>
	public void AddAchievement(RACE race, int type){
		switch(race){
		case RACE.WBC:
			switch(type){
			case 0:
				b_wbcAllBasic = true;
				break;
			case 1:
				b_wbcAllTank = true;
				break;
			case 2:
				b_wbcAllSpecial = true;
				break;
			}
			break;
		case RACE.BAC:
			switch(type){
			case 0:
				b_bacAllBasic = true;
				break;
			case 1:
				b_bacAllTank = true;
				break;
			case 2:
				b_bacAllSpecial = true;
				break;
			}
			break;
		case RACE.VIR:
			switch(type){
			case 0:
				b_virAllBasic = true;
				break;
			case 1:
				b_virAllTank = true;
				break;
			case 2:
				b_virAllSpecial = true;
				break;
			}
			break;
		case RACE.PAR:
			switch(type){
			case 0:
				b_parAllBasic = true;
				break;
			case 1:
				b_parAllTank = true;
				break;
			case 2:
				b_parAllSpecial = true;
				break;
			case 3:
				b_parAllScout = true;
				break;
			}
			break;
		}
	}
		

}
