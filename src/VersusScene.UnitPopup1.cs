/*
 * Builds and refreshes the first of two unit-description popups on the versus screen, where each
 * side picks a race and then a unit type. _InitializePopup loads one prefab, makes two copies, and
 * places them on the left and right of the UI camera's view. It then caches the first copy's child
 * transforms, renderers and text meshes through the _Initialize...1 methods. Later,
 * _UpdatePopup1Elements reads the shared selection state, m_curRace1Selected and
 * m_curPlayer1UnitSelected, and rewrites those cached elements: unit image, HP, type, name, cost,
 * attack, top bar colour and effect icon. The initializers must run before any update, because the
 * updates work on the cached fields and most of them do nothing while those fields are null.
 */
using UnityEngine;

public partial class VersusScene : Scene
{
	//################################
	//################################
	//	SHOW-HIDE POPUP WINDOW
	//################################
	//################################
	void _InitializePopup()
	{
		// Without the versus screen there is no parent for the popups, so no popup is created.
		if (m_versusScreenObj == null)
		{
			return;
		}
		
		// Both popups come from this single prefab; if it fails to load, nothing else in this
		// method runs.
		GameObject popupPrefab = Resources.Load(POPUP_PREFAB_PATH) as GameObject;
		
		if (popupPrefab != null)
		{
			// Two separate instances let each player's popup be shown, hidden and filled on its
			// own.
			m_popup1Obj = Instantiate(popupPrefab) as GameObject;
			m_popup2Obj = Instantiate(popupPrefab) as GameObject;
			
			if (m_popup1Obj != null && m_popup2Obj != null)
			{
				// Viewport x values of 0.225 and 0.775 sit symmetrically about the centre (0.5 ±
				// 0.275), so the first popup is on the left and the second on the right, both
				// vertically centred. The world position is set before parenting, and Unity's
				// parent setter keeps the world position, so each popup stays where it was placed.
				Vector2 pos = m_uiCamera.ViewportToWorldPoint(new Vector2(0.225f, 0.5f));
				m_popup1Obj.transform.position = pos;
				m_popup1Obj.transform.parent = m_versusScreenObj.transform;
				// Scale is applied after parenting, so m_popupScale is relative to the versus
				// screen object rather than to world space.
				m_popup1Obj.transform.localScale = m_popupScale;
				
				pos = m_uiCamera.ViewportToWorldPoint(new Vector2(0.775f, 0.5f));
				m_popup2Obj.transform.position = pos;
				m_popup2Obj.transform.parent = m_versusScreenObj.transform;
				m_popup2Obj.transform.localScale = m_popupScale;
				
				// The per-popup initializers look up children of m_popup1Obj and m_popup2Obj, so
				// they must run after instantiation and placement.
				_InitializePopup1();
				_InitializePopup2();
				
				//-- default
				_HidePopup1();
				// Once the first popup is hidden, the first player's race buttons are shown; the
				// second side below does the same, so both sides start at race selection with no
				// popup open.
				_ShowPlayer1RaceButtons();
				
				_HidePopup2();
				_ShowPlayer2RaceButtons();
			}
		}
	}
	
	/// <summary>
	/// Show and hide check activeSelf first, so repeated calls skip SetActive; before
	/// _InitializePopup has created the popup, they do nothing.
	/// </summary>
	void _ShowPopup1()
	{
		if (m_popup1Obj != null && !m_popup1Obj.activeSelf)
		{
			m_popup1Obj.SetActive(true);
		}
	}
	
	void _HidePopup1()
	{
		if (m_popup1Obj != null && m_popup1Obj.activeSelf)
		{
			m_popup1Obj.SetActive(false);
		}
	}
	
	/// <summary>
	/// Same guards as the first popup's pair, applied to the second instance.
	/// </summary>
	void _ShowPopup2()
	{
		if (m_popup2Obj != null && !m_popup2Obj.activeSelf)
		{
			m_popup2Obj.SetActive(true);
		}
	}
	
	void _HidePopup2()
	{
		if (m_popup2Obj != null && m_popup2Obj.activeSelf)
		{
			m_popup2Obj.SetActive(false);
		}
	}
	
