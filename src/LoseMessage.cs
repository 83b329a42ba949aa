/*
 * Shows the lose panel when a level is failed. LaunchLose activates the panel, starts a one-second
 * tween of the black layer toward half-transparent black, and calls Init. Init fills the panel
 * from DataCache: the selected level, the language, the SLOW_DEVICE flag and the game and player
 * controllers. Three seconds later RemoveItems fades out the rule rows and Stan's speech. After a
 * further 0.3 seconds Deactive hides them and calls InitializeEndPanel on the game controller.
 * RemoveBlack is a separate path that fades the black layer to transparent and deactivates the
 * panel once that tween completes.
 */
using UnityEngine;
using System;

public class LoseMessage : MonoBehaviour
{
	/// <summary>
	/// Full-screen dimmer. Init and LaunchLose scale it 300 times so it covers the view, and the
	/// tweens in LaunchLose and RemoveBlack change its color alpha.
	/// </summary>
	public GameObject m_oBlackLayer;
	public GameObject m_oStanHead;
	public GameObject m_oStanBubbleText;
	public GameObject m_oStanAdditional;
	public GameObject m_oStanEyes;
	public GameObject m_oRule1;
	public GameObject m_oRule2;
	public GameObject m_oRule1DefeatEnemy;
	public GameObject m_oRule1Totem;
	public GameObject m_oRule1TotemSprite;
	public GameObject m_oRule1TotemQuantity;
	public GameObject m_oRule1Fetch;
	public GameObject m_oRule1FetchSprite;
	public GameObject m_oRule1FetchQuantity;
	public GameObject m_oRule2Time;
	public GameObject m_oRule2Moves;
	public GameObject m_oRule2Score;
	/// <summary>
	/// The red failed marks for the two rule rows. Init turns both off first, and the level-type
	/// passes then turn on only the ones that apply.
	/// </summary>
	public GameObject m_oRule1FailedSymbol;
	public GameObject m_oRule2FailedSymbol;
	public GameObject m_oStanSpeak;
	public GameObject m_oDeadMessage;
	/// <summary>
	/// Level index read from DataCache in Init. It selects the level type, the goal numbers and the
	/// Stan head sprite band.
	/// </summary>
	private int m_iLevelSelected;

	private void Start()
	{
	}

