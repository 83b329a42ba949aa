/*
 * Runs a seven-chest daily login reward popup on the map scene. Start marks the chests of earlier
 * days as opened and dims the scene. GetChest then starts a chain of delayed Invoke calls that
 * opens the current day's chest, shows its gift, grants the reward and tears the popup down.
 * m_iGiftDay selects the chest and the reward in every switch, so SetDay must run before Start.
 * Map buttons and movement stay disabled until RemovePanel or DeactiveAndRemove enables them again
 * and saves player data.
 */
using UnityEngine;

public class DailyLoginChests : MonoBehaviour
{
	public	GameObject	m_oPanel;

	public	GameObject	m_oChest1;
	public	GameObject	m_oChest2;
	public	GameObject	m_oChest3;
	public	GameObject	m_oChest4;
	public	GameObject	m_oChest5;
	public	GameObject	m_oChest6;
	public	GameObject	m_oChest7;

	public	GameObject	m_oChest1CheckBox;
	public	GameObject	m_oChest2CheckBox;
	public	GameObject	m_oChest3CheckBox;
	public	GameObject	m_oChest4CheckBox;
	public	GameObject	m_oChest5CheckBox;
	public	GameObject	m_oChest6CheckBox;
	public	GameObject	m_oChest7CheckBox;

	public	GameObject	m_oBlackBack;
	public	GameObject	m_oBlackFront;

	public	GameObject	m_oGiftBase;
	public	GameObject	m_oGift1;
	public	GameObject	m_oGift2;
	public	GameObject	m_oGift3;
	public	GameObject	m_oGift4;
	public	GameObject	m_oGift5;
	public	GameObject	m_oGift6;
	public	GameObject	m_oGift7;

	/// <summary>
	/// Holds the RewardChest instance spawned by the most recent DisplayDailyChest call; each spawn
	/// overwrites it.
	/// </summary>
	GameObject			m_oRewardChest;

	/// <summary>
	/// Zero-based day index: 0 opens chest 1 and 6 opens chest 7. Values outside 0..6 hit the
	/// default branch and act like 0 in the switches, and -1 makes Start skip its setup.
	/// </summary>
	private	int			m_iGiftDay;

	/// <summary>
	/// Start sets this flag and GetChest clears it; nothing here sets it back, so each instance
	/// opens its chest at most once.
	/// </summary>
	bool m_bCanDoSomething = true;
	
	public void SetDay(int _iDay) 
	{
		m_iGiftDay = _iDay;
	}

	void Start()
	{
		// Runs before the -1 check, so it applies even when the rest of Start is skipped;
		// RemovePanel later restores MAP_BASE.
		NoodleBackHandler.setState(NoodleBackHandler.State.IGNORE_BACK_PRESS);
		if (m_iGiftDay == -1)
		{
			return;
		}

				
		m_bCanDoSomething = true;
		// Stretches both dimming sprites by 300. Only the back one is faded in here, to alpha 0.6;
		// DisplayGift fades in the front one.
		m_oBlackBack.GetComponent<tk2dSprite>().scale = new Vector3(300, 300, 0);
		m_oBlackFront.GetComponent<tk2dSprite>().scale = new Vector3(300, 300, 0);

		// Go.defaultEaseType is shared state, so this also sets the ease for later tweens created
		// elsewhere.
		Go.defaultEaseType = GoEaseType.Linear;
		GoTween t = new GoTween(m_oBlackBack.GetComponent<tk2dSprite>(), 0.3f,new GoTweenConfig().colorProp("color", new Color(1,1,1,0.6f)));
		Go.addTween(t);	


		// Each m_iGiftDay > k check marks chest k+1 as collected. For day 3, chests 1 to 3 get the
		// open sprite and tick, and chest 4 is left for OpenChest. Chest 7 is never pre-marked
		// because 6 is the last index.
		if (m_iGiftDay > 0)
		{
			m_oChest1.GetComponent<tk2dSprite>().SetSprite("ChestOpen");	
			m_oChest1CheckBox.GetComponent<tk2dSprite>().SetSprite("WelcomeBackBoxTick");		
		}
		
		if (m_iGiftDay > 1)
		{
			m_oChest2.GetComponent<tk2dSprite>().SetSprite("ChestOpen");
			m_oChest2CheckBox.GetComponent<tk2dSprite>().SetSprite("WelcomeBackBoxTick");				
		}
		if (m_iGiftDay > 2)
		{
			m_oChest3.GetComponent<tk2dSprite>().SetSprite("ChestOpen");	
			m_oChest3CheckBox.GetComponent<tk2dSprite>().SetSprite("WelcomeBackBoxTick");					
		}
		if (m_iGiftDay > 3)
		{
			m_oChest4.GetComponent<tk2dSprite>().SetSprite("ChestOpen");	
			m_oChest4CheckBox.GetComponent<tk2dSprite>().SetSprite("WelcomeBackBoxTick");				
		}
		if (m_iGiftDay > 4)
		{
			m_oChest5.GetComponent<tk2dSprite>().SetSprite("ChestOpen");	
			m_oChest5CheckBox.GetComponent<tk2dSprite>().SetSprite("WelcomeBackBoxTick");					
		}
		if (m_iGiftDay > 5)
		{	
			m_oChest6.GetComponent<tk2dSprite>().SetSprite("ChestOpen");	
			m_oChest6CheckBox.GetComponent<tk2dSprite>().SetSprite("WelcomeBackBoxTick");							
		}
		
		// On slow devices the fade-in is skipped and the popup appears at full opacity.
		if (!DataCache.SLOW_DEVICE)
		{
			Helpers.FadeInRecursive( gameObject );
		}
		DataCache.getMapSceneController().DisableButtons();
		DataCache.getMapSceneController().DisableMovement();
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
	}
	
