// Stand-in for the GoKit tween library: Go, the static tween runner. Tweens run on the engine's frames: a hidden
// updater object ("GoKit", kept across scene loads) advances every running tween by Time.deltaTime in its Update.
// If the updater has been destroyed (Engine.Reset), the next tween started makes a new one and drops the old tweens.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GoEaseType { Linear, SineIn, SineOut, BackIn, BackOut }

public static class Go
{
	/// <summary>The ease that a new GoTweenConfig takes (the game sets it before building its tweens).</summary>
	public static GoEaseType defaultEaseType = GoEaseType.Linear;

	static readonly List<AbstractGoTween> s_oTweens = new List<AbstractGoTween>();
	static GoKitUpdater s_oUpdater;

	/// <summary>Starts the tween (a tween that belongs to a chain is run by its chain only).</summary>
	public static void addTween(AbstractGoTween tween)
	{
		if (tween == null || tween.m_bInChain || tween.isComplete) return;
		tween.m_bPaused = false;
		EnsureUpdater();
		if (!s_oTweens.Contains(tween)) s_oTweens.Add(tween);
	}

	public static bool removeTween(AbstractGoTween tween)
	{
		return s_oTweens.Remove(tween);
	}

	static void EnsureUpdater()
	{
		if (s_oUpdater != null) return;
		s_oTweens.Clear();
		GameObject oUpdater = new GameObject("GoKit");
		UnityEngine.Object.DontDestroyOnLoad(oUpdater);
		s_oUpdater = oUpdater.AddComponent<GoKitUpdater>();
	}

	/// <summary>One frame of every running tween (called by the updater).</summary>
	internal static void Update(float dt)
	{
		foreach (AbstractGoTween oTween in s_oTweens.ToArray())
		{
			if (oTween.m_bPaused) continue;
			bool bDone;
			try
			{
				float fLeft = dt;
				bDone = oTween.Advance(ref fLeft);
			}
			catch (Exception e)
			{
				// As in Unity, an exception in one tween's callback is logged (Engine.Exceptions) and the others go on.
				Debug.LogException(e);
				bDone = true;
			}
			if (bDone) s_oTweens.Remove(oTween);
		}
	}

	/// <summary>Eased progress for a linear progress t in [0, 1]; exact at 0 and 1.</summary>
	internal static float Ease(GoEaseType eType, float t)
	{
		const float fBack = 1.70158f;
		if (t <= 0f) return 0f;
		if (t >= 1f) return 1f;
		switch (eType)
		{
			case GoEaseType.SineIn: return 1f - MathF.Cos(t * MathF.PI / 2f);
			case GoEaseType.SineOut: return MathF.Sin(t * MathF.PI / 2f);
			case GoEaseType.BackIn: return t * t * ((fBack + 1f) * t - fBack);
			case GoEaseType.BackOut: t -= 1f; return t * t * ((fBack + 1f) * t + fBack) + 1f;
			default: return t;
		}
	}
}

/// <summary>The hidden object's behaviour that drives Go each frame.</summary>
internal sealed class GoKitUpdater : MonoBehaviour
{
	void Update()
	{
		Go.Update(Time.deltaTime);
	}
}
