/*
 * Sets up and runs the HUD's left and right bars. The left bar holds an attack panel that slides
 * open while the action count in m_actionNum is above zero, plus a special button, its info button
 * and their text and sprites. These fade in and out with the current player's remaining scouts and
 * are tinted by that player's race. Tapping the special button switches GameManager's active move
 * between SPECIAL and ACTION. The right bar holds a pause button whose release moves the HUD into
 * the PAUSED state. Every left-bar initializer needs m_leftBarObj, which _InitializeLeftBar sets
 * first.
 */
using UnityEngine;

public partial class HUDManager : MonoBehaviour
{
/*****			BEGIN MEMBER METHODS		******/

//initialize the left bar
private void _InitializeLeftBar()
{
	// Returning here leaves m_leftBarObj unset, so each left-bar initializer and setter then does
	// nothing because of its own null checks.
	if ( m_HUDObj == null ) 
		return; //no hud it seems

	//set up left bar position
	m_leftBarPos.y = m_currentResolutionHeight;

	m_leftBarObj = m_HUDObj.transform.FindChild ("Left");

	if ( m_leftBarObj != null ) {
		// ViewportToWorldPoint returns a Vector3; storing it in a Vector2 drops z, so the bar's
		// world position ends up with z = 0.
		Vector2 m_pos = m_uiCamera.ViewportToWorldPoint(m_leftBarPos);
		m_leftBarObj.position = m_pos;

		// _InitializeSpecialButton must run before _InitializeSpecialInfoButton, because the
		// latter calls SetActive on m_specialButton.gameObject.
		_InitializeAttackBg();
		_InitializeActionsCurrentText();
		_InitializeSpecialCurrentText();
		_InitializeSpecialTextSprite();

		//special fx colour
		_InitializeSpecialColour();
		_InitializeSpecialTextSprite();
		_InitializeSpecialImageSprite();

		_InitializeSpecialButton();

		_InitializeSpecialInfoButton();
	}
}

//initialize the current amount of actions text
private void _InitializeActionsCurrentText()
{
	if ( m_leftBarObj == null )
		return; //left bar missing

	// The text is moved to the "UI" sorting layer at order 2 so it draws above lower orders on
	// that layer.
	m_actionsCurrentObj = m_leftBarObj.transform.FindChild (ACTIONS_CURRENT_PATH);

	if ( m_actionsCurrentObj != null ) {
		m_actionsCurrentObj.renderer.sortingLayerName = "UI";
		m_actionsCurrentObj.renderer.sortingOrder = 2;
		// If no TextMesh is found, m_actionsCurrentText stays null and SetActionsCurrentText does
		// nothing.
		m_actionsCurrentText = m_actionsCurrentObj.GetComponent<TextMesh> ();
	}
}

//update actions current text
public void SetActionsCurrentText( int actionNum )
{
	// m_actionNum is stored only when the text exists, and _UpdateAttackBG reads it to decide
	// whether to open or close the panel.
	if ( m_actionsCurrentText != null ) {
		m_actionNum = actionNum;
		// "{0:00}" pads to at least two digits: 7 gives "07", 12 gives "12", 123 gives "123".
		m_actionsCurrentText.text = string.Format("{0:00}", actionNum);
	}
}

//initilize attack bg
private void _InitializeAttackBg()
{
	if ( m_leftBarObj == null )
		return; //left bar missing

	//load sprites
	m_bacAttackSprite = Resources.Load<Sprite>(BAC_ATTACK_SPRITE);
	// SetAttackBG later refuses to change the sprite if any of these four loads returned null.
	m_wbcAttackSprite = Resources.Load<Sprite>(WBC_ATTACK_SPRITE);
	m_parAttackSprite = Resources.Load<Sprite>(PAR_ATTACK_SPRITE);
	m_virAttackSprite = Resources.Load<Sprite>(VIR_ATTACK_SPRITE);

	m_attackBG = m_leftBarObj.transform.FindChild ("attack");

	if ( m_attackBG != null ) {

		m_attackBgRenderer = m_attackBG.GetComponent<SpriteRenderer> ();

		Vector3 m_pos = m_attackBG.localPosition;
		// The panel's authored local x becomes the open position, and the closed position lies
		// ATTACK_TRAVEL_DIST to its left. For example, x = 5 with a distance of 3 gives open 5,
		// closed 2, and the panel starts at 2.
		m_openPosAttack = m_pos.x;
		m_closePosAttack = m_pos.x - ATTACK_TRAVEL_DIST;
		m_pos.x = m_closePosAttack;
		m_attackBG.localPosition = m_pos;
		m_isMovingPanel = false;
		// Clearing m_isOpeningAttack marks the panel as closed, so the first update with actions
		// above zero starts the opening slide.
		m_isOpeningAttack = false;
	}
}

//setter to set attack bg
public void SetAttackBG( QuestManager.RACE r )
{
	// If the renderer or any sprite is missing, the current sprite is left unchanged.
	if ( m_attackBgRenderer == null || m_bacAttackSprite == null ||
		m_wbcAttackSprite == null || m_parAttackSprite == null ||
		m_virAttackSprite == null )
		return; //invalid data

	switch (r) {
	case QuestManager.RACE.WBC:
		m_attackBgRenderer.sprite = m_wbcAttackSprite;
		break;
	case QuestManager.RACE.BAC:
		m_attackBgRenderer.sprite = m_bacAttackSprite;
		break;
	case QuestManager.RACE.VIR:
		m_attackBgRenderer.sprite = m_virAttackSprite;
		break;
	case QuestManager.RACE.PAR:
		m_attackBgRenderer.sprite = m_parAttackSprite;
		break;
	default:
		// Any race without a case, such as DEFAULT, clears the sprite.
		m_attackBgRenderer.sprite = null;
		break;
	}
}

//update the attack bg to animate
private void _UpdateAttackBG(float deltaTime)
{
	if(m_attackBG == null )
		return;

	// A new direction is chosen only when no slide is running and no transition is active, so a
	// change in the action count during a slide waits until that slide ends.
	if ( !m_isMovingAttack &&
		!m_isTransition )
	{
		// For example, if the actions drop from 3 to 0 while the panel is open, closing starts.
		if ( m_actionNum <= 0 && m_isOpeningAttack )
		{
			m_isOpeningAttack = false;
			m_isMovingAttack = true;
		}
		else if ( m_actionNum > 0 && !m_isOpeningAttack )
		{
			m_isOpeningAttack = true;
			m_isMovingAttack = true;
		}
	}

	// The position is clamped at the target so it never overshoots. The moving flag clears on the
	// first call after the target is reached.
	if ( m_isMovingAttack )
	{
		//open case
		if (m_isOpeningAttack) {

			if ( m_attackBG.localPosition.x < m_openPosAttack ) {
				// The panel slides at 32 local units per second.
				float m_speed = 32.0f * deltaTime;

				Vector3 m_pos = m_attackBG.localPosition;

				// At 60 fps (deltaTime of about 0.0167) the step is about 0.53 units, so a travel
				// of 3 units takes 6 frames.
				m_pos.x += m_speed;

				if ( m_pos.x > m_openPosAttack )
					m_pos.x = m_openPosAttack;

				m_attackBG.localPosition = m_pos;

			} else {
				m_isMovingAttack = false;
			}

		} else { //close case
			// This mirrors the opening branch and moves left toward m_closePosAttack.
			if ( m_attackBG.localPosition.x > m_closePosAttack ) {
				float m_speed = 32.0f * deltaTime;

				Vector3 m_pos = m_attackBG.localPosition;

				m_pos.x -= m_speed;

				if ( m_pos.x < m_closePosAttack )
					m_pos.x = m_closePosAttack;

				m_attackBG.localPosition = m_pos;

			} else {
				m_isMovingAttack = false;
			}
		}

	}
}

//initialize the current amount of special text
private void _InitializeSpecialCurrentText()
{
	if ( m_leftBarObj != null ) {
		// The "x" label and the count text each get layer "UI" at order 2, and their TextMesh
		// references are kept for colouring and fading.
		m_specialXObj = m_leftBarObj.transform.FindChild (SPECIAL_X_PATH);

		if ( m_specialXObj != null ) {
			m_specialXObj.renderer.sortingLayerName = "UI";
			m_specialXObj.renderer.sortingOrder = 2;
			m_specialXText = m_specialXObj.GetComponent<TextMesh> ();
		}

		m_specialCurrentObj = m_leftBarObj.transform.FindChild (SPECIAL_CURRENT_PATH);

		if ( m_specialCurrentObj != null ) {
			m_specialCurrentObj.renderer.sortingLayerName = "UI";
			m_specialCurrentObj.renderer.sortingOrder = 2;
			m_specialCurrentText = m_specialCurrentObj.GetComponent<TextMesh> ();

			// The count text starts fully transparent, and _UpdateActiveToggleButton fades it in
			// later.
			Color m_color = new Color(m_specialCurrentText.color.r, m_specialCurrentText.color.g, m_specialCurrentText.color.b, 0);
			m_specialCurrentText.color = m_color;
		}
	}
}

//update special current text
public void SetSpecialCurrentText( int specialNum )
{
	if ( m_specialCurrentText != null ) {
		// Unlike SetActionsCurrentText, this stores no count; it only formats the text the same
		// way.
		m_specialCurrentText.text = string.Format("{0:00}", specialNum);
	}
}

//update the colour for the special text
private void _SetSpecialTextColor( bool isActive )
{
	if ( GameManager.Instance == null ||
		QuestManager.Instance == null )
		return; //no gm or qm?

	// When active, both texts take the current player's race colour. Turn 1 means player 1, and
	// any other turn value uses player 2.
	if ( isActive ) {
		//player 1
		if (GameManager.Instance.GetPlayerTurn () == 1) {

			m_specialXText.color = GetRaceColor (QuestManager.Instance.P1Race);
			m_specialCurrentText.color = GetRaceColor (QuestManager.Instance.P1Race);
		} else {
			m_specialXText.color = GetRaceColor (QuestManager.Instance.P2Race);
			m_specialCurrentText.color = GetRaceColor (QuestManager.Instance.P2Race);
		}
	} else {
		// Color.white is opaque, so this also sets both texts' alpha to 1.
		m_specialXText.color = Color.white;
		m_specialCurrentText.color = Color.white;
	}
}

//initialize the special text sprite
private void _InitializeSpecialTextSprite()
{
	if ( m_leftBarObj == null )
		return; //left bar missing
	//load sprites
	m_bacSpecialTextSprite = Resources.Load<Sprite>(BAC_SPECIAL_TEXT_SPRITE);
	m_wbcSpecialTextSprite = Resources.Load<Sprite>(WBC_SPECIAL_TEXT_SPRITE);
	m_parSpecialTextSprite = Resources.Load<Sprite>(PAR_SPECIAL_TEXT_SPRITE);
	m_virSpecialTextSprite = Resources.Load<Sprite>(VIR_SPECIAL_TEXT_SPRITE);

	// The text sprite sits under "specialbutton" and starts with alpha 0 so it can fade in.
	Transform m_specialText = m_leftBarObj.transform.FindChild ("specialbutton/text");

	if ( m_specialText != null ) {
		m_SpecialTextRenderer = m_specialText.GetComponent<SpriteRenderer>();
		Color m_color = new Color(m_SpecialTextRenderer.color.r, m_SpecialTextRenderer.color.g, m_SpecialTextRenderer.color.b, 0);
		m_SpecialTextRenderer.color = m_color;
	}
}

//setter to set special text bg
public void SetSpecialTextSprite( QuestManager.RACE r )
{
	// If any of the four race sprites failed to load, the renderer keeps its current sprite.
	if ( m_SpecialTextRenderer == null || m_bacSpecialTextSprite == null ||
		m_wbcSpecialTextSprite == null || m_parSpecialTextSprite == null ||
		m_virSpecialTextSprite == null )
		return; //invalid data

	switch (r) {
	case QuestManager.RACE.WBC:
		m_SpecialTextRenderer.sprite = m_wbcSpecialTextSprite;
		break;
	case QuestManager.RACE.BAC:
		m_SpecialTextRenderer.sprite = m_bacSpecialTextSprite;
		break;
	case QuestManager.RACE.VIR:
		m_SpecialTextRenderer.sprite = m_virSpecialTextSprite;
		break;
	case QuestManager.RACE.PAR:
		m_SpecialTextRenderer.sprite = m_parSpecialTextSprite;
		break;
	default:
		m_SpecialTextRenderer.sprite = null;
		break;
	}
}

//update the colour for the special sprite text
private void _SetSpecialSpriteTextColor( bool isActive )
{
	if ( GameManager.Instance == null ||
		QuestManager.Instance == null )
		return; //no gm or qm?

	if ( isActive ) {
		//player 1
		if (GameManager.Instance.GetPlayerTurn () == 1) {

			// This is the same player choice as _SetSpecialTextColor, applied to the sprite label.
			m_SpecialTextRenderer.color = GetRaceColor (QuestManager.Instance.P1Race);
		} else {
			m_SpecialTextRenderer.color = GetRaceColor (QuestManager.Instance.P2Race);
		}
	} else {
		m_SpecialTextRenderer.color = Color.white;
	}
}

//initialize the special image sprite
private void _InitializeSpecialImageSprite()
{
	if ( m_leftBarObj == null )
		return; //left bar missing

	// The image sprite starts transparent like the other special elements.
	Transform m_specialImage = m_leftBarObj.transform.FindChild ("specialbutton/image");

	if ( m_specialImage != null ) {
		m_SpecialImageRenderer = m_specialImage.GetComponent<SpriteRenderer>();
		Color m_color = new Color(m_SpecialImageRenderer.color.r, m_SpecialImageRenderer.color.g, m_SpecialImageRenderer.color.b, 0);
		m_SpecialImageRenderer.color = m_color;
	}
}

//set special image sprite
public void SetSpecialImageSprite( QuestManager.RACE r )
{
	// The image arrays are indexed at 3, so each must hold at least four entries.
	if ( m_SpecialImageRenderer == null || m_BACImageSprite == null ||
		m_WBCImageSprite == null || m_PARImageSprite == null ||
		m_VIRImageSprite == null )
		return; //invalid data

	switch (r) {
	case QuestManager.RACE.WBC:
		m_SpecialImageRenderer.sprite = m_WBCImageSprite [3];
		break;
	case QuestManager.RACE.BAC:
		m_SpecialImageRenderer.sprite = m_BACImageSprite [3]; 
		break;
	case QuestManager.RACE.VIR:
		m_SpecialImageRenderer.sprite = m_VIRImageSprite [3];
		break;
	case QuestManager.RACE.PAR:
		m_SpecialImageRenderer.sprite = m_PARImageSprite [3];
		break;
	default:
		m_SpecialImageRenderer.sprite = null;
		break;
	}
}

//initialize the special colour sprite
private void _InitializeSpecialColour()
{
	if ( m_leftBarObj == null )
		return; //left bar missing

	// The button's own SpriteRenderer serves as the colour backdrop; _InitializeSpecialButton
	// attaches its TapButton to the same transform.
	Transform m_specialText = m_leftBarObj.transform.FindChild ("specialbutton");

	if ( m_specialText != null ) {
		m_specialColourRenderer = m_specialText.GetComponent<SpriteRenderer>();
		Color m_color = new Color(m_specialColourRenderer.color.r, m_specialColourRenderer.color.g, m_specialColourRenderer.color.b, 0);
		m_specialColourRenderer.color = m_color;
	}
}

//update the colour for the special
private void _SetSpecialColour( bool isActive )
{
	if ( m_specialColourRenderer == null 
		|| GameManager.Instance == null ||
		QuestManager.Instance == null )
		return; //no gm or qm?

	// When active, the backdrop uses GetSpecialColor. When inactive, it keeps the race colour from
	// GetRaceColor rather than turning white.
	if ( isActive ) {
		//player 1
		if (GameManager.Instance.GetPlayerTurn () == 1) {

			m_specialColourRenderer.color = GetSpecialColor( QuestManager.Instance.P1Race );
		} else {
			m_specialColourRenderer.color = GetSpecialColor( QuestManager.Instance.P2Race );
		}
	} else {
		if (GameManager.Instance.GetPlayerTurn () == 1) {
			m_specialColourRenderer.color = GetRaceColor (QuestManager.Instance.P1Race);
		} else {
			m_specialColourRenderer.color = GetRaceColor (QuestManager.Instance.P2Race);
		}
	}
}

//initialize the special button tap
private void _InitializeSpecialButton()
{
	if ( m_leftBarObj == null )
		return; //left bar missing

	//find the button object
	m_specialButtonObj = m_leftBarObj.transform.FindChild ("specialbutton");

	if (m_specialButtonObj != null) {
		// Each run adds another TapButton component to the object.
		m_specialButton = m_specialButtonObj.gameObject.AddComponent<TapButton> ();

		if (m_specialButton != null) {
			m_specialButton.Initialize ();

			// The start delegate only plays feedback; the mode toggle happens in the end delegate
			// on release.
			m_specialButton.SetStartDelegate (_OnSpecialButtonTap);
			m_specialButton.SetEndDelegate (_OnSpecialButtonTapEnd);

			// These flags start as hidden and not animating, which _UpdateActiveToggleButton reads
			// to decide whether to show the button.
			m_isSpecialAnimating = false;
			m_isSpecialAppearing = false;
		}
	}
}

//on tap the special button to activate the special
private void _OnSpecialButtonTap()
{
	// A press is ignored unless the HUD is ACTIVE, no transition is running and no unit popup is
	// open.
	if (m_specialButton == null ||
		m_state != State.ACTIVE ||
		m_isTransition ||
		UnitPopupManager.Instance.IsActive ) //cant do anythign during popup
		return;

	if ( m_suddenDeathTrans != null && m_suddenDeathTrans.transform.GetComponent<Animation>().isPlaying )
		return; //cant do anything. Sudden death? screens playing

	// The click sound plays only after every gate above has passed.
	_PlayButtonClickSound ();

	//button press function
	m_specialButton.OnPress ();
}

//on tap end the special button to activate the special
private void _OnSpecialButtonTapEnd()
{
	if (m_specialButton == null ||
		m_state != State.ACTIVE ||
		GameManager.Instance == null ||
		QuestManager.Instance == null )
		return;

	//if currently special is vlicked, then move back to action
	if (GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.SPECIAL) {
		GameManager.Instance.NotifyMove (GameManager.ActiveMove.ACTION);
		_SetSpecialTextColor (false);
		_SetSpecialColour (false);
		_SetSpecialSpriteTextColor (false);
		_HideGlow ();
		_HideSpecialTransition ();
	} else {
		GameManager.Instance.NotifyMove (GameManager.ActiveMove.SPECIAL);
		if (GameManager.Instance.GetPlayerTurn () == 1) {
			_ShowGlow (QuestManager.Instance.P1Race);
			_ShowSpecialTransition(QuestManager.Instance.P1Race);
		} else {
			_ShowGlow (QuestManager.Instance.P2Race);
			_ShowSpecialTransition(QuestManager.Instance.P2Race);
		}

		// The colours change after NotifyMove, so they match the newly chosen mode.
		_SetSpecialTextColor (true);
		_SetSpecialColour (true);
		_SetSpecialSpriteTextColor (true);
	}
}

//initialize the special info button
private void _InitializeSpecialInfoButton()
{
	//find the button object
	if ( m_leftBarObj != null ) {
		// The info button mirrors the special button's setup; its start delegate gives feedback
		// and its end delegate opens a popup.
		m_specialInfoButtonObj = m_leftBarObj.transform.FindChild (SPECIAL_INFO_BUTTON_PATH);

		if ( m_specialInfoButtonObj != null ) {
			m_specialInfoButton = m_specialInfoButtonObj.gameObject.AddComponent<TapButton>();

			if (m_specialInfoButton != null) {
				m_specialInfoButton.Initialize();

				m_specialInfoButton.SetStartDelegate(_OnSpecialInfoButtonTap);
				m_specialInfoButton.SetEndDelegate(_OnSpecialInfoButtonTapEnd);
			}

			//default the rendered to invisible since this is animated
			SpriteRenderer m_infoRenderer = m_specialInfoButtonObj.GetComponent<SpriteRenderer> ();
			Color m_color = new Color(m_infoRenderer.color.r, m_infoRenderer.color.g, m_infoRenderer.color.b, 0);
			m_infoRenderer.color = m_color;

			// The special button starts inactive, and _UpdateActiveToggleButton turns it on once
			// the player has scouts left.
			m_specialButton.gameObject.SetActive(false);
		}
	}
}

//on special info button tap
private void _OnSpecialInfoButtonTap()
{
	// Unlike the special button, this check does not look at the unit popup.
	if ( m_specialInfoButton == null || 
		m_state != State.ACTIVE ||
		m_isTransition )
		return;

	_PlayButtonClickSound ();

	m_specialInfoButton.OnPress ();
}

//on special info button tap end
private void _OnSpecialInfoButtonTapEnd()
{
	if ( m_specialInfoButton == null ||
		m_state != State.ACTIVE || QuestManager.Instance == null || GameManager.Instance == null)
		return;

	QuestManager.RACE m_race = QuestManager.RACE.DEFAULT;

	//get the race of the current
	if (GameManager.Instance.GetPlayerTurn () == 1) {
			// The race comes from the player whose turn it is, as in the other handlers.
			m_race = QuestManager.Instance.P1Race;
	} else {
			m_race = QuestManager.Instance.P2Race;
	}

	// Each race maps to one unit type whose popup is shown for the current player. Any other race
	// shows nothing.
	switch (m_race)
	{
	case QuestManager.RACE.WBC:
			UnitPopupManager.Instance.ShowPopup (UnitManager.UNIT_TYPE.WBC_BCELL, GameManager.Instance.GetPlayerTurn());
			break;
	case QuestManager.RACE.BAC:
			UnitPopupManager.Instance.ShowPopup (UnitManager.UNIT_TYPE.BAC_STPYO, GameManager.Instance.GetPlayerTurn());
			break;
	case QuestManager.RACE.VIR:
			UnitPopupManager.Instance.ShowPopup (UnitManager.UNIT_TYPE.VIR_RUBIV, GameManager.Instance.GetPlayerTurn());
			break;
	case QuestManager.RACE.PAR:
			UnitPopupManager.Instance.ShowPopup (UnitManager.UNIT_TYPE.PAR_TRICH, GameManager.Instance.GetPlayerTurn());
			break;
	default:
			break;
	}
}

//setup all the colours for the special features
public void SetSpecialSetUp()
{
	//if invalid resources, return
	if ( GameManager.Instance == null ||
		QuestManager.Instance == null )
		return;

	// The special controls are first returned to their off look, and then the text and image
	// sprites are chosen for the current player's race.
	_HideGlow ();

	_SetSpecialTextColor (false);
	_SetSpecialColour (false);
	_SetSpecialSpriteTextColor (false);

	//set up the special text and image sprites
	//player 1
	if (GameManager.Instance.GetPlayerTurn () == 1) {
			SetSpecialTextSprite (QuestManager.Instance.P1Race);
			SetSpecialImageSprite (QuestManager.Instance.P1Race);
	} else {
			SetSpecialTextSprite (QuestManager.Instance.P2Race);
			SetSpecialImageSprite (QuestManager.Instance.P2Race);
	}
}

//update the state and appearance of the special button and info button
private void _UpdateActiveToggleButton( float deltaTime )
{
	if(GameManager.Instance == null || UnitManager.Instance == null )
		return;

	//cant have special turned on without any units
	if (GameManager.Instance.GetPlayerTurn () == 1) {
		// Scouts left equals GetP1Scouts minus Player1CurrentScouts; for example, 5 and 5 leave 0.
		// With none left, an active SPECIAL mode is forced back to ACTION.
		if (UnitManager.Instance.GetP1Scouts - UnitManager.Instance.Player1CurrentScouts <= 0
			&& GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.SPECIAL) {
			GameManager.Instance.NotifyMove (GameManager.ActiveMove.ACTION);	
			_SetSpecialTextColor (false);
			_SetSpecialColour (false);
			_SetSpecialSpriteTextColor (false);
			_HideGlow ();
			_HideSpecialTransition ();
		}

	} else {
		// This is the same rule for player 2.
		if (UnitManager.Instance.GetP2Scouts - UnitManager.Instance.Player2CurrentScouts <= 0
			&& GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.SPECIAL) {
			GameManager.Instance.NotifyMove (GameManager.ActiveMove.ACTION);
			_SetSpecialTextColor (false);
			_SetSpecialColour (false);
			_SetSpecialSpriteTextColor (false);
			_HideGlow ();
			_HideSpecialTransition ();
		}
	}


	//to animate the special button, check if currently doing anything
	if ( !m_isSpecialAnimating &&
		!m_isTransition ) {

		//get how many units is left for the player
		int m_num = 0;

		// The same scout difference decides whether the button fades out or in.
		if (GameManager.Instance.GetPlayerTurn () == 1) {
			m_num = UnitManager.Instance.GetP1Scouts - UnitManager.Instance.Player1CurrentScouts;
		} else {
			m_num = UnitManager.Instance.GetP2Scouts - UnitManager.Instance.Player2CurrentScouts;
		}

		//currently not using the special and active state is active so animating to be inactive
		if ( m_num <= 0 && 
			m_specialButton.gameObject.activeSelf &&
			m_isSpecialAppearing &&
			GameManager.Instance.CurrentActiveMove == GameManager.ActiveMove.ACTION) 
		{
			m_isSpecialAppearing = false;
			m_isSpecialAnimating = true;
		}
		//units are available, inactive, and not disappearing, start the animation process
		else if ( m_num > 0
			 && !m_specialButton.gameObject.activeSelf
			 && !m_isSpecialAppearing )
		{
			// Both objects are activated before the fade-in because they are still transparent at
			// this point.
			m_specialButton.gameObject.SetActive(true);
			m_specialInfoButton.gameObject.SetActive(true);

			m_isSpecialAppearing = true;
			m_isSpecialAnimating = true;
		}
	}
		
	//animate set up
	if ( m_isSpecialAnimating && m_specialXText != null &&
		 m_specialCurrentText != null && m_SpecialTextRenderer != null &&
		 m_SpecialImageRenderer != null && m_specialColourRenderer != null &&
		 m_specialInfoButtonObj != null) {

		// Alpha moves at 8 per second, so 0 to 1 takes 1/8 s, about 8 frames at 60 fps.
		float m_speed = 8.0f * deltaTime;
			
		//animate appearing
		if ( m_isSpecialAppearing ) {
			
			// Each element's alpha is stepped on its own and clamped to the range 0 to 1.
			if ( m_specialXText.color.a < 1 ) {
				Color m_color = m_specialXText.color;
				m_color.a += m_speed;
				
				if ( m_color.a > 1 )
					m_color.a = 1;
				
				m_specialXText.color = m_color;
			}
			
			if ( m_specialCurrentText.color.a < 1 ) {
				Color m_color = m_specialCurrentText.color;
				m_color.a += m_speed;
				
				if ( m_color.a > 1 )
					m_color.a = 1;
				
				m_specialCurrentText.color = m_color;
			}
			
			if ( m_SpecialTextRenderer.color.a < 1 ) {
				Color m_color = m_SpecialTextRenderer.color;
				m_color.a += m_speed;
				
				if ( m_color.a > 1 )
					m_color.a = 1;
				
				m_SpecialTextRenderer.color = m_color;
			}
			
			if ( m_SpecialImageRenderer.color.a < 1 ) {
				Color m_color = m_SpecialImageRenderer.color;
				m_color.a += m_speed;
				
				if ( m_color.a > 1 )
					m_color.a = 1;
				
				m_SpecialImageRenderer.color = m_color;
			}
			
			if ( m_specialColourRenderer.color.a < 1 ) {
				Color m_color = m_specialColourRenderer.color;
				m_color.a += m_speed;
				
				if ( m_color.a > 1 )
					m_color.a = 1;
				
				m_specialColourRenderer.color = m_color;
			}
			
			// Only the info button's alpha decides when the fade-in ends; the other elements stop
			// wherever they are once it reaches 1.
			SpriteRenderer m_specialInfoRenderer = m_specialInfoButtonObj.GetComponent<SpriteRenderer>();
			
			//special info button
			if ( m_specialInfoRenderer.color.a < 1 ) {
				Color m_color = m_specialInfoRenderer.color;
				m_color.a += m_speed;

				if ( m_color.a > 1 )
					m_color.a = 1;
				
				m_specialInfoRenderer.color = m_color;
			}
			else
			{
				//only animate special info button so after that finished just exit
				m_isSpecialAnimating = false;
			}
		}
		//animate disappearing
		else {
			
			// The fade-out mirrors the fade-in, with each alpha clamped at 0.
			if ( m_specialXText.color.a > 0 ) {
				Color m_color = m_specialXText.color;
				m_color.a -= m_speed;
				
				if ( m_color.a < 0 )
					m_color.a = 0;
				
				m_specialXText.color = m_color;
			}
			
			if ( m_specialCurrentText.color.a > 0 ) {
				Color m_color = m_specialCurrentText.color;
				m_color.a -= m_speed;
				
				if ( m_color.a < 0 )
					m_color.a = 0;
				
				m_specialCurrentText.color = m_color;
			}
			
			if ( m_SpecialTextRenderer.color.a > 0 ) {
				Color m_color = m_SpecialTextRenderer.color;
				m_color.a -= m_speed;
				
				if ( m_color.a < 0 )
					m_color.a = 0;
				
				m_SpecialTextRenderer.color = m_color;
			}
			
			if ( m_SpecialImageRenderer.color.a > 0 ) {
				Color m_color = m_SpecialImageRenderer.color;
				m_color.a -= m_speed;
				
				if ( m_color.a < 0 )
					m_color.a = 0;
				
				m_SpecialImageRenderer.color = m_color;
			}
			
			if ( m_specialColourRenderer.color.a > 0 ) {
				Color m_color = m_specialColourRenderer.color;
				m_color.a -= m_speed;
				
				if ( m_color.a < 0 )
					m_color.a = 0;
				
				m_specialColourRenderer.color = m_color;
			}
			
			// Here the info button's alpha reaching 0 ends the fade-out.
			SpriteRenderer m_specialInfoRenderer = m_specialInfoButtonObj.GetComponent<SpriteRenderer>();
			
			//special info button
			if ( m_specialInfoRenderer.color.a > 0 ) {
				Color m_color = m_specialInfoRenderer.color;
				m_color.a -= m_speed;

				if ( m_color.a < 0 )
					m_color.a = 0;
				
				m_specialInfoRenderer.color = m_color;
			}
			else
			{
				//only animate special info button so after that finished just exit
				m_isSpecialAnimating = false;
				// Deactivating both buttons lets the appear branch run again when scouts return.
				m_specialInfoButton.gameObject.SetActive(false);
				m_specialButton.gameObject.SetActive(false);
			}
		}
	}

	//update the special button sprite to be toggle styled based on current
	//state on whether or not special mode is active
	switch (GameManager.Instance.CurrentActiveMove) {
	case GameManager.ActiveMove.ACTION:
		_HideGlow ();
		_SetSpecialTextColor( false );
		_SetSpecialColour (false);
		_SetSpecialSpriteTextColor( false );
		break;
	case GameManager.ActiveMove.NO_MOVE:
		_HideGlow ();
		_SetSpecialTextColor( false );
		_SetSpecialColour (false);
		_SetSpecialSpriteTextColor( false );
		break;
	case GameManager.ActiveMove.SPECIAL:
		// In SPECIAL mode the glow uses the race of the player whose turn it is.
		if (GameManager.Instance.GetPlayerTurn () == 1) {
			_ShowGlow (QuestManager.Instance.P1Race);
		} else {
			_ShowGlow (QuestManager.Instance.P2Race);
		}

		_SetSpecialTextColor( true );
		_SetSpecialColour (true);
		_SetSpecialSpriteTextColor( true );
		break;
	default:
		break;
	}
}

//initialize the right bar
private void _InitializeRightBar()
{
	// Returning here leaves m_rightBarObj unset, so the pause button is never created.
	if ( m_HUDObj == null ) 
		return; //no hud it seems

	//set up right bar position
	m_rightBarPos.y = m_currentResolutionHeight;

	// The right bar is placed the same way as the left bar, with y taken from
	// m_currentResolutionHeight.
	m_rightBarObj = m_HUDObj.transform.FindChild ("Right");

	if ( m_rightBarObj != null ) {
		Vector2 m_pos = m_uiCamera.ViewportToWorldPoint(m_rightBarPos);
		m_rightBarObj.position = m_pos;

		// These three buttons are set up once the right bar has been positioned.
		_InitializePauseButton();
		_InitializeMapButtons();
		_InitializeEndTurnButton();
	}
}

//initialize the pause button
private void _InitializePauseButton()
{
	//load sprites
	m_pauseSelected = Resources.Load<Sprite>(PAUSE_BUTTON_ACTIVE_PATH);
	// The sprites load before the null check, so they load even when the right bar is missing.
	m_pauseDefault = Resources.Load<Sprite>(PAUSE_BUTTON_INACTIVE_PATH);

	if ( m_rightBarObj == null)
		return; //retrun if missing some data

	//find
	m_pauseButtonObj = m_rightBarObj.FindChild ( PAUSE_BUTTON_PATH );

	if ( m_pauseButtonObj != null ) {
		// A TapButton is added here, and the pause SpriteRenderer is kept for sprite swaps.
		m_pauseButton = m_pauseButtonObj.gameObject.AddComponent<TapButton>();
		m_pauseButtonRenderer = m_pauseButtonObj.GetComponent<SpriteRenderer>();

		if ( m_pauseButton != null ) {
			m_pauseButton.Initialize ();
			
			m_pauseButton.SetStartDelegate ( _OnPauseButtonTap );
			m_pauseButton.SetEndDelegate ( _OnPauseButtonTapEnd );
		}
	}

}

//on pause button tap
private void _OnPauseButtonTap()
{
	// This uses the same gates as the special button: ACTIVE state, no transition and no open
	// popup.
	if ( m_pauseButton == null || 
		m_state != State.ACTIVE ||
		m_isTransition ||
		UnitPopupManager.Instance.IsActive ) //cant set any of the cell values while popup is open!
		return;

	m_pauseButton.OnPress ();
	// The press visual and the sprite swap happen on touch; the pause itself waits for release.
	_PauseActiveChangeSprite ();

}

//on pause button tap end
private void _OnPauseButtonTapEnd()
{
	// The release is ignored unless the HUD is still ACTIVE.
	if ( m_pauseButton == null || 
		m_state != State.ACTIVE)
		return;

	
	if ( GameManager.Instance != null ) {
			// GameManager is told about the pause first, and only when an instance exists.
			GameManager.Instance.OnPause ();
	}
		
	// Setting PAUSED makes every ACTIVE-gated handler in this file ignore taps until the state
	// changes again.
	m_state = State.PAUSED;
	_InitializePause ();

}
/*****			END MEMBER METHODS		******/
}
