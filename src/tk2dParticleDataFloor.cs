/*
 * Simulates one particle that is launched with randomised position, velocity, acceleration and
 * colour, falls under acceleration and bounces off a randomised floor height. Initialize must run
 * before UpdateMotion and needs m_oSystem set, since both methods change the owning system's
 * shared m_iParticlesActive count. UpdateMotion runs once per frame: it handles the floor first,
 * then integrates each axis through ComputeVelocity. A particle that may die marks itself not
 * alive once its rebounds are used up and it is below the floor.
 */
using UnityEngine;

public class tk2dParticleDataFloor
{
    //  Public:
    //      Data Configuration
    public bool m_bCanDie = true;
    public int m_iReboundsStart = 3;
    public float m_fMinPositionY;
    public float m_fMinPositionVarianceY;
    public float m_fReboundVelocity = 25f;
    public Vector2 m_vVelocityStart = new Vector2(0f, 60f);
    public Vector2 m_vVelocityStartVariance = new Vector2(0f, 20f);
    public Vector2 m_vAccelerationStart = new Vector2(0f, -200f);
    public Vector2 m_vAccelerationStartVariance = new Vector2(0f, -40f);
    public Vector2 m_vPositionStart = new Vector2(-30f, 0f);
    public Vector2 m_vPositionStartVariance = new Vector2(60f, 0f);
    public Color32 m_cColorStart = new Color32(255, 255, 255, 255);
    public Color32 m_cColorStartVariance = new Color32(255, 255, 255, 255);

    //      Data Storage
    public bool m_bIsAlive;
    public tk2dParticleSystemFloor m_oSystem;

    //      Particle Motion
    Vector2 m_vDrag = new Vector2();
    /// <summary>
    /// Position, velocity and acceleration are rewritten by Initialize and then advanced by
    /// UpdateMotion each frame.
    /// </summary>
    public Vector2 m_vPosition;
    public Vector2 m_vVelocity;
    public Vector2 m_vAcceleration;
    Vector2 m_vMaxVelocity = new Vector2(1000f, 1000f);
    public int m_iRebounds;

    //      Particle Lifecycle
    float m_fCurrentLifeSpan;

    //      Particle Scaling
    float m_fParticleMinPositionY;
    float m_fParticleSizeStart;
    float m_fParticleSizeFinish;
    public float m_fCurrentSize;

    //      Particle Rendering
    Color32 m_cColor;
    Color32 m_cParticleColorStart;
    Color32 m_cParticleColorEnd;
    public Color32 m_cCurrentColor;
    float m_fMaxThrust;

    #region Public Functions
    //========================================================= PUBLIC FUNCTIONS ==========================================================
    /// <summary>
    /// Sets the status of the particle to activate, starts the initialization of the particle when activated.
    /// </summary>
    public void Initialize(Vector2 _vPosition)
    {
        //If particles should die any trigger to re-use a particle should always activate it
        if (m_bCanDie)
        {
            m_bIsAlive = true;
            m_oSystem.m_iParticlesActive++;
        }
        else
        {
            //If the particle will not die, we check to see if it is already active (e.g. if it has been initialized before) and only initialize if not.
            if (!m_bIsAlive)
            {
                m_bIsAlive = true;
                m_oSystem.m_iParticlesActive++;
            }
        }

        //Re-initialize the particle
        m_fCurrentLifeSpan = 0f;
        m_iRebounds = m_iReboundsStart;
        // The floor height is picked once per launch, between m_fMinPositionY and that value plus
        // the variance; Mathf.Lerp clamps the factor to 0..1.
        m_fParticleMinPositionY = Mathf.Lerp(m_fMinPositionY, m_fMinPositionY + m_fMinPositionVarianceY, DataCache.getRandomClass().GetRandomFloat0_1());
        m_fCurrentSize = 1f;
        m_cCurrentColor = Color32.Lerp(m_cColorStart, m_cColorStartVariance, DataCache.getRandomClass().GetRandomFloat0_1());

        //Get two random numbers, one for each axis on our 'random' vector (can use this to generate random directions)
        float x = Mathf.Lerp(m_vPositionStart.x, m_vPositionStart.x + m_vPositionStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1());
        float y = Mathf.Lerp(m_vPositionStart.y, m_vPositionStart.y + m_vPositionStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1());
        m_vPosition = new Vector2(x + _vPosition.x, y + _vPosition.y);

        x = Mathf.Lerp(m_vVelocityStart.x, m_vVelocityStart.x + m_vVelocityStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1());
        y = Mathf.Lerp(m_vVelocityStart.y, m_vVelocityStart.y + m_vVelocityStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1());

        //          ***** THIS IS WHERE RANDOM DIRECTION IS CALCULATED *****
        m_vVelocity = new Vector2(x, y);

        // With the defaults the vertical acceleration falls between -200 and -240, so particles
        // always fall.
        x = Mathf.Lerp(m_vAccelerationStart.x, m_vAccelerationStart.x + m_vAccelerationStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1());
        y = Mathf.Lerp(m_vAccelerationStart.y, m_vAccelerationStart.y + m_vAccelerationStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1());

        m_vAcceleration = new Vector2(x, y);
    }

