/*
 * Places unit groups on the board, either from fixed tile lists or by random search, using
 * SelectTile calls followed by one ConfirmSelectedTiles call per group. SetUpAIBoard is the entry
 * point for the second player. It chooses a fixed layout by race and map, a fixed tutorial layout,
 * or _AutoFillBoard. _AutoFillBoard fills m_typeQueue with a random mix of unit types and hands it
 * to a per-race _Assign method. Those methods pop types off the end of the list and call shape
 * placers that draw free anchor tiles from m_allowableIndices. SetUpPlayerBoard and
 * SetUpPlayerBoard2 fill the first player's tutorial board with fixed layouts.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Exposes one instance through s_filler, which Awake sets and OnDestroy clears, so other code
/// reaches it through Instance. The random placers need m_manager, and only the setup entry points
/// assign it, so one of those must run before any _Assign method.
/// </summary>
public class BoardFiller : MonoBehaviour
{
    /// <summary>
    /// Taken lazily from BoardManager.Instance by SetUpAIBoard and each _SetUp method. The
    /// _AssignSingle, _AssignDouble, _AssignTripleTri, _AssignTripleLin and _AssignQuad placers
    /// read it without checking, so it must already be set when they run.
    /// </summary>
    private BoardManager m_manager;
    private int m_activePlayer;

    /// <summary>
    /// Read only by SetUpAIBoard. When true, the second board is filled randomly, or with the fixed
    /// tutorial layout if a Tutorial instance exists. When false, the fixed layouts chosen by race
    /// and map are used.
    /// </summary>
    private bool b_automateTest = true;

    /// <summary>
    /// Holds the unit types still to place. _AutoFillBoard clears and refills it, and the race's
    /// _Assign method empties it by removing entries from the end.
    /// </summary>
    private List<UnitManager.UNIT_TYPE> m_typeQueue = new List<UnitManager.UNIT_TYPE>();
    /// <summary>
    /// Holds candidate tile indices for random anchors. _AutoFillBoard adds 0 to 69, and each
    /// placer removes the tiles it uses plus any anchor it finds unusable.
    /// </summary>
    private List<int> m_allowableIndices = new List<int>();

    public static BoardFiller s_filler = null;

    void Awake()
    {
        // Last Awake wins: if two components exist, Instance points at whichever woke last.
        s_filler = this;
    }
    public static BoardFiller Instance
    {
        get { return s_filler; }
    }

    void OnDestroy()
    {
        // Clears the static reference so Instance returns null after this component is destroyed.
        s_filler = null;
    }

    public int GetPlayer
    {
        get { return m_activePlayer; }
    }

    //-----------------
    //---Map Setups
    //----------------
    private void _SetUpWBC(QuestManager.MAP map)
    {
        // Fetched on demand, so these fixed layouts work even when SetUpAIBoard was not the
        // caller.
        if (m_manager == null)
        {
            m_manager = BoardManager.Instance;
        }
        switch (map)
        {
            case QuestManager.MAP.THROAT:
                //Throat

                int choice = Random.Range(0,1);
                // choice picks one predefined layout for this map, and case 0 holds the layout's
                // tile list.
                switch (choice)
                {
                    case 0:
                        //Extended Pineapple Silhoette
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(0));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(1));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(10));
                        // Pattern for every fixed layout: select each tile of a group by index on
                        // player 2's board, then confirm once with that group's unit type. Here
                        // tiles 0, 1 and 10 form one WBC_MACRO, a three-tile group like the ones
                        // _AssignTripleTri builds in the random fill.
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_MACRO);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(4));
                        // Single-tile groups such as this WBC_TCELL match the one-tile size that
                        // _AssignWBC gives TCELLs through _AssignSingle.
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(9));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(24));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(27));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(36));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(37));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_MACRO);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(29));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(42));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(51));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(52));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_MACRO);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(66));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(69));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);
                        break;

                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    default:
                        break;
                }

            break;

            case QuestManager.MAP.BRAIN:
                //Brain

                int selection = Random.Range(0, 1);
                switch (selection)
                {
                    case 0:
                        //Hidden Kitten

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(41));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(50));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(51));
                        // Brain layout: three tiles, 41, 50 and 51, confirmed as one WBC_MACRO
                        // group.
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_MACRO);

                        //Left Ear
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(3));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(7));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

                        //Right Ear
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(20));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(37));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

                        //Feet
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(57));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(68));
                        // Two tiles, 57 and 68, form one WBC_BCELL, the same two-tile size that
                        // _AssignDouble gives BCELLs.
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_BCELL);

                        //Eyes
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(27));
                        // WBC_NETRO is placed only in these fixed layouts, because _AssignWBC has
                        // no case for it and _AutoFillBoard never queues it.
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_NETRO);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(30));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_NETRO);
                        break;

                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    default:
                        break;
                }
            
            break;

            case QuestManager.MAP.STOMACH:
            //Stomach

            break;

            case QuestManager.MAP.HEART:
            //Heart

            break;

            case QuestManager.MAP.LUNGS:
            //Lungs

            break;
        }
    }
    /// <summary>
    /// Fixed bacterial layouts for player 2. Only THROAT has tiles; every other map falls through
    /// with nothing placed.
    /// </summary>
    private void _SetUpBac(QuestManager.MAP map)
    {
        if (m_manager == null)
        {
            m_manager = BoardManager.Instance;
        }
        switch (map)
        {
            case QuestManager.MAP.THROAT:
                //Throat

                int choice = Random.Range(0,1);
                switch (choice)
                {
                    case 0:
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(3));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(12));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(13));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(23));
                        // BAC_LEGIO takes four tiles per group, here 3, 12, 13 and 23, matching
                        // the four-tile shape that _AssignQuad builds in the random fill.
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LEGIO);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(18));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(19));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(29));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(28));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LEGIO);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(47));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(48));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(57));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(58));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LEGIO);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(15));
                        // BAC_LISTE groups are single tiles: 15, 40 and 44 each get their own
                        // confirm.
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LISTE);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(40));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LISTE);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(44));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LISTE);
                        break;

                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    default:
                        break;
                }

                break;

            case QuestManager.MAP.BRAIN:
                //Brain

            
            break;

            case QuestManager.MAP.STOMACH:
            //Stomach

            break;

            case QuestManager.MAP.HEART:
            //Heart

            break;

            case QuestManager.MAP.LUNGS:
            //Lungs

            break;
        }
    }
    /// <summary>
    /// Fixed viral layouts for player 2. Only THROAT has tiles.
    /// </summary>
    private void _SetUpVir(QuestManager.MAP map)
    {
        if (m_manager == null)
        {
            m_manager = BoardManager.Instance;
        }
        switch (map)
        {
            case QuestManager.MAP.THROAT:
                //Throat

                int choice = Random.Range(0,1);
                switch (choice)
                {
                    case 0:
                        //Mouse
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(0));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(1));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(10));
                        // VIR_PARVO uses three tiles per group, matching _AssignTripleTri in the
                        // random fill. There are three such groups here: 0/1/10, 16/26/27 and
                        // 50/60/61.
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.VIR_PARVO);

                       m_manager.SelectTile(m_manager.GetPlayer2Tile(16));
                       m_manager.SelectTile(m_manager.GetPlayer2Tile(26));
                       m_manager.SelectTile(m_manager.GetPlayer2Tile(27));
                       m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.VIR_PARVO);

                       m_manager.SelectTile(m_manager.GetPlayer2Tile(50));
                       m_manager.SelectTile(m_manager.GetPlayer2Tile(60));
                       m_manager.SelectTile(m_manager.GetPlayer2Tile(61));
                       m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.VIR_PARVO);

                       m_manager.SelectTile(m_manager.GetPlayer2Tile(44));
                       m_manager.SelectTile(m_manager.GetPlayer2Tile(54));
                       // VIR_ROTAV uses two tiles, 44 and 54, and then 59 and 69, the same size
                       // that _AssignDouble gives.
                       m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.VIR_ROTAV);

                       m_manager.SelectTile(m_manager.GetPlayer2Tile(59));
                       m_manager.SelectTile(m_manager.GetPlayer2Tile(69));
                       m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.VIR_ROTAV);

                       m_manager.SelectTile(m_manager.GetPlayer2Tile(9));
                       // One single-tile VIR_PICOR on tile 9 completes this layout.
                       m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.VIR_PICOR);

                        break;

                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    default:
                        break;
                }

                break;

            case QuestManager.MAP.BRAIN:
                //Brain

                break;

            case QuestManager.MAP.STOMACH:
                //Stomach

                break;

            case QuestManager.MAP.HEART:
                //Heart

                break;

            case QuestManager.MAP.LUNGS:
                //Lungs

                break;
        }
    }
    /// <summary>
    /// Fixed parasite layouts for player 2. Only THROAT has tiles.
    /// </summary>
    private void _SetUpPar(QuestManager.MAP map)
    {
        if (m_manager == null)
        {
            m_manager = BoardManager.Instance;
        }
        switch (map)
        {
            case QuestManager.MAP.THROAT:
                //Throat

                int choice = Random.Range(0,1);
                switch (choice)
                {
                    case 0:
                        //Dog
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(51));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(52));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(53));
                        // PAR_AFTRY occupies three consecutive indices, 51, 52 and 53. In the
                        // random fill it is the only type placed by the straight-line placer
                        // _AssignTripleLin.
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.PAR_AFTRY);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(5));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(6));
                        // PAR_AMOEB groups are two tiles each (5/6 and 9/18), and PAR_PLASM groups
                        // are single tiles (2, 32, 55).
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.PAR_AMOEB);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(9));
                        m_manager.SelectTile(m_manager.GetPlayer2Tile(18));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.PAR_AMOEB);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(2));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.PAR_PLASM);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(32));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.PAR_PLASM);

                        m_manager.SelectTile(m_manager.GetPlayer2Tile(55));
                        m_manager.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.PAR_PLASM);
                        break;

                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    default:
                        break;
                }

                break;

            case QuestManager.MAP.BRAIN:
                //Brain

                break;

            case QuestManager.MAP.STOMACH:
                //Stomach

                break;

            case QuestManager.MAP.HEART:
                //Heart

                break;

            case QuestManager.MAP.LUNGS:
                //Lungs

                break;
        }
    }
    //------------------
    //---Tutorial Setups
    //------------------
    public void SetUpPlayerBoard()
    {
        // Tutorial layout on player 1's board through BoardManagerTutorial rather than
        // BoardManager, so m_manager is neither needed nor set here.
        BoardManagerTutorial bM = BoardManagerTutorial.Instance;

        //Extended Pineapple Silhoette
        bM.SelectTile(bM.GetPlayer1Tile(0));
        bM.SelectTile(bM.GetPlayer1Tile(1));
        bM.SelectTile(bM.GetPlayer1Tile(10));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_MACRO);

        bM.SelectTile(bM.GetPlayer1Tile(2));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(3));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(4));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(5));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(6));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(7));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(8));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(9));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(24));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(27));
        bM.SelectTile(bM.GetPlayer1Tile(36));
        bM.SelectTile(bM.GetPlayer1Tile(37));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_MACRO);

        bM.SelectTile(bM.GetPlayer1Tile(42));
        bM.SelectTile(bM.GetPlayer1Tile(52));
        // Two WBC_BCELL pairs, 42/52 and 66/67, are what set this layout apart from
        // SetUpPlayerBoard2.
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_BCELL);

        bM.SelectTile(bM.GetPlayer1Tile(66));
        bM.SelectTile(bM.GetPlayer1Tile(67));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_BCELL);

        bM.SelectTile(bM.GetPlayer1Tile(11));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(12));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);
    }
    /// <summary>
    /// Same player 1 tutorial layout as SetUpPlayerBoard, without the two WBC_BCELL pairs. It
    /// places two WBC_MACRO triples and eleven single WBC_TCELLs.
    /// </summary>
    public void SetUpPlayerBoard2()
    {
        BoardManagerTutorial bM = BoardManagerTutorial.Instance;

        //Extended Pineapple Silhoette
        bM.SelectTile(bM.GetPlayer1Tile(0));
        bM.SelectTile(bM.GetPlayer1Tile(1));
        bM.SelectTile(bM.GetPlayer1Tile(10));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_MACRO);

        bM.SelectTile(bM.GetPlayer1Tile(2));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(3));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(4));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(5));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(6));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(7));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(8));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(9));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(24));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(27));
        bM.SelectTile(bM.GetPlayer1Tile(36));
        bM.SelectTile(bM.GetPlayer1Tile(37));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_MACRO);

        bM.SelectTile(bM.GetPlayer1Tile(11));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);

        bM.SelectTile(bM.GetPlayer1Tile(12));
        bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.WBC_TCELL);
    }
    /// <summary>
    /// Entry point for filling player 2's board. It ensures m_manager is set before any branch that
    /// uses the random placers, then picks a fill mode from b_automateTest.
    /// </summary>
    public void SetUpAIBoard()
    {
        if (m_manager == null)
        {
            m_manager = BoardManager.Instance;
        }
        if (!b_automateTest)
        {
            // Race and map come from QuestManager. A race without a case leaves the board
            // untouched, and so does a map whose _SetUp branch is empty.
            switch (QuestManager.Instance.P2Race)
            {
                case QuestManager.RACE.WBC:
                    _SetUpWBC(QuestManager.Instance.Map);
                    break;
                case QuestManager.RACE.BAC:
                    _SetUpBac(QuestManager.Instance.Map);
                    break;
                case QuestManager.RACE.VIR:
                    _SetUpVir(QuestManager.Instance.Map);
                    break;
                case QuestManager.RACE.PAR:
                    _SetUpPar(QuestManager.Instance.Map);
                    break;
                default:
                    break;
            }
        }
        else
        {

            // With no Tutorial instance the board is filled randomly for P2Race. Otherwise the
            // tutorial board gets a fixed bacterial layout.
            if (Tutorial.Instance == null)
            {
                _AutoFillBoard(QuestManager.Instance.P2Race);
            }
            else
            {
                // Same tiles and types as the THROAT case 0 of _SetUpBac, issued to
                // BoardManagerTutorial: three four-tile BAC_LEGIO groups and three single
                // BAC_LISTE.
                BoardManagerTutorial bM = BoardManagerTutorial.Instance;
                bM.SelectTile(bM.GetPlayer2Tile(3));
                bM.SelectTile(bM.GetPlayer2Tile(12));
                bM.SelectTile(bM.GetPlayer2Tile(13));
                bM.SelectTile(bM.GetPlayer2Tile(23));
                bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LEGIO);

                bM.SelectTile(bM.GetPlayer2Tile(18));
                bM.SelectTile(bM.GetPlayer2Tile(19));
                bM.SelectTile(bM.GetPlayer2Tile(29));
                bM.SelectTile(bM.GetPlayer2Tile(28));
                bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LEGIO);

                bM.SelectTile(bM.GetPlayer2Tile(47));
                bM.SelectTile(bM.GetPlayer2Tile(48));
                bM.SelectTile(bM.GetPlayer2Tile(57));
                bM.SelectTile(bM.GetPlayer2Tile(58));
                bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LEGIO);

                bM.SelectTile(bM.GetPlayer2Tile(15));
                bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LISTE);

                bM.SelectTile(bM.GetPlayer2Tile(40));
                bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LISTE);

                bM.SelectTile(bM.GetPlayer2Tile(44));
                bM.ConfirmSelectedTiles(UnitManager.UNIT_TYPE.BAC_LISTE);
            }
        }
    }

    /// <summary>
    /// Puts Units onto the board randomly.
    /// </summary>
    private void _AutoFillBoard(QuestManager.RACE race)
    {
        // Empties the type queue before building a new mix. The loop below only appends to
        // m_allowableIndices.
        m_typeQueue.Clear();
        // Indices 0 to 69 are the candidate anchors; the fixed layouts address player 2 tiles in
        // the same range.
        for (int i = 0; i < 70; i++)
        {
            m_allowableIndices.Add(i);
        }

        // Integer Random.Range excludes its upper bound, so gen is 0, 1 or 2 and picks one of
        // three unit mixes per race.
        int gen = Random.Range(0, 3);

        switch (race)
        {
            // WBC mixes: gen 0 is nine TCELL and two MACRO (9 + 6 = 15 tiles), gen 1 is one TCELL,
            // one BCELL and three MACRO (1 + 2 + 9 = 12 tiles), and gen 2 is seven TCELL and two
            // BCELL (7 + 4 = 11 tiles).
            case QuestManager.RACE.WBC:
                switch (gen)
                {
                    case 0:
                        for (int i = 0; i < 9; i++)
                        {
                            m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_TCELL);
                        }
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_MACRO);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_MACRO);
                        break;

                    case 1:
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_TCELL);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_BCELL);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_MACRO);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_MACRO);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_MACRO);
                        break;

                    case 2:
                        for (int i = 0; i < 7; i++)
                        {
                            m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_TCELL);
                        }
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_BCELL);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.WBC_BCELL);
                        break;
                }
                // The queue is passed by reference and emptied by the assigner, so m_typeQueue is
                // empty afterwards.
                _AssignWBC(m_typeQueue);
                break;

            // BAC mixes: gen 0 is six LISTE and one LEGIO (6 + 4 = 10 tiles), gen 1 is three LISTE
            // and two STPYO (3 + 4 = 7), and gen 2 is four LISTE and two STPYO (4 + 4 = 8).
            case QuestManager.RACE.BAC:
                switch (gen)
                {
                    case 0:
                        for (int i = 0; i < 6; i++)
                        {
                            m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_LISTE);
                        }
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_LEGIO);
                        break;

                    case 1:
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_LISTE);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_LISTE);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_LISTE);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_STPYO);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_STPYO);
                        break;

                    case 2:
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_LISTE);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_LISTE);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_LISTE);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_LISTE);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_STPYO);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.BAC_STPYO);
                        break;
                }
                _AssignBac(m_typeQueue);
                break;

            case QuestManager.RACE.VIR:
                // gen is overwritten here, so viral fills always use the case 0 mix: two PICOR,
                // two PARVO and one ROTAV, for 2 + 6 + 2 = 10 tiles.
                gen = 0;
                switch (gen)
                {
                    case 0:
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PICOR);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PICOR);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PARVO);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PARVO);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_ROTAV);
                        break;

                    case 1:
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PICOR);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PICOR);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PICOR);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_ROTAV);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_ROTAV);
                        break;

                    case 2:
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PICOR);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PICOR);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PICOR);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PICOR);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PARVO);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.VIR_PARVO);
                        break;
                }
                _AssignVir(m_typeQueue);
                break;

            // PAR mixes: gen 0 is six PLASM and one AMOEB (8 tiles), gen 1 is two AMOEB and three
            // AFTRY (4 + 9 = 13), and gen 2 is three PLASM, two AMOEB and one AFTRY (3 + 4 + 3 =
            // 10).
            case QuestManager.RACE.PAR:
                switch (gen)
                {
                    case 0:
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_PLASM);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_PLASM);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_PLASM);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_PLASM);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_PLASM);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_PLASM);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_AMOEB);
                        break;

                    case 1:
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_AMOEB);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_AMOEB);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_AFTRY);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_AFTRY);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_AFTRY);
                        break;

                    case 2:
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_PLASM);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_PLASM);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_PLASM);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_AMOEB);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_AMOEB);
                        m_typeQueue.Add(UnitManager.UNIT_TYPE.PAR_AFTRY);
                        break;
                }
                _AssignPar(m_typeQueue);
                break;
        }
    }

    /// <summary>
    /// Maps each WBC type to a shape placer: TCELL to one tile, BCELL to two, MACRO to a three-tile
    /// triangle. It works from the end of the list, so types are placed in reverse order of
    /// queueing. With the gen 1 mix, the three MACROs go first, then the BCELL, then the TCELL.
    /// </summary>
    private void _AssignWBC(List<UnitManager.UNIT_TYPE> m_types)
    {
        // The count is taken once because the list shrinks by one each pass. Looping on
        // m_types.Count directly would stop halfway.
        int count = m_types.Count;
        for (int i = 0; i < count; i++)
        {
            switch (m_types[m_types.Count - 1])
            {
                case UnitManager.UNIT_TYPE.WBC_TCELL:
                    _AssignSingle(m_types[m_types.Count - 1]);
                    break;
                case UnitManager.UNIT_TYPE.WBC_MACRO:
                    _AssignTripleTri(m_types[m_types.Count - 1]);
                    break;
                case UnitManager.UNIT_TYPE.WBC_BCELL:
                    _AssignDouble(m_types[m_types.Count - 1]);
                    break;
                default:
                    // Types without a case, for example WBC_NETRO, are skipped but still removed
                    // below.
                    break;
            }
            // Removing the last entry exposes the next type for the following pass. The list is
            // empty when the loop ends.
            m_types.RemoveAt(m_types.Count - 1);
        }
    }

    /// <summary>
    /// BAC mapping: LISTE to one tile, STPYO to two, LEGIO to the four-tile _AssignQuad. Order and
    /// removal work as in _AssignWBC.
    /// </summary>
    private void _AssignBac(List<UnitManager.UNIT_TYPE> m_types)
    {
        int count = m_types.Count;
        for (int i = 0; i < count; i++)
        {
            switch (m_types[m_types.Count - 1])
            {
                case UnitManager.UNIT_TYPE.BAC_LISTE:
                    _AssignSingle(m_types[m_types.Count - 1]);
                    break;
                case UnitManager.UNIT_TYPE.BAC_LEGIO:
                    _AssignQuad(m_types[m_types.Count - 1]);
                    break;
                case UnitManager.UNIT_TYPE.BAC_STPYO:
                    _AssignDouble(m_types[m_types.Count - 1]);
                    break;
                default:
                    break;
            }
            m_types.RemoveAt(m_types.Count - 1);
        }
    }

    /// <summary>
    /// VIR mapping: PICOR to one tile, ROTAV to two, PARVO to the triangle placer.
    /// </summary>
    private void _AssignVir(List<UnitManager.UNIT_TYPE> m_types)
    {
        int count = m_types.Count;
        for (int i = 0; i < count; i++)
        {
            switch (m_types[m_types.Count - 1])
            {
                case UnitManager.UNIT_TYPE.VIR_PARVO:
                    _AssignTripleTri(m_types[m_types.Count - 1]);
                    break;
                case UnitManager.UNIT_TYPE.VIR_ROTAV:
                    _AssignDouble(m_types[m_types.Count - 1]);
                    break;
                case UnitManager.UNIT_TYPE.VIR_PICOR:
                    _AssignSingle(m_types[m_types.Count - 1]);
                    break;
                default:
                    break;
            }
            m_types.RemoveAt(m_types.Count - 1);
        }
    }

    /// <summary>
    /// PAR mapping: PLASM to one tile, AMOEB to two, AFTRY to the straight-line triple.
    /// </summary>
    private void _AssignPar(List<UnitManager.UNIT_TYPE> m_types)
    {
        int count = m_types.Count;
        for (int i = 0; i < count; i++)
        {
            switch (m_types[m_types.Count - 1])
            {
                case UnitManager.UNIT_TYPE.PAR_PLASM:
                    _AssignSingle(m_types[m_types.Count - 1]);
                    break;
                case UnitManager.UNIT_TYPE.PAR_AFTRY:
                    _AssignTripleLin(m_types[m_types.Count - 1]);
                    break;
                case UnitManager.UNIT_TYPE.PAR_AMOEB:
                    _AssignDouble(m_types[m_types.Count - 1]);
                    break;
                default:
                    break;
            }
            m_types.RemoveAt(m_types.Count - 1);
        }
    }

    /// <summary>
    /// Places a single unit of type on the board.
    /// </summary>
    private void _AssignSingle(UnitManager.UNIT_TYPE type)
    {
        // Stays -1 until a usable tile is found. The loop only exits through the success branch.
        int goodAssignment = -1;
        int gen;

        while (true)
        {
            // Draws a position in the candidate list, not a tile index. With the full list of 70,
            // gen 5 maps to tile 5.
            gen = Random.Range(0, m_allowableIndices.Count);
            // A tile is unusable if its ID is the string "null" or it already holds a unit. Tiles
            // filled by earlier groups are rejected here.
            if (m_manager.GetPlayer2Tile(m_allowableIndices[gen]).ID == "null" ||
                m_manager.GetPlayer2Tile(m_allowableIndices[gen]).ContainedUnit != null)
            {
                // Unusable candidates are dropped, so later draws in this and the following
                // placers never retry them. If tile 5 is occupied, position 5 then holds tile 6.
                m_allowableIndices.RemoveAt(gen);
            }
            else
            {
                goodAssignment = m_allowableIndices[gen];
                break;
            }
        }
        // Removal is by value, so the chosen tile leaves the candidate list and is never drawn as
        // an anchor again.
        m_allowableIndices.Remove(goodAssignment);
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment));
        m_manager.ConfirmSelectedTiles(type);
    }
    /// <summary>
    /// Places two units of type on the board
    /// </summary>
    private void _AssignDouble(UnitManager.UNIT_TYPE type)
    {
        // A second index of -1 means no free neighbour was found for the current anchor, and the
        // search draws again.
        int goodAssignment = -1, goodAssignment2 = -1;
        int gen;

        while (true)
        {
            gen = Random.Range(0, m_allowableIndices.Count);
            // Same anchor test as _AssignSingle: reject and prune "null"-ID or occupied tiles.
            if (m_manager.GetPlayer2Tile(m_allowableIndices[gen]).ID == "null" ||
                m_manager.GetPlayer2Tile(m_allowableIndices[gen]).ContainedUnit != null)
            {
                m_allowableIndices.RemoveAt(gen);
                continue;
            }
            goodAssignment = m_allowableIndices[gen];

            // Scans the anchor's six neighbour directions in order 0 to 5 and takes the first one
            // whose ID is not "null" and that holds no unit. The partner therefore prefers low
            // direction numbers.
            for (int i = 0; i < 6; i++)
            {
                if (m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(i).ID != "null" &&
                    m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(i).ContainedUnit == null)
                {
                    // The neighbour is turned back into a board index through its ID, so it can be
                    // removed from the candidates and selected like the anchor.
                    goodAssignment2 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(i).ID);
                    break;
                }
            }
            // An anchor with no free neighbour stays in the candidate list and may be drawn again
            // later.
            if (goodAssignment2 != -1)
            {
                break;
            }
        }
        // List.Remove by value is a no-op if the partner was already pruned or never drawn, so
        // these removals are harmless in that case.
        m_allowableIndices.Remove(goodAssignment);
        m_allowableIndices.Remove(goodAssignment2);
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment));
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment2));
        m_manager.ConfirmSelectedTiles(type);
    }
    /// <summary>
    /// Places three units of type on board in a Triangle Formation
    /// </summary>
    private void _AssignTripleTri(UnitManager.UNIT_TYPE type)
    {
        // The three indices are the anchor plus two of its neighbours in adjacent directions.
        int goodAssignment = -1, goodAssignment2 = -1, goodAssignment3 = -1;
        int gen;

        while (true)
        {
            gen = Random.Range(0, m_allowableIndices.Count);
            if (m_manager.GetPlayer2Tile(m_allowableIndices[gen]).ID == "null" ||
                m_manager.GetPlayer2Tile(m_allowableIndices[gen]).ContainedUnit != null)
            {
                m_allowableIndices.RemoveAt(gen);
                continue;
            }
            goodAssignment = m_allowableIndices[gen];

            // For each direction i with a free neighbour, the third tile is looked for in the
            // directions next to i. Together with the anchor they form the triangle named in the
            // summary.
            for (int i = 0; i < 6; i++)
            {
                if (m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(i).ID != "null" &&
                    m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(i).ContainedUnit == null)
                {
                    goodAssignment2 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(i).ID);

                    // Directions wrap within 0 to 5. With i = 0, gen1 is 1 and gen2 is 5; with i =
                    // 5, gen1 is 0 and gen2 is 4.
                    int gen1 = (i + 1) % 6;
                    int gen2 = i - 1; if (gen2 < 0) { gen2 = 5; }

                    // The direction before i is tried first and the direction after i second. The
                    // first free one becomes the third tile and ends the scan.
                    if (m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(gen2).ID != "null" &&
                        m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(gen2).ContainedUnit == null)
                    {
                        goodAssignment3 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(gen2).ID);
                        break;
                    }
                        // Reached only when the gen2 neighbour is unusable. If this also fails,
                        // the scan moves on to the next i, and goodAssignment2 is overwritten
                        // there.
                        if (m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(gen1).ID != "null" &&
                        m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(gen1).ContainedUnit == null)
                    {
                        goodAssignment3 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(gen1).ID);
                        break;
                    }
                }
            }
            // Both must be set. An anchor whose free neighbours have no free neighbour in the
            // adjacent direction leads to another random draw.
            if (goodAssignment2 != -1 && goodAssignment3 != -1)
            {
                break;
            }
        }
        // All three tiles leave the candidate list before selection, so later placers cannot
        // choose them as anchors.
        m_allowableIndices.Remove(goodAssignment);
        m_allowableIndices.Remove(goodAssignment2);
        m_allowableIndices.Remove(goodAssignment3);
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment));
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment2));
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment3));
        m_manager.ConfirmSelectedTiles(type);
    }
    /// <summary>
    /// Places three units of type on board in a Line Formation
    /// </summary>
    private void _AssignTripleLin(UnitManager.UNIT_TYPE type)
    {
        int goodAssignment = -1, goodAssignment2 = -1, goodAssignment3 = -1;
        int gen;

        while (true)
        {
            gen = Random.Range(0, m_allowableIndices.Count);
            if (m_manager.GetPlayer2Tile(m_allowableIndices[gen]).ID == "null" ||
                m_manager.GetPlayer2Tile(m_allowableIndices[gen]).ContainedUnit != null)
            {
                m_allowableIndices.RemoveAt(gen);
                continue;
            }
            goodAssignment = m_allowableIndices[gen];

            // The second tile is the anchor's neighbour in direction i, and the third is the
            // second tile's neighbour in the same direction i, giving three tiles in a straight
            // row.
            for (int i = 0; i < 6; i++)
            {
                if (m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(i).ID != "null" &&
                    m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(i).ContainedUnit == null)
                {
                    goodAssignment2 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment).GetAdjacentTile(i).ID);
                        

                    // The step direction is reused from the second tile. With i = 2, the anchor,
                    // its direction 2 neighbour and that tile's direction 2 neighbour are chosen.
                    if (m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile(i).ID != "null" &&
                        m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile(i).ContainedUnit == null)
                    {
                        goodAssignment3 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile(i).ID);
                        // If the third tile is unusable, the loop tries the next direction with a
                        // new second tile.
                        break;
                    }
                }
            }
            // Success needs both tiles. Otherwise another anchor is drawn, and the current anchor
            // stays in the candidate list.
            if (goodAssignment2 != -1 && goodAssignment3 != -1)
            {
                break;
            }
        }
        m_allowableIndices.Remove(goodAssignment);
        m_allowableIndices.Remove(goodAssignment2);
        m_allowableIndices.Remove(goodAssignment3);
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment));
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment2));
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment3));
        m_manager.ConfirmSelectedTiles(type);
    }
    /// <summary>
    /// Places four units of type on board in a Square Formation
    /// </summary>
    /// <param name="type"></param>
    private void _AssignQuad(UnitManager.UNIT_TYPE type)
    {
        int goodAssignment1 = -1, goodAssignment2 = -1, goodAssignment3 = -1, goodAssignment4 = -1;
        int gen;

        while (true)
        {
            gen = Random.Range(0, m_allowableIndices.Count);
            if (m_manager.GetPlayer2Tile(m_allowableIndices[gen]).ID == "null" ||
                m_manager.GetPlayer2Tile(m_allowableIndices[gen]).ContainedUnit != null)
            {
                m_allowableIndices.RemoveAt(gen);
                continue;
            }
            goodAssignment1 = m_allowableIndices[gen];

            // The second tile is the anchor's first free neighbour, scanning directions in order.
            // The third and fourth tiles are then taken around the second tile.
            for (int i = 0; i < 6; i++)
            {
                if (m_manager.GetPlayer2Tile(goodAssignment1).GetAdjacentTile(i).ID != "null" &&
                    m_manager.GetPlayer2Tile(goodAssignment1).GetAdjacentTile(i).ContainedUnit == null)
                {
                    goodAssignment2 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment1).GetAdjacentTile(i).ID);

                    // gen1 and gen2 are two and four steps on from i, wrapped within 0 to 5. With
                    // i = 3, gen1 is 5 and gen2 is 1.
                    int gen1 = i + 2; if (gen1 >= 6) { gen1 -= 6; }
                    int gen2 = i + 4; if (gen2 >= 6) { gen2 -= 6; }

                    // The gen2 branch below runs only when this gen1 neighbour is itself unusable.
                    // If the gen1 neighbour is free but its companion is not, the scan moves on to
                    // the next i.
                    if (m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile(gen1).ID != "null" &&
                        m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile(gen1).ContainedUnit == null)
                    {
                        // The third tile is the second tile's neighbour in direction gen1. The
                        // fourth is the second tile's neighbour one direction back, at gen1 - 1
                        // wrapped within 0 to 5. With i = 0, the third is in direction 2 and the
                        // fourth in direction 1; with i = 4, they are 0 and 5.
                        goodAssignment3 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile(gen1).ID);
                        //Select forth
                        if (m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile((gen1 + 5) % 6).ID != "null" &&
                        m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile((gen1 + 5) % 6).ContainedUnit == null)
                        {
                            goodAssignment4 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile((gen1 + 5) % 6).ID);
                            break;
                        }
                    }
                    else if (m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile(gen2).ID != "null" &&
                        m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile(gen2).ContainedUnit == null)
                    {
                        // Otherwise the third tile is the second tile's neighbour in direction
                        // gen2, and the fourth is one direction forward, at gen2 + 1 wrapped within
                        // 0 to 5. With i = 0, the third is in direction 4 and the fourth in
                        // direction 5; with i = 1, they are 5 and 0.
                        goodAssignment3 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile(gen2).ID);
                        //Select forth
                        if (m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile((gen2 + 1) % 6).ID != "null" &&
                        m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile((gen2 + 1) % 6).ContainedUnit == null)
                        {
                            goodAssignment4 = m_manager.GetIndexFromTileID(m_manager.GetPlayer2Tile(goodAssignment2).GetAdjacentTile((gen2 + 1) % 6).ID);
                            break;
                        }
                    }
                }
            }
            // goodAssignment4 is only ever set in the same step as goodAssignment2 and
            // goodAssignment3, so a value other than -1 here means all four tiles come from one
            // search.
            if (goodAssignment2 != -1 && goodAssignment3 != -1 && goodAssignment4 != -1)
            {
                break;
            }
        }
        // All four tiles leave the candidate list before being selected and confirmed as one group
        // of the given type.
        m_allowableIndices.Remove(goodAssignment1);
        m_allowableIndices.Remove(goodAssignment2);
        m_allowableIndices.Remove(goodAssignment3);
        m_allowableIndices.Remove(goodAssignment4);
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment1));
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment2));
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment3));
        m_manager.SelectTile(m_manager.GetPlayer2Tile(goodAssignment4));
        m_manager.ConfirmSelectedTiles(type);
    }
}
