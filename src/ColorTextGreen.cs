using UnityEngine;

/// <summary>
/// Added to a stat label when the stat goes up: the label's text is green for a moment, then gets
/// its colour back and this component removes itself, as ColorTextRed does in red.
/// </summary>
public class ColorTextGreen : ColorTextRed
{
	protected override Color TintColor
	{
		get { return new Color(0.0f, 1.0f, 0.0f); }
	}
}
