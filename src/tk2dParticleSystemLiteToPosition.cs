using UnityEngine;

/// <summary>
/// Emitter of tk2dParticleDataLiteToPosition particles, which drift for their lifespan and then fly
/// to m_oPositionEnd (this object when none is set), where each fires a small burst from one of the
/// two callback emitters. It owns a pool of m_iMaxParticles; a launch starts free ones at a position
/// relative to this object (mode 0: a burst of m_iParticlesPerLaunch, any other mode: one particle)
/// and each frame moves the live ones. Nothing is drawn: the particles only keep their state.
/// </summary>
public class tk2dParticleSystemLiteToPosition : MonoBehaviour
{
	public int m_iMaxParticles = 30;
	public int m_iParticlesPerLaunch = 5;
	public float m_fLifeSpan = 0.3f;
	public float m_fLifeSpanVariance = 0.2f;
	public Transform m_oPositionEnd;
	public tk2dParticleSystemLite m_oParticleSystemLiteCallback01;
	public tk2dParticleSystemLite m_oParticleSystemLiteCallback02;

	/// <summary>
	/// The colour a particle takes when it arrives.
	/// </summary>
	public Color32 m_cColorTransparent = new Color32(255, 255, 255, 0);

	public int m_iParticlesActive = 0;

	private tk2dParticleDataLiteToPosition[] m_oParticles;

	void Awake()
	{
		Build();
	}

	public void LaunchWithPositionAndColor(Vector2 _vPosition, Color32 _cColor, Color32 _cSecondaryColor, int _iMode)
	{
		EnsureBuilt();
		int iCount = (_iMode == 0) ? m_iParticlesPerLaunch : 1;
		for(int i = 0; i < m_oParticles.Length && iCount > 0; i++)
		{
			tk2dParticleDataLiteToPosition oParticle = m_oParticles[i];
			if(oParticle.m_bIsAlive)
				continue;
			oParticle.m_oPositionEnd = (m_oPositionEnd != null) ? m_oPositionEnd : transform;
			oParticle.m_oParticleSystemLiteCallback01 = m_oParticleSystemLiteCallback01;
			oParticle.m_oParticleSystemLiteCallback02 = m_oParticleSystemLiteCallback02;
			oParticle.Initialize(_vPosition);
			oParticle.SetColorStart(_cColor, _cSecondaryColor);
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
		m_oParticles = new tk2dParticleDataLiteToPosition[m_iMaxParticles];
		for(int i = 0; i < m_oParticles.Length; i++)
		{
			m_oParticles[i] = new tk2dParticleDataLiteToPosition();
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
