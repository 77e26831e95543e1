/*
 * Builds and drives an information popup for one unit. The popup is instantiated from a prefab
 * under Resources and filled in from the unit's role and its owner's race. Initialize creates the
 * UnitParam stat table and the popup, caches handles to its children, and leaves it hidden.
 * ShowPopup turns a UnitManager.UNIT_TYPE and a player number into a role and a race, rewrites the
 * bar colour, effect sprite, icon, HP, name, type, attack and info text, then shows the popup. The
 * owner must call _Update each frame so the close button gets its ticks; that button's end
 * delegate hides the popup again.
 */
using UnityEngine;

public class UnitPopupManager : MonoBehaviour {
	/*===================================
		ENUM
	===================================*/
	private enum State {
		NONE,
		START,
		READY,
		INACTIVE,
	};

	/*===================================
		ENUM
	===================================*/
	private enum UnitType {
		NONE,
		BASIC,
		TANK,
		SPECIAL,
		SCOUT,
	};
	
	/*===================================
		CONSTANTS
	===================================*/
	private const string POPUP_PREFAB_PATH = "Graphics/Menu/Info/offGameInfo";
	/// <summary>
	/// One scout effect sprite per race, chosen in _UpdateEffectImage when the role is SCOUT.
	/// </summary>
	private const string WBC_SCOUT_IMAGE = "Graphics/Menu/Info/scout_wbc";
	private const string BAC_SCOUT_IMAGE = "Graphics/Menu/Info/scout_bacteria";
	private const string VIR_SCOUT_IMAGE = "Graphics/Menu/Info/scout_virus";
	private const string PAR_SCOUT_IMAGE = "Graphics/Menu/Info/scout_parasite";
	private const string AREA_EFFECT_IMAGE = "Graphics/Menu/Info/area_effect";
	private const string UNIT_EFFECT_IMAGE = "Graphics/Menu/Info/unit_effect";
	
	/// <summary>
	/// Line breaks are written into the strings because TextMesh does not wrap text on its own.
	/// </summary>
	private const string PAR_BASIC_INFO_TEXT = "Gains +1 attack per turn\n(maximum of 4 attack\npoints)";
	private const string PAR_TANK_INFO_TEXT = "Gains +1 HP per turn\n(maximum of 4 HP)";
	
	private const string WBC_SPECIAL_INFO_TEXT = "Adds +1 attack aura to\nsurrounding units";
	private const string BAC_SPECIAL_INFO_TEXT = "Adds +1 HP aura to\nsurrounding units as\nlife support";
	private const string VIR_SPECIAL_INFO_TEXT = "Gains +1 HP per turn\n(maximum of 4 HP)";
	private const string PAR_SPECIAL_INFO_TEXT = "Gains +1 HP and + 1 Attack\nper turn (maximum of\n4 HP and 4 attack)";
	
	private const string WBC_SCOUT_INFO_TEXT = "Reveals an area of 7 tiles\nin the map";
	private const string BAC_SCOUT_INFO_TEXT = "Reveals and deals 1\ndamage to an area of 4\ntiles";
	private const string VIR_SCOUT_INFO_TEXT = "Reveals and deals 2\ndamage to an area of 2\ntiles";
	private const string PAR_SCOUT_INFO_TEXT = "Reveals and instantly\ndestroys any unit on 1\ntile";
	
	/*===================================
		VARIABLES
	===================================*/
	private State m_state;
	/// <summary>
	/// Role picked by the last ShowPopup; kept as is when the unit type matches none of the cases
	/// in _SetUnitType.
	/// </summary>
	private UnitType m_curUnitType;
	
	/// <summary>
	/// Instantiated popup root. Every _Initialize* helper returns early while it is null, so it
	/// also marks whether initialization ran.
	/// </summary>
	private GameObject m_popupObj;
	
	// top bar
	private Transform m_popupTopBarObj;
	private SpriteRenderer m_popupTopBarRenderer;
	
	// effect image
	private Sprite m_wbcScoutImage;
	private Sprite m_bacScoutImage;
	private Sprite m_virScoutImage;
	private Sprite m_parScoutImage;
	private Sprite m_areaEffectImage;
	private Sprite m_unitEffectImage;
	
	private Transform m_effectImageObj;
	private SpriteRenderer m_effectImageRenderer;
	
	// unit image
	private Transform m_cell1Obj;
	private Transform m_cell2Obj;
	private Transform m_cell3Obj;
	private Transform m_cell3bObj;
	private Transform m_cell4Obj;
	
	/// <summary>
	/// TextMesh per numbered child of each icon, all receiving the same HP value; slots stay null
	/// when a child named by its index is absent.
	/// </summary>
	private TextMesh[] m_cell1ObjText;
	private TextMesh[] m_cell2ObjText;
	private TextMesh[] m_cell3ObjText;
	private TextMesh[] m_cell3bObjText;
	private TextMesh[] m_cell4ObjText;
	
	/// <summary>
	/// Tile counts from UnitManager for the four roles of the current race, refreshed on every
	/// ShowPopup and used to pick the icon.
	/// </summary>
	private int m_player1TankIndex;
	private int m_player1BasicIndex;
	private int m_player1SupportIndex;
	private int m_player1ScoutIndex;
	
