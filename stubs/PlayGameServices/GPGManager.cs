// Stand-in for prime31's GPGManager (Play Game Services plug-in): the static events through which Play Games answers.
// Here they are raised at once, inside the PlayGameServices call.
using System;
using System.Collections.Generic;

public static class GPGManager
{
	public static event Action<string> authenticationSucceededEvent;
#pragma warning disable CS0067 // subscribed by the game, never raised here (sign-in always succeeds, nothing signs out)
	public static event Action<string> authenticationFailedEvent;
	public static event Action userSignedOutEvent;
#pragma warning restore CS0067
	public static event Action<string, bool> unlockAchievementSucceededEvent;
	public static event Action<string, string> unlockAchievementFailedEvent;
	public static event Action<string, bool> incrementAchievementSucceededEvent;
	public static event Action<string, string> incrementAchievementFailedEvent;
	public static event Action<string, Dictionary<string, object>> submitScoreSucceededEvent;
	public static event Action<string, string> submitScoreFailedEvent;
	public static event Action<List<GPGScore>> loadScoresSucceededEvent;
	public static event Action<string, string> loadScoresFailedEvent;

	internal static void AuthenticationSucceeded(string playerId) { if (authenticationSucceededEvent != null) authenticationSucceededEvent(playerId); }
	internal static void UnlockSucceeded(string id, bool newlyUnlocked) { if (unlockAchievementSucceededEvent != null) unlockAchievementSucceededEvent(id, newlyUnlocked); }
	internal static void UnlockFailed(string id, string error) { if (unlockAchievementFailedEvent != null) unlockAchievementFailedEvent(id, error); }
	internal static void IncrementSucceeded(string id, bool newlyUnlocked) { if (incrementAchievementSucceededEvent != null) incrementAchievementSucceededEvent(id, newlyUnlocked); }
	internal static void IncrementFailed(string id, string error) { if (incrementAchievementFailedEvent != null) incrementAchievementFailedEvent(id, error); }
	internal static void SubmitScoreSucceeded(string id, Dictionary<string, object> report) { if (submitScoreSucceededEvent != null) submitScoreSucceededEvent(id, report); }
	internal static void SubmitScoreFailed(string id, string error) { if (submitScoreFailedEvent != null) submitScoreFailedEvent(id, error); }
	internal static void LoadScoresSucceeded(List<GPGScore> scores) { if (loadScoresSucceededEvent != null) loadScoresSucceededEvent(scores); }
	internal static void LoadScoresFailed(string id, string error) { if (loadScoresFailedEvent != null) loadScoresFailedEvent(id, error); }
}
