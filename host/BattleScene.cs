using System;
using UnityEngine;

/// <summary>BattleScene built in code (see Scenes).</summary>
public static class BattleScene
{
	public static void Build(Transform root)
	{
	}

	/// <summary>Extra setup of the prefabs that the battle uses (called by Prefabs.RegisterAll).</summary>
	public static void RegisterPrefabs()
	{
	}
}
