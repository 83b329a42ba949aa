/*
 * Drives one board piece of a match-style grid: it maps piece types to sprite and display names,
 * picks the animation for a type, tracks totem life and animates moves between grid cells. Move
 * sets a target cell, converts it to a local position and starts the Drop coroutine. Drop may
 * chain further one-cell downward moves, or hand off to ReboundUp and ReboundDown for a small
 * bounce, and it ends in EndMovement. Moving pieces are counted in the shared
 * GameController.m_iCurrentlyMovingJewels: markMove raises the count once per movement and
 * EndMovement lowers it. The object starts inactive and is shown through Initialize.
 */
using UnityEngine;
using System.Collections;

public class Jewel : MonoBehaviour {
	/// <summary>
	/// Only the y component is non-zero, so gravity speeds up vertical motion alone, adding 200
	/// units per second each second while m_bFalling is set.
	/// </summary>
	private Vector2 m_vGravity = new Vector3(0f, 200f);
	/// <summary>
	/// Base speed for both axes, restored by ResetSpeed; it is used as a MoveTowards step size, so
	/// the direction of motion comes from the target and not from a sign.
	/// </summary>
	private static float SPEED = 200f;
	
	private Vector2 m_startPosition;
	/// <summary>
	/// The committed cell, changed only by EndMovement or SetGridPosition; m_targetGridPosition
	/// changes as soon as Move runs, so the two differ while a piece travels.
	/// </summary>
	private Vector2 m_gridPosition;
	private Vector2 m_targetPosition;
	private Vector2 m_targetGridPosition;
	/// <summary>
	/// Guards markMove so that one movement, chained moves included, adds at most one to the shared
	/// moving counter.
	/// </summary>
	private bool m_bReportedMove;
	private Vector2 m_vSpeed;
	/// <summary>
	/// Step size for the bounce: 500 after Initialize, 100 after each Move.
	/// </summary>
	private float m_fSpeedRebound;
	private float m_fPingPong;
	private bool m_bFalling;
	
	public enum JColorType
	{
		ATTACK_RED = 1,				// Red
		ATTACK_RED_VERTICAL = 2,			// Red vertical special
		ATTACK_RED_HORIZONTAL = 3,			// Red horizontal special
		ATTACK_RED_CROSS = 4,				// Red cross special
		HEAL_GREEN = 5,				// Health
		DEFENSE_BLUE = 6,				// Defense
		MAGIC_PURPLE = 7,				// Purple
		MAGIC_PURPLE_VERTICAL = 8,			// Purple vertical special
		MAGIC_PURPLE_HORIZONTAL = 9,		// Purple horizontal special
		MAGIC_PURPLE_CROSS = 10,			// Purple cross special
		BOMB_ORANGE = 11,				// Orange
		MANA_POTION = 12,				// Mana
		COIN1 = 13,					// Coin 1
		COIN2 = 14,					// Coin 2
		COIN3 = 15,					// Coin 3
		MULTI = 16,					// Joker
		JOKER = 17,					// Joker 2
		CURSE = 18,					// Curse item
		FETCH = 19,					// Fetch item
		TOTEM = 20,					// Totem item
		E_FIRE = 21,					// Fire Elemental
		E_AIR = 22,					// Wind Elemental
		E_EARTH = 23,					// Earth Elemental
		E_WATER = 24,					// Water Elemental
		ROCK = 25,					// Rock
		ROCK_SOFT = 26,					// Rock sotf (destroyed by any jewels)
		HOLE = 27,					// HOLE
		ROCK_DELETE = 28,					// JUST FOR THE WORLD MAP (ROCK)
		DELETE_JEWEL = 29,					// JUST FOR THE WORLD MAP (JEWEL)
		ANY = 30,					// ANY COLOR
		KEY = 31,
		DIAMOND = 32
	}

	public enum JState
	{
		NONE,
		DROP,
		REBOUND_UP,
		REBOUND_DOWN,
		END
	}
	
