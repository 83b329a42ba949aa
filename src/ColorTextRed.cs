using UnityEngine;

/// <summary>
/// Added to a stat label when the stat goes down: the label's text is red for a moment, then
/// gets its colour back and this component removes itself. Several may run on one label (and
/// ColorTextGreen, its green twin); each keeps the label's colour from before the first one, and
/// the ones still running keep the tint.
/// </summary>
public class ColorTextRed : MonoBehaviour
{
	private const float DURATION = 0.5f;

	public Color m_cOriginalColor;

	private tk2dTextMesh m_oText;
	private float m_fTimeLeft = DURATION;

	void Awake()
	{
		m_oText = GetComponent<tk2dTextMesh>();
		if(m_oText == null)
		{
			Destroy(this);
			return;
		}

		// The first tint on the label, red or green, knows its colour from before.
		ColorTextRed oFirst = GetComponent<ColorTextRed>();
		m_cOriginalColor = oFirst != null && oFirst != this ? oFirst.m_cOriginalColor : m_oText.color;

		Tint();
	}

	void Update()
	{
		if(m_oText == null)
			return;

		m_fTimeLeft -= Time.deltaTime;
		if(m_fTimeLeft > 0.0f)
		{
			Tint();
			return;
		}

		// The alpha is left to any fade running on the label.
		m_oText.color = new Color(m_cOriginalColor.r, m_cOriginalColor.g, m_cOriginalColor.b, m_oText.color.a);
		m_oText = null;
		Destroy(this);
	}

	protected virtual Color TintColor
	{
		get { return new Color(1.0f, 0.0f, 0.0f); }
	}

	private void Tint()
	{
		Color cTint = TintColor;
		m_oText.color = new Color(cTint.r, cTint.g, cTint.b, m_oText.color.a);
	}
}
