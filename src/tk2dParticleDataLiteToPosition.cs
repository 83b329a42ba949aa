/*
 * Holds the state of one 2D particle that first drifts under its own randomized velocity and
 * acceleration, then, once its life span has passed, steers toward a target transform until it
 * gets close enough to burst. Initialize seeds position, size, color, velocity and acceleration
 * from start values plus variance and counts the particle as active on m_oSystem. UpdateMotion is
 * called once per frame and advances the particle by Time.deltaTime. When it arrives, it launches
 * a burst on one of two callback systems, becomes transparent and uncounts itself. m_oSystem and
 * m_oPositionEnd are dereferenced without checks, so both must be set before Initialize.
 */
using UnityEngine;

public class tk2dParticleDataLiteToPosition
{
    /// <summary>
    /// Speed used in the seek phase: the desired velocity has this length, and each velocity axis
    /// is clamped to plus or minus this value.
    /// </summary>
    public float m_fSpeed = 200.0f;
    /// <summary>
    /// Per-axis cap on the steering vector, applied before it is scaled by 0.05.
    /// </summary>
    public float m_fMaxForce = 400.0f;
    /// <summary>
    /// Distance to the end position below which a seeking particle finishes; it is only checked
    /// after the life span has passed.
    /// </summary>
    public float m_fMaxDist = 5.0f;
    public float m_fStartSize = 1.0f;
    public float m_fStartSizeVariance = 1.0f;
    public Vector2 m_vVelocityStart = new Vector2(0,0);
    public Vector2 m_vVelocityStartVariance = new Vector2(0,0);
    public Vector2 m_vAccelerationStart = new Vector2(0,0);
    public Vector2 m_vAccelerationStartVariance = new Vector2(0,0);
    public Vector2 m_vPositionStart = new Vector2(0,0);
    public Vector2 m_vPositionStartVariance = new Vector2(0,0);
    public Vector2 m_vPositionEndVariance = new Vector2(0,0);
    public Color32 m_cColorStart = new Color32(255,255,255,255);
    /// <summary>
    /// Used as the other end of a lerp, not added as an offset like the position and velocity
    /// variances.
    /// </summary>
    public Color32 m_cColorStartVariance = new Color32(255,255,255,255);
    public Transform m_oPositionEnd;
    public bool m_bIsAlive;
    public float m_fLifeSpan;
    public float m_fLifeSpanVariance;
    public bool m_bEmitInCircle;

    public tk2dParticleSystemLite m_oParticleSystemLiteCallback01;
    public tk2dParticleSystemLite m_oParticleSystemLiteCallback02;
    public tk2dParticleSystemLiteToPosition m_oSystem;

    /// <summary>
    /// Stays zero in this class, so the drag branch of ComputeVelocity is never reached from
    /// UpdateMotion.
    /// </summary>
    private Vector2 m_vDrag;
    private Vector2 m_vMaxVelocity;
    private Color32 m_cColor;
    private float m_fMaxThrust;

    public Vector2 m_vPosition;
    /// <summary>
    /// Target expressed relative to the system transform, which makes it the same frame as the
    /// offsets used for m_vPosition.
    /// </summary>
    public Vector2 m_vEndPosition;
    public Vector2 m_vVelocity;
    public Vector2 m_vAcceleration;
    private float m_fParticleLifeSpan;
    private float m_fCurrentLifeSpan; 
    private float m_fParticleSizeStart;
    public float m_fCurrentSize;
    public Color32 m_cCurrentColor;

    public tk2dParticleDataLiteToPosition()
    {
        m_bIsAlive = false;
        m_vDrag = new Vector2();
        m_vMaxVelocity = new Vector2(1000.0f,1000.0f);        
    }