	/// <summary>
	/// Returns the sprite name for a type. ROCK and ROCK_SOFT pick a variant at random on every
	/// call, so repeated calls can differ, and FETCH and TOTEM depend on the selected level. HOLE,
	/// ROCK_DELETE, DELETE_JEWEL and ANY have no case and fall to the default.
	/// </summary>
	public static string GetJewelStringCode(JColorType _eColorType)
	{
		switch( _eColorType )
		{	
			case Jewel.JColorType.ATTACK_RED:
				return "Jewel01";
			
			case Jewel.JColorType.ATTACK_RED_VERTICAL:
				return "Jewel01Ver";
				
			case Jewel.JColorType.ATTACK_RED_HORIZONTAL:
				return "Jewel01Hor";
				
			case Jewel.JColorType.ATTACK_RED_CROSS:
				return "Jewel01Cross";
				
			case Jewel.JColorType.HEAL_GREEN:
				return "Jewel04";
				
			case Jewel.JColorType.DEFENSE_BLUE:
				return "Jewel02";
				
			case Jewel.JColorType.MAGIC_PURPLE:
				return "Jewel03";
				
			case Jewel.JColorType.MAGIC_PURPLE_VERTICAL:
				return "Jewel03Ver";
				
			case Jewel.JColorType.MAGIC_PURPLE_HORIZONTAL:
				return "Jewel03Hor";
				
			case Jewel.JColorType.MAGIC_PURPLE_CROSS:
				return "Jewel03Cross";
				
			case Jewel.JColorType.BOMB_ORANGE:
				return "Jewel09";
				
			case Jewel.JColorType.MANA_POTION:
				return "Jewel07";
			
			case Jewel.JColorType.COIN1:
				return "Jewel05";
				
			case Jewel.JColorType.COIN2:
				return "Jewel05X2";
				
			case Jewel.JColorType.COIN3:
				return "Jewel05X3";
				
			case Jewel.JColorType.MULTI:
				return "Jewel06";
				
			case Jewel.JColorType.JOKER:
				return "Jewel19";	
				
			case Jewel.JColorType.CURSE:
				return "Jewel08";
				
			case Jewel.JColorType.FETCH:
				return LevelsDefinitions.getFetchQuestItemString(DataCache.getLevelSelected());
				
			case Jewel.JColorType.TOTEM:
				return LevelsDefinitions.getTotemString(DataCache.getLevelSelected());
				
			case Jewel.JColorType.ROCK:
				int _RockType = DataCache.getRandomClass().GetRandom0_1();
				switch(_RockType)
				{
					case 0:
						return "Jewel11A";
						
					default:
						return "Jewel11B";
				}
				
			case Jewel.JColorType.ROCK_SOFT:
				int _SoftType = DataCache.getRandomClass().GetRandom0_2();
				switch(_SoftType)
				{
					case 0:
						return "Jewel10A";
						
					case 1:
						return "Jewel10B";
						
					default:
						return "Jewel10C";
				}
				
			case Jewel.JColorType.E_AIR:
				return "Jewel13";
				
			case Jewel.JColorType.E_EARTH:
				return "Jewel15";
				
			case Jewel.JColorType.E_FIRE:
				return "Jewel12";
				
			case Jewel.JColorType.E_WATER:
				return "Jewel14";
				
			case Jewel.JColorType.KEY:
				return "Jewel17";
				
			case Jewel.JColorType.DIAMOND:
				return "Jewel18";
				
			default:
				return "Jewel16";
		}
	}
	
	private JColorType m_eColorType;
	
	public JState m_eState;
	public bool m_bHint;
	public bool m_bIsDead;
	public GameObject m_oJewelBrightPrefab;
	public GameObject m_oTextTotem;
	/// <summary>
	/// Remaining totem life shown on m_oTextTotem; HurtTotem subtracts from it with no lower bound.
	/// </summary>
	private int m_iTotemDamage;
	private GameObject m_oJewelBrightObject;
	
	//jewel needed sp att
	private bool m_bNeedSpecialLaunch;
	
	//number of moves from function
	public int m_iNumFuncMoves;
	
	//touch state
	private bool m_bIsTouched;
	
