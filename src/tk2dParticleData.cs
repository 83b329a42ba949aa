/*
 * Holds one particle's state for a 2D particle system. Initialize rolls the particle's lifespan,
 * size, color, angle, position, velocity and acceleration from base-plus-variance settings and
 * adds one to the owning system's active count. UpdateMotion is then called each frame: it ages
 * the particle, marks it dead and subtracts one from that count once its lifespan is exceeded, and
 * otherwise blends size and color by age. It also moves angle and position using ComputeVelocity.
 * m_oSystem must be set before Initialize, and Initialize must run before UpdateMotion.
 */
using UnityEngine;

/***
 * Holds all of the particle data
 ***/
public class tk2dParticleData{
	
	//testcode
	public float m_fStartSize = 1.0f;
	public float m_fStartSizeVariance = 1.0f;
	public float m_fFinishSize = 1.0f;
	public float m_fFinishSizeVariance = 1.0f;
	//testcode
	public bool m_bIsAlive;
	
	public Vector2 m_vVelocityStart = new Vector2( 0.0f, 0.0f );
	public Vector2 m_vVelocityStartVariance = new Vector2( 0.0f, 0.0f );
	public Vector2 m_vAccelerationStart = new Vector2( 0.0f, 0.0f );
	public Vector2 m_vAccelerationStartVariance = new Vector2( 0.0f, 0.0f );
	private Vector2 m_vDrag;
	private Vector2 m_vMaxVelocity;
	
	public float m_fAngle;
	public float m_fAngularVelocity;
	public float m_fAngularVelocityStart;
	public float m_fAngularVelocityStartVariance;
	public float m_fAngularAcceleration;
	public float m_fAngularAccelerationStart;
	public float m_fAngularAccelerationStartVariance;
	private float m_fAngularDrag;
	private float m_fMaxAngular;
	private float m_fMaxThrust;
	public float m_fLifeSpan;
	public float m_fLifeSpanVariance;
	public bool m_bEmitInCircle = false;
	
	public tk2dParticleSystem m_oSystem;
	
	public Vector2 m_vPositionStart = new Vector2( 0.0f, 0.0f );
	public Vector2 m_vPositionStartVariance = new Vector2( 0.0f, 0.0f );
	public Vector2 m_vPosition;
	public Vector2 m_vVelocity;
	public Vector2 m_vAcceleration;
	
	float m_fParticleLifeSpan;
	float m_fInverseParticleLifeSpan;
	float m_fCurrentLifeSpan;
	float m_fParticleSizeStart;
	float m_fParticleSizeFinish;
	public float m_fCurrentSize;
	
	public float m_fAngleStart;
	public float m_fAngleStartVariance;
	

	
	private Color32 m_cParticleColorStart;
	private Color32 m_cParticleColorEnd;
	public Color32 m_cColorStart = new Color32( 255, 255, 255, 255 );
	public Color32 m_cColorEnd = new Color32( 255, 255, 255, 255 );
	public Color32 m_cColorStartVariance = new Color32( 255, 255, 255, 255 );
	public Color32 m_cColorEndVariance = new Color32( 255, 255, 255, 255 );
	private Color32 m_cColor;
	public Color32 m_cCurrentColor;
	
	public tk2dParticleData(){
		m_bIsAlive = false;
		m_vDrag = Vector2.zero;
		// ComputeVelocity clamps each axis to plus or minus this value, unless the value is
		// exactly 10000.
		m_vMaxVelocity = new Vector2( 1000.0f, 1000.0f );
		
		m_fAngularDrag = 0.0f;
		m_fMaxAngular = 1000.0f;
	}
	
