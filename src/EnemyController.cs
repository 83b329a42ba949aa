/*
 * Runs the opponent for the selected level. In monster-battle level types it builds a monster
 * whose stats are scaled down by player modifiers, advances an attack timer each time step() is
 * called, and hurts the player on each attack; in other types it shows a random training dummy
 * and, for fetch quests, item particles. Incoming damage arrives through PhysicHurt, MagicHurt,
 * DamageHorde, DirectDamagePU or self-damage charges, and every path ends in ApplyDamage, which
 * lowers hit points unless the score shield is up. The slow, stop and attack-delay timers all act
 * on the frame time inside step(). IsAlive gates most actions and is false outside monster
 * battles.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class EnemyController : MonoBehaviour 
{
	
	private tk2dBaseSprite m_spriteEnemy;
	private tk2dSpriteAnimator m_pSpriteAnimator;
	private float m_fSpriteColor;
	private float m_fElapsedTime;
	private float m_fElapsedTimeAttack;
	/// <summary>
	/// Monster id from the level definition; every EnemiesDefinitions lookup and SkipTutorial's
	/// recomputation use it.
	/// </summary>
	private int m_iEnemyType;
	private int m_iMonsterHitPoints;
	private int m_iMonsterMaxHitPoints;
	private int m_iMonsterAttackPower;
	/// <summary>
	/// Seconds of scaled time between two attacks; step() compares m_fElapsedTimeAttack against it.
	/// </summary>
	private float m_fMonsterAttackTime;
	private int m_iDefenseValue;
	
	/// <summary>
	/// Per-element resistance percentages; Hurt subtracts each from the player's matching element
	/// power before that power boosts the damage.
	/// </summary>
	private int m_iFirePercent;
	private int m_iWaterPercent;
	private int m_iAirPercent;
	private int m_iEarthPercent;
	
	/// <summary>
	/// Cleared again in Awake, so only the four monster-battle level types end up true; IsAlive
	/// returns false whenever this is false.
	/// </summary>
	private bool m_bMonsterBattle = true;
	private float m_fTotalTime;
	/// <summary>
	/// Remaining real seconds of the slow effect; while above zero, step() scales attack progress
	/// to a quarter speed.
	/// </summary>
	public float m_fSlowTime;
	/// <summary>
	/// Remaining real seconds of the freeze effect; while above zero, the attack timer does not
	/// advance at all.
	/// </summary>
	public float m_fStopTime;
	
	private PlayerData	m_oPlayerData;
	private PlayerController	m_oPlayerController;
	/// <summary>
	/// Makes sure the death sound, effect and fade play once per death; Recover50PercentDamage
	/// clears it.
	/// </summary>
	private bool		m_bDisplayDead;
	
	/// <summary>
	/// Animator clip speed saved before a slow, so step() can restore it when the slow ends.
	/// </summary>
	private float m_fFPS;
	
	/// <summary>
	/// Self-damage charges: while above zero, each attack the enemy would make hits itself instead.
	/// </summary>
	private float  m_fAutoDamageTimes;
	/// <summary>
	/// Real seconds during which the attack timer is held still, set by the lunge and by incoming
	/// hits.
	/// </summary>
	private float m_fAttackActionDelay;
	
	public GameObject m_oEnemyPortrait;
	

	
	/// <summary>
	/// Game score needed before the shield drops; 0 outside score battles.
	/// </summary>
	private int m_iScoreToReach;
	public GameObject m_oEnemyShield;
	/// <summary>
	/// Only MONSTER_BATTLE_SCORE levels set this, and ApplyDamage absorbs hits while it is true.
	/// </summary>
	private bool		m_bShieldEnabled;
	

	
	public GameObject m_oFreezeAnim;
	public GameObject m_oSlowDownAnim;
	
	public GameObject m_oFetchParticles;
	
	public GameObject m_oIceblock;
	public GameObject m_oClock;
	
	
	void Awake() 
	{
		// Data gathering happens in Awake because the instance registers itself in DataCache here
		// for other objects to find.
		m_spriteEnemy = (tk2dBaseSprite)GetComponent(typeof(tk2dBaseSprite));
		DataCache.setEnemyController(this);
		m_oPlayerData = DataCache.getPlayerData();
		m_oPlayerController = DataCache.getPlayerController();
		DEFS.LEVELS_TYPES l_Type = LevelsDefinitions.getLevelType( DataCache.getLevelSelected() );
		
		m_bMonsterBattle = false;
		if (l_Type == DEFS.LEVELS_TYPES.MONSTER_BATTLE)
			m_bMonsterBattle = true;
		if (l_Type == DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS)
			m_bMonsterBattle = true;
		if (l_Type == DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE)
		{
			m_bMonsterBattle = true;
			m_bShieldEnabled = true;
		}
		if (l_Type == DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME)
			m_bMonsterBattle = true;
		
		
		
		
		if (!m_bShieldEnabled)
			m_oEnemyShield.SetActive(false);
		else
		{
			m_oEnemyShield.SetActive(true);
			m_oEnemyShield.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.6f);
		}
		
		if (m_bMonsterBattle)
		{
			m_iEnemyType = (int)(LevelsDefinitions.getLevelMonster( DataCache.getLevelSelected()));
			// Each stat is base * (1 - modifier/100), truncated; e.g. 200 base hit points with a
			// 25 life modifier gives 200 * 0.75 = 150.
			m_iMonsterHitPoints = (int)(EnemiesDefinitions.getHitPoints(m_iEnemyType) * (1f - m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ENEMY_LIFE) / 100f) );
			// The maximum is saved separately so the life bar and Recover50PercentDamage have a
			// cap.
			m_iMonsterMaxHitPoints = m_iMonsterHitPoints;
			m_iMonsterAttackPower = (int)(EnemiesDefinitions.getAttackPower(m_iEnemyType) * (1f - m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ENEMY_POWER) / 100f) );
			// The attack interval keeps fractions of a second, so 2.9 stays 2.9; a value of 0 lets the
			// enemy attack every frame.
			m_fMonsterAttackTime = (EnemiesDefinitions.getAttackTime(m_iEnemyType) * (1f - m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ENEMY_VELOCITY) / 100f)); 
			m_iDefenseValue = (int)(EnemiesDefinitions.getDefenseValue(m_iEnemyType) * (1f - m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ENEMY_DEFENSE) / 100f) ); 
			
			// Element resistances come straight from the definitions and are not scaled by player
			// modifiers.
			m_iFirePercent = EnemiesDefinitions.getFireDefense(m_iEnemyType);
			m_iWaterPercent = EnemiesDefinitions.getWaterDefense(m_iEnemyType);
			m_iAirPercent = EnemiesDefinitions.getAirDefense(m_iEnemyType);
			m_iEarthPercent = EnemiesDefinitions.getEarthDefense(m_iEnemyType);
			
			
			m_pSpriteAnimator = ((tk2dSpriteAnimator)GetComponent(typeof(tk2dSpriteAnimator)));
			
			m_pSpriteAnimator.Play(EnemiesDefinitions.getNameAnim(m_iEnemyType));
			
			m_oEnemyPortrait.GetComponent<tk2dSprite>().SetSprite(EnemiesDefinitions.GetEnemyPortrait(LevelsDefinitions.getLevelMonster( DataCache.getLevelSelected()) ));
			if (l_Type == DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE)
				m_iScoreToReach = LevelsDefinitions.getLevelScore( DataCache.getLevelSelected());
			else
				m_iScoreToReach = 0;
			
			
			// Workaround for pixel perfect engine 
			switch (LevelsDefinitions.getLevelMonster( DataCache.getLevelSelected())  )
			{
				// Monsters not listed keep the position set on the object itself.
				case DEFS.MONSTER_DEF.E_EEL:
				case DEFS.MONSTER_DEF.E_BASILISC:
					gameObject.transform.localPosition = new Vector3(35, 218, 0);
				break;
				case DEFS.MONSTER_DEF.E_CROCODILE:
				case DEFS.MONSTER_DEF.E_HOUND_DEMON_LAB:
					gameObject.transform.localPosition = new Vector3(35, 216, 0);
				break;
				case DEFS.MONSTER_DEF.E_MORLUCK_FISH:
					gameObject.transform.localPosition = new Vector3(35, 214, 0);
				break;
			}
			

		}
		else
		{
			// The integer Range excludes its upper bound, so this yields 1 to 6; the default
			// branch is only a fallback.
			int l_iRand = UnityEngine.Random.Range(1, 7);
			switch (l_iRand)
			{
				case 1:
				default:
					m_spriteEnemy.SetSprite("EnemyDummy");
				break;
				case 2:
					m_spriteEnemy.SetSprite("EnemyDummyArrows");
				break;
				case 3:
					m_spriteEnemy.SetSprite("EnemyDummyBasket");
				break;
				case 4:
					m_spriteEnemy.SetSprite("EnemyDummyLance");
				break;
				case 5:
					m_spriteEnemy.SetSprite("EnemyDummyNoHead");
				break;
				case 6:
					m_spriteEnemy.SetSprite("EnemyDummySword");
				break;
			}
			
			switch (l_Type)
			{
			case DEFS.LEVELS_TYPES.FETCHQUEST:
			case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
			case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
				// Fetch-quest levels prepare the item particles here; LaunchFetchItem later fires
				// them.
				m_oFetchParticles.SetActive(true);
				m_oFetchParticles.GetComponent<tk2dParticleSystemFloor>().SetSprite( LevelsDefinitions.getFetchQuestItemString( DataCache.getLevelSelected() ) ) ;
				m_oFetchParticles.GetComponent<tk2dParticleSystemFloor>().Build();
				m_oFetchParticles.GetComponent<tk2dParticleSystemFloor>().ReloadParticles();
				break;
			}
		
			
		}
		
		m_fTotalTime = 0;
		m_fSlowTime = 0;		
		
		// Starts with no hold on the attack timer, so the first attack is paced only by
		// m_fMonsterAttackTime.
		m_fAttackActionDelay = 0f;
	}
	
	public void LaunchFetchItem()
	{
		
		// Only the object reference is checked, so a fetch item can be launched in any level type
		// that has the particles assigned.
		if (m_oFetchParticles != null)
		{
			m_oFetchParticles.GetComponent<tk2dParticleSystemFloor>().Launch(1);
			// The smoke takes the particles' parent and local position, so it appears where the
			// item is released.
			GameObject l_oParticleSmoke = (GameObject)GameObject.Instantiate( (GameObject)Resources.Load("Prefabs/JewelSmoke") );
			l_oParticleSmoke.transform.parent = m_oFetchParticles.transform.parent;
			l_oParticleSmoke.transform.localPosition = m_oFetchParticles.transform.localPosition;
		}
		
	}
	
	void Start() 
	{
		m_fElapsedTime = 0f;
		m_fElapsedTimeAttack = 0f;
		// Fetched again here, in addition to Awake, so the reference is refreshed once all objects
		// have run Awake.
		m_oPlayerController = DataCache.getPlayerController();
		// The slow and freeze visuals start hidden; the Enable methods fade them in.
		m_oFreezeAnim.SetActive(false);
		m_oSlowDownAnim.SetActive(false);
	}
	
	public void SetTutorialLife()
	{
		// Has no effect outside monster battles, where hit points are never used.
		if (m_bMonsterBattle)
		{
			// A one-point monster lets the tutorial finish with a single hit; the life bar is
			// reset to match.
			m_iMonsterHitPoints = 1;
			m_iMonsterMaxHitPoints = 1;
			DataCache.getGameController().GetEnemyLifeBar().InitializeLife(1);
		}
	}
	
	public void SkipTutorial()
	{
		// Recomputes the same modified hit points as Awake, undoing SetTutorialLife.
		m_iMonsterHitPoints = (int)(EnemiesDefinitions.getHitPoints(m_iEnemyType) * (1f - m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ENEMY_LIFE) / 100f) );
		m_iMonsterMaxHitPoints = m_iMonsterHitPoints;
	}
	
	
	
	/// <summary>
	/// Driven by an outside caller rather than Update, so the enemy only advances when the game
	/// loop asks it to.
	/// </summary>
	public void step (){
		if (!IsAlive())
			return;
		// During the tutorial the enemy never attacks.
		if (DataCache.getGameController().m_bTutorialEnabled)
			return;
		// l_fTiempo is the time credited to the attack timer; the steps below can shrink it or
		// zero it.
		float l_fTiempo = Time.deltaTime;
		
		m_fTotalTime += l_fTiempo;
		
		
		
		if (m_fSlowTime > 0)
		{
			
			// The slow counts down in real time, so a 10 s slow lasts 10 real seconds while the
			// attack timer gets only 2.5 s of progress.
			m_fSlowTime -= Time.deltaTime;
			l_fTiempo *= 0.25f;			
			
			// When the slow ends, the clip speed saved by EnableSlowAttackTime is put back and the
			// visuals fade out.
			if (m_fSlowTime <= 0)
			{
				m_fSlowTime = 0;
				gameObject.GetComponent<tk2dSpriteAnimator>().ClipFps = m_fFPS;
				
				Helpers.FadeOutDeactive(m_oSlowDownAnim, 0.3f);
				Helpers.FadeOutDeactive(m_oClock, 0.3f);
			}
		
		}
		
		// Checked after the slow, so a freeze overrides a slow while both are running; both keep
		// counting down together.
		if (m_fStopTime > 0)
		{
			
			m_fStopTime -= Time.deltaTime;
			l_fTiempo = 0;
			
			if (m_fStopTime <= 0)
			{
				m_fStopTime = 0;
				// Pairs with the Pause in EnableStopAttackTime.
				gameObject.GetComponent<tk2dSpriteAnimator>().Resume();
				
				Helpers.FadeOutDeactive(m_oFreezeAnim, 0.3f);
				Helpers.FadeOutDeactive(m_oIceblock, 0.3f);
				
			}
		}
		
		
		// Holds the attack timer while an attack or hit reaction is in progress, so attacks don't
		// chain back to back.
		if (m_fAttackActionDelay > 0)
		{
			m_fAttackActionDelay -= Time.deltaTime;
			l_fTiempo = 0;
			
			if (m_fAttackActionDelay <= 0)
				m_fAttackActionDelay = 0;
		}
		
		
		m_fElapsedTime += l_fTiempo;
		m_fElapsedTimeAttack  += l_fTiempo;
		
		
		// The timer is reset to 0, not reduced by the interval, so leftover time past the
		// threshold is dropped.
		if(m_fElapsedTimeAttack >= m_fMonsterAttackTime)
		{
			m_fElapsedTimeAttack = 0;
			MovementAttack();
		}
		
	}
	
	public void EnableSlowAttackTime(int _iLevel)
	{
		// Each level lasts 5 seconds, e.g. level 2 slows for 10 s. The original clip speed is
		// stored to be restored when the slow ends; casting again during a slow keeps the first
		// stored speed.
		bool l_bAlreadySlow = m_fSlowTime > 0;
		m_fSlowTime = (5 * _iLevel);
		Helpers.FadeInActive(m_oSlowDownAnim);
		
		if (!l_bAlreadySlow)
			m_fFPS = gameObject.GetComponent<tk2dSpriteAnimator>().ClipFps;
		gameObject.GetComponent<tk2dSpriteAnimator>().ClipFps = m_fFPS * 0.25f;
		
		
		Helpers.FadeInActive(m_oClock);
			
	}
	
	/// <summary>
	/// Each level lasts 5 seconds; a new call replaces the remaining time rather than adding to it,
	/// e.g. level 1 cast with 8 s left leaves 5 s.
	/// </summary>
	public void EnableStopAttackTime(int _iLevel)
	{
		m_fStopTime = (5 * _iLevel);
		
		Helpers.FadeInActive(m_oFreezeAnim);
		Helpers.FadeInActive(m_oIceblock);
		gameObject.GetComponent<tk2dSpriteAnimator>().Pause();
	}
	
	private void MovementAttack()
	{		
		// While charges remain, the enemy's own attack power is turned on itself, and the player
		// is not hurt.
		if (m_fAutoDamageTimes > 0)
		{
			m_fAutoDamageTimes--;
			DoAutoDamage(m_iMonsterAttackPower);
		}
		else
		{
			
			// The ease goes through Go's shared default, so each tween-building method here sets
			// it again just before creating its tween.
			Go.defaultEaseType = GoEaseType.BackIn;
			// A 0.2 s lunge 10 units to the left; its completion callback starts the return move
			// and lands the hit.
			GoTween l_Move = new GoTween(transform, 0.2f, new GoTweenConfig().position(new Vector3(transform.position.x - 10, transform.position.y, transform.position.z),  false), (c) =>
			{
				
				MovementAttackBack();
			});
			Go.addTween(l_Move);
			
			// Adds 0.4 s of hold, which covers the lunge and the return tween before the attack
			// timer moves again.
			m_fAttackActionDelay += 0.4f;
		}		
	}
	
	private void MovementAttackBack()
	{
		Go.defaultEaseType = GoEaseType.BackOut;
		GoTween l_MoveB = new GoTween(transform, 0.2f, new GoTweenConfig().position(new Vector3(transform.position.x + 10, transform.position.y, transform.position.z),  false));
		Go.addTween(l_MoveB);
		
		// The player is hurt as the enemy moves back, after the lunge has finished.
		DataCache.getPlayerController().Hurt(m_iMonsterAttackPower);
	}
	
	public void EnableAutoHurt(int _iLevel)
	{
		// Level 0 still gives one charge; level 2 gives three self-hits.
		m_fAutoDamageTimes = 1 + _iLevel;
	}
	
	public bool IsAlive()
	{
		if (!m_bMonsterBattle)
			return false;
		
		// Has a side effect: negative hit points are clamped to 0, so getEnemyLife never reports a
		// value below zero after this check.
		if (m_iMonsterHitPoints < 1)
		{
			m_iMonsterHitPoints = 0;
			return false;	
		}		
		return true;	
	}	
	/// <summary>
	/// Callers pass damage as a negative number, and the value is added to hit points.
	/// </summary>
	private void ApplyDamage(int _iValue)
	{
		if (m_bShieldEnabled)
		{
			// Once the score is reached, the hit that breaks the shield is absorbed and deals no
			// damage; later hits go through.
			if (m_iScoreToReach <= DataCache.getGameController().getGameScore())
			{
				m_bShieldEnabled = false;
				m_oEnemyShield.SetActive(false);
				DataCache.getGameController().DoBlueEffect();
				
			}
			else
			{
				// While the score is short, the shield flashes from 0.4 to full alpha and back to
				// its resting 0.6 over 0.2 s, and the hit is absorbed.
				m_oEnemyShield.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.4f);
				
				
				GoTween l_GT = new GoTween( m_oEnemyShield.GetComponent<tk2dSprite>(), 0.1f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 1f), false));
				GoTween l_GT2 = new GoTween( m_oEnemyShield.GetComponent<tk2dSprite>(), 0.1f, new GoTweenConfig().colorProp("color", new Color(1, 1, 1, 0.6f), false));
				
				GoTweenChain l_Chain = new GoTweenChain();
				l_Chain.append(l_GT).append(l_GT2).play();
				
				
				
				// Lets the tween library drop the chain once it has played, since nothing here
				// keeps a reference to it.
				l_Chain.autoRemoveOnComplete = true;
				
				
			}
		}
		else
		{
		
			m_iMonsterHitPoints += _iValue;
			LaunchDamageNumber(_iValue * -1 );
			
			// The damage is turned back into a positive number so it can be compared with the
			// stored best-hit achievement.
			int higherDamage = (_iValue * -1);
			int currentAchievement = m_oPlayerData.GetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.A_MAX_DAMAGE);
			
			
			if (higherDamage > currentAchievement)
				m_oPlayerData.SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.A_MAX_DAMAGE, higherDamage);
			// The life bar gets the raw value, which can be negative before IsAlive clamps the
			// field.
			DataCache.getGameController().GetEnemyLifeBar().SetValue(m_iMonsterHitPoints);
		}
		
		
	}
	
	// Automatic Damage			
	private void DoAutoDamage(int _iDamage)
	{
		
		// Self-damage ignores defense and elements; it uses the full attack power.
		if (!IsAlive()) 
			return;
		LaunchDamageNumber(_iDamage );
		
		if ( DataCache.getRandomClass().GetRandom0_1() == 0)
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ENEMY_GET_DAMAGE1);
		else
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ENEMY_GET_DAMAGE2);
		
		ApplyDamage(-_iDamage);
			
		
		if (!IsAlive())
			DisplayDeadAnim();			
		else
		{
			// Purple tint as hit feedback; ColorBack restores white 0.05 s later if the enemy
			// survived.
			m_spriteEnemy.color = new Color(0.58f, 0.14f, 1f);
			StartCoroutine("ColorBack");
		}
		
			
	}
	
	/// Special Behaviours
	
	public void PhysicHurt(int _iDamage)
	{
		
		// Defense is subtracted in full, with a floor of 1, e.g. 12 damage against 5 defense deals
		// 7 and 3 damage deals 1.
		int l_iValue = _iDamage - m_iDefenseValue;
		
		if (l_iValue < 1)
			l_iValue = 1;
		
		
		
		Hurt (l_iValue);
		
	}
	
	public void MagicHurt(int _iDamage)
	{
		m_oPlayerController.DoAttackMagic();
		
		
		// Magic ignores half the defense, truncated, e.g. defense 5 counts as 2, so 12 damage
		// deals 10.
		int l_iValue = _iDamage - (int)(m_iDefenseValue * 0.5f);
		
		if (l_iValue < 1)
			l_iValue = 1;						
		
		Hurt(l_iValue);
		
	}
	
	public void Hurt (int _iDamage)
	{		
		if (!IsAlive())	
			return;		
		// Signals the game controller that a follow-up check is needed after this hit.
		DataCache.getGameController().setCheckAfterActive(true);
		if ( DataCache.getRandomClass().GetRandom0_1() == 0)
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ENEMY_GET_DAMAGE1);
		else
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ENEMY_GET_DAMAGE2);
		GameObject l_oTempFXObject;
		Vector2 pos;
		Color32 lColor;
		Color32 lSecondaryColor;
		
		// The blood particles are skipped on slow devices and while the shield would absorb the
		// hit.
		if (!DataCache.SLOW_DEVICE && !m_bShieldEnabled)
		{
			pos = new Vector2( (transform.position.x - DataCache.getGameController().m_oParticlesDamage.transform.position.x), 
				(transform.position.y - DataCache.getGameController().m_oParticlesDamage.transform.position.y) );
			lColor = new Color32(149, 36, 0, 255);
			lSecondaryColor = new Color32(198, 54, 9, 255);
			DataCache.getGameController().m_oParticlesDamage.LaunchWithPositionAndColor(new Vector2(pos.x, pos.y), lColor, lSecondaryColor, 0);
		}
		
		// Each element block spends all of the player's stored units of that element on this hit
		// and deals its damage separately, before the base damage at the end.
		if (m_oPlayerController.FireUnits > 0)
		{
			
			int l_iFinalDamage = _iDamage;
			int l_iPUSize = m_oPlayerController.FireUnits;
			
			int l_iPUPowerOnReduction = m_oPlayerController.FirePower;
			
			// Subtracting the full size always leaves the player with zero units of this element.
			m_oPlayerController.FireUnits -= l_iPUSize;
			l_iPUPowerOnReduction -= m_iFirePercent;
			
			// Integer division: 1 to 9 units give a factor of 1 and 10 to 19 give 2, so the factor
			// rises only every 10 units.
			float PUFactor = 1 + (l_iPUSize / 10);
			
			
			// Damage times (2 * factor + 1), raised by (element power - enemy resistance) percent,
			// then cut to a tenth; e.g. 10 damage, 5 units, power 20, resistance 10: 10 * 3 = 30,
			// +10% = 33, truncated to 3.
			float l_fPow = l_iFinalDamage * 1f * ( (float)(PUFactor * 2.0f) +1);
			l_fPow = l_fPow + (l_fPow * l_iPUPowerOnReduction / 100f);
			
			
			
			l_iFinalDamage = (int)((float)l_fPow * 0.1f);
			
			
			
			// Only negative results are raised to 1.
			if (l_iFinalDamage < 0)
				l_iFinalDamage = 1;
			
			
			l_oTempFXObject = (GameObject)GameObject.Instantiate( (GameObject)Resources.Load("Prefabs/FXAnimationPrefab") );
			l_oTempFXObject.transform.parent = gameObject.transform.parent.transform;
			l_oTempFXObject.transform.localPosition = gameObject.transform.localPosition;
			
			// The effect tier follows the units spent: under 4 uses tier A, 4 to 6 tier B, 7 or
			// more tier C.
			if (l_iPUSize < 4)
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayFireA();
			else
			if (l_iPUSize < 7)
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayFireB();
			else
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayFireC();
			
			
			
			ApplyDamage( - l_iFinalDamage );
			
		
		}
		
		// Same formula and tiers as fire, using water units, power and resistance.
		if (m_oPlayerController.WaterUnits > 0)
		{
			int l_iFinalDamage = _iDamage;
			int l_iPUSize = m_oPlayerController.WaterUnits;
			int l_iPUPowerOnReduction = m_oPlayerController.WaterPower;
			m_oPlayerController.WaterUnits -= l_iPUSize;
			l_iPUPowerOnReduction -= m_iWaterPercent;
			float PUFactor = 1 + (l_iPUSize / 10);
			
			
			float l_fPow = l_iFinalDamage * 1f * ( (float)(PUFactor * 2.0f) +1);
			l_fPow = l_fPow + (l_fPow * l_iPUPowerOnReduction / 100f);
			l_iFinalDamage = (int)((float)l_fPow * 0.1f);
			
			
			if (l_iFinalDamage < 0)
				l_iFinalDamage = 1;
			
			
			l_oTempFXObject = (GameObject)GameObject.Instantiate( (GameObject)Resources.Load("Prefabs/FXAnimationPrefab") );
			l_oTempFXObject.transform.parent = gameObject.transform.parent.transform;
			l_oTempFXObject.transform.localPosition = gameObject.transform.localPosition;
			if (l_iPUSize < 4)
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayWaterA();
			else
			if (l_iPUSize < 7)
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayWaterB();
			else
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayWaterC();
			
			
			ApplyDamage ( -l_iFinalDamage );
			
		}
		
		// Same formula and tiers as fire, using air units, power and resistance.
		if (m_oPlayerController.AirUnits > 0)
		{
			int l_iFinalDamage = _iDamage;
			int l_iPUSize = m_oPlayerController.AirUnits;
			int l_iPUPowerOnReduction = m_oPlayerController.AirPower;
			m_oPlayerController.AirUnits -= l_iPUSize;
			l_iPUPowerOnReduction -= m_iAirPercent;
			
			float PUFactor = 1 + (l_iPUSize / 10);
			
			
			float l_fPow = l_iFinalDamage * 1f * ( (float)(PUFactor * 2.0f) +1);
			l_fPow = l_fPow + (l_fPow * l_iPUPowerOnReduction / 100f);
			
			
			l_iFinalDamage = (int)((float)l_fPow * 0.1f);
			
			
			
			if (l_iFinalDamage < 0)
				l_iFinalDamage = 1;
			
			
			l_oTempFXObject = (GameObject)GameObject.Instantiate( (GameObject)Resources.Load("Prefabs/FXAnimationPrefab") );
			l_oTempFXObject.transform.parent = gameObject.transform.parent.transform;
			l_oTempFXObject.transform.localPosition = gameObject.transform.localPosition;
			
			if (l_iPUSize < 4)
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayAirA();
			else
			if (l_iPUSize < 7)
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayAirB();
			else
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayAirC();
			
			
			
			ApplyDamage( - l_iFinalDamage );
			
			
		}
		
		// Same formula and tiers as fire, using earth units, power and resistance.
		if (m_oPlayerController.EarthUnits > 0)
		{
			int l_iFinalDamage = _iDamage;
			int l_iPUSize = m_oPlayerController.EarthUnits;
			int l_iPUPowerOnReduction = m_oPlayerController.EarthPower;
			m_oPlayerController.EarthUnits -= l_iPUSize;
			l_iPUPowerOnReduction -= m_iEarthPercent;
			
			float PUFactor = 1 + (l_iPUSize / 10);
			
			
			float l_fPow = l_iFinalDamage * 1f * ( (float)(PUFactor * 2.0f) +1);
			l_fPow = l_fPow + (l_fPow * l_iPUPowerOnReduction / 100f);
			
			
			l_iFinalDamage = (int)((float)l_fPow * 0.1f);
			
			
			
			if (l_iFinalDamage < 0)
				l_iFinalDamage = 1;
			
			
			l_oTempFXObject = (GameObject)GameObject.Instantiate( (GameObject)Resources.Load("Prefabs/FXAnimationPrefab") );
			l_oTempFXObject.transform.parent = gameObject.transform.parent.transform;
			l_oTempFXObject.transform.localPosition = gameObject.transform.localPosition;
			
			if (l_iPUSize < 4)
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayEarthA();
			else
			if (l_iPUSize < 7)
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayEarthB();
			else
				l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayEarthC();
			
			
			
			ApplyDamage( - l_iFinalDamage );
			
		
		}
		
		// The base hit lands after any element hits, each as its own ApplyDamage, so each can show
		// its own number and be absorbed by the shield on its own.
		ApplyDamage(-_iDamage);
		
		
		if (!IsAlive())
			DisplayDeadAnim();			
		else
		{
			m_spriteEnemy.color = new Color(0.58f, 0.14f, 1f);
			StartCoroutine("ColorBack");
		}
		
		// A short hold on the attack timer for each hit taken.
		m_fAttackActionDelay += 0.1f;
	}
	
	private void LaunchDamageNumber(int _iNum)
	{
		if (!DataCache.SLOW_DEVICE)
		{
			// Damage numbers come from a pool held by the game controller; when none is free, the
			// number is simply not shown.
			GameObject l_oScoreNumber = DataCache.getGameController().GetFirstScoreTextAvailable();
			if (l_oScoreNumber != null)
			{
				l_oScoreNumber.transform.parent = gameObject.transform.parent;
				// Random offsets spread numbers around the enemy: x from -15 to 14, y from -15 to
				// 4, since the integer Range excludes its maximum.
				l_oScoreNumber.transform.position = new Vector3(gameObject.transform.position.x + UnityEngine.Random.Range(-15, 15), gameObject.transform.position.y + UnityEngine.Random.Range(-15, 5), gameObject.transform.position.z);
				ScoreTextController l_oScoreController = l_oScoreNumber.GetComponent<ScoreTextController>();
				l_oScoreController.LaunchAsDamage(_iNum);
			}
		}
		
	}
	
	public void DirectDamagePU(int _iLevel)
	{
		if (!IsAlive())
			return;
		// Fixed damage of 100 per level, ignoring defense and elements, e.g. level 3 deals 300.
		int l_iDamage = _iLevel * 100;
		
		ApplyDamage(-l_iDamage);
			
		if ( DataCache.getRandomClass().GetRandom0_1() == 0)
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ENEMY_GET_DAMAGE1);
		else
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ENEMY_GET_DAMAGE2);
		
		if (!IsAlive())
			DisplayDeadAnim();			
		else
		{
			m_spriteEnemy.color = new Color(0.58f, 0.14f, 1f);
			StartCoroutine("ColorBack");
		}
		
	}
	
	
	public void DamageHorde(int _iDamage)
	{
		if (IsAlive())
		{
			// Defense applies with a floor of 1 as in PhysicHurt, but no element units are spent.
			_iDamage -= m_iDefenseValue;
			
			if (_iDamage < 1)
				_iDamage = 1;
			
			
			ApplyDamage(-_iDamage);
			LaunchDamageNumber(_iDamage);
			
			if (!IsAlive())
				DisplayDeadAnim();			
			else
			{
				m_spriteEnemy.color = new Color(0.58f, 0.14f, 1f);
				StartCoroutine("ColorBack");
			}
			
			m_fAttackActionDelay += 0.1f;
		}
		
	}
	
	
	
	
	/// <summary>
	/// Started by name through StartCoroutine, so renaming it breaks those calls without a compile
	/// error.
	/// </summary>
	private IEnumerator ColorBack()
	{
		yield return new WaitForSeconds(0.05f);
		// Skipped once the enemy is dead, so the death fade isn't overwritten by a white color.
		if (IsAlive())
		{
			m_fSpriteColor = 1f;
			Color white_color = new  Color(m_fSpriteColor, m_fSpriteColor, m_fSpriteColor);
			m_spriteEnemy.color = white_color;
		}
	}
	
	
	public int getEnemyLife()
	{
		return m_iMonsterHitPoints;
		
	}
	
	public float getEnemyAttackTime()
	{
		return m_fMonsterAttackTime;
	}
	
	/// <summary>
	/// Together with getEnemyAttackTime this gives the attack progress, e.g. 1.5 s elapsed of a 3 s
	/// interval is halfway.
	/// </summary>
	public float getAttackElapsedTime()
	{
		return m_fElapsedTimeAttack;
	}
	
	
	private void DisplayDeadAnim()
	{
		if (!m_bDisplayDead)
		{
			
			
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ENEMY_DIE);
			m_bDisplayDead = true;
			
			
			// The death effect is parented to the enemy at its origin, so it stays on the enemy.
			GameObject l_oTempFXObject = (GameObject)GameObject.Instantiate( (GameObject)Resources.Load("Prefabs/FXAnimationPrefab") );
			l_oTempFXObject.GetComponent<FXAnimationPrefab>().PlayAnimDead();
			l_oTempFXObject.transform.parent = gameObject.transform;
			l_oTempFXObject.transform.localPosition = new Vector3(0, 0, 0);
			

			Go.defaultEaseType = GoEaseType.Linear;
			// Fades the sprite alpha to 0 over 0.5 s; nothing in this code fades it back in.
			GoTween l_moveRight = new GoTween(gameObject.GetComponent<tk2dSprite>(), 0.5f, new GoTweenConfig().colorProp("color", new Color(1,1,1,0), false));	
			
			
			Go.addTween(l_moveRight);
			// Signals the game controller after a death as well as after each hit.
			DataCache.getGameController().setCheckAfterActive(true);
		}
	}
	
	public void MagicAppear()
	{
		// Starts from black and tweens to full white over 0.5 s.
		m_spriteEnemy.color = new Color(0, 0, 0);		
		Go.defaultEaseType = GoEaseType.Linear;
		GoTween lLight = new GoTween(gameObject.GetComponent<tk2dSprite>(), 0.5f, new GoTweenConfig().colorProp("color", new Color(1,1,1,1), false));	
		Go.addTween(lLight);
	}
	
	public int Recover50PercentDamage()
	{
		// Half the maximum, truncated, e.g. max 150 heals 75; the result is capped at the maximum,
		// but the uncapped 75 is still returned.
		int l_iRecoverAmount = (int)(m_iMonsterMaxHitPoints * 0.5f);
		
		m_iMonsterHitPoints += l_iRecoverAmount;
		if (m_iMonsterHitPoints > m_iMonsterMaxHitPoints )
			m_iMonsterHitPoints = m_iMonsterMaxHitPoints ;
		DataCache.getGameController().GetEnemyLifeBar().SetValue(m_iMonsterHitPoints);
		
		// Lets DisplayDeadAnim play again if the enemy dies after being revived.
		m_bDisplayDead = false;
		return l_iRecoverAmount;
	}
	
}
