// Stand-in for the FingerGestures plug-in: the drag and pinch gestures, the Toolbox's TBPan, and a drag and a tap
// recogniser that read the engine's Input (the host's device) each frame and send the gesture messages the game
// listens for: "OnDrag" (MapSceneGestures.OnDrag) and "OnTap" (MapSceneController.OnTap).
//
// Panning rule (from the callers' comments: the map must not pan while a panel, a scroll or a tween has switched
// TBPan off): DragRecognizer sends OnDrag only while the TBPan on its own object, or else on the object tagged "Map",
// is enabled and updating. With no TBPan at all it always sends. Taps are not gated.
using UnityEngine;

public class DragGesture
{
	/// <summary>Screen movement since the previous OnDrag of this drag.</summary>
	public Vector2 DeltaMove { get; set; }
	public Vector2 Position { get; set; }
	public Vector2 StartPosition { get; set; }
}

public class PinchGesture { }

/// <summary>The Toolbox's pan switch on the map: EnableUpdate/DisableUpdate (and `enabled`) say whether drags pan.</summary>
public class TBPan : MonoBehaviour
{
	[SerializeField] bool m_bUpdating = true;

	public bool IsUpdating { get { return m_bUpdating; } }
	public void EnableUpdate() { m_bUpdating = true; }
	public void DisableUpdate() { m_bUpdating = false; }
}

/// <summary>Sends "OnDrag" with a DragGesture to its own object (and to Target, if set) on each frame in which the
/// touch has moved, once it has moved more than MoveTolerance pixels from where it went down.</summary>
public class DragRecognizer : MonoBehaviour
{
	public GameObject Target;
	public float MoveTolerance = 5f;

	bool m_bDown;
	bool m_bDragging;
	Vector2 m_vStart;
	Vector2 m_vLast;

	void Update()
	{
		Vector2 vPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (Input.GetMouseButtonDown(0))
		{
			m_bDown = true;
			m_bDragging = false;
			m_vStart = m_vLast = vPos;
			return;
		}
		if (!m_bDown) return;
		bool bHeld = Input.GetMouseButton(0) || Input.GetMouseButtonUp(0);
		if (!bHeld)
		{
			m_bDown = false;
			return;
		}
		if (!m_bDragging && (vPos - m_vStart).magnitude > MoveTolerance) m_bDragging = true;
		if (m_bDragging && vPos != m_vLast)
		{
			Vector2 vDelta = vPos - m_vLast;
			m_vLast = vPos;
			if (PanAllowed())
			{
				DragGesture oGesture = new DragGesture { DeltaMove = vDelta, Position = vPos, StartPosition = m_vStart };
				gameObject.SendMessage("OnDrag", oGesture, SendMessageOptions.DontRequireReceiver);
				if (Target != null && Target != gameObject) Target.SendMessage("OnDrag", oGesture, SendMessageOptions.DontRequireReceiver);
			}
		}
		if (Input.GetMouseButtonUp(0)) m_bDown = false;
	}

	bool PanAllowed()
	{
		TBPan oPan = GetComponent<TBPan>();
		if (oPan == null)
		{
			GameObject oMap = GameObject.FindWithTag("Map");
			if (oMap != null) oPan = oMap.GetComponent<TBPan>();
		}
		return oPan == null || (oPan.enabled && oPan.IsUpdating);
	}
}

/// <summary>Sends "OnTap" (no argument) to Target, or to its own object when Target is not set, when a touch goes
/// down and up without moving more than MoveTolerance pixels.</summary>
public class TapRecognizer : MonoBehaviour
{
	public GameObject Target;
	public float MoveTolerance = 5f;

	bool m_bDown;
	bool m_bMoved;
	Vector2 m_vStart;

	void Update()
	{
		Vector2 vPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		if (Input.GetMouseButtonDown(0))
		{
			m_bDown = true;
			m_bMoved = false;
			m_vStart = vPos;
			return;
		}
		if (!m_bDown) return;
		if ((vPos - m_vStart).magnitude > MoveTolerance) m_bMoved = true;
		if (Input.GetMouseButtonUp(0) || !Input.GetMouseButton(0))
		{
			m_bDown = false;
			if (!m_bMoved) (Target != null ? Target : gameObject).SendMessage("OnTap", SendMessageOptions.DontRequireReceiver);
		}
	}
}