	/// <summary>
	/// In the shown code it is called only from LaunchLose. It works in passes: a random
	/// consolation line, which rule rows are shown, the rule 1 goal, the rule 2 limit, and then
	/// Stan's head. It ends by flagging the game as finished.
	/// </summary>
	private void Init()
	{
		// Default panel position. Plain MONSTER_BATTLE levels move it further down, to y -25, in
		// the second pass.
		this.gameObject.transform.localPosition = new Vector3(0f, -17f, -1f);
		this.gameObject.SetActive(true);
		Helpers.FadeInRecursive(this.gameObject);
		this.m_oBlackLayer.GetComponent<tk2dSprite>().color = new Color(0f, 0f, 0f, 0.7f);
		this.m_oBlackLayer.GetComponent<tk2dSprite>().scale = new Vector3(300f, 300f, 1f);
		this.m_iLevelSelected = DataCache.getLevelSelected();
		this.m_oRule1FailedSymbol.SetActive(false);
		this.m_oRule2FailedSymbol.SetActive(false);
		SystemLanguage mEeLanguageSelected = DataCache.m_eLanguageSelected;
		// Any language other than Spanish falls back to the English texts.
		if (mEeLanguageSelected != SystemLanguage.Spanish) 
		{
			// Random.Range with integer bounds excludes the upper bound, so this yields 1 to 7 and
			// each case can occur. The default label shares case 1's text.
			switch (UnityEngine.Random.Range(1, 8)) 
			{
			case 1:
			default:
				Helpers.SetText(this.m_oDeadMessage, "At least you didn't die of dysentery.");
				break;
			case 2:
				Helpers.SetText(this.m_oDeadMessage, "There is always next time.");
				break;
			case 3:
				Helpers.SetText(this.m_oDeadMessage, "Dust yourself off and try again.");
				break;
			case 4:
				Helpers.SetText(this.m_oDeadMessage, "Remember to tell Death \"Not today.\"");
				break;
			case 5:
				Helpers.SetText(this.m_oDeadMessage, "Did you bring the Dragon Balls?");
				break;
			case 6:
				Helpers.SetText(this.m_oDeadMessage, "Let's take this as a learning experience.");
				break;
			case 7:
				Helpers.SetText(this.m_oDeadMessage, "Game over, man, game over!");
				break;
			}
		} 
		else
		{
			switch (UnityEngine.Random.Range(1, 8))
			{
			case 1:
			default:
				Helpers.SetText(this.m_oDeadMessage, "Al menos no has muerto por disentería.");
				break;
			case 2:
				Helpers.SetText(this.m_oDeadMessage, "Siempre hay una proxima vez.");
				break;
			case 3:
				Helpers.SetText(this.m_oDeadMessage, "Refuerzate e intentalo de nuevo.");
				break;
			case 4:
				Helpers.SetText(this.m_oDeadMessage, "Recuerda decirle a la muerte \"Hoy no.\"");
				break;
			case 5:
				Helpers.SetText(this.m_oDeadMessage, "¿Tienes las bolas de dragón?");
				break;
			case 6:
				Helpers.SetText(this.m_oDeadMessage, "Tomate esto como una lección.");
				break;
			case 7:
				Helpers.SetText(this.m_oDeadMessage, "Game over, tio, game over!");
				break;
			}
		}
		// First pass picks which rule row is shown. Plain MONSTER_BATTLE shows only rule 1; every
		// other type, including the MONSTER_BATTLE_* variants, gets rule 1 and also rule 2 with
		// the failed mark on.
		DEFS.LEVELS_TYPES levelType = LevelsDefinitions.getLevelType(this.m_iLevelSelected);
		if (levelType != DEFS.LEVELS_TYPES.MONSTER_BATTLE) 
		{
			this.m_oRule1.SetActive(true);
			this.m_oRule2.SetActive(true);
			this.m_oRule2FailedSymbol.SetActive(true);
			if (!DataCache.SLOW_DEVICE)
			{
				Helpers.FadeInRecursive(this.m_oRule1);
				Helpers.FadeInRecursive(this.m_oRule2);
			}
		}
		else
		{
			this.m_oRule1.SetActive(true);
			this.m_oRule1FailedSymbol.SetActive(true);
			if (!DataCache.SLOW_DEVICE)
			{
				Helpers.FadeInRecursive(this.m_oRule1);
			}
		}
		this.m_oStanSpeak.SetActive(true);
		if (DataCache.SLOW_DEVICE)
		{
			Helpers.FadeInRecursive(this.m_oStanSpeak);
		}
		// Second pass: sets which goal rule 1 shows. MONSTER_BATTLE hides rule 2 and the totem and
		// fetch goals and lowers the panel. Totem and fetch levels show their item sprite and
		// count instead of the defeat-enemy text.
		switch (LevelsDefinitions.getLevelType(this.m_iLevelSelected)) 
		{
		case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
			this.m_oRule1.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule1);
			this.m_oRule2.SetActive(false);
			this.m_oRule1Totem.SetActive(false);
			Helpers.FadeInRecursive(this.m_oRule1Totem);
			this.m_oRule1Fetch.SetActive(false);
			this.gameObject.transform.localPosition = new Vector3(0f, -25f, -1f);
			break;
		case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
		case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:
		case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:
		case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:
			this.m_oRule1DefeatEnemy.SetActive(false);
			this.m_oRule1Totem.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule1Totem);
			// The count is prefixed with "x", so a level that needs 3 totems shows "x3".
			Helpers.SetText(this.m_oRule1TotemQuantity, "x" + LevelsDefinitions.getNumOfTotemsToDestroy(this.m_iLevelSelected).ToString());
			this.m_oRule1TotemSprite.GetComponent<tk2dSprite>().SetSprite(LevelsDefinitions.getTotemString(this.m_iLevelSelected));
			this.m_oRule1Fetch.SetActive(false);
			break;
		case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
		case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:
		case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
			// Rule 1 is marked failed only when the player's life reached zero or below. Otherwise
			// its failed mark is cleared, because the failure came from the rule 2 limit.
			if (DataCache.getPlayerController().getPlayerLife() <= 0)
			{
				this.m_oRule1FailedSymbol.SetActive(true);
				Helpers.FadeInRecursive(this.m_oRule1FailedSymbol);
				this.m_oRule1DefeatEnemy.GetComponent<tk2dTextMesh>().color = new Color(1f, 0f, 0f);
			}
			else
			{
				this.m_oRule1FailedSymbol.SetActive(false);
			}
			this.m_oRule1DefeatEnemy.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule1DefeatEnemy);
			this.m_oRule1Totem.SetActive(false);
			this.m_oRule1Fetch.SetActive(false);
			break;
		case DEFS.LEVELS_TYPES.FETCHQUEST:
		case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
		case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
			this.m_oRule1DefeatEnemy.SetActive(false);
			this.m_oRule1Totem.SetActive(false);
			this.m_oRule1Fetch.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule1Fetch);
			this.m_oRule1FetchSprite.GetComponent<tk2dSprite>().SetSprite(LevelsDefinitions.getFetchQuestItemString(this.m_iLevelSelected));
			Helpers.SetText(this.m_oRule1FetchQuantity, "x" + LevelsDefinitions.getFetchQuestAmount(this.m_iLevelSelected).ToString());
			break;
		}
		// Third pass: fills rule 2 with the level's limit. Totem and fetch variants always colour
		// the limit red. Monster-battle variants check the actual result and clear the failed mark
		// turned on earlier when the limit was met. Plain TOTEM_DESTROYER and FETCHQUEST have no
		// case here, so rule 2's time, moves and score rows keep their existing active state.
		switch (LevelsDefinitions.getLevelType(this.m_iLevelSelected)) 
		{
		case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:
			this.m_oRule2Time.SetActive(false);
			this.m_oRule2Moves.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule2Moves);
			mEeLanguageSelected = DataCache.m_eLanguageSelected;
			if (mEeLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oRule2Moves, LevelsDefinitions.getLevelMovements(this.m_iLevelSelected).ToString() + " Moves");
			} 
			else
			{
				Helpers.SetText(this.m_oRule2Moves, LevelsDefinitions.getLevelMovements(this.m_iLevelSelected).ToString() + " movimientos");
			}
			this.m_oRule2Moves.GetComponent<tk2dTextMesh>().color = new Color(1f, 0f, 0f);
			this.m_oRule2Score.SetActive(false);
			this.m_oRule2FailedSymbol.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule2FailedSymbol);
			break;
		case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:
			this.m_oRule2Time.SetActive(false);
			this.m_oRule2Moves.SetActive(false);
			this.m_oRule2Score.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule2Score);
			mEeLanguageSelected = DataCache.m_eLanguageSelected;
			if (mEeLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oRule2Score, "Score: " + Helpers.ProcessIntValue(LevelsDefinitions.getLevelScore(this.m_iLevelSelected)));
			} 
			else
			{
				Helpers.SetText(this.m_oRule2Score, "Puntuación: " + Helpers.ProcessIntValue(LevelsDefinitions.getLevelScore(this.m_iLevelSelected)));
			}
			this.m_oRule2Score.GetComponent<tk2dTextMesh>().color = new Color(1f, 0f, 0f);
			break;
		case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:
			this.m_oRule2Time.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule2Time);
			Helpers.SetText(this.m_oRule2Time, Helpers.ProcessSeconds(LevelsDefinitions.getLevelTime(this.m_iLevelSelected)));
			this.m_oRule2Time.GetComponent<tk2dTextMesh>().color = new Color(1f, 0f, 0f);
			this.m_oRule2Moves.SetActive(false);
			this.m_oRule2Score.SetActive(false);
			break;
		case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
			this.m_oRule2Time.SetActive(false);
			this.m_oRule2Moves.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule2Moves);
			mEeLanguageSelected = DataCache.m_eLanguageSelected;
			if (mEeLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oRule2Moves, LevelsDefinitions.getLevelMovements(this.m_iLevelSelected).ToString() + " Moves");
			} 
			else
			{
				Helpers.SetText(this.m_oRule2Moves, LevelsDefinitions.getLevelMovements(this.m_iLevelSelected).ToString() + " movimientos");
			}
			// Red only when the moves used exceed the allowed count. For example, 25 moves against
			// a limit of 20 turns red, while exactly 20 counts as met and clears the mark.
			if (DataCache.getGameController().GetGameMovements() > LevelsDefinitions.getLevelMovements(this.m_iLevelSelected))
			{
				this.m_oRule2Moves.GetComponent<tk2dTextMesh>().color = new Color(1f, 0f, 0f);
			}
			else
			{
				this.m_oRule2FailedSymbol.SetActive(false);
			}
			this.m_oRule2Score.SetActive(false);
			break;
		case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:
			this.m_oRule2Time.SetActive(false);
			this.m_oRule2Moves.SetActive(false);
			this.m_oRule2Score.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule2Score);
			mEeLanguageSelected = DataCache.m_eLanguageSelected;
			if (mEeLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oRule2Score, "Break shield " + Helpers.ProcessIntValue(LevelsDefinitions.getLevelScore(this.m_iLevelSelected)));
			} 
			else
			{
				Helpers.SetText(this.m_oRule2Score, "Rompe escudo " + Helpers.ProcessIntValue(LevelsDefinitions.getLevelScore(this.m_iLevelSelected)));
			}
			// Red when the score fell short of the target. For example, 900 against 1000 is red,
			// while 1000 or more clears the mark.
			if (DataCache.getGameController().getGameScore() < LevelsDefinitions.getLevelScore(this.m_iLevelSelected))
			{
				this.m_oRule2Score.GetComponent<tk2dTextMesh>().color = new Color(1f, 0f, 0f);
			}
			else
			{
				this.m_oRule2FailedSymbol.SetActive(false);
			}
			break;
		case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
			this.m_oRule2Time.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule2Time);
			Helpers.SetText(this.m_oRule2Time, Helpers.ProcessSeconds(LevelsDefinitions.getLevelTime(this.m_iLevelSelected)));
			// Red when the timer ran out, that is, when the time left is zero or below. Any
			// remaining time clears the mark.
			if (DataCache.getGameController().GetTimeLeft() <= 0f)
			{
				this.m_oRule2Time.GetComponent<tk2dTextMesh>().color = new Color(1f, 0f, 0f);
			}
			else
			{
				this.m_oRule2FailedSymbol.SetActive(false);
			}
			this.m_oRule2Moves.SetActive(false);
			this.m_oRule2Score.SetActive(false);
			break;
		case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
			this.m_oRule2Time.SetActive(false);
			this.m_oRule2Moves.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule2Moves);
			mEeLanguageSelected = DataCache.m_eLanguageSelected;
			if (mEeLanguageSelected != SystemLanguage.Spanish)
			{
				Helpers.SetText(this.m_oRule2Moves, LevelsDefinitions.getLevelMovements(this.m_iLevelSelected).ToString() + " Moves");
			} 
			else
			{
				Helpers.SetText(this.m_oRule2Moves, LevelsDefinitions.getLevelMovements(this.m_iLevelSelected).ToString() + " movimientos");
			}
			this.m_oRule2Moves.GetComponent<tk2dTextMesh>().color = new Color(1f, 0f, 0f);
			this.m_oRule2Score.SetActive(false);
			break;
		case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
			this.m_oRule2Time.SetActive(true);
			Helpers.FadeInRecursive(this.m_oRule2Time);
			Helpers.SetText(this.m_oRule2Time, Helpers.ProcessSeconds(LevelsDefinitions.getLevelTime(this.m_iLevelSelected)));
			this.m_oRule2Time.GetComponent<tk2dTextMesh>().color = new Color(1f, 0f, 0f);
			this.m_oRule2Moves.SetActive(false);
			this.m_oRule2Score.SetActive(false);
			break;
		}
		// Level bands pick Stan's head. Levels below 21 use StanKing; 21–40 use the cave head with
		// a candle animation; 41–45 and 51–55 use StanMountain; 46–50 StanMountainHot; 56–60
		// StanMountainCold with glasses; 61–80 the haunted village head with glasses; then bands
		// of 20 for swamp, sewers and dungeon; 141 and above use the castle head.
		if (this.m_iLevelSelected < 21)
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanKing");
			this.m_oStanEyes.SetActive(false);
		} 
		else if (this.m_iLevelSelected < 41)
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanCave");
			this.m_oStanAdditional.SetActive(true);
			Helpers.FadeInRecursive(this.m_oStanAdditional);
			// Stopping before Play makes the candle animation restart from its beginning each time
			// the panel is shown.
			this.m_oStanAdditional.GetComponent<tk2dSpriteAnimator>().Stop();
			this.m_oStanAdditional.GetComponent<tk2dSpriteAnimator>().Play("StanCandle");
		}
		else if (this.m_iLevelSelected < 46)
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanMountain");
		} 
		else if (this.m_iLevelSelected < 51)
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanMountainHot");
		} 
		else if (this.m_iLevelSelected < 56)
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanMountain");
		} 
		else if (this.m_iLevelSelected < 61)
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanMountainCold");
			this.m_oStanAdditional.GetComponent<tk2dSprite>().SetSprite("StanHauntedVillageGlasses");
			this.m_oStanAdditional.SetActive(true);
		} 
		else if (this.m_iLevelSelected < 81)
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanHauntedVillage");
			this.m_oStanAdditional.SetActive(true);
			Helpers.FadeInRecursive(this.m_oStanAdditional);
			// The animator is disabled here so it does not drive the sprite while the static
			// glasses frame is shown.
			this.m_oStanAdditional.GetComponent<tk2dSpriteAnimator>().enabled = false;
			this.m_oStanAdditional.GetComponent<tk2dSprite>().SetSprite("StanHauntedVillageGlasses");
		} 
		else if (this.m_iLevelSelected < 101)
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanSwamp");
		} 
		else if (this.m_iLevelSelected < 121)
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanSewers");
		} 
		else if (this.m_iLevelSelected < 141)
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanDungeon");
		} 
		else
		{
			this.m_oStanHead.GetComponent<tk2dSprite>().SetSprite("StanCastle");
		}
		// These flags are set only after the panel has been built. Both are set through the game
		// controller held in DataCache.
		DataCache.getGameController().SetGameFinished(true);
		DataCache.getGameController().SetGameStarted(false);
	}

	public void LaunchLose()
	{
		this.gameObject.SetActive(true);
		// Sets the black layer's transform scale. Init separately sets the tk2d sprite's own scale
		// to the same size.
		this.m_oBlackLayer.transform.localScale = new Vector3(300f, 300f, 1f);
		Go.defaultEaseType = GoEaseType.Linear;
		GoTween tween = new GoTween(this.m_oBlackLayer.GetComponent<tk2dSprite>(), 1f, new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 0.5f), false), null);
		Go.addTween(tween);
		this.Init();
		// Invoke looks the method up by its name string, so renaming RemoveItems silently stops
		// the panel's cleanup and the hand-off to the end panel.
		base.Invoke("RemoveItems", 3f);
	}

	public void RemoveBlack()
	{
		Go.defaultEaseType = GoEaseType.Linear;
		// Fades the black layer to fully transparent over 0.3 seconds. The completion callback
		// deactivates the whole panel, so the panel stays visible until the fade finishes.
		GoTween tween = new GoTween(this.m_oBlackLayer.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 0f), false), delegate(AbstractGoTween c)
		{
			this.gameObject.SetActive(false);
		});
		Go.addTween(tween);
	}

	public void RemoveItems()
	{
		// Slow devices skip the fade-out, and the rows simply disappear when Deactive runs.
		if (!DataCache.SLOW_DEVICE)
		{
			Helpers.FadeOutRecursive(this.m_oRule1);
			Helpers.FadeOutRecursive(this.m_oRule2);
			Helpers.FadeOutRecursive(this.m_oStanSpeak);
		}
		// The 0.3-second delay lets the fade-outs run before the rows are switched off. As with
		// RemoveItems, this call depends on the name Deactive.
		base.Invoke("Deactive", 0.3f);
	}

	private void Deactive()
	{
		this.m_oRule1.SetActive(false);
		this.m_oRule2.SetActive(false);
		this.m_oStanSpeak.SetActive(false);
		// Hands control to the game controller's end panel once the lose rows are hidden. This is
		// the final step of the LaunchLose sequence.
		DataCache.getGameController().InitializeEndPanel();
	}
}
