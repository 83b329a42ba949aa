using System;
using UnityEngine;

/// <summary>MapScene built in code (see Scenes).</summary>
public static class MapScene
{
	public static void Build(Transform root)
	{
	}

	/// <summary>Extra setup of the prefabs that the map uses (called by Prefabs.RegisterAll).</summary>
	public static void RegisterPrefabs()
	{
	}
}
