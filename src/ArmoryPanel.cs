/*
 * Runs an equipment screen where the player browses unlocked armors, heads, helmets, shields and
 * weapons, equips one of each, and sees the resulting stats. One of the DisplayFrom* entry points
 * opens it and records which caller opened it. DisplayPanel then does the shared fade-in, popup
 * blocking and first-run tutorial. closeArmoryPanel fades out, saves when something was equipped,
 * and hands control back to that caller through deleteArmoryPanel. Category handlers pick
 * m_eTypeDisplay and a page, DisplayNormalItems or DisplayWeaponsItems rebuild the slot grid, and
 * EvalLeftRight sets the paging arrows. A tap on a slot goes through ButtonPress, which swaps the
 * item modifiers held in the cached PlayerData and redraws.
 */
using UnityEngine;

/// <summary>
/// Serialized fields are wired in the scene or prefab. Slot arrays and green-dot arrays share one
/// slot number, so m_aNormalArray and m_oBodyGreenDots need at least 16 entries, and
/// m_aWeaponsArray and m_oWeaponGreenDots at least 8, or the grid loops index past their ends.
/// </summary>
public class ArmoryPanel : UnityEngine.MonoBehaviour {
	public UnityEngine.GameObject m_oPanel; //PANEL

	/// <summary>
	/// Set only by DisplayFromEndPanel. When non-null, deleteArmoryPanel calls DisplayOutside on it
	/// and destroys this panel.
	/// </summary>
	private EndPanel m_pEndPanel;
	/// <summary>
	/// Set only by DisplayFromWinPanel. When non-null, deleteArmoryPanel calls
	/// DisplayPanelFromOutside on it and destroys this panel.
	/// </summary>
	private WinPanel m_pWinPanel;
	/// <summary>
	/// Set only by DisplayFromMapScene. When non-null, TapOnArea, closeArmoryPanel, ButtonPress and
	/// deleteArmoryPanel also act on the map, and closing deactivates this panel instead of
	/// destroying it.
	/// </summary>
	private MapSceneController m_pMapScene;

	/// <summary>
	/// Sixteen slot objects shared by armors, heads, helmets and shields. Each needs a tk2dSprite,
	/// which is dimmed for locked items, and a BoxCollider, which is enabled only on unlocked
	/// items.
	/// </summary>
	public UnityEngine.GameObject[] m_aNormalArray;
	/// <summary>
	/// Eight slot objects for the weapons view, dimmed and enabled by the same rules as the normal
	/// slots.
	/// </summary>
	public UnityEngine.GameObject[] m_aWeaponsArray;
	/// <summary>
	/// Only one of these two containers is active at a time. DisplayNormalItems and
	/// DisplayWeaponsItems switch them.
	/// </summary>
	public UnityEngine.GameObject m_oNormalPanel;
	public UnityEngine.GameObject m_oWeaponsPanel;

	public UnityEngine.GameObject m_oHeadButton;
	public UnityEngine.GameObject m_oHelmetButton;
	public UnityEngine.GameObject m_oBodyButton;
	public UnityEngine.GameObject m_oShieldButton;
	public UnityEngine.GameObject m_oWeaponButton;
	public UnityEngine.GameObject m_oLeftButton;
	public UnityEngine.GameObject m_oRightButton;
	/// <summary>
	/// Receives the description of the equipped item, but only when that item falls on the page
	/// being drawn. Otherwise the previous text stays.
	/// </summary>
	public UnityEngine.GameObject m_oTextDescription;
	/// <summary>
	/// Its PlayerDummy component is reloaded after every equip change so the figure shows the new
	/// gear.
	/// </summary>
	public UnityEngine.GameObject m_oPlayerDummy;

	/// <summary>
	/// Holds 16 entries in the normal view or 8 in the weapons view, indexed by slot. Locked slots
	/// leave their entry null.
	/// </summary>
	private UnityEngine.GameObject[] m_aSpritesOnPanel; //Aqui quedaran los pequeños preview de las posibilidades de cada panel
	/// <summary>
	/// These five sprites show the equipped item of each category. RefreshButtonsItems sets their
	/// frames from the stored selections.
	/// </summary>
	public UnityEngine.GameObject oSpriteBody; //Armor
	public UnityEngine.GameObject oSpriteHead; //Head
	public UnityEngine.GameObject oSpriteHelmet; //Helmet
	public UnityEngine.GameObject oSpriteShield; //Shield
	public UnityEngine.GameObject oSpriteWeapon; //Weapon
	/// <summary>
	/// Created from a prefab on first use, either in Start or in an entry point. It is re-parented
	/// to whichever normal slot holds the equipped item and hidden when that item is not on the
	/// current page.
	/// </summary>
	UnityEngine.GameObject m_oItemSelectedChecker; //Marca para el que esta seleccionado
	/// <summary>
	/// Weapons-view counterpart of the checker. It is placed at y -10 under the equipped weapon's
	/// preview.
	/// </summary>
	UnityEngine.GameObject m_oItemSelectedCheckerBig;

	//STATS PREVIEW
	public UnityEngine.GameObject m_oAttackValue;
	/// <summary>
	/// These value labels, together with the attack label above, are written by UpdateLabels. The
	/// four element sprites below switch between On and Off frames.
	/// </summary>
	public UnityEngine.GameObject m_oMagicValue;
	public UnityEngine.GameObject m_oDefenseValue;
	public UnityEngine.GameObject m_oManaValue;
	public UnityEngine.GameObject m_oHealthValue;
	public UnityEngine.GameObject m_oFireValue;
	public UnityEngine.GameObject m_oWaterValue;
	public UnityEngine.GameObject m_oAirValue;
	public UnityEngine.GameObject m_oEarthValue;
	public UnityEngine.GameObject m_oFireSprite;
	public UnityEngine.GameObject m_oWaterSprite;
	public UnityEngine.GameObject m_oAirSprite;
	public UnityEngine.GameObject m_oEarthSprite;

	/// <summary>
	/// Category currently listed. The category handlers rebuild only when it changes. EvalLeftRight
	/// and ButtonPress read it to choose which unlock table to query.
	/// </summary>
	WeaponsDefinitions.WEAPONS_TYPES m_eTypeDisplay;
	/// <summary>
	/// Zero-based page of the current view. A page is 16 items in the normal view and 8 in the
	/// weapons view.
	/// </summary>
	int m_iPageDisplay = 0;
	/// <summary>
	/// Cached results of EvalLeftRight. PassLeft and PassRight change page only when the matching
	/// flag is true.
	/// </summary>
	bool m_bLeftEnabled = false;
	bool m_bRightEnabled = false;
	/// <summary>
	/// True while the weapons grid is shown. It decides which rebuild method PassLeft and PassRight
	/// call.
	/// </summary>
	bool m_bDisplayWeapons = false;

	/// <summary>
	/// Fetched from DataCache in Start, in each entry point and at the top of DisplayNormalItems.
	/// All reads and writes of selections, unlock values and modifiers in this class go through it.
	/// </summary>
	private PlayerData m_oPlayerData;

	/// <summary>
	/// Per-slot markers, one per slot index. They are shown only when an unlocked item's value is
	/// exactly 1.
	/// </summary>
	public UnityEngine.GameObject[] m_oBodyGreenDots;
	public UnityEngine.GameObject[] m_oWeaponGreenDots;

	/// <summary>
	/// Overlay over the heads category, shown only while heads are listed. UnlockHeads sets the
	/// field to null once it succeeds, so every later null check skips it.
	/// </summary>
	public UnityEngine.GameObject m_oHeadBlockButton;

	public UnityEngine.GameObject m_oTutorialItem;
	public UnityEngine.GameObject m_oTutorialArrow;
	public UnityEngine.GameObject m_oTutorialText;
	/// <summary>
	/// Next tutorial step to show. Steps 1 to 7 have text, and reaching 8 removes the tutorial
	/// object.
	/// </summary>
	private int iTutorialStep = 1;

	//POPUP BLOCKERS
	public UnityEngine.GameObject m_oBlock1;
	/// <summary>
	/// The four blockers are switched off by DisplayPanel on non-slow devices and by
	/// closeArmoryPanel. The win-panel and coin-panel entry points switch them on after
	/// DisplayPanel has run.
	/// </summary>
	public UnityEngine.GameObject m_oBlock2;
	public UnityEngine.GameObject m_oBlock3;
	public UnityEngine.GameObject m_oBlock4;

