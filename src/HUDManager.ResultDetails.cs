/*
 * Builds and drives the end-of-match results screen: it finds child objects under m_resultObj,
 * caches their renderers and text meshes, loads the sprites they need, and fills in time, turns,
 * remaining units, titles, race logos and hexes. The _Initialize methods only look things up and
 * draw from m_resultObj, so they must run after m_resultObj and the result anchors are set. The
 * public Set methods need those methods to have run first; each one checks for missing pieces and
 * returns early. The TapButton handlers act only while m_state is State.RESULTS. Each button has a
 * press handler that shows its selected sprite and a release handler that performs the action.
 */
using UnityEngine;
using System;

public partial class HUDManager : MonoBehaviour 
{
	// Final Screen Buttons
	
	private void _InitializeFinalButtons()
	{
		
		// Everything below is looked up under the results object, so without it none of the
		// final-screen sprites, buttons or renderers are cached.
		if(m_resultObj == null)
			return;
		
		// Load Sprites
		m_finalLabelWinner = Resources.Load<Sprite> (FINAL_LABEL_WINNER_PATH);
		m_finalLabelLoser = Resources.Load<Sprite> (FINAL_LABEL_LOSER_PATH);
		
		// Each button gets a default sprite and a selected sprite; the tap handlers switch between
		// them on press and release.
		m_finalRematchDefault = Resources.Load<Sprite> (FINAL_REMATCH_BUTTON_INACTIVE_PATH);
		m_finalRematchSelected = Resources.Load<Sprite> (FINAL_REMATCH_BUTTON_ACTIVE_PATH);
		
		m_finalExitDefault = Resources.Load<Sprite> (FINAL_EXIT_BUTTON_INACTIVE_PATH);
		m_finalExitSelected = Resources.Load<Sprite> (FINAL_EXIT_BUTTON_ACTIVE_PATH);

		// FindChild searches by the slash-separated path relative to the results root.
		m_finalRematchButtonObj = m_resultObj.transform.FindChild(FINAL_MAP_REMATCH_PATH);
		m_finalExitButtonObj = m_resultObj.transform.FindChild(FINAL_MAP_EXIT_PATH);
		
		m_finalLabelObj = m_resultObj.transform.FindChild(FINAL_MAP_LABEL_PATH);
		
		m_finalHexObj = m_resultObj.transform.FindChild(FINAL_MAP_HEX_PATH);
		m_finalHexLogoObj = m_resultObj.transform.FindChild(FINAL_MAP_HEXLOGO_PATH);
		
		// finalMap Rematch and Exit Button
		m_finalRematchButtonObj.renderer.sortingLayerName = "Popup";
		// All results elements go on the "Popup" sorting layer at order 11, so they draw together
		// above lower layers.
		m_finalRematchButtonObj.renderer.sortingOrder = 11;
		
		m_finalExitButtonObj.renderer.sortingLayerName = "Popup";
		m_finalExitButtonObj.renderer.sortingOrder = 11;
		
		// finalMap Result Label
		m_finalLabelObj.renderer.sortingLayerName = "Popup";
		m_finalLabelObj.renderer.sortingOrder = 11;
		
		// finalMap Result Hex
		m_finalHexObj.renderer.sortingLayerName = "Popup";
		m_finalHexObj.renderer.sortingOrder = 11;
		
		m_finalHexLogoObj.renderer.sortingLayerName = "Popup";
		// Order 12 places the race logo one step above the hex at order 11, so the logo draws on
		// top of it.
		m_finalHexLogoObj.renderer.sortingOrder = 12;
		
		if(m_finalRematchButtonObj != null)
		{
			m_finalRematchHolderObj = m_finalRematchButtonObj.parent;
			m_finalRematchButtonRenderer = m_finalRematchButtonObj.GetComponent<SpriteRenderer>();
			
			// TapButton is added at run time rather than placed in the scene. Initialize runs
			// before the delegates are set, and the press and release callbacks are wired to the
			// handlers below.
			m_finalRematchButton = m_finalRematchButtonObj.gameObject.AddComponent<TapButton>();
			
			if(m_finalRematchButton != null)
			{
				m_finalRematchButton.Initialize();
				m_finalRematchButton.SetStartDelegate(_OnFinalRematchButtonTap);
				m_finalRematchButton.SetEndDelegate(_OnFinalRematchButtonTapEnd);
			}
			
			// The button's parent holder is moved rather than the button itself. It takes x and z
			// from the left anchor and y from the bottom anchor, which puts rematch at
			// bottom-left.
			m_finalRematchHolderObj.position = new Vector3(m_resultAnchorLeft.position.x, m_resultAnchorBottom.position.y, m_resultAnchorLeft.position.z);
		}
		
		if(m_finalExitButtonObj != null)
		{
			m_finalExitHolderObj = m_finalExitButtonObj.parent;
			m_finalExitButtonRenderer = m_finalExitButtonObj.GetComponent<SpriteRenderer>();			
			
			
			m_finalExitButton = m_finalExitButtonObj.gameObject.AddComponent<TapButton>();
			
			if(m_finalExitButton != null)
			{
				m_finalExitButton.Initialize();
				m_finalExitButton.SetStartDelegate(_OnFinalExitButtonTap);
				m_finalExitButton.SetEndDelegate(_OnFinalExitButtonTapEnd);
			}
			
			// Mirrors the rematch placement: x and z come from the right anchor and y from the
			// bottom anchor, giving bottom-right.
			m_finalExitHolderObj.position = new Vector3(m_resultAnchorRight.position.x, m_resultAnchorBottom.position.y, m_resultAnchorRight.position.z);
		}
		
		if(m_finalLabelObj != null)
		{
			m_finalLabelHolderObj = m_finalLabelObj.parent;
			m_finalLabelRenderer = m_finalLabelObj.GetComponent<SpriteRenderer>();
			
			// Position 
			m_finalLabelHolderObj.position = m_resultAnchorTop.position;
		}
		
		if(m_finalHexObj != null)
		{
			m_finalHexRenderer = m_finalHexObj.GetComponent<SpriteRenderer>();
		}
		
		if(m_finalHexLogoObj != null)
		{
			m_finalHexLogoRenderer = m_finalHexLogoObj.GetComponent<SpriteRenderer>();
		}
	}

