/*
 * Runs the pop-up panel for one level on the map screen. SetPosition is the public entry point: it
 * calls Initialize to fill in the title, action button, enemy animation, description, stars,
 * hearts and the first-time tutorial, then places the panel and rebuilds the friend views.
 * StartStage checks energy, closes the panel and either hands off to the StanSpeak speaker or
 * loads the battle scene after the 0.3 s fade. The m_bCanDoSomething flag gates user actions:
 * closing the panel or opening the Facebook prompt clears it, and deactivation, skipping or a
 * finished login restores it. Two coroutines poll SocialManager state to drive the Facebook login
 * and the player-data reload.
 */
using System.Collections;
using System.Collections.Generic;
using Parse;
using UnityEngine;

public class StageMapPanel : MonoBehaviour
{
	void Start()
	{
	}
	
	/// <summary>
	/// Called only from SetPosition, so every opening resets this reused panel's contents. Any
	/// Spanish text is chosen by DataCache.m_eLanguageSelected; other languages fall back to
	/// English.
	/// </summary>
	void Initialize(int _iLevelNumber)
	{
		NoodleBackHandler.setState(NoodleBackHandler.State.MAP_STAGE_INFO);
		
		gameObject.SetActive(true);
		
		if (!DataCache.SLOW_DEVICE)
		{
			Helpers.FadeInRecursive(gameObject);
		}
		
		// CHECK TUTORIAL
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_STAGE_PANEL) == 0)
		{
			// The attribute is set before the tutorial is shown, so the tutorial appears only on
			// the first opening ever.
			DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_STAGE_PANEL, 1);

			m_oTutorialItem.SetActive(true);
			
			if (!DataCache.SLOW_DEVICE)
			{
				Helpers.FadeInRecursive(m_oTutorialItem);
			}
			
			// TutorialItemStageMapPanel shows step 1 and advances the counter to 2, so the next
			// call shows step 2.
			m_iTutorialStep = 1;
			
			TutorialItemStageMapPanel();
		}
		else
		{
			m_oTutorialItem.SetActive(false);
		}

		// StartStage, SetPosition and CreateFriendSelector read this stored level number later.
		m_iLevelNumber = _iLevelNumber;
		
		string stageText = string.Empty;
			         
		// Builds "world-stage" from the level index; for example, level 45 gives world 3 and stage
		// 5, so the title is "STAGE 3-5".
		switch (DataCache.m_eLanguageSelected)
		{
			case SystemLanguage.Spanish:
			{
				stageText = "NIVEL " + GetWorldBasedOnIndex(_iLevelNumber) + "-" + GetStageBasedOnIndex(_iLevelNumber);
			}
			break;
			
			default:
			{
				stageText = "STAGE " + GetWorldBasedOnIndex(_iLevelNumber) + "-" + GetStageBasedOnIndex(_iLevelNumber);
			}
			break;
		}
		
		Helpers.SetText(m_pStageNumberGameObject, stageText);
		
		// Only the four monster-battle types show and animate the enemy sprite. Fetch quests and
		// all other types hide it and only change the button label.
		switch (LevelsDefinitions.getLevelType(m_iLevelNumber))
		{
			case (DEFS.LEVELS_TYPES.MONSTER_BATTLE):
			case (DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS):
			case (DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE):
			case (DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME):
			{
				m_oEnemySprite.SetActive(true);
				
				m_oEnemySprite.GetComponent<tk2dSpriteAnimator>().Play(EnemiesDefinitions.getNameAnim((int)LevelsDefinitions.getLevelMonster(m_iLevelNumber)));
		
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
					{
						Helpers.SetText(m_oButtonText, "LUCHA!");
					}
					break;
					
					default:
					{
						Helpers.SetText(m_oButtonText, "FIGHT!");
					}
					break;
				}
			}
			break;
			
			case (DEFS.LEVELS_TYPES.FETCHQUEST):
			case (DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS):
			case (DEFS.LEVELS_TYPES.FETCHQUEST_TIME):
			{
				m_oEnemySprite.SetActive(false);
				
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
					{
						Helpers.SetText(m_oButtonText, "BUSCA!");
					}
					break;
					
					default:
					{
						Helpers.SetText(m_oButtonText, "FIND!");
					}
					break;
				}	
			}
			break;
			
			default:
			{
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
					{
						Helpers.SetText(m_oButtonText, "DESTRUYE!");
					}
					break;
					
					default:
					{
						Helpers.SetText(m_oButtonText, "DESTROY!");
					}
					break;
				}
				
				m_oEnemySprite.SetActive(false);
			}
			break;
		}
		
		// Description
		
		Helpers.SetText(m_oLevelDescriptionGameObject, LevelsDefinitions.GetLevelTEXTDescription(m_iLevelNumber));
		
		// STARS
		
		int iStage = DataCache.getPlayerData().GetLevelStatsValue(_iLevelNumber);
		// The level's record movement count serves as the star threshold against the player's
		// stat. With a record of 20, a stat of 15 gives 3 stars, 35 gives 2 stars, 55 gives 1 star
		// and 70 gives none. A stat of 0 always gives no stars.
		int iStars = LevelsDefinitions.GetLevelRecordMovements(_iLevelNumber);

		// All stars are hidden first, so stars from a previously shown level don't linger.
		m_oStar1.SetActive(false);
		m_oStar2.SetActive(false);
		m_oStar3.SetActive(false);
		
		if (iStage <= iStars && iStage != 0)
		{
			m_oStar1.SetActive(true);
			m_oStar2.SetActive(true);
			m_oStar3.SetActive(true);
		}
		else if (iStage <= (iStars * 2) && iStage != 0)
		{
			m_oStar1.SetActive(true);
			m_oStar2.SetActive(true);
		}
		else if (iStage <= (iStars * 3) && iStage != 0)
		{
			m_oStar1.SetActive(true);
		}
		
		// Check selector
		
		if (m_oFriendSelector != null)
		{
			// Clears a selector left from the last opening; SetPosition then decides whether to
			// create a new one.
			RemoveFriendSelector();
		}
		
		// Life
		
		m_iEnergyNeed = LevelsDefinitions.getLevelEnergy(m_iLevelNumber);
		
		// Every heart is hidden before the first m_iEnergyNeed hearts are shown. An energy need
		// larger than m_oHeartsList's length would throw IndexOutOfRangeException.
		for (int i = 0; i < 10; ++i)
		{
			m_oHeartsList[i].SetActive(false);
		}
		
		for (int i = 0; i < m_iEnergyNeed; ++i)
		{
			m_oHeartsList[i].SetActive(true);
		}
	}
	
	void StopAnim()
	{
		// Stops the enemy animation that Initialize started with Play.
		m_oEnemySprite.GetComponent<tk2dSpriteAnimator>().Stop();
	}

	/// <summary>
	/// The panel is shifted 25 units right of the map point, clamped through Helpers.Clampf with
	/// the bounds -170 and 190, and raised 80 units above the point.
	/// </summary>
	public void SetPosition(int _iNum, Vector3 _pPosition)
	{
		Initialize(_iNum);

		float fPos = Helpers.Clampf(-170f, 190f, _pPosition.x + 25);
		
		transform.localPosition = new Vector3(fPos, _pPosition.y + 80, _pPosition.z);
		
		// Rebuild friends
		
		m_oContentFriends.GetComponent<FriendsManager>().ReBuildFriends(m_iLevelNumber, m_oFacebookButton);
		
		// Check if someone needs the stage
		
		bool bFriend = false;
		
		// Checks every stored friend code with no early exit; one friend whose last played stage
		// is this level is enough to show the selector.
		List<string> pFriends = FriendData.GetFriendsStoredCodes();
		
		for (int i = 0; i < pFriends.Count; i++)
		{
			if (FriendData.GetFriendLastStagePlayed(pFriends[i]) == m_iLevelNumber)
			{
				bFriend = true;
			}
		}
		
		if (bFriend)
		{
			CreateFriendSelector();
		}
		else
		{
			// Initialize has already destroyed any earlier selector, so this only clears the
			// reference.
			m_oFriendSelector = null;
		}
	}
	
	/// <summary>
	/// Flags the press to the map controller and stops map panning, so pressing the panel doesn't
	/// drag the map.
	/// </summary>
	public void ClickDown()
	{
		DataCache.getMapSceneController().SetClickOnButton();
		DataCache.getMapSceneController().m_oMap.GetComponent<TBPan>().DisableUpdate();
	}
	
	/// <summary>
	/// The outer split on an existing score only changes whether the start sound plays before or
	/// after the speaker check. In each half, DataCache.m_bEnergyRemove skips the energy check;
	/// otherwise player energy must be at least m_iEnergyNeed, and if it isn't, EnergyClick is
	/// called instead.
	/// </summary>
	public void StartStage()
	{
		if (m_bCanDoSomething)
		{		
			if (DataCache.getPlayerData().GetLevelScoreValue(m_iLevelNumber) > 0)
			{
				if (DataCache.m_bEnergyRemove)
				{
					DataCache.getMapSceneController().m_bCanDoSomething = false;
				
					DataCache.setLevelSelected(m_iLevelNumber);
					
					// The flag is set true first because RemoveStageMapPanel acts only while it is
					// true; that method clears it again at once.
					m_bCanDoSomething = true;
					
					RemoveStageMapPanel();
					
					// When StanSpeak has a message for the level, the speaker is started and no
					// scene is loaded here. Otherwise LoadScene runs after 0.3 s, the same delay
					// as the panel's fade-out.
					if (StanSpeak.IsMessageInitForLevel(m_iLevelNumber))
					{
						DataCache.getMapSceneController().m_oStanSpeaker.GetComponent<StanSpeak>().Initialize(m_iLevelNumber, true);
						DataCache.getMapSceneController().DisableButtons();
						DataCache.getMapSceneController().DisableMovement();
					}
					else
					{
						DataCache.getMapSceneController().DisableButtons();
						DataCache.getMapSceneController().DisableMovement();
						Invoke("LoadScene", 0.3f);
					}
					
					SoundManager.PlaySound(SoundManager.FX_LIST.FX_START_STAGE);
				}
				else if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY) >= m_iEnergyNeed)
				{
					DataCache.getMapSceneController().m_bCanDoSomething = false;

					DataCache.setLevelSelected(m_iLevelNumber);
					
					m_bCanDoSomething = true;
					
					RemoveStageMapPanel();
					
					if (StanSpeak.IsMessageInitForLevel(m_iLevelNumber))
					{
						DataCache.getMapSceneController().m_oStanSpeaker.GetComponent<StanSpeak>().Initialize(m_iLevelNumber, true);
						DataCache.getMapSceneController().DisableButtons();
						DataCache.getMapSceneController().DisableMovement();
					}
					else
					{
						DataCache.getMapSceneController().DisableButtons();
						DataCache.getMapSceneController().DisableMovement();
						Invoke("LoadScene", 0.3f);
					}
					
					SoundManager.PlaySound(SoundManager.FX_LIST.FX_START_STAGE);
				}
				else
				{
					DataCache.getMapSceneController().EnergyClick();
				}
			}
			else
			{
				if (DataCache.m_bEnergyRemove)
				{
					DataCache.getMapSceneController().m_bCanDoSomething = false;
					
					DataCache.setLevelSelected(m_iLevelNumber);
					
					m_bCanDoSomething = true;
					
					RemoveStageMapPanel();
					
					SoundManager.PlaySound(SoundManager.FX_LIST.FX_START_STAGE);
					
					if (StanSpeak.IsMessageInitForLevel(m_iLevelNumber))
					{
						DataCache.getMapSceneController().m_oStanSpeaker.GetComponent<StanSpeak>().Initialize(m_iLevelNumber, true);
						DataCache.getMapSceneController().DisableButtons();
						DataCache.getMapSceneController().DisableMovement();
					}
					else
					{
						DataCache.getMapSceneController().DisableButtons();
						DataCache.getMapSceneController().DisableMovement();
						Invoke("LoadScene", 0.3f);
					}
				}
				else if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY) >= m_iEnergyNeed)
				{
					DataCache.getMapSceneController().m_bCanDoSomething = false;
					
					DataCache.setLevelSelected(m_iLevelNumber);
					
					m_bCanDoSomething = true;
					
					RemoveStageMapPanel();
					
					SoundManager.PlaySound(SoundManager.FX_LIST.FX_START_STAGE);
					
					if (StanSpeak.IsMessageInitForLevel(m_iLevelNumber))
					{
						DataCache.getMapSceneController().m_oStanSpeaker.GetComponent<StanSpeak>().Initialize(m_iLevelNumber, true);
						DataCache.getMapSceneController().DisableButtons();
						DataCache.getMapSceneController().DisableMovement();
					}
					else
					{
						DataCache.getMapSceneController().DisableButtons();
						DataCache.getMapSceneController().DisableMovement();
						Invoke("LoadScene", 0.3f);
					}
				}
				else
				{
					DataCache.getMapSceneController().EnergyClick();
				}
			}
		}
	}
	
	/// <summary>
	/// Reached only through Invoke by name, so renaming it breaks the call without any compile
	/// error. The m_bStartingGame flag is set on the map controller before the battle scene loads.
	/// </summary>
	void LoadScene()
	{
		SoundManager.SetNull();
		
		DataCache.getMapSceneController().m_bStartingGame = true;

		GameEnvironment.Instance.SceneManager.LoadScreen("BattleScene");
	}
	
	/// <summary>
	/// Paired with ScrollReleased: map panning is off while the friend list is being scrolled and
	/// is turned back on after release.
	/// </summary>
	public void ScrollClicked()
	{
		DataCache.getMapSceneController().m_oMap.GetComponent<TBPan>().DisableUpdate();
	}
	
	public void ScrollReleased()
	{
		DataCache.getMapSceneController().m_oMap.GetComponent<TBPan>().EnableUpdate();
	}
	
	/// <summary>
	/// Worlds hold 20 levels each, counted from 1. Indexes 1–20 give world 1, 21–40 give world 2,
	/// and so on up to 181–200 for world 10. Indexes of 0 or less give 1, and indexes of 201 or
	/// more give 3.
	/// </summary>
	int GetWorldBasedOnIndex(int _iIndex)
	{
		if (_iIndex < 21) {
			return 1;
		} else if (_iIndex < 41) {
			return 2;
		} else if (_iIndex < 61) {
			return 3;
		} else if (_iIndex < 81) {
			return 4;
		} else if (_iIndex < 101) {
			return 5;
		} else if (_iIndex < 121) {
			return 6;
        } else if (_iIndex < 141) {
			return 7;
        } else if (_iIndex < 161) {
			return 8;
        } else if (_iIndex < 181) {
			return 9;
        } else if (_iIndex < 201) {
			return 10;
        } else {
			return 3;
        }
	}
	
	/// <summary>
	/// Subtracts 20 until the value is 20 or less, which maps the index to 1–20 within its world.
	/// For example, 45 becomes 25 and then 5, and 40 becomes 20. Both locals are reduced together,
	/// so the returned value matches the loop condition.
	/// </summary>
	int GetStageBasedOnIndex(int _iIndex)
	{
		if (_iIndex > 20)
		{
			int iWorld = _iIndex;
			int iLevel = _iIndex;
			
			while (iWorld > 20)
			{
				iWorld = iWorld - 20;
				iLevel = iLevel - 20;
			}
			
			return (iLevel);
		}
		else
		{
			return (_iIndex);
		}
	}
	
	/// <summary>
	/// The flag guard makes repeated calls during the fade do nothing. After 0.3 s,
	/// RemoveStageMapPanelDeactive re-enables actions, hides the panel and returns the back handler
	/// to MAP_BASE.
	/// </summary>
	public void RemoveStageMapPanel()
	{
		if (m_bCanDoSomething)
		{
			m_bCanDoSomething = false;
	
			if (!DataCache.SLOW_DEVICE)
			{
				Helpers.FadeOutRecursive(gameObject);
			}
			
			Invoke("RemoveStageMapPanelDeactive", 0.3f);
			
			if (m_oFriendSelector != null)
			{
				RemoveFriendSelector();
			}
		}
	}
	/// <summary>
	/// Called by name through Invoke from RemoveStageMapPanel.
	/// </summary>
	void RemoveStageMapPanelDeactive()
	{
		m_bCanDoSomething = true;
		
		gameObject.SetActive(false);
		
		NoodleBackHandler.setState(NoodleBackHandler.State.MAP_BASE);
	}
	
	/// <summary>
	/// Fades the selector, destroys each non-null added item (with a fade unless on a slow device),
	/// then destroys the selector and clears the reference.
	/// </summary>
	public void RemoveFriendSelector()
	{
		if (m_oFriendSelector != null)
		{
			if (!DataCache.SLOW_DEVICE)
			{
				Helpers.FadeOutRecursive(m_oFriendSelector);
			}
		
		
			// Element data teh main controller
			
			GameObject[] oFriends = m_oFriendSelector.GetComponent<FriendSelectorManager>().m_oItemsAdded;
		
			for (int i = 0; i < oFriends.Length; i++)
			{
				if (oFriends[i] != null)
				{
					GameObject oFriend = oFriends[i];
				
					if (!DataCache.SLOW_DEVICE)
					{
						Helpers.FadeOutDestroyRecursive(oFriend);
					}
					else
					{
						Destroy(oFriend);
					}
				}
			}
			
			DestroyFriendSelector();
		}
	}
	
	void DestroyFriendSelector()
	{
        Destroy(m_oFriendSelector);
        m_oFriendSelector = null;
	}
	
	/// <summary>
	/// An existing selector is torn down first, its items the same way as in RemoveFriendSelector,
	/// so two selectors never coexist. Then a fresh one is loaded from Resources.
	/// </summary>
	void CreateFriendSelector()
	{
		if (m_oFriendSelector != null)
		{
			// Element data teh main controller
			
			GameObject[] oFriends = m_oFriendSelector.GetComponent<FriendSelectorManager>().m_oItemsAdded;
		
			for (int i = 0; i < oFriends.Length; i++)
			{
				if (oFriends[i] != null)
				{
					GameObject oFriend = oFriends[i];
				
					if (!DataCache.SLOW_DEVICE)
					{
						Helpers.FadeOutDestroyRecursive(oFriend);
					}
					else
					{
						Destroy(oFriend);
					}
				}
			}
			
			Destroy(m_oFriendSelector);
		}
		
		m_oFriendSelector = (GameObject) Instantiate(Resources.Load("Prefabs/FriendSelectorManager"));
		
		// Parents the selector under the object tagged AnchorLowerCenter; the selector takes the
		// panel's local z so it sits at the same depth.
		m_oFriendSelector.transform.parent = GameObject.FindGameObjectWithTag("AnchorLowerCenter").transform;
		
		m_oFriendSelector.transform.localPosition = new Vector3(0, 20, gameObject.transform.localPosition.z);
		
		m_oFriendSelector.GetComponent<FriendSelectorManager>().BuildFriends(m_iLevelNumber);
		
		m_oFriendSelector.SetActive(true);
		
		if (!DataCache.SLOW_DEVICE)
		{
			Helpers.FadeInRecursive(m_oFriendSelector);
		}
	}
	
	public GameObject m_oLevelDescriptionGameObject;
	public GameObject m_pStageNumberGameObject;
	
	public GameObject m_oStar1;
	public GameObject m_oStar2;
	public GameObject m_oStar3;
	
	public GameObject m_oEnemySprite;
	/// <summary>
	/// Private; non-null only while a selector instance exists. CreateFriendSelector sets it, and
	/// DestroyFriendSelector and SetPosition clear it.
	/// </summary>
	GameObject m_oFriendSelector;
	public GameObject m_oContentFriends;
	
	public GameObject m_oButtonText;
	
	public GameObject[] m_oHeartsList;

	int m_iLevelNumber;
	
	int m_iEnergyNeed;
	
	// FACEBOOK
	
	public GameObject m_oFacebookButton;
	
	/// <summary>
	/// Acts only when actions are allowed and no Facebook session exists. It clears the flag so the
	/// panel ignores input while the QuestionFacebook prompt is open; SkipFacebook or the login
	/// outcome re-enables it.
	/// </summary>
	public void ConnectToFacebook()
	{
		if (m_bCanDoSomething)
		{
			if (!FB.IsLoggedIn)
			{
				m_bCanDoSomething = false;
				
				GameObject oQuestion = (GameObject) Instantiate(Resources.Load("Prefabs/QuestionFacebook"));
				oQuestion.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
				oQuestion.GetComponent<QuestionFacebook>().SetParent(DEFS.ENABLE_FACEBOOK_PARENT.STAGE_PANEL);

				SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
			}
		}
	}
	
	/// <summary>
	/// The coroutine is started by string name so that the StopCoroutine calls by the same name
	/// inside it match. The loading prefab stays up until the login or reload coroutine removes it.
	/// </summary>
	public void EnableFacebook()
	{
		SocialManager.LoginFacebook();

		StartCoroutine("IsFacebookLogued");
		
		m_oLoadingPrefab = (GameObject) Instantiate(Resources.Load("Prefabs/Loading"));
		m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
		

		
		Helpers.FadeInActive(m_oLoadingPrefab);
	}
	
	public void SkipFacebook()
	{
		m_bCanDoSomething = true;
	}
	
	/// <summary>
	/// Polls every 0.1 s while StateLoginFacebook is 0. A negative state swaps the loading prefab
	/// for the fail prefab, re-enables actions and removes it after 1 s; a positive state moves on
	/// to GetSavedPlayer. Because m_oLoadingPrefab is reassigned to the fail prefab, RemoveLoading
	/// destroys that one.
	/// </summary>
	IEnumerator IsFacebookLogued()
	{
		while(true)
		{
			if(SocialManager.StateLoginFacebook != 0)
			{
				if(SocialManager.StateLoginFacebook < 0)
				{
					m_bCanDoSomething = true;
					Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
					m_oLoadingPrefab = (GameObject) Instantiate(Resources.Load("Prefabs/LoadingFail"));
					m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
					
					Helpers.FadeInActive(m_oLoadingPrefab);
					
					Invoke("RemoveLoading", 1.0f);
				}
				else
				{
					GetSavedPlayer();
				}
				
				StopCoroutine("IsFacebookLogued");
				
				break;
			}

			yield return new WaitForSeconds(0.1f);
		}
	}
	
	void RemoveLoading()
	{
		Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
	}
	
	public void GetSavedPlayer()
	{
		SocialManager.GetSavedPlayer();
		
		StartCoroutine("CheckToReloadPlayerData");
	}
	
	/// <summary>
	/// Checks ReloadMapState every frame. A value of 1 saves local and social data, marks the game
	/// as started and reloads MapScene. A value of -1 only saves local data and re-enables actions.
	/// Any other value keeps waiting.
	/// </summary>
	IEnumerator CheckToReloadPlayerData()
	{
		while (true)
		{
			if(SocialManager.ReloadMapState == 1)
			{
				RemoveLoading();
				
				DataCache.getPlayerData().SaveData();
				DataCache.getPlayerData().SaveSocial(true);
				
				DataCache.GAME_STARTED = true;
				
				GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");
				StopCoroutine("CheckToReloadPlayerData");
				break;
			}
			else if(SocialManager.ReloadMapState == -1)
			{
				RemoveLoading();
				
				DataCache.getPlayerData().SaveData();
				
				m_bCanDoSomething = true;
				StopCoroutine("CheckToReloadPlayerData");
				break;
			}
			
			yield return null;
		}
	}
	
	// Loading
	
	GameObject m_oLoadingPrefab;
	
	// TUTORIALITEM
	
	public GameObject m_oTutorialItem;
	
	public GameObject m_oTutorialText;
	
	public GameObject m_oTutorialArrow;
	
	/// <summary>
	/// Steps 1–6 are the visible tutorial pages; once the counter reaches 7, the next call closes
	/// the tutorial.
	/// </summary>
	int m_iTutorialStep;
	
	/// <summary>
	/// Each call places the arrow and text for the current step, then advances the counter. Step 1
	/// only moves the arrow vertically. After step 6 has been shown, the next call fades out and
	/// destroys the tutorial item, or just hides it on slow devices.
	/// </summary>
	public void TutorialItemStageMapPanel()
	{
		if (m_iTutorialStep < 7)
		{
			switch (m_iTutorialStep)
			{
				case (1):
				{	
					Helpers.SetLocalPositionY(m_oTutorialArrow, -300);
				}
				break;
				
				case (2):
				{	
					Helpers.SetLocalPosition(m_oTutorialArrow, -50, -54, 0);
				}
				break;
				
				case (3):
				{	
					Helpers.SetLocalPosition(m_oTutorialArrow, -68, -80, 0);
				}
				break;
				
				case (4):
				{	
					Helpers.SetLocalPosition(m_oTutorialArrow, -60, -142, 0);
				}
				break;
				
				case (5):
				case (6):
				{	
					Helpers.SetLocalPosition(m_oTutorialArrow, -54, -105, 0);
				}
				break;
			}
			
			Helpers.SetText(m_oTutorialText, GetTutorialText());

			m_iTutorialStep ++;
		}
		else
		{
			if (!DataCache.SLOW_DEVICE)
			{
				Helpers.FadeOutDestroyRecursive(m_oTutorialItem);
			}
			else
			{
				m_oTutorialItem.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Picks the text by language, then by m_iTutorialStep. Languages not listed use the English
	/// default. A step outside 1–6 leaves the inner switch without a match and returns an empty
	/// string.
	/// </summary>
	string GetTutorialText()
	{
		switch (DataCache.m_eLanguageSelected)
		{
			case SystemLanguage.Spanish:
			{
				switch (m_iTutorialStep)
				{
					case (1):
					{	
						return ("Esta pantalla de información aparecerá tras completar una misión.");
					}
					
					case (2):
					{	
						return ("Aquí aparecen las estrellas que has obtenido si ya has completado la misión.");
					}
					
					case (3):
					{	
						return ("La historia de esta pantalla.");
					}
					
					case (4):
					{	
						return ("Las mejores puntuaciones de tus aliados.");
					}
					
					case (5):
					{	
						return ("El numero de vidas que perderás si fallas en esta pantalla.");
					}
					
					case (6):
					{	
						return ("Recuperarás vidas a medida que pase el tiempo. También puedes pedirle vidas a tus amigos.");
					}
				}
			}
			break;
			
			case SystemLanguage.French:
			{
				switch (m_iTutorialStep)
				{
					case (1):
					{	
						return ("Tu verras ce panneau informatif avant chaque quête.");
					}
					
					case (2):
					{	
						return ("Voici le nombre d'étoiles que tu as gagné si tu as déjà terminé ce niveau.");
					}
					
					case (3):
					{	
						return ("L'histoire du niveau.");
					}
					
					case (4):
					{	
						return ("Les Meilleurs Scores des Alliés.");
					}
					
					case (5):
					{	
						return ("Vies perdues si tu échoues à ce niveau.");
					}
					
					case (6):
					{	
						return ("Tu récupèreras les vies avec le temps, ou en en demandant à tes alliés.");
					}
				}
			}
			break;
			
			case SystemLanguage.German:
			{
				switch (m_iTutorialStep)
				{
					case (1):
					{	
						return ("Diese Information wirst du vor jedem Abenteuer sehen.");
					}
					
					case (2):
					{	
						return ("Das ist die Anzahl der Sterne, die du gewinnst, wenn du früher fertig bist.");
					}
					
					case (3):
					{	
						return ("Die Ebene");
					}
					
					case (4):
					{	
						return ("Höchste Punktzahl der Verbündeten");
					}
					
					case (5):
					{	
						return ("Verlorene Leben, wenn du scheiterst");
					}
					
					case (6):
					{	
						return ("Mit der Zeit wirst du Leben zurückgewinnen oder du kannst deine Verbündeten um mehr Leben bitten.");
					}
				}
			}
			break;
			
			case SystemLanguage.Russian:
			{
				switch (m_iTutorialStep)
				{
					case (1):
					{	
						return ("Ты увидишь этот экран перед квестом.");
					}
					
					case (2):
					{	
						return ("Это количество звезд, полученное тобой за первое прохождение.");
					}
					
					case (3):
					{	
						return ("История этапа.");
					}
					
					case (4):
					{	
						return ("Лучший счет союзников");
					}
					
					case (5):
					{	
						return ("Количество жизней, которое потеряешь, если не пройдешь этап.");
					}
					
					case (6):
					{	
						return ("Подожди, пока жизни восстановятся, или попроси жизнь у союзника.");
					}
				}
			}
			break;
			
			default:
			{
				switch (m_iTutorialStep)
				{
					case (1):
					{	
						return ("You will see this information screen before each quest.");
					}
					
					case (2):
					{	
						return ("This is the number of stars you've earned if you completed before.");
					}
					
					case (3):
					{	
						return ("The story of the stage.");
					}
					
					case (4):
					{	
						return ("Allies Highest Scores.");
					}
					
					case (5):
					{	
						return ("Lives lost if you fail this stage.");
					}
					
					case (6):
					{	
						return ("You will recover lives over time or you can ask your allies for more.");
					}
				}
			}
			break;
		}
		
		return (string.Empty);
	}
	
	/// <summary>
	/// Shared action gate for StartStage, RemoveStageMapPanel and ConnectToFacebook; it starts true
	/// so the first opening accepts input.
	/// </summary>
	public bool m_bCanDoSomething = true;
}