	/// --------------------------- SAVE DATA TAGS ---------------------------
	bool m_bDataModified = false;

	/// <summary>
	/// Runs when the component starts. It docks under the object tagged AnchorMiddleCenter, hides
	/// the weapons grid, and creates both checkers as active unless an entry point has already made
	/// them. It then draws the equipped sprites and the stat labels.
	/// </summary>
	void Start () {
		// Reparenting makes the localPosition values set by the entry points relative to that
		// anchor.
		transform.parent = UnityEngine.GameObject.FindGameObjectWithTag("AnchorMiddleCenter").transform;
		m_oWeaponsPanel.SetActive(false);
		if(m_oItemSelectedChecker == null) {
			m_oItemSelectedChecker = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemSelectedChecker"));
			m_oItemSelectedChecker.SetActive(true);
			m_oItemSelectedCheckerBig = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemSelectedCheckerBig"));
			m_oItemSelectedCheckerBig.SetActive(true);
		}
		// Player data must be loaded before the two calls below, since both read from it.
		m_oPlayerData = DataCache.getPlayerData();
		RefreshButtonsItems();
		UpdateLabels();
	}

	private void UpdateLabels()
	{
		// Each figure is the base level attribute plus the equipment modifier of the same stat.
		// For example, attack level 5 with modifier 3 shows 8.
		Helpers.SetText(m_oAttackValue,
		                "" + (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ATTACK)));
		Helpers.SetText(m_oMagicValue,
		                "" + (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MAGIC)));
		Helpers.SetText(m_oDefenseValue,
		                "" + (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_DEFENSE)));
		// Mana and health add a second line with the quantity attribute. Mana level 4, modifier 1
		// and quantity 25 read as 5/ then 25 on the next line.
		Helpers.SetText(m_oManaValue,
		                "" + (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MANA_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MANA))
		                                                           + "/\n" + m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY));
		Helpers.SetText(m_oHealthValue,
		                "" + (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_HEALTH))
		                                                             + "/\n" + m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY));
		Helpers.SetText(m_oFireValue,
		                "" + (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_FIRE_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_FIRE)));
		Helpers.SetText(m_oWaterValue,
		                "" + (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_WATER_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_WATER)));
		Helpers.SetText(m_oAirValue,
						"" + (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_AIR_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_AIR)));
		Helpers.SetText(m_oEarthValue,
		                "" + (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_EARTH_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_EARTH)));

		// An element sign lights when its equipped counter is above zero. LaunchAddToEquipType
		// raises that counter once per matching modifier on an item, and LaunchLessToEquipType
		// lowers it.
		if(m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED) > 0) {
			m_oFireSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignFireOn");
		} else {
			m_oFireSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignFireOff");
		}
		if(m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.WATER_EQUIPED) > 0) {
			m_oWaterSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignWaterOn");
		} else {
			m_oWaterSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignWaterOff");
		}
		if(m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.AIR_EQUIPED) > 0) {
			m_oAirSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignWindOn");
		} else {
			m_oAirSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignWindOff");
		}
		if(m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.EARTH_EQUIPED) > 0) {
			m_oEarthSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignEarthOn");
		} else {
			m_oEarthSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignEarthOff");
		}
	}

	/// <summary>
	/// Sprite names use the stored zero-based selection plus one, padded to three digits. Selection
	/// 4 gives HeroArmor005Idle01, 11 gives HeroArmor012Idle01, and 99 gives HeroArmor100Idle01.
	/// Call this after any selection changes.
	/// </summary>
	public void RefreshButtonsItems() {
		int iNum = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.ARMOR_SELECTED) + 1;//La armadura elegida
		if(iNum > 99) {
			oSpriteBody.GetComponent<tk2dSprite>().SetSprite("HeroArmor" + iNum + "Idle01");
		} else if(iNum > 9) {
			oSpriteBody.GetComponent<tk2dSprite>().SetSprite("HeroArmor0" + iNum + "Idle01");
		} else {
			oSpriteBody.GetComponent<tk2dSprite>().SetSprite("HeroArmor00" + iNum + "Idle01");
		}

		iNum = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED) + 1;//El casco elegido
		if(iNum > 99) {
			oSpriteHead.GetComponent<tk2dSprite>().SetSprite("HeroHead" + iNum + "Idle01");
		} else if(iNum > 9) {
			oSpriteHead.GetComponent<tk2dSprite>().SetSprite("HeroHead0" + iNum + "Idle01");
		} else {
			oSpriteHead.GetComponent<tk2dSprite>().SetSprite("HeroHead00" + iNum + "Idle01");
		}

		iNum = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED) + 1;//La casco elegido
		if(iNum > 99) {
			oSpriteHelmet.GetComponent<tk2dSprite>().SetSprite("HeroHelmet" + iNum + "Idle01");
		} else if(iNum > 9) {
			oSpriteHelmet.GetComponent<tk2dSprite>().SetSprite("HeroHelmet0" + iNum + "Idle01");
		} else {
			oSpriteHelmet.GetComponent<tk2dSprite>().SetSprite("HeroHelmet00" + iNum + "Idle01");
		}
		iNum = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.SHIELD_SELECTED) + 1;//El escudo elegido
		if(iNum > 99) {
			oSpriteShield.GetComponent<tk2dSprite>().SetSprite("HeroShield" + iNum + "Idle01");
		} else if(iNum > 9) {
			oSpriteShield.GetComponent<tk2dSprite>().SetSprite("HeroShield0" + iNum + "Idle01");
		} else {
			oSpriteShield.GetComponent<tk2dSprite>().SetSprite("HeroShield00" + iNum + "Idle01");
		}
		// Weapons use the HeroSword prefix with the same padding rule.
		iNum = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.WEAPON_SELECTED) + 1;//El arma elegida
		if(iNum > 99) {
			oSpriteWeapon.GetComponent<tk2dSprite>().SetSprite("HeroSword" + iNum + "Idle01");
		} else if(iNum > 9) {
			oSpriteWeapon.GetComponent<tk2dSprite>().SetSprite("HeroSword0" + iNum + "Idle01");
		} else {
			oSpriteWeapon.GetComponent<tk2dSprite>().SetSprite("HeroSword00" + iNum + "Idle01");
		}
	}

	/// <summary>
	/// Solo para el tipo NORMAL -> PAGE *16
	/// </summary>
	/// <param name="_iPage">_i page.</param>
	private void DisplayNormalItems(int _iPage, WeaponsDefinitions.WEAPONS_TYPES _eType) {
		// Previews from the previous page or view are destroyed first, so rebuilding never stacks
		// sprites on the slots. The array is then recreated empty below.
		if(m_aSpritesOnPanel != null) {
			for(int i = 0; i < m_aSpritesOnPanel.Length; i++) {
				UnityEngine.Object.Destroy(m_aSpritesOnPanel[i]);
			}
			m_aSpritesOnPanel = null;
		}
		m_iPageDisplay = _iPage;
		m_oWeaponsPanel.SetActive(false);
		m_oNormalPanel.SetActive(true);
		// Both checkers are hidden here. The loop shows one again only if the equipped item falls
		// on this page.
		m_oItemSelectedChecker.SetActive(false);
		m_oItemSelectedCheckerBig.SetActive(false);
		m_bDisplayWeapons = false;
		m_aSpritesOnPanel = new UnityEngine.GameObject[16];

		// The heads overlay is hidden for the other categories and shown for heads, unless
		// UnlockHeads has already cleared the reference.
		if(_eType != WeaponsDefinitions.WEAPONS_TYPES.HEADS) {
			if(m_oHeadBlockButton != null) {
				m_oHeadBlockButton.SetActive(false);
			}
		} else {
			if(m_oHeadBlockButton != null) {
				m_oHeadBlockButton.SetActive(true);
			}
		}

		// Player data is refetched so that unlock values and selections written elsewhere are
		// seen.
		m_oPlayerData = DataCache.getPlayerData();
		// Page p covers item indexes 16p to 16p+15. For example, page 2 lists items 32 to 47 in
		// slots 0 to 15, and iLocal tracks the slot.
		int iStart = _iPage * 16;
		int iEnd = iStart + 16;
		int iLocal = 0;

		for(int i = iStart; i < iEnd; i++) {
			int iTemp = 0;
			switch(_eType) {
				case WeaponsDefinitions.WEAPONS_TYPES.ARMORS:
					// The loop index is cast straight to each category's enum, so enum values must
					// equal zero-based item numbers. A WEAPONS type matches no case here, leaves
					// iTemp at 0 and shows every slot locked.
					iTemp = m_oPlayerData.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)i);
					break;
				case WeaponsDefinitions.WEAPONS_TYPES.HEADS:
					iTemp = m_oPlayerData.GetHeadValue((WeaponsDefinitions.HEADS_DEF)i);
					break;
				case WeaponsDefinitions.WEAPONS_TYPES.HELMETS:
					iTemp = m_oPlayerData.GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)i);
					break;
				case WeaponsDefinitions.WEAPONS_TYPES.SHIELDS:
					iTemp = m_oPlayerData.GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)i);
					break;
			}

			if(iTemp > 0) { //Si lo tenemos desbloqueado
				// The item is unlocked, so a fresh preview is parented to the slot, and the slot
				// is drawn opaque and made tappable.
				UnityEngine.GameObject oNewObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemBodySprite"));

				oNewObj.transform.parent = m_aNormalArray[iLocal].transform;
				m_aNormalArray[iLocal].GetComponent<tk2dSprite>().color = new UnityEngine.Color(1f, 1f, 1f, 1f);
				m_aNormalArray[iLocal].GetComponent<UnityEngine.BoxCollider>().enabled = true;
				if(iTemp > 1 || iTemp == 0) {	//Si es obsoleto, booleano a FALSE (false) ya si es infinito igual, asi se desactivan los dots verdes
					// Inside this branch iTemp is at least 1, so the dot shows only for a value of
					// exactly 1. ButtonPress raises a newly equipped value of 1 to 2, which hides
					// the dot.
					m_oBodyGreenDots[iLocal].SetActive(false);
				} else {
					m_oBodyGreenDots[iLocal].SetActive(true);
				}
				int iNum = i + 1; //Le sumamos uno porque lo habia declarado como cero

				// Each category uses its own sprite prefix and offset within the slot. The entry
				// whose index equals the stored selection also takes the checker and fills the
				// description text.
				switch(_eType) {
					case WeaponsDefinitions.WEAPONS_TYPES.ARMORS:
						if(iNum > 99) {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroArmor" + iNum + "Idle01");
						} else if(iNum > 9) {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroArmor0" + iNum + "Idle01");
						} else {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroArmor00" + iNum + "Idle01");
						}
						// Offsets differ by category: armors sit at (7,5), heads and helmets at
						// (8,-1), and shields at (11.5,5).
						oNewObj.transform.localPosition = new Vector3(7f, 5f, 0f);
						if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.ARMOR_SELECTED) == i) {
							m_oItemSelectedChecker.SetActive(true);
							m_oItemSelectedChecker.transform.parent = m_aNormalArray[iLocal].transform;
							m_oItemSelectedChecker.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
							Helpers.SetText(m_oTextDescription, WeaponsDefinitions.GetItemDefinition(i, WeaponsDefinitions.WEAPONS_TYPES.ARMORS, false));
						}
						break;
					case WeaponsDefinitions.WEAPONS_TYPES.HEADS:
						if(iNum > 99) {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroHead" + iNum + "Idle01");
						} else if(iNum > 9) {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroHead0" + iNum + "Idle01");
						} else {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroHead00" + iNum + "Idle01");
						}
						oNewObj.transform.localPosition = new Vector3(8f, -1f, 0f);
						if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED) == i) {
							m_oItemSelectedChecker.SetActive(true);
							m_oItemSelectedChecker.transform.parent = m_aNormalArray[iLocal].transform;
							m_oItemSelectedChecker.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
							Helpers.SetText(m_oTextDescription, WeaponsDefinitions.GetItemDefinition(i, WeaponsDefinitions.WEAPONS_TYPES.HEADS, false));
						}
						// Only heads reset the preview scale to one.
						oNewObj.transform.localScale = new Vector3(1f, 1f, 1f);
						break;
					case WeaponsDefinitions.WEAPONS_TYPES.HELMETS:
						if(iNum > 99) {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroHelmet" + iNum + "Idle01");
						} else if(iNum > 9) {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroHelmet0" + iNum + "Idle01");
						} else {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroHelmet00" + iNum + "Idle01");
						}
						oNewObj.transform.localPosition = new Vector3(8f, -1f, 0f);
						if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED) == i) {
							m_oItemSelectedChecker.SetActive(true);
							m_oItemSelectedChecker.transform.parent = m_aNormalArray[iLocal].transform;
							m_oItemSelectedChecker.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
							Helpers.SetText(m_oTextDescription, WeaponsDefinitions.GetItemDefinition(i, WeaponsDefinitions.WEAPONS_TYPES.HELMETS, false));
						}
						break;
					case WeaponsDefinitions.WEAPONS_TYPES.SHIELDS:
						if(iNum > 99) {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroShield" + iNum + "Idle01");
						} else if(iNum > 9) {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroShield0" + iNum + "Idle01");
						} else {
							oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroShield00" + iNum + "Idle01");
						}
						oNewObj.transform.localPosition = new Vector3(11.5f, 5f, 0f);
						if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.SHIELD_SELECTED) == i) {
							m_oItemSelectedChecker.SetActive(true);
							m_oItemSelectedChecker.transform.parent = m_aNormalArray[iLocal].transform;
							m_oItemSelectedChecker.transform.localPosition = new UnityEngine.Vector3(0f, 0f, 0f);
							Helpers.SetText(m_oTextDescription, WeaponsDefinitions.GetItemDefinition(i, WeaponsDefinitions.WEAPONS_TYPES.SHIELDS, false));
						}
						break;
				}
				// Only unlocked slots store their preview, so the next rebuild destroys exactly
				// these.
				m_aSpritesOnPanel[iLocal] = oNewObj;
			} else {
				// The item is locked: the slot is half transparent, its collider is off so taps
				// never reach ButtonPress, and its dot is hidden.
				m_aNormalArray[iLocal].GetComponent<tk2dSprite>().color = new UnityEngine.Color(1f, 1f, 1f, 0.5f);
				m_aNormalArray[iLocal].GetComponent<UnityEngine.BoxCollider>().enabled = false;
				m_oBodyGreenDots[iLocal].SetActive(false);
			}
			iLocal++;
		}
		// The paging arrows are recomputed with the normal page size of 16.
		EvalLeftRight();
	}

	/// <summary>
	/// Para la seccion de armas, el resto arriba ^
	/// </summary>
	/// <param name="_iPage">_i page.</param>
	private void DisplayWeaponsItems(int _iPage) {
		// Mirrors DisplayNormalItems for weapons, with 8 slots per page and the big checker.
		// Player data is not refetched here, so it relies on the copy already cached.
		if(m_aSpritesOnPanel != null) {
			for(int i = 0; i < m_aSpritesOnPanel.Length; i++) {
				UnityEngine.Object.Destroy(m_aSpritesOnPanel[i]);
			}
			m_aSpritesOnPanel = null;
		}
		m_iPageDisplay = _iPage;
		m_oWeaponsPanel.SetActive(true);
		m_oNormalPanel.SetActive(false);
		m_oItemSelectedChecker.SetActive(false);
		m_oItemSelectedCheckerBig.SetActive(false);
		m_bDisplayWeapons = true;
		m_aSpritesOnPanel = new UnityEngine.GameObject[8];

		// Page p covers weapon indexes 8p to 8p+7. For example, page 3 lists weapons 24 to 31.
		int iStart = _iPage * 8;
		int iEnd = iStart + 8;
		int iLocal = 0;

		for(int i = iStart; i < iEnd; i++) {
			// As in the normal view, the cast requires weapon enum values to equal item numbers.
			int iTemp = m_oPlayerData.GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)i);
			if(iTemp > 0) { //Si lo tenemos desbloqueado
				UnityEngine.GameObject oNewObj = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemBodySprite"));

				oNewObj.transform.parent = m_aWeaponsArray[iLocal].transform;
				m_aWeaponsArray[iLocal].GetComponent<tk2dSprite>().color = new UnityEngine.Color(1f, 1f, 1f, 1f);
				m_aWeaponsArray[iLocal].GetComponent<UnityEngine.BoxCollider>().enabled = true;

				if(iTemp > 1 || iTemp == 0) {	//Si es obsoleto, booleano a FALSE (false) ya si es infinito igual, asi se desactivan los dots verdes
					// The same rule applies: only a value of exactly 1 shows the weapon dot.
					m_oWeaponGreenDots[iLocal].SetActive(false);
				} else {
					m_oWeaponGreenDots[iLocal].SetActive(true);
				}
				int iNum = i + 1; //Le sumamos uno porque lo habia declarado como cero
				if(iNum > 99) {
					oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroSword" + iNum + "Idle01");
				} else if(iNum > 9) {
					oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroSword0" + iNum + "Idle01");
				} else {
					oNewObj.GetComponent<tk2dSprite>().SetSprite("HeroSword00" + iNum + "Idle01");
				}
				oNewObj.transform.localPosition = new Vector3(0f, -6f, 0f);
				m_aSpritesOnPanel[iLocal] = oNewObj;
				// The big checker takes the preview's x and z but sits at y -10, just under the
				// sword preview at y -6.
				if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.WEAPON_SELECTED) == i) {
					m_oItemSelectedCheckerBig.SetActive(true);
					m_oItemSelectedCheckerBig.transform.parent = m_aWeaponsArray[iLocal].transform;
					m_oItemSelectedCheckerBig.transform.localPosition = new UnityEngine.Vector3(oNewObj.transform.localPosition.x, -10f, oNewObj.transform.localPosition.z);
					Helpers.SetText(m_oTextDescription, WeaponsDefinitions.GetItemDefinition(i, WeaponsDefinitions.WEAPONS_TYPES.WEAPONS, false));
				}
			} else {
				m_aWeaponsArray[iLocal].GetComponent<tk2dSprite>().color = new UnityEngine.Color(1f, 1f, 1f, 0.5f);
				m_aWeaponsArray[iLocal].GetComponent<UnityEngine.BoxCollider>().enabled = false;
				m_oWeaponGreenDots[iLocal].SetActive(false);
			}
			iLocal++;
		}
		// Passing true makes EvalLeftRight step by 8 items per page.
		EvalLeftRight(true);
	}

	/// <summary>
	/// Opens over the end panel with the armor list. Back presses switch to being ignored after 0.1
	/// s. deleteArmoryPanel later returns to the stored end panel.
	/// </summary>
	public void DisplayFromEndPanel(EndPanel _oEndPanel) {
		NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.IGNORE_BACK_PRESS, 0.1f);
		m_oPlayerData = DataCache.getPlayerData();
		// Checkers are created hidden if Start has not made them yet. DisplayNormalItems shows the
		// right one when it draws.
		if(m_oItemSelectedChecker == null) {
			m_oItemSelectedChecker = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemSelectedChecker"));
			m_oItemSelectedChecker.SetActive(false);
			m_oItemSelectedCheckerBig = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemSelectedCheckerBig"));
			m_oItemSelectedCheckerBig.SetActive(false);
		}
		m_pEndPanel = _oEndPanel;
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		DisplayPanel();
		DisplayBody();
		EvalLeftRight();
	}

	/// <summary>
	/// Opens over the win panel. The back button is routed to closeArmoryPanel, so back behaves
	/// like tapping outside.
	/// </summary>
	public void DisplayFromWinPanel(WinPanel _oWinPanel) {
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.WIN_ARMORY, closeArmoryPanel);
		m_oPlayerData = DataCache.getPlayerData();
		if(m_oItemSelectedChecker == null) {
			m_oItemSelectedChecker = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemSelectedChecker"));
			m_oItemSelectedChecker.SetActive(false);
			m_oItemSelectedCheckerBig = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemSelectedCheckerBig"));
			m_oItemSelectedCheckerBig.SetActive(false);
		}
		m_pWinPanel = _oWinPanel;
		gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		DisplayPanel();
		// The blockers are turned on after DisplayPanel, which turns them off on non-slow devices.
		// Reversing the order would leave them off.
		m_oBlock1.SetActive(true);
		m_oBlock2.SetActive(true);
		m_oBlock3.SetActive(true);
		m_oBlock4.SetActive(true);
		DisplayBody();
		EvalLeftRight();
	}

	/// <summary>
	/// Opens from the coin panel without storing an owner, so deleteArmoryPanel acts on whichever
	/// owner fields are already set. It calls neither DisplayBody nor EvalLeftRight, so the grid
	/// keeps its previous state.
	/// </summary>
	public void DisplayFromCoinPanel() {
		m_oPlayerData = DataCache.getPlayerData();
		if(m_oItemSelectedChecker == null) {
			m_oItemSelectedChecker = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemSelectedChecker"));
			m_oItemSelectedChecker.SetActive(false);
			m_oItemSelectedCheckerBig = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemSelectedCheckerBig"));
			m_oItemSelectedCheckerBig.SetActive(false);
		}
		// In the game scene the panel is centred. Elsewhere the map HUD is told it cannot close,
		// and the panel sits 27 units lower, as in DisplayFromMapScene.
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE) {
			gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		} else {
			DataCache.getMapSceneController().m_bCanCloseHud = false;
			DataCache.getMapSceneController().ModCantClose();
			gameObject.transform.localPosition = new Vector3(0f, -27f, 0f);
			// TapOnArea has an effect here only if a map owner was stored by an earlier
			// DisplayFromMapScene.
			TapOnArea();
		}
		DisplayPanel();
		m_oBlock1.SetActive(true);
		m_oBlock2.SetActive(true);
		m_oBlock3.SetActive(true);
		m_oBlock4.SetActive(true);
	}

	/// <summary>
	/// Opens over the map. It stores the map controller so that closing re-enables its movement,
	/// actions and buttons, and it lowers the panel by 27 units.
	/// </summary>
	public void DisplayFromMapScene(MapSceneController _oMapSceneController) {
		NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.MAP_ARMORY, 0.1f);
		m_oPlayerData = DataCache.getPlayerData();
		if(m_oItemSelectedChecker == null) {
			m_oItemSelectedChecker = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemSelectedChecker"));
			m_oItemSelectedChecker.SetActive(false);
			m_oItemSelectedCheckerBig = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Prefabs/ItemSelectedCheckerBig"));
			m_oItemSelectedCheckerBig.SetActive(false);
		}
		// With this owner set, equip changes also reload the map's player dummy.
		m_pMapScene = _oMapSceneController;
		gameObject.transform.localPosition = new Vector3(0f, -27f, 0f);
		DisplayPanel();
		DisplayBody();
		EvalLeftRight();
		this.Invoke("DisableMapButtons", 0.1f);//Deshabilitamos todos los botones del Map Layer
	}

	/// <summary>
	/// Called by name through Invoke 0.1 s after opening, so renaming it breaks those calls. It
	/// acts only when the map scene is the displayed stage.
	/// </summary>
	void DisableMapButtons() {
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE) {
			DataCache.getMapSceneController().DisableButtons();
		}
	}

	/// <summary>
	/// Called after most taps and redraws. While a map owner is stored, it calls ModCantClose on
	/// the map controller fetched from DataCache.
	/// </summary>
	public void TapOnArea() {
		if(m_pMapScene != null) {
			DataCache.getMapSceneController().ModCantClose();
		}
	}

	/// <summary>
	/// Shared opening step for every entry point. It clears the modified flag so that closing saves
	/// only after a new equip, activates the panel, and runs the tutorial the first time.
	/// </summary>
	public void DisplayPanel() {
		m_bDataModified = false;
		gameObject.SetActive(true);
		if(!DataCache.SLOW_DEVICE) {
			// On non-slow devices the heads overlay is reactivated and tinted to half-transparent
			// black over 0.3 s, and then the whole panel fades in. Slow devices skip all animation
			// and leave the blockers unchanged.
			if(m_oHeadBlockButton != null) {
				m_oHeadBlockButton.SetActive(false);
			}
			if(m_oHeadBlockButton != null) {
				m_oHeadBlockButton.SetActive(true);
				Go.addTween(new GoTween(m_oHeadBlockButton.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig()
				            .colorProp("color", new UnityEngine.Color(0f, 0f, 0f, 0.5f), false)));
			}
			Helpers.FadeInRecursive(gameObject);
			m_oBlock1.SetActive(false);
			m_oBlock2.SetActive(false);
			m_oBlock3.SetActive(false);
			m_oBlock4.SetActive(false);
		}
		// On the first opening, tutorial step 1 is shown and TUT_ARMORY is set to 1 at once, so
		// later openings skip the tutorial. After this call TapTutorial leaves the step counter at
		// 2.
		if(DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_ARMORY) == 0) {
			m_oTutorialItem.SetActive(true);
			if(!DataCache.SLOW_DEVICE) {
				Helpers.FadeInRecursive(m_oTutorialItem);
			}
			iTutorialStep = 1;
			TapTutorial();
			DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_ARMORY, 1);
		}
		this.Invoke("DisableMapButtons", 0.1f);//Deshabilitamos todos los botones del Map Layer
	}

	/// <summary>
	/// Fades out and schedules deleteArmoryPanel 0.3 s later. Map movement and the MAP_BASE back
	/// state are restored immediately, whichever owner opened the panel.
	/// </summary>
	public void closeArmoryPanel() {
		if(!DataCache.SLOW_DEVICE) {
			Helpers.FadeOutRecursive(gameObject);
		}
		this.Invoke("deleteArmoryPanel", 0.3f);
		if(m_pMapScene != null) {
			m_pMapScene.EnableMovement();
		}
		// Only an actual equip change sets m_bDataModified. In that case player data is saved at
		// once, and the social save is scheduled at 0.29 s, ahead of the 0.3 s deletion.
		if(m_bDataModified) {
			DataCache.getPlayerData().SaveData();
			this.Invoke("SaveSocial", 0.29f);
		}
		// Blockers are cleared here regardless of device speed, so a later opening from the map
		// does not start with them on.
		m_oBlock1.SetActive(false);
		m_oBlock2.SetActive(false);
		m_oBlock3.SetActive(false);
		m_oBlock4.SetActive(false);
		NoodleBackHandler.setState(NoodleBackHandler.State.MAP_BASE);
	}

	/// <summary>
	/// Called by name through Invoke from closeArmoryPanel, so renaming it breaks that call.
	/// </summary>
	public void SaveSocial() {
		DataCache.getPlayerData().SaveSocial(false);
	}

	/// <summary>
	/// Called by name 0.3 s after closing. End and win owners get their own panel back, and this
	/// object is destroyed. A map owner re-enables actions and buttons and keeps this object alive
	/// but inactive. With no owner set, nothing happens.
	/// </summary>
	public void deleteArmoryPanel() {
		if(m_pEndPanel != null) {
			m_pEndPanel.DisplayOutside();
			UnityEngine.Object.Destroy(gameObject);
		}
		if(m_pWinPanel != null) {
			m_pWinPanel.DisplayPanelFromOutside();
			UnityEngine.Object.Destroy(gameObject);
		}
		if(m_pMapScene != null) {
			m_pMapScene.m_bCanDoSomething = true;
			gameObject.SetActive(false);
			if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE) {
				DataCache.getMapSceneController().EnableButtons();
			}
		}
	}

	/// <summary>
	/// Left is enabled on any page after the first. Right is enabled when any unlocked item of
	/// m_eTypeDisplay exists from the start of the next page up to index 255. Empty pages in
	/// between can still be reached by stepping through them.
	/// </summary>
	void EvalLeftRight(bool _bWeapons = false) {
		bool bLeft = false;
		bool bRight = false;
		if(m_iPageDisplay == 0) {
			bLeft = false;
		} else {
			bLeft = true;
		}

		int iCant = 0;
		if(_bWeapons) {
			iCant = 8;
		} else {
			iCant = 16;
		}
		// Once page times page size exceeds 256, no scan is done and right stays disabled.
		if(m_iPageDisplay * iCant > 256) {
			bRight = false;
		} else {
			int items = 0;
			// Scanning starts after the current page, so items on this page never enable the right
			// arrow. Normal page 0 scans 16 to 255, and weapons page 2 scans 24 to 255.
			int iStart = (m_iPageDisplay + 1) * iCant;
			// The loop keeps running after a hit; items only records that one was found.
			for(int i = iStart; i < 256; i++) {
				switch(m_eTypeDisplay) {
					case WeaponsDefinitions.WEAPONS_TYPES.ARMORS:
						if(m_oPlayerData.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)i) > 0) {
							items = 1;
						}
						break;
					case WeaponsDefinitions.WEAPONS_TYPES.HEADS:
						if(m_oPlayerData.GetHeadValue((WeaponsDefinitions.HEADS_DEF)i) > 0) {
							items = 1;
						}
						break;
					case WeaponsDefinitions.WEAPONS_TYPES.HELMETS:
						if(m_oPlayerData.GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)i) > 0) {
							items = 1;
						}
						break;
					case WeaponsDefinitions.WEAPONS_TYPES.SHIELDS:
						if(m_oPlayerData.GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)i) > 0) {
							items = 1;
						}
						break;
					case WeaponsDefinitions.WEAPONS_TYPES.WEAPONS:
						if(m_oPlayerData.GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)i) > 0) {
							items = 1;
						}
						break;
				}
			}
			if(items > 0) {
				bRight = true;
			} else {
				bRight = false;
			}
		}

		// These flags are cached for PassLeft and PassRight. Disabled arrows are drawn at half
		// alpha with their colliders off.
		m_bLeftEnabled = bLeft;
		m_bRightEnabled = bRight;

		if(bLeft) {
			m_oLeftButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
			m_oLeftButton.GetComponent<BoxCollider>().enabled = true;
		} else {
			m_oLeftButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);
			m_oLeftButton.GetComponent<BoxCollider>().enabled = false;
		}

		if(bRight) {
			m_oRightButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
			m_oRightButton.GetComponent<BoxCollider>().enabled = true;
		} else {
			m_oRightButton.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 0.5f);
			m_oRightButton.GetComponent<BoxCollider>().enabled = false;
		}
		TapOnArea();
	}

	/// <summary>
	/// The click sound plays even when the arrow is disabled. The page moves only when
	/// EvalLeftRight allowed it.
	/// </summary>
	public void PassLeft() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(m_bLeftEnabled) {
			if(m_bDisplayWeapons) {
				DisplayWeaponsItems(m_iPageDisplay - 1);
			} else {
				DisplayNormalItems(m_iPageDisplay - 1, m_eTypeDisplay);
			}
		}
		TapOnArea();
	}

	public void PassRight() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(m_bRightEnabled) {
			if(m_bDisplayWeapons) {
				DisplayWeaponsItems(m_iPageDisplay + 1);
			} else {
				DisplayNormalItems(m_iPageDisplay + 1, m_eTypeDisplay);
			}
		}
		TapOnArea();
	}

	/// <summary>
	/// Switching category opens the page that holds the equipped item. Selection 20 gives page
	/// 20/16 = 1. Tapping the category already shown only plays the sound.
	/// </summary>
	public void DisplayHead() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(m_eTypeDisplay != WeaponsDefinitions.WEAPONS_TYPES.HEADS) {
			m_eTypeDisplay = WeaponsDefinitions.WEAPONS_TYPES.HEADS;
			int iSelectedItem = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED);
			int iPage = iSelectedItem / 16;
			DisplayNormalItems(iPage, m_eTypeDisplay);
		}
	}

	public void DisplayHelmet() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(m_eTypeDisplay != WeaponsDefinitions.WEAPONS_TYPES.HELMETS) {
			m_eTypeDisplay = WeaponsDefinitions.WEAPONS_TYPES.HELMETS;
			int iSelectedItem = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED);
			int iPage = iSelectedItem / 16;
			DisplayNormalItems(iPage, m_eTypeDisplay);
		}
	}

	public void DisplayBody() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(m_eTypeDisplay != WeaponsDefinitions.WEAPONS_TYPES.ARMORS) {
			m_eTypeDisplay = WeaponsDefinitions.WEAPONS_TYPES.ARMORS;
			int iSelectedItem = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.ARMOR_SELECTED);
			int iPage = iSelectedItem / 16;
			DisplayNormalItems(iPage, m_eTypeDisplay);
		}
	}

	public void DisplayShields() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(m_eTypeDisplay != WeaponsDefinitions.WEAPONS_TYPES.SHIELDS) {
			m_eTypeDisplay = WeaponsDefinitions.WEAPONS_TYPES.SHIELDS;
			int iSelectedItem = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.SHIELD_SELECTED);
			int iPage = iSelectedItem / 16;
			DisplayNormalItems(iPage, m_eTypeDisplay);
		}
	}

	/// <summary>
	/// Weapons are paged by 8, so selection 20 opens page 2 instead.
	/// </summary>
	public void DisplayWeapons() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(m_eTypeDisplay != WeaponsDefinitions.WEAPONS_TYPES.WEAPONS) {
			m_eTypeDisplay = WeaponsDefinitions.WEAPONS_TYPES.WEAPONS;
			int iSelectedItem = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.WEAPON_SELECTED);
			int iPage = iSelectedItem / 8;
			DisplayWeaponsItems(iPage);
		}
	}

	/// <summary>
	/// Does nothing once the overlay reference is null. With 1000 coins or more, it removes the
	/// overlay, spends 1000 coins and adds 1000 to the coins-used achievement count.
	/// </summary>
	public void UnlockHeads() {
		if(m_oHeadBlockButton != null) {
			if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_COINS) >= 1000) {
				if(DataCache.SLOW_DEVICE) {
					m_oHeadBlockButton.SetActive(false);
				} else {
					Helpers.FadeOutRecursiveDeactive(m_oHeadBlockButton);
				}
				m_oHeadBlockButton = null;
				m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_COINS, -1000);
				m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_USED, 1000);
			} else {
				// Without enough coins, the coin panel opens from the armory. This panel is hidden
				// in the game scene and closed through deleteArmoryPanel elsewhere.
				DataCache.getCoinsPanel().DisplayFromArmory(this);
				if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE) {
					gameObject.SetActive(false);
				} else {
					deleteArmoryPanel();
				}
			}
		}
	}

	private void DeactivePanel() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Slot numbers become item indexes as page*16+slot for normal categories, so page 1 slot 4
	/// gives item 20, and as page*8+slot for weapons. Nothing changes when the tapped item is
	/// already equipped or still locked.
	/// </summary>
	private void ButtonPress(bool _bNormal, int _iNum) {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		int iNum = 0;
		if(_bNormal) {
			iNum = m_iPageDisplay * 16 + _iNum;
			switch(m_eTypeDisplay) {
				case WeaponsDefinitions.WEAPONS_TYPES.ARMORS:
					if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.ARMOR_SELECTED) != iNum && m_oPlayerData.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)iNum) > 0) {
						// The order matters. The old item's modifiers are removed using the old
						// selection while it is still stored, then the new selection is stored,
						// then its modifiers are added. Swapping the first two steps would
						// subtract the new item's bonuses instead.
						LaunchLessToEquipType(WeaponsDefinitions.WEAPONS_TYPES.ARMORS, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.ARMOR_SELECTED));
						m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.ARMOR_SELECTED, iNum);
						LaunchAddToEquipType(WeaponsDefinitions.WEAPONS_TYPES.ARMORS, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.ARMOR_SELECTED));
						// An equipped value of 1 is raised to 2, which hides that item's green dot
						// on the redraw below.
						if(m_oPlayerData.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.ARMOR_SELECTED)) == 1) {
							//No usarla 50 veces para desbloquear otra
							m_oPlayerData.AddArmorValue((WeaponsDefinitions.ARMORS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.ARMOR_SELECTED), 1);
						}
						// After the swap, the equipped sprites, the current page and the panel
						// dummy are refreshed. The map dummy is refreshed too when a map owner
						// exists, and the change is marked for saving on close.
						RefreshButtonsItems();
						DisplayNormalItems(m_iPageDisplay, m_eTypeDisplay);
						m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
						if(m_pMapScene != null) {
							//Actualizamos el dummy del mapa
							m_pMapScene.m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
						}
						m_bDataModified = true;
					}
					break;
				case WeaponsDefinitions.WEAPONS_TYPES.HEADS:
					if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED) != iNum && m_oPlayerData.GetHeadValue((WeaponsDefinitions.HEADS_DEF)iNum) > 0) {
						LaunchLessToEquipType(WeaponsDefinitions.WEAPONS_TYPES.HEADS, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED));
						m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED, iNum);
						LaunchAddToEquipType(WeaponsDefinitions.WEAPONS_TYPES.HEADS, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED));
						if(m_oPlayerData.GetHeadValue((WeaponsDefinitions.HEADS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED)) == 1) {
							//No usarla 50 veces para desbloquear otra
							m_oPlayerData.AddHeadValue((WeaponsDefinitions.HEADS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED), 1);
						}
						RefreshButtonsItems();
						DisplayNormalItems(m_iPageDisplay, m_eTypeDisplay);
						m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
						if(m_pMapScene != null) {
							//Actualizamos el dummy del mapa
							m_pMapScene.m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
						}
						m_bDataModified = true;
					}
					break;
				case WeaponsDefinitions.WEAPONS_TYPES.HELMETS:
					if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED) != iNum && m_oPlayerData.GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)iNum) > 0) {
						LaunchLessToEquipType(WeaponsDefinitions.WEAPONS_TYPES.HELMETS, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED));
						m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED, iNum);
						LaunchAddToEquipType(WeaponsDefinitions.WEAPONS_TYPES.HELMETS, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED));
						if(m_oPlayerData.GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED)) == 1) {
							//No usarla 50 veces para desbloquear otra
							m_oPlayerData.AddHelmetValue((WeaponsDefinitions.HELMETS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED), 1);
						}
						RefreshButtonsItems();
						DisplayNormalItems(m_iPageDisplay, m_eTypeDisplay);
						m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
						if(m_pMapScene != null) {
							//Actualizamos el dummy del mapa
							m_pMapScene.m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
						}
						m_bDataModified = true;
					}
					break;
				case WeaponsDefinitions.WEAPONS_TYPES.SHIELDS:
					if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.SHIELD_SELECTED) != iNum && m_oPlayerData.GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)iNum) > 0) {
						LaunchLessToEquipType(WeaponsDefinitions.WEAPONS_TYPES.SHIELDS, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.SHIELD_SELECTED));
						m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.SHIELD_SELECTED, iNum);
						LaunchAddToEquipType(WeaponsDefinitions.WEAPONS_TYPES.SHIELDS, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.SHIELD_SELECTED));
						if(m_oPlayerData.GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.SHIELD_SELECTED)) == 1) {
							//No usarla 50 veces para desbloquear otra
							m_oPlayerData.AddShieldValue((WeaponsDefinitions.SHIELDS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.SHIELD_SELECTED), 1);
						}
						RefreshButtonsItems();
						DisplayNormalItems(m_iPageDisplay, m_eTypeDisplay);
						m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
						if(m_pMapScene != null) {
							//Actualizamos el dummy del mapa
							m_pMapScene.m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
						}
						m_bDataModified = true;
					}
					break;
			}
		} else {
			// Weapons use 8 items per page, and otherwise follow the same remove, store, add, bump
			// and redraw steps.
			iNum = m_iPageDisplay * 8 + _iNum;
			if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.WEAPON_SELECTED) != iNum && m_oPlayerData.GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)iNum) > 0) {
				LaunchLessToEquipType(WeaponsDefinitions.WEAPONS_TYPES.WEAPONS, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.WEAPON_SELECTED));
				m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.WEAPON_SELECTED, iNum);
				LaunchAddToEquipType(WeaponsDefinitions.WEAPONS_TYPES.WEAPONS, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.WEAPON_SELECTED));
				if(m_oPlayerData.GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.WEAPON_SELECTED)) == 1) {
					//No usarla 50 veces para desbloquear otra
					m_oPlayerData.AddWeaponValue((WeaponsDefinitions.WEAPONS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.WEAPON_SELECTED), 1);
				}
				RefreshButtonsItems();
				DisplayWeaponsItems(m_iPageDisplay);
				m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
				if(m_pMapScene != null) {
					//Actualizamos el dummy del mapa
					m_pMapScene.m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
				}
				m_bDataModified = true;
			}
		}
		TapOnArea();
	}

	/// <summary>
	/// Undoes an item's effects. Each item has two skill entries, each with a modifier type and
	/// value from WeaponsDefinitions, and each value is subtracted from its modifier. NONE and any
	/// type without a case change nothing.
	/// </summary>
	private void LaunchLessToEquipType(WeaponsDefinitions.WEAPONS_TYPES _eType, int _iNum) {
		for(int i = 0; i < 2; i++) {
			int iLocalTempValue = WeaponsDefinitions.GetWeaponSkillValue(_iNum, _eType, i);
			DEFS.MODIFICABLE_TYPES eLocalMod = WeaponsDefinitions.GetWeaponSkill(_iNum, _eType, i);
			switch(eLocalMod)
			{
				case DEFS.MODIFICABLE_TYPES.NONE:
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_ATTACK:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_ATTACK, -iLocalTempValue);
					AddRedToAttack();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MAGIC:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MAGIC, -iLocalTempValue);
					AddRedToMagic();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MANA:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MANA, -iLocalTempValue);
					// Mana also lowers the mana quantity by five times the value, so a value of 3
					// removes 15. Health does the same with the health quantity.
					m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY, -(iLocalTempValue * 5));
					AddRedToMana();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_DEFENSE, -iLocalTempValue);
					AddRedToDefense();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_HEALTH:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_HEALTH, -iLocalTempValue);
					m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY, -(iLocalTempValue * 5));
					AddRedToHealth();
					break;
				// Element modifiers also decrement the element's equipped counter read by
				// UpdateLabels, and mark the label red.
				case DEFS.MODIFICABLE_TYPES.MOD_FIRE:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_FIRE, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED, -1);
					AddRedToFire();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_EARTH:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_EARTH, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.EARTH_EQUIPED, -1);
					AddRedToEarth();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_WATER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_WATER, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.WATER_EQUIPED, -1);
					AddRedToWater();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_AIR:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_AIR, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.AIR_EQUIPED, -1);
					AddRedToAir();
					break;
				// Percentage and jewel element modifiers adjust the counter too but attach no
				// color effect.
				case DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED, -1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.EARTH_EQUIPED, -1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_WATER_PER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_WATER_PER, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.WATER_EQUIPED, -1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_AIR_PER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_AIR_PER, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.AIR_EQUIPED, -1);
					break;
				//El resto lo añadimos de forma general
				case DEFS.MODIFICABLE_TYPES.MOD_ATTACK_PER:
				case DEFS.MODIFICABLE_TYPES.MOD_MAGIC_PER:
				case DEFS.MODIFICABLE_TYPES.MOD_MANA_PER:
				case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE_PER:
				case DEFS.MODIFICABLE_TYPES.MOD_HEALTH_PER:
				case DEFS.MODIFICABLE_TYPES.MOD_EXPERIENCE:
				case DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT:
				case DEFS.MODIFICABLE_TYPES.MOD_CHEST_LUCKY:
				case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_LIFE:
				case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_POWER:
				case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_VELOCITY:
				case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_DEFENSE:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_ATTACK:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MAGIC:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MANA:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_DEFENSE:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_HEALTH:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_COINS:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_FETCH:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_MULTIPLES:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_BOMBS:
				case DEFS.MODIFICABLE_TYPES.MOD_LESS_CURSES:
				case DEFS.MODIFICABLE_TYPES.MOD_WEAKER_TOTEM:
				case DEFS.MODIFICABLE_TYPES.MOD_VAMPIRIC_WEAPON:
					// The grouped types only have their modifier changed, with no label color and
					// no counter.
					m_oPlayerData.AddModValue(eLocalMod, -iLocalTempValue);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED, -1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.EARTH_EQUIPED, -1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.WATER_EQUIPED, -1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR, -iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.AIR_EQUIPED, -1);
					break;
			}
		}
		// Labels are refreshed here, so the totals briefly show the old item removed before the
		// new one is added.
		UpdateLabels();
	}

	/// <summary>
	/// Mirror of LaunchLessToEquipType: it adds the values, marks labels green and increments the
	/// counters. A Less/Add pair for the same type and index therefore leaves every modifier as
	/// before.
	/// </summary>
	private void LaunchAddToEquipType(WeaponsDefinitions.WEAPONS_TYPES _eType, int _iNum) {
		for(int i = 0; i < 2; i++) {
			int iLocalTempValue = WeaponsDefinitions.GetWeaponSkillValue(_iNum, _eType, i);
			DEFS.MODIFICABLE_TYPES eLocalMod = WeaponsDefinitions.GetWeaponSkill(_iNum, _eType, i);
			switch(eLocalMod)
			{
				case DEFS.MODIFICABLE_TYPES.NONE:
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_ATTACK:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_ATTACK, iLocalTempValue);
					AddGreenToAttack();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MAGIC:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MAGIC, iLocalTempValue);
					AddGreenToMagic();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MANA:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MANA, iLocalTempValue);
					// Mana quantity rises by five per point, so a value of 2 adds 10. Health
					// quantity follows the same rule.
					m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY, (iLocalTempValue * 5));
					AddGreenToMana();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_DEFENSE, iLocalTempValue);
					AddGreenToDefense();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_HEALTH:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_HEALTH, iLocalTempValue);
					m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY, (iLocalTempValue * 5));
					AddGreenToHealth();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_FIRE:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_FIRE, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED, 1);
					AddGreenToFire();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_EARTH:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_EARTH, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.EARTH_EQUIPED, 1);
					AddGreenToEarth();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_WATER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_WATER, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.WATER_EQUIPED, 1);
					AddGreenToWater();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_AIR:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_AIR, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.AIR_EQUIPED, 1);
					AddGreenToAir();
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED, 1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.EARTH_EQUIPED, 1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_WATER_PER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_WATER_PER, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.WATER_EQUIPED, 1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_AIR_PER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_AIR_PER, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.AIR_EQUIPED, 1);
					break;
				//El resto lo añadimos de forma general
				case DEFS.MODIFICABLE_TYPES.MOD_ATTACK_PER:
				case DEFS.MODIFICABLE_TYPES.MOD_MAGIC_PER:
				case DEFS.MODIFICABLE_TYPES.MOD_MANA_PER:
				case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE_PER:
				case DEFS.MODIFICABLE_TYPES.MOD_HEALTH_PER:
				case DEFS.MODIFICABLE_TYPES.MOD_EXPERIENCE:
				case DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT:
				case DEFS.MODIFICABLE_TYPES.MOD_CHEST_LUCKY:
				case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_LIFE:
				case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_POWER:
				case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_VELOCITY:
				case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_DEFENSE:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_ATTACK:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MAGIC:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MANA:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_DEFENSE:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_HEALTH:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_COINS:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_FETCH:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_MULTIPLES:
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_BOMBS:
				case DEFS.MODIFICABLE_TYPES.MOD_LESS_CURSES:
				case DEFS.MODIFICABLE_TYPES.MOD_WEAKER_TOTEM:
				case DEFS.MODIFICABLE_TYPES.MOD_VAMPIRIC_WEAPON:
					m_oPlayerData.AddModValue(eLocalMod, iLocalTempValue);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED, 1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.EARTH_EQUIPED, 1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.WATER_EQUIPED, 1);
					break;
				case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR:
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR, iLocalTempValue);
					m_oPlayerData.AddModValue(DEFS.MODIFICABLE_TYPES.AIR_EQUIPED, 1);
					break;
			}
		}
		// Labels now show totals that include the newly equipped item.
		UpdateLabels();
	}

	/// <summary>
	/// Each call attaches another ColorTextRed component to the label object. The visible effect
	/// comes from that component.
	/// </summary>
	public void AddRedToAttack() {
		m_oAttackValue.AddComponent<ColorTextRed>();
	}
	public void AddRedToMagic() {
		m_oMagicValue.AddComponent<ColorTextRed>();
	}
	public void AddRedToDefense() {
		m_oDefenseValue.AddComponent<ColorTextRed>();
	}
	public void AddRedToHealth() {
		m_oHealthValue.AddComponent<ColorTextRed>();
	}
	public void AddRedToMana() {
		m_oManaValue.AddComponent<ColorTextRed>();
	}
	public void AddRedToFire() {
		m_oFireValue.AddComponent<ColorTextRed>();
	}
	public void AddRedToWater() {
		m_oWaterValue.AddComponent<ColorTextRed>();
	}
	public void AddRedToAir() {
		m_oAirValue.AddComponent<ColorTextRed>();
	}
	public void AddRedToEarth() {
		m_oEarthValue.AddComponent<ColorTextRed>();
	}
	/// <summary>
	/// Green counterparts, attached when LaunchAddToEquipType raises a stat. Each call adds another
	/// component instance.
	/// </summary>
	public void AddGreenToAttack() {
		m_oAttackValue.AddComponent<ColorTextGreen>();
	}
	public void AddGreenToMagic() {
		m_oMagicValue.AddComponent<ColorTextGreen>();
	}
	public void AddGreenToDefense() {
		m_oDefenseValue.AddComponent<ColorTextGreen>();
	}
	public void AddGreenToHealth() {
		m_oHealthValue.AddComponent<ColorTextGreen>();
	}
	public void AddGreenToMana() {
		m_oManaValue.AddComponent<ColorTextGreen>();
	}
	public void AddGreenToFire() {
		m_oFireValue.AddComponent<ColorTextGreen>();
	}
	public void AddGreenToWater() {
		m_oWaterValue.AddComponent<ColorTextGreen>();
	}
	public void AddGreenToAir() {
		m_oAirValue.AddComponent<ColorTextGreen>();
	}
	public void AddGreenToEarth() {
		m_oEarthValue.AddComponent<ColorTextGreen>();
	}

