using UnityEngine;

/// <summary>
/// Victory panel (Prefabs/WinPanel), the counterpart of EndPanel. GameController makes it hidden at
/// the start of the battle; ExpPanel, LevelUpBar or the chest's prize display shows it with
/// DisplayPanel. The first showing records the won stage and saves. Its buttons open the armory,
/// the gem, key and energy panels, which come back through DisplayPanelFromOutside, or go back to
/// the map.
/// </summary>
public class WinPanel : MonoBehaviour {

	public GameObject m_oBackgroundPanel;
	public GameObject m_oScoreText;
	public GameObject m_oMovesText;
	public GameObject m_oStar1;
	public GameObject m_oStar2;
	public GameObject m_oStar3;

	private PlayerData m_oPlayerData;
	private int m_iLevelSelected;
	private GameObject m_oEnergyObject;
	private bool m_bStageRecorded = false;
	private bool m_bCanDoSomething = true;

	void Awake() {
		// The panel is hidden right after it is made, so it registers here and not in Start.
		DataCache.SetWinPanel(this);
	}

	/// <summary>
	/// Shows the panel after a win. The stage is recorded only on the first call.
	/// </summary>
	public void DisplayPanel() {
		m_oPlayerData = DataCache.getPlayerData();
		m_iLevelSelected = DataCache.getLevelSelected();
		GameController oGame = DataCache.getGameController();

		if (!m_bStageRecorded) {
			RecordStage();

			//Make HUD offset with gameobjects
			oGame.DisplayDiamondsTotalFixed();
			oGame.DisplayKeysTotalFixed();
			m_oEnergyObject = (GameObject)Instantiate(Resources.Load("Prefabs/EnergyDisplay"));
			m_oEnergyObject.transform.parent = oGame.m_oAnchorUpperRight.transform;
			m_oEnergyObject.transform.localPosition = new Vector3(0.0f, -40.0f, -3.0f);
		}

		// Score, moves and stars of this battle; the record keeps the best ones.
		int iMoves = oGame.GetGameMovements();
		int iStars = GetStars(iMoves);
		if (DataCache.m_eLanguageSelected == SystemLanguage.Spanish) {
			Helpers.SetText(m_oScoreText, "Puntuación: " + Helpers.ProcessIntValue(oGame.getGameScore()));
			Helpers.SetText(m_oMovesText, iMoves + " movimientos");
		} else {
			Helpers.SetText(m_oScoreText, "Score: " + Helpers.ProcessIntValue(oGame.getGameScore()));
			Helpers.SetText(m_oMovesText, iMoves + " Moves");
		}
		m_oStar1.SetActive(iStars > 0);
		m_oStar2.SetActive(iStars > 1);
		m_oStar3.SetActive(iStars > 2);

		gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		DisplayPanelFromOutside();
	}

	// Display menu again when the armory, gem, key or energy panel closes
	public void DisplayPanelFromOutside() {
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.GAME_WIN, new NoodleBackHandler.BackDelegate(continueGame));

		gameObject.SetActive(true);
		m_oBackgroundPanel.SetActive(true);
		m_oEnergyObject.SetActive(true);
		if (!DataCache.SLOW_DEVICE) {
			Helpers.FadeInRecursive(m_oBackgroundPanel);
		}

		// Gems, keys and energy may have been bought meanwhile.
		DataCache.getGameController().UpdateFixedPanels();
		m_oEnergyObject.GetComponent<EnergyDisplay>().UpdateValue();

