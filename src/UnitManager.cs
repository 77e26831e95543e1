/// <summary>
/// Manager for random units :D
/// </summary>
using UnityEngine;
using System.Collections.Generic;

public class UnitManager : MonoBehaviour
{
    /// <summary>
    /// Types of units;
    /// </summary>
    public enum UNIT_TYPE
    {
        //Debug
        DEFAULT = -1,

        //White Blood Cell Infestations
        WBC_TCELL,
        /// <summary>
        /// With DEFAULT at -1, WBC_TCELL is 0 and the list runs to PAR_TRICH at 15. Each value is
        /// cast to int and used as an index into the UnitParam arrays, so the order here must match
        /// the order of those arrays.
        /// </summary>
        WBC_MACRO,
        WBC_NETRO,
        WBC_BCELL,

        //Bacteria Infestations
        BAC_LISTE,
        /// <summary>
        /// Every family lists its units in the same slot order, and the switches below rely on it:
        /// the first entry counts as basic, the second as tank, the third as special and the fourth
        /// as scout.
        /// </summary>
        BAC_LEGIO,
        BAC_STAUR,
        BAC_STPYO,

        //Virus Infestations
        VIR_PARVO,
        VIR_ROTAV,
        VIR_PICOR,
        VIR_RUBIV,

        //Parasite Infestations
        PAR_PLASM,
        PAR_AFTRY,
        PAR_AMOEB,
        PAR_TRICH,

    };

    /// <summary>
    /// Paths for healthbar stuff
    /// </summary>
    private const string HP_BG = "Graphics/Game/HP/HP_bar";
    /// <summary>
    /// Loaded once by Initialize through Resources.Load and handed to every unit in
    /// NotifyGameStart.
    /// </summary>
    private const string HP_GREEN = "Graphics/Game/HP/green";
    private const string HP_YELLOW = "Graphics/Game/HP/yellow";
    private const string HP_RED = "Graphics/Game/HP/red";

    /// <summary>
    /// Class member vars
    /// </summary>
    private int m_player1Weight = 0;
    /// <summary>
    /// Sum of the UnitParam weights of the types in that player's queue. AddUnit adds to it and
    /// both CancelUnit overloads subtract, so the sum stays in step with the queue.
    /// </summary>
    private int m_player2Weight = 0;
    /// <summary>
    /// Units placed on the board. NotifyUnitDestroyed adds a dying unit to the matching Dead list
    /// but leaves it here, so these lists can hold dead units, and the attack and scout sums filter
    /// on IsAlive.
    /// </summary>
    private List<Unitbase> m_player1Units = new List<Unitbase>();
    private List<Unitbase> m_player2Units = new List<Unitbase>();
    private List<Unitbase> m_player1Dead = new List<Unitbase>();
    private List<Unitbase> m_player2Dead = new List<Unitbase>();
    /// <summary>
    /// Per-category counts, raised by AddUnitP1/AddUnitP2 and lowered by both RemoveUnit and
    /// NotifyUnitDestroyed.
    /// </summary>
    private int m_player1Basic = 0;
    private int m_player1Tank = 0;
    private int m_player1Special = 0;
    private int m_player1Scout = 0;
    private int m_player2Basic = 0;
    private int m_player2Tank = 0;
    private int m_player2Special = 0;
    private int m_player2Scout = 0;
    /// <summary>
    /// 0 while no side has lost. CheckPlayerStatus sets it to the number of the other player.
    /// </summary>
    private int m_winner = 0;
    /// <summary>
    /// Snapshot of the attack total, taken by NotifyGameStart and RefreshMaxAttacks and raised by
    /// AddMaxAttack. HasAttacksLeft does not read it.
    /// </summary>
    private int m_p1MaxAttacks = 0;
    private int m_p2MaxAttacks = 0;
    /// <summary>
    /// Actions spent in the current turn. ResetActions sets them back to zero for the player whose
    /// turn ends.
    /// </summary>
    private int m_p1CurrentAttacks = 0;
    private int m_p2CurrentAttacks = 0;
    private int m_p1CurrentScouts = 0;
    private int m_p2CurrentScouts = 0;
    /// <summary>
    /// Parents for spawned units, created in Initialize. CleanUpUnits destroys their children.
    /// </summary>
    private Transform m_player1Root;
    private Transform m_player2Root;
    /// <summary>
    /// Types chosen before placement, kept in the order they were picked. CancelUnit without an
    /// index removes the newest one.
    /// </summary>
    private List<UNIT_TYPE> m_player1Queue = new List<UNIT_TYPE>();
    private List<UNIT_TYPE> m_player2Queue = new List<UNIT_TYPE>();
    /// <summary>
    /// Cap on a queue's total weight. A type is refused only when the sum would pass the cap, so a
    /// sum equal to the cap is still allowed.
    /// </summary>
    private int m_maxWeight = 15;
    /// <summary>
    /// Stays null until Initialize, so AddUnit, CancelUnit, CheckWeight and SpawnUnit must not run
    /// before it.
    /// </summary>
    private UnitParam m_param = null;
    private GameObject m_loadedHPBg;
    private GameObject m_loadedHPGreen;
    private GameObject m_loadedHPYellow;
    private GameObject m_loadedHPRed;
    private QuestManager m_qManager;
    private BoardManager m_bManager;