	public int m_iID;
	
	// Use this for initialization
	void Awake() 
	{
		// The piece starts hidden until Initialize activates it.
		gameObject.SetActive(false);
		m_bIsDead = false;
		m_vSpeed = new Vector2(SPEED, SPEED);
		
		m_iNumFuncMoves = 0;
		m_bIsTouched = false;
		// The highlight object is made once per piece and parented to it, so it moves with the
		// piece.
		m_oJewelBrightObject = (GameObject)Instantiate(m_oJewelBrightPrefab, transform.localPosition, Quaternion.identity);
		m_oJewelBrightObject.transform.parent = transform;
		m_oJewelBrightObject.transform.localPosition = transform.localPosition;
		m_oTextTotem.SetActive(false);
	}
	
	void Start() 
	{
		// Start runs on first activation and clears the movement flags and state.
		m_bReportedMove = false;
		m_bFalling = false;
		m_eState = JState.NONE;
	}
	
	public void Initialize()
	{
		// Reactivates the piece without touching its type, position or totem life, which callers
		// set separately.
		gameObject.SetActive(true);
		m_bIsDead = false;
		m_fSpeedRebound = 500;
		m_oTextTotem.SetActive(false);
	}
	
	public void RemoveAsTotem()
	{
		m_oTextTotem.SetActive(false);
		Helpers.SetText(m_oTextTotem, string.Empty);
	}
	
	public void SetAsTotem()
	{
		m_oTextTotem.SetActive(true);
		m_iTotemDamage = LevelsDefinitions.getTotemLife(DataCache.getLevelSelected());
		// Lowers life by the player's weaker-totem modifier as a whole percentage with integer
		// division: life 10 and modifier 25 give 10 - 250/100 = 8. A negative result is raised to
		// 1.
		m_iTotemDamage -= ((m_iTotemDamage * DataCache.getPlayerData().GetModValue(DEFS.MODIFICABLE_TYPES.MOD_WEAKER_TOTEM)) / 100);
		if (m_iTotemDamage < 0)
		{
			m_iTotemDamage = 1;
		}
		
		Helpers.SetText(m_oTextTotem, m_iTotemDamage + string.Empty);
	}
	
	public void UpdateTotemValue()
	{
		// HurtTotem changes only the number; call this to refresh the label.
		Helpers.SetText(m_oTextTotem, m_iTotemDamage + string.Empty);
	}
	
	public int GetTotemLife()
	{
		return m_iTotemDamage;
	}
	
	public void HurtTotem(int _iValue)
	{
		m_iTotemDamage -= _iValue;
	}
	
	public void SetJewelColorType(JColorType _eType)
	{
		// Stores the type and picks the animation. Specials, MULTI, JOKER and the elementals
		// enable the animator and play their clip; every other type stops and disables it, so the
		// static sprite stays.
		m_eColorType = _eType;
		
		switch(_eType)
		{
			case JColorType.ATTACK_RED_CROSS:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("RedCross");
				break;
				
			case JColorType.ATTACK_RED_HORIZONTAL:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("RedHor");
				break;
				
			case JColorType.ATTACK_RED_VERTICAL:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("RedVert");
				break;
			
			case JColorType.MAGIC_PURPLE_CROSS:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("MagicCross");
				break;
				
			case JColorType.MAGIC_PURPLE_HORIZONTAL:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("MagicHor");
				break;
				
			case JColorType.MAGIC_PURPLE_VERTICAL:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("MagicVer");
				break;
			
			case JColorType.MULTI:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("JewelMulti");
				break;
				
			case JColorType.JOKER:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("JewelJoker");
				break;
			
			case JColorType.E_FIRE:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("JewelElemFire");
				break;

			case JColorType.E_EARTH:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("JewelElemEarth");
				break;
				
			case JColorType.E_AIR:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("JewelElemAir");
				break;
			
			case JColorType.E_WATER:
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = true;
				gameObject.GetComponent<tk2dSpriteAnimator>().Play("JewelElemWater");
				break;
			
			default:
				gameObject.GetComponent<tk2dSpriteAnimator>().Stop();
				gameObject.GetComponent<tk2dSpriteAnimator>().enabled = false;
				break;
		}
	}
	
