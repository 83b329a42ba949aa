using UnityEngine;

/// <summary>
/// The stage's start message (Prefabs/InitMessage), made by GameController.Start while input is
/// still off. It shows the goal of the stage for a moment and then starts the game through
/// GameController.SetGameStarted(true); a tap on it starts at once.
///
/// Tutorials: the first three stages keep GameController.m_bTutorialEnabled on for the whole stage
/// (no timer, no enemy attacks) and checkForEndStage hides their block and marks them seen. The
/// tutorials of each stage kind are marked seen by nothing else, so this message shows the one
/// due, marks it seen and clears the flag when the game starts.
/// </summary>
public class InitMessage : MonoBehaviour {

	public GameObject m_oTitleText;
	public GameObject m_oGoalText;

	private int m_iLevelSelected;
	private bool m_bGameStarted = false;
	private GameObject m_oKindTutorial = null;
	private DEFS.ATTRIBS m_eKindTutorialAttrib;

	void Start() {
		transform.localPosition = new Vector3(0f, 0f, -5f);

		m_iLevelSelected = DataCache.getLevelSelected();
		GameController oGame = DataCache.getGameController();
		PlayerData oPlayerData = DataCache.getPlayerData();

		bool bSpanish = DataCache.m_eLanguageSelected == SystemLanguage.Spanish;
		Helpers.SetText(m_oTitleText, (bSpanish ? "Fase " : "Stage ") + m_iLevelSelected);
		Helpers.SetText(m_oGoalText, GetGoalText(bSpanish));

		// Only the block of the stage tutorial that is due is shown.
		bool bStageTutorial1 = m_iLevelSelected == 1 && oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_FIRST_BATTLE) == 0;
		bool bStageTutorial2 = m_iLevelSelected == 2 && oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_MORE_JEWELS) == 0;
		bool bStageTutorial3 = m_iLevelSelected == 3 && oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_POWERUPS_HUD) == 0;
		oGame.m_oTutorial1Block.SetActive(bStageTutorial1);
		oGame.m_oTutorial2Block.SetActive(bStageTutorial2);
		oGame.m_oTutorial3Block.SetActive(bStageTutorial3);

		GameObject[] aKindTutorials = {
			oGame.m_oTutorialBattleScore, oGame.m_oTutorialBattleMovements, oGame.m_oTutorialBattleTime,
			oGame.m_oTutorialFetchquest, oGame.m_oTutorialFetchquestMovements, oGame.m_oTutorialFetchquestTime,
			oGame.m_oTutorialTotemDestroyer, oGame.m_oTutorialTotemTime, oGame.m_oTutorialTotemMovements, oGame.m_oTutorialTotemScore };
		for (int i = 0; i < aKindTutorials.Length; i++) {
			aKindTutorials[i].SetActive(false);
		}

		// A stage tutorial keeps the flag on for the stage; otherwise the stage kind's tutorial, if
		// due, is shown with the goal.
		if (!bStageTutorial1 && !bStageTutorial2 && !bStageTutorial3) {
			SetKindTutorial(oGame);
			if (m_oKindTutorial != null && oPlayerData.GetAttribValue(m_eKindTutorialAttrib) == 0) {
				m_oKindTutorial.SetActive(true);
				if (!DataCache.SLOW_DEVICE) {
					Helpers.FadeInRecursive(m_oKindTutorial);
				}
			} else {
				m_oKindTutorial = null;
			}
		}

		if (!DataCache.SLOW_DEVICE) {
			Helpers.FadeInRecursive(gameObject);
		}

		// A tutorial gets a longer read.
		Invoke("StartGame", (m_oKindTutorial != null) ? 4.0f : 2.0f);
	}

	/// <summary>
	/// Runs once, from the timer or a tap.
	/// </summary>
	public void StartGame() {
		if (m_bGameStarted)
			return;
		m_bGameStarted = true;
		CancelInvoke("StartGame");

		GameController oGame = DataCache.getGameController();
		if (m_oKindTutorial != null) {
			DataCache.getPlayerData().SetAttribValue(m_eKindTutorialAttrib, 1);
			oGame.m_bTutorialEnabled = false;
			if (DataCache.SLOW_DEVICE) {
				m_oKindTutorial.SetActive(false);
			} else {
				Helpers.FadeOutRecursiveDeactive(m_oKindTutorial);
			}
		}

		oGame.SetGameStarted(true);

		if (DataCache.SLOW_DEVICE) {
			Destroy(gameObject);
		} else {
			Helpers.FadeOutRecursive(gameObject);
			Destroy(gameObject, 0.3f);
		}
	}

	private void SetKindTutorial(GameController _oGame) {
		switch (LevelsDefinitions.getLevelType(m_iLevelSelected)) {
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE: m_oKindTutorial = _oGame.m_oTutorialBattleScore; m_eKindTutorialAttrib = DEFS.ATTRIBS.TUT_BATTLE_SCORE; break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS: m_oKindTutorial = _oGame.m_oTutorialBattleMovements; m_eKindTutorialAttrib = DEFS.ATTRIBS.TUT_BATTLE_MOVEMENTS; break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME: m_oKindTutorial = _oGame.m_oTutorialBattleTime; m_eKindTutorialAttrib = DEFS.ATTRIBS.TUT_BATTLE_TIME; break;
			case DEFS.LEVELS_TYPES.FETCHQUEST: m_oKindTutorial = _oGame.m_oTutorialFetchquest; m_eKindTutorialAttrib = DEFS.ATTRIBS.TUT_FETCH; break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS: m_oKindTutorial = _oGame.m_oTutorialFetchquestMovements; m_eKindTutorialAttrib = DEFS.ATTRIBS.TUT_FETCH_MOVEMENTS; break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_TIME: m_oKindTutorial = _oGame.m_oTutorialFetchquestTime; m_eKindTutorialAttrib = DEFS.ATTRIBS.TUT_FETCH_TIME; break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER: m_oKindTutorial = _oGame.m_oTutorialTotemDestroyer; m_eKindTutorialAttrib = DEFS.ATTRIBS.TUT_TOTEM; break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME: m_oKindTutorial = _oGame.m_oTutorialTotemTime; m_eKindTutorialAttrib = DEFS.ATTRIBS.TUT_TOTEM_TIME; break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS: m_oKindTutorial = _oGame.m_oTutorialTotemMovements; m_eKindTutorialAttrib = DEFS.ATTRIBS.TUT_TOTEM_MOVE; break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE: m_oKindTutorial = _oGame.m_oTutorialTotemScore; m_eKindTutorialAttrib = DEFS.ATTRIBS.TUT_TOTEM_SCORE; break;
			default: m_oKindTutorial = null; break;
		}
	}

	/// <summary>
	/// The goal, from the same LevelsDefinitions getters that GameController.Start reads per kind.
	/// </summary>
	private string GetGoalText(bool _bSpanish) {
		int iLevel = m_iLevelSelected;
		string sMoves = " " + LevelsDefinitions.getLevelMovements(iLevel) + (_bSpanish ? " movimientos" : " moves");
		string sTime = " " + Helpers.ProcessSeconds(LevelsDefinitions.getLevelTime(iLevel));
		string sIn = _bSpanish ? " en" : " in";
		string sMonster = (_bSpanish ? "Derrota a " : "Defeat ") + EnemiesDefinitions.GetMonsterName(LevelsDefinitions.getLevelMonster(iLevel));
		string sFetch = (_bSpanish ? "Encuentra " : "Find ") + LevelsDefinitions.getFetchQuestAmount(iLevel) + " " + LevelsDefinitions.getFetchQuestItemName(iLevel);
		string sTotem = (_bSpanish ? "Destruye " : "Destroy ") + LevelsDefinitions.getNumOfTotemsToDestroy(iLevel) + " " + LevelsDefinitions.getTotemText(iLevel);
		string sScore = Helpers.ProcessIntValue(LevelsDefinitions.getLevelScore(iLevel));

		switch (LevelsDefinitions.getLevelType(iLevel)) {
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS: return sMonster + sIn + sMoves;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE: return (_bSpanish ? "Rompe el escudo " : "Break the shield ") + sScore + "\n" + sMonster;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME: return sMonster + sIn + sTime;
			case DEFS.LEVELS_TYPES.FETCHQUEST: return sFetch;
			case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS: return sFetch + sIn + sMoves;
			case DEFS.LEVELS_TYPES.FETCHQUEST_TIME: return sFetch + sIn + sTime;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER: return sTotem;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS: return sTotem + sIn + sMoves;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE: return sTotem + (_bSpanish ? " y consigue " : " and score ") + sScore;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME: return sTotem + sIn + sTime;
			default: return sMonster;
		}
	}
}