	/// <summary>
	/// Press phase: calls OnPress on the button and shows the selected sprite; the rematch itself
	/// only happens on release.
	/// </summary>
	private void _OnFinalRematchButtonTap()
	{
		if(m_finalRematchButton == null)
			return;
		// Taps outside the results state are ignored, so a stray button cannot act during play.
		if(m_state != State.RESULTS)
			return;
		m_finalRematchButton.OnPress();
		_FinalRematchActiveChangeSprite();
	}

	/// <summary>
	/// Release phase: requests an ad if an AdManager exists, restores the default sprite, resets
	/// the game through GameManager, plays the final click sound and restarts the main menu BGM.
	/// </summary>
	private void _OnFinalRematchButtonTapEnd()
	{
		if(m_finalRematchButton == null)
			return;
		if(m_state != State.RESULTS)
			return;
		if(AdManager.Instance != null)
		{
			AdManager.Instance.GenerateAd();
		}
		// The sprite is restored before ResetGame, so the button appears unselected if this screen
		// is shown again.
		_FinalRematchInactiveChangeSprite();
		GameManager.Instance.ResetGame();
		_PlayButtonClickSoundFinal();
		m_soundManager.PlayBGM (GameSoundManager.GameSoundName.MainMenu, 0.00f, true);
	}

	/// <summary>
	/// Swaps the rematch renderer to its selected sprite; paired with
	/// _FinalRematchInactiveChangeSprite on release.
	/// </summary>
	private void _FinalRematchActiveChangeSprite()
	{
		if(m_finalRematchSelected == null && m_finalRematchButtonRenderer == null)
		{
			return;
		}
		
		m_finalRematchButtonRenderer.sprite = m_finalRematchSelected;
	}
	
	private void _FinalRematchInactiveChangeSprite()
	{
		if(m_finalRematchDefault == null && m_finalRematchButtonRenderer == null)
		{
			return;
		}
		
		
		m_finalRematchButtonRenderer.sprite = m_finalRematchDefault;
	}

	/// <summary>
	/// Same press pattern as rematch: calls OnPress and shows the selected exit sprite.
	/// </summary>
	private void _OnFinalExitButtonTap()
	{
		if(m_finalExitButton == null)
			return;
		if(m_state != State.RESULTS)
			return;
		m_finalExitButton.OnPress();
		
		_FinalExitActiveChangeSprite();
	}

