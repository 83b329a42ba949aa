/*
 * Represents a tappable map gift that sends its item type to Facebook friends. InitWithCode stores
 * the gift kind and picks the sprite. UseIt either shows a Facebook prompt when no session exists
 * or goes straight to SendGift. EnableFacebook starts login and polls SocialManager state in
 * coroutines, then either reloads the map scene or sends the gift. SendGift records achievement
 * and daily-quest progress, then opens the Facebook request dialog, whose callback forwards the
 * chosen recipients to SocialManager and removes the item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Facebook.MiniJSON;

public class GiftItem :	MonoBehaviour
{
	/// <summary>
	/// Guards against repeated taps: UseIt clears it, and Start, SkipFacebook, a login failure or a
	/// finished reload set it again.
	/// </summary>
	private bool m_bCanDoSomething;
	private DEFS.MAP_GIFT_TYPE m_eCode;
	private GameObject m_oLoadingPrefab;
	private int m_iTypeSendGift;
	private int m_iQuantitySendGift;
	private string m_sTitleToSendGift = "Hello!";
	private string m_sMessageToSendGift = "I have something for you!";
	/// <summary>
	/// JSON array of request filters, passed unchanged to FB.AppRequest.
	/// </summary>
	private string m_sFiltersToSendGift = "[\"all\",\"app_users\",\"app_non_users\"]";
	private string m_sDataToSendGift = "{}";
	/// <summary>
	/// Empty means no exclusion list; otherwise it is split on commas into an id array.
	/// </summary>
	private string m_sExcludeIdsToSendGift = string.Empty;
	/// <summary>
	/// Empty leaves the recipient cap null; otherwise the text is parsed as an integer.
	/// </summary>
	private string m_sMaxToSendGift = string.Empty;

	private void Start()
	{
		Helpers.ScaleInActive(this.gameObject);
		this.m_bCanDoSomething = true;
	}

	/// <summary>
	/// Codes without a case keep the current sprite, but the code is still stored for SendGift.
	/// </summary>
	public void InitWithCode(DEFS.MAP_GIFT_TYPE _eCode)
	{
		this.m_eCode = _eCode;
		switch (_eCode)
		{
			case DEFS.MAP_GIFT_TYPE.MAP_CHEST:
			{
				this.gameObject.GetComponent<tk2dSprite>().SetSprite("MapIconChest");
			}
			break;
			case DEFS.MAP_GIFT_TYPE.MAP_COIN:
			{
				this.gameObject.GetComponent<tk2dSprite>().SetSprite("MapIconCoins");
			}
			break;
			case DEFS.MAP_GIFT_TYPE.MAP_DIAMOND:
			{
				this.gameObject.GetComponent<tk2dSprite>().SetSprite("MapIconGem");
			}
			break;
			case DEFS.MAP_GIFT_TYPE.MAP_HEARTH:
			{
				this.gameObject.GetComponent<tk2dSprite>().SetSprite("MapIconHearth");
			}
			break;
			case DEFS.MAP_GIFT_TYPE.MAP_KEY:
			{
				this.gameObject.GetComponent<tk2dSprite>().SetSprite("MapIconKey");
			}
			break;
		}
	}

	public void UseIt()
	{
		if (this.m_bCanDoSomething)
		{
			this.m_bCanDoSomething = false;

			// Without a Facebook session the item registers itself in DataCache and shows the
			// prompt under whichever scene anchor is active, instead of sending.
			if (!FB.IsLoggedIn)
			{
				DataCache.SetGiftItem(this);
				GameObject loPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/QuestionFacebook"));
				if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
				{
					loPrefab.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
				}
				else
				{
					loPrefab.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
				}
				loPrefab.GetComponent<QuestionFacebook>().SetParent(DEFS.ENABLE_FACEBOOK_PARENT.GIFT_ITEM);
			}
			else
			{
				Helpers.FadeOutRecursiveDeactive(this.gameObject);
				SendGift();
			}
		}
	}

	private void SendGift()
	{
		// Coins go out as 100 per gift and every other type as 1; this becomes the quantity passed
		// on with the recipients.
		int liQuantity = 1;
		if (this.m_eCode == DEFS.MAP_GIFT_TYPE.MAP_COIN)
		{
			liQuantity = 100;
		}

		switch (this.m_eCode)
		{
			case DEFS.MAP_GIFT_TYPE.MAP_CHEST:
			{
				DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_SENT, 1);
				DailyQuestManager.SendGiftToFriends(DEFS.TYPE_OF_MESSAGE.GIFT_CHEST);
			}
			break;
			case DEFS.MAP_GIFT_TYPE.MAP_COIN:
			{
				DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_SENT, 100);
				DailyQuestManager.SendGiftToFriends(DEFS.TYPE_OF_MESSAGE.GIFT_COINS);
			}
			break;
			case DEFS.MAP_GIFT_TYPE.MAP_DIAMOND:
			{
				DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_SENT, 1);
				DailyQuestManager.SendGiftToFriends(DEFS.TYPE_OF_MESSAGE.GIFT_DIAMONDS);
			}
			break;
			case DEFS.MAP_GIFT_TYPE.MAP_HEARTH:
			{
				DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_SENT, 1);
				DailyQuestManager.SendGiftToFriends(DEFS.TYPE_OF_MESSAGE.GIFT_ENERGY);
			}
			break;
			case DEFS.MAP_GIFT_TYPE.MAP_KEY:
			{
				DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_SENT, 1);
				DailyQuestManager.SendGiftToFriends(DEFS.TYPE_OF_MESSAGE.GIFT_KEYS);
			}
			break;
		}
		// Runs for every code, after the type-specific quest update.
		DailyQuestManager.SendGiftToFriend();
		SelectFacebookFriendsToSendGift((int)this.m_eCode, liQuantity);
	}

	public void EnableFacebook()
	{
		SocialManager.LoginFacebook();
		// Started by string name so the coroutine can stop itself by the same name.
		StartCoroutine("IsFacebookLogued");
		m_oLoadingPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Loading"));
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

	public void SkipFacebook()
	{
		this.m_bCanDoSomething = true;
	}

	// Private Method
	private IEnumerator IsFacebookLogued()
	{
		while (true)
		{
			// Zero means login is still pending and is rechecked every 0.1 seconds; negative means
			// failure, positive means success.
			if (SocialManager.StateLoginFacebook != 0)
			{
				if (SocialManager.StateLoginFacebook < 0)
				{
					// On failure the item is disabled and removed, and the loading overlay is
					// swapped for a failure overlay that RemoveLoading fades out one second later.
					this.gameObject.GetComponent<BoxCollider>().enabled = false;
					Helpers.ScaleOutDestroy(this.gameObject);
					this.m_bCanDoSomething = true;
					Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
					m_oLoadingPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/LoadingFail"));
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
					// On success the saved player is fetched before any gift is sent.
					GetSavedPlayer();
				}
				StopCoroutine("IsFacebookLogued");
				yield break;
			}
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void RemoveLoading()
	{
		Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
	}

	public void GetSavedPlayer()
	{
		SocialManager.GetSavedPlayer();
		StartCoroutine("CheckToReloadPlayerData");
	}

	private IEnumerator CheckToReloadPlayerData()
	{
		while (true)
		{
			// State 1 means player data was reloaded, so local data is saved and the map scene
			// restarts without sending the gift; state -1 saves, sends the gift and removes the
			// item; any other value waits one frame.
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
			{
				if (SocialManager.ReloadMapState == -1)
				{
					RemoveLoading();
					DataCache.getPlayerData().SaveData();
					SendGift();
					this.gameObject.GetComponent<BoxCollider>().enabled = false;
					Helpers.ScaleOutDestroy(this.gameObject);
					this.m_bCanDoSomething = true;

					StopCoroutine("CheckToReloadPlayerData");
					yield break;
				}
			}
			yield return null;
		}
	}

	private void SelectFacebookFriendsToSendGift(int _iType, int _iQuantity)
	{
		if (FB.IsLoggedIn)
		{
			this.m_iTypeSendGift = _iType;
			this.m_iQuantitySendGift = _iQuantity;

			// A null max passes no recipient cap to the dialog.
			int? lMax = null;
			if (this.m_sMaxToSendGift != string.Empty)
			{
				try
				{
					lMax = int.Parse(this.m_sMaxToSendGift);
				}
				catch (Exception _e)
				{
					Debug.Log("SelectFacebookFriendsToSendGift Error: " + _e.Message);
				}
			}

			string[] loExcludeIdsToSendGift = ((this.m_sExcludeIdsToSendGift == string.Empty) ? null : this.m_sExcludeIdsToSendGift.Split(','));

			string loFilters = this.m_sFiltersToSendGift;

			// Type and quantity were stored in fields first because the callback receives only the
			// dialog result.
			FB.AppRequest(this.m_sMessageToSendGift, null, loFilters, loExcludeIdsToSendGift, lMax, this.m_sDataToSendGift, this.m_sTitleToSendGift, this.SelectFacebookFriendsToSendGiftCallback);
		}
	}

	private void SelectFacebookFriendsToSendGiftCallback(FBResult _bResult)
	{
		// An error removes the item without sending anything, and m_bCanDoSomething stays false.
		if (!string.IsNullOrEmpty(_bResult.Error))
		{
			Debug.Log("SelectFacebookFriendsToSendGiftCallback: Error Response: " + _bResult.Error);
			this.gameObject.GetComponent<BoxCollider>().enabled = false;
			Helpers.ScaleOutDestroy(this.gameObject);
		}
		else
		{
			Debug.Log("SelectFacebookFriendsToSendGiftCallback: Success Response.");

			var dict = Json.Deserialize(_bResult.Text) as Dictionary<string, object>;
			object obj = null;
			// Recipients come from the "to" list of the JSON response; if it is absent or empty,
			// nothing is sent and the item stays, still locked.
			if (dict.TryGetValue("to", out obj))
			{
				IList<object> listTo = (IList<object>)obj;

				if (listTo.Count > 0)
				{
					SocialManager.SendFacebookFriendGift(listTo, this.m_iTypeSendGift, this.m_iQuantitySendGift);

					this.gameObject.GetComponent<BoxCollider>().enabled = false;
					Helpers.ScaleOutDestroy(this.gameObject);
				}
			}
		}
	}
}
