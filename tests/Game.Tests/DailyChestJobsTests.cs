using System;
using UnityEngine;
using Xunit;

/// <summary>The daily login chest on the map (its rules by hour and by day are in ShopRulesTests).</summary>
public class DailyChestJobsTests
{
	/// <summary>
	/// The third day of a streak, claimed 20 hours after the second: the popup ticks the first two
	/// chests, today's chest gives a reward chest, and its prize taken, the popup saves the streak
	/// and gives the map back. After a restart the streak is read back and nothing is offered again.
	/// </summary>
	[Fact]
	public void DailyChestContinuesTheStreakAndIsKept()
	{
		using(Game game = new Game())
		{
			ShopJobsTests.ToMap(game, p =>
			{
				p.SetLevelScoreValue(5, 100);
				p.SetDailyGift(1);
				p.SetDailyGiftLastDateChecked(DateTime.Now.AddHours(-20));
			});
			int iChests = Game.Player.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN);
			Assert.Equal(2, game.Run("show DailyGift").Split("WelcomeBackBoxTick").Length - 1);

			game.Run("press DailyGift GetChest", "wait 3", "press RewardChest TapItem", "wait 4");
			Assert.Null(Device.Find("DailyGift"));
			Assert.True(Device.Find("Stage2").GetComponent<BoxCollider>().enabled);
			Assert.Equal(iChests + 1, Game.Player.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN));

			game.Start();
			Assert.Equal(2, Game.Player.GetDailyGift());
			Assert.True(DateTime.Now - Game.Player.GetDailyGiftLastDateChecked() < TimeSpan.FromMinutes(1));
			game.Run("press MapSceneController BeginGame", "wait 3");
			Assert.Null(Device.Find("DailyGift"));
		}
	}

	/// <summary>Past the 48 hours the streak starts again on a key day, whose popup closes by itself and saves.</summary>
	[Fact]
	public void KeyDayChestIsKept()
	{
		using(Game game = new Game())
		{
			ShopJobsTests.ToMap(game, p =>
			{
				p.SetLevelScoreValue(5, 100);
				p.SetDailyGiftLastDateChecked(DateTime.Now.AddHours(-50));
			});
			int iKeys = Game.Attrib(DEFS.ATTRIBS.PLAYER_KEYS);
			game.Run("press DailyGift GetChest", "wait 4");
			Assert.Null(Device.Find("DailyGift"));

			game.Start();
			Assert.Equal(iKeys + 1, Game.Attrib(DEFS.ATTRIBS.PLAYER_KEYS));
			game.Run("press MapSceneController BeginGame", "wait 3");
			Assert.Null(Device.Find("DailyGift"));
		}
	}
}
