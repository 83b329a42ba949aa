/*
 * Rolls and grants the contents of a chest in one of three sizes, then reports what was given.
 * GetChestPrice draws a weighted category from a roll whose range depends on size. It picks an
 * amount from the matching range, doubles it for a gold chest and writes it straight into the
 * shared player data held by DataCache, then returns a ChestPrice describing the reward. Equipment
 * rewards go through GetUniquePieceOfEquipment, which grants the first unowned piece in a
 * stage-based window of indices; when the whole window is owned, GetTemporalMod gives a stat boost
 * instead. Every grant changes player data at the moment it is rolled, so each call both decides
 * and applies one reward.
 */
using UnityEngine;

public static class ChestManager  {
	
	/// <summary>
	/// Each value is the inclusive upper bound of a category on a roll of 0 to 65. Equipment takes
	/// 0–50 (51 outcomes), temporary mod takes 51–60 (10) and money takes 61–65 (5), so the shares
	/// are out of 66.
	/// </summary>
	enum PRICES_TYPE_SMALL{PRICE_EQUIPMENT_SMALL=50,PRICE_MOD_TEMP_SMALL=60,PRICE_MONEY_SMALL=65}//50% equipo,10% mod temporal 5% money
	/// <summary>
	/// Same cumulative bounds on a roll of 0 to 69: equipment 51, temporary mod 10, money 5, keys 3
	/// (66–68) and diamonds 1 (69) outcomes out of 70.
	/// </summary>
	enum PRICES_TYPE_MID{PRICE_EQUIPMENT_MID=50,PRICE_MOD_TEMP_MID=60,PRICE_MONEY_MID=65,PRICE_KEYS_MID=68,PRICE_DIAMONDS_MID=69}//50% equipo,10 mod temporal,5% money,3% keys, 1% diamonds
	/// <summary>
	/// Cumulative bounds on a roll of 0 to 74: equipment 51, temporary mod 10, money 3 (61–63),
	/// keys 4 (64–67), diamonds 2 (68–69), energy 3 (70–72) and fixed mod 2 (73–74) outcomes out of
	/// 75.
	/// </summary>
	enum PRICES_TYPE_BIG{PRICE_EQUIPMENT_BIG=50,PRICE_MOD_TEMP_BIG=60,PRICE_MONEY_BIG=63,PRICE_KEYS_BIG=67, PRICE_DIAMONDS_BIG=69,PRICE_ENERGY_BIG=72,PRICE_MOD_FIXED_BIG=74}//50% equipo,10 mod temporal,3% money,4% keys,2 diamonds,3% energy,2% mod fixed
	
	/// <summary>
	/// Result categories, numbered 0 to 6 in declaration order. GetChestPrice holds them as ints in
	/// _iType and casts back when building a ChestPrice, so reordering the members changes those
	/// ints.
	/// </summary>
	public enum PRICES_TYPE{PRICE_EQUIPMENT,PRICE_MOD_TEMP,PRICE_MONEY,PRICE_KEYS,PRICE_DIAMONDS,PRICE_ENERGY,PRICE_MOD_FIXED} 
	