    public void Initialize(Vector2 _vPosition)
    {
        m_bIsAlive = true;
        // This increment is balanced only by the decrement when the particle arrives.
        m_oSystem.m_iParticlesActive++;
        // Example: life span 2 and variance 1 with a random value of 0.5 gives 2.5 seconds of free
        // drift.
        m_fParticleLifeSpan = Mathf.Lerp(m_fLifeSpan, m_fLifeSpan+m_fLifeSpanVariance, DataCache.getRandomClass().GetRandomFloat0_1());
        m_fCurrentLifeSpan = 0;

        m_fParticleSizeStart = Random.Range(m_fStartSize, m_fStartSize+m_fStartSizeVariance);
        m_fCurrentSize = m_fParticleSizeStart;

        m_cCurrentColor = Color32.Lerp(m_cColorStart, m_cColorStartVariance, DataCache.getRandomClass().GetRandomFloat0_1());
    
        //Start Position
        float fPositionX = Mathf.Lerp(m_vPositionStart.x, m_vPositionStart.x+m_vPositionStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1());
        float fPositionY = Mathf.Lerp(m_vPositionStart.y, m_vPositionStart.y+m_vPositionStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1());
        m_vPosition = new Vector2(fPositionX + _vPosition.x,
                                   fPositionY + _vPosition.y);

        //End Position
        float fEndPositionX = m_oPositionEnd.position.x - m_oSystem.transform.position.x + m_vPositionEndVariance.x;
        float fEndPositionY = m_oPositionEnd.position.y - m_oSystem.transform.position.y + m_vPositionEndVariance.y;
        m_vEndPosition = new Vector2(fEndPositionX, fEndPositionY);

        //Velocity
        float fVelocityX = Mathf.Lerp(m_vVelocityStart.x, m_vVelocityStart.x + m_vVelocityStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1());
        float fVelocityY = Mathf.Lerp(m_vVelocityStart.y, m_vVelocityStart.y + m_vVelocityStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1());

        if(m_bEmitInCircle != false)
        {
            // The value is passed directly to Cos and Sin, which take radians. Each axis is scaled
            // separately, so unequal X and Y speeds give an elliptical spread.
            float fRandomAngle = DataCache.getRandomClass().GetRandomFloat0_360();
            fVelocityX = Mathf.Cos(fRandomAngle) * fVelocityX;
            fVelocityY = Mathf.Sin(fRandomAngle) * fVelocityY;
        }

        m_vVelocity = new Vector2(fVelocityX, fVelocityY);

        //Accelleration
        float fAccelerationX = Mathf.Lerp(m_vAccelerationStart.x, m_vAccelerationStart.x + m_vAccelerationStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1());
        float fAccelerationY = Mathf.Lerp(m_vAccelerationStart.y, m_vAccelerationStart.y + m_vAccelerationStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1());
        m_vAcceleration = new Vector2(fAccelerationX, fAccelerationY);
    }

    public void SetColorStart(Color32 _cColorStart, Color32 _cColorStartVariance)
    {
        m_cCurrentColor = Color32.Lerp(_cColorStart, _cColorStartVariance, DataCache.getRandomClass().GetRandomFloat0_1());
    }

