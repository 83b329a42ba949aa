// Stand-in for the GoKit tween library's tweens: AbstractGoTween, GoTween (one target, a duration, the properties of a
// GoTweenConfig) and GoTweenChain (tweens and delays one after another).
using System;
using System.Collections.Generic;

public abstract class AbstractGoTween
{
	internal bool m_bPaused;
	internal bool m_bInChain;
	bool m_bComplete;

	/// <summary>Kept for the callers; a finished tween always leaves Go's list (nothing here restarts one).</summary>
	public bool autoRemoveOnComplete { get; set; } = true;
	public bool isComplete { get { return m_bComplete; } }

	/// <summary>Starts or resumes the tween (a chain is started this way). A finished tween stays finished.</summary>
	public void play()
	{
		m_bPaused = false;
		if (!m_bInChain) Go.addTween(this);
	}

	public void pause()
	{
		m_bPaused = true;
	}

	/// <summary>Runs dt seconds; true when the tween is over (finished or stopped). dt is left with the unused time.</summary>
	internal bool Advance(ref float dt)
	{
		if (m_bComplete) return true;
		if (!Step(ref dt)) return false;
		m_bComplete = true;
		return true;
	}

	/// <summary>True once the tween is over; false with dt used up while it runs.</summary>
	protected abstract bool Step(ref float dt);
}

public class GoTween : AbstractGoTween
{
	readonly object m_oTarget;
	readonly float m_fDuration;
	readonly GoTweenConfig m_oConfig;
	readonly Action<AbstractGoTween> m_oOnComplete;
	float m_fElapsed;
	bool m_bStarted;
	bool m_bStopped;

	public GoTween(object target, float duration, GoTweenConfig config, Action<AbstractGoTween> onComplete = null)
	{
		m_oTarget = target;
		m_fDuration = duration;
		m_oConfig = config ?? new GoTweenConfig();
		m_oOnComplete = onComplete;
	}

	/// <summary>Stopped because its target was destroyed (no end values, no onComplete).</summary>
	internal bool Stopped { get { return m_bStopped; } }

	bool TargetGone()
	{
		UnityEngine.Object oTarget = m_oTarget as UnityEngine.Object;
		return m_oTarget == null || (!ReferenceEquals(oTarget, null) && oTarget == null);
	}

	protected override bool Step(ref float dt)
	{
		if (TargetGone())
		{
			m_bStopped = true;
			return true;
		}
		if (!m_bStarted)
		{
			// Start values are read when the tween starts running.
			m_bStarted = true;
			foreach (AbstractTweenProperty oProp in m_oConfig.m_oProperties) oProp.Prepare(m_oTarget);
		}
		m_fElapsed += dt;
		if (m_fElapsed < m_fDuration)
		{
			dt = 0f;
			float t = Go.Ease(m_oConfig.m_eEaseType, m_fElapsed / m_fDuration);
			foreach (AbstractTweenProperty oProp in m_oConfig.m_oProperties) oProp.Apply(m_oTarget, t);
			return false;
		}
		dt = m_fElapsed - m_fDuration;
		foreach (AbstractTweenProperty oProp in m_oConfig.m_oProperties) oProp.Apply(m_oTarget, 1f);
		if (m_oOnComplete != null) m_oOnComplete(this);
		return true;
	}
}

public class GoTweenChain : AbstractGoTween
{
	readonly List<AbstractGoTween> m_oItems = new List<AbstractGoTween>();
	int m_iCurrent;

	public GoTweenChain append(AbstractGoTween tween)
	{
		tween.m_bInChain = true;
		Go.removeTween(tween);
		m_oItems.Add(tween);
		return this;
	}

	public GoTweenChain appendDelay(float delay)
	{
		return append(new GoDelay(delay));
	}

	protected override bool Step(ref float dt)
	{
		while (m_iCurrent < m_oItems.Count)
		{
			AbstractGoTween oItem = m_oItems[m_iCurrent];
			if (!oItem.Advance(ref dt)) return false;
			// A tween stopped by its target's destruction stops the chain with it.
			GoTween oTween = oItem as GoTween;
			if (oTween != null && oTween.Stopped) return true;
			m_iCurrent++;
		}
		return true;
	}

	/// <summary>A pause of a given length inside a chain.</summary>
	sealed class GoDelay : AbstractGoTween
	{
		float m_fLeft;

		public GoDelay(float delay) { m_fLeft = delay; }

		protected override bool Step(ref float dt)
		{
			m_fLeft -= dt;
			if (m_fLeft > 0f)
			{
				dt = 0f;
				return false;
			}
			dt = -m_fLeft;
			return true;
		}
	}
}