    /// <summary>
    /// Singleton stuff
    /// </summary>
    static UnitManager s_manager = null;
    /// <summary>
    /// Each Awake overwrites the instance, so with two managers in the scene the last one woken
    /// wins.
    /// </summary>
    void Awake()
    {
        s_manager = this;
    }
    /// <summary>
    /// Null before Awake and again after DestroyManager.
    /// </summary>
    public static UnitManager Instance
    {
        get { return (s_manager); }
    }

    /// <summary>
    /// Adds unit to backend if its weight is allowed :D
    /// </summary>
    /// <param name="player">1 or 2</param>
    /// <param name="type">Type of unit to add</param>
    public void AddUnit(int player, UNIT_TYPE type)
    {
        // Refused types are dropped silently, and callers that need to know must ask CheckWeight
        // themselves. Example: cap 15, queue weight 12 and type weight 4 give 16, so nothing is
        // added and the weight stays 12.
        if (CheckWeight(player,type))
        {
            int index = (int)type;
            // Any player number other than 1 goes to player 2 here, and CheckWeight lets unknown
            // numbers pass.
            if(player == 1)
            {
                m_player1Weight += m_param.Weight[index];
                m_player1Queue.Add(type);
            }
            else
            {
                m_player2Weight += m_param.Weight[index];
                m_player2Queue.Add(type);
            }
        }
    }

    /// <summary>
    /// Lets a unit get cancelled. Reduces the weight appropriately.
    /// <param name="player">To remove</param>
    public void CancelUnit(int player)
    {
        if (player == 1)
        {
            if (m_player1Queue.Count > 0)
            {
                // Subtracting the last type's weight before removing it keeps the weight equal to
                // the queue's sum. An empty queue leaves both the weight and the queue untouched.
                m_player1Weight -= m_param.Weight[(int)m_player1Queue[(m_player1Queue.Count - 1)]];
                m_player1Queue.RemoveAt(m_player1Queue.Count - 1);
            }
        }
        else
        {
            if (m_player2Queue.Count > 0)
            {
                m_player2Weight -= m_param.Weight[(int)m_player2Queue[(m_player2Queue.Count - 1)]];
                m_player2Queue.RemoveAt(m_player2Queue.Count - 1);
            }
        }
    }

    /// <summary>
    /// Manually cancel a placement
    /// </summary>
    public void CancelUnit(int player, int index)
    {
        if (player == 1)
        {
            // Only an empty queue is guarded. The index must lie in 0..Count-1, or the list
            // indexer throws ArgumentOutOfRangeException before the weight changes.
            if (m_player1Queue.Count > 0)
            {
                m_player1Weight -= m_param.Weight[(int)m_player1Queue[(index)]];
                m_player1Queue.RemoveAt(index);
            }
        }
        else
        {
            if (m_player2Queue.Count > 0)
            {
                m_player2Weight -= m_param.Weight[(int)m_player2Queue[(index)]];
                m_player2Queue.RemoveAt(index);
            }
        }
    }

    /// <summary>
    /// Getters for enqueued units
    /// </summary>
    public List<UnitManager.UNIT_TYPE> Player1Types
    {
        // Returns the list itself, so an Add or Remove by a caller changes the queue without
        // updating the weight sum.
        get { return m_player1Queue; }
    }
    public List<UnitManager.UNIT_TYPE> Player2Types
    {
        get { return m_player2Queue; }
    }

    /// <summary>
    /// Method for spawning in units :D
    /// <param name="type">Type of unit to spawn in</param>
    /// <param name="tiles">The tiles that it will occupy</param>
    /// <param name="player">The player who owns the unit</param>
    public void SpawnUnit(UNIT_TYPE type, List<Tile> tiles, int player, GameObject unit)
    {
        //Checks for any null tiles, meaning if anything was misplaced
        foreach (Tile t in tiles)
        {
            // A single tile whose ID is the string "null" aborts the spawn before any component is
            // added. The GameObject is then left unchanged and untracked.
            if (t.ID == "null")
                return;
        }

        //Adds the UnitBase scripts onto it
        Unitbase unitBase = unit.AddComponent<Unitbase>();
        int index = (int)type;
        // HP, attacks, tile count, support type and scout type all come from the UnitParam arrays
        // at the same index, so the enum value selects one column across them. Neither the queue
        // nor the weight is touched here.
        unitBase.SetUp(player, m_param.HP[index], m_param.Attacks[index], m_param.Tiles[index], (m_param.SupportType[index]), (m_param.ScoutType[index]),type);
        unitBase.AssignTiles(tiles);

        //Add to lists :D
        if (player == 1)
        {
            AddUnitP1(unitBase);
        }
        else if (player == 2)
        {
            AddUnitP2(unitBase);
        }
        else //Mac place mode lol
        {
            // For a player number other than 1 or 2, the owner comes from BoardFiller. If that
            // gives neither 1 nor 2, the unit keeps its new component but no list tracks it.
            int p = BoardFiller.Instance.GetPlayer;
            if (p == 1)
                AddUnitP1(unitBase);
            else if (p == 2)
                AddUnitP2(unitBase);
        }
    }

