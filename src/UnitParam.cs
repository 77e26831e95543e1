/// <summary>
/// Holds six parallel tables of 16 integers each, named for per-unit stats such as weight, hit
/// points, tile count, attack, support type and scout type; one index picks the matching entry from
/// every table. The constructor calls Reset, and Reset writes every entry of all six tables, so a
/// new instance always starts from these values. The arrays are public and their contents are not
/// checked, so callers can overwrite entries, and a later Reset writes the same values back. An
/// index outside 0 to 15 throws IndexOutOfRangeException.
/// </summary>
public class UnitParam{
	public int[] Weight = new int[16];
	public int[] HP = new int[16];
	public int[] Tiles = new int[16];
	public int[] Attacks = new int[16];
	public int[] SupportType = new int[16];
	public int[] ScoutType = new int[16];
	
	public UnitParam(){
		Reset();
	}
	
	public void Reset(){
		Weight[0] = 1;
		Weight[1] = 3;
		Weight[2] = 2;
		Weight[3] = 4;
		Weight[4] = 2;
		Weight[5] = 3;
		Weight[6] = 2;
		Weight[7] = 4;
		Weight[8] = 2;
		Weight[9] = 3;
		Weight[10] = 3;
		Weight[11] = 4;
		Weight[12] = 2;
		Weight[13] = 3;
		Weight[14] = 3;
		Weight[15] = 3;
		
		HP[0] = 1;
		HP[1] = 3;
		HP[2] = 1;
		HP[3] = 2;
		HP[4] = 2;
		HP[5] = 2;
		HP[6] = 3;
		HP[7] = 1;
		HP[8] = 1;
		HP[9] = 4;
		HP[10] = 4;
		HP[11] = 1;
		HP[12] = 2;
		HP[13] = 1;
		HP[14] = 1;
		HP[15] = 2;
		
		Tiles[0] = 1;
		Tiles[1] = 3;
		Tiles[2] = 1;
		Tiles[3] = 2;
		Tiles[4] = 1;
		Tiles[5] = 4;
		Tiles[6] = 1;
		Tiles[7] = 2;
		Tiles[8] = 3;
		Tiles[9] = 2;
		Tiles[10] = 1;
		Tiles[11] = 2;
		Tiles[12] = 1;
		Tiles[13] = 3;
		Tiles[14] = 2;
		Tiles[15] = 1;
		    
		Attacks[0] = 1;
		Attacks[1] = 2;
		Attacks[2] = 0;
		Attacks[3] = 0;
		Attacks[4] = 2;
		Attacks[5] = 2;
		Attacks[6] = 1;
		Attacks[7] = 0;
		Attacks[8] = 3;
		Attacks[9] = 2;
		Attacks[10] = 2;
		Attacks[11] = 0;
		Attacks[12] = 1;
		Attacks[13] = 2;
		Attacks[14] = 1;
		Attacks[15] = 1;
		
		SupportType[0] = 0;
		SupportType[1] = 0;
		SupportType[2] = 1;
		SupportType[3] = 0;
		SupportType[4] = 0;
		SupportType[5] = 0;
		SupportType[6] = 2;
		SupportType[7] = 0;
		SupportType[8] = 0;
		SupportType[9] = 0;
		SupportType[10] = 3;
		SupportType[11] = 0;
		SupportType[12] = 4;
		SupportType[13] = 3;
		SupportType[14] = 5;
		SupportType[15] = 0;
		
		ScoutType[0] = 0;
		ScoutType[1] = 0;
		ScoutType[2] = 0;
		ScoutType[3] = 1;
		ScoutType[4] = 0;
		ScoutType[5] = 0;
		ScoutType[6] = 0;
		ScoutType[7] = 2;
		ScoutType[8] = 0;
		ScoutType[9] = 0;
		ScoutType[10] = 0;
		ScoutType[11] = 3;
		ScoutType[12] = 0;
		ScoutType[13] = 0;
		ScoutType[14] = 0;
		ScoutType[15] = 4;
	}
}