	/// <summary>
	/// Same release pattern as rematch, but it calls GameManager.EndGame and does not change the
	/// background music.
	/// </summary>
	private void _OnFinalExitButtonTapEnd()
	{
		if(m_finalExitButton == null)
			return;
		if(m_state != State.RESULTS)
			return;
		if(AdManager.Instance != null)
		{
			AdManager.Instance.GenerateAd();
		}
		
		_FinalExitInactiveChangeSprite();
		GameManager.Instance.EndGame();
		_PlayButtonClickSoundFinal();
	}
	
	/// <summary>
	/// Shows the selected exit sprite while the button is held.
	/// </summary>
	private void _FinalExitActiveChangeSprite()
	{
		if(m_finalExitSelected == null && m_finalExitButtonRenderer == null)
		{
			return;
		}
		
		m_finalExitButtonRenderer.sprite = m_finalExitSelected;
	}
	
	/// <summary>
	/// Puts the default exit sprite back after release.
	/// </summary>
	private void _FinalExitInactiveChangeSprite()
	{
		if(m_finalExitDefault == null && m_finalExitButtonRenderer == null)
		{
			return;
		}
		
		
		m_finalExitButtonRenderer.sprite = m_finalExitDefault;
	}

	// Final Map Buttons

	private void _InitializeFinalMapButtons()
	{
		// Finds the holders and buttons that switch the results view between player 1's map and
		// player 2's map.
		if(m_resultObj != null)
		{
			m_finalMapHolderP1Obj = m_resultObj.transform.FindChild(FINAL_MAP_P1_HOLDER_PATH);
			m_finalMapHolderP2Obj = m_resultObj.transform.FindChild(FINAL_MAP_P2_HOLDER_PATH);

	
			m_finalMapButtonP1Obj = m_resultObj.transform.FindChild(FINAL_MAP_P1_BUTTON_PATH);
			m_finalMapButtonP1Obj.renderer.sortingLayerName = "Popup";
			m_finalMapButtonP1Obj.renderer.sortingOrder = 11;
	
			m_finalMapButtonP2Obj = m_resultObj.transform.FindChild(FINAL_MAP_P2_BUTTON_PATH);
			m_finalMapButtonP2Obj.renderer.sortingLayerName = "Popup";
			m_finalMapButtonP2Obj.renderer.sortingOrder = 11;


			// finalMap player change button
			if(m_finalMapButtonP1Obj != null)
			{
				// Each map button gets a TapButton at run time, wired to its own press and release
				// handlers.
				m_finalMapButtonP1 = m_finalMapButtonP1Obj.gameObject.AddComponent<TapButton>();
				m_finalMapButtonP1Renderer = m_finalMapButtonP1Obj.GetComponent<SpriteRenderer>();
				
				if(m_finalMapButtonP1 != null)
				{
					m_finalMapButtonP1.Initialize();
					m_finalMapButtonP1.SetStartDelegate(_OnFinalMapP1ButtonTap);
					m_finalMapButtonP1.SetEndDelegate(_OnFinalMapP1ButtonTapEnd);
				}
			}

			if(m_finalMapButtonP2Obj != null)
			{
				m_finalMapButtonP2 = m_finalMapButtonP2Obj.gameObject.AddComponent<TapButton>();
				m_finalMapButtonP2Renderer = m_finalMapButtonP2Obj.GetComponent<SpriteRenderer>();
				
				if(m_finalMapButtonP2 != null)
				{
					m_finalMapButtonP2.Initialize();
					m_finalMapButtonP2.SetStartDelegate(_OnFinalMapP2ButtonTap);
					m_finalMapButtonP2.SetEndDelegate(_OnFinalMapP2ButtonTapEnd);
				}
			}




		}

		// Holder positions come from the anchors: the P1 holder goes on the left anchor and the P2
		// holder on the right.
		m_finalMapHolderP1Obj.transform.position = m_resultAnchorLeft.position;
		m_finalMapHolderP2Obj.transform.position = m_resultAnchorRight.position;
	}
	
