using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The battle's jobs, each played from the map with the device's commands: the board, the attacks,
/// the horde, the power-ups, winning (experience, chest, the map after), losing (revive, give up),
/// pause, retry, quit and the power-up descriptions. Stage 13 is a plain monster battle without a
/// tutorial (rocks in both bottom corners).
/// </summary>
public class BattleJobsTests
{
	/// <summary>
	/// Makes a hero, records the stages before this one as won with three stars, lets the test change
	/// the save, and restarts the game on the map.
	/// </summary>
	internal static void ToMap(Game game, int stage, Action<PlayerData> prepare = null)
	{
		game.Played(stage - 1, prepare);
		game.Run("press MapSceneController BeginGame", "wait 3");
	}

	/// <summary>
	/// The stage's button on the map, its panel's start, and a tap on the start message; the dice are
	/// seeded first, so the board and every roll are the same on each run.
	/// </summary>
	internal static void StartStage(Game game, int stage)
	{
		UnityEngine.Random.seed = stage;
		game.Run("press Stage" + stage, "wait 1", "press StageMapPanel StartStage", "wait 1", "press InitMessage StartGame");
	}

	internal static void ToBattle(Game game, int stage, Action<PlayerData> prepare = null)
	{
		ToMap(game, stage, prepare);
		StartStage(game, stage);
	}

	private const string CODES = "RGBPOMCKDX#sTFVUJ";
	private static readonly Jewel.JColorType[] TYPES = {
		Jewel.JColorType.ATTACK_RED, Jewel.JColorType.HEAL_GREEN, Jewel.JColorType.DEFENSE_BLUE, Jewel.JColorType.MAGIC_PURPLE,
		Jewel.JColorType.BOMB_ORANGE, Jewel.JColorType.MANA_POTION, Jewel.JColorType.COIN1, Jewel.JColorType.KEY,
		Jewel.JColorType.DIAMOND, Jewel.JColorType.CURSE, Jewel.JColorType.ROCK, Jewel.JColorType.ROCK_SOFT,
		Jewel.JColorType.TOTEM, Jewel.JColorType.FETCH, Jewel.JColorType.ATTACK_RED_VERTICAL, Jewel.JColorType.MULTI, Jewel.JColorType.JOKER };

	/// <summary>
	/// Sets the board's jewels through the jewels' own setters, rows given top first (the last string
	/// is row 0), one letter a cell (CODES: Red, Green, Blue, Purple, Orange, Mana, Coin, Key, Diamond,
	/// curse X, rock #, soft rock s, Totem, Fetch, red Vertical line, mUlticolour, Joker); '.' and
	/// missing rows are green, blue and mana laid out so that no line and no move is made. It first
	/// waits for the board to settle.
	/// </summary>
	internal static void Board(Game game, params string[] rows)
	{
		Settle(game);
		for(int y = 0; y < 8; y++)
		{
			for(int x = 0; x < 8; x++)
			{
				string row = 7 - y - (8 - rows.Length) >= 0 ? rows[7 - y - (8 - rows.Length)] : "";
				char c = x < row.Length ? row[x] : '.';
				Jewel.JColorType t = c == '.' ? TYPES[new[] { 1, 2, 5 }[(x + y) % 3]] : TYPES[CODES.IndexOf(c)];
				Jewel jewel = DataCache.getGameController().GetJewelWithPosition(x, y);
				jewel.SetJewelColorType(t);
				jewel.GetComponent<tk2dSprite>().SetSprite(Jewel.GetJewelStringCode(t));
				if(t == Jewel.JColorType.TOTEM) jewel.SetAsTotem();
			}
		}
	}

	/// <summary>Waits until the board is full, nothing moves and no line is left.</summary>
	internal static void Settle(Game game)
	{
		for(int i = 0; i < 20 && (GameController.m_iCurrentlyMovingJewels > 0 || !Full() || DataCache.getGameController().CountMatch3() > 0); i++) game.Run("wait 0.5");
	}

	/// <summary>Every cell of the board holds a jewel.</summary>
	internal static bool Full()
	{
		for(int x = 0; x < 8; x++) for(int y = 0; y < 8; y++) if(!DataCache.getGameController().IsJewelAt(x, y)) return false;
		return true;
	}

