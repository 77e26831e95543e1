/*
 * Player 2's AI opponent: each _Update on player 2's turn, with no HUD transition active, calls
 * _NextAttack, which paces shots with a timer and spends scout shots through _ScoutTile before
 * attack shots. Attack targeting keeps a focus tile in m_hitTile: it strikes that tile while its
 * unit still has HP there, then probes the tile's six neighbours through _CheckAdjacentTile, then
 * turns to any revealed live enemy, then to a random unexplored tile drawn from
 * m_allowableIndices. StartAITurn must be called before any shot fires, and the turn ends once
 * both budgets are spent.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class AIManager : MonoBehaviour 
{
	public static AIManager s_manager = null;

	/// <summary>
	/// Refreshed from BoardManager.Instance on every _Update and read only by _GetUncheckedIndex;
	/// the other methods use m_bManager.
	/// </summary>
	private BoardManager m_manager;

	private int m_guaranteeHit = 25;

	private int m_missCount;

	private bool b_isAITurn;

	private float m_shotDelay = 0.5f;

	private Tile m_hitTile; //tile to be attacked when shot is determined

	private float m_shotTimer; //timer for shots between AI_Manager and other components

	private List<int> m_removedIndices = new List<int>();

	/// <summary>
	/// Player 1 tile indices still eligible as random targets, built in Awake and pruned as tiles
	/// are drawn or found unusable.
	/// </summary>
	private List<int> m_allowableIndices = new List<int>();

	/// <summary>
	/// Starting neighbour slot for _CheckAdjacentTile; set to 0 whenever m_hitTile changes.
	/// </summary>
	private int m_hitTileIndex;

	private UnitManager m_uManager;

	private BoardManager m_bManager;


	private void Awake()
	{
		s_manager = this;

		if(m_bManager == null && BoardManager.Instance != null)
			m_bManager = BoardManager.Instance;

		if(m_bManager != null)
		{
			// Keeps each of the first 70 player 1 slots whose tile ID isn't the "null" marker; if
			// no BoardManager exists yet, the list stays empty.
			for(int i = 0; i < 70; i++)
			{
				if(m_bManager.GetPlayer1Tile(i).ID != "null")
				{
					m_allowableIndices.Add(i);
				}
			}
		}
	}
		

	private void OnDestroy()
	{
		s_manager = null;
	}

	public static AIManager Instance { get { return s_manager; } }

	public void StartAITurn()
	{
		b_isAITurn = true;
	}
		
	public void EndAITurn()
	{
		b_isAITurn = false;
	}


	/// <summary>
	/// The timer is rearmed to this delay after each shot, so a delay of zero fires a shot on every
	/// call.
	/// </summary>
	public void SkipAITurn()
	{
		m_shotDelay = 0;
	}
		

	public void _Update(float deltaTime)
	{
		if(BoardManager.Instance != null)
		{
			m_manager = BoardManager.Instance;
		}

		if(UnitManager.Instance != null)
		{
			if(UnitManager.Instance.GetP1Attacks <= 0)
			{
				EndAITurn();
			}
		}

		// The HUD is refreshed on every call during player 2's turn, including calls where the
		// timer only ticks down.
		if(HUDManager.Instance != null && !HUDManager.Instance.IsTransitionActive)
		{
			if(GameManager.Instance.GetPlayerTurn() == 2)
			{   
				_NextAttack();
				HUDManager.Instance.UpdateHUD();
			}
		}
	}

	private void _NextAttack()
	{
		if(UnitManager.Instance != null && m_uManager == null)
		{
			m_uManager = UnitManager.Instance;
		}

		if(BoardManager.Instance != null && m_bManager == null)
		{
			m_bManager = BoardManager.Instance;
		}

		if(b_isAITurn)
		{
			// Counts down by Time.deltaTime; with the 0.5 second delay at 60 frames per second, a
			// shot fires about every 30 frames.
			if(m_shotTimer <= 0)
			{
				m_shotTimer = m_shotDelay;

				// Scout shots are spent before any attack shot.
				if(m_uManager.Player2CurrentScouts < m_uManager.GetP2Scouts)//if the player still has scout shots
				{
					_ScoutTile();
				}
				else if(m_uManager.Player2CurrentAttacks < m_uManager.GetP2Attacks)//if the player isn't out of attack shots
				{
					if(m_hitTile != null)//will run this statement as long as the AI has an active hit tile
					{
						// If the focus unit is dead or has no HP left on this tile, neighbours are
						// probed starting from m_hitTileIndex.
						if(m_hitTile.ContainedUnit.IsAlive == true && m_hitTile.ContainedUnit.GetTileHP(m_hitTile) > 0)
						{
							_HitTile(m_hitTile);
						}
						else
						{
							_CheckAdjacentTile(m_hitTile, m_hitTileIndex);
						}
					}
					else if(_FindRevealedEnemy() == null)
					{
						// No revealed live enemy remains, so a random unexplored tile is attacked.
						_HitUnrevealedTile();
					}
					else
					{
						// _FindRevealedEnemy has just made the found tile m_hitTile, so that tile
						// is struck.
						_HitTile(m_hitTile);
					}
				}
				else if(m_uManager.Player2CurrentAttacks >= m_uManager.GetP2Attacks && m_uManager.Player2CurrentScouts >= m_uManager.GetP2Scouts)
				{
					//end the ai's turn and pass it to the player
					EndAITurn();
					// Both budgets are spent, so the turn passes back through the HUD's end-turn
					// sequence.
					HUDManager.Instance.DoEndTurnSequence();
				}
			}
			else
				m_shotTimer -= Time.deltaTime;
		}
	}
	

	private void _HitTile(Tile t)
	{

		// Rejected tiles return before the attack count is raised, so they don't use up a shot.
		if(t == null || t.ID == "null" || (t.ContainedUnit != null && (!t.ContainedUnit.IsAlive || t.ContainedUnit.GetTileHP(t) <= 0)))
		{
			return;
		}

		// Revealing an empty tile plays the miss sound; otherwise its unit object is shown.
		if (t.IsExplored == false)
		{
			t.IsExplored = true;
			t.SetTileToExplored();

			if (t.UnitGameObject != null)
			{
				t.UnitGameObject.SetActive(true);
			}
			else
			{
				Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellMiss, 0f);
			}

		}
		

		if(t.ContainedUnit != null)
		{
			if(t.ContainedUnit.IsAlive == true && t.ContainedUnit.GetTileHP(t) > 0)
			{
				t.ContainedUnit.Hit(t);
				// A struck tile becomes the focus so later shots follow up on it.
				m_hitTile = t;
				m_hitTileIndex = 0;

				if(t.ContainedUnit != null && t.ContainedUnit.GetTileHP(t) <= 0)
				{
					Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellDeath, 0f);
				}
				else
				{
					Main.Instance.SoundManager.PlaySoundOnce(GameSoundManager.GameSoundName.CellHit, 0f);
				}

			}
		}

		// Adds 2 for each shot that passes the guard, whether it hits or misses.
		m_uManager.AddAttackCount(2);
	}

	/// <summary>
	/// Recursively walks neighbour slots from index up to 5, skipping explored ones and those
	/// BoardManager maps to -1, and attacks the first remaining one. Example: slot 0 is explored
	/// and slot 1 is unexplored and on the board, so slot 1 is hit. Once all six are exhausted, it
	/// falls back to a revealed enemy or a random tile.
	/// </summary>
	private void _CheckAdjacentTile(Tile t, int index)
	{
		if(t == null || t.ID == "null")
		{
			return;
		}
		if(t.GetAdjacentTile(index).IsExplored == true)
		{
			index+= 1;
			if(index < 6)
			{
				
				_CheckAdjacentTile(t, index);
			}
			else if(_FindRevealedEnemy() == null)
			{
				_HitUnrevealedTile();
			}
			else
			{
				_HitTile(m_hitTile);
			}
		}
		else if(index < 6 && m_bManager.GetIndexFromTileID(t.GetAdjacentTile(index).ID) != -1)
		{
			_HitTile(t.GetAdjacentTile(index));
			// Removes one entry: the first whose tile has a "null" ID or matches the centre tile
			// t. The break right after Remove prevents changing the list during enumeration.
			foreach(int i in m_allowableIndices)
			{
				if(t.ID == null)
				{
					break;
				}
				
				if(m_bManager.GetPlayer1Tile(i).ID == "null")
				{
					m_allowableIndices.Remove(i);
					break;
				}
				else if(t.ID == m_bManager.GetPlayer1Tile(i).ID)
				{
					m_allowableIndices.Remove(i);
					break;
				}
			}
		}
		else
		{
			index+= 1;
			if(index < 6)
			{
				_CheckAdjacentTile(t, index);
			}
			else if(_FindRevealedEnemy() == null)
			{
				_HitUnrevealedTile();
			}
			else
			{
				_HitTile(m_hitTile);
			}
		}
	}

	/// <summary>
	/// Scans Player1Board in order and returns the first explored tile holding a live unit with HP
	/// there, making it m_hitTile with slot 0; returns null if none is found.
	/// </summary>
	private Tile _FindRevealedEnemy()
	{
		foreach(Tile t in m_bManager.Player1Board)
		{
			if(t.ID != "null" && t.IsExplored == true && t.ContainedUnit != null)
			{
				if(t.ContainedUnit.IsAlive && t.ContainedUnit.GetTileHP(t) > 0)
				{
					m_hitTile = t;
					m_hitTileIndex = 0;
					return t;
				}
			}
		}
		return null;
	}

	private void _HitUnrevealedTile()
	{
		_HitTile(_GetRandomTile());
	}

	private Tile _GetRandomTile()
	{
		return m_bManager.GetPlayer1Tile(_GetUncheckedIndex());
	}

	/// <summary>
	/// Draws random entries, permanently dropping any that are null, "null"-ID, explored, or whose
	/// unit has under 1 HP there, until a usable index is found; that index is removed too. If the
	/// list empties first, 0 is returned.
	/// </summary>
	private int _GetUncheckedIndex()
	{
		int targetIndex = 0, index = 0;
		while(m_allowableIndices.Count > 0)
		{
			targetIndex = UnityEngine.Random.Range(0, m_allowableIndices.Count);
			if(m_manager.GetPlayer1Tile(m_allowableIndices[targetIndex]) == null)
			{
				m_allowableIndices.RemoveAt(targetIndex);
			}
			else if(m_manager.GetPlayer1Tile(m_allowableIndices[targetIndex]).ID == "null")
			{
				m_allowableIndices.RemoveAt(targetIndex);
			}
			else if(m_manager.GetPlayer1Tile(m_allowableIndices[targetIndex]).IsExplored == true)
			{
				m_allowableIndices.RemoveAt(targetIndex);
			}
			else if(m_manager.GetPlayer1Tile(m_allowableIndices[targetIndex]).ContainedUnit != null)
			{
				if(m_manager.GetPlayer1Tile(m_allowableIndices[targetIndex]).ContainedUnit.GetTileHP(m_manager.GetPlayer1Tile(m_allowableIndices[targetIndex])) < 1)
				{
					m_allowableIndices.RemoveAt(targetIndex);
				}
				else
				{
					index = m_allowableIndices[targetIndex];
					m_allowableIndices.RemoveAt(targetIndex);
					break;
				}
			}
			else
			{
				index = m_allowableIndices[targetIndex];
				m_allowableIndices.RemoveAt(targetIndex);
				break;
			}
		}
		return index;
	}

	private void _ScoutTile()
	{
		Tile t2 = _GetRandomTile();
		
		// The reveal pattern depends on player 2's race. WBC reveals six neighbours and the centre
		// without damage. BAC reveals neighbours 0 to 2 and the centre, hitting any unit on them.
		// VIR reveals neighbour 1 and the centre, hitting units only on newly revealed tiles. PAR
		// reveals the centre and kills its unit.
		switch(QuestManager.Instance.P2Race)
		{
			case QuestManager.RACE.WBC:
				for(int i = 0; i < 6; i++)
				{
					if(t2.GetAdjacentTile(i).ID != "null" && t2.GetAdjacentTile(i).IsExplored == false)
					{
						t2.GetAdjacentTile(i).SetTileToExplored();
						t2.GetAdjacentTile(i).IsExplored = true;

						if (t2.GetAdjacentTile(i).UnitGameObject != null)
						{
							t2.GetAdjacentTile(i).UnitGameObject.SetActive(true);
						}

					}
				}
				if(t2.IsExplored == false)
				{
					t2.SetTileToExplored();
					t2.IsExplored = true;

					if(t2.UnitGameObject != null)
					{
						t2.UnitGameObject.SetActive(true);
					}
				}
				break;

			case QuestManager.RACE.BAC:
				for(int i = 0; i < 3; i++)
				{
					if(t2.GetAdjacentTile(i).ID != "null")
					{
						if(t2.GetAdjacentTile(i).IsExplored == false)
						{
							t2.GetAdjacentTile(i).SetTileToExplored();
							t2.GetAdjacentTile(i).IsExplored = true;
						}
						if(t2.GetAdjacentTile(i).ContainedUnit != null)
						{
							t2.GetAdjacentTile(i).ContainedUnit.Hit(t2.GetAdjacentTile(i));
						}

						if(t2.GetAdjacentTile(i).UnitGameObject != null)
						{
							t2.GetAdjacentTile(i).UnitGameObject.SetActive(true);
						}
					}
				}
				if(t2.IsExplored == false)
				{
					t2.SetTileToExplored();
					t2.IsExplored = true;
				}
				if(t2.ContainedUnit != null)
				{
					t2.ContainedUnit.Hit(t2);
				}
				if(t2.UnitGameObject != null)
				{
					t2.UnitGameObject.SetActive(true);
				}
				break;

			case QuestManager.RACE.VIR:
				if(t2.GetAdjacentTile(1).ID != "null")
				{
					if(t2.GetAdjacentTile(1).IsExplored == false)
					{
						t2.GetAdjacentTile(1).SetTileToExplored();
						t2.GetAdjacentTile(1).IsExplored = true;
						if(t2.GetAdjacentTile(1).ContainedUnit != null)
						{
							t2.GetAdjacentTile(1).ContainedUnit.Hit(t2.GetAdjacentTile(1));
						}
						if(t2.GetAdjacentTile(1).UnitGameObject != null)
						{
							t2.GetAdjacentTile(1).UnitGameObject.SetActive(true);
						}
					}
				}
				if(t2.IsExplored == false)
				{
					t2.SetTileToExplored();
					t2.IsExplored = true;
					if(t2.ContainedUnit != null)
					{
						t2.ContainedUnit.Hit(t2);
					}
					if(t2.UnitGameObject != null)
					{
						t2.UnitGameObject.SetActive(true);
					}
				}
				break;

			case QuestManager.RACE.PAR:
				t2.SetTileToExplored();
				t2.IsExplored = true;
				if(t2.UnitGameObject != null)
				{
					t2.UnitGameObject.SetActive(true);
				}
				if(t2.ContainedUnit != null)
				{
					t2.ContainedUnit.Kill(t2);
				}
				break;
		}
		// Counted even when the race matches no case and nothing was revealed.
		m_uManager.AddScoutCount(2);
	}
}
