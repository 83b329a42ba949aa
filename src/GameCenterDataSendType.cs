/// <summary>
/// Two integer constants naming reliable and unreliable send modes.
/// </summary>
public class GameCenterDataSendType {

	public const int RELIABLE = 0;

	public const int UNRELIABLE = 1;
}