	/// <summary>
	/// Press feedback only: a click sound and OnPress. The view switches on release.
	/// </summary>
	private void _OnFinalMapP1ButtonTap()
	{
		if(m_finalMapButtonP1 == null)
			return;
		if(m_state != State.RESULTS)
			return;

		_PlayButtonClickSound();
		m_finalMapButtonP1.OnPress();
	}
	
	/// <summary>
	/// Shows the results from player 1's side. If player 1 won, the label shows the winner sprite
	/// and the hex uses P1's race. Otherwise the label shows the loser sprite and the hex uses the
	/// shared lose sprite.
	/// </summary>
	private void _OnFinalMapP1ButtonTapEnd()
	{
		if(m_finalMapButtonP1 == null)
			return;
		if(m_state != State.RESULTS)
			return;

		if(m_winningPlayer == 1)
		{
			m_finalLabelRenderer.sprite = m_finalLabelWinner;

			// Race to hex mapping: WBC, BAC, VIR and PAR each have their own results hex; any
			// other race leaves the hex sprite unchanged.
			switch (QuestManager.Instance.P1Race)
			{
			case QuestManager.RACE.WBC:
				m_finalHexRenderer.sprite = m_wbcResultsHexSprite;
				break;
			case QuestManager.RACE.BAC:
				m_finalHexRenderer.sprite = m_bacResultsHexSprite;
				break;
			case QuestManager.RACE.VIR:
				m_finalHexRenderer.sprite = m_virResultsHexSprite;
				break;
			case QuestManager.RACE.PAR:
				m_finalHexRenderer.sprite = m_parResultsHexSprite;
				break;
			default:
				break;
			}
		}
		else
		{
			m_finalLabelRenderer.sprite = m_finalLabelLoser;
			m_finalHexRenderer.sprite = m_loseResultsHexSprite;
		}

		// The logo always shows P1's race, win or lose; only the hex and label depend on the
		// outcome.
		switch (QuestManager.Instance.P1Race)
		{
		case QuestManager.RACE.WBC:
			m_finalHexLogoRenderer.sprite = m_wbcResultsLogoSprite;
			break;
		case QuestManager.RACE.BAC:
			m_finalHexLogoRenderer.sprite = m_bacResultsLogoSprite;
			break;
		case QuestManager.RACE.VIR:
			m_finalHexLogoRenderer.sprite = m_virResultsLogoSprite;
			break;
		case QuestManager.RACE.PAR:
			m_finalHexLogoRenderer.sprite = m_parResultsLogoSprite;
			break;
		default:
			break;
		}

		// The flag is set before _CheckCameraPos, which reads the view state. The two buttons then
		// swap visibility, so only the button for the other player's map is shown.
		m_isP1MapShown = true;
		_CheckCameraPos ();
		m_finalMapButtonP2Obj.gameObject.SetActive(true);
		m_finalMapButtonP1Obj.gameObject.SetActive(false);
		
	}
	
	private void _OnFinalMapP2ButtonTap()
	{
		if(m_finalMapButtonP2 == null)
			return;
		if(m_state != State.RESULTS)
			return;

		_PlayButtonClickSound();
		m_finalMapButtonP2.OnPress();
	}
	
	/// <summary>
	/// Mirror of the P1 handler from player 2's side. With m_winningPlayer == 2, for example, the
	/// winner label and P2's race hex are shown.
	/// </summary>
	private void _OnFinalMapP2ButtonTapEnd()
	{
		if(m_finalMapButtonP2 == null)
			return;
		if(m_state != State.RESULTS)
			return;
		
		if(m_winningPlayer == 1)
		{
			m_finalLabelRenderer.sprite = m_finalLabelLoser;
			m_finalHexRenderer.sprite = m_loseResultsHexSprite;
		}
		else
		{
			m_finalLabelRenderer.sprite = m_finalLabelWinner;

			switch (QuestManager.Instance.P2Race)
			{
			case QuestManager.RACE.WBC:
				m_finalHexRenderer.sprite = m_wbcResultsHexSprite;
				break;
			case QuestManager.RACE.BAC:
				m_finalHexRenderer.sprite = m_bacResultsHexSprite;
				break;
			case QuestManager.RACE.VIR:
				m_finalHexRenderer.sprite = m_virResultsHexSprite;
				break;
			case QuestManager.RACE.PAR:
				m_finalHexRenderer.sprite = m_parResultsHexSprite;
				break;
			default:
				break;
			}
		}

		// As with P1, the logo follows P2's race whatever the outcome.
		switch (QuestManager.Instance.P2Race)
		{
		case QuestManager.RACE.WBC:
			m_finalHexLogoRenderer.sprite = m_wbcResultsLogoSprite;
			break;
		case QuestManager.RACE.BAC:
			m_finalHexLogoRenderer.sprite = m_bacResultsLogoSprite;
			break;
		case QuestManager.RACE.VIR:
			m_finalHexLogoRenderer.sprite = m_virResultsLogoSprite;
			break;
		case QuestManager.RACE.PAR:
			m_finalHexLogoRenderer.sprite = m_parResultsLogoSprite;
			break;
		default:
			break;
		}

		// Clearing the flag marks P2's map as shown. The P1 button is made visible again so the
		// view can be switched back.
		m_isP1MapShown = false;
		_CheckCameraPos ();
		m_finalMapButtonP1Obj.gameObject.SetActive(true);
		m_finalMapButtonP2Obj.gameObject.SetActive(false);
	}

