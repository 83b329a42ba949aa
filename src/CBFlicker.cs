using UnityEngine;

/// <summary>
/// Blinks its object: Play() turns the renderer off and on every m_fInterval seconds until Stop.
/// Stop(true) leaves it visible; Stop(false) leaves it as it was at that moment.
/// </summary>
public class CBFlicker : MonoBehaviour
{
	public float m_fInterval = 0.25f;

	private bool m_bPlaying = false;
	private float m_fTimer = 0.0f;

	public void Play()
	{
		m_bPlaying = true;
		m_fTimer = 0.0f;
	}

	public void Stop(bool _bLeaveVisible)
	{
		m_bPlaying = false;
		if(_bLeaveVisible && gameObject.renderer != null)
		{
			gameObject.renderer.enabled = true;
		}
	}

	void Update()
	{
		if(!m_bPlaying)
			return;

		m_fTimer += Time.deltaTime;
		if(m_fTimer >= m_fInterval)
		{
			m_fTimer -= m_fInterval;
			if(gameObject.renderer != null)
			{
				gameObject.renderer.enabled = !gameObject.renderer.enabled;
			}
		}
	}
}
