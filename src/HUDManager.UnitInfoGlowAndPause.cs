/*
 * Drives part of the in-game HUD. It refreshes each player's unit-count frames, turns taps on the
 * unit-info buttons into a button press and then a unit popup, plays and resets damage animations,
 * ticks every HUD and pause button each frame, and builds the edge glow and the pause screen. The
 * unit-info code reads the frame and button dictionaries shared across the class; keys 0 to 3 are
 * the basic, tank, special and scout slots. The tap handlers always act on the opponent of the
 * player whose turn it is. _InitializeGlow must run before _ShowGlow or _HideGlow, and
 * _InitializePause creates the pause object that the button initializers search.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class HUDManager : MonoBehaviour
{
	/// <summary>
	/// Copies the current unit counts into one player's frames; any player value other than 1
	/// selects player 2's frames. Each slot key is handled only if that frame exists, so a player
	/// with fewer frames is skipped safely.
	/// </summary>
	public void UpdateUnitList(int player)
	{
		// Needs both managers and both frame dictionaries, even though only one dictionary is
		// used, so the method does nothing until the whole HUD is built.
		if(UnitManager.Instance == null) { return; }
		if(QuestManager.Instance == null) { return; }
		if(m_p1FrameList == null) { return; }
		if(m_p2FrameList == null) { return; }

		Dictionary<int, GameObject> list = null;
		if(player == 1) { list = m_p1FrameList; }
		else { list = m_p2FrameList; }
		
		// Slot 0 shows the basic count.
		if(list.ContainsKey(0) == true)
		{
			GameObject o = list[0];
			// The count text is a TextMesh under "info/count/current" in the frame prefab.
			TextMesh t = o.transform.FindChild("info/count/current").GetComponent<TextMesh>();
			if(player == 1)
			{
				t.text = UnitManager.Instance.P1Basic.ToString();
				// A count of zero or below swaps the count badge to the grey sprite and tints the
				// unit image with the DEFAULT race colour. For example, P1Basic = 0 shows "0" on a
				// grey badge. A later positive count updates only the text here.
				if(UnitManager.Instance.P1Basic <= 0) { o.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite; o.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT); }
			}
			else
			{
				t.text = UnitManager.Instance.P2Basic.ToString();
				if(UnitManager.Instance.P2Basic <= 0) { o.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite; o.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT); }
			}
		}

		// Slot 1 shows the tank count, with the same greying rule as slot 0.
		if(list.ContainsKey(1) == true)
		{
			GameObject o = list[1];
			TextMesh t = o.transform.FindChild("info/count/current").GetComponent<TextMesh>();
			if(player == 1)
			{
				t.text = UnitManager.Instance.P1Tank.ToString();
				if(UnitManager.Instance.P1Tank <= 0) { o.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite; o.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT); }
			}
			else
			{
				t.text = UnitManager.Instance.P2Tank.ToString();
				if(UnitManager.Instance.P2Tank <= 0) { o.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite; o.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT); }
			}
		}

		// Slot 2 shows the special count, with the same greying rule.
		if(list.ContainsKey(2) == true)
		{
			GameObject o = list[2];
			TextMesh t = o.transform.FindChild("info/count/current").GetComponent<TextMesh>();
			if(player == 1)
			{
				t.text = UnitManager.Instance.P1Special.ToString();
				if(UnitManager.Instance.P1Special <= 0) { o.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite; o.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT); }
			}
			else
			{
				t.text = UnitManager.Instance.P2Special.ToString();
				if(UnitManager.Instance.P2Special <= 0) { o.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite; o.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT); }
			}
		}

		// Slot 3 shows the scout count, with the same greying rule.
		if(list.ContainsKey(3) == true)
		{
			GameObject o = list[3];
			TextMesh t = o.transform.FindChild("info/count/current").GetComponent<TextMesh>();
			if(player == 1)
			{
				t.text = UnitManager.Instance.P1Scout.ToString();
				if(UnitManager.Instance.P1Scout <= 0) { o.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite; o.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT); }
			}
			else
			{
				t.text = UnitManager.Instance.P2Scout.ToString();
				if(UnitManager.Instance.P2Scout <= 0) { o.transform.FindChild("info/count").GetComponent<SpriteRenderer>().sprite = m_unitInfoGreySprite; o.transform.FindChild("image").GetComponent<SpriteRenderer>().color = GetRaceColor(QuestManager.RACE.DEFAULT); }
			}
		}
	}

	/// <summary>
	/// Tap-start for the basic info button. It plays the click sound and presses the button; the
	/// popup itself is shown by the matching TapEnd handler.
	/// </summary>
	void _OnUnitInfoBasicButtonTap()
	{
		if(GameManager.Instance == null) { return; }
		if(m_p1UnitInfoList == null) { return; }
		if(m_p2UnitInfoList == null) { return; }
		// Taps count only while the HUD is ACTIVE and not in a transition.
		if(m_state != State.ACTIVE) { return; }
		if(m_isTransition == true) { return; }
		// In single-player mode, taps during player 2's turn are ignored.
		if(QuestManager.Instance != null && QuestManager.Instance.Mode == QuestManager.MODE.SINGLE && GameManager.Instance.GetPlayerTurn() == 2) { return; }

		TapButton button = null;
		// On player 1's turn the button pressed is player 2's, so the info shown is always the
		// opponent's. A missing slot key ends the tap with no sound.
		if(GameManager.Instance.GetPlayerTurn() == 1)
		{ 
			if(m_p2UnitInfoList.ContainsKey(0) == true) { button = m_p2UnitInfoList[0]; }
			else { return; }
		}
		else
		{ 
			if(m_p1UnitInfoList.ContainsKey(0) == true) { button = m_p1UnitInfoList[0]; }
			else { return; }
		}
			
		_PlayButtonClickSound();
		button.OnPress();
	}

	/// <summary>
	/// Tap-end for the basic info button. It opens the unit popup for the opponent's basic unit,
	/// chosen by the opponent's race. The player number passed is the opponent's: 2 on player 1's
	/// turn, 1 otherwise.
	/// </summary>
	void _OnUnitInfoBasicButtonTapEnd()
	{
		if(GameManager.Instance == null) { return; }
		if(m_p1UnitInfoList == null) { return; }
		if(m_p2UnitInfoList == null) { return; }
		if(m_state != State.ACTIVE) { return; }

		if(GameManager.Instance.GetPlayerTurn() == 1)
		{ 
			if(m_p2UnitInfoList.ContainsKey(0) == true) 
			{
				// QuestManager.Instance is not null-checked in this handler, unlike in the
				// tap-start handler.
				QuestManager.RACE race = QuestManager.Instance.P2Race;
				// Each race maps to its own basic unit type. Any race not listed, such as DEFAULT,
				// opens no popup.
				switch(race)
				{
				case QuestManager.RACE.WBC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_TCELL, 2); break;
				case QuestManager.RACE.BAC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_LISTE, 2); break;
				case QuestManager.RACE.VIR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_PARVO, 2); break;
				case QuestManager.RACE.PAR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_PLASM, 2); break;
				}
			}
			else { return; }
		}
		else
		{ 
			if(m_p1UnitInfoList.ContainsKey(0) == true) 
			{
				QuestManager.RACE race = QuestManager.Instance.P1Race;
				switch(race)
				{
				case QuestManager.RACE.WBC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_TCELL, 1); break;
				case QuestManager.RACE.BAC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_LISTE, 1); break;
				case QuestManager.RACE.VIR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_PARVO, 1); break;
				case QuestManager.RACE.PAR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_PLASM, 1); break;
				}
			}
			else { return; }
		}
	}

	/// <summary>
	/// Tap-start for the tank info button (slot 1). It uses the same guards and opponent selection
	/// as the basic handler.
	/// </summary>
	void _OnUnitInfoTankButtonTap()
	{
		if(GameManager.Instance == null) { return; }
		if(m_p1UnitInfoList == null) { return; }
		if(m_p2UnitInfoList == null) { return; }
		if(m_state != State.ACTIVE) { return; }
		if(m_isTransition == true) { return; }
		if(QuestManager.Instance != null && QuestManager.Instance.Mode == QuestManager.MODE.SINGLE && GameManager.Instance.GetPlayerTurn() == 2) { return; }

		TapButton button = null;
		if(GameManager.Instance.GetPlayerTurn() == 1)
		{ 
			if(m_p2UnitInfoList.ContainsKey(1) == true) { button = m_p2UnitInfoList[1]; }
			else { return; }
		}
		else
		{ 
			if(m_p1UnitInfoList.ContainsKey(1) == true) { button = m_p1UnitInfoList[1]; }
			else { return; }
		}

		_PlayButtonClickSound();
		button.OnPress();
	}

	/// <summary>
	/// Tap-end for the tank info button. It opens the popup for the opponent race's tank unit type.
	/// </summary>
	void _OnUnitInfoTankButtonTapEnd()
	{
		if(GameManager.Instance == null) { return; }
		if(m_p1UnitInfoList == null) { return; }
		if(m_p2UnitInfoList == null) { return; }
		if(m_state != State.ACTIVE) { return; }

		if(GameManager.Instance.GetPlayerTurn() == 1)
		{ 
			if(m_p2UnitInfoList.ContainsKey(1) == true) 
			{
				QuestManager.RACE race = QuestManager.Instance.P2Race;
				switch(race)
				{
				case QuestManager.RACE.WBC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_MACRO, 2); break;
				case QuestManager.RACE.BAC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_LEGIO, 2); break;
				case QuestManager.RACE.VIR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_ROTAV, 2); break;
				case QuestManager.RACE.PAR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_AFTRY, 2); break;
				}
			}
			else { return; }
		}
		else
		{ 
			if(m_p1UnitInfoList.ContainsKey(1) == true) 
			{
				QuestManager.RACE race = QuestManager.Instance.P1Race;
				switch(race)
				{
				case QuestManager.RACE.WBC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_MACRO, 1); break;
				case QuestManager.RACE.BAC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_LEGIO, 1); break;
				case QuestManager.RACE.VIR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_ROTAV, 1); break;
				case QuestManager.RACE.PAR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_AFTRY, 1); break;
				}
			}
			else { return; }
		}
	}

	/// <summary>
	/// Tap-start for the special info button (slot 2), with the same guards as the other tap-start
	/// handlers.
	/// </summary>
	void _OnUnitInfoSpecialButtonTap()
	{
		if(GameManager.Instance == null) { return; }
		if(m_p1UnitInfoList == null) { return; }
		if(m_p2UnitInfoList == null) { return; }
		if(m_state != State.ACTIVE) { return; }
		if(m_isTransition == true) { return; }
		if(QuestManager.Instance != null && QuestManager.Instance.Mode == QuestManager.MODE.SINGLE && GameManager.Instance.GetPlayerTurn() == 2) { return; }

		TapButton button = null;
		if(GameManager.Instance.GetPlayerTurn() == 1)
		{ 
			if(m_p2UnitInfoList.ContainsKey(2) == true) { button = m_p2UnitInfoList[2]; }
			else { return; }
		}
		else
		{ 
			if(m_p1UnitInfoList.ContainsKey(2) == true) { button = m_p1UnitInfoList[2]; }
			else { return; }
		}

		_PlayButtonClickSound();
		button.OnPress();
	}

	/// <summary>
	/// Tap-end for the special info button. It maps the opponent's race to that race's special unit
	/// type.
	/// </summary>
	void _OnUnitInfoSpecialButtonTapEnd()
	{
		if(GameManager.Instance == null) { return; }
		if(m_p1UnitInfoList == null) { return; }
		if(m_p2UnitInfoList == null) { return; }
		if(m_state != State.ACTIVE) { return; }

		if(GameManager.Instance.GetPlayerTurn() == 1)
		{ 
			if(m_p2UnitInfoList.ContainsKey(2) == true) 
			{
				QuestManager.RACE race = QuestManager.Instance.P2Race;
				switch(race)
				{
				case QuestManager.RACE.WBC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_NETRO, 2); break;
				case QuestManager.RACE.BAC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_STAUR, 2); break;
				case QuestManager.RACE.VIR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_PICOR, 2); break;
				case QuestManager.RACE.PAR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_AMOEB, 2); break;
				}
			}
			else { return; }
		}
		else
		{ 
			if(m_p1UnitInfoList.ContainsKey(2) == true) 
			{
				QuestManager.RACE race = QuestManager.Instance.P1Race;
				switch(race)
				{
				case QuestManager.RACE.WBC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_NETRO, 1); break;
				case QuestManager.RACE.BAC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_STAUR, 1); break;
				case QuestManager.RACE.VIR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_PICOR, 1); break;
				case QuestManager.RACE.PAR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_AMOEB, 1); break;
				}
			}
			else { return; }
		}
	}

	/// <summary>
	/// Tap-start for the scout info button (slot 3), with the same guards as the other tap-start
	/// handlers.
	/// </summary>
	void _OnUnitInfoScoutButtonTap()
	{
		if(GameManager.Instance == null) { return; }
		if(m_p1UnitInfoList == null) { return; }
		if(m_p2UnitInfoList == null) { return; }
		if(m_state != State.ACTIVE) { return; }
		if(m_isTransition == true) { return; }
		if(QuestManager.Instance != null && QuestManager.Instance.Mode == QuestManager.MODE.SINGLE && GameManager.Instance.GetPlayerTurn() == 2) { return; }

		TapButton button = null;
		if(GameManager.Instance.GetPlayerTurn() == 1)
		{ 
			if(m_p2UnitInfoList.ContainsKey(3) == true) { button = m_p2UnitInfoList[3]; }
			else { return; }
		}
		else
		{ 
			if(m_p1UnitInfoList.ContainsKey(3) == true) { button = m_p1UnitInfoList[3]; }
			else { return; }
		}

		_PlayButtonClickSound();
		button.OnPress();
	}

	/// <summary>
	/// Tap-end for the scout info button. It maps the opponent's race to that race's scout unit
	/// type.
	/// </summary>
	void _OnUnitInfoScoutButtonTapEnd()
	{
		if(GameManager.Instance == null) { return; }
		if(m_p1UnitInfoList == null) { return; }
		if(m_p2UnitInfoList == null) { return; }
		if(m_state != State.ACTIVE) { return; }

		if(GameManager.Instance.GetPlayerTurn() == 1)
		{ 
			if(m_p2UnitInfoList.ContainsKey(3) == true) 
			{
				QuestManager.RACE race = QuestManager.Instance.P2Race;
				switch(race)
				{
				case QuestManager.RACE.WBC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_BCELL, 2); break;
				case QuestManager.RACE.BAC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_STPYO, 2); break;
				case QuestManager.RACE.VIR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_RUBIV, 2); break;
				case QuestManager.RACE.PAR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_TRICH, 2); break;
				}
			}
			else { return; }
		}
		else
		{ 
			if(m_p1UnitInfoList.ContainsKey(3) == true) 
			{
				QuestManager.RACE race = QuestManager.Instance.P1Race;
				switch(race)
				{
				case QuestManager.RACE.WBC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.WBC_BCELL, 1); break;
				case QuestManager.RACE.BAC: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.BAC_STPYO, 1); break;
				case QuestManager.RACE.VIR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.VIR_RUBIV, 1); break;
				case QuestManager.RACE.PAR: UnitPopupManager.Instance.ShowPopup(UnitManager.UNIT_TYPE.PAR_TRICH, 1); break;
				}
			}
			else { return; }
		}
	}

	/// <summary>
	/// Flashes the damage effect on the opponent's unit frame. The reference is a slot key (0 to 3)
	/// into the frame dictionary of the player whose turn it is not.
	/// </summary>
	public void NotifyDamaged(int reference)
	{
		if(GameManager.Instance == null) { return; }

		GameObject o = null;
		Transform red = null;
		Transform anim = null;
		// On player 1's turn the damaged frame belongs to player 2, and the other way round.
		if(GameManager.Instance.GetPlayerTurn() == 1) 
		{
			if(m_p2FrameList.TryGetValue(reference, out o) == true)
			{
				// "info/red" is the red overlay animation. "image" is the unit picture, which also
				// has its own animation.
				red = o.transform.FindChild("info/red");
				anim = o.transform.FindChild("image");
			}
		}
		else 
		{ 
			if(m_p1FrameList.TryGetValue(reference, out o) == true)
			{
				red = o.transform.FindChild("info/red");
				anim = o.transform.FindChild("image");
			}
		}

		// An animation is started only if it is not already playing, so repeated hits during one
		// flash do not restart it from the beginning.
		if(red.GetComponent<Animation>().isPlaying == false) { red.GetComponent<Animation>().Play(); }
		if(anim.GetComponent<Animation>().isPlaying == false) { anim.GetComponent<Animation>().Play(); }
	}

	/// <summary>
	/// Resets both frame animations to their first frame, then stops them. It acts only on
	/// animations that are playing, so idle frames are left alone.
	/// </summary>
	void _StopUnitAnim(GameObject o)
	{
		Transform red = o.transform.FindChild("info/red");
		Transform anim = o.transform.FindChild("image");
		// Rewind moves the time to 0, Play enables the clip so Sample can apply that time-0 pose,
		// and Stop then halts it. Without the Sample step, Stop would leave the object in whatever
		// mid-flash pose it had reached.
		if(red.GetComponent<Animation>().isPlaying == true) { red.GetComponent<Animation>().Rewind(); red.GetComponent<Animation>().Play(); red.GetComponent<Animation>().Sample(); red.GetComponent<Animation>().Stop(); }
		if(anim.GetComponent<Animation>().isPlaying == true) { anim.GetComponent<Animation>().Rewind(); anim.GetComponent<Animation>().Play(); anim.GetComponent<Animation>().Sample(); anim.GetComponent<Animation>().Stop(); }
	}

	/// <summary>
	/// Advances every HUD TapButton by the frame's deltaTime, so press and release timing
	/// progresses. Buttons that were never created are skipped.
	/// </summary>
	void _UpdateButtons(float deltaTime)
	{
		if(m_pauseButton != null) { m_pauseButton.UpdateButton(deltaTime); }
		if(m_endTurnButton != null) { m_endTurnButton.UpdateButton(deltaTime); }
		if(m_p1MapButton != null) { m_p1MapButton.UpdateButton(deltaTime); }
		if(m_p2MapButton != null) { m_p2MapButton.UpdateButton(deltaTime); }
		if(m_unitToggleButton != null) { m_unitToggleButton.UpdateButton(deltaTime); }
		if(m_specialButton != null) { m_specialButton.UpdateButton(deltaTime); }
		if(m_specialInfoButton != null) { m_specialInfoButton.UpdateButton(deltaTime); }
		// The unit-info buttons of both players are ticked, not just the opponent's, so a press on
		// either side finishes its animation.
		if(m_p1UnitInfoList != null) { foreach(TapButton button in m_p1UnitInfoList.Values) { button.UpdateButton(deltaTime); } }
		if(m_p2UnitInfoList != null) { foreach(TapButton button in m_p2UnitInfoList.Values) { button.UpdateButton(deltaTime); } }

	}

	/// <summary>
	/// Loads the four race glow sprites and the sudden-death glow sprite, then creates the glow
	/// object once. Later calls reuse the existing m_glowObj and only reload the sprites.
	/// </summary>
	void _InitializeGlow()
	{
		m_wbcGlowSprite = Resources.Load<Sprite>(WBC_GLOW_SPRITE);
		m_bacGlowSprite = Resources.Load<Sprite>(BAC_GLOW_SPRITE);
		m_virGlowSprite = Resources.Load<Sprite>(VIR_GLOW_SPRITE);
		m_parGlowSprite = Resources.Load<Sprite>(PAR_GLOW_SPRITE);
		m_SDGlowSprite = Resources.Load<Sprite>(SD_GLOW_SPRITE);



		if(m_glowObj == null) 
		{
			GameObject g = Resources.Load(GLOW_PATH) as GameObject;
			if(g != null) 
			{ 
				m_glowObj = Instantiate(g) as GameObject;
				if(m_glowObj != null)
				{
					// Stores the current resolution height as the y of m_glowLeftPos.
					m_glowLeftPos.y = m_currentResolutionHeight;

					Transform left = m_glowObj.transform.FindChild("Left");
					if(left != null) 
					{
						// m_leftBarPos is in viewport units (0 to 1 across the screen), so
						// converting through the UI camera places the left glow correctly at any
						// resolution.
						Vector2 leftPos = m_uiCamera.ViewportToWorldPoint(m_leftBarPos);
						left.transform.position = leftPos;
						// These two renderers, together with the two from the right side, are the
						// four renderers _ShowGlow recolours. They stay null if the Left or Right
						// child is missing.
						m_glow1 = left.FindChild("line").GetComponent<SpriteRenderer>();
						m_glow2 = left.FindChild("line2").GetComponent<SpriteRenderer>();
					}

					Transform right = m_glowObj.transform.FindChild("Right");
					if(right != null) 
					{
						Vector2 rightPos = m_uiCamera.ViewportToWorldPoint(m_glowRightPos);
						right.transform.position = rightPos;
						m_glow3 = right.FindChild("line").GetComponent<SpriteRenderer>();
						m_glow4 = right.FindChild("line2").GetComponent<SpriteRenderer>();
					}

					// Parenting under the HUD ties the glow's lifetime to the HUD object.
					m_glowObj.transform.parent = gameObject.transform;
				}
			}
		}

		// The HUD becomes ACTIVE even if the glow prefab failed to load, so input is not blocked
		// by a missing glow.
		m_state = State.ACTIVE;
	}

	/// <summary>
	/// Removes the turn glow, except during sudden death outside the results screen. In that case
	/// the glow switches to the sudden-death sprite instead of hiding, so sudden death stays
	/// visible between turns.
	/// </summary>
	void _HideGlow()
	{
		if(m_glowObj == null) { return; }
		if(BoardManager.Instance == null) { return; }
		// The RESULTS state wins over sudden death: on the results screen the glow is hidden
		// regardless.
		if(BoardManager.Instance.IsSuddenDeath == false || m_state == State.RESULTS)
		{ m_glowObj.SetActive(false); }
		else
		{ _ShowGlow(QuestManager.RACE.DEFAULT); }
	}

	/// <summary>
	/// Puts the same sprite on all four glow lines for the given race and shows the glow. DEFAULT
	/// selects the sudden-death sprite. A race not listed keeps the sprites from the last call but
	/// still makes the glow visible.
	/// </summary>
	void _ShowGlow(QuestManager.RACE r)
	{
		if(m_glowObj == null) { return; }

		switch(r)
		{
		case QuestManager.RACE.WBC: 
		{ 
			m_glow1.sprite = m_wbcGlowSprite; 
			m_glow2.sprite = m_wbcGlowSprite; 
			m_glow3.sprite = m_wbcGlowSprite; 
			m_glow4.sprite = m_wbcGlowSprite; 
			break; 
		}
		case QuestManager.RACE.BAC: 
		{ 
			m_glow1.sprite = m_bacGlowSprite; 
			m_glow2.sprite = m_bacGlowSprite; 
			m_glow3.sprite = m_bacGlowSprite; 
			m_glow4.sprite = m_bacGlowSprite; 
			break; 
		}
		case QuestManager.RACE.VIR: 
		{ 
			m_glow1.sprite = m_virGlowSprite; 
			m_glow2.sprite = m_virGlowSprite; 
			m_glow3.sprite = m_virGlowSprite; 
			m_glow4.sprite = m_virGlowSprite; 
			break; 
		}
		case QuestManager.RACE.PAR: 
		{ 
			m_glow1.sprite = m_parGlowSprite; 
			m_glow2.sprite = m_parGlowSprite; 
			m_glow3.sprite = m_parGlowSprite; 
			m_glow4.sprite = m_parGlowSprite; 
			break; 
		}
		case QuestManager.RACE.DEFAULT:
		{
			m_glow1.sprite = m_SDGlowSprite; 
			m_glow2.sprite = m_SDGlowSprite; 
			m_glow3.sprite = m_SDGlowSprite; 
			m_glow4.sprite = m_SDGlowSprite; 

			break;
		}
		}

		

		// Activation happens after the sprite swap, so the glow is never shown with the previous
		// race's sprite.
		m_glowObj.SetActive(true);
	}

	/// <summary>
	/// Builds the pause screen from its prefab. The helpers that follow search children of
	/// m_pauseObj, so they must run after it is assigned. If the prefab does not load, none of the
	/// pause buttons are created.
	/// </summary>
	void _InitializePause()
	{
		GameObject g = Resources.Load(MAIN_PAUSE_PATH) as GameObject;
		if(g != null) 
		{ 
			m_pauseObj = Instantiate(g) as GameObject;
			if(m_pauseObj != null)
			{
				// Screens with an aspect ratio of 1.59 or more get the pause panel shrunk to 90%.
				// For example, a localScale of (1, 1) becomes (0.9, 0.9).
				if(Main.Instance.CameraAspectRatio >= 1.59f) 
				{
					Vector2 pauseScale = m_pauseObj.transform.localScale;
					pauseScale *= 0.9f;
					m_pauseObj.transform.localScale = pauseScale;
				}

				// Mute settings are read before the BGM and SFX buttons are built, so those
				// buttons can show the stored state.
				_InitializeSettings();
				_InitializeResumeButton();
				_InitializeSurrender();
				_InitializeRestart();
				_InitializeBGMButton();
				_InitializeSFXButton();
				m_pauseObj.transform.parent = gameObject.transform;
			}
		}
	}

	/// <summary>
	/// Copies the stored mute flags into the HUD's own fields, which the pause screen then works
	/// from.
	/// </summary>
	void _InitializeSettings()
	{
		m_bIsSFXMuted = m_dataManager.IsSFXMuted;
		m_bIsBGMMuted = m_dataManager.IsBGMMuted;
	}
	
	/// <summary>
	/// Destroys the pause screen and clears the reference. Code that checks m_pauseObj for null
	/// then treats the screen as gone, even though Unity removes the object only at the end of the
	/// frame.
	/// </summary>
	void DestroyPauseScreen()
	{
		if(m_pauseObj != null)
		{
			Destroy(m_pauseObj);
			m_pauseObj = null;
		}
	}
	
	/// <summary>
	/// Ticks each pause-screen button with deltaTime, in the same way _UpdateButtons ticks the HUD
	/// buttons. Buttons not yet created are skipped.
	/// </summary>
	void _UpdatePauseButtons(float deltaTime)
	{
		if(m_resumeButton != null) { m_resumeButton.UpdateButton(deltaTime); }
		if(m_surrenderYesButton != null) { m_surrenderYesButton.UpdateButton(deltaTime); }
		if(m_surrenderNoButton != null) { m_surrenderNoButton.UpdateButton(deltaTime); }
		if(m_surrenderButton != null) { m_surrenderButton.UpdateButton(deltaTime); }
		if(m_restartYesButton != null) { m_restartYesButton.UpdateButton(deltaTime); }
		if(m_restartNoButton != null) { m_restartNoButton.UpdateButton(deltaTime); }
		if(m_restartButton != null) { m_restartButton.UpdateButton(deltaTime); }
		if(m_bgmButton != null) { m_bgmButton.UpdateButton(deltaTime); }
		if(m_sfxButton != null) { m_sfxButton.UpdateButton(deltaTime); }
	}

	/// <summary>
	/// Loads the resume button's selected and default sprites, then turns the "resume" child of the
	/// pause screen into a TapButton.
	/// </summary>
	void _InitializeResumeButton()
	{
		m_resumeSelected = Resources.Load<Sprite>(RESUME_BUTTON_ACTIVE_PATH);
		m_resumeDefault = Resources.Load<Sprite>(RESUME_BUTTON_INACTIVE_PATH);

		if(m_pauseObj != null)
		{
			m_resumeButtonObj = m_pauseObj.transform.FindChild(RESUME_BUTTON_PATH);
			if(m_resumeButtonObj != null)
			{
				// The TapButton component is added at runtime, so the prefab needs only the
				// sprite. Initialize runs before the delegates are attached.
				m_resumeButton = m_resumeButtonObj.gameObject.AddComponent<TapButton>();
				m_resumeButtonRenderer = m_resumeButtonObj.GetComponent<SpriteRenderer>();
				if(m_resumeButton != null)
				{
					m_resumeButton.Initialize();
					m_resumeButton.SetStartDelegate(_OnResumeButtonTap);
					m_resumeButton.SetEndDelegate(_OnResumeButtonTapEnd);
				}
			}

			// The title ends up on the "Popup" sorting layer with order 9, so it draws within the
			// popup layer.
			Transform title = m_pauseObj.transform.FindChild("resume/title");
			if(title != null)
			{
				title.renderer.sortingLayerName = "UI";
				title.renderer.sortingLayerName = "Popup";
				title.renderer.sortingOrder = 9;
			}
		}
	}

	/// <summary>
	/// Tap-start for resume. It acts only while the game is PAUSED. It plays the click sound,
	/// presses the button and switches the resume sprite to its active look.
	/// </summary>
	void _OnResumeButtonTap()
	{
		if(m_resumeButton == null) { return; }
		if(m_state != State.PAUSED) { return; }

		_PlayButtonClickSound();
		m_resumeButton.OnPress();
		_ResumeActiveChangeSprite();
	}
}