    /// <summary>
    /// removes a unit from tracking.
    /// </summary>
    public void RemoveUnit(Unitbase unit)
    {
        // Unlike NotifyUnitDestroyed, this takes the unit out of the live list, adds it to no Dead
        // list and runs no loss test. Calling both for one unit lowers its category count twice.
        if (unit.Player == 1)
        {
            m_player1Units.Remove(unit);
            // DEFAULT matches no case, so such a unit changes no count.
            switch (unit.Type)
            {
                case UNIT_TYPE.WBC_TCELL:
                case UNIT_TYPE.BAC_LISTE:
                case UNIT_TYPE.VIR_PARVO:
                case UNIT_TYPE.PAR_PLASM:
                    m_player1Basic--;
                    break;
                case UNIT_TYPE.WBC_MACRO:
                case UNIT_TYPE.BAC_LEGIO:
                case UNIT_TYPE.VIR_ROTAV:
                case UNIT_TYPE.PAR_AFTRY:
                    m_player1Tank--;
                    break;
                case UNIT_TYPE.WBC_NETRO:
                case UNIT_TYPE.BAC_STAUR:
                case UNIT_TYPE.VIR_PICOR:
                case UNIT_TYPE.PAR_AMOEB:
                    m_player1Special--;
                    break;
                case UNIT_TYPE.WBC_BCELL:
                case UNIT_TYPE.BAC_STPYO:
                case UNIT_TYPE.VIR_RUBIV:
                case UNIT_TYPE.PAR_TRICH:
                    m_player1Scout--;
                    break;
            }
        }
        else if (unit.Player == 2)
        {
            m_player2Units.Remove(unit);
            switch (unit.Type)
            {
                case UNIT_TYPE.WBC_TCELL:
                case UNIT_TYPE.BAC_LISTE:
                case UNIT_TYPE.VIR_PARVO:
                case UNIT_TYPE.PAR_PLASM:
                    m_player2Basic--;
                    break;
                case UNIT_TYPE.WBC_MACRO:
                case UNIT_TYPE.BAC_LEGIO:
                case UNIT_TYPE.VIR_ROTAV:
                case UNIT_TYPE.PAR_AFTRY:
                    m_player2Tank--;
                    break;
                case UNIT_TYPE.WBC_NETRO:
                case UNIT_TYPE.BAC_STAUR:
                case UNIT_TYPE.VIR_PICOR:
                case UNIT_TYPE.PAR_AMOEB:
                    m_player2Special--;
                    break;
                case UNIT_TYPE.WBC_BCELL:
                case UNIT_TYPE.BAC_STPYO:
                case UNIT_TYPE.VIR_RUBIV:
                case UNIT_TYPE.PAR_TRICH:
                    m_player2Scout--;
                    break;
            }
        }
    }

    /// <summary>
    /// Methods for adding units if we want to spawn from the debug menu
    /// </summary>
    public void AddUnitP1(Unitbase unit)
    {
        // SpawnUnit also routes through here. Any unit passed in lands in player 1's list and
        // counts, whatever its own Player value.
        m_player1Units.Add(unit);
        switch (unit.Type)
        {
            case UNIT_TYPE.WBC_TCELL:
            case UNIT_TYPE.BAC_LISTE:
            case UNIT_TYPE.VIR_PARVO:
            case UNIT_TYPE.PAR_PLASM:
                m_player1Basic++;
                break;
            case UNIT_TYPE.WBC_MACRO:
            case UNIT_TYPE.BAC_LEGIO:
            case UNIT_TYPE.VIR_ROTAV:
            case UNIT_TYPE.PAR_AFTRY:
                m_player1Tank++;
                break;
            case UNIT_TYPE.WBC_NETRO:
            case UNIT_TYPE.BAC_STAUR:
            case UNIT_TYPE.VIR_PICOR:
            case UNIT_TYPE.PAR_AMOEB:
                m_player1Special++;
                break;
            case UNIT_TYPE.WBC_BCELL:
            case UNIT_TYPE.BAC_STPYO:
            case UNIT_TYPE.VIR_RUBIV:
            case UNIT_TYPE.PAR_TRICH:
                m_player1Scout++;
                break;
        }
        // Reparenting lets CleanUpUnits find the unit under the root. Before Initialize the root
        // is null, and the unit becomes a scene root object.
        unit.transform.parent = m_player1Root;
    }
    public void AddUnitP2(Unitbase unit)
    {
        m_player2Units.Add(unit);
        switch (unit.Type)
        {
            case UNIT_TYPE.WBC_TCELL:
            case UNIT_TYPE.BAC_LISTE:
            case UNIT_TYPE.VIR_PARVO:
            case UNIT_TYPE.PAR_PLASM:
                m_player2Basic++;
                break;
            case UNIT_TYPE.WBC_MACRO:
            case UNIT_TYPE.BAC_LEGIO:
            case UNIT_TYPE.VIR_ROTAV:
            case UNIT_TYPE.PAR_AFTRY:
                m_player2Tank++;
                break;
            case UNIT_TYPE.WBC_NETRO:
            case UNIT_TYPE.BAC_STAUR:
            case UNIT_TYPE.VIR_PICOR:
            case UNIT_TYPE.PAR_AMOEB:
                m_player2Special++;
                break;
            case UNIT_TYPE.WBC_BCELL:
            case UNIT_TYPE.BAC_STPYO:
            case UNIT_TYPE.VIR_RUBIV:
            case UNIT_TYPE.PAR_TRICH:
                m_player2Scout++;
                break;
        }
        unit.transform.parent = m_player2Root;
    }

    /// <summary>
    /// Getters for unit counts.
    /// </summary>
    public int P1Basic { get { return m_player1Basic; } }
    public int P1Tank { get { return m_player1Tank; } }
    public int P1Special { get { return m_player1Special; } }
    public int P1Scout { get { return m_player1Scout; } }
    public int P2Basic { get { return m_player2Basic; } }
    public int P2Tank { get { return m_player2Tank; } }
    public int P2Special { get { return m_player2Special; } }
    public int P2Scout { get { return m_player2Scout; } }

