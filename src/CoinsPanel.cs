/*
 * Runs the coin shop panel: it shows the player's coin total and four coin packs with localized
 * labels, starts a store purchase for a pack, grants coins after a rewarded video, and sends
 * Facebook coin requests to friends. The flag m_bCanDoSomething gates input: buying, opening the
 * Facebook login question and exiting clear it, while Display, the purchase callbacks, the video
 * callback, SkipFacebook and the login failure paths set it again. One of three display methods
 * opens the panel and records its caller (map, pause panel or armory). ExitCoinsPanel fades the
 * panel out, and 0.3 s later deleteCoinsPanel hands control back to that caller and hides the
 * object.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

using Facebook;
using Facebook.MiniJSON;

public class CoinsPanel : MonoBehaviour {
	/// <summary>
	/// Each opener reference is set only by its own display method. deleteCoinsPanel acts on
	/// whichever ones are non-null and then clears all of them.
	/// </summary>
	MapSceneController m_oMap;
	PausePanel m_oPausePanel;
	
	ArmoryPanel m_oArmoryPanel;
	PlayerData m_oPlayerData;
	/// <summary>
	/// ExitCoinsPanel returns at once while this is false, so the panel cannot be closed while a
	/// purchase or a Facebook login is pending.
	/// </summary>
	bool m_bCanDoSomething = true;

	public GameObject m_oTotalCoinsObject;
	GameObject m_oLoadingPrefab;
	
	public GameObject m_oTextCoins1;
	public GameObject m_oTextCoins2;
	public GameObject m_oTextCoins3;
	public GameObject m_oTextCoins4;
	public GameObject m_oRequest;
	
	public GameObject m_oTextPrice1;
	public GameObject m_oTextPrice2;
	public GameObject m_oTextPrice3;
	public GameObject m_oTextPrice4;

	/// <summary>
	/// Title and message are overwritten per language in SelectFacebookFriendsToSendGift before
	/// each request. Filters and data are passed to FB.AppRequest as JSON strings. An empty exclude
	/// list means no exclusions, and an empty max means no recipient limit.
	/// </summary>
	private string m_sTitleToSendGift = "Anything helps.";
	private string m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " has requested some coins.";
	private string m_sFiltersToSendGift = "[\"all\",\"app_users\",\"app_non_users\"]";
	private string m_sDataToSendGift = "{}";
	private string m_sExcludeIdsToSendGift = string.Empty;
	/// <summary>
	/// Type and quantity are stored when the request is sent so the request callback can pass them
	/// on to SocialManager.SendFacebookFriendGift.
	/// </summary>
	private int m_iTypeSendGift = 0;
	private int m_iQuantitySendGift = 0;
	private string m_sMaxToSendGift = string.Empty;
	
	/// <summary>
	/// Registers the panel in DataCache and reparents it under the object tagged
	/// AnchorMiddleCenter. The player data must be read before updateTotalCoins, which uses it.
	/// </summary>
	void Start() {
		DataCache.SetCoinsPanel(this);
		
		transform.parent = GameObject.FindGameObjectWithTag("AnchorMiddleCenter").transform;
		
		m_bCanDoSomething = true;
		
		m_oPlayerData = DataCache.getPlayerData();

		updateTotalCoins();
	}

	/// <summary>
	/// Runs the Start setup on demand; each call registers the panel again and rereads the player
	/// data.
	/// </summary>
	public void ForceStart() {
		Start ();
	}
	
	/// <summary>
	/// Writes the coin total, then the four pack sizes (1000, 5000, 20000 and 40000) with a coin
	/// word in the selected language, falling back to English.
	/// </summary>
	private void updateTotalCoins() {		
		Helpers.SetText(m_oTotalCoinsObject, Helpers.ProcessIntValue(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_COINS)));

		switch (DataCache.m_eLanguageSelected) {
		case SystemLanguage.Spanish:
			Helpers.SetText(m_oTextCoins1, Helpers.ProcessIntValue(1000) + " Monedas");
			Helpers.SetText(m_oTextCoins2, Helpers.ProcessIntValue(5000) + " Monedas");
			Helpers.SetText(m_oTextCoins3, Helpers.ProcessIntValue(20000) + " Monedas");
			Helpers.SetText(m_oTextCoins4, Helpers.ProcessIntValue(40000) + " Monedas");
			break;
		case SystemLanguage.French:
			Helpers.SetText(m_oTextCoins1, Helpers.ProcessIntValue(1000) + " pièces");
			Helpers.SetText(m_oTextCoins2, Helpers.ProcessIntValue(5000) + " pièces");
			Helpers.SetText(m_oTextCoins3, Helpers.ProcessIntValue(20000) + " pièces");
			Helpers.SetText(m_oTextCoins4, Helpers.ProcessIntValue(40000) + " pièces");
			break;
		case SystemLanguage.German:
			Helpers.SetText(m_oTextCoins1, Helpers.ProcessIntValue(1000) + " Münzen");
			Helpers.SetText(m_oTextCoins2, Helpers.ProcessIntValue(5000) + " Münzen");
			Helpers.SetText(m_oTextCoins3, Helpers.ProcessIntValue(20000) + " Münzen");
			Helpers.SetText(m_oTextCoins4, Helpers.ProcessIntValue(40000) + " Münzen");
			break;
		case SystemLanguage.Russian:
			Helpers.SetText(m_oTextCoins1, Helpers.ProcessIntValue(1000) + " монет");
			Helpers.SetText(m_oTextCoins2, Helpers.ProcessIntValue(5000) + " монет");
			Helpers.SetText(m_oTextCoins3, Helpers.ProcessIntValue(20000) + " монет");
			Helpers.SetText(m_oTextCoins4, Helpers.ProcessIntValue(40000) + " монет");
			break;
		default:
			Helpers.SetText(m_oTextCoins1, Helpers.ProcessIntValue(1000) + " Coins");
			Helpers.SetText(m_oTextCoins2, Helpers.ProcessIntValue(5000) + " Coins");
			Helpers.SetText(m_oTextCoins3, Helpers.ProcessIntValue(20000) + " Coins");
			Helpers.SetText(m_oTextCoins4, Helpers.ProcessIntValue(40000) + " Coins");
			break;
		}

		// Price labels are cleared first, so they stay empty on other platforms and for any pack
		// whose product is missing from the store list.
		Helpers.SetText(m_oTextPrice1, string.Empty);
		Helpers.SetText(m_oTextPrice2, string.Empty);
		Helpers.SetText(m_oTextPrice3, string.Empty);
		Helpers.SetText(m_oTextPrice4, string.Empty);

		// Bonus labels are filled only on Android and iPhone, and only for packs 2 to 4 found
		// among the store's products.
		if((Application.platform == RuntimePlatform.Android)||(Application.platform == RuntimePlatform.IPhonePlayer)) {
			List<ProductTemplate> products = InAppPurchaseManager.instance.products;
			for(int i = 0; i < products.Count; i ++) {
				switch(products[i].id) {
				// Pack 1 has no bonus text, so its label stays empty.
				case "hoh_get_coins_1":
					break;
				case "hoh_get_coins_2":
					switch (DataCache.m_eLanguageSelected) {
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
				case "hoh_get_coins_3":
					switch (DataCache.m_eLanguageSelected) {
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
				case "hoh_get_coins_4":
					switch (DataCache.m_eLanguageSelected) {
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
	/// Parents the loading prefab under the map's anchor when the map screen is displayed,
	/// otherwise under the game controller's anchor. The instance is kept so that DestroyLoading
	/// can remove it.
	/// </summary>
	private void DisplayLoading() {
		m_oLoadingPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Loading"));
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE) {
			m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
		} else {
			m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
		}
		Helpers.FadeInActive(m_oLoadingPrefab);
	}

	/// <summary>
	/// Clearing the reference means later calls do nothing until a new loading prefab is created.
	/// </summary>
	private void DestroyLoading() {
		if(m_oLoadingPrefab != null) {
			GameObject.Destroy(m_oLoadingPrefab);
			m_oLoadingPrefab = null;
		}
	}
	
	/// <summary>
	/// NoClose runs before the gate, so a click that is ignored still marks the map panel as not
	/// closable. The flag stays false until ReceivePurchase or CancelPurchase, which blocks the
	/// other buttons and ExitCoinsPanel in the meantime.
	/// </summary>
	public void GetCoins1() {
		NoClose();

		if(!m_bCanDoSomething) return;
		m_bCanDoSomething = false;
		DisplayLoading();

		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		PaymnetManagerExample.buyItem("hoh_get_coins_1");
	}
	
	/// <summary>
	/// Same flow as GetCoins1, for the second pack.
	/// </summary>
	public void GetCoins2() {
		NoClose();

		if(!m_bCanDoSomething) return;
		m_bCanDoSomething = false;
		DisplayLoading();

		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		PaymnetManagerExample.buyItem("hoh_get_coins_2");
	}
	
	/// <summary>
	/// Same flow as GetCoins1, for the third pack.
	/// </summary>
	public void GetCoins3() {
		NoClose();

		if(!m_bCanDoSomething) return;
		m_bCanDoSomething = false;
		DisplayLoading();

		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		PaymnetManagerExample.buyItem("hoh_get_coins_3");
	}
	
	/// <summary>
	/// Same flow as GetCoins1, for the fourth pack.
	/// </summary>
	public void GetCoins4() {
		NoClose();

		if(!m_bCanDoSomething) return;
		m_bCanDoSomething = false;
		DisplayLoading();

		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		PaymnetManagerExample.buyItem("hoh_get_coins_4");
	}

	/// <summary>
	/// The flag must be reset before ExitCoinsPanel, because that method returns immediately while
	/// the flag is false. The labels are then refreshed, including the game scene's money label
	/// when that scene is shown. ExitCoinsPanel has already removed the loading prefab, so the last
	/// call does nothing.
	/// </summary>
	public void ReceivePurchase() {
		m_bCanDoSomething = true;
		ExitCoinsPanel();
		updateTotalCoins();
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE) {
			DataCache.getGameController().UpdateLabelMoneyValue();
		}
		DestroyLoading();
	}

	/// <summary>
	/// Restores input and removes the loading prefab but leaves the panel open, so the player can
	/// try again.
	/// </summary>
	public void CancelPurchase() {
		m_bCanDoSomething = true;
		DestroyLoading();
	}

	/// <summary>
	/// Neither checks nor changes the flag. When no ad campaign is available, the click only plays
	/// a sound.
	/// </summary>
	public void GetFreeCoins() {
		NoClose();

		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(DataCache.GetApplifierController().CampaignAvailable()) {
			DataCache.GetApplifierController().ViewCoinsAd();
		}
	}
	
	/// <summary>
	/// Credits 100 coins, counts them toward the daily quest, and then refreshes the displayed
	/// total.
	/// </summary>
	public void ApplifierImpactVideoCompleted() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_COINS);
		DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_COINS, 100);
		DailyQuestManager.AddFindCoins(100);

		m_bCanDoSomething = true;
		updateTotalCoins();
	}
	
	/// <summary>
	/// Does nothing while the flag is false. When not logged in, it shows the Facebook question
	/// parented like the loading prefab and names this panel as its parent. When logged in, it
	/// sends the request directly.
	/// </summary>
	public void GetCoinsFromFriends() {
		if(m_bCanDoSomething) {
			if(!FB.IsLoggedIn) {		
				m_bCanDoSomething = false;
				DataCache.SetCoinsPanel(this);
				GameObject oPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/QuestionFacebook"));
				
				if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE) {
					oPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
				} else {
					oPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
				}
				
				oPrefab.GetComponent<QuestionFacebook>().SetParent(DEFS.ENABLE_FACEBOOK_PARENT.COINS_PANEL);
			} else {
				SendGift();
			}
		}
		// The panel closes after a request; while the Facebook question is up the flag keeps it
		// open, so that its login coroutines can run.
		ExitCoinsPanel();
	}
	
	// METODOS PARA INICIAR EL PANEL
	public void displayFromMapPanel() {	
		// Storing m_oMap makes deleteCoinsPanel re-enable the map's buttons and movement when the
		// panel closes. The back-button state is switched after 0.1 s.
		m_oMap = DataCache.getMapSceneController();
		transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		
		Display();
		NoodleBackHandler.setStateAfterDelay (NoodleBackHandler.State.MAP_GET_COINS, 0.1f);
	}
	
	/// <summary>
	/// The pause panel is found by tag and kept so that deleteCoinsPanel can show it again. The
	/// back button is routed to ExitCoinsPanel.
	/// </summary>
	public void displayFromTopPausePanel() {
		m_oPausePanel = GameObject.FindGameObjectWithTag("PausePanel").GetComponent<PausePanel>();

		transform.position = new Vector3(0.0f, 0.0f, 0.0f);
		
		Display();
		NoodleBackHandler.setBackButtonDelegateForState(ExitCoinsPanel, NoodleBackHandler.State.PAUSE_GET_COINS);
		NoodleBackHandler.setStateAfterDelay (NoodleBackHandler.State.PAUSE_GET_COINS, 0.1f);
	}
	
	/// <summary>
	/// The panel is centred in the game scene and placed 20 units lower elsewhere.
	/// </summary>
	public void DisplayFromArmory(ArmoryPanel _oArmory) {	
		m_oArmoryPanel = _oArmory;
		
		Display();
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE)
			Helpers.SetLocalPosition(gameObject, 0.0f, 0.0f, 0.0f);
		else 
			Helpers.SetLocalPosition(gameObject, 0.0f, -20.0f, 0.0f);
		NoodleBackHandler.setStateWithDelegate (NoodleBackHandler.State.ARMORY_GET_COINS, ExitCoinsPanel);
	}
	
	/// <summary>
	/// Shared by all three openers. It fades the panel in unless the device is flagged slow,
	/// re-enables input, and disables the map buttons behind the panel on the map screen.
	/// </summary>
	private void Display() {
		gameObject.SetActive(true);
		if(!DataCache.SLOW_DEVICE)
			Helpers.FadeInRecursive(gameObject);
		m_bCanDoSomething = true;
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
			DataCache.getMapSceneController().DisableButtons();
	}
	
	/// <summary>
	/// Has an effect only on the map screen; elsewhere it does nothing.
	/// </summary>
	public void NoClose() {
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE) {
			DataCache.getMapSceneController().ModCantClose();
		}
	}
	
	/// <summary>
	/// The flag guard makes this run once per opening: the first call clears the flag and later
	/// calls return.
	/// </summary>
	public void ExitCoinsPanel() {
		if(!m_bCanDoSomething) return;
		m_bCanDoSomething = false;

		DestroyLoading();

		if(!DataCache.SLOW_DEVICE)
			Helpers.FadeOutRecursive(gameObject);
		// Gives the fade-out 0.3 s before deleteCoinsPanel restores the caller and hides the
		// panel.
		Invoke("deleteCoinsPanel", 0.3f);
		
		// Returns back-button handling to the screen that opened the panel. A pause opening goes
		// back to the pause dialog. An armory opening goes to the win armory in a battle scene and
		// to the map armory otherwise. Any other state falls back to the map base.
		switch (NoodleBackHandler.GetState) {
			case NoodleBackHandler.State.PAUSE_GET_COINS:
					NoodleBackHandler.setState (NoodleBackHandler.State.GAME_PAUSE_DIALOG);
					break;
			case NoodleBackHandler.State.ARMORY_GET_COINS:
					if (NoodleBackHandler.CurrentSceneType == NoodleBackHandler.SceneId.BATTLE_SCENE) {
						NoodleBackHandler.setState (NoodleBackHandler.State.WIN_ARMORY);
					} else {
						NoodleBackHandler.setState (NoodleBackHandler.State.MAP_ARMORY);
					}
					break;
			default:
					NoodleBackHandler.setState (NoodleBackHandler.State.MAP_BASE);
					break;
		}
	}
	
	/// <summary>
	/// Restores each opener that was recorded. For the armory on the map screen, the map is first
	/// marked as not closable again. Clearing the references ensures the next opening does not call
	/// back to an old caller.
	/// </summary>
	public void deleteCoinsPanel() {
		if(m_oPausePanel != null) {
			m_oPausePanel.DisplayPanel();
		}
		
		if(m_oMap != null) {
			DataCache.getMapSceneController().EnableButtons();
			DataCache.getMapSceneController().EnableMovement();
		}
		
		if(m_oArmoryPanel != null) {
			if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
				DataCache.getMapSceneController().ModCantClose();
			m_oArmoryPanel.DisplayFromCoinPanel();
		}
		
		m_oPausePanel = null;
		m_oArmoryPanel = null;
		m_oMap = null;
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Counts one coin request toward the achievements and then opens the friend selector with type
	/// 7 and quantity 100.
	/// </summary>
	private void SendGift() {
		DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_REQUESTS, 1);
		SelectFacebookFriendsToSendGift(7, 100);
	}
	
	/// <summary>
	/// Starts the login and polls for its result by coroutine name, so that StopCoroutine with the
	/// same string can end it. The loading prefab is placed the same way as in DisplayLoading.
	/// </summary>
	public void EnableFacebook() {
		SocialManager.LoginFacebook();
		StartCoroutine("IsFacebookLogued");
		m_oLoadingPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Loading"));
		if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE) {
			m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
		} else {
			m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
		}
		Helpers.FadeInActive(m_oLoadingPrefab);
	}
	
	/// <summary>
	/// Only restores input; the panel itself was already handled by GetCoinsFromFriends.
	/// </summary>
	public void SkipFacebook() {
		m_bCanDoSomething = true;
	}
	
	/// <summary>
	/// Polls every 0.1 s and keeps waiting while the login state is 0. A negative state restores
	/// input and swaps the spinner for the failure prefab, which RemoveLoading fades out after 1 s.
	/// A positive state goes on to GetSavedPlayer.
	/// </summary>
	IEnumerator IsFacebookLogued() {
		while (true) {
			if(SocialManager.StateLoginFacebook != 0){
				if(SocialManager.StateLoginFacebook < 0){	// ERROR AL INICIAR SESIÓN
					m_bCanDoSomething = true;
					Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
					m_oLoadingPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/LoadingFail"));
					if(DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE) {
						m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
					} else {
						m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
					}
					Helpers.FadeInActive(m_oLoadingPrefab);
					Invoke("RemoveLoading", 1.0f);
				} else {
					GetSavedPlayer();
				}
				StopCoroutine("IsFacebookLogued");
				yield break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
	
	/// <summary>
	/// Fades the current loading prefab out and destroys it after 0.3 s.
	/// </summary>
	private void RemoveLoading() {
		Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
	}
	
	/// <summary>
	/// Requests the saved player and then polls each frame for the reload result.
	/// </summary>
	public void GetSavedPlayer() {
		SocialManager.GetSavedPlayer();
		StartCoroutine("CheckToReloadPlayerData");
	}
	
	/// <summary>
	/// On state 1, it saves the player data and social data, marks the game as started and reloads
	/// the map scene. On state -1, it saves the data, sends the coin request and restores input.
	/// Any other value keeps it waiting.
	/// </summary>
	private IEnumerator CheckToReloadPlayerData() {
		while (true) {
			if(SocialManager.ReloadMapState == 1) {
				RemoveLoading();
				DataCache.getPlayerData().SaveData();
				DataCache.getPlayerData().SaveSocial(true);
				DataCache.GAME_STARTED = true;
				GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");
				StopCoroutine("CheckToReloadPlayerData");
				yield break;
			}
			if(SocialManager.ReloadMapState == -1) {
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

	/// <summary>
	/// Title and message follow the selected language, and any other language gets English. When
	/// not logged in, only these strings change and no request is sent.
	/// </summary>
	private void SelectFacebookFriendsToSendGift(int _iType, int _iQuantity) {
		switch (DataCache.m_eLanguageSelected) {
		default:
			m_sTitleToSendGift = "Anything helps.";
			break;
		case SystemLanguage.Spanish:
			m_sTitleToSendGift = "Algo es bienvenido";
			break;
		case SystemLanguage.French:
			m_sTitleToSendGift = "N'importe quelle somme fera l'affaire.";
			break;
		case SystemLanguage.German:
			m_sTitleToSendGift = "Jedes bisschen hilft.";
			break;
		case SystemLanguage.Russian:
			m_sTitleToSendGift = "Поможет что угодно.";
			break;
		}

		switch (DataCache.m_eLanguageSelected) {
		default:
			m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " has requested some coins.";
			break;
		case SystemLanguage.Spanish:
			m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " ha pedido unas monedas";
			break;
		case SystemLanguage.French:
			m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " a demandé des pièces.";
			break;
		case SystemLanguage.German:
			m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " hat um Münzen gebeten.";
			break;
		case SystemLanguage.Russian:
			m_sMessageToSendGift = DataCache.getPlayerData().GetName() + " попросил монеты!";
			break;
		}

		if (FB.IsLoggedIn) {
			m_iTypeSendGift = _iType;
			m_iQuantitySendGift = _iQuantity;
			int? maxRecipients = null;
			// If the max value fails to parse, the error is logged and the recipient count stays
			// unlimited (null).
			if (m_sMaxToSendGift != string.Empty) {
				try {
					maxRecipients = Int32.Parse(m_sMaxToSendGift);
				} catch(Exception e) {
					Debug.Log("SelectFacebookFriendsToSendGift Error: " + e.Message);
				}
			}
			// Exclusions are read as a comma-separated list; for example "a,b" becomes two ids.
			string[] excludeIds = (m_sExcludeIdsToSendGift == string.Empty) ? null : m_sExcludeIdsToSendGift.Split(',');
			string filters = m_sFiltersToSendGift;

			FB.AppRequest(m_sMessageToSendGift, null, filters, excludeIds, maxRecipients, m_sDataToSendGift, m_sTitleToSendGift, SelectFacebookFriendsToSendGiftCallback);
		}
	}
	
	/// <summary>
	/// On an error, the result is only logged. On success, the request time is updated and the list
	/// under "to" in the JSON reply is passed on with the stored type and quantity. A reply with a
	/// missing or empty list sends no gifts.
	/// </summary>
	void SelectFacebookFriendsToSendGiftCallback(FBResult _bResult) {
		if (!String.IsNullOrEmpty(_bResult.Error)) {
			Debug.Log("SelectFacebookFriendsToSendGiftCallback: Error Response: " + _bResult.Error);
		} else {
			DataCache.getPlayerData().UpdateRequestCoins();
			Debug.Log("SelectFacebookFriendsToSendGiftCallback: Success Response.");
			var dict = Json.Deserialize(_bResult.Text) as Dictionary<string, object>;
			object who;

			if (dict.TryGetValue ("to", out who)) {
				var friends = (IList<object>) who;
				if( friends.Count > 0 ) {
					SocialManager.SendFacebookFriendGift(friends, m_iTypeSendGift, m_iQuantitySendGift);
				}
			}
		}
	}
}
