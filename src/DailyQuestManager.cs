using UnityEngine;


// Manage the daily quests
public static class DailyQuestManager 
{
	/////////////////////////////////////
	//	Values to fill in all the date //
	/////////////////////////////////////
	private static DEFS.TYPE_OF_DAILY_QUEST 	m_eDailyQuestSelected;		// Which daily quest is active
	/// <summary>
	/// Value 1 is the target that the accumulated value 1 is compared against by every Add method.
	/// It defaults to 1, so a single event finishes a quest that was never loaded.
	/// </summary>
	private static int 							m_iValue1 =	1;				// First int value associated to the quest (how many)
	/// <summary>
	/// For the typed quests, value 2 is compared against the event's enum cast to int.
	/// </summary>
	private static int 							m_iValue2 =	1;				// Second int value associated to the quest (which type)
	private static int 							m_iValue3 =	1;				// Third int value associated to the quest (which color)
	private static int 							m_iValue4 =	1;				// Fourth int value associated to the quest
	private static string						m_sDailyQuestAdditionalString = "Default message";
	private static DEFS.DAILY_QUEST_PRICE		m_eDailyQuestPrice = DEFS.DAILY_QUEST_PRICE.DQP_COINS;	// Which type of price 
	private static int							m_iDailyQuestPriceQuantity =	1;	// Quantity of price

	/// <summary>
	/// The flags move forward in order: started, finished, gift received, done. Only finished is
	/// set in this class; the other three are set from outside.
	/// </summary>
	private static bool m_bDailyQuestStarted;			// If the user has started the quest	
	private static bool m_bDailyQuestFinished;			// If the user has completed the quest, not yet received reward
	private static bool m_bDailyQuestGiftReceived;		// If the user has received the reward
	private static bool m_bDailyQuestDone;				// When the user has seen the farewell display

	/////////////////////////////////////
	//	Values to modify during the game //
	/////////////////////////////////////
	private static int m_iValue1Accumulated;			// Value to accumulate during the quest (that will be added to Value 1)
	/// <summary>
	/// Only value 1 is ever accumulated by the event methods shown here. Values 2 to 4 are only set
	/// through SetValuesAccumulated.
	/// </summary>
	private static int m_iValue2Accumulated;			// Value to accumulate during the quest (that will be added to Value 2)
	private static int m_iValue3Accumulated;			// Value to accumulate during the quest (that will be added to Value 3)
	private static int m_iValue4Accumulated;			// Value to accumulate during the quest (that will be added to Value 4)


	////////////////////////////	 METHODS TO LOAD AND SAVE	/////////////////////////////////


	// Return which quest has been chosen
	public static DEFS.TYPE_OF_DAILY_QUEST GetDailyQuestActive()
	{	return m_eDailyQuestSelected;									}

	// Return Total Value 1
	public static int GetValue1()
	{	return m_iValue1;												}

	// Return Total Value 2
	public static int GetValue2()
	{	return m_iValue2;												}

	// Return Total Value 3
	public static int GetValue3()
	{	return m_iValue3;												}

	// Return Total Value 4
	public static int GetValue4()
	{	return m_iValue4;												}

	// Return Accumulated Value 1
	public static int GetValue1Progress()
	{	return m_iValue1Accumulated;									}

	// Return Accumulated Value 2
	public static int GetValue2Progress()
	{	return m_iValue2Accumulated;									}

	// Return Accumulated Value 3
	public static int GetValue3Progress()
	{	return m_iValue3Accumulated;									}

	// Return Accumulated Value 4
	public static int GetValue4Progress()
	{	return m_iValue4Accumulated;									}

	// Return Daily Price
	public static DEFS.DAILY_QUEST_PRICE GetDailyPriceType()
	{	return m_eDailyQuestPrice;										}

	// Return Daily Price Quantity
	public static int GetDailyPriceQuantity()
	{	return m_iDailyQuestPriceQuantity;								}

	// Return if the quest has been started and still not completed
	public static bool IsDailyQuestStarted()
	{	return m_bDailyQuestStarted;									}