    /// <summary>
    /// Notify the manager that a unit has died.
    /// </summary>
    public void NotifyUnitDestroyed(Unitbase unit)
    {
        // The unit stays in m_player1Units. The attack sums leave it out through their IsAlive
        // check, not by removal.
        if (unit.Player == 1)
        {
            m_player1Dead.Add(unit);
            switch (unit.Type)
            {
                case UNIT_TYPE.WBC_TCELL:
                case UNIT_TYPE.BAC_LISTE:
                case UNIT_TYPE.VIR_PARVO:
                case UNIT_TYPE.PAR_PLASM:
                    m_player1Basic--;
                    break;
                case UNIT_TYPE.WBC_MACRO:
                case UNIT_TYPE.BAC_LEGIO:
                case UNIT_TYPE.VIR_ROTAV:
                case UNIT_TYPE.PAR_AFTRY:
                    m_player1Tank--;
                    break;
                case UNIT_TYPE.WBC_NETRO:
                case UNIT_TYPE.BAC_STAUR:
                case UNIT_TYPE.VIR_PICOR:
                case UNIT_TYPE.PAR_AMOEB:
                    m_player1Special--;
                    break;
                case UNIT_TYPE.WBC_BCELL:
                case UNIT_TYPE.BAC_STPYO:
                case UNIT_TYPE.VIR_RUBIV:
                case UNIT_TYPE.PAR_TRICH:
                    m_player1Scout--;
                    break;
            }
            // Every death re-runs the loss test, so losing the last unit that has attack ends the
            // game at once.
            CheckPlayerStatus(1);
        }
        else if (unit.Player == 2)
        {
            m_player2Dead.Add(unit);
            switch (unit.Type)
            {
                case UNIT_TYPE.WBC_TCELL:
                case UNIT_TYPE.BAC_LISTE:
                case UNIT_TYPE.VIR_PARVO:
                case UNIT_TYPE.PAR_PLASM:
                    m_player2Basic--;
                    break;
                case UNIT_TYPE.WBC_MACRO:
                case UNIT_TYPE.BAC_LEGIO:
                case UNIT_TYPE.VIR_ROTAV:
                case UNIT_TYPE.PAR_AFTRY:
                    m_player2Tank--;
                    break;
                case UNIT_TYPE.WBC_NETRO:
                case UNIT_TYPE.BAC_STAUR:
                case UNIT_TYPE.VIR_PICOR:
                case UNIT_TYPE.PAR_AMOEB:
                    m_player2Special--;
                    break;
                case UNIT_TYPE.WBC_BCELL:
                case UNIT_TYPE.BAC_STPYO:
                case UNIT_TYPE.VIR_RUBIV:
                case UNIT_TYPE.PAR_TRICH:
                    m_player2Scout--;
                    break;
            }
            CheckPlayerStatus(2);
        }
    }

