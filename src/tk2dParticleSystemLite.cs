using UnityEngine;

/// <summary>
/// Emitter of tk2dParticleDataLite particles. It owns a pool of m_iMaxParticles particles; a launch
/// starts free ones at a position relative to this object (mode 0: a burst of
/// m_iParticlesPerLaunch, any other mode: one particle) and each frame moves the live ones. Nothing
/// is drawn: the particles only keep their state. When the last particle of its launches dies the
/// object switches itself off (m_bDeactivateWhenDone), so pooled emitters such as the map's tap
/// particles are free again; a launch switches it back on.
/// </summary>
public class tk2dParticleSystemLite : MonoBehaviour
{
	public int m_iMaxParticles = 40;
	public int m_iParticlesPerLaunch = 10;
	public float m_fLifeSpan = 0.5f;
	public float m_fLifeSpanVariance = 0.5f;
	public bool m_bDeactivateWhenDone = true;

	public int m_iParticlesActive = 0;

	private tk2dParticleDataLite[] m_oParticles;
	private bool m_bLaunched = false;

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
		int iCount = (_iMode == 0) ? m_iParticlesPerLaunch : 1;
		for(int i = 0; i < iCount; i++)
		{
			tk2dParticleDataLite oParticle = GetFreeParticle();
			if(oParticle == null)
				break;
			oParticle.Initialize(_vPosition);
		}
	}

	public void LaunchWithPositionAndColor(Vector2 _vPosition, Color32 _cColorStart, Color32 _cColorStartVariance, Color32 _cColorEnd, Color32 _cColorEndVariance, int _iMode)
	{
		int iCount = (_iMode == 0) ? m_iParticlesPerLaunch : 1;
		for(int i = 0; i < iCount; i++)
		{
			tk2dParticleDataLite oParticle = GetFreeParticle();
			if(oParticle == null)
				break;
			oParticle.Initialize(_vPosition);
			oParticle.SetColorStart(_cColorStart, _cColorStartVariance);
			oParticle.SetColorEnd(_cColorEnd, _cColorEndVariance);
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

		if(m_bLaunched && m_iParticlesActive <= 0)
		{
			m_bLaunched = false;
			if(m_bDeactivateWhenDone)
				gameObject.SetActive(false);
		}
	}

	private void Build()
	{
		m_iParticlesActive = 0;
		m_oParticles = new tk2dParticleDataLite[m_iMaxParticles];
		for(int i = 0; i < m_oParticles.Length; i++)
		{
			m_oParticles[i] = new tk2dParticleDataLite();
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

	private tk2dParticleDataLite GetFreeParticle()
	{
		EnsureBuilt();
		if(!gameObject.activeSelf)
			gameObject.SetActive(true);
		m_bLaunched = true;
		for(int i = 0; i < m_oParticles.Length; i++)
		{
			if(!m_oParticles[i].m_bIsAlive)
				return m_oParticles[i];
		}
		return null;
	}
}
