/*
 * Shows one incoming gift or friend request as a popup with an animated hand sprite and localized
 * text, then applies its effect once when tapped. InitWithMessage stores the type, sender and
 * amount, re-arms the one-shot guard and the collider, and fades the popup in. TapOnMessage or
 * Discard then uses up the guard, disables the collider, fades out and deactivates the object
 * after 0.3 s through Invoke. Gifts credit PlayerData, while requests send a gift back through
 * SocialManager. Most gift paths ask the map scene controller for the next message shortly before
 * deactivation.
 */
using UnityEngine;

public class MessageDisplay : MonoBehaviour {

	/// <summary>
	/// Holds the tk2dSpriteAnimator whose clip is chosen for each message type.
	/// </summary>
	public GameObject m_oHand;
	/// <summary>
	/// Text target that Helpers.SetText writes the message into.
	/// </summary>
	public GameObject m_oMessage;


	/// <summary>
	/// One-shot guard that is true only between InitWithMessage and the first TapOnMessage or
	/// Discard. It defaults to false, so taps before any InitWithMessage do nothing, and
	/// m_oPlayerData is never read before it is assigned.
	/// </summary>
	bool m_bCaDoSomething;

	/// <summary>
	/// Stored here because TapOnMessage takes no arguments and acts on these saved values.
	/// </summary>
	DEFS.TYPE_OF_MESSAGE m_eMessageType;
	string m_sFriendCode;
	int m_iQuantity;
	
	/// <summary>
	/// Cached from DataCache in InitWithMessage; TapOnMessage uses it alongside fresh
	/// DataCache.getPlayerData() calls.
	/// </summary>
	PlayerData m_oPlayerData;


	void Start () {
	
	}