	/// <summary>
	/// Caches the status sprite renderer and puts it on the popup layer.
	/// </summary>
	private void _InitializeStatus()
	{
		if(m_resultObj != null)
		{
			m_statusObj = m_resultObj.transform.FindChild(STATUS_LABEL_PATH);
			
			if(m_statusObj != null)
			{
				m_statusObj.renderer.sortingLayerName = "Popup";
				m_statusObj.renderer.sortingOrder = 11;
			}
			
			if(m_statusObj != null)
			{
				m_statusRenderer = m_statusObj.GetComponent<SpriteRenderer>();
			}
		}
	}
	
	/// <summary>
	/// Looks up the completion-time text once and fills it from GameManager.TimeElapsed; it is not
	/// refreshed afterwards.
	/// </summary>
	private void _InitializeCompletionTimeText()
	{
		if(m_resultObj != null)
		{
			m_completionTimeObj = m_resultObj.transform.FindChild(COMPLETION_VALUE_PATH);
			
			if(m_completionTimeObj != null)
			{
				m_completionTimeObj.renderer.sortingLayerName = "Popup";
				m_completionTimeObj.renderer.sortingOrder = 11;
			
				m_completionTimeText = m_completionTimeObj.GetComponent<TextMesh>();	
				// Format is minutes, seconds and hundredths, each padded to at least two digits.
				// With 125.456 s: Floor(125.456 / 60) = 2 gives "02"; Floor(125.456) % 60 = 5
				// gives "05"; Round(12545.6) = 12546, and % 100 gives "46". The text reads
				// 02"05"46.
				m_completionTimeText.text = string.Format("{0:00}\"{1:00}\"{2:00}", Math.Floor(GameManager.Instance.TimeElapsed / 60f), Math.Floor(GameManager.Instance.TimeElapsed) % 60,  Math.Round(GameManager.Instance.TimeElapsed * 100) % 100);
				
			}
		}
	}
	
