/*
 * Builds the tutorial HUD's results panel and drives the start-of-game transition overlay. The
 * _Initialize methods look up children of m_resultObj by path and put their renderers on the
 * "Popup" sorting layer at order 11. They also cache the TextMesh and SpriteRenderer components
 * and load the race sprites. The public Set methods later fill those cached components, and most
 * of them return early when a lookup came back null. The start transition is instantiated from a
 * resource and animated each frame by _UpdateStartTransition through a chain of flags: slide in,
 * overshoot and settle, fade the text in, then after a tap slide out, fade the text, fade the
 * background and hide. _ShowStartTurnTransition relies on the off-screen positions recorded by
 * _InitializeStartTransition, so that method must run first.
 */
using System;
using UnityEngine;

public partial class HUDManagerTutorial : MonoBehaviour
{
	// Callbacks

	private void _OnFinalMapP2ButtonTapEnd()
	{
		// Runs only while results are showing. It switches the final map to player 2's side: the
		// label and hex show loser art if player 1 won, otherwise winner art and the hex for P2's
		// race.
		if (m_finalMapButtonP2 == null || m_state != State.RESULTS)
		{
			return;
		}

		if (m_winningPlayer == 1)
		{
			m_finalLabelRenderer.sprite = m_finalLabelLoser;
			m_finalHexRenderer.sprite = m_loseResultsHexSprite;
		}
		else
		{
			m_finalLabelRenderer.sprite = m_finalLabelWinner;

			// A race with no matching case leaves the hex sprite as it was.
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

		// The logo follows P2's race whether P2 won or lost.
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

		// The flag is updated before _CheckCameraPos is called, so that call sees the P2 map as
		// the current one.
		m_isP1MapShown = false;
		_CheckCameraPos();

		// The two map buttons toggle, so only the button leading back to P1's map stays visible.
		m_finalMapButtonP1Obj.gameObject.SetActive(true);
		m_finalMapButtonP2Obj.gameObject.SetActive(false);
	}

	//end ui results functions-------------

	//for tutorial functions

	private void _InitializeStatus()
	{
		// If there is no results object, m_statusObj and m_statusRenderer stay unset.
		if (m_resultObj != null)
		{
			// Find the result object
			m_statusObj = m_resultObj.transform.FindChild(STATUS_LABEL_PATH);

			// Set text properties
			if (m_statusObj != null)
			{
				m_statusObj.renderer.sortingLayerName = "Popup";
				m_statusObj.renderer.sortingOrder = 11;
			}

			if (m_statusObj != null)
			{
				m_statusRenderer = m_statusObj.GetComponent<SpriteRenderer>();
			}
		}
	}

	private void _InitializeCompletionTimeText()
	{
		if (m_resultObj != null)
		{
			// Find the result object
			m_completionTimeObj = m_resultObj.transform.FindChild(COMPLETION_VALUE_PATH);

			// Set text properties
			if (m_completionTimeObj != null)
			{
				m_completionTimeObj.renderer.sortingLayerName = "Popup";
				m_completionTimeObj.renderer.sortingOrder = 11;
			}

			// Attach font object to UIText
			if (m_completionTimeObj != null)
			{
				m_completionTimeText = m_completionTimeObj.GetComponent<TextMesh>();

				// Minutes, seconds and hundredths, each zero-padded to two digits and separated by
				// double quotes. For example, TimeElapsed 125.37 gives floor(2.0895)=2,
				// floor(125.37)%60=5 and floor(12537)%100=37, so the text is 02"05"37. The text is
				// set once, so it shows the time at the moment this method is called.
				m_completionTimeText.text = String.Format("{0:00}\"{1:00}\"{2:00}",
														 Math.Floor(GameManagerTutorial.Instance.TimeElapsed / 60.0f),
														(Math.Floor(GameManagerTutorial.Instance.TimeElapsed)) % 60,
														(Math.Floor((GameManagerTutorial.Instance.TimeElapsed * 100.0f))) % 100);
			}
		}
	}

	private void _InitializeRemainUnitText()
	{
		if (m_resultObj != null)
		{
			// Get the objects
			m_remainLine = m_resultObj.transform.FindChild(REMAIN_LINE_PATH).gameObject;
			// m_remainObj is reused for four lookups, and only the TextMesh components from those
			// lookups are kept.
			m_remainObj = m_resultObj.transform.FindChild(REMAIN_LABEL_PATH_L);

			if (m_remainObj != null)
			{
				m_remainObj.renderer.sortingLayerName = "Popup";
				m_remainObj.renderer.sortingOrder = 11;

				// Set text
				m_remainLabelLeft = m_remainObj.GetComponent<TextMesh>();
				m_remainLabelLeft.text = "P1";
			}

			m_remainObj = m_resultObj.transform.FindChild(REMAIN_LABEL_PATH_R);

			if (m_remainObj != null)
			{
				m_remainObj.renderer.sortingLayerName = "Popup";
				m_remainObj.renderer.sortingOrder = 11;

				// Set text
				m_remainLabelRight = m_remainObj.GetComponent<TextMesh>();

				// In single mode the right-hand side is labelled as the AI.
				if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
				{
					m_remainLabelRight.text = "AI";
				}
				else
				{
					m_remainLabelRight.text = "P2";
				}
			}

			m_remainObj = m_resultObj.transform.FindChild(REMAIN_VALUE_PATH_L);

			if (m_remainObj != null)
			{
				m_remainObj.renderer.sortingLayerName = "Popup";
				m_remainObj.renderer.sortingOrder = 11;

				// Set text
				m_remainTextLeft = m_remainObj.GetComponent<TextMesh>();
			}

			m_remainObj = m_resultObj.transform.FindChild(REMAIN_VALUE_PATH_R);

			if (m_remainObj != null)
			{
				m_remainObj.renderer.sortingLayerName = "Popup";
				m_remainObj.renderer.sortingOrder = 11;

				// Set text
				m_remainTextRight = m_remainObj.GetComponent<TextMesh>();
			}
		}
	}

	public void SetRemainingUnitText()
	{
		if (m_remainTextLeft == null || m_remainTextRight == null)
		{
			return;
		}

		// Remaining units are all units minus dead units, clamped to 0..100 and padded to two
		// digits. For example, 12 units with 5 dead gives "07", a negative difference gives "00",
		// and 100 gives "100".
		m_remainTextLeft.text = String.Format("{0:00}", Mathf.Clamp(UnitManager.Instance.Player1Units.Count - UnitManager.Instance.Player1Dead.Count, 0, 100));
		m_remainTextRight.text = String.Format("{0:00}", Mathf.Clamp(UnitManager.Instance.Player2Units.Count - UnitManager.Instance.Player2Dead.Count, 0, 100));
	}

	/// <summary>
	/// The winner's label gets its race colour and the loser's label turns grey. Values other than
	/// 1 or 2 change nothing, and a race with no case leaves the winner's colour unchanged. Both
	/// label TextMeshes must already have been found by _InitializeRemainUnitText.
	/// </summary>
	public void SetStatusColor(int playerWinner)
	{
		if (playerWinner == 1)
		{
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

	private void _InitializeTurnsTakenText()
	{
		if (m_resultObj != null)
		{
			// Find the result object
			m_turnsTakenObj = m_resultObj.transform.FindChild(TURNS_VALUE_PATH);

			// Set text properties
			if (m_turnsTakenObj != null)
			{
				m_turnsTakenObj.renderer.sortingLayerName = "Popup";
				m_turnsTakenObj.renderer.sortingOrder = 11;
			}

			// Attach font object to UIText
			if (m_turnsTakenObj != null)
			{
				m_turnsTakenText = m_turnsTakenObj.GetComponent<TextMesh>();
				// The turn count is padded to two digits, so 7 turns shows as "07".
				m_turnsTakenText.text = String.Format("{0:00}", GameManagerTutorial.Instance.TurnCount);
			}
		}
	}

	private void _InitializeTitleText()
	{
		if (m_resultObj != null)
		{
			// Find the result object
			m_titleObj = m_resultObj.transform.FindChild(TITLE_PATH);

			// Set text properties
			if (m_titleObj != null)
			{
				m_titleObj.renderer.sortingLayerName = "Popup";
				m_titleObj.renderer.sortingOrder = 11;
			}

			// Attach font object to UIText
			if (m_titleObj != null)
			{
				m_titleText = m_titleObj.GetComponent<TextMesh>();
			}
		}
	}

	public void SetTitleText(int winningPlayer, int kind)
	{
		// Both texts are required because the kind switch below writes the race name into the
		// player label.
		if (m_titleText == null || m_playerLabelText == null)
		{
			return;
		}

		// For winner 2 the title names the AI in single mode. Any other winner value leaves the
		// title text unchanged.
		switch (winningPlayer)
		{
		case 1:
			m_titleText.text = "Player 1 Victory";
			break;

		case 2:
			if (QuestManager.Instance.Mode == QuestManager.MODE.SINGLE)
			{
				m_titleText.text = "AI Victory";
			}
			else
			{
				m_titleText.text = "Player 2 Victory";
			}

			break;

		default:
			break;
		}

		// Kind 0 to 3 picks the title colour and overwrites the player label with a race name.
		// SetPlayerLabelText writes the same TextMesh, so whichever of the two is called last
		// decides the label text.
		switch (kind)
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

		default:
			break;
		}
	}

	private void _InitializePlayerLabelText()
	{
		if (m_resultObj != null)
		{
			// Find the result object
			m_playerLabelObj = m_resultObj.transform.FindChild(PLAYER_LABEL_PATH);

			// Set text properties
			if (m_playerLabelObj != null)
			{
				m_playerLabelObj.renderer.sortingLayerName = "Popup";
				m_playerLabelObj.renderer.sortingOrder = 11;
			}

			// Attach font object to UIText
			if (m_playerLabelObj != null)
			{
				m_playerLabelText = m_playerLabelObj.GetComponent<TextMesh>();
			}
		}
	}

	public void SetPlayerLabelText(int playerCode)
	{
		if (m_playerLabelText == null)
		{
			return;
		}


		// Negative codes mark the AI-controlled side. Unlisted codes leave the text unchanged.
		switch (playerCode)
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

		default:
			break;
		}
	}

	//race logo box sprites
	private void _InitializeRaceResultsLogo()
	{
		// Sprites are loaded only when the results object exists. Otherwise they stay null and
		// SetRaceResultLogo returns early.
		if (m_resultObj == null)
		{
			return;
		}

		// Load the results hex logo
		m_bacResultsLogoSprite = Resources.Load<Sprite>(BAC_R_LOGO_SPRITE);
		m_wbcResultsLogoSprite = Resources.Load<Sprite>(WBC_R_LOGO_SPRITE);
		m_parResultsLogoSprite = Resources.Load<Sprite>(PAR_R_LOGO_SPRITE);
		m_virResultsLogoSprite = Resources.Load<Sprite>(VIR_R_LOGO_SPRITE);

		// Set renderer
		Transform tLeft = m_resultObj.transform.FindChild("info/infoBox/holderLeft/logo");
		Transform tRight = m_resultObj.transform.FindChild("info/infoBox/holderRight/logo");

		if (tLeft != null)
		{
			m_raceResultsLogoRendererLeft = tLeft.GetComponent<SpriteRenderer>();
		}

		if (tRight != null)
		{
			m_raceResultsLogoRendererRight = tRight.GetComponent<SpriteRenderer>();
		}
	}

	/// <summary>
	/// r is compared against the RACE values cast to int, and an unmatched r clears the sprite.
	/// Nothing changes if the renderer or any of the four logo sprites is null.
	/// </summary>
	public void SetRaceResultLogo(ref SpriteRenderer resultsLogo, int r)
	{
		// Set the results hex
		if (resultsLogo == null || m_bacResultsLogoSprite == null || m_wbcResultsLogoSprite == null || m_parResultsLogoSprite == null || m_virResultsLogoSprite == null)
		{
			return;
		}

		switch (r)
		{
		case (int)QuestManager.RACE.WBC:
			resultsLogo.sprite = m_wbcResultsLogoSprite;
			break;

		case (int)QuestManager.RACE.BAC:
			resultsLogo.sprite = m_bacResultsLogoSprite;
			break;

		case (int)QuestManager.RACE.VIR:
			resultsLogo.sprite = m_virResultsLogoSprite;
			break;

		case (int)QuestManager.RACE.PAR:
			resultsLogo.sprite = m_parResultsLogoSprite;
			break;

		default:
			resultsLogo.sprite = null;
			break;
		}
	}

	// Racial hexes
	private void _InitializeRaceResultsHex()
	{
		if (m_resultObj == null)
		{
			return;
		}

		// Load the results hex
		m_bacResultsHexSprite = Resources.Load<Sprite>(BAC_R_HEX_SPRITE);
		m_wbcResultsHexSprite = Resources.Load<Sprite>(WBC_R_HEX_SPRITE);
		m_parResultsHexSprite = Resources.Load<Sprite>(PAR_R_HEX_SPRITE);
		m_virResultsHexSprite = Resources.Load<Sprite>(VIR_R_HEX_SPRITE);
		m_loseResultsHexSprite = Resources.Load<Sprite>(LOSE_R_HEX_SPRITE);

		// Set renderer
		Transform tLeft = m_resultObj.transform.FindChild("info/infoBox/holderLeft/hex");
		Transform tRight = m_resultObj.transform.FindChild("info/infoBox/holderRight/hex");

		if (tLeft != null)
		{
			m_raceResultsHexRendererLeft = tLeft.GetComponent<SpriteRenderer>();
		}

		if (tRight != null)
		{
			m_raceResultsHexRendererRight = tRight.GetComponent<SpriteRenderer>();
		}
	}

	public void SetRaceHex(ref SpriteRenderer raceResultsHexRenderer, int r)
	{
		// The lose hex is required as well as the four race hexes, because 4, the losing side's
		// hex, is a valid input here.
		if (raceResultsHexRenderer == null ||
			m_bacResultsHexSprite == null ||
			m_wbcResultsHexSprite == null ||
			m_parResultsHexSprite == null ||
			m_virResultsHexSprite == null ||
			m_loseResultsHexSprite == null)
		{
			return;
		}

		// Set the results hex
		switch (r)
		{
		case (int)QuestManager.RACE.WBC:
			raceResultsHexRenderer.sprite = m_wbcResultsHexSprite;
			break;

		case (int)QuestManager.RACE.BAC:
			raceResultsHexRenderer.sprite = m_bacResultsHexSprite;
			break;

		case (int)QuestManager.RACE.VIR:
			raceResultsHexRenderer.sprite = m_virResultsHexSprite;
			break;

		case (int)QuestManager.RACE.PAR:
			raceResultsHexRenderer.sprite = m_parResultsHexSprite;
			break;

		// C# rejects duplicate constant case labels, so 4 cannot equal any of the four race values
		// above. It always selects the lose hex.
		case 4:
			raceResultsHexRenderer.sprite = m_loseResultsHexSprite;
			break;

		default:
			raceResultsHexRenderer.sprite = null;
			break;
		}
	}

	// Load the race logos used in the transition
	private void InitializeTransitionLogo()
	{
		// A failed load leaves the field null, and GetTransitionLogo passes that null on.
		bacteriaTransLogo = Resources.Load<Sprite>(BACTERIA_TRANS_PATH);
		wbcTransLogo = Resources.Load<Sprite>(WBC_TRANS_PATH);
		virusTransLogo = Resources.Load<Sprite>(VIRUS_TRANS_PATH);
		protozoaTransLogo = Resources.Load<Sprite>(PROTOZOA_TRANS_PATH);
	}

	/// <summary>
	/// Returns null for a race with no case, or when that race's sprite did not load, so callers
	/// must handle a null logo.
	/// </summary>
	private Sprite GetTransitionLogo(QuestManager.RACE r)
	{
		Sprite logo = null;

		switch (r)
		{
		case QuestManager.RACE.WBC:
			logo = wbcTransLogo;
			break;

		case QuestManager.RACE.BAC:
			logo = bacteriaTransLogo;
			break;

		case QuestManager.RACE.VIR:
			logo = virusTransLogo;
			break;

		case QuestManager.RACE.PAR:
			logo = protozoaTransLogo;
			break;

		default:
			break;
		}

		return logo;
	}

	public bool IsTransitionActive
	{
		get
		{
			return m_isTransition;
		}
	}

	//initializes the arrows, text, bg used in start game sequence
	private void _InitializeStartTransition()
	{
		// Instantiate the arrows
		GameObject startTransPrefab = Resources.Load(START_TRANSITION_PATH) as GameObject;
		m_startTrans = Instantiate(startTransPrefab) as GameObject;

		if (m_startTrans != null)
		{

			// Left Left
			m_leftStart = m_startTrans.transform.FindChild("Left");
			// The prefab's authored position is recorded as the in-position. The piece is then
			// moved to the UI camera's world point for viewport m_leftPartPos, and that spot is
			// recorded as the off position. Because screenPos is a Vector2, the assignment sets z
			// to 0.
			m_leftInPosition = m_leftStart.position;
			Vector2 screenPos = m_uiCamera.ViewportToWorldPoint(m_leftPartPos);
			m_leftStart.position = screenPos;
			m_leftOffPosition = m_leftStart.position;

			// Left Right
			m_rightStart = m_startTrans.transform.FindChild("Right");
			m_rightInPosition = m_rightStart.position;
			screenPos = m_uiCamera.ViewportToWorldPoint(m_rightPartPos);
			m_rightStart.position = screenPos;
			m_rightOffPosition = m_rightStart.position;

			// Text FadeIn
			Transform tTextFade = m_startTrans.transform.FindChild("fadeIn");
			m_textFadeIn = tTextFade.GetComponent<SpriteRenderer>();
			// The text panel starts fully transparent, so the later fade-in has something to
			// raise.
			Color temp = new Color(m_textFadeIn.color.r, m_textFadeIn.color.g, m_textFadeIn.color.b, 0f);
			m_textFadeIn.color = temp;

			Transform tLabel = m_startTrans.transform.FindChild("fadeIn/label");
			tLabel.renderer.sortingLayerName = "Popup";
			// Order 8 draws this label beneath the result texts, which use order 11 on the same
			// layer.
			tLabel.renderer.sortingOrder = 8;
			m_textFadeInCont = tLabel.GetComponent<TextMesh>();
			temp = new Color(m_textFadeInCont.color.r, m_textFadeInCont.color.g, m_textFadeInCont.color.b, 0f);
			m_textFadeInCont.color = temp;

			// BG FadeIn
			Transform tBG = m_startTrans.transform.FindChild("bg");
			m_bgFadeIn = tBG.GetComponent<SpriteRenderer>();

			// Initialize the transition button to start the game
			_InitializeStartTransButtons();

			// Parent the movement transition
			m_startTrans.transform.parent = this.gameObject.transform;
			// Assigning transform.parent keeps the world positions recorded above. The flags are
			// reset and the overlay is then hidden, which sets m_isTransition back to false until
			// _ShowStartTurnTransition runs.
			m_leftStartLock = false;
			m_rightStartLock = false;
			m_fadeInStart = false;
			m_playStartTransOut = false;
			m_fadeOutTextStart = false;
			m_fadeOutBgStart = false;
			m_isTransition = true;
			m_isStartShown = false;
			m_isStart2Shown = false;
			_HideStartTurnTransition();
		}
	}

	/// <summary>
	/// Two phases run frame by frame from flags. Going in, each piece moves at 64 units/s to 0.5
	/// past its in-position, locks, and returns at 128 units/s to the exact spot. Once the right
	/// piece settles, the text alpha rises at 4 per second, reaching 1 after 0.25 s, then the
	/// in-phase ends. At 60 fps one step is about 1.07 units, which is more than the 0.5 overshoot,
	/// so the clamps decide where each piece stops.
	/// </summary>
	private void _UpdateStartTransition(float deltaTime)
	{
		// Move to in-position
		if (m_playStartTransIn)
		{
			// Left
			if (m_leftStart.position.x < m_leftInPosition.x + 0.5f && m_leftStartLock == false)
			{
				float moveAmount = 64f * deltaTime;
				Vector3 tPos = m_leftStart.position;
				tPos.x += moveAmount;

				if (tPos.x > m_leftInPosition.x + 0.5f)
				{
					tPos.x = m_leftInPosition.x + 0.5f;
				}

				m_leftStart.position = tPos;
			}
			else
			{
				m_leftStartLock = true;

				// Dampen
				if (m_leftStart.position.x > m_leftInPosition.x)
				{
					float dampAmount = 128f * deltaTime;
					Vector3 tPos = m_leftStart.position;
					tPos.x -= dampAmount;

					if (tPos.x < m_leftInPosition.x)
					{
						tPos.x = m_leftInPosition.x;
					}

					m_leftStart.position = tPos;
				}
			}

			// Right
			if (m_rightStart.position.x > m_rightInPosition.x - 0.5f && m_rightStartLock == false)
			{
				float moveAmount = 64f * deltaTime;
				Vector3 tPos = m_rightStart.position;
				tPos.x -= moveAmount;

				if (tPos.x < m_rightInPosition.x - 0.5f)
				{
					tPos.x = m_rightInPosition.x - 0.5f;
				}

				m_rightStart.position = tPos;
			}
			else
			{
				m_rightStartLock = true;

				// Dampen
				if (m_rightStart.position.x < m_rightInPosition.x)
				{
					float dampAmount = 128f * deltaTime;
					Vector3 tPos = m_rightStart.position;
					tPos.x += dampAmount;

					if (tPos.x > m_rightInPosition.x)
					{
						tPos.x = m_rightInPosition.x;
					}

					m_rightStart.position = tPos;
				}
				else
				{
					// Only the right piece's arrival starts the text fade, so its timing gates the
					// whole in-phase.
					m_fadeInStart = true;
				}
			}

			// Text fade
			if (m_fadeInStart)
			{
				if (m_textFadeIn.color.a < 1)
				{
					// Text FadeIn
					float fadeAmount = 4f * deltaTime;
					Color temp = m_textFadeIn.color;

					temp.a += fadeAmount;

					if (temp.a > 1f)
					{
						temp.a = 1f;
					}

					m_textFadeIn.color = temp;

					temp = m_textFadeInCont.color;
					temp.a += fadeAmount;

					if (temp.a > 1f)
					{
						temp.a = 1f;
					}

					m_textFadeInCont.color = temp;
				}
				else
				{
					m_playStartTransIn = false;

					// Play the blinking animation for the text
					m_textFadeInCont.transform.GetComponent<Animation>().Play();
				}
			}
		}

		// Moves to off-screen
		if (m_playStartTransOut && !m_playStartTransIn)
		{
			// Left
			if (m_leftStart.position.x < m_leftInPosition.x + 0.5f && m_leftStartLock == true)
			{
				float dampAmount = 64f * deltaTime;
				Vector3 tPos = m_leftStart.position;
				tPos.x += dampAmount;

				if (tPos.x > m_leftInPosition.x + 0.5f)
				{
					tPos.x = m_leftInPosition.x + 0.5f;
				}

				m_leftStart.position = tPos;
			}
			else
			{
				// Clearing the lock keeps the piece in the off-screen branch on every later frame.
				m_leftStartLock = false;

				// Move
				if (m_leftStart.position.x > m_leftOffPosition.x)
				{
					float moveAmount = 128f * deltaTime;
					Vector3 tPos = m_leftStart.position;
					tPos.x -= moveAmount;

					if (tPos.x < m_leftOffPosition.x)
					{
						tPos.x = m_leftOffPosition.x;
					}

					m_leftStart.position = tPos;
				}
			}

			// Right
			if (m_rightStart.position.x > m_rightInPosition.x - 0.5f && m_rightStartLock == true)
			{
				float dampAmount = 64f * deltaTime;
				Vector3 tPos = m_rightStart.position;
				tPos.x -= dampAmount;

				if (tPos.x < m_rightInPosition.x - 0.5f)
				{
					tPos.x = m_rightInPosition.x - 0.5f;
				}

				m_rightStart.position = tPos;
			}
			else
			{
				m_rightStartLock = false;

				// Move
				if (m_rightStart.position.x < m_rightOffPosition.x)
				{
					float moveAmount = 128f * deltaTime;
					Vector3 tPos = m_rightStart.position;
					tPos.x += moveAmount;

					if (tPos.x > m_rightOffPosition.x)
					{
						tPos.x = m_rightOffPosition.x;
					}

					m_rightStart.position = tPos;
				}
				else
				{
					// Reaching the right piece's off position starts the text fade-out. The left
					// piece is not waited for.
					m_fadeOutTextStart = true;
				}
			}

			// Text fade
			if (m_fadeOutTextStart)
			{
				if (m_textFadeIn.color.a > 0f)
				{
					// Text FadeOut
					float fadeAmount = 4f * deltaTime;
					Color temp = m_textFadeIn.color;

					temp.a -= fadeAmount;
					if (temp.a < 0)
					{
						temp.a = 0;
					}

					m_textFadeIn.color = temp;

					temp = m_textFadeInCont.color;
					temp.a -= fadeAmount;
					if (temp.a < 0)
					{
						temp.a = 0;
					}

					m_textFadeInCont.color = temp;
				}
				else
				{
					// The background fades only after the text is fully transparent.
					m_fadeOutBgStart = true;
				}
			}

			// BG fade
			if (m_fadeOutBgStart)
			{
				if (m_bgFadeIn.color.a > 0f)
				{
					// BG FadeOut
					float fadeAmount = 4f * deltaTime;
					Color temp = m_bgFadeIn.color;
					temp.a -= fadeAmount;

					if (temp.a < 0)
					{
						temp.a = 0;
					}

					m_bgFadeIn.color = temp;
				}
				else
				{
					m_playStartTransOut = false;
					// Hiding deactivates the overlay and clears m_isTransition, which ends the
					// sequence.
					_HideStartTurnTransition();
				}
			}
		}
	}

	private void _DestroyStartTransition()
	{
		// Clearing both phase flags stops _UpdateStartTransition from using the destroyed pieces.
		Destroy(m_startTrans);
		m_startTrans = null;
		m_playStartTransIn = false;
		m_playStartTransOut = false;
	}

	private void _InitializeStartTransButtons()
	{
		if (m_startTrans == null)
		{
			return;
		}

		// Start button
		m_startTransButtonObj = m_startTrans.transform.FindChild("bg");

		if (m_startTransButtonObj != null)
		{
			// The background sprite itself becomes the tap target that starts the game. Each call
			// adds another TapButton component.
			m_startTransButton = m_startTransButtonObj.gameObject.AddComponent<TapButton>();

			if (m_startTransButton != null)
			{
				m_startTransButton.Initialize();
				// The start delegate fires on press and the end delegate fires on release.
				m_startTransButton.SetStartDelegate(_OnStartTransButtonTap);
				m_startTransButton.SetEndDelegate(_OnStartTransButtonTapEnd);
			}
		}
	}

	private void _OnStartTransButtonTap()
	{
		// Taps are ignored unless the HUD is in the ACTIVE state.
		if (m_startTransButton == null || m_state != State.ACTIVE)
		{
			return;
		}

		_PlayButtonClickSound();

		m_startTransButton.OnPress();
	}

	private void _OnStartTransButtonTapEnd()
	{
		if (m_startTransButton == null || m_state != State.ACTIVE)
		{
			return;
		}

		// The tutorial text advances first, and then the out-phase is requested. The out-phase
		// begins only after the in-phase has finished.
		Tutorial.Instance._SetText(Tutorial.TUTORIAL_STATE.TUTORIAL_2);

		//start anim out
		m_playStartTransOut = true;
	}

	private void _HideStartTurnTransition()
	{

		if (m_startTrans != null)
		{
			// IsTransitionActive reports false from here on, and the in-phase is stopped as well.
			m_startTrans.SetActive(false);
			m_playStartTransIn = false;
			m_isTransition = false;
		}
	}


	private void _ShowStartTurnTransition()
	{
		if (m_startTrans != null)
		{
			// The reset runs before activation so the first visible frame shows the pieces
			// off-screen and the text transparent.
			ResetStartTurnValues();
			m_startTrans.SetActive(true);
			m_playStartTransIn = true;
			m_isTransition = true;
		}
	}

	private void ResetStartTurnValues()
	{
		// If either is missing, positions and alphas are left as they are, yet the overlay is
		// still shown.
		if (GameManagerTutorial.Instance == null || m_startTrans == null)
		{
			return;
		}

		m_leftStart.position = m_leftOffPosition;
		m_rightStart.position = m_rightOffPosition;

		// Reset the alpha values
		Color temp = new Color(m_textFadeIn.color.r, m_textFadeIn.color.g, m_textFadeIn.color.b, 0f);
		m_textFadeIn.color = temp;
		temp = new Color(m_textFadeInCont.color.r, m_textFadeInCont.color.g, m_textFadeInCont.color.b, 0f);
		m_textFadeInCont.color = temp;
		// The background returns to 185/255 alpha because the previous out-phase faded it to zero.
		temp = new Color(m_bgFadeIn.color.r, m_bgFadeIn.color.g, m_bgFadeIn.color.b, (185f / 255f));
		m_bgFadeIn.color = temp;

		// Reset bools
		m_leftStartLock = false;
		m_rightStartLock = false;
		m_fadeInStart = false;
		// Clearing these flags also drops any exit that was requested during an earlier run.
		m_playStartTransOut = false;
		m_fadeOutTextStart = false;
		m_fadeOutBgStart = false;
	}
}
