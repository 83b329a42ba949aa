using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The shop's jobs, each played from the map with the device's commands: the shop hub, the coin,
/// diamond and key packs, the one-time products and the restore (all through the billing stand-in,
/// which answers unpaid), the rewarded videos and the refill of lives, on the map and on the defeat
/// panel.
/// </summary>
public class ShopJobsTests
{
	/// <summary>A new hero who has won stage 1 (past its tutorial), with the save changed by the test, after a restart on the map.</summary>
	internal static void ToMap(Game game, Action<PlayerData> prepare)
	{
		game.Played(1, prepare);
		game.Run("press MapSceneController BeginGame", "wait 3");
	}

	/// <summary>The text an object shows (a HUD display's is on its m_oText child).</summary>
	internal static string Text(string objectName)
	{
		GameObject go = Device.Find(objectName);
		Transform oText = go.transform.Find("m_oText");
		return (oText != null ? oText.gameObject : go).GetComponent<tk2dTextMesh>().text;
	}

	/// <summary>The number an object shows ("1,000 Coins" is 1000).</summary>
	internal static int Number(string objectName)
	{
		return int.Parse(new string(Text(objectName).Where(char.IsDigit).ToArray()));
	}

	[Fact]
	public void ShopHubOpensTheCoinsDiamondsAndKeysPanels()
	{
		using(Game game = new Game())
		{
			game.NewHero();
			game.Run("press MapSceneController ShopClick", "wait 1");
			Assert.Equal("Shop", Text("m_oTextShop"));

			game.Run("press ShopPanel OpenCoins", "wait 1");
			Assert.Null(Device.Find("ShopPanel"));
			Assert.Equal(100, Number("m_oTotalCoinsObject"));
			game.Run("press CoinsPanel ExitCoinsPanel", "wait 1", "press MapSceneController ShopClick", "wait 1",
				"press ShopPanel OpenDiamonds", "wait 1");
			Assert.Null(Device.Find("CoinsPanel"));
			Assert.Equal(0, Number("m_oPlayerDiamonds"));
			game.Run("press DiamondsPanel exitDiamondsPanel", "wait 1", "press MapSceneController ShopClick", "wait 1",
				"press ShopPanel OpenKeys", "wait 1");
			Assert.Null(Device.Find("DiamondsPanel"));
			Assert.Equal(1, Number("m_oTotalKeysObject"));
		}
	}

	/// <summary>
	/// A pack goes through PaymnetManagerExample to the store, which answers unpaid on the next frame:
	/// the panel's refusal path takes the loading sign away and takes taps again; nothing is granted.
	/// </summary>
	[Theory]
	[InlineData("OpenCoins", "CoinsPanel", "GetCoins1", DEFS.ATTRIBS.PLAYER_COINS)]
	[InlineData("OpenDiamonds", "DiamondsPanel", "purchaseDiamonds3", DEFS.ATTRIBS.PLAYER_DIAMONDS)]
	[InlineData("OpenKeys", "KeysPanel", "GetKeys4", DEFS.ATTRIBS.PLAYER_KEYS)]
	public void PackPurchaseIsRefusedUnpaid(string opener, string panel, string pack, DEFS.ATTRIBS attrib)
	{
		using(Game game = new Game())
		{
			game.NewHero();
			game.Run("press MapSceneController ShopClick", "wait 1", "press ShopPanel " + opener, "wait 1");
			int iBefore = Game.Attrib(attrib);
			for(int i = 0; i < 2; i++)
			{
				game.Device.Press(panel, pack);
				Assert.NotNull(Device.Find("Loading"));
				game.Run("wait 1");
				Assert.Null(Device.Find("Loading"));
			}
			Assert.Equal(iBefore, Game.Attrib(attrib));
			Assert.NotNull(Device.Find(panel));
		}
	}

	[Theory]
	[InlineData("GetFreePass", DEFS.ATTRIBS.FREE_STARS_PASS)]
	[InlineData("GetExtraEnergy", DEFS.ATTRIBS.EXTRA_ENERGY_PURCHASE)]
	[InlineData("GetEnergyRemoval", DEFS.ATTRIBS.ENERGY_REMOVE)]
	public void OneTimePurchaseIsRefusedUnpaid(string button, DEFS.ATTRIBS attrib)
	{
		using(Game game = new Game())
		{
			game.NewHero();
			game.Run("press MapSceneController ShopClick", "wait 1", "press ShopPanel " + button, "wait 1");
			Assert.Equal(0, Game.Attrib(attrib));
			Assert.Equal(10, Game.Attrib(DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY));
			Assert.False(DataCache.m_bEnergyRemove);
		}
	}