	/// <summary>
	/// m_remainObj is reused for four lookups in turn: the left label, right label, left value and
	/// right value. After this method it holds only the last one.
	/// </summary>
	private void _InitializeRemainUnitText()
	{
		if(m_resultObj != null)
		{
			m_remainLine = m_resultObj.transform.FindChild(REMAIN_LINE_PATH).gameObject;
			
			m_remainObj = m_resultObj.transform.FindChild(REMAIN_LABEL_PATH_L);
			
			if(m_remainObj != null)
			{
				m_remainObj.renderer.sortingLayerName = "Popup";
				m_remainObj.renderer.sortingOrder = 11;
				
				m_remainLabelLeft = m_remainObj.GetComponent<TextMesh>();	
				m_remainLabelLeft.text = "P1";
			}
			
			m_remainObj = m_resultObj.transform.FindChild(REMAIN_LABEL_PATH_R);
			
			if(m_remainObj != null)
			{
				m_remainObj.renderer.sortingLayerName = "Popup";
				m_remainObj.renderer.sortingOrder = 11;
				
				m_remainLabelRight = m_remainObj.GetComponent<TextMesh>();	
				// In single-player mode the second side is labelled "AI"; otherwise it is labelled
				// "P2".
				if(QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
					m_remainLabelRight.text = "AI";
				else
					m_remainLabelRight.text = "P2";
			}
			
			m_remainObj = m_resultObj.transform.FindChild(REMAIN_VALUE_PATH_L);
			
			if(m_remainObj != null)
			{
				m_remainObj.renderer.sortingLayerName = "Popup";
				m_remainObj.renderer.sortingOrder = 11;
			
				m_remainTextLeft = m_remainObj.GetComponent<TextMesh>();	
			}
			
			m_remainObj = m_resultObj.transform.FindChild(REMAIN_VALUE_PATH_R);
			
			if(m_remainObj != null)
			{
				m_remainObj.renderer.sortingLayerName = "Popup";
				m_remainObj.renderer.sortingOrder = 11;
			
				m_remainTextRight = m_remainObj.GetComponent<TextMesh>();
			}
		}
	}
	
	/// <summary>
	/// Remaining units are each player's unit count minus their dead count, clamped to 0..100. For
	/// example, 12 units with 3 dead gives 9, shown as "09". Both value texts must exist or nothing
	/// is written.
	/// </summary>
	public void SetRemainingUnitText()
	{
		if(m_remainTextLeft == null || m_remainTextRight == null)
			return;
		
		m_remainTextLeft.text = string.Format("{0:00}", Mathf.Clamp(UnitManager.Instance.Player1Units.Count - UnitManager.Instance.Player1Dead.Count, 0, 100));
		m_remainTextRight.text = string.Format("{0:00}", Mathf.Clamp(UnitManager.Instance.Player2Units.Count - UnitManager.Instance.Player2Dead.Count, 0, 100));
	}

	/// <summary>
	/// Colours the winner's side label by race and greys out the loser's. A playerWinner other than
	/// 1 or 2 changes nothing.
	/// </summary>
	public void SetStatusColor(int playerWinner)
	{
		if (playerWinner == 1)
		{
			// A race outside the four cases leaves the winner's label colour as it was, but the
			// loser is still set to grey.
			switch (QuestManager.Instance.P1Race)
			{
			case QuestManager.RACE.WBC:
				m_remainLabelLeft.color = m_greenStatusColor;
				break;
			case QuestManager.RACE.BAC:
				m_remainLabelLeft.color = m_redStatusColor;
				break;
			case QuestManager.RACE.VIR:
				m_remainLabelLeft.color = m_purpleStatusColor;
				break;
			case QuestManager.RACE.PAR:
				m_remainLabelLeft.color = m_orangeStatusColor;
				break;
			default:
				break;
			}
			m_remainLabelRight.color = m_greyStatusColor;
		}
		else if (playerWinner == 2)
		{
			switch (QuestManager.Instance.P2Race)
			{
			case QuestManager.RACE.WBC:
				m_remainLabelRight.color = m_greenStatusColor;
				break;
			case QuestManager.RACE.BAC:
				m_remainLabelRight.color = m_redStatusColor;
				break;
			case QuestManager.RACE.VIR:
				m_remainLabelRight.color = m_purpleStatusColor;
				break;
			case QuestManager.RACE.PAR:
				m_remainLabelRight.color = m_orangeStatusColor;
				break;
			default:
				break;
			}
			m_remainLabelLeft.color = m_greyStatusColor;
		}
	}
	
	/// <summary>
	/// Writes GameManager.TurnCount once, padded to two digits; for example, 7 becomes "07".
	/// </summary>
	private void _InitializeTurnsTakenText()
	{
		if(m_resultObj != null)
		{
			m_turnsTakenObj = m_resultObj.transform.FindChild(TURNS_VALUE_PATH);
			
			if(m_turnsTakenObj != null)
			{
				m_turnsTakenObj.renderer.sortingLayerName = "Popup";
				m_turnsTakenObj.renderer.sortingOrder = 11;
				
				m_turnsTakenText = m_turnsTakenObj.GetComponent<TextMesh>();	
				m_turnsTakenText.text = string.Format("{0:00}", GameManager.Instance.TurnCount);
				
			}
		}
	}
	
	/// <summary>
	/// Caches the title TextMesh for SetTitleText; the text is filled in later.
	/// </summary>
	private void _InitializeTitleText()
	{
		if(m_resultObj != null)
		{
			m_titleObj = m_resultObj.transform.FindChild(TITLE_PATH);
			
			if(m_titleObj != null)
			{
				m_titleObj.renderer.sortingLayerName = "Popup";
				m_titleObj.renderer.sortingOrder = 11;
				
				m_titleText = m_titleObj.GetComponent<TextMesh>();	
			}
		}
	}
	
	/// <summary>
	/// Both the title and the player label must have been found, because this method writes to
	/// both. A winningPlayer other than 1 or 2 leaves the title text unchanged.
	/// </summary>
	public void SetTitleText(int winningPlayer, int kind)
	{
		if(m_titleText == null || m_playerLabelText == null)
			return;
		
		switch(winningPlayer)
		{
		case 1:
			m_titleText.text = "Player 1 Victory";
			break;
		case 2:
			if(QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
				m_titleText.text = "AI Victory";
			else
				m_titleText.text = "Player 2 Victory";
			break;
		}
		
		// kind uses the same order as the race logo codes: 0 WBC green, 1 BAC red, 2 VIR purple, 3
		// PAR orange. It also overwrites the player label text, so whichever of this method and
		// SetPlayerLabelText runs last decides that label. Other values leave both untouched.
		switch(kind)
		{
		case 0:
			m_titleText.color = m_greenStatusColor;
			m_playerLabelText.text = "WHITE BLOOD CELL";
			break;
			
		case 1:
			m_titleText.color = m_redStatusColor;
			m_playerLabelText.text = "BACTERIA";
			break;
			
		case 2:
			m_titleText.color = m_purpleStatusColor;
			m_playerLabelText.text = "VIRUS";
			break;
		case 3:
			m_titleText.color = m_orangeStatusColor;
			m_playerLabelText.text = "PROTOZOA";
			break;
		}
	}
	
	private void _InitializePlayerLabelText()
	{
		if(m_resultObj != null)
		{
			m_playerLabelObj = m_resultObj.transform.FindChild(PLAYER_LABEL_PATH);
			
			if(m_playerLabelObj != null)
			{
				m_playerLabelObj.renderer.sortingLayerName = "Popup";
				m_playerLabelObj.renderer.sortingOrder = 11;
				
				m_playerLabelText = m_playerLabelObj.GetComponent<TextMesh>();	
			}
		}
	}
	
	/// <summary>
	/// Negative codes mark an AI-controlled seat: -1 is player 1 as AI and -2 is player 2 as AI.
	/// Any other code leaves the label unchanged.
	/// </summary>
	public void SetPlayerLabelText(int playerCode)
	{
		if(m_playerLabelText == null)
			return;
		
		switch(playerCode)
		{
		case -1:
			m_playerLabelText.text = "Player 1: AI";
			break;
		case -2:
			m_playerLabelText.text = "Player 2: AI";
			break;
		case 1:
			m_playerLabelText.text = "Player 1:";
			break;
		case 2:
			m_playerLabelText.text = "Player 2:";
			break;
		}
	}
	
	/// <summary>
	/// Loads the four race logo sprites and caches the left and right logo renderers from fixed
	/// paths under the info box.
	/// </summary>
	private void _InitializeRaceResultsLogo()
	{
		if(m_resultObj == null)
			return;
		
		//! Load Sprites
		m_bacResultsLogoSprite = Resources.Load<Sprite>(BAC_R_LOGO_SPRITE);
		m_wbcResultsLogoSprite = Resources.Load<Sprite>(WBC_R_LOGO_SPRITE);
		m_parResultsLogoSprite = Resources.Load<Sprite>(PAR_R_LOGO_SPRITE);
		m_virResultsLogoSprite = Resources.Load<Sprite>(VIR_R_LOGO_SPRITE);

		
		// Left
		Transform logoObj1 = m_resultObj.transform.FindChild("info/infoBox/holderLeft/logo");
		
		// Right
		Transform logoObj2 = m_resultObj.transform.FindChild("info/infoBox/holderRight/logo");

		if(logoObj1 != null)
		{
			m_raceResultsLogoRendererLeft = logoObj1.GetComponent<SpriteRenderer>();
		}
		
		if(logoObj2 != null)
		{
			m_raceResultsLogoRendererRight = logoObj2.GetComponent<SpriteRenderer>();
		}
	}
	
	/// <summary>
	/// r maps 0 to WBC, 1 to BAC, 2 to VIR and 3 to PAR, and any other value clears the sprite. It
	/// returns without change unless the renderer and all four logo sprites are present, so
	/// _InitializeRaceResultsLogo must run first. Only the renderer's sprite is changed; the ref
	/// variable is never reassigned.
	/// </summary>
	public void SetRaceResultLogo(ref SpriteRenderer resultsLogo, int r)
	{
		if(resultsLogo == null ||
		   m_bacResultsLogoSprite == null ||
		   m_wbcResultsLogoSprite == null ||
		   m_parResultsLogoSprite == null ||
		   m_virResultsLogoSprite == null)
			return;
		
		switch(r)
		{
		case 0:
			resultsLogo.sprite = m_wbcResultsLogoSprite;
			break;
		case 1:
			resultsLogo.sprite = m_bacResultsLogoSprite;
			break;
		case 2:
			resultsLogo.sprite = m_virResultsLogoSprite;
			break;
		case 3:
			resultsLogo.sprite = m_parResultsLogoSprite;
			break;
		default:
			resultsLogo.sprite = null;
			break;
		}
	}
	
	/// <summary>
	/// Loads the four race hex sprites plus the lose hex, and caches the left and right hex
	/// renderers.
	/// </summary>
	private void _InitializeRaceResultsHex()
	{
		if(m_resultObj == null)
			return;
		
		//! Load Sprites
		m_bacResultsHexSprite = Resources.Load<Sprite>(BAC_R_HEX_SPRITE);
		m_wbcResultsHexSprite = Resources.Load<Sprite>(WBC_R_HEX_SPRITE);
		m_parResultsHexSprite = Resources.Load<Sprite>(PAR_R_HEX_SPRITE);
		m_virResultsHexSprite = Resources.Load<Sprite>(VIR_R_HEX_SPRITE);
		m_loseResultsHexSprite = Resources.Load<Sprite> (LOSE_R_HEX_SPRITE);
		
		// Left Hex
		Transform hexObj1 = m_resultObj.transform.FindChild("info/infoBox/holderLeft/hex");
		
		// Right Hex
		Transform hexObj2 = m_resultObj.transform.FindChild("info/infoBox/holderRight/hex");
		
		

		if(hexObj1 != null)
		{
			m_raceResultsHexRendererLeft = hexObj1.GetComponent<SpriteRenderer>();
		}
		
		if(hexObj2 != null)
		{
			m_raceResultsHexRendererRight = hexObj2.GetComponent<SpriteRenderer>();
		}
	}

	/// <summary>
	/// Uses the same 0 to 3 race codes as SetRaceResultLogo, plus 4 for the lose hex; other values
	/// clear the sprite. All five hex sprites must be loaded or nothing changes.
	/// </summary>
	public void SetRaceHex(ref SpriteRenderer raceResultsHexRenderer, int r)
	{
		if(raceResultsHexRenderer == null ||
		   m_bacResultsHexSprite == null ||
		   m_wbcResultsHexSprite == null ||
		   m_parResultsHexSprite == null ||
		   m_virResultsHexSprite == null ||
		   m_loseResultsHexSprite == null)
		return;
		
		switch(r)
		{
		case 0:
			raceResultsHexRenderer.sprite = m_wbcResultsHexSprite;
			break;
		case 1:
			raceResultsHexRenderer.sprite = m_bacResultsHexSprite;
			break;
		case 2:
			raceResultsHexRenderer.sprite = m_virResultsHexSprite;
			break;
		case 3:
			raceResultsHexRenderer.sprite = m_parResultsHexSprite;
			break;
		case 4:
			raceResultsHexRenderer.sprite = m_loseResultsHexSprite;
			break;
		
		default:
			raceResultsHexRenderer.sprite = null;
			break;
		}
	}

	/// <summary>
	/// Only loads the four transition logo sprites. Unlike the other initializers it does not need
	/// m_resultObj.
	/// </summary>
	private void InitializeTransitionLogo()
	{
		bacteriaTransLogo = Resources.Load <Sprite> (BACTERIA_TRANS_PATH);
		wbcTransLogo = Resources.Load <Sprite> (WBC_TRANS_PATH);
		virusTransLogo = Resources.Load <Sprite> (VIRUS_TRANS_PATH);
		protozoaTransLogo = Resources.Load <Sprite> (PROTOZOA_TRANS_PATH);
	}
	
}
