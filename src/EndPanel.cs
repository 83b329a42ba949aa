/*
 * Runs the lose screen shown when a level is failed. Initialize must run first: it removes
 * temporary attribute boosts, creates the diamond and energy displays under the game controller's
 * upper-right anchor, writes the revive offer for the current level type and lights one heart per
 * energy unit the level costs. The buttons call buyStuffToRevive, refillEnergy, openArmory and
 * exitGame, and all of them share the m_bCanDoSomething gate, so only one action runs until the
 * panel is shown again. Fades are skipped when DataCache.SLOW_DEVICE is set.
 */
using UnityEngine;

public class EndPanel : MonoBehaviour {

	public GameObject m_oBackgroundPanel;
	public GameObject m_oBlackPanel;
	public GameObject m_oTimeText;
	public GameObject m_oRestartConditionText;
	public GameObject m_oReanimatorHands;
	public GameObject m_oRefillEnergyButton;
	public GameObject m_oHelpButton;
	public GameObject m_oReviveButton;
	public GameObject m_oRetryButton;
	public GameObject m_oArmoryButton;
	public GameObject m_oExitButton;
	/// <summary>
	/// Initialize switches off indexes 0 to 9, so this array needs at least ten entries, and the
	/// second loop reads indexes up to m_iEnergyNeed - 1.
	/// </summary>
	public GameObject[] m_oHearths;

	private PlayerData m_oPlayerData;
	private int m_iLevelSelected;
	/// <summary>
	/// Set in Initialize as 1 + m_iLevelSelected / 40 with integer division, so level 85 gives 1 +
	/// 2 = 3 hearts.
	/// </summary>
	private int m_iEnergyNeed;

	public GameObject m_oDiamondsObject;
	public GameObject m_oEnergyObject;
	private GameController m_oGameController;
	/// <summary>
	/// Each button handler checks this gate and clears it before doing anything, so repeated taps
	/// during a fade or delayed Invoke do nothing; Initialize, DisplayOutside, DisplayPanel and a
	/// successful refill set it back to true.
	/// </summary>
	private bool m_bCanDoSomething = true;
	
    // Use this for initialization
    void Start() {
		
    }
	
