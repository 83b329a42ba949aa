/*
 * Shows the player's key total and four key bundles with localized labels, starts in-app
 * purchases, grants one key after a finished video ad, and sends Facebook requests asking friends
 * for keys. The bool m_bCanDoSomething works as a busy flag. Purchases and the Facebook login
 * prompt clear it, and their result handlers (ReceivePurchase, CancelPurchase, SkipFacebook, the
 * login and reload coroutines) set it back, while ExitKeysPanel does nothing while it is false.
 * Closing fades the panel out and calls deleteKeysPanel 0.3 s later. That call reopens whichever
 * pause or win panel opened it, then either hides this object or destroys it. The back-button
 * state is set when the panel is displayed and restored when it exits.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Facebook.MiniJSON;

public class KeysPanel : MonoBehaviour 
{
	/// <summary>
	/// Set only by displayFromMapPanel. When it is not null, deleteKeysPanel only deactivates the
	/// panel so it can be reused, and NoClose calls ModCantClose on it.
	/// </summary>
	private MapSceneController m_oMap;
	/// <summary>
	/// Pause or win panel that opened this one. deleteKeysPanel shows it again after the fade-out.
	/// </summary>
	private PausePanel m_oPausePanel;
	private WinPanel m_oWinPanel;
	public GameObject m_oTotalKeysObject;
	/// <summary>
	/// Loading overlay currently shown. After a failed Facebook login it is swapped for the
	/// LoadingFail prefab.
	/// </summary>
	private GameObject m_oLoadingPrefab;
	public GameObject m_oTextKey1;
	public GameObject m_oTextKey2;
	public GameObject m_oTextKey3;
	public GameObject m_oTextKey4;
	public GameObject m_oRequest;
	public GameObject m_oTextPrice1;
	public GameObject m_oTextPrice2;
	public GameObject m_oTextPrice3;
	public GameObject m_oTextPrice4;
	/// <summary>
	/// Type and quantity saved before the app request so the callback can pass them to
	/// SendFacebookFriendGift. SendGift always supplies 9 and 1.
	/// </summary>
	private int m_iTypeSendGift;
	private int m_iQuantitySendGift;
	/// <summary>
	/// Busy flag. False means a purchase, login prompt or exit is in progress and new actions are
	/// ignored.
	/// </summary>
	private bool m_bCanDoSomething = true;

	private string m_sTitleToSendGift = "Keys, please!";
	/// <summary>
	/// The initializer runs when the component is constructed. SelectFacebookFriendsToSendGift
	/// rebuilds this message in the selected language before every request.
	/// </summary>
	private string m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " has requested a key!";
	/// <summary>
	/// JSON array of request filters passed unchanged to FB.AppRequest.
	/// </summary>
	private string m_sFiltersToSendGift = "[\"all\",\"app_users\",\"app_non_users\"]";
	private string m_sDataToSendGift = "{}";
	/// <summary>
	/// An empty string means no excluded ids. m_sMaxToSendGift works the same way: empty means no
	/// recipient limit is passed.
	/// </summary>
	private string m_sExcludeIdsToSendGift = string.Empty;
	private string m_sMaxToSendGift = string.Empty;

	/// <summary>
	/// Lets other code rerun Start's setup: registering in DataCache, reparenting, resetting the
	/// busy flag and refreshing the labels.
	/// </summary>
	public void ForceStart () {
		Start ();
	}
	
	void Start () 
	{
		DataCache.SetKeysPanel (this);
		transform.position = new Vector3(0,0,0);
		transform.parent = GameObject.FindGameObjectWithTag("AnchorMiddleCenter").transform;

		m_bCanDoSomething = true;

		updateTotalKeys();   
	}

	////////////////////////////////////////////////////////////////////////////
	// updateTotalKeys
	////////////////////////////////////////////////////////////////////////////
	void updateTotalKeys()
	{
		// Total comes from the player's PLAYER_KEYS attribute, formatted through ProcessIntValue.
		Helpers.SetText(m_oTotalKeysObject, Helpers.ProcessIntValue(DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_KEYS)));

		// Any language without its own case falls to the English default.
		switch(DataCache.m_eLanguageSelected)
		{
			default: 
				Helpers.SetText(m_oTextKey1, Helpers.ProcessIntValue(10) + " Keys");
				Helpers.SetText(m_oTextKey2, Helpers.ProcessIntValue(50) + " Keys");
				Helpers.SetText(m_oTextKey3, Helpers.ProcessIntValue(200) + " Keys");
				Helpers.SetText(m_oTextKey4, Helpers.ProcessIntValue(400) + " Keys");
				break;
			case SystemLanguage.Spanish:
				Helpers.SetText(m_oTextKey1, Helpers.ProcessIntValue(10) + " Llaves");
				Helpers.SetText(m_oTextKey2, Helpers.ProcessIntValue(50) + " Llaves");
				Helpers.SetText(m_oTextKey3, Helpers.ProcessIntValue(200) + " Llaves");
				Helpers.SetText(m_oTextKey4, Helpers.ProcessIntValue(400) + " Llaves");
				break;
			case SystemLanguage.French:
				Helpers.SetText(m_oTextKey1, Helpers.ProcessIntValue(10) + " clefs");
				Helpers.SetText(m_oTextKey2, Helpers.ProcessIntValue(50) + " clefs");
				Helpers.SetText(m_oTextKey3, Helpers.ProcessIntValue(200) + " clefs");
				Helpers.SetText(m_oTextKey4, Helpers.ProcessIntValue(400) + " clefs");
				break;
			case SystemLanguage.German:
				Helpers.SetText(m_oTextKey1, Helpers.ProcessIntValue(10) + " Schlüssel");
				Helpers.SetText(m_oTextKey2, Helpers.ProcessIntValue(50) + " Schlüssel");
				Helpers.SetText(m_oTextKey3, Helpers.ProcessIntValue(200) + " Schlüssel");
				Helpers.SetText(m_oTextKey4, Helpers.ProcessIntValue(400) + " Schlüssel");
				break;
			case SystemLanguage.Russian:
				Helpers.SetText(m_oTextKey1, Helpers.ProcessIntValue(10) + " ключей");
				Helpers.SetText(m_oTextKey2, Helpers.ProcessIntValue(50) + " ключей");
				Helpers.SetText(m_oTextKey3, Helpers.ProcessIntValue(200) + " ключей");
				Helpers.SetText(m_oTextKey4, Helpers.ProcessIntValue(400) + " ключей");
				break;
		}
		// Price labels are cleared first, so they stay empty off iOS and Android, and bundle 1's
		// label is never filled.
		Helpers.SetText(m_oTextPrice1, string.Empty);
		Helpers.SetText(m_oTextPrice2, string.Empty);
		Helpers.SetText(m_oTextPrice3, string.Empty);
		Helpers.SetText(m_oTextPrice4, string.Empty);

		// A discount label is filled only when the store product list actually contains that
		// bundle's id. For example, a list holding only hoh_get_keys_3 fills m_oTextPrice3 alone.
		if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
		{
			List<ProductTemplate> products = InAppPurchaseManager.instance.products;
			for (int i = 0; i < products.Count; i++){
				switch(products[i].id)
				{
					case "hoh_get_keys_1":
						break;
					case "hoh_get_keys_2":
				    	switch(DataCache.m_eLanguageSelected)
						{
							default: 
								Helpers.SetText(m_oTextPrice2,"10% free!");
								break;
							case SystemLanguage.Spanish:
								Helpers.SetText(m_oTextPrice2,"10% gratis!");
								break;
							case SystemLanguage.French:
								Helpers.SetText(m_oTextPrice2,"10% gratuit!");
								break;
							case SystemLanguage.German:
								Helpers.SetText(m_oTextPrice2,"10% gratis!");
								break;
							case SystemLanguage.Russian:
								Helpers.SetText(m_oTextPrice2,"10% бесплатно!");
								break;
						}
						break;
					case "hoh_get_keys_3":
		    			switch(DataCache.m_eLanguageSelected)
						{
							default: 
								Helpers.SetText(m_oTextPrice3,"25% free!");
								break;
							case SystemLanguage.Spanish:
								Helpers.SetText(m_oTextPrice3,"25% gratis!");
								break;
							case SystemLanguage.French:
								Helpers.SetText(m_oTextPrice3,"25% gratuit!");
								break;
							case SystemLanguage.German:
								Helpers.SetText(m_oTextPrice3,"25% gratis!");
								break;
							case SystemLanguage.Russian:
								Helpers.SetText(m_oTextPrice3,"25% бесплатно!");
								break;
						}
						break;
					case "hoh_get_keys_4":
		   				switch(DataCache.m_eLanguageSelected)
						{
							default: 
								Helpers.SetText(m_oTextPrice4,"40% free!");
								break;
							case SystemLanguage.Spanish:
								Helpers.SetText(m_oTextPrice4,"40% gratis!");
								break;
							case SystemLanguage.French:
								Helpers.SetText(m_oTextPrice4,"40% gratuit!");
								break;
							case SystemLanguage.German:
								Helpers.SetText(m_oTextPrice4,"40% gratis!");
								break;
							case SystemLanguage.Russian:
								Helpers.SetText(m_oTextPrice4,"40% бесплатно!");
								break;
						}
						break;
				}
			}
		}
	}

	////////////////////////////////////////////////////////////////////////////
	// Loading
	private void DisplayLoading()
	{
		// The overlay is parented to the map controller's anchor when the map scene is displayed,
		// and to the game controller's anchor otherwise.
		m_oLoadingPrefab = (GameObject) Instantiate(Resources.Load("Prefabs/Loading"));
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
		{
			m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
		}
		else
		{
			m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
		}
		Helpers.FadeInActive(m_oLoadingPrefab);
	}

	private void DestroyLoading()
	{
		// The null check and reset make repeated calls harmless. ExitKeysPanel and ReceivePurchase
		// both call this.
		if(m_oLoadingPrefab != null)
		{
			Destroy(m_oLoadingPrefab);
			m_oLoadingPrefab = null;
		}
	}


	////////////////////////////////////////////////////////////////////////////
	// Buy keys
	////////////////////////////////////////////////////////////////////////////
	public void GetKeys1()
	{
		// NoClose runs before the busy check, so even an ignored tap still marks the map as not
		// closable.
		NoClose();
		if(!m_bCanDoSomething)
		{
			return;
		}
		// Stays false until ReceivePurchase or CancelPurchase resets it. A second tap on any
		// bundle before then returns early without starting another purchase.
		m_bCanDoSomething = false;
		DisplayLoading();
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		PaymnetManagerExample.buyItem("hoh_get_keys_1");
	}
	public void GetKeys2()
	{
		NoClose();
		if(!m_bCanDoSomething)
		{
			return;
		}
		m_bCanDoSomething = false;
		DisplayLoading();
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		PaymnetManagerExample.buyItem("hoh_get_keys_2");
	}
	public void GetKeys3()
	{
		NoClose();
		if(!m_bCanDoSomething)
		{
			return;
		}
		m_bCanDoSomething = false;
		DisplayLoading();
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		PaymnetManagerExample.buyItem("hoh_get_keys_3");
	}
	public void GetKeys4()
	{
		NoClose();
		if(!m_bCanDoSomething)
		{
			return;
		}
		m_bCanDoSomething = false;
		DisplayLoading();
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		PaymnetManagerExample.buyItem("hoh_get_keys_4");
	}
	public void ReceivePurchase()
	{
		// Must be set before ExitKeysPanel, which returns at once while the flag is false.
		m_bCanDoSomething = true;
		ExitKeysPanel();
		updateTotalKeys();
		// The in-game keys label is refreshed only in the game scene. On the map, updateTotalKeys
		// covers the panel's own label.
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE)
		{
			DataCache.getGameController().UpdateLabelKeysValue();
		}
		DestroyLoading();	
	}
	/// <summary>
	/// Unlike ReceivePurchase, this leaves the panel open so the player can choose again.
	/// </summary>
	public void CancelPurchase()
	{
		m_bCanDoSomething = true;	
		DestroyLoading();	
	}

	////////////////////////////////////////////////////////////////////////////
	// Free key from video ad
	////////////////////////////////////////////////////////////////////////////
	public void GetFreeKey()
	{
		NoClose();
		// This path does not take the busy flag. It only resets it to true, so other actions stay
		// available while the ad plays.
		m_bCanDoSomething = true;
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

		// When no ad campaign is available, the tap plays only the click sound.
		if(DataCache.GetApplifierController().CampaignAvailable())
		{
			DataCache.GetApplifierController().ViewKeyAd();
		}
	}
	
	/// <summary>
	/// Ad completion handler. It adds exactly one key, counts it toward the daily quest and
	/// refreshes the labels, while the panel stays open.
	/// </summary>
	public void ApplifierImpactVideoCompleted()
	{
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_KEYS);
		DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_KEYS, 1);
		DailyQuestManager.AddFindKey(1);
		m_bCanDoSomething = true;
		updateTotalKeys();
	}

	////////////////////////////////////////////////////////////////////////////
	// Get Keys from friends
	////////////////////////////////////////////////////////////////////////////
	public void GetKeysFromFriends()
	{
		// When the player is not logged in, the flag is cleared and a Facebook question prompt is
		// shown on the current scene's anchor, tagged with KEYS_PANEL as its parent. The flag
		// stays false until SkipFacebook or a finished login check resets it.
		if(m_bCanDoSomething)
		{
			if(!FB.IsLoggedIn)
			{
				m_bCanDoSomething = false;
				DataCache.SetKeysPanel(this);
				GameObject oQuestion = (GameObject)Instantiate(Resources.Load("Prefabs/QuestionFacebook"));
                if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
                {
                    oQuestion.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
                }
                else
                {
                    oQuestion.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
                }
				oQuestion.GetComponent<QuestionFacebook>().SetParent(DEFS.ENABLE_FACEBOOK_PARENT.KEYS_PANEL);
			}
			else
			{
				SendGift();
			}
		}
		// Always called, but it returns early when the flag is false. So the panel stays open
		// under the login prompt, or while already busy, and closes only after SendGift.
		ExitKeysPanel();
	}

	////////////////////////////////////////////////////////////////////////////
	// closing panel
	////////////////////////////////////////////////////////////////////////////
	public void displayFromMapPanel()
	{
		m_oMap = DataCache.getMapSceneController();
		// The map variant places the panel at y -10 and sets the back state after a 0.1 s delay.
		// The pause and win variants register ExitKeysPanel as the back delegate.
		transform.position = new Vector3(0,-10,0);
		Display();
		NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.MAP_GET_KEYS,0.1f);
	}

	public void displayFromTopPausePanel(PausePanel _oPausePanel)
	{
		m_oPausePanel = _oPausePanel;
		transform.position = new Vector3(0,0,0);
		Display();
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.PAUSE_GET_KEYS,ExitKeysPanel);
	}

	public void displayFromTopWinPanel(WinPanel _oWinPanel)
	{
		m_oWinPanel = _oWinPanel;
		transform.position = new Vector3(0,0,0);
		Display();
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.WIN_GET_KEYS,ExitKeysPanel);
	}

	private void Display()
	{
		// Resetting the flag here lets a reused panel accept input again after a previous exit
		// left it false. The fade-in is skipped on slow devices.
		gameObject.SetActive(true);
		if(!DataCache.SLOW_DEVICE)
		{
			Helpers.FadeInRecursive(gameObject);
		}
		m_bCanDoSomething = true;
	}

	public void NoClose()
	{
		// Only acts on the map scene, where m_oMap is expected from displayFromMapPanel.
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
		{
			m_oMap.ModCantClose();
		}
	}

	public void ExitKeysPanel()
	{
		// Guards against a double exit. The flag stays false until Display, Start or a purchase or
		// login handler resets it.
		if(!m_bCanDoSomething)
		{
			return;
		}
		m_bCanDoSomething = false;
		DestroyLoading();
		if(!DataCache.SLOW_DEVICE)
		{
			Helpers.FadeOutRecursive(gameObject);
		}
		// Deletion waits 0.3 s so the fade-out can play first.
		Invoke("deleteKeysPanel", 0.3f);
		// Back handling returns to the dialog that opened the panel: pause, win, or otherwise the
		// map base.
		switch(NoodleBackHandler.GetState)
		{
			case NoodleBackHandler.State.PAUSE_GET_KEYS:
				NoodleBackHandler.setState(NoodleBackHandler.State.GAME_PAUSE_DIALOG);
				break;
			case NoodleBackHandler.State.WIN_GET_KEYS:
				NoodleBackHandler.setState(NoodleBackHandler.State.GAME_WIN);
				break;
			default:
				NoodleBackHandler.setState(NoodleBackHandler.State.MAP_BASE);
				break;
		}
	}
	public void deleteKeysPanel() 
	{
		// Both panels are checked separately, so each one that is set is redisplayed.
		if(m_oPausePanel != null)
		{
			m_oPausePanel.DisplayPanel();
		}
		if(m_oWinPanel != null)
		{
			m_oWinPanel.DisplayPanelFromOutside();
		}
		if(m_oMap != null)
		{
			gameObject.SetActive(false);
		}
		else
		{
			// References are cleared before Destroy because this object will not be reused.
			m_oPausePanel = null;
			m_oWinPanel = null;
			Destroy (gameObject);
		}
	}

	////////////////////////////////////////////////////////////////////////////
	// Facebook gift requests
	////////////////////////////////////////////////////////////////////////////
	private void SendGift()
	{
		// Each request counts toward the A_KEYS_REQUESTS achievement before the friend selector
		// opens, whether or not anything is sent.
		DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_REQUESTS,1);
		SelectFacebookFriendsToSendGift(9, 1);
	}
	public void EnableFacebook()
	{
		// Login runs asynchronously. The coroutine polls its result while a loading overlay is
		// shown.
		SocialManager.LoginFacebook();
		StartCoroutine("IsFacebookLogued");
		
		m_oLoadingPrefab = (GameObject) Instantiate(Resources.Load("Prefabs/Loading"));
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
		{
			m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
		}
		else
		{
			m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
		}
		Helpers.FadeInActive(m_oLoadingPrefab);
	}
	public void SkipFacebook()
	{
		m_bCanDoSomething = true;
	}
	private IEnumerator IsFacebookLogued()
	{ 
		while(true)
		{
			// StateLoginFacebook is polled every 0.1 s. Zero means keep waiting, a negative value
			// means failure, and a positive value continues to GetSavedPlayer.
			if(SocialManager.StateLoginFacebook != 0)
			{
				if(SocialManager.StateLoginFacebook < 0)
				{
					m_bCanDoSomething = true;
					Helpers.FadeOutDestroy(m_oLoadingPrefab,0.3f);
					// On failure the busy flag is reset and the loading overlay is replaced by
					// LoadingFail, which RemoveLoading fades out after 1 s.
					m_oLoadingPrefab = (GameObject) Instantiate(Resources.Load("Prefabs/LoadingFail"));
					if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
					{
						m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
					}
					else
					{
						m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
					}
					Helpers.FadeInActive(m_oLoadingPrefab);
					Invoke("RemoveLoading",1.0f);
				}
				else
				{
					GetSavedPlayer();
				}
				// Stopping by name and then breaking ends the polling loop after the first
				// non-zero state.
				StopCoroutine("IsFacebookLogued");
				break;
			}
			yield return new WaitForSeconds(0.1f); 
		} 
	}
	private void RemoveLoading()
	{
		Helpers.FadeOutDestroy(m_oLoadingPrefab,0.3f);
	}
	public void GetSavedPlayer()
	{
		SocialManager.GetSavedPlayer();
		StartCoroutine("CheckToReloadPlayerData");
	}
	/// <summary>
	/// Polled every frame. Any ReloadMapState value other than 1 or -1 keeps it waiting.
	/// </summary>
	private IEnumerator CheckToReloadPlayerData()
	{ 
		while(true)
		{
			if(SocialManager.ReloadMapState == 1)
			{
				RemoveLoading();
				// State 1 saves local and social data, marks the game as started and reloads
				// MapScene, so this panel does not continue.
				DataCache.getPlayerData().SaveData();
				DataCache.getPlayerData().SaveSocial(true);
				DataCache.GAME_STARTED = true;
				GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");
				StopCoroutine("CheckToReloadPlayerData");
				break;
			}
			if(SocialManager.ReloadMapState == -1)
			{
				RemoveLoading();
				DataCache.getPlayerData().SaveData();
				// State -1 keeps the current data and carries on with the key request that the
				// login interrupted.
				SendGift();
				m_bCanDoSomething = true;
				StopCoroutine("CheckToReloadPlayerData");
				break;
			}			
			yield return null;
		} 
	}
	private void SelectFacebookFriendsToSendGift(int _iType, int _iQuantity)
	{
		// Title and message are localized again on every call, so a language change takes effect
		// on the next request.
		switch(DataCache.m_eLanguageSelected)
		{
			default: 
				m_sTitleToSendGift = "Keys, please!";
				break;
			case SystemLanguage.Spanish:
				m_sTitleToSendGift = "¡Llaves, por favor!";
				break;
			case SystemLanguage.French:
				m_sTitleToSendGift = "Des clefs, s'il te plaît !";
				break;
			case SystemLanguage.German:
				m_sTitleToSendGift = "Schlüssel, bitte!";
				break;
			case SystemLanguage.Russian:
				m_sTitleToSendGift = "Ключи, пожалуйста!";
				break;
		}
		
		switch(DataCache.m_eLanguageSelected)
		{
			default: 
				m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " has requested a key!";
		break;
			case SystemLanguage.Spanish:
				m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " ha pedido una llave!";
				break;
			case SystemLanguage.French:
				m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " a demandé une clef !";
				break;
			case SystemLanguage.German:
				m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " hat nach einem Schlüssel gebeten!";
				break;
			case SystemLanguage.Russian:
				m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " попросил ключ!";
				break;
		}
		
		// Without a login nothing is sent and the type and quantity stay unchanged.
		if (FB.IsLoggedIn) {
			// Store the amount and type for sending reward.
			m_iTypeSendGift = _iType;
			m_iQuantitySendGift = _iQuantity;

			//title (50 chars max), message (255 chars max), to (userIds)
			int? maxRecipients = null;
			// A non-numeric value is logged and maxRecipients stays null, so no limit is passed.
			// For example, "5" becomes 5 and "x" becomes null.
			if (m_sMaxToSendGift != string.Empty)
			{
				try
				{
					maxRecipients = Int32.Parse(m_sMaxToSendGift);
				}
				catch (Exception e)
				{
					Debug.Log("SelectFacebookFriendsToSendGift Error: " + e.Message);
				}
			}

			// The comma-separated string becomes an id array. An empty string gives null, meaning
			// nobody is excluded.
			string[] excludeIds = (m_sExcludeIdsToSendGift == string.Empty) ? null : m_sExcludeIdsToSendGift.Split(new char[]{','});
			
			string filters = m_sFiltersToSendGift;
			FB.AppRequest(
				m_sMessageToSendGift,
				filters: filters,
				excludeIds: excludeIds,
				maxRecipients: maxRecipients,
				data: m_sDataToSendGift,
				title: m_sTitleToSendGift, 
				callback:SelectFacebookFriendsToSendGiftCallback
			);
		}
	}
	void SelectFacebookFriendsToSendGiftCallback (FBResult _bResult) {
		// An error response is only logged. The request counter and gift sending happen only on
		// success.
		if (!string.IsNullOrEmpty(_bResult.Error)) {
			Debug.Log("SelectFacebookFriendsToSendGiftCallback: Error Response: " + _bResult.Error);
		} else {
			DataCache.getPlayerData().UpdateRequestKeys();
			
			Debug.Log("SelectFacebookFriendsToSendGiftCallback: Success Response.");
			var dict = Json.Deserialize(_bResult.Text) as Dictionary<string, object>;
			object to;
			// The response JSON's "to" entry lists the chosen recipients. The gift is sent only
			// when at least one recipient was picked.
			if (dict.TryGetValue("to", out to)) {
				var toList = (IList<object>)to;
				
				if (toList.Count > 0) {
					SocialManager.SendFacebookFriendGift(toList, m_iTypeSendGift, m_iQuantitySendGift);
				}
			}
		}
	}
}
