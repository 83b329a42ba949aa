using UnityEngine;

/// <summary>
/// Shows what a reward chest gave (Prefabs/NewPriceDisplay), made by RewardChest.TapItem. The chest
/// has already credited the prize and destroys itself 0.6 s after the tap, so this display takes
/// over: it stays for a moment (or until tapped) and then goes on. In the battle it opens the win
/// panel, which the chest no longer does; on the map it saves (through the daily login popup when
/// the chest is its prize) and refreshes the HUD counters.
/// </summary>
public class NewPriceDisplay : MonoBehaviour {

	public GameObject m_oPriceSprite;
	public GameObject m_oPriceText;

	private bool m_bCanDoSomething = false;

	public void Initialize(GameObject _oChest, ChestPrice _oPrice) {
		// Shown where the chest is, just in front of it.
		transform.parent = _oChest.transform.parent;
		transform.localPosition = _oChest.transform.localPosition + new Vector3(0f, 0f, -1f);

		m_oPriceSprite.GetComponent<tk2dSprite>().SetSprite(GetPriceSprite(_oPrice));
		Helpers.SetText(m_oPriceText, GetPriceText(_oPrice));
		Helpers.ScaleInActive(gameObject);

		m_bCanDoSomething = true;
		if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE) {
			NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.GAME_REWARD, TapPrice);
		}
		Invoke("TapPrice", 2.5f);
	}

	public void TapPrice() {
		if (!m_bCanDoSomething)
			return;
		m_bCanDoSomething = false;
		CancelInvoke("TapPrice");

		if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE) {
			// The win panel records and saves the stage, the prize with it.
			DataCache.getGameController().m_oWinPanel.SetActive(true);
			DataCache.getGameController().m_oWinPanel.GetComponent<WinPanel>().DisplayPanel();
		} else {
			MapSceneController oMap = DataCache.getMapSceneController();
			if (oMap != null && oMap.m_oDailyGift != null && oMap.m_oDailyGift.activeSelf) {
				// A daily login chest: its popup waited for the prize behind it, and now saves,
				// gives the map back and goes.
				oMap.m_oDailyGift.GetComponent<DailyLoginChests>().DeactiveAndRemove();
			} else {
				DataCache.getPlayerData().SaveData();
			}
			if (oMap != null) {
				oMap.UpdateLabelsValues();
			}
		}

		if (DataCache.SLOW_DEVICE) {
			Destroy(gameObject);
		} else {
			Helpers.FadeOutRecursive(gameObject);
			Destroy(gameObject, 0.3f);
		}
	}

	private static string GetPriceSprite(ChestPrice _oPrice) {
		if (_oPrice.IsEquipment()) {
			// Item indices are zero-based and sprite numbers three digits from 001, as in the armory.
			string sNum = (_oPrice.GetWeaponNumber() + 1).ToString("000");
			switch ((WEAPON_INDEX)_oPrice.GetAttrib()) {
				case WEAPON_INDEX.WEAPON_ARMOR: return "HeroArmor" + sNum + "Idle01";
				case WEAPON_INDEX.WEAPON_SHIELD: return "HeroShield" + sNum + "Idle01";
				case WEAPON_INDEX.WEAPON_HELMET: return "HeroHelmet" + sNum + "Idle01";
				default: return "HeroSword" + sNum + "Idle01";
			}
		}
		switch (_oPrice.GetPriceType()) {
			case ChestManager.PRICES_TYPE.PRICE_MONEY: return "DailyQuestCoinsIcon";
			case ChestManager.PRICES_TYPE.PRICE_KEYS: return "DailyQuestKeyIcon";
			case ChestManager.PRICES_TYPE.PRICE_DIAMONDS: return "DailyQuestGemIcon";
			case ChestManager.PRICES_TYPE.PRICE_ENERGY: return "DailyQuestHearthIcon";
		}
		// A stat boost, temporary or fixed: its attribute names the stat.
		switch ((DEFS.ATTRIBS)_oPrice.GetAttrib()) {
			case DEFS.ATTRIBS.TEMP_MAGIC: case DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL: return "PowerUpImprovementMagic";
			case DEFS.ATTRIBS.TEMP_DEFENSE: case DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL: return "PowerUpImprovementDefense";
			case DEFS.ATTRIBS.TEMP_HEALTH: case DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY: return "PowerUpImprovementHeal";
			case DEFS.ATTRIBS.TEMP_MANA: case DEFS.ATTRIBS.PLAYER_MANA_QUANTITY: return "PowerUpImprovementMana";
			case DEFS.ATTRIBS.PLAYER_COINS: return "DailyQuestCoinsIcon";
			default: return "PowerUpImprovementAttack";
		}
	}

	private static string GetPriceText(ChestPrice _oPrice) {
		bool bSpanish = DataCache.m_eLanguageSelected == SystemLanguage.Spanish;
		string sAmount = "+" + Helpers.ProcessIntValue(_oPrice.GetQuantity()) + " ";

		if (_oPrice.IsEquipment()) {
			WeaponsDefinitions.WEAPONS_TYPES eType;
			switch ((WEAPON_INDEX)_oPrice.GetAttrib()) {
				case WEAPON_INDEX.WEAPON_ARMOR: eType = WeaponsDefinitions.WEAPONS_TYPES.ARMORS; break;
				case WEAPON_INDEX.WEAPON_SHIELD: eType = WeaponsDefinitions.WEAPONS_TYPES.SHIELDS; break;
				case WEAPON_INDEX.WEAPON_HELMET: eType = WeaponsDefinitions.WEAPONS_TYPES.HELMETS; break;
				default: eType = WeaponsDefinitions.WEAPONS_TYPES.WEAPONS; break;
			}
			return (bSpanish ? "¡Nuevo objeto!\n" : "New item!\n") + WeaponsDefinitions.GetItemDefinition(_oPrice.GetWeaponNumber(), eType, false);
		}
		switch (_oPrice.GetPriceType()) {
			case ChestManager.PRICES_TYPE.PRICE_MONEY: return sAmount + (bSpanish ? "monedas" : "Coins");
			case ChestManager.PRICES_TYPE.PRICE_KEYS: return sAmount + (bSpanish ? "llaves" : "Keys");
			case ChestManager.PRICES_TYPE.PRICE_DIAMONDS: return sAmount + (bSpanish ? "diamantes" : "Diamonds");
			case ChestManager.PRICES_TYPE.PRICE_ENERGY: return sAmount + (bSpanish ? "energía" : "Energy");
		}

		// Boosts: the TEMP_ attributes last until the end of the next battle.
		string sStat;
		bool bTemporal = false;
		switch ((DEFS.ATTRIBS)_oPrice.GetAttrib()) {
			case DEFS.ATTRIBS.TEMP_ATTACK: bTemporal = true; sStat = bSpanish ? "ataque" : "Attack"; break;
			case DEFS.ATTRIBS.TEMP_MAGIC: bTemporal = true; sStat = bSpanish ? "magia" : "Magic"; break;
			case DEFS.ATTRIBS.TEMP_DEFENSE: bTemporal = true; sStat = bSpanish ? "defensa" : "Defense"; break;
			case DEFS.ATTRIBS.TEMP_HEALTH: bTemporal = true; sStat = bSpanish ? "salud" : "Health"; break;
			case DEFS.ATTRIBS.TEMP_MANA: bTemporal = true; sStat = bSpanish ? "maná" : "Mana"; break;
			case DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL: sStat = bSpanish ? "magia" : "Magic"; break;
			case DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL: sStat = bSpanish ? "defensa" : "Defense"; break;
			case DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY: sStat = bSpanish ? "salud" : "Health"; break;
			case DEFS.ATTRIBS.PLAYER_MANA_QUANTITY: sStat = bSpanish ? "maná" : "Mana"; break;
			case DEFS.ATTRIBS.PLAYER_COINS: sStat = bSpanish ? "monedas" : "Coins"; break;
			default: sStat = bSpanish ? "ataque" : "Attack"; break;
		}
		if (bTemporal) {
			sStat += bSpanish ? " (temporal)" : " (temporary)";
		}
		return sAmount + sStat;
	}
}
