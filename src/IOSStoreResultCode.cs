/// <summary>
/// One integer constant, zero, named as the success status.
/// </summary>
public class IOSStoreResultCode {

	public const int STATUS_OK = 0;
}
