// Stand-in for prime31's Play Game Services data types: GPGAchievementMetadata, GPGScore, GPGPlayerInfo (the type of
// PlayGameServices.getLocalPlayerInfo()) and GPGLeaderboardTimeScope.

public enum GPGLeaderboardTimeScope { Today, ThisWeek, AllTime }

public class GPGAchievementMetadata
{
	public string achievementId;
	/// <summary>0 for an achievement that is not incremental.</summary>
	public int numberOfSteps;
	public int completedSteps;
}

public class GPGScore
{
	public string leaderboardId;
	public string playerId;
	public long value;
	public string formattedScore;
}

public class GPGPlayerInfo
{
	public string playerId;
	public string name;
}
