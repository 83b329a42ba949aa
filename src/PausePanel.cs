/*
 * Drives the in-battle pause screen: it shows the player's stats, element runes and power-up
 * slots, and it routes the pause menu's choices to resuming, retrying, quitting or opening the
 * coins, diamonds and keys shops. Start registers the panel with DataCache, caches the player data
 * and fills the labels once, so later changes to the stats are not shown unless Start runs again.
 * DisplayPanel and DisplayForCoins open the panel, and each choice handler checks
 * m_bCanDoSomething and then clears it so that a second tap is ignored until DisplayPanel sets it
 * again. The shop handlers fade out only the background panel and leave the black cover up, and
 * DisplayPanel's first branch depends on that state when it reopens the menu.
 */
using UnityEngine;

public class PausePanel : MonoBehaviour {

    /// <summary>
    /// Input gate read by every choice handler. ResumePause, RetryStage, ExitStage and the GetMore*
    /// methods set it to false, and only DisplayPanel sets it back to true. QuestionRetry and
    /// QuestionExit check it but do not clear it.
    /// </summary>
    public bool m_bCanDoSomething = true;
    /// <summary>
    /// Keeps the first ButtonSelect call silent. Start auto-selects slot 1 through that method, so
    /// the click sound plays only for later selections.
    /// </summary>
    private bool m_bFirstClick = true;

    public GameObject m_pBackgroundPanel;
    public GameObject m_oBlackCover;

    public GameObject m_oAttackText;
    public GameObject m_oDefenseText;
    public GameObject m_oMagicText;
    public GameObject m_oHealthText;
    public GameObject m_oManaText;

    public GameObject m_oFireIcon;
    public GameObject m_oWaterIcon;
    public GameObject m_oAirIcon;
    public GameObject m_oEarthIcon;

    public GameObject m_oFireText;
    public GameObject m_oWaterText;
    public GameObject m_oAirText;
    public GameObject m_oEarthText;

    //Power Ups
    public GameObject m_oPowerUp1Button;
    public GameObject m_oPowerUp2Button;
    public GameObject m_oPowerUp3Button;
    public GameObject m_oPowerUp4Button;

    public GameObject m_oPowerUp1Symbol;
    public GameObject m_oPowerUp2Symbol;
    public GameObject m_oPowerUp3Symbol;
    public GameObject m_oPowerUp4Symbol;

    public GameObject m_oPowerUpText;

    /// <summary>
    /// The slot contents that DisplayPowerUps reads from the player data. The SelectPowerUp methods
    /// read the player data again instead of using these fields.
    /// </summary>
    private PowerUpsDefinitions.POWERUPS_DATA m_eSelected1;
    private PowerUpsDefinitions.POWERUPS_DATA m_eSelected2;
    private PowerUpsDefinitions.POWERUPS_DATA m_eSelected3;
    private PowerUpsDefinitions.POWERUPS_DATA m_eSelected4;

    public GameObject m_oSelectorPowerUp;

    //Player 
    public GameObject m_oPlayerDummy;

    private PlayerData                  m_oPlayerData;

    // yes/no dialog
    private GameObject m_pGameObjectRestart;

