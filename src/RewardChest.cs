/*
 * Shows a reward chest over a dimmed screen. It picks a chest sprite and reveals it with a
 * scale-in and a sound, plus a camera shake in the game scene. On tap it opens the prize display
 * and removes itself. In the game scene Start sets the chest up itself and binds tapping to the
 * back handler; elsewhere DisplayDailyGift sets it up with a fixed chest size. The chest size (0
 * in the game scene) and whether the gold variant was drawn decide the price passed to
 * NewPriceDisplay.
 */
using UnityEngine;

public class RewardChest : MonoBehaviour
{
	
	public GameObject 	m_oChest;
	
	public GameObject 	m_oText;
	
	public GameObject 	m_oLightFront;
	public GameObject 	m_oLightBack;
	
	public GameObject 	m_oRewardText;
	
	public GameObject 	m_oBlackColor;
	
	/// <summary>
	/// Set when the sixth sprite of a set is drawn, and passed to the price lookup.
	/// </summary>
	private bool 		m_bGoldChest;
	private bool 		m_bCanDoSomething = true;
	
	/// <summary>
	/// Chest size used for the price outside the game scene; set by DisplayDailyGift.
	/// </summary>
	private int m_iFixedSize = 1;
	
	void Start () {
		
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE)
		{
			// The chest is chosen before its parts are hidden; DisplayReward reveals them after
			// 0.5 seconds.
			DisplayChest();
		
			m_oRewardText.SetActive(false);
			m_oChest.SetActive(false);
			m_oText.SetActive(false);
			
			Invoke("DisplayReward", 0.5f);
			
			NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.GAME_REWARD, TapItem);
		}
	}
	
	public void DisplayBlack()
	{
		m_oBlackColor.SetActive(true);
		// Tweens the overlay to black at 40% alpha over 0.3 seconds.
		GoTween oTween = new GoTween(m_oBlackColor.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(0.0f, 0.0f, 0.0f, 0.4f), false));
		Go.addTween(oTween);
	}
	
	public void DisplayDailyGift(int _iChestSize)
	{
		// A size of 0 falls back to the value from GetRandom0_2 in DisplayChest. The reveal here
		// waits a full second.
		m_iFixedSize = _iChestSize;
		
		DisplayChest(m_iFixedSize);
		
		m_oRewardText.SetActive(false);
		m_oChest.SetActive(false);
		m_oText.SetActive(false);
		Invoke("DisplayReward", 1.0f);
	}
	
	private void DiscardScreen()
	{
		// In the game scene, control returns to the win panel before this object hides itself.
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE)
		{
			DataCache.getGameController().m_oWinPanel.SetActive(true);
			DataCache.getGameController().m_oWinPanel.GetComponent<WinPanel>().DisplayPanel();
		}
		this.gameObject.SetActive(false);
	}

	void DisplayReward()
	{
		Helpers.ScaleInActive(m_oRewardText);
		Helpers.ScaleInActive(m_oChest);
		m_oText.SetActive(true);
		
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE)
		{
			tk2dCamera.Instance.GetComponent<QuakeCamera>().StartShake(1.5f, 1.0f);
		}
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_GIFT_CHEST);
	}
	
	public void TapItem()
	{
		// Only the first tap counts. In the game scene the price uses size 0 and the selected
		// level; elsewhere it uses the stored size and the last stage played.
		if(m_bCanDoSomething) {
			
			m_bCanDoSomething = false;
			
			GameObject auxPanel = Instantiate(Resources.Load ("Prefabs/NewPriceDisplay") as GameObject) as GameObject;
			if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE)
			{
			    auxPanel.GetComponent<NewPriceDisplay>().Initialize(gameObject, ChestManager.GetChestPrice(0, DataCache.getLevelSelected(), m_bGoldChest));
			}
			else
			{
				auxPanel.GetComponent<NewPriceDisplay>().Initialize(gameObject, ChestManager.GetChestPrice(m_iFixedSize, DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.LAST_STAGE_PLAYED), m_bGoldChest));
			}

            // The parts start fading at 0.3 seconds, and the object is destroyed at 0.6 seconds,
            // after the fade.
            Invoke("removeStuff", 0.3f);

            Destroy(gameObject, 0.6f);
		}
	}

    void removeStuff() {
        // Slow devices hide the parts at once and leave the black overlay as it is.
        if(DataCache.SLOW_DEVICE)
		{
			m_oChest.SetActive(false);
			m_oText.SetActive(false);
			m_oRewardText.SetActive(false);
		}
		else
		{
			Helpers.FadeOutRecursiveDeactive(m_oChest);
			Helpers.FadeOutRecursiveDeactive(m_oText);
			Helpers.FadeOutRecursiveDeactive(m_oRewardText);
			
			Helpers.FadeOutDeactive(m_oBlackColor, 0.3f);
		}
    }
    
    void DisplayChest(int _iSize = 0)
    {
    	// A nonzero size overrides the value from GetRandom0_2. Values 0, 1 and 2 pick the A, B
    	// and C sprite sets.
    	int iAux = DataCache.getRandomClass().GetRandom0_2();
    	
    	if(_iSize!=0)
    	{
    		iAux = _iSize;
    	}
    	
    	if(iAux == 0)
    	{
    		// The draw is 1 to 16 because the upper bound is exclusive. Draws 1–3 give sprite 01,
    		// and each following group of three up to 15 gives 02 to 05. Draw 16 alone gives 06
    		// and marks the chest gold, a 1 in 16 chance.
    		int iDraw = Random.Range(1, 17);
    		switch(iDraw)
    		{
    			case 0: case 1: case 2: case 3: default:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestA01");
    			}break;
    			
    			case 4: case 5: case 6:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestA02");
    			}break;
    			
    			case 7: case 8: case 9:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestA03");
    			}break;
    			
    			case 10: case 11: case 12:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestA04");
    			}break;
    			
    			case 13: case 14: case 15:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestA05");
    			}break;
    			
    			case 16:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestA06");
    				m_bGoldChest = true;
    			}break;
    		}
    	}
    	else if(iAux == 1)
    	{
    		// Same draw and odds as set A.
    		int iDraw = Random.Range(1, 17);
    		switch(iDraw)
    		{
    			case 0: case 1: case 2: case 3: default:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestB01");
    			}break;
    			
    			case 4: case 5: case 6:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestB02");
    			}break;
    			
    			case 7: case 8: case 9:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestB03");
    			}break;
    			
    			case 10: case 11: case 12:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestB04");
    			}break;
    			
    			case 13: case 14: case 15:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestB05");
    			}break;
    			
    			case 16:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestB06");
    				m_bGoldChest = true;
    			}break;
    		}
    	}
    	else if(iAux == 2)
    	{
    		// Same draw and odds as set A.
    		int iDraw = Random.Range(1, 17);
    		switch(iDraw)
    		{
    			case 0: case 1: case 2: case 3: default:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestC01");
    			}break;
    			
    			case 4: case 5: case 6:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestC02");
    			}break;
    			
    			case 7: case 8: case 9:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestC03");
    			}break;
    			
    			case 10: case 11: case 12:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestC04");
    			}break;
    			
    			case 13: case 14: case 15:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestC05");
    			}break;
    			
    			case 16:
    			{
    				m_oChest.GetComponent<tk2dSprite>().SetSprite("ChestC06");
    				m_bGoldChest = true;
    			}break;
    		}
    	}
    }
}