	/// <summary>The device's drag from board cell (x1, y1) to (x2, y2).</summary>
	internal static string Drag(int x1, int y1, int x2, int y2)
	{
		return string.Format("drag {0} {1} {2} {3}", 18 * x1, 18 * y1, 18 * x2, 18 * y2);
	}

	internal static Jewel.JColorType At(int x, int y) { return DataCache.getGameController().GetJewelType(x, y); }

	internal static int Count(Jewel.JColorType type)
	{
		int n = 0;
		for(int x = 0; x < 8; x++) for(int y = 0; y < 8; y++) if(DataCache.getGameController().IsJewelAt(x, y) && At(x, y) == type) n++;
		return n;
	}

	[Fact]
	public void SwapMakingALineScoresAndRefills()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			Board(game, "RR.R");
			game.Run(Drag(3, 0, 2, 0), "wait 2");
			GameController battle = DataCache.getGameController();
			Assert.Equal(100, battle.getGameScore());
			Assert.Contains("text=\"100\"", game.Run("show ScoreMesh"));
			Assert.Equal(1, battle.GetGameMovements());
			// The reds are gone; what was above them fell down and new jewels filled the tops.
			Assert.True(Full());
			Assert.Equal(0, battle.CountMatch3());
			Assert.Equal(Jewel.JColorType.DEFENSE_BLUE, At(0, 0));
		}
	}

	/// <summary>A finger that goes back onto the first cell before lifting takes the swap back.</summary>
	[Fact]
	public void DragThatComesBackUndoesTheSwap()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			Board(game, "RR.R");
			game.Run("drag 54 0 36 0 54 0", "wait 2");
			Assert.Equal(0, DataCache.getGameController().getGameScore());
			Assert.Equal(Jewel.JColorType.ATTACK_RED, At(3, 0));
			Assert.Equal(Jewel.JColorType.MANA_POTION, At(2, 0));
		}
	}

	[Fact]
	public void RedAndPurpleLinesAttackTheEnemy()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			EnemyController enemy = DataCache.getEnemyController();
			PlayerController hero = DataCache.getPlayerController();
			Board(game, "RR.R");
			game.Run(Drag(3, 0, 2, 0), "wait 2");
			// The hero's blow (attack 3 on a line of 3, with the combo's bonus) less the monster's defence.
			Assert.Equal(74 - 5, enemy.getEnemyLife());
			Board(game, "PP.P");
			game.Run(Drag(3, 0, 2, 0), "wait 3");
			// The spell costs mana and lands when its animation ends.
			Assert.Equal(9, hero.getPlayerMana());
			Assert.True(enemy.getEnemyLife() < 69);
		}
	}

	[Fact]
	public void TheEnemyAttacksThePlayer()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			PlayerController hero = DataCache.getPlayerController();
			game.Run("wait 4");
			Assert.Equal(20, hero.getPlayerLife());
			game.Run("wait 2");
			Assert.Equal(17, hero.getPlayerLife());
			Assert.Equal(0.85f, GameObject.FindWithTag("PlayerLifeBar").transform.localScale.x, 3);
		}
	}

	/// <summary>A player as SocialManager stores the rows Parse sends: level 5, last stage played.</summary>
	private static void StoreFriend(string code, int lastStage)
	{
		int[] attribs = new int[64];
		attribs[(int)DEFS.ATTRIBS.PLAYER_LEVEL] = 5;
		attribs[(int)DEFS.ATTRIBS.LAST_STAGE_PLAYED] = lastStage;
		FriendData.AddFriendData(code, "Ann", string.Join(",", attribs) + ",", "", "", false);
	}

	[Fact]
	public void FriendsWhoPlayedTheStageHelp()
	{
		using(Game game = new Game())
		{
			ToMap(game, 13);
			StoreFriend("friend1", 13);
			StoreFriend("friend2", 12);
			StartStage(game, 13);
			HordeManager horde = Game.Component<HordeManager>("HordeManager");
			Assert.Equal(1, horde.GetFriendsHelped());
			FriendLook friend = horde.GetFriendGameObject(0).GetComponent<FriendLook>();
			Assert.Equal("friend1", friend.GetFriendCode());
			Assert.False(horde.GetFriendGameObject(1).activeSelf);
			// A line of the hero's may call the friend in; the friend strikes a moment later.
			for(int i = 0; i < 8 && !friend.IsActionEnabled(); i++)
			{
				Board(game, "RR.R");
				game.Run(Drag(3, 0, 2, 0), "wait 0.1");
			}
			Assert.True(friend.IsActionEnabled());
			game.Run("wait 0.8");
			EnemyController enemy = DataCache.getEnemyController();
			int life = enemy.getEnemyLife();
			game.Run("wait 3");
			Assert.Equal(life - 1, enemy.getEnemyLife());
			Assert.False(friend.IsActionEnabled());
		}
	}

	private static void FourSlots(PlayerData player)
	{
		player.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, 20);
		player.SetAttribValue(DEFS.ATTRIBS.PLAYER_COINS, 1000);
		player.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1, (int)PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL);
		player.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2, (int)PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X);
		player.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3, (int)PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB);
		player.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4, (int)PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR);
	}

	[Fact]
	public void PowerUpsArePaidInCoins()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13, FourSlots);
			Assert.Contains("m_oTextPrice4 (63, -40) text=\"40\"", game.Run("show PowerUpsHUD"));
			PlayerController hero = DataCache.getPlayerController();
			game.Run("wait 6", "press PowerUpsHUD UsePowerup1", "press PowerUpsHUD UsePowerup2");
			Assert.Equal(1000 - 50 - 60, Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS));
			Assert.Equal(20, hero.getPlayerLife());
			Assert.Equal(2, hero.m_iManax2);
			// The bomb waits for a tap: a plus around (3, 3), and the diamond beside it is collected.
			Board(game, "", "", "...D", "", "", "", "", "");
			game.Run("press PowerUpsHUD UsePowerup3", "wait 1");
			Assert.Equal(0, Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS));
			game.Run(Drag(3, 3, 3, 3), "wait 2");
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS));
			// The colour change waits for a tap on a jewel and turns six more into its colour.
			Board(game, "R");
			int removed = Game.Player.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ATTACK_JEWELS);
			game.Run("press PowerUpsHUD UsePowerup4", Drag(0, 0, 0, 0));
			removed = Game.Player.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ATTACK_JEWELS) - removed;
			Assert.Equal(Jewel.JColorType.ATTACK_RED, DataCache.getGameController().m_iFirstColorPU);
			Assert.Equal(7, Count(Jewel.JColorType.ATTACK_RED) + removed);
			Assert.Equal(1000 - 50 - 60 - 40 - 40, Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS));
		}
	}

	[Fact]
	public void WinGivesExperienceLevelPointsAndTheNextStage()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13, player => {
				player.SetAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL, 200);
				player.SetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE, 99);
				player.SetAttribValue(DEFS.ATTRIBS.TUT_EXPERIENCE, 1);
				player.SetLevelScoreValue(13, 1);
			});
			Board(game, "RR.R");
			// Score 100 gives 10% as experience, x2.2 for a stage 12 above the hero, x0.25 for a battle.
			string shown = game.Run(Drag(3, 0, 2, 0), "wait 4", "show ExpPanel");
			Assert.Contains("m_oExpWin (63, 200) text=\"5\"", shown);
			Assert.Contains("text=\"Level 2\"", shown);
			Assert.Equal(2, Game.Attrib(DEFS.ATTRIBS.PLAYER_LEVEL));
			Assert.Equal(4, Game.Attrib(DEFS.ATTRIBS.PLAYER_EXPERIENCE));
			// The next level's target: 2^3/10 + 2^2 + 2*500 + 150 (MAX_EXPERIENCE is the same slot).
			Assert.Equal(1154, Game.Attrib(DEFS.ATTRIBS.PLAYER_EXPERIENCE_TARGET));
			Assert.Equal(5, Game.Attrib(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS));
			game.Run("press ExpPanel LevelUpAttack", "press ExpPanel ContinueButton", "wait 1");
			Assert.Equal(201, Game.Attrib(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL));
			Assert.Equal(4, Game.Attrib(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS));
			Assert.Contains("text=\"1 Moves\"", game.Run("show WinPanel"));
			game.Run("press WinPanel continueGame", "wait 2");
			Assert.Contains("sprite=MapIconMissionComplete3Star", game.Run("show Stage13"));
			Assert.Equal(DEFS.STAGE_STATUS.VISIBLE_UNCOMPLETED, Helpers.GetStageStatus(14));
		}
	}

	[Fact]
	public void FirstClearOpensTheRewardChest()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13, player => {
				player.SetAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL, 200);
				player.SetAttribValue(DEFS.ATTRIBS.TUT_EXPERIENCE, 1);
			});
			Board(game, "RR.R");
			game.Run(Drag(3, 0, 2, 0), "wait 4", "press ExpPanel ContinueButton", "wait 1");
			Assert.NotNull(Device.Find("RewardChest"));
			Assert.Equal(0, Game.Player.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)4));
			UnityEngine.Random.seed = 1;
			Assert.Contains("text=\"New item!\\nArmor 5", game.Run("press RewardChest TapItem", "show NewPriceDisplay"));
			Assert.Equal(1, Game.Player.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)4));
			Assert.Contains("Score: " + DataCache.getGameController().getGameScore(), game.Run("wait 3", "show WinPanel"));
		}
	}

	private static void Frail(PlayerData player)
	{
		player.SetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY, 3);
		player.SetAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, 5);
	}

	[Fact]
	public void DefeatShowsTheEndPanelAndBackGivesUp()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13, Frail);
			Assert.Contains("m_oDeadMessage (63, 175) text=", game.Run("wait 6", "show LoseMessage"));
			Assert.Equal(0, DataCache.getPlayerController().getPlayerLife());
			Assert.Null(Device.Find("EndPanel"));
			Assert.Contains("Use 3 Diamonds to refill life", game.Run("wait 4", "show EndPanel"));
			game.Run("back", "wait 2");
			Assert.NotNull(Device.Find("MapSceneController"));
			Assert.Equal(9, Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY));
		}
	}

	[Fact]
	public void ReviveForThreeDiamonds()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13, Frail);
			game.Run("wait 10", "press EndPanel buyStuffToRevive", "wait 2");
			Assert.Equal(2, Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS));
			Assert.Equal(3, DataCache.getPlayerController().getPlayerLife());
			Assert.True(DataCache.getGameController().GetGameStarted());
			Assert.Null(Device.Find("EndPanel"));
		}
	}

	[Fact]
	public void PauseStopsTheBattleUntilResumed()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13, FourSlots);
			PlayerController hero = DataCache.getPlayerController();
			game.Run("back", "wait 8");
			Assert.True(DataCache.getGameController().GetGamePaused());
			Assert.Equal(20, hero.getPlayerLife());
			// The power-ups' descriptions.
			Assert.Contains("text=\"Bomb\\n\\nDestroy blocks on gameboard", game.Run("press PausePanel SelectPowerUp3", "show PausePanel"));
			game.Run("press PausePanel ResumePause", "wait 6");
			Assert.False(DataCache.getGameController().GetGamePaused());
			Assert.Equal(17, hero.getPlayerLife());
			// Paused again, the battle is behind the black cover once more.
			game.Run("back", "wait 1");
			Assert.NotNull(Device.Find("m_oBlackCover"));
		}
	}

	[Fact]
	public void RetryFromPauseRestartsTheStage()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			GameController first = DataCache.getGameController();
			Assert.Contains("It uses 1 energy", game.Run("back", "wait 1", "press PausePanel QuestionRetry", "show QuestionRestart"));
			game.Run("press QuestionRestart AcceptRestart", "wait 2");
			Assert.NotSame(first, DataCache.getGameController());
			Assert.Contains("Stage 13", game.Run("show InitMessage"));
			Assert.Equal(9, Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY));
		}
	}

	[Fact]
	public void QuitFromPauseGoesToTheMap()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			game.Run("back", "wait 1", "press PausePanel QuestionExit", "press QuestionQuest AcceptExit", "wait 2");
			Assert.NotNull(Device.Find("MapSceneController"));
			Assert.Equal(9, Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY));
			Assert.Equal(DEFS.STAGE_STATUS.VISIBLE_UNCOMPLETED, Helpers.GetStageStatus(13));
		}
	}
}
