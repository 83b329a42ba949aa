// Stand-in for the 2D Toolkit (tk2d) plug-in's sprites, text mesh and camera: nothing is drawn; each keeps the state
// that the game sets (sprite name, colour, scale, text) so that tweens, tests and the host's `show` can read it.
using UnityEngine;

/// <summary>A drawn sprite: only its state. <c>CurrentSpriteName</c> is the last name given to SetSprite (null for a
/// placeholder that was never set).</summary>
public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] Color m_oColor = new Color(1f, 1f, 1f, 1f);
	[SerializeField] Vector3 m_vScale = new Vector3(1f, 1f, 1f);
	[SerializeField] string m_sSpriteName;

	/// <summary>Tint and alpha (GoKit's colorProp("color", …) tweens it by reflection).</summary>
	public Color color { get { return m_oColor; } set { m_oColor = value; } }
	/// <summary>The sprite's own scale (not the transform's).</summary>
	public Vector3 scale { get { return m_vScale; } set { m_vScale = value; } }
	/// <summary>Host-facing: the name of the sprite shown (for `show` and tests).</summary>
	public string CurrentSpriteName { get { return m_sSpriteName; } }

	/// <summary>Shows the named sprite of the collection. Any name is accepted: the art is not here.</summary>
	public void SetSprite(string spriteName)
	{
		m_sSpriteName = spriteName;
	}
}

public class tk2dSprite : tk2dBaseSprite { }

public class tk2dSlicedSprite : tk2dBaseSprite { }

/// <summary>A text label: only its state.</summary>
public class tk2dTextMesh : MonoBehaviour
{
	[SerializeField] string m_sText = "";
	[SerializeField] Color m_oColor = new Color(1f, 1f, 1f, 1f);
	[SerializeField] Vector3 m_vScale = new Vector3(1f, 1f, 1f);

	public string text { get { return m_sText; } set { m_sText = value ?? ""; } }
	public Color color { get { return m_oColor; } set { m_oColor = value; } }
	public Vector3 scale { get { return m_vScale; } set { m_vScale = value; } }
}

/// <summary>The 2D camera. <c>Instance</c> is the last tk2dCamera woken or enabled, while it lives; its Camera is the
/// Camera component on the same object (Component.camera).</summary>
public class tk2dCamera : MonoBehaviour
{
	static tk2dCamera s_oInstance;

	public static tk2dCamera Instance
	{
		// Unity's == null is true for a destroyed object: a destroyed camera is not handed out.
		get { return s_oInstance != null ? s_oInstance : null; }
	}

	void Awake() { s_oInstance = this; }
	void OnEnable() { s_oInstance = this; }
	void OnDestroy() { if (ReferenceEquals(s_oInstance, this)) s_oInstance = null; }
}