	public JColorType GetJewelColorType()
	{
		return m_eColorType;
	}
	
	public static string GetJewelName(JColorType _eType)
	{
		// Display name for the base types; specials, coins and every other unlisted type fall to
		// "Attack".
		switch(_eType)
		{
			case JColorType.ATTACK_RED:
				return "Attack";
				
			case JColorType.HEAL_GREEN:
				return "Health";
				
			case JColorType.DEFENSE_BLUE:
				return "Defense";
			
			case JColorType.MAGIC_PURPLE:
				return "Magic";
			
			case JColorType.BOMB_ORANGE:
				return "Bomb";
				
			case JColorType.MANA_POTION:
				return "Mana";
				
			case JColorType.MULTI:
				return "Multi";
			
			case JColorType.JOKER:
				return "Joker";
				
			case JColorType.CURSE:
				return "Curse";
			
			case JColorType.E_AIR:
				return "Air";

			case JColorType.E_EARTH:
				return "Earth";
				
			case JColorType.E_FIRE:
				return "Fire";

			case JColorType.E_WATER:
				return "Water";
				
			default:
				return "Attack";
		}
	}
	
	public void markMove()
	{
		// Counts this piece in GameController.m_iCurrentlyMovingJewels once. Later calls do
		// nothing until unmarkMove clears the flag, so the chained moves that Drop starts are not
		// counted twice.
		if (!m_bReportedMove)
		{
			GameController.m_iCurrentlyMovingJewels++;
		
			m_bReportedMove = true;
		}
	}
	
	public void unmarkMove()
	{
		// Clears the counted flag and stops all three movement coroutines. It leaves the shared
		// counter alone; EndMovement lowers it before calling this.
		m_bReportedMove = false;
		StopCoroutine("Drop");
		StopCoroutine("ReboundDown");
		StopCoroutine("ReboundUp");
		m_eState = JState.NONE;
	}
	
	private IEnumerator Drop()
	{
		// Moves the piece toward m_targetPosition each frame, stepping each axis on its own with
		// MoveTowards.
		markMove();
		
		while(true)
		{
			Vector3 end = new Vector3(m_targetPosition.x, m_targetPosition.y, transform.localPosition.z);
			if (m_bFalling)  // increase acceleration with gravity
			{
				// Gravity is added before the step, so a falling piece speeds up from the first
				// frame.
				m_vSpeed += m_vGravity * Time.deltaTime;
			}
			transform.localPosition = new Vector3(Mathf.MoveTowards(transform.localPosition.x, m_targetPosition.x, m_vSpeed.x * Time.deltaTime), Mathf.MoveTowards(transform.localPosition.y, m_targetPosition.y, m_vSpeed.y * Time.deltaTime), transform.localPosition.z);
			
			// Arrival counts only when both target grid coordinates are non-negative; otherwise
			// the loop keeps yielding at the target until unmarkMove, Die or a new Move stops it.
			if (transform.localPosition == end && (int)m_targetGridPosition.x >= 0 && (int)m_targetGridPosition.y >= 0)
			{
				// The target cell in the shared map does not hold this piece, so it is not yet in
				// its final place.
				if (GameController.m_oJewelMapPosition[(int)m_targetGridPosition.x, (int)m_targetGridPosition.y] != gameObject)
				{
					// A non-falling piece that already chained a move stops here. Otherwise it
					// counts the move and goes on one cell down (direction 4, y minus 1), keeping
					// its falling flag. Move restarts Drop by name, so this instance must end with
					// yield break.
					if (m_iNumFuncMoves > 0 && !m_bFalling)
					{
						m_eState = JState.END;
						EndMovement();
						yield break;
					}
					else
					{
						m_iNumFuncMoves++;
						m_eState = JState.NONE;
						Move(4, 1, m_bFalling);
						yield break;
					}
				}
				else 
				{
					// A falling piece that reached its own cell bounces, unless
					// DataCache.SLOW_DEVICE is set, in which case it settles at once.
					if (m_bFalling && !DataCache.SLOW_DEVICE)
					{
						m_eState = JState.REBOUND_UP;
						StopCoroutine("ReboundUp");
						StartCoroutine("ReboundUp");
						yield break;
					}
					else
					{
						m_eState = JState.END;
						EndMovement();
						yield break;
					}
				}
			}

			yield return null;
		}
	}
	