	/// <summary>
	/// Fills m_oPlayerData and m_oGameController and creates the two display objects, which every
	/// other method dereferences, so no other method works until this has run.
	/// </summary>
	public void Initialize() {
      m_oPlayerData = DataCache.getPlayerData();
		m_iLevelSelected = DataCache.getLevelSelected ();

		m_oGameController = DataCache.getGameController();

		// Each TEMP_* value above zero is taken back off its matching level attribute and then
		// reset to zero, so the boost does not carry into the next attempt.
		if(m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_ATTACK ) > 0)
		{
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL,  -m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_ATTACK ));
			m_oPlayerData.SetAttribValue( DEFS.ATTRIBS.TEMP_ATTACK, 0 );
		}
		if( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_MAGIC ) > 0 )
		{
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL,  -m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_MAGIC ));
			m_oPlayerData.SetAttribValue( DEFS.ATTRIBS.TEMP_MAGIC, 0 );
		}
		if( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_DEFENSE ) > 0 )
		{
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL,  -m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_DEFENSE ));
			m_oPlayerData.SetAttribValue( DEFS.ATTRIBS.TEMP_DEFENSE, 0 );
		}
		if( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_HEALTH ) > 0 )
		{  
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL,  -m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_HEALTH ));
			// Health and mana also lose 5 quantity per boost point: with TEMP_HEALTH 2, the health
			// level drops by 2 and the health quantity drops by 10.
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY,  -(m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_HEALTH ) * 5) );
			m_oPlayerData.SetAttribValue( DEFS.ATTRIBS.TEMP_HEALTH, 0 );
		}
		if( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_MANA ) > 0 )
		{
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_LEVEL,  -m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_MANA ));
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY,  -(m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TEMP_MANA ) * 5) );
			m_oPlayerData.SetAttribValue( DEFS.ATTRIBS.TEMP_MANA, 0 );
		}
		
		gameObject.transform.position = new Vector3( 0.0f, 0.0f, 0.0f );
		m_oBlackPanel.SetActive( false );
		
		//Make HUD offset with gameobjects
		m_oDiamondsObject = (GameObject)Instantiate( Resources.Load("Prefabs/DiamondDisplay") );
		// The display is parented to the anchor, so localPosition is measured from the anchor's
		// corner; the energy display sits at y -30, below the diamonds at -11.
		m_oDiamondsObject.transform.parent = m_oGameController.m_oAnchorUpperRight.transform;
		m_oDiamondsObject.transform.localPosition = new Vector3( -1.0f, -11.0f, 0.0f );
		m_oDiamondsObject.GetComponent<DiamondDisplay>().UpdateValue();
		
		m_oEnergyObject = (GameObject)Instantiate( Resources.Load("Prefabs/EnergyDisplay") );
		m_oEnergyObject.transform.parent = m_oGameController.m_oAnchorUpperRight.transform;
		m_oEnergyObject.transform.localPosition = new Vector3( -1.0f, -30.0f, 0.0f );
		m_oEnergyObject.GetComponent<EnergyDisplay>().UpdateValue();
		
		displayDiamondsLeft();
		displayRecoveryMessage();
		displayEnergyLeft();
		
		m_iEnergyNeed = 1 + m_iLevelSelected/40;
		
		//Active energy hearths to show how many energies the level will do it have.
		for (int i = 0; i < 10; i++) {
			m_oHearths[i].SetActive(false);
		}
		for (int i = 0; i < m_iEnergyNeed; i++) {
			m_oHearths[i].SetActive(true);
		}
		
		//Change anim for sleep
		m_oReanimatorHands.GetComponent<tk2dSpriteAnimator>().Stop();
		m_oReanimatorHands.GetComponent<tk2dSpriteAnimator>().enabled = false;
		m_oReanimatorHands.GetComponent<tk2dSprite>().SetSprite("StanNurseDefibrillator01");

		if (!DataCache.SLOW_DEVICE) {
			Helpers.FadeInRecursive(m_oBackgroundPanel);
			Helpers.FadeInRecursive(m_oDiamondsObject);
			Helpers.FadeInRecursive(m_oEnergyObject);
		}

		// Routes the device back button to exitGame while this panel is up.
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.END_PANEL, new NoodleBackHandler.BackDelegate(exitGame));
		m_bCanDoSomething = true;
		
		displayDiamondsLeft();
	}
	
	// Display menu for when playing
	public void DisplayOutside( ) {
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.END_PANEL, new NoodleBackHandler.BackDelegate(exitGame));
		
		m_oBackgroundPanel.SetActive( true );
		m_oDiamondsObject.SetActive( true );
		m_oEnergyObject.SetActive( true );
		if (!DataCache.SLOW_DEVICE) {
			Helpers.FadeInRecursive( m_oBackgroundPanel );
			Helpers.FadeInRecursive( m_oDiamondsObject );
			Helpers.FadeInRecursive( m_oEnergyObject );
		}
		
		displayDiamondsLeft();
		m_bCanDoSomething = true;
	}

	/// <summary>
	/// Does the same re-show as DisplayOutside but sets the gate before refreshing the diamond
	/// count.
	/// </summary>
	void DisplayPanel() {
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.END_PANEL, new NoodleBackHandler.BackDelegate(exitGame));
		
		m_oBackgroundPanel.SetActive( true );
		m_oDiamondsObject.SetActive( true );
		m_oEnergyObject.SetActive( true );
		if (!DataCache.SLOW_DEVICE) {
			Helpers.FadeInRecursive( m_oBackgroundPanel );
			Helpers.FadeInRecursive( m_oDiamondsObject );
			Helpers.FadeInRecursive( m_oEnergyObject );
		}
		
		m_bCanDoSomething = true;
		
		displayDiamondsLeft();
	}
	
	/// <summary>
	/// The gate is cleared first, so no button reacts during the fade-out. The displays are
	/// destroyed at once on slow devices, or after their fade otherwise. The panel object itself is
	/// deactivated 0.3 s later through Deactive.
	/// </summary>
	void removePanel() {
		
		m_bCanDoSomething = false;
		
		Helpers.FadeOutRecursive( gameObject );
		
		if (DataCache.SLOW_DEVICE) {
			Destroy(m_oDiamondsObject);
			Destroy(m_oEnergyObject);
		} else {
			Helpers.FadeOutDestroyRecursive(m_oDiamondsObject);
			Helpers.FadeOutDestroyRecursive(m_oEnergyObject);
		}
		
		// Invoke finds the method by its string name, so renaming Deactive would stop this call
		// without any compile error.
		Invoke("Deactive", 0.3f );
	}
	
	private void Deactive() {
		gameObject.SetActive(false);
	}

	/// <summary>
	/// A revive costs 3 diamonds; the check "&gt; 2" means at least 3, so a player holding 3 ends
	/// with 0. Without enough diamonds, the diamond panel opens after 0.3 s and the gate stays
	/// closed until the panel is displayed again.
	/// </summary>
	public void buyStuffToRevive() {
		if (!m_bCanDoSomething)
			return;
		m_bCanDoSomething = false;
		
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		int playerDiamonds = m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_DIAMONDS );
		// The display is refreshed and the spend is recorded for achievements before the
		// level-specific recovery starts.
		if( playerDiamonds > 2 ) {
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, -3 );
			m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_USED, 3);
			m_oDiamondsObject.GetComponent<DiamondDisplay>().UpdateValue();
			displayDiamondsLeft();
			recoverPlayerAndContinue();
		} else {
			Invoke("openDiamondsDelay", 0.3f);
			if (!DataCache.SLOW_DEVICE) {
				Helpers.FadeOutRecursive( m_oBackgroundPanel );
			} else {
				m_oBackgroundPanel.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Hides the background, then creates a DiamondsPanel and passes it this panel so it can refer
	/// back to it.
	/// </summary>
	private void openDiamondsDelay() {
		m_oBackgroundPanel.SetActive(false);
		
		GameObject lEndPanel = (GameObject)Instantiate( Resources.Load("Prefabs/DiamondsPanel") );
		lEndPanel.GetComponent<DiamondsPanel>().displayFromEndPanel(this);
		
	}
	
	/// <summary>
	/// The 0.4 s delay lets the fade-out finish before openArmoryDelay hides the objects and
	/// creates the ArmoryPanel. On slow devices nothing fades, and the objects stay visible until
	/// then.
	/// </summary>
	public void openArmory() {
		if (!m_bCanDoSomething)
			return;
		m_bCanDoSomething = false;
		
		Invoke("openArmoryDelay", 0.4f);

		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		
		if (!DataCache.SLOW_DEVICE) {
			Helpers.FadeOutRecursive( m_oBackgroundPanel );
			Helpers.FadeOutRecursive( m_oDiamondsObject );
			Helpers.FadeOutRecursive( m_oEnergyObject );
		}
	}
	
	private void openArmoryDelay() {
		m_oBackgroundPanel.SetActive(false);
		m_oDiamondsObject.SetActive(false);
		m_oEnergyObject.SetActive(false);
		
		GameObject lEndPanel = (GameObject)Instantiate( Resources.Load("Prefabs/ArmoryPanel") );
		lEndPanel.GetComponent<ArmoryPanel>().DisplayFromEndPanel(this);
		
	}
	
	/// <summary>
	/// Counts a lost level for achievements and takes the level's energy cost through
	/// TimeController, using the level index read again from DataCache. It also sets the back
	/// handler to ignore presses, so a second back press during the scene load cannot run this
	/// again.
	/// </summary>
	public void exitGame() {
		if (!m_bCanDoSomething)
			return;
		NoodleBackHandler.setState(NoodleBackHandler.State.IGNORE_BACK_PRESS);
		m_bCanDoSomething = false;
		
		m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_LOSE, 1);
		
		int levelEnergy = LevelsDefinitions.getLevelEnergy(DataCache.getLevelSelected());
		
		TimeController.loseEnergy(levelEnergy);
		
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		SoundManager.SetNull();
		GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");
	}
	
	/// <summary>
	/// When energy is already at or above the total, the method returns before touching the gate,
	/// so other buttons stay usable.
	/// </summary>
	public void refillEnergy() {
		if (!m_bCanDoSomething)
			return;
		if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY) >= m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY)) {
			return;
		}
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		m_bCanDoSomething = false;
		
		int playerDiamonds = m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_DIAMONDS );
		// A refill costs 5 diamonds ("> 4"): with 7 diamonds the player keeps 2 and energy is set
		// to PLAYER_TOTAL_ENERGY. The gate reopens at once because the panel stays up.
		if (playerDiamonds > 4) {
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_DIAMONDS, -5 );
			m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DIAMONDS_USED, 5);
			displayDiamondsLeft();
			
			int totalEnergy = m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY);
			m_oPlayerData.SetAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY, totalEnergy );
			displayEnergyLeft();
			m_bCanDoSomething = true;
		} else {
			// On slow devices the background is not faded here; it stays visible until
			// openDiamondsDelay deactivates it.
			Invoke("openDiamondsDelay", 0.4f);
			if (!DataCache.SLOW_DEVICE) {
				Helpers.FadeOutRecursive( m_oBackgroundPanel );
			}
		}
	}
	
	private void displayDiamondsLeft() {
		m_oDiamondsObject.GetComponent<DiamondDisplay>().UpdateValue();
	}
	
	private void displayEnergyLeft() {
		m_oEnergyObject.GetComponent<EnergyDisplay>().UpdateValue();
	}
	
	/// <summary>
	/// Starts from a Spanish or English base message, then, by level type, appends to it, replaces
	/// it or leaves it as is. An empty string sent to Helpers.SetText clears the offer text.
	/// </summary>
	private void displayRecoveryMessage() {
		string strMessage = string.Empty;

		if (DataCache.m_eLanguageSelected==SystemLanguage.Spanish) {
			strMessage = "Usa 3 diamantes para recuperar la vida";
		}
		else {
			strMessage = "Use 3 Diamonds to refill life";
		}

		switch( LevelsDefinitions.getLevelType(m_iLevelSelected) ) {
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
				if (DataCache.m_eLanguageSelected==SystemLanguage.Spanish) {
					strMessage += " y obtener movimientos extra";
				}
				else {
					strMessage += " and get extra moves";
				}
				// For this level type the offer text is cleared when the enemy's life is at or
				// below zero.
				if( DataCache.getEnemyController().getEnemyLife() <= 0 )
					strMessage = string.Empty;
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
				if (DataCache.m_eLanguageSelected==SystemLanguage.Spanish) {
					strMessage += " y reiniciar el tiempo";
				}
				else {
					strMessage += " and reset time";
				}
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST:
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
				if (DataCache.m_eLanguageSelected==SystemLanguage.Spanish) {
					strMessage += " y obtener movimientos extra";
				}
				else {
					strMessage += " and get extra moves";
				}
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
				if (DataCache.m_eLanguageSelected==SystemLanguage.Spanish) {
					strMessage = "Usa 3 diamantes para obtener tiempo extra";
				}
				else {
					strMessage = "Use 3 Diamonds to get extra time";
				}
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:
				if (DataCache.m_eLanguageSelected==SystemLanguage.Spanish) {
					strMessage = "Usa 3 diamantes para obtener movimientos extra";
				}
				else {
					strMessage = "Use 3 Diamonds to get extra moves";
				}
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:
				if (DataCache.m_eLanguageSelected==SystemLanguage.Spanish) {
					strMessage += " y conseguir un totem extra";
				}
				else {
					strMessage += " and get an extra totem";
				}
				// The text is cleared when GetTotemsToDestroy is greater than or equal to
				// GetTotemsDestroyed; for example, 5 to destroy and 3 destroyed clears it.
				if( DataCache.getGameController().GetTotemsToDestroy() >= DataCache.getGameController().GetTotemsDestroyed() ) {
					strMessage = string.Empty;
				}
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:
				if (DataCache.m_eLanguageSelected==SystemLanguage.Spanish) {
					strMessage = "Usa 3 diamantes para obtener tiempo extra";
				}
				else {
					strMessage = "Use 3 Diamonds to get extra time";
				}
				break;
		}
		Helpers.SetText( m_oRestartConditionText, strMessage );
	}
	
	/// <summary>
	/// Applies the reward for the level type through the game controller, and this must match the
	/// text from displayRecoveryMessage. Movement types add extra movements, time types call
	/// reduceTimeToZero, TOTEM_DESTROYER_SCORE gets an extra totem, and the other types add
	/// nothing.
	/// </summary>
	private void recoverPlayerAndContinue() {
		DEFS.LEVELS_TYPES l_iLevelType = LevelsDefinitions.getLevelType( m_iLevelSelected );
		switch( l_iLevelType ) {
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
				DataCache.getGameController().addExtraMovements();
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
				DataCache.getGameController().reduceTimeToZero();
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST:
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
				DataCache.getGameController().addExtraMovements();
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
				DataCache.getGameController().reduceTimeToZero();
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:
				DataCache.getGameController().addExtraMovements();
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:
				DataCache.getGameController().GetExtraTotem();
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:
				DataCache.getGameController().reduceTimeToZero();
				break;
		}
		
		PlayerController l_oPlayerController = DataCache.getPlayerController();
		
		// When the death animation has played, the defibrillator hands run first: the lose message
		// goes at 0.9 s and the revive at 1.2 s. Otherwise the message is removed at once and the
		// revive follows after 0.3 s.
		if (l_oPlayerController.m_bDeadAnimDisplayed) {
			//Display reanimation anim.
			m_oReanimatorHands.GetComponent<tk2dSpriteAnimator>().enabled = true;
			m_oReanimatorHands.GetComponent<tk2dSpriteAnimator>().Play();
			SoundManager.PlaySound(SoundManager.FX_LIST.FX_ELECTRIC_RESPAWN);
			Invoke("RecoverAndRemovePanel", 1.2f);
			
			//Remove over text few seconds before the other one
			Invoke("RemoveBefore", 0.9f);
		}
		else {
			RemoveBefore();
			Invoke("RecoverAndRemovePanel", 0.3f);
		}
	}

	private void RemoveBefore() {
		DataCache.getGameController().RemoveLoseMessage();
	}
	
	/// <summary>
	/// Restores life and mana, marks the game as unfinished and started again, then fades the panel
	/// away and plays the respawn sound.
	/// </summary>
	private void RecoverAndRemovePanel() {
		PlayerController l_oPlayerController = DataCache.getPlayerController();
		l_oPlayerController.recoverPlayerLife();
		l_oPlayerController.recoverPlayerManaDead();
		
		DataCache.getGameController().SetGameFinished( false );
		DataCache.getGameController().SetGameStarted( true );
		removePanel();
		SoundManager.StopFXEnd();
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_RESPAWN);
	}
	
	/// <summary>
	/// Turns on the BoxCollider of each of the six button objects; DisableButtons below turns the
	/// same six off.
	/// </summary>
	private void EnableButtons()
	{
		m_oRefillEnergyButton.GetComponent<BoxCollider>().enabled = true;
		m_oHelpButton.GetComponent<BoxCollider>().enabled = true;
		m_oReviveButton.GetComponent<BoxCollider>().enabled = true;
		m_oRetryButton.GetComponent<BoxCollider>().enabled = true;
		m_oArmoryButton.GetComponent<BoxCollider>().enabled = true;
		m_oExitButton.GetComponent<BoxCollider>().enabled = true;
	}
	
	private void DisableButtons()
	{
		m_oRefillEnergyButton.GetComponent<BoxCollider>().enabled = false;
		m_oHelpButton.GetComponent<BoxCollider>().enabled = false;
		m_oReviveButton.GetComponent<BoxCollider>().enabled = false;
		m_oRetryButton.GetComponent<BoxCollider>().enabled = false;
		m_oArmoryButton.GetComponent<BoxCollider>().enabled = false;
		m_oExitButton.GetComponent<BoxCollider>().enabled = false;
	}
}
