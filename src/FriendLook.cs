/*
 * Shows a friend's hero as five layered animated sprites and performs timed helper actions for it.
 * Init must run first: it stores the friend code, activates the object, records the rest position
 * and starts idle clips chosen from FriendData. Each SetAction method stores an amount, raises the
 * busy flag and builds a tween chain. In that chain a random wait is followed by a short slide
 * right, whose completion calls the matching Do method to hand the amount to the game controller,
 * then a brief pause and a slide back, whose completion clears the flag. PauseActions and
 * ResumeActions act only on the most recently built chain.
 */
using UnityEngine;

public class FriendLook : MonoBehaviour 
{
	/// <summary>
	/// Each of these five part objects needs a tk2dSpriteAnimator, because Init uses the result of
	/// GetComponent on each one without a check.
	/// </summary>
	public GameObject	m_oBody;
	public GameObject 	m_oHead;
	public GameObject 	m_oHelmet;
	public GameObject 	m_oShield;
	public GameObject 	m_oWeapon;
	
	/// <summary>
	/// Set only by Init; m_bRandomFriend caches FriendData's random flag for the same code.
	/// </summary>
	private	string		m_sFriendCode;
	private	bool		m_bRandomFriend;
	/// <summary>
	/// Busy flag. It is true from a SetAction call until the slide-back tween completes and
	/// SetAvailable runs.
	/// </summary>
	private bool		m_bActionEnabled;
	/// <summary>
	/// Holds the amount from the latest SetAction call. The Do method reads it only when the
	/// forward slide ends, so a second SetAction before then replaces the amount the first chain
	/// will report.
	/// </summary>
	private int			m_iValue;
	/// <summary>
	/// Holds only the latest chain. Each SetAction replaces it, so earlier chains keep running but
	/// can no longer be paused or resumed from here.
	/// </summary>
	private	GoTweenChain m_oMoveTween;
	private	Transform 	m_oTransform;
	/// <summary>
	/// Rest position captured in Init. Both slides target absolute positions built from these
	/// values, so the hero returns to the same spot after every action.
	/// </summary>
	private float		m_fLocalX;
	private float		m_fLocalY;
	private float		m_fLocalZ;
	// Use this for initialization
	void Start () 
	{
		// Clears the busy flag when Unity first starts the component.
		m_bActionEnabled = false;
	}
	
	public string GetFriendCode()
	{
		return m_sFriendCode;
	}
	
	public bool GetFriendRandom()
	{
		return m_bRandomFriend;
	}
	
