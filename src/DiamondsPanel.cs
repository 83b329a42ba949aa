/*
 * A Unity panel that sells four diamond packs, gives one free diamond after an ad, and asks
 * Facebook friends for diamonds. One of the displayFrom… methods shows it and remembers which
 * screen opened it, and DeleteDiamondsPanel later restores that screen. The flag m_bCanDoSomething
 * is shared by all the actions: starting a purchase or a Facebook request clears it, and
 * ReceivePurchase, CancelPurchase, the ad callback, SkipFacebook or the end of the Facebook
 * coroutines sets it again. exitDiamondsPanel does nothing while the flag is false, so a pending
 * action keeps the panel open.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

public class DiamondsPanel : MonoBehaviour {

	/// <summary>
	/// References to the screens that can open this panel. DeleteDiamondsPanel checks them in the
	/// order end, refill, win, pause, and then clears all four. m_oMapScene is never cleared.
	/// </summary>
	private EndPanel m_oEndPanel;
	private WinPanel m_oWinPanel;
	private RefillEnergyPanel m_oRefillPanel;
	private MapSceneController m_oMapScene;
	private PausePanel m_oPausePanel;
	private PlayerData m_oPlayerData;
	public GameObject m_oPlayerDiamonds;
	private GameObject m_oLoadingPrefab;
	public GameObject m_oTextDiamonds1;
	public GameObject m_oTextDiamonds2;
	public GameObject m_oTextDiamonds3;
	public GameObject m_oTextDiamonds4;
	public GameObject m_oRequest;
	public GameObject m_oTextPrice1;
	public GameObject m_oTextPrice2;
	public GameObject m_oTextPrice3;
	public GameObject m_oTextPrice4;

	/// <summary>
	/// Busy flag. False means an action is in progress, so purchases, friend requests and
	/// exitDiamondsPanel are ignored.
	/// </summary>
	private bool m_bCanDoSomething = true;
	
	/// <summary>
	/// Stored by SelectFacebookFriendsToSendGift so that the asynchronous callback can pass the
	/// same type and quantity to SocialManager.SendFacebookFriendGift.
	/// </summary>
	private int m_iTypeSendGift;
	private int m_iQuantitySendGift;
	private string m_sTitleToSendGift = "Diamonds for a friend";
	/// <summary>
	/// Default text only. SelectFacebookFriendsToSendGift replaces the title and the message with
	/// the localized versions before every request.
	/// </summary>
	private string m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " has requested a diamond!";
	/// <summary>
	/// Sent unchanged as the filters argument of FB.AppRequest.
	/// </summary>
	private string m_sFiltersToSendGift = "[\"all\",\"app_users\",\"app_non_users\"]"; // ["all"/"app_users"/"app_non_users"]
	private string m_sDataToSendGift = "{}";
	/// <summary>
	/// An empty string means no excluded ids. Otherwise the value is a comma-separated list split
	/// into an array.
	/// </summary>
	private string m_sExcludeIdsToSendGift = string.Empty;
	/// <summary>
	/// An empty string means no maximum is passed. Otherwise the value must parse as an int.
	/// </summary>
	private string m_sMaxToSendGift = string.Empty;

	/// <summary>
	/// Runs the same initialization as Start on demand, for callers that need the panel ready
	/// before Unity's own Start.
	/// </summary>
	public void ForceStart()
	{
		Start();
	}
	private void Start () 
	{
		DataCache.SetDiamondsPanel(this);
		// Reparents the panel under the object tagged AnchorMiddleCenter. If no object has that
		// tag, FindGameObjectWithTag returns null and this line throws.
		transform.parent = GameObject.FindGameObjectWithTag("AnchorMiddleCenter").transform;
		
		m_bCanDoSomething = true;
		m_oPlayerData = DataCache.getPlayerData();
		updateTotalDiamonds();
	}
	
	private void updateTotalDiamonds () 
	{
		// Shows the player's current total, then rewrites every label so that the texts match the
		// selected language.
		Helpers.SetText(m_oPlayerDiamonds, Helpers.ProcessIntValue(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS)));

		// The pack sizes are fixed at 10, 50, 200 and 400. Any language other than the four listed
		// falls back to English.
		switch (DataCache.m_eLanguageSelected)
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(m_oTextDiamonds1, Helpers.ProcessIntValue(10)+" Diamantes");
			Helpers.SetText(m_oTextDiamonds2, Helpers.ProcessIntValue(50)+" Diamantes");
			Helpers.SetText(m_oTextDiamonds3, Helpers.ProcessIntValue(200)+" Diamantes");
			Helpers.SetText(m_oTextDiamonds4, Helpers.ProcessIntValue(400)+" Diamantes");
			break;
		case SystemLanguage.French:
			Helpers.SetText(m_oTextDiamonds1, Helpers.ProcessIntValue(10)+" diamants");
			Helpers.SetText(m_oTextDiamonds2, Helpers.ProcessIntValue(50)+" diamants");
			Helpers.SetText(m_oTextDiamonds3, Helpers.ProcessIntValue(200)+" diamants");
			Helpers.SetText(m_oTextDiamonds4, Helpers.ProcessIntValue(400)+" diamants");
			break;
		case SystemLanguage.German:
			Helpers.SetText(m_oTextDiamonds1, Helpers.ProcessIntValue(10)+" Diamanten!");
			Helpers.SetText(m_oTextDiamonds2, Helpers.ProcessIntValue(50)+" Diamanten!");
			Helpers.SetText(m_oTextDiamonds3, Helpers.ProcessIntValue(200)+" Diamanten!");
			Helpers.SetText(m_oTextDiamonds4, Helpers.ProcessIntValue(400)+" Diamanten!");
			break;
		case SystemLanguage.Russian:
			Helpers.SetText(m_oTextDiamonds1, Helpers.ProcessIntValue(10)+" бриллиантов");
			Helpers.SetText(m_oTextDiamonds2, Helpers.ProcessIntValue(50)+" бриллиантов");
			Helpers.SetText(m_oTextDiamonds3, Helpers.ProcessIntValue(200)+" бриллиантов");
			Helpers.SetText(m_oTextDiamonds4, Helpers.ProcessIntValue(400)+" бриллиантов");
			break;
		default:
			Helpers.SetText(m_oTextDiamonds1, Helpers.ProcessIntValue(10)+" Diamonds");
			Helpers.SetText(m_oTextDiamonds2, Helpers.ProcessIntValue(50)+" Diamonds");
			Helpers.SetText(m_oTextDiamonds3, Helpers.ProcessIntValue(200)+" Diamonds");
			Helpers.SetText(m_oTextDiamonds4, Helpers.ProcessIntValue(400)+" Diamonds");
			break;
		}
		
		// The bonus labels are cleared first. Only products found in the store list below get a
		// bonus text again.
		Helpers.SetText(m_oTextPrice1, string.Empty);
		Helpers.SetText(m_oTextPrice2, string.Empty);
		Helpers.SetText(m_oTextPrice3, string.Empty);
		Helpers.SetText(m_oTextPrice4, string.Empty);
		
		// Only on iPhone and WP8 is the product list scanned. On every other platform all four
		// bonus labels stay empty.
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.WP8Player)
		{
			List<ProductTemplate> prod = InAppPurchaseManager.instance.products;
			for (int iBuy = 0; iBuy < prod.Count; iBuy++)
			{
				switch (prod[iBuy].id)
				{
				// Pack 1 has no bonus text, so its label stays empty.
				case "hoh_get_diamonds_1":
					break;

				case "hoh_get_diamonds_2":
					switch (DataCache.m_eLanguageSelected)
					{
					case SystemLanguage.Spanish:
						Helpers.SetText(m_oTextPrice2, "10% gratis!");
						break;
					case SystemLanguage.French:
						Helpers.SetText(m_oTextPrice2, "10% gratuit!");
						break;
					case SystemLanguage.German:
						Helpers.SetText(m_oTextPrice2, "10% gratis!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText(m_oTextPrice2, "10% бесплатно!");
						break;
					default:
						Helpers.SetText(m_oTextPrice2, "10% free!");
						break;
					}
					break;

				case "hoh_get_diamonds_3":
					switch (DataCache.m_eLanguageSelected)
					{
					case SystemLanguage.Spanish:
						Helpers.SetText(m_oTextPrice3, "25% gratis!");
						break;
					case SystemLanguage.French:
						Helpers.SetText(m_oTextPrice3, "25% gratuit!");
						break;
					case SystemLanguage.German:
						Helpers.SetText(m_oTextPrice3, "25% gratis!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText(m_oTextPrice3, "25% бесплатно!");
						break;
					default:
						Helpers.SetText(m_oTextPrice3, "25% free!");
						break;
					}
					break;

				case "hoh_get_diamonds_4":
					switch (DataCache.m_eLanguageSelected)
					{
					case SystemLanguage.Spanish:
						Helpers.SetText(m_oTextPrice4, "40% gratis!");
						break;
					case SystemLanguage.French:
						Helpers.SetText(m_oTextPrice4, "40% gratuit!");
						break;
					case SystemLanguage.German:
						Helpers.SetText(m_oTextPrice4, "40% gratis!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText(m_oTextPrice4, "40% бесплатно!");
						break;
					default:
						Helpers.SetText(m_oTextPrice4, "40% free!");
						break;
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Creates the loading overlay under the map's anchor on the map screen, or under the game
	/// controller's anchor on any other screen, and stores it for DestroyLoading.
	/// </summary>
	private void DisplayLoading()
	{
		m_oLoadingPrefab = (GameObject) Instantiate(Resources.Load("Prefabs/Loading"));
		if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
		{
			m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
		}
		else
		{
			m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
		}
		Helpers.FadeInActive(m_oLoadingPrefab);
	}
	
	/// <summary>
	/// Clearing the field after Destroy makes a second call do nothing, so ReceivePurchase and
	/// exitDiamondsPanel can both call it.
	/// </summary>
	private void DestroyLoading()
	{
		if (m_oLoadingPrefab != null)
		{
			Destroy(m_oLoadingPrefab);
			m_oLoadingPrefab = null;
		}
	}

	public void purchaseDiamonds1()
	{
		// NoClose runs before the busy check, so even an ignored tap still sends ModCantClose to
		// the map.
		NoClose();
		if (m_bCanDoSomething == false)
		{
			return;
		}
		
		// Blocks further taps until ReceivePurchase or CancelPurchase sets the flag again. The
		// other three purchase methods follow the same pattern.
		m_bCanDoSomething = false;
		DisplayLoading();
		
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		
		PaymnetManagerExample.buyItem("hoh_get_diamonds_1");
	}
	public void purchaseDiamonds2()
	{
		NoClose();
		if (m_bCanDoSomething == false)
		{
			return;
		}
		
		m_bCanDoSomething = false;
		DisplayLoading();
		
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		
		PaymnetManagerExample.buyItem("hoh_get_diamonds_2");
	}
	public void purchaseDiamonds3()
	{
		NoClose();
		if (m_bCanDoSomething == false)
		{
			return;
		}
		
		m_bCanDoSomething = false;
		DisplayLoading();
		
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		
		PaymnetManagerExample.buyItem("hoh_get_diamonds_3");
	}
	public void purchaseDiamonds4()
	{
		NoClose();
		if (m_bCanDoSomething == false)
		{
			return;
		}
		
		m_bCanDoSomething = false;
		DisplayLoading();
		
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		
		PaymnetManagerExample.buyItem("hoh_get_diamonds_4");
	}
	
	/// <summary>
	/// Completes a purchase. The flag must be set to true before exitDiamondsPanel, because exit
	/// returns early when it is false. Exit then clears the flag again and starts closing the
	/// panel.
	/// </summary>
	public void ReceivePurchase()
	{
		m_bCanDoSomething = true;
		exitDiamondsPanel();
		updateTotalDiamonds();
		if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
		{
			DataCache.getMapSceneController().UpdateLabelDiamondsScale();
		}
		// The overlay is already gone after exitDiamondsPanel, so this call does nothing. It still
		// matters when exit returned early.
		DestroyLoading();
	}
	
	/// <summary>
	/// Unlike ReceivePurchase, this leaves the panel open and only removes the overlay, so the
	/// player can try again.
	/// </summary>
	public void CancelPurchase()
	{
		m_bCanDoSomething = true;
		DestroyLoading();
	}
	
	/// <summary>
	/// Has no busy check. The ad starts only when the ad controller reports that a campaign is
	/// available, and otherwise the click only plays a sound.
	/// </summary>
	public void getFreeDiamond()
	{
		NoClose();
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		
		//no video avaliable
		if (DataCache.GetApplifierController().CampaignAvailable() == false)
		{
			return;
		}
		
		DataCache.GetApplifierController().ViewDiamondAd();
	}
	
	/// <summary>
	/// Each completed ad adds exactly one diamond and one daily-quest diamond find, then refreshes
	/// the map label and the panel total.
	/// </summary>
	public void ApplifierImpactVideoCompleted()
	{
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_DIAMOND);
		DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, 1);
		DailyQuestManager.AddFindDiamond(1);
		
		m_bCanDoSomething = true;
		if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
		{
			DataCache.getMapSceneController().UpdateLabelDiamondsScale();
		}
		updateTotalDiamonds();
	}
	
	/// <summary>
	/// Does nothing unless the map screen is shown.
	/// </summary>
	public void NoClose()
	{
		if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
		{
			DataCache.getMapSceneController().ModCantClose();
		}
	}

	public void GetDiamondsFromFriends()
	{
		// When the flag is already false, nothing happens except exitDiamondsPanel, which also
		// returns at once.
		if (m_bCanDoSomething == true)
		{
			if (FB.IsLoggedIn == false)
			{
				// Clearing the flag here makes the exitDiamondsPanel call at the end return early,
				// so the panel stays open behind the Facebook prompt. When the player is logged
				// in, the flag stays true and the panel closes after SendGift.
				m_bCanDoSomething = false;
				DataCache.SetDiamondsPanel(this);
				
				GameObject oQuestionFacebook = (GameObject) Instantiate(Resources.Load("Prefabs/QuestionFacebook"));
				if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
				{
					oQuestionFacebook.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
				}
				else
				{
					oQuestionFacebook.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
				}
				
				QuestionFacebook oQF = oQuestionFacebook.GetComponent<QuestionFacebook>();
				// Tells the prompt which kind of screen opened it. The panel registered itself in
				// DataCache just above.
				oQF.SetParent(DEFS.ENABLE_FACEBOOK_PARENT.DIAMONDS_PANEL);
			}
			else
			{
				SendGift();
			}
			
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		}
		exitDiamondsPanel();
	}

	public void displayFromMapPanel(MapSceneController _oMapSceneController)
	{
		// Stored only for ClickOnLayer.
		m_oMapScene = _oMapSceneController;
		
		transform.localPosition = new Vector3(0.0f, -10.0f, 0.0f);
		DisplayPanel();
		
		NoClose();

		// On the map the panel sits 10 units lower, and the back-handler state is set after a
		// 0.1-second delay.
		NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.MAP_GET_DIAMONDS, 0.1f);
	}
	
	public void displayFromWinPanel(WinPanel _oWinPanel)
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_oWinPanel = _oWinPanel;
		DisplayPanel();

		// A back press on this screen calls exitDiamondsPanel.
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.WIN_GET_DIAMONDS, exitDiamondsPanel);
	}
	
	public void displayFromEndPanel(EndPanel _oEndPanel)
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_oEndPanel = _oEndPanel;
		DisplayPanel();
		
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.END_GET_DIAMONDS, exitDiamondsPanel);
	}
	
	/// <summary>
	/// The panel is raised by 10 units, as from the map, and back presses are ignored while it is
	/// shown from the refill panel.
	/// </summary>
	public void displayFromRefillPanel(RefillEnergyPanel _oEnergyPanel)
	{
		transform.localPosition = new Vector3(0.0f, -10.0f, 0.0f);
		gameObject.SetActive(true);
		m_oRefillPanel = _oEnergyPanel;
		DisplayPanel();
		
		NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.IGNORE_BACK_PRESS, 0.1f);
	}
	
	public void displayFromPausePanel(PausePanel _oPausePanel)
	{
		transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
		m_oPausePanel = _oPausePanel;
		DisplayPanel();
		
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.PAUSE_GET_DIAMONDS, exitDiamondsPanel);
	}
	
	/// <summary>
	/// Sets the flag again so that a reopened panel accepts input even if an earlier action left
	/// the flag false.
	/// </summary>
	public void DisplayPanel()
	{
		m_bCanDoSomething = true;
		gameObject.SetActive(true);
		if (DataCache.SLOW_DEVICE == false)
		{
			Helpers.FadeInRecursive(gameObject);
		}
	}
	
	/// <summary>
	/// The guard makes repeated calls do nothing until the panel is shown again.
	/// </summary>
	public void exitDiamondsPanel()
	{
		if (m_bCanDoSomething == false)
		{
			return;
		}
		
		m_bCanDoSomething = false;
		DestroyLoading();
		// Slow devices delete the panel at once. Other devices fade it out over 0.3 s and delete
		// it after the same delay.
		if (DataCache.SLOW_DEVICE == true)
		{
			DeleteDiamondsPanel();
		}
		else
		{
			Helpers.FadeOutRecursive(gameObject);
			Helpers.FadeOut(gameObject, 0.3f);
			Invoke("DeleteDiamondsPanel", 0.3f);
		}

		// Maps the back state to the screen that opened the panel. Map and refill states both fall
		// to the default, so opening the panel from the refill panel (IGNORE_BACK_PRESS) ends in
		// MAP_BASE.
		switch (NoodleBackHandler.GetState)
		{
		case NoodleBackHandler.State.PAUSE_GET_DIAMONDS:
			NoodleBackHandler.setState(NoodleBackHandler.State.GAME_PAUSE_DIALOG);
			break;
		case NoodleBackHandler.State.WIN_GET_DIAMONDS:
			NoodleBackHandler.setState(NoodleBackHandler.State.GAME_WIN);
			break;
		case NoodleBackHandler.State.END_GET_DIAMONDS:
			NoodleBackHandler.setState(NoodleBackHandler.State.END_PANEL);
			break;
		default:
			NoodleBackHandler.setState(NoodleBackHandler.State.MAP_BASE);
			break;
		}
	}
	
	public void ClickOnLayer()
	{
		if (m_oMapScene != null)
		{
			m_oMapScene.ModCantClose();
		}
	}




	
	/// <summary>
	/// Only the first non-null caller in this chain is shown again. All four references are then
	/// cleared, so the next display starts clean.
	/// </summary>
	public void DeleteDiamondsPanel()
	{
		if (m_oEndPanel != null)
		{
			m_oEndPanel.DisplayOutside();
		}
		else
		if (m_oRefillPanel != null)
		{
			m_oRefillPanel.gameObject.SetActive(true);
			m_oRefillPanel.displayPanel();
		}
		else
		if (m_oWinPanel != null)
		{
			m_oWinPanel.DisplayPanelFromOutside();
		}
		else
		if (m_oPausePanel != null)
		{
			m_oPausePanel.DisplayPanel();
		}
		
		m_oWinPanel = null;
		m_oEndPanel = null;
		m_oRefillPanel = null;
		m_oPausePanel = null;
		gameObject.SetActive(false);
		
		// Gives control back to the map: its busy flag, buttons and movement are all enabled
		// again.
		if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
		{
			DataCache.getMapSceneController().m_bCanDoSomething = true;
			DataCache.getMapSceneController().EnableButtons();
			DataCache.getMapSceneController().EnableMovement();
		}
	}





	/*
	 * SEND GIFT
	 **/
	private void SendGift()
	{
		// Each request is counted for the achievement before the friend selector opens.
		DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_REQUESTS, 1);
		
		SelectFacebookFriendsToSendGift(8, 1);
	}

	/// <summary>
	/// Starts the Facebook login and polls for its result. The overlay set up here is the one that
	/// IsFacebookLogued later replaces.
	/// </summary>
	public void EnableFacebook()
	{
		SocialManager.LoginFacebook();
		StartCoroutine("IsFacebookLogued");
		
		m_oLoadingPrefab = (GameObject) Instantiate(Resources.Load("Prefabs/Loading"));
		if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
		{
			m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
		}
		else
		{
			m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
		}
		Helpers.FadeInActive(m_oLoadingPrefab);
	}
	
	/// <summary>
	/// Only sets the busy flag again. The panel stays open.
	/// </summary>
	public void SkipFacebook()
	{
		m_bCanDoSomething = true;
	}
	
	/// <summary>
	/// Checks the login state every 0.1 s. Zero means the login is still pending, a negative value
	/// means failure, and a positive value continues to GetSavedPlayer.
	/// </summary>
	IEnumerator IsFacebookLogued()
	{
		while(true)
		{
			if (SocialManager.StateLoginFacebook != 0)
			{
				if (SocialManager.StateLoginFacebook < 0)
				{
					m_bCanDoSomething = true;
					
					Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
					
					// On failure the loading overlay fades out and a failure overlay takes its
					// place in the same field. RemoveLoading then fades that failure overlay out
					// after 1 s.
					m_oLoadingPrefab = (GameObject) Instantiate(Resources.Load("Prefabs/LoadingFail"));
					if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
					{
						m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
					}
					else
					{
						m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
					}
					Helpers.FadeInActive(m_oLoadingPrefab);
					
					Invoke("RemoveLoading", 1.0f);
				}
				else
				{
					GetSavedPlayer();
				}
				
				StopCoroutine("IsFacebookLogued");
				yield break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Fades out whatever overlay the field holds when the method runs.
	/// </summary>
	private void RemoveLoading()
	{
		Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
	}
	
	/// <summary>
	/// Requests the saved player data and checks every frame until SocialManager reports whether
	/// the map must reload.
	/// </summary>
	public void GetSavedPlayer()
	{
		SocialManager.GetSavedPlayer();
		StartCoroutine("CheckToReloadPlayerData");
	}
	
	IEnumerator CheckToReloadPlayerData()
	{
		while(true)
		{
			// A state of 1 saves the player data and the social data, then loads MapScene.
			if (SocialManager.ReloadMapState == 1)
			{
				RemoveLoading();
				
				DataCache.getPlayerData().SaveData();
				DataCache.getPlayerData().SaveSocial(true);
				DataCache.GAME_STARTED = true;
				GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");

				StopCoroutine("CheckToReloadPlayerData");
				yield break;
			}
			else
			if (SocialManager.ReloadMapState == -1)
			{
				RemoveLoading();
				
				DataCache.getPlayerData().SaveData();
				SendGift();
				m_bCanDoSomething = true;
				StopCoroutine("CheckToReloadPlayerData");
				yield break;
			}
			else
			{
				yield return null;
			}
		}
	}




	/*
	 * FACEBOOK FRIENDS 
	 **/
	private void SelectFacebookFriendsToSendGift (int _iType, int _iQuantity)
	{
		// The title and the message are rebuilt on every call. The default case comes first in the
		// code, but the other cases still match their own languages.
		switch (DataCache.m_eLanguageSelected)
		{
		default:
			m_sTitleToSendGift	= "Diamonds For A Friend";
			break;
		case SystemLanguage.Spanish:
			m_sTitleToSendGift	= "Diamantes para un amigo";
			break;
		case SystemLanguage.French:
			m_sTitleToSendGift	= "Des diamants pour un ami";
			break;
		case SystemLanguage.German:
			m_sTitleToSendGift	= "Diamanten für einen Freund";
			break;
		case SystemLanguage.Russian:
			m_sTitleToSendGift	= "Бриллианты для друга";
			break;
		}
		
		switch (DataCache.m_eLanguageSelected)
		{
		default:
			m_sMessageToSendGift	= DataCache.getPlayerData().GetName() + " has requested a diamond!";
			break;
		case SystemLanguage.Spanish:
			m_sMessageToSendGift	= DataCache.getPlayerData().GetName() + " ha pedido un diamante!";
			break;
		case SystemLanguage.French:
			m_sMessageToSendGift	= DataCache.getPlayerData().GetName() + " a demandé un diamant !";
			break;
		case SystemLanguage.German:
			m_sMessageToSendGift	= DataCache.getPlayerData().GetName() + " hat nach einem Diamanten gebeten!";
			break;
		case SystemLanguage.Russian:
			m_sMessageToSendGift	= DataCache.getPlayerData().GetName() + " попросил бриллиант!";
			break;
		}
		
		// If the player is not logged in, no request is sent and the stored type and quantity stay
		// unchanged.
		if (FB.IsLoggedIn)
		{
			m_iTypeSendGift = _iType;
			m_iQuantitySendGift = _iQuantity;
			
			int? max = null;
			// A value such as "5" sets max to 5. A value that does not parse is logged, and max
			// stays null, so no limit is passed.
			if (m_sMaxToSendGift != string.Empty)
			{
				try
				{
					max = int.Parse(m_sMaxToSendGift);
				}
				catch (System.Exception e)
				{
					Debug.Log("SelectFacebookFriendsToSendGift Error: " + e.Message);
				}
			}
			
			string[] excludeIds = (m_sExcludeIdsToSendGift == string.Empty) ? null : m_sExcludeIdsToSendGift.Split(',');
			string filters = m_sFiltersToSendGift;
			// The recipient argument is null, so the friend choice is left to Facebook's request
			// dialog, limited by filters and excludeIds.
			FB.AppRequest(m_sMessageToSendGift, null, filters, excludeIds, max, m_sDataToSendGift, m_sTitleToSendGift, SelectFacebookFriendsToSendGiftCallback);
		}
	}

	private void SelectFacebookFriendsToSendGiftCallback(FBResult _bResult)
	{
		if (System.String.IsNullOrEmpty(_bResult.Error) == false)
		{
			Debug.Log("SelectFacebookFriendsToSendGiftCallback: Error Response: " + _bResult.Error);
		}
		else
		{
			// The player's request record is updated on any result without an error, before the
			// recipient list is checked.
			DataCache.getPlayerData().UpdateRequestDiamonds();
			
			Debug.Log("SelectFacebookFriendsToSendGiftCallback: Success Response.");
			var dict = Facebook.MiniJSON.Json.Deserialize(_bResult.Text) as Dictionary<string, object>;
			object obj = 0;
			// A gift is sent only if the response has a "to" list with at least one friend id.
			if (dict.TryGetValue("to", out obj))
			{
				IList<object> friendIds = (IList<object>) obj;
				if (friendIds.Count > 0)
				{
					SocialManager.SendFacebookFriendGift(friendIds, m_iTypeSendGift, m_iQuantitySendGift);
				}
			}
		}
	}
	
}