		m_bCanDoSomething = true;
	}

	/// <summary>
	/// Stars as Helpers.GetStageStatus gives them: up to the record's moves three, up to twice the
	/// record two, more one.
	/// </summary>
	private int GetStars(int _iMoves) {
		int iRecord = LevelsDefinitions.GetLevelRecordMovements(m_iLevelSelected);
		if (_iMoves <= iRecord) return 3;
		if (_iMoves <= iRecord * 2) return 2;
		return 1;
	}

	/// <summary>
	/// What a won stage leaves: best score and fewest moves, completion (stars and the stages it
	/// opens), the stage last played, the monster's defeat count, the daily quest and the save.
	/// ExpPanel has already read the old score to decide on the chest.
	/// </summary>
	private void RecordStage() {
		m_bStageRecorded = true;
		GameController oGame = DataCache.getGameController();

		// A stored score above 0 is what marks a stage as cleared (ExpPanel, the map), so a win
		// stores at least 1; moves of 0 would read as "no record", so at least 1 as well.
		int iScore = Mathf.Max(oGame.getGameScore(), 1);
		int iMoves = Mathf.Max(oGame.GetGameMovements(), 1);

		if (iScore > m_oPlayerData.GetLevelScoreValue(m_iLevelSelected)) {
			m_oPlayerData.SetLevelScoreValue(m_iLevelSelected, iScore);
		}
		// Keeps the fewest moves; the stars stored come from that best result.
		m_oPlayerData.SetLevelStatsValue(m_iLevelSelected, iMoves);
		m_oPlayerData.SetLevelComplete(m_iLevelSelected, GetStars(m_oPlayerData.GetLevelStatsValue(m_iLevelSelected)));
		// SetLevelComplete writes the array without its string, which the cloud save sends.
		m_oPlayerData.SetLevelValue(m_iLevelSelected, m_oPlayerData.GetLevelValue(m_iLevelSelected));

		// The map centres on it and the map chests are priced by it.
		m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.LAST_STAGE_PLAYED, m_iLevelSelected);

		switch (LevelsDefinitions.getLevelType(m_iLevelSelected)) {
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
				// Defeat count of the monster book (records mode).
				m_oPlayerData.AddMonsterDataValue(LevelsDefinitions.getLevelMonster(m_iLevelSelected), 1);
				DailyQuestManager.AddBattleMonsterWin();
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST:
			case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
			case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
				DailyQuestManager.AddBattleFetchWin();
				break;
			default:
				DailyQuestManager.AddBattleTotemWin();
				break;
		}
		DailyQuestManager.AddScoreWinBattle(oGame.getGameScore());
		DailyQuestManager.AddScoreWinBattleAccumulated(oGame.getGameScore());
		if (oGame.m_oHordeManager.GetComponent<HordeManager>().GetFriendsHelped() > 0) {
			DailyQuestManager.AddBattlePlayedWithFriends();
		}
		// The single-battle jewel quests count within one battle: a battle that ends without
		// finishing them starts the next one from 0 (a finished quest keeps its count).
		DailyQuestManager.ResetJewelDestroyed();
		DailyQuestManager.ResetJewelDestroyedOfType();

		m_oPlayerData.SaveData();
		m_oPlayerData.SaveSocial(false);
	}

	/// <summary>
	/// Every button handler checks and clears m_bCanDoSomething first so repeated taps during fades
	/// and delayed calls run only once. The other panels are opened after the background fades.
	/// </summary>
	public void openArmory() {
		if (!HidePanel())
			return;
		Invoke("openArmoryDelay", 0.4f);
	}

	private void openArmoryDelay() {
		m_oBackgroundPanel.SetActive(false);
		GameObject oPanel = (GameObject)Instantiate(Resources.Load("Prefabs/ArmoryPanel"));
		oPanel.GetComponent<ArmoryPanel>().DisplayFromWinPanel(this);
	}

	public void openDiamonds() {
		if (!HidePanel())
			return;
		Invoke("openDiamondsDelay", 0.3f);
	}

	private void openDiamondsDelay() {
		m_oBackgroundPanel.SetActive(false);
		GameObject oPanel = (GameObject)Instantiate(Resources.Load("Prefabs/DiamondsPanel"));
		oPanel.GetComponent<DiamondsPanel>().displayFromWinPanel(this);
	}

	public void openKeys() {
		if (!HidePanel())
			return;
		Invoke("openKeysDelay", 0.3f);
	}

	private void openKeysDelay() {
		m_oBackgroundPanel.SetActive(false);
		GameObject oPanel = (GameObject)Instantiate(Resources.Load("Prefabs/KeysPanel"));
		oPanel.GetComponent<KeysPanel>().displayFromTopWinPanel(this);
	}

	public void refillEnergy() {
		if (!HidePanel())
			return;
		Invoke("refillEnergyDelay", 0.3f);
	}

	private void refillEnergyDelay() {
		m_oBackgroundPanel.SetActive(false);
		m_oEnergyObject.SetActive(false);
		GameObject oPanel = (GameObject)Instantiate(Resources.Load("Prefabs/RefillEnergyPanel"));
		RefillEnergyPanel oRefill = oPanel.GetComponent<RefillEnergyPanel>();
		oRefill.DisplayFromWinPanel(this);
		// The refill panel sets no back state of its own: back closes it, and it returns here.
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.GAME_WIN, new NoodleBackHandler.BackDelegate(oRefill.exitRefillPanel));
	}

	private bool HidePanel() {
		if (!m_bCanDoSomething)
			return false;
		m_bCanDoSomething = false;

		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if (!DataCache.SLOW_DEVICE) {
			Helpers.FadeOutRecursive(m_oBackgroundPanel);
		}
		return true;
	}

	/// <summary>
	/// Also bound to the back key. Back presses are ignored first so a second press cannot run this
	/// again during the scene load.
	/// </summary>
	public void continueGame() {
		if (!m_bCanDoSomething)
			return;
		NoodleBackHandler.setState(NoodleBackHandler.State.IGNORE_BACK_PRESS);
		m_bCanDoSomething = false;

		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		SoundManager.SetNull();
		GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");
	}
}