	/// <summary>
	/// Called before each showing; it resets the position, the guard and the collider that the
	/// previous tap or discard turned off.
	/// </summary>
	public void InitWithMessage(string _sFriendCode,DEFS.TYPE_OF_MESSAGE _eMessageType, int _iQuantity,string _sMessage = "", bool _bIsRandom =false){
		m_bCaDoSomething = true;
		m_oPlayerData = DataCache.getPlayerData ();
		GetComponent<BoxCollider> ().enabled = true;

		gameObject.transform.localPosition = new Vector3 (0, -25, -3);
		// Stopped first, so a message type with no matching case leaves no clip from the previous
		// message running.
		m_oHand.GetComponent <tk2dSpriteAnimator> ().Stop ();
		m_eMessageType = _eMessageType;
		m_sFriendCode = _sFriendCode;
		// The friend's name is looked up from the code and processed. For random messages the code
		// itself is shown as the name instead.
		string sName = Helpers.ProcessName(FriendData.GetFriendName(_sFriendCode));
		if (_bIsRandom) { 
						sName = _sFriendCode;
		}
		m_iQuantity = _iQuantity;

		// Each case picks a hand clip and a text. Languages other than Spanish, French, German and
		// Russian fall back to English. The default case sets no text, so the previous message's
		// text stays on screen.
		switch (_eMessageType)
		{
			case DEFS.TYPE_OF_MESSAGE.GIFT_CHEST:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverChest");
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
						Helpers.SetText (m_oMessage,  sName + " te ha enviado un cofre del tesoro gratis!");
						break;
					case SystemLanguage.French:
						Helpers.SetText (m_oMessage,  sName + " t'a envoyé un coffre au trésor !");
						break;
					case SystemLanguage.German:
						Helpers.SetText (m_oMessage,  sName + " hat dir eine gratis Schatztruhe geschickt!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText (m_oMessage,  sName + " послал тебе бесплатный сундук с сокровищами!");
						break;
					default:
						Helpers.SetText (m_oMessage,  sName + " sent you a free treasure chest!");
						break;
				}
				break;
			case DEFS.TYPE_OF_MESSAGE.GIFT_COINS:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverCoins");
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
						Helpers.SetText (m_oMessage,  sName + " te ha enviado 100 monedas!");
						break;
					case SystemLanguage.French:
						Helpers.SetText (m_oMessage,  sName + " t'a envoyé 100 pièces !");
						break;
					case SystemLanguage.German:
						Helpers.SetText (m_oMessage,  sName + " hat dir 100 Münzen geschickt!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText (m_oMessage,  sName + " послал тебе 100 монет!");
						break;
					default:
						Helpers.SetText (m_oMessage,  sName + " sent you 100 coins!");
						break;
				}
				break;
			case DEFS.TYPE_OF_MESSAGE.GIFT_DIAMONDS:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverDiamonds");
			switch (DataCache.m_eLanguageSelected)
			{
				case SystemLanguage.Spanish:
					Helpers.SetText (m_oMessage,  sName + " te ha enviado un diamante!");
					break;
				case SystemLanguage.French:
					Helpers.SetText (m_oMessage,  sName + " t'a envoyé un diamant !");
					break;
				case SystemLanguage.German:
					Helpers.SetText (m_oMessage,  sName + " hat dir einen Diamanten geschickt!");
					break;
				case SystemLanguage.Russian:
					Helpers.SetText (m_oMessage, sName + " послал тебе бриллиант!");
					break;
				default:
					Helpers.SetText (m_oMessage,  sName + " sent you a diamond!");
					break;
			}
				break;
			
			case DEFS.TYPE_OF_MESSAGE.GIFT_ENERGY:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverEnergy");
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
						Helpers.SetText (m_oMessage, sName + " te ha enviado una vida!");
						break;
					case SystemLanguage.French:
						Helpers.SetText (m_oMessage,  sName + " t'a envoyé une vie !");
						break;
					case SystemLanguage.German:
						Helpers.SetText (m_oMessage,  sName + " hat dir ein Leben geschickt!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText (m_oMessage,  sName + " послал тебе жизнь!");
						break;
					default:
						Helpers.SetText (m_oMessage,  sName + " sent you a life!");
						break;
				}
				break;
			case DEFS.TYPE_OF_MESSAGE.GIFT_KEYS:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverKeys");
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
						Helpers.SetText (m_oMessage, sName + " te ha enviado una llave!");
						break;
					case SystemLanguage.French:
						Helpers.SetText (m_oMessage, sName + " t'a envoyé une clef !");
						break;
					case SystemLanguage.German:
						Helpers.SetText (m_oMessage,  sName + " hat dir einen Schlüssel geschickt!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText (m_oMessage,  sName + " послал тебе ключ!");
						break;
					default:
						Helpers.SetText (m_oMessage,  sName + " sent you a key!");
						break;
				}
				break;
			case DEFS.TYPE_OF_MESSAGE.DAILY_QUEST_ALERT:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverLetter");
				// Alert and letter types show _sMessage exactly as passed in, with no
				// localization.
				Helpers.SetText (m_oMessage,  _sMessage);
				break;
			case DEFS.TYPE_OF_MESSAGE.GIFT_LETTER:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverLetter");
				Helpers.SetText (m_oMessage,  _sMessage);
				break;
			case DEFS.TYPE_OF_MESSAGE.GIFT_EXP:

				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverLetter");
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
						// The amount is formatted with Helpers.ProcessIntValue, and here the
						// sender's name comes last rather than first.
						Helpers.SetText (m_oMessage,"Has ganado " + Helpers.ProcessIntValue(_iQuantity) + " puntos ayudando a " + sName);
						break;
					case SystemLanguage.French:
						Helpers.SetText (m_oMessage, "Tu as gagné " + Helpers.ProcessIntValue(_iQuantity) +  " d'expérience en aidant " + sName);
						break;
					case SystemLanguage.German:
						Helpers.SetText (m_oMessage, "Du verdienst " + Helpers.ProcessIntValue(_iQuantity) +  " Erfahrung, wenn du " + sName + " hilfst");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText (m_oMessage, "Ты получишь " + Helpers.ProcessIntValue(_iQuantity) +  " опыта, если поможешь " + sName);
						break;
					default:
						Helpers.SetText (m_oMessage,"You win " + Helpers.ProcessIntValue(_iQuantity) +  " experience helping " + sName);
						break;
				}
				break;
				
			case DEFS.TYPE_OF_MESSAGE.REQUEST_COINS:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverCoins");
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
						Helpers.SetText (m_oMessage,  sName + " necesita monedas! Pulsa para enviar!");
						break;
					case SystemLanguage.French:
						Helpers.SetText (m_oMessage,  sName + " demande des pièces ! Appuie pour en envoyer !");
						break;
					case SystemLanguage.German:
						Helpers.SetText (m_oMessage,  sName + " bittet um Münzen. Tippe, um sie zu schicken!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText (m_oMessage,  sName + " просит монет! Коснись экрана, чтобы отправить!");
						break;
					default:
						Helpers.SetText (m_oMessage,  sName + " need coins! Tap to send!");
						break;
				}
				break;
			case DEFS.TYPE_OF_MESSAGE.REQUEST_DIAMONDS:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverDiamonds");
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
						Helpers.SetText (m_oMessage,  sName + " necesita diamantes! Pulsa para enviar!");
						break;
					case SystemLanguage.French:
						Helpers.SetText (m_oMessage,  sName + " demande un diamant ! Appuie pour en envoyer !");
						break;
					case SystemLanguage.German:
						Helpers.SetText (m_oMessage,  sName + " bittet um einen Diamanten. Tippe, um ihn zu schicken!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText (m_oMessage,  sName + " просит бриллиант! Коснись экрана, чтобы отправить!");
						break;
					default:
						Helpers.SetText (m_oMessage,  sName + " need diamonds! Tap to send!");
						break;
				}
			break;
			case DEFS.TYPE_OF_MESSAGE.REQUEST_KEYS:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverKeys");
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
						Helpers.SetText (m_oMessage,  sName + " necesita llaves! Pulsa para enviar!");
						break;
					case SystemLanguage.French:
						Helpers.SetText (m_oMessage,  sName + " a besoin d'une clef. Appuie pour en envoyer !");
						break;
					case SystemLanguage.German:
						Helpers.SetText (m_oMessage,  sName + " braucht einen Schlüssel Tippe, um ihn zu schicken!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText (m_oMessage,  sName + " нужен ключ. Коснись экрана, чтобы отправить!");
						break;
					default:
						Helpers.SetText (m_oMessage,  sName + " need keys! Tap to send!");
						break;
				}
				break;
			case DEFS.TYPE_OF_MESSAGE.REQUEST_ENERGY:
				m_oHand.GetComponent <tk2dSpriteAnimator> ().Play ("StanDeliverEnergy");
				switch (DataCache.m_eLanguageSelected)
				{
					case SystemLanguage.Spanish:
						Helpers.SetText (m_oMessage,"" + sName + " necesita vidas! Pulsa para enviar!");
						break;
					case SystemLanguage.French:
						Helpers.SetText (m_oMessage,  sName + " a besoin d'une vie. Appuie pour en envoyer !");
						break;
					case SystemLanguage.German:
						Helpers.SetText (m_oMessage, sName + " braucht ein Leben. Tippe, um es zu schicken!");
						break;
					case SystemLanguage.Russian:
						Helpers.SetText (m_oMessage, sName + " нужна жизнь. Коснись экрана, чтобы отправить!");
						break;
					default:
						Helpers.SetText (m_oMessage,  sName + " need lives! Tap to send!");
						break;
				}
				break;
		default:
				break;
		}
		// The popup is activated before fading in; on slow devices the fade is skipped.
		gameObject.SetActive (true);
		if (!DataCache.SLOW_DEVICE) {
						Helpers.FadeInRecursive (gameObject);
				}

