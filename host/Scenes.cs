using System;
using UnityEngine;

/// <summary>
/// Builds the scene that Application.LoadLevel names. The scenes are Unity assets that are not in
/// the project, so each is built in code: the objects its scripts look up by tag or hold in
/// inspector fields, with the components the code asks them for, and blank placeholders for the rest.
/// The scene's root stays inactive while it is built, so every Awake sees its inspector fields set.
/// </summary>
public static class Scenes
{
	public static void Build(string name)
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		switch(name)
		{
		case "MapScene":
			MapScene.Build(root.transform);
			break;
		case "BattleScene":
			BattleScene.Build(root.transform);
			break;
		default:
			throw new ArgumentException("no scene " + name);
		}
		root.SetActive(true);
	}

	/// <summary>A scene object under the root: a blank placeholder with a name and tag.</summary>
	public static GameObject Object(string name, Transform parent, string tag = null)
	{
		GameObject go = Placeholders.New(name, parent);
		if(tag != null) go.tag = tag;
		return go;
	}
}
