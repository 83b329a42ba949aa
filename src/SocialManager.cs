/*
 * Connects the game to Facebook and to a Parse backend. It starts Facebook and logs in, signs into
 * or creates a Parse account tied to this device, and saves and restores the player's progress as
 * PlayerData objects. It also exchanges daily quests, gifts and friend requests through Parse
 * cloud functions. The network calls are asynchronous, and their outcome is reported only through
 * the static int state fields, which the fetching methods mostly reset to 0 and later set to 1 or
 * -1. Gift and request results from several methods are merged into the one shared
 * m_oMessagesList.
 */
using Facebook.MiniJSON;
using UnityEngine;
using System.Collections;
using Parse;
using System.Collections.Generic;
using Facebook;
using System.Threading.Tasks;
using System;



public static class SocialManager
{
	

	private static bool m_bIsFacebookInitialized = false;
	/// <summary>
	/// The int state fields share one convention: 0 means a request has not finished yet, 1 means
	/// it succeeded, and -1 means it failed, was cancelled or could not start. Most of them are
	/// written from Task continuations, after the calling method has returned.
	/// </summary>
	private static int m_iAreMiniFriendsLoaded = 0;
	private static int m_iAreMiniPlayersLoaded = 0;
	private static int m_iHaveDailyQuest = 0;
	/// <summary>
	/// This is the shared inbox that GetFriendsMessages, GetFriendsRequest and GetPlayerGifts fill.
	/// Each of them creates it if it is null, then only appends or merges entries and never clears
	/// it.
	/// </summary>
	public static List<Message> m_oMessagesList = null;
	private static int m_iHaveGifts = 0;
	private static int m_iHavePlayerGifts = 0;
	private static int m_iHaveRequests = 0;
	private static int m_iReloadMapState = 0;
	/// <summary>
	/// LoginFacebook sets this to 0 and LoginFacebookCallback sets it to -1 on failure.
	/// LinkParseWithFacebook sets it to 1 once the link exists, or to -1 if saving the link fails.
	/// </summary>
	private static int m_iStateLoginFacebook = 0;

	public static bool IsFacebookInitialized
	{
		get { return m_bIsFacebookInitialized; }
		set { m_bIsFacebookInitialized = value; }
	}

	public static int AreMiniFriendsLoaded
	{
		get { return m_iAreMiniFriendsLoaded; }
		set { m_iAreMiniFriendsLoaded = value; }
	}

	public static int AreMiniPlayersLoaded
	{
		get { return m_iAreMiniPlayersLoaded; }
		set { m_iAreMiniPlayersLoaded = value; }
	}

	public static int HaveDailyQuest
	{
		get { return m_iHaveDailyQuest; }
		set { m_iHaveDailyQuest = value; }
	}

	public static int HaveGifts
	{
		get { return m_iHaveGifts; }
		set { m_iHaveGifts = value; }
	}

	public static int HavePlayerGifts
	{
		get { return m_iHavePlayerGifts; }
		set { m_iHavePlayerGifts = value; }
	}

	public static int HaveRequests
	{
		get { return m_iHaveRequests; }
		set { m_iHaveRequests = value; }
	}

	public static int ReloadMapState
	{
		get { return m_iReloadMapState; }
		set { m_iReloadMapState = value; }
	}

	public static int StateLoginFacebook
	{
		get { return m_iStateLoginFacebook; }
		set { m_iStateLoginFacebook = value; }
	}

	// Facebook
	public static void InitializeFacebook()
	{
		// Clears any earlier GetSavedPlayer result before Facebook starts up.
		m_iReloadMapState = 0;
		FB.Init(OnInitializeFacebookComplete, OnFacebookHideUnity, null);
	}

