/*
 * Holds the ids of the players in one match.
 */
using System.Collections.Generic;

public class GameCenterMatchData {
	List<string> _playerIDs = new List<string> ();

	public GameCenterMatchData(List<string> ids) {
		// Keeps the caller's list itself, not a copy, replacing the empty initial list.
		_playerIDs = ids;
	}

	///-----------------------------------------------------------------------------------
	/// Properties
	///-----------------------------------------------------------------------------------
	public List<string> playerIDs {
		get { return _playerIDs; }
	}
}
