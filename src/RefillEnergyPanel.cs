/*
 * Runs the refill-energy panel. It shows a countdown to the next recovered heart and offers four
 * ways to get energy: buy a full refill with diamonds, watch an ad for one heart, buy the
 * extra-energy product, or ask friends for a life through a Facebook app request. The panel can be
 * opened from the map, the end panel, the pause panel or the win panel. Each display method stores
 * its caller so that deleteRefillPanel can show that caller again when the panel closes. All
 * actions share the flag m_bCanDoSomething: exitRefillPanel does nothing while it is false, so any
 * path that must close the panel sets it true first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using Facebook.MiniJSON;

public class RefillEnergyPanel : MonoBehaviour
{
	/// <summary>
	/// Set by the top end and pause display methods; deleteRefillPanel shows whichever of them is
	/// set again.
	/// </summary>
	private EndPanel 	m_oEndPanel;
	private PausePanel 	m_oPausePanel;

	/// <summary>
	/// Non-null only when the panel was opened through displayFromMap. This decides whether closing
	/// deactivates the panel for reuse or destroys it.
	/// </summary>
	private MapSceneController m_oMapScene;
	
	public 	GameObject 	m_oClockText;
	
	private PlayerData 	m_oPlayerData;
	private WinPanel 	m_oWinPanel;
	
	/// <summary>
	/// Gate for closing and for friend requests: exitRefillPanel and RequestFriendHelp return at
	/// once while it is false. It stays false while the diamonds shop or the Facebook prompt stands
	/// in for this panel.
	/// </summary>
	private bool 		m_bCanDoSomething;
	
	/// <summary>
	/// Start clears this after starting the countdown, so DisplayPanel only starts the countdown
	/// itself on later showings.
	/// </summary>
	public bool 		m_bIsFirstTime = true;
	
	private GameObject 	m_oLoadingPrefab;
	
	/// <summary>
	/// App-request texts. The title and message are rewritten in the selected language before each
	/// request.
	/// </summary>
	private string 	m_sTitleToSendGift 		= "Friends for life.";
	private string 	m_sMessageToSendGift 	= DataCache.getPlayerData().GetName() + " has requested a life.";
	/// <summary>
	/// Filters are a JSON array string. Exclude ids are comma separated, max must parse as an
	/// integer, and an empty string means none.
	/// </summary>
	private string 	m_sFiltersToSendGift 	= "[\"all\",\"app_users\",\"app_non_users\"]";
	private string 	m_sDataToSendGift 		= "{}";
	private string 	m_sExcludeIdsToSendGift = string.Empty;
	private string 	m_sMaxToSendGift 		= string.Empty;
	
	public GameObject m_oRequest;
	public GameObject m_oLifePanel;
	
	/// <summary>
	/// Gift type and quantity are kept from the request until its callback forwards them with the
	/// recipient list.
	/// </summary>
	private int m_iTypeSendGift;
	private int m_iQuantitySendGift;
	
	public GameObject m_oIAPExtraLife;
	public GameObject m_oIAPText;

	void Start ()
    {
		// Registers this panel in DataCache so other screens can reach it.
		DataCache.SetRefillEnergyPanel(this);
		
		m_oPlayerData = DataCache.getPlayerData();
		
		transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		// Zeroes the world position, then reparents the panel under the scene's middle-centre
		// anchor.
		transform.parent = GameObject.FindGameObjectWithTag("AnchorMiddleCenter").transform;
		
		m_bCanDoSomething = true;
		
		StartCoroutine("displayTimeLeftToRecoverEnergy");
		
		m_bIsFirstTime = false;
		
		// The extra-energy offer is hidden once that purchase is recorded. Otherwise its label is
		// set in the selected language, with English as the default.
		if(DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.EXTRA_ENERGY_PURCHASE) > 0)
		{
			m_oIAPExtraLife.SetActive(false);
		}
		else
		{
			switch(DataCache.m_eLanguageSelected)
			{
				case SystemLanguage.Spanish:{Helpers.SetText(m_oIAPText, "Expande tus vidas a 20!");}break;
				case SystemLanguage.French:{Helpers.SetText(m_oIAPText, "Augmente ta réserve d'énergie jusqu'à 20!");}break;
				case SystemLanguage.German:{Helpers.SetText(m_oIAPText, "Erweitere deine Energiegrenze zu 20!");}break;
				case SystemLanguage.Russian:{Helpers.SetText(m_oIAPText, "Повысь лимит энергии до 20!");}break;
				default:{Helpers.SetText(m_oIAPText, "Expand your lives limit to 20!");}break;
			}
		}
	}

	public void refillEnergy()
    {
		// Nothing is charged when energy is already at or above the total.
		if(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY)>=m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY))
		{
			return;
		}
		else
		{
			// Cleared up front so the panel cannot be closed while the diamonds shop is shown. On
			// the affordable path it is restored before exitRefillPanel, which would otherwise
			// return without closing.
			m_bCanDoSomething = false;
			
            // A full refill costs 5 diamonds. With 7 diamonds the player keeps 2 and the panel
            // closes; with 4 the shop opens instead.
            int iEnergyPrice = 5;
			int iAuxDiamonds = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS);
			if(iAuxDiamonds>=iEnergyPrice)
			{
				m_bCanDoSomething = true;
				
				m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, -iEnergyPrice);
				
				m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_USED, iEnergyPrice);
				
				TimeController.refillEnergy();
				exitRefillPanel();
				
				if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
				{
					DataCache.getMapSceneController().UpdateLabelEnergyScale();
					DataCache.getMapSceneController().UpdateLabelDiamondsScale();
				}
				
				// Energy is now full, so the clock is set to zero straight away.
				forceTimeToZero();
			}
			else
			{
				// The shop opens just before this panel's 0.3 second fade ends. hideRefillPanel
				// only deactivates the panel, so callers are not restored and the panel can be
				// shown again through displayPanel.
				Invoke("openDiamondsDelay", 0.29f);
				hideRefillPanel();
			}
		}
	}

	void GetFreeEnergy()
	{
		ClickOnLayer();
		
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		
		// The ad is offered only on the map and only when a campaign is available; elsewhere the
		// click only plays a sound.
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE && DataCache.GetApplifierController().CampaignAvailable())
			DataCache.GetApplifierController().ViewEnergyAd();
	}

	public void ApplifierImpactVideoCompleted()
	{
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_LIFE);
		
		// Grants one heart for the completed video and re-enables closing.
		TimeController.RecoverEnergy(1, true);
		m_bCanDoSomething = true;
		
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
		{
			DataCache.getMapSceneController().UpdateLabelEnergyScale();
		}
	}

    public void displayFromMap()
    {
  		// Keeping the map controller makes later closes deactivate this object instead of
  		// destroying it.
  		m_oMapScene = DataCache.getMapSceneController();
        gameObject.SetActive(true);
  		
  		m_bCanDoSomething = true;
  		
  		DisplayPanel();
        
        ClickOnLayer();
        
        m_oLifePanel.SetActive(false);
  		
        NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.MAP_GET_LIVES, 0.1f);
    }

    public void displayFromTopEndPanel() {
        // The caller is found by tag; deleteRefillPanel shows it again when this panel closes.
        m_oEndPanel = GameObject.FindGameObjectWithTag("EndPanel").GetComponent<EndPanel>();

        DisplayPanel();
    }

    public void displayFromTopPausePanel() {
        m_oPausePanel = GameObject.FindGameObjectWithTag("PausePanel").GetComponent<PausePanel>();

        DisplayPanel();
    }

	public void DisplayFromWinPanel(WinPanel _oWinPanel)
	{
		this.m_oWinPanel = _oWinPanel;
		
        DisplayPanel();
	}
	
	public void GetPurchase()
	{
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		InAppPurchaseManager.instance.buyProduct("hoh_extra_energy");
	}


    public void ClickOnLayer() {
        // Acts only when the panel was opened from the map.
        if (m_oMapScene != null) {
            m_oMapScene.ModCantClose();
        }
    }

    public void DisplayPanel() {
        gameObject.SetActive(true);
  		
  		// On slow devices the fade is skipped and the panel simply appears.
  		if(!DataCache.SLOW_DEVICE) Helpers.FadeInRecursive(this.gameObject);

  		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE) DataCache.getMapSceneController().DisableButtons();
  		   
        // Restarts the countdown, which stops itself once energy is full. Before Start has run,
        // Start starts the countdown instead.
        if(m_bIsFirstTime == false) StartCoroutine("displayTimeLeftToRecoverEnergy");
		
        m_oLifePanel.GetComponent<EnergyDisplay>().UpdateValue();
    }

    public void exitRefillPanel() {
        // Guards against closing twice or closing while another step holds the panel.
        if(!m_bCanDoSomething)return;
  	
  		m_bCanDoSomething = false;
  		if(!DataCache.SLOW_DEVICE) Helpers.FadeOutRecursive(this.gameObject);
  		
  		// Teardown waits 0.3 seconds, the length of the fade-out.
  		Invoke("deleteRefillPanel", 0.3f);
  
  		NoodleBackHandler.setState(NoodleBackHandler.State.MAP_BASE);
    }
    
    public void deleteRefillPanel() {
        // Every stored caller is shown again, and the map buttons are re-enabled when the map is
        // displayed.
        if(m_oEndPanel != null)
  		{
  			m_oEndPanel.DisplayOutside();
  		}

        if(m_oPausePanel != null)
  		{
  			m_oPausePanel.DisplayPanel();
  		}
  		
  		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE) DataCache.getMapSceneController().EnableButtons();
  		
  		if(m_oWinPanel != null)
  		{
  			m_oWinPanel.DisplayPanelFromOutside();
  		}
  		
  		// A panel opened from the map is hidden for reuse and hands movement and input back to the
  		// map. Any other instance is destroyed.
  		if(m_oMapScene == null)
  		{
  			Destroy(gameObject);
  		}
  		else
  		{
  			this.gameObject.SetActive(false);
				m_oMapScene.m_bCanDoSomething = true;
  				m_oMapScene.EnableMovement();
  		}
    }

    void hideRefillPanel() {
  		if(!DataCache.SLOW_DEVICE) Helpers.FadeOutRecursive(this.gameObject);
  		Invoke("Deactive", 0.3f);
  	}

    void Deactive() {
        this.gameObject.SetActive(false);
    }

    void openDiamondsDelay() {

        if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE) {
            // On the map the existing diamonds panel is reused; in other scenes a new one is
            // loaded from Resources. Both receive this panel as the one to return to.
            DataCache.getMapSceneController().GetDiamondsPanel().displayFromRefillPanel(this);
        }
        else {
            Debug.Log("openDiamondsDelay");
  			GameObject auxPanel = Instantiate(Resources.Load ("Prefabs/DiamondsPanel") as GameObject) as GameObject;
  			auxPanel.GetComponent<DiamondsPanel>().displayFromRefillPanel(this);
        }
    }

    /// <summary>
    /// Shows the panel again after a hide, re-enables actions and clears the clock.
    /// </summary>
    public void displayPanel() {
        DisplayPanel();
        m_bCanDoSomething = true;
        forceTimeToZero();
    }

    /// <summary>
    /// Ticks once a second. Each tick reads the seconds to the next heart, grants a heart when that
    /// wait has run out, and writes the wait as 00:MM:SS. Hours are always written as 00, so 3700
    /// seconds shows as 00:61:40. The loop stops when energy reaches the total.
    /// </summary>
    IEnumerator displayTimeLeftToRecoverEnergy() {
        int iSeconds;
        while(true) {

            iSeconds = TimeController.GetSecondsUntilNextHeartRecovered();
            
            // A heart that is due is granted here and the label refreshed; the clock then shows
            // zero for this tick.
            if(iSeconds<=0)
            {
            	iSeconds = 0;
            	forceTimeToZero();
            	TimeController.RecoverEnergy(1, true);
            	m_oLifePanel.GetComponent<EnergyDisplay>().UpdateValue();
            }

            //calculo minutos y segundos
            int iMinutes = 0;
            // Splits the wait into minutes and seconds: 125 becomes 2 minutes and 5 seconds, shown
            // as 00:02:05.
            while (iSeconds > 59)
            {
            	iMinutes++;
            	iSeconds -= 60;
            }
			
			// Each part below 10 gets a leading zero.
			if(iSeconds > 9)
			{
				if(iMinutes > 9)
				{
					Helpers.SetText(m_oClockText, "00:"+iMinutes+":"+iSeconds);
				}
				else
				{
					Helpers.SetText(m_oClockText, "00:0"+iMinutes+":"+iSeconds);
				}
			}
			else
			{
				if(iMinutes > 9)
				{
					Helpers.SetText(m_oClockText, "00:"+iMinutes+":0"+iSeconds);
				}
				else
				{
					Helpers.SetText(m_oClockText, "00:0"+iMinutes+":0"+iSeconds);
				}
			}
			
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY)>=m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY))
            {
            	Helpers.SetText(m_oClockText, "00:00:00");
            	
                StopCoroutine("displayTimeLeftToRecoverEnergy");
                yield break;
            }
            
            yield return new WaitForSeconds(1.0f);
        }
    }
    
    public void forceTimeToZero() {
				Helpers.SetText(m_oClockText, "00:00:00");
	}

    /*FACEBOOK FUNCTIONS*/

    void RequestFriendHelp() {
  		
  		// Input is blocked while a close or purchase step is in progress. The panel is closed after
  		// a request; while the login prompt is up the cleared flag keeps it open.
  		if(m_bCanDoSomething == false)
  		{
  			return;
  		}
  		else
  		{
  			// Without a login, the Facebook prompt is loaded, parented to the map or game anchor,
  			// and tagged with this panel as its parent.
  			if(FB.IsLoggedIn == false) {
  				
		  		m_bCanDoSomething = false;
		  		DataCache.SetRefillEnergyPanel(this);
		  		
  				GameObject auxPanel = Instantiate(Resources.Load ("Prefabs/QuestionFacebook") as GameObject) as GameObject;
  				
  				if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
  				{
	  				auxPanel.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
  				}
  				else
  				{
  					auxPanel.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
  				}
  				
  				auxPanel.GetComponent<QuestionFacebook>().SetParent(DEFS.ENABLE_FACEBOOK_PARENT.REFILL_ENERGY_PANEL);
			}
		   	else {
		   		// When logged in, the request goes out at once and the call below closes the
		   		// panel.
		   		SendGift();
			}
	   	}
        exitRefillPanel();
    }
    
    void SendGift()
    {
    	 // Counts one energy request, then asks with gift type 10 and quantity 1.
    	 DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_REQUESTS, 1);
    	
        SelectFacebookFriendsToSendGift(10, 1);
   	}
   	
	public void EnableFacebook()
   	{
   		// Starts the login, polls for its result, and shows a loading overlay on the current
   		// scene's anchor.
   		SocialManager.LoginFacebook();
   		
   		StartCoroutine("IsFacebookLogued");
   		
   		m_oLoadingPrefab = Instantiate(Resources.Load ("Prefabs/Loading") as GameObject) as GameObject;
   		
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
   		// Re-enables the panel's actions without logging in.
   		m_bCanDoSomething = true;
   	}
   	
   	IEnumerator IsFacebookLogued()
   	{
   		while(true)
   		{
   			// Polls every 0.1 seconds. State 0 means pending. A negative state means a failed
   			// login: the loading overlay is swapped for a failure notice that is removed after one
   			// second. Any positive state moves on to loading the saved player.
   			if(SocialManager.StateLoginFacebook != 0)
   			{
   				if(SocialManager.StateLoginFacebook < 0)
   				{
   					m_bCanDoSomething = true;
			   		Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
			   		m_oLoadingPrefab = Instantiate(Resources.Load ("Prefabs/LoadingFail") as GameObject) as GameObject;
			   		
					if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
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
	/// Fades out and destroys whichever overlay is current.
	/// </summary>
	private void RemoveLoading()
	{
		Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
	}
   	
   	public void GetSavedPlayer()
   	{
   		// Requests the saved player, then polls each frame for the reload result.
   		SocialManager.GetSavedPlayer();
   		StartCoroutine("CheckToReloadPlayerData");
   	}
   	
   	IEnumerator CheckToReloadPlayerData()
   	{
   		while(true)
   		{
   			// State 1 saves local and social data and reloads the map scene, so no gift is sent
   			// from here. State -1 saves, sends the gift and re-enables actions. Any other value
   			// keeps waiting.
   			if(SocialManager.ReloadMapState == 1)
	   		{
	   			RemoveLoading();
	   			DataCache.getPlayerData().SaveData();
	   			DataCache.getPlayerData().SaveSocial(true);
 	
	   			DataCache.GAME_STARTED = true;
                GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");
	   			StopCoroutine("CheckToReloadPlayerData");
	   			yield break;
	   		}
	   		else if(SocialManager.ReloadMapState == -1)
	   		{
	   			RemoveLoading();
	   			DataCache.getPlayerData().SaveData();
	   			SendGift();
	   			m_bCanDoSomething = true;
	   			StopCoroutine("CheckToReloadPlayerData");
	   			yield break;
	   		}
   			yield return null;
   		}
   	}
   	
   	private void SelectFacebookFriendsToSendGift(int _iType, int _iQuantity)
	{
		
    	// Title and message follow the selected language, with English as the default.
    	switch(DataCache.m_eLanguageSelected)
		{
			default:
			{
				m_sTitleToSendGift = "Friends for life.";
			}break;
			
			case SystemLanguage.Spanish:
			{
				m_sTitleToSendGift = "Amigos para siempre";
			}break;
			
			case SystemLanguage.French:
			{
				m_sTitleToSendGift = "Un ami pour une vie !";
			}break;
			
			case SystemLanguage.German:
			{
				m_sTitleToSendGift = "Freunde fürs Leben";
			}break;
			
			case SystemLanguage.Russian:
			{
				m_sTitleToSendGift = "Друзья на всю жизнь";
			}break;
		}
		
		switch(DataCache.m_eLanguageSelected)
		{
			default:
			{
				m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " has requested a life.";
			}break;
			
			case SystemLanguage.Spanish:
			{
				m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " ha pedido una vida.";
			}break;
			
			case SystemLanguage.French:
			{
				m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " a demandé une vie.";
			}break;
			
			case SystemLanguage.German:
			{
				m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " hat um ein Leben gebeten.";
			}break;
			
			case SystemLanguage.Russian:
			{
				m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " попросил жизнь!";
			}break;
		}

        // Nothing is sent without a login.
        if (FB.IsLoggedIn) {
            m_iTypeSendGift = _iType;
            m_iQuantitySendGift = _iQuantity;

            // A max that fails to parse is logged and left null.
            int? maxRecipients = null;
            if (m_sMaxToSendGift != string.Empty)
            {
                try
                {
                    maxRecipients = System.Int32.Parse(m_sMaxToSendGift);
                }
                catch (Exception e)
                {
                    Debug.Log("SelectFacebookFriendsToSendGift Error: " + e.Message);
                }
            }

            // An empty exclude list is passed as null; otherwise the ids are split on commas.
            string[] toPeople = m_sExcludeIdsToSendGift == string.Empty ? null : m_sExcludeIdsToSendGift.Split(',');
			string filters = m_sFiltersToSendGift;

			FB.AppRequest(
                m_sMessageToSendGift,
                null,
				filters,
                toPeople,
                maxRecipients,
                m_sDataToSendGift,
                m_sTitleToSendGift,
                SelectFacebookFriendsToSendGiftCallback);
        }
    }

    void SelectFacebookFriendsToSendGiftCallback(FBResult _bResult)
    {
		// Errors are only logged. On success the request count is updated, and the recipients
		// listed under "to" in the JSON reply are handed to SocialManager with the stored type and
		// quantity. An empty list sends nothing.
		if (!string.IsNullOrEmpty(_bResult.Error)) {
			// Handle error
			Debug.Log("SelectFacebookFriendsToSendGiftCallback: Error Response: " + _bResult.Error);
		}
		else {
			DataCache.getPlayerData().UpdateRequestEnergy();
			
            Debug.Log("SelectFacebookFriendsToSendGiftCallback: Success Response.");
			// Parse response
			var responseObject = Json.Deserialize(_bResult.Text) as Dictionary<string, object>;
			object obj;
			if (responseObject.TryGetValue("to",out obj))
            {
                IList<object> items = (IList<object>)obj;
				if (items.Count > 0)
				{
					SocialManager.SendFacebookFriendGift (items, m_iTypeSendGift, m_iQuantitySendGift);
				}
			}
		}
    }
}
