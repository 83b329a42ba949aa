/*
 * Shows and edits the player's settings: the Facebook link, music, sound effects, tutorials and
 * language. It also shows the credits, restores purchases and runs a confirm step before wiping
 * saved data. The field m_bCanDoSomething gates nearly every handler. It is cleared while slow
 * work runs (Facebook login, a data wipe, the closing fade) and set again when that work ends.
 * Facebook login is followed by two polling coroutines. The first waits on SocialManager's login
 * state, then the second waits on its reload state. Together they either reload MapScene or hand
 * control back to the map. Picking a language sets m_bResetScene, so closing the panel reloads
 * MapScene instead of fading it out.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// A MonoBehaviour whose public GameObject fields are serialized, so the scene supplies each
/// reference. Most handlers also call ClickOnPanel, which forwards to the map controller's
/// ModCantClose.
/// </summary>
public class OptionsPanel : MonoBehaviour
{
	/// <summary>
	/// On/off sprite pairs for each setting. The choice in effect is drawn at full alpha and its
	/// partner is dimmed to 0.3 alpha; only the sprite color changes, never the active state.
	/// </summary>
	public GameObject m_oFBOn;
	public GameObject m_oFBOff;
	public GameObject m_oSoundOn;
	public GameObject m_oSoundOff;
	public GameObject m_oFXOn;
	public GameObject m_oFXOff;
	/// <summary>
	/// The main options content. ResetData hides it while the reset confirmation is on screen.
	/// </summary>
	public GameObject m_oOptionsPanel;
	/// <summary>
	/// Backdrop behind the reset confirmation. Start makes it fully transparent, and ResetData
	/// tweens its alpha up to 0.6.
	/// </summary>
	public GameObject m_oBlackLayer;
	public GameObject m_oResetPanel;
	public GameObject m_oConfirmButton;
	public GameObject m_oCancelButton;
	public GameObject m_oTutorialText;
	public GameObject m_oCreditsPanel;
	
	/// <summary>
	/// Input guard checked by the handlers. It is false while a Facebook login or saved-player
	/// fetch is pending, after AcceptDelete, and between exitOptionsPanel and DeactiveClose.
	/// </summary>
	bool m_bCanDoSomething;

	/// <summary>
	/// Whichever overlay is on screen now: Prefabs/Loading, or Prefabs/LoadingFail after a failed
	/// login. RemoveLoading fades out whatever this refers to at that moment.
	/// </summary>
	GameObject m_oLoadingPrefab;
	
	/// <summary>
	/// Language flags. Exactly one of them uses its "On" sprite, matching
	/// DataCache.m_eLanguageSelected.
	/// </summary>
	public GameObject m_oEnglishFlag;
	public GameObject m_oSpanishFlag;
	public GameObject m_oFrenchFlag;
	public GameObject m_oGermanFlag;
	public GameObject m_oRussianFlag;
	
	/// <summary>
	/// Labels rewritten by RefreshTexts whenever the language changes.
	/// </summary>
	public GameObject m_oTutorialsText;
	public GameObject m_oCreditsText;
	public GameObject m_oPurchasesText;
	public GameObject m_oEraseText;
	public GameObject m_oLanguagesText;
	
	/// <summary>
	/// Set by every language setter. When true, exitOptionsPanel reloads MapScene instead of fading
	/// the panel out.
	/// </summary>
	public bool m_bResetScene;
	
	/// <summary>
	/// Picks label strings from DataCache.m_eLanguageSelected. Any language other than Spanish,
	/// French, German or Russian, English included, falls through to the English default. Call it
	/// after changing m_eLanguageSelected.
	/// </summary>
	private void RefreshTexts()
	{
		switch(DataCache.m_eLanguageSelected)
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(m_oTutorialsText, "Activar tutoriales");
			Helpers.SetText(m_oCreditsText, "Creditos");
			Helpers.SetText(m_oPurchasesText, "Recuperar compras");
			Helpers.SetText(m_oEraseText, "Borrar datos");
			Helpers.SetText(m_oLanguagesText, "Lenguajes");
			break;
		case SystemLanguage.French:
			Helpers.SetText(m_oTutorialsText, "Activer tutoriels");
			Helpers.SetText(m_oCreditsText, "Crédits");
			Helpers.SetText(m_oPurchasesText, "Récupère tes achats");
			Helpers.SetText(m_oEraseText, "Effacer les données");
			Helpers.SetText(m_oLanguagesText, "Langues");
			break;
		case SystemLanguage.German:
			Helpers.SetText(m_oTutorialsText, "Aktivieren Tutorials");
			Helpers.SetText(m_oCreditsText, "Credits");
			Helpers.SetText(m_oPurchasesText, "Hol dir deine Einkäufe");
			Helpers.SetText(m_oEraseText, "Daten löschen");
			Helpers.SetText(m_oLanguagesText, "Sprachen");
			break;
		case SystemLanguage.Russian:
			Helpers.SetText(m_oTutorialsText, "Включить учебники");
			Helpers.SetText(m_oCreditsText, "Кредиты");
			Helpers.SetText(m_oPurchasesText, "Восстанови покупки");
			Helpers.SetText(m_oEraseText, "Стереть данные");
			Helpers.SetText(m_oLanguagesText, "Языки");
			break;
		default:
			Helpers.SetText(m_oTutorialsText, "Enable tutorials");
			Helpers.SetText(m_oCreditsText, "Credits");
			Helpers.SetText(m_oPurchasesText, "Recover purchases");
			Helpers.SetText(m_oEraseText, "Erase data");
			Helpers.SetText(m_oLanguagesText, "Languages");
			break;
		}
	}
	
	void Start()
	{
		// Reparents the panel under the object tagged AnchorMiddleCenter, then offsets it 27 units
		// down from that anchor.
		gameObject.transform.parent = GameObject.FindGameObjectWithTag("AnchorMiddleCenter").transform;
		gameObject.transform.localPosition = new Vector3(0.0f, -27.0f, 0.0f);
		
		// Scales the backdrop up and clears its alpha, so it stays invisible until ResetData fades
		// it in.
		m_oBlackLayer.transform.localScale = new Vector3(300.0f, 300.0f, 1.0f);
		m_oBlackLayer.GetComponent<tk2dSprite>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		
		// An attribute value above 0 counts as "on". The choice not in effect is dimmed; for
		// example, linked (1) dims the Off sprite.
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) > 0)
			m_oFBOff.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
		else
			m_oFBOn.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.SOUND_ENABLED) > 0)
			m_oSoundOff.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
		else
			m_oSoundOn.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);

		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.FX_ENABLED) > 0)
			m_oFXOff.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
		else
			m_oFXOn.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
		
		// Green while any tutorial flag is still 0. Otherwise it uses DEFS.TEXT_COLOR, converted
		// from 0–255 to 0–1 by dividing by 255 (e.g. 255 becomes 1.0).
		if (IsTutoEnabled())
			m_oTutorialText.GetComponent<tk2dTextMesh>().color = new Color(0.24f, 0.69f, 0.24f, 1.0f);
		else
			m_oTutorialText.GetComponent<tk2dTextMesh>().color = new Color(DEFS.TEXT_COLOR.r / 255.0f, DEFS.TEXT_COLOR.g / 255.0f, DEFS.TEXT_COLOR.b / 255.0f, 1.0f);
		
		// Unlocks input. Because displayFromMap calls Start again, reopening the panel also
		// unlocks it.
		m_bCanDoSomething = true;
		
		// Mirrors RefreshTexts: any language not listed lights the English flag.
		switch(DataCache.m_eLanguageSelected)
		{
		case SystemLanguage.Spanish:
			m_oEnglishFlag.GetComponent<tk2dSprite>().SetSprite("EnglishOff");
			m_oSpanishFlag.GetComponent<tk2dSprite>().SetSprite("SpainOn");
			m_oFrenchFlag.GetComponent<tk2dSprite>().SetSprite("FranceOff");
			m_oGermanFlag.GetComponent<tk2dSprite>().SetSprite("GermanOff");
			m_oRussianFlag.GetComponent<tk2dSprite>().SetSprite("RussiaOff");
			break;
		case SystemLanguage.French:
			m_oEnglishFlag.GetComponent<tk2dSprite>().SetSprite("EnglishOff");
			m_oSpanishFlag.GetComponent<tk2dSprite>().SetSprite("SpainOff");
			m_oFrenchFlag.GetComponent<tk2dSprite>().SetSprite("FranceOn");
			m_oGermanFlag.GetComponent<tk2dSprite>().SetSprite("GermanOff");
			m_oRussianFlag.GetComponent<tk2dSprite>().SetSprite("RussiaOff");
			break;
		case SystemLanguage.German:
			m_oEnglishFlag.GetComponent<tk2dSprite>().SetSprite("EnglishOff");
			m_oSpanishFlag.GetComponent<tk2dSprite>().SetSprite("SpainOff");
			m_oFrenchFlag.GetComponent<tk2dSprite>().SetSprite("FranceOff");
			m_oGermanFlag.GetComponent<tk2dSprite>().SetSprite("GermanOn");
			m_oRussianFlag.GetComponent<tk2dSprite>().SetSprite("RussiaOff");
			break;
		case SystemLanguage.Russian:
			m_oEnglishFlag.GetComponent<tk2dSprite>().SetSprite("EnglishOff");
			m_oSpanishFlag.GetComponent<tk2dSprite>().SetSprite("SpainOff");
			m_oFrenchFlag.GetComponent<tk2dSprite>().SetSprite("FranceOff");
			m_oGermanFlag.GetComponent<tk2dSprite>().SetSprite("GermanOff");
			m_oRussianFlag.GetComponent<tk2dSprite>().SetSprite("RussiaOn");
			break;
		default:
			m_oEnglishFlag.GetComponent<tk2dSprite>().SetSprite("EnglishOn");
			m_oSpanishFlag.GetComponent<tk2dSprite>().SetSprite("SpainOff");
			m_oFrenchFlag.GetComponent<tk2dSprite>().SetSprite("FranceOff");
			m_oGermanFlag.GetComponent<tk2dSprite>().SetSprite("GermanOff");
			m_oRussianFlag.GetComponent<tk2dSprite>().SetSprite("RussiaOff");
			break;
		}
		
		RefreshTexts();
		
		// Moves the back-button handler to the options state after a 0.1 s delay.
		NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.MAP_OPTIONS, 0.1f);
	}
	
	/// <summary>
	/// If the player is linked, this unlinks at once: it clears the attribute, saves, logs out of
	/// Facebook if it was initialized, and shows the map's Facebook button again. If not linked, it
	/// starts a login only when Facebook reports no login. In that case it locks input, shows a
	/// loading overlay and polls with IsFacebookLogued. If the player is not linked but already
	/// logged in, only the click handling runs.
	/// </summary>
	public void ToggleFacebook()
	{
		if (m_bCanDoSomething)
		{
			if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) > 0)
			{
				m_oFBOff.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				m_oFBOn.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
				
				SocialManager.UnLinkParseWithFacebook();
				
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK, 0);
				
				DataCache.getPlayerData().SaveData();
				
				if (SocialManager.IsFacebookInitialized)
					FB.Logout();
				 
				DataCache.getMapSceneController().m_oFacebookButton.SetActive(true);
			}
			else
			{
				if (!FB.IsLoggedIn)
				{
					m_bCanDoSomething = false;
					
					SocialManager.LoginFacebook();
					
					// Started by name so that the coroutine can stop itself with
					// StopCoroutine("IsFacebookLogued").
					StartCoroutine("IsFacebookLogued");

					// The overlay's parent depends on the screen in view: the map controller's
					// anchor on the map scene, the game controller's anchor otherwise.
					m_oLoadingPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Loading"));
					
					if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
						m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
					else
						m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
					
					Helpers.FadeInActive(m_oLoadingPrefab);
					
					SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
				}
			}
			
			ClickOnPanel();
			
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		}
	}
	
	/// <summary>
	/// Polls SocialManager.StateLoginFacebook every 0.1 s. A value of 0 means pending, below 0
	/// means failure and above 0 means success. On failure it unlocks input, swaps the loading
	/// overlay for LoadingFail and removes that after 1 s. On success it switches the sprites,
	/// hides the map's Facebook button and hands off to GetSavedPlayer; input stays locked until
	/// CheckToReloadPlayerData settles.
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
					
					// The old overlay is faded out before the field is reassigned; after that,
					// RemoveLoading can only reach the fail overlay.
					Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
					
					m_oLoadingPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/LoadingFail"));
					
					if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
						m_oLoadingPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
					else
						m_oLoadingPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
					
					Helpers.FadeInActive(m_oLoadingPrefab);

					Invoke("RemoveLoading", 1.0f);
				}
				else
				{
					m_oFBOn.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					m_oFBOff.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
					
					DataCache.getMapSceneController().m_oFacebookButton.SetActive(false);
					
					GetSavedPlayer();
				}
	
				
				// The yield break is what ends this run of the coroutine.
				StopCoroutine("IsFacebookLogued");
				yield break;
			}
			else
				yield return new WaitForSeconds(0.1f);
		}
	}
	
	void RemoveLoading()
	{
		Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
	}
	
	/// <summary>
	/// Asks SocialManager for the saved player, then polls for the result.
	/// </summary>
	public void GetSavedPlayer()
	{
		SocialManager.GetSavedPlayer();

		StartCoroutine("CheckToReloadPlayerData");
	}
	
	/// <summary>
	/// Checks SocialManager.ReloadMapState every frame; values other than 1 and -1 keep it waiting.
	/// A value of 1 clears the overlay and freezes map input. It then saves both local and social
	/// data, marks the game as started and reloads MapScene, so m_bCanDoSomething is left false. A
	/// value of -1 clears the overlay, gives map input back, saves and unlocks this panel.
	/// </summary>
	IEnumerator CheckToReloadPlayerData()
	{
		while(true)
		{
			if (SocialManager.ReloadMapState == 1)
			{
				RemoveLoading();
				DataCache.getMapSceneController().DisableButtons();
				DataCache.getMapSceneController().DisableMovement();
				DataCache.getPlayerData().SaveData();
				DataCache.getPlayerData().SaveSocial(true);
				DataCache.GAME_STARTED = true;
				GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");
				StopCoroutine("CheckToReloadPlayerData");
				yield break;
			}
			else if (SocialManager.ReloadMapState == -1)
			{
				RemoveLoading();
				DataCache.getMapSceneController().EnableButtons();
				DataCache.getMapSceneController().EnableMovement();
				DataCache.getPlayerData().SaveData();
				m_bCanDoSomething = true;
				StopCoroutine("CheckToReloadPlayerData");
				yield break;
			}
			else
				yield return null;
		}
	}
	
	/// <summary>
	/// Flips SOUND_ENABLED between 1 and 0 and pauses or resumes the song to match. The sprite
	/// alphas change at the same moment, so they stay in step with the attribute.
	/// </summary>
	public void ToggleSound()
	{
		if (m_bCanDoSomething)
		{
			if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.SOUND_ENABLED) > 0)
			{
				m_oSoundOn.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
				m_oSoundOff.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.SOUND_ENABLED, 0);
				
				SoundManager.SilenceSong();
			}
			else
			{
				m_oSoundOff.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
				m_oSoundOn.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.SOUND_ENABLED, 1);
				
				SoundManager.ContinueSong();
			}
			
			ClickOnPanel();
			
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		}
	}
	
	/// <summary>
	/// Flips FX_ENABLED between 1 and 0 and updates the FX sprite pair; music is left alone.
	/// </summary>
	public void ToggleFX()
	{
		if (m_bCanDoSomething)
		{
			if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.FX_ENABLED) > 0)
			{
				m_oFXOff.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				m_oFXOn.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
				
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.FX_ENABLED, 0);
			}
			else
			{
				m_oFXOn.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
				m_oFXOff.GetComponent<tk2dSprite>().color = new Color(1.0f, 1.0f, 1.0f, 0.3f);
				
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.FX_ENABLED, 1);
			}
			
			ClickOnPanel();
			
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		}
	}
	
	/// <summary>
	/// Writes one value to all 16 tutorial flags, where 0 means the tutorial is still pending. If
	/// any flag is 0 they all become 1 (off); only when none is 0 do they all become 0 (on). For
	/// example, if only TUT_FETCH is 0, IsTutoEnabled is true, so all 16 are set to 1 and the label
	/// drops back to the plain text color.
	/// </summary>
	public void EnableTutorials()
	{
		if (m_bCanDoSomething)
		{
			if (IsTutoEnabled())
			{
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_FIRST_BATTLE, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_MORE_JEWELS, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_POWERUPS_HUD, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_SCORE, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_MOVEMENTS, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_TIME, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_FETCH, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_FETCH_MOVEMENTS, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_FETCH_TIME, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_TOTEM, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_MOVE, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_SCORE, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_TIME, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_MAP_HUD, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_MAP_MONSTERS, 1);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_STAGE_PANEL, 1);
			}
			else
			{
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_FIRST_BATTLE, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_MORE_JEWELS, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_POWERUPS_HUD, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_SCORE, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_MOVEMENTS, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_TIME, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_FETCH, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_FETCH_MOVEMENTS, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_FETCH_TIME, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_TOTEM, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_MOVE, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_SCORE, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_TIME, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_MAP_HUD, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_MAP_MONSTERS, 0);
				DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.TUT_STAGE_PANEL, 0);
			}
			
			// Checks the flags again after writing them, so the label color always follows the
			// stored values.
			if (IsTutoEnabled())
				m_oTutorialText.GetComponent<tk2dTextMesh>().color = new Color(0.24f, 0.69f, 0.24f, 1.0f);
			else
				m_oTutorialText.GetComponent<tk2dTextMesh>().color = new Color(DEFS.TEXT_COLOR.r / 255.0f, DEFS.TEXT_COLOR.g / 255.0f, DEFS.TEXT_COLOR.b / 255.0f, 1.0f);
			
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		}
		
		// Runs even when input is locked, unlike the work above it.
		ClickOnPanel();
	}
	
	/// <summary>
	/// Opens the credits if input is unlocked, or if the credits panel is inactive even while input
	/// is locked. It registers RemoveCredits as the back-button action. The first time only, it
	/// submits the credits achievement at 100 and records HOH_CREDIT as 1, so the next opening
	/// skips the submission.
	/// </summary>
	public void DisplayCredits()
	{
		if (m_bCanDoSomething || !m_oCreditsPanel.activeSelf)	
		{	
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
			
			m_oCreditsPanel.SetActive(true);
			
			if (!DataCache.SLOW_DEVICE)
				Helpers.FadeInRecursive(m_oCreditsPanel);
			
			NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.MAP_CREDITS,
			                                       RemoveCredits);
			
			if (DataCache.getPlayerData().GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.HOH_CREDIT) == 0)
			{
				GameCenterManagerGoogle.submitAchievement(100.0f , "ACHIEVEMENT_ID_CREDITS");
				DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.HOH_CREDIT, 1);
			}
		}
		
		ClickOnPanel();
	}
	
	/// <summary>
	/// Keeps the panel active so the fade-out can play, then deactivates it 0.3 s later, matching
	/// the fade. The back-button state returns to the options screen.
	/// </summary>
	public void RemoveCredits()
	{	
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		
		m_oCreditsPanel.SetActive(true);
		
		if (!DataCache.SLOW_DEVICE)
			Helpers.FadeOutRecursive(m_oCreditsPanel);
		
		Invoke("DeactiveCredits", 0.3f);
		
		ClickOnPanel();
		
		NoodleBackHandler.setState(NoodleBackHandler.State.MAP_OPTIONS);
	}
	
	void DeactiveCredits()
	{	
		m_oCreditsPanel.SetActive(false);
	}
	
	/// <summary>
	/// Does anything only on iOS or Android players. It is not gated by m_bCanDoSomething.
	/// </summary>
	public void RecoverPurchases()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
			InAppPurchaseManager.instance.restorePurchases();
	}
	
	/// <summary>
	/// Swaps the options content for the reset confirmation. Slow devices hide and show things
	/// instantly. Other devices fade the content out and deactivate it after 0.3 s, then fade in
	/// the reset panel and its buttons. The backdrop is tweened from transparent to 0.6 black over
	/// 0.3 s.
	/// </summary>
	public void ResetData()
	{
		if (m_bCanDoSomething)
		{	
			if (DataCache.SLOW_DEVICE)
				m_oOptionsPanel.SetActive(false);
			else
			{
				Helpers.FadeOutRecursive(m_oOptionsPanel);
				Invoke("DeactiveOptionsPanel", 0.3f);
			}
			
			m_oResetPanel.SetActive(true);
			m_oConfirmButton.SetActive(true);
			m_oCancelButton.SetActive(true);
			
			m_oBlackLayer.SetActive(false);
			
			if (!DataCache.SLOW_DEVICE)
			{
				Helpers.FadeInRecursive(m_oResetPanel);
				Helpers.FadeInRecursive(m_oConfirmButton);
				Helpers.FadeInRecursive(m_oCancelButton);
			}
			
			m_oBlackLayer.SetActive(true);
			// Go.defaultEaseType is static, so this also sets the default easing of any tween
			// created later elsewhere.
			Go.defaultEaseType = GoEaseType.Linear;
			GoTween blackLayerFade = new GoTween(m_oBlackLayer.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig()
			                                     .colorProp("color", new Color(0.0f, 0.0f, 0.0f, 0.6f), false), null);
			Go.addTween(blackLayerFade);
			
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		}
		
		ClickOnPanel();
	}
	
	void DeactiveOptionsPanel()
	{
		m_oOptionsPanel.SetActive(false);
	}
	
	/// <summary>
	/// Permanent wipe. Input is locked and never unlocked here, because MapScene is reloaded at the
	/// end. The player data is rewritten and reset, Facebook is logged out if initialized, and
	/// social data is saved before GAME_STARTED is cleared.
	/// </summary>
	public void AcceptDelete()
	{
		if (m_bCanDoSomething)
		{
			m_bCanDoSomething = false;
			
			DataCache.getPlayerData().WriteNewPlayerData();
			DataCache.getPlayerData().ForceReset();
			
			if (SocialManager.IsFacebookInitialized)
				FB.Logout();
			
			DataCache.getPlayerData().SaveSocial(true);
			
			DataCache.GAME_STARTED = false;
			
			GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");
			
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		}
	}
	
	/// <summary>
	/// The guard is already true when this branch runs. exitOptionsPanel then closes the whole
	/// panel, and DeactiveClose also hides the reset panel, buttons and backdrop.
	/// </summary>
	public void CancelDelete()
	{
		if (m_bCanDoSomething)
		{
			m_bCanDoSomething = true;	
			exitOptionsPanel();
		}
	}
	
	public void ClickOnPanel()
	{
		DataCache.getMapSceneController().ModCantClose();
	}
	
	/// <summary>
	/// Calls Start again to resync sprites, labels, the back state and the input guard with the
	/// current data. It then freezes map input and shows the panel, fading it in on devices that
	/// are not slow. The backdrop alpha is cleared so that dimming left over from an earlier reset
	/// prompt is gone.
	/// </summary>
	public void displayFromMap()
	{
		if (m_bCanDoSomething)
		{
			Start();
			ClickOnPanel();
			
			DataCache.getMapSceneController().DisableButtons();
			DataCache.getMapSceneController().DisableMovement();
			
			gameObject.SetActive(true);
			m_oOptionsPanel.SetActive(true);
			
			if (!DataCache.SLOW_DEVICE)
			{
				Helpers.FadeInRecursive(gameObject);
				Helpers.FadeInRecursive(m_oOptionsPanel);
			}
			
			m_oBlackLayer.GetComponent<tk2dSprite>().color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
		}
	}
	
	/// <summary>
	/// Locks input, then either reloads MapScene (after a language change) or fades out and runs
	/// DeactiveClose 0.3 s later. The back-button state is set to MAP_BASE even when the guard
	/// blocks the rest.
	/// </summary>
	public void exitOptionsPanel()
	{
		if (m_bCanDoSomething)
		{	
			m_bCanDoSomething = false;
			
			if (m_bResetScene)
				GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");
			else
			{
				if (!DataCache.SLOW_DEVICE)
					Helpers.FadeOutRecursive(gameObject);
				
				Invoke("DeactiveClose", 0.3f);
			}
			
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		}
	
		NoodleBackHandler.setState(NoodleBackHandler.State.MAP_BASE);
	}
	
	/// <summary>
	/// Finishes a close: it hides the panel and all reset UI, unlocks input and gives movement and
	/// buttons back to the map.
	/// </summary>
	void DeactiveClose()
	{
		gameObject.SetActive(false);
		m_oResetPanel.SetActive(false);
		m_oConfirmButton.SetActive(false);
		m_oCancelButton.SetActive(false);
		m_oBlackLayer.SetActive(false);

		m_bCanDoSomething = true;
		
		DataCache.getMapSceneController().EnableButtons();
		DataCache.getMapSceneController().EnableMovement();
	}
	
	/// <summary>
	/// True when at least one of the 16 tutorial flags equals 0; false only when every flag is
	/// nonzero. Every flag is read, with no early exit.
	/// </summary>
	bool IsTutoEnabled()
	{
		bool m_bIsEnabled = false;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_FIRST_BATTLE) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_MORE_JEWELS) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_POWERUPS_HUD) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_SCORE) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_MOVEMENTS) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_TIME) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_FETCH) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_FETCH_MOVEMENTS) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_FETCH_TIME) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_TOTEM) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_MOVE) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_SCORE) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_TIME) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_MAP_HUD) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_MAP_MONSTERS) == 0)
			m_bIsEnabled = true;
		
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.TUT_STAGE_PANEL) == 0)
			m_bIsEnabled = true;
		
		return m_bIsEnabled;
	}
	
	/// <summary>
	/// Each language setter lights its own flag and stores an index in LANGUAGE_SELECTED: English
	/// 0, Spanish 1, French 2, German 3, Russian 4. It also sets the matching enum in DataCache,
	/// refreshes the labels and marks the scene for reload on close. None of them check
	/// m_bCanDoSomething.
	/// </summary>
	private void SetEnglish()
	{	
		ClickOnPanel();
		
		m_oEnglishFlag.GetComponent<tk2dSprite>().SetSprite("EnglishOn");
		m_oSpanishFlag.GetComponent<tk2dSprite>().SetSprite("SpainOff");
		m_oFrenchFlag.GetComponent<tk2dSprite>().SetSprite("FranceOff");
		m_oGermanFlag.GetComponent<tk2dSprite>().SetSprite("GermanOff");
		m_oRussianFlag.GetComponent<tk2dSprite>().SetSprite("RussiaOff");
		
		DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.LANGUAGE_SELECTED, 0);
		DataCache.m_eLanguageSelected = SystemLanguage.English;
		
		RefreshTexts();
		
		m_bResetScene = true;
	}
	
	/// <summary>
	/// Same steps as SetEnglish, with index 1 and Spanish.
	/// </summary>
	private void SetSpanish()
	{	
		ClickOnPanel();
		
		m_oEnglishFlag.GetComponent<tk2dSprite>().SetSprite("EnglishOff");
		m_oSpanishFlag.GetComponent<tk2dSprite>().SetSprite("SpainOn");
		m_oFrenchFlag.GetComponent<tk2dSprite>().SetSprite("FranceOff");
		m_oGermanFlag.GetComponent<tk2dSprite>().SetSprite("GermanOff");
		m_oRussianFlag.GetComponent<tk2dSprite>().SetSprite("RussiaOff");
		
		DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.LANGUAGE_SELECTED, 1);
		DataCache.m_eLanguageSelected = SystemLanguage.Spanish;
		
		RefreshTexts();
		
		m_bResetScene = true;
	}
	
	/// <summary>
	/// Same steps as SetEnglish, with index 2 and French.
	/// </summary>
	private void SetFrench()
	{	
		ClickOnPanel();
		
		m_oEnglishFlag.GetComponent<tk2dSprite>().SetSprite("EnglishOff");
		m_oSpanishFlag.GetComponent<tk2dSprite>().SetSprite("SpainOff");
		m_oFrenchFlag.GetComponent<tk2dSprite>().SetSprite("FranceOn");
		m_oGermanFlag.GetComponent<tk2dSprite>().SetSprite("GermanOff");
		m_oRussianFlag.GetComponent<tk2dSprite>().SetSprite("RussiaOff");
		
		DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.LANGUAGE_SELECTED, 2);
		DataCache.m_eLanguageSelected = SystemLanguage.French;
		
		RefreshTexts();
		
		m_bResetScene = true;
	}
	
	/// <summary>
	/// Same steps as SetEnglish, with index 3 and German.
	/// </summary>
	private void SetGerman()
	{	
		ClickOnPanel();
		
		m_oEnglishFlag.GetComponent<tk2dSprite>().SetSprite("EnglishOff");
		m_oSpanishFlag.GetComponent<tk2dSprite>().SetSprite("SpainOff");
		m_oFrenchFlag.GetComponent<tk2dSprite>().SetSprite("FranceOff");
		m_oGermanFlag.GetComponent<tk2dSprite>().SetSprite("GermanOn");
		m_oRussianFlag.GetComponent<tk2dSprite>().SetSprite("RussiaOff");
		
		DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.LANGUAGE_SELECTED, 3);
		DataCache.m_eLanguageSelected = SystemLanguage.German;
		
		RefreshTexts();
		
		m_bResetScene = true;
	}
	
	/// <summary>
	/// Same steps as SetEnglish, with index 4 and Russian.
	/// </summary>
	private void SetRussian()
	{	
		ClickOnPanel();
		
		m_oEnglishFlag.GetComponent<tk2dSprite>().SetSprite("EnglishOff");
		m_oSpanishFlag.GetComponent<tk2dSprite>().SetSprite("SpainOff");
		m_oFrenchFlag.GetComponent<tk2dSprite>().SetSprite("FranceOff");
		m_oGermanFlag.GetComponent<tk2dSprite>().SetSprite("GermanOff");
		m_oRussianFlag.GetComponent<tk2dSprite>().SetSprite("RussiaOn");
		
		DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.LANGUAGE_SELECTED, 4);
		DataCache.m_eLanguageSelected = SystemLanguage.Russian;
		
		RefreshTexts();
		
		m_bResetScene = true;
	}
}