	/// <summary>
	/// Min and max pairs per size, passed to Unity's integer Random.Range, whose max is exclusive.
	/// Small money is 10–49, mid is 40–69 and big is 60–99 before gold doubling.
	/// </summary>
	enum PRICE_MONEY_RANGE{PRICE_MONEY_SMALL_MIN=10,PRICE_MONEY_SMALL_MAX=50,PRICE_MONEY_MID_MIN=40,PRICE_MONEY_MID_MAX=70,PRICE_MONEY_BIG_MIN=60,PRICE_MONEY_BIG_MAX=100}
	/// <summary>
	/// With an exclusive max, each key pair yields a single value: 1 for small, 2 for mid and 3 for
	/// big.
	/// </summary>
	enum PRICE_KEYS_RANGE{PRICE_KEYS_SMALL_MIN=1,PRICE_KEYS_SMALL_MAX=2,PRICE_KEYS_MID_MIN=2,PRICE_KEYS_MID_MAX=3,PRICE_KEYS_BIG_MIN=3,PRICE_KEYS_BIG_MAX=4}
	/// <summary>
	/// Min equals max here, and integer Random.Range then returns min, so diamonds are 1, 2 or 3 by
	/// size.
	/// </summary>
	enum PRICE_DIAMONDS_RANGE{PRICE_DIAMONDS_SMALL_MIN=1,PRICE_DIAMONDS_SMALL_MAX=1,PRICE_DIAMONDS_MID_MIN=2,PRICE_DIAMONDS_MID_MAX=2,PRICE_DIAMONDS_BIG_MIN=3,PRICE_DIAMONDS_BIG_MAX=3}
	/// <summary>
	/// The exclusive max makes energy 1, 2 or 3 by size.
	/// </summary>
	enum PRICE_ENERGY_RANGE{PRICE_ENERGY_SMALL_MIN=1,PRICE_ENERGY_SMALL_MAX=2,PRICE_ENERGY_MID_MIN=2,PRICE_ENERGY_MID_MAX=3,PRICE_ENERGY_BIG_MIN=3,PRICE_ENERGY_BIG_MAX=4}
	/// <summary>
	/// Fixed mods yield 1–2, 3–4 or 5–6 by size.
	/// </summary>
	enum PRICE_MOD_RANGE{PRICE_MOD_SMALL_MIN=1,PRICE_MOD_SMALL_MAX=3,PRICE_MOD_MID_MIN=3,PRICE_MOD_MID_MAX=5,PRICE_MOD_BIG_MIN=5,PRICE_MOD_BIG_MAX=7}
	
	
	/// <summary>
	/// Size 0 is small, 1 is mid and any other value takes the big table; _iStage is read only for
	/// equipment. The reward is granted to player data inside this call, so calling it twice grants
	/// twice.
	/// </summary>
	public static  ChestPrice GetChestPrice(int _iSize,int _iStage,bool _bGoldChest=false)
	{
		// Every roll branch below assigns a category, so -1 never reaches the reward blocks.
		int _iType=-1;
		int _iRandom;
		if(_iSize==0)
		{
			
			// The max is exclusive, giving 0–65. A roll of exactly 50 is still equipment because
			// the bounds are compared with <=.
			_iRandom = Random.Range(0,66);   //0,65
			if(_iRandom<=(int)PRICES_TYPE_SMALL.PRICE_EQUIPMENT_SMALL){_iType=(int)PRICES_TYPE.PRICE_EQUIPMENT;}
			else if (_iRandom<=(int)PRICES_TYPE_SMALL.PRICE_MOD_TEMP_SMALL){_iType=(int)PRICES_TYPE.PRICE_MOD_TEMP;}
			else {_iType=(int)PRICES_TYPE.PRICE_MONEY;}
		}
		else if(_iSize==1)
		{
			// Roll of 0–69. For example, 67 passes the money bound of 65 and lands on keys (<=
			// 68).
			_iRandom = Random.Range(0,70);//0,69
			if(_iRandom<=(int)PRICES_TYPE_MID.PRICE_EQUIPMENT_MID){_iType=(int)PRICES_TYPE.PRICE_EQUIPMENT;}
			else if (_iRandom<=(int)PRICES_TYPE_MID.PRICE_MOD_TEMP_MID){_iType=(int)PRICES_TYPE.PRICE_MOD_TEMP;}
			else if (_iRandom<=(int)PRICES_TYPE_MID.PRICE_MONEY_MID){_iType=(int)PRICES_TYPE.PRICE_MONEY;}
			else if (_iRandom<=(int)PRICES_TYPE_MID.PRICE_KEYS_MID){_iType=(int)PRICES_TYPE.PRICE_KEYS;}
			else {_iType=(int)PRICES_TYPE.PRICE_DIAMONDS;}
			
		}
		else
		{
			// Roll of 0–74. For example, 71 falls in the energy band 70–72 and goes through the
			// checks below.
			_iRandom = Random.Range(0,75);//0,74
			if(_iRandom<=(int)PRICES_TYPE_BIG.PRICE_EQUIPMENT_BIG){_iType=(int)PRICES_TYPE.PRICE_EQUIPMENT;}
			else if (_iRandom<=(int)PRICES_TYPE_BIG.PRICE_MOD_TEMP_BIG){_iType=(int)PRICES_TYPE.PRICE_MOD_TEMP;}
			else if (_iRandom<=(int)PRICES_TYPE_BIG.PRICE_MONEY_BIG){_iType=(int)PRICES_TYPE.PRICE_MONEY;}
			else if (_iRandom<=(int)PRICES_TYPE_BIG.PRICE_KEYS_BIG){_iType=(int)PRICES_TYPE.PRICE_KEYS;}
			else if (_iRandom<=(int)PRICES_TYPE_BIG.PRICE_DIAMONDS_BIG){_iType=(int)PRICES_TYPE.PRICE_DIAMONDS;}
			else if (_iRandom<=(int)PRICES_TYPE_BIG.PRICE_ENERGY_BIG)
			{
				///Si el parche de energia esta activado, en vez de energia da dinero
				if(DataCache.m_bEnergyRemove){_iType=(int)PRICES_TYPE.PRICE_MONEY;}
				else
				{
					// Energy is chosen only while the energy patch is off. With the patch on, the
					// money block pays from the big range, 60–99 coins.
					_iType=(int)PRICES_TYPE.PRICE_ENERGY;
					/*Si el cap de energia esta a tope, en vez de energia da diamantes*/
					if(DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY)>=DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY))
					{
						// The diamond block then uses the big range, giving 3 diamonds, or 6 for a
						// gold chest.
						_iType=(int)PRICES_TYPE.PRICE_DIAMONDS;
					}
				}
				

			}
			else {_iType=(int)PRICES_TYPE.PRICE_MOD_FIXED;}
		}
		// Stays 0 when an equipment piece is found. The other blocks overwrite it with the rolled
		// amount, which is both granted and reported.
		int _iNumberAdd=0;
		if(_iType==(int)PRICES_TYPE.PRICE_EQUIPMENT)//Damos un item que no este conseguido
		{
			// Integer division groups stages in fives and the size is added on top: stage 12 in a
			// mid chest gives 12/5 + 1 = 3.
			int _iStageNumber = (_iStage/5)+_iSize;
			if(_bGoldChest)
			{
				// Grants a piece as a side effect when one is found; null means every slot in its
				// window is already owned.
				ChestPrice _cPriceItem = GetUniquePieceOfEquipment(_iStageNumber,_iSize);
				if(_cPriceItem == null)
				{
					// GetTemporalMod rolls and applies the amount, and hands it back to be reported.
					DEFS.ATTRIBS _cAttrib = GetTemporalMod(_iSize,_bGoldChest,out _iNumberAdd);
					// The type stays PRICE_EQUIPMENT even though a stat boost was given; the false
					// flag and the TEMP_ attribute are what mark this fallback. On this gold path
					// the boost amount comes back doubled.
					return new ChestPrice((ChestManager.PRICES_TYPE)_iType,0,_iNumberAdd,(int)_cAttrib,(false));
				}
				else
				{
					// Builds the reported result from the found piece's weapon number and
					// attribute, with amount 0 and the flag true.
					return new ChestPrice((ChestManager.PRICES_TYPE)_iType,_cPriceItem.GetWeaponNumber(),0,_cPriceItem.GetAttrib(),true);
				}
				
			}
			else
			{
				// Same lookup as the gold path. Gold changes only the fallback amount, not which
				// piece is granted.
				ChestPrice _cPriceItem = GetUniquePieceOfEquipment(_iStageNumber,_iSize);
				if(_cPriceItem == null)
				{
					// The regular chest gets the same boost fallback, never doubled, since this
					// branch is never gold.
					DEFS.ATTRIBS _cAttrib = GetTemporalMod(_iSize,_bGoldChest,out _iNumberAdd);
					return new ChestPrice((ChestManager.PRICES_TYPE)_iType,0,_iNumberAdd,(int)_cAttrib,(false));
				}
				else
				{
					return new ChestPrice((ChestManager.PRICES_TYPE)_iType,_cPriceItem.GetWeaponNumber(),0,_cPriceItem.GetAttrib(),true);
				}
			}
			
						
		}
		else if(_iType==(int)PRICES_TYPE.PRICE_MOD_TEMP)
		{
			// The attribute is rolled and applied inside GetTemporalMod, which hands the amount back.
			DEFS.ATTRIBS _cAttrib = GetTemporalMod(_iSize,_bGoldChest,out _iNumberAdd);
			// The amount and the TEMP_ attribute are reported with the flag false, as in the
			// equipment fallback.
			return new ChestPrice((ChestManager.PRICES_TYPE)_iType,0,_iNumberAdd,(int)_cAttrib,(false));
		}
		else if(_iType==(int)PRICES_TYPE.PRICE_MONEY)
		{
			_iNumberAdd=0;
			if(_iSize==0)
			{
				_iNumberAdd=Random.Range((int)PRICE_MONEY_RANGE.PRICE_MONEY_SMALL_MIN,(int)PRICE_MONEY_RANGE.PRICE_MONEY_SMALL_MAX);
			}
			else if(_iSize==1)
			{
				_iNumberAdd=Random.Range((int)PRICE_MONEY_RANGE.PRICE_MONEY_MID_MIN,(int)PRICE_MONEY_RANGE.PRICE_MONEY_MID_MAX);
			}
			else
			{
				_iNumberAdd=Random.Range((int)PRICE_MONEY_RANGE.PRICE_MONEY_BIG_MIN,(int)PRICE_MONEY_RANGE.PRICE_MONEY_BIG_MAX);
			}
			
			// Gold doubles after the roll, so a gold big chest pays 120–198 coins in even steps.
			if(_bGoldChest)
			{
				_iNumberAdd=_iNumberAdd*2;
			}
			// The daily quest counter receives the same doubled amount that was added to coins.
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_COINS,_iNumberAdd);
			DailyQuestManager.AddFindCoins(_iNumberAdd);
		}
		else if(_iType==(int)PRICES_TYPE.PRICE_KEYS)
		{
			_iNumberAdd=0;
			if(_iSize==0)
			{
				_iNumberAdd=Random.Range((int)PRICE_KEYS_RANGE.PRICE_KEYS_SMALL_MIN,(int)PRICE_KEYS_RANGE.PRICE_KEYS_SMALL_MAX);
			}
			else if(_iSize==1)
			{
				_iNumberAdd=Random.Range((int)PRICE_KEYS_RANGE.PRICE_KEYS_MID_MIN,(int)PRICE_KEYS_RANGE.PRICE_KEYS_MID_MAX);
			}
			else
			{
				_iNumberAdd=Random.Range((int)PRICE_KEYS_RANGE.PRICE_KEYS_BIG_MIN,(int)PRICE_KEYS_RANGE.PRICE_KEYS_BIG_MAX);
			}
			
			// Gold turns a mid chest's 2 keys into 4 and a big chest's 3 into 6.
			if(_bGoldChest)
			{
				_iNumberAdd=_iNumberAdd*2;
			}
			// Keys are added to the player first, then counted for the daily quest with the same
			// amount.
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_KEYS,_iNumberAdd);
			DailyQuestManager.AddFindKey(_iNumberAdd);	
		}
		else if(_iType==(int)PRICES_TYPE.PRICE_DIAMONDS)
		{
			_iNumberAdd=0;
			if(_iSize==0)
			{
				_iNumberAdd=Random.Range((int)PRICE_DIAMONDS_RANGE.PRICE_DIAMONDS_SMALL_MIN,(int)PRICE_DIAMONDS_RANGE.PRICE_DIAMONDS_SMALL_MAX);
			}
			else if(_iSize==1)
			{
				_iNumberAdd=Random.Range((int)PRICE_DIAMONDS_RANGE.PRICE_DIAMONDS_MID_MIN,(int)PRICE_DIAMONDS_RANGE.PRICE_DIAMONDS_MID_MAX);
			}
			else
			{
				_iNumberAdd=Random.Range((int)PRICE_DIAMONDS_RANGE.PRICE_DIAMONDS_BIG_MIN,(int)PRICE_DIAMONDS_RANGE.PRICE_DIAMONDS_BIG_MAX);
			}
			
			if(_bGoldChest)
			{
				_iNumberAdd=_iNumberAdd*2;
			}
			
			// Diamonds follow the same add-then-count order as coins and keys.
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS,_iNumberAdd);
			DailyQuestManager.AddFindDiamond(_iNumberAdd);
		}
		else if(_iType==(int)PRICES_TYPE.PRICE_ENERGY)
		{
			_iNumberAdd=0;
			if(_iSize==0)
			{
				_iNumberAdd=Random.Range((int)PRICE_ENERGY_RANGE.PRICE_ENERGY_SMALL_MIN,(int)PRICE_ENERGY_RANGE.PRICE_ENERGY_SMALL_MAX);
			}
			else if(_iSize==1)
			{
				_iNumberAdd=Random.Range((int)PRICE_ENERGY_RANGE.PRICE_ENERGY_MID_MIN,(int)PRICE_ENERGY_RANGE.PRICE_ENERGY_MID_MAX);
			}
			else
			{
				_iNumberAdd=Random.Range((int)PRICE_ENERGY_RANGE.PRICE_ENERGY_BIG_MIN,(int)PRICE_ENERGY_RANGE.PRICE_ENERGY_BIG_MAX);	
			}
			
			if(_bGoldChest)
			{
				_iNumberAdd=_iNumberAdd*2;
			}
			
			// Energy goes through TimeController rather than AddAttribValue, and no daily quest
			// counter is updated for it.
			TimeController.RecoverEnergy(_iNumberAdd,false);
			
		}
		else if(_iType==(int)PRICES_TYPE.PRICE_MOD_FIXED)
		{
			_iNumberAdd=0;
			if(_iSize==0)
			{
				_iNumberAdd=Random.Range((int)PRICE_MOD_RANGE.PRICE_MOD_SMALL_MIN,(int)PRICE_MOD_RANGE.PRICE_MOD_SMALL_MAX);
			}
			else if(_iSize==1)
			{
				_iNumberAdd=Random.Range((int)PRICE_MOD_RANGE.PRICE_MOD_MID_MIN,(int)PRICE_MOD_RANGE.PRICE_MOD_MID_MAX);
			}
			else
			{
				_iNumberAdd=Random.Range((int)PRICE_MOD_RANGE.PRICE_MOD_BIG_MIN,(int)PRICE_MOD_RANGE.PRICE_MOD_BIG_MAX);	
			}
			
			// A gold big chest turns 5–6 into 10 or 12.
			if(_bGoldChest)
			{
				_iNumberAdd=_iNumberAdd*2;
			}
			
			// Unlike GetTemporalMod, only the permanent level is raised and no TEMP_ counter is
			// touched. The chosen stat's attribute is reported.
			switch(DataCache.getRandomClass().GetRandom0_4())
			{
			    case 0:
				DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL,_iNumberAdd);
				return new ChestPrice((ChestManager.PRICES_TYPE)_iType,0,_iNumberAdd,(int)DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL,(false));
			    case 1:
				DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL,_iNumberAdd);
				return new ChestPrice((ChestManager.PRICES_TYPE)_iType,0,_iNumberAdd,(int)DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL,(false));
				case 2:
				DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL,_iNumberAdd);
				return new ChestPrice((ChestManager.PRICES_TYPE)_iType,0,_iNumberAdd,(int)DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL,(false));
				case 3:
				DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL,_iNumberAdd);
				// Health also gains five quantity points per level: 6 levels add 30.
				DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY,(_iNumberAdd*5));
				// The health and mana cases report the QUANTITY attribute, while the other three
				// cases report the LEVEL attribute.
				return new ChestPrice((ChestManager.PRICES_TYPE)_iType,0,_iNumberAdd,(int)DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY,(false));
				case 4:
				DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_LEVEL,_iNumberAdd);
				DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY,(_iNumberAdd*5));
				return new ChestPrice((ChestManager.PRICES_TYPE)_iType,0,_iNumberAdd,(int)DEFS.ATTRIBS.PLAYER_MANA_QUANTITY,(false));
			}
		}
		
		// Money, keys, diamonds and energy all end here. The attribute field is PLAYER_COINS for
		// each of them, so only the type tells them apart.
		return new ChestPrice((ChestManager.PRICES_TYPE)_iType,0,_iNumberAdd,(int)DEFS.ATTRIBS.PLAYER_COINS,(false));
	}
	/// <summary>
	/// Walks forward from _iIndex past owned armors, checking at most four indices. The first
	/// unowned one is set to 1 and returned; otherwise the result is 0. For example, with 5 and 6
	/// owned and 7 free, ObtainArmor(5) grants and returns 7.
	/// </summary>
	static int ObtainArmor (int _iIndex)
	{
		int _iTemporalIndex = _iIndex;
		// The loop takes three steps at most. If 5 through 8 are all owned, the index stops at 8
		// and the check below fails.
		for(int i = 0 ; i < 3;i++)
		{
			
			if(DataCache.getPlayerData().GetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iTemporalIndex) > 0)
			{
				_iTemporalIndex++;
			}
			else
			{
				break;
			}
		}
		// The index is rechecked because the loop can also end after three increments without
		// finding a free slot.
		if(DataCache.getPlayerData().GetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iTemporalIndex) < 1)
		{
			DataCache.getPlayerData().SetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iTemporalIndex,1);
			
			return _iTemporalIndex;
		}
		
		
		// 0 means no free armor was found within the four indices.
		return 0;
	}
	/// <summary>
	/// Same forward probe as ObtainArmor, over helmets.
	/// </summary>
	static int ObtainHelmet (int _iIndex)
	{
		int _iTemporalIndex = _iIndex;
		for(int i = 0 ; i < 3;i++)
		{
			
			if(DataCache.getPlayerData().GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iTemporalIndex) > 0)
			{
				_iTemporalIndex++;
			}
			else
			{
				break;
			}
		}
		if(DataCache.getPlayerData().GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iTemporalIndex) < 1)
		{
			DataCache.getPlayerData().SetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iTemporalIndex,1);
			return _iTemporalIndex;
		}
		
		
		return 0;
	}
	/// <summary>
	/// Same forward probe as ObtainArmor, over shields.
	/// </summary>
	static int ObtainShield (int _iIndex)
	{
		int _iTemporalIndex = _iIndex;
		for(int i = 0 ; i < 3;i++)
		{
			
			if(DataCache.getPlayerData().GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iTemporalIndex) > 0)
			{
				_iTemporalIndex++;
			}
			else
			{
				break;
			}
		}
		if(DataCache.getPlayerData().GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iTemporalIndex) < 1)
		{
			DataCache.getPlayerData().SetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iTemporalIndex,1);
			return _iTemporalIndex;
		}
		
		
		return 0;
	}
	/// <summary>
	/// Same forward probe as ObtainArmor, over weapons.
	/// </summary>
	static int ObtainWeapon (int _iIndex)
	{
		int _iTemporalIndex = _iIndex;
		for(int i = 0 ; i < 3;i++)
		{
			
			if(DataCache.getPlayerData().GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iTemporalIndex) > 0)
			{
				_iTemporalIndex++;
			}
			else
			{
				break;
			}
		}
		if(DataCache.getPlayerData().GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iTemporalIndex) < 1)
		{
			DataCache.getPlayerData().SetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iTemporalIndex,1);
			return _iTemporalIndex;
		}
		
		return 0;
	}
	/// <summary>
	/// Adds the rolled amount to both the TEMP_ counter and the matching permanent level, and
	/// returns which TEMP_ attribute was used, with the amount in _iNumberAdd.
	/// </summary>
	static DEFS.ATTRIBS GetTemporalMod(int _iSize,bool _bGoldChest,out int _iNumberAdd)
	{
		// The max is exclusive, giving small 1–2, mid 3–4 and any other size 5–6.
		_iNumberAdd = 0;
		if(_iSize==0)
		{
			_iNumberAdd=Random.Range(1,3);
		}
		else if(_iSize==1)
		{
			_iNumberAdd=Random.Range(3,5);
		}
		else
		{
			_iNumberAdd=Random.Range(5,7);
		}
		
		// Gold doubles the whole amount, so a gold big chest gives 10 or 12.
		if(_bGoldChest)
		{
			_iNumberAdd=(_iNumberAdd*2);
		}
		// DataCache's random class picks the stat. Default shares the attack case, so any value
		// other than 1–4 boosts attack.
		switch(DataCache.getRandomClass().GetRandom0_4())
		{
			case 0:
			default:
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.TEMP_ATTACK,_iNumberAdd);
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL,_iNumberAdd);
			return DEFS.ATTRIBS.TEMP_ATTACK;
			case 1:
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.TEMP_MAGIC,_iNumberAdd);
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL,_iNumberAdd);
			return DEFS.ATTRIBS.TEMP_MAGIC;
			case 2:
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.TEMP_DEFENSE,_iNumberAdd);
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL,_iNumberAdd);
			return DEFS.ATTRIBS.TEMP_DEFENSE;
			case 3:
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.TEMP_HEALTH,_iNumberAdd);
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL,_iNumberAdd);
			// Health and mana also add five quantity points per level; for example, 4 levels add
			// 20.
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY,(_iNumberAdd*5));
			return DEFS.ATTRIBS.TEMP_HEALTH;
			case 4:
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.TEMP_MANA,_iNumberAdd);
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_LEVEL,_iNumberAdd);
			DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY,(_iNumberAdd*5));
			return DEFS.ATTRIBS.TEMP_MANA;
		}
	}
	
	/// <summary>
	/// Searches a window of 16 indices for a piece the player lacks in four equipment categories.
	/// It marks the first hit as owned and returns it, or returns null when nothing in the window
	/// is missing.
	/// </summary>
	static ChestPrice GetUniquePieceOfEquipment(int _iMapPiece,int _iSize)
	{
		//Cada cofre contiene un rango de items, si alguno de ellos no esta obtenido
		//lo daria, si no siguiente cofre
		int _iStart = (_iMapPiece+_iSize)*(2);
		// The window starts at twice (map piece + size): called with 3 and 1, it covers indices 8
		// to 23. GetChestPrice already adds size into the map piece, so size counts twice.
		int _iEnd = _iStart+16;
		// The random pick only rotates which category is tried first at each index. All four
		// categories are still checked before the loop moves to the next index.
		switch(DataCache.getRandomClass().GetRandom0_3())
		{
			// Order here is armor, shield, weapon, helmet.
			case 0:
				for(int _iCounter = _iStart;_iCounter<_iEnd;_iCounter++)
				{
					// Index 0 is skipped in every category, so a window starting at 0 never grants
					// slot 0.
					if(DataCache.getPlayerData().GetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_ARMOR,(true));
					}
					if(DataCache.getPlayerData().GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_SHIELD,(true));
					}
					if(DataCache.getPlayerData().GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_WEAPON,(true));
					}
					if(DataCache.getPlayerData().GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_HELMET,(true));
			
					}
				}
				// Breaking out here means all four categories were owned across the whole window.
				break;
				// Order here is shield, weapon, helmet, armor.
				case 1:
				for(int _iCounter = _iStart;_iCounter<_iEnd;_iCounter++)
				{
					if(DataCache.getPlayerData().GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_SHIELD,(true));
					}
					if(DataCache.getPlayerData().GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_WEAPON,(true));
					}
					if(DataCache.getPlayerData().GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_HELMET,(true));
					}
					if(DataCache.getPlayerData().GetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_ARMOR,(true));
					}
					
				}
				break;
				// Order here is weapon, helmet, armor, shield.
				case 2:
				for(int _iCounter = _iStart;_iCounter<_iEnd;_iCounter++)
				{
					if(DataCache.getPlayerData().GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_WEAPON,(true));
					}
					if(DataCache.getPlayerData().GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_HELMET,(true));
					}
					if(DataCache.getPlayerData().GetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_ARMOR,(true));
					}
					if(DataCache.getPlayerData().GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_SHIELD,(true));
			
					}
				}
				break;
				// Order here is helmet, armor, shield, weapon.
				case 3:
				for(int _iCounter = _iStart;_iCounter<_iEnd;_iCounter++)
				{
					
					if(DataCache.getPlayerData().GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetHelmetValue((WeaponsDefinitions.HELMETS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_HELMET,(true));
					}
					if(DataCache.getPlayerData().GetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetArmorValue((WeaponsDefinitions.ARMORS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_ARMOR,(true));
					}
					if(DataCache.getPlayerData().GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetShieldValue((WeaponsDefinitions.SHIELDS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_SHIELD,(true));
					}
					if(DataCache.getPlayerData().GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iCounter)<1 && _iCounter!=0)
					{
						DataCache.getPlayerData().SetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)_iCounter,1);
						return new ChestPrice(PRICES_TYPE.PRICE_EQUIPMENT,_iCounter,0,(int)WEAPON_INDEX.WEAPON_WEAPON,(true));
					}
					
				}
				break;
		}
		
		// Null tells GetChestPrice to give a temporary stat boost instead.
		return null;
	}
	
	
}
