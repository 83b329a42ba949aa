/*
 * Holds, in static fields, the player's saved data, a shared random helper, and references to
 * controllers and panels, so any code can reach them through get/set pairs. initializeDataCache
 * builds PlayerData once. It copies the stored daily-quest values into DailyQuestManager, starts
 * platform services and maps the saved language attribute to a SystemLanguage. getPlayerData and
 * getRandomClass call it lazily when their field is null. The controller and panel getters never
 * do, so they return null until a setter has stored an object.
 */
using UnityEngine;

/*
 * This class make accesible to anybody all the data stored and all the Controllers in the game.
 * 
 *  */
// INSTANCIADO ---> initializeDataCache();	
public static class DataCache {
	private static ApplifierImpact m_oApplifierController;
	public static DEFS.SCREEN_DISPLAYED m_eStageDisplayed;
	public static bool PLAY_SOUND = false;
	// DATA
	private static PlayerData m_oPlayerData = null;
	
	// CONTROLLERS
	private static EnemyController m_oEnemyController = null;
	private static PlayerController m_oPlayerController = null;
	private static GameController m_oGameController = null;
	private static MapSceneController m_oMapSceneController = null;
	private static MapSceneGestures m_oMapSceneGestures = null;
	
	// RANDOM CLASS
	private static RandomClass m_oRandomClass = null;
	
	// PANELS
	private static CoinsPanel m_oCoinsPanel = null;
	private static DiamondsPanel m_oDiamondsPanel = null;
	private static KeysPanel m_oKeysPanel = null;
	private static RefillEnergyPanel m_oRefillEnergyPanel = null;
	private static GiftItem m_oGiftItem = null;
	private static WinPanel m_oWinPanel = null;
	private static PausePanel m_oPausePanel = null;
	
	/// <summary>
	/// Starts at 0 and changes only through setLevelSelected.
	/// </summary>
	private static int m_iLevelSelected = 0;
	/// <summary>
	/// Set to true by initializeDataCache when the saved ENERGY_REMOVE attribute is above zero;
	/// nothing in this class sets it back to false.
	/// </summary>
	public static bool m_bEnergyRemove = false;
	public static int m_iExpWin = 0;
	public static bool GAME_STARTED = false;
	// Device processing capabilities
		public static bool SLOW_DEVICE = SystemInfo.processorCount<2?true:false;
	
	// DEFAULT LANGUAGE

	public static SystemLanguage m_eLanguageSelected = Application.systemLanguage;

	
	
