using System;
using UnityEngine;
using Xunit;
using static BattleJobsTests;

/// <summary>
/// The rules the battle rests on, on the battle scene the host builds: what makes a line, the
/// special jewels, cascades and reshuffles, damage and defence, the power-ups' counters, the end of
/// each level kind, and the chest's prizes.
/// </summary>
public class BattleRulesTests
{
	private static GameController Battle { get { return DataCache.getGameController(); } }

	/// <summary>A sound source of the battle was given the clip.</summary>
	private static bool Played(AudioClip clip)
	{
		return Array.Exists(UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)), o => ((AudioSource)o).clip == clip);
	}

	[Fact]
	public void LinesOfThreeOrMoreOfAColour()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			Func<string[], int> lines = rows => { Board(game, rows); return Battle.CountMatch3(); };
			Assert.Equal(0, lines(new[] { "RR.R" }));
			Assert.Equal(1, lines(new[] { "RRR" }));
			Assert.Equal(1, lines(new[] { "RRRRR" }));
			Assert.Equal(2, lines(new[] { "R", "R", "RRR" }));
			Assert.Equal(1, lines(new[] { "CCC" }));
			// Rocks, fetch items and multicolours never make a line; a totem takes its neighbour's colour.
			Assert.Equal(0, lines(new[] { "###FFFUUU" }));
			Assert.Equal(1, lines(new[] { "RTR" }));
		}
	}

	[Fact]
	public void SwapsThatMakeNothingGoBack()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			// Stage 13 starts with a rock in each bottom corner.
			Assert.Equal(Jewel.JColorType.ROCK, At(0, 0));
			Assert.Equal(Jewel.JColorType.ROCK, At(7, 0));
			Board(game, "RR.R#");
			// No line: the pair swaps back; a rock never moves.
			game.Run(Drag(2, 0, 2, 1), "wait 1", Drag(3, 0, 4, 0), "wait 1");
			Assert.Equal(Jewel.JColorType.ATTACK_RED, At(3, 0));
			Assert.Equal(Jewel.JColorType.ROCK, At(4, 0));
			Assert.Equal(0, Battle.GetGameMovements());
			Assert.Equal(0, Battle.getGameScore());
		}
	}

	[Fact]
	public void RunsOfFourAndFiveMakeSpecials()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			Board(game, "..R", "RR.R");
			game.Run(Drag(2, 1, 2, 0), "wait 2");
			Assert.Equal(Jewel.JColorType.ATTACK_RED_VERTICAL, At(2, 0));
			Board(game, "..R", "RR.RR");
			game.Run(Drag(2, 1, 2, 0), "wait 2");
			Assert.Equal(Jewel.JColorType.ATTACK_RED_CROSS, At(2, 0));
			// A line special in a line clears its column, and what it passes picks up the key beside it.
			Board(game, "", "..K", "", "", "", "", "", "RV.R");
			game.Run(Drag(3, 0, 2, 0), "wait 2");
			Assert.Equal(2, Game.Attrib(DEFS.ATTRIBS.PLAYER_KEYS));
		}
	}

	[Fact]
	public void CascadesAndReshuffles()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			// Removing the reds drops the manas beside them into a second line.
			Board(game, "GMMB", "RRMR");
			game.Run(Drag(3, 0, 2, 0), "wait 3");
			Assert.Equal(1, Battle.GetGameMovements());
			Assert.True(Battle.getGameScore() >= 200);
			// A board with no move left is cleared and filled anew.
			Board(game);
			Assert.Equal(0, Battle.HowManyMovesLeft(1));
			Battle.CheckForCascades();
			game.Run("wait 1");
			Settle(game);
			Assert.True(Full());
			Assert.True(Battle.HowManyMovesLeft(1) > 0);
		}
	}

	[Fact]
	public void MulticolourTakesEveryJewelOfTheColour()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			Board(game, "R......R", "", "", "R", "", "", "", "UR");
			int attacks = Game.Player.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ATTACK_JEWELS);
			game.Run(Drag(0, 0, 1, 0));
			// Its sound is a coroutine, started by the game controller.
			Assert.True(Played(SoundManager.m_oMulticolor));
			game.Run("wait 2");
			// The red it was swapped with goes as well; the other three count as red jewels and hit.
			Assert.Equal(3, Game.Player.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ATTACK_JEWELS) - attacks);
			Assert.Equal(1, Battle.GetGameMovements());
			Assert.True(DataCache.getEnemyController().getEnemyLife() < 74);
		}
	}

	[Fact]
	public void CoinsCursesAndTheShield()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			EnemyController enemy = DataCache.getEnemyController();
			PlayerController hero = DataCache.getPlayerController();
			// A coin and a curse beside a line are picked up; the curse halves the hero's next blow.
			Board(game, "C.X", "RR.R");
			game.Run(Drag(3, 0, 2, 0), "wait 2");
			Assert.Equal(101, Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS));
			Assert.Equal(74 - 2, enemy.getEnemyLife());
			// A blue line raises the shield: the monster's blow of 3 is cut by a quarter and by a quarter of the defence.
			Board(game, "BB.B");
			game.Run(Drag(3, 0, 2, 0), "wait 4");
			Assert.Equal(20 - 1, hero.getPlayerLife());
			// A coin beside two lines, one in its row and one below it, is picked up once.
			Board(game, ".CRBB", "RRB");
			game.Run(Drag(2, 1, 2, 0), "wait 2");
			Assert.Equal(102, Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS));
		}
	}

	[Fact]
	public void AQuickMonsterKeepsTheFractionOfASecondOfItsAttackTime()
	{
		using(Game game = new Game())
		{
			// A monster 85% quicker than stage 13's attacks in less than a second, but not every frame.
			ToBattle(game, 13, player => player.SetModValue(DEFS.MODIFICABLE_TYPES.MOD_ENEMY_VELOCITY, 85));
			game.Run("wait 1");
			Assert.Equal(17, DataCache.getPlayerController().getPlayerLife());
		}
	}

	[Fact]
	public void HintsStopWhenEveryJewelOfTheMovesIsShown()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			// One move on the board, two jewels to show, and a hint of level 3.
			Board(game, "RR.R");
			Assert.True(System.Threading.Tasks.Task.Run(() => Battle.PUHint(3)).Wait(10000));
		}
	}

	[Fact]
	public void TheNextXTwoPowerUpsDoubleTheirOwnColour()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13, player => {
				player.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, 20);
				player.SetAttribValue(DEFS.ATTRIBS.PLAYER_COINS, 1000);
				player.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1, (int)PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X);
				player.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2, (int)PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X);
				player.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3, (int)PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X);
				player.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4, (int)PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X);
			});
			PlayerController hero = DataCache.getPlayerController();
			Func<int[]> charges = () => new[] { hero.m_iDefensex2, hero.m_iMagicx2, hero.m_iHealthx2, hero.m_iManax2 };
			// Each power-up gives two charges (level 1) to its own counter.
			// Slot 1 cools down for the power-up's time × its level, as the other slots do: 24 s (a tick gone).
			Assert.Contains("m_oTimer1 (63, -40) text=\"00:23\"", game.Run("press PowerUpsHUD UsePowerup1", "show PowerUpsHUD"));
			Assert.Equal(new[] { 2, 0, 0, 0 }, charges());
			game.Run("press PowerUpsHUD UsePowerup2");
			Assert.Equal(new[] { 2, 2, 0, 0 }, charges());
			game.Run("press PowerUpsHUD UsePowerup3");
			Assert.Equal(new[] { 2, 2, 2, 0 }, charges());
			game.Run("press PowerUpsHUD UsePowerup4");
			Assert.Equal(new[] { 2, 2, 2, 2 }, charges());
			// Green and mana lines use their own charges.
			Board(game, "GGRG");
			game.Run(Drag(3, 0, 2, 0), "wait 2");
			Assert.Equal(1, hero.m_iHealthx2);
			Board(game, "MMRM");
			game.Run(Drag(3, 0, 2, 0), "wait 2");
			Assert.Equal(1, hero.m_iManax2);
		}
	}

	[Fact]
	public void ChangePowerUpsReachTheLastRowAndColumn()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			Board(game, "", "#######", "#######", "#######", "#######", "#######", "#######", "#######");
			Battle.ConvertJewelTypePU(Jewel.JColorType.ATTACK_RED, 3);
			Assert.Equal(3, Count(Jewel.JColorType.ATTACK_RED));
		}
	}

	[Fact]
	public void HealsRedrawTheLifeBarFromTheLifeLeft()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 13);
			Transform bar = GameObject.FindWithTag("PlayerLifeBar").transform;
			game.Run("wait 6");
			Assert.Equal(0.85f, bar.localScale.x, 3);
			// The horde's heal adds its amount to the bar as drawn, 17 of 20.
			Battle.HordeHealAction(2);
			Assert.Equal(0.95f, bar.localScale.x, 3);
		}
	}

	/// <summary>The colour a cell lines up with, or null for what makes no line.</summary>
	private static Jewel.JColorType? Colour(int x, int y)
	{
		if(!Battle.IsJewelAt(x, y) || Battle.IsARock(x, y) || !Battle.IsColorAvailableForMatch3(x, y)) return null;
		return Battle.GetJewelColorMatch(x, y);
	}

	/// <summary>A drag that makes a line, found as a player would by looking at the board.</summary>
	private static string AnyMove()
	{
		for(int x = 0; x < 8; x++) for(int y = 0; y < 8; y++) foreach(int[] d in new[] { new[] { 1, 0 }, new[] { 0, 1 } })
		{
			int x2 = x + d[0], y2 = y + d[1];
			if(x2 > 7 || y2 > 7 || !Battle.IsJewelAt(x, y) || !Battle.IsJewelAt(x2, y2) || Battle.IsARock(x, y) || Battle.IsARock(x2, y2)) continue;
			Jewel.JColorType?[,] c = new Jewel.JColorType?[8, 8];
			for(int i = 0; i < 8; i++) for(int j = 0; j < 8; j++) c[i, j] = Colour(i, j);
			Jewel.JColorType? t = c[x, y]; c[x, y] = c[x2, y2]; c[x2, y2] = t;
			for(int i = 0; i < 8; i++) for(int j = 0; j < 8; j++)
			{
				if(c[i, j] == null) continue;
				if(i < 6 && c[i + 1, j] == c[i, j] && c[i + 2, j] == c[i, j]) return Drag(x, y, x2, y2);
				if(j < 6 && c[i, j + 1] == c[i, j] && c[i, j + 2] == c[i, j]) return Drag(x, y, x2, y2);
			}
		}
		return "wait 1";
	}

	/// <summary>Plays the moves a player would find, at most 60, while `more` holds.</summary>
	private static void PlayWhile(Game game, Func<bool> more)
	{
		for(int i = 0; i < 60 && more(); i++)
		{
			Settle(game);
			game.Run(AnyMove(), "wait 1");
		}
	}

	private static bool Won() { return Device.Find("ExpPanel") != null; }
	private static bool Lost() { return Device.Find("LoseMessage") != null; }

	[Theory]
	[InlineData(9)]
	[InlineData(10)]
	[InlineData(11)]
	public void TimeStagesAreLostWhenTheClockRunsOut(int stage)
	{
		using(Game game = new Game())
		{
			ToBattle(game, stage, player => player.SetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY, 1000));
			game.Run("wait " + (LevelsDefinitions.getLevelTime(stage) - 2));
			Assert.True(Battle.GetGameStarted());
			game.Run("wait 3");
			Assert.False(Battle.GetGameStarted());
			Assert.True(Lost());
		}
	}

	[Theory]
	[InlineData(5)]
	[InlineData(8)]
	public void MoveStagesAreLostWhenTheMovesRunOut(int stage)
	{
		using(Game game = new Game())
		{
			// A monster and totems ten times as hard, a hero who does not fall.
			ToBattle(game, stage, player => {
				player.SetModValue(DEFS.MODIFICABLE_TYPES.MOD_ENEMY_LIFE, -1000);
				player.SetModValue(DEFS.MODIFICABLE_TYPES.MOD_WEAKER_TOTEM, -1000);
				player.SetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY, 1000);
			});
			int moves = LevelsDefinitions.getLevelMovements(stage);
			PlayWhile(game, () => Battle.GetGameStarted());
			Assert.Equal(moves, Battle.GetGameMovements());
			Assert.True(Lost());
		}
	}

	[Theory]
	[InlineData(4)]
	[InlineData(7)]
	[InlineData(9)]
	public void FetchStagesAreWonWhenTheItemsReachTheBottom(int stage)
	{
		using(Game game = new Game())
		{
			ToBattle(game, stage);
			Board(game, "FFF", "RR.R");
			game.Run(Drag(3, 0, 2, 0), "wait 3");
			Assert.True(Won());
		}
	}

	[Theory]
	[InlineData(6)]
	[InlineData(8)]
	[InlineData(11)]
	[InlineData(12)]
	public void TotemStagesAreWonWhenTheTotemsFall(int stage)
	{
		using(Game game = new Game())
		{
			ToBattle(game, stage);
			Board(game, ".T", ".T", ".T", "RV.R");
			// Two hits fell a totem; one is taken off here, the line special gives the other. Each
			// totem scores 5000, so stage 12 has its 740 points as well.
			for(int y = 1; y <= 3; y++) Battle.GetJewelWithPosition(1, y).HurtTotem(1);
			game.Run(Drag(3, 0, 2, 0), "wait 3");
			Assert.Equal(3, Battle.GetTotemsDestroyed());
			Assert.True(Won());
		}
	}

	[Fact]
	public void TheLastMoveThatFellsTheLastTotemWins()
	{
		using(Game game = new Game())
		{
			// Stage 8 counts moves; all but the last are played on totems ten times as hard.
			ToBattle(game, 8, player => {
				player.SetModValue(DEFS.MODIFICABLE_TYPES.MOD_WEAKER_TOTEM, -1000);
				player.SetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY, 1000);
			});
			int moves = LevelsDefinitions.getLevelMovements(8);
			PlayWhile(game, () => Battle.GetGameMovements() < moves - 1);
			Game.Player.SetModValue(DEFS.MODIFICABLE_TYPES.MOD_WEAKER_TOTEM, 0);
			Board(game, ".T", ".T", ".T", "RV.R");
			for(int y = 1; y <= 3; y++) Battle.GetJewelWithPosition(1, y).HurtTotem(1);
			game.Run(Drag(3, 0, 2, 0), "wait 3");
			Assert.Equal(moves, Battle.GetGameMovements());
			Assert.True(Won());
		}
	}

	[Fact]
	public void TheScoreShieldHoldsUntilTheScoreIsReached()
	{
		using(Game game = new Game())
		{
			ToBattle(game, 15, player => {
				player.SetAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL, 100);
				player.SetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY, 1000);
			});
			EnemyController enemy = DataCache.getEnemyController();
			int life = enemy.getEnemyLife();
			Board(game, "RR.R");
			game.Run(Drag(3, 0, 2, 0), "wait 2");
			Assert.Equal(life, enemy.getEnemyLife());
			PlayWhile(game, () => Battle.GetGameStarted());
			Assert.True(Battle.getGameScore() >= LevelsDefinitions.getLevelScore(15));
			Assert.True(Won());
		}
	}

	[Fact]
	public void ChestPrizesAreGivenAsShown()
	{
		using(Game game = new Game())
		{
			ToMap(game, 13, player => player.SetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY, 1));
			PlayerData player = Game.Player;
			System.Collections.Generic.HashSet<string> seen = new System.Collections.Generic.HashSet<string>();
			for(int seed = 0; seed < 300; seed++)
			{
				int size = seed % 3;
				bool gold = seed % 2 == 1;
				int[] before = new int[64];
				for(int a = 0; a < 64; a++) before[a] = player.GetAttribValue((DEFS.ATTRIBS)a);
				UnityEngine.Random.seed = seed;
				ChestPrice price = ChestManager.GetChestPrice(size, 13, gold);
				Func<DEFS.ATTRIBS, int> added = a => player.GetAttribValue(a) - before[(int)a];
				seen.Add(size + " " + price.GetPriceType());
				switch(price.GetPriceType())
				{
				case ChestManager.PRICES_TYPE.PRICE_MONEY: Assert.Equal(price.GetQuantity(), added(DEFS.ATTRIBS.PLAYER_COINS)); break;
				case ChestManager.PRICES_TYPE.PRICE_KEYS: Assert.Equal(price.GetQuantity(), added(DEFS.ATTRIBS.PLAYER_KEYS)); break;
				case ChestManager.PRICES_TYPE.PRICE_DIAMONDS: Assert.Equal(price.GetQuantity(), added(DEFS.ATTRIBS.PLAYER_DIAMONDS)); break;
				case ChestManager.PRICES_TYPE.PRICE_ENERGY: Assert.Equal(price.GetQuantity(), added(DEFS.ATTRIBS.PLAYER_ENERGY)); break;
				case ChestManager.PRICES_TYPE.PRICE_MOD_FIXED:
					int per = (DEFS.ATTRIBS)price.GetAttrib() == DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY || (DEFS.ATTRIBS)price.GetAttrib() == DEFS.ATTRIBS.PLAYER_MANA_QUANTITY ? 5 : 1;
					Assert.Equal(price.GetQuantity() * per, added((DEFS.ATTRIBS)price.GetAttrib()));
					break;
				default:
					if(price.IsEquipment())
					{
						// A piece of gear not owned before, now owned.
						Assert.Equal(1, Gear(player, (WEAPON_INDEX)price.GetAttrib(), price.GetWeaponNumber()));
					}
					else
					{
						// A boost until the end of the next battle (also when the gear in the chest's range is all
						// owned), of the amount shown.
						Assert.Equal(price.GetQuantity(), added((DEFS.ATTRIBS)price.GetAttrib()));
					}
					break;
				}
				if(gold && price.GetPriceType() == ChestManager.PRICES_TYPE.PRICE_MONEY) Assert.Equal(0, price.GetQuantity() % 2);
				player.SetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY, 1);
			}
			// Small chests hold gear, boosts and coins; middle ones keys and diamonds too; big ones also
			// energy and lasting stat points.
			Assert.Equal(3 + 5 + 7, seen.Count);
		}
	}

	private static int Gear(PlayerData player, WEAPON_INDEX slot, int index)
	{
		switch(slot)
		{
		case WEAPON_INDEX.WEAPON_ARMOR: return player.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)index);
		case WEAPON_INDEX.WEAPON_SHIELD: return player.GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)index);
		case WEAPON_INDEX.WEAPON_HELMET: return player.GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)index);
		default: return player.GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)index);
		}
	}
}
