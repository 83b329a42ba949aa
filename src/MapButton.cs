/*
 * Drives one level button on the world map. Start registers the button with the map scene
 * controller under m_iIndexTag, picks an icon from the level type and then from the stage status,
 * and hides the dots, sea pieces and parent piece of stages the player has not reached. A stage
 * waiting to be discovered either waits until DataCache.GAME_STARTED is set (DisplayPath
 * re-invokes itself every 0.5 s) or runs DiscoverAction, which reveals one path dot every half
 * second. After the last dot, NewStageAppears shows the button and moves the controller's shared
 * arrow signal onto it. The controller flags m_bStageAppearing and m_bAppearAction are raised
 * while this sequence runs and cleared when it ends.
 */
using System.Collections;
using UnityEngine;

public class MapButton : MonoBehaviour
{
	/// <summary>
	/// Level number used as the dictionary key and passed to GetStageStatus and getLevelType;
	/// multiples of 5 get the boss icons, and tags 66 and 161 have special handling.
	/// </summary>
	public int m_iIndexTag;
	/// <summary>
	/// Path dots revealed in array order by DiscoverAction. Stage 66 indexes up to entry 9 and
	/// stage 161 up to entry 39, so their arrays must be at least that long.
	/// </summary>
	public GameObject[] m_pDotsArray;
	public GameObject m_pButtonGraphic;
	public GameObject m_oParent; //used by puzzle pieces
	public bool m_bCallFatherOnCreate; //used by puzzle pieces
	public bool m_bFirstOfPiece; //used by puzzle pieces

	private DEFS.STAGE_STATUS m_eStageStatus;

	/// <summary>
	/// Set to the dot count in LaunchDiscover; DiscoverAction stops when m_iDiscoveredNumber
	/// reaches it.
	/// </summary>
	private int m_iDiscoverActionDots;
	private GameObject m_pArrowSignal;

	//variables used by the first button of a map piece to allow various pieces to appear one by one
	public GameObject m_pLeftPiece;
    public GameObject m_pDownPiece;
    public GameObject m_oSeaPiece1;
    public GameObject m_oSeaPiece2;
    public GameObject m_oSeaPiece3;
    public GameObject m_oSeaPiece4;

	private bool m_bSoundPlayed;
	public bool m_bStarBlocker;
	public int m_iStarsRequired;

	/// <summary>
	/// Coroutine step counter, starting at 0. It advances once per tick even when that tick reveals
	/// no dot.
	/// </summary>
	private int m_iDiscoveredNumber;

