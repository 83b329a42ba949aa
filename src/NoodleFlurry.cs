using UnityEngine;

/// <summary>
/// Analytics. There is no analytics service here: the session start is only logged and nothing
/// is recorded or sent.
/// </summary>
public static class NoodleFlurry
{
	private static bool m_bInitialized = false;

	public static void init()
	{
		if(m_bInitialized)
			return;
		m_bInitialized = true;
		Debug.Log("NoodleFlurry - analytics session started (nothing is recorded)");
	}
}