	// unit info
	private Transform m_unitInfoPopupTextObj;
	private TextMesh m_uniInfoPopupText;
	
	private Transform m_unitNamePopupTextObj;
	private TextMesh m_unitNamePopupText;
	
	private Transform m_unitAttackPopupTextObj;
	private TextMesh m_unitAttackPopupText;
	
	private Transform m_unitTypePopupTextObj;
	private TextMesh m_unitTypePopupText;
	
	// close button
	private Transform m_closeButtonObj;
	private TapButton m_closeButton;
	
	// misc
	private UnitManager.UNIT_TYPE m_unitType = UnitManager.UNIT_TYPE.DEFAULT;

	/// <summary>
	/// Race of the player whose unit is shown. DEFAULT matches no case, so the race-based updates
	/// leave their previous values in place.
	/// </summary>
	private QuestManager.RACE m_curRace = QuestManager.RACE.DEFAULT;
	
	/// <summary>
	/// Stat table read by position: WBC uses 0–3, BAC 4–7, VIR 8–11, PAR 12–15, and within a race
	/// basic, tank, special and scout follow in that order. For example, a virus tank reads index
	/// 9.
	/// </summary>
	private UnitParam m_unitParam;
	
	/// <summary>
	/// Mirrors popup visibility for the IsActive property; set only by _ShowPopup and _HidePopup.
	/// </summary>
	private bool m_bIsActive = false;
	
	// color
	private Color m_wbcColor = new Color(0.24f, 0.84f, 0.466f);
	private Color m_bacteriaColor = new Color(0.81f, 0.18f, 0.26f);
	private Color m_virusColor = new Color(0.46f, 0.44f, 0.855f);
	private Color m_parasiteColor = new Color(0.87f, 0.54f, 0.13f);
	
	/*===================================
		PROPERTIES
	===================================*/
	static private UnitPopupManager s_unitPopupManager = null;
	public static UnitPopupManager Instance
	{
		get { return s_unitPopupManager; }
	}
	
	/*===================================
		UNITY FUNCTIONS
	===================================*/
	void Awake()
	{
		s_unitPopupManager = this;
	}
	
	/*===================================
		PUBLIC FUNCTIONS
	===================================*/
	public void _Update(float deltaTime)
	{
		// NONE and READY have no case here, so nothing is ticked before initialization.
		switch (m_state)
		{
			case State.INACTIVE:
			{
				break;
			}
			
			case State.START:
			{
				_UpdateButtons(deltaTime);
			
				break;
			}
		}
	}

	/*===================================
		PRIVATE FUNCTIONS
	===================================*/
	private void _InitializeHUD()
	{
		// The null guard keeps repeated Initialize calls from creating a second popup.
		if (m_popupObj == null)
		{
			GameObject rs = Resources.Load(POPUP_PREFAB_PATH) as GameObject;
			
			if (rs != null)
			{
				m_popupObj = Instantiate(rs) as GameObject;
				
				if (m_popupObj != null)
				{
					// Every child handle is cached before _HidePopup deactivates the root, so the
					// update methods can reach them while the popup is hidden.
					_InitializePopupTopBar();
					
					_InitializeEffectImage();
					_InitializeUnitImage();
					
					_InitializeUnitInfoPopupText();
					_InitializeUnitNamePopupText();
					_InitializeUnitAttackPopupText();
					_InitializeUnitTypePopupText();
					
					_InitializeCloseButton();
				
					// Parenting under this object makes DestroyManager remove the popup together
					// with the manager.
					m_popupObj.transform.parent = this.transform;
					
					// _HidePopup sets INACTIVE and the next line overrides it with START, so right
					// after initialization the popup is hidden but _Update still ticks the close
					// button.
					_HidePopup();
					
					m_state = State.START;
				}
			}
		}
	}
	
	private void _InitializePopupTopBar()
	{
		if (m_popupObj == null)
		{
			return;
		}
		
		// Looked up by hierarchy path inside the prefab; if the path does not match, the renderer
		// stays null and the colour update is skipped.
		m_popupTopBarObj = m_popupObj.transform.FindChild("BG/Petri_bar_changecolorpls");
		
		if (m_popupTopBarObj != null)
		{
			m_popupTopBarRenderer = m_popupTopBarObj.GetComponent<SpriteRenderer>();
		}
	}
	
	private void _UpdatePopupTopBar()
	{
		// Races other than the four listed leave the bar colour from the previous popup.
		switch (m_curRace)
		{
			case QuestManager.RACE.WBC:
			{
				if (m_popupTopBarRenderer != null)
				{
					m_popupTopBarRenderer.color = m_wbcColor;
				}
				
				break;
			}
			
			case QuestManager.RACE.BAC:
			{
				if (m_popupTopBarRenderer != null)
				{
					m_popupTopBarRenderer.color = m_bacteriaColor;
				}
				
				break;
			}
			
			case QuestManager.RACE.VIR:
			{
				if (m_popupTopBarRenderer != null)
				{
					m_popupTopBarRenderer.color = m_virusColor;
				}
				
				break;
			}
			
			case QuestManager.RACE.PAR:
			{
				if (m_popupTopBarRenderer != null)
				{
					m_popupTopBarRenderer.color = m_parasiteColor;
				}
				
				break;
			}
		}
	}
	
