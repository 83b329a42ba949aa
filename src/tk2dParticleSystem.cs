using UnityEngine;

/// <summary>
/// Emitter of tk2dParticleData particles. It owns a pool of m_iMaxParticles particles; a launch
/// starts free ones at a position relative to this object (mode 0: a burst of
/// m_iParticlesPerLaunch, any other mode: one particle) and each frame moves the live ones. Nothing
/// is drawn: the particles only keep their state.
/// </summary>
public class tk2dParticleSystem : MonoBehaviour
{
	public int m_iMaxParticles = 40;
	public int m_iParticlesPerLaunch = 10;
	public float m_fLifeSpan = 0.5f;
	public float m_fLifeSpanVariance = 0.5f;

	public int m_iParticlesActive = 0;

	private tk2dParticleData[] m_oParticles;

	void Awake()
	{
		Build();
	}

	public void Launch(int _iMode)
	{
		LaunchWithPosition(Vector2.zero, _iMode);
	}

	public void LaunchWithPosition(Vector2 _vPosition, int _iMode)
	{
		EnsureBuilt();
		int iCount = (_iMode == 0) ? m_iParticlesPerLaunch : 1;
		for(int i = 0; i < m_oParticles.Length && iCount > 0; i++)
		{
			if(m_oParticles[i].m_bIsAlive)
				continue;
			m_oParticles[i].Initialize(_vPosition);
			iCount--;
		}
	}

	void Update()
	{
		EnsureBuilt();
		for(int i = 0; i < m_oParticles.Length; i++)
		{
			if(m_oParticles[i].m_bIsAlive)
				m_oParticles[i].UpdateMotion();
		}
	}

	private void Build()
	{
		m_iParticlesActive = 0;
		m_oParticles = new tk2dParticleData[m_iMaxParticles];
		for(int i = 0; i < m_oParticles.Length; i++)
		{
			m_oParticles[i] = new tk2dParticleData();
			m_oParticles[i].m_oSystem = this;
			m_oParticles[i].m_fLifeSpan = m_fLifeSpan;
			m_oParticles[i].m_fLifeSpanVariance = m_fLifeSpanVariance;
		}
	}

	/// <summary>
	/// A copy made by Instantiate may still hold the original's pool; it gets its own.
	/// </summary>
	private void EnsureBuilt()
	{
		if(m_oParticles == null || (m_oParticles.Length > 0 && m_oParticles[0].m_oSystem != this))
			Build();
	}
}