    public void SetColorStart(Color32 _cColorStart, Color32 _cColorStartVariance)
    {
        // Overwrites only the current colour, so it should be called after Initialize, which picks
        // a colour of its own.
        m_cCurrentColor = Color32.Lerp(_cColorStart, _cColorStartVariance, DataCache.getRandomClass().GetRandomFloat0_1());
    }

    public void UpdateMotion()
    {
        m_fCurrentLifeSpan += Time.deltaTime;

        // The floor check runs before integration, so a particle can sit below the floor for one
        // frame before bouncing or dying.
        if (m_vPosition.y < m_fParticleMinPositionY)
        {
            // With no rebounds left, a particle that cannot die returns early every frame and
            // stays frozen below the floor.
            if (m_iRebounds < 1)
            {
                if (m_bCanDie)
                {
                    m_bIsAlive = false;
                    m_oSystem.m_iParticlesActive--;
                }
                return;
            }
            m_iRebounds--;
            m_vPosition = new Vector2(m_vPosition.x, m_fParticleMinPositionY);
            // The bounce height shrinks with the rebounds left: with 3 at start and 25 per
            // rebound, the first bounce gives 2*25*(0.8..1) = 40..50 upward and the last gives 0;
            // x gains a jitter of up to ±12.5.
            m_vVelocity = new Vector2(m_vVelocity.x + m_fReboundVelocity * Random.Range(-0.5f, 0.5f), m_iRebounds * m_fReboundVelocity * Random.Range(0.8f, 1f));
        }

        // Half the velocity change is applied before the step so position moves with the average
        // of old and new velocity. Example on y: v=60, a=-200, dt=0.02 gives new v 56, step
        // velocity 58, dy=1.16, stored v 56.
        float fVelocityDelta = (ComputeVelocity(Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x) - m_vVelocity.x) * 0.5f;
        float vx = m_vVelocity.x + fVelocityDelta;
        float dx = vx * Time.deltaTime;
        vx = m_vVelocity.x + fVelocityDelta + fVelocityDelta;
        fVelocityDelta = (ComputeVelocity(Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y) - m_vVelocity.y) * 0.5f;
        float vy = m_vVelocity.y + fVelocityDelta;
        float dy = vy * Time.deltaTime;
        vy = m_vVelocity.y + fVelocityDelta + fVelocityDelta;
        m_vVelocity = new Vector2(vx, vy);
        m_vPosition = new Vector2(m_vPosition.x + dx, m_vPosition.y + dy);
    }

    public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
    {
        // Acceleration takes priority; drag is applied only when acceleration is exactly zero.
        if (_fAcceleration != 0)
            _fVelocity += _fAcceleration * _oDeltaTime;
        else if (_fDrag != 0)
        {
            float fDeceleration = _fDrag * _oDeltaTime;
            // Drag moves velocity toward zero without crossing it; a velocity smaller than one
            // step of drag becomes exactly 0.
            if (_fVelocity - fDeceleration > 0f)
            {
                _fVelocity -= fDeceleration;
            }
            else if (_fVelocity + fDeceleration < 0f)
                _fVelocity += fDeceleration;
            else
                _fVelocity = 0f;
        }
        // A maximum of exactly 10000 turns the clamp off; the default 1000 limits each axis to
        // ±1000.
        if ((_fVelocity != 0) && (_fMax != 10000))
        {
            if (_fVelocity > _fMax)
                _fVelocity = _fMax;
            else if (_fVelocity < -_fMax)
                _fVelocity = -_fMax;
        }
        return _fVelocity;
    }

    #endregion
}
