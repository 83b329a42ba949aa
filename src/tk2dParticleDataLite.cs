/*
 * Holds one particle's emission settings and runtime state, and moves it forward each frame.
 * Initialize draws this particle's lifespan, size, colour, position, velocity and acceleration
 * from base values and their variances, marks it alive and increments the owning system's active
 * count. UpdateMotion then ages the particle by Time.deltaTime, blends size and colour by progress
 * and integrates motion through ComputeVelocity; once the lifespan is passed it marks the particle
 * dead and decrements the count. m_oSystem must be set before either call, and UpdateMotion
 * belongs only to live particles, since every call past the lifespan decrements the count again.
 */
using UnityEngine;

public class tk2dParticleDataLite
{
    /***** 	Public Members	 *****/
    public float m_fStartSize 				= 1.0f;
    /// <summary>
    /// Variances extend the range upward: Random.Range picks from [size, size + variance], so the
    /// defaults of 1 and 1 give a start size between 1 and 2.
    /// </summary>
    public float m_fStartSizeVariance 		= 1.0f;
    public float m_fFinishSize 				= 1.0f;
    public float m_fFinishSizeVariance 		= 1.0f;

    public Vector2 m_vVelocityStart 			= new Vector2(0,0);
    public Vector2 m_vVelocityStartVariance 	= new Vector2(0,0);
    public Vector2 m_vAccelerationStart 		= new Vector2(0,0);
    public Vector2 m_vAccelerationStartVariance = new Vector2(0,0);
    public Vector2 m_vPositionStart 			= new Vector2(0,0);
    public Vector2 m_vPositionStartVariance 	= new Vector2(0,0);

    public Color32 m_cColorStart 				= new Color32(255, 255, 255, 255);
    public Color32 m_cColorEnd 					= new Color32(255, 255, 255, 255);
    /// <summary>
    /// Colour variances are the far endpoint of a lerp, not an offset: the start colour is a random
    /// blend between m_cColorStart and this value, so the all-white defaults always give white.
    /// </summary>
    public Color32 m_cColorStartVariance 		= new Color32(255, 255, 255, 255);
    public Color32 m_cColorEndVariance 			= new Color32(255, 255, 255, 255);

    public bool m_bIsAlive;

    public float m_fLifeSpan;
    public float m_fLifeSpanVariance;

    public bool m_bEmitInCircle;

    //Particle System Reference
    public tk2dParticleSystemLite m_oSystem;  

    /***** 	Private Members  *****/
    private Vector2 m_vDrag;
    /// <summary>
    /// Per-axis speed limit used by ComputeVelocity; only the exact value 10000 turns the clamp
    /// off.
    /// </summary>
    private Vector2 m_vMaxVelocity;
    private Color32 m_cColor;
    private float m_fMaxThrust;
    public Vector2 m_vPosition;
    public Vector2 m_vVelocity;
    public Vector2 m_vAcceleration;

    // Runtime state, considered private (for the moment)
    private float m_fParticleLifeSpan;
    /// <summary>
    /// Cached so UpdateMotion can get progress with a multiply instead of a divide.
    /// </summary>
    private float m_fInverseParticleLifeSpan;
    private float m_fCurrentLifeSpan;

    private float m_fParticleSizeStart;
    private float m_fParticleSizeFinish;
    public float m_fCurrentSize;

    private Color32 m_cParticleColorStart;
    private Color32 m_cParticleColorEnd;
    public Color32 m_cCurrentColor;

    //Constructor: used to initialize any values
    public tk2dParticleDataLite()
    {
        m_bIsAlive			= false;
        m_vDrag 			= new Vector2(0.0f, 0.0f);
        m_vMaxVelocity 		= new Vector2(1000.0f, 1000.0f);
    }

    //Initializer: used to set up the particle
    public void Initialize(Vector2 _vPosition)
    {
        m_bIsAlive = true;
        m_oSystem.m_iParticlesActive++;

        // A zero lifespan and zero variance make the inverse infinite, but the first UpdateMotion
        // with a positive deltaTime then exceeds the lifespan and kills the particle before
        // progress is used.
        m_fParticleLifeSpan			= Mathf.Lerp(m_fLifeSpan, m_fLifeSpan + m_fLifeSpanVariance, DataCache.getRandomClass().GetRandomFloat0_1());
        m_fInverseParticleLifeSpan 	= 1.0f / m_fParticleLifeSpan;
        m_fCurrentLifeSpan 			= 0;

        m_fParticleSizeStart 		= Random.Range(m_fStartSize,  m_fStartSize + m_fStartSizeVariance);
        m_fParticleSizeFinish 		= Random.Range(m_fFinishSize, m_fFinishSize + m_fFinishSizeVariance);
        m_fCurrentSize				= m_fParticleSizeStart;

        m_cParticleColorStart 		= Color32.Lerp(m_cColorStart, m_cColorStartVariance, DataCache.getRandomClass().GetRandomFloat0_1());
        m_cParticleColorEnd 		= Color32.Lerp(m_cColorEnd, m_cColorEndVariance, DataCache.getRandomClass().GetRandomFloat0_1());

        float fPositionX 			= Mathf.Lerp(m_vPositionStart.x, m_vPositionStart.x + m_vPositionStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1());
        float fPositionY 			= Mathf.Lerp(m_vPositionStart.y, m_vPositionStart.y + m_vPositionStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1());
        // The drawn offset is relative to the emission point passed in.
        m_vPosition 				= new Vector2(fPositionX + _vPosition.x, fPositionY + _vPosition.y);

        float fVelocityX 			= Mathf.Lerp(m_vVelocityStart.x, m_vVelocityStart.x + m_vVelocityStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1());
        float fVelocityY 			= Mathf.Lerp(m_vVelocityStart.y, m_vVelocityStart.y + m_vVelocityStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1());

        if (m_bEmitInCircle) {
            // Both speeds are scaled by the cosine and sine of the same random angle, so with
            // equal X and Y speeds the particle leaves in a random direction at that speed.
            float fDirection = DataCache.getRandomClass().GetRandomFloat0_360();
            fVelocityX = Mathf.Cos(fDirection) * fVelocityX;
            fVelocityY = Mathf.Sin(fDirection) * fVelocityY;
        }
        //Initialize velocity of particle
        m_vVelocity = new Vector2(fVelocityX, fVelocityY);

        //Setup acceleration of particle
        float fAccelerationX		= Mathf.Lerp(m_vAccelerationStart.x, m_vAccelerationStart.x + m_vAccelerationStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1());
        float fAccelerationY		= Mathf.Lerp(m_vAccelerationStart.y, m_vAccelerationStart.y + m_vAccelerationStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1());
        m_vAcceleration				= new Vector2(fAccelerationX, fAccelerationY);
    }

