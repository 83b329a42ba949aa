/*
 * Moves the object tagged "Map" when a drag gesture arrives, and registers itself with DataCache
 * in Awake. EnableAction and DisableAction switch a flag that decides whether drags move the map.
 */
using UnityEngine;

public class MapSceneGestures : MonoBehaviour {

	GameObject m_oMap;
	float m_fMovementSpeed;
	bool m_bPinch;
	bool m_bCanDoAction;

	void Awake () {
		m_oMap = GameObject.FindWithTag ("Map");
		m_fMovementSpeed = 0.35f;
		m_bPinch = false;
		m_bCanDoAction = true;
		DataCache.setMapSceneGestures (this);
	}
	public void EnableAction(){
		m_bCanDoAction = true;
	}
	public void DisableAction(){
		m_bCanDoAction = false;
	}
	void OnDrag ( DragGesture gesture ) {
		if (!m_bCanDoAction) return;
		if(m_bPinch) return;
		Vector2 vMove = gesture.DeltaMove;
		// The drag delta is scaled by 0.35, and X is clamped to ±190. Example: from x 180, a delta
		// of 40 gives 194, which is stored as 190. Y is capped at -60 from above only.
		float fX = m_oMap.transform.position.x + vMove.x*m_fMovementSpeed;
		if( fX > 190 ) fX = 190;
		else if( fX < -190 ) fX = -190;
		float fY = m_oMap.transform.position.y + vMove.y*m_fMovementSpeed;

		if(fY>-60) fY = -60;
		m_oMap.transform.position = new Vector3(fX,fY,m_oMap.transform.position.z);

	}

	void OnPan( DragGesture gesture ) {
	}

	void OnPinch( PinchGesture gesture ) {
	}

}
