using UnityEngine;

/// <summary>
/// Shakes the camera it sits on: StartShake(magnitude, duration) moves it around its position by up
/// to magnitude, fading out over duration seconds, then puts it back where it was.
/// </summary>
public class QuakeCamera : MonoBehaviour
{
	private bool m_bShaking = false;
	private Vector3 m_v3OriginalPosition;
	private float m_fMagnitude;
	private float m_fDuration;
	private float m_fTimeLeft;

	/// <summary>
	/// A shake started during another replaces it; the position to go back to stays the first one.
	/// </summary>
	public void StartShake(float _fMagnitude, float _fDuration)
	{
		if(!m_bShaking)
		{
			m_v3OriginalPosition = transform.localPosition;
		}
		m_bShaking = true;
		m_fMagnitude = _fMagnitude;
		m_fDuration = _fDuration;
		m_fTimeLeft = _fDuration;
	}

	void Update()
	{
		if(!m_bShaking)
			return;

		m_fTimeLeft -= Time.deltaTime;
		if(m_fTimeLeft <= 0.0f)
		{
			StopShake();
			return;
		}

		float fStrength = m_fMagnitude * (m_fTimeLeft / m_fDuration);
		transform.localPosition = new Vector3(m_v3OriginalPosition.x + Random.Range(-fStrength, fStrength),
		                                      m_v3OriginalPosition.y + Random.Range(-fStrength, fStrength),
		                                      m_v3OriginalPosition.z);
	}

	void OnDisable()
	{
		StopShake();
	}

	private void StopShake()
	{
		if(!m_bShaking)
			return;
		m_bShaking = false;
		transform.localPosition = m_v3OriginalPosition;
	}
}
