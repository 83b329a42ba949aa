/*
 * Carries a leaderboard id and its score as text.
 */
using System;

public class LeaderBoardScoreData {
	public string leaderBoardId;
	public string leaderBoardScore;

	public LeaderBoardScoreData() {
	}

	public float GetFloatScore() {
		return Convert.ToSingle(leaderBoardScore);
	}

	/// <summary>
	/// Parses the stored text; "12.5" makes Convert.ToInt32 throw.
	/// </summary>
	public int GetIntScore() {
		return Convert.ToInt32(leaderBoardScore);
	}
}