	// Return if the quest has already been completed (but not removed)
	public static bool IsDailyQuestFinished()
	{	return m_bDailyQuestFinished;									}

	// Return if the user received an object 
	public static bool IsGiftReceived()
	{	return m_bDailyQuestGiftReceived;								}

	// Return if the quest is fully done
	public static bool IsDailyQuestCompleted()
	{	return m_bDailyQuestDone;										}

	// Set if the quest has been started
	public static void SetDailyQuestStarted(bool _bStatus)
	{	m_bDailyQuestStarted = _bStatus;	DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_STARTED, _bStatus ? 1 : 0);	}

	// Set if the quest has been ended to claim reward
	public static void SetDailyQuestFinished(bool _bStatus)
	{	m_bDailyQuestFinished = _bStatus;	DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_FINISHED, _bStatus ? 1 : 0);	}
	
	// Set if the quest has been rewarded
	public static void SetGiftReceived(bool _bStatus)
	{	m_bDailyQuestGiftReceived = _bStatus;	DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_RECEIVED, _bStatus ? 1 : 0);	}

	// If quest fully completed (to get rid of it)
	public static void SetDailyQuestCompleted(bool _bStatus)
	{	m_bDailyQuestDone = _bStatus;	DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_DONE, _bStatus ? 1 : 0);	}

	// Set type of prize
	public static void SetDailyQuestReward(int _iType)
	{	m_eDailyQuestPrice =  (DEFS.DAILY_QUEST_PRICE)_iType;			}

	// Set quantity of prize
	public static void SetDailyQuestQuantity(int _iType)
	{	m_iDailyQuestPriceQuantity =  _iType;							}

	// Set daily quest to current complete one
	public static void SetDailyQuestSelected(int _iType)
	{	m_eDailyQuestSelected = (DEFS.TYPE_OF_DAILY_QUEST)_iType;	DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_TYPE, _iType);	}

	// Set TOTAL Value 1
	public static void SetValue1(int _iValue)
	{	m_iValue1 = _iValue;											}

	// Set TOTAL Value 2
	public static void SetValue2(int _iValue)
	{	m_iValue2 = _iValue;											}

	// Set TOTAL Value 3
	public static void SetValue3(int _iValue)
	{	m_iValue3 = _iValue;											}

	// Set TOTAL Value 4
	public static void SetValue4(int _iValue)
	{	m_iValue4 = _iValue;											}

	// Set Values already accumulated
	public static void SetValuesAccumulated(int _iData1, int _iData2, int _iData3, int _iData4)
	{	m_iValue1Accumulated = _iData1;	
		// This only restores the cached values. Nothing is written to the player record and no
		// target check is made, so a loaded value at or past its target does not set the finished
		// flag.
		m_iValue2Accumulated = _iData2;	
		m_iValue3Accumulated = _iData3;	
		m_iValue4Accumulated = _iData4;									}

	// Add the new daily quest to the cache 
	public static void AddNewDailyQuest(	DEFS.TYPE_OF_DAILY_QUEST _eTypeOfDailyQuest, 
											int _iValueQuest1,
											int _iValueQuest2,
											int _iValueQuest3, 
											int _iValueQuest4, 
											string _sAdditionalString, 
											DEFS.DAILY_QUEST_PRICE _ePrice, 
											int _iPriceQuantity )
	{
		// Choosing a new quest always wipes the previous one, including any unclaimed reward
		// flags, so call this only when the old quest may be discarded.
		m_eDailyQuestSelected = _eTypeOfDailyQuest;					// Set that it is time for a quest
		
		m_iValue1 = _iValueQuest1;									// Primary value of quest (ex: how many to destroy)
		m_iValue2 = _iValueQuest2;									// Secondary value  (ex: which jewel color)
		m_iValue3 = _iValueQuest3;									// Third value 
		m_iValue4 = _iValueQuest4;									// Fourth value 

		m_sDailyQuestAdditionalString = _sAdditionalString;			// Store additional string if copy has to be changed depending on quest

		m_eDailyQuestPrice = _ePrice;								// The type of price selected
		m_iDailyQuestPriceQuantity = _iPriceQuantity;				// The quantity of price

		// Every state flag starts false, so a new quest waits until SetDailyQuestStarted(true) is
		// called. Until then the Add methods record nothing.
		m_bDailyQuestStarted = false;								// Not started to complete this quest
		m_bDailyQuestFinished = false;								// Not finished this quest
		m_bDailyQuestGiftReceived = false;							// Not rewarded
		m_bDailyQuestDone = false;									// Not completely done

		// Progress restarts at zero both here and in the player record below, so a reload cannot
		// bring back counts from the previous quest.
		m_iValue1Accumulated = 0;									// First accumulation value
		m_iValue2Accumulated = 0;									// Second accumulation value
		m_iValue3Accumulated = 0;									// Third accumulation value
		m_iValue4Accumulated = 0;									// Fourth accumulation value

		// The four progress slots in the player record mirror the accumulated values. The event
		// methods only ever write slot 1.
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, 0 );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_2, 0 );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_3, 0 );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_4, 0 );

		// The flags are all false at this point, so each of these writes stores 0. They are kept
		// in the same 1/0 form that loading expects.
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_STARTED,		m_bDailyQuestStarted == true ? 1 : 0 );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_FINISHED, 	m_bDailyQuestFinished == true ? 1 : 0 );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_RECEIVED, 	m_bDailyQuestGiftReceived == true ? 1 : 0 );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_DONE, 		m_bDailyQuestDone == true ? 1 : 0 );

		// Enums are stored as their integer values. SetDailyQuestReward and SetDailyQuestSelected
		// cast them back, so the enum order must stay stable.
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_GIFT_TYPE, 		(int)_ePrice );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_GIFT_QUANTITY, 	_iPriceQuantity );

		// The quest type and targets are stored so the quest can be rebuilt through the Set
		// methods after a restart.
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_TYPE, (int)_eTypeOfDailyQuest );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_VALUE_1,			_iValueQuest1 );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_VALUE_2, 			_iValueQuest2 );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_VALUE_3, 			_iValueQuest3 );
		DataCache.getPlayerData().SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_VALUE_4, 			_iValueQuest4 );
	}

	////////////////	METHODS TO ADD PROGRESS OF THE DAILY  - CALLED FROM OTHER SCRIPTS			////////////////
	// Method called to inform there has been a win
	public static void AddBattleMonsterWin()
	{
		// Every Add method checks three things: that the quest type matches, that the quest is
		// started and that it is not yet finished. Events for other quests, or events after
		// completion, are ignored.
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_WIN_X_MONSTER_BATTLES
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			m_iValue1Accumulated++;
			// Progress is saved before the target check, so the stored count is up to date even on
			// the finishing win.
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
			// Reaching the target also counts when the progress goes past it. With a target of 0
			// or less, the first counted event finishes the quest.
			if(m_iValue1Accumulated >= m_iValue1)
			{
				// Once finished, the guard above stops further counting. The progress stays at the
				// value that reached the target until a new quest is added.
				SetDailyQuestFinished(true);
			}
		}
	}
	
	// Method called to inform there has been a win
	public static void AddBattleFetchWin()
	{
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_WIN_X_FETCH_STAGES
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			m_iValue1Accumulated++;
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
		}
	}

	// Method called to inform there has been a win
	public static void AddBattleTotemWin()
	{
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_WIN_X_TOTEM_STAGES
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			m_iValue1Accumulated++;
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
		}
	}

	// Method called to inform there has been a win
	public static void AddScoreWinBattle( int _iScore )
	{
		// Only the single best battle counts, not a running total. With a target of 500, a battle
		// of 430 leaves the progress at 0, and a battle of 620 stores 620 and finishes the quest.
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_GET_X_SCORE_1_BATTLE
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			// The incoming score replaces the progress instead of adding to it.
			m_iValue1Accumulated = _iScore;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			else
			{
				// A score below the target is discarded so that a partial score never carries over
				// into the next battle.
				m_iValue1Accumulated = 0;
			}
			// The save happens after the decision, so the player record holds either 0 or the
			// finishing score.
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}	
	}

	// Method called to inform there has been a win
	public static void AddScoreWinBattleAccumulated( int _iScore )
	{
		// Unlike the single-battle score quest, scores add up across battles. With a target of
		// 500, battles of 300 and 250 reach 550 and finish the quest on the second call.
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_GET_X_SCORE_ACCUMULATED_PLAYING
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			m_iValue1Accumulated += _iScore;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}	
	}
	
	// Method called to inform that a jewel has been destroyed
	public static void AddJewelDestroyed()
	{
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_JEWELS_1_BATTLE
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			// The count can only finish the quest within one battle because ResetJewelDestroyed
			// clears it when each battle starts.
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}

	// When a battle starts or is won, reset the count of jewels
	public static void ResetJewelDestroyed()
	{
		// The started flag is not checked here, so a battle clears the count even before the quest
		// is started. A finished quest keeps its count.
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_JEWELS_1_BATTLE
		    && !m_bDailyQuestFinished)
		{
			// The target must be reached within one battle, so the destroyed-jewel count built up
			// in the last battle is thrown away.
			m_iValue1Accumulated = 0;
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}
	
	// Method called to inform that a jewel has been destroyed
	public static void AddJewelDestroyedAccumulated()
	{
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_JEWELS_ACCUMULATED
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}
	
	// Method called to inform that a jewel of type has been destroyed
	public static void AddJewelDestroyedOfType(Jewel.JColorType _eType)
	{
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_NUMBER_OF_X_JEWELS_1_BATTLE
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished
		&& (int)_eType == m_iValue2)
		{
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}

	// When a battle starts or is won, reset the count of jewels
	public static void ResetJewelDestroyedOfType()
	{
		// This applies the same rule as the plain jewel reset, but for the colour-specific
		// single-battle quest.
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_NUMBER_OF_X_JEWELS_1_BATTLE
		    && !m_bDailyQuestFinished)
		{
			m_iValue1Accumulated = 0;
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}

	// Method called to inform that a jewel of type has been destroyed
	public static void AddJewelDestroyedAccumulated(Jewel.JColorType _eType)
	{
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_NUMBER_OF_X_JEWELS
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished
		&& (int)_eType == m_iValue2)
		{
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}
	
	// Method called to inform that a key has been found
	public static void AddFindKey(int _iQuantity)
	{
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_KEYS
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			// Each call adds one, whatever the quantity passed in.
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}
	
	// Method called to inform that a diamond is added
	public static void AddFindDiamond(int _iQuantity)
	{	
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_DIAMONDS
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			// Each call adds one, whatever the quantity passed in.
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}

	// Method called to inform that a coins is added
	public static void AddFindCoins(int _iQuantity)
	{	
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_COINS
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			// Each call adds one, whatever the quantity passed in.
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}

	// Method called to inform that a gift has been sent
	public static void SendGiftToFriend()
	{	
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_SEND_X_GIFTS_TO_FRIENDS
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}

	// Method called to inform that a gift has been sent
	public static void SendGiftToFriends(DEFS.TYPE_OF_MESSAGE _eType)
	{	
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_SEND_X_GIFTS_OF_TYPE_X_TO_FRIENDS
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished && (int)_eType == m_iValue2)
		{
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}

	// Method called to inform a fetch item has been destroyed
	public static void AddFetchDestroyed()
	{
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_NUMBER_OF_FETCHQUEST_ITEMS
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}

	// Method called to inform a totem item has been destroyed
	public static void AddTotemDestroyed()
	{
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_NUMBER_OF_TOTEM_ITEMS
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}

	// Method called to inform that a battle with friends has been played
	public static void AddBattlePlayedWithFriends()
	{	
		if( m_eDailyQuestSelected == DEFS.TYPE_OF_DAILY_QUEST.DQ_WIN_X_BATTLES_WITH_FRIENDS
		&& m_bDailyQuestStarted && !m_bDailyQuestFinished)
		{
			m_iValue1Accumulated++;
			if(m_iValue1Accumulated >= m_iValue1)
			{
				SetDailyQuestFinished(true);
			}
			DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1, m_iValue1Accumulated);
		}
	}
}
