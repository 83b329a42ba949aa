// Stand-in for the Facebook SDK for Unity (5.x/6.0 API): the global FB and FBResult and the delegates and HttpMethod of
// namespace Facebook. There is no Facebook here: Init completes, Login signs in one local player whose id and first
// name come from the environment variables FACEBOOK_USER_ID (default "100000000000001") and FACEBOOK_USER_NAME (default
// "Player"), API answers "/me..." with that player and no friends, and AppRequest answers with no recipients.
// As from Facebook's servers, every answer (the callback, and the login state it brings) comes at the next frame, on the
// frame loop's thread. As the SDK keeps its session on the device, a login is kept in the device's PlayerPrefs (key
// "FB.StandIn.Session": "id\nname") until Logout, and Init signs that player in again when the game starts anew.
using System;
using System.Collections.Generic;
using Facebook;
using Facebook.MiniJSON;
using UnityEngine;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isGameShown);
	public delegate void FacebookDelegate(FBResult result);

	public enum HttpMethod { GET, POST, DELETE }
}

/// <summary>The answer of a Facebook call: Text is JSON, Error is null on success.</summary>
public class FBResult
{
	private readonly string m_sText;
	private readonly string m_sError;

	public FBResult(string text, string error = null)
	{
		m_sText = text;
		m_sError = error;
	}

	public string Text { get { return m_sText; } }
	public string Error { get { return m_sError; } }
}

public static class FB
{
	private const string DEFAULT_USER_ID = "100000000000001";
	private const string DEFAULT_USER_NAME = "Player";
	private const string SESSION_KEY = "FB.StandIn.Session";

	private static bool m_bIsInitialized = false;
	private static bool m_bIsLoggedIn = false;
	private static string m_sUserId = "";
	private static string m_sUserName = "";
	private static string m_sAccessToken = "";
	private static int m_iLastRequestId = 0;

	public static bool IsInitialized { get { return m_bIsInitialized; } }
	public static bool IsLoggedIn { get { return m_bIsLoggedIn; } }
	/// <summary>The local player's id while logged in, "" otherwise.</summary>
	public static string UserId { get { return m_sUserId; } }
	/// <summary>A local placeholder while logged in (no real token exists here), "" otherwise.</summary>
	public static string AccessToken { get { return m_sAccessToken; } }

	/// <summary>Completes at the next frame, with the player of the session kept on the device (if any) signed in.</summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
	{
		Engine.Post(() =>
		{
			m_bIsInitialized = true;
			string[] aSession = PlayerPrefs.GetString(SESSION_KEY, "").Split('\n');
			if (aSession.Length == 2 && !m_bIsLoggedIn)
				SignIn(aSession[0], aSession[1]);
			if (onInitComplete != null)
				onInitComplete();
		});
	}

	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		Engine.Post(() =>
		{
			SignIn(Setting("FACEBOOK_USER_ID", DEFAULT_USER_ID), Setting("FACEBOOK_USER_NAME", DEFAULT_USER_NAME));
			PlayerPrefs.SetString(SESSION_KEY, m_sUserId + "\n" + m_sUserName);
			Call(callback, new Dictionary<string, object>
			{
				{ "is_logged_in", true }, { "user_id", m_sUserId }, { "access_token", m_sAccessToken }
			});
		});
	}

	public static void Logout()
	{
		m_bIsLoggedIn = false;
		m_sUserId = "";
		m_sUserName = "";
		m_sAccessToken = "";
		PlayerPrefs.DeleteKey(SESSION_KEY);
	}

	private static void SignIn(string userId, string userName)
	{
		m_sUserId = userId;
		m_sUserName = userName;
		m_sAccessToken = "local-session-" + m_sUserId;
		m_bIsLoggedIn = true;
	}

	/// <summary>"/me..." gives the local player (id, first_name, name, and an empty friends list when the query asks
	/// for friends); any other query, or any query while logged out, gives an Error.</summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback = null, Dictionary<string, string> formData = null)
	{
		string sPath = query == null ? "" : query.TrimStart('/');
		bool bIsMe = sPath == "me" || sPath.StartsWith("me?") || sPath.StartsWith("me/");
		if (!m_bIsLoggedIn || !bIsMe || method != HttpMethod.GET)
		{
			Fail(callback, m_bIsLoggedIn ? "Facebook is not available here: " + query : "Not logged in");
			return;
		}
		Dictionary<string, object> oMe = new Dictionary<string, object>
		{
			{ "id", m_sUserId }, { "first_name", m_sUserName }, { "name", m_sUserName }
		};
		if (sPath.Contains("friends"))
			oMe["friends"] = new Dictionary<string, object> { { "data", new List<object>() } };
		Answer(callback, oMe);
	}

	/// <summary>No dialog and no friends here: answers with a request id and an empty "to" list.</summary>
	public static void AppRequest(string message, string[] to = null, string filters = "", string[] excludeIds = null,
		int? maxRecipients = null, string data = "", string title = "", FacebookDelegate callback = null)
	{
		if (!m_bIsLoggedIn)
		{
			Fail(callback, "Not logged in");
			return;
		}
		m_iLastRequestId++;
		Answer(callback, new Dictionary<string, object>
		{
			{ "request", m_iLastRequestId.ToString() }, { "to", new List<object>() }
		});
	}

	/// <summary>The answer comes at the next frame.</summary>
	private static void Answer(FacebookDelegate callback, Dictionary<string, object> answer)
	{
		Engine.Post(() => Call(callback, answer));
	}

	private static void Call(FacebookDelegate callback, Dictionary<string, object> answer)
	{
		if (callback != null)
			callback(new FBResult(Json.Serialize(answer)));
	}

	private static void Fail(FacebookDelegate callback, string error)
	{
		if (callback != null)
			Engine.Post(() => callback(new FBResult("", error)));
	}

	private static string Setting(string name, string fallback)
	{
		string sValue = Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(sValue) ? fallback : sValue;
	}
}
