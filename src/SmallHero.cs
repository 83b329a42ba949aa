/*
 * Puts together a small hero figure from five tk2d sprite parts and keeps it wandering around its
 * local origin. Initialize plays each part's idle clip from the same random frame, places the
 * figure at a random offset, and starts RandomMove after 2 s. RandomMove tweens the figure to
 * another of eight offsets over 5 s and calls itself when the tween completes, so it never stops.
 * The direction helpers also set the x scale sign, which makes the figure face left or right.
 */
using UnityEngine;

public class SmallHero : MonoBehaviour {

	public GameObject m_oBody;
	public GameObject m_oHead;
	public GameObject m_oHelmet;
	public GameObject m_oShield;
	public GameObject m_oWeapon;

	/// <summary>
	/// Cached by Initialize. The direction helpers write to it, so Initialize must run before any
	/// of them.
	/// </summary>
	private Transform m_oTransform;
	/// <summary>
	/// Size of every offset; each target is 0 or ±8 on x and on y.
	/// </summary>
	private float m_fMovement = 8f;

	// Use this for initialization
	void Start () {
	
	}

	public void Initialize(int _iBodyCode, int _iHeadCode, int _iHelmetCode, int _iShieldCode, int _iWeaponConde, int _iLevel, string _sName) {
		m_oTransform = this.gameObject.transform;
		// Random.Range on ints excludes the upper bound, so this gives 1 to 4. All five parts
		// share this frame so their animations stay in step.
		int iframe = Random.Range(1, 5);
		// Body
		m_oBody.GetComponent<tk2dSpriteAnimator>().Stop();
			// The clip number is code + 1, padded to three digits. Code 4 gives
			// "HeroArmor005Idle", code 11 gives "HeroArmor012Idle", and code 99 gives
			// "HeroArmor100Idle". The other four parts use the same rule.
			if(_iBodyCode + 1 > 99) {
				m_oBody.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroArmor" + (_iBodyCode + 1) + "Idle", iframe);
			} else if(_iBodyCode + 1 > 9) {
				m_oBody.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroArmor0" + (_iBodyCode + 1) + "Idle", iframe);
			} else {
				m_oBody.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroArmor00" + (_iBodyCode + 1) + "Idle", iframe);
			}
		// Head
		m_oHead.GetComponent<tk2dSpriteAnimator>().Stop();
			if(_iHeadCode + 1 > 99) {
				m_oHead.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroHead" + (_iHeadCode + 1) + "Idle", iframe);
			} else if(_iHeadCode + 1 > 9) {
				m_oHead.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroHead0" + (_iHeadCode + 1) + "Idle", iframe);
			} else {
				m_oHead.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroHead00" + (_iHeadCode + 1) + "Idle", iframe);
			}
		// Helmet
		m_oHelmet.GetComponent<tk2dSpriteAnimator>().Stop();
			if(_iHelmetCode + 1 > 99) {
				m_oHelmet.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroHelmet" + (_iHelmetCode + 1) + "Idle", iframe);
			} else if(_iHelmetCode + 1 > 9) {
				m_oHelmet.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroHelmet0" + (_iHelmetCode + 1) + "Idle", iframe);
			} else {
				m_oHelmet.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroHelmet00" + (_iHelmetCode + 1) + "Idle", iframe);
			}
		// Shield
		m_oShield.GetComponent<tk2dSpriteAnimator>().Stop();
			if(_iShieldCode + 1 > 99) {
				m_oShield.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroShield" + (_iShieldCode + 1) + "Idle", iframe);
			} else if(_iShieldCode + 1 > 9) {
				m_oShield.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroShield0" + (_iShieldCode + 1) + "Idle", iframe);
			} else {
				m_oShield.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroShield00" + (_iShieldCode + 1) + "Idle", iframe);
			}
		// Weapon
		m_oWeapon.GetComponent<tk2dSpriteAnimator>().Stop();
			if(_iWeaponConde + 1 > 99) {
				m_oWeapon.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroSword" + (_iWeaponConde + 1) + "Idle", iframe);
			} else if(_iWeaponConde + 1 > 9) {
				m_oWeapon.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroSword0" + (_iWeaponConde + 1) + "Idle", iframe);
			} else {
				m_oWeapon.GetComponent<tk2dSpriteAnimator>().PlayFromFrame("HeroSword00" + (_iWeaponConde + 1) + "Idle", iframe);
			}

		// The start point is one of the eight offsets, and picking it may already flip the
		// figure's facing.
		this.transform.localPosition = RandomDirection();
		Invoke("RandomMove", 2);
	}
	
	/// <summary>
	/// The tween to the new offset uses SineOut and lasts 5 s. If the target is the current
	/// position, the figure stays still for that time and then picks again.
	/// </summary>
	private void RandomMove() {
		Vector3 newDirection = RandomDirection();
		Go.defaultEaseType = GoEaseType.SineOut;
		GoTween myTween = new GoTween(transform, 5,
        	new GoTweenConfig()
            	.localPosition(newDirection)
            	, c=>RandomMove()
    	);
    	
    	Go.addTween(myTween);
	}
	
	private Vector3 RandomDirection() {
		// The result is 0 to 7, so each of the eight cases can be picked; the return after the
		// switch never runs.
		int iRND = Random.Range(0, 8);
		switch (iRND) {
			case 0:
				return DirectionUp();
			case 1:
				return DirectionDown();
			case 2:
				return DirectionLeft();
			case 3:
				return DirectionRight();
			case 4:
				return DirectionDownRight();
			case 5:
				return DirectionDownLeft();
			case 6:
				return DirectionUpRight();
			case 7:
				return DirectionUpLeft();
		}
		return DirectionUp();
	}
	
	/// <summary>
	/// Up and Down leave the scale alone, so the figure keeps facing the way it last moved.
	/// </summary>
	private Vector3 DirectionUp() {
		return new Vector3(0, m_fMovement, 0);
	}
	
	private Vector3 DirectionUpRight() {
		// The x scale sign sets the facing, and the figure is always drawn at half size. The flip
		// happens at once, before the tween starts moving the figure.
		m_oTransform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		return new Vector3(m_fMovement, m_fMovement, 0);
	}
	
	
	private Vector3 DirectionUpLeft() {
		m_oTransform.localScale = new Vector3(-0.5f, 0.5f, 1.0f);
		return new Vector3(-m_fMovement, m_fMovement, 0);
	}

	private Vector3 DirectionDown() {
		return new Vector3(0, -m_fMovement, 0);
	}
	
	private Vector3 DirectionDownRight() {
		m_oTransform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		return new Vector3(m_fMovement, -m_fMovement, 0);
	}
	
	private Vector3 DirectionDownLeft() {
		m_oTransform.localScale = new Vector3(-0.5f, 0.5f, 1.0f);
		return new Vector3(-m_fMovement, -m_fMovement, 0);
	}
	
	private Vector3 DirectionRight() {
		m_oTransform.localScale = new Vector3(0.5f, 0.5f, 1.0f);
		return new Vector3(m_fMovement, 0, 0);
	}
	
	private Vector3 DirectionLeft() {
		m_oTransform.localScale = new Vector3(-0.5f, 0.5f, 1.0f);
		return new Vector3(-m_fMovement, 0, 0);
	}
}