	private void _InitializeEffectImage()
	{
		if (m_popupObj == null)
		{
			return;
		}
		
		// Sprites are cached once; a missing asset gives null, which blanks the effect image when
		// it is chosen.
		m_wbcScoutImage = Resources.Load<Sprite>(WBC_SCOUT_IMAGE);
		m_bacScoutImage = Resources.Load<Sprite>(BAC_SCOUT_IMAGE);
		m_virScoutImage = Resources.Load<Sprite>(VIR_SCOUT_IMAGE);
		m_parScoutImage = Resources.Load<Sprite>(PAR_SCOUT_IMAGE);
		m_areaEffectImage = Resources.Load<Sprite>(AREA_EFFECT_IMAGE);
		m_unitEffectImage = Resources.Load<Sprite>(UNIT_EFFECT_IMAGE);
		
		m_effectImageObj = m_popupObj.transform.FindChild("right/EffectImage");
		
		if (m_effectImageObj != null)
		{
			m_effectImageRenderer = m_effectImageObj.GetComponent<SpriteRenderer>();
		}
	}
	
	private void _UpdateEffectImage()
	{
		if (m_effectImageRenderer == null)
		{
			return;
		}
		
		// Scouts get a race-specific sprite; WBC and BAC specials get the area sprite, VIR and PAR
		// specials the unit sprite; every other role gets the unit sprite. A scout or special of
		// an unmatched race keeps the previous sprite.
		if (m_curUnitType == UnitType.SCOUT)
		{
			switch (m_curRace)
			{
				case QuestManager.RACE.WBC:
				{
					m_effectImageRenderer.sprite = m_wbcScoutImage;
					
					break;
				}
				
				case QuestManager.RACE.BAC:
				{
					m_effectImageRenderer.sprite = m_bacScoutImage;
					
					break;
				}
				
				case QuestManager.RACE.VIR:
				{
					m_effectImageRenderer.sprite = m_virScoutImage;
					
					break;
				}
				
				case QuestManager.RACE.PAR:
				{
					m_effectImageRenderer.sprite = m_parScoutImage;
					
					break;
				}
			}
		}
		else if (m_curUnitType == UnitType.SPECIAL)
		{
			switch (m_curRace)
			{
				case QuestManager.RACE.WBC:
				{
					m_effectImageRenderer.sprite = m_areaEffectImage;
					
					break;
				}
				
				case QuestManager.RACE.BAC:
				{
					m_effectImageRenderer.sprite = m_areaEffectImage;
					
					break;
				}
				
				case QuestManager.RACE.VIR:
				case QuestManager.RACE.PAR:
				{
					m_effectImageRenderer.sprite = m_unitEffectImage;
					
					break;
				}
			}
		}
		else
		{
			m_effectImageRenderer.sprite = m_unitEffectImage;
		}
	}
	
	private void _InitializeUnitImage()
	{
		if (m_popupObj == null)
		{
			return;
		}
		
		// If iconHolder is absent the cell fields stay null; _HideAllUnitImage then does nothing
		// because of its null checks.
		Transform iconHolderObj = m_popupObj.transform.FindChild("iconHolder");
		
		if (iconHolderObj != null)
		{
			m_cell1Obj = iconHolderObj.FindChild("cell1");
			m_cell2Obj = iconHolderObj.FindChild("cell2");
			m_cell3Obj = iconHolderObj.FindChild("cell3a");
			m_cell3bObj = iconHolderObj.FindChild("cell3b");
			m_cell4Obj = iconHolderObj.FindChild("cell4");
		
			// Text arrays are allocated only when all five icon cells exist.
			if (m_cell1Obj != null && m_cell2Obj != null &&
				m_cell3Obj != null && m_cell3bObj != null && m_cell4Obj != null)
			{
				// Array size comes from childCount, but children are found by their names "0",
				// "1", and so on, not by position. A cell with three children named 0, 1 and 2
				// fills slots 0–2; a gap in the names leaves a null slot.
				m_cell1ObjText = new TextMesh[m_cell1Obj.childCount];
				
				for (int i=0; i<m_cell1Obj.childCount; i++)
				{
					Transform curChild = m_cell1Obj.FindChild(i.ToString());
					
					if (curChild != null)
					{
						m_cell1ObjText[i] = curChild.GetComponent<TextMesh>();
						
						// Puts the number on the "Popup" sorting layer at order 7, the same
						// setting used for the other popup texts.
						curChild.renderer.sortingLayerName = "Popup";
						curChild.renderer.sortingOrder = 7;
					}
				}
				
				m_cell2ObjText = new TextMesh[m_cell2Obj.childCount];
				
				for (int i=0; i<m_cell2Obj.childCount; i++)
				{
					Transform curChild = m_cell2Obj.FindChild(i.ToString());
					
					if (curChild != null)
					{
						m_cell2ObjText[i] = curChild.GetComponent<TextMesh>();
						
						curChild.renderer.sortingLayerName = "Popup";
						curChild.renderer.sortingOrder = 7;
					}
				}
				
				m_cell3ObjText = new TextMesh[m_cell3Obj.childCount];
				
				for (int i=0; i<m_cell3Obj.childCount; i++)
				{
					Transform curChild = m_cell3Obj.FindChild(i.ToString());
					
					if (curChild != null)
					{
						m_cell3ObjText[i] = curChild.GetComponent<TextMesh>();
						
						curChild.renderer.sortingLayerName = "Popup";
						curChild.renderer.sortingOrder = 7;
					}
				}
				
				m_cell3bObjText = new TextMesh[m_cell3bObj.childCount];
				
				for (int i=0; i<m_cell3bObj.childCount; i++)
				{
					Transform curChild = m_cell3bObj.FindChild(i.ToString());
					
					if (curChild != null)
					{
						m_cell3bObjText[i] = curChild.GetComponent<TextMesh>();
						
						curChild.renderer.sortingLayerName = "Popup";
						curChild.renderer.sortingOrder = 7;
					}
				}
				
				m_cell4ObjText = new TextMesh[m_cell4Obj.childCount];
				
				for (int i=0; i<m_cell4Obj.childCount; i++)
				{
					Transform curChild = m_cell4Obj.FindChild(i.ToString());
					
					if (curChild != null)
					{
						m_cell4ObjText[i] = curChild.GetComponent<TextMesh>();
						
						curChild.renderer.sortingLayerName = "Popup";
						curChild.renderer.sortingOrder = 7;
					}
				}
			}
			
			// All icons start hidden; ShowPopup turns on at most one of them.
			_HideAllUnitImage();
		}
	}
	
