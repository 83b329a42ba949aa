using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the shop's and the daily chest's jobs rest on: what paid packs and products grant (the
/// billing stand-in made to pay by the test), the price of a refill against what the player holds,
/// and the daily streak's hours and rewards.
/// </summary>
public class ShopRulesTests
{
	/// <summary>Each of the twelve packs, paid, adds the amount its panel shows, and the grants are saved.</summary>
	[Fact]
	public void PaidPacksGrantWhatTheirPanelsShow()
	{
		using(Game game = new Game())
		{
			game.NewHero();
			GoogleIAB.TestMakePurchasesSucceed = true;
			try
			{
				foreach(string[] panel in new[] {
					new[] { "CoinsClick", "CoinsPanel", "GetCoins", "m_oTextCoins", "PLAYER_COINS" },
					new[] { "DiamondsClick", "DiamondsPanel", "purchaseDiamonds", "m_oTextDiamonds", "PLAYER_DIAMONDS" },
					new[] { "KeysClick", "KeysPanel", "GetKeys", "m_oTextKey", "PLAYER_KEYS" } })
				{
					DEFS.ATTRIBS eAttrib = (DEFS.ATTRIBS)Enum.Parse(typeof(DEFS.ATTRIBS), panel[4]);
					for(int i = 1; i <= 4; i++)
					{
						game.Run("press MapSceneController " + panel[0], "wait 1");
						int iExpected = Game.Attrib(eAttrib) + ShopJobsTests.Number(panel[3] + i);
						game.Run("press " + panel[1] + " " + panel[2] + i, "wait 1");
						Assert.Equal(iExpected, Game.Attrib(eAttrib));
						// A bought pack closes its panel.
						Assert.Null(Device.Find(panel[1]));
					}
				}
			}
			finally
			{
				GoogleIAB.TestMakePurchasesSucceed = false;
			}
			game.Start();
			Assert.Equal(new[] { 100 + 66000, 660, 1 + 660 }, new[] { Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS),
				Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS), Game.Attrib(DEFS.ATTRIBS.PLAYER_KEYS) });
		}
	}

	/// <summary>
	/// The free pass, extra energy and energy removal, paid: set at once, greyed out in the shop; after
	/// all data is erased, the restore finds them owned and sets them again, and they are kept.
	/// </summary>
	[Fact]
	public void PaidOneTimeProductsAreSetAndRestored()
	{
		using(Game game = new Game())
		{
			game.NewHero();
			GoogleIAB.TestMakePurchasesSucceed = true;
			try
			{
				game.Run("press MapSceneController ShopClick", "wait 1", "press ShopPanel GetFreePass", "press ShopPanel GetExtraEnergy",
					"press ShopPanel GetEnergyRemoval", "wait 1");
				Assert.Equal(new[] { 1, 1, 1, 20, 20 }, OneTimeProducts());
				Assert.True(DataCache.m_bEnergyRemove);
				game.Run("press ShopPanel Close", "wait 1", "press MapSceneController ShopClick", "wait 1");
				foreach(string button in new[] { "m_oButtonFreepass", "m_oButtonEnergyExpand", "m_oButtonRemoveEnergy" })
					Assert.False(Device.Find(button).GetComponent<BoxCollider>().enabled);

				game.Run("press MapSceneController OptionsClick", "wait 1", "press OptionsPanel ResetData", "wait 1",
					"press OptionsPanel AcceptDelete", "wait 2");
				Assert.Equal(new[] { 0, 0, 0, 10, 10 }, OneTimeProducts());
				game.NewHero();
				game.Run("press MapSceneController OptionsClick", "wait 1", "press OptionsPanel RecoverPurchases", "wait 1");
				Assert.Equal(new[] { 1, 1, 1, 20, 20 }, OneTimeProducts());
			}
			finally
			{
				GoogleIAB.TestMakePurchasesSucceed = false;
			}
			game.Start();
			Assert.Equal(new[] { 1, 1, 1, 20, 20 }, OneTimeProducts());
			Assert.True(DataCache.m_bEnergyRemove);
		}
	}

	private static int[] OneTimeProducts()
	{
		return new[] { Game.Attrib(DEFS.ATTRIBS.FREE_STARS_PASS), Game.Attrib(DEFS.ATTRIBS.EXTRA_ENERGY_PURCHASE),
			Game.Attrib(DEFS.ATTRIBS.ENERGY_REMOVE), Game.Attrib(DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY), Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY) };
	}

	/// <summary>
	/// A refill costs 5 diamonds whatever is missing; with full lives nothing is charged and the panel
	/// stays; with 4 diamonds nothing is charged and the diamonds panel opens, which gives the refill
	/// panel back when it closes.
	/// </summary>
	[Fact]
	public void RefillNeedsFiveDiamondsAndAMissingLife()
	{
		using(Game game = new Game())
		{
			ShopJobsTests.ToMap(game, p => { p.SetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY, 9); p.SetAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, 5); });
			game.Run("press MapSceneController EnergyClick", "wait 1", "press RefillEnergyPanel refillEnergy", "wait 1");
			Assert.Equal(new[] { 10, 0 }, EnergyAndDiamonds());

			Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, 9);
			game.Run("press MapSceneController EnergyClick", "wait 1", "press RefillEnergyPanel refillEnergy", "wait 1");
			Assert.Equal(new[] { 10, 9 }, EnergyAndDiamonds());
			Assert.NotNull(Device.Find("RefillEnergyPanel"));

			Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY, 2);
			Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, 4);
			game.Run("press RefillEnergyPanel refillEnergy", "wait 1");
			Assert.Equal(new[] { 2, 4 }, EnergyAndDiamonds());
			Assert.Null(Device.Find("RefillEnergyPanel"));
			Assert.Equal(4, ShopJobsTests.Number("m_oPlayerDiamonds"));
			game.Run("press DiamondsPanel exitDiamondsPanel", "wait 1");
			Assert.NotNull(Device.Find("RefillEnergyPanel"));
		}
	}

	private static int[] EnergyAndDiamonds()
	{
		return new[] { Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY), Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS) };
	}

	/// <summary>
	/// PlayerData.CheckDailyGift: only once stage 5 is scored; more than 18 whole hours since the last
	/// claim; under 48 hours the streak goes on (day 6 wraps to 0), from 48 hours it starts again.
	/// A refused check leaves the date; a claim stamps it.
	/// </summary>
	[Fact]
	public void DailyStreakNeedsStageFiveAndCountsWholeHours()
	{
		using(Game game = new Game())
		{
			game.NewHero();
			PlayerData p = Game.Player;
			Func<double, int, string> check = (hours, day) =>
			{
				p.SetDailyGift(day);
				p.SetDailyGiftLastDateChecked(DateTime.Now.AddHours(-hours));
				bool bClaim = p.CheckDailyGift();
				return bClaim + " " + p.GetDailyGift() + " " + Math.Round((DateTime.Now - p.GetDailyGiftLastDateChecked()).TotalHours);
			};
			Assert.Equal("False -1 30", check(30, -1));
			p.SetLevelScoreValue(5, 100);
			Assert.Equal("False 3 19", check(18.99, 3));
			Assert.Equal("True 0 0", check(19, -1));
			Assert.Equal("True 4 0", check(47.99, 3));
			Assert.Equal("True 0 0", check(20, 6));
			Assert.Equal("True 0 0", check(48, 4));
		}
	}

	/// <summary>
	/// Each of the seven days through the popup on the map: the earlier chests ticked, then day 1 a
	/// key, day 2 a diamond, day 4 one of each, day 6 two of each, and days 3, 5 and 7 a reward chest.
	/// </summary>
	[Fact]
	public void DailyChestRewardsByDay()
	{
		using(Game game = new Game())
		{
			ShopJobsTests.ToMap(game, p => p.SetLevelScoreValue(5, 100));
			int[,] aRewards = { { 1, 0 }, { 0, 1 }, { 0, 0 }, { 1, 1 }, { 0, 0 }, { 2, 2 }, { 0, 0 } };
			for(int iDay = 0; iDay < 7; iDay++)
			{
				Game.Player.SetDailyGift(iDay == 0 ? 6 : iDay - 1);
				Game.Player.SetDailyGiftLastDateChecked(DateTime.Now.AddHours(-20));
				Game.Player.SaveData();
				game.Start();
				int iKeys = Game.Attrib(DEFS.ATTRIBS.PLAYER_KEYS), iDiamonds = Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS);
				string sShown = game.Run("press MapSceneController BeginGame", "wait 3", "show DailyGift");
				Assert.Equal(iDay, sShown.Split("WelcomeBackBoxTick").Length - 1);
				game.Run("press DailyGift GetChest", "wait 3");
				bool bChest = aRewards[iDay, 0] == 0 && aRewards[iDay, 1] == 0;
				Assert.Equal(bChest, Device.Find("RewardChest") != null);
				if(!bChest)
				{
					Assert.Equal(iKeys + aRewards[iDay, 0], Game.Attrib(DEFS.ATTRIBS.PLAYER_KEYS));
					Assert.Equal(iDiamonds + aRewards[iDay, 1], Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS));
				}
			}
		}
	}
}
