// Stand-in for the 2D Toolkit (tk2d) plug-in's UI items: buttons, the toggle button, the text input and the scrollable
// area. No touch reaches them through the screen; the host's device taps a button with tk2dUIItem.Click().
using System;
using UnityEngine;

/// <summary>Base of the UI controls (ToogleImageButton derives from it).</summary>
public class tk2dUIBaseItemControl : MonoBehaviour { }

/// <summary>A button. A tap (Click) raises OnClick and OnClickUIItem and, when both are set, sends
/// SendMessageOnClickMethodName to sendMessageTarget with this item as the argument (a target method without a
/// parameter is called without it).</summary>
public class tk2dUIItem : MonoBehaviour
{
	/// <summary>Host-facing: the object that receives the click message.</summary>
	public GameObject sendMessageTarget;
	/// <summary>Host-facing: the method sent to sendMessageTarget on a click.</summary>
	public string SendMessageOnClickMethodName = "";

	public event Action OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	/// <summary>Host-facing: one tap on the button. A disabled item or one on an inactive object takes no touch, as on
	/// the device: then nothing happens and false is returned.</summary>
	public bool Click()
	{
		if (!enabled || !gameObject.activeInHierarchy) return false;
		OnClicked();
		if (OnClick != null) OnClick();
		if (OnClickUIItem != null) OnClickUIItem(this);
		if (sendMessageTarget != null && !string.IsNullOrEmpty(SendMessageOnClickMethodName))
			sendMessageTarget.SendMessage(SendMessageOnClickMethodName, this);
		return true;
	}

	protected virtual void OnClicked() { }
}

/// <summary>A two-state button (the Play Games button on the map). m_sNormalImage / m_sPressImage are the sprite names
/// that the game gives it: the pressed image shows during the tap, the normal one after it.</summary>
public class tk2dUIToggleItem : tk2dUIItem
{
	public string m_sNormalImage = "";
	public string m_sPressImage = "";
	public bool isOn;

	protected override void OnClicked()
	{
		isOn = !isOn;
		tk2dBaseSprite oSprite = GetComponent<tk2dBaseSprite>();
		if (oSprite == null) return;
		if (!string.IsNullOrEmpty(m_sPressImage)) oSprite.SetSprite(m_sPressImage);
		if (!string.IsNullOrEmpty(m_sNormalImage)) oSprite.SetSprite(m_sNormalImage);
	}
}

/// <summary>A text field. Text is what the player typed (the host's device sets it).</summary>
public class tk2dUITextInput : MonoBehaviour
{
	[SerializeField] string m_sText = "";

	public string Text { get { return m_sText; } set { m_sText = value ?? ""; } }
}

/// <summary>A scrolling area. ContentLength is the length that can be scrolled; MeasureContentLength measures it along
/// x (the friends' list scrolls sideways) as the span of the world x positions of everything under the area.</summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
	[SerializeField] float m_fContentLength;

	public float ContentLength { get { return m_fContentLength; } set { m_fContentLength = value; } }

	public float MeasureContentLength()
	{
		float fMin = float.MaxValue, fMax = float.MinValue;
		Measure(transform, ref fMin, ref fMax);
		return fMax >= fMin ? fMax - fMin : 0f;
	}

	static void Measure(Transform oParent, ref float fMin, ref float fMax)
	{
		foreach (Transform oChild in oParent)
		{
			float fX = oChild.position.x;
			if (fX < fMin) fMin = fX;
			if (fX > fMax) fMax = fX;
			Measure(oChild, ref fMin, ref fMax);
		}
	}
}