	void Start()
	{
		DataCache.getMapSceneController().getButtonsDictionary().Add(m_iIndexTag, gameObject);
		m_eStageStatus = Helpers.GetStageStatus(m_iIndexTag);

		bool isStage5Boss = false;
		// Boss check by divisibility, e.g. tags 10 and 65 get the boss icon and 66 does not. Level
		// types missing from the switch keep the sprite they already had.
		if(m_iIndexTag % 5 == 0)
		{
			m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconBoss");
			isStage5Boss = true;
		}
		else
		{
			switch(LevelsDefinitions.getLevelType(m_iIndexTag))
			{
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconEnemy");
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconEnemy");
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconEnemy");
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconEnemy");
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconMissionApple");
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconMissionApple");
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconMissionApple");
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconMissionBasket");
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconMissionBasket");
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconMissionBasket");
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconMissionBasket");
				break;
			}
		}

		// The status switch runs after the type icon is set, so completed stages replace that icon
		// with a star icon. Non-boss uncompleted stages keep the type icon and only evaluate the
		// star blocker.
		switch(m_eStageStatus)
		{
		case DEFS.STAGE_STATUS.VISIBLE_COMPLETED_1_STAR:
			if(isStage5Boss)
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconBossComplete1Star");
			else
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconMissionComplete1Star");
			break;
		case DEFS.STAGE_STATUS.VISIBLE_COMPLETED_2_STAR:
			if(isStage5Boss)
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconBossComplete2Star");
			else
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconMissionComplete2Star");
			break;
		case DEFS.STAGE_STATUS.VISIBLE_COMPLETED_3_STAR:
			if(isStage5Boss)
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconBossComplete3Star");
			else
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconMissionComplete3Star");
			break;
		case DEFS.STAGE_STATUS.VISIBLE_UNCOMPLETED:
			if(isStage5Boss)
				m_pButtonGraphic.GetComponent<tk2dSprite>().SetSprite("MapIconBoss");
			else
				EvalStarsBlocker();
			break;
		// Hides everything first so the reveal starts from a blank path. If the game has not
		// started yet, DisplayPath waits for it instead of animating at once.
		case DEFS.STAGE_STATUS.INVISIBLE_TO_DISCOVER:
			if(m_oSeaPiece1 != null) m_oSeaPiece1.SetActive(false);
			if(m_oSeaPiece2 != null) m_oSeaPiece2.SetActive(false);
			if(m_oSeaPiece3 != null) m_oSeaPiece3.SetActive(false);
			if(m_oSeaPiece4 != null) m_oSeaPiece4.SetActive(false);
			DataCache.getMapSceneController().m_bStageAppearing = true;
			if(m_bFirstOfPiece)
				m_oParent.SetActive(false);
			for(int i=0; i<m_pDotsArray.Length; ++i)
			{
				m_pDotsArray[i].SetActive(false);
			}
			m_pButtonGraphic.SetActive(false);
			if(DataCache.GAME_STARTED)
			{
				if(m_bCallFatherOnCreate)
				{
					Invoke("showPuzzlePiece", 0.05f);
				}
				else
				{
					//call the discover action
					LaunchDiscover();
				}
			}
			else
			{
				DisplayPath();
			}
			break;
		// Disables the renderer and the click item instead of deactivating the object, so Start
		// and the dictionary entry stay in place.
		case DEFS.STAGE_STATUS.INVISIBLE:
			SetInvisible();
			if(m_bFirstOfPiece)
			{
				m_oParent.SetActive(false);
				if(m_oSeaPiece1 != null) m_oSeaPiece1.SetActive(false);
				if(m_oSeaPiece2 != null) m_oSeaPiece2.SetActive(false);
				if(m_oSeaPiece3 != null) m_oSeaPiece3.SetActive(false);
				if(m_oSeaPiece4 != null) m_oSeaPiece4.SetActive(false);
			}
			break;
		}

		//this is a very specific use case: there are two levels that are allowed to be visible in a limbo of visibility states, we force
		//one or the other and bring them to be visible or invisible regarding the state of subsequent levels
		if(m_iIndexTag == 66 && m_eStageStatus != DEFS.STAGE_STATUS.INVISIBLE_TO_DISCOVER && m_eStageStatus != DEFS.STAGE_STATUS.INVISIBLE)
		{
			//Check next level to see if we set this on or off
			DEFS.STAGE_STATUS eStageStatus = Helpers.GetStageStatus(65);

			// Stage 66 has two paths. Even dots 0, 2, 4 and 6 are hidden while stage 65 is
			// invisible, waiting to be discovered or uncompleted. Dots 1, 3, 5, 7, 8 and 9 are
			// hidden under the same conditions for stage 60.
			if(eStageStatus == DEFS.STAGE_STATUS.INVISIBLE_TO_DISCOVER || eStageStatus == DEFS.STAGE_STATUS.INVISIBLE || eStageStatus == DEFS.STAGE_STATUS.VISIBLE_UNCOMPLETED)
			{
				m_pDotsArray[0].SetActive(false);
				m_pDotsArray[2].SetActive(false);
				m_pDotsArray[4].SetActive(false);
				m_pDotsArray[6].SetActive(false);
			}

			//Check next level to see if we set this on or off
			eStageStatus = Helpers.GetStageStatus(60);
			if(eStageStatus == DEFS.STAGE_STATUS.INVISIBLE_TO_DISCOVER || eStageStatus == DEFS.STAGE_STATUS.INVISIBLE || eStageStatus == DEFS.STAGE_STATUS.VISIBLE_UNCOMPLETED)
			{
				m_pDotsArray[1].SetActive(false);
				m_pDotsArray[3].SetActive(false);
				m_pDotsArray[5].SetActive(false);
				m_pDotsArray[7].SetActive(false);
				m_pDotsArray[8].SetActive(false);
				m_pDotsArray[9].SetActive(false);
			}
		}
	}