	void GetChest() 
	{
		// Schedules OpenChest after 0.5 s. The flag drops further calls made during that delay or
		// any time later.
		if(m_bCanDoSomething)
		{
			Invoke("OpenChest",0.5f);
			m_bCanDoSomething = false;
		}
	}	
	
	void OpenChest()
	{
		// Scales in chest m_iGiftDay + 1. The case order must stay in step with DisplayGift and
		// ReceiveReward.
		switch (m_iGiftDay)
		{
			case 0:
				default:
						Helpers.ScaleInActive(m_oChest1);
					break;
			case 1:
					Helpers.ScaleInActive(m_oChest2);
					break;
			case 2:
					Helpers.ScaleInActive(m_oChest3);
					break;
			case 3:
					Helpers.ScaleInActive(m_oChest4);
					break;
			case 4:
					Helpers.ScaleInActive(m_oChest5);
					break;
			case 5:
					Helpers.ScaleInActive(m_oChest6);
					break;
			case 6:
					Helpers.ScaleInActive(m_oChest7);
					break;
					
		}
		Invoke("DisplayGift", 0.3f);
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_OPEN_CHEST);

	}	
	
	void DisplayGift()
	{
		// Sets the open sprite on the same chest OpenChest scaled, activates its gift object,
		// fades the front dim to alpha 0.6, then grants the reward 0.6 s later.
		switch (m_iGiftDay)
		{
			case 0:
				default:
					m_oGift1.SetActive(true);
					m_oChest1.GetComponent<tk2dSprite>().SetSprite("ChestOpen");
					break;
			
			case 1:
					m_oGift2.SetActive(true);
					m_oChest2.GetComponent<tk2dSprite>().SetSprite("ChestOpen");
					break;
			
			case 2:
					m_oGift3.SetActive(true);
					m_oChest3.GetComponent<tk2dSprite>().SetSprite("ChestOpen");
					break;
			
			case 3:
					m_oGift4.SetActive(true);
					m_oChest4.GetComponent<tk2dSprite>().SetSprite("ChestOpen");
					break;
			
			case 4:
					m_oGift5.SetActive(true);
					m_oChest5.GetComponent<tk2dSprite>().SetSprite("ChestOpen");
					break;
			
			case 5:
					m_oGift6.SetActive(true);
					m_oChest6.GetComponent<tk2dSprite>().SetSprite("ChestOpen");
					break;
			
			case 6:
					m_oGift7.SetActive(true);	
					m_oChest7.GetComponent<tk2dSprite>().SetSprite("ChestOpen");
					break;
					
		}
		
		m_oBlackFront.SetActive(true);
		Go.defaultEaseType = GoEaseType.Linear;
		GoTween t = new GoTween(m_oBlackFront.GetComponent<tk2dSprite>(), 0.3f,new GoTweenConfig().colorProp("color", new Color(1,1,1,0.6f)));
		Go.addTween(t);		
		
		Invoke("ReceiveReward", 0.6f);
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_GIFT_CHEST);
	}
	
	void ReceiveReward() 
	{
		// Days 0, 1, 3 and 5 add keys and/or diamonds to player data and to the daily quest
		// counters, then close the whole popup with RemovePanel after 2 s. Days 2, 4 and 6 count
		// an opened chest, hide the panel at 1.0 s and spawn a RewardChest at 1.3 s, so the panel
		// is fading before the reward chest appears.
		switch (m_iGiftDay)
		{
			case 0:
				default:	
					DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_KEYS,1);	
					DailyQuestManager.AddFindKey(1);
					Invoke("RemovePanel",2.0f);
					break;
				
			case 1:
					DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS,1);
					DailyQuestManager.AddFindDiamond(1);					
					Invoke("RemovePanel",2.0f);
					break;
				
			case 2:
					Invoke("DisplayDailyChest1",1.3f);	
					Invoke("RemovePanelChest",1.0f);
					DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN,1);	
					break;
			
			case 3:
					DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_KEYS,1);	
					DailyQuestManager.AddFindKey(1);				
					DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS,1);	
					DailyQuestManager.AddFindDiamond(1);
					Invoke("RemovePanel",2.0f);
					break;
			
			case 4:
					Invoke("DisplayDailyChest2",1.3f);	
					Invoke("RemovePanelChest",1.0f);
					DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN,1);	
					break;
			
			case 5:
					// Each amount is passed to both the attribute and the quest counter, so the
					// two must be changed together.
					DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_KEYS,2);	
					DailyQuestManager.AddFindKey(2);					
					DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS,2);	
					DailyQuestManager.AddFindDiamond(2);	
					Invoke("RemovePanel",2.0f);
					break;
			
			case 6:
					Invoke("DisplayDailyChest2",1.3f);	
					Invoke("RemovePanelChest",1.0f);
					DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN,1);	
					break;
					
		}
	}	

	void DisplayDailyChest1()
	{
		// Loads the RewardChest prefab, parents it to the map's top-centre anchor and asks it for
		// daily gift 1. Days 4 and 6 use DisplayDailyChest2 instead.
		m_oRewardChest = (GameObject)Instantiate(Resources.Load("Prefabs/RewardChest"));
		m_oRewardChest.transform.parent = DataCache.getMapSceneController().m_oAnchorTopCenter.transform;
		m_oRewardChest.GetComponent<RewardChest>().DisplayDailyGift(1);
		// Set after parenting, so the position is relative to the anchor.
		m_oRewardChest.transform.localPosition = new Vector3(0, 0, -04.0f);			
	}	
	
	void DisplayDailyChest2()
	{
		m_oRewardChest = (GameObject)Instantiate(Resources.Load("Prefabs/RewardChest"));
		m_oRewardChest.transform.parent = DataCache.getMapSceneController().m_oAnchorTopCenter.transform;
		m_oRewardChest.GetComponent<RewardChest>().DisplayDailyGift(2);
		m_oRewardChest.transform.localPosition = new Vector3(0, 0, -04.0f);			
	}	
	
	void DisplayDailyChest3()
	{
		m_oRewardChest = (GameObject)Instantiate(Resources.Load("Prefabs/RewardChest"));
		m_oRewardChest.transform.parent = DataCache.getMapSceneController().m_oAnchorTopCenter.transform;
		m_oRewardChest.GetComponent<RewardChest>().DisplayDailyGift(3);
		m_oRewardChest.transform.localPosition = new Vector3(0, 0, -04.0f);			
	}
	
	void RemovePanelChest()
	{
		// Fades only the front dim and the panel, then deactivates m_oPanel after 0.3 s. This
		// object, the back dim, the disabled map input and the ignored back press all stay in
		// place; DeactiveAndRemove handles the object, the back dim and map input.
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );

		GoTween t = new GoTween(m_oBlackFront.GetComponent<tk2dSprite>(), 0.29f,new GoTweenConfig().colorProp("color", new Color(1,1,1,0.0f)));
		Go.addTween(t);
		if (!DataCache.SLOW_DEVICE)
		{
			Helpers.FadeOutRecursive( m_oPanel );
		}
		Invoke("Deactive", 0.3f);
	}
	
	void Deactive() 
	{
		m_oPanel.SetActive(false);
	}
	
	public void DeactiveAndRemove() 
	{
				
		Go.defaultEaseType = GoEaseType.Linear;
		// The destroy runs in the tween's completion callback, so it waits for the 0.29 s fade.
		// Map input and the save below happen at once.
		GoTween t = new GoTween(m_oBlackBack.GetComponent<tk2dSprite>(), 0.29f,
										new GoTweenConfig().colorProp("color", new Color(1,1,1,0.0f)), c => 
										{						
											Destroy(gameObject);
										});	
		Go.addTween(t);		
		DataCache.getMapSceneController().EnableButtons();
		DataCache.getMapSceneController().EnableMovement();
		DataCache.getPlayerData().SaveData();
	}
	
	void RemovePanel()
	{
		// Closes the whole popup for the direct-reward days. It fades both dims, re-enables map
		// input, saves data and returns back-press handling to the map.
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );

		Go.defaultEaseType = GoEaseType.Linear;
		GoTween t = new GoTween(m_oBlackBack.GetComponent<tk2dSprite>(), 0.29f,new GoTweenConfig().colorProp("color", new Color(1,1,1,0.0f)));
		Go.addTween(t);		
		t = new GoTween(m_oBlackFront.GetComponent<tk2dSprite>(), 0.29f,new GoTweenConfig().colorProp("color", new Color(1,1,1,0)));
		Go.addTween(t);
		if (!DataCache.SLOW_DEVICE)
		{
			Helpers.FadeOutRecursive( gameObject );
		}
		
		// Scheduled at 0.3 s, just after the 0.29 s fades finish.
		Invoke("Remove", 0.3f);
		// Clears the map controller's reference to the popup before the object is destroyed.
		DataCache.getMapSceneController().m_oDailyGift = null;

		DataCache.getMapSceneController().EnableButtons();
		DataCache.getMapSceneController().EnableMovement();		
		DataCache.getPlayerData().SaveData();

		NoodleBackHandler.setState(NoodleBackHandler.State.MAP_BASE);
	}
	
	void Remove()
	{
		Destroy(gameObject);
	}
	
}
