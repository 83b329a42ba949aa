// Stand-in for the GoKit tween library's GoTweenConfig and tween properties. The target of a tween may be a Transform,
// a GameObject or a component (position, local position and scale act on its transform), or any object with a Color
// property or field of the given name (colorProp; tk2d sprites and text meshes have `color`). A target with no such
// colour member is left alone and the tween still runs its time and its onComplete. Each property belongs to one tween.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class GoTweenConfig
{
	internal readonly List<AbstractTweenProperty> m_oProperties = new List<AbstractTweenProperty>();
	internal GoEaseType m_eEaseType = Go.defaultEaseType;

	public GoTweenConfig addTweenProperty(AbstractTweenProperty tweenProp)
	{
		m_oProperties.Add(tweenProp);
		return this;
	}

	public GoTweenConfig setEaseType(GoEaseType easeType)
	{
		m_eEaseType = easeType;
		return this;
	}

	public GoTweenConfig position(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new PositionTweenProperty(endValue, isRelative));
	}

	public GoTweenConfig localPosition(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new LocalPositionTweenProperty(endValue, isRelative));
	}

	public GoTweenConfig scale(Vector3 endValue, bool isRelative = false)
	{
		return addTweenProperty(new ScaleTweenProperty(endValue, isRelative));
	}

	public GoTweenConfig colorProp(string propertyName, Color endValue, bool isRelative = false)
	{
		return addTweenProperty(new ColorTweenProperty(propertyName, endValue, isRelative));
	}
}

/// <summary>One animated value of a tween: Prepare reads the start value, Apply sets the value at eased progress t
/// (exactly the end value at t = 1). A relative end value is added to the start value.</summary>
public abstract class AbstractTweenProperty
{
	protected readonly bool m_bIsRelative;

	protected AbstractTweenProperty(bool isRelative) { m_bIsRelative = isRelative; }

	internal abstract void Prepare(object target);
	internal abstract void Apply(object target, float t);

	protected static Transform TransformOf(object target)
	{
		if (target is Transform oTransform) return oTransform;
		if (target is GameObject oObject) return oObject.transform;
		if (target is Component oComponent) return oComponent.transform;
		return null;
	}

	protected static Vector3 Lerp(Vector3 a, Vector3 b, float t)
	{
		if (t >= 1f) return b;
		return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
	}
}

/// <summary>Base of the Vector3 properties of a transform.</summary>
public abstract class Vector3TweenProperty : AbstractTweenProperty
{
	readonly Vector3 m_vEndValue;
	Vector3 m_vStart, m_vEnd;

	protected Vector3TweenProperty(Vector3 endValue, bool isRelative) : base(isRelative) { m_vEndValue = endValue; }

	protected abstract Vector3 Get(Transform oTransform);
	protected abstract void Set(Transform oTransform, Vector3 vValue);

	internal override void Prepare(object target)
	{
		Transform oTransform = TransformOf(target);
		if (oTransform == null) return;
		m_vStart = Get(oTransform);
		m_vEnd = m_bIsRelative
			? new Vector3(m_vStart.x + m_vEndValue.x, m_vStart.y + m_vEndValue.y, m_vStart.z + m_vEndValue.z)
			: m_vEndValue;
	}

	internal override void Apply(object target, float t)
	{
		Transform oTransform = TransformOf(target);
		if (oTransform != null) Set(oTransform, Lerp(m_vStart, m_vEnd, t));
	}
}

/// <summary>World position (useRigidbody is ignored: there is no physics body to move).</summary>
public class PositionTweenProperty : Vector3TweenProperty
{
	public PositionTweenProperty(Vector3 endValue, bool isRelative = false, bool useRigidbody = false) : base(endValue, isRelative) { }
	protected override Vector3 Get(Transform oTransform) { return oTransform.position; }
	protected override void Set(Transform oTransform, Vector3 vValue) { oTransform.position = vValue; }
}

public class LocalPositionTweenProperty : Vector3TweenProperty
{
	public LocalPositionTweenProperty(Vector3 endValue, bool isRelative = false) : base(endValue, isRelative) { }
	protected override Vector3 Get(Transform oTransform) { return oTransform.localPosition; }
	protected override void Set(Transform oTransform, Vector3 vValue) { oTransform.localPosition = vValue; }
}

/// <summary>The transform's local scale.</summary>
public class ScaleTweenProperty : Vector3TweenProperty
{
	public ScaleTweenProperty(Vector3 endValue, bool isRelative = false) : base(endValue, isRelative) { }
	protected override Vector3 Get(Transform oTransform) { return oTransform.localScale; }
	protected override void Set(Transform oTransform, Vector3 vValue) { oTransform.localScale = vValue; }
}

/// <summary>A Color property or field of the target, found by name.</summary>
public class ColorTweenProperty : AbstractTweenProperty
{
	const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
	readonly string m_sName;
	readonly Color m_oEndValue;
	Color m_oStart, m_oEnd;
	PropertyInfo m_oProperty;
	FieldInfo m_oField;

	public ColorTweenProperty(string propertyName, Color endValue, bool isRelative = false) : base(isRelative)
	{
		m_sName = propertyName;
		m_oEndValue = endValue;
	}

	internal override void Prepare(object target)
	{
		m_oProperty = target.GetType().GetProperty(m_sName, Flags);
		if (m_oProperty != null && (m_oProperty.PropertyType != typeof(Color) || !m_oProperty.CanRead || !m_oProperty.CanWrite))
			m_oProperty = null;
		m_oField = m_oProperty == null ? target.GetType().GetField(m_sName, Flags) : null;
		if (m_oField != null && m_oField.FieldType != typeof(Color)) m_oField = null;
		if (m_oProperty == null && m_oField == null) return;
		m_oStart = (Color)(m_oProperty != null ? m_oProperty.GetValue(target) : m_oField.GetValue(target));
		Color e = m_oEndValue;
		m_oEnd = m_bIsRelative ? new Color(m_oStart.r + e.r, m_oStart.g + e.g, m_oStart.b + e.b, m_oStart.a + e.a) : e;
	}

	internal override void Apply(object target, float t)
	{
		if (m_oProperty == null && m_oField == null) return;
		Color a = m_oStart, b = m_oEnd;
		Color c = t >= 1f ? b : new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
		if (m_oProperty != null) m_oProperty.SetValue(target, c);
		else m_oField.SetValue(target, c);
	}
}