	private void showPuzzlePiece()
	{
		// Needs m_oParent set and carrying a PuzzleMapPiece component; it is reached when
		// m_bCallFatherOnCreate is true and, for stage 161, at dot 39.
		m_oParent.GetComponent<PuzzleMapPiece>().ShowPuzzlePiece(gameObject);
	}

	public void DisplayPath()
	{
		//this function makes it possible that invisible-to-discover stages are discovered only when the former array of levels is reached
		if(DataCache.GAME_STARTED)
		{
			if(m_bCallFatherOnCreate)
			{
				Invoke("showPuzzlePiece", 0.05f);
			}
			else
			{
				//call the discover action
				LaunchDiscover();
			}
		}
		else
		{
			// Polls by name every 0.5 s until GAME_STARTED becomes true.
			Invoke("DisplayPath", 0.5f);
		}
	}

	/// <summary>
	/// Each 0.5 s tick scales one dot in, fades it in unless DataCache.SLOW_DEVICE is set, and
	/// plays a click 0.25 s later.
	/// </summary>
	IEnumerator DiscoverAction()
	{
		while(true)
		{
			//we apply the wizard animation to the dots
			if(m_iIndexTag == 66) //this heroic stage has two ways up, so we need to take that into consideration
			{
				// Which branch of stage 66 to draw depends on m_pLeftPiece's renderer. With it
				// hidden and 10 dots, ticks 0–6 reveal dots 0, 2, 4 and 6, ticks 7–9 draw nothing,
				// and the stop check fires at 10. With it shown, every index except 0, 2, 4 and 6
				// is revealed.
				if(!m_pLeftPiece.renderer.enabled)
				{	
					if(m_iDiscoveredNumber != 1 && m_iDiscoveredNumber != 3 && m_iDiscoveredNumber != 5 && m_iDiscoveredNumber < 7)
					{
						Helpers.ScaleInActive(m_pDotsArray[m_iDiscoveredNumber]);
						if(!DataCache.SLOW_DEVICE) Helpers.FadeIn(m_pDotsArray[m_iDiscoveredNumber]);
						Invoke("ClickSound", 0.25f);
					}
					++m_iDiscoveredNumber;
				}
				else
				{
					if(m_iDiscoveredNumber != 0 && m_iDiscoveredNumber != 2 && m_iDiscoveredNumber != 4 && m_iDiscoveredNumber != 6)
					{
						Helpers.ScaleInActive(m_pDotsArray[m_iDiscoveredNumber]);
						if(!DataCache.SLOW_DEVICE) Helpers.FadeIn(m_pDotsArray[m_iDiscoveredNumber]);
						Invoke("ClickSound", 0.25f);
					}
					
					++m_iDiscoveredNumber;
				}
			}
			else if(m_iDiscoveredNumber < m_pDotsArray.Length)
			{
				Helpers.ScaleInActive(m_pDotsArray[m_iDiscoveredNumber]);
				if(!DataCache.SLOW_DEVICE) Helpers.FadeIn(m_pDotsArray[m_iDiscoveredNumber]);
				Invoke("ClickSound", 0.25f);

				// Stage 161 unfolds its sea pieces as its path grows, at dots 0, 9, 22 and 33, and
				// its own parent piece at dot 39, so all of those references must be assigned for
				// that tag.
				if(m_iIndexTag == 161 && m_iDiscoveredNumber == 0) m_oSeaPiece1.GetComponent<PuzzleMapPiece>().ShowPuzzlePiece(gameObject);
				if(m_iIndexTag == 161 && m_iDiscoveredNumber == 9) m_oSeaPiece2.GetComponent<PuzzleMapPiece>().ShowPuzzlePiece(gameObject);
				if(m_iIndexTag == 161 && m_iDiscoveredNumber == 22) m_oSeaPiece3.GetComponent<PuzzleMapPiece>().ShowPuzzlePiece(gameObject);
				if(m_iIndexTag == 161 && m_iDiscoveredNumber == 33) m_oSeaPiece4.GetComponent<PuzzleMapPiece>().ShowPuzzlePiece(gameObject);
				if(m_iIndexTag == 161 && m_iDiscoveredNumber == 39) showPuzzlePiece();

				++m_iDiscoveredNumber;
			}

			// With an empty dot array both values are 0, so the first tick ends the loop. The stop
			// uses the same string name that LaunchDiscover passed to StartCoroutine.
			if(m_iDiscoveredNumber == m_iDiscoverActionDots)
			{
				Invoke("NewStageAppears", 0.6f);
				StopCoroutine("DiscoverAction");
				DataCache.getMapSceneController().m_bAppearAction = false;
			}

			yield return new WaitForSeconds(0.5f);
		}
	}

