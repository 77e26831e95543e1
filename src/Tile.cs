/*
 * Models one board cell: its six neighbours, owning side, occupying unit, and GameObjects for the
 * tile and the unit's visible, hidden and dead forms. The material setters swap the tile
 * renderer's first material, loaded from Resources, while the SetTileUnitTo methods choose which
 * unit form is active. BeginAnimation picks a discover, hit or kill sequence, then Animate, called
 * each frame, steps it through INIT, READY and END. Sequences can chain (discover into hit or
 * kill, hit into kill), and each finishing path hands the tile back through
 * BoardManager.Instance.StopAnimation(this).
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Tile
{
    #region Enums

    //Order is specifcally placed based on iterating in circles
    //The order is NE, E, SE, SW, W, NW
    public enum AdjacentTilePosition
    {
        NorthEast,//Offset 45 degrees from HorizNorth
        East,//Offset 90 degrees
        SouthEast,//Offset 135 degrees
        SouthWest,//Offset 225 degrees
        West,//Offset 270 degrees
        NorthWest,//Offset 315 degrees
        Size//=6
    }

    /// <summary>
    /// Each animation has INIT, READY and END steps in that order; Animate compares these values by
    /// ordinal against KILL_INIT, so the kill steps must stay last.
    /// </summary>
    public enum TileVisibilityState
    {
        NONE,
        DISCOVER_INIT,
        DISCOVER_READY,
        DISCOVER_END,
        HIT_INIT,
        HIT_READY,
        HIT_END,
        KILL_INIT,
        KILL_READY,
        KILL_END
    }

    /// <summary>
    /// A tile starts HIDDEN, becomes FOUND once its unit is revealed or survives a hit, is DEAD
    /// while its kill sequence runs, and is NONE once that sequence ends, after which Animate
    /// ignores it.
    /// </summary>
    public enum TileActiveState
    {
        NONE,
        HIDDEN,
        FOUND,
        DEAD
    }
    #endregion

    /// <summary>
    /// Prefix joined with one of the names below to form the Resources path of each tile material.
    /// </summary>
    private const string TILE_MAT_LOC = "Graphics/MockAssets/Materials/";
    
    private const string EXPLORED_MAT_LOC = "Material_002";
    private const string KILLED_MAT_LOC = "DARK_GREEN";
    private const string SELECTED_MAT_LOC = "Material_002";
    private const string NORMAL_MAT_LOC = "Material_001";
    private const string EMPTY_MAT_LOC = "DARK_GREEN";

    #region Animation Constants
    private const float REVEAL_START_X_LOC = 0.0f;
    /// <summary>
    /// Absolute world height the unit starts from when revealed; rising at 3.5 units per second, it
    /// reaches a tile at y = 0 in about one second.
    /// </summary>
    private const float REVEAL_START_Y_LOC = -3.50f;
    private const float REVEAL_START_Z_LOC = 0.0f;

    private const float REVEAL_END_X_LOC = 0.0f;
    private const float REVEAL_END_Y_LOC = 0.0f;
    private const float REVEAL_END_Z_LOC = 0.0f;

    /// <summary>
    /// Alpha gained per second during the reveal, so the unit fades from 0 to 1 in about one
    /// second.
    /// </summary>
    private const float REVEAL_ALPHA_INC = 1.0f;
    /// <summary>
    /// The hit and death flickers run for one second, toggling every 0.1 seconds, so about ten
    /// toggles.
    /// </summary>
    private const float DAMAGE_DURATION = 1.0f;
    private const float FLICKER_DURATION = 0.10f;

    private const float ALPHA_MAX = 255.0f;
    private const float ALPHA_INCREMENT = 255.0f;
    private const float ALPHA_MIN = 0.0f;
    #endregion

    private string m_tileID = string.Empty;

    private TileVisibilityState m_tileVisibilityState;
    private TileActiveState m_tileActiveState;

    /// <summary>
    /// Neighbours indexed by AdjacentTilePosition; with the single-ID constructor the slots stay
    /// null until SetAdjacentTiles fills them.
    /// </summary>
    private Tile[] m_adjacentTiles;

    private bool m_isExplored;
    private bool m_isSelected;


    /// <summary>
    /// Unit occupying this tile; its Tiles list and HPList run in parallel, so this tile's position
    /// in Tiles indexes its HP.
    /// </summary>
    private Unitbase m_unitSettling;

    private GameObject m_tileGameObject;
    /// <summary>
    /// The unit's visible, hidden-marker and dead forms; the SetTileUnitTo methods switch which one
    /// is active.
    /// </summary>
    private GameObject m_unitGameObject;
    private GameObject m_unitHiddGameObj;
    private GameObject m_unitDeadGameObj;

    /// <summary>
    /// Side that owns the tile, set by SetPlayerSide; SetTileToExploring(int) leaves the tile alone
    /// when this matches the turn.
    /// </summary>
    private int m_player;

    /// <summary>
    /// Timers shared by the hit and death flickers: total elapsed time, and time left until the
    /// next toggle.
    /// </summary>
    private float m_damageDuration;
    private float m_flickerDuration;

    /// <summary>
    /// Reveal alpha, raised toward 1 by AnimateDiscovering and written into every material in
    /// m_unitMaterials.
    /// </summary>
    private float m_materialAlpha;
    private Material[] m_unitMaterials;

    #region Constructors
    /// <summary>
    /// Stores the given array reference, not a copy, so later changes by the caller show through
    /// GetAdjacentTile.
    /// </summary>
    public Tile(string ID,Tile[] adjacentTiles)
    {
        m_adjacentTiles = adjacentTiles;
        m_tileID = ID;
        m_isExplored = false;

        m_tileVisibilityState = TileVisibilityState.NONE;
        m_tileActiveState = TileActiveState.HIDDEN;
    }

    public Tile(string ID)
    {
        //default value = 6 for now
        m_adjacentTiles = new Tile[6];
        
        m_tileID = ID;
        m_isExplored = false;

        m_tileVisibilityState = TileVisibilityState.NONE;
        m_tileActiveState = TileActiveState.HIDDEN;
    }
    #endregion


    public Unitbase ContainedUnit
    {
        set { m_unitSettling = value; }
        get { return m_unitSettling; }
    }

    /// <summary>
    /// Returns null when no array is set; an unfilled neighbour slot also yields null, and an index
    /// past the array's end throws.
    /// </summary>
    public Tile GetAdjacentTile(int reference)
    {
        if (m_adjacentTiles != null)
        {
            return m_adjacentTiles[reference];
        }
        else
        {
            return null;
        }
    }

    public void SetAdjacentTiles(int index, Tile adjacentTile)
    {
       m_adjacentTiles[index] = adjacentTile;
    }

    /// <summary>
    /// Tiles on the current player's side and tiles already explored keep their material.
    /// </summary>
    public void SetTileToExploring(int playerTurn)
    {
        //If the Player IDs are the same then no need to switch the color

        if(playerTurn == m_player)
        {
            return;
        }

        if(m_isExplored == false)
        {
            // Renderer.materials hands back a copy of the array, so the edited array must be
            // assigned back for the change to show.
            Material[] newMaterials = m_tileGameObject.renderer.materials;

            newMaterials[0] = Resources.Load(TILE_MAT_LOC + EXPLORED_MAT_LOC, typeof(Material)) as Material;
            m_tileGameObject.renderer.materials = newMaterials;
        }
    }

    /// <summary>
    /// Same swap as above but without the player-side check; only explored tiles are skipped.
    /// </summary>
    public void SetTileToExploring()
    {
        if (m_isExplored == true)
        {
            return;
        }

        Material[] newMaterials = m_tileGameObject.renderer.materials;

        newMaterials[0] = Resources.Load(TILE_MAT_LOC + EXPLORED_MAT_LOC, typeof(Material)) as Material;
        m_tileGameObject.renderer.materials = newMaterials;
    }

    /// <summary>
    /// With a unit present, a live unit is shown over the normal material and a DEAD one switches
    /// to its dead form; an empty tile gets the empty material. SetTileToNormal returns at once
    /// when IsExplored is true, so whether IsExplored is set before this call decides if the
    /// material resets.
    /// </summary>
    public void SetTileToExplored()
    {
        if (m_unitGameObject != null)
        {
            if(m_tileActiveState != TileActiveState.DEAD)
            {
                SetTileToNormal();
                SetTileUnitToSeen();
            }
            else
            {
                SetTileUnitToDead();
            }
        }
        else
        {
            Material[] newMaterials = m_tileGameObject.renderer.materials;

            newMaterials[0] = Resources.Load(TILE_MAT_LOC + EMPTY_MAT_LOC, typeof(Material)) as Material;
            m_tileGameObject.renderer.materials = newMaterials;
        }
    }

    public void SetTileToSelected()
    {
        m_isSelected = true;
        Material[] newMaterials = m_tileGameObject.renderer.materials;

        newMaterials[0] = Resources.Load(TILE_MAT_LOC + SELECTED_MAT_LOC, typeof(Material)) as Material;
        m_tileGameObject.renderer.materials = newMaterials;
    }

    /// <summary>
    /// Swaps to the killed material, shows the dead form and queues the kill sequence without
    /// touching the active state, so Animate runs it unless the active state is NONE.
    /// </summary>
    public void SetTileToDeadUnit()
    {
        Material[] newMaterials = m_tileGameObject.renderer.materials;

        newMaterials[0] = Resources.Load(TILE_MAT_LOC + KILLED_MAT_LOC, typeof(Material)) as Material;
        m_tileGameObject.renderer.materials = newMaterials;

        SetTileUnitToDead();
        m_tileVisibilityState = TileVisibilityState.KILL_INIT;
    }

    /// <summary>
    /// Clears the selection and restores the normal material, but only while the tile is
    /// unexplored.
    /// </summary>
    public void SetTileToNormal()
    {
        if (m_isExplored == true)
        {
            return;
        }

        m_isSelected = false;

        Material[] newMaterials = m_tileGameObject.renderer.materials;

        newMaterials[0] = Resources.Load(TILE_MAT_LOC + NORMAL_MAT_LOC, typeof(Material)) as Material;
        m_tileGameObject.renderer.materials = newMaterials;
    }

    /// <summary>
    /// Shows only the hidden marker; any of the three objects that is missing is skipped.
    /// </summary>
    public void SetTileUnitToUnexplored()
    {
        
        if (m_unitGameObject != null)
        {
            m_unitGameObject.SetActive(false);
        }

        if (m_unitHiddGameObj != null)
        {
            m_unitHiddGameObj.SetActive(true);
        }

        if (m_unitDeadGameObj != null)
        {
            m_unitDeadGameObj.SetActive(false);
        }
    }

    /// <summary>
    /// Shows only the live form; missing objects are skipped.
    /// </summary>
    public void SetTileUnitToSeen()
    {
        if (m_unitGameObject != null)
        {
            m_unitGameObject.SetActive(true);
        }

        if (m_unitHiddGameObj != null)
        {
            m_unitHiddGameObj.SetActive(false);
        }

        if (m_unitDeadGameObj != null)
        {
            m_unitDeadGameObj.SetActive(false);
        }
    }

    /// <summary>
    /// Hides whichever live or hidden form is showing after snapping it onto the tile, then shows
    /// the dead form.
    /// </summary>
    public void SetTileUnitToDead()
    {
        if(m_unitGameObject != null)
        {   
            if(m_unitGameObject.activeSelf == true)
            {
                m_unitGameObject.transform.position = m_tileGameObject.transform.position;
                m_unitGameObject.SetActive(false);
            }
        }

        if(m_unitHiddGameObj != null)
        {
            if (m_unitHiddGameObj.activeSelf == true)
            {
                m_unitHiddGameObj.transform.position = m_tileGameObject.transform.position;
                m_unitHiddGameObj.SetActive(false);
            }
        }

        if (m_unitDeadGameObj != null)
        {
            if (m_unitDeadGameObj.activeSelf == false)
            {
                m_unitDeadGameObj.SetActive(true);
                Vector3 deadUnitPos = m_unitDeadGameObj.transform.position;

                // The dead form is lifted 0.005 above the tile's height so it sits just over the
                // tile surface.
                deadUnitPos.y = m_tileGameObject.transform.position.y + 0.005f;
                m_unitDeadGameObj.transform.position = deadUnitPos;
            }
        }
    }

    /// <summary>
    /// Does nothing for a tile with no unit objects, for DEAD or NONE tiles, or for FOUND tiles
    /// outside an ATTACK move. The HIDDEN branch needs m_unitSettling set and listing this tile,
    /// since IndexOf gives the HPList position.
    /// </summary>
    public void BeginAnimation()
    {
        if(m_unitGameObject == null && m_unitDeadGameObj == null && m_unitHiddGameObj == null)
        {
            return;
        }

        if(m_tileActiveState == TileActiveState.HIDDEN)
        {
            int curIndex = m_unitSettling.Tiles.IndexOf(this);

            if(m_unitSettling.HPList[curIndex] > 0)
            {
                // A discovery already past INIT is not restarted, and any other running state is
                // left as it is.
                if (m_tileVisibilityState == TileVisibilityState.DISCOVER_INIT ||
                    m_tileVisibilityState == TileVisibilityState.NONE)
                {
                    m_tileVisibilityState = TileVisibilityState.DISCOVER_INIT;
                }
            }
            else
            {
                m_tileVisibilityState = TileVisibilityState.KILL_INIT;
            }
            
        }
        else if(m_tileActiveState == TileActiveState.FOUND)
        {
            if(GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.ATTACK)
            {
                m_tileVisibilityState = TileVisibilityState.HIT_INIT;
            }
        }
    }

    /// <summary>
    /// Call once per frame while the tile is animating; dead tiles outside the kill sequence and
    /// finished tiles (NONE) are skipped.
    /// </summary>
    public void Animate(float deltaTime)
    {
        if (m_unitGameObject == null && m_unitDeadGameObj == null && m_unitHiddGameObj == null)
        {
            return;
        }

        // Relies on enum order: a DEAD tile animates only once its state is KILL_INIT or later.
        if ((m_tileActiveState == TileActiveState.DEAD && m_tileVisibilityState < TileVisibilityState.KILL_INIT) ||
            m_tileActiveState == TileActiveState.NONE)
        {
            return;
        }

        switch(m_tileVisibilityState)
        {
            case TileVisibilityState.DISCOVER_INIT:
            case TileVisibilityState.DISCOVER_READY:
            case TileVisibilityState.DISCOVER_END:
                DiscoverUnit(deltaTime);
                break;
            case TileVisibilityState.HIT_INIT:
            case TileVisibilityState.HIT_READY:
            case TileVisibilityState.HIT_END:
                DamageUnit(deltaTime);
                break;
            case TileVisibilityState.KILL_INIT:
            case TileVisibilityState.KILL_READY:
            case TileVisibilityState.KILL_END:
                KillUnit(deltaTime);
                break;
        }
    }

    /// <summary>
    /// Runs one step per call; the INIT step only prepares and switches to READY, so movement
    /// begins on the next frame.
    /// </summary>
    public void DiscoverUnit(float deltaTime)
    {
        switch (m_tileVisibilityState)
        {
            case TileVisibilityState.DISCOVER_INIT:
            AnimateDiscoveryStart();
            break;
            case TileVisibilityState.DISCOVER_READY:
            AnimateDiscovering(deltaTime);
            break;
            case TileVisibilityState.DISCOVER_END:
            AnimateDiscoveryEnd();
            break;
        }
    }

    /// <summary>
    /// Puts the unit below the tile at the reveal start height and gathers the materials of every
    /// child renderer into one array, so the reveal can fade them all together.
    /// </summary>
    private void AnimateDiscoveryStart()
    {
        Vector3 startingPos = m_tileGameObject.transform.position;

        m_unitGameObject.transform.position = new Vector3(startingPos.x, REVEAL_START_Y_LOC, startingPos.z);

        Renderer[] renderers = m_unitGameObject.transform.GetComponentsInChildren<Renderer>();
        List<Material> matArray = new List<Material>();

        for(int i = 0; i < renderers.Length; i++)
        {
            // Reading Renderer.materials gives this renderer its own material instances, so alpha
            // changes stay on this unit.
            Material[] newMats = renderers[i].materials;
            foreach(Material m in newMats)
            {
                matArray.Add(m);
            }
        }

        m_unitMaterials = matArray.ToArray();

        m_tileVisibilityState = TileVisibilityState.DISCOVER_READY;
    }

    /// <summary>
    /// At 60 frames per second deltaTime is about 0.0167, so the unit rises about 0.058 and alpha
    /// gains about 0.0167 per frame; both finish in about 60 frames going from -3.5 to a tile at y
    /// = 0.
    /// </summary>
    private void AnimateDiscovering(float deltaTime)
    {
        //Increment upwards to Tile Posision Y pnt
        Vector3 curUnitPos = m_unitGameObject.transform.position;
        curUnitPos.y += 3.5f * deltaTime;
        m_unitGameObject.transform.position = curUnitPos;

        //Increment the Material Alpha to C to reveal

        if (m_materialAlpha < REVEAL_ALPHA_INC)
        {
            m_materialAlpha += REVEAL_ALPHA_INC * deltaTime;
            
            for(int i = 0; i < m_unitMaterials.Length; i++)
            {
                Vector4 materialColor = m_unitMaterials[i].color;
                materialColor.w = m_materialAlpha;
                m_unitMaterials[i].color = materialColor;
            }
            
        }


        //Once within Threshold of Tile Postion stop accordingly
        if (curUnitPos.y > m_tileGameObject.transform.position.y)
        {
            m_unitGameObject.transform.position = m_tileGameObject.transform.position;
            m_tileVisibilityState = TileVisibilityState.DISCOVER_END;
        }
    }

    /// <summary>
    /// A tile that was not HIDDEN, or any reveal on player 1's first turn, becomes FOUND and stops.
    /// Otherwise a unit with HP left stops as FOUND under the WBC special, or goes FOUND into the
    /// hit sequence under an attack or another special. A unit with no HP goes DEAD into the kill
    /// sequence. If no case holds, the state stays DISCOVER_END and this runs again next frame.
    /// </summary>
    private void AnimateDiscoveryEnd()
    {
        m_unitGameObject.transform.position = m_tileGameObject.transform.position;

        if(m_tileActiveState == TileActiveState.HIDDEN)
        {
            if(GameManager.Instance.TurnCount <= 1 && GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN)
            {
                m_tileVisibilityState = TileVisibilityState.NONE;
                m_tileActiveState = TileActiveState.FOUND;

                BoardManager.Instance.StopAnimation(this);
            }
            else if((GameManager.Instance.TurnCount > 1 && GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN)
                || GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_TURN)
            {
                int curIndex = m_unitSettling.Tiles.IndexOf(this);

                if (m_unitSettling.HPList[curIndex] > 0)
                {
                    QuestManager.RACE currentRace = QuestManager.RACE.DEFAULT;
                    // Race of the player whose turn it is; stays DEFAULT if GetPlayerTurn returns
                    // neither 1 nor 2.
                    if (GameManager.Instance.GetPlayerTurn() == 1)
                    {
                        currentRace = QuestManager.Instance.P1Race;
                    }
                    else if (GameManager.Instance.GetPlayerTurn() == 2)
                    {
                        currentRace = QuestManager.Instance.P2Race;
                    }

                    // The WBC special reveals the unit without hurting it, while attacks and
                    // other specials go on into the hit animation.
                    if (GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.SPECIAL && currentRace == QuestManager.RACE.WBC)
                    {
                        m_tileVisibilityState = TileVisibilityState.NONE;
                        m_tileActiveState = TileActiveState.FOUND;

                        BoardManager.Instance.StopAnimation(this);
                    }
                    else if (GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.ATTACK
                        || (GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.SPECIAL && currentRace != QuestManager.RACE.WBC))
                    {
                        // No StopAnimation here: the tile keeps animating, and Animate moves it
                        // into DamageUnit on the next frame.
                        m_tileVisibilityState = TileVisibilityState.HIT_INIT;
                        m_tileActiveState = TileActiveState.FOUND;
                    }
                }
                else
                {
                    SetTileUnitToDead();
                    m_tileVisibilityState = TileVisibilityState.KILL_INIT;
                    m_tileActiveState = TileActiveState.DEAD;
                }
            }

            
        }
        else
        {
            m_tileVisibilityState = TileVisibilityState.NONE;
            m_tileActiveState = TileActiveState.FOUND;

            BoardManager.Instance.StopAnimation(this);
        }

        
    }

    public void DamageUnit(float deltaTime)
    {
        switch(m_tileVisibilityState)
        {
            case TileVisibilityState.HIT_INIT:            
                AnimateDamageStart();
                break;
            case TileVisibilityState.HIT_READY:
                AnimateDamage(deltaTime);
                break;
            case TileVisibilityState.HIT_END:
                AnimateDamageEnd();
                break;
        }
    }

    /// <summary>
    /// On player 1's first turn the flicker is skipped and the sequence jumps straight to END; on
    /// later turns and on player 2's turns it flickers.
    /// </summary>
    private void AnimateDamageStart()
    {
        if ((GameManager.Instance.TurnCount > 1 && GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_1_TURN)
            || GameManager.Instance.GetTurnStatus() == GameManager.TurnStatus.PLAYER_2_TURN)
        {
            m_tileVisibilityState = TileVisibilityState.HIT_READY;
        }
        else
        {
            m_tileVisibilityState = TileVisibilityState.HIT_END;
        }
    }

    /// <summary>
    /// The flicker timer starts at 0, so the first frame toggles at once; after that the unit
    /// toggles each time 0.1 seconds run out. After a second, both timers are reset for the next
    /// sequence, and the unit may be left hidden, which AnimateDamageEnd handles.
    /// </summary>
    private void AnimateDamage(float deltaTime)
    {
        if (m_damageDuration < DAMAGE_DURATION)
        {
            if (m_flickerDuration <= 0)
            {
                m_flickerDuration = FLICKER_DURATION;
                if (m_unitGameObject.activeSelf == true)
                {
                    m_unitGameObject.SetActive(false);
                }
                else
                {
                    m_unitGameObject.SetActive(true);
                }
            }

            m_flickerDuration -= deltaTime;
            m_damageDuration += deltaTime;
        }
        else
        {
            m_flickerDuration = 0.0f;
            m_damageDuration = 0.0f;
            m_tileVisibilityState = TileVisibilityState.HIT_END;
        }
    }

    /// <summary>
    /// A surviving unit is shown again and the tile stops as FOUND; otherwise the tile turns DEAD
    /// and goes straight on into the kill sequence without stopping.
    /// </summary>
    private void AnimateDamageEnd()
    {
        int curIndex = m_unitSettling.Tiles.IndexOf(this);
        if(m_unitSettling.HPList[curIndex] > 0)
        {
            m_unitGameObject.SetActive(true);
            m_tileVisibilityState = TileVisibilityState.NONE;
            m_tileActiveState = TileActiveState.FOUND;

            BoardManager.Instance.StopAnimation(this);
        }
        else
        {
            SetTileUnitToDead();
            m_tileVisibilityState = TileVisibilityState.KILL_INIT;
            m_tileActiveState = TileActiveState.DEAD;
        }
        
    }

    public void KillUnit(float deltaTime)
    {
        switch (m_tileVisibilityState)
        {
            case TileVisibilityState.KILL_INIT:
                AnimateDeathStart();
                break;
            case TileVisibilityState.KILL_READY:
                AnimateDeath(deltaTime);
                break;
            case TileVisibilityState.KILL_END:
                AnimateDeathEnd();
                break;
        }
    }

    /// <summary>
    /// Clears the shared timers so the death flicker runs its full second and toggles on its first
    /// frame.
    /// </summary>
    private void AnimateDeathStart()
    {
        m_flickerDuration = 0.0f;
        m_damageDuration = 0.0f;
        m_tileVisibilityState = TileVisibilityState.KILL_READY;
    }

    /// <summary>
    /// Alternates the live and dead forms like the hit flicker; both objects must exist, as Animate
    /// only checks that at least one of the three is set.
    /// </summary>
    private void AnimateDeath(float deltaTime)
    {
        if (m_damageDuration < DAMAGE_DURATION)
        {
            if (m_flickerDuration <= 0)
            {
                m_flickerDuration = FLICKER_DURATION;
                if (m_unitGameObject.activeSelf == true)
                {
                    m_unitGameObject.SetActive(false);
                    m_unitDeadGameObj.SetActive(true);
                }
                else
                {
                    m_unitGameObject.SetActive(true);
                    m_unitDeadGameObj.SetActive(false);
                }
            }

            m_flickerDuration -= deltaTime;
            m_damageDuration += deltaTime;
        }
        else
        {
            // Leaves only the dead form showing, whichever form the last toggle left active.
            SetTileUnitToDead();

            m_flickerDuration = 0.0f;
            m_damageDuration = 0.0f;
            m_tileVisibilityState = TileVisibilityState.KILL_END;
        }
    }

    /// <summary>
    /// Fixes the final look with the dead form at the tile position, sets both states to NONE so
    /// Animate skips this tile from now on, and hands it back to BoardManager.
    /// </summary>
    private void AnimateDeathEnd()
    {
        m_unitGameObject.SetActive(false);
        m_unitDeadGameObj.SetActive(true);
        m_unitDeadGameObj.transform.position = m_tileGameObject.transform.position;
        m_tileVisibilityState = TileVisibilityState.NONE;
        m_tileActiveState = TileActiveState.NONE;

        BoardManager.Instance.StopAnimation(this);
    }

    public void ResetTileID(string newID)
    {
        m_tileID = newID;
    }

    public void SetPlayerSide(int player)
    {
        m_player = player;
    }

    #region Property Methods
    public String ID
    {
        get { return m_tileID; }
    }

    /// <summary>
    /// Once true, SetTileToExploring and SetTileToNormal leave the material unchanged.
    /// </summary>
    public bool IsExplored
    {
        get { return m_isExplored; }
        set { m_isExplored = value; }
    }

    public bool IsSelected
    {
        get { return m_isSelected; }
        set { m_isSelected = value; }
    }

    public GameObject TileGameObject
    {
        set { m_tileGameObject = value; }
        get { return m_tileGameObject; }
    }

    public GameObject UnitGameObject
    {
        set { m_unitGameObject = value; }
        get { return m_unitGameObject; }
    }

    public GameObject UnitHiddenGameObject
    {
        set { m_unitHiddGameObj = value; }
        get { return m_unitHiddGameObj; }
    }

    public GameObject UnitDeadGameObject
    {
        set { m_unitDeadGameObj = value; }
        get { return m_unitDeadGameObj; }
    }

    public int PlayerSide
    {
        get { return m_player; }
    }
    #endregion
}