	/// <summary>
	/// Each part's clip name is a prefix, then the part code plus one padded to three digits, then
	/// Idle. For example, armor code 4 gives HeroArmor005Idle and armor code 41 gives
	/// HeroArmor042Idle.
	/// </summary>
	public void Init(string _sCodeFriend)
	{
		m_sFriendCode = _sCodeFriend;
		
		// The object is activated before its transform and rest coordinates are read below.
		this.gameObject.SetActive(true);
		
		m_oTransform = this.gameObject.transform;
		m_fLocalX = m_oTransform.localPosition.x;
		m_fLocalY = m_oTransform.localPosition.y;
		m_fLocalZ = m_oTransform.localPosition.z;
		
		// Integer Range excludes its upper bound, so the start frame is 1 to 4. All five parts
		// share this frame, so their idle loops stay in step with each other.
		int iFillFrame = UnityEngine.Random.Range( 1, 5 ); 
		m_bRandomFriend = FriendData.GetFriendRandom(_sCodeFriend);
		int iCodeNextFriend = FriendData.GetFriendArmor(_sCodeFriend);
		m_oBody.GetComponent<tk2dSpriteAnimator>().Stop();
		// The two range tests set the zero padding on the value plus one: 1 to 9 gets two zeros,
		// 10 to 99 gets one, and 100 and above gets none.
		if( iCodeNextFriend + 1 > 99 )
		{
			m_oBody.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroArmor"+ (iCodeNextFriend+1) + "Idle", iFillFrame );
		}
		else if( iCodeNextFriend + 1 > 9 )
		{
			m_oBody.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroArmor0"+ (iCodeNextFriend+1) + "Idle", iFillFrame );
		}
		else
		{
			m_oBody.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroArmor00"+ (iCodeNextFriend+1) + "Idle", iFillFrame );
		}
		
		int iCodeNextHead = FriendData.GetFriendHead(_sCodeFriend);
		m_oHead.GetComponent<tk2dSpriteAnimator>().Stop();
		if( iCodeNextHead + 1 > 99 )
		{
			m_oHead.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHead"+ (iCodeNextHead+1) + "Idle", iFillFrame );
		}
		else if( iCodeNextHead + 1 > 9 )
		{
			m_oHead.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHead0"+ (iCodeNextHead+1) + "Idle", iFillFrame );
		}
		else
		{
			m_oHead.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHead00"+ (iCodeNextHead+1) + "Idle", iFillFrame );
		}
		
		int iCodeNextHelmet = FriendData.GetFriendHelmet(_sCodeFriend);
		m_oHelmet.GetComponent<tk2dSpriteAnimator>().Stop();
		if( iCodeNextHelmet + 1 > 99 )
		{
			m_oHelmet.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHelmet"+ (iCodeNextHelmet+1) + "Idle", iFillFrame );
		}
		else if( iCodeNextHelmet + 1 > 9 )
		{
			m_oHelmet.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHelmet0"+ (iCodeNextHelmet+1) + "Idle", iFillFrame );
		}
		else
		{
			m_oHelmet.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHelmet00"+ (iCodeNextHelmet+1) + "Idle", iFillFrame );
		}
		
		int iCodeNextShield = FriendData.GetFriendShield(_sCodeFriend);
		m_oShield.GetComponent<tk2dSpriteAnimator>().Stop();
		if( iCodeNextShield + 1 > 99 )
		{
			m_oShield.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroShield"+ (iCodeNextShield+1) + "Idle", iFillFrame );
		}
		else if( iCodeNextShield + 1 > 9 )
		{
			m_oShield.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroShield0"+ (iCodeNextShield+1) + "Idle", iFillFrame );
		}
		else
		{
			m_oShield.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroShield00"+ (iCodeNextShield+1) + "Idle", iFillFrame );
		}
		
		// Weapon clips use the HeroSword prefix, unlike the other parts, whose prefix matches the
		// part name.
		int iCodeNextWeapon = FriendData.GetFriendWeapon(_sCodeFriend);
		m_oWeapon.GetComponent<tk2dSpriteAnimator>().Stop();
		if( iCodeNextWeapon + 1 > 99 )
		{
			m_oWeapon.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroSword"+ (iCodeNextWeapon+1) + "Idle", iFillFrame );
		}
		else if( iCodeNextWeapon + 1 > 9 )
		{
			m_oWeapon.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroSword0"+ (iCodeNextWeapon+1) + "Idle", iFillFrame );
		}
		else
		{
			m_oWeapon.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroSword00"+ (iCodeNextWeapon+1) + "Idle", iFillFrame );
		}
	}
	
	public bool IsActionEnabled()
	{
		return m_bActionEnabled;
	}
	
	/// <summary>
	/// Returns true only while the game controller has the enemy enabled and the enemy controller
	/// reports life above zero.
	/// </summary>
	bool CanAttack()
	{
		if(DataCache.getGameController().m_bEnemyEnabled	&&
			DataCache.getEnemyController().getEnemyLife() > 0)
		{
			return true;
		}	
		
		return false;
	}
	
	/// <summary>
	/// The chain waits 1 to 3 seconds, slides 20 units right in 0.2 s, calls DoActionAttack, waits
	/// 0.1 s, slides back in 0.2 s and then clears the busy flag. In total it takes about 1.5 to
	/// 3.5 seconds.
	/// </summary>
	public void SetActionAttack(int _iQuantity)
	{
		m_iValue = _iQuantity;
		
		m_bActionEnabled = true;
		
		float fDelay = UnityEngine.Random.Range( 1.0f, 3.0f );
		
		// Go.defaultEaseType is set through the type, so the change also applies to any tween
		// built later that relies on the default ease.
		Go.defaultEaseType = GoEaseType.Linear;
				
		// The false flag passes the vector as an absolute local target rather than an offset, so
		// the slide always ends 20 units right of the rest point.
		GoTween oMove1Tween = new GoTween( m_oTransform , 0.2f, new GoTweenConfig()
			.localPosition( new Vector3( m_fLocalX + 20.0f, m_fLocalY, m_fLocalZ ), false)
			, delegate( AbstractGoTween oTween )
			{
				DoActionAttack();
			});
				
		GoTween oMove2Tween = new GoTween( m_oTransform, 0.2f, new GoTweenConfig()
			.localPosition( new Vector3( m_fLocalX, m_fLocalY, m_fLocalZ ), false),
			delegate( AbstractGoTween oTween )
			{
				// Set Unavailable, Go Back up
				SetAvailable();	
			});
		
		// Each call builds a fresh chain. A chain already under way from an earlier call is not
		// stopped here.
		m_oMoveTween = new GoTweenChain();
		m_oMoveTween.appendDelay(fDelay).append(oMove1Tween).appendDelay( 0.1f ).append(oMove2Tween).play();
		m_oMoveTween.autoRemoveOnComplete = true;
	}
	