	/// <summary>
	/// First half of the bounce: rises to 4 units above the target at m_fSpeedRebound. It quits
	/// early if m_eState has changed, which is how unmarkMove and Die halt it.
	/// </summary>
	IEnumerator ReboundUp()
	{
		while(true)
		{
			if (m_eState != JState.REBOUND_UP)
			{
				yield break;
			}
			Vector3 end = new Vector3(m_targetPosition.x, m_targetPosition.y + 4, transform.localPosition.z);
			transform.localPosition = new Vector3(Mathf.MoveTowards(transform.localPosition.x, m_targetPosition.x, m_fSpeedRebound * Time.deltaTime), Mathf.MoveTowards(transform.localPosition.y, m_targetPosition.y + 4, m_fSpeedRebound * Time.deltaTime), transform.localPosition.z);
			// MoveTowards does not overshoot, so y reaches exactly target + 4 and this test ends
			// the rise.
			if (transform.localPosition.y >= end.y)
			{
				m_eState = JState.REBOUND_DOWN;
				StartCoroutine("ReboundDown");
				yield break;
			}
			
			yield return null;
		}
	}
	
	/// <summary>
	/// Second half of the bounce: goes back down to the target, snaps to its exact y and calls
	/// EndMovement.
	/// </summary>
	IEnumerator ReboundDown()
	{
		while(true)
		{
			if (m_eState != JState.REBOUND_DOWN)
			{
				yield break;
			}
		
			Vector3 end = new Vector3(m_targetPosition.x, m_targetPosition.y, transform.localPosition.z);
		
			transform.localPosition = new Vector3(Mathf.MoveTowards(transform.localPosition.x, m_targetPosition.x, m_fSpeedRebound * Time.deltaTime), Mathf.MoveTowards(transform.localPosition.y, m_targetPosition.y, m_fSpeedRebound * Time.deltaTime), transform.localPosition.z);
		
			if (transform.localPosition.y <= end.y)
			{
				transform.localPosition = new Vector3(transform.localPosition.x, end.y, transform.localPosition.z);
				m_eState = JState.END;
				EndMovement();
				yield break;
			}
		
			yield return null;
		}
	}
	
	private void ResetSpeed()
	{
		m_vSpeed.x = SPEED;
		m_vSpeed.y = SPEED;
	}
	
	//slots: distancia de coord a coord jewel
	public void Move(int _direction, int _slots, bool _falling, bool _resetSpeed = false)
	{
		//New jewels on board have direction 0
		if (_direction != 0)
		{
			// Direction 0, used for new pieces, does nothing. Steps are added to
			// m_targetGridPosition and not to m_gridPosition, so a move made mid-flight starts
			// from the pending target.
			m_startPosition = new Vector2(transform.localPosition.x, transform.localPosition.y);
		
			// Codes: 1 is x+, 2 is x-, 3 is y+, 4 is y-, 5 is x+ with y-, 6 is x- with y-, each by
			// _slots cells. Any other code logs and returns before the target or coroutine
			// changes.
			switch(_direction)
			{
				case 1:
					m_targetGridPosition = new Vector2(m_targetGridPosition.x + _slots, m_targetGridPosition.y);
					break;
				
				case 2:
					m_targetGridPosition = new Vector2(m_targetGridPosition.x - _slots, m_targetGridPosition.y);
					break;
				
				case 3:
					m_targetGridPosition = new Vector2(m_targetGridPosition.x, m_targetGridPosition.y + _slots);
					break;
				
				case 4:
					m_targetGridPosition = new Vector2(m_targetGridPosition.x, m_targetGridPosition.y - _slots);
					break;
				
				case 5:	// Diagonal 1, from right to left and from bottom to top
					m_targetGridPosition = new Vector2(m_targetGridPosition.x + _slots, m_targetGridPosition.y - _slots);
					break;
				
				case 6:	// // Diagonal 2, from left to right and from bottom to top
					m_targetGridPosition = new Vector2(m_targetGridPosition.x - _slots, m_targetGridPosition.y - _slots);
					break;
				
				default:
					Debug.Log("DIRECTION ERROR");
					return;
			}
			// Converts a cell to a local position at 18 units per cell: cell (2,3) gives (2*18-63,
			// 3*18-64) = (-27, -10).
			m_targetPosition = new Vector2((m_targetGridPosition.x * 18f) - 63f, (m_targetGridPosition.y * 18f) - 64f);
			transform.localPosition = new Vector3(m_startPosition.x, m_startPosition.y, transform.localPosition.z);
			m_bFalling = _falling;
			m_fSpeedRebound = 100;
			// Speed is kept by default, so moves chained from Drop go on at the speed gravity has
			// built up.
			if (_resetSpeed)
			{
				ResetSpeed();
			}
			m_eState = JState.DROP;
			// Stopping first leaves only one Drop running per piece.
			StopCoroutine("Drop");
			StartCoroutine("Drop");
		}
	}

