/// <summary>
/// Read-only player id and display name, set once in the constructor; the manager builds one on
/// sign-in and matches loaded scores against its id.
/// </summary>
public class GameCenterPlayerTemplate {
	
	private string _playerId;
	private string _displayName;
	
	///-----------------------------------------------------------------------------------
	/// Properties
	///-----------------------------------------------------------------------------------
	public string playerId {
		get { return _playerId; }
	}

	public string displayName {
		get { return _displayName; }
	}
	
	public GameCenterPlayerTemplate(string pId, string pName) {
		_playerId = pId;
		_displayName = pName;
	}
}
