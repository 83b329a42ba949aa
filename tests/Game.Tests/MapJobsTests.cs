/*
 * Drives the map screens through Game's device commands (press, wait, drag, type, show, back,
 * rotate) and checks the outcome three ways: objects found or gone with Device.Find, values read
 * from the player data, and values read again after game.Start() restarts the program on the same
 * save file. Played, InBattleAtStage3 and OwnArmor9AndWeapon3 build the starting save before a
 * test begins, and MapRulesTests and DailyChestJobsTests reuse them. Each test opens its own Game
 * in a using block, so every test starts on a new save and Dispose removes it afterwards. Console
 * captures what the game writes to standard output during one action, and Sprite reads a tk2d
 * sprite's current name.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The map's jobs (title, hero, stages, character, armory, power-ups), each played with the device's commands from the
/// start, its result read from what the game computed and saved.
/// </summary>
public class MapJobsTests
{
	/// <summary>
	/// A player who has won stages 1 to n (in 5 moves, or as many as `moves` gives for the stage), recorded as WinPanel
	/// records a win, with the map's first tutorials seen; the program is restarted and, unless told not to, past the
	/// title onto the map.
	/// </summary>
	internal static void Played(Game game, int stages, Func<int, int> moves = null, bool begin = true,
		bool hudTutorial = false, Action<PlayerData> also = null)
	{
		// Game.Played runs the first-run screens and writes each stage's score, moves and stars.
		// It then calls this lambda, and only after that saves and restarts, so everything set
		// here ends up in the save that the restart reads.
		game.Played(stages, p =>
		{
			// This is the value a win writes; the win-screen test reads 3 here after winning stage
			// 3. The map therefore opens centred as it would after that win.
			p.SetAttribValue(DEFS.ATTRIBS.LAST_STAGE_PLAYED, stages);
			// A value of 1 marks the HUD tutorial as seen. Leaving it at 0 lets it open, and
			// MapHudTutorialStepsThroughSevenTexts relies on that.
			p.SetAttribValue(DEFS.ATTRIBS.TUT_MAP_HUD, hudTutorial ? 0 : 1);
			// `also` runs after the two attributes above, so it can override them, and it runs
			// before the save is written.
			if(also != null) also(p);
		}, moves);
		// The stage after the last one won appears on the map in the first seconds.
		if(begin) game.Run("press MapSceneController BeginGame", "wait 3");
	}

	/// <summary>What the game wrote to the console (the browser and Play Games stand-ins write there).</summary>
	internal static string Console(Action action)
	{
		// The old writer is put back in finally, so a failing assertion inside the action does not
		// leave later output going into the StringWriter.
		TextWriter before = System.Console.Out;
		StringWriter sw = new StringWriter();
		System.Console.SetOut(sw);
		try { action(); } finally { System.Console.SetOut(before); }
		return sw.ToString();
	}

	internal static string Sprite(string objectName)
	{
		// Unlike Game.Component there is no null check. A missing object or sprite fails the test
		// with an exception instead of returning null.
		return Device.Find(objectName).GetComponent<tk2dSprite>().CurrentSpriteName;
	}

	[Fact]
	public void TitleTapTakesAReturningPlayerToTheMap()
	{
		using(Game game = new Game())
		{
			// With begin: false the restart stays on the title screen, so the logo is still listed
			// by show.
			Played(game, 1, begin: false);
			Assert.Contains("Logo", game.Run("show"));
			game.Run("press MapSceneController BeginGame", "wait 2");
			Assert.True(DataCache.GAME_STARTED);
			Assert.Null(Device.Find("Logo"));
			Assert.Null(Device.Find("BlackStartButton"));
			Assert.Null(Device.Find("HeroSelector"));
		}
	}

	[Fact]
	public void HeroSelectorKeepsTheHeadAndNameChosen()
	{
		using(Game game = new Game())
		{
			game.Run("press MapSceneController BeginGame", "wait 1", "press QuestionFacebook CancelFacebook", "wait 1",
				"press HeroSelector HeadRight", "press HeroSelector Head3Selected", "press HeroSelector Head7Selected",
				"type m_oTextInput Ana", "press HeroSelector FinishButton", "wait 3");
			// Page 2 (heads 5 to 9), third head; the page has no seventh.
			Assert.Equal(7, Game.Attrib(DEFS.ATTRIBS.HEAD_SELECTED));
			// The restart proves the name and head were saved, not only held in memory.
			game.Start();
			// The expected saved name ends with a space after the typed text.
			Assert.Equal("Ana ", Game.Player.GetName());
			Assert.Equal(7, Game.Attrib(DEFS.ATTRIBS.HEAD_SELECTED));
			Assert.Contains("text=\"Ana", game.Run("show PlayerName"));
		}
	}

	[Fact]
	public void MapHudTutorialStepsThroughSevenTexts()
	{
		using(Game game = new Game())
		{
			// hudTutorial: true leaves TUT_MAP_HUD at 0, so the tutorial starts on the map.
			Played(game, 1, hudTutorial: true);
			Assert.Contains("very important features", game.Run("show MapTutorialText"));
			// Six taps step from the first text to the seventh. The seventh tap, below, closes the
			// tutorial and sets the flag to 1.
			for(int i = 0; i < 6; i++) game.Run("press MapTutorialItem");
			Assert.Contains("a friend asking for help", game.Run("show MapTutorialText"));
			game.Run("press MapTutorialItem", "wait 1");
			Assert.Null(Device.Find("MapTutorialItem"));
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.TUT_MAP_HUD));
		}
	}

	[Fact]
	public void DragPansTheMapAndATapOutsideClosesThePanel()
	{
		using(Game game = new Game())
		{
			Played(game, 5);
			Transform map = Device.Find("Map").transform;
			Vector3 start = map.position;
			// A drag of 100 units in each direction moves the map 35 units in each. The asserts
			// round to one decimal place.
			game.Run("drag 0 0 -100 -100");
			Assert.Equal(start.x - 35f, map.position.x, 1);
			Assert.Equal(start.y - 35f, map.position.y, 1);
			// A drag that starts and ends at the same point acts as a tap outside the shop panel.
			game.Run("press MapSceneController ShopClick", "wait 1", "drag 100 -200 100 -200", "wait 1");
			Assert.Null(Device.Find("ShopPanel"));
			// The options switch the stage buttons off.
			game.Run("press MapSceneController OptionsClick", "wait 1", "press Stage6", "wait 1.5", "back", "wait 1");
			// The Stage6 press made while options were open did nothing, so no stage panel remains
			// once back has closed options.
			Assert.Null(Device.Find("StageMapPanel"));
			game.Run("press Stage6", "wait 1.5");
			Assert.NotNull(Device.Find("StageMapPanel"));
			// The same tap outside also closes the stage panel.
			game.Run("drag 100 -200 100 -200", "wait 1");
			Assert.Null(Device.Find("StageMapPanel"));
		}
	}

	[Fact]
	public void StageButtonShowsItsPanel()
	{
		using(Game game = new Game())
		{
			// 15 moves against a record of 10: two stars.
			Played(game, 5, moves: n => 15);
			string panel = game.Run("press Stage5", "wait 1.5", "show StageMapPanel");
			Assert.Contains("STAGE 1-5", panel);
			Assert.Contains("FIGHT!", panel);
			StageMapPanel stage = Game.Component<StageMapPanel>("StageMapPanel");
			Assert.True(stage.m_oStar2.activeSelf);
			Assert.False(stage.m_oStar3.activeSelf);
		}
	}

	[Fact]
	public void StartStageNeedsALifeThenLoadsTheBattle()
	{
		using(Game game = new Game())
		{
			// Takes all ten lives before the save is written. The most lives is 10, as
			// LivesComeBackWithTime reads.
			Played(game, 5, also: p => TimeController.loseEnergy(10));
			game.Run("press Stage6", "wait 1.5", "press StageMapPanel StartStage", "wait 1");
			Assert.NotNull(Device.Find("RefillEnergyPanel"));
			Assert.Null(Device.Find("GameController"));
			// A life back (as a watched ad gives it): the stage starts.
			game.Run("press RefillEnergyPanel exitRefillPanel", "wait 1");
			// Gives one life back directly, so the next StartStage finds a life and loads the
			// battle.
			TimeController.RecoverEnergy(1, true);
			game.Run("press Stage6", "wait 1.5", "press StageMapPanel StartStage", "wait 2");
			Assert.NotNull(Device.Find("GameController"));
			Assert.Equal(6, DataCache.getLevelSelected());
		}
	}

	[Fact]
	public void StanTalksBeforeTheFirstBattle()
	{
		using(Game game = new Game())
		{
			game.NewHero();
			// On a new hero, Stage1 opens Stan's dialogue instead of the stage panel.
			Assert.Contains("I am King Stanley", game.Run("press Stage1", "wait 1", "show m_oMessage"));
			Assert.Contains("Odd things are happening", game.Run("press StanSpeaker TapStan", "show m_oMessage"));
			// The tap on the last line closes the dialogue, loads stage 1 and sets
			// TUT_FIRST_SCREEN.
			game.Run("press StanSpeaker TapStan", "wait 2");
			Assert.NotNull(Device.Find("GameController"));
			Assert.Equal(1, DataCache.getLevelSelected());
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.TUT_FIRST_SCREEN));
		}
		// Stage 20's dialogue has four lines: a tap on the first shows the second and leaves him up.
		using(Game game = new Game())
		{
			game.NewHero();
			// Starts stage 20's dialogue directly, without having to play up to that stage.
			DataCache.getMapSceneController().m_oStanSpeaker.GetComponent<StanSpeak>().Initialize(20, false);
			string stan = game.Run("wait 1", "press StanSpeaker TapStan", "wait 1", "show StanSpeaker");
			Assert.Contains("StanSpeaker (0, 0)", stan);
			Assert.Contains("Good riddance", stan);
		}
	}

	[Fact]
	public void StarGateAsksForStarsUntilThePassIsBought()
	{
		using(Game game = new Game())
		{
			// 25 moves against records of 10 to 12: one star a stage, 20 in all.
			Played(game, 20, moves: n => 25);
			// 20 stages at one star each give 20 of the 40 stars stage 21 asks for, so the gate
			// opens instead of the stage panel.
			string gate = game.Run("press Stage21", "wait 1", "show StarsAccess");
			Assert.Contains("40 stars\\nto pass", gate);
			Assert.Contains("text=\"20\"", gate);
			Assert.Null(Device.Find("StageMapPanel"));
			// With TestMakePurchasesSucceed false the purchase does not go through, and the pass
			// stays at 0.
			game.Run("press StarsAccess MakePurchase", "wait 1");
			Assert.Equal(0, Game.Attrib(DEFS.ATTRIBS.FREE_STARS_PASS));
			// The purchase flag is static. finally resets it even if an assertion fails, so later
			// purchases in the run fail again.
			try
			{
				GoogleIAB.TestMakePurchasesSucceed = true;
				game.Run("press StarsAccess MakePurchase", "wait 1", "press StarsAccess CloseWindow", "wait 1");
			}
			finally { GoogleIAB.TestMakePurchasesSucceed = false; }
			// With the pass bought, stage 21 opens its panel as stage 2-1 even though only 20
			// stars are held.
			Assert.Contains("STAGE 2-1", game.Run("press Stage21", "wait 1.5", "show StageMapPanel"));
			// The restart checks that the pass was saved.
			game.Start();
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.FREE_STARS_PASS));
		}
	}

	[Fact]
	public void NewPowerUpBannerShowsBackFromABattle()
	{
		using(Game game = new Game())
		{
			Played(game, 6, also: p => p.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, 7));
			// The stage is started and then left from the pause panel, which opens on back, so the
			// map is reached as it is after a battle.
			game.Run("press Stage7", "wait 1.5", "press StageMapPanel StartStage", "wait 2", "press InitMessage StartGame",
				"back", "wait 1", "press PausePanel ExitStage", "wait 3");
			// Level 7 unlocks the hint (level 4) and the attack improvement (level 7); the last one checked shows.
			Assert.Contains("Hint", game.Run("show PowerupBanner"));
			Assert.Equal(1, Game.Player.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_HINT_USE));
			Assert.Equal(1, Game.Player.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT_USE));
			game.Run("press PowerupBanner OpenPowerups", "wait 1");
			Assert.Null(Device.Find("PowerupBanner"));
			Assert.NotNull(Device.Find("PowerUpsPanel"));
		}
	}

	[Fact]
	public void LivesComeBackWithTime()
	{
		using(Game game = new Game())
		{
			Played(game, 1);
			// Ten lives less three leaves seven, and the clock starts at this loss.
			TimeController.loseEnergy(3);
			// 2500 s ago: two hearts while the game was closed, 100 s towards the next one kept.
			TimeController.SaveDateTime(DateTime.Now.AddSeconds(-2500));
			Game.Player.SaveData();
			game.Start();
			// 2500 s holds two whole 1200 s hearts, so 7 + 2 = 9. The remaining 100 s leave 1100 s
			// to the next heart, and the range allows for seconds that pass during the test.
			Assert.Equal(9, Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY));
			Assert.InRange(TimeController.GetSecondsUntilNextHeartRecovered(), 1098, 1100);
			// In play: the once-a-second check finds the time past (a second skipped) and still gives the heart.
			TimeController.SaveDateTime(DateTime.Now.AddSeconds(-1203));
			game.Run("wait 1.5");
			Assert.Equal(10, Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY));
			Assert.Contains("text=\"10\"", game.Run("show EnergyDisplay"));
			game.Start();
			Assert.Equal(10, Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY));
		}
	}

	[Fact]
	public void LandscapeShowsTheMonsterBookAndStatistics()
	{
		using(Game game = new Game())
		{
			Played(game, 6);
			string records = game.Run("rotate landscape", "wait 2", "show");
			// Six stages won give six enemy entries. Three stars each, from 5 moves, give 6 × 3 =
			// 18.
			Assert.Equal(6, records.Split("EnemyStats(Clone)").Length - 1);
			Assert.Contains("Stars obtained: 18", records);
			Assert.Contains("Crocodile", records);
			Assert.DoesNotContain("EnemyStats", game.Run("rotate portrait", "wait 2", "show"));
		}
	}

	[Fact]
	public void AchievementsButtonOpensPlayGames()
	{
		using(Game game = new Game())
		{
			Played(game, 1);
			game.Run("press TopLeftHud", "wait 1");
			// The press is wrapped in Console so the achievements call shows up in the captured
			// output.
			Assert.Contains("showAchievements", Console(() => game.Run("press ButtonGameCenter")));
		}
	}

	[Fact]
	public void CreditsBookOpensOnceAchievedAndCloses()
	{
		using(Game game = new Game())
		{
			Played(game, 1);
			game.Run("press CreditsButton", "wait 1");
			Assert.NotNull(Device.Find("CreditsBook"));
			Assert.Equal(1, Game.Player.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.HOH_CREDIT));
			Assert.True(PlayGameServices.TestIsUnlocked("YOUR_CREDIT_ACHIEVEMENT_ID"));
			game.Run("press CreditsBook", "wait 1");
			Assert.Null(Device.Find("CreditsBook"));
		}
	}

	[Fact]
	public void MoreGamesOpensTheStorePage()
	{
		using(Game game = new Game())
		{
			Played(game, 1);
			Assert.Contains("OpenURL: http://news.example/more_games/", Console(() => game.Run("press ButtonMoreGames")));
		}
	}

	[Fact]
	public void EnergyCounterOpensTheRefillPanelWithTheTimeLeft()
	{
		using(Game game = new Game())
		{
			Played(game, 1);
			// Three lives lost start the lives clock, which the refill panel then shows.
			TimeController.loseEnergy(3);
			// The clock started at the loss: 20 minutes to the next heart, less the second just gone.
			string panel = game.Run("press EnergyDisplay ClickOnItem", "wait 1", "show RefillEnergyPanel");
			// The pattern accepts 20:00 down to 19:58, allowing for the wait and the press.
			Assert.Matches("m_oClockText .* text=\"00:(20:00|19:5[89])\"", panel);
		}
	}

	[Fact]
	public void BackClosesTheMapScreens()
	{
		using(Game game = new Game())
		{
			Played(game, 5);
			game.Run("press Stage6", "wait 1.5", "back", "wait 1");
			Assert.Null(Device.Find("StageMapPanel"));
			// Back closes the panel and returns the back handler to the map's base state, so the
			// next back acts on the map.
			Assert.Equal(NoodleBackHandler.State.MAP_BASE, NoodleBackHandler.GetState);
			game.Run("press TopLeftHud", "wait 1", "back", "wait 1");
			Assert.Null(Device.Find("PlayerPanel"));
			Assert.Equal(NoodleBackHandler.State.MAP_BASE, NoodleBackHandler.GetState);
			game.Run("press TopLeftHud", "wait 1", "press ButtonInfo", "wait 1");
			Assert.NotNull(Device.Find("OptionsPanel"));
			game.Run("back", "wait 1");
			Assert.Null(Device.Find("OptionsPanel"));
			// Panels opened from another one, which closes as they open.
			foreach(string opener in new[] { "ShopPanel OpenCoins", "ShopPanel OpenDiamonds", "ShopPanel OpenKeys", "PlayerPanel DisplayPowerUps" })
			{
				// "ShopPanel Open" is 14 characters, so "ShopPanel OpenCoins" gives "Coins" +
				// "Panel" = "CoinsPanel". The power-ups opener has a different prefix and is named
				// directly.
				string panel = opener.EndsWith("PowerUps") ? "PowerUpsPanel" : opener.Substring(14) + "Panel";
				// Shop openers need the shop opened first, and the power-ups opener needs the
				// character panel opened from TopLeftHud.
				game.Run(opener.StartsWith("Shop") ? "press MapSceneController ShopClick" : "press TopLeftHud", "wait 1", "press " + opener, "wait 1");
				Assert.NotNull(Device.Find(panel));
				game.Run("back", "wait 1");
				Assert.Null(Device.Find(panel));
			}
		}
	}

	/// <summary>Before any stage is won there is no last stage to centre the map on.</summary>
	[Fact]
	public void NewHeroOpensTheCharacterScreen()
	{
		using(Game game = new Game())
		{
			game.NewHero();
			game.Run("press TopLeftHud", "wait 1");
			Assert.NotNull(Device.Find("PlayerPanel"));
			game.Run("back", "wait 1");
			Assert.Null(Device.Find("PlayerPanel"));
		}
	}

	[Fact]
	public void LevelPointsRaiseTheChosenStats()
	{
		using(Game game = new Game())
		{
			// Three points to spend. Two are used below, leaving 1.
			Played(game, 1, also: p => p.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, 3));
			string panel = game.Run("press TopLeftHud", "wait 1", "press PlayerPanel LevelUpAttack",
				"press PlayerPanel LevelUpMana", "show PlayerPanel");
			Assert.Contains("Points left: 1", panel);
			// Mana goes from level 2 to 3, with a quantity of 15, as the asserts after the restart
			// read.
			Assert.Contains("text=\"3/\\n15\"", panel);
			game.Run("press PlayerPanel ExitButton", "wait 1");
			game.Start();
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS));
			Assert.Equal(2, Game.Attrib(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL));
			Assert.Equal(3, Game.Attrib(DEFS.ATTRIBS.PLAYER_MANA_LEVEL));
			Assert.Equal(15, Game.Attrib(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY));
		}
	}

	/// <summary>Armor 9 (index 8) gives +12 mana and +6 fire; weapon 3 (index 2) gives +4 mana and +2 earth.</summary>
	internal static void OwnArmor9AndWeapon3(PlayerData p)
	{
		// The casts are indices, one below the numbers in the name. A value of 1 means owned but
		// not yet worn; the armory test reads 2 once it is worn.
		p.SetArmorValue((WeaponsDefinitions.ARMORS_DEF)8, 1);
		p.SetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)2, 1);
	}

	[Fact]
	public void ArmoryEquipsGearAndChangesTheHero()
	{
		using(Game game = new Game())
		{
			Played(game, 1, also: OwnArmor9AndWeapon3);
			// The button numbers are one above the indices: NButton09 is armor index 8 and
			// WButton03 is weapon index 2.
			game.Run("press TopLeftHud", "wait 1", "press ButtonArmory", "wait 1", "press ArmoryPanel NButton09",
				"press ArmoryPanel DisplayWeapons", "press ArmoryPanel WButton03");
			Assert.Equal("HeroArmor009Idle01", Sprite("oSpriteBody"));
			Assert.Equal("HeroSword003Idle01", Sprite("oSpriteWeapon"));
			Assert.Equal("ElementSignFireOn", Sprite("m_oFireSprite"));
			Assert.Equal("ElementSignEarthOn", Sprite("m_oEarthSprite"));
			// Mana level 2 + 12 + 4; quantity 10 + 5 x 16.
			Assert.Contains("text=\"18/\\n90\"", game.Run("show m_oManaValue"));
			// The running animation clip has the sprite's name without its frame number.
			Assert.Equal("HeroArmor009Idle", Game.Component<PlayerDummy>("PlayerDummy").m_oBody
				.GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
			game.Run("press ArmoryPanel closeArmoryPanel", "wait 1");
			game.Start();
			// The saved selections are the indices, not the button numbers.
			Assert.Equal(8, Game.Attrib(DEFS.ATTRIBS.ARMOR_SELECTED));
			Assert.Equal(2, Game.Attrib(DEFS.ATTRIBS.WEAPON_SELECTED));
			Assert.Equal(1, Game.Player.GetModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED));
			Assert.Equal(90, Game.Attrib(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY));
			// Worn once: no longer new (no green dot).
			Assert.Equal(2, Game.Player.GetArmorValue((WeaponsDefinitions.ARMORS_DEF)8));
		}
	}

	[Fact]
	public void HeadsPageUnlocksForCoinsOrOffersCoins()
	{
		using(Game game = new Game())
		{
			Played(game, 1);
			game.Run("press TopLeftHud", "wait 1", "press ButtonArmory", "wait 1", "press ArmoryPanel DisplayHead",
				"press ArmoryPanel UnlockHeads", "wait 1");
			// With 100 coins the unlock cannot be paid, so the coins panel opens in place of the
			// armory.
			Assert.NotNull(Device.Find("CoinsPanel"));
			Assert.Null(Device.Find("ArmoryPanel"));
			Assert.Equal(100, Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS));
			Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_COINS, 1500);
			game.Run("press CoinsPanel ExitCoinsPanel", "wait 1", "press ButtonArmory", "wait 1",
				"press ArmoryPanel DisplayHead");
			Assert.NotNull(Device.Find("m_oHeadBlockButton"));
			game.Run("press ArmoryPanel UnlockHeads", "wait 1");
			Assert.Null(Device.Find("m_oHeadBlockButton"));
			// Paying for the unlock takes 1500 − 500 = 1000 coins.
			Assert.Equal(500, Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS));
		}
	}

	[Fact]
	public void PowerUpSlotsTakeTheChosenPowerUps()
	{
		using(Game game = new Game())
		{
			// Level 10 opens slot 2 (the rules test shows "Available at Level 10" below it).
			Played(game, 1, also: p => p.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, 10));
			game.Run("press TopLeftHud", "wait 1", "press PlayerPanel DisplayPowerUps", "wait 1",
				"press PowerUpsPanel Player2", "press PowerUpsPanel ActionEnemy1");
			Assert.Equal("PowerUpDirectDamage", Sprite("m_oPlayerSymbol2"));
			// Slot 3 opens at level 15: a power-up picked while it is chosen goes to no slot.
			game.Run("press PowerUpsPanel Player3", "press PowerUpsPanel ActionPlayer1");
			// Slot 3 needs level 15, so slot 2 keeps its power-up and nothing else changes.
			Assert.Equal("PowerUpDirectDamage", Sprite("m_oPlayerSymbol2"));
			game.Run("press PowerUpsPanel exitPowerUpsPanel", "wait 1");
			game.Start();
			Assert.Equal((int)PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE,
				Game.Player.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2));
		}
	}

	/// <summary>Stage 3 started from the map, its battle begun.</summary>
	internal static void InBattleAtStage3(Game game)
	{
		// Two stages won make stage 3 the next one. The owned gear lets the battle's armory equip
		// armor index 8.
		Played(game, 2, also: OwnArmor9AndWeapon3);
		game.Run("press Stage3", "wait 1.5", "press StageMapPanel StartStage", "wait 2", "press InitMessage StartGame", "wait 1");
	}

	[Fact]
	public void ArmoryFromTheDefeatScreen()
	{
		using(Game game = new Game())
		{
			InBattleAtStage3(game);
			// Prepared: the hero falls.
			Game.Component<PlayerController>("Player").Hurt(99999);
			// Five seconds let the defeat screen appear before its armory button is pressed.
			game.Run("wait 5", "press EndPanel openArmory", "wait 1", "press ArmoryPanel NButton09",
				"press ArmoryPanel closeArmoryPanel", "wait 1");
			Assert.Null(Device.Find("ArmoryPanel"));
			Assert.NotNull(Device.Find("EndPanel"));
			game.Run("press EndPanel exitGame", "wait 3");
			Assert.NotNull(Device.Find("MapSceneController"));
			game.Start();
			Assert.Equal(8, Game.Attrib(DEFS.ATTRIBS.ARMOR_SELECTED));
		}
	}

	private static void AssertMapAt(float x, float y)
	{
		Vector3 p = Device.Find("Map").transform.position;
		// Both coordinates are compared rounded to one decimal place.
		Assert.Equal(x, p.x, 1);
		Assert.Equal(y, p.y, 1);
	}

	[Fact]
	public void ArmoryFromTheWinScreenAndTheMapCentresOnTheStageWon()
	{
		using(Game game = new Game())
		{
			InBattleAtStage3(game);
			// Prepared: the enemy falls.
			Game.Component<EnemyController>("Enemy").PhysicHurt(99999);
			game.Run("wait 5", "press WinPanel openArmory", "wait 1", "press ArmoryPanel NButton09",
				"press ArmoryPanel closeArmoryPanel", "wait 1");
			Assert.NotNull(Device.Find("WinPanel"));
			// The win has already recorded stage 3 as the last stage played, before the player
			// leaves the win screen.
			Assert.Equal(3, Game.Attrib(DEFS.ATTRIBS.LAST_STAGE_PLAYED));
			game.Run("press WinPanel continueGame", "wait 3");
			// Stage 3 sits at (30, 20) on the map: the map moves to (-30 - 30, -20 + 30) under its anchor (0, -240).
			AssertMapAt(-60f, -230f);
			game.Start();
			game.Run("press MapSceneController BeginGame", "wait 2");
			// After the restart the map centres on the same point, because the last stage played
			// was saved.
			AssertMapAt(-60f, -230f);
			Assert.Equal(8, Game.Attrib(DEFS.ATTRIBS.ARMOR_SELECTED));
		}
	}
}