	private void ClickSound()
	{
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
	}

	public void LaunchDiscover()
	{
		// Tags of 1 or lower never run the reveal animation.
		if(m_iIndexTag > 1)
		{
			//prepare the animation
			m_iDiscoverActionDots = m_pDotsArray.Length;
			// The button cannot be clicked during the reveal; NewStageAppears turns the item back
			// on.
			gameObject.GetComponent<tk2dUIItem>().enabled = false;
			gameObject.SetActive(true);
			
			StartCoroutine("DiscoverAction");
			DataCache.getMapSceneController().m_bAppearAction = true;
		}
	}

	private void NewStageAppears()
	{
		if(m_pArrowSignal == null)
		{
			Helpers.ScaleInActive(m_pButtonGraphic);
			if(!DataCache.SLOW_DEVICE) Helpers.FadeIn(m_pButtonGraphic);

			GetComponent<tk2dUIItem>().enabled = true;
			// The controller holds one arrow signal, which is re-parented to the newest stage and
			// placed above it at local position (-0.5, 14, 0).
			DataCache.getMapSceneController().m_oArrowSignal.transform.parent = gameObject.transform;
			DataCache.getMapSceneController().m_oArrowSignal.transform.localPosition = new Vector3(-0.5f, 14, 0);

			DataCache.getPlayerData().SetLevelValue(m_iIndexTag, -2);

			EvalStarsBlocker();

			// m_bSoundPlayed limits the start-stage sound to once per button instance.
			if(!m_bSoundPlayed)
			{
				SoundManager.PlaySound(SoundManager.FX_LIST.FX_START_STAGE);
				m_bSoundPlayed = true;
			}
		}

		// Cleared on both paths, so the controller flag drops even when the reveal block is
		// skipped.
		DataCache.getMapSceneController().m_bStageAppearing = false;
	}

	private void SetInvisible()
	{
		for(int i=0; i<m_pDotsArray.Length; ++i)
		{
			m_pDotsArray[i].SetActive(false);
		}
		m_pButtonGraphic.renderer.enabled = false;
		GetComponent<tk2dUIItem>().enabled = false;
	}

	/// <summary>
	/// Marks star-gated stages. From tag 21 to 201, every 20 levels the requirement rises by 60
	/// stars, e.g. 121 gives 40 + 5 × 60 = 340. Any other tag keeps the values already in its
	/// fields.
	/// </summary>
	private void EvalStarsBlocker()
	{
		if(m_iIndexTag == 21)
		{
			m_bStarBlocker = true;
			m_iStarsRequired = 40;
		}
		else if(m_iIndexTag == 41)
		{
			m_bStarBlocker = true;
			m_iStarsRequired = 100;
		}
		else if(m_iIndexTag == 61)
		{
			m_bStarBlocker = true;
			m_iStarsRequired = 160;
		}
		else if(m_iIndexTag == 81)
		{
			m_bStarBlocker = true;
			m_iStarsRequired = 220;
		}
		else if(m_iIndexTag == 101)
		{
			m_bStarBlocker = true;
			m_iStarsRequired = 280;
		}
		else if(m_iIndexTag == 121)
		{
			m_bStarBlocker = true;
			m_iStarsRequired = 340;
		}
		else if(m_iIndexTag == 141)
		{
			m_bStarBlocker = true;
			m_iStarsRequired = 400;
		}
		else if(m_iIndexTag == 161)
		{
			m_bStarBlocker = true;
			m_iStarsRequired = 460;
		}
		else if(m_iIndexTag == 181)
		{
			m_bStarBlocker = true;
			m_iStarsRequired = 520;
		}
		else if(m_iIndexTag == 201)
		{
			m_bStarBlocker = true;
			m_iStarsRequired = 580;
		}
	}
}