	//################################
	//################################
	//	1ST POPUP
	//################################
	//################################
	void _InitializePopup1()
	{
		//-- button
		_InitializeClose1Button();
		
		//-- unit (full-bodied)
		_InitializeUnitImage1();
		
		//-- text
		_InitializeUnitTypePopupText1();
		// These text initializers find their children by fixed paths under m_popup1Obj and return
		// early when it is null, so an uninitialized popup leaves their fields unset.
		_InitializeUnitNamePopupText1();
		_InitializeUnitCostPopupText1();
		_InitializeUnitAttackPopupText1();
		_InitializeUnitInfoPopupText1();
		
		//-- topbar
		_InitializePopup1TopBar();
		
		//-- effect image
		_InitializeEffectImage1();
	}
	
	/// <summary>
	/// The unit image must be refreshed before the HP text, because _UpdateUnitImageHP1 writes only
	/// into cell objects that are active, and _UpdateUnitImage is what activates the cell for the
	/// current selection.
	/// </summary>
	void _UpdatePopup1Elements()
	{
		//-- unit (full-bodied)
		_UpdateUnitImage();
		
		//-- hp (text)
		_UpdateUnitImageHP1();
		
		//-- type
		_UpdateUnitTypePopupText1();
		
		//-- name
		_UpdateUnitNamePopupText1();
		
		//-- cost
		_UpdateUnitCostPopupText1();
		
		//-- attack
		_UpdateUnitAttackPopupText1();
		
		//-- info
		_UpdateUnitInfoPopupText1();
		
		//-- topbar
		_UpdatePopup1TopBar();
		
		//-- effect image
		_UpdateEffectImage1();
	}
	
	//############################
	//	POP-UP TOPBAR
	//############################
	void _InitializePopup1TopBar()
	{
		if (m_popup1Obj == null)
		{
			return;
		}
		
		// The top bar is found by its fixed path under the popup's "BG" child; only its
		// SpriteRenderer is kept, since the update only recolours it.
		m_popup1TopBarObj = m_popup1Obj.transform.FindChild("BG/Petri_bar_changecolorpls");
		
		if (m_popup1TopBarObj != null)
		{
			m_popup1TopBarRenderer = m_popup1TopBarObj.GetComponent<SpriteRenderer>();
		}
	}
	
	void _UpdatePopup1TopBar()
	{
		// The bar colour follows the first player's race, with WBC, BACTERIA, VIRUS and PARASITE
		// each mapped to its own colour field; any other value leaves the colour unchanged.
		switch (m_curRace1Selected)
		{
			case CurRaceSelected.WBC:
				if (m_popup1TopBarRenderer != null)
				{
					m_popup1TopBarRenderer.color = m_wbcColor;
				}
				break;
				
			case CurRaceSelected.BACTERIA:
				if (m_popup1TopBarRenderer != null)
				{
					m_popup1TopBarRenderer.color = m_bacteriaColor;
				}
				break;
				
			case CurRaceSelected.VIRUS:
				if (m_popup1TopBarRenderer != null)
				{
					m_popup1TopBarRenderer.color = m_virusColor;
				}
				break;
				
			case CurRaceSelected.PARASITE:
				if (m_popup1TopBarRenderer != null)
				{
					m_popup1TopBarRenderer.color = m_parasiteColor;
				}
				break;
		}
	}
	
	//############################
	//	EFFECT IMAGE (right panel)
	//############################
	void _InitializeEffectImage1()
	{
		// Returning here also skips loading the six effect sprites that _UpdateEffectImage1 later
		// assigns.
		if (m_popup1Obj == null)
		{
			return;
		}
		
		//-- load icons
		m_wbcScoutImage = Resources.Load<Sprite>(WBC_SCOUT_IMAGE);
		m_bacScoutImage = Resources.Load<Sprite>(BAC_SCOUT_IMAGE);
		m_virScoutImage = Resources.Load<Sprite>(VIR_SCOUT_IMAGE);
		m_parScoutImage = Resources.Load<Sprite>(PAR_SCOUT_IMAGE);
		m_areaEffectImage = Resources.Load<Sprite>(AREA_EFFECT_IMAGE);
		m_unitEffectImage = Resources.Load<Sprite>(UNIT_EFFECT_IMAGE);
		
		// This child's renderer is the one whose sprite is swapped on each update.
		m_effectImage1Obj = m_popup1Obj.transform.FindChild("right/EffectImage");
		
		if (m_effectImage1Obj != null)
		{
			m_effectImage1Renderer = m_effectImage1Obj.GetComponent<SpriteRenderer>();
		}
	}
	