	private void _HideAllUnitImage()
	{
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
	
	/// <summary>
	/// Clears every icon, then shows the one that matches the number of tiles the unit occupies.
	/// For example, a BAC scout calls TileCount(BAC_STPYO); a result of 3 shows cell3b. Any count
	/// outside 1–5 leaves all icons hidden.
	/// </summary>
	private void _UpdateUnitImage()
	{
		_HideAllUnitImage();
		
		switch (m_curRace)
		{
			case QuestManager.RACE.WBC:
			{
				// Counts for all four roles are fetched, although only the one for the current
				// role is used below.
				m_player1TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_MACRO);
				m_player1BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_TCELL);
				m_player1SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_NETRO);
				m_player1ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.WBC_BCELL);
				
				break;
			}
			
			case QuestManager.RACE.BAC:
			{
				m_player1TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_LEGIO);
				m_player1BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_LISTE);
				m_player1SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_STAUR);
				m_player1ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.BAC_STPYO);
				
				break;
			}
			
			case QuestManager.RACE.VIR:
			{
				m_player1TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_ROTAV);
				m_player1BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_PARVO);
				m_player1SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_PICOR);
				m_player1ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.VIR_RUBIV);
				
				break;
			}
			
			case QuestManager.RACE.PAR:
			{
				m_player1TankIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_AFTRY);
				m_player1BasicIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_PLASM);
				m_player1SupportIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_AMOEB);
				m_player1ScoutIndex = UnitManager.Instance.TileCount(UnitManager.UNIT_TYPE.PAR_TRICH);
				
				break;
			}
		}
		
		// Stays 0 when the role is NONE, which hides every icon.
		int index = 0;
		
		switch (m_curUnitType)
		{
			case UnitType.BASIC:
			{
				index = m_player1BasicIndex;
				
				break;
			}
			
			case UnitType.TANK:
			{
				index = m_player1TankIndex;
				
				break;
			}
			
			case UnitType.SPECIAL:
			{
				index = m_player1SupportIndex;
				
				break;
			}
			
			case UnitType.SCOUT:
			{
				index = m_player1ScoutIndex;
				
				break;
			}
		}
		
		// The mapping is not in name order: 3 shows cell3b and 5 shows cell3 (the "cell3a" child).
		switch (index)
		{
			case 1:
			{
				if (m_cell1Obj != null)
				{
					m_cell1Obj.gameObject.SetActive(true);
				}
				
				break;
			}
			
			case 2:
			{
				if (m_cell2Obj != null)
				{
					m_cell2Obj.gameObject.SetActive(true);
				}
				
				break;
			}
			
			case 3:
			{
				if (m_cell3bObj != null)
				{
					m_cell3bObj.gameObject.SetActive(true);
				}
				
				break;
			}
			
			case 4:
			{
				if (m_cell4Obj != null)
				{
					m_cell4Obj.gameObject.SetActive(true);
				}
				
				break;
			}
			
			case 5:
			{
				if (m_cell3Obj != null)
				{
					m_cell3Obj.gameObject.SetActive(true);
				}
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Must run after _UpdateUnitImage, because it writes HP only into the cell that method
	/// activated. The HP index is race block plus role offset; for example, a PAR special reads
	/// HP[14]. HP stays 0 when the race matches none of the branches.
	/// </summary>
	private void _UpdateUnitImageHP()
	{
		int HP = 0;
		
		switch (m_curUnitType)
		{
			case UnitType.BASIC:
			{
				if (m_curRace == QuestManager.RACE.WBC)
				{
					HP = m_unitParam.HP[0];
				}
				else if (m_curRace == QuestManager.RACE.BAC)
				{
					HP = m_unitParam.HP[4];
				}
				else if (m_curRace == QuestManager.RACE.VIR)
				{
					HP = m_unitParam.HP[8];
				}
				else if (m_curRace == QuestManager.RACE.PAR)
				{
					HP = m_unitParam.HP[12];
				}
				
				break;
			}
			
			case UnitType.TANK:
			{
				if (m_curRace == QuestManager.RACE.WBC)
				{
					HP = m_unitParam.HP[1];
				}
				else if (m_curRace == QuestManager.RACE.BAC)
				{
					HP = m_unitParam.HP[5];
				}
				else if (m_curRace == QuestManager.RACE.VIR)
				{
					HP = m_unitParam.HP[9];
				}
				else if (m_curRace == QuestManager.RACE.PAR)
				{
					HP = m_unitParam.HP[13];
				}
				
				break;
			}
			
			case UnitType.SPECIAL:
			{
				if (m_curRace == QuestManager.RACE.WBC)
				{
					HP = m_unitParam.HP[2];
				}
				else if (m_curRace == QuestManager.RACE.BAC)
				{
					HP = m_unitParam.HP[6];
				}
				else if (m_curRace == QuestManager.RACE.VIR)
				{
					HP = m_unitParam.HP[10];
				}
				else if (m_curRace == QuestManager.RACE.PAR)
				{
					HP = m_unitParam.HP[14];
				}
				
				break;
			}
			
			case UnitType.SCOUT:
			{
				if (m_curRace == QuestManager.RACE.WBC)
				{
					HP = m_unitParam.HP[3];
				}
				else if (m_curRace == QuestManager.RACE.BAC)
				{
					HP = m_unitParam.HP[7];
				}
				else if (m_curRace == QuestManager.RACE.VIR)
				{
					HP = m_unitParam.HP[11];
				}
				else if (m_curRace == QuestManager.RACE.PAR)
				{
					HP = m_unitParam.HP[15];
				}
				
				break;
			}
		}
		
		// activeSelf reads the cell's own flag and ignores its parents, so this test works while
		// the popup root is still hidden during ShowPopup.
		if (m_cell1Obj.gameObject.activeSelf)
		{
			for (int i=0; i<m_cell1ObjText.Length; i++)
			{
				m_cell1ObjText[i].text = HP.ToString();
			}
		}
		
		if (m_cell2Obj.gameObject.activeSelf)
		{
			for (int i=0; i<m_cell2ObjText.Length; i++)
			{
				m_cell2ObjText[i].text = HP.ToString();
			}
		}
		
		if (m_cell3Obj.gameObject.activeSelf)
		{
			for (int i=0; i<m_cell3ObjText.Length; i++)
			{
				m_cell3ObjText[i].text = HP.ToString();
			}
		}
		
		if (m_cell3bObj.gameObject.activeSelf)
		{
			for (int i=0; i<m_cell3bObjText.Length; i++)
			{
				m_cell3bObjText[i].text = HP.ToString();
			}
		}
		
		if (m_cell4Obj.gameObject.activeSelf)
		{
			for (int i=0; i<m_cell4ObjText.Length; i++)
			{
				m_cell4ObjText[i].text = HP.ToString();
			}
		}
	}
	
	private void _InitializeUnitInfoPopupText()
	{
		if (m_popupObj == null)
		{
			return;
		}
		
		// Unlike the cell texts, the info text is placed on the Popup layer as soon as it is
		// found.
		m_unitInfoPopupTextObj = m_popupObj.transform.FindChild("right/info");
		
		if (m_unitInfoPopupTextObj != null)
		{
			m_unitInfoPopupTextObj.renderer.sortingLayerName = "Popup";
			m_unitInfoPopupTextObj.renderer.sortingOrder = 7;
			
			m_uniInfoPopupText = m_unitInfoPopupTextObj.GetComponent<TextMesh>();
		}
	}
	
	private void _UpdateUnitInfoPopupText()
	{
		if (m_uniInfoPopupText == null)
		{
			return;
		}
		
		// Basic and tank units have an ability description only for PAR; other races show "None".
		// Special and scout units have a text for each race, and an unmatched race keeps the
		// previous text.
		switch (m_curUnitType)
		{
			case UnitType.BASIC:
			{
				if (m_curRace == QuestManager.RACE.PAR)
				{
					m_uniInfoPopupText.text = PAR_BASIC_INFO_TEXT;
				}
				else
				{
					m_uniInfoPopupText.text = "None";
				}
				
				break;
			}
			
			case UnitType.TANK:
			{
				if (m_curRace == QuestManager.RACE.PAR)
				{
					m_uniInfoPopupText.text = PAR_TANK_INFO_TEXT;
				}
				else
				{
					m_uniInfoPopupText.text = "None";
				}
				
				break;
			}
			
			case UnitType.SPECIAL:
			{
				if (m_curRace == QuestManager.RACE.WBC)
				{
					m_uniInfoPopupText.text = WBC_SPECIAL_INFO_TEXT;
				}
				else if (m_curRace == QuestManager.RACE.BAC)
				{
					m_uniInfoPopupText.text = BAC_SPECIAL_INFO_TEXT;
				}
				else if (m_curRace == QuestManager.RACE.VIR)
				{
					m_uniInfoPopupText.text = VIR_SPECIAL_INFO_TEXT;
				}
				else if (m_curRace == QuestManager.RACE.PAR)
				{
					m_uniInfoPopupText.text = PAR_SPECIAL_INFO_TEXT;
				}
				
				break;
			}
			
			case UnitType.SCOUT:
			{
				if (m_curRace == QuestManager.RACE.WBC)
				{
					m_uniInfoPopupText.text = WBC_SCOUT_INFO_TEXT;
				}
				else if (m_curRace == QuestManager.RACE.BAC)
				{
					m_uniInfoPopupText.text = BAC_SCOUT_INFO_TEXT;
				}
				else if (m_curRace == QuestManager.RACE.VIR)
				{
					m_uniInfoPopupText.text = VIR_SCOUT_INFO_TEXT;
				}
				else if (m_curRace == QuestManager.RACE.PAR)
				{
					m_uniInfoPopupText.text = PAR_SCOUT_INFO_TEXT;
				}
				
				break;
			}
		}
	}
	
	private void _InitializeUnitNamePopupText()
	{
		if (m_popupObj == null)
		{
			return;
		}
		
		m_unitNamePopupTextObj = m_popupObj.transform.FindChild("topText/name");
		
		if (m_unitNamePopupTextObj != null)
		{
			m_unitNamePopupTextObj.renderer.sortingLayerName = "Popup";
			m_unitNamePopupTextObj.renderer.sortingOrder = 7;
			
			m_unitNamePopupText = m_unitNamePopupTextObj.GetComponent<TextMesh>();
		}
	}
	
	/// <summary>
	/// The display name is chosen by race first and then by role; an unmatched pair leaves the
	/// previous name.
	/// </summary>
	private void _UpdateUnitNamePopupText()
	{
		if (m_unitNamePopupText == null)
		{
			return;
		}
		
		switch (m_curRace)
		{
			case QuestManager.RACE.WBC:
			{
				if (m_curUnitType == UnitType.BASIC)
				{
					m_unitNamePopupText.text = "T-Cell";
				}
				else if (m_curUnitType == UnitType.TANK)
				{
					m_unitNamePopupText.text = "Macrophage";
				}
				else if (m_curUnitType == UnitType.SPECIAL)
				{
					m_unitNamePopupText.text = "Neutrophil";
				}
				else if (m_curUnitType == UnitType.SCOUT)
				{
					m_unitNamePopupText.text = "B-Cell";
				}
				
				break;
			}
			
			case QuestManager.RACE.BAC:
			{
				if (m_curUnitType == UnitType.BASIC)
				{
					m_unitNamePopupText.text = "Listeria";
				}
				else if (m_curUnitType == UnitType.TANK)
				{
					m_unitNamePopupText.text = "Legionella";
				}
				else if (m_curUnitType == UnitType.SPECIAL)
				{
					m_unitNamePopupText.text = "S. Aureus";
				}
				else if (m_curUnitType == UnitType.SCOUT)
				{
					m_unitNamePopupText.text = "S. Pyogenes";
				}
				
				break;
			}
			
			case QuestManager.RACE.VIR:
			{
				if (m_curUnitType == UnitType.BASIC)
				{
					m_unitNamePopupText.text = "Parvovirus";
				}
				else if (m_curUnitType == UnitType.TANK)
				{
					m_unitNamePopupText.text = "Rotavirus";
				}
				else if (m_curUnitType == UnitType.SPECIAL)
				{
					m_unitNamePopupText.text = "Polio";
				}
				else if (m_curUnitType == UnitType.SCOUT)
				{
					m_unitNamePopupText.text = "Rubivirus";
				}
				
				break;
			}
			
			case QuestManager.RACE.PAR:
			{
				if (m_curUnitType == UnitType.BASIC)
				{
					m_unitNamePopupText.text = "Plasmodium";
				}
				else if (m_curUnitType == UnitType.TANK)
				{
					m_unitNamePopupText.text = "T. Brucei";
				}
				else if (m_curUnitType == UnitType.SPECIAL)
				{
					m_unitNamePopupText.text = "E. Histolytica";
				}
				else if (m_curUnitType == UnitType.SCOUT)
				{
					m_unitNamePopupText.text = "Trichomonas";
				}
				
				break;
			}
		}
	}
	
	private void _InitializeUnitAttackPopupText()
	{
		if (m_popupObj == null)
		{
			return;
		}
		
		m_unitAttackPopupTextObj = m_popupObj.transform.FindChild("left/attack");
		
		if (m_unitAttackPopupTextObj != null)
		{
			m_unitAttackPopupTextObj.renderer.sortingLayerName = "Popup";
			m_unitAttackPopupTextObj.renderer.sortingOrder = 7;
			
			m_unitAttackPopupText = m_unitAttackPopupTextObj.GetComponent<TextMesh>();
		}
	}
	
	/// <summary>
	/// Attack is read from the same slot as HP: WBC uses Attacks[0–3], BAC [4–7], VIR [8–11] and
	/// PAR [12–15]. The result falls back to 0 when the race matches no branch, and that 0 is still
	/// displayed.
	/// </summary>
	private void _UpdateUnitAttackPopupText()
	{
		if (m_unitAttackPopupText == null)
		{
			return;
		}

		int attack = 0;
		
		switch (m_curUnitType)
		{
			case UnitType.BASIC:
			{
				if (m_curRace == QuestManager.RACE.WBC)
				{
					attack = m_unitParam.Attacks[0];
				}
				else if (m_curRace == QuestManager.RACE.BAC)
				{
					attack = m_unitParam.Attacks[4];
				}
				else if (m_curRace == QuestManager.RACE.VIR)
				{
					attack = m_unitParam.Attacks[8];
				}
				else if (m_curRace == QuestManager.RACE.PAR)
				{
					attack = m_unitParam.Attacks[12];
				}
				
				break;
			}
			
			case UnitType.TANK:
			{
				if (m_curRace == QuestManager.RACE.WBC)
				{
					attack = m_unitParam.Attacks[1];
				}
				else if (m_curRace == QuestManager.RACE.BAC)
				{
					attack = m_unitParam.Attacks[5];
				}
				else if (m_curRace == QuestManager.RACE.VIR)
				{
					attack = m_unitParam.Attacks[9];
				}
				else if (m_curRace == QuestManager.RACE.PAR)
				{
					attack = m_unitParam.Attacks[13];
				}
				
				break;
			}
			
			case UnitType.SPECIAL:
			{
				if (m_curRace == QuestManager.RACE.WBC)
				{
					attack = m_unitParam.Attacks[2];
				}
				else if (m_curRace == QuestManager.RACE.BAC)
				{
					attack = m_unitParam.Attacks[6];
				}
				else if (m_curRace == QuestManager.RACE.VIR)
				{
					attack = m_unitParam.Attacks[10];
				}
				else if (m_curRace == QuestManager.RACE.PAR)
				{
					attack = m_unitParam.Attacks[14];
				}
				
				break;
			}
			
			case UnitType.SCOUT:
			{
				if (m_curRace == QuestManager.RACE.WBC)
				{
					attack = m_unitParam.Attacks[3];
				}
				else if (m_curRace == QuestManager.RACE.BAC)
				{
					attack = m_unitParam.Attacks[7];
				}
				else if (m_curRace == QuestManager.RACE.VIR)
				{
					attack = m_unitParam.Attacks[11];
				}
				else if (m_curRace == QuestManager.RACE.PAR)
				{
					attack = m_unitParam.Attacks[15];
				}
				
				break;
			}
		}
		
		m_unitAttackPopupText.text = attack.ToString();
	}
	
	private void _InitializeUnitTypePopupText()
	{
		if (m_popupObj == null)
		{
			return;
		}
		
		m_unitTypePopupTextObj = m_popupObj.transform.FindChild("topText/type");
		
		if (m_unitTypePopupTextObj != null)
		{
			m_unitTypePopupTextObj.renderer.sortingLayerName = "Popup";
			m_unitTypePopupTextObj.renderer.sortingOrder = 7;
			
			m_unitTypePopupText = m_unitTypePopupTextObj.GetComponent<TextMesh>();
		}
	}
	
	/// <summary>
	/// Depends only on role, not race; NONE leaves the previous label.
	/// </summary>
	private void _UpdateUnitTypePopupText()
	{
		if (m_unitTypePopupText == null)
		{
			return;
		}
		
		switch (m_curUnitType)
		{
			case UnitType.BASIC:
			{
				m_unitTypePopupText.text = "Basic Unit";
				
				break;
			}
			
			case UnitType.TANK:
			{
				m_unitTypePopupText.text = "Tank Unit";
				
				break;
			}
			
			case UnitType.SPECIAL:
			{
				m_unitTypePopupText.text = "Special Unit";
				
				break;
			}
			
			case UnitType.SCOUT:
			{
				m_unitTypePopupText.text = "Scout Unit";
				
				break;
			}
		}
	}
	
	/// <summary>
	/// The TapButton component is added at runtime, so each successful initialization attaches a
	/// new one to the prefab's child.
	/// </summary>
	private void _InitializeCloseButton()
	{
		if (m_popupObj == null)
		{
			return;
		}
		
		m_closeButtonObj = m_popupObj.transform.FindChild("CloseButton");
		
		if (m_closeButtonObj != null)
		{
			m_closeButtonObj.gameObject.SetActive(true);
			
			m_closeButton = m_closeButtonObj.gameObject.AddComponent<TapButton>();
			
			if (m_closeButton != null)
			{
				m_closeButton.Initialize();
				// The start delegate fires on press and the end delegate on release; only the
				// release hides the popup.
				m_closeButton.SetStartDelegate(_OnCloseButtonTap);
				m_closeButton.SetEndDelegate(_OnCloseButtonTapEnd);
			}
		}
	}
	
	private void _OnCloseButtonTap()
	{
		// Presses are ignored unless the state is START, so a tap that arrives after the popup has
		// been hidden does nothing.
		if (m_closeButton == null || m_state != State.START)
		{
			return;
		}
		
		m_closeButton.OnPress();
	}
	
	private void _OnCloseButtonTapEnd()
	{		
		// Hiding sets INACTIVE, which stops _Update from ticking the button until the next
		// ShowPopup.
		_HidePopup();
	}
	
	/// <summary>
	/// Groups the sixteen concrete unit types into four roles, one type per race in each role. This
	/// must match the role order used to index UnitParam.
	/// </summary>
	private void _SetUnitType()
	{
		switch (m_unitType)
		{
			case UnitManager.UNIT_TYPE.WBC_TCELL:
			case UnitManager.UNIT_TYPE.BAC_LISTE:
			case UnitManager.UNIT_TYPE.VIR_PARVO:
			case UnitManager.UNIT_TYPE.PAR_PLASM:
			{
				m_curUnitType = UnitType.BASIC;
				
				break;
			}
			
			case UnitManager.UNIT_TYPE.WBC_MACRO:
			case UnitManager.UNIT_TYPE.BAC_LEGIO:
			case UnitManager.UNIT_TYPE.VIR_ROTAV:
			case UnitManager.UNIT_TYPE.PAR_AFTRY:
			{
				m_curUnitType = UnitType.TANK;
				
				break;
			}
			
			case UnitManager.UNIT_TYPE.WBC_NETRO:
			case UnitManager.UNIT_TYPE.BAC_STAUR:
			case UnitManager.UNIT_TYPE.VIR_PICOR:
			case UnitManager.UNIT_TYPE.PAR_AMOEB:
			{
				m_curUnitType = UnitType.SPECIAL;
				
				break;
			}
			
			case UnitManager.UNIT_TYPE.WBC_BCELL:
			case UnitManager.UNIT_TYPE.BAC_STPYO:
			case UnitManager.UNIT_TYPE.VIR_RUBIV:
			case UnitManager.UNIT_TYPE.PAR_TRICH:
			{
				m_curUnitType = UnitType.SCOUT;
				
				break;
			}
		}
	}
	
	/// <summary>
	/// Only 1 selects player one's race; any other value, including 0, selects player two's.
	/// </summary>
	private void _SetRace(int i)
	{
		if (i == 1)
		{
			m_curRace = QuestManager.Instance.P1Race;
		}
		else
		{
			m_curRace = QuestManager.Instance.P2Race;
		}
	}
	
	private void _UpdateButtons(float deltaTime)
	{
		if (m_closeButton != null)
		{
			m_closeButton.UpdateButton(deltaTime);
		}
	}
	
	private void _ShowPopup()
	{
		// Calls SetActive only on a change of state; the flag and state below are set whether or
		// not the root exists.
		if (m_popupObj != null && !m_popupObj.gameObject.activeSelf)
		{
			m_popupObj.gameObject.SetActive(true);
		}
		
		m_bIsActive = true;
		
		m_state = State.START;
	}
	
	private void _HidePopup()
	{
		if (m_popupObj != null && m_popupObj.gameObject.activeSelf)
		{
			m_popupObj.gameObject.SetActive(false);
		}
		
		m_bIsActive = false;
		
		m_state = State.INACTIVE;
	}

	/// <summary>
	/// Drops only the button reference; the popup object goes away with the destroyed GameObject.
	/// </summary>
	private void _Finalize()
	{
		m_closeButton = null;
	}
	
	/*===================================
		PUBLIC FUNCTIONS
	===================================*/
	public void Initialize()
	{
		// Must be called before ShowPopup, which reads this table. A new table is created on every
		// call, even when the popup already exists.
		m_unitParam = new UnitParam();
		
		_InitializeHUD();
	}

	/// <summary>
	/// Role and race are resolved first because every update below reads them, and the icon is
	/// chosen before its HP text is written. The popup is shown last, after all its content is set.
	/// </summary>
	public void ShowPopup(UnitManager.UNIT_TYPE unitType, int i)
	{
		m_unitType = unitType;
		
		_SetUnitType();
		_SetRace(i);
		
		_UpdatePopupTopBar();
		_UpdateEffectImage();
		_UpdateUnitImage();
		_UpdateUnitImageHP();
		
		_UpdateUnitInfoPopupText();
		_UpdateUnitNamePopupText();
		_UpdateUnitTypePopupText();
		_UpdateUnitAttackPopupText();
		
		_ShowPopup();
	}
	
	public void DestroyManager()
	{
		_Finalize();
		
		// Destroy is deferred by Unity to the end of the frame, so the object still exists for the
		// rest of the current call.
		if (gameObject != null)
		{
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// True between ShowPopup and the next hide from the close button.
	/// </summary>
	public bool IsActive
	{
		get { return m_bIsActive; }
	}
}