	/*
	 * 
	 * 
	 * 
	 * INITIALIZE DATA
	 * 
	 * 
	 * 
	 * 
	 * */
	public static void initializeDataCache()
	{
		// Guards the one-time setup: this block runs only while no PlayerData exists, so a second
		// call skips it. Storing null through SetPlayerData reopens the guard, and the next
		// getPlayerData call reruns the whole block, including every service init.
		if(m_oPlayerData == null)
		{
			// Assigned before anything else so that the getPlayerData call in the language switch
			// below finds it non-null and does not re-enter this method.
			m_oPlayerData = new PlayerData();
			
			// Restores daily-quest progress from values kept in the achievements data: four
			// accumulated counters first, then the state flags, the reward and quest type, then
			// four more values.
			DailyQuestManager.SetValuesAccumulated(
				                                        m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_1),
				                                        m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_2),
				                                        m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_3),
				                                        m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DATA_4));
				// Flags are stored as integers; any value above zero reads as true, so 0 or a
				// negative value gives false.
				DailyQuestManager.SetDailyQuestStarted(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_STARTED) > 0?true:false);
				DailyQuestManager.SetDailyQuestFinished(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_FINISHED) > 0?true:false);
				DailyQuestManager.SetGiftReceived(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_RECEIVED) > 0?true:false);
				DailyQuestManager.SetDailyQuestCompleted(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_DONE) > 0?true:false);
				DailyQuestManager.SetDailyQuestReward(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_GIFT_TYPE));
				DailyQuestManager.SetDailyQuestQuantity(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_GIFT_QUANTITY));
				DailyQuestManager.SetDailyQuestSelected(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_DAILY_QUEST_TYPE));

				DailyQuestManager.SetValue1(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_VALUE_1));
				DailyQuestManager.SetValue2(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_VALUE_2));
				DailyQuestManager.SetValue3(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_VALUE_3));
				DailyQuestManager.SetValue4(m_oPlayerData.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.EXTRA_VALUE_4));
			
			if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.ENERGY_REMOVE) > 0)
			{
				m_bEnergyRemove = true;
			}
			
			NoodleBackHandler.init();
			
			NoodleFlurry.init();
			
			NoodleGameSaver.init();
			
			// Payment and game-service setup, with the achievement registrations, run only on
			// iPhone and Android players; in the editor or on other platforms they are skipped.
			if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			{
				PaymnetManagerExample.init();
				
				GameCenterManagerGoogle.init();
				
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_01");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_02");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_03");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_04");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_05");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_06");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_07");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_08");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_09");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_10");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_11");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_12");
				GameCenterManagerGoogle.registerAchievement("YOUR_ACHIEVEMENT_ID_13");
			}
		}
		
		// Outside the one-time guard, so on iPhone the notifications are rebuilt on every call to
		// initializeDataCache, including calls made lazily through getRandomClass.
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			IOSNative.instance.RebuildNotifications ();
		}
		
		// Created lazily; an existing instance is kept across repeated calls.
		if(m_oRandomClass == null)
		{
			m_oRandomClass = new RandomClass();
		}

		// Runs on every call, unlike the guarded setup above.
		FriendData.InitializeData();

		// LANGUAGE SELECTED
		switch((DEFS.LANGUAGES_AVAILABLE)getPlayerData().GetAttribValue(DEFS.ATTRIBS.LANGUAGE_SELECTED))
		{
			// The saved attribute is cast to the language enum. LNG_DEFAULT maps to English rather
			// than to the device language, and a value matching no case leaves m_eLanguageSelected
			// at its previous value, initially Application.systemLanguage.
			case DEFS.LANGUAGES_AVAILABLE.LNG_DEFAULT	 : 	m_eLanguageSelected = SystemLanguage.English;break;
			case DEFS.LANGUAGES_AVAILABLE.LNG_SPANISH 	 : 	m_eLanguageSelected = SystemLanguage.Spanish;break;
			case DEFS.LANGUAGES_AVAILABLE.LNG_FRENCH 	 : 	m_eLanguageSelected = SystemLanguage.French;break;
			case DEFS.LANGUAGES_AVAILABLE.LNG_GERMAN 	 : 	m_eLanguageSelected = SystemLanguage.German;break;
			case DEFS.LANGUAGES_AVAILABLE.LNG_RUSSIAN	 : 	m_eLanguageSelected = SystemLanguage.Russian;break;
		}
	}
	/*
	 * 
	 * 
	 * 
	 * 
	 * GETTER & SETTERS
	 * 
	 * 
	 * 
	 * 
	 * */
	
	
	/*
	 * 
	 * 
	 * 
	 * GET DATA
	 * 
	 * 
	 * 
	 * */
	
	public static PlayerData getPlayerData()
	{
		// Runs the full initialization the first time player data is requested, so after that call
		// the field holds the object created there.
		if(m_oPlayerData == null)
		{
			initializeDataCache();
		}
		return m_oPlayerData;
	}	
	
	/// <summary>
	/// Replaces the cached object without refreshing DailyQuestManager, the energy flag or the
	/// language. Passing null makes the next getPlayerData call rerun initializeDataCache.
	/// </summary>
	public static void SetPlayerData(PlayerData _oPlayerData)
	{
		m_oPlayerData = _oPlayerData;
	}
	
	/*
	 * 
	 * 
	 * 
	 * RANDOM CLASS
	 * 
	 * 
	 * */
	
	public static RandomClass getRandomClass()
	{
		// A missing random helper triggers all of initializeDataCache. When player data already
		// exists, only the unguarded steps run: notifications, random helper, friend data and
		// language.
		if(m_oRandomClass == null)
		{
			initializeDataCache();
		}
		return m_oRandomClass;
	}
	
	/*
	 * 
	 * 
	 * 
	 * CONTROLLERS 
	 * 
	 * 
	 * 
	 * */
	public static EnemyController getEnemyController()
	{
		// Plain accessor with no lazy creation: it returns null until setEnemyController has
		// stored a controller, and the same holds for every controller and panel getter below.
		return m_oEnemyController;
	}
	public static void setEnemyController(EnemyController _oEnemyController)
	{
		m_oEnemyController = _oEnemyController;
	}
	
	
	public static PlayerController getPlayerController()
	{
		return m_oPlayerController;
	}
	public static void setPlayerController(PlayerController _oPlayerController)
	{
		m_oPlayerController = _oPlayerController;
	}
	
	
	public static GameController getGameController()
	{
		return m_oGameController;
	}
	public static void setGameController(GameController _oGameController)
	{
		m_oGameController = _oGameController;
	}
	
	/// <summary>
	/// Returns 0 if no level has been set.
	/// </summary>
	public static int getLevelSelected()
	{
		return m_iLevelSelected;
	}
	public static void setLevelSelected(int _iLevel)
	{
		m_iLevelSelected = _iLevel;
	}
	
	public static MapSceneController getMapSceneController()
	{
		return m_oMapSceneController;
	}
	public static void setMapSceneController(MapSceneController _oMapSceneController)
	{
		m_oMapSceneController = _oMapSceneController;
	}
	
	public static MapSceneGestures getMapSceneGestures()
	{
		return m_oMapSceneGestures;
	}
	public static void setMapSceneGestures(MapSceneGestures _oMapSceneGestures)
	{
		m_oMapSceneGestures = _oMapSceneGestures;
	}
	
	/*
	 * 
	 * 
	 * 
	 * PANELS
	 * 
	 * 
	 * */
	
	public static CoinsPanel getCoinsPanel()
	{
		return m_oCoinsPanel;
	}
	public static void SetCoinsPanel(CoinsPanel _oCoinsPanel)
	{
		m_oCoinsPanel = _oCoinsPanel;
	}
	
	public static DiamondsPanel getDiamondsPanel()
	{
		return m_oDiamondsPanel;
	}
	public static void SetDiamondsPanel(DiamondsPanel _oDiamondsPanel)
	{
		m_oDiamondsPanel = _oDiamondsPanel;
	}
	
	public static KeysPanel getKeysPanel()
	{
		return m_oKeysPanel;
	}
	public static void SetKeysPanel(KeysPanel _oKeysPanel)
	{
		m_oKeysPanel = _oKeysPanel;
	}
	
	public static RefillEnergyPanel getRefillEnergyPanel()
	{
		return m_oRefillEnergyPanel;
	}
	public static void SetRefillEnergyPanel(RefillEnergyPanel _oRefillEnergyPanel)
	{
		m_oRefillEnergyPanel = _oRefillEnergyPanel;
	}
	
	public static GiftItem getGiftItem()
	{
		return m_oGiftItem;
	}
	public static void SetGiftItem(GiftItem _oGiftItem)
	{
		m_oGiftItem = _oGiftItem;
	}
	
	public static WinPanel getWinPanel()
	{
		return m_oWinPanel;
	}
	public static void SetWinPanel(WinPanel _oWinPanel)
	{
		m_oWinPanel = _oWinPanel;
	}
	
	
	/// <summary>
	/// Same get/set pattern as the panels; the getter returns null until the setter below stores a
	/// controller.
	/// </summary>
	public static ApplifierImpact GetApplifierController()
	{
		return m_oApplifierController;
	}
	public static void SetApplifierController(ApplifierImpact _oController)
	{
		m_oApplifierController = _oController;
	}
	
	
	/// <summary>
	/// Last of the plain reference pairs; a later setter call replaces the stored panel, and
	/// nothing in this class clears it.
	/// </summary>
	public static PausePanel GetPausePanel()
	{
		return m_oPausePanel;
	}
	public static void SetPausePanel(PausePanel _oPausePanel)
	{
		m_oPausePanel = _oPausePanel;
	}
	
	
	
}