///BOTONES : ---------------------------------------
	public void NButton01() {
		// Each NButtonNN tap passes slot NN-1 to ButtonPress, so NButton01 passes 0 and NButton17
		// to NButton20 pass 16 to 19.
		ButtonPress(true, 0);
	}
	public void NButton02() {
		ButtonPress(true, 1);
	}
	public void NButton03() {
		ButtonPress(true, 2);
	}
	public void NButton04() {
		ButtonPress(true, 3);
	}
	public void NButton05() {
		ButtonPress(true, 4);
	}
	public void NButton06() {
		ButtonPress(true, 5);
	}
	public void NButton07() {
		ButtonPress(true, 6);
	}
	public void NButton08() {
		ButtonPress(true, 7);
	}
	public void NButton09() {
		ButtonPress(true, 8);
	}
	public void NButton10() {
		ButtonPress(true, 9);
	}
	public void NButton11() {
		ButtonPress(true, 10);
	}
	public void NButton12() {
		ButtonPress(true, 11);
	}
	public void NButton13() {
		ButtonPress(true, 12);
	}
	public void NButton14() {
		ButtonPress(true, 13);
	}
	public void NButton15() {
		ButtonPress(true, 14);
	}
	public void NButton16() {
		ButtonPress(true, 15);
	}
	public void NButton17() {
		ButtonPress(true, 16);
	}
	public void NButton18() {
		ButtonPress(true, 17);
	}
	public void NButton19() {
		ButtonPress(true, 18);
	}
	public void NButton20() {
		ButtonPress(true, 19);
	}
	public void WButton01() {
		// Each WButtonNN tap passes weapon slot NN-1, so WButton09 and WButton10 pass 8 and 9.
		ButtonPress(false, 0);
	}
	public void WButton02() {
		ButtonPress(false, 1);
	}
	public void WButton03() {
		ButtonPress(false, 2);
	}
	public void WButton04() {
		ButtonPress(false, 3);
	}
	public void WButton05() {
		ButtonPress(false, 4);
	}
	public void WButton06() {
		ButtonPress(false, 5);
	}
	public void WButton07() {
		ButtonPress(false, 6);
	}
	public void WButton08() {
		ButtonPress(false, 7);
	}
	public void WButton09() {
		ButtonPress(false, 8);
	}
	public void WButton10() {
		ButtonPress(false, 9);
	}
	/////  TUTORIAL  -------
	void TapTutorial() {
		// Steps 1 to 7 show their text, place the arrow and advance the counter. The call made at
		// step 8 removes the tutorial object: slow devices destroy it at once, and other devices
		// fade it out first.
		m_oTutorialItem.SetActive(true);
		if(iTutorialStep < 8) {
			Helpers.SetText(m_oTutorialText, SetTutorialItemText());
			// Steps 3 to 6, whose texts name helmets, armors, shields or items, and weapons, put
			// the arrow at fixed local positions. Steps 1, 2 and 7 move it to y -300.
			switch(iTutorialStep) {
				default:
					Helpers.SetLocalPositionY(m_oTutorialArrow, -300f);
					break;
				case 3:
					Helpers.SetLocalPosition(m_oTutorialArrow, -30, -87, 0);
					break;
				case 4:
					Helpers.SetLocalPosition(m_oTutorialArrow, -30, -107, 0);
					break;
				case 5:
					Helpers.SetLocalPosition(m_oTutorialArrow, -30, -126, 0);
					break;
				case 6:
					Helpers.SetLocalPosition(m_oTutorialArrow, 74, -76, 0);
					break;
			}
			iTutorialStep++;
		} else {
			if(DataCache.SLOW_DEVICE) {
				UnityEngine.Object.Destroy(m_oTutorialItem);
			} else {
				Helpers.FadeOutDestroyRecursive(m_oTutorialItem);
			}
		}
	}
	string SetTutorialItemText() {
		// Picks the text for the current step in the selected language: Spanish, French, German or
		// Russian, with English for any other language.
		switch(DataCache.m_eLanguageSelected) {
			case SystemLanguage.Spanish:
				switch(iTutorialStep) {
					case 1:
						return "Esta es la armería. Puedes navegar a través de todo el equipamiento desbloqueado.";
					case 2:
						return "Equipa los diferentes objetos y compara las estadísticas para ver cual te sienta mejor.";
					case 3:
						return "Puedes explorar, Cascos,";
					case 4:
						return "Armaduras,";
					case 5:
						return "Escudos o Accesorios,";
					case 6:
						return "Armas";
					case 7:
						return "Pulsa fuera de la ventana para cerrarla";
				}
				break;
			case SystemLanguage.French:
				switch(iTutorialStep) {
					case 1:
						return "Voici le panneau de l'armurerie. Tu peux y naviguer entre les différents équipements débloqués.";
					case 2:
						return "Équipe-toi à l'aide des objets et compare tes statistiques pour savoir quel équipement te convient le mieux.";
					case 3:
						return "Tu peux voir les casques,";
					case 4:
						return "Armures,";
					case 5:
						return "Boucliers ou objets,";
					case 6:
						return "Armes";
					case 7:
						return "Appuie en dehors de la fenêtre pour la fermer";
				}
				break;
			case SystemLanguage.German:
				switch(iTutorialStep) {
					case 1:
						return "Das ist das Waffenarsenal. Du kannst durch all die freigeschaltete Ausrüstung navigieren.";
					case 2:
						return "Statte dich mit verschiedenen Sachen aus und vergleiche mit den aktuellen Statistiken, was besser zu dir passt";
					case 3:
						return "Du kannst dir Helme ansehen,";
					case 4:
						return "Rüstung,";
					case 5:
						return "Schilder oder andere Sachen,";
					case 6:
						return "Waffen";
					case 7:
						return "Tippe außerhalb des Fensters, um es zu schließen";
				}
				break;
			case SystemLanguage.Russian:
				switch(iTutorialStep) {
					case 1:
						return "Это панель амуниции. Ты можешь просматривать доступное оружие.";
					case 2:
						return "Пробуй разные виды и сравнивай статистику, выбирай лучшее.";
					case 3:
						return "Ты можешь просмотреть шлемы,";
					case 4:
						return "Доспехи,";
					case 5:
						return "Щиты или другие виды,";
					case 6:
						return "Оружие";
					case 7:
						return "Коснись экрана вне окна, чтобы его закрыть.";
				}
				break;
			default:
				switch(iTutorialStep) {
					case 1:
						return "This is the armory panel. You can navigate through your different unlocked equipment.";
					case 2:
						return "Equip the different items and compare with your actual stats to see who fits better on you";
					case 3:
						return "You can explore, helmets,";
					case 4:
						return "Armors,";
					case 5:
						return "Shields or items,";
					case 6:
						return "Weapons";
					case 7:
						return "Tap outside of the window to close it";
				}
				break;
		}
		// A step outside 1 to 7 leaves the inner switch and ends here with an empty string.
		// TapTutorial calls this only for steps below 8, starting from 1.
		return string.Empty;
	}
}
