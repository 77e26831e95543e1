/*
 * Builds and drives the popup widgets of the unit-selection screen. Initializers find child
 * transforms of m_unitSelectObj by path, cache their TextMesh and SpriteRenderer components, put
 * text on the "Popup" sorting layer and attach tap buttons with start and end delegates. After
 * _InitializePopups has run them in order, the show, hide and update helpers switch those cached
 * objects on and off and fill them in. _UpdateHexImage uses the current race and
 * m_curUnitPopupSelected to pick a tile count, HP and attack, then shows at most one hex layout.
 * The warning popup switches m_state between POPUP and ACTIVE, and the tap handlers check m_state,
 * so a tap in the wrong state does nothing.
 */
using UnityEngine;
using System.Linq;

public partial class UnitSelectionManagerv2 : MonoBehaviour
{
	/// <summary>
	/// Looks up the scout slot's confirm button and attaches a NormalButton whose press and release
	/// go to the two handlers below. With no m_unitSelectObj, or no child at that path, the button
	/// field stays null, and _OnScoutConfirmButtonTap then returns at once on every tap. Each call
	/// attaches another NormalButton, so this should run only once per object.
	/// </summary>
	private void _InitializeScoutConfirmButton()
	{
		if (null == m_unitSelectObj)
		{
			return;
		}
		
		m_bottomScoutConfirmButtonObj = m_unitSelectObj.transform.FindChild("Bottom/UnitHolder/Unit4/ConfirmButton");
		if( null != m_bottomScoutConfirmButtonObj)
		{
			m_bottomScoutConfirmButton = m_bottomScoutConfirmButtonObj.gameObject.AddComponent<NormalButton>();
			if( null != m_bottomScoutConfirmButton)
			{
				m_bottomScoutConfirmButton.Initialize();
				m_bottomScoutConfirmButton.SetStartDelegate(_OnScoutConfirmButtonTap);
				m_bottomScoutConfirmButton.SetEndDelegate(_OnScoutConfirmButtonTapEnd);
			}
		}
	}
	
	
	/// <summary>
	/// Press-start handler. It does nothing unless the screen is ACTIVE, at least one scout unit is
	/// available and scout is not already the confirmed unit. So while the warning popup holds
	/// m_state at POPUP, the confirm button gives no sound and no press feedback. The selection
	/// itself is recorded in the end handler.
	/// </summary>
	private void _OnScoutConfirmButtonTap()
	{
		if( (null == m_bottomScoutConfirmButton) || (State.ACTIVE != m_state) || (0 >= m_scoutUnitCount) ||
			(CurUnitSelected.SCOUT == m_curUnitConfirmSelected) )
		{
			return;
		}
		
		_PlayButtonClickSound();
		
		m_bottomScoutConfirmButton.OnPress();
	}
	
	
	/// <summary>
	/// Release handler. It turns the scout highlight on after the bottom highlights are reset,
	/// records SCOUT as the confirmed unit and redraws the bottom images so the scout slot shows
	/// its confirm sprite.
	/// </summary>
	private void _OnScoutConfirmButtonTapEnd()
	{
		_ResetBottomUnitHighlight();
		
		if(null != m_bottomScoutHighlight)
		{
			m_bottomScoutHighlight.gameObject.SetActive(true);
		}
		
		m_curUnitConfirmSelected = CurUnitSelected.SCOUT;
		_UpdateBottomConfirmUnit();
	}
	
	
	/// <summary>
	/// _UpdateBottomUnitImage runs first, so the confirm sprite written below is the last sprite
	/// set for that slot in this method. Each confirm sprite array is indexed by the race's integer
	/// value, so it needs an element for every race that _GetCurRace can return. A selection value
	/// outside the four cases changes only the base images.
	/// </summary>
	private void _UpdateBottomConfirmUnit()
	{
		_UpdateBottomUnitImage();
		
		switch(m_curUnitConfirmSelected)
		{
		case CurUnitSelected.BASIC:
			m_bottomBasicImageRenderer.sprite = m_confirmBasicHexSprites[(int)_GetCurRace()];
			break;
		case CurUnitSelected.TANK:
			m_bottomTankImageRenderer.sprite = m_confirmTankHexSprites[(int)_GetCurRace()];
			break;
		case CurUnitSelected.SUPPORT:
			m_bottomSupportImageRenderer.sprite = m_confirmSupportHexSprites[(int)_GetCurRace()];
			break;
		case CurUnitSelected.SCOUT:
			m_bottomScoutImageRenderer.sprite = m_confirmScoutHexSprites[(int)_GetCurRace()];
			break;
		}
	}
	
	
	/// <summary>
	/// Runs the hex, text and popup initializers in a fixed order. The drawing tutorial comes last
	/// and hides itself once its close button is wired.
	/// </summary>
	private void _InitializePopups()
	{
		_InitializeHexes();
		_InitializeUnitType();
		_InitializeUnitName();
		_InitializeUnitAttackType();
		
		_InitializeNormalPopup();
		_InitializeScoutPopup();
		_InitializeSpecialPopup();
		_InitializeSpecialUnitPopup();
		_InitializeWarningPopup();
		
		_InitializeDrawingTutObj();
	}
	
	
	/// <summary>
	/// Caches the five hex layouts and their HP labels, then hides all of them. Inside each layout
	/// the children are expected to be named "0", "1", … with an "hp" child holding a TextMesh. For
	/// example, a layout with three children is read as "0/hp", "1/hp" and "2/hp". The lookup
	/// result is used without a null check, so every index up to childCount − 1 needs that child.
	/// </summary>
	private void _InitializeHexes()
	{
		if (null == m_unitSelectObj)
		{
			return;
		}
		
		m_cell1 = m_unitSelectObj.transform.FindChild("Popups/cell1Popup");
		if (null != m_cell1)
		{
			m_cell1Texts = new TextMesh[ m_cell1.childCount ];
			
			for(int i = 0; i < m_cell1.childCount; ++i)
			{
				m_cell1Texts[i] = m_cell1.FindChild( string.Concat( i.ToString(), "/hp" ) ).GetComponent<TextMesh>();
				m_cell1Texts[i].renderer.sortingLayerName = "Popup";
				// Order 16 draws the HP numbers above the unit type, name and attack labels, which
				// use order 15 on the same "Popup" layer.
				m_cell1Texts[i].renderer.sortingOrder = 16;
			}
		}
		
		m_cell2 = m_unitSelectObj.transform.FindChild("Popups/cell2Popup");
		if (null != m_cell2)
		{
			m_cell2Texts = new TextMesh[ m_cell2.childCount ];
			
			for(int i = 0; i < m_cell2.childCount; ++i)
			{
				m_cell2Texts[i] = m_cell2.FindChild( string.Concat( i.ToString(), "/hp" ) ).GetComponent<TextMesh>();
				m_cell2Texts[i].renderer.sortingLayerName = "Popup";
				m_cell2Texts[i].renderer.sortingOrder = 16;
			}
		}
		
		m_cell3a = m_unitSelectObj.transform.FindChild("Popups/cell3aPopup");
		if (null != m_cell3a)
		{
			m_cell3aTexts = new TextMesh[ m_cell3a.childCount ];
			
			for(int i = 0; i < m_cell3a.childCount; ++i)
			{
				m_cell3aTexts[i] = m_cell3a.FindChild( string.Concat( i.ToString(), "/hp" ) ).GetComponent<TextMesh>();
				m_cell3aTexts[i].renderer.sortingLayerName = "Popup";
				m_cell3aTexts[i].renderer.sortingOrder = 16;
			}
		}
		
		m_cell3b = m_unitSelectObj.transform.FindChild("Popups/cell3bPopup");
		if (null != m_cell3b)
		{
			m_cell3bTexts = new TextMesh[ m_cell3b.childCount ];
			
			for(int i = 0; i < m_cell3b.childCount; ++i)
			{
				m_cell3bTexts[i] = m_cell3b.FindChild( string.Concat( i.ToString(), "/hp" ) ).GetComponent<TextMesh>();
				m_cell3bTexts[i].renderer.sortingLayerName = "Popup";
				m_cell3bTexts[i].renderer.sortingOrder = 16;
			}
		}
		
		m_cell4 = m_unitSelectObj.transform.FindChild("Popups/cell4Popup");
		if (null != m_cell4)
		{
			m_cell4Texts = new TextMesh[ m_cell4.childCount ];
			
			for(int i = 0; i < m_cell4.childCount; ++i)
			{
				m_cell4Texts[i] = m_cell4.FindChild( string.Concat( i.ToString(), "/hp" ) ).GetComponent<TextMesh>();
				m_cell4Texts[i].renderer.sortingLayerName = "Popup";
				m_cell4Texts[i].renderer.sortingOrder = 16;
			}
		}
		
		// All layouts start hidden. _UpdateHexImage later shows the one that matches the selected
		// unit.
		_HideAllHex();
	}
	
	
	private void _HideAllHex()
	{
		if(null != m_cell1)
		{
			m_cell1.gameObject.SetActive(false);
		}
		
		if(null != m_cell2)
		{
			m_cell2.gameObject.SetActive(false);
		}
		
		if(null != m_cell3a)
		{
			m_cell3a.gameObject.SetActive(false);
		}
		
		if(null != m_cell3b)
		{
			m_cell3b.gameObject.SetActive(false);
		}
		
		if(null != m_cell4)
		{
			m_cell4.gameObject.SetActive(false);
		}
	}
	
	
	private void _ShowHex1()
	{
		if(null != m_cell1)
		{
			m_cell1.gameObject.SetActive(true);
		}
	}
	
	
	/// <summary>
	/// Writes the same HP value into every label of layout 1. The other four update methods do the
	/// same for their own layout.
	/// </summary>
	private void _UpdateHex1Texts( int hp )
	{
		if(null != m_cell1Texts)
		{
			for(int i = 0; i < m_cell1Texts.Length; ++i)
			{
				m_cell1Texts[i].text = hp.ToString();
			}
		}
	}
	
	
	private void _ShowHex2()
	{
		if(null != m_cell2)
		{
			m_cell2.gameObject.SetActive(true);
		}
	}
	
	
	private void _UpdateHex2Texts( int hp )
	{
		if(null != m_cell2Texts)
		{
			for(int i = 0; i < m_cell2Texts.Length; ++i)
			{
				m_cell2Texts[i].text = hp.ToString();
			}
		}
	}
	
	
	private void _ShowHex3a()
	{
		if(null != m_cell3a)
		{
			m_cell3a.gameObject.SetActive(true);
		}
	}
	
	
	private void _UpdateHex3aTexts( int hp )
	{
		if(null != m_cell3aTexts)
		{
			for(int i = 0; i < m_cell3aTexts.Length; ++i)
			{
				m_cell3aTexts[i].text = hp.ToString();
			}
		}
	}
	
	
	private void _ShowHex3b()
	{
		if(null != m_cell3b)
		{
			m_cell3b.gameObject.SetActive(true);
		}
	}
	
	
	private void _UpdateHex3bTexts( int hp )
	{
		if(null != m_cell3bTexts)
		{
			for(int i = 0; i < m_cell3bTexts.Length; ++i)
			{
				m_cell3bTexts[i].text = hp.ToString();
			}
		}
	}
	
	
	private void _ShowHex4()
	{
		if(null != m_cell4)
		{
			m_cell4.gameObject.SetActive(true);
		}
	}
	
	
	private void _UpdateHex4Texts( int hp )
	{
		if(null != m_cell4Texts)
		{
			for(int i = 0; i < m_cell4Texts.Length; ++i)
			{
				m_cell4Texts[i].text = hp.ToString();
			}
		}
	}
	
	
	/// <summary>
	/// Picks stats by race and by popup slot. The index into m_unitParam is four times the race's
	/// position (WBC 0, BAC 1, VIR 2, PAR 3) plus the slot (basic 0, tank 1, support 2, scout 3).
	/// For example, BAC tank reads HP[5] and Attacks[5], so both arrays need at least 16 entries.
	/// The tile count for that unit type is read from UnitManager.
	/// </summary>
	private void _UpdateHexImage()
	{
		// Hides every layout first so that a layout shown for an earlier selection does not stay
		// visible next to the new one.
		_HideAllHex();
		
		int numHex = 0;
		int hp = 0;
		int attack = 0;
		
		switch(_GetCurRace())
		{
		case QuestManager.RACE.WBC:
			if(CurUnitSelected.BASIC == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_TCELL);
				hp = m_unitParam.HP[0];
				attack = m_unitParam.Attacks[0];
			}
			else if(CurUnitSelected.TANK == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_MACRO);
				hp = m_unitParam.HP[1];
				attack = m_unitParam.Attacks[1];
			}
			else if(CurUnitSelected.SUPPORT == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_NETRO);
				hp = m_unitParam.HP[2];
				attack = m_unitParam.Attacks[2];
			}
			else if(CurUnitSelected.SCOUT == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_BCELL);
				hp = m_unitParam.HP[3];
				attack = m_unitParam.Attacks[3];
			}
			break;
		case QuestManager.RACE.BAC:
			if(CurUnitSelected.BASIC == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_LISTE);
				hp = m_unitParam.HP[4];
				attack = m_unitParam.Attacks[4];
			}
			else if(CurUnitSelected.TANK == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_LEGIO);
				hp = m_unitParam.HP[5];
				attack = m_unitParam.Attacks[5];
			}
			else if(CurUnitSelected.SUPPORT == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_STAUR);
				hp = m_unitParam.HP[6];
				attack = m_unitParam.Attacks[6];
			}
			else if(CurUnitSelected.SCOUT == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_STPYO);
				hp = m_unitParam.HP[7];
				attack = m_unitParam.Attacks[7];
			}
			break;
		case QuestManager.RACE.VIR:
			if(CurUnitSelected.BASIC == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_PARVO);
				hp = m_unitParam.HP[8];
				attack = m_unitParam.Attacks[8];
			}
			else if(CurUnitSelected.TANK == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_ROTAV);
				hp = m_unitParam.HP[9];
				attack = m_unitParam.Attacks[9];
			}
			else if(CurUnitSelected.SUPPORT == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_PICOR);
				hp = m_unitParam.HP[10];
				attack = m_unitParam.Attacks[10];
			}
			else if(CurUnitSelected.SCOUT == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_RUBIV);
				hp = m_unitParam.HP[11];
				attack = m_unitParam.Attacks[11];
			}
			break;
		case QuestManager.RACE.PAR:
			if(CurUnitSelected.BASIC == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_PLASM);
				hp = m_unitParam.HP[12];
				attack = m_unitParam.Attacks[12];
			}
			else if(CurUnitSelected.TANK == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_AFTRY);
				hp = m_unitParam.HP[13];
				attack = m_unitParam.Attacks[13];
			}
			else if(CurUnitSelected.SUPPORT == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_AMOEB);
				hp = m_unitParam.HP[14];
				attack = m_unitParam.Attacks[14];
			}
			else if(CurUnitSelected.SCOUT == m_curUnitPopupSelected)
			{
				numHex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_TRICH);
				hp = m_unitParam.HP[15];
				attack = m_unitParam.Attacks[15];
			}
			break;
		}
		
		// Maps the tile count to a layout: 1→cell1, 2→cell2, 3→cell3a, 4→cell4, 5→cell3b. Any
		// other count shows no hex. That includes 0, which is what results when the race or
		// selection matches no case above.
		switch(numHex)
		{
		case 1:
			_ShowHex1();
			_UpdateHex1Texts( hp );
			break;
		case 2:
			_ShowHex2();
			_UpdateHex2Texts( hp );
			break;
		case 3:
			_ShowHex3a();
			_UpdateHex3aTexts( hp );
			break;
		case 4:
			_ShowHex4();
			_UpdateHex4Texts( hp );
			break;
		case 5:
			_ShowHex3b();
			_UpdateHex3bTexts( hp );
			break;
		}
		
		// The attack label is updated even when no hex is shown. With no matching race or slot it
		// reads "0".
		_UpdateUnitAttackText( attack );
	}
	
	
	/// <summary>
	/// Caches the unit type label. It draws at order 15 on the "Popup" layer, below the HP numbers.
	/// </summary>
	private void _InitializeUnitType()
	{
		if (null == m_unitSelectObj)
		{
			return;
		}
		
		m_unitTypeTextObj = m_unitSelectObj.transform.FindChild("Popups/UnitType");
		if (null != m_unitTypeTextObj)
		{
			m_unitTypeText = m_unitTypeTextObj.GetComponent<TextMesh>();
			m_unitTypeTextObj.renderer.sortingLayerName = "Popup";
			m_unitTypeTextObj.renderer.sortingOrder = 15;
		}
	}
	
	
	private void _ShowUnitTypeText()
	{
		if(null != m_unitTypeTextObj)
		{
			m_unitTypeTextObj.gameObject.SetActive(true);
		}
	}
	
	
	private void _HideUnitTypeText()
	{
		if(null != m_unitTypeTextObj)
		{
			m_unitTypeTextObj.gameObject.SetActive(false);
		}
	}
	
	
	private void _UpdateUnitTypeText( string unitType )
	{
		if( null != m_unitTypeText)
		{
			m_unitTypeText.text = unitType;
		}
	}
	
	
	private void _InitializeUnitName()
	{
		if (null == m_unitSelectObj)
		{
			return;
		}
		
		m_unitNameTextObj = m_unitSelectObj.transform.FindChild("Popups/UnitName");
		if (null != m_unitNameTextObj)
		{
			m_unitNameText = m_unitNameTextObj.GetComponent<TextMesh>();
			m_unitNameTextObj.renderer.sortingLayerName = "Popup";
			m_unitNameTextObj.renderer.sortingOrder = 15;
		}
	}
	
	
	/// <summary>
	/// Refreshes the name before activating it, so the label matches the current race and popup
	/// selection when it appears.
	/// </summary>
	private void _ShowUnitNameText()
	{
		if(null != m_unitNameTextObj)
		{
			_UpdateUnitNameText();
			m_unitNameTextObj.gameObject.SetActive(true);
		}
	}
	
	
	private void _HideUnitNameText()
	{
		if(null != m_unitNameTextObj)
		{
			m_unitNameTextObj.gameObject.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Sets the name text for the race and slot, and tints it with the race colour. If the slot
	/// matches none of the four cases, the old text stays but the colour still changes. An
	/// unmatched race changes neither.
	/// </summary>
	private void _UpdateUnitNameText()
	{
		switch(_GetCurRace())
		{
		case QuestManager.RACE.WBC:
			if(CurUnitSelected.BASIC == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "T-Cell";
			}
			else if(CurUnitSelected.TANK == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "Macrophage";
			}
			else if(CurUnitSelected.SUPPORT == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "Neutrophil";
			}
			else if(CurUnitSelected.SCOUT == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "B-Cell";
			}
			
			m_unitNameText.color = m_wbcColor;
			break;
		case QuestManager.RACE.BAC:
			if(CurUnitSelected.BASIC == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "Listeria";
			}
			else if(CurUnitSelected.TANK == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "Legionella";
			}
			else if(CurUnitSelected.SUPPORT == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "S. Aureus";
			}
			else if(CurUnitSelected.SCOUT == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "S. Pyogenes";
			}
			
			m_unitNameText.color = m_bacteriaColor;
			break;
		case QuestManager.RACE.VIR:
			if(CurUnitSelected.BASIC == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "Parvovirus";
			}
			else if(CurUnitSelected.TANK == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "Rotavirus";
			}
			else if(CurUnitSelected.SUPPORT == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "Polio";
			}
			else if(CurUnitSelected.SCOUT == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "Rubivirus";
			}
			
			m_unitNameText.color = m_virusColor;
			break;
		case QuestManager.RACE.PAR:
			if(CurUnitSelected.BASIC == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "Plasmodium";
			}
			else if(CurUnitSelected.TANK == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "T. Brucei";
			}
			else if(CurUnitSelected.SUPPORT == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "E. Histolytica";
			}
			else if(CurUnitSelected.SCOUT == m_curUnitPopupSelected)
			{
				m_unitNameText.text = "Trichomonas";
			}
			
			m_unitNameText.color = m_parasiteColor;
			break;
		}
	}
	
	
	/// <summary>
	/// Caches the attack label at order 15 on the "Popup" layer. _UpdateHexImage fills it in.
	/// </summary>
	private void _InitializeUnitAttackType()
	{
		if (null == m_unitSelectObj)
		{
			return;
		}
		
		m_unitAttackTextObj = m_unitSelectObj.transform.FindChild("Popups/AttackText");
		if (null != m_unitAttackTextObj)
		{
			m_unitAttackText = m_unitAttackTextObj.GetComponent<TextMesh>();
			m_unitAttackTextObj.renderer.sortingLayerName = "Popup";
			m_unitAttackTextObj.renderer.sortingOrder = 15;
		}
	}
	
	
	private void _ShowUnitAttackText()
	{
		if(null != m_unitAttackTextObj)
		{
			m_unitAttackTextObj.gameObject.SetActive(true);
		}
	}
	
	
	private void _HideUnitAttackText()
	{
		if(null != m_unitAttackTextObj)
		{
			m_unitAttackTextObj.gameObject.SetActive(false);
		}
	}
	
	
	private void _UpdateUnitAttackText( int attack )
	{
		if( null != m_unitAttackText )
		{
			m_unitAttackText.text = attack.ToString();
		}
	}
	
	
	/// <summary>
	/// Moves the tutorial's parent to the world point for the viewport coordinates in
	/// m_drawingTutPos, where (0,0) is the bottom-left of the camera view and (1,1) the top-right.
	/// Going through a Vector2 sets the parent's z to 0. The close button is then wired and the
	/// tutorial hidden.
	/// </summary>
	private void _InitializeDrawingTutObj()
	{
		if (null == m_unitSelectObj)
		{
			return;
		}
		
		m_drawingTutObj = m_unitSelectObj.transform.FindChild(DRAWING_TUT_PATH);
		if(null != m_drawingTutObj)
		{
			Vector2 pos = m_uiCamera.ViewportToWorldPoint( m_drawingTutPos );
			m_drawingTutObj.transform.parent.position = pos;
			
			// This must come after m_drawingTutObj is assigned, because the close-button
			// initializer returns at once when that field is null.
			_InitializeDrawingTutCloseButton();
			_HideDrawingTutObj();
		}
	}
	
	
	/// <summary>
	/// Shows the tutorial at most once. The flag is set only when the object exists, and nothing
	/// here clears it, so after it has been shown and closed, later calls do nothing.
	/// </summary>
	private void _ShowDrawingTutObj()
	{
		if(false == m_bHasShownTutorial)
		{
			if(null != m_drawingTutObj)
			{
				m_drawingTutObj.gameObject.SetActive(true);
				m_bHasShownTutorial = true;
			}
		}
	}
	
	
	private void _HideDrawingTutObj()
	{
		if(null != m_drawingTutObj)
		{
			m_drawingTutObj.gameObject.SetActive(false);
		}
	}
	
	
	/// <summary>
	/// Wires the tutorial's close button as a TapButton. Unlike the warning close button, its
	/// handlers do not check m_state.
	/// </summary>
	private void _InitializeDrawingTutCloseButton()
	{
		if (null == m_drawingTutObj)
		{
			return;
		}
		
		m_drawingTutCloseButtonObj = m_drawingTutObj.FindChild("CloseButton");
		if( null != m_drawingTutCloseButtonObj )
		{
			m_drawingTutCloseButton = m_drawingTutCloseButtonObj.gameObject.AddComponent<TapButton>();
			if( null != m_drawingTutCloseButton )
			{
				m_drawingTutCloseButton.Initialize();
				m_drawingTutCloseButton.SetStartDelegate( _OnDrawingTutCloseButtonTap );
				m_drawingTutCloseButton.SetEndDelegate( _OnDrawingTutCloseButtonTapEnd );
			}
		}
	}
	
	
	/// <summary>
	/// Gives press feedback only. This handler plays no click sound, while the other buttons in
	/// this class do.
	/// </summary>
	private void _OnDrawingTutCloseButtonTap()
	{
		if(null == m_drawingTutCloseButton)
		{
			return;
		}
		
		m_drawingTutCloseButton.OnPress();
	}
	
	
	private void _OnDrawingTutCloseButtonTapEnd()
	{
		_HideDrawingTutObj();
	}
	
	
	/// <summary>
	/// Caches the warning popup and wires its close button. It also caches the colour bar renderer
	/// and fixes the text and title labels at order 15 on the "Popup" layer. The colour bar lookup
	/// is used without a null check, so that child must exist. The body text is set here once, to
	/// WARNING_TEXT.
	/// </summary>
	private void _InitializeWarningPopup()
	{
		if (null == m_unitSelectObj)
		{
			return;
		}
		
		m_warningPopup = m_unitSelectObj.transform.FindChild(WARNING_POPUP);
		if(null != m_warningPopup)
		{
			m_warningCloseButtonObj = m_warningPopup.FindChild("CloseButton");
			if( null != m_warningCloseButtonObj )
			{
				m_warningClosebutton = m_warningCloseButtonObj.gameObject.AddComponent<TapButton>();
				if( null != m_warningClosebutton )
				{
					m_warningClosebutton.Initialize();
					m_warningClosebutton.SetStartDelegate( _OnWarningCloseButtonTap );
					m_warningClosebutton.SetEndDelegate( _OnWarningCloseButtonTapEnd );
				}
			}
			
			m_warningColorBarRenderer = m_warningPopup.FindChild("BG/Petri_bar_changecolorpls").GetComponent<SpriteRenderer>();
			
			Transform warningTextTrans = m_warningPopup.FindChild("Text");
			if (null != warningTextTrans)
			{
				warningTextTrans.renderer.sortingLayerName = "Popup";
				warningTextTrans.renderer.sortingOrder = 15;
				warningTextTrans.GetComponent<TextMesh>().text = WARNING_TEXT;
			}
			
			Transform warningTitleTrans = m_warningPopup.FindChild("Title");
			if (null != warningTitleTrans)
			{
				warningTitleTrans.renderer.sortingLayerName = "Popup";
				warningTitleTrans.renderer.sortingOrder = 15;
			}
		}
	}
	
	
	/// <summary>
	/// Tints the warning colour bar with the current race's colour. A race outside the four cases
	/// leaves the previous tint.
	/// </summary>
	private void _UpdateWarningPopup()
	{
		switch(_GetCurRace())
		{
		case QuestManager.RACE.WBC:
			if(null != m_warningColorBarRenderer)
			{
				m_warningColorBarRenderer.color = m_wbcColor;
			}
			break;
		case QuestManager.RACE.BAC:
			if(null != m_warningColorBarRenderer)
			{
				m_warningColorBarRenderer.color = m_bacteriaColor;
			}
			break;
		case QuestManager.RACE.VIR:
			if(null != m_warningColorBarRenderer)
			{
				m_warningColorBarRenderer.color = m_virusColor;
			}
			break;
		case QuestManager.RACE.PAR:
			if(null != m_warningColorBarRenderer)
			{
				m_warningColorBarRenderer.color = m_parasiteColor;
			}
			break;
		}
	}
	
	
	/// <summary>
	/// The colour is refreshed before the popup is activated. m_state becomes POPUP even when the
	/// popup object is missing. That blocks the scout confirm tap, which needs ACTIVE, and enables
	/// the warning close tap.
	/// </summary>
	private void _ShowWarningPopup()
	{
		if(null != m_warningPopup)
		{
			_UpdateWarningPopup();
			m_warningPopup.gameObject.SetActive(true);
		}
		
		m_state = State.POPUP;
	}
	
	
	/// <summary>
	/// Always sets ACTIVE, whatever m_state was before the popup opened.
	/// </summary>
	private void _HideWarningPopup()
	{
		if(null != m_warningPopup)
		{
			m_warningPopup.gameObject.SetActive(false);
		}
		
		m_state = State.ACTIVE;
	}
	
	
	/// <summary>
	/// Responds only while the warning popup holds m_state at POPUP. The release handler then hides
	/// the popup and returns the screen to ACTIVE.
	/// </summary>
	private void _OnWarningCloseButtonTap()
	{
		if(null == m_warningClosebutton || State.POPUP != m_state )
		{
			return;
		}
		
		_PlayButtonClickSound();
		
		m_warningClosebutton.OnPress();
	}
	
	
	private void _OnWarningCloseButtonTapEnd()
	{
		_HideWarningPopup();
	}
	
	
	/// <summary>
	/// Caches the normal popup, its close button, its colour bar renderer and its race image
	/// renderer. The two renderer lookups are used without null checks, so both children must exist
	/// under the popup.
	/// </summary>
	private void _InitializeNormalPopup()
	{
		if (null == m_unitSelectObj)
		{
			return;
		}
		
		m_normalPopup = m_unitSelectObj.transform.FindChild(NORMAL_POPUP_PATH);
		if(null != m_normalPopup)
		{
			m_normalCloseButtonObj = m_normalPopup.FindChild("CloseButton");
			if( null != m_normalCloseButtonObj )
			{
				m_normalClosebutton = m_normalCloseButtonObj.gameObject.AddComponent<TapButton>();
				if( null != m_normalClosebutton )
				{
					m_normalClosebutton.Initialize();
					m_normalClosebutton.SetStartDelegate( _OnNormalCloseButtonTap );
					m_normalClosebutton.SetEndDelegate( _OnNormalCloseButtonTapEnd );
				}
			}
			
			m_normalColorBarRenderer = m_normalPopup.FindChild("BG/Petri_bar_changecolorpls").GetComponent<SpriteRenderer>();
			
			m_normalRaceImage = m_normalPopup.FindChild("RaceImage").GetComponent<SpriteRenderer>();
		}
	}
}