	private void EndMovement()
	{	
		// Commits the target cell, restores base speed, lowers the moving counter without letting
		// it go below zero, snaps to the exact target and clears the move flag.
		m_gridPosition = m_targetGridPosition;

		ResetSpeed();
	
		if (GameController.m_iCurrentlyMovingJewels > 0)
		{
			GameController.m_iCurrentlyMovingJewels--;
		}
		transform.localPosition = new Vector3(m_targetPosition.x, m_targetPosition.y, transform.localPosition.z);
		unmarkMove();
		m_eState = JState.NONE;
	}
	
	public void Move(int _direction)
	{
		// Single-cell entry point: clears the chained-move count, resets speed and moves without
		// gravity.
		m_iNumFuncMoves = 0;
		Move(_direction, 1, false, true);
	}
	
	public void Die()
	{
		// Stops all movement coroutines and hides the piece.
		m_bIsDead = true;
		StopCoroutine("Drop");
		StopCoroutine("ReboundDown");
		StopCoroutine("ReboundUp");
		m_eState = JState.NONE;
		gameObject.SetActive(false);
	}
	
	public void SetGridPosition(Vector2 _position)
	{
		m_gridPosition = _position;
	}
	
	public Vector2 GetGridPosition()
	{
		return m_gridPosition;
	}
	
	public Vector2 GetTargetGridPosition()
	{
		return m_targetGridPosition;
	}
	
	public void SetTargetGridPosition(Vector2 _targetPosition)
	{
		m_targetGridPosition = _targetPosition;
	}
	
	public void SetLaunchedSpecial(bool _special)
	{
		m_bNeedSpecialLaunch = _special;
	}
	
	public bool GetLaunchedSpecial()
	{
		return m_bNeedSpecialLaunch;
	}
	
	public void markTouched()
	{
		m_bIsTouched = true;
	}
	
	public void unmarkTouched()
	{
		m_bIsTouched = false;
	}
	
	public bool IsTouched()
	{
		return m_bIsTouched;
	}
	
	public bool IsSpecial()
	{
		// True only for the six red and purple line and cross types; MULTI and JOKER are not
		// special here.
		switch (m_eColorType)
		{
			case JColorType.ATTACK_RED_VERTICAL:
			case JColorType.ATTACK_RED_HORIZONTAL:
			case JColorType.ATTACK_RED_CROSS:
			case JColorType.MAGIC_PURPLE_VERTICAL:
			case JColorType.MAGIC_PURPLE_HORIZONTAL:
			case JColorType.MAGIC_PURPLE_CROSS:
				return true;
			default:
				return false;
		}
	}
	
	public void DeactiveBounding()
	{
		// Turns off this piece's BoxCollider.
		GetComponent<BoxCollider>().enabled = false;
	}
}