	private static void OnInitializeFacebookComplete()
	{
		m_bIsFacebookInitialized = true;

		// Mirrors the cached Facebook session into the link flag, so a session restored at startup
		// counts as linked and a missing session clears the flag.
		if (FB.IsLoggedIn)
		{
			DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK, 1);
		}
		else
		{
			DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK, 0);
		}
	}

	private static void OnFacebookHideUnity(bool _bIsGameShown)
	{

    }

	public static void LoginFacebook()
	{
		m_iStateLoginFacebook = 0;
		// Asks for the email and publish permissions; the outcome arrives in
		// LoginFacebookCallback.
		FB.Login("email,publish_actions", LoginFacebookCallback);
	}

	public static void LoginFacebookCallback(FBResult _bResult)
	{
		// Facebook auth didn't complete successfully
		if (_bResult.Error != null)
		{
			m_iStateLoginFacebook = -1;
		}
		// Facebook auth completed without the proper permissions
		else if (!FB.IsLoggedIn)
		{
			m_iStateLoginFacebook = -1;
		}
		else
		{
			// LinkParseWithFacebook sets StateLoginFacebook to 1 or -1. It does so right away when
			// the player is already linked; otherwise it waits until its save finishes, so the
			// state can stay 0 after this callback returns.
			LinkParseWithFacebook();

			// Submits the friends achievement only the first time; setting the achievements-data
			// flag to 1 makes later logins skip it.
			if (DataCache.getPlayerData().GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.HOH_FRIENDS) == 0)
			{
				GameCenterManagerGoogle.submitAchievement(100.0f, "ACHIEVEMENT_ID_PLACEHOLDER");
				DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.HOH_FRIENDS, 1);
			}
		}
    }

	public static void GetFacebookData()
	{
		m_iAreMiniFriendsLoaded = 0;
		if (ParseUser.CurrentUser != null && FB.IsLoggedIn)
		{
			// One Graph request fetches the player's first name, email and up to 500 friends with
			// their first names and ids.
			FB.API("/me?fields=first_name,email,friends.limit(500).fields(first_name,id)", HttpMethod.GET, GetFacebookDataCallback);
		}
		else
		{
			m_iAreMiniFriendsLoaded = -1;
		}
	}

	static void GetFacebookDataCallback(FBResult _bResult)
	{
		if (_bResult.Error != null)
		{
			m_iAreMiniFriendsLoaded = -1;
			return;
		}
		else
		{
			List<string> aFriendsList = new List<string>();
			var dict = Json.Deserialize(_bResult.Text) as Dictionary<string, object>;
			string strUsername = (string)dict["first_name"];
			// The Facebook first name replaces the name only while it is still the default
			// "Player", so a name the player has chosen is kept.
			if(DataCache.getPlayerData().GetName() == "Player")
				DataCache.getPlayerData().SetName(strUsername);

			object friendsH;
			List<object> listfriends = new List<object>();
			// The friends entry is optional in the reply. When it is absent or its data list is
			// empty, no ids are collected and the state becomes -1 below.
			if (dict.TryGetValue("friends", out friendsH))
			{
				listfriends = (List<object>)((Dictionary<string, object>)friendsH)["data"];
				if (listfriends.Count > 0)
				{
					for (int i = 0; i < listfriends.Count; i++)
					{
						var d = (Dictionary<string, object>)listfriends[i];
						var dict_friends = new Dictionary<string, string>();
						dict_friends["id"] = (string)d["id"];
						aFriendsList.Add((string)d["id"]);
						dict_friends["first_name"] = (string)d["first_name"];
					}
				}
			}

			if (aFriendsList.Count > 0)
			{
				// GetFriends sets the final state, so the friends flag stays 0 until its query
				// returns.
				GetFriends(aFriendsList);
			}
			else
			{
				m_iAreMiniFriendsLoaded = -1;
			}
		}
	}

	public static void LogoutFacebook()
	{
		FB.Logout();
	}

	// Parse
	public static void ParseLogOut()
	{
		ParseUser.LogOut();
	}

	public static void Login()
	{
		if (ParseUser.CurrentUser != null)
		{
			// Logging out any cached user means the check below always lets execution continue, so
			// each call logs in again with the stored credentials.
			ParseUser.LogOut(); // Force user logout to create a new player
		}

		//if you're not logged in, then login, the new ParseUser.CurrentUser won't be null
		//if CurrentUser its already not null, then you logged in from a previous session with the cached sessionToken
		if (ParseUser.CurrentUser != null)
		{
			return;
		}
		

		// The account's name and password are random, made once on this device and kept with its
		// save, so knowing the device id opens no account.
		if (!PlayerPrefs.HasKey("ParseUsername"))
		{
			PlayerPrefs.SetString("ParseUsername", Guid.NewGuid().ToString("N"));
			PlayerPrefs.SetString("ParsePassword", Guid.NewGuid().ToString("N"));
		}
		string strUsername = PlayerPrefs.GetString("ParseUsername");
		string strPassword = PlayerPrefs.GetString("ParsePassword");
		// Tries to log in first. If that is cancelled or faults, the same name and password are
		// used to sign up, which covers the first run on a device. Both successful paths end in
		// SavePlayer, so the account gets a PlayerData record.
		ParseUser.LogInAsync(strUsername, strPassword).ContinueWith(_oTask =>
		{
			if (_oTask.IsFaulted || _oTask.IsCanceled)
			{
				LaunchParseException("Login", _oTask);
				ParseUser oUser = new ParseUser() {Username = strUsername, Password = strPassword};
				oUser.SignUpAsync().ContinueWith(_oSignUpTask => 
				{
					// A cancelled sign-up ends silently, with nothing reported or saved.
					if (_oSignUpTask.IsCanceled)
					{
						return;
					}

					if (_oSignUpTask.IsFaulted)
					{
						LaunchParseException("Sign Up", _oSignUpTask);
						return;
					}

					//Make player
					SavePlayer();
				});
				return;
			}
			SavePlayer();
		});
		

	}

	public static void GetFriends(List<string> _oFriendList)
	{
		if (ParseUser.CurrentUser != null)
		{
			// Matches saved players whose FacebookId is one of the friend ids, newest first.
			// SavePlayer adds a new PlayerData object on every call, so one friend can appear in
			// several rows.
			ParseQuery<ParseObject> oQuery = ParseObject.GetQuery("PlayerData").WhereContainedIn("FacebookId", _oFriendList).OrderByDescending("updatedAt");
			oQuery.FindAsync().ContinueWith(t =>
			{
				if (t.IsCanceled)
				{
					m_iAreMiniFriendsLoaded = -1;
				}
                else if (t.IsFaulted)
				{
					m_iAreMiniFriendsLoaded = -1;
				}
				else
				{
					IEnumerable<ParseObject> oScenesList = t.Result;
					foreach (ParseObject oScene in oScenesList)
					{
						string strFBId = oScene.Get<string>("FacebookId");
						string strLevelsStats = oScene.Get<string>("LevelsStats");
						string strLevelsScores = oScene.Get<string>("LevelsScore");
						string strAtribsData = oScene.Get<string>("AtribsData");
						string strPlayerName = oScene.Get<string>("PlayerName");
						// The last argument is false here. GetRandomPlayers passes true and keys
						// its entries by the Parse user id instead of a Facebook id.
						FriendData.AddFriendData(strFBId, strPlayerName, strAtribsData, strLevelsScores, strLevelsStats, false);
					}

					// This is set only after the whole result has been handed to FriendData; a
					// cancelled or faulted query gives -1 instead.
					m_iAreMiniFriendsLoaded = 1;
				}
			});
		}
		else
		{
			m_iAreMiniFriendsLoaded = -1;
		}
	}

	/// <summary>
	/// Writes a fresh PlayerData snapshot of the entire local save; each call creates a new object
	/// rather than updating an earlier one. _bForceSave is stored as-is in the ForceSave field.
	/// </summary>
	public static void SavePlayer(bool _bForceSave = false)
	{
		if (ParseUser.CurrentUser != null)
		{
			ParseObject oPlayer = new ParseObject("PlayerData");
			oPlayer["User"] = ParseUser.CurrentUser;
			if (FB.IsLoggedIn)
			{
				oPlayer["FacebookId"] = FB.UserId;
			}
			else
			{
				// Without a Facebook session the id is stored as null, so GetFriends cannot match
				// this record by Facebook id.
				oPlayer["FacebookId"] = null;
			}
			oPlayer["ForceSave"] = _bForceSave;
			oPlayer["PlayerName"] = DataCache.getPlayerData().GetName();
			oPlayer["AtribsData"] = DataCache.getPlayerData().GetAttribsString();
			oPlayer["LevelsScore"] = DataCache.getPlayerData().GetLevelsScoreString();
			oPlayer["LevelsData"] = DataCache.getPlayerData().GetLevelsDataString();
			oPlayer["LevelsStats"] = DataCache.getPlayerData().GetLevelsStatsString();
			
			
			oPlayer["HeadsData"] = DataCache.getPlayerData().GetHeadsString();
			oPlayer["HelmetData"] = DataCache.getPlayerData().GetHelmetString();
			oPlayer["ArmorData"] = DataCache.getPlayerData().GetArmorString();
			oPlayer["ShieldData"] = DataCache.getPlayerData().GetShieldString();
			oPlayer["WeaponData"] = DataCache.getPlayerData().GetWeaponString();
			oPlayer["ModsData"] = DataCache.getPlayerData().GetModString();
			oPlayer["MonsterData"] = DataCache.getPlayerData().GetMonsterDataString();
			oPlayer["Achievements"] = DataCache.getPlayerData().GetAchievementsString();
			oPlayer["AchievementsData"] = DataCache.getPlayerData().GetAchievementsDataString();
			oPlayer["PowerUp"] = DataCache.getPlayerData().GetPowerUpString();

			oPlayer["LastDateChecked"] = DataCache.getPlayerData().GetDailyGiftLastDateChecked();
			oPlayer["LastQuestDateChecked"] = DataCache.getPlayerData().GetDailyQuestLastDateChecked();
			oPlayer["SuccessiveDay"] = DataCache.getPlayerData().GetDailyGift();

			// Anyone can read the record, which GetFriends relies on when it queries other
			// players' saves directly, but only the current user can change it.
			ParseACL oCurrentUserAdmittedToReadAndWriteACL = new ParseACL(ParseUser.CurrentUser);
			{
				oCurrentUserAdmittedToReadAndWriteACL.PublicReadAccess = true;
				oCurrentUserAdmittedToReadAndWriteACL.PublicWriteAccess = false;
				oPlayer.ACL = oCurrentUserAdmittedToReadAndWriteACL;
			}
			// The save is not awaited, so a failure here is not reported through any state field.
			oPlayer.SaveAsync();
		}
		else
		{
			// With no Parse user, the friends state is marked as failed, just as GetFriends does
			// in the same case.
			m_iAreMiniFriendsLoaded = -1;
		}
	}

	/// <summary>
	/// This is set together with ReloadMapState. It is true after GetSavedPlayer copied a server
	/// save into the local data and false when it did not.
	/// </summary>
	public static bool RELOAD_GAME = false;
	public static void GetSavedPlayer()
	{
		if (FB.IsLoggedIn)
		{
			IDictionary<string, object> dictionary = new Dictionary<string, object>() {{"FacebookId", FB.UserId}};
			// The cloud function returns the saved records for this Facebook id, and each one is
			// compared with the local progress in turn.
			ParseCloud.CallFunctionAsync<IEnumerable>("GetPlayerDataWithFacebookId", dictionary).ContinueWith(_oTask01 =>
			{
				if (_oTask01.IsCanceled)
				{
					m_iAreMiniFriendsLoaded = -1;
					m_iReloadMapState = -1;

				}
                else if (_oTask01.IsFaulted)
				{
					m_iAreMiniFriendsLoaded = -1;
					m_iReloadMapState = -1;

				}
				else
				{
					IEnumerable oMigrationPlayer = _oTask01.Result;

					bool activated = false;

					foreach (ParseObject oScene in oMigrationPlayer)
					{
						string strAtribsData = oScene.Get<string>("AtribsData");
						string[] parts = strAtribsData.Split(',');
						int[] result1 = new int[parts.Length];
						// The last comma-separated value is never parsed and stays 0. As a result,
						// the experience at index 13 is only read when the string holds at least
						// 15 values; with exactly 14 it stays 0.
						for (var c = 0; c < parts.Length-1; c++)
						{
							result1[c] = System.Convert.ToInt32(parts[c]);
						}

						int playerLevel = result1[0];
						int playerExp = result1[13];

						int localPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);
						int localPlayerExperience = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE);

						// The branch where loadData is false is the one that copies the server
						// save. The server copy wins when its level is higher, or when the levels
						// match and its experience is equal or higher. For example, local level 5
						// with 120 experience against server level 5 with 120 loads the server
						// copy, while local level 6 against server level 5 keeps the local copy.
						bool loadData = true;
						if (localPlayerLevel>playerLevel) {
							loadData = true;
						} else if (localPlayerLevel<playerLevel) {
							loadData = false;
						} else if (localPlayerExperience>playerExp) {
							loadData = true;
						} else if (localPlayerExperience<playerExp) {
							loadData = false;
						} else
							loadData = false;
						if (loadData == false) {
							// Replaces each part of the local save with the server copy, including
							// the daily gift streak and the gift and quest check dates.
							DataCache.getPlayerData().SetName(oScene.Get<string>("PlayerName"));
							DataCache.getPlayerData().SetAchievementsArray(oScene.Get<string>("Achievements"));
							DataCache.getPlayerData().SetAchievementsDataArray(oScene.Get<string>("AchievementsData"));
							DataCache.getPlayerData().SetArmorArray(oScene.Get<string>("ArmorData"));
							DataCache.getPlayerData().SetAttribArray(oScene.Get<string>("AtribsData"));
							DataCache.getPlayerData().SetHeadArray(oScene.Get<string>("HeadsData"));
							DataCache.getPlayerData().SetHelmetArray(oScene.Get<string>("HelmetData"));
							DataCache.getPlayerData().SetLevelsDataArray(oScene.Get<string>("LevelsData"));
							DataCache.getPlayerData().SetLevelsScoreArray(oScene.Get<string>("LevelsScore"));
							DataCache.getPlayerData().SetLevelsStatsArray(oScene.Get<string>("LevelsStats"));
							DataCache.getPlayerData().SetModDataArray(oScene.Get<string>("ModsData"));
							DataCache.getPlayerData().SetMonsterArray(oScene.Get<string>("MonsterData"));
							DataCache.getPlayerData().SetPowerUpsArray(oScene.Get<string>("PowerUp"));
							DataCache.getPlayerData().SetShieldArray(oScene.Get<string>("ShieldData"));
							DataCache.getPlayerData().SetWeaponArray(oScene.Get<string>("WeaponData"));

							DateTime oLastDate = oScene.Get<DateTime>("LastDateChecked");
							DataCache.getPlayerData().SetDailyGiftLastDateChecked(oLastDate);
							DataCache.getPlayerData().SetDailyGift(oScene.Get<int>("SuccessiveDay"));

							DateTime oLastQuestDate = oScene.Get<DateTime>("LastQuestDateChecked");
							DataCache.getPlayerData().SetDailyQuestLastDateChecked(oLastQuestDate);
							activated = true;
						}

						
					}
					// Any accepted record marks the account as linked and sets the reload state to
					// 1. If no record was accepted, including an empty result, the reload state
					// becomes -1.
					if (activated) {
						DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK, 1);

						m_iReloadMapState = 1;
						RELOAD_GAME = true;
					} else {
						m_iReloadMapState = -1;
						RELOAD_GAME = false;
					}
				}
			});
		}
		else
		{
			m_iReloadMapState = -1;
		}
	}

	static void LinkParseWithFacebook()
	{
		// Only an unlinked player creates a UserFacebook record; an already linked player gets an
		// immediate success.
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) == 0)
		{
			if (FB.UserId != null)
			{
				ParseObject oLink = new ParseObject("UserFacebook");

				oLink["UserId"] = FB.UserId;
				// Stores the Facebook id together with the current access token; on success both
				// the link flag and the login state become 1.
				oLink["AccessToken"] = FB.AccessToken;

				oLink.SaveAsync().ContinueWith(t =>
				{
					if (t.IsCanceled)
					{
						m_iStateLoginFacebook = -1;
					}
                    else if (t.IsFaulted)
					{
						m_iStateLoginFacebook = -1;
					}
					else
					{
						DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK, 1);
						m_iStateLoginFacebook = 1;
					}

				});
			}
			else
			{
				m_iStateLoginFacebook = -1;
			}
		}
		else
		{
			DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK, 1);
			m_iStateLoginFacebook = 1;
		}
	}

	public static void UnLinkParseWithFacebook()
	{
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) ==1 && FB.IsLoggedIn)
		{
			// Looks up the first UserFacebook record for this Facebook id. If the lookup is
			// cancelled or faults, the method ends without changing anything.
			ParseQuery<ParseObject> oQuery = ParseObject.GetQuery("UserFacebook").WhereEqualTo("UserId", FB.UserId);

			oQuery.FirstAsync().ContinueWith(_oTask01 =>
			{
				if (_oTask01.IsCanceled)
				{
					return;
				}

				if (_oTask01.IsFaulted)
				{
					return;
				}

				ParseObject oDelete = _oTask01.Result;
				Debug.Log(oDelete);
	
				oDelete.DeleteAsync().ContinueWith(_oTask02 =>
				{
					// The flag is cleared and a new PlayerData record is saved whatever the
					// outcome of the delete. SavePlayer stores the Facebook id again if the
					// Facebook session is still open.
					DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK, 0);
					
					SavePlayer();
				});
			});
		}
	}

	public static void GetDailyQuest()
	{
		m_iHaveDailyQuest = 0;
        DateTime oCurrentDate = DateTime.Now;
		// The device's local time is sent to the cloud function and is also saved below as the
		// last quest check date.
		IDictionary<string, object> dictionary = new Dictionary<string, object>() { { "DeviceDate", oCurrentDate} };
        ParseCloud.CallFunctionAsync<ParseObject>("GetDailyQuest", dictionary).ContinueWith(_oTask01 =>
		{
			if (_oTask01.IsCanceled)
			{
				m_iHaveDailyQuest = -1;
			}
			else if (_oTask01.IsFaulted)
			{
				m_iHaveDailyQuest = -1;
			}
			else
			{
				ParseObject pResult = _oTask01.Result;
				string strId = pResult.ObjectId;

				int questType = pResult.Get<int>("QuestType");
				int questValue01 = pResult.Get<int>("QuestValue01");
				int questValue02 = pResult.Get<int>("QuestValue02");
				int questValue03 = pResult.Get<int>("QuestValue03");
				int questValue04 = pResult.Get<int>("QuestValue04");
				string questString = pResult.Get<string>("QuestString");
				int questPrice = pResult.Get<int>("QuestPrice");
				int questQuantity = pResult.Get<int>("QuestQuantity");
				// A quest is accepted only when its object id differs from the last one taken and
				// both its type and first value are non-zero. For example, receiving the same
				// quest id a second time yields -1 and adds nothing.
				if (String.Compare(strId, DataCache.getPlayerData().GetDailyQuestLastId()) != 0 && questType != 0 && questValue01 != 0)
				{
					DataCache.getPlayerData().SetDailyQuestLastId(strId);
					DailyQuestManager.AddNewDailyQuest((DEFS.TYPE_OF_DAILY_QUEST) questType, questValue01, questValue02, questValue03, questValue04, questString, (DEFS.DAILY_QUEST_PRICE) questPrice, questQuantity);
					m_iHaveDailyQuest = 1;
				}
				else
				{
					m_iHaveDailyQuest = -1;
				}
			}

			// This runs after success, rejection and failure alike, so every attempt updates the
			// check date.
			DataCache.getPlayerData().SetDailyQuestLastDateChecked(oCurrentDate);
		});
	}

	public static void GetFriendsMessages()
	{
		m_iHaveGifts = 0;

		if (m_oMessagesList == null)
			m_oMessagesList = new List<Message>();

		if (FB.IsLoggedIn)
		{
			IDictionary<string, object> dictionary = new Dictionary<string, object>() { { "FacebookId", FB.UserId} };
			ParseCloud.CallFunctionAsync<IEnumerable>("GetFriendsGifts", dictionary).ContinueWith(_oTask01 =>
			{
				if (_oTask01.IsCanceled)
				{
					m_iHaveGifts = -1;
				}
                else if (_oTask01.IsFaulted)
				{
					m_iHaveGifts = -1;
				}
				else
				{
					IEnumerable oMigrationPlayer = _oTask01.Result;

					foreach (ParseObject oScene in oMigrationPlayer)
					{
						string strFrom = oScene.Get<string>("From");
						int iType = oScene.Get<int>("Type");
						int iQuantity = oScene.Get<int>("Quantity");
						bool bAdd = true;

						for (int i = 0; i < m_oMessagesList.Count; i++)
						{
							// Gifts of any type other than Friend or Invite are merged by sender.
							// When the sender and type match an existing message, the quantity is
							// added to it. An incoming quantity below 1 is dropped when the list
							// already holds any message from that sender. For example, with a
							// message from A of type 2 and quantity 3 listed, an incoming gift
							// from A of type 2 with quantity 4 calls AddQuantity(4) and adds no
							// new entry. Friend and Invite messages are always appended.
							if (m_oMessagesList[i].GetFBFriendCode() == strFrom && iType != (int)DEFS.TYPE_OF_MESSAGE.Friend && iType != (int)DEFS.TYPE_OF_MESSAGE.Invite)
							{
								if (m_oMessagesList[i].GetTypeOfMessage() == (DEFS.TYPE_OF_MESSAGE)iType)
								{
									m_oMessagesList[i].AddQuantity(iQuantity);
									bAdd = false;
								}

								if (iQuantity < 1)
									bAdd = false;
							}
						}

						if (bAdd)
						{
							m_oMessagesList.Add(new Message(strFrom, (DEFS.TYPE_OF_MESSAGE)iType, iQuantity));
						}
					}

					m_iHaveGifts = 1;
				}
			});
		}
		else
		{
			m_iHaveGifts = -1;
		}
	}

	public static void SendFriendGift(string _strTo, int _iType, int _iQuantity)
	{
		if (FB.IsLoggedIn && ParseUser.CurrentUser != null)
		{
			IDictionary<string, object> dictionary = new Dictionary<string, object>() { { "From", FB.UserId }, { "To", _strTo }, { "Type", _iType }, { "Quantity", _iQuantity } };
			// This is fire-and-forget: the continuation is empty, so the result is never reported.
			ParseCloud.CallFunctionAsync<IEnumerable>("SendFriendsGift", dictionary).ContinueWith(_oTask01 =>
			{
			});
		}
	}

	public static void SendFacebookFriendGift(IList<object> _oFriendsList, int _iType, int _iQuantity)
	{
		if (FB.IsLoggedIn && ParseUser.CurrentUser != null)
		{
			// The whole friend list is passed as To in a single cloud call; as with
			// SendFriendGift, the result is ignored.
			IDictionary<string, object> dictionary = new Dictionary<string, object>() { { "From", FB.UserId }, { "To", _oFriendsList }, { "Type", _iType }, { "Quantity", _iQuantity } };
			ParseCloud.CallFunctionAsync<IEnumerable>("SendToFacebookFriendsGift", dictionary).ContinueWith(_oTask01 =>
			{
			});
		}
	}

	public static void GetFriendsRequest()
	{
		m_iHaveRequests = 0;

		if (m_oMessagesList == null)
		{
			m_oMessagesList = new List<Message>();
		}

		if (FB.IsLoggedIn)
		{
			IDictionary<string, object> dictionary = new Dictionary<string, object>() { { "FacebookId", FB.UserId } };
			ParseCloud.CallFunctionAsync<IEnumerable>("GetFriendsRequest", dictionary).ContinueWith(_oTask01 =>
			{
				if (_oTask01.IsCanceled)
				{
					m_iHaveRequests = -1;
				}
				else if (_oTask01.IsFaulted)
				{
					m_iHaveRequests = -1;
				}
				else
				{
					// Unlike the gift methods, this sets the state to 1 before the results are
					// merged.
					m_iHaveRequests = 1;

					IEnumerable oMigrationPlayer = _oTask01.Result;

					foreach (ParseObject oScene in oMigrationPlayer)
					{
						string strFrom = oScene.Get<string>("From");
						int iType = oScene.Get<int>("Type");
						int iQuantity = oScene.Get<int>("Quantity");

						bool bAdd = true;

						for (int i = 0; i < m_oMessagesList.Count; i++)
						{
							// Checking it's on the list 
							if (m_oMessagesList[i].GetFBFriendCode() == strFrom && (int)m_oMessagesList[i].GetTypeOfMessage() == iType)
							{
								// Requests are never merged: a second request from the same sender
								// with the same type is dropped, whatever its quantity.
								bAdd = false;
							}
						}

						if (bAdd)
						{
							m_oMessagesList.Add(new Message(strFrom, (DEFS.TYPE_OF_MESSAGE)iType, iQuantity));
						}
					}
					
				}
			});
		}
		else
		{
			m_iHaveRequests = -1;
		}
	}

	public static void SendFriendRequest(string _strTo, int _iType, int _iQuantity = 1)
	{
		if (FB.IsLoggedIn && ParseUser.CurrentUser != null)
		{
			IDictionary<string, object> dictionary = new Dictionary<string, object>() { { "From", FB.UserId }, { "To", _strTo }, { "Type", _iType }, { "Quantity", _iQuantity } };
			ParseCloud.CallFunctionAsync<IEnumerable>("SendFriendsRequest", dictionary).ContinueWith(_oTask01 =>
			{
			});
		}
	}

	public static void GetPlayerGifts()
	{
		m_iHavePlayerGifts = 0;

		if (m_oMessagesList == null)
			m_oMessagesList = new List<Message>();

		// No login check is made and no parameters are sent.
		IDictionary<string, object> dictionary = new Dictionary<string, object>();
		ParseCloud.CallFunctionAsync<IEnumerable>("GetPlayerGifts", dictionary).ContinueWith(_oTask01 =>
		{
			if (_oTask01.IsCanceled)
			{
				m_iHavePlayerGifts = -1;
			}
			else if (_oTask01.IsFaulted)
			{
				m_iHavePlayerGifts = -1;
			}
			else
			{
				IEnumerable oMigrationPlayer = _oTask01.Result;

				foreach (ParseObject oScene in oMigrationPlayer)
				{
					string strFrom = oScene.Get<string>("From");
					int iType = oScene.Get<int>("Type");
					int iQuantity = oScene.Get<int>("Quantity");
					bool bAdd = true;
					for (int i = 0; i < m_oMessagesList.Count; i++)
					{
						if (m_oMessagesList[i].GetFBFriendCode() == strFrom && iType != (int)DEFS.TYPE_OF_MESSAGE.Friend && iType != (int)DEFS.TYPE_OF_MESSAGE.Invite)
						{
							if (m_oMessagesList[i].GetTypeOfMessage() == (DEFS.TYPE_OF_MESSAGE)iType)
							{
								m_oMessagesList[i].AddQuantity(iQuantity);
								bAdd = false;
							}

							if (iQuantity < 1)
								bAdd = false;
						}
					}

					if (bAdd)
					{
						Debug.Log(strFrom);
						// New entries follow the same merge rules as GetFriendsMessages but use
						// the longer Message constructor, with true as the last argument.
						m_oMessagesList.Add(new Message(strFrom, (DEFS.TYPE_OF_MESSAGE)iType, iQuantity, string.Empty, true));
					}
				}

				m_iHavePlayerGifts = 1;
			}
		});
	}

	public static void SendPlayerGift(string _strTo, int _iType, int _iQuantity)
	{
		if (ParseUser.CurrentUser != null)
		{
			// The sender is identified by the local player name rather than a Facebook id, and the
			// result of the call is ignored.
			IDictionary<string, object> dictionary = new Dictionary<string, object>() {{"From", DataCache.getPlayerData().GetName()}, {"To", _strTo}, {"Type", _iType}, {"Quantity", _iQuantity}};
			Debug.Log("Sending "+_iQuantity);
			ParseCloud.CallFunctionAsync<IEnumerable>("SendPlayerGift", dictionary).ContinueWith(_oTask01 =>
			{
			});
		}
	}

	public static void GetRandomPlayers()
	{
		m_iAreMiniPlayersLoaded = 0;

		// The last stage played is sent as the Level parameter.
		IDictionary<string, object> dictionary = new Dictionary<string, object>() { { "Level", DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.LAST_STAGE_PLAYED) } };
		ParseCloud.CallFunctionAsync<IEnumerable>("GetRandomPlayers", dictionary).ContinueWith(_oTask01 =>
		{
			if (_oTask01.IsCanceled)
			{
				m_iAreMiniPlayersLoaded = -1;
			}
			else if (_oTask01.IsFaulted)
			{
				m_iAreMiniPlayersLoaded = -1;
			}
			else
			{
				IEnumerable oMigrationPlayer = _oTask01.Result;

				foreach (ParseObject oScene in oMigrationPlayer)
				{
					ParseUser owner = oScene.Get<ParseUser>("User");

					string strAtribsData = oScene.Get<string>("AtribsData");
					string strLevelsScores = oScene.Get<string>("LevelsScore");
					string strLevelsStats = oScene.Get<string>("LevelsStats");
					string strPlayerName = oScene.Get<string>("PlayerName");



					// These players are keyed by their owner's Parse ObjectId rather than a
					// Facebook id, and the last argument is true.
					FriendData.AddFriendData(owner.ObjectId, strPlayerName, strAtribsData, strLevelsScores, strLevelsStats, true);
				}

				m_iAreMiniPlayersLoaded = 1;
			}
		});
	}

	private static void LaunchParseException(string _strIdentifier, Task _oTask)
	{
		// Walks the inner exceptions of the task and casts each one to ParseException; nothing is
		// logged or rethrown.
		foreach (var oException in _oTask.Exception.InnerExceptions) 
		{
			var e = (ParseException) oException;
		}
	}
}