		DataCache.getMapSceneController ().ModCantClose ();
	}

	/// <summary>
	/// Acts only once per InitWithMessage. Request types send one gift back and update the sent
	/// achievements and daily quests; gift types credit the player.
	/// </summary>
	public void TapOnMessage ()
	{
		if (m_bCaDoSomething) {
						switch (m_eMessageType) {
				case DEFS.TYPE_OF_MESSAGE.REQUEST_COINS:
						// Request paths call SendLetter and schedule no GetNewMessage here.
						// SendFinished, further down, hides the letter and mailbox and fetches the
						// next message.
						DataCache.getMapSceneController ().SendLetter ();
						DataCache.getPlayerData ().AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_SENT, 100);
						// The values passed match the amount counted in the achievement: 100 here,
						// and 1 for the other request types.
						SocialManager.SendFriendGift (m_sFriendCode, 1, 100);
						DailyQuestManager.SendGiftToFriend ();
						DailyQuestManager.SendGiftToFriends (DEFS.TYPE_OF_MESSAGE.GIFT_COINS);
												break;
				case DEFS.TYPE_OF_MESSAGE.REQUEST_DIAMONDS:
						DataCache.getMapSceneController ().SendLetter ();
						DataCache.getPlayerData ().AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_SENT, 1);
						
						SocialManager.SendFriendGift (m_sFriendCode, 2, 1);
						DailyQuestManager.SendGiftToFriend ();
						DailyQuestManager.SendGiftToFriends (DEFS.TYPE_OF_MESSAGE.GIFT_DIAMONDS);
												break;
			case DEFS.TYPE_OF_MESSAGE.REQUEST_KEYS:
						DataCache.getMapSceneController ().SendLetter ();
						DataCache.getPlayerData ().AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_SENT, 1);
						
						SocialManager.SendFriendGift (m_sFriendCode, 4, 1);
						DailyQuestManager.SendGiftToFriend ();
						DailyQuestManager.SendGiftToFriends (DEFS.TYPE_OF_MESSAGE.GIFT_KEYS);
												break;
						case DEFS.TYPE_OF_MESSAGE.REQUEST_ENERGY:
						DataCache.getMapSceneController ().SendLetter ();
						DataCache.getPlayerData ().AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_SENT, 1);
						
						SocialManager.SendFriendGift (m_sFriendCode, 3, 1);
						DailyQuestManager.SendGiftToFriend ();
						DailyQuestManager.SendGiftToFriends (DEFS.TYPE_OF_MESSAGE.GIFT_ENERGY);
												break;
			case DEFS.TYPE_OF_MESSAGE.GIFT_CHEST:
				// The chest prefab is loaded from Resources and parented under the controller's
				// top-center anchor. This path also schedules no next message.
				GameObject oRewardChest = (GameObject)Instantiate (Resources.Load ("Prefabs/RewardChest"));
				oRewardChest.transform.parent = DataCache.getMapSceneController ().m_oAnchorTopCenter.transform;
				oRewardChest.GetComponent<RewardChest> ().DisplayDailyGift (1);
				oRewardChest.GetComponent<RewardChest> ().DisplayBlack ();
				oRewardChest.transform.localPosition = new Vector3 (0, 0, -4);
				DataCache.getPlayerData ().AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN, 1);
				DataCache.getPlayerData ().AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_RECEIVED, 1);
						break;
				case DEFS.TYPE_OF_MESSAGE.GIFT_COINS:
						// The credited amount is a fixed 100 coins, not m_iQuantity; the other
						// gift types add 1.
						m_oPlayerData.AddAttribValue (DEFS.ATTRIBS.PLAYER_COINS, 100);
						DailyQuestManager.AddFindCoins (100);
						DataCache.getPlayerData ().AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_RECEIVED, 100);
						Invoke ("GetNewMessage", 0.29f);
												break;
				case DEFS.TYPE_OF_MESSAGE.GIFT_DIAMONDS:
						m_oPlayerData.AddAttribValue (DEFS.ATTRIBS.PLAYER_DIAMONDS, 1);
						DailyQuestManager.AddFindDiamond (1);
						DataCache.getPlayerData ().AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_RECEIVED, 1);
						DataCache.getMapSceneController ().UpdateLabelsValues ();
						Invoke ("GetNewMessage", 0.29f);
												break;

						case DEFS.TYPE_OF_MESSAGE.GIFT_ENERGY:
						m_oPlayerData.AddAttribValue (DEFS.ATTRIBS.PLAYER_ENERGY, 1);
						
						// Energy is clamped to PLAYER_TOTAL_ENERGY. Example: at 5 of 5, the gift
						// makes 6, which is set back to 5, yet the received achievement still
						// counts 1.
						if (m_oPlayerData.GetAttribValue (DEFS.ATTRIBS.PLAYER_ENERGY) > m_oPlayerData.GetAttribValue (DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY))
						{
							m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY,m_oPlayerData.GetAttribValue (DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY));
						}
						DataCache.getPlayerData ().AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_ENERGY_RECEIVED, 1);
						DataCache.getMapSceneController ().UpdateLabelsValues ();
						Invoke ("GetNewMessage", 0.29f);
										break;

				case DEFS.TYPE_OF_MESSAGE.GIFT_KEYS:
						m_oPlayerData.AddAttribValue (DEFS.ATTRIBS.PLAYER_KEYS, 1);
						DailyQuestManager.AddFindKey (1);
						DataCache.getPlayerData ().AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_KEYS_RECEIVED, 1);
						Invoke ("GetNewMessage", 0.29f);
												break;
						case DEFS.TYPE_OF_MESSAGE.GIFT_EXP:
						// GetExp reads the amount from DataCache.m_iExpWin, so it must be set
						// first. The delayed GetNewMessage runs after GetExp even though it is
						// scheduled earlier.
						DataCache.m_iExpWin = m_iQuantity;
						Invoke ("GetNewMessage", 0.29f);
						GetExp();
						break;
						case DEFS.TYPE_OF_MESSAGE.DAILY_QUEST_ALERT:
						// Opens the daily quest view instead of fetching the next message.
						DataCache.getMapSceneController ().OpenDailyQuest ();
						break;
				default:
						Invoke ("GetNewMessage", 0.29f);
						break;
						}
				// Disabling the collider blocks further taps during the fade, and clearing the
				// guard makes a second call do nothing.
				GetComponent<BoxCollider> ().enabled = false;
				if (!DataCache.SLOW_DEVICE) {
					Helpers.FadeOutRecursive (gameObject);
					}
				// Invoke finds methods by their string name, so renaming Deactive or GetNewMessage
				// stops these calls from running. GetNewMessage fires at 0.29 s, just before
				// Deactive at 0.3 s.
				Invoke ("Deactive", 0.3f);
				m_bCaDoSomething = false;
				}
	}

	void Deactive(){
		gameObject.SetActive (false);
	}

	void GetNewMessage(){
		DataCache.getMapSceneController ().GetNewMessage ();
	}

	/// <summary>
	/// Runs the same teardown as TapOnMessage but applies no effect and requests no next message.
	/// </summary>
	public void Discard(){
				if (m_bCaDoSomething) {
						m_bCaDoSomething = false;
						GetComponent<BoxCollider> ().enabled = false;
						if (!DataCache.SLOW_DEVICE) {
								Helpers.FadeOutRecursive (gameObject);
						}
						Invoke ("Deactive", 0.3f);
				}
	}
	/// <summary>
	/// Hides the controller's letter and mailbox, then asks the controller for the next message.
	/// The request paths in TapOnMessage schedule no next message themselves.
	/// </summary>
	public void SendFinished ()
	{
		DataCache.getMapSceneController ().m_oLetter.SetActive (false);
		DataCache.getMapSceneController ().m_oMailBox.SetActive (false);
		DataCache.getMapSceneController ().GetNewMessage ();
	}

	/// <summary>
	/// Adds the whole amount to both experience achievements first, then spends it level by level.
	/// Each pass fills the gap to PLAYER_EXPERIENCE_TARGET. Example: at 80 of 100 with 50 gained,
	/// the gap of 20 levels up, experience resets to 0 and 30 remain; if the new target is 150, the
	/// next pass adds the 30. An exact fill levels up and leaves experience at 0. Zero or negative
	/// amounts skip the loop but still reach the achievements.
	/// </summary>
	void GetExp(){
		int iExp = DataCache.m_iExpWin;
		m_oPlayerData.AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_EXP, iExp);
		
		m_oPlayerData.AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_RECEIVED, iExp);
		
		while (iExp>0) {
			int iActualExp = m_oPlayerData.GetAttribValue (DEFS.ATTRIBS.PLAYER_EXPERIENCE);
			int iExpTarget = m_oPlayerData.GetAttribValue (DEFS.ATTRIBS.PLAYER_EXPERIENCE_TARGET);
			int iMissingExp = iExpTarget - iActualExp;
			if (iMissingExp > iExp) 
			{
				m_oPlayerData.AddAttribValue (DEFS.ATTRIBS.PLAYER_EXPERIENCE, iExp);
				iExp = 0;
			}
			else if(iMissingExp == iExp)
			{
				m_oPlayerData.AddAttribValue (DEFS.ATTRIBS.PLAYER_LEVEL, 1);
				// Recalculated right after the level increase, so the next pass reads the new
				// level's target. The loop ends only if that target leaves a positive gap, so that
				// each pass uses up experience.
				m_oPlayerData.ReCalculateLevelExp ();
				m_oPlayerData.SetAttribValue (DEFS.ATTRIBS.PLAYER_EXPERIENCE, 0);
				iExp = 0;
				// Level points come from GetLvlUpPoints after the recalculation, once per level
				// gained, and the same value is added to the total-level-points achievement.
				m_oPlayerData.AddAttribValue (DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, m_oPlayerData.GetLvlUpPoints ());
				m_oPlayerData.AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_LEVEL_POINTS, m_oPlayerData.GetLvlUpPoints ());
			}
			else if(iMissingExp < iExp)
			{
				m_oPlayerData.AddAttribValue (DEFS.ATTRIBS.PLAYER_LEVEL, 1);
				m_oPlayerData.ReCalculateLevelExp ();
				m_oPlayerData.SetAttribValue (DEFS.ATTRIBS.PLAYER_EXPERIENCE, 0);
				iExp -= iMissingExp;
				m_oPlayerData.AddAttribValue (DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, m_oPlayerData.GetLvlUpPoints ());
				m_oPlayerData.AddAchievementDataValue (DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_LEVEL_POINTS, m_oPlayerData.GetLvlUpPoints ());
			}
		}
		
		// Reloads the player dummy after all attribute changes are done.
		DataCache.getMapSceneController().m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
	}


}