	//Initialized the paritcle based on the datas settings info.
	public void Initialize( Vector2 _vPosition ){
		m_bIsAlive = true;
		// This increment pairs with the decrement in UpdateMotion when the particle dies.
		m_oSystem.m_iParticlesActive++;
		
		//Sets up all the life span info
		m_fParticleLifeSpan = Mathf.Lerp( m_fLifeSpan, m_fLifeSpan + m_fLifeSpanVariance, DataCache.getRandomClass().GetRandomFloat0_1() );
		// A rolled lifespan of 0 makes this infinite. The particle is then killed on its first
		// update with positive delta time, before the inverse is used.
		m_fInverseParticleLifeSpan = 1.0f / m_fParticleLifeSpan;
		m_fCurrentLifeSpan = 0.0f;
		
		//Sets up all the size information
		m_fParticleSizeStart = Random.Range( m_fStartSize, m_fStartSize + m_fStartSizeVariance );
		// The sizes use Unity's Random, while the other rolls use the DataCache generator.
		m_fParticleSizeFinish = Random.Range( m_fFinishSize, m_fFinishSize + m_fFinishSizeVariance );
		m_fCurrentSize = m_fParticleSizeStart;
		
		//Sets up the color 
		m_cParticleColorStart = Color32.Lerp( m_cColorStart, m_cColorStartVariance, DataCache.getRandomClass().GetRandomFloat0_1() );
		// The variance colors are the far end of the blend, not an offset. The default white
		// variances pull every color toward white.
		m_cParticleColorEnd = Color32.Lerp( m_cColorEnd, m_cColorEndVariance, DataCache.getRandomClass().GetRandomFloat0_1() );
		
		//Setup Angular infor
		m_fAngle = Mathf.Lerp( m_fAngleStart, m_fAngleStart + m_fAngleStartVariance, DataCache.getRandomClass().GetRandomFloat0_1() );
		m_fAngularVelocity = Mathf.Lerp( m_fAngularVelocityStart, m_fAngularVelocityStart + m_fAngularVelocityStartVariance, DataCache.getRandomClass().GetRandomFloat0_1() );
		m_fAngularAcceleration = Mathf.Lerp( m_fAngularAccelerationStart, m_fAngularAccelerationStart + m_fAngularAccelerationStartVariance, DataCache.getRandomClass().GetRandomFloat0_1() );
		
		// Each axis of the offset is rolled independently and then added to the emitter position
		// passed in.
		float x = Mathf.Lerp( m_vPositionStart.x, m_vPositionStart.x + m_vPositionStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1() );
		float y = Mathf.Lerp( m_vPositionStart.y, m_vPositionStart.y + m_vPositionStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1() );

		
		//These two values should be the correct position in the right spot.
		m_vPosition = new Vector2( x + _vPosition.x, y + _vPosition.y );
		
		//Now do the same thin for the velocity information	
		x = Mathf.Lerp( m_vVelocityStart.x, m_vVelocityStart.x + m_vVelocityStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1() );
		y = Mathf.Lerp( m_vVelocityStart.y, m_vVelocityStart.y + m_vVelocityStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1() );
		// Both speeds are scaled by the cosine and sine of one random angle shared by the two
		// axes.
		if( m_bEmitInCircle ){
			//Testcode
			float angle = DataCache.getRandomClass().GetRandomFloat0_360();
			x = Mathf.Cos( angle ) * x;
			y = Mathf.Sin( angle ) * y;
			//Testcode
		}
		
		m_vVelocity = new Vector2( x, y );
		
		
		x = Mathf.Lerp( m_vAccelerationStart.x, m_vAccelerationStart.x + m_vAccelerationStartVariance.x, DataCache.getRandomClass().GetRandomFloat0_1() );
		y = Mathf.Lerp( m_vAccelerationStart.y, m_vAccelerationStart.y + m_vAccelerationStartVariance.y, DataCache.getRandomClass().GetRandomFloat0_1() );
		
		m_vAcceleration = new Vector2( x, y );
		
	}
	