	void _UpdateEffectImage1()
	{
		if (m_effectImage1Renderer == null)
		{
			return;
		}
		
		// A scout gets its race's own scout icon. A support unit gets the area-effect icon for WBC
		// and BACTERIA and the unit-effect icon for VIRUS and PARASITE. Any other unit type, such
		// as BASIC or TANK, gets the unit-effect icon. For example, a Virus support shows
		// m_unitEffectImage, while a Bacteria support shows m_areaEffectImage.
		if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.SCOUT)
		{
			switch (m_curRace1Selected)
			{
				case CurRaceSelected.WBC:
					m_effectImage1Renderer.sprite = m_wbcScoutImage;
					break;
				case CurRaceSelected.BACTERIA:
					m_effectImage1Renderer.sprite = m_bacScoutImage;
					break;
				case CurRaceSelected.VIRUS:
					m_effectImage1Renderer.sprite = m_virScoutImage;
					break;
				case CurRaceSelected.PARASITE:
					m_effectImage1Renderer.sprite = m_parScoutImage;
					break;
			}
		}
		else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.SUPPORT)
		{
			switch (m_curRace1Selected)
			{
				case CurRaceSelected.WBC:
				case CurRaceSelected.BACTERIA:
					m_effectImage1Renderer.sprite = m_areaEffectImage;
					break;
					
				case CurRaceSelected.VIRUS:
				case CurRaceSelected.PARASITE:
					m_effectImage1Renderer.sprite = m_unitEffectImage;
					break;
			}
		}
		else
		{
			m_effectImage1Renderer.sprite = m_unitEffectImage;
		}
	}
	
	//############################
	//	UNIT FULL-BODIED IMAGE
	//############################
	void _InitializeUnitImage1()
	{
		if (m_popup1Obj == null)
		{
			return;
		}
		
		// The unit pictures live under "iconHolder". Field m_cell3Obj is bound to the child
		// "cell3a", while m_cell3bObj is bound to "cell3b".
		Transform iconParentTransform = m_popup1Obj.transform.FindChild("iconHolder");
		
		if (iconParentTransform != null)
		{
			m_cell1Obj = iconParentTransform.FindChild("cell1");
			m_cell2Obj = iconParentTransform.FindChild("cell2");
			m_cell3Obj = iconParentTransform.FindChild("cell3a");
			m_cell3bObj = iconParentTransform.FindChild("cell3b");
			m_cell4Obj = iconParentTransform.FindChild("cell4");
		
			// The text arrays are filled only when all five cell objects were found;
			// _HideAllUnitImage below runs either way.
			if (m_cell1Obj != null && m_cell2Obj != null && m_cell3Obj != null && m_cell3bObj != null && m_cell4Obj != null)
			{
				//-- cell1
				m_cell1ObjText = new TextMesh[m_cell1Obj.childCount];
				// Children are looked up by the names "0", "1", ... up to childCount - 1, so slot
				// i holds the TextMesh of the child named i, and a slot whose child is missing
				// stays null. Each found child goes on the "Popup" sorting layer at order 7, like
				// the popup's other text. The same pattern repeats for cell2, cell3a, cell3b and
				// cell4.
				for (int i=0; i<m_cell1Obj.childCount; i++)
				{
					Transform c = m_cell1Obj.FindChild(i.ToString());
					if (c != null) 
					{
						m_cell1ObjText[i] = c.GetComponent<TextMesh>();
					
						c.renderer.sortingLayerName = "Popup";
						c.renderer.sortingOrder = 7;
					}
				}
				
				//-- cell2
				m_cell2ObjText = new TextMesh[m_cell2Obj.childCount];
				for (int i=0; i<m_cell2Obj.childCount; i++)
				{
					Transform c = m_cell2Obj.FindChild(i.ToString());
					if (c != null)
					{
						m_cell2ObjText[i] = c.GetComponent<TextMesh>();
					
						c.renderer.sortingLayerName = "Popup";
						c.renderer.sortingOrder = 7;
					}
				}
			
				//-- cell3
				m_cell3ObjText = new TextMesh[m_cell3Obj.childCount];
				for (int i=0; i<m_cell3Obj.childCount; i++)
				{
					Transform c = m_cell3Obj.FindChild(i.ToString());
					if (c != null)
					{
						m_cell3ObjText[i] = c.GetComponent<TextMesh>();
					
						c.renderer.sortingLayerName = "Popup";
						c.renderer.sortingOrder = 7;
					}
				}
			
				//-- cell3b
				m_cell3bObjText = new TextMesh[m_cell3bObj.childCount];
				for (int i=0; i<m_cell3bObj.childCount; i++)
				{
					Transform c = m_cell3bObj.FindChild(i.ToString());
					if (c != null)
					{
						m_cell3bObjText[i] = c.GetComponent<TextMesh>();
		
						c.renderer.sortingLayerName = "Popup";
						c.renderer.sortingOrder = 7;
					}
				}
		
				//-- cell4
				m_cell4ObjText = new TextMesh[m_cell4Obj.childCount];
				for (int i=0; i<m_cell4Obj.childCount; i++)
				{
					Transform c = m_cell4Obj.FindChild(i.ToString());
					if (c != null)
					{	
						m_cell4ObjText[i] = c.GetComponent<TextMesh>();

						c.renderer.sortingLayerName = "Popup";
						c.renderer.sortingOrder = 7;
					}
				}
			}
			
			// All unit images start hidden; _UpdateUnitImage later turns on at most one.
			_HideAllUnitImage();
		}
	}
	
	void _HideAllUnitImage()
	{
		// Each cell is hidden under its own null check, so a missing cell does not stop the others
		// from being hidden.
		if (m_cell1Obj != null)
		{
			m_cell1Obj.gameObject.SetActive(false);
		}
	
		if (m_cell2Obj != null)
		{
			m_cell2Obj.gameObject.SetActive(false);
		}
	
		if (m_cell3Obj != null)
		{
			m_cell3Obj.gameObject.SetActive(false);
		}
	
		if (m_cell3bObj != null)
		{
			m_cell3bObj.gameObject.SetActive(false);
		}
	
		if (m_cell4Obj != null)
		{
			m_cell4Obj.gameObject.SetActive(false);
		}
	}
	
	void _UpdateUnitImage()
	{
		// Hiding everything first ensures that at most one cell is visible after the selection
		// changes.
		_HideAllUnitImage();
		
		// Take the first player's image index for the selected unit type; an index outside 1 to 5,
		// including the default 0, leaves every cell hidden.
		int index = 0;
		switch (m_curPlayer1UnitSelected)
		{
			case CurPlayerUnitSelected.BASIC:
				index = m_player1BasicIndex;
				break;
				
			case CurPlayerUnitSelected.TANK:
				index = m_player1TankIndex;
				break;
				
			case CurPlayerUnitSelected.SUPPORT:
				index = m_player1SupportIndex;
				break;
				
			case CurPlayerUnitSelected.SCOUT:
				index = m_player1ScoutIndex;
				break;
		}
		
		// The mapping does not follow name order: index 3 shows m_cell3bObj ("cell3b") and index 5
		// shows m_cell3Obj ("cell3a"). For example, with TANK selected and m_player1TankIndex
		// equal to 5, the "cell3a" object becomes visible.
		switch (index)
		{
			case 1:
				if (m_cell1Obj != null)
				{
					m_cell1Obj.gameObject.SetActive(true);
				}
				break;
				
			case 2:
				if (m_cell2Obj != null)
				{
					m_cell2Obj.gameObject.SetActive(true);
				}
				break;
				
			case 3:
				if (m_cell3bObj != null)
				{
					m_cell3bObj.gameObject.SetActive(true);
				}
				break;
				
			case 4:
				if (m_cell4Obj != null)
				{
					m_cell4Obj.gameObject.SetActive(true);
				}
				break;
				
			case 5:
				if (m_cell3Obj != null)
				{
					m_cell3Obj.gameObject.SetActive(true);
				}
				break;
		}
	}
	
	void _UpdateUnitImageHP1()
	{
		// HP, cost and attack all use indices 0 to 15. The race picks a block of four (WBC 0,
		// BACTERIA 4, VIRUS 8, PARASITE 12), and the unit type picks the slot inside it (BASIC +0,
		// TANK +1, SUPPORT +2, SCOUT +3). For example, a Virus tank reads HP[8 + 1] = HP[9]. If no
		// case matches, 0 is shown.
		int value = 0;
		switch (m_curPlayer1UnitSelected)
		{
			case CurPlayerUnitSelected.BASIC:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.HP[0];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.HP[4];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.HP[8];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.HP[12];
				}
				break;
				
			case CurPlayerUnitSelected.TANK:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.HP[1];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.HP[5];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.HP[9];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.HP[13];
				}
				break;
				
			case CurPlayerUnitSelected.SUPPORT:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.HP[2];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.HP[6];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.HP[10];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.HP[14];
				}
				break;
				
			case CurPlayerUnitSelected.SCOUT:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.HP[3];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.HP[7];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.HP[11];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.HP[15];
				}
				break;
		}
		
		// The same string goes to every TextMesh of the visible cell, so all numbers drawn on that
		// unit image match.
		string hpText = value.ToString();
		
		// Visibility is checked per cell with activeSelf, so hidden cells keep whatever text they
		// had before.
		if (m_cell1Obj.gameObject.activeSelf)
		{
			foreach (TextMesh t in m_cell1ObjText)
			{
				t.text = hpText;
			}
		}
		
		if (m_cell2Obj.gameObject.activeSelf)
		{
			foreach (TextMesh t in m_cell2ObjText)
			{
				t.text = hpText;
			}
		}
		
		if (m_cell3Obj.gameObject.activeSelf)
		{
			foreach (TextMesh t in m_cell3ObjText)
			{
				t.text = hpText;
			}
		}
		
		if (m_cell3bObj.gameObject.activeSelf)
		{
			foreach (TextMesh t in m_cell3bObjText)
			{
				t.text = hpText;
			}
		}
		
		if (m_cell4Obj.gameObject.activeSelf)
		{
			foreach (TextMesh t in m_cell4ObjText)
			{
				t.text = hpText;
			}
		}
	}
	
	//############################
	//	UI TEXT (top of popup--right)
	//############################
	void _InitializeUnitTypePopupText1()
	{
		if (m_popup1Obj == null)
		{
			return;
		}
		
		// The type label sits at "topText/type"; it is put on the "Popup" sorting layer at order 7
		// before its TextMesh is cached.
		m_unitTypePopupTextObj1 = m_popup1Obj.transform.FindChild("topText/type");
			
		if (m_unitTypePopupTextObj1 != null)
		{
			m_unitTypePopupTextObj1.renderer.sortingLayerName = "Popup";
			m_unitTypePopupTextObj1.renderer.sortingOrder = 7;
			
			m_unitTypePopupText1 = m_unitTypePopupTextObj1.GetComponent<TextMesh>();
		}
	}
	
	void _UpdateUnitTypePopupText1()
	{
		if (m_unitTypePopupText1 == null)
		{
			return;
		}
		
		// SUPPORT is shown as "Special Unit", while the other labels follow the type name; if no
		// case matches, the previous text stays.
		switch (m_curPlayer1UnitSelected)
		{
			case CurPlayerUnitSelected.BASIC:
				m_unitTypePopupText1.text = "Basic Unit";
				break;
				
			case CurPlayerUnitSelected.TANK:
				m_unitTypePopupText1.text = "Tank Unit";
				break;
				
			case CurPlayerUnitSelected.SUPPORT:
				m_unitTypePopupText1.text = "Special Unit";
				break;
				
			case CurPlayerUnitSelected.SCOUT:
				m_unitTypePopupText1.text = "Scout Unit";
				break;
		}
	}
	
	void _InitializeUnitNamePopupText1()
	{
		if (m_popup1Obj == null)
		{
			return;
		}
		
		m_unitNamePopupTextObj1 = m_popup1Obj.transform.FindChild("topText/name");
			
		if (m_unitNamePopupTextObj1 != null)
		{
			m_unitNamePopupTextObj1.renderer.sortingLayerName = "Popup";
			m_unitNamePopupTextObj1.renderer.sortingOrder = 7;
			
			m_unitNamePopupText1 = m_unitNamePopupTextObj1.GetComponent<TextMesh>();
		}
	}
	
	void _UpdateUnitNamePopupText1()
	{
		if (m_unitNamePopupText1 == null)
		{
			return;
		}
		
		// The name depends on both race and unit type, with one name for each of the sixteen race
		// and type pairs; for example, BACTERIA with TANK gives "Legionella". A pair not listed
		// leaves the earlier name on the label.
		switch (m_curRace1Selected)
		{
			case CurRaceSelected.WBC:
				if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.BASIC)
				{
					m_unitNamePopupText1.text = "T-Cell";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.TANK)
				{
					m_unitNamePopupText1.text = "Macrophage";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.SUPPORT)
				{
					m_unitNamePopupText1.text = "Neutrophil";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.SCOUT)
				{
					m_unitNamePopupText1.text = "B-Cell";
				}
				break;
				
			case CurRaceSelected.BACTERIA:
				if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.BASIC)
				{
					m_unitNamePopupText1.text = "Listeria";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.TANK)
				{
					m_unitNamePopupText1.text = "Legionella";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.SUPPORT)
				{
					m_unitNamePopupText1.text = "S. Aureus";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.SCOUT)
				{
					m_unitNamePopupText1.text = "S. Pyogenes";
				}
				break;
				
			case CurRaceSelected.VIRUS:
				if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.BASIC)
				{
					m_unitNamePopupText1.text = "Parvovirus";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.TANK)
				{
					m_unitNamePopupText1.text = "Rotavirus";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.SUPPORT)
				{
					m_unitNamePopupText1.text = "Polio";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.SCOUT)
				{
					m_unitNamePopupText1.text = "Rubivirus";
				}
				break;
				
			case CurRaceSelected.PARASITE:
				if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.BASIC)
				{
					m_unitNamePopupText1.text = "Plasmodium";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.TANK)
				{
					m_unitNamePopupText1.text = "T. Brucei";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.SUPPORT)
				{
					m_unitNamePopupText1.text = "E. Histolytica";
				}
				else if (m_curPlayer1UnitSelected == CurPlayerUnitSelected.SCOUT)
				{
					m_unitNamePopupText1.text = "Trichomonas";
				}
				break;
		}
	}
	
	void _InitializeUnitCostPopupText1()
	{
		if (m_popup1Obj == null)
		{
			return;
		}
		
		m_unitCostPopupTextObj1 = m_popup1Obj.transform.FindChild("topText/cost");
			
		if (m_unitCostPopupTextObj1 != null)
		{
			m_unitCostPopupTextObj1.renderer.sortingLayerName = "Popup";
			m_unitCostPopupTextObj1.renderer.sortingOrder = 7;
			
			m_unitCostPopupText1 = m_unitCostPopupTextObj1.GetComponent<TextMesh>();
		}
		
		// The "costLabel" beside the value gets the same sorting setting but is not cached, since
		// nothing in this file changes its text.
		Transform costLabel = m_popup1Obj.transform.FindChild("topText/costLabel");
		if (costLabel != null)
		{
			costLabel.renderer.sortingLayerName = "Popup";
			costLabel.renderer.sortingOrder = 7;
		}
	}
	
	void _UpdateUnitCostPopupText1()
	{
		if (m_unitCostPopupText1 == null)
		{
			return;
		}
		
		// Cost reads the Weight array with the same race-block plus type-offset index as HP. For
		// example, a Bacteria scout reads Weight[4 + 3] = Weight[7], and a value of 25 would show
		// as "25 ATP".
		int value = 0;
		switch (m_curPlayer1UnitSelected)
		{
			case CurPlayerUnitSelected.BASIC:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.Weight[0];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.Weight[4];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.Weight[8];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.Weight[12];
				}
				break;
				
			case CurPlayerUnitSelected.TANK:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.Weight[1];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.Weight[5];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.Weight[9];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.Weight[13];
				}
				break;
				
			case CurPlayerUnitSelected.SUPPORT:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.Weight[2];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.Weight[6];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.Weight[10];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.Weight[14];
				}
				break;
				
			case CurPlayerUnitSelected.SCOUT:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.Weight[3];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.Weight[7];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.Weight[11];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.Weight[15];
				}
				break;
		}
		
		m_unitCostPopupText1.text = value.ToString() + " ATP";
	}
	
	void _InitializeUnitAttackPopupText1()
	{
		if (m_popup1Obj == null)
		{
			return;
		}
		
		// Unlike the type, name and cost texts under "topText", the attack value sits in the
		// "left" panel.
		m_unitAttackPopupTextObj1 = m_popup1Obj.transform.FindChild("left/attack");
			
		if (m_unitAttackPopupTextObj1 != null)
		{
			m_unitAttackPopupTextObj1.renderer.sortingLayerName = "Popup";
			m_unitAttackPopupTextObj1.renderer.sortingOrder = 7;
			
			m_unitAttackPopupText1 = m_unitAttackPopupTextObj1.GetComponent<TextMesh>();
		}
	}
	
	void _UpdateUnitAttackPopupText1()
	{
		if (m_unitAttackPopupText1 == null)
		{
			return;
		}
		
		// Attacks uses the same index layout; a Parasite support, for example, reads Attacks[12 +
		// 2] = Attacks[14], shown as a bare number with no suffix.
		int value = 0;
		switch (m_curPlayer1UnitSelected)
		{
			case CurPlayerUnitSelected.BASIC:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.Attacks[0];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.Attacks[4];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.Attacks[8];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.Attacks[12];
				}
				break;
				
			case CurPlayerUnitSelected.TANK:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.Attacks[1];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.Attacks[5];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.Attacks[9];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.Attacks[13];
				}
				break;
				
			case CurPlayerUnitSelected.SUPPORT:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.Attacks[2];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.Attacks[6];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.Attacks[10];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.Attacks[14];
				}
				break;
				
			case CurPlayerUnitSelected.SCOUT:
				if (m_curRace1Selected == CurRaceSelected.WBC)
				{
					value = m_unitParam.Attacks[3];
				}
				else if (m_curRace1Selected == CurRaceSelected.BACTERIA)
				{
					value = m_unitParam.Attacks[7];
				}
				else if (m_curRace1Selected == CurRaceSelected.VIRUS)
				{
					value = m_unitParam.Attacks[11];
				}
				else if (m_curRace1Selected == CurRaceSelected.PARASITE)
				{
					value = m_unitParam.Attacks[15];
				}
				break;
		}
		
		m_unitAttackPopupText1.text = value.ToString();
	}
	
	void _InitializeUnitInfoPopupText1()
	{
		if (m_popup1Obj == null)
		{
			return;
		}
		
		// The info text lives in the "right" panel beside the effect image, and its TextMesh is
		// cached in m_uniInfoPopupText1.
		m_unitInfoPopupTextObj1 = m_popup1Obj.transform.FindChild("right/info");
			
		if (m_unitInfoPopupTextObj1 != null)
		{
			m_unitInfoPopupTextObj1.renderer.sortingLayerName = "Popup";
			m_unitInfoPopupTextObj1.renderer.sortingOrder = 7;
			
			m_uniInfoPopupText1 = m_unitInfoPopupTextObj1.GetComponent<TextMesh>();
		}
	}
}
