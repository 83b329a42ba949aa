using System.Collections.Generic;
using System.IO;
using System.Linq;
using Parse;
using UnityEngine;
using Xunit;

/// <summary>
/// The social jobs, each played from the title screen with the device's commands through the Facebook and Parse
/// stand-ins: connecting and disconnecting Facebook, the cloud save, friends on the map, asking friends for help,
/// map gifts, the inbox and the daily quest. Where the game's server would answer (a cloud function), the test
/// registers the answer in the Parse stand-in, shaped as SocialManager reads it.
/// </summary>
public class SocialJobsTests
{
	/// <summary>A new hero with the first stages won (three stars), restarted on the title screen.</summary>
	internal static void Played(Game game, int stages)
	{
		game.Played(stages, p =>
		{
			for(int i = 1; i <= stages; i++) p.SetLevelScoreValue(i, 1000 + i);
		});
	}

	/// <summary>An object kept on the Parse stand-in's server, as its cloud code would find it.</summary>
	internal static ParseObject Row(string className, params object[] fields)
	{
		ParseObject o = new ParseObject(className);
		for(int i = 0; i < fields.Length; i += 2) o[(string)fields[i]] = fields[i + 1];
		o.SaveAsync();
		return o;
	}

	/// <summary>Another player's cloud save (class PlayerData, as SocialManager.SavePlayer writes it).</summary>
	internal static ParseObject OtherPlayer(string name, int level, int lastStage, string scores, string stats, string facebookId = null)
	{
		ParseUser user = new ParseUser() { Username = name, Password = name };
		user.SignUpAsync();
		int[] attribs = new int[64];
		attribs[(int)DEFS.ATTRIBS.PLAYER_LEVEL] = level;
		attribs[(int)DEFS.ATTRIBS.LAST_STAGE_PLAYED] = lastStage;
		return Row("PlayerData", "User", user, "PlayerName", name, "AtribsData", string.Join(",", attribs) + ",",
			"LevelsScore", scores, "LevelsStats", stats, "FacebookId", facebookId);
	}

	internal static ParseObject Quest(DEFS.TYPE_OF_DAILY_QUEST type, int value1, DEFS.DAILY_QUEST_PRICE price, int quantity, int value2 = 0)
	{
		return Row("DailyQuest", "QuestType", (int)type, "QuestValue01", value1, "QuestValue02", value2, "QuestValue03", 0,
			"QuestValue04", 0, "QuestString", "", "QuestPrice", (int)price, "QuestQuantity", quantity);
	}

	/// <summary>Stage 13 with one line of three red jewels made by a swap on the bottom row, then left for the map.</summary>
	internal static void LineOfThreeThenLeave(Game game)
	{
		UnityEngine.Random.seed = 13;
		game.Run("press Stage13", "wait 1", "press StageMapPanel StartStage", "wait 1", "press InitMessage StartGame");
		foreach(int x in new[] { 0, 1, 3 })
			DataCache.getGameController().GetJewelWithPosition(x, 0).SetJewelColorType(Jewel.JColorType.ATTACK_RED);
		DataCache.getGameController().GetJewelWithPosition(2, 0).SetJewelColorType(Jewel.JColorType.DEFENSE_BLUE);
		game.Run("drag 54 0 36 0", "wait 2", "back", "wait 1", "press PausePanel QuestionExit", "press QuestionQuest AcceptExit", "wait 3");
	}

	internal static int Achievement(DEFS.ACHIEVEMENTS_LIST_DATA a) { return Game.Player.GetAchievementsDataValue(a); }

	/// <summary>What a query finds on the stand-in's server (its tasks are already done).</summary>
	internal static List<ParseObject> Rows(ParseQuery<ParseObject> query) { return query.FindAsync().Result.ToList(); }

	internal static int Links() { return Rows(ParseObject.GetQuery("UserFacebook").WhereEqualTo("UserId", FB.UserId)).Count; }