    /// <summary>
    /// Redraws only the start colour; Initialize overwrites it, so this has effect only after
    /// Initialize.
    /// </summary>
    public void SetColorStart(Color32 _cColorStart, Color32 _cColorStartVariance) {
        m_cParticleColorStart = Color32.Lerp(_cColorStart, _cColorStartVariance, DataCache.getRandomClass().GetRandomFloat0_1());
    }

    public void SetColorEnd(Color32 _cColorEnd, Color32 _cColorEndVariance) {
        m_cParticleColorEnd = Color32.Lerp(_cColorEnd, _cColorEndVariance, DataCache.getRandomClass().GetRandomFloat0_1());
    }

    public void UpdateMotion()
    {
        m_fCurrentLifeSpan += Time.deltaTime;
        //If too long, set particle to dead and return
        if (m_fCurrentLifeSpan > m_fParticleLifeSpan)
        {
            m_bIsAlive = false;
            m_oSystem.m_iParticlesActive--;
            return;
        }

        // For example, a lifespan of 2 s at 0.5 s gives progress 0.25, so a size going from 1 to 3
        // is now 1.5.
        float fProgress 			= m_fCurrentLifeSpan * m_fInverseParticleLifeSpan;
        m_fCurrentSize 				= Mathf.Lerp(m_fParticleSizeStart, m_fParticleSizeFinish, fProgress);
        m_cCurrentColor				= Color32.Lerp(m_cParticleColorStart, m_cParticleColorEnd, fProgress);

        // Half the velocity change is applied before moving, so the position uses the average of
        // old and new velocity. With v = 0, acceleration 10 and dt = 0.1: new velocity 1,
        // half-delta 0.5, offset 0.05, stored velocity 1.
        float fVelocityDeltaX 		= ( ComputeVelocity( Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x ) - m_vVelocity.x) * 0.5f;
        float fXVelocity 			= m_vVelocity.x + fVelocityDeltaX;
        float fOffsetX 				= fXVelocity * Time.deltaTime;
        // The other half delta follows, so the stored velocity keeps the frame's whole change.
        fXVelocity 					= fXVelocity + fVelocityDeltaX;

        float fVelocityDeltaY 		= ( ComputeVelocity(Time.deltaTime, m_vVelocity.y,m_vAcceleration.y,m_vDrag.y,m_vMaxVelocity.y ) - m_vVelocity.y) * 0.5f;
        float fYVelocity 			= m_vVelocity.y + fVelocityDeltaY;
        float fOffsetY 				= fYVelocity * Time.deltaTime;
        fYVelocity 					= fYVelocity + fVelocityDeltaY;

        m_vVelocity 				= new Vector2(fXVelocity, fYVelocity);
        m_vPosition 				= new Vector2(m_vPosition.x + fOffsetX, m_vPosition.y + fOffsetY);
    }

    public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
    {
        // Acceleration takes precedence; drag applies only when the acceleration on this axis is
        // exactly zero.
        if (_fAcceleration != 0.0f)
        {
            _fVelocity += _fAcceleration * _oDeltaTime;
        } else if (_fDrag != 0.0f)
        {
            // Drag pulls speed toward zero without crossing it: v = 0.3, drag 5, dt = 0.1 gives
            // 0.5, which exceeds |v|, so the result is 0.
            float fDecelerationDistance = _fDrag * _oDeltaTime;
            if (_fVelocity - fDecelerationDistance > 0.0f)
            {
                _fVelocity -= fDecelerationDistance;
            }
            else if (_fVelocity + fDecelerationDistance < 0.0f)
            {
                _fVelocity += fDecelerationDistance;
            }
            else
            {
                _fVelocity = 0.0f;
            }
        }

        // The clamp is symmetric around zero; with the default limit of 1000 it always applies,
        // and a limit of exactly 10000 skips it.
        if (_fVelocity != 0f && _fMax != 10000.0f)
        {
            if (_fVelocity > _fMax)
            {
                _fVelocity = _fMax;
            }
            else if (_fVelocity < -_fMax)
            {
                _fVelocity = -_fMax;
            }
        }

        return _fVelocity;
    }
}
