/*
 * Drives the player fighter in a turn-queued battle: it holds life, mana, the five stat totals,
 * timed shields, curse charges, combo state and power-up counters, and it plays the matching
 * sprites and effects. Other code queues physical or magical hits through the Add…Attack methods.
 * Each external call to Step then slides the player forward, spends one queued hit per call
 * against the EnemyController, and slides back once the queue is empty. Awake must run before
 * Start, and Start needs DataCache to already hold the player data and the GameController. Curse
 * charges are shared by attacks, heals, mana gains and shields: each of these uses up one charge
 * and halves or shrinks its effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
   /// <summary>
   /// The five body-part transforms are layered pieces of one character. Awake reads a sprite and
   /// an animator from each, so every one must be assigned and carry both components.
   /// </summary>
   public Transform m_oPlayerBody;
   public Transform m_oPlayerHead;
   public Transform m_oPlayerHelmet;
   public Transform m_oPlayerShield;
   public Transform m_oPlayerWeapon;

   /// <summary>
   /// These are cached in Awake, so that Hurt and ColorBack can tint all five parts together.
   /// </summary>
   private tk2dBaseSprite m_oSpritePlayerBody;
   private tk2dBaseSprite m_oSpritePlayerHead;
   private tk2dBaseSprite m_oSpritePlayerHelmet;
   private tk2dBaseSprite m_oSpritePlayerShield;
   private tk2dBaseSprite m_oSpritePlayerWeapon;

   /// <summary>
   /// Each of these is given its idle clip by RebuildPlayerAnimations, and each is stopped on
   /// death.
   /// </summary>
   private tk2dSpriteAnimator m_animationPlayerBody;
   private tk2dSpriteAnimator m_animationPlayerHead;
   private tk2dSpriteAnimator m_animationPlayerHelmet;
   private tk2dSpriteAnimator m_animationPlayerShield;
   private tk2dSpriteAnimator m_animationPlayerWeapon;

   /// <summary>
   /// FIFO queue of pending hits. Step takes the entry at index 0, and RemoveListAttack empties it
   /// on death.
   /// </summary>
   private List<AttackType> m_oAttackList;
   /// <summary>
   /// This is true while a hit is in flight. Step will not start another hit until it clears:
   /// FinishAttackPhysical clears it 0.3 s after a physical hit, and MovementMagicFinish clears it
   /// after a cast.
   /// </summary>
   private bool m_bAttackAction;
   /// <summary>
   /// This is true once the forward tween has finished. Queued hits are only spent while the player
   /// stands in attack position.
   /// </summary>
   private bool m_bAttackPosition;
   /// <summary>
   /// This is true while a move tween runs, which keeps Step from stacking a second forward or
   /// backward tween.
   /// </summary>
   private bool m_bDisplacing;
   private QuakeCamera m_oQuakeCamera;

   /// <summary>
   /// This is the grey level written to the tint of all five parts. Both Hurt and ColorBack set it
   /// to 1 (white).
   /// </summary>
   private float m_fSpriteColor;

   /// <summary>
   /// This scales physical damage as damage*(1+multiplier*0.25). DoAttackPhysic and DoAttackMagic
   /// set it to 1+combo count, and Step puts it back to 1 when the combo timer runs out.
   /// </summary>
   public float m_fDamageMultiplier = 1.0f;
  
   private EnemyController m_oEnemyController;

   /// <summary>
   /// Total life is the cap that heals clamp to. BuildAttributes resets both the total and the
   /// current value from the player data.
   /// </summary>
   private int m_iPlayerTotalLife;
   private int m_iPlayerLife;
   private int m_iPlayerTotalMana;
   private int m_iPlayerMana;
   /// <summary>
   /// This counts seconds of shield left. Step subtracts frame time from it and hides the shield
   /// when it reaches 0.
   /// </summary>
   private float m_fDefenseTimeLeft;
   /// <summary>
   /// Start sets this to true with zero time left, so the first Step while alive turns the shield
   /// back off.
   /// </summary>
   private bool m_bDefenseEnabled;
   private GameObject m_oAnimationShield;

   /// <summary>
   /// Curse charges left. AddCurse raises the count, and each physical hit, successful cast, life
   /// gain, mana gain or shield gain uses one while halving or shrinking its effect.
   /// </summary>
   private int m_iCursesActives;
   private GameObject m_oAnimationCurse;


   /// <summary>
   /// Element power is the sum of the percentage mod and the flat mod for that element, rebuilt in
   /// BuildAttributes.
   /// </summary>
   private int m_iFirePower;
   private int m_iEarthPower;
   private int m_iWaterPower;
   private int m_iAirPower;

   /// <summary>
   /// Element unit counters are only exposed through the properties here. Start and death set them
   /// to zero.
   /// </summary>
   private int m_iFireUnits;
   private int m_iEarthUnits;
   private int m_iWaterUnits;
   private int m_iAirUnits;

   private PlayerData m_oPlayerData;
   /// <summary>
   /// Start computes this once as the magic attribute plus the magic mod. It sets both the mana
   /// needed to cast and the mana each cast costs, and BuildAttributes does not refresh it.
   /// </summary>
   private int m_iMagicLevel;
   private GameController m_oGameController;

   /// <summary>
   /// Combo window in seconds. Each combo attack adds 1, Step counts it down, and when it hits 0
   /// the combo count and multiplier are reset.
   /// </summary>
   private float m_fComboDamageTime;
   /// <summary>
   /// Count of same-type attacks in a row. Switching between physical and magical puts it back to
   /// 0.
   /// </summary>
   private int m_iComboTimes;
   /// <summary>
   /// These two flags record which attack type the current combo belongs to. They let
   /// DoAttackPhysic and DoAttackMagic notice a switch of type.
   /// </summary>
   private bool m_bPhysicEnabled;
   private bool m_bMagicEnabled;

   //Attributes
   public int m_iAttackValue;
   public int m_iMagicValue;
   public int m_iDefenseValue;
   public int m_iManaValue;
   public int m_iHealthValue;

   //Sums Mods
   public int m_iAttackModValue;
   public int m_iMagicModValue;
   public int m_iDefenseModValue;
   public int m_iManaModValue;
   public int m_iHealthModValue;

   //PowerUps
   public int m_iExtraAttackPUValue;
   public int m_iExtraMagicPUValue;
   public int m_iExtraDefensePUValue;
   public int m_iExtraManaPUValue;
   public int m_iExtraHealthPUValue;

   /// <summary>
   /// Each power-up has two parts: a use counter here, and a bonus value just above it that is
   /// added into the matching Get…Total. Increase…PU adds uses, and Use…PU spends one, clearing the
   /// bonus when the count runs out.
   /// </summary>
   public int m_iExtraAttackPUTimes;
   public int m_iExtraMagicPUTimes;
   public int m_iExtraDefensePUTimes;
   public int m_iExtraManaPUTimes;
   public int m_iExtraHealthPUTimes;

   public int m_iAttackx2;
   public int m_iMagicx2;
   public int m_iDefensex2;
   public int m_iManax2;
   public int m_iHealthx2;
   public int m_iChainx3;

   /// <summary>
   /// This is set on death while the death prefab is shown. recoverPlayerLife checks it to decide
   /// whether it has to revive the character.
   /// </summary>
   public bool m_bDeadAnimDisplayed;
   /// <summary>
   /// This is the death prefab instance, parented under the player. recoverPlayerLife destroys it
   /// on revival.
   /// </summary>
   public GameObject m_oDeadMan;

   private GameObject m_oLighting;

   /// <summary>
   /// This is the percentage of dealt physical damage returned as life. AttackPhysical adds 2 to
   /// it, so the effective percentage is the mod plus 2.
   /// </summary>
   private int m_iPercentVampire;

   private Transform m_oTransform;

   /// <summary>
   /// The element power and unit properties are plain get/set wrappers over the fields above, with
   /// no clamping.
   /// </summary>
   public int FirePower
	{
		get {return m_iFirePower;}
		set {m_iFirePower = value;}
	}

   public int EarthPower
	{
		get {return m_iEarthPower;}
		set {m_iEarthPower = value;}
	}

   public int WaterPower
	{
		get {return m_iWaterPower;}
		set {m_iWaterPower = value;}
	}
   
   public int AirPower
	{
		get {return m_iAirPower;}
		set {m_iAirPower = value;}
	}

	public int FireUnits
	{
		get {return m_iFireUnits;}
		set {m_iFireUnits = value;}
	}

   public int EarthUnits
	{
		get {return m_iEarthUnits;}
		set {m_iEarthUnits = value;}
	}

   public int WaterUnits
	{
		get {return m_iWaterUnits;}
		set {m_iWaterUnits = value;}
	}
   
   public int AirUnits
	{
		get {return m_iAirUnits;}
		set {m_iAirUnits = value;}
	}

   public GameObject m_oAnimAttack;
   public GameObject m_oAnimMagic;
   public GameObject m_oAnimDefense;
   public GameObject m_oAnimMana;
   public GameObject m_oAnimHealth;
	
	void Awake () 
   {
      // GetComponent is called on each assigned part, so a missing tk2d sprite leaves the field
      // null, and later tinting would fail.
      m_oSpritePlayerBody = m_oPlayerBody.transform.GetComponent<tk2dBaseSprite>();
      m_oSpritePlayerHead = m_oPlayerHead.transform.GetComponent<tk2dBaseSprite>();
      m_oSpritePlayerHelmet = m_oPlayerHelmet.transform.GetComponent<tk2dBaseSprite>();
      m_oSpritePlayerShield = m_oPlayerShield.transform.GetComponent<tk2dBaseSprite>();
      m_oSpritePlayerWeapon = m_oPlayerWeapon.transform.GetComponent<tk2dBaseSprite>();

      m_animationPlayerBody = m_oPlayerBody.transform.GetComponent<tk2dSpriteAnimator>();
      m_animationPlayerHead = m_oPlayerHead.transform.GetComponent<tk2dSpriteAnimator>();
      m_animationPlayerHelmet = m_oPlayerHelmet.transform.GetComponent<tk2dSpriteAnimator>();
      m_animationPlayerShield = m_oPlayerShield.transform.GetComponent<tk2dSpriteAnimator>();
      m_animationPlayerWeapon = m_oPlayerWeapon.transform.GetComponent<tk2dSpriteAnimator>();

      // The shake component is taken from the tk2dCamera singleton, so that camera must exist
      // before this object wakes.
      m_oQuakeCamera = tk2dCamera.Instance.transform.GetComponent<QuakeCamera>();

      m_oTransform = gameObject.transform;
	}

	void Start () 
   {
      // The player registers itself in DataCache before reading shared data, so other code can
      // reach it through the cache.
      DataCache.setPlayerController(this);
      m_oPlayerData = DataCache.getPlayerData();
      m_oGameController = DataCache.getGameController();

      // This sets the cast threshold and cost used by AttackMagic. For example, attribute 8 plus
      // mod 2 gives a level of 10.
      m_iMagicLevel = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MAGIC);
      // Both calls read m_oPlayerData, so they must come after it is fetched above.
      RebuildPlayerAnimations();
      BuildAttributes();


      // This needs exactly one reachable object tagged "Enemy" that has an EnemyController.
      // Otherwise the next line dereferences null.
      GameObject oEnemyObject = GameObject.FindWithTag ("Enemy");
      m_oEnemyController = oEnemyObject.gameObject.GetComponent<EnemyController>();

      m_fDefenseTimeLeft = 0;
      m_bDefenseEnabled = true;
      // The shield effect is built once from the shared FX prefab and parked inactive, 5 units
      // right of the player. AddDefense shows it and chooses its level.
      m_oAnimationShield = (GameObject)Instantiate(Resources.Load("Prefabs/FXAnimationPrefab"));
      m_oAnimationShield.GetComponent<FXAnimationPrefab>().PlayDefense1();
      m_oAnimationShield.transform.parent = m_oTransform;
      m_oAnimationShield.transform.localPosition = new Vector3(5,0,0);
      m_oAnimationShield.SetActive(false);

      // The curse overlay is built the same way. EnableCurseEffect and DisableCurseEffect only
      // toggle it on and off.
      m_oAnimationCurse = (GameObject)Instantiate(Resources.Load("Prefabs/FXAnimationPrefab"));
      m_oAnimationCurse.GetComponent<FXAnimationPrefab>().PlayCurse();
      m_oAnimationCurse.transform.parent = m_oTransform;
      m_oAnimationCurse.transform.localPosition = new Vector3(5,0,0);
      m_oAnimationCurse.SetActive(false);

      // Units and power-up counters start at zero every time the scene starts, whatever
      // BuildAttributes read.
      FireUnits = 0;
      EarthUnits = 0;
      WaterUnits = 0;
      AirUnits = 0;

      m_iExtraAttackPUValue = 0;
      m_iExtraMagicPUValue = 0;
      m_iExtraDefensePUValue = 0;
      m_iExtraManaPUValue = 0;
      m_iExtraHealthPUValue = 0;

      m_iExtraAttackPUTimes = 0;
      m_iExtraMagicPUTimes = 0;
      m_iExtraDefensePUTimes = 0;
      m_iExtraManaPUTimes = 0;
      m_iExtraHealthPUTimes = 0;

      m_iAttackx2 = 0;
      m_iMagicx2 = 0;
      m_iDefensex2 = 0;
      m_iManax2 = 0;
      m_iHealthx2 = 0;
      m_iChainx3 = 0;

      m_oAttackList = new List<AttackType>();

      m_bDeadAnimDisplayed = false;

      // The five power-up indicators start hidden. Increase…PU fades them in and Use…PU fades them
      // out.
      m_oAnimAttack.SetActive(false);
      m_oAnimMagic.SetActive(false);
      m_oAnimDefense.SetActive(false);
      m_oAnimMana.SetActive(false);
      m_oAnimHealth.SetActive(false);
	}

   /// <summary>
   /// This plays the idle clip named by the player data on each part. It also resets the pose after
   /// revival.
   /// </summary>
   public void RebuildPlayerAnimations()
   {
      m_animationPlayerBody.Play(m_oPlayerData.getPlayerBodyIdleAnim());
      m_animationPlayerHead.Play(m_oPlayerData.getPlayerHeadIdleAnim());
      m_animationPlayerHelmet.Play(m_oPlayerData.getPlayerHelmetIdleAnim());
      m_animationPlayerShield.Play(m_oPlayerData.getPlayerShieldIdleAnim());
      m_animationPlayerWeapon.Play(m_oPlayerData.getPlayerWeaponIdleAnim());
   }

   //INIT HABILIDADES
   public void BuildAttributes()
   {
      //Attributes
      m_iPlayerTotalLife = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY);
      m_iPlayerLife = m_iPlayerTotalLife;

      m_iPlayerTotalMana = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY);
      m_iPlayerMana = m_iPlayerTotalMana;
      

      //Element Attributes
      FirePower = m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_FIRE);
      EarthPower = m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_EARTH);
      WaterPower = m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_WATER_PER) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_WATER);
      AirPower = m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_AIR_PER) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_AIR);

      //Principal
      m_iAttackValue = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL);
      m_iMagicValue = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL);
      m_iDefenseValue = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL);
      m_iManaValue = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MANA_LEVEL);
      m_iHealthValue = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL);          

      //Mods
      m_iAttackModValue = m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ATTACK);
      m_iMagicModValue = m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MAGIC);
      m_iDefenseModValue = m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_DEFENSE);
      m_iManaModValue = m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MANA);
      m_iHealthModValue = m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_HEALTH);

      m_iPercentVampire = m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_VAMPIRIC_WEAPON);           
   }

	/// <summary>
	/// Step is not a Unity message, so it only runs when other code calls it, once per tick. Timers
	/// use Time.deltaTime, so that caller is expected to run it each frame.
	/// </summary>
	public void Step() 
   {
      // A dead player does nothing: shield, combo timers and the queue all freeze until life is
      // restored.
      if (m_iPlayerLife < 1)
         return;

      if(m_bDefenseEnabled)
      {
         m_fDefenseTimeLeft-=Time.deltaTime;

         if(m_fDefenseTimeLeft <= 0)
         {
            m_bDefenseEnabled = false;
            m_oAnimationShield.SetActive(false);
         }
      }

      // The combo expires here. The multiplier falls back to 1, and both type flags clear, so the
      // next attack starts a new combo of count 1.
      if(m_fComboDamageTime > 0)
      {
         m_fComboDamageTime-=Time.deltaTime;

         if(m_fComboDamageTime <= 0)
         {
            m_fComboDamageTime = 0;
            m_iComboTimes = 0;
            m_fDamageMultiplier = 1;

            m_bPhysicEnabled = false;
            m_bMagicEnabled = false;
         }
      }

      // Hits are spent only when no hit is in flight and the game controller says the enemy is
      // active. Otherwise the queue simply waits.
      if(!m_bAttackAction && m_oGameController.m_bEnemyEnabled)
      {
         if(m_oAttackList.Count > 0)
         {
            // At most one queued entry is spent per call. After that, m_bAttackAction blocks
            // further entries until the hit finishes.
            if(m_bAttackPosition)
            {
               AttackType oAttack = m_oAttackList[0];
         
               if(oAttack.m_eType == AttackType.ATTACK_TYPE.MAGIC)
               {
                  AttackMagic(oAttack.m_iDamage);
               }
               else if(oAttack.m_eType == AttackType.ATTACK_TYPE.MAGIC_HALF)
               {
                  AttackMagic(oAttack.m_iDamage,true);
               }
               else
               {
                  AttackPhysical(oAttack.m_iDamage);
               }

               // The entry just handled is dropped even when AttackMagic returned early for lack
               // of mana, so a failed cast is not retried.
               m_oAttackList.Remove(oAttack);
            }
            else
            {
               if(!m_bDisplacing)
               {
                  // The first queued hit starts a forward slide, and the hits wait until
                  // InAttackPosition sets the position flag.
                  MoveToAttackPosition();
               }
            }
         }
         else
         {
            // With the queue empty and the player standing forward, it slides back. m_bDisplacing
            // stops this from being repeated every tick during the tween.
            if(!m_bAttackAction && !m_bDisplacing && m_bAttackPosition)
            {
               MoveToInitPosition();
            }
         }
         
      }
   }

   //MOVIMIENTO
   void MoveToAttackPosition()
   {
      // Go.defaultEaseType is a static on the tween library, so setting it changes the default for
      // any tween created after this one too.
      m_bDisplacing = true;
      Go.defaultEaseType = GoEaseType.SineOut;
      // This moves the whole object 20 world units right over 0.2 s, measured from wherever it
      // stands now. The callback then marks the player as in attack position.
      var goTween = new GoTween(transform, 0.2f, new GoTweenConfig().position(new Vector3(m_oTransform.position.x + 20, m_oTransform.position.y, m_oTransform.position.z), false), c => InAttackPosition());
      Go.addTween(goTween);
   }
   void MoveToInitPosition()
   {
      m_bDisplacing = true;
      Go.defaultEaseType = GoEaseType.SineIn;
      // This is the mirror move of 20 units left. Paired with the forward move, it brings the
      // player back to the starting x.
      var goTween = new GoTween(transform, 0.2f, new GoTweenConfig().position(new Vector3(m_oTransform.position.x - 20, m_oTransform.position.y, m_oTransform.position.z), false), c => InInitPosition());
      Go.addTween(goTween);
   }

   void InAttackPosition()
   {
      m_bAttackPosition = true;
      m_bDisplacing = false;
   }

   void InInitPosition()
   {
      m_bAttackPosition = false;
      m_bDisplacing = false;
   }

   //PUBLIC METHODS
   public void AddCurse(int _iQuantity)
   {
      // The overlay is only switched on when no charge was active. Adding more charges to an
      // existing curse only raises the count.
      if(m_iCursesActives <= 0)
      {
         EnableCurseEffect();
      }

      m_iCursesActives += _iQuantity;

      m_oGameController.DoVioletEffect();
   }

   /// <summary>
   /// The three Add…Attack methods ignore requests while the player has no life, so a dead player
   /// queues nothing.
   /// </summary>
   public void AddPhysicalAttack(int _iDamage)
   {
      if(getPlayerLife() > 0)
      {
         m_oAttackList.Add(new AttackType(AttackType.ATTACK_TYPE.PHYSIC,_iDamage));
      }
   }

   public void AddMagicalAttack(int _iDamage)
   {
      if(getPlayerLife() > 0)
      {
         m_oAttackList.Add(new AttackType(AttackType.ATTACK_TYPE.MAGIC,_iDamage));
      }
   }

   public void AddMagicalAttackHalf(int _iDamage)
   {
      if(getPlayerLife() > 0)
      {
         m_oAttackList.Add(new AttackType(AttackType.ATTACK_TYPE.MAGIC_HALF,_iDamage));
      }
   }

   /// <summary>
   /// The physical hit takes a fixed 0.3 s, after which FinishAttackPhysical lets Step spend the
   /// next entry.
   /// </summary>
   void AttackPhysical(int _iDamage)
   {
      if(!m_oGameController.m_bEnemyEnabled)
         return;

      int iRandSound = DataCache.getRandomClass().GetRandom0_1();
      // A roll of 0 plays the first swing sound, and any other value plays the second.
      if(iRandSound == 0)
         SoundManager.PlaySound(SoundManager.FX_LIST.FX_ATTACK_PHYSIC1);
      else
         SoundManager.PlaySound(SoundManager.FX_LIST.FX_ATTACK_PHYSIC2);

      int iDamage = _iDamage;
      // A curse halves the base damage before the combo multiplier is applied, and it uses up one
      // charge.
      if(m_iCursesActives > 0)
      {
         m_iCursesActives--;
         iDamage = iDamage / 2;

         if(m_iCursesActives <=0 )
         {
            DisableCurseEffect();
         }
      }

      m_bAttackAction = true;
      // This must run before the damage formula, because it raises the combo count and sets
      // m_fDamageMultiplier for this hit.
      DoAttackPhysic();
      // Example: base 100, first physical hit of a combo. DoAttackPhysic sets the multiplier to 2,
      // so 100*(1+2*0.25) = 150, with the fraction truncated.
      int iActualDamage = (int)(iDamage*(1+m_fDamageMultiplier*0.25f));
      m_oEnemyController.PhysicHurt(iActualDamage);

      if(m_iPercentVampire > 0)
      {
         // Example: 150 damage with a 3% mod gives 150*(3+2)/100 = 7. This passes through
         // addPlayerLife, so a curse halves it again and uses up another charge.
         int iVamp = iActualDamage*(m_iPercentVampire+2)/100;
         
         addPlayerLife(iVamp);
         DisplayAnimationHeal(iVamp,true);
      }
      
      // The slash effect is parented beside the player, under the same parent, at a random height.
      GameObject oAttackFX = (GameObject)Instantiate(Resources.Load("Prefabs/FXAnimationPrefab"));
      oAttackFX.transform.parent = this.gameObject.transform.parent;
      oAttackFX.transform.localPosition = new Vector3(25, Random.Range(200,224), 0);

      // Random.Range with ints excludes the upper bound, so this yields 0 to 5, one value for each
      // of the six named clips.
      int iAttackFX = Random.Range(0,6);
      switch (iAttackFX)
      {
         default:
         case 0:
            oAttackFX.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackA_FX");
            break;
         case 1:
            oAttackFX.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackB_FX");
            break;
         case 2:
            oAttackFX.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackC_FX");
            break;
         case 3:
            oAttackFX.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackD_FX");
            break;
         case 4:
            oAttackFX.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackF_FX");
            break;
         case 5:
            oAttackFX.GetComponent<FXAnimationPrefab>().PlayAnim("PhysicAttackG_FX");
            break;
      }


      Invoke ("FinishAttackPhysical", 0.3f);
   }

   void FinishAttackPhysical()
   {
      m_bAttackAction = false;
   }

   /// <summary>
   /// A cast only starts the cast effect; the damage itself is dealt later by MovementMagicFinish.
   /// Half-cost casts charge half the mana but have the same threshold and the same damage.
   /// </summary>
   void AttackMagic(int _iDamage, bool _bHalfMana = false)
   {
      if(!m_oGameController.m_bEnemyEnabled)
         return;

      int iDamage = _iDamage;

      // The threshold is (int)(level*0.25), while the cost is (int)(1+level*0.25). Example: level
      // 10 needs 2 mana but costs 3, and a half cast costs (int)1.5 = 1.
      if(m_iPlayerMana >= (int)(m_iMagicLevel*0.25f))
      {
         int iRandSound = DataCache.getRandomClass().GetRandom0_3();
         if(iRandSound == 0)
            SoundManager.PlaySound(SoundManager.FX_LIST.FX_ATTACK_MAGIC1);
         else if(iRandSound == 1)
            SoundManager.PlaySound(SoundManager.FX_LIST.FX_ATTACK_MAGIC2);
         else if(iRandSound == 2)
            SoundManager.PlaySound(SoundManager.FX_LIST.FX_ATTACK_MAGIC3);
         else
            SoundManager.PlaySound(SoundManager.FX_LIST.FX_ATTACK_MAGIC4);

         int iPStart = (int)(1+(m_iMagicLevel*0.25f));
         if(_bHalfMana)
         {
            // When iPStart is 1, half cost truncates to 0, and removePlayerMana still charges 1.
            removePlayerMana((int)(iPStart*0.5f));
         }
         else
         {
            removePlayerMana(iPStart);
         }

         if(!DataCache.SLOW_DEVICE)
         {
            GameObject oScoreGO = m_oGameController.GetFirstScoreTextAvailable();
            if(oScoreGO != null)
            {
               oScoreGO.transform.parent = m_oGameController.m_oAnchorLowerCenter.transform;
               oScoreGO.transform.localPosition = new Vector3(m_oTransform.localPosition.x - Random.Range(3,15), m_oTransform.localPosition.y + 3, m_oTransform.localPosition.z);

               ScoreTextController oScoreText = oScoreGO.GetComponent<ScoreTextController>();
               // The floating text always shows the full cost iPStart, even for a half-cost cast.
               oScoreText.LaunchAsManaBurn(iPStart);
            }
         }

         if(m_iCursesActives > 0)
         {
            // The curse halves the original damage passed in, and only successful casts use a
            // charge.
            iDamage = _iDamage / 2;
            m_iCursesActives--;

            if(m_iCursesActives <=0 )
            {
               DisableCurseEffect();
            }
         }

         m_bAttackAction = true;
         GameObject oAttackFX = (GameObject)Instantiate(Resources.Load("Prefabs/FXAnimationPrefab"));
         oAttackFX.transform.parent = m_oTransform.parent.transform;
         oAttackFX.transform.localPosition = m_oTransform.localPosition;

         // The cast effect receives the damage amount, so it can report it back through
         // MovementMagicFinish. Until that call, m_bAttackAction stays true and Step is blocked.
         oAttackFX.GetComponent<FXAnimationPrefab>().PlayAnimMagic("MagicAttackCast_FX",iDamage);         
      }
      else
      {
         // With too little mana, 1 mana is still taken (0 is raised to 1), and no attack starts.
         // m_bAttackAction stays false, so Step moves on to the next entry.
         removePlayerMana(0);
      }

   }

   /// <summary>
   /// This closes a cast. It applies the damage to the enemy and releases Step to spend the next
   /// queued hit.
   /// </summary>
   public void MovementMagicFinish(int _iDamage)
   {
      m_oEnemyController.MagicHurt(_iDamage);

      m_bAttackAction = false;
   }

   //ENEMY HURT
   public void Hurt(int _iDamage)
   {
      // The flash is set to white, and ColorBack restores white after 0.2 s. Stopping the
      // coroutine by name first means only one restore runs at a time.
      m_fSpriteColor = 1;
      Color color = new Color(m_fSpriteColor, m_fSpriteColor, m_fSpriteColor);
      m_oSpritePlayerBody.color = color;
      m_oSpritePlayerHead.color = color;
      m_oSpritePlayerHelmet.color = color;
      m_oSpritePlayerShield.color = color;
      m_oSpritePlayerWeapon.color = color;
      StopCoroutine("ColorBack");
      StartCoroutine("ColorBack");


      int iRealDamage = _iDamage;
      // With a shield active, damage is cut by 25% of itself and then by 25% of total defense.
      // Example: 40 damage and defense 20 gives 40-10 = 30, then 30-5 = 25. The result is floored
      // at 1 only while shielded.
      if(m_bDefenseEnabled)
      {
         
         //25% del DanoRecibido
         iRealDamage = (int)(iRealDamage -(_iDamage*0.25f));

         //25% de la Defensa del personaje en cuestión (ataque de enemigo)
         iRealDamage = (int)(iRealDamage - (GetTotalDefense() * 0.25));

         if(iRealDamage < 1)
            iRealDamage = 1;
      }

      SoundManager.PlaySound(SoundManager.FX_LIST.FX_PLAYER_GET_DAMAGE);

      // Life can go below zero here. The death branch below clamps it back to 0.
      m_iPlayerLife -= iRealDamage;

      if(!DataCache.SLOW_DEVICE)
      {      
         GameObject oScoreGO = m_oGameController.GetFirstScoreTextAvailable();
         if(oScoreGO != null)
         {
            oScoreGO.transform.parent = m_oGameController.m_oAnchorLowerCenter.transform;
            oScoreGO.transform.localPosition = new Vector3(m_oTransform.localPosition.x - Random.Range(3,15), m_oTransform.localPosition.y + 3, m_oTransform.localPosition.z);

            ScoreTextController oScoreText = oScoreGO.GetComponent<ScoreTextController>();

            oScoreText.LaunchAsDamage(iRealDamage);
         }

         // The particle emitter is given the player's position relative to the particle system's
         // own transform.
         Vector2 vec2EmitModel = new Vector2(transform.position.x-DataCache.getGameController().m_oParticlesDamage.transform.position.x,transform.position.y-DataCache.getGameController().m_oParticlesDamage.transform.position.y);

         Color32 color1 = new Color32 (149,36,0,255);
         Color32 color2 = new Color32 (198,54,9,255);
         DataCache.getGameController().m_oParticlesDamage.LaunchWithPositionAndColor(new Vector2(vec2EmitModel.x, vec2EmitModel.y), color1, color2, 0);
      }


      GameObject oHurtFX = (GameObject)Instantiate(Resources.Load("Prefabs/FXAnimationPrefab"));
      oHurtFX.GetComponent<FXAnimationPrefab>().PlayAnimEnemyAttack();
      oHurtFX.transform.parent = m_oTransform;
      oHurtFX.transform.localPosition = new Vector3(0, 0 , 0);
      
      // The camera shake starts 0.05 s after the hit, rather than on the same frame.
      Invoke("HurtQuake",0.05f);

      m_oGameController.DoRedEffect();

      //Update Life Player
      m_oGameController.GetPlayerLifeBar().SetValue(getPlayerLife());

      // Death clears everything that could act later: queued hits, curse charges, the shield and
      // element units. Step then stops, because life is 0.
      if(m_iPlayerLife <= 0)
      {
         RemoveListAttack();

         m_iCursesActives = 0;
         DisableCurseEffect();

         m_fDefenseTimeLeft-=Time.deltaTime;
         m_fDefenseTimeLeft = 0;
         m_bDefenseEnabled = false;
         m_oAnimationShield.SetActive(false);

         //Player Die
         m_iFireUnits = 0;
         m_iWaterUnits = 0;
         m_iAirUnits = 0;
         m_iEarthUnits = 0;

         m_iPlayerLife = 0;
         m_animationPlayerBody.Stop();
         m_animationPlayerHead.Stop();
         m_animationPlayerHelmet.Stop();
         m_animationPlayerShield.Stop();
         m_animationPlayerWeapon.Stop();

         // Each part is dropped 13 units and turned -90 degrees about z. The quaternion
         // (0,0,-0.7071,0.7071) is that rotation, which lays the figure on its side. The z values
         // keep the same layer order as the standing pose.
         m_oPlayerBody.localPosition = new Vector3(0,-13,0);
         m_oPlayerBody.localRotation = new Quaternion(0.0f, 0.0f, -0.7071068f, 0.7071068f);

         m_oPlayerHead.localPosition = new Vector3(0,-13,-2);
         m_oPlayerHead.localRotation = new Quaternion(0.0f, 0.0f, -0.7071068f, 0.7071068f);

         m_oPlayerHelmet.localPosition = new Vector3(0,-13,-3);
         m_oPlayerHelmet.localRotation = new Quaternion(0.0f, 0.0f, -0.7071068f, 0.7071068f);

         m_oPlayerShield.localPosition = new Vector3(0,-13,-4);
         m_oPlayerShield.localRotation = new Quaternion(0.0f, 0.0f, -0.7071068f, 0.7071068f);

			m_oPlayerWeapon.localPosition = new Vector3(0,-13,-1);
         m_oPlayerWeapon.localRotation = new Quaternion(0.0f, 0.0f, -0.7071068f, 0.7071068f);

         //Instantiate dead prefab
         m_bDeadAnimDisplayed = true; //Ojo esto es mientras despliega el mensaje de muerte.

         // The death prefab is parented to the player, so it moves with it. recoverPlayerLife
         // destroys it through m_oDeadMan.
         m_oDeadMan = (GameObject)Instantiate(Resources.Load("Prefabs/DeathPrefab"));
         m_oDeadMan.transform.parent = m_oTransform;
         m_oDeadMan.transform.localPosition = new Vector3(-15, 10, 0);

         //Instanciar animacion sobre head
         GameObject oDeadJewel = (GameObject)Instantiate(Resources.Load("Prefabs/JewelSmoke"));
         oDeadJewel.transform.parent = m_oDeadMan.transform;
         oDeadJewel.transform.localPosition = new Vector3(0, 0 , 0);
         oDeadJewel.transform.localScale = new Vector3(2,2,2);

         // This tells the game controller to start its after-death check. This class does not
         // revive on its own; revival goes through recoverPlayerLife.
         m_oGameController.setCheckAfterActive(true);
      }

   }

   void HurtQuake()
   {
      m_oQuakeCamera.StartShake(1,0.1f);
   }
   //EFFECT

   void DisableCurseEffect()
   {
      m_oAnimationCurse.SetActive(false);
   }

   void EnableCurseEffect()
   {
      m_oAnimationCurse.SetActive(true);
   }

   /// <summary>
   /// This spawns a heal effect on the player and floating heal text. The green screen tint is
   /// skipped for vampiric heals, and the text and tint are skipped entirely on slow devices.
   /// </summary>
   public void DisplayAnimationHeal(int _iValue,bool _bVampire = false)
   {
      GameObject oPlayerHealAnim = (GameObject)Instantiate(Resources.Load("Prefabs/FXAnimationPrefab"));
      oPlayerHealAnim.transform.parent = gameObject.transform;
      oPlayerHealAnim.transform.localPosition = new Vector3(0, 0, 0);
      oPlayerHealAnim.GetComponent<FXAnimationPrefab>().PlayAnimHeal("Heal_FX");

      if(!DataCache.SLOW_DEVICE)
      {
         GameObject oScoreGO = m_oGameController.GetFirstScoreTextAvailable();
         if(oScoreGO != null)
         {
            oScoreGO.transform.parent = m_oGameController.m_oAnchorLowerCenter.transform;
            oScoreGO.transform.localPosition = m_oTransform.localPosition;

            ScoreTextController oScoreText = oScoreGO.GetComponent<ScoreTextController>();

            oScoreText.LaunchAsHeal("" + _iValue);
         }

         if(!_bVampire)
         {
            m_oGameController.DoGreenEffect();
         }
      }
   }

   /// <summary>
   /// Unlike the heal display, this shows only text and the blue tint, and nothing at all on slow
   /// devices.
   /// </summary>
   public void DisplayAnimationMana(int _iValue)
   {
      if(!DataCache.SLOW_DEVICE)
      {
         GameObject oScoreGO = m_oGameController.GetFirstScoreTextAvailable();
         if(oScoreGO != null)
         {
            oScoreGO.transform.parent = m_oGameController.m_oAnchorLowerCenter.transform;
            oScoreGO.transform.localPosition = m_oTransform.localPosition;
            ScoreTextController oScoreText = oScoreGO.GetComponent<ScoreTextController>();

            oScoreText.LaunchAsManaRecovery(_iValue);
         }

         m_oGameController.DoBlueEffect();
      }
   }
   //POWER UP
   public void AddDefense(float _fTime)
   {     
      if(m_iCursesActives > 0)
      {
         m_fDefenseTimeLeft += _fTime*0.1f;
         m_iCursesActives--;

         if(m_iCursesActives <=0 )
         {
            DisableCurseEffect();
         }
      }
      else
      {
         m_fDefenseTimeLeft += _fTime;
      }
      m_bDefenseEnabled = true;
      m_oAnimationShield.SetActive(true);

      // The shield look is chosen from the total time left: below 120 s gives level 1, below 240 s
      // gives level 2, and anything more gives level 3.
      if(m_fDefenseTimeLeft < 120)
         m_oAnimationShield.GetComponent<FXAnimationPrefab>().PlayDefense1();
      else if(m_fDefenseTimeLeft < 240)
         m_oAnimationShield.GetComponent<FXAnimationPrefab>().PlayDefense2();
      else
         m_oAnimationShield.GetComponent<FXAnimationPrefab>().PlayDefense3();
  }

   //PRIVATE METHODS
   IEnumerator ColorBack()
   {
   	yield return new WaitForSeconds(0.2f);
      m_fSpriteColor = 1;
      Color oWhiteColor = new Color(m_fSpriteColor, m_fSpriteColor, m_fSpriteColor);
      m_oSpritePlayerBody.color = oWhiteColor;
      m_oSpritePlayerHead.color = oWhiteColor;
      m_oSpritePlayerHelmet.color = oWhiteColor;
      m_oSpritePlayerShield.color = oWhiteColor;
      m_oSpritePlayerWeapon.color = oWhiteColor;
   }

   public int getPlayerLife()
   {
      return m_iPlayerLife;
   }

   public int getPlayerMana()
   {
      return m_iPlayerMana;
   }

   /// <summary>
   /// A request for 0 is charged as 1. Any drop below 1 is clamped to 0 and shows the no-mana text.
   /// The mana bar is refreshed in every case.
   /// </summary>
   public void removePlayerMana(int _iValue)
   {
      if(_iValue == 0)
         _iValue = 1;
      
      m_iPlayerMana -= _iValue;

      if(m_iPlayerMana < 1)
      {
         m_iPlayerMana = 0;

         if(!DataCache.SLOW_DEVICE)
         {
            GameObject oScoreGO = m_oGameController.GetFirstScoreTextAvailable();
            if(oScoreGO != null)
            {
               oScoreGO.transform.parent = m_oGameController.m_oAnchorLowerCenter.transform;
               oScoreGO.transform.localPosition = new Vector3(m_oTransform.localPosition.x - 3, m_oTransform.localPosition.y + 3, m_oTransform.localPosition.z);

               ScoreTextController oScoreText = oScoreGO.GetComponent<ScoreTextController>();
               oScoreText.LaunchNoManaText();
            }
         }
      }

      m_oGameController.GetPlayerManaBar().SetValue(m_iPlayerMana);
   }

   /// <summary>
   /// A curse halves the gain, using integer division so 7 gives 3, and uses up a charge. Life is
   /// capped at the total, but the life bar is not updated here.
   /// </summary>
   public void addPlayerLife(int _iValue)
   {
      if(m_oGameController.CanPlaySound())
      {
         SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_LIFE);
      }

      if(m_iCursesActives > 0)
      {
         m_iPlayerLife += _iValue/2;

         m_iCursesActives--;

         if(m_iCursesActives <=0 )
         {
            DisableCurseEffect();
         }
      }
      else
      {
		   m_iPlayerLife += _iValue;
      }
      
      if(m_iPlayerLife > m_iPlayerTotalLife)
      {
         m_iPlayerLife = m_iPlayerTotalLife;
      }
   }

   /// <summary>
   /// This works like addPlayerLife, except that it also pushes the new value to the mana bar.
   /// </summary>
   public void addPlayerMana(int _iValue)
   {
      if(m_oGameController.CanPlaySound()) 
      {
         SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_MANA);
      }
      if(m_iCursesActives > 0)
      {
         m_iPlayerMana += _iValue/2;

         m_iCursesActives--;

         if(m_iCursesActives <=0 )
         {
            DisableCurseEffect();
         }
      }
      else
      {
         m_iPlayerMana += _iValue;
      }

      if(m_iPlayerMana > m_iPlayerTotalMana)
      {
         m_iPlayerMana = m_iPlayerTotalMana;
      }

      m_oGameController.GetPlayerManaBar().SetValue(m_iPlayerMana);
   }

   /// <summary>
   /// This refills mana to the total without curse checks, and it leaves the bar refresh to the
   /// game controller.
   /// </summary>
   public void recoverPlayerMana()
   {
      m_iPlayerMana = m_iPlayerTotalMana;
      
      m_oGameController.updatePlayerManaLife();
   }

   /// <summary>
   /// This refills life. If the death pose is showing, it also revives: idle clips, stats, upright
   /// poses, removal of the death prefab, and a lightning flash.
   /// </summary>
   public void recoverPlayerLife()
   {
		m_iPlayerLife = m_iPlayerTotalLife;
      
      //Esto se llama desde el sistema de items styore para recuperar vida
      m_oGameController.updatePlayerBarLife();

		if(m_bDeadAnimDisplayed)
		{
			RebuildPlayerAnimations();
			// BuildAttributes also refills life and mana to their totals, which overwrites the
			// value set a few lines above.
			BuildAttributes();

			m_oPlayerBody.localPosition = new Vector3(0,0,0);
			m_oPlayerBody.localRotation = new Quaternion(0.0f,0.0f, 0.0f, 0.0f);

			m_oPlayerHead.localPosition = new Vector3(0,0,-2);
			m_oPlayerHead.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);

			m_oPlayerHelmet.localPosition = new Vector3(0,0,-3);
			m_oPlayerHelmet.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);

			m_oPlayerShield.localPosition = new Vector3(0,0,-4);
			m_oPlayerShield.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);

			m_oPlayerWeapon.localPosition = new Vector3(0,0,-1);
			m_oPlayerWeapon.localRotation = new Quaternion(0.0f, 0.0f, 0.0f, 0.0f);

         m_bDeadAnimDisplayed = false;

         Destroy(m_oDeadMan);

         // The lightning effect is placed at a fixed local point under the player's parent.
         // RemoveLighting destroys it 0.6 s later.
         m_oLighting=(GameObject)Instantiate(Resources.Load("Prefabs/Lighting"));
         m_oLighting.transform.parent = m_oTransform.parent;
			m_oLighting.transform.localPosition = new Vector3(-19, 243, 0);
            m_oGameController.DoYellowEffect();
            Invoke("RemoveLighting", 0.6f);
      

            SoundManager.PlaySound(SoundManager.FX_LIST.FX_RESPAWN);
	   }  
   }

   void RemoveLighting()
   {
      Destroy(m_oLighting);
   }

   /// <summary>
   /// This has the same body as recoverPlayerMana.
   /// </summary>
   public void recoverPlayerManaDead()
   {
      m_iPlayerMana = m_iPlayerTotalMana;
      
      m_oGameController.updatePlayerManaLife();
   }

   ////COMBO
   public void DoAttackPhysic()
   {
      if(m_bMagicEnabled)
      {
         m_bPhysicEnabled = true;
         m_bMagicEnabled = false;
         m_iComboTimes = 0;
      }
      else
      {
         m_bPhysicEnabled = true;
         m_iComboTimes++;
      }

      if(m_iComboTimes > 1)
      {
         // The combo banner appears from the second hit in a row onward, so a single hit shows
         // nothing.
         DisplayComboX(m_iComboTimes);
      }

      m_fDamageMultiplier = (1+m_iComboTimes);
      
      // Each attack adds one second to the combo window rather than resetting it. So fast chains
      // build up extra time for Step to count down.
      m_fComboDamageTime++;
   }

   /// <summary>
   /// This is the magic counterpart of DoAttackPhysic, using the same counting and switching rules
   /// with the roles of the type flags swapped.
   /// </summary>
   public void DoAttackMagic()
   {
      if(m_bPhysicEnabled)
      {
         m_bMagicEnabled = true;
         m_bPhysicEnabled = false;
         m_iComboTimes = 0;
      }
      else
      {
         m_bMagicEnabled = true;
         m_iComboTimes++;
      }

      if(m_iComboTimes > 1)
      {
         DisplayComboX(m_iComboTimes);
      }

      m_fDamageMultiplier = (1+m_iComboTimes);

      m_fComboDamageTime++;
   }

   void DisplayComboX(int _iComboNum)
   {
      GameObject oScoreGO = m_oGameController.GetFirstScoreTextAvailable();
      if(oScoreGO != null)
      {
         oScoreGO.transform.parent = m_oGameController.m_oAnchorLowerCenter.transform;
         // The banner is placed at a fixed point above the lower-center anchor, not at the player.
         oScoreGO.transform.localPosition = new Vector3(0, 220 , m_oTransform.localPosition.z);

         ScoreTextController oScoreText = oScoreGO.GetComponent<ScoreTextController>();

         oScoreText.LaunchAsTextCombo("Combo x"+_iComboNum);
      }
   }

   //POWER UPs
   public void HealPlayerPU(int _iLevel)
   {
      // Levels 1 to 4 heal 20/40/60/80% of total life, and level 5 heals all of it. Any other
      // value falls to the 20% default. Example: total 250 at level 2 heals 100.
      int iHealing = 0;
      switch (_iLevel)
      {
         default:
         case 1:
            iHealing = (m_iPlayerTotalLife*20)/100;
            break;
         case 2:
            iHealing = (m_iPlayerTotalLife*40)/100;
            break;
         case 3:
            iHealing = (m_iPlayerTotalLife*60)/100;
            break;
         case 4:
            iHealing = (m_iPlayerTotalLife*80)/100;
            break;
         case 5:
            iHealing = m_iPlayerTotalLife;
            break;
      }

      m_iPlayerLife += iHealing;
      if(m_iPlayerLife > m_iPlayerTotalLife)
         m_iPlayerLife = m_iPlayerTotalLife;

      m_oGameController.GetPlayerLifeBar().SetValue(m_iPlayerLife);
      // The shown amount is the full heal, even when clamping at the total added less.
      DisplayAnimationHeal(iHealing);

      SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_LIFE);
   }

   /// <summary>
   /// Each level adds 3 uses per level (3 to 15), and unknown levels count as 1. Uses from repeated
   /// pickups stack.
   /// </summary>
   public void IncreaseAttackPU(int _iLevel)
   {
      switch (_iLevel)
      {
         default:
         case 1:
            m_iExtraAttackPUTimes +=3;
            break;
         case 2:
            m_iExtraAttackPUTimes +=6;
            break;
         case 3:
            m_iExtraAttackPUTimes +=9;
            break;
         case 4:
            m_iExtraAttackPUTimes +=12;
            break;
         case 5:
            m_iExtraAttackPUTimes +=15;
            break;
      }

      // The bonus is 10% of the attack attribute plus mod, truncated, and is set fresh on each
      // pickup rather than added up. Example: (37+5)*10/100 = 4.
      m_iExtraAttackPUValue = ((m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL) 
                              + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ATTACK))*10)/100;

      Helpers.FadeInActive(m_oAnimAttack);
   }

   /// <summary>
   /// Each call spends one use. When the last use goes, the bonus drops to 0 and the indicator
   /// fades out over 0.3 s. With no uses left, the call does nothing.
   /// </summary>
   public void UseAttackPU()
   {
      if(m_iExtraAttackPUTimes>0)
      {
         m_iExtraAttackPUTimes--;

         if(m_iExtraAttackPUTimes < 1)
         {
            m_iExtraAttackPUTimes = 0;

            m_iExtraAttackPUValue = 0;

            Helpers.FadeOutDeactive(m_oAnimAttack,0.3f);
         }
      }
   }

   /// <summary>
   /// The magic, defense, mana and health power-ups below follow the same counts, the same 10%
   /// bonus rule and the same spend logic as attack.
   /// </summary>
   public void IncreaseMagicPU(int _iLevel)
   {
      switch (_iLevel)
      {
         default:
         case 1:
            m_iExtraMagicPUTimes +=3;
            break;
         case 2:
            m_iExtraMagicPUTimes +=6;
            break;
         case 3:
            m_iExtraMagicPUTimes +=9;
            break;
         case 4:
            m_iExtraMagicPUTimes +=12;
            break;
         case 5:
            m_iExtraMagicPUTimes +=15;
            break;
      }

      m_iExtraMagicPUValue = ((m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL) 
                              + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MAGIC))*10)/100;

      Helpers.FadeInActive(m_oAnimMagic);
   }

   public void UseMagicPU()
   {
      if(m_iExtraMagicPUTimes>0)
      {
         m_iExtraMagicPUTimes--;

         if(m_iExtraMagicPUTimes < 1)
         {
            m_iExtraMagicPUTimes = 0;
            m_iExtraMagicPUValue = 0;

            Helpers.FadeOutDeactive(m_oAnimMagic,0.3f);
         }
      }
   }

   public void IncreaseDefensePU(int _iLevel)
   {
      switch (_iLevel)
      {
         default:
         case 1:
            m_iExtraDefensePUTimes +=3;
            break;
         case 2:
            m_iExtraDefensePUTimes +=6;
            break;
         case 3:
            m_iExtraDefensePUTimes +=9;
            break;
         case 4:
            m_iExtraDefensePUTimes +=12;
            break;
         case 5:
            m_iExtraDefensePUTimes +=15;
            break;
      }

      m_iExtraDefensePUValue = ((m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL) 
                              + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_DEFENSE))*10)/100;

      Helpers.FadeInActive(m_oAnimDefense);
   }

   public void UseDefensePU()
   {
      if(m_iExtraDefensePUTimes>0)
      {
         m_iExtraDefensePUTimes--;

         if(m_iExtraDefensePUTimes < 1)
         {
            m_iExtraDefensePUTimes = 0;

            m_iExtraDefensePUValue = 0;

            Helpers.FadeOutDeactive(m_oAnimDefense,0.3f);
         }
      }
   }

   public void IncreaseManaPU(int _iLevel)
   {
      switch (_iLevel)
      {
         default:
         case 1:
            m_iExtraManaPUTimes +=3;
            break;
         case 2:
            m_iExtraManaPUTimes +=6;
            break;
         case 3:
            m_iExtraManaPUTimes +=9;
            break;
         case 4:
            m_iExtraManaPUTimes +=12;
            break;
         case 5:
            m_iExtraManaPUTimes +=15;
            break;
      }

      m_iExtraManaPUValue = ((m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MANA_LEVEL) 
                              + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MANA))*10)/100;

      Helpers.FadeInActive(m_oAnimMana);
   }

   public void UseManaPU()
   {
      if(m_iExtraManaPUTimes>0)
      {
         m_iExtraManaPUTimes--;

         if(m_iExtraManaPUTimes < 1)
         {
            m_iExtraManaPUTimes = 0;

            m_iExtraManaPUValue = 0;

            Helpers.FadeOutDeactive(m_oAnimMana,0.3f);
         }
      }
   }

   public void IncreaseHealthPU(int _iLevel)
   {
      switch (_iLevel)
      {
         default:
         case 1:
            m_iExtraHealthPUTimes +=3;
            break;
         case 2:
            m_iExtraHealthPUTimes +=6;
            break;
         case 3:
            m_iExtraHealthPUTimes +=9;
            break;
         case 4:
            m_iExtraHealthPUTimes +=12;
            break;
         case 5:
            m_iExtraHealthPUTimes +=15;
            break;
      }

      m_iExtraHealthPUValue = ((m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL) 
                              + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_HEALTH))*10)/100;

      Helpers.FadeInActive(m_oAnimHealth);
   }

   public void UseHealthPU()
   {
      if(m_iExtraHealthPUTimes>0)
      {
         m_iExtraHealthPUTimes--;

         if(m_iExtraHealthPUTimes < 1)
         {
            m_iExtraHealthPUTimes = 0;

            m_iExtraHealthPUValue = 0;

            Helpers.FadeOutDeactive(m_oAnimHealth,0.3f);
         }
      }
   }

   //GET CREATION METHODS
   public int GetComboScoreMultiplier()
   {
      // The score multiplier grows by 2 per combo step: counts 0, 1, 3 give 1, 3, 7.
      return m_iComboTimes*2+1;
   }

   public int GetCountAttackList()
   {
      return m_oAttackList.Count;
   }

   /// <summary>
   /// Each Get…Total adds the base attribute, the equipment mod and any active power-up bonus. Hurt
   /// uses the defense total for shield reduction.
   /// </summary>
   public int GetManaTotal()
   {
      return m_iManaValue + m_iManaModValue + m_iExtraManaPUValue;
   }

   public int GetAttackTotal()
   {
      return m_iAttackValue + m_iAttackModValue + m_iExtraAttackPUValue;
   }

   public int GetHealthTotal()
   {
      return m_iHealthValue + m_iHealthModValue + m_iExtraHealthPUValue;
   }

   public int GetTotalDefense()
   {
      return m_iDefenseValue + m_iDefenseModValue + m_iExtraDefensePUValue;
   }

   public int GetTotalMagic()
   {
      return m_iMagicValue + m_iMagicModValue + m_iExtraMagicPUValue;
   }

   /// <summary>
   /// This takes entries off the front until the queue is empty, so no queued hit survives death.
   /// </summary>
   public void RemoveListAttack()
   {
      while(m_oAttackList.Count > 0)
      {
         AttackType oAttack = m_oAttackList[0];      
         m_oAttackList.Remove(oAttack);
      }
   }

   /// <summary>
   /// This forces life to 5 and refreshes the bar, ignoring the total.
   /// </summary>
   public void SetTutorialLife()
   {
      m_iPlayerLife = 5;
      DataCache.getGameController().GetPlayerLifeBar().SetValue(m_iPlayerLife);
   }
}