	/// <summary>
	/// Reports m_iValue to the game controller as a horde attack, then spawns a hit effect and
	/// plays one of two sounds.
	/// </summary>
	void DoActionAttack()
	{
		DataCache.getGameController().HordeAttackAction(m_iValue);
		
		// A new effect object is loaded and instantiated on every attack. It is placed under the
		// player controller's parent, so its local coordinates are in that parent's space.
		GameObject oAnimation = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/FXAnimationPrefab"));
		oAnimation.transform.parent = (DataCache.getPlayerController().gameObject).transform.parent;
		// x is fixed at 25, and y runs from 200 to 223 because the integer Range excludes 224.
		oAnimation.transform.localPosition = new Vector3(25,UnityEngine.Random.Range(200,224),0.0f);
		
		// Range(0,6) yields 0 to 5, picking one of the six effect clips with equal chance.
		int iRand = UnityEngine.Random.Range(0,6);
		switch(iRand)
		{
			case 0:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackA_FX");
				break;
			case 1:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackB_FX");
				break;
			case 2:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackC_FX");
				break;
			case 3:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackD_FX");
				break;
			case 4:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackF_FX");
				break;
			case 5:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackG_FX");
				break;
			default:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackA_FX");
				break;
		}

		// A return of 0 plays the first physical sound, and any other value plays the second.
		if(DataCache.getRandomClass().GetRandom0_1() == 0)
		{
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ATTACK_PHYSIC1);
		}
		else
		{
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ATTACK_PHYSIC2);
		}
	}
	
	/// <summary>
	/// Uses the same chain as SetActionAttack, but the forward slide ends in DoActionHeal, which
	/// only forwards the amount and spawns no effect.
	/// </summary>
	public void SetActionHeal(int _iQuantity)
	{
		m_iValue = _iQuantity;
		
		m_bActionEnabled = true;
				
		float fDelay = UnityEngine.Random.Range( 1.0f, 3.0f );
		
		Go.defaultEaseType = GoEaseType.Linear;
				
		GoTween oMove1Tween = new GoTween( m_oTransform , 0.2f, new GoTweenConfig()
			.localPosition( new Vector3( m_fLocalX + 20.0f, m_fLocalY, m_fLocalZ ), false)
			, delegate( AbstractGoTween oTween )
			{
				DoActionHeal();
			});
				
		GoTween oMove2Tween = new GoTween( m_oTransform, 0.2f, new GoTweenConfig()
			.localPosition( new Vector3( m_fLocalX, m_fLocalY, m_fLocalZ ), false),
			delegate( AbstractGoTween oTween )
			{
				// Set Unavailable, Go Back up
				SetAvailable();	
			});
		
		m_oMoveTween = new GoTweenChain();
		m_oMoveTween.appendDelay(fDelay).append(oMove1Tween).appendDelay( 0.1f ).append(oMove2Tween).play();
		m_oMoveTween.autoRemoveOnComplete = true;
	}
	
	void DoActionHeal()
	{
		DataCache.getGameController().HordeHealAction(m_iValue);
	}
	
	/// <summary>
	/// Uses the same chain as SetActionAttack; its midpoint calls DoActionDefense, which only
	/// forwards the amount.
	/// </summary>
	public void SetActionDefense(int _iQuantity)
	{
		m_iValue = _iQuantity;
		
		m_bActionEnabled = true;
				
		float fDelay = UnityEngine.Random.Range( 1.0f, 3.0f );
		
		Go.defaultEaseType = GoEaseType.Linear;
				
		GoTween oMove1Tween = new GoTween( m_oTransform , 0.2f, new GoTweenConfig()
			.localPosition( new Vector3( m_fLocalX + 20.0f, m_fLocalY, m_fLocalZ ), false)
			, delegate( AbstractGoTween oTween )
			{
				DoActionDefense();
			});
				
		GoTween oMove2Tween = new GoTween( m_oTransform, 0.2f, new GoTweenConfig()
			.localPosition( new Vector3( m_fLocalX, m_fLocalY, m_fLocalZ ), false),
			delegate( AbstractGoTween oTween )
			{
				// Set Unavailable, Go Back up
				SetAvailable();	
			});
		
		m_oMoveTween = new GoTweenChain();
		m_oMoveTween.appendDelay(fDelay).append(oMove1Tween).appendDelay( 0.1f ).append(oMove2Tween).play();
		m_oMoveTween.autoRemoveOnComplete = true;
	}
	
	void DoActionDefense()
	{
		DataCache.getGameController().HordeDefenseAction(m_iValue);
	}
	
	/// <summary>
	/// Uses the same chain as SetActionAttack; its midpoint calls DoActionMagic.
	/// </summary>
	public void SetActionMagic(int _iQuantity)
	{
		m_iValue = _iQuantity;
		
		m_bActionEnabled = true;
		
		float fDelay = UnityEngine.Random.Range( 1.0f, 3.0f );
		
		Go.defaultEaseType = GoEaseType.Linear;
				
		GoTween oMove1Tween = new GoTween( m_oTransform , 0.2f, new GoTweenConfig()
			.localPosition( new Vector3( m_fLocalX + 20.0f, m_fLocalY, m_fLocalZ ), false)
			, delegate( AbstractGoTween oTween )
			{
				DoActionMagic();
			});
				
		GoTween oMove2Tween = new GoTween( m_oTransform, 0.2f, new GoTweenConfig()
			.localPosition( new Vector3( m_fLocalX, m_fLocalY, m_fLocalZ ), false),
			delegate( AbstractGoTween oTween )
			{
				// Set Unavailable, Go Back up
				SetAvailable();	
			});
		
		m_oMoveTween = new GoTweenChain();
		m_oMoveTween.appendDelay(fDelay).append(oMove1Tween).appendDelay( 0.1f ).append(oMove2Tween).play();
		m_oMoveTween.autoRemoveOnComplete = true;
	}
	
	/// <summary>
	/// Reports the amount as a magic action, then shows the same six effect clips and two sounds as
	/// DoActionAttack.
	/// </summary>
	void DoActionMagic()
	{
		DataCache.getGameController().HordeMagicAction(m_iValue);
		
		GameObject oAnimation = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/FXAnimationPrefab"));
		oAnimation.transform.parent = (DataCache.getPlayerController().gameObject).transform.parent;
		oAnimation.transform.localPosition = new Vector3(25,UnityEngine.Random.Range(200,224),0.0f);
		
		int iRand = UnityEngine.Random.Range(0,6);
		switch(iRand)
		{
			case 0:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackA_FX");
				break;
			case 1:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackB_FX");
				break;
			case 2:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackC_FX");
				break;
			case 3:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackD_FX");
				break;
			case 4:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackF_FX");
				break;
			case 5:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackG_FX");
				break;
			default:
				oAnimation.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackA_FX");
				break;
		}

		if(DataCache.getRandomClass().GetRandom0_1() == 0)
		{
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ATTACK_PHYSIC1);
		}
		else
		{
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ATTACK_PHYSIC2);
		}
	}
	
	/// <summary>
	/// Uses the same chain as SetActionAttack; its midpoint calls DoActionMana, which only forwards
	/// the amount.
	/// </summary>
	public void SetActionMana(int _iQuantity)
	{
		m_iValue = _iQuantity;
		
		m_bActionEnabled = true;
				
		float fDelay = UnityEngine.Random.Range( 1.0f, 3.0f );
		
		Go.defaultEaseType = GoEaseType.Linear;
				
		GoTween oMove1Tween = new GoTween( m_oTransform , 0.2f, new GoTweenConfig()
			.localPosition( new Vector3( m_fLocalX + 20.0f, m_fLocalY, m_fLocalZ ), false)
			, delegate( AbstractGoTween oTween )
			{
				DoActionMana();
			});
				
		GoTween oMove2Tween = new GoTween( m_oTransform, 0.2f, new GoTweenConfig()
			.localPosition( new Vector3( m_fLocalX, m_fLocalY, m_fLocalZ ), false),
			delegate( AbstractGoTween oTween )
			{
				// Set Unavailable, Go Back up
				SetAvailable();	
			});
		
		m_oMoveTween = new GoTweenChain();
		m_oMoveTween.appendDelay(fDelay).append(oMove1Tween).appendDelay( 0.1f ).append(oMove2Tween).play();
		m_oMoveTween.autoRemoveOnComplete = true;
	}
	
	void DoActionMana()
	{
		DataCache.getGameController().HordeManaAction(m_iValue);
	}
	
	/// <summary>
	/// Called only from the completion of a slide-back tween, so IsActionEnabled stays true for the
	/// whole chain.
	/// </summary>
	void SetAvailable()
	{
		m_bActionEnabled = false;
	}
	
	/// <summary>
	/// m_oMoveTween is null until the first SetAction call, and only the latest chain is paused.
	/// </summary>
	public void PauseActions()
	{
		if(m_oMoveTween != null)
		{
			m_oMoveTween.pause();
		}
	}
	
	/// <summary>
	/// Calls play on the stored chain to continue it after PauseActions. It does nothing before the
	/// first SetAction.
	/// </summary>
	public void ResumeActions()
	{
		if(m_oMoveTween != null)
		{
			m_oMoveTween.play();
		}
	}
}
