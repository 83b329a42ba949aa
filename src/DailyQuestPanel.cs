/*
 * Drives the daily quest popup on the map scene. DisplayPanel reads the quest state from
 * DailyQuestManager and shows one of four sub-panels: received, running, completed or no more
 * quests. It fills that sub-panel with the quest text, reward text and reward icon, then fades in
 * a dark overlay and slides the panel up. ClosePanel, AcceptMission and GetGift each slide the
 * panel back down and fade the overlay out over 0.3 seconds. They then call Deactive by name after
 * the same delay, which saves player data and gives control back to the map. GetGift also updates
 * the quest flags and grants the reward, and experience rewards go through GetExp's level-up loop.
 */
using UnityEngine;

public class DailyQuestPanel : MonoBehaviour {
	
	public GameObject m_oQuestReceived;
	public GameObject m_oQuestRunning;
	public GameObject m_oQuestCompleted;
	public GameObject m_oNoMoreQuests;
	
	public GameObject m_oQuestCompletedTextDescription;
	public GameObject m_oQuestCompletedTextGift;
	public GameObject m_oQuestCompletedIcon;
	
	public GameObject m_oQuestReceivedTextDescription;
	public GameObject m_oQuestReceivedTextGift;
	public GameObject m_oQuestReceivedIcon;
	
	public GameObject m_oActualQuestTextDescription;
	public GameObject m_oActualQuestTextGift;
	public GameObject m_oActualQuestTextProgress;
	public GameObject m_oActualQuestIcon;
	
	/// <summary>
	/// Dark overlay sprite behind the panel. DisplayPanel scales it up to 400x and fades it to 40%
	/// alpha, and every closing path fades it back to fully transparent.
	/// </summary>
	public GameObject m_oBlackLayer;
	
	
	/// <summary>
	/// Guards the three button handlers. Only GetGift clears it, so once a gift is collected,
	/// ClosePanel, AcceptMission and a second GetGift all do nothing until DisplayPanel sets it
	/// back to true.
	/// </summary>
	private bool m_bCanDoSomething = true;
	
	void Start () {
	}
	
	
	
	private void ClosePanel()
	{
		if (m_bCanDoSomething)
		{
			// The 0.3 s delay matches the slide and fade durations, so the panel is hidden only
			// after it has moved out of view.
			Invoke("Deactive", 0.3f);
			// Set before the slide tween is built so that the slide moves at constant speed.
			Go.defaultEaseType = GoEaseType.Linear;
			
			// Slides the panel back to y = -70, the start point DisplayPanel uses, which reverses
			// the opening slide from y = 40.
			GoTween _oTween1 = new GoTween(gameObject.transform,
					0.3f,
					new GoTweenConfig()
					         .localPosition(new Vector3(0.0f, -70.0f, 0.0f))
					         );
			
			
			GoTweenChain _oTweenChain = new GoTweenChain();
			_oTweenChain.append(_oTween1);
			_oTweenChain.play();
			
			_oTweenChain.autoRemoveOnComplete = true;
			
			// Fades the overlay to alpha 0 alongside the slide, undoing the 0.4 alpha fade from
			// DisplayPanel.
			GoTween _oTween2 = new GoTween(m_oBlackLayer.GetComponent<tk2dSprite>(),
					0.3f, 
					new GoTweenConfig()
			             .colorProp("color", new Color(0.0f, 0.0f, 0.0f, 0.0f)));
			Go.addTween( _oTween2);
		}
	}
	
	/// <summary>
	/// Called only through Invoke by its string name, so renaming this method breaks the delayed
	/// close in all three handlers. It undoes the input lock that DisplayPanel put on the map
	/// controller.
	/// </summary>
	void Deactive()
	{
		// Player data is saved before the panel hides, so rewards and attribute changes made by
		// GetGift are stored as the popup closes.
		DataCache.getPlayerData().SaveData();
		gameObject.SetActive(false);
		DataCache.getMapSceneController().EnableButtons();
		DataCache.getMapSceneController().EnableMovement();
	}
	
