// Stand-in for prime31's PlayGameServices (Play Game Services plug-in). No Google account here: authenticate signs in
// one local player at once; achievements and scores are kept in memory for the run; the show* screens show nothing.
// Every answer is raised at once through GPGManager's events. Test-facing additions (not prime31 API):
// TestIsUnlocked(id), TestCompletedSteps(id).
using System.Collections.Generic;
using UnityEngine;

public static class PlayGameServices
{
	private const string LOCAL_PLAYER_ID = "local-player";
	private const string LOCAL_PLAYER_NAME = "Player";

	private static bool m_bIsSignedIn = false;
	private static readonly HashSet<string> m_oUnlocked = new HashSet<string>();
	private static readonly Dictionary<string, int> m_oSteps = new Dictionary<string, int>();
	private static readonly Dictionary<string, long> m_oBestScores = new Dictionary<string, long>();

	public static void authenticate()
	{
		m_bIsSignedIn = true;
		GPGManager.AuthenticationSucceeded(LOCAL_PLAYER_ID);
	}

	public static bool isSignedIn()
	{
		return m_bIsSignedIn;
	}

	public static GPGPlayerInfo getLocalPlayerInfo()
	{
		return new GPGPlayerInfo { playerId = LOCAL_PLAYER_ID, name = LOCAL_PLAYER_NAME };
	}

	/// <summary>The achievements this run has unlocked or incremented (no achievement list is configured here).</summary>
	public static List<GPGAchievementMetadata> getAllAchievementMetadata()
	{
		List<GPGAchievementMetadata> oList = new List<GPGAchievementMetadata>();
		foreach (string id in m_oUnlocked)
			if (!m_oSteps.ContainsKey(id))
				oList.Add(new GPGAchievementMetadata { achievementId = id });
		foreach (KeyValuePair<string, int> steps in m_oSteps)
			oList.Add(new GPGAchievementMetadata { achievementId = steps.Key, completedSteps = steps.Value });
		return oList;
	}

	public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
	{
		if (!m_bIsSignedIn)
		{
			GPGManager.UnlockFailed(achievementId, "Not signed in");
			return;
		}
		GPGManager.UnlockSucceeded(achievementId, m_oUnlocked.Add(achievementId));
	}

	public static void incrementAchievement(string achievementId, int numSteps)
	{
		if (!m_bIsSignedIn)
		{
			GPGManager.IncrementFailed(achievementId, "Not signed in");
			return;
		}
		int iSteps;
		m_oSteps.TryGetValue(achievementId, out iSteps);
		m_oSteps[achievementId] = iSteps + numSteps;
		GPGManager.IncrementSucceeded(achievementId, false);
	}

	public static void submitScore(string leaderboardId, long score)
	{
		if (!m_bIsSignedIn)
		{
			GPGManager.SubmitScoreFailed(leaderboardId, "Not signed in");
			return;
		}
		long lBest;
		bool bNewBest = !m_oBestScores.TryGetValue(leaderboardId, out lBest) || score > lBest;
		if (bNewBest)
			m_oBestScores[leaderboardId] = score;
		GPGManager.SubmitScoreSucceeded(leaderboardId, new Dictionary<string, object>
		{
			{ "leaderboardId", leaderboardId }, { "score", score }, { "newBest", bNewBest }
		});
	}

	/// <summary>Answers the local player's best score on that leaderboard, if one was submitted.</summary>
	public static void loadScoresForLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope, bool isSocial, bool personalWindow)
	{
		if (!m_bIsSignedIn)
		{
			GPGManager.LoadScoresFailed(leaderboardId, "Not signed in");
			return;
		}
		List<GPGScore> oScores = new List<GPGScore>();
		long lBest;
		if (m_oBestScores.TryGetValue(leaderboardId, out lBest))
			oScores.Add(new GPGScore { leaderboardId = leaderboardId, playerId = LOCAL_PLAYER_ID, value = lBest, formattedScore = lBest.ToString() });
		GPGManager.LoadScoresSucceeded(oScores);
	}

	public static void showAchievements() { Debug.Log("PlayGameServices stand-in: showAchievements (nothing is shown)"); }
	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope timeScope) { Debug.Log("PlayGameServices stand-in: showLeaderboard " + leaderboardId + " (nothing is shown)"); }
	public static void showLeaderboards() { Debug.Log("PlayGameServices stand-in: showLeaderboards (nothing is shown)"); }

	/// <summary>Test-facing: whether this run unlocked that achievement.</summary>
	public static bool TestIsUnlocked(string achievementId)
	{
		return m_oUnlocked.Contains(achievementId);
	}

	/// <summary>Test-facing: the steps this run added to that incremental achievement.</summary>
	public static int TestCompletedSteps(string achievementId)
	{
		int iSteps;
		m_oSteps.TryGetValue(achievementId, out iSteps);
		return iSteps;
	}
}
