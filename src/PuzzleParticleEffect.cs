/*
 * Launches a steady stream of particles from a tk2dParticleSystemLite that it creates as a child
 * of this object, each at a point picked at random from one of six fixed coordinate tables.
 * Initialize stores which table to use, instantiates the prefab, takes its particle component and
 * starts the LaunchParticles coroutine. The coroutine reads the stored table choice and the
 * particle component on every pass, so both must be set before the coroutine starts. Each pass
 * asks the matching GetRandomPos method for a point, hands its x and y to LaunchWithPosition and
 * waits 0.005 seconds before the next pass. Deactive stops the loop by its method name and leaves
 * the child object in place.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A MonoBehaviour, so it must sit on a GameObject, and the launch loop it runs belongs to that
/// object. The loop ends through Deactive, or when the object is deactivated or destroyed.
/// </summary>
public class PuzzleParticleEffect : MonoBehaviour
{
	/// <summary>
	/// Child instance created by Initialize. It is null until Initialize runs, which is how
	/// Deactive tells whether a loop may be running. A second Initialize overwrites it with a new
	/// instance, and the earlier child stays parented under this object.
	/// </summary>
	private	GameObject			m_oParticleSystemObject;
	/// <summary>
	/// Particle component taken from the child. LaunchParticles calls it on every pass, and the
	/// first pass runs inside the StartCoroutine call, so this must be assigned before that call.
	/// </summary>
	private	tk2dParticleSystemLite		m_oParticleSystem;
	/// <summary>
	/// Chooses which table LaunchParticles draws from. It is read again on every pass, so a new
	/// value written by a later Initialize takes effect from the next launch.
	/// </summary>
	private PUZZLE_POSITIONS 		m_ePuzzlePositions;
	/// <summary>
	/// Selects one of six coordinate tables. LaunchParticles maps each member to its table by name:
	/// BOTTOM_LEFT to GetRandomPosBL, BOTTOM_MIDDLE to BM, BOTTOM_RIGHT to BR, MIDDLE_RIGHT to MR,
	/// MIDDLE to M and MIDDLE_LEFT to ML. Reordering the members therefore leaves that mapping
	/// unchanged. An int cast to this type outside 0 to 5 matches no case and launches at (0, 0).
	/// </summary>
	public enum PUZZLE_POSITIONS
	{
		/// <summary>
		/// Has value 0, the enum's default. It maps to GetRandomPosBL, the one table whose entries
		/// carry z = -1.02.
		/// </summary>
		BOTTOM_LEFT,
		BOTTOM_MIDDLE,
		BOTTOM_RIGHT,
		MIDDLE_RIGHT,
		MIDDLE,
		MIDDLE_LEFT,
	};

	/// <summary>
	/// Empty. Nothing happens when the component starts, and the particle loop begins when a caller
	/// invokes Initialize.
	/// </summary>
	void Start ()
	{
	}
	
	/// <summary>
	/// Sets up the effect and starts it. The order of steps matters: the table choice and the
	/// particle component are assigned before StartCoroutine, because the coroutine's first pass
	/// launches a particle during that call. Example: Initialize(BOTTOM_RIGHT) stores BOTTOM_RIGHT,
	/// creates the child at this object's origin and at once launches one particle at a point from
	/// GetRandomPosBR. Calling it again creates another child and a second loop. Both loops then
	/// launch from the newest child, because they share m_oParticleSystem and m_ePuzzlePositions.
	/// </summary>
	public void	Initialize(PUZZLE_POSITIONS _ePuzzlePositions)
	{
		// Stored first because the coroutine's first pass runs inside StartCoroutine and reads
		// this field immediately.
		m_ePuzzlePositions = _ePuzzlePositions;
		
		// Loads the asset from this path under a Resources folder and clones it into the scene.
		// The asset must exist and be a GameObject: Resources.Load returns null for a missing
		// path, and the cast needs a GameObject.
		m_oParticleSystemObject	=  ( GameObject )Object.Instantiate( Resources.Load( "Prefabs/StageMapDot" ));
		// Parenting makes the child follow this object's transform and be destroyed along with it.
		// Assigning parent keeps the world position the clone had when it was instantiated, which
		// is why the next line resets the local position.
		m_oParticleSystemObject.transform.parent = this.gameObject.transform;
		// Puts the child at its parent's origin, so the particle system's local space starts at
		// this object's position.
		m_oParticleSystemObject.transform.localPosition = Vector3.zero;
		// The component must be on the prefab's root object, because GetComponent does not search
		// children. If it returns null, the first LaunchWithPosition call throws while Initialize
		// is still running.
		m_oParticleSystem = m_oParticleSystemObject.GetComponent<tk2dParticleSystemLite>();
		
		// Started by method name so that Deactive can stop it with the same string; Unity stops by
		// name only coroutines that were started by name.
		StartCoroutine( "LaunchParticles" );
	}
	
	/// <summary>
	/// Stops the launch loop but keeps the child object and m_oParticleSystem. A later Initialize
	/// starts a fresh loop with a new child.
	/// </summary>
	public void Deactive()
	{
		// The child is non-null once Initialize has run, so a call made before Initialize does
		// nothing. Stopping by name acts on this component's coroutines called LaunchParticles.
		if( m_oParticleSystemObject != null )
			StopCoroutine( "LaunchParticles" );
	}
	
	/// <summary>
	/// Endless loop that launches one particle per pass. Each pass picks a table by
	/// m_ePuzzlePositions, draws a point from it and drops the point's z before launching. Example:
	/// with BOTTOM_RIGHT and a draw of 17, GetRandomPosBR returns (62.33334, 2.366482, 0), and the
	/// call becomes LaunchWithPosition((62.33334, 2.366482), 0).
	/// </summary>
	IEnumerator LaunchParticles()
	{
		// Never exits by itself. The loop ends when Deactive stops it, or when Unity halts it
		// because this GameObject is deactivated or destroyed. Setting this component's enabled
		// flag to false does not halt a running coroutine.
		while( true )
		{
			// Starts at (0, 0, 0), which is the point launched when the stored value matches none
			// of the six cases.
			Vector3 vPosition = new Vector3();
			
			// Each case calls one table method and breaks, so nothing falls through. A member
			// added to PUZZLE_POSITIONS needs its own case here; without one it launches every
			// particle at (0, 0).
			switch( m_ePuzzlePositions )
			{
			case PUZZLE_POSITIONS.BOTTOM_LEFT:
				vPosition = GetRandomPosBL();
				break;
			case PUZZLE_POSITIONS.BOTTOM_MIDDLE:
				vPosition = GetRandomPosBM();
				break;
			case PUZZLE_POSITIONS.BOTTOM_RIGHT:
				vPosition = GetRandomPosBR();
				break;
			case PUZZLE_POSITIONS.MIDDLE_RIGHT:
				vPosition = GetRandomPosMR();
				break;
			case PUZZLE_POSITIONS.MIDDLE:
				vPosition = GetRandomPosM();
				break;
			case PUZZLE_POSITIONS.MIDDLE_LEFT:
				vPosition = GetRandomPosML();
				break;
			}
		
			// Only x and y reach the particle system, so the -1.02 z of the BL table and the 0 z
			// of the others are both discarded here. The second argument is 0 on every launch.
			m_oParticleSystem.LaunchWithPosition( new Vector2( vPosition.x, vPosition.y), 0 );
			// WaitForSeconds resumes on the first frame after the time has passed. At 60 frames
			// per second each frame lasts about 16.7 ms, longer than this 5 ms wait, so the loop
			// gives about one launch per frame and the launch rate follows the frame rate.
			yield return new WaitForSeconds(0.005f);
		}
	}
	
	/// <summary>
	/// Returns a point for BOTTOM_LEFT from a fixed list, chosen by a random index. No state is
	/// kept between calls, so the same point can come up on consecutive launches. Every entry here
	/// has z = -1.02, unlike the other five tables, but LaunchParticles drops z, so the value has
	/// no effect there.
	/// </summary>
	Vector3 GetRandomPosBL()
	{
		// Unity's integer Random.Range includes its lower bound and excludes its upper bound, so
		// the index drawn here runs from 0 through 97, and each index in that range has its own
		// case.
		switch( Random.Range(0, 98))
		{
		case 0:
		// Shares its body with case 0, which gives the compiler a return on every path through the
		// switch. Every drawn index already has a case, so the chance of getting this point is the
		// chance of drawing 0.
		default:
			// In this table x runs from about -63.6 (case 43) to about 76.2 (case 47), and y from
			// about -42.8 (cases 33 and 98) to about 56.6 (case 66). Entries are not listed in
			// spatial order, so neighbouring cases can be far apart, and editing one case moves
			// that single point.
			return new Vector3(25.88258f, 42.27786f, -1.02f);
		case 1:
			return new Vector3(-62.49937f, -16.06294f, -1.02f);
		case 2:
			return new Vector3(-62.28169f, -27.81818f, -1.02f);
		case 3:
			return new Vector3(-29.62825f, 42.71323f, -1.02f);
		case 4:
			return new Vector3(-62.93474f, 20.07353f, -1.02f);
		case 5:
			return new Vector3(58.31834f, 42.93093f, -1.02f);
		case 6:
			return new Vector3(-4.158554f, -42.62105f, -1.02f);
		case 7:
			return new Vector3(37.4201f, 42.27789f, -1.02f);
		case 8:
			return new Vector3(62.01904f, -14.97447f, -1.02f);
		case 9:
			return new Vector3(62.45442f, -37.83189f, -1.02f);
		case 10:
			return new Vector3(16.95731f, 42.06017f, -1.02f);
		case 11:
			return new Vector3(49.17537f, 42.49555f, -1.02f);
		case 12:
			return new Vector3(-29.62825f, -42.18567f, -1.02f);
		case 13:
			return new Vector3(6.290497f, -42.40334f, -1.02f);
		case 14:
			return new Vector3(-62.49937f, 10.71291f, -1.02f);
		case 15:
			return new Vector3(22.18185f, -42.40337f, -1.02f);
		case 16:
			return new Vector3(53.96455f, 42.06017f, -1.02f);
		case 17:
			return new Vector3(-62.93477f, 38.35944f, -1.02f);
		case 18:
			return new Vector3(-62.49937f, -12.79759f, -1.02f);
		case 19:
			return new Vector3(-58.58096f, 42.49554f, -1.02f);
		case 20:
			return new Vector3(62.23672f, -22.59361f, -1.02f);
		case 21:
			return new Vector3(-62.71706f, 28.12804f, -1.02f);
		case 22:
			return new Vector3(39.37932f, -41.75029f, -1.02f);
		case 23:
			return new Vector3(61.80136f, 37.70638f, -1.02f);
		case 24:
			return new Vector3(61.36598f, 33.57028f, -1.02f);
		case 25:
			return new Vector3(-63.37013f, -2.566193f, -1.02f);
		case 26:
			return new Vector3(62.6721f, -30.64813f, -1.02f);
		case 27:
			return new Vector3(-62.49937f, 35.31178f, -1.02f);
		case 28:
			return new Vector3(-14.60768f, -42.62105f, -1.02f);
		case 29:
			return new Vector3(-40.9481f, -42.40338f, -1.02f);
		case 30:
			return new Vector3(30.45406f, -42.18567f, -1.02f);
		case 31:
			return new Vector3(49.82845f, -42.62105f, -1.02f);
		case 32:
			return new Vector3(-61.4109f, -34.56654f, -1.02f);
		case 33:
			return new Vector3(-25.27446f, -42.83875f, -1.02f);
		case 34:
			return new Vector3(-62.49937f, -6.266907f, -1.02f);
		case 35:
			return new Vector3(65.06668f, -11.70914f, -1.02f);
		case 36:
			return new Vector3(57.66527f, -41.96799f, -1.02f);
		case 37:
			// One of six entries with y above 50, the others being cases 64, 66, 87, 92 and 96.
			// Drawing 37 launches at (7.161255, 54.68616).
			return new Vector3(7.161255f, 54.68616f, -1.02f);
		case 38:
			return new Vector3(71.59736f, -10.18532f, -1.02f);
		case 39:
			return new Vector3(62.019f, 25.29808f, -1.02f);
		case 40:
			return new Vector3(62.67207f, 21.16197f, -1.02f);
		case 41:
			return new Vector3(62.23669f, 17.24356f, -1.02f);
		case 42:
			return new Vector3(75.95116f, -3.872314f, -1.02f);
		case 43:
			return new Vector3(-63.58781f, -24.55281f, -1.02f);
		case 44:
			return new Vector3(62.45439f, -18.89285f, -1.02f);
		case 45:
			return new Vector3(71.81502f, 9.189087f, -1.02f);
		case 46:
			return new Vector3(-62.9348f, 32.26418f, -1.02f);
		case 47:
			// Largest x in this table. A draw of 47 launches at (76.16882, 0.04612732) once z is
			// dropped.
			return new Vector3(76.16882f, 0.04612732f, -1.02f);
		case 48:
			return new Vector3(-62.71706f, 0.9168701f, -1.02f);
		case 49:
			return new Vector3(-55.09792f, 42.0602f, -1.02f);
		case 50:
			return new Vector3(-40.94809f, 42.49557f, -1.02f);
		case 51:
			return new Vector3(61.36594f, 29.4342f, -1.02f);
		case 52:
			return new Vector3(61.80132f, 13.54286f, -1.02f);
		case 53:
			return new Vector3(-62.4994f, 42.27788f, -1.02f);
		case 54:
			return new Vector3(11.07968f, 47.28474f, -1.02f);
		case 55:
			return new Vector3(-44.64883f, -42.18564f, -1.02f);
		case 56:
			return new Vector3(62.23671f, -26.72968f, -1.02f);
		case 57:
			return new Vector3(-63.37013f, -31.73657f, -1.02f);
		case 58:
			return new Vector3(44.38615f, -42.40334f, -1.02f);
		case 59:
			return new Vector3(-33.83427f, -41.82448f, -1.02f);
		case 60:
			return new Vector3(29.80099f, 42.93093f, -1.02f);
		case 61:
			return new Vector3(61.35551f, -41.82448f, -1.02f);
		case 62:
			return new Vector3(-14.82536f, 42.0602f, -1.02f);
		case 63:
			return new Vector3(-63.31068f, 23.34808f, -1.02f);
		case 64:
			return new Vector3(3.895935f, 56.4277f, -1.02f);
		case 65:
			return new Vector3(12.40848f, 42.27788f, -1.02f);
		case 66:
			// Largest y in this table. A draw of 66 gives (-1.383224, 56.61043, -1.02), and the
			// launch uses (-1.383224, 56.61043).
			return new Vector3(-1.383224f, 56.61043f, -1.02f);
		case 67:
			return new Vector3(61.35548f, 41.19617f, -1.02f);
		case 68:
			return new Vector3(-11.11855f, 45.25255f, -1.02f);
		case 69:
			return new Vector3(-9.818512f, -41.96797f, -1.02f);
		case 70:
			return new Vector3(-50.09106f, -41.96799f, -1.02f);
		case 71:
			return new Vector3(35.02551f, -42.62102f, -1.02f);
		case 72:
			return new Vector3(75.51579f, 5.488342f, -1.02f);
		case 73:
			return new Vector3(-63.37016f, 14.84901f, -1.02f);
		case 74:
			return new Vector3(66.8082f, 11.14827f, -1.02f);
		case 75:
			return new Vector3(67.89662f, -11.27373f, -1.02f);
		case 76:
			return new Vector3(-48.34959f, 42.71326f, -1.02f);
		case 77:
			return new Vector3(43.95078f, 42.71326f, -1.02f);
		case 78:
			return new Vector3(11.86761f, -42.09489f, -1.02f);
		case 79:
			return new Vector3(0.6305847f, -42.18565f, -1.02f);
		case 80:
			return new Vector3(-62.93477f, -9.749893f, -1.02f);
		case 81:
			return new Vector3(18.26343f, -42.40334f, -1.02f);
		case 82:
			return new Vector3(-25.99196f, 42.81873f, -1.02f);
		case 83:
			return new Vector3(21.09337f, 42.49558f, -1.02f);
		case 84:
			return new Vector3(62.45439f, -34.13113f, -1.02f);
        case 85:
            return new Vector3(-20.92067f, 42.27789f, -1.02f);
        case 86:
            return new Vector3(-33.32896f, 42.49557f, -1.02f);
        case 87:
            return new Vector3(-10.03619f, 50.55009f, -1.02f);
        case 88:
            return new Vector3(-55.09793f, -40.87953f, -1.02f);
        case 89:
            return new Vector3(54.18219f, -42.62102f, -1.02f);
        case 90:
            return new Vector3(-59.79515f, -38.57936f, -1.02f);
        case 91:
            return new Vector3(25.88255f, -42.40334f, -1.02f);
        case 92:
            return new Vector3(-6.770844f, 54.25081f, -1.02f);
        case 93:
            return new Vector3(-62.76985f, -19.92f, -1.02f);
        case 94:
            return new Vector3(73.55655f, -7.790695f, -1.02f);
        case 95:
            return new Vector3(-62.76982f, 6.040848f, -1.02f);
        case 96:
            return new Vector3(9.433807f, 51.47235f, -1.02f);
        case 97:
            return new Vector3(61.89636f, -12.07767f, -1.02f);
        case 98:
            return new Vector3(-20.92067f, -42.83875f, -1.02f);
		}
    }

    /// <summary>
    /// Returns a point for BOTTOM_MIDDLE in the same way as GetRandomPosBL, but with z = 0
    /// throughout. Ten entries have x above 65: cases 2, 11, 20, 40, 48, 77, 85, 92, 96 and 97.
    /// GetRandomPosBR leaves those ten out and repeats the rest of this list in a different order.
    /// Each table is its own set of literals, so an edit here does not carry over to any other
    /// table.
    /// </summary>
    Vector3 GetRandomPosBM()
    {
        // Draws an index from 0 through 106; each value in that range has a case.
        switch (Random.Range(0, 107))
        {
            case 0:
            // Paired with case 0 for the same compile-time reason as in GetRandomPosBL, so a draw
            // of 0 gives (-62.86156, -16.6398, 0).
            default:
                // In this table x runs from about -63.4 (case 45) to about 76.1 (case 40), and y
                // from about -43.1 (case 27) to about 57.3 (case 72).
                return new Vector3(-62.86156f, -16.6398f, 0f);
            case 1:
                return new Vector3(-62.86154f, 37.24155f, 0f);
            case 2:
                // First of the ten entries with x above 65 that GetRandomPosBR does not carry.
                // Drawing 2 launches at (71.31359, 9.508502).
                return new Vector3(71.31359f, 9.508502f, 0f);
            case 3:
                return new Vector3(-27.73298f, -42.25985f, 0f);
            case 4:
                return new Vector3(-50.71183f, -6.603073f, 0f);
            case 5:
                return new Vector3(61.80511f, 23.5071f, 0f);
            case 6:
                return new Vector3(-48.07058f, 43.31643f, 0f);
            case 7:
                return new Vector3(-62.3333f, -22.9788f, 0f);
            case 8:
                return new Vector3(12.14977f, 47.80653f, 0f);
            case 9:
                return new Vector3(16.37574f, -42.78811f, 0f);
            case 10:
                return new Vector3(-18.75282f, 42.78815f, 0f);
            case 11:
                return new Vector3(74.74719f, -6.074829f, 0f);
            case 12:
                return new Vector3(-8.187819f, 52.82491f, 0f);
            case 13:
                return new Vector3(-60.22031f, -12.94206f, 0f);
            case 14:
                return new Vector3(-53.35307f, 8.980263f, 0f);
            case 15:
                return new Vector3(-62.59743f, 31.69495f, 0f);
            case 16:
                return new Vector3(34.86447f, 43.58055f, 0f);
            case 17:
                return new Vector3(-54.93782f, -10.82908f, 0f);
            case 18:
                return new Vector3(-62.3333f, -35.39264f, 0f);
            case 19:
                return new Vector3(-61.54094f, 12.41385f, 0f);
            case 20:
                return new Vector3(66.82347f, 11.09324f, 0f);
            case 21:
                return new Vector3(-57.0508f, 11.88563f, 0f);
            case 22:
                return new Vector3(-62.59743f, 22.18648f, 0f);
            case 23:
                return new Vector3(62.33335f, 33.80795f, 0f);
            case 24:
                return new Vector3(62.33334f, 12.14972f, 0f);
            case 25:
                return new Vector3(31.16671f, -41.99573f, 0f);
            case 26:
                return new Vector3(62.86162f, -21.12991f, 0f);
            case 27:
                return new Vector3(-58.63557f, -43.05223f, 0f);
            case 28:
                return new Vector3(12.14974f, 43.84467f, 0f);
            case 29:
                return new Vector3(-50.18358f, 5.546648f, 0f);
            case 30:
                return new Vector3(-19.28104f, -42.52399f, 0f);
            case 31:
                return new Vector3(-14.26266f, 43.0523f, 0f);
            case 32:
                return new Vector3(-28.52537f, 43.0523f, 0f);
            case 33:
                return new Vector3(25.6201f, 43.31642f, 0f);
            case 34:
                return new Vector3(-62.06917f, 18.75286f, 0f);
            case 35:
                return new Vector3(54.14552f, 43.05231f, 0f);
            case 36:
                return new Vector3(41.99579f, 43.05231f, 0f);
            case 37:
                return new Vector3(45.42941f, 43.05231f, 0f);
            case 38:
                return new Vector3(41.99582f, -42.52397f, 0f);
            case 39:
                return new Vector3(62.33337f, 37.76981f, 0f);
            case 40:
                // Largest x here. A draw of 40 launches at (76.06786, -1.584716), the farthest
                // right this table reaches.
                return new Vector3(76.06786f, -1.584716f, 0f);
            case 41:
                return new Vector3(61.80511f, -14.5268f, 0f);
            case 42:
                return new Vector3(-53.61716f, -42.52398f, 0f);
            case 43:
                return new Vector3(-61.54089f, -26.41239f, 0f);
            case 44:
                return new Vector3(-1.8488f, -41.99573f, 0f);
            case 45:
                return new Vector3(-63.38977f, -30.37426f, 0f);
            case 46:
                return new Vector3(38.82629f, 43.05228f, 0f);
            case 47:
                return new Vector3(-62.06915f, -38.82624f, 0f);
            case 48:
                return new Vector3(69.46471f, -9.772564f, 0f);
            case 49:
                return new Vector3(26.41245f, -42.78811f, 0f);
            case 50:
                return new Vector3(-31.95901f, -42.524f, 0f);
            case 51:
                return new Vector3(-49.1271f, 0.264142f, 0f);
            case 52:
                return new Vector3(-11.62142f, 45.95766f, 0f);
            case 53:
                return new Vector3(-62.59745f, 42.78815f, 0f);
            case 54:
                return new Vector3(-62.3333f, 26.94071f, 0f);
            case 55:
                return new Vector3(62.06924f, -17.16805f, 0f);
            case 56:
                return new Vector3(-24.03524f, -42.25985f, 0f);
            case 57:
                return new Vector3(62.33337f, -33.54375f, 0f);
            case 58:
                return new Vector3(20.86584f, 43.31642f, 0f);
            case 59:
                return new Vector3(62.59747f, -41.73164f, 0f);
            case 60:
                return new Vector3(-39.8827f, -42.52398f, 0f);
            case 61:
                return new Vector3(-14.26264f, -42.25985f, 0f);
            case 62:
                return new Vector3(61.541f, 16.63987f, 0f);
            case 63:
                return new Vector3(30.11022f, 43.31642f, 0f);
            case 64:
                return new Vector3(-4.225936f, 55.99439f, 0f);
            case 65:
                return new Vector3(49.39127f, 43.31643f, 0f);
            case 66:
                return new Vector3(61.80512f, 30.90258f, 0f);
            case 67:
                return new Vector3(61.80512f, 20.07348f, 0f);
            case 68:
                return new Vector3(-53.08894f, 43.0523f, 0f);
            case 69:
                return new Vector3(-32.75136f, 43.0523f, 0f);
            case 70:
                return new Vector3(-6.07485f, -41.99577f, 0f);
            case 71:
                return new Vector3(6.074892f, 54.67377f, 0f);
            case 72:
                // Largest y here. A draw of 72 launches at (0.792428, 57.31501); the same point
                // appears in GetRandomPosBR as case 14.
                return new Vector3(0.792428f, 57.31501f, 0f);
            case 73:
                return new Vector3(61.80512f, 26.94072f, 0f);
            case 74:
                return new Vector3(-36.18496f, -42.52398f, 0f);
            case 75:
                return new Vector3(8.980287f, -42.25985f, 0f);
            case 76:
                return new Vector3(-62.33327f, -42.52398f, 0f);
            case 77:
                return new Vector3(75.5396f, 4.490143f, 0f);
            case 78:
                return new Vector3(20.60174f, -42.7881f, 0f);
            case 79:
                return new Vector3(1.84894f, -41.99573f, 0f);
            case 80:
                return new Vector3(62.33337f, 41.73167f, 0f);
            case 81:
                return new Vector3(62.33337f, -37.76974f, 0f);
            case 82:
                return new Vector3(-44.10869f, -42.52398f, 0f);
            case 83:
                return new Vector3(57.84326f, -43.05222f, 0f);
            case 84:
                return new Vector3(-10.03666f, -42.25985f, 0f);
            case 85:
                return new Vector3(74.21898f, 7.659636f, 0f);
            case 86:
                return new Vector3(35.3927f, -42.7881f, 0f);
            case 87:
                return new Vector3(-57.57906f, 43.58055f, 0f);
            case 88:
                return new Vector3(16.37576f, 43.58055f, 0f);
            case 89:
                return new Vector3(10.56502f, 51.76839f, 0f);
            case 90:
                return new Vector3(-24.29941f, 42.78817f, 0f);
            case 91:
                return new Vector3(48.86302f, -42.78811f, 0f);
            case 92:
                return new Vector3(76.06782f, 0.5282841f, 0f);
            case 93:
                return new Vector3(38.29805f, -42.52399f, 0f);
            case 94:
                return new Vector3(-48.59884f, -42.524f, 0f);
            case 95:
                return new Vector3(58.89973f, 42.52404f, 0f);
            case 96:
                return new Vector3(72.89837f, -8.71607f, 0f);
            case 97:
                return new Vector3(65.76701f, -10.30082f, 0f);
            case 98:
                return new Vector3(12.4139f, -42.52398f, 0f);
            case 99:
                return new Vector3(-43.05221f, 43.0523f, 0f);
            case 100:
                return new Vector3(52.82491f, -43.05222f, 0f);
            case 101:
                return new Vector3(45.69355f, -43.05222f, 0f);
            case 102:
                return new Vector3(62.59748f, -11.62145f, 0f);
            case 103:
                return new Vector3(-11.09317f, 49.6554f, 0f);
            case 104:
                return new Vector3(5.282511f, -42.25986f, 0f);
            case 105:
                return new Vector3(-38.03386f, 43.31643f, 0f);
            case 106:
                return new Vector3(62.06924f, -28.52539f, 0f);
            case 107:
                return new Vector3(62.06924f, -24.2994f, 0f);
        }
    }

    /// <summary>
    /// Returns a point for BOTTOM_RIGHT. Its entries are GetRandomPosBM's list without the ten
    /// points that have x above 65, plus four points with x between about 62.3 and 63.0 (cases 1,
    /// 8, 17 and 33). The order differs from BM's, so case numbers do not line up between the two
    /// tables.
    /// </summary>
    Vector3 GetRandomPosBR()
    {
        // Draws an index from 0 through 100; each value in that range has a case.
        switch (Random.Range(0, 101))
        {
            case 0:
            // Same body as case 0, so both a draw of 0 and the compiler's required default path
            // return (-62.3333, -35.39264, 0).
            default:
                // Here x runs from about -63.4 (case 64) to about 63.0 (case 33), and y from about
                // -43.1 (case 99) to about 57.3 (case 14). Dropping BM's points with x above 65 is
                // what brings the largest x down to about 63.
                return new Vector3(-62.3333f, -35.39264f, 0f);
            case 1:
                // One of the four points that are not in the BM table. GetRandomPosMR keeps all
                // four as its cases 5, 12, 21 and 37.
                return new Vector3(62.33334f, -6.7645f, 0f);
            case 2:
                return new Vector3(-62.59743f, 22.18648f, 0f);
            case 3:
                return new Vector3(35.3927f, -42.7881f, 0f);
            case 4:
                return new Vector3(-11.62142f, 45.95766f, 0f);
            case 5:
                return new Vector3(57.84326f, -43.05222f, 0f);
            case 6:
                return new Vector3(-14.26264f, -42.25985f, 0f);
            case 7:
                return new Vector3(-49.1271f, 0.264142f, 0f);
            case 8:
                return new Vector3(62.4964f, 7.910304f, 0f);
            case 9:
                return new Vector3(8.980287f, -42.25985f, 0f);
            case 10:
                return new Vector3(10.56502f, 51.76839f, 0f);
            case 11:
                return new Vector3(-57.57906f, 43.58055f, 0f);
            case 12:
                return new Vector3(62.59748f, -11.62145f, 0f);
            case 13:
                return new Vector3(48.86302f, -42.78811f, 0f);
            case 14:
                return new Vector3(0.792428f, 57.31501f, 0f);
            case 15:
                return new Vector3(-6.07485f, -41.99577f, 0f);
            case 16:
                return new Vector3(34.86447f, 43.58055f, 0f);
            case 17:
                return new Vector3(62.33334f, 2.366482f, 0f);
            case 18:
                return new Vector3(26.41245f, -42.78811f, 0f);
            case 19:
                return new Vector3(20.60174f, -42.7881f, 0f);
            case 20:
                return new Vector3(20.86584f, 43.31642f, 0f);
            case 21:
                return new Vector3(49.39127f, 43.31643f, 0f);
            case 22:
                return new Vector3(-60.22031f, -12.94206f, 0f);
            case 23:
                return new Vector3(31.16671f, -41.99573f, 0f);
            case 24:
                return new Vector3(-39.8827f, -42.52398f, 0f);
            case 25:
                return new Vector3(12.4139f, -42.52398f, 0f);
            case 26:
                return new Vector3(62.33337f, 37.76981f, 0f);
            case 27:
                return new Vector3(-31.95901f, -42.524f, 0f);
            case 28:
                return new Vector3(-53.61716f, -42.52398f, 0f);
            case 29:
                return new Vector3(61.80512f, 30.90258f, 0f);
            case 30:
                return new Vector3(-48.07058f, 43.31643f, 0f);
            case 31:
                return new Vector3(30.11022f, 43.31642f, 0f);
            case 32:
                return new Vector3(61.80512f, 20.07348f, 0f);
            case 33:
                // Largest x in this table. A draw of 33 launches at (62.98556, -2.525112).
                return new Vector3(62.98556f, -2.525112f, 0f);
            case 34:
                return new Vector3(-43.05221f, 43.0523f, 0f);
            case 35:
                return new Vector3(-4.225936f, 55.99439f, 0f);
            case 36:
                return new Vector3(-62.59745f, 42.78815f, 0f);
            case 37:
                return new Vector3(61.80511f, 23.5071f, 0f);
            case 38:
                return new Vector3(41.99579f, 43.05231f, 0f);
            case 39:
                return new Vector3(41.99582f, -42.52397f, 0f);
            case 40:
                return new Vector3(38.82629f, 43.05228f, 0f);
            case 41:
                return new Vector3(61.80511f, -14.5268f, 0f);
            case 42:
                return new Vector3(-24.29941f, 42.78817f, 0f);
            case 43:
                return new Vector3(62.06924f, -24.2994f, 0f);
            case 44:
                return new Vector3(-11.09317f, 49.6554f, 0f);
            case 45:
                return new Vector3(38.29805f, -42.52399f, 0f);
            case 46:
                return new Vector3(-38.03386f, 43.31643f, 0f);
            case 47:
                return new Vector3(45.42941f, 43.05231f, 0f);
            case 48:
                return new Vector3(-61.54094f, 12.41385f, 0f);
            case 49:
                return new Vector3(-62.86154f, 37.24155f, 0f);
            case 50:
                return new Vector3(-50.71183f, -6.603073f, 0f);
            case 51:
                return new Vector3(-62.3333f, -22.9788f, 0f);
            case 52:
                return new Vector3(12.14977f, 47.80653f, 0f);
            case 53:
                return new Vector3(-57.0508f, 11.88563f, 0f);
            case 54:
                return new Vector3(62.33335f, 33.80795f, 0f);
            case 55:
                return new Vector3(62.33334f, 12.14972f, 0f);
            case 56:
                return new Vector3(62.86162f, -21.12991f, 0f);
            case 57:
                return new Vector3(12.14974f, 43.84467f, 0f);
            case 58:
                return new Vector3(-19.28104f, -42.52399f, 0f);
            case 59:
                return new Vector3(-28.52537f, 43.0523f, 0f);
            case 60:
                return new Vector3(25.6201f, 43.31642f, 0f);
            case 61:
                return new Vector3(-62.06917f, 18.75286f, 0f);
            case 62:
                return new Vector3(-61.54089f, -26.41239f, 0f);
            case 63:
                // One of six points at y about -42 with x between about -10.1 and 9.0 (cases 9,
                // 15, 63, 73, 96 and 97 here). GetRandomPosMR drops all six.
                return new Vector3(-1.8488f, -41.99573f, 0f);
            case 64:
                return new Vector3(-63.38977f, -30.37426f, 0f);
            case 65:
                return new Vector3(-62.06915f, -38.82624f, 0f);
            case 66:
                return new Vector3(62.06924f, -17.16805f, 0f);
            case 67:
                return new Vector3(-24.03524f, -42.25985f, 0f);
            case 68:
                return new Vector3(-53.08894f, 43.0523f, 0f);
            case 69:
                return new Vector3(61.80512f, 26.94072f, 0f);
            case 70:
                return new Vector3(-44.10869f, -42.52398f, 0f);
            case 71:
                return new Vector3(-48.59884f, -42.524f, 0f);
            case 72:
                return new Vector3(58.89973f, 42.52404f, 0f);
            case 73:
                return new Vector3(5.282511f, -42.25986f, 0f);
            case 74:
                return new Vector3(62.06924f, -28.52539f, 0f);
            case 75:
                return new Vector3(-18.75282f, 42.78815f, 0f);
            case 76:
                return new Vector3(-50.18358f, 5.546648f, 0f);
            case 77:
                return new Vector3(-36.18496f, -42.52398f, 0f);
            case 78:
                return new Vector3(-62.3333f, 26.94071f, 0f);
            case 79:
                return new Vector3(-27.73298f, -42.25985f, 0f);
            case 80:
                return new Vector3(52.82491f, -43.05222f, 0f);
            case 81:
                return new Vector3(-62.33327f, -42.52398f, 0f);
            case 82:
                return new Vector3(45.69355f, -43.05222f, 0f);
            case 83:
                return new Vector3(6.074892f, 54.67377f, 0f);
            case 84:
                return new Vector3(-8.187819f, 52.82491f, 0f);
            case 85:
                return new Vector3(-54.93782f, -10.82908f, 0f);
            case 86:
                return new Vector3(61.541f, 16.63987f, 0f);
            case 87:
                return new Vector3(16.37576f, 43.58055f, 0f);
            case 88:
                return new Vector3(-14.26266f, 43.0523f, 0f);
            case 89:
                return new Vector3(62.59747f, -41.73164f, 0f);
            case 90:
                return new Vector3(62.33337f, -33.54375f, 0f);
            case 91:
                return new Vector3(-32.75136f, 43.0523f, 0f);
            case 92:
                return new Vector3(-62.59743f, 31.69495f, 0f);
            case 93:
                return new Vector3(62.33337f, 41.73167f, 0f);
            case 94:
                return new Vector3(54.14552f, 43.05231f, 0f);
            case 95:
                return new Vector3(62.33337f, -37.76974f, 0f);
            case 96:
                return new Vector3(1.84894f, -41.99573f, 0f);
            case 97:
                return new Vector3(-10.03666f, -42.25985f, 0f);
            case 98:
                return new Vector3(16.37574f, -42.78811f, 0f);
            case 99:
                return new Vector3(-58.63557f, -43.05223f, 0f);
            case 100:
                return new Vector3(-53.35307f, 8.980263f, 0f);
            case 101:
                return new Vector3(-62.86156f, -16.6398f, 0f);
        }
    }

    /// <summary>
    /// Returns a point for MIDDLE_RIGHT. The list largely follows GetRandomPosBR in the same order,
    /// starting with BR's case 0 as case 4. It drops BR's six points at y about -42 with x between
    /// about -10.1 and 9.0. It adds ten points with y between about -39.1 and -28.5 and x between
    /// about -11.8 and 11.7: cases 0 to 3, 13, 19, 67, 77, 100 and 101.
    /// </summary>
    Vector3 GetRandomPosMR()
    {
        // Draws an index from 0 through 104; each value in that range has a case.
        switch (Random.Range(0, 105))
        {
            case 0:
            // Shares case 0's body, so a draw of 0 and the compiler's required default path both
            // return (11.67605, -38.33872, 0).
            default:
                // Cases 0 to 3 are four of the ten points added to the BR list. A draw of 1
                // launches at (10.20564, -35.39788).
                return new Vector3(11.67605f, -38.33872f, 0f);
            case 1:
                return new Vector3(10.20564f, -35.39788f, 0f);
            case 2:
                return new Vector3(8.735207f, -32.94717f, 0f);
            case 3:
                return new Vector3(-11.36057f, -36.13309f, 0f);
            case 4:
                return new Vector3(-62.3333f, -35.39264f, 0f);
            case 5:
                return new Vector3(62.33334f, -6.7645f, 0f);
            case 6:
                return new Vector3(-62.59743f, 22.18648f, 0f);
            case 7:
                return new Vector3(35.3927f, -42.7881f, 0f);
            case 8:
                return new Vector3(-11.62142f, 45.95766f, 0f);
            case 9:
                return new Vector3(57.84326f, -43.05222f, 0f);
            case 10:
                return new Vector3(-14.26264f, -42.25985f, 0f);
            case 11:
                return new Vector3(-49.1271f, 0.264142f, 0f);
            case 12:
                return new Vector3(62.4964f, 7.910304f, 0f);
            case 13:
                // Added point. It sits where BR's (8.980287, -42.25985) entry stood in the
                // sequence.
                return new Vector3(6.284509f, -30.00632f, 0f);
            case 14:
                return new Vector3(10.56502f, 51.76839f, 0f);
            case 15:
                return new Vector3(-57.57906f, 43.58055f, 0f);
            case 16:
                return new Vector3(62.59748f, -11.62145f, 0f);
            case 17:
                return new Vector3(48.86302f, -42.78811f, 0f);
            case 18:
                return new Vector3(0.792428f, 57.31501f, 0f);
            case 19:
                return new Vector3(-9.75091f, -33.90844f, 0f);
            case 20:
                return new Vector3(34.86447f, 43.58055f, 0f);
            case 21:
                return new Vector3(62.33334f, 2.366482f, 0f);
            case 22:
                return new Vector3(26.41245f, -42.78811f, 0f);
            case 23:
                return new Vector3(20.60174f, -42.7881f, 0f);
            case 24:
                return new Vector3(20.86584f, 43.31642f, 0f);
            case 25:
                return new Vector3(49.39127f, 43.31643f, 0f);
            case 26:
                return new Vector3(-60.22031f, -12.94206f, 0f);
            case 27:
                return new Vector3(31.16671f, -41.99573f, 0f);
            case 28:
                return new Vector3(-39.8827f, -42.52398f, 0f);
            case 29:
                return new Vector3(12.4139f, -42.52398f, 0f);
            case 30:
                return new Vector3(62.33337f, 37.76981f, 0f);
            case 31:
                return new Vector3(-31.95901f, -42.524f, 0f);
            case 32:
                return new Vector3(-53.61716f, -42.52398f, 0f);
            case 33:
                return new Vector3(61.80512f, 30.90258f, 0f);
            case 34:
                return new Vector3(-48.07058f, 43.31643f, 0f);
            case 35:
                return new Vector3(30.11022f, 43.31642f, 0f);
            case 36:
                return new Vector3(61.80512f, 20.07348f, 0f);
            case 37:
                return new Vector3(62.98556f, -2.525112f, 0f);
            case 38:
                return new Vector3(-43.05221f, 43.0523f, 0f);
            case 39:
                return new Vector3(-4.225936f, 55.99439f, 0f);
            case 40:
                return new Vector3(-62.59745f, 42.78815f, 0f);
            case 41:
                return new Vector3(61.80511f, 23.5071f, 0f);
            case 42:
                return new Vector3(41.99579f, 43.05231f, 0f);
            case 43:
                return new Vector3(41.99582f, -42.52397f, 0f);
            case 44:
                return new Vector3(38.82629f, 43.05228f, 0f);
            case 45:
                return new Vector3(61.80511f, -14.5268f, 0f);
            case 46:
                return new Vector3(-24.29941f, 42.78817f, 0f);
            case 47:
                return new Vector3(62.06924f, -24.2994f, 0f);
            case 48:
                return new Vector3(-11.09317f, 49.6554f, 0f);
            case 49:
                return new Vector3(38.29805f, -42.52399f, 0f);
            case 50:
                return new Vector3(-38.03386f, 43.31643f, 0f);
            case 51:
                return new Vector3(45.42941f, 43.05231f, 0f);
            case 52:
                return new Vector3(-61.54094f, 12.41385f, 0f);
            case 53:
                return new Vector3(-62.86154f, 37.24155f, 0f);
            case 54:
                return new Vector3(-50.71183f, -6.603073f, 0f);
            case 55:
                return new Vector3(-62.3333f, -22.9788f, 0f);
            case 56:
                return new Vector3(12.14977f, 47.80653f, 0f);
            case 57:
                return new Vector3(-57.0508f, 11.88563f, 0f);
            case 58:
                return new Vector3(62.33335f, 33.80795f, 0f);
            case 59:
                return new Vector3(62.33334f, 12.14972f, 0f);
            case 60:
                return new Vector3(62.86162f, -21.12991f, 0f);
            case 61:
                return new Vector3(12.14974f, 43.84467f, 0f);
            case 62:
                return new Vector3(-19.28104f, -42.52399f, 0f);
            case 63:
                return new Vector3(-28.52537f, 43.0523f, 0f);
            case 64:
                return new Vector3(25.6201f, 43.31642f, 0f);
            case 65:
                return new Vector3(-62.06917f, 18.75286f, 0f);
            case 66:
                return new Vector3(-61.54089f, -26.41239f, 0f);
            case 67:
                // Added point. It takes the place of BR's (-1.8488, -41.99573) entry between the
                // two neighbouring cases, which match BR's cases 62 and 64.
                return new Vector3(-6.014995f, -30.47741f, 0f);
            case 68:
                return new Vector3(-63.38977f, -30.37426f, 0f);
            case 69:
                return new Vector3(-62.06915f, -38.82624f, 0f);
            case 70:
                return new Vector3(62.06924f, -17.16805f, 0f);
            case 71:
                return new Vector3(-24.03524f, -42.25985f, 0f);
            case 72:
                return new Vector3(-53.08894f, 43.0523f, 0f);
            case 73:
                return new Vector3(61.80512f, 26.94072f, 0f);
            case 74:
                return new Vector3(-44.10869f, -42.52398f, 0f);
            case 75:
                return new Vector3(-48.59884f, -42.524f, 0f);
            case 76:
                return new Vector3(58.89973f, 42.52404f, 0f);
            case 77:
                // Added point with the largest y of the ten, about -28.5. A draw of 77 launches at
                // (2.341666, -28.53591).
                return new Vector3(2.341666f, -28.53591f, 0f);
            case 78:
                return new Vector3(62.06924f, -28.52539f, 0f);
            case 79:
                return new Vector3(-18.75282f, 42.78815f, 0f);
            case 80:
                return new Vector3(-50.18358f, 5.546648f, 0f);
            case 81:
                return new Vector3(-36.18496f, -42.52398f, 0f);
            case 82:
                return new Vector3(-62.3333f, 26.94071f, 0f);
            case 83:
                return new Vector3(-27.73298f, -42.25985f, 0f);
            case 84:
                return new Vector3(52.82491f, -43.05222f, 0f);
            case 85:
                return new Vector3(-62.33327f, -42.52398f, 0f);
            case 86:
                return new Vector3(45.69355f, -43.05222f, 0f);
            case 87:
                return new Vector3(6.074892f, 54.67377f, 0f);
            case 88:
                return new Vector3(-8.187819f, 52.82491f, 0f);
            case 89:
                return new Vector3(-54.93782f, -10.82908f, 0f);
            case 90:
                return new Vector3(61.541f, 16.63987f, 0f);
            case 91:
                return new Vector3(16.37576f, 43.58055f, 0f);
            case 92:
                return new Vector3(-14.26266f, 43.0523f, 0f);
            case 93:
                return new Vector3(62.59747f, -41.73164f, 0f);
            case 94:
                return new Vector3(62.33337f, -33.54375f, 0f);
            case 95:
                return new Vector3(-32.75136f, 43.0523f, 0f);
            case 96:
                return new Vector3(-62.59743f, 31.69495f, 0f);
            case 97:
                return new Vector3(62.33337f, 41.73167f, 0f);
            case 98:
                return new Vector3(54.14552f, 43.05231f, 0f);
            case 99:
                return new Vector3(62.33337f, -37.76974f, 0f);
            case 100:
                // Cases 100 and 101 are the last two added points; 101 has the lowest y of the
                // ten, at about -39.1.
                return new Vector3(-1.827107f, -28.76192f, 0f);
            case 101:
                return new Vector3(-11.75215f, -39.07393f, 0f);
            case 102:
                return new Vector3(16.37574f, -42.78811f, 0f);
            case 103:
                return new Vector3(-58.63557f, -43.05223f, 0f);
            case 104:
                return new Vector3(-53.35307f, 8.980263f, 0f);
            case 105:
                return new Vector3(-62.86156f, -16.6398f, 0f);
        }
    }

    /// <summary>
    /// Returns a point for MIDDLE. The list is built from GetRandomPosMR's and keeps all ten of its
    /// points with y between about -39.1 and -28.5. It removes the four points with x between about
    /// 62.3 and 63.0. It adds eleven points with x above 65: cases 0 to 6, 8, 15, 26 and 42. Their
    /// values differ from the ten points with x above 65 in GetRandomPosBM.
    /// </summary>
    Vector3 GetRandomPosM()
    {
        // Draws an index from 0 through 111; each value in that range has a case.
        switch (Random.Range(0, 112))
        {
            case 0:
            // Joined to case 0 so that every path returns, which makes a draw of 0 give (74.31447,
            // 6.911041, 0).
            default:
                // Cases 0 to 6 all belong to the eleven added points with x above 65. As a worked
                // draw, 3 returns (75.76046, -2.797792, 0), and the launch uses (75.76046,
                // -2.797792).
                return new Vector3(74.31447f, 6.911041f, 0f);
            case 1:
                return new Vector3(68.94362f, 11.24904f, 0f);
            case 2:
                return new Vector3(74.93417f, -6.309502f, 0f);
            case 3:
                return new Vector3(75.76046f, -2.797792f, 0f);
            case 4:
                return new Vector3(66.25819f, -11.2672f, 0f);
            case 5:
                return new Vector3(69.35676f, -10.23435f, 0f);
            case 6:
                return new Vector3(65.84505f, 11.45561f, 0f);
            case 7:
                return new Vector3(-62.3333f, -35.39264f, 0f);
            case 8:
                return new Vector3(71.8356f, 9.141474f, 0f);
            case 9:
                return new Vector3(-62.59743f, 22.18648f, 0f);
            case 10:
                return new Vector3(35.3927f, -42.7881f, 0f);
            case 11:
                return new Vector3(-11.62142f, 45.95766f, 0f);
            case 12:
                return new Vector3(57.84326f, -43.05222f, 0f);
            case 13:
                return new Vector3(-14.26264f, -42.25985f, 0f);
            case 14:
                return new Vector3(-49.1271f, 0.264142f, 0f);
            case 15:
                // Largest x in this table. A draw of 15 launches at (76.54323, 0.2671795).
                return new Vector3(76.54323f, 0.2671795f, 0f);
            case 16:
                // Carried over from GetRandomPosMR, along with the other nine points in the y
                // range of about -39.1 to -28.5 (cases 16, 17, 23, 24, 44, 73, 83, 89, 107 and 108
                // here).
                return new Vector3(6.284509f, -30.00632f, 0f);
            case 17:
                return new Vector3(11.67605f, -38.33872f, 0f);
            case 18:
                return new Vector3(10.56502f, 51.76839f, 0f);
            case 19:
                return new Vector3(-57.57906f, 43.58055f, 0f);
            case 20:
                return new Vector3(62.59748f, -11.62145f, 0f);
            case 21:
                return new Vector3(48.86302f, -42.78811f, 0f);
            case 22:
                return new Vector3(0.792428f, 57.31501f, 0f);
            case 23:
                return new Vector3(8.735207f, -32.94717f, 0f);
            case 24:
                return new Vector3(-9.75091f, -33.90844f, 0f);
            case 25:
                return new Vector3(34.86447f, 43.58055f, 0f);
            case 26:
                return new Vector3(75.55389f, 4.019053f, 0f);
            case 27:
                return new Vector3(26.41245f, -42.78811f, 0f);
            case 28:
                return new Vector3(20.60174f, -42.7881f, 0f);
            case 29:
                return new Vector3(20.86584f, 43.31642f, 0f);
            case 30:
                return new Vector3(49.39127f, 43.31643f, 0f);
            case 31:
                return new Vector3(-60.22031f, -12.94206f, 0f);
            case 32:
                return new Vector3(31.16671f, -41.99573f, 0f);
            case 33:
                return new Vector3(-39.8827f, -42.52398f, 0f);
            case 34:
                return new Vector3(12.4139f, -42.52398f, 0f);
            case 35:
                return new Vector3(62.33337f, 37.76981f, 0f);
            case 36:
                return new Vector3(-31.95901f, -42.524f, 0f);
            case 37:
                return new Vector3(-53.61716f, -42.52398f, 0f);
            case 38:
                return new Vector3(61.80512f, 30.90258f, 0f);
            case 39:
                return new Vector3(-48.07058f, 43.31643f, 0f);
            case 40:
                return new Vector3(30.11022f, 43.31642f, 0f);
            case 41:
                return new Vector3(61.80512f, 20.07348f, 0f);
            case 42:
                // Last of the eleven added points with x above 65; its y of about -8.9 is the
                // lowest of the eleven.
                return new Vector3(71.86812f, -8.928814f, 0f);
            case 43:
                return new Vector3(-43.05221f, 43.0523f, 0f);
            case 44:
                return new Vector3(-11.36057f, -36.13309f, 0f);
            case 45:
                return new Vector3(-4.225936f, 55.99439f, 0f);
            case 46:
                return new Vector3(-62.59745f, 42.78815f, 0f);
            case 47:
                return new Vector3(61.80511f, 23.5071f, 0f);
            case 48:
                return new Vector3(41.99579f, 43.05231f, 0f);
            case 49:
                return new Vector3(41.99582f, -42.52397f, 0f);
            case 50:
                return new Vector3(38.82629f, 43.05228f, 0f);
            case 51:
                return new Vector3(61.80511f, -14.5268f, 0f);
            case 52:
                return new Vector3(-24.29941f, 42.78817f, 0f);
            case 53:
                return new Vector3(62.06924f, -24.2994f, 0f);
            case 54:
                return new Vector3(-11.09317f, 49.6554f, 0f);
            case 55:
                return new Vector3(38.29805f, -42.52399f, 0f);
            case 56:
                return new Vector3(-38.03386f, 43.31643f, 0f);
            case 57:
                return new Vector3(45.42941f, 43.05231f, 0f);
            case 58:
                return new Vector3(-61.54094f, 12.41385f, 0f);
            case 59:
                return new Vector3(-62.86154f, 37.24155f, 0f);
            case 60:
                return new Vector3(-50.71183f, -6.603073f, 0f);
            case 61:
                return new Vector3(-62.3333f, -22.9788f, 0f);
            case 62:
                return new Vector3(12.14977f, 47.80653f, 0f);
            case 63:
                return new Vector3(-57.0508f, 11.88563f, 0f);
            case 64:
                return new Vector3(62.33335f, 33.80795f, 0f);
            case 65:
                return new Vector3(62.33334f, 12.14972f, 0f);
            case 66:
                return new Vector3(62.86162f, -21.12991f, 0f);
            case 67:
                return new Vector3(12.14974f, 43.84467f, 0f);
            case 68:
                return new Vector3(-19.28104f, -42.52399f, 0f);
            case 69:
                return new Vector3(-28.52537f, 43.0523f, 0f);
            case 70:
                return new Vector3(25.6201f, 43.31642f, 0f);
            case 71:
                return new Vector3(-62.06917f, 18.75286f, 0f);
            case 72:
                return new Vector3(-61.54089f, -26.41239f, 0f);
            case 73:
                return new Vector3(-6.014995f, -30.47741f, 0f);
            case 74:
                return new Vector3(-63.38977f, -30.37426f, 0f);
            case 75:
                return new Vector3(-62.06915f, -38.82624f, 0f);
            case 76:
                return new Vector3(62.06924f, -17.16805f, 0f);
            case 77:
                return new Vector3(-24.03524f, -42.25985f, 0f);
            case 78:
                return new Vector3(-53.08894f, 43.0523f, 0f);
            case 79:
                return new Vector3(61.80512f, 26.94072f, 0f);
            case 80:
                return new Vector3(-44.10869f, -42.52398f, 0f);
            case 81:
                return new Vector3(-48.59884f, -42.524f, 0f);
            case 82:
                return new Vector3(58.89973f, 42.52404f, 0f);
            case 83:
                return new Vector3(2.341666f, -28.53591f, 0f);
            case 84:
                return new Vector3(62.06924f, -28.52539f, 0f);
            case 85:
                return new Vector3(-18.75282f, 42.78815f, 0f);
            case 86:
                return new Vector3(-50.18358f, 5.546648f, 0f);
            case 87:
                return new Vector3(-36.18496f, -42.52398f, 0f);
            case 88:
                return new Vector3(-62.3333f, 26.94071f, 0f);
            case 89:
                return new Vector3(10.20564f, -35.39788f, 0f);
            case 90:
                return new Vector3(-27.73298f, -42.25985f, 0f);
            case 91:
                return new Vector3(52.82491f, -43.05222f, 0f);
            case 92:
                return new Vector3(-62.33327f, -42.52398f, 0f);
            case 93:
                return new Vector3(45.69355f, -43.05222f, 0f);
            case 94:
                return new Vector3(6.074892f, 54.67377f, 0f);
            case 95:
                return new Vector3(-8.187819f, 52.82491f, 0f);
            case 96:
                return new Vector3(-54.93782f, -10.82908f, 0f);
            case 97:
                return new Vector3(61.541f, 16.63987f, 0f);
            case 98:
                return new Vector3(16.37576f, 43.58055f, 0f);
            case 99:
                return new Vector3(-14.26266f, 43.0523f, 0f);
            case 100:
                return new Vector3(62.59747f, -41.73164f, 0f);
            case 101:
                return new Vector3(62.33337f, -33.54375f, 0f);
            case 102:
                return new Vector3(-32.75136f, 43.0523f, 0f);
            case 103:
                return new Vector3(-62.59743f, 31.69495f, 0f);
            case 104:
                return new Vector3(62.33337f, 41.73167f, 0f);
            case 105:
                return new Vector3(54.14552f, 43.05231f, 0f);
            case 106:
                return new Vector3(62.33337f, -37.76974f, 0f);
            case 107:
                return new Vector3(-1.827107f, -28.76192f, 0f);
            case 108:
                return new Vector3(-11.75215f, -39.07393f, 0f);
            case 109:
                return new Vector3(16.37574f, -42.78811f, 0f);
            case 110:
                return new Vector3(-58.63557f, -43.05223f, 0f);
            case 111:
                return new Vector3(-53.35307f, 8.980263f, 0f);
            case 112:
                return new Vector3(-62.86156f, -16.6398f, 0f);
            
        }
    }

    /// <summary>
    /// Returns a point for MIDDLE_LEFT. The list keeps GetRandomPosM's entries, including its
    /// eleven points with x above 65. It replaces ten points with x between about -63.4 and -49.1
    /// by twelve with x between about -63.2 and -61.9: cases 0, 1, 11, 30, 58, 60, 63, 74, 86, 97,
    /// 112 and 114.
    /// </summary>
    Vector3 GetRandomPosML()
    {
        // Draws an index from 0 through 113; each value in that range has a case.
        switch (Random.Range(0, 114))
        {
            case 0:
            // Same body as case 0, so a draw of 0 and the compiler's required default path return
            // the same point.
            default:
                // Cases 0 and 1 are two of the twelve added points. A draw of 0 gives (-62.46971,
                // -3.789001, 0), and the launch uses (-62.46971, -3.789001).
                return new Vector3(-62.46971f, -3.789001f, 0f);
            case 1:
                return new Vector3(-61.94145f, -0.6193857f, 0f);
            case 2:
                return new Vector3(-62.3333f, -35.39264f, 0f);
            case 3:
                return new Vector3(65.84505f, 11.45561f, 0f);
            case 4:
                return new Vector3(71.8356f, 9.141474f, 0f);
            case 5:
                return new Vector3(-62.59743f, 22.18648f, 0f);
            case 6:
                return new Vector3(35.3927f, -42.7881f, 0f);
            case 7:
                return new Vector3(-11.62142f, 45.95766f, 0f);
            case 8:
                return new Vector3(57.84326f, -43.05222f, 0f);
            case 9:
                return new Vector3(-14.26264f, -42.25985f, 0f);
            case 10:
                return new Vector3(69.35676f, -10.23435f, 0f);
            case 11:
                return new Vector3(-62.22282f, 12.15021f, 0f);
            case 12:
                return new Vector3(76.54323f, 0.2671795f, 0f);
            case 13:
                return new Vector3(6.284509f, -30.00632f, 0f);
            case 14:
                return new Vector3(11.67605f, -38.33872f, 0f);
            case 15:
                return new Vector3(10.56502f, 51.76839f, 0f);
            case 16:
                return new Vector3(-57.57906f, 43.58055f, 0f);
            case 17:
                return new Vector3(62.59748f, -11.62145f, 0f);
            case 18:
                return new Vector3(48.86302f, -42.78811f, 0f);
            case 19:
                return new Vector3(0.792428f, 57.31501f, 0f);
            case 20:
                return new Vector3(8.735207f, -32.94717f, 0f);
            case 21:
                return new Vector3(-9.75091f, -33.90844f, 0f);
            case 22:
                return new Vector3(34.86447f, 43.58055f, 0f);
            case 23:
                return new Vector3(75.76046f, -2.797792f, 0f);
            case 24:
                return new Vector3(75.55389f, 4.019053f, 0f);
            case 25:
                return new Vector3(26.41245f, -42.78811f, 0f);
            case 26:
                return new Vector3(20.60174f, -42.7881f, 0f);
            case 27:
                return new Vector3(74.93417f, -6.309502f, 0f);
            case 28:
                return new Vector3(20.86584f, 43.31642f, 0f);
            case 29:
                return new Vector3(49.39127f, 43.31643f, 0f);
            case 30:
                return new Vector3(-62.33352f, -8.187635f, 0f);
            case 31:
                return new Vector3(31.16671f, -41.99573f, 0f);
            case 32:
                return new Vector3(-39.8827f, -42.52398f, 0f);
            case 33:
                return new Vector3(12.4139f, -42.52398f, 0f);
            case 34:
                return new Vector3(62.33337f, 37.76981f, 0f);
            case 35:
                return new Vector3(-31.95901f, -42.524f, 0f);
            case 36:
                return new Vector3(-53.61716f, -42.52398f, 0f);
            case 37:
                return new Vector3(61.80512f, 30.90258f, 0f);
            case 38:
                return new Vector3(-48.07058f, 43.31643f, 0f);
            case 39:
                return new Vector3(30.11022f, 43.31642f, 0f);
            case 40:
                return new Vector3(61.80512f, 20.07348f, 0f);
            case 41:
                return new Vector3(71.86812f, -8.928814f, 0f);
            case 42:
                return new Vector3(-43.05221f, 43.0523f, 0f);
            case 43:
                return new Vector3(-11.36057f, -36.13309f, 0f);
            case 44:
                return new Vector3(-4.225936f, 55.99439f, 0f);
            case 45:
                return new Vector3(-62.59745f, 42.78815f, 0f);
            case 46:
                return new Vector3(61.80511f, 23.5071f, 0f);
            case 47:
                return new Vector3(41.99579f, 43.05231f, 0f);
            case 48:
                return new Vector3(41.99582f, -42.52397f, 0f);
            case 49:
                return new Vector3(38.82629f, 43.05228f, 0f);
            case 50:
                return new Vector3(61.80511f, -14.5268f, 0f);
            case 51:
                return new Vector3(-24.29941f, 42.78817f, 0f);
            case 52:
                return new Vector3(62.06924f, -24.2994f, 0f);
            case 53:
                return new Vector3(-11.09317f, 49.6554f, 0f);
            case 54:
                return new Vector3(74.31447f, 6.911041f, 0f);
            case 55:
                return new Vector3(38.29805f, -42.52399f, 0f);
            case 56:
                return new Vector3(-38.03386f, 43.31643f, 0f);
            case 57:
                return new Vector3(45.42941f, 43.05231f, 0f);
            case 58:
                // Added point, and the one entry in these tables given with a single decimal
                // place. A draw of 58 launches at (-62.7, 15.42741).
                return new Vector3(-62.7f, 15.42741f, 0f);
            case 59:
                return new Vector3(-62.86154f, 37.24155f, 0f);
            case 60:
                return new Vector3(-61.94145f, 5.983977f, 0f);
            case 61:
                return new Vector3(-62.3333f, -22.9788f, 0f);
            case 62:
                return new Vector3(12.14977f, 47.80653f, 0f);
            case 63:
                return new Vector3(-62.86191f, 9.244281f, 0f);
            case 64:
                return new Vector3(62.33335f, 33.80795f, 0f);
            case 65:
                return new Vector3(62.33334f, 12.14972f, 0f);
            case 66:
                return new Vector3(62.86162f, -21.12991f, 0f);
            case 67:
                return new Vector3(12.14974f, 43.84467f, 0f);
            case 68:
                return new Vector3(-19.28104f, -42.52399f, 0f);
            case 69:
                return new Vector3(-28.52537f, 43.0523f, 0f);
            case 70:
                return new Vector3(25.6201f, 43.31642f, 0f);
            case 71:
                return new Vector3(-62.06917f, 18.75286f, 0f);
            case 72:
                return new Vector3(-61.54089f, -26.41239f, 0f);
            case 73:
                return new Vector3(-6.014995f, -30.47741f, 0f);
            case 74:
                // Added point. It takes the spot of GetRandomPosM's (-63.38977, -30.37426) entry,
                // which is the lowest x among the ten removed points.
                return new Vector3(-62.59737f, -30.97103f, 0f);
            case 75:
                return new Vector3(-62.06915f, -38.82624f, 0f);
            case 76:
                return new Vector3(62.06924f, -17.16805f, 0f);
            case 77:
                return new Vector3(-24.03524f, -42.25985f, 0f);
            case 78:
                return new Vector3(-53.08894f, 43.0523f, 0f);
            case 79:
                return new Vector3(61.80512f, 26.94072f, 0f);
            case 80:
                return new Vector3(-44.10869f, -42.52398f, 0f);
            case 81:
                return new Vector3(-48.59884f, -42.524f, 0f);
            case 82:
                return new Vector3(58.89973f, 42.52404f, 0f);
            case 83:
                return new Vector3(2.341666f, -28.53591f, 0f);
            case 84:
                return new Vector3(62.06924f, -28.52539f, 0f);
            case 85:
                return new Vector3(-18.75282f, 42.78815f, 0f);
            case 86:
                return new Vector3(-62.33391f, 2.905302f, 0f);
            case 87:
                return new Vector3(66.25819f, -11.2672f, 0f);
            case 88:
                return new Vector3(-36.18496f, -42.52398f, 0f);
            case 89:
                return new Vector3(-62.3333f, 26.94071f, 0f);
            case 90:
                return new Vector3(10.20564f, -35.39788f, 0f);
            case 91:
                return new Vector3(-27.73298f, -42.25985f, 0f);
            case 92:
                return new Vector3(52.82491f, -43.05222f, 0f);
            case 93:
                return new Vector3(-62.33327f, -42.52398f, 0f);
            case 94:
                return new Vector3(45.69355f, -43.05222f, 0f);
            case 95:
                return new Vector3(6.074892f, 54.67377f, 0f);
            case 96:
                return new Vector3(-8.187819f, 52.82491f, 0f);
            case 97:
                return new Vector3(-62.29129f, -14.64972f, 0f);
            case 98:
                return new Vector3(61.541f, 16.63987f, 0f);
            case 99:
                return new Vector3(16.37576f, 43.58055f, 0f);
            case 100:
                return new Vector3(-14.26266f, 43.0523f, 0f);
            case 101:
                return new Vector3(62.59747f, -41.73164f, 0f);
            case 102:
                return new Vector3(62.33337f, -33.54375f, 0f);
            case 103:
                return new Vector3(-32.75136f, 43.0523f, 0f);
            case 104:
                return new Vector3(-62.59743f, 31.69495f, 0f);
            case 105:
                return new Vector3(62.33337f, 41.73167f, 0f);
            case 106:
                return new Vector3(54.14552f, 43.05231f, 0f);
            case 107:
                return new Vector3(62.33337f, -37.76974f, 0f);
            case 108:
                return new Vector3(-1.827107f, -28.76192f, 0f);
            case 109:
                return new Vector3(-11.75215f, -39.07393f, 0f);
            case 110:
                return new Vector3(16.37574f, -42.78811f, 0f);
            case 111:
                return new Vector3(-58.63557f, -43.05223f, 0f);
            case 112:
                // Added point with the lowest x in this table. A draw of 112 launches at
                // (-63.12619, -11.35812), so x here runs from about -63.1 to about 76.5.
                return new Vector3(-63.12619f, -11.35812f, 0f);
            case 113:
                // One of the eleven points with x above 65 kept from GetRandomPosM, where it is
                // case 1.
                return new Vector3(68.94362f, 11.24904f, 0f);
            case 114:
                return new Vector3(-62.86168f, -18.48874f, 0f);
        }
    }
}
