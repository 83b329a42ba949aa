// Stand-in for the IOS Native plug-in's IOSNative (the bridge to iOS popups and notifications) and IOSDialogResult. On
// this Android host there is no iOS: the calls only write a log line, and no popup answers.
using UnityEngine;

public enum IOSDialogResult { YES, NO }

public class IOSNative
{
	private static IOSNative m_oInstance = null;

	public static IOSNative instance
	{
		get
		{
			if (m_oInstance == null)
				m_oInstance = new IOSNative();
			return m_oInstance;
		}
	}

	public void RebuildNotifications() { Debug.Log("IOSNative stand-in: RebuildNotifications (no iOS here)"); }
	public static void showDialog(string title, string message, string yes, string no) { Debug.Log("IOSNative stand-in: dialog \"" + title + "\" not shown (no iOS here)"); }
	public static void showMessage(string title, string message, string ok) { Debug.Log("IOSNative stand-in: message \"" + title + "\" not shown (no iOS here)"); }
}