    public void Start()
    {
        DataCache.SetPausePanel(this);
        m_oPlayerData = DataCache.getPlayerData();

        //update interface

        // character info
        Helpers.SetText(m_oAttackText,  m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ATTACK)               + string.Empty);
        Helpers.SetText(m_oDefenseText, m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_DEFENSE)           + string.Empty);
        // Health and mana show the boosted level, then "/", a line break and the separate quantity
        // attribute. For example, level 4 with modifier 1 and quantity 20 gives "5/\n20".
        Helpers.SetText(m_oHealthText,  m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL)  + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_HEALTH)        + "/\n" + m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY));
        Helpers.SetText(m_oMagicText,   m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL)   + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MAGIC)         + string.Empty);
        Helpers.SetText(m_oManaText,    m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MANA_LEVEL)    + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MANA)          + "/\n" + m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY));

        // runes
        Helpers.SetText(m_oFireText,    string.Empty + m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_FIRE_LEVEL));
        Helpers.SetText(m_oWaterText,   string.Empty + m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_WATER_LEVEL));
        Helpers.SetText(m_oAirText,     string.Empty + m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_AIR_LEVEL));
        Helpers.SetText(m_oEarthText,   string.Empty + m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_EARTH_LEVEL));

        // ELEMENT EQUIPED
        if (m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED) > 0) { m_oFireIcon.GetComponent<tk2dSprite>().SetSprite("ElementSignFireOn"); }
        else { m_oFireIcon.GetComponent<tk2dSprite>().SetSprite("ElementSignFireOff"); }

        if (m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.WATER_EQUIPED) > 0) { m_oWaterIcon.GetComponent<tk2dSprite>().SetSprite("ElementSignWaterOn"); }
        else { m_oWaterIcon.GetComponent<tk2dSprite>().SetSprite("ElementSignWaterOff"); }

        if (m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.AIR_EQUIPED) > 0) { m_oAirIcon.GetComponent<tk2dSprite>().SetSprite("ElementSignWindOn"); }
        else { m_oAirIcon.GetComponent<tk2dSprite>().SetSprite("ElementSignWindOff"); }

        if (m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.EARTH_EQUIPED) > 0) { m_oEarthIcon.GetComponent<tk2dSprite>().SetSprite("ElementSignEarthOn"); }
        else { m_oEarthIcon.GetComponent<tk2dSprite>().SetSprite("ElementSignEarthOff"); }

        m_oBlackCover.transform.localScale = new Vector3(300f, 300f, 1);

        // POWER UPS
        DisplayPowerUps();
        SelectPowerUp1();

    }

    /// <summary>
    /// Opens the pause layer with the coins shop on top of it instead of the menu. The player dummy
    /// is reloaded, the panel is moved to the origin and activated, and the cover is tweened to 40%
    /// black. The background panel stays hidden, so closing the shop and calling DisplayPanel takes
    /// the branch that only brings the background back.
    /// </summary>
    public void DisplayForCoins() {

        m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
        gameObject.transform.localPosition = new Vector3(0, 0, 0);
        gameObject.SetActive(true);

        // Go.defaultEaseType is a global setting in the tween library, so it also affects tweens
        // created elsewhere after this point.
        Go.defaultEaseType = GoEaseType.Linear;
        GoTween tween = new GoTween(m_oBlackCover.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0.4f)));
        Go.addTween(tween);
        

        m_pBackgroundPanel.SetActive(false);

        DataCache.getGameController().m_oCoinsPanel.SetActive(true);
        Helpers.FadeInRecursiveActive(DataCache.getGameController().m_oCoinsPanel.gameObject);

        DataCache.getGameController().m_oCoinsPanel.GetComponent<CoinsPanel>().displayFromTopPausePanel();
    }



    /// <summary>
    /// Reopens the menu and sets the input gate back to true. If the background is hidden while the
    /// cover is still active, a shop panel opened from here is being closed, so only the background
    /// is turned back on. Otherwise the whole panel is shown and the cover fades to 40% black over
    /// 0.3 seconds.
    /// </summary>
    public void DisplayPanel() {

        m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();

        m_bCanDoSomething = true;

        if (!m_pBackgroundPanel.activeSelf && m_oBlackCover.activeSelf) {

            m_pBackgroundPanel.SetActive(true);
            // On devices flagged as slow the background simply appears, without the recursive
            // fade-in.
            if (DataCache.SLOW_DEVICE == false)
                Helpers.FadeInRecursive(m_pBackgroundPanel);
        }
        else {
            gameObject.transform.localPosition = new Vector3(0, 0, 0);
            gameObject.SetActive(true);
            m_oBlackCover.SetActive(true);

            Go.defaultEaseType = GoEaseType.Linear;
            GoTween tween = new GoTween(m_oBlackCover.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0.4f)));
            Go.addTween(tween);

            m_pBackgroundPanel.SetActive(true);

            if (DataCache.SLOW_DEVICE == false)
                Helpers.FadeInRecursive(m_pBackgroundPanel);
        }

        // Changes the back-button handler state to GAME_PAUSE_DIALOG after 0.1 seconds, whereas
        // DeletePause sets the same state at once.
        NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.GAME_PAUSE_DIALOG, 0.1f);
    }

    private void hidePausePanel() {
        m_oBlackCover.SetActive(false);
        m_pBackgroundPanel.SetActive(false);
    }

    /// <summary>
    /// Used by the shop openers. It fades the background out and then switches it off after 0.3
    /// seconds, and it leaves the black cover on. Invoke finds TurnOffBackgroundPanel by its string
    /// name, so renaming that method would silently stop it being called.
    /// </summary>
    private void HidPausePanelShowOther() {
        Helpers.FadeOutRecursive(m_pBackgroundPanel);
        Invoke("TurnOffBackgroundPanel", 0.3f);
    }

    private void TurnOffBackgroundPanel() {
        m_pBackgroundPanel.SetActive(false);
    }

    public void DeletePause() {
        hidePausePanel();
        NoodleBackHandler.setState(NoodleBackHandler.State.GAME_PAUSE_DIALOG);
    }
    
    // CHOICES
    public void ResumePause() {

        // Returns without doing anything if another choice has already been taken since the menu
        // was last shown.
        if (m_bCanDoSomething == false)
            return;

        m_bCanDoSomething = false;

        hidePausePanel();
        // Unpausing happens through the game controller after both layers are hidden.
        DataCache.getGameController().SetGamePaused(false);

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
    }

    private void QuestionRetry() {

        if (m_bCanDoSomething == false)
            return;

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        // The confirmation dialog is created from a Resources prefab and kept in a field because
        // RetryStage later hides it. It is parented under the middle-center anchor after Display
        // has run.
        m_pGameObjectRestart = (GameObject)Instantiate(Resources.Load("Prefabs/QuestionRestart"));
        m_pGameObjectRestart.GetComponent<QuestionRestart>().Display();
        m_pGameObjectRestart.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;
    }

    public void RetryStage() {

        if (m_bCanDoSomething == false)
            return;

        m_bCanDoSomething = false;

        // If DataCache.m_bEnergyRemove is true, the battle scene is reloaded straight away without
        // checking or taking any energy.
        if (DataCache.m_bEnergyRemove == true) {

            m_pGameObjectRestart.SetActive(false);

            m_oPlayerData.SaveData();
            // The player data is saved and SoundManager.SetNull is called before the new scene
            // loads. The same order is used in the energy-checked path below.
            SoundManager.SetNull();
            GameEnvironment.Instance.SceneManager.LoadScreen("BattleScene");
        }
        else {

            int iPlayerEnergy = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY);
            // A retry needs twice the level's energy to be available but takes only half of that
            // amount, which is the level's own cost. For example, a level cost of 5 requires at
            // least 10 energy and takes 5. With 9 energy, the refill panel opens and the pause
            // layers are hidden.
            int iEnergyNeeded = LevelsDefinitions.getLevelEnergy(DataCache.getLevelSelected()) * 2;

            m_pGameObjectRestart.SetActive(false);

            if (iPlayerEnergy >= iEnergyNeeded) {

                TimeController.loseEnergy(iEnergyNeeded / 2);

                m_oPlayerData.SaveData();
                SoundManager.SetNull();
                GameEnvironment.Instance.SceneManager.LoadScreen("BattleScene");
            }
            else {
                GameObject pRefillEnergyPanel = (GameObject)Instantiate(Resources.Load("Prefabs/RefillEnergyPanel"));
                pRefillEnergyPanel.GetComponent<RefillEnergyPanel>().displayFromTopPausePanel();
                hidePausePanel();
            }
        }

        // Whichever branch runs, the click sound plays and the levels-lost achievement counter
        // goes up by 1, including when only the refill panel opened.
        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
        m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_LOSE, 1);
    }

    private void QuestionExit() {

        if (m_bCanDoSomething == false)
            return;

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        // The quit confirmation is instantiated fresh on each call and parented under the same
        // anchor as the retry dialog. No reference to it is kept here.
        GameObject pQuestionQuest = (GameObject)Instantiate(Resources.Load("Prefabs/QuestionQuest"));
        pQuestionQuest.GetComponent<QuestionQuest>().Display();
        pQuestionQuest.transform.parent = DataCache.getGameController().m_oAnchorMiddleCenter.transform;

    }

    public void ExitStage() {

        if (m_bCanDoSomething == false)
            return;

        // Leaving a stage takes the level's full energy cost, then loads the map scene and counts
        // one level lost.
        int iEnergyNeeded = LevelsDefinitions.getLevelEnergy(DataCache.getLevelSelected());

        TimeController.loseEnergy(iEnergyNeeded);

        m_bCanDoSomething = false;
        SoundManager.SetNull();
        GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
        m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_LOSE, 1);
    }

    /// <summary>
    /// Each GetMore* method closes the gate, opens its shop and fades out only the background.
    /// Since the cover stays active, DisplayPanel can later restore the menu without repeating the
    /// cover tween.
    /// </summary>
    public void GetMoreCoins() {

        if (m_bCanDoSomething == false)
            return;

        m_bCanDoSomething = false;

        OpenCoinsDelay();

        HidPausePanelShowOther();
    }

    private void OpenCoinsDelay() {

        // The coins panel already exists on the game controller and is only activated and faded in
        // here. The diamonds and keys panels, by contrast, are instantiated from prefabs each
        // time.
        DataCache.getGameController().m_oCoinsPanel.SetActive(true);
        Helpers.FadeInRecursiveActive(DataCache.getGameController().m_oCoinsPanel.gameObject);

        DataCache.getGameController().m_oCoinsPanel.GetComponent<CoinsPanel>().displayFromTopPausePanel();

    }

    public void GetMoreDiamonds() {

        if (m_bCanDoSomething == false)
            return;

        m_bCanDoSomething = false;

        OpenDiamondsDelay();

        HidPausePanelShowOther();

    }

    private void OpenDiamondsDelay() {

        GameObject pDiamondsPanel = (GameObject)Instantiate(Resources.Load("Prefabs/DiamondsPanel"));
        // The panel is passed this component, and the keys panel below is handled the same way, so
        // the shop holds a reference back to this menu.
        pDiamondsPanel.GetComponent<DiamondsPanel>().displayFromPausePanel(this);
    }

    public void GetMoreKeys() {

        if (m_bCanDoSomething == false)
            return;

        m_bCanDoSomething = false;

        OpenKeysDelay();

        HidPausePanelShowOther();
    }

    private void OpenKeysDelay() {

        GameObject pKeysPanel = (GameObject)Instantiate(Resources.Load("Prefabs/KeysPanel"));
        pKeysPanel.GetComponent<KeysPanel>().displayFromTopPausePanel(this);
    }

    public void GetMoreEnergy() {
    }

    //Power Ups

    private void DisplayPowerUps() {

        // Slots are unlocked according to the player level. A locked slot 2, 3 or 4 gets the
        // "Jewel16" button sprite and has its symbol hidden. Slot 1 has no locked branch, so if it
        // were locked it would keep whatever sprite the scene gives it.
        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        //PU1
        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 1) == true) {
            m_eSelected1 = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1);
            PowerUpsPanel.SetSpriteSymbol(m_eSelected1, m_oPowerUp1Symbol.GetComponent<tk2dSprite>());
        }

        //PU2
        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 2) == true) {
            m_eSelected2 = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2);
            PowerUpsPanel.SetSpriteSymbol(m_eSelected2, m_oPowerUp2Symbol.GetComponent<tk2dSprite>());
        }
        else {
            m_oPowerUp2Button.GetComponent<tk2dSprite>().SetSprite("Jewel16");
            m_oPowerUp2Symbol.SetActive(false);
        }

        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 3) == true) {
            m_eSelected3 = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3);
            PowerUpsPanel.SetSpriteSymbol(m_eSelected3, m_oPowerUp3Symbol.GetComponent<tk2dSprite>());
        }
        else {
            m_oPowerUp3Button.GetComponent<tk2dSprite>().SetSprite("Jewel16");
            m_oPowerUp3Symbol.SetActive(false);
        }


        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 4) == true) {
            m_eSelected4 = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4);
            PowerUpsPanel.SetSpriteSymbol(m_eSelected4, m_oPowerUp4Symbol.GetComponent<tk2dSprite>());
        }
        else {
            m_oPowerUp4Button.GetComponent<tk2dSprite>().SetSprite("Jewel16");
            m_oPowerUp4Symbol.SetActive(false);
        }

    }

    /// <summary>
    /// Slot 1 is selected without a level check. The description is set, then the selector is
    /// reparented to the button at local offset (0, -2, 0) so that it follows the button, and then
    /// the symbol is redrawn from the stored selection.
    /// </summary>
    public void SelectPowerUp1() {

        ButtonSelect((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1));

        m_oSelectorPowerUp.transform.parent = m_oPowerUp1Button.transform;
        m_oSelectorPowerUp.transform.localPosition = new Vector3(0f, -2f, 0f);

        PowerUpsPanel.SetSpriteSymbol((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1), m_oPowerUp1Symbol.GetComponent<tk2dSprite>());

    }

    public void SelectPowerUp2() {

        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        // An unlocked slot shows its power-up description. A locked slot shows a hard-coded unlock
        // message instead, in Spanish or otherwise in English. In either case the selector moves
        // onto the slot.
        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 2) == true) {
            ButtonSelect((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2));

            PowerUpsPanel.SetSpriteSymbol((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2), m_oPowerUp2Symbol.GetComponent<tk2dSprite>());
        }
        else {

            switch (DataCache.m_eLanguageSelected) {
                case SystemLanguage.Spanish:
                    // The level in this message is part of the string and is not read from
                    // IsSlotUnlocked, so if the unlock level changes, the text in all three
                    // SelectPowerUp methods has to be edited as well.
                    Helpers.SetText(m_oPowerUpText, "Disponible en nivel 10");
                    break;
                default:
                    Helpers.SetText(m_oPowerUpText, "Available at Level 10");
                    break;
            }
        }

        m_oSelectorPowerUp.transform.parent = m_oPowerUp2Button.transform;
        m_oSelectorPowerUp.transform.localPosition = new Vector3(0f, -2f, 0f);
    }

    public void SelectPowerUp3() {

        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 3) == true) {
            ButtonSelect((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3));

            PowerUpsPanel.SetSpriteSymbol((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3), m_oPowerUp3Symbol.GetComponent<tk2dSprite>());
        }
        else {

            switch (DataCache.m_eLanguageSelected) {
                case SystemLanguage.Spanish:
                    Helpers.SetText(m_oPowerUpText, "Disponible en nivel 15");
                    break;
                default:
                    Helpers.SetText(m_oPowerUpText, "Available at Level 15");
                    break;
            }

        }

        m_oSelectorPowerUp.transform.parent = m_oPowerUp3Button.transform;
        m_oSelectorPowerUp.transform.localPosition = new Vector3(0f, -2f, 0f);

    }

    public void SelectPowerUp4() {

        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 4) == true) {
            ButtonSelect((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4));

            PowerUpsPanel.SetSpriteSymbol((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4), m_oPowerUp4Symbol.GetComponent<tk2dSprite>());
        }
        else {

            switch (DataCache.m_eLanguageSelected) {
                case SystemLanguage.Spanish:
                    Helpers.SetText(m_oPowerUpText, "Disponible en nivel 20");
                    break;
                default:
                    Helpers.SetText(m_oPowerUpText, "Available at Level 20");
                    break;
            }

        }

        m_oSelectorPowerUp.transform.parent = m_oPowerUp4Button.transform;
        m_oSelectorPowerUp.transform.localPosition = new Vector3(0f, -2f, 0f);

    }


    /// <summary>
    /// Builds the text block for a power-up. GetFieldUsesForPU maps the power-up to the field
    /// holding its use counter, and both the current level and the uses left to the next level are
    /// worked out from that single counter. The block has the description, a line break and the
    /// effect at that level, plus a "Level N - X uses" line only when more than zero uses remain.
    /// </summary>
    private void ButtonSelect(PowerUpsDefinitions.POWERUPS_DATA _eType) {

        PowerUpsDefinitions.POWERUPS_DATA ePUUses = PowerUpsDefinitions.GetFieldUsesForPU(_eType);

        string sText = PowerUpsDefinitions.GetPowerUpDescriptionSingle(_eType, false);
        string sEffect = PowerUpsDefinitions.GetPowerUpEffect(_eType, PowerUpsDefinitions.GetPULevelBasedOnUses(DataCache.getPlayerData().GetPowerUpValue(ePUUses)));
        string sNextLevel = string.Empty;

        int iUsesLeftToNextLevel = PowerUpsDefinitions.GetUsesLeftToNextLevel(DataCache.getPlayerData().GetPowerUpValue(ePUUses));

        if (iUsesLeftToNextLevel > 0) {
            switch (DataCache.m_eLanguageSelected) {
                case SystemLanguage.Spanish:
                    sNextLevel = "\nNivel " + PowerUpsDefinitions.GetPULevelBasedOnUses(DataCache.getPlayerData().GetPowerUpValue(ePUUses)) + " - " + iUsesLeftToNextLevel + " Usos para el siguiente nivel";
                    break;
                default:
                    sNextLevel = "\nLevel " + PowerUpsDefinitions.GetPULevelBasedOnUses(DataCache.getPlayerData().GetPowerUpValue(ePUUses)) + " - " + iUsesLeftToNextLevel + " Uses to next level";
                    break;
            }
        }

        Helpers.SetText(m_oPowerUpText, sText + "\n" + sEffect + string.Empty + sNextLevel);

        // The click sound is skipped only on the very first call, which is the automatic slot 1
        // selection made from Start.
        if (m_bFirstClick == false)
            SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        m_bFirstClick = false;

    }

    private void ConfirmQuestionExtit() {
    }

    private void CancelQuestionExit() {
    }

    ///////////////////////////////////
} //END