    public void UpdateMotion()
    {
        m_fCurrentLifeSpan += Time.deltaTime;
        // Past the life span the particle switches from free drift to seeking the target; the
        // branch returns, so the drift code below runs only before that.
        if(m_fCurrentLifeSpan > m_fParticleLifeSpan)
        {
            float fDistance = Vector2.Distance( m_vPosition, m_vEndPosition);

            // Example: with m_fMaxDist 5, a particle 4.9 units from the target finishes on this
            // frame.
            if(fDistance < m_fMaxDist)
            {
                Color32 cStartColor = new Color32( m_cCurrentColor.r, m_cCurrentColor.g, m_cCurrentColor.b, 100);
                Color32 cEndColor = new Color32( m_cCurrentColor.r, m_cCurrentColor.g, m_cCurrentColor.b, 0);

                // The integer overload excludes the maximum, so the result is 0 or 1 and each
                // launcher is picked about half the time.
                int iRandomLauncher = Random.Range(0, 2);
                if( iRandomLauncher > 0 )
                {
                    // The burst keeps the particle's RGB and fades its alpha from 100 to 0.
                    if( m_oParticleSystemLiteCallback01 != null) m_oParticleSystemLiteCallback01.LaunchWithPositionAndColor( new Vector2(0,0), cStartColor, cStartColor, cEndColor, cEndColor, 1);
                }
                else
                {
                    if( m_oParticleSystemLiteCallback02 != null) m_oParticleSystemLiteCallback02.LaunchWithPositionAndColor( new Vector2(0,0), cStartColor, cStartColor, cEndColor, cEndColor, 1);
                }

                m_cCurrentColor = m_oSystem.m_cColorTransparent;
                m_bIsAlive = false;
                m_oSystem.m_iParticlesActive--;
                return;
            }

            //Update End Position
            float fEndPositionX = m_oPositionEnd.position.x - m_oSystem.transform.position.x + m_vPositionEndVariance.x;
            float fEndPositionY = m_oPositionEnd.position.y - m_oSystem.transform.position.y + m_vPositionEndVariance.y;
            m_vEndPosition = new Vector2(fEndPositionX, fEndPositionY);

            Vector2 delta = (m_vEndPosition - m_vPosition).normalized * m_fSpeed; // vector from this object towards the target location

            // Steering is the gap between desired and current velocity. Example: desired (200,0)
            // and velocity (0,0) give (200,0), which is under the 400 cap and becomes (10,0) after
            // scaling. It is applied per frame, not scaled by deltaTime.
            Vector2 vSteer = delta - m_vVelocity;
            vSteer = new Vector2(Mathf.Clamp(vSteer.x, -m_fMaxForce, m_fMaxForce), Mathf.Clamp(vSteer.y, -m_fMaxForce, m_fMaxForce));
            vSteer *= 0.05f;

            //move object                                                     
            m_vVelocity = new Vector2(Mathf.Clamp(m_vVelocity.x + vSteer.x, -m_fSpeed , m_fSpeed) , Mathf.Clamp(m_vVelocity.y + vSteer.y, -m_fSpeed, m_fSpeed));
            m_vPosition = new Vector2(m_vPosition.x + m_vVelocity.x * Time.deltaTime, 
                                      m_vPosition.y + m_vVelocity.y * Time.deltaTime);
            return;
        }

        float newVelocityX = ComputeVelocity(Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x);
        // The offset uses the average of the old and new velocity; the stored velocity is the new
        // one.
        float velocityDeltaX = (newVelocityX - m_vVelocity.x) * 0.5f;
        float fVDX = m_vVelocity.x + velocityDeltaX;
        float xOffsetDelta = fVDX * Time.deltaTime;
        // Example: old velocity 10, acceleration 4, dt 0.5 gives a new velocity of 12 and a half
        // delta of 1. The offset is 11 × 0.5 = 5.5, and fVDX ends at 12.
        fVDX = fVDX + velocityDeltaX;

        float newVelocityY = ComputeVelocity(Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y);
        float velocityDeltaY = (newVelocityY - m_vVelocity.y) * 0.5f;
        float fVDY = m_vVelocity.y + velocityDeltaY;
        float yOffsetDelta = fVDY * Time.deltaTime;
        fVDY = fVDY + velocityDeltaY;

        m_vVelocity = new Vector2(fVDX, fVDY);
        
        m_vPosition = new Vector2(m_vPosition.x + xOffsetDelta, 
                                  m_vPosition.y + yOffsetDelta);
    }


    /// <summary>
    /// Acceleration takes precedence over drag, and drag applies only when acceleration is zero.
    /// Drag shrinks the magnitude toward zero without crossing it. The result is then clamped to
    /// plus or minus _fMax, except when _fMax is exactly 10000, which disables the clamp.
    /// </summary>
    public float ComputeVelocity(float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax)
    {
        if(_fAcceleration != 0)
        {
            _fVelocity += _fAcceleration * _oDeltaTime;
        }
        else if(_fDrag != 0)
        {
            float fDrag = _fDrag * _oDeltaTime;
            // Example: velocity 3 with a per-step drag of 5 would overshoot in both directions, so
            // it is set to 0.
            if(_fVelocity - fDrag > 0)
                _fVelocity = _fVelocity - fDrag;
            else if( _fVelocity + fDrag < 0)
                _fVelocity = _fVelocity + fDrag;
            else 
                _fVelocity = 0;
        }

        if(_fVelocity != 0 && _fMax != 10000)
        {
            if(_fVelocity > _fMax)
            {
                _fVelocity = _fMax;
            }
            else if( _fVelocity < -_fMax)
            {
                _fVelocity = -_fMax;
            }
        }

        return _fVelocity;
    }
}
