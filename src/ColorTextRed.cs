using UnityEngine;

/// <summary>
/// Added to a stat label when the stat goes down: the label's text is red for a moment, then
/// gets its colour back and this component removes itself. Several may run on one label; each
/// keeps the label's colour from before the first one, and the ones still running keep the tint.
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

		ColorTextRed oRed = GetComponent<ColorTextRed>();
		ColorTextGreen oGreen = GetComponent<ColorTextGreen>();
		if(oRed != null && oRed != this)
			m_cOriginalColor = oRed.m_cOriginalColor;
		else if(oGreen != null)
			m_cOriginalColor = oGreen.m_cOriginalColor;
		else
			m_cOriginalColor = m_oText.color;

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

	private void Tint()
	{
		m_oText.color = new Color(1.0f, 0.0f, 0.0f, m_oText.color.a);
	}
}
