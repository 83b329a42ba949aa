using System;
using System.Collections.Generic;
using System.Linq;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules the social jobs rest on: which save wins between the device and the cloud, how inbox messages merge,
/// how a daily quest progresses, outlives a restart and pays, what declining Facebook leaves, and who is ranked on a
/// stage once linked.
/// </summary>
public class SocialRulesTests
{
	/// <summary>On the map with stage 1 won, connected through the map's Facebook button.</summary>
	private static void Connected(Game game, int stages = 1)
	{
		SocialJobsTests.Played(game, stages);
		game.Run("press MapSceneController BeginGame", "wait 2", "press FacebookButton", "press QuestionFacebook AcceptFacebook", "wait 2");
		Assert.True(FB.IsLoggedIn);
	}

	private static ParseObject Message(string from, DEFS.TYPE_OF_MESSAGE type, int quantity)
	{
		return SocialJobsTests.Row("Gift", "From", from, "Type", (int)type, "Quantity", quantity);
	}

	[Fact]
	public void TheCloudSaveReplacesTheLocalOneOnlyWhenItIsAhead()
	{
		using(Game game = new Game())
		{
			Connected(game);
			// Cloud level and experience, local level and experience, whether the cloud copy is taken.
			var cases = new[] { (6, 0, 5, 90, true), (4, 90, 5, 0, false), (5, 40, 5, 30, true), (5, 30, 5, 30, true), (5, 20, 5, 30, false) };
			foreach(var (level, exp, localLevel, localExp, taken) in cases)
			{
				Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, level);
				Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE, exp);
				Game.Player.SetName("Cloud");
				SocialManager.SavePlayer();
				ParseObject row = SocialJobsTests.Rows(ParseObject.GetQuery("PlayerData").OrderByDescending("updatedAt"))[0];
				ParseCloud.Register("GetPlayerDataWithFacebookId", p => new List<ParseObject> { row });
				Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, localLevel);
				Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE, localExp);
				Game.Player.SetName("Local");
				SocialManager.GetSavedPlayer();
				game.Run("wait 0.1");
				Assert.Equal(taken ? "Cloud" : "Local", Game.Player.GetName());
				Assert.Equal(taken ? level : localLevel, Game.Attrib(DEFS.ATTRIBS.PLAYER_LEVEL));
				Assert.Equal(taken ? 1 : -1, SocialManager.ReloadMapState);
				// (The map would reload on it; the next case goes on on this one.)
				SocialManager.RELOAD_GAME = false;
			}
			// No answer from the server keeps the local save.
			ParseCloud.Register("GetPlayerDataWithFacebookId", null);
			SocialManager.GetSavedPlayer();
			game.Run("wait 0.1");
			Assert.Equal(-1, SocialManager.ReloadMapState);
			Assert.Equal("Local", Game.Player.GetName());
		}
	}

	[Fact]
	public void InboxMessagesMergeBySenderAndKind()
	{
		using(Game game = new Game())
		{
			Connected(game);
			ParseCloud.Register("GetFriendsGifts", p => new List<ParseObject> {
				Message("A", DEFS.TYPE_OF_MESSAGE.GIFT_COINS, 100), Message("A", DEFS.TYPE_OF_MESSAGE.GIFT_COINS, 100),
				Message("A", DEFS.TYPE_OF_MESSAGE.GIFT_DIAMONDS, 1), Message("A", DEFS.TYPE_OF_MESSAGE.GIFT_KEYS, 0),
				Message("B", DEFS.TYPE_OF_MESSAGE.GIFT_KEYS, 0), Message("A", DEFS.TYPE_OF_MESSAGE.Friend, 1),
				Message("A", DEFS.TYPE_OF_MESSAGE.Friend, 1) });
			ParseCloud.Register("GetPlayerGifts", p => new List<ParseObject> {
				Message("A", DEFS.TYPE_OF_MESSAGE.GIFT_COINS, 50), Message("Max", DEFS.TYPE_OF_MESSAGE.GIFT_ENERGY, 1) });
			ParseCloud.Register("GetFriendsRequest", p => new List<ParseObject> {
				Message("A", DEFS.TYPE_OF_MESSAGE.REQUEST_KEYS, 1), Message("A", DEFS.TYPE_OF_MESSAGE.REQUEST_KEYS, 1),
				Message("A", DEFS.TYPE_OF_MESSAGE.REQUEST_COINS, 1) });
			SocialManager.GetFriendsMessages();
			SocialManager.GetPlayerGifts();
			SocialManager.GetFriendsRequest();
			game.Run("wait 0.1");
			Assert.Equal(new[] { "A GIFT_COINS 250", "A GIFT_DIAMONDS 1", "B GIFT_KEYS 0", "A Friend 1", "A Friend 1",
				"Max GIFT_ENERGY 1 random", "A REQUEST_KEYS 1", "A REQUEST_COINS 1" },
				SocialManager.m_oMessagesList.Select(m => m.GetFBFriendCode() + " " + m.GetTypeOfMessage() + " " + m.GetQuantity()
					+ (m.IsRandom() ? " random" : "")));
			// Nothing came: the flags the map polls say so and the list stays as it is; logged out, nothing is asked.
			foreach(string name in new[] { "GetFriendsGifts", "GetPlayerGifts", "GetFriendsRequest" }) ParseCloud.Register(name, null);
			SocialManager.GetFriendsMessages();
			SocialManager.GetPlayerGifts();
			FB.Logout();
			SocialManager.GetFriendsRequest();
			Assert.Equal(-1, SocialManager.HaveRequests);
			game.Run("wait 0.1");
			Assert.Equal(-1, SocialManager.HaveGifts);
			Assert.Equal(-1, SocialManager.HavePlayerGifts);
			Assert.Equal(8, SocialManager.m_oMessagesList.Count);
		}
	}

	[Fact]
	public void QuestProgressCountsForTheStartedQuestOfItsKindOnly()
	{
		using(Game game = new Game())
		{
			DailyQuestManager.AddNewDailyQuest(DEFS.TYPE_OF_DAILY_QUEST.DQ_GET_X_SCORE_1_BATTLE, 500, 0, 0, 0, "", DEFS.DAILY_QUEST_PRICE.DQP_COINS, 100);
			DailyQuestManager.AddScoreWinBattle(600);
			Assert.Equal(0, DailyQuestManager.GetValue1Progress());
			DailyQuestManager.SetDailyQuestStarted(true);
			// One battle's score counts, a lower one is dropped, and other events are ignored.
			DailyQuestManager.AddScoreWinBattle(430);
			DailyQuestManager.AddJewelDestroyed();
			Assert.Equal(0, DailyQuestManager.GetValue1Progress());
			DailyQuestManager.AddScoreWinBattle(620);
			DailyQuestManager.AddScoreWinBattle(900);
			Assert.Equal(620, DailyQuestManager.GetValue1Progress());
			Assert.True(DailyQuestManager.IsDailyQuestFinished());

			// Jewels of one colour in one battle: other colours don't count, a lost battle starts again.
			DailyQuestManager.AddNewDailyQuest(DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_NUMBER_OF_X_JEWELS_1_BATTLE, 2,
				(int)Jewel.JColorType.ATTACK_RED, 0, 0, "", DEFS.DAILY_QUEST_PRICE.DQP_COINS, 100);
			Assert.False(DailyQuestManager.IsDailyQuestFinished());
			DailyQuestManager.SetDailyQuestStarted(true);
			DailyQuestManager.AddJewelDestroyedOfType(Jewel.JColorType.DEFENSE_BLUE);
			DailyQuestManager.AddJewelDestroyedOfType(Jewel.JColorType.ATTACK_RED);
			Assert.Equal(1, DailyQuestManager.GetValue1Progress());
			DailyQuestManager.ResetJewelDestroyedOfType();
			DailyQuestManager.AddJewelDestroyedOfType(Jewel.JColorType.ATTACK_RED);
			Assert.False(DailyQuestManager.IsDailyQuestFinished());
			DailyQuestManager.AddJewelDestroyedOfType(Jewel.JColorType.ATTACK_RED);
			Assert.True(DailyQuestManager.IsDailyQuestFinished());

			// Finding coins counts finds, not coins.
			DailyQuestManager.AddNewDailyQuest(DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_COINS, 2, 0, 0, 0, "", DEFS.DAILY_QUEST_PRICE.DQP_COINS, 100);
			DailyQuestManager.SetDailyQuestStarted(true);
			DailyQuestManager.AddFindCoins(500);
			Assert.Equal(1, DailyQuestManager.GetValue1Progress());
			Assert.False(DailyQuestManager.IsDailyQuestFinished());
		}
	}

	[Fact]
	public void ASingleBattleJewelQuestCountsEachBattleFromZero()
	{
		using(Game game = new Game())
		{
			MapJobsTests.Played(game, 12);
			DailyQuestManager.AddNewDailyQuest(DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_JEWELS_1_BATTLE, 6, 0, 0, 0, "", DEFS.DAILY_QUEST_PRICE.DQP_COINS, 100);
			DailyQuestManager.SetDailyQuestStarted(true);
			// Two battles left for the map, each with one line of three: 3 and 3 are not 6 in one battle.
			for(int i = 0; i < 2; i++) SocialJobsTests.LineOfThreeThenLeave(game);
			Assert.Equal(3, DailyQuestManager.GetValue1Progress());
			Assert.False(DailyQuestManager.IsDailyQuestFinished());
		}
	}

	[Fact]
	public void AnAcceptedQuestKeepsItsStateAcrossRestartsUntilANewOneComes()
	{
		using(Game game = new Game())
		{
			SocialJobsTests.Played(game, 6);
			ParseObject first = SocialJobsTests.Quest(DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_COINS, 2, DEFS.DAILY_QUEST_PRICE.DQP_KEYS, 3);
			ParseCloud.Register("GetDailyQuest", p => first);
			// Received, accepted, one find (a free coins video), saved by closing the quest panel.
			game.Run("press MapSceneController BeginGame", "wait 2", "press MessageItem", "wait 1", "press MessageDisplay TapOnMessage",
				"wait 1", "press DailyQuestPanel AcceptMission", "wait 1", "press MapSceneController CoinsClick", "wait 1",
				"press CoinsPanel GetFreeCoins", "wait 1", "press MapSceneController OpenDailyQuest", "wait 1",
				"press DailyQuestPanel ClosePanel", "wait 1");
			Assert.Equal(1, DailyQuestManager.GetValue1Progress());
			for(int i = 0; i < 2; i++)
			{
				// Then again once the next check is due: the server sends the same quest, which changes nothing.
				game.Start();
				game.Run("press MapSceneController BeginGame", "wait 2");
				Assert.True(DailyQuestManager.IsDailyQuestStarted());
				Assert.Equal(1, DailyQuestManager.GetValue1Progress());
				Assert.Equal(-i, SocialManager.HaveDailyQuest);
				Assert.Null(Device.Find("MessageItem"));
				Game.Player.SetDailyQuestLastDateChecked(DateTime.Now.AddHours(-7));
				Game.Player.SaveData();
			}
			ParseObject second = SocialJobsTests.Quest(DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_KEYS, 4, DEFS.DAILY_QUEST_PRICE.DQP_COINS, 300);
			ParseCloud.Register("GetDailyQuest", p => second);
			game.Start();
			game.Run("press MapSceneController BeginGame", "wait 2");
			Assert.Equal(DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_KEYS, DailyQuestManager.GetDailyQuestActive());
			Assert.False(DailyQuestManager.IsDailyQuestStarted());
			Assert.Equal(0, DailyQuestManager.GetValue1Progress());
			Assert.NotNull(Device.Find("MessageItem"));
		}
	}

	[Fact]
	public void QuestRewardsOfEachKind()
	{
		using(Game game = new Game())
		{
			SocialJobsTests.Played(game, 1);
			game.Run("press MapSceneController BeginGame", "wait 2");
			Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY, 5);
			// The reward, its quantity (an item's index for gear), what it changes and by how much.
			var rewards = new (DEFS.DAILY_QUEST_PRICE, int, Func<int>, int)[] {
				(DEFS.DAILY_QUEST_PRICE.DQP_COINS, 300, () => Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS), 300),
				(DEFS.DAILY_QUEST_PRICE.DQP_KEYS, 2, () => Game.Attrib(DEFS.ATTRIBS.PLAYER_KEYS), 2),
				(DEFS.DAILY_QUEST_PRICE.DQP_ENERGY, 3, () => Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY), 3),
				(DEFS.DAILY_QUEST_PRICE.DQP_LEVEL_POINT, 1, () => Game.Attrib(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS), 1),
				(DEFS.DAILY_QUEST_PRICE.DQP_EXPERIENCE, 40, () => Game.Attrib(DEFS.ATTRIBS.PLAYER_EXPERIENCE), 40),
				(DEFS.DAILY_QUEST_PRICE.DQP_HELMET, 7, () => Game.Player.GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)7), 1) };
			foreach(var (price, quantity, value, change) in rewards)
			{
				DailyQuestManager.AddNewDailyQuest(DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_COINS, 1, 0, 0, 0, "", price, quantity);
				DailyQuestManager.SetDailyQuestStarted(true);
				DailyQuestManager.AddFindCoins(1);
				int before = value();
				game.Run("press MapSceneController OpenDailyQuest", "wait 1", "press DailyQuestPanel GetGift", "wait 1");
				Assert.Equal(before + change, value());
				Assert.True(DailyQuestManager.IsDailyQuestCompleted());
			}
			// A gear reward opens the armory on it.
			Assert.NotNull(Device.Find("ArmoryPanel"));
		}
	}

	[Fact]
	public void DecliningFacebookLeavesTheGiftAndThePanelToAskAgain()
	{
		using(Game game = new Game())
		{
			SocialJobsTests.Played(game, 6);
			Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, 40);
			UnityEngine.Random.seed = 5;
			game.Run("press MapSceneController BeginGame", "wait 2", "press GiftItem UseIt", "wait 1", "press QuestionFacebook CancelFacebook", "wait 1");
			Assert.NotNull(Device.Find("GiftItem"));
			game.Run("press MapSceneController CoinsClick", "wait 1", "press CoinsPanel GetCoinsFromFriends", "wait 1",
				"press QuestionFacebook CancelFacebook", "wait 1");
			Assert.Equal(0, SocialJobsTests.Achievement(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_REQUESTS));
			Assert.Equal(0, Game.Attrib(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK));
			// The tap on the question lands outside the panel, which then closes as after a request.
			game.Run("press MapSceneController CoinsClick", "wait 1", "press CoinsPanel GetCoinsFromFriends", "wait 1");
			Assert.NotNull(Device.Find("QuestionFacebook"));
			game.Run("press QuestionFacebook CancelFacebook", "wait 1", "press GiftItem UseIt", "wait 1");
			Assert.NotNull(Device.Find("QuestionFacebook"));
		}
	}

	[Fact]
	public void LinkedStageRankingShowsTheFriendsWhoFinishedIt()
	{
		using(Game game = new Game())
		{
			Connected(game, 3);
			SocialJobsTests.OtherPlayer("Ann", 8, 2, "0,700,800,", "0,6,7,", "fb-ann");
			SocialJobsTests.OtherPlayer("Bob", 3, 1, "0,300,", "0,9,", "fb-bob");
			ParseObject zoe = SocialJobsTests.OtherPlayer("Zoe", 5, 2, "0,500,600,", "0,5,6,");
			ParseCloud.Register("GetRandomPlayers", p => new List<ParseObject> { zoe });
			// What the Facebook answer with these two friends would start (the stand-in's player has none).
			SocialManager.GetFriends(new List<string> { "fb-ann", "fb-bob" });
			SocialManager.GetRandomPlayers();
			game.Run("wait 0.1");
			Assert.Equal(1, SocialManager.AreMiniFriendsLoaded);
			string panel = game.Run("press Stage2", "wait 1", "show StageMapPanel");
			Assert.Contains("text=\"Ann\"", panel);
			Assert.Contains("text=\"800\"", panel);
			Assert.Contains("text=\"Hero\"", panel);
			// Not Bob (stage 2 not finished), not Zoe (a random player), no demo players.
			Assert.DoesNotContain("text=\"Bob\"", panel);
			Assert.DoesNotContain("text=\"Zoe\"", panel);
			Assert.DoesNotContain("text=\"Alex\"", panel);
			// Both who last played stage 2 wait below it.
			Assert.Equal(2, Engine.SceneObjects().Count(o => o.activeInHierarchy && o.GetComponent<FriendSelectorDummy>() != null));
		}
	}
}