	public void UpdateMotion(){
		m_fCurrentLifeSpan += Time.deltaTime;
		
		// Strictly greater, so a particle lives through the update that reaches its lifespan
		// exactly. The early return leaves size, color and position at their last values.
		if( m_fCurrentLifeSpan > m_fParticleLifeSpan ){
			//kill the partile
			m_bIsAlive = false;
			m_oSystem.m_iParticlesActive --;
			return;
		}
		
		// This is the fraction of life used, from 0 to 1. For example, age 1 with lifespan 2.5
		// gives 0.4.
		float diff = ( m_fCurrentLifeSpan * m_fInverseParticleLifeSpan );
		
		//This is all the scale related stuff so that we can star large or small and end up small or large
		m_fCurrentSize = Mathf.Lerp( m_fParticleSizeStart, m_fParticleSizeFinish, diff );
		
		m_cCurrentColor = Color32.Lerp( m_cParticleColorStart, m_cParticleColorEnd, diff );
		

		// Rotate particle
		float newY = ComputeVelocity( Time.deltaTime, m_fAngularVelocity, m_fAngularAcceleration, m_fAngularDrag, m_fMaxAngular );
		// Half the velocity change is applied before the angle advances and half after, so the
		// angle moves by the mean of the old and new velocity. For example, going from 10 to 14
		// advances the angle by 12 times the delta time and leaves the velocity at 14.
		float velocityDelta = ( newY -  m_fAngularVelocity ) * 0.5f;
		m_fAngularVelocity += velocityDelta;
		m_fAngle += m_fAngularVelocity * Time.deltaTime;
		m_fAngularVelocity += velocityDelta;
		
		//Applt horizontal forces
		velocityDelta = ( ComputeVelocity( Time.deltaTime, m_vVelocity.x, m_vAcceleration.x, m_vDrag.x, m_vMaxVelocity.x ) - m_vVelocity.x ) * 0.5f;
		// Position uses the midpoint velocity; the full change is kept for the next frame.
		float newX = m_vVelocity.x + velocityDelta;
		float adjustX = newX * Time.deltaTime;
				
		newX = newX + velocityDelta;
		
		velocityDelta = ( ComputeVelocity( Time.deltaTime, m_vVelocity.y, m_vAcceleration.y, m_vDrag.y, m_vMaxVelocity.y ) - m_vVelocity.y ) * 0.5f;
		newY = m_vVelocity.y + velocityDelta;
		float adjustY = newY * Time.deltaTime;
		
		newY = newY + velocityDelta;
		
		
		// Velocity and position are written only after both axes are computed from the old values.
		m_vVelocity = new Vector2( newX, newY );
		
		m_vPosition =  new Vector2( m_vPosition.x + adjustX, m_vPosition.y + adjustY );
		
	}
	
	public float ComputeVelocity( float _oDeltaTime, float _fVelocity, float _fAcceleration, float _fDrag, float _fMax ){
		// Acceleration takes precedence: drag applies only when acceleration is exactly zero.
		if( _fAcceleration != 0.0f ){
			_fVelocity += _fAcceleration * _oDeltaTime;
		}else if( _fDrag != 0.0f ){
			float deccel = _fDrag * _oDeltaTime;
			
			// Drag moves velocity toward zero and stops there rather than overshooting. For
			// example, velocity 0.3 with drag 10 and delta time 0.05 gives a deceleration of 0.5,
			// which fails both tests, so the velocity becomes 0.
			if( _fVelocity - deccel > 0 ){
				_fVelocity -= deccel;
			}else if( _fVelocity + deccel < 0 ){
				_fVelocity += deccel;
			}else{
				_fVelocity = 0;
			}
		}
		
		// The clamp is skipped for zero velocity or a maximum of exactly 10000. The constructor's
		// 1000 defaults are therefore enforced.
		if( _fVelocity != 0 && _fMax != 10000 ){
			if( _fVelocity > _fMax ){
				_fVelocity = _fMax;
			}else if( _fVelocity < -_fMax ){
				_fVelocity = -_fMax;
			}
		}
		
		return _fVelocity;
	}
}