    /// <summary>
    /// Checks if now we have a winner :D
    /// </summary>
    private void CheckPlayerStatus(int player)
    {
        if (player == 1)
        {
            // The total is computed fresh, so a player whose units all have zero attack loses too.
            // GetP1Attacks also returns 0 when any live unit has a missing tile.
            if (GetP1Attacks <= 0)
            {
                m_winner = 2;
                // m_winner is not checked first, so each later call that finds no attacks ends
                // gameplay and plays the victory sound again.
                GameManager.Instance.EndGameplay();

                Main.Instance.SoundManager.ClearAllSounds();
                Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.Victory, 0f);
            }
        }
        else if (player == 2)
        {
            if (GetP2Attacks <= 0)
            {
                m_winner = 1;
                GameManager.Instance.EndGameplay();

                Main.Instance.SoundManager.ClearAllSounds();
                Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.Victory, 0f);
            }
        }
    }

    /// <summary>
    /// Getter for the winner :D
    /// </summary>
    public int Winner { get { return m_winner; } }

    /// <summary>
    /// Getters for the list of unit objects :D
    /// </summary>
    public List<Unitbase> Player1Units { get { return m_player1Units; } }
    public List<Unitbase> Player2Units { get { return m_player2Units; } }
    public List<Unitbase> Player1Dead { get { return m_player1Dead; } }
    public List<Unitbase> Player2Dead { get { return m_player2Dead; } }

    /// <summary>
    /// Getters for amounts
    /// </summary>
    public int Player1Weight { get { return m_player1Weight; } }
    public int Player2Weight { get { return m_player2Weight; } }
    public int MaxWeight
    {
        get { return m_maxWeight; }
        set
        {
            // Setting the cap does not recheck the queues. A lower cap can leave a queue heavier
            // than the cap; only later AddUnit calls are refused.
            m_maxWeight = value;
        }
    }

    /// <summary>
    /// Method used for actually checking the weight. Returns appropriately.
    /// </summary>
    public bool CheckWeight(int player, UnitManager.UNIT_TYPE type)
    {
        int index = (int)type;
        if(player == 1)
        {
            // Strict greater-than, so reaching the cap exactly passes: weight 11 plus 4 with cap
            // 15 is allowed.
            if (m_player1Weight + m_param.Weight[index] > m_maxWeight)
            {
                return false;
            }
        }
        else if (player == 2)
        {
            if (m_player2Weight + m_param.Weight[index] > m_maxWeight)
            {
                return false;
            }
        }

        // Player numbers other than 1 and 2 always pass.
        return true;
    }

    /// <summary>
    /// Checks whether a white blood cell player still has attacks
    /// </summary>
    public bool HasAttack(int player)
    {

        if (player == 1)
        {
            // Only the WBC race can get true from here. For other races the method returns false
            // even with attacks left.
            if (QuestManager.Instance.P1Race == QuestManager.RACE.WBC)
            {
                foreach (Unitbase u in m_player1Units)
                {
                    // Attack values are refreshed before summing, and GetP1Attacks refreshes them
                    // once more itself.
                    u.RecalculateAttack();
                }
                if (GetP1Attacks > 0)
                    return true;
            }
        }
        else if (player == 2)
        {
            if (QuestManager.Instance.P2Race == QuestManager.RACE.WBC)
            {
                foreach (Unitbase u in m_player2Units)
                {
                    u.RecalculateAttack();
                }
                if (GetP2Attacks > 0)
                    return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Endturn method to check if someone lost
    /// </summary>
    public void CheckAttack(int player)
    {
        // The same loss test that NotifyUnitDestroyed runs, exposed for the end of a turn.
        CheckPlayerStatus(player);
    }

    /// <summary>
    /// Refresh the maximum attacks
    /// </summary>
    public void RefreshMaxAttacks()
    {
        //End turn start turn
        m_p1MaxAttacks = GetP1Attacks;
        // Reading both properties also recalculates WBC attacks and can prune player 2's list.
        m_p2MaxAttacks = GetP2Attacks;
    }

    /// <summary>
    /// Method to get the total amount of units we're allowed to move
    /// </summary>
    public int GetP1Attacks
    {
        get
        {
            int amt = 0;

            // For WBC units the Attack value is recalculated before every sum, so even reading
            // this property changes unit state.
            if (QuestManager.Instance.P1Race == QuestManager.RACE.WBC)
            {
                foreach (Unitbase u in m_player1Units)
                {
                    u.RecalculateAttack();
                }
            }

            for (int i = 0; i < m_player1Units.Count; ++i)
            {
                // Unity's equality checks skip components and objects already destroyed. IsAlive
                // skips units that died but remain in the list.
                if (m_player1Units[i] != null && m_player1Units[i].IsAlive && m_player1Units[i].gameObject != null)
                {
                    for (int j = 0; j < m_player1Units[i].Tiles.Count; ++j)
                    {
                        //No attacks LOL
                        if ((m_player1Units[i].Tiles[j] == null || m_player1Units[i].Tiles[j].ID == "null"))
                        {
                            // One live unit with a missing or "null" tile makes the whole total 0,
                            // which CheckPlayerStatus treats as a loss. Example: attacks 2, 1 and
                            // 3 sum to 6, but if the second unit had a "null" tile the result is
                            // 0.
                            return 0;
                        }
                    }

                    amt += m_player1Units[i].Attack;
                }
            }
            return amt;
        }
    }
    public int GetP2Attacks
    {
        get
        {
            // The recalculation runs over the list before the pruning below, so units about to be
            // removed are recalculated too.
            if (QuestManager.Instance.P2Race == QuestManager.RACE.WBC)
            {
                foreach (Unitbase u in m_player2Units)
                {
                    u.RecalculateAttack();
                }
            }

            int amt = 0;
            for (int i = 0; i < m_player2Units.Count; ++i)
            {
                if (m_player2Units[i] != null)
                {
                    if (m_player2Units[i].IsAlive && m_player2Units[i].gameObject != null)
                    {
                        // Unlike GetP1Attacks, a unit with a missing or "null" tile is taken out
                        // of m_player2Units and skipped instead of zeroing the total. Its category
                        // count is not lowered.
                        bool removed = false;
                        for (int j = 0; j < m_player2Units[i].Tiles.Count; ++j)
                        {
                            //Kills debug units lol
                            if ((m_player2Units[i].Tiles[j] == null || m_player2Units[i].Tiles[j].ID == "null"))
                            {
                                m_player2Units.RemoveAt(i);
                                removed = true;
                                break;
                            }
                        }

                        if (removed)
                        {
                            // Stepping i back keeps the loop on the element that slid into the
                            // removed slot.
                            --i;
                            continue;
                        }

                        amt += m_player2Units[i].Attack;
                    }
                    else if (m_player2Units[i].gameObject == null)
                    {
                        // The postfix i-- removes the current slot and then steps back, so the
                        // next pass looks at the element that moved into it.
                        m_player2Units.RemoveAt(i--);
                    }
                }
            }
            return amt;
        }
    }

    /// <summary>
    /// Gets the amount of scouts alive :D
    /// </summary>
    public int GetP1Scouts
    {
        get
        {
            int scouts = 0;
            foreach (Unitbase unit in m_player1Units)
            {
                if (unit != null && unit.IsAlive)
                {
                    // Any nonzero ScoutType counts, whatever its value, but only for units still
                    // alive.
                    if (unit.ScoutType != 0)
                        scouts++;
                }
            }
            return scouts;
        }
    }
    public int GetP2Scouts
    {
        get
        {
            int scouts = 0;
            foreach (Unitbase unit in m_player2Units)
            {
                if (unit != null && unit.IsAlive)
                {
                    if (unit.ScoutType != 0)
                        scouts++;
                }
            }
            return scouts;
        }
    }

    /// <summary>
    /// Limiting attacks method
    /// </summary>
    public void AddAttackCount(int player)
    {
        // Unknown player numbers are ignored.
        if (player == 1)
            m_p1CurrentAttacks++;
        else if (player == 2)
            m_p2CurrentAttacks++;
    }

    /// <summary>
    /// Add to scouting method
    /// </summary>
    public void AddScoutCount(int player)
    {
        if (player == 1)
        {
            m_p1CurrentScouts++;
        }
        else if (player == 2)
        {
            m_p2CurrentScouts++;
        }    
    }

    /// <summary>
    /// Resetting methods
    /// </summary>
    public void ResetActions(int player)
    {
        if (player == 1)
        {
            // NotifyEndTurn calls this for the player whose turn ends.
            m_p1CurrentScouts = 0;
            m_p1CurrentAttacks = 0;
        }
        else if (player == 2)
        {
            m_p2CurrentScouts = 0;
            m_p2CurrentAttacks = 0;
        }
    }

    /// <summary>
    /// Check to see if player can still attack
    /// </summary>
    public bool HasAttacksLeft(int player)
    {
        if (player == 1)
        {
            // Compares against the attack total computed now, not the stored max. With a total of
            // 3, two attacks used gives true and three gives false.
            if (m_p1CurrentAttacks < GetP1Attacks)
                return true;
        }
        else if (player == 2)
        {
            if (m_p2CurrentAttacks < GetP2Attacks)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Check to see if player can still scout
    /// </summary>
    public bool HasScoutsLeft(int player)
    {
        if (player == 1)
        {
            // Each live scout allows one scout action per turn: 2 scouts with 1 used gives true.
            if (m_p1CurrentScouts < GetP1Scouts)
                return true;
        }
        else if (player == 2)
        {
            if (m_p2CurrentScouts < GetP2Scouts)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Add a max attack for player lol
    /// </summary>
    public void AddMaxAttack(int player)
    {
        // NotifyGameStart and RefreshMaxAttacks overwrite the raised value with a fresh total.
        if (player == 1)
            m_p1MaxAttacks++;
        else if (player == 2)
            m_p2MaxAttacks++;
    }

    /// <summary>
    /// Getters for attack counts
    /// </summary>
    public int Player1MaxAttacks { get { return m_p1MaxAttacks; } }
    public int Player2MaxAttacks { get { return m_p2MaxAttacks; } }
    public int Player1CurrentAttacks { get { return m_p1CurrentAttacks; } }
    public int Player2CurrentAttacks { get { return m_p2CurrentAttacks; } }
    public int Player1CurrentScouts { get { return m_p1CurrentScouts; } }
    public int Player2CurrentScouts { get { return m_p2CurrentScouts; } }


    /// <summary>
    /// Method to initialize of course
    /// </summary>
    public void Initialize()
    {
        //Initialize me some roots!
        GameObject Root1 = new GameObject("Player1 Root");
        // The roots are children of the manager, so destroying the manager's GameObject takes them
        // along. A second Initialize adds another pair and leaves the old ones in place.
        m_player1Root = Root1.transform;
        Root1.transform.parent = transform;
        GameObject Root2 = new GameObject("Player2 Root");
        m_player2Root = Root2.transform;
        Root2.transform.parent = transform;

        //Create new unit parameters
        m_param = new UnitParam();

        //Load in HP bars
        m_loadedHPBg = (GameObject)Resources.Load(HP_BG, typeof(GameObject));
        // Resources.Load returns null when no asset is at the path, and that null is what the
        // units then receive.
        m_loadedHPGreen = (GameObject)Resources.Load(HP_GREEN, typeof(GameObject));
        m_loadedHPYellow = (GameObject)Resources.Load(HP_YELLOW, typeof(GameObject));
        m_loadedHPRed = (GameObject)Resources.Load(HP_RED, typeof(GameObject));
    }

    /// <summary>
    /// Method to notify the current game has started
    /// </summary>
    public void NotifyGameStart()
    {
        // Null entries are skipped. Every other unit gets the four HP prefabs once the game
        // starts.
        foreach(Unitbase unit in m_player1Units)
        {
            if(unit != null)
            {
                unit.GameStartTrigger(m_loadedHPBg, m_loadedHPGreen, m_loadedHPYellow, m_loadedHPRed);
            }
        }

        foreach (Unitbase unit in m_player2Units)
        {
            if (unit != null)
            {
                unit.GameStartTrigger(m_loadedHPBg, m_loadedHPGreen, m_loadedHPYellow, m_loadedHPRed);
            }
        }

        //Refresh maximum attacks
        m_p1MaxAttacks = GetP1Attacks;
        m_p2MaxAttacks = GetP2Attacks;
        // Both players are checked at once, so a side with no attacks at the start loses
        // immediately. If both have none, player 1 is checked first and sets the winner to 2; the
        // second check then sets it to 1 and ends gameplay again.
        CheckPlayerStatus(1);
        CheckPlayerStatus(2);
    }

    /// <summary>
    /// Method to notify the end of a turn :D
    /// </summary>
    public void NotifyEndTurn(int player)
    {
        // Only the ending player's counters are cleared; the other player's stay as they were.
        ResetActions(player);
        if (player == 1)
        {
            foreach (Unitbase unit in m_player1Units)
            {
                if (unit != null)
                {
                    unit.EndTurnTrigger();
                }
            }
            // WBC units also get the trigger at the end of the opponent's turn. They receive it
            // after every turn, while other races receive it only after their own.
            if (QuestManager.Instance.P2Race == QuestManager.RACE.WBC)
            {
                foreach (Unitbase unit in m_player2Units)
                {
                    if (unit != null)
                    {
                        unit.EndTurnTrigger();
                    }
                }
            }
        }
        else if (player == 2)
        {
            foreach (Unitbase unit in m_player2Units)
            {
                if (unit != null)
                {
                    unit.EndTurnTrigger();
                }
            }
            if (QuestManager.Instance.P1Race == QuestManager.RACE.WBC)
            {
                foreach (Unitbase unit in m_player1Units)
                {
                    if (unit != null)
                    {
                        unit.EndTurnTrigger();
                    }
                }
            }
        }
    }
    /// <summary>
    /// Simple get method
    /// </summary>
    public UnitParam UnitParam
    {
        get { return m_param; }
    }

    /// <summary>
    /// Accomplishment check method
    /// </summary>
    public void CheckUnits()
    {
        //First unit as "reference"
        UNIT_TYPE type = m_player1Units[0].Type;

        //If the unit types are different, stop code immediately
        foreach (Unitbase unit in m_player1Units)
        {
            // Null entries are ignored here, but m_player1Units[0] is read directly, so the list
            // must hold at least one unit and its first entry must not be null. Only player 1's
            // units are checked.
            if (unit != null && unit.Type != type)
                return;
        }

        //Decide group
        int group = -1;
        // Groups follow the slot order of the enum families: 0 basic, 1 tank, 2 special, 3 scout.
        switch (type)
        {
            case UNIT_TYPE.WBC_TCELL:
            case UNIT_TYPE.BAC_LISTE:
            case UNIT_TYPE.VIR_PARVO:
            case UNIT_TYPE.PAR_PLASM:
                group = 0;
                break;
            case UNIT_TYPE.WBC_MACRO:
            case UNIT_TYPE.BAC_LEGIO:
            case UNIT_TYPE.VIR_ROTAV:
            case UNIT_TYPE.PAR_AFTRY:
                group = 1;
                break;
            case UNIT_TYPE.WBC_NETRO:
            case UNIT_TYPE.BAC_STAUR:
            case UNIT_TYPE.VIR_PICOR:
            case UNIT_TYPE.PAR_AMOEB:
                group = 2;
                break;
            case UNIT_TYPE.WBC_BCELL:
            case UNIT_TYPE.BAC_STPYO:
            case UNIT_TYPE.VIR_RUBIV:
            case UNIT_TYPE.PAR_TRICH:
                group = 3;
                break;
        }

        //If nonsense was passed in, return
        if (group == -1)
            return;

        //Call the quest manager
        QuestManager.Instance.AddAchievement(QuestManager.Instance.P1Race, group);
    }

    /// <summary>
    /// Destroys all the units LOL
    /// </summary>
    public void CleanUpUnits()
    {
        // Destroy takes effect at the end of the frame, so the children stay enumerable during the
        // loop. Both roots must exist, meaning Initialize has run.
        foreach (Transform child in m_player1Root)
        {
            GameObject.Destroy(child.gameObject);
        }
        foreach (Transform child in m_player2Root)
        {
            GameObject.Destroy(child.gameObject);
        }
        // Only the live lists are cleared. Dead lists, category counts, queues, weights and action
        // counters keep their values.
        m_player1Units.Clear();
        m_player2Units.Clear();
    }

    /// <summary>
    /// Destroy me.
    /// </summary>
    public void DestroyManager()
    {
        // Clearing s_manager last makes Instance return null for later callers. The component
        // itself goes away only at the end of the frame, with its GameObject.
        CleanUpUnits();

        if (m_player1Root != null)
            GameObject.Destroy(m_player1Root.gameObject);
        if (m_player2Root != null)
            GameObject.Destroy(m_player2Root.gameObject);

        GameObject.Destroy(gameObject);
        s_manager = null;
    }

    /// <summary>
    /// Returns the needed tile count for a given unit
    /// </summary>
    public int TileCount(UNIT_TYPE type)
    {
        // Types in the same category can need different counts: WBC_MACRO and BAC_LEGIO are both
        // tanks but take 3 and 4 tiles. DEFAULT and any unlisted value give 0.
        switch (type)
        {
            case UNIT_TYPE.WBC_TCELL:
            case UNIT_TYPE.WBC_NETRO:
            case UNIT_TYPE.BAC_LISTE:
            case UNIT_TYPE.BAC_STAUR:
            case UNIT_TYPE.VIR_PICOR:
            case UNIT_TYPE.PAR_PLASM:
            case UNIT_TYPE.PAR_TRICH:
                return (1);
            case UNIT_TYPE.WBC_BCELL:
            case UNIT_TYPE.BAC_STPYO:
            case UNIT_TYPE.VIR_RUBIV:
            case UNIT_TYPE.VIR_ROTAV:
            case UNIT_TYPE.PAR_AMOEB:
                return (2);
            case UNIT_TYPE.WBC_MACRO:
            case UNIT_TYPE.VIR_PARVO:
                return (3);
            case UNIT_TYPE.BAC_LEGIO:
                return (4);
            case UNIT_TYPE.PAR_AFTRY:
                return (5);
            default:
                return (0);
        }
    }

    /// <summary>
    /// Checkers for preview phase
    /// </summary>
    public bool Confirm1Tile(UNIT_TYPE type, Tile t)
    {
        // The type is not used. A tile passes when nothing stands on it and it has a GameObject.
        if (t.ContainedUnit == null && t.TileGameObject != null)
            return (true);
        return (false);
    }
    public bool Confirm2Tile(UNIT_TYPE type, Tile t1, Tile t2)
    {
        if (t1.ContainedUnit == null && t1.TileGameObject != null)
            if (t2.ContainedUnit == null && t2.TileGameObject != null)
            {
                // t2's ID is compared against each of t1's six neighbours, so t2 must be directly
                // adjacent to t1.
                for (int x = 0; x < 6; ++x)
                {
                    if (t1.GetAdjacentTile(x).ID == t2.ID)
                        return (true);
                }
            }
        return (false);
    }
    public bool Confirm3Tile(UNIT_TYPE type, Tile t1, Tile t2, Tile t3)
    {
        //Null check
        if (t1.ContainedUnit == null && t1.TileGameObject != null)
            if (t2.ContainedUnit == null && t2.TileGameObject != null)
                if (t3.ContainedUnit == null && t3.TileGameObject != null)
                {
                    //Special case brotha
                    if (type == UNIT_TYPE.PAR_AFTRY)
                    {
                        // Using the same direction x for both steps requires t1, t2 and t3 to lie
                        // in one straight line, with t2 in the middle.
                        for (int x = 0; x < 6; ++x)
                        {
                            if (t1.GetAdjacentTile(x).ID == t2.ID && t2.GetAdjacentTile(x).ID == t3.ID)
                                return (true);
                        }
                    }
                    else
                    {
                        //Make sure all 3 are lineup right
                        for (int x = 0; x < 6; ++x)
                        {
                            //If 1 and 2 are next to each other
                            if (t1.GetAdjacentTile(x).ID == t2.ID)
                            {
                                //one other combo is compared and we're done lol
                                for (int y = 0; y < 6; ++y)
                                {
                                    // Other types need all three tiles mutually adjacent, forming
                                    // a compact triangle: t2 and t3 next to t1, and t3 next to t2.
                                    if (t1.GetAdjacentTile(y).ID == t3.ID)
                                    {
                                        for (int z = 0; z < 6; ++z)
                                        {
                                            // Each test scans all six directions, so only
                                            // adjacency matters, not which direction it lies in.
                                            if (t2.GetAdjacentTile(z).ID == t3.ID)
                                                return (true);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
        return (false);
    }
    public bool Confirm4Tile(UNIT_TYPE type, Tile t1, Tile t2, Tile t3, Tile t4)
    {
        //Null check
        if (t1.ContainedUnit == null && t1.TileGameObject != null)
            if (t2.ContainedUnit == null && t2.TileGameObject != null)
                if (t3.ContainedUnit == null && t3.TileGameObject != null)
                    if (t4.ContainedUnit == null && t4.TileGameObject != null)
                    {
                        //Make sure all 4 are lineup right
                        for (int x = 0; x < 6; ++x)
                        {
                            //If 1 and 2 are next to each other
                            if (t1.GetAdjacentTile(x).ID == t2.ID)
                            {
                                // Two shapes pass, each made of two triangles sharing an edge. In
                                // this branch, t1, t2 and t3 are mutually adjacent and t4 touches
                                // t3 and either t1 or t2; the other branch is below.
                                for (int y = 0; y < 6; ++y)
                                {
                                    //1 next to 3
                                    if (t1.GetAdjacentTile(y).ID == t3.ID)
                                    {
                                        for (int z = 0; z < 6; ++z)
                                        {
                                            //One of 2 next to 3
                                            if (t2.GetAdjacentTile(z).ID == t3.ID)
                                            {
                                                for (int xx = 0; xx < 6; ++xx)
                                                {
                                                    //3 next to 4
                                                    if (t3.GetAdjacentTile(xx).ID == t4.ID)
                                                    {
                                                        //Check either next to 4
                                                        for (int yy = 0; yy < 6; ++yy)
                                                        {
                                                            // Example: t1, t2 and t3 form a triangle and t4
                                                            // touches t3 and t2, so the four tiles make a
                                                            // rhombus.
                                                            if (t1.GetAdjacentTile(yy).ID == t4.ID)
                                                                return (true);
                                                            if (t2.GetAdjacentTile(yy).ID == t4.ID)
                                                                return (true);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    //2 next to 3
                                    else if (t2.GetAdjacentTile(y).ID == t3.ID)
                                    {
                                        // Reached for a direction y where t1's neighbour is not t3
                                        // but t2's is. t4 must then touch t2, t1 and t3, giving
                                        // the triangles t1-t2-t4 and t2-t3-t4.
                                        for (int xx = 0; xx < 6; ++xx)
                                        {
                                            if (t2.GetAdjacentTile(xx).ID == t4.ID)
                                            {
                                                //Check either next to 4
                                                for (int yy = 0; yy < 6; ++yy)
                                                {
                                                    if (t1.GetAdjacentTile(yy).ID == t4.ID)
                                                    {
                                                        for (int zz = 0; zz < 6; ++zz)
                                                        {
                                                            // t4 must also touch t3 to close the second
                                                            // triangle.
                                                            if (t4.GetAdjacentTile(zz).ID == t3.ID)
                                                                return (true);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

        // Any failed occupancy or adjacency test ends here.
        return (false);
    }
}