	/// <summary>The shop's and the options' restore ask the store again; it owns nothing, so nothing is set.</summary>
	[Fact]
	public void RestoreFromTheShopAndTheOptionsFindsNothingOwned()
	{
		using(Game game = new Game())
		{
			game.NewHero();
			foreach(string panel in new[] { "ShopPanel", "OptionsPanel" })
			{
				game.Run("press MapSceneController " + panel.Replace("Panel", "Click"), "wait 1");
				game.Device.Press(panel, "RecoverPurchases");
				Assert.False(InAppPurchaseManager.instance.IsStoreLoaded);
				game.Run("wait 1");
				Assert.True(InAppPurchaseManager.instance.IsStoreLoaded);
				Assert.Equal(0, Game.Attrib(DEFS.ATTRIBS.FREE_STARS_PASS) + Game.Attrib(DEFS.ATTRIBS.EXTRA_ENERGY_PURCHASE)
					+ Game.Attrib(DEFS.ATTRIBS.ENERGY_REMOVE));
			}
		}
	}

	/// <summary>
	/// The shop's four videos and the panels' own video buttons: +100 coins, +1 diamond, +1 key, +1
	/// life. The life goes through TimeController.RecoverEnergy, which saves.
	/// </summary>
	[Fact]
	public void VideosGiveCoinsDiamondKeyAndLife()
	{
		using(Game game = new Game())
		{
			ToMap(game, p => p.SetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY, 5));
			game.Run("press MapSceneController ShopClick", "wait 1", "press ShopPanel ViewCoinVideo",
				"press ShopPanel ViewDiamondVideo", "press ShopPanel ViewKeyVideo", "press ShopPanel ViewLifeVideo", "press ShopPanel OpenCoins", "wait 1",
				"press CoinsPanel GetFreeCoins");
			Assert.Equal(300, Number("m_oTotalCoinsObject"));
			game.Run("press CoinsPanel ExitCoinsPanel", "wait 1", "press MapSceneController KeysClick", "wait 1",
				"press KeysPanel GetFreeKey", "press KeysPanel ExitKeysPanel", "wait 1", "press MapSceneController DiamondsClick",
				"wait 1", "press DiamondsPanel getFreeDiamond", "press DiamondsPanel exitDiamondsPanel", "wait 1",
				"press MapSceneController EnergyClick", "wait 1", "press RefillEnergyPanel GetFreeEnergy", "wait 1");
			Assert.Equal("7", Text("EnergyDisplay"));

			game.Start();
			Assert.Equal(new[] { 300, 2, 3, 7 }, new[] { Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS),
				Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS), Game.Attrib(DEFS.ATTRIBS.PLAYER_KEYS), Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY) });
		}
	}

	[Fact]
	public void FiveDiamondsRefillTheLivesOnTheMap()
	{
		using(Game game = new Game())
		{
			ToMap(game, p => { p.SetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY, 3); p.SetAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, 7); });
			game.Run("press MapSceneController EnergyClick", "wait 1", "press RefillEnergyPanel refillEnergy", "wait 1");
			Assert.Equal(10, Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY));
			Assert.Equal("2", Text("DiamondDisplay"));
			Assert.Null(Device.Find("RefillEnergyPanel"));
		}
	}

	/// <summary>
	/// Stage 13's monster beats the hero in about 40 s. On the defeat panel 4 diamonds are too few: the
	/// refill opens the diamonds panel, whose video gives the fifth; back on the defeat panel 5
	/// diamonds refill the lives. Giving up then takes the stage's life, and the map that loads saves.
	/// </summary>
	[Fact]
	public void FiveDiamondsRefillTheLivesOnTheDefeatPanel()
	{
		using(Game game = new Game())
		{
			ToMap(game, p =>
			{
				for(int i = 2; i < 13; i++) { p.SetLevelScoreValue(i, 1000); p.SetLevelComplete(i, 3); }
				p.SetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY, 3);
				p.SetAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, 4);
			});
			game.Run("press Stage13", "wait 1", "press StageMapPanel StartStage", "wait 1", "press InitMessage StartGame", "wait 50");
			game.Run("press EndPanel refillEnergy", "wait 1");
			Assert.Equal(new[] { 3, 4 }, new[] { Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY), Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS) });
			game.Run("press DiamondsPanel getFreeDiamond", "press DiamondsPanel exitDiamondsPanel", "wait 1");
			Assert.Null(Device.Find("DiamondsPanel"));
			game.Run("press EndPanel refillEnergy", "wait 1");
			Assert.Equal(new[] { 10, 0 }, new[] { Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY), Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS) });

			game.Run("press EndPanel exitGame", "wait 3");
			game.Start();
			Assert.Equal(10 - LevelsDefinitions.getLevelEnergy(13), Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY));
			Assert.Equal(0, Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS));
		}
	}
}