	private void AcceptMission()
	{
		if (m_bCanDoSomething)
		{
			// Marks the quest as started. On the next DisplayPanel call this moves the display
			// from the received view to the running view.
			DailyQuestManager.SetDailyQuestStarted(true);
			
			Go.defaultEaseType = GoEaseType.Linear;
			
			GoTween _oTween1 = new GoTween(gameObject.transform,
					0.3f,
					new GoTweenConfig()
					         .localPosition(new Vector3(0.0f, -70.0f, 0.0f))
					        );
			
			
			GoTweenChain _oTweenChain = new GoTweenChain();
			_oTweenChain.append(_oTween1);
			_oTweenChain.play();
			
			_oTweenChain.autoRemoveOnComplete = true;
			
			GoTween _oTween2 = new GoTween(m_oBlackLayer.GetComponent<tk2dSprite>(),
					0.3f, 
					new GoTweenConfig()
			             .colorProp("color", new Color(0.0f, 0.0f, 0.0f, 0.0f)));
			Go.addTween( _oTween2);
			
			// Unlike ClosePanel, the deactivate timer here is started after the tweens, but it
			// uses the same 0.3 s delay.
			Invoke("Deactive", 0.3f);
			
		}
	}
	private void GetGift()
	{
		if (m_bCanDoSomething)
		{
			// Cleared first, so a second click during the 0.3 s close animation cannot grant the
			// reward twice.
			m_bCanDoSomething = false;
			
			// Leaves the quest completed and finished but no longer started. DisplayPanel reads
			// "not started and completed" as the no-more-quests view, so the same reward cannot be
			// offered again.
			DailyQuestManager.SetDailyQuestCompleted(true);
			DailyQuestManager.SetDailyQuestFinished(true);
			DailyQuestManager.SetDailyQuestStarted(false);
			DailyQuestManager.SetDailyQuestSelected(0);
			
			// The reward type picks how GetDailyPriceQuantity is read. It is an amount for
			// currencies, energy, experience and level points, the chest amount passed to the
			// reward chest, and an item id cast to the matching enum for equipment.
			switch (DailyQuestManager.GetDailyPriceType())
			{
				case DEFS.DAILY_QUEST_PRICE.DQP_DIAMONDS:
					DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, DailyQuestManager.GetDailyPriceQuantity());
					DataCache.getMapSceneController().UpdateLabelsValues();
				break;
				case DEFS.DAILY_QUEST_PRICE.DQP_COINS:
					DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_COINS, DailyQuestManager.GetDailyPriceQuantity());
				break;
				case DEFS.DAILY_QUEST_PRICE.DQP_KEYS:
					DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_KEYS, DailyQuestManager.GetDailyPriceQuantity());
				break;
				case DEFS.DAILY_QUEST_PRICE.DQP_CHEST:
					// Loads the chest prefab from Resources each time a chest reward is granted.
					GameObject _oChest = (GameObject)Instantiate(Resources.Load("Prefabs/RewardChest"));
					_oChest.transform.parent = DataCache.getMapSceneController().m_oAnchorTopCenter.transform;
					_oChest.GetComponent<RewardChest>().DisplayDailyGift(DailyQuestManager.GetDailyPriceQuantity());
					// The position is set after parenting, so it is relative to the top-center
					// anchor, and z -4 pulls the chest in front along the z axis.
					_oChest.transform.localPosition = new Vector3(0.0f, 0.0f, -4.0f);
				break;
				case DEFS.DAILY_QUEST_PRICE.DQP_ENERGY:
					TimeController.RecoverEnergy(DailyQuestManager.GetDailyPriceQuantity(), false);
					DataCache.getMapSceneController().UpdateLabelsValues();
				break;
				case DEFS.DAILY_QUEST_PRICE.DQP_WEAPON:
					// The quantity holds the item id. The item is set to 1 only when its current
					// value is 0, so a value the player already has above 0 is not changed.
					if (DataCache.getPlayerData().GetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)DailyQuestManager.GetDailyPriceQuantity()) == 0)
					{
						DataCache.getPlayerData().SetWeaponValue((WeaponsDefinitions.WEAPONS_DEF)DailyQuestManager.GetDailyPriceQuantity(), 1);
					}
					// Opens the armory after every equipment reward, whether or not the item was
					// newly granted.
					DataCache.getMapSceneController().ArmoryClick();
				break;
				case DEFS.DAILY_QUEST_PRICE.DQP_ARMOR:
					if (DataCache.getPlayerData().GetArmorValue((WeaponsDefinitions.ARMORS_DEF)DailyQuestManager.GetDailyPriceQuantity()) == 0)
					{
						DataCache.getPlayerData().SetArmorValue((WeaponsDefinitions.ARMORS_DEF)DailyQuestManager.GetDailyPriceQuantity(), 1);
					}
					DataCache.getMapSceneController().ArmoryClick();
				break;
				case DEFS.DAILY_QUEST_PRICE.DQP_SHIELD:
					if (DataCache.getPlayerData().GetShieldValue((WeaponsDefinitions.SHIELDS_DEF)DailyQuestManager.GetDailyPriceQuantity()) == 0)
					{
						DataCache.getPlayerData().SetShieldValue((WeaponsDefinitions.SHIELDS_DEF)DailyQuestManager.GetDailyPriceQuantity(), 1);
					}
					DataCache.getMapSceneController().ArmoryClick();
				break;
				case DEFS.DAILY_QUEST_PRICE.DQP_HELMET:
					if (DataCache.getPlayerData().GetHelmetValue((WeaponsDefinitions.HELMETS_DEF)DailyQuestManager.GetDailyPriceQuantity()) == 0)
					{
						DataCache.getPlayerData().SetHelmetValue((WeaponsDefinitions.HELMETS_DEF)DailyQuestManager.GetDailyPriceQuantity(), 1);
					}
					DataCache.getMapSceneController().ArmoryClick();
				break;
				case DEFS.DAILY_QUEST_PRICE.DQP_EXPERIENCE:
					// GetExp reads the amount from DataCache.m_iExpWin rather than from a
					// parameter, so it must be stored here before the call.
					DataCache.m_iExpWin = DailyQuestManager.GetDailyPriceQuantity();
					GetExp();
				break;
				case DEFS.DAILY_QUEST_PRICE.DQP_LEVEL_POINT:
					DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, DailyQuestManager.GetDailyPriceQuantity());
				break;
			}
			
			Invoke("Deactive", 0.3f);
			
			GoTween _oTween2 = new GoTween(m_oBlackLayer.GetComponent<tk2dSprite>(),
					0.3f, 
					new GoTweenConfig()
			             .colorProp("color", new Color(0.0f, 0.0f, 0.0f, 0.0f)));
			Go.addTween( _oTween2);
			
			Go.defaultEaseType = GoEaseType.Linear;
			
			GoTween _oTween1 = new GoTween(gameObject.transform,
					0.3f,
					new GoTweenConfig()
					         .localPosition(new Vector3(0.0f, -70.0f, 0.0f))
					        );
			
			
			GoTweenChain _oTweenChain = new GoTweenChain();
			_oTweenChain.append(_oTween1);
			_oTweenChain.play();
			
			_oTweenChain.autoRemoveOnComplete = true;
		}
	}
	
	/// <summary>
	/// Entry point for showing the popup. It resets all four sub-panels and the action guard, locks
	/// map buttons and movement until Deactive, and then runs the open animation.
	/// </summary>
	public void DisplayPanel()
	{
		m_oQuestReceived.SetActive(false);
		m_oQuestRunning.SetActive(false);
		m_oQuestCompleted.SetActive(false);
		m_oNoMoreQuests.SetActive(false);
		
		m_bCanDoSomething = true;
		
		DataCache.getMapSceneController().DisableButtons();
		DataCache.getMapSceneController().DisableMovement();
		
		// The overlay starts fully transparent, so the fade below goes from alpha 0 to 0.4 over
		// 0.3 s.
		m_oBlackLayer.GetComponent<tk2dSprite>().scale = new Vector3(400.0f, 400.0f, 1.0f);
		m_oBlackLayer.GetComponent<tk2dSprite>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		
		GoTween _oTween1 = new GoTween(m_oBlackLayer.GetComponent<tk2dSprite>(),
				0.3f, 
				new GoTweenConfig()
		             .colorProp("color", new Color(0.0f, 0.0f, 0.0f, 0.4f)));
		Go.addTween( _oTween1);
		
		Go.defaultEaseType = GoEaseType.Linear;
		
		// Snaps the panel to y = -70 before tweening it to y = 40, so it always slides up from the
		// same point however it was last closed.
		gameObject.transform.localPosition = new Vector3(0.0f, -70.0f, 0.0f);
		
		GoTween _oTween2 = new GoTween(gameObject.transform,
				0.3f,
				new GoTweenConfig()
				         .localPosition(new Vector3(0.0f, 40.0f, 0.0f))
				         );
		
		
		GoTweenChain _oTweenChain = new GoTweenChain();
		_oTweenChain.append(_oTween2);
		_oTweenChain.play();
		
		_oTweenChain.autoRemoveOnComplete = true;
		
		// All three reward icons get the same sprite whichever sub-panel ends up visible.
		m_oQuestCompletedIcon.GetComponent<tk2dSprite>().SetSprite(GetActualItemString());
		m_oQuestReceivedIcon.GetComponent<tk2dSprite>().SetSprite(GetActualItemString());
		m_oActualQuestIcon.GetComponent<tk2dSprite>().SetSprite(GetActualItemString());
		
		// The branches below turn on exactly one sub-panel. No active quest shows no-more-quests.
		// Started and finished shows completed. Started but not finished shows running with
		// progress. Not started but already completed shows no-more-quests. Otherwise the received
		// view is shown.
		if (DailyQuestManager.GetDailyQuestActive() == DEFS.TYPE_OF_DAILY_QUEST.DQ_NONE)
		{
			m_oNoMoreQuests.SetActive(true);
		}
		else
		{
			if (DailyQuestManager.IsDailyQuestStarted())
			{
				if (DailyQuestManager.IsDailyQuestFinished())
				{
					m_oQuestCompleted.SetActive(true);
					Helpers.SetText(m_oQuestCompletedTextDescription, GetActualQuestString());
					Helpers.SetText(m_oQuestCompletedTextGift, GetActualQuestReward());
				}
				else
				{
					m_oQuestRunning.SetActive(true);
					Helpers.SetText(m_oActualQuestTextDescription, GetActualQuestString());
					Helpers.SetText(m_oActualQuestTextGift, GetActualQuestReward());
					Helpers.SetText(m_oActualQuestTextProgress, GetActualValuesInCurse());
				}
			}
			else
			{
				if (DailyQuestManager.IsDailyQuestCompleted())
				{
					m_oNoMoreQuests.SetActive(true);
				}
				else
				{
					m_oQuestReceived.SetActive(true);
					Helpers.SetText(m_oQuestReceivedTextDescription, GetActualQuestString());
					Helpers.SetText(m_oQuestReceivedTextGift, GetActualQuestReward());
				}
			}
		}
	}
	
	/// <summary>
	/// Builds the quest description from the active quest type. Value1 is the target count, and
	/// Value2 holds a jewel color or a message type for the quest types that need one. An unknown
	/// type falls back to the monster battle text.
	/// </summary>
	private string GetActualQuestString()
	{
		switch (DailyQuestManager.GetDailyQuestActive())
		{
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_WIN_X_MONSTER_BATTLES:
			default:
				return "Defeat " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " monsters in battle!";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_WIN_X_FETCH_STAGES:
				return "Complete " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " Fetchquest stages!";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_WIN_X_TOTEM_STAGES:
				return "Complete " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " Totem stages!";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_GET_X_SCORE_1_BATTLE:
				return "Get " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " score points in 1 battle";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_GET_X_SCORE_ACCUMULATED_PLAYING:
				return "Get a total ammount of " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " score points in battle";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_JEWELS_1_BATTLE:
				return "Destroy " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " in 1 battle";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_JEWELS_ACCUMULATED:
				return "Destroy " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " in battle";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_NUMBER_OF_X_JEWELS_1_BATTLE:
				return "Destroy " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " " +
					Jewel.GetJewelName((Jewel.JColorType)DailyQuestManager.GetValue2()) + " jewels in 1 battle";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_NUMBER_OF_X_JEWELS:
				return "Destroy " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " " +
					Jewel.GetJewelName((Jewel.JColorType)DailyQuestManager.GetValue2()) + " jewels in battle";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_KEYS:
				return "Find " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " keys";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_DIAMONDS:
				return "Find " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " diamonds";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_COINS:
				return "Find " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " coins";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_SEND_X_GIFTS_TO_FRIENDS:
				return "Send " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " gifts to friends";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_SEND_X_GIFTS_OF_TYPE_X_TO_FRIENDS:
				return "Send " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " " +
					GetGiftStringName((DEFS.TYPE_OF_MESSAGE)DailyQuestManager.GetValue2()) + " to friends";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_FIND_X_NUMBER_OF_FETCHQUEST_ITEMS:
				return "Find " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " Fetchquest items";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_DESTROY_X_NUMBER_OF_TOTEM_ITEMS:
				return "Destroy " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " totems";
			case DEFS.TYPE_OF_DAILY_QUEST.DQ_WIN_X_BATTLES_WITH_FRIENDS:
				return "Win " + Helpers.ProcessIntValue(DailyQuestManager.GetValue1()) + " battles with your friends support";
		}
	}
	
	/// <summary>
	/// Returns the reward label. Amounts are formatted through Helpers.ProcessIntValue, while
	/// equipment rewards pass the quantity as an item id to WeaponsDefinitions to get the item's
	/// text.
	/// </summary>
	private string GetActualQuestReward()
	{
		switch (DailyQuestManager.GetDailyPriceType())
		{
			case DEFS.DAILY_QUEST_PRICE.DQP_DIAMONDS:
			default:
				return Helpers.ProcessIntValue(DailyQuestManager.GetDailyPriceQuantity());
			case DEFS.DAILY_QUEST_PRICE.DQP_COINS:
				return Helpers.ProcessIntValue(DailyQuestManager.GetDailyPriceQuantity());
			case DEFS.DAILY_QUEST_PRICE.DQP_KEYS:
				return Helpers.ProcessIntValue(DailyQuestManager.GetDailyPriceQuantity());
			case DEFS.DAILY_QUEST_PRICE.DQP_CHEST:
				return Helpers.ProcessIntValue(DailyQuestManager.GetDailyPriceQuantity());
			case DEFS.DAILY_QUEST_PRICE.DQP_ENERGY:
				return Helpers.ProcessIntValue(DailyQuestManager.GetDailyPriceQuantity());
			case DEFS.DAILY_QUEST_PRICE.DQP_WEAPON:
				return WeaponsDefinitions.GetItemDefinition(DailyQuestManager.GetDailyPriceQuantity(), WeaponsDefinitions.WEAPONS_TYPES.WEAPONS, true);
			case DEFS.DAILY_QUEST_PRICE.DQP_ARMOR:
				return WeaponsDefinitions.GetItemDefinition(DailyQuestManager.GetDailyPriceQuantity(), WeaponsDefinitions.WEAPONS_TYPES.ARMORS, true);
			case DEFS.DAILY_QUEST_PRICE.DQP_SHIELD:
				return WeaponsDefinitions.GetItemDefinition(DailyQuestManager.GetDailyPriceQuantity(), WeaponsDefinitions.WEAPONS_TYPES.SHIELDS, true);
			case DEFS.DAILY_QUEST_PRICE.DQP_HELMET:
				return WeaponsDefinitions.GetItemDefinition(DailyQuestManager.GetDailyPriceQuantity(), WeaponsDefinitions.WEAPONS_TYPES.HELMETS, true);
			case DEFS.DAILY_QUEST_PRICE.DQP_EXPERIENCE:
				return Helpers.ProcessIntValue(DailyQuestManager.GetDailyPriceQuantity());
			case DEFS.DAILY_QUEST_PRICE.DQP_LEVEL_POINT:
				// The "\n" splits the label over two lines, giving the formatted amount followed
				// by "Extra" on one line and "level point" below it.
				return Helpers.ProcessIntValue(DailyQuestManager.GetDailyPriceQuantity()) + " Extra\nlevel point";
		}
	}
	
	/// <summary>
	/// Maps the reward type to a sprite name in the icon's sprite collection. All four equipment
	/// types and level points share "Jewel16", and an unknown type gets the gem icon.
	/// </summary>
	private string GetActualItemString()
	{
		switch (DailyQuestManager.GetDailyPriceType())
		{
			case DEFS.DAILY_QUEST_PRICE.DQP_DIAMONDS:
			default:
				return "DailyQuestGemIcon";
			case DEFS.DAILY_QUEST_PRICE.DQP_COINS:
				return "DailyQuestCoinsIcon";
			case DEFS.DAILY_QUEST_PRICE.DQP_KEYS:
				return "DailyQuestKeyIcon";
			case DEFS.DAILY_QUEST_PRICE.DQP_CHEST:
				return "DailyQuestChestIcon";
			case DEFS.DAILY_QUEST_PRICE.DQP_ENERGY:
				return "DailyQuestHearthIcon";
			case DEFS.DAILY_QUEST_PRICE.DQP_WEAPON:
				return "Jewel16";
			case DEFS.DAILY_QUEST_PRICE.DQP_ARMOR:
				return "Jewel16";
			case DEFS.DAILY_QUEST_PRICE.DQP_SHIELD:
				return "Jewel16";
			case DEFS.DAILY_QUEST_PRICE.DQP_HELMET:
				return "Jewel16";
			case DEFS.DAILY_QUEST_PRICE.DQP_EXPERIENCE:
				return "DailyQuestXPIcon";
			case DEFS.DAILY_QUEST_PRICE.DQP_LEVEL_POINT:
				return "Jewel16";
		}
	}
	
	/// <summary>
	/// Progress text as "current/target" formatted numbers, for example 3 of 10 monsters gives
	/// "3/10".
	/// </summary>
	private string GetActualValuesInCurse()
	{
		return Helpers.ProcessIntValue(DailyQuestManager.GetValue1Progress()) + "/" +
				Helpers.ProcessIntValue(DailyQuestManager.GetValue1());
	}
	
	/// <summary>
	/// Public and static, so it can be called without a panel instance. Any message type not listed
	/// falls back to "Chest", and energy gifts are named "Lives".
	/// </summary>
	public static string GetGiftStringName(DEFS.TYPE_OF_MESSAGE _eType)
	{
		switch (_eType)
		{
			case DEFS.TYPE_OF_MESSAGE.GIFT_CHEST:
			default:
				return "Chest";
			case DEFS.TYPE_OF_MESSAGE.GIFT_COINS:
				return "Coins";
			case DEFS.TYPE_OF_MESSAGE.GIFT_DIAMONDS:
				return "Diamonds";
			case DEFS.TYPE_OF_MESSAGE.GIFT_ENERGY:
				return "Lives"; 
			case DEFS.TYPE_OF_MESSAGE.GIFT_KEYS:
				return "Keys";
		}
	}
	
	/// <summary>
	/// Adds DataCache.m_iExpWin to the player and applies every level-up it crosses. The full
	/// amount is counted for both experience achievements before the loop starts. If the amount is
	/// 0 or negative the loop is skipped, and only the achievement adds and the dummy reload
	/// happen.
	/// </summary>
	private void GetExp()
	{
		int iExp = DataCache.m_iExpWin;
		PlayerData oPlayerData = DataCache.getPlayerData();

		oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_EXP, iExp);
		oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_RECEIVED, iExp);

		// Each pass fills the current level up to its target. For example, with 80 of 100 and a
		// gain of 50: iExpNext is 20, which is less than 50, so the player levels up, experience
		// resets to 0 and 30 is left. The next pass re-reads the target after ReCalculateLevelExp,
		// and if that target is above 30, experience becomes 30.
		while (iExp > 0)
		{
			int iActualExp = oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE);
			int iNextLevelExp = oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE_TARGET);

			// The remaining experience needed for the next level, read fresh on every pass because
			// a level-up changes both values.
			int iExpNext = iNextLevelExp - iActualExp;

			if (iExpNext > iExp)
			{
				oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE, iExp);
				iExp = 0;
			}
			else
			{
				// An exact match levels up with nothing left over, so experience becomes 0 and the
				// loop ends.
				if (iExpNext == iExp)
				{
					oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, 1);
					// Called before the target is read again on the next pass.
					oPlayerData.ReCalculateLevelExp();
					oPlayerData.SetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE, 0);
					iExp = 0;
					
					// GetLvlUpPoints is read after the level increment, so the points granted and
					// counted for the achievement are those of the new level.
					oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, oPlayerData.GetLvlUpPoints());
					oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_LEVEL_POINTS, oPlayerData.GetLvlUpPoints());
					
					int iLevel = oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);
					
					// Milestone checks run on every level gained inside the loop, so a single
					// reward that jumps over level 10, 25 or 50 still sets the matching power-up
					// value.
					if (iLevel == 10)
					{
						oPlayerData.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2,1);
					}
					
					if (iLevel == 25)
					{
						oPlayerData.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3,1);
					}
					
					if (iLevel == 50)
					{
						oPlayerData.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4,1);
					}
					
				}
				else
				{
					if (iExpNext < iExp)
					{
						oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, 1);
						oPlayerData.ReCalculateLevelExp();
						oPlayerData.SetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE, 0);

						// Only the part used to reach the next level is spent. The rest carries
						// into the next pass, not into the experience attribute, which was just
						// reset to 0.
						iExp -= iExpNext;
						
						oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, oPlayerData.GetLvlUpPoints());
						oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_LEVEL_POINTS, oPlayerData.GetLvlUpPoints());
						
						int iLevel = oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);
						
						if (iLevel == 10)
						{
							oPlayerData.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2,1);
						}
						
						if (iLevel == 25)
						{
							oPlayerData.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3,1);
						}
						
						if (iLevel == 50)
						{
							oPlayerData.SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4,1);
						}
						
					}
				}
			}
		}
		// The player dummy is reloaded once, after all level-ups are applied, so it shows the
		// final level and attributes.
		DataCache.getMapSceneController().m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
	}
}
