// Stand-in for the 2D Toolkit (tk2d) plug-in's sprite animator and its clips. The art is not here, so every clip is a
// blank placeholder of ClipFrames frames at DefaultFps (0.5 s of game time at the clip's own speed), counted in Update
// with Time.deltaTime, so it stands still while the animator is paused, disabled or on an inactive object.
//
// Looping rule (from the callers): a clip whose name contains "Idle" or "Loop" (the heroes' and friends' idle clips)
// loops and never completes; every other clip plays once, then stops on its last frame and raises AnimationCompleted,
// which the effects (FXAnimationPrefab, JewelFXController, JewelBright, JewelSmoke, ...) wait for to go on or go away.
using System;
using UnityEngine;

public class tk2dSpriteAnimationClip
{
	public string name;
	public float fps = tk2dSpriteAnimator.DefaultFps;
	public int frameCount = tk2dSpriteAnimator.ClipFrames;
	public bool loop;

	public tk2dSpriteAnimationClip(string clipName)
	{
		name = clipName ?? "";
		loop = name.IndexOf("Idle", StringComparison.OrdinalIgnoreCase) >= 0
			|| name.IndexOf("Loop", StringComparison.OrdinalIgnoreCase) >= 0;
	}
}

public class tk2dSpriteAnimator : MonoBehaviour
{
	public const int ClipFrames = 5;
	public const float DefaultFps = 10f;

	/// <summary>As a prefab's animator set to play on start: Start plays DefaultClipName unless a clip was already
	/// played (JewelSmoke waits for that clip to end).</summary>
	public bool playAutomatically = true;
	public string DefaultClipName = "Default";

	/// <summary>Raised when a clip that does not loop reaches its end.</summary>
	public Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> AnimationCompleted;

	tk2dSpriteAnimationClip m_oClip;
	float m_fFrame;
	float m_fClipFps = DefaultFps;
	bool m_bPlaying;
	bool m_bPaused;

	/// <summary>Host-facing: the clip played last (null before any).</summary>
	public tk2dSpriteAnimationClip CurrentClip { get { return m_oClip; } }
	/// <summary>Host-facing: true while a clip runs (not stopped, not paused, not finished).</summary>
	public bool Playing { get { return m_bPlaying && !m_bPaused; } }
	public bool Paused { get { return m_bPaused; } }
	/// <summary>Frames per second of the clip being played; a new Play sets it back to the clip's own rate.</summary>
	public float ClipFps { get { return m_fClipFps; } set { m_fClipFps = value; } }

	void Start()
	{
		if (playAutomatically && m_oClip == null) Play(DefaultClipName);
	}

	/// <summary>Plays the current clip again (or the default clip when none was played).</summary>
	public void Play()
	{
		Play(m_oClip != null ? m_oClip.name : DefaultClipName);
	}

	/// <summary>Plays the named clip from its first frame. The same clip still playing is left alone (hence the game's
	/// Stop-then-Play to restart a clip).</summary>
	public void Play(string name)
	{
		if (m_bPlaying && m_oClip != null && m_oClip.name == name) return;
		PlayFromFrame(name, 0);
	}

	public void PlayFromFrame(string name, int frame)
	{
		m_oClip = new tk2dSpriteAnimationClip(name);
		m_fClipFps = m_oClip.fps;
		m_fFrame = Math.Max(0, frame) % m_oClip.frameCount;
		m_bPlaying = true;
		m_bPaused = false;
	}

	public void Stop()
	{
		m_bPlaying = false;
		m_bPaused = false;
		m_fFrame = 0f;
	}

	public void Pause() { m_bPaused = true; }
	public void Resume() { m_bPaused = false; }

	void Update()
	{
		if (!m_bPlaying || m_bPaused || m_oClip == null) return;
		m_fFrame += Time.deltaTime * m_fClipFps;
		if (m_fFrame < m_oClip.frameCount) return;
		if (m_oClip.loop)
		{
			m_fFrame %= m_oClip.frameCount;
			return;
		}
		m_fFrame = m_oClip.frameCount - 1;
		m_bPlaying = false;
		Action<tk2dSpriteAnimator, tk2dSpriteAnimationClip> oCompleted = AnimationCompleted;
		if (oCompleted != null) oCompleted(this, m_oClip);
	}
}
