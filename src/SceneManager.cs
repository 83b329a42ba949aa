using UnityEngine;

/// <summary>
/// Changes screens: "MapScene" or "BattleScene".
/// </summary>
public class SceneManager
{
	public void LoadScreen(string _sScreenName)
	{
		Debug.Log("SceneManager - loading " + _sScreenName);
		Application.LoadLevel(_sScreenName);
	}
}
