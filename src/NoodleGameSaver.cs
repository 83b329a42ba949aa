using UnityEngine;

/// <summary>
/// The game's save service. PlayerData writes the save itself through PlayerPrefs, which keeps it
/// on the device; there is no cloud copy here, so starting the saver only logs where saves go.
/// </summary>
public static class NoodleGameSaver
{
	private static bool m_bInitialized = false;

	public static void init()
	{
		if(m_bInitialized)
			return;
		m_bInitialized = true;
		Debug.Log("NoodleGameSaver - saves are kept on the device (PlayerPrefs)");
	}
}