	[Fact]
	public void ConnectFromTheStagePanelAndOptionsDisconnects()
	{
		using(Game game = new Game())
		{
			Played(game, 3);
			game.Run("press MapSceneController BeginGame", "wait 2", "press Stage2", "wait 1",
				"press StageMapPanel ConnectToFacebook", "wait 1", "press QuestionFacebook AcceptFacebook", "wait 2");
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK));
			Assert.Equal(1, Links());
			Assert.Null(Device.Find("Loading"));
			game.Run("press MapSceneController OptionsClick", "wait 1", "press OptionsPanel ToggleFacebook", "wait 1");
			Assert.Equal(0, Game.Attrib(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK));
			Assert.False(FB.IsLoggedIn);
			Assert.Empty(Rows(ParseObject.GetQuery("UserFacebook")));
			Assert.NotNull(Device.Find("FacebookButton"));
			game.Run("press OptionsPanel ToggleFacebook", "wait 2");
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK));
			Assert.Null(Device.Find("FacebookButton"));
			Assert.Null(Device.Find("Loading"));
		}
	}

	[Fact]
	public void CloudSaveFollowsThePlayerToANewDevice()
	{
		using(Game game = new Game())
		{
			Played(game, 3);
			ParseCloud.Register("GetPlayerDataWithFacebookId", p => Rows(ParseObject.GetQuery("PlayerData").WhereEqualTo("FacebookId", p["FacebookId"])));
			game.Run("press MapSceneController BeginGame", "wait 2", "press FacebookButton", "press QuestionFacebook AcceptFacebook", "wait 2");
			// Logged in to Parse with a name and password kept on the device, not the device id; the map is
			// free again and the loading sign gone.
			string account = ParseUser.CurrentUser.ObjectId;
			Assert.True(ParseUser.LogInAsync(SystemInfo.deviceUniqueIdentifier, SystemInfo.deviceUniqueIdentifier).IsFaulted);
			Assert.True(DataCache.getMapSceneController().m_bCanDoSomething);
			Assert.Null(Device.Find("Loading"));
			Assert.Null(Device.Find("FacebookButton"));
			Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, 9);
			Game.Player.SaveData();
			// The next start logs in again and saves the player to the cloud with the Facebook id.
			game.Start();
			game.Run("wait 1");
			Assert.Equal(account, ParseUser.CurrentUser.ObjectId);
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK));
			ParseObject saved = Assert.Single(Rows(ParseObject.GetQuery("PlayerData").WhereEqualTo("FacebookId", FB.UserId)));
			Assert.StartsWith("9,", saved.Get<string>("AtribsData"));
			// A new device: no save, the same Facebook player. Connecting brings the cloud save back.
			File.Delete(game.SaveFile);
			game.Start();
			game.Run("press MapSceneController BeginGame", "wait 1", "press QuestionFacebook AcceptFacebook", "wait 3");
			Assert.Equal(9, Game.Attrib(DEFS.ATTRIBS.PLAYER_LEVEL));
			Assert.Equal(1003, Game.Player.GetLevelScoreValue(3));
			Assert.Null(Device.Find("HeroSelector"));
			Assert.Contains("text=\"Level 9\"", game.Run("show TopLeftHud"));
		}
	}

	[Fact]
	public void PlayersAppearOnTheMapAndInTheStagePanels()
	{
		using(Game game = new Game())
		{
			Played(game, 6);
			ParseObject zoe = OtherPlayer("Zoe", 7, 3, "0,500,600,700,", "0,5,6,7,");
			ParseObject max = OtherPlayer("Max", 12, 5, "0,900,900,900,900,900,", "0,4,4,4,4,4,");
			ParseCloud.Register("GetRandomPlayers", p => new List<ParseObject> { zoe, max });
			game.Run("press MapSceneController BeginGame", "wait 3");
			List<string> places = Engine.SceneObjects().Where(o => o.activeInHierarchy && o.GetComponent<SmallHero>() != null)
				.Select(o => o.transform.parent.name).ToList();
			Assert.Equal(new[] { "Stage3", "Stage5" }, places);
			// Not linked: the stage's ranking is the four demo players and the player; Zoe, last seen here, waits below.
			string panel = game.Run("press Stage3", "wait 1", "show StageMapPanel");
			Assert.Contains("text=\"Alex\"", panel);
			Assert.Contains("text=\"Dana\"", panel);
			Assert.Contains("text=\"Hero\"", panel);
			Assert.Contains("text=\"1,980\"", panel);
			string selector = game.Run("show FriendSelectorDummy");
			Assert.Contains("text=\"Zoe\"", selector);
			Assert.Contains("text=\"Lvl 7\"", selector);
		}
	}

	[Fact]
	public void AskFriendsForCoinsDiamondsKeysAndLives()
	{
		using(Game game = new Game())
		{
			Played(game, 1);
			game.Run("press MapSceneController BeginGame", "wait 2", "press MapSceneController CoinsClick", "wait 1",
				"press CoinsPanel GetCoinsFromFriends", "wait 1", "press QuestionFacebook AcceptFacebook", "wait 2");
			// Connected first, then asked.
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK));
			Assert.Equal(1, Achievement(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_REQUESTS));
			Assert.Null(Device.Find("Loading"));
			game.Run("press MapSceneController CoinsClick", "wait 1",
				"press MapSceneController DiamondsClick", "wait 1", "press DiamondsPanel GetDiamondsFromFriends", "wait 1",
				"press MapSceneController KeysClick", "wait 1", "press KeysPanel GetKeysFromFriends", "wait 1",
				"press MapSceneController EnergyClick", "wait 1", "press RefillEnergyPanel RequestFriendHelp", "wait 1");
			Assert.Equal(1, Achievement(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_REQUESTS));
			Assert.Equal(1, Achievement(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_REQUESTS));
			Assert.Equal(1, Achievement(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_REQUESTS));
			Assert.Null(Device.Find("RefillEnergyPanel"));
		}
	}

	[Fact]
	public void MapGiftIsSentOnceConnected()
	{
		using(Game game = new Game())
		{
			Played(game, 6);
			Game.Player.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, 40);
			UnityEngine.Random.seed = 5;
			game.Run("press MapSceneController BeginGame", "wait 2");
			Game.Component<GiftItem>("GiftItem").InitWithCode(DEFS.MAP_GIFT_TYPE.MAP_KEY);
			game.Run("press GiftItem UseIt", "wait 1", "press QuestionFacebook AcceptFacebook", "wait 2");
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK));
			Assert.Equal(1, Achievement(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_SENT));
			Assert.Null(Device.Find("GiftItem"));
			Assert.Null(Device.Find("Loading"));
		}
	}

	[Fact]
	public void InboxGiftsAndAFriendsRequest()
	{
		using(Game game = new Game())
		{
			Played(game, 1);
			ParseObject zoe = OtherPlayer("Zoe", 7, 3, "0,500,", "0,5,");
			string zoeCode = zoe.Get<ParseUser>("User").ObjectId;
			ParseCloud.Register("GetRandomPlayers", p => new List<ParseObject> { zoe });
			ParseCloud.Register("GetFriendsGifts", p => new List<ParseObject> { Row("Gift", "From", zoeCode, "Type", 1, "Quantity", 100) });
			ParseCloud.Register("GetPlayerGifts", p => new List<ParseObject> { Row("Gift", "From", "Max", "Type", 2, "Quantity", 1) });
			ParseCloud.Register("GetFriendsRequest", p => new List<ParseObject> { Row("Request", "From", zoeCode, "Type", 9, "Quantity", 1) });
			IDictionary<string, object> sent = null;
			ParseCloud.Register("SendFriendsGift", p => { sent = p; return new List<object>(); });
			// The inbox is fetched 10 s after the start, here once connected.
			game.Run("press MapSceneController BeginGame", "wait 1", "press FacebookButton", "press QuestionFacebook AcceptFacebook", "wait 10");
			Assert.Contains("text=\"3\"", game.Run("show m_oNumOfMessages"));
			Assert.Contains("Zoe sent you 100 coins!", game.Run("press MessageItem", "wait 1", "show MessageDisplay"));
			Assert.Contains("Max sent you a diamond!", game.Run("press MessageDisplay TapOnMessage", "wait 1", "show MessageDisplay"));
			Assert.Contains("Zoe need keys! Tap to send!", game.Run("press MessageDisplay TapOnMessage", "wait 1", "show MessageDisplay"));
			game.Run("press MessageDisplay TapOnMessage", "wait 2");
			Assert.Equal(200, Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS));
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS));
			Assert.Equal(zoeCode, sent["To"]);
			Assert.Equal((int)DEFS.TYPE_OF_MESSAGE.GIFT_KEYS, sent["Type"]);
			Assert.Equal(1, Achievement(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_SENT));
			Assert.Null(Device.Find("MessageItem"));
		}
	}

	[Fact]
	public void DailyQuestReceivedAcceptedPlayedAndClaimed()
	{
		using(Game game = new Game())
		{
			Played(game, 12);
			ParseObject quest = Quest(DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_JEWELS_ACCUMULATED, 3, DEFS.DAILY_QUEST_PRICE.DQP_DIAMONDS, 5);
			ParseCloud.Register("GetDailyQuest", p => quest);
			game.Run("press MapSceneController BeginGame", "wait 2", "press MessageItem", "wait 1");
			Assert.Contains("You received a new quest", game.Run("show MessageDisplay"));
			string panel = game.Run("press MessageDisplay TapOnMessage", "wait 1", "show DailyQuestPanel");
			Assert.Contains("text=\"Destroy 3 in battle\"", panel);
			game.Run("press DailyQuestPanel AcceptMission", "wait 1");
			// The accepted quest's buttons are on the map after a restart.
			game.Start();
			game.Run("press MapSceneController BeginGame", "wait 2");
			Assert.NotNull(Device.Find("DailyQuestButton1"));
			// A line of three in battle, then back to the map.
			LineOfThreeThenLeave(game);
			Assert.Contains("m_oQuestCompletedTextDescription (0, 40) text=\"Destroy 3 in battle\"",
				game.Run("press DailyQuestButton1", "wait 1", "show DailyQuestPanel"));
			// A second tap while the panel slides away pays nothing more.
			game.Run("press DailyQuestPanel GetGift", "press DailyQuestPanel GetGift", "wait 1");
			Assert.Equal(5, Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS));
			// Claimed for good: a restart offers it neither again nor as new.
			game.Start();
			game.Run("press MapSceneController BeginGame", "wait 2");
			Assert.Null(Device.Find("DailyQuestButton1"));
			game.Run("press MapSceneController OpenDailyQuest", "wait 1");
			Assert.NotNull(Device.Find("m_oNoMoreQuests"));
			Assert.Null(Device.Find("MessageItem"));
			Assert.Equal(5, Game.Attrib(DEFS.ATTRIBS.PLAYER_DIAMONDS));
		}
	}
}
