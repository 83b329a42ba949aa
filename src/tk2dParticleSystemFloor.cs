using UnityEngine;

/// <summary>
/// Emitter of tk2dParticleDataFloor particles, which fall and bounce on a floor (the stars lost
/// from the score bar, damage sparks, fetch-quest items). It owns a pool of m_iMaxParticles; a
/// launch starts free ones at a position relative to this object (mode 0: a burst of
/// m_iParticlesPerLaunch, any other mode: one particle) and each frame moves the live ones. Nothing
/// is drawn: the particles only keep their state, and the sprite they show is only kept by name.
/// </summary>
public class tk2dParticleSystemFloor : MonoBehaviour
{
	public int m_iMaxParticles = 30;
	public int m_iParticlesPerLaunch = 6;
	public bool m_bCanDie = true;
	public string m_sSpriteName = string.Empty;

	public int m_iParticlesActive = 0;

	private tk2dParticleDataFloor[] m_oParticles;

	void Awake()
	{
		Build();
	}

	public void SetSprite(string _sSpriteName)
	{
		m_sSpriteName = _sSpriteName;
	}

	/// <summary>
	/// Makes a new pool with the current settings; the particles of the old one are dropped.
	/// </summary>
	public void Build()
	{
		m_iParticlesActive = 0;
		m_oParticles = new tk2dParticleDataFloor[m_iMaxParticles];
		for(int i = 0; i < m_oParticles.Length; i++)
		{
			m_oParticles[i] = new tk2dParticleDataFloor();
			m_oParticles[i].m_oSystem = this;
			m_oParticles[i].m_bCanDie = m_bCanDie;
		}
	}

	/// <summary>
	/// Takes every particle out of play.
	/// </summary>
	public void ReloadParticles()
	{
		EnsureBuilt();
		for(int i = 0; i < m_oParticles.Length; i++)
		{
			m_oParticles[i].m_bIsAlive = false;
		}
		m_iParticlesActive = 0;
	}

	public void Launch(int _iMode)
	{
		int iCount = (_iMode == 0) ? m_iParticlesPerLaunch : 1;
		for(int i = 0; i < iCount; i++)
		{
			tk2dParticleDataFloor oParticle = GetFreeParticle();
			if(oParticle == null)
				break;
			oParticle.Initialize(Vector2.zero);
		}
	}

	public void LaunchWithPositionAndColor(Vector2 _vPosition, Color32 _cColor, Color32 _cSecondaryColor, int _iMode)
	{
		int iCount = (_iMode == 0) ? m_iParticlesPerLaunch : 1;
		for(int i = 0; i < iCount; i++)
		{
			tk2dParticleDataFloor oParticle = GetFreeParticle();
			if(oParticle == null)
				break;
			oParticle.Initialize(_vPosition);
			oParticle.SetColorStart(_cColor, _cSecondaryColor);
		}
	}

	/// <summary>
	/// One particle at each position.
	/// </summary>
	public void LaunchWithPositionArray(Vector2[] _vPositions)
	{
		for(int i = 0; i < _vPositions.Length; i++)
		{
			tk2dParticleDataFloor oParticle = GetFreeParticle();
			if(oParticle == null)
				break;
			oParticle.Initialize(_vPositions[i]);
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

	/// <summary>
	/// A copy made by Instantiate may still hold the original's pool; it gets its own.
	/// </summary>
	private void EnsureBuilt()
	{
		if(m_oParticles == null || (m_oParticles.Length > 0 && m_oParticles[0].m_oSystem != this))
			Build();
	}

	private tk2dParticleDataFloor GetFreeParticle()
	{
		EnsureBuilt();
		for(int i = 0; i < m_oParticles.Length; i++)
		{
			if(!m_oParticles[i].m_bIsAlive)
				return m_oParticles[i];
		}
		return null;
	}
}
