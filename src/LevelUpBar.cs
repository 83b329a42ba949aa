/*
 * Shows the experience gained after a stage and animates it into the player's level bar. Start
 * computes the reward once, records it for the total-experience achievement, scales it down for
 * some level types and either closes the panel at once or locks the continue button. After a
 * one-second delay, Update moves the reward into the player's experience in chunks each frame and
 * levels up whenever the target is reached. Each level-up pauses the transfer until its rising
 * sprite finishes. When the pool is empty the experience is saved and the continue button is
 * unlocked.
 */
using UnityEngine;


public class LevelUpBar : MonoBehaviour
{
    /// <summary>
    /// Cleared while a level-up sprite is tweening, so Update stops transferring until
    /// FinishLevelUpSprite sets it again.
    /// </summary>
    bool m_bContinue = true;

    public GameObject m_oPlayerExp;
    public GameObject m_oYellowBar;
    public GameObject m_oExpWin;
    public GameObject m_oPlayerDummyLevel;
    public GameObject m_oPlayerPointsToLvlUp;
    public GameObject m_oContinueButton;
    public GameObject m_oContinueText;
    public GameObject m_oExpPanel;

    /// <summary>
    /// Experience still waiting to be moved into m_iPlayerExp; it counts down to zero in Update.
    /// </summary>
    int m_iExpForPlayer;
    int m_iPlayerLevel;
    int m_iPlayerExp;
    int m_iPlayerExpNeed;

    /// <summary>
    /// Set only by ExpEventEnabled, one second after Start, so the bar holds still before it begins
    /// to fill.
    /// </summary>
    bool m_bEnabled = false;
    PlayerData m_oPlayerData = null;

    /// <summary>
    /// Makes a second Start call a no-op, so the reward is never computed or counted twice.
    /// </summary>
    bool m_bInitialized = false;

    // Use this for initialization
    void Start()
    {
        if (m_bInitialized)
            return;

        m_bInitialized = true;

        m_oPlayerData = DataCache.getPlayerData();

        ////////////////
        // Handle exp to add
        m_iExpForPlayer = DataCache.m_iExpWin * (1 + (m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_EXPERIENCE) / 50));
        // The pending win is consumed here, so a later read of DataCache.m_iExpWin sees zero.
        DataCache.m_iExpWin = 0;

        m_iPlayerLevel = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        switch (DataCache.m_eLanguageSelected)
        {
            case SystemLanguage.Spanish:
                Helpers.SetText(m_oPlayerDummyLevel, "Nivel " + m_iPlayerLevel);
                break;

            case SystemLanguage.French:
                Helpers.SetText(m_oPlayerDummyLevel, "Niveau " + m_iPlayerLevel);
                break;

            case SystemLanguage.German:
                Helpers.SetText(m_oPlayerDummyLevel, "Ebene " + m_iPlayerLevel);
                break;

            case SystemLanguage.Russian:
                Helpers.SetText(m_oPlayerDummyLevel, "уровня " + m_iPlayerLevel);
                break;

            default:
                Helpers.SetText(m_oPlayerDummyLevel, "Level " + m_iPlayerLevel);
                break;
        }

        m_iPlayerExp = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE);
        m_iPlayerExpNeed = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE_TARGET);

        // The achievement receives the amount before the level-type reduction below, so it counts
        // the full modded reward.
        m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_EXP, m_iExpForPlayer);

        UpdateExpLabel();

        UpdateBarFrameStatus();

        int levelToUse = DataCache.getLevelSelected();

        // Fetch quest, totem destroyer and monster battle stages grant only part of the reward,
        // and that part grows with the selected level: 25% below 20, up to 80% from 150 on. For
        // example, 1000 experience on monster battle level 45 becomes (int)(1000 * 0.45) = 450.
        // Other level types keep the full amount.
        if (levelToUse < 20)
        {
            switch (LevelsDefinitions.getLevelType(DataCache.getLevelSelected()))
            {
                case DEFS.LEVELS_TYPES.FETCHQUEST:
                case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
                case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
                    m_iExpForPlayer = (int)(m_iExpForPlayer * 0.25f);
                    break;
            }
        }
        else if (levelToUse < 40)
        {
            switch (LevelsDefinitions.getLevelType(DataCache.getLevelSelected()))
            {
                case DEFS.LEVELS_TYPES.FETCHQUEST:
                case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
                case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
                    m_iExpForPlayer = (int)(m_iExpForPlayer * 0.35f);
                    break;
            }
        }
        else if (levelToUse < 60)
        {
            switch (LevelsDefinitions.getLevelType(DataCache.getLevelSelected()))
            {
                case DEFS.LEVELS_TYPES.FETCHQUEST:
                case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
                case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
                    m_iExpForPlayer = (int)(m_iExpForPlayer * 0.45f);
                    break;
            }
        }
        else if (levelToUse < 80)
        {
            switch (LevelsDefinitions.getLevelType(DataCache.getLevelSelected()))
            {
                case DEFS.LEVELS_TYPES.FETCHQUEST:
                case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
                case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
                    m_iExpForPlayer = (int)(m_iExpForPlayer * 0.55f);
                    break;
            }
        }
        else if (levelToUse < 100)
        {
            switch (LevelsDefinitions.getLevelType(DataCache.getLevelSelected()))
            {
                case DEFS.LEVELS_TYPES.FETCHQUEST:
                case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
                case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
                    m_iExpForPlayer = (int)(m_iExpForPlayer * 0.65f);
                    break;
            }
        }
        else if (levelToUse < 150)
        {
            switch (LevelsDefinitions.getLevelType(DataCache.getLevelSelected()))
            {
                case DEFS.LEVELS_TYPES.FETCHQUEST:
                case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
                case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
                    m_iExpForPlayer = (int)(m_iExpForPlayer * 0.75f);
                    break;
            }
        }
        else
        {
            switch (LevelsDefinitions.getLevelType(DataCache.getLevelSelected()))
            {
                case DEFS.LEVELS_TYPES.FETCHQUEST:
                case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
                case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
                    m_iExpForPlayer = (int)(m_iExpForPlayer * 0.8f);
                    break;
            }
        }

        // Clamps a negative result to zero, so a negative win is treated like no win.
        if (m_iExpForPlayer <= 0)
        {
            m_iExpForPlayer = 0;
        }

        if (m_oExpWin != null)
        {
            Helpers.SetText(m_oExpWin, Helpers.ProcessIntValue(m_iExpForPlayer));
        }

        // With nothing to transfer in the game scene, the panel hides itself and the win panel
        // opens after one second through DelayActive.
        if (m_iExpForPlayer < 1)
        {

            if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE)
            {
                Invoke("DelayActive", 1.0f);
                m_oExpPanel.GetComponent<ExpPanel>().m_bCancelActive = true;

                m_oExpPanel.GetComponent<ExpPanel>().m_pPanel.SetActive(false);
            }
        }
        else
        {
            ////////////////
            // Block play until finish
            if (m_oContinueButton != null && m_iExpForPlayer > 0)
            {
                // Turning off the collider makes the continue button unclickable, and the
                // half-transparent sprite and text show that it is locked until Update has
                // finished the transfer.
                m_oContinueButton.GetComponent<BoxCollider>().enabled = false;
                m_oContinueButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.5f);

                Color check = m_oContinueText.GetComponent<tk2dTextMesh>().color;
                m_oContinueText.GetComponent<tk2dTextMesh>().color = new Color(check.r, check.g, check.b, 0.65f);
            }

            // The transfer starts only when this one-second timer sets m_bEnabled.
            Invoke("ExpEventEnabled", 1.0f);
        }
    }

    void DelayActive()
    {
        // Opens the win panel in place of this one when there was no experience to show.
        DataCache.getGameController().m_oWinPanel.SetActive(true);
        DataCache.getGameController().m_oWinPanel.GetComponent<WinPanel>().DisplayPanel();
    }

    void ExpEventEnabled()
    {
        m_bEnabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (!m_bEnabled)
            return;

        if (!m_bContinue)
            return;

        if (m_iExpForPlayer > 0)
        {
            // The chunk size grows with the remaining pool, so large rewards drain quickly. For
            // example, 1050 moves 200 and leaves 850, then 42 frames of 20 and a final clamped 10.
            int iDiff = 0;

            if (m_iExpForPlayer > 99999)
                iDiff = 20000;
            else
                if (m_iExpForPlayer > 9999)
                    iDiff = 2000;
                else
                    if (m_iExpForPlayer > 999)
                        iDiff = 200;
                    else
                        iDiff = 20;

            if (m_iExpForPlayer < iDiff)
                iDiff = m_iExpForPlayer;

            m_iExpForPlayer -= iDiff;
            m_iPlayerExp += iDiff;

            // Only one level-up can happen per frame, and it pauses the transfer while its sprite
            // animates. Any experience above the target carries into the next level.
            if (m_iPlayerExp >= m_iPlayerExpNeed)
            {
                m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL, 1);
                // The new target is read from PLAYER_EXPERIENCE_TARGET only after this call.
                m_oPlayerData.ReCalculateLevelExp();

                DisplayLevelUpSprite();

                // The same GetLvlUpPoints amount is added both to the spendable points and to the
                // level-points achievement.
                m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, m_oPlayerData.GetLvlUpPoints());

                // PLAYER_LEVEL_POINT ACHIEVEMENT
                m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTAL_LEVEL_POINTS, m_oPlayerData.GetLvlUpPoints());

                Helpers.SetText(m_oPlayerPointsToLvlUp, "" + m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS));

                m_oExpPanel.GetComponent<ExpPanel>().EnableButtonsGraphics();

                // For example, 1250 against a target of 1200 leaves 50 toward the next level.
                m_iPlayerExp = m_iPlayerExp - m_iPlayerExpNeed;

                m_iPlayerExpNeed = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE_TARGET);

                int iPlayerLevel = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

                switch (DataCache.m_eLanguageSelected)
                {
                    case SystemLanguage.Spanish:
                        Helpers.SetText(m_oPlayerDummyLevel, "Nivel " + iPlayerLevel);
                        break;

                    case SystemLanguage.French:
                        Helpers.SetText(m_oPlayerDummyLevel, "Niveau " + iPlayerLevel);
                        break;

                    case SystemLanguage.German:
                        Helpers.SetText(m_oPlayerDummyLevel, "Ebene " + iPlayerLevel);
                        break;

                    case SystemLanguage.Russian:
                        Helpers.SetText(m_oPlayerDummyLevel, "уровня " + iPlayerLevel);
                        break;

                    default:
                        Helpers.SetText(m_oPlayerDummyLevel, "Level " + iPlayerLevel);
                        break;
                }
            }

            if (m_iExpForPlayer <= 0)
            {
                m_iExpForPlayer = 0;

                // The player's experience attribute is written only once, when the pool is empty.
                // The level and points attributes are updated at each level-up.
                m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.PLAYER_EXPERIENCE, m_iPlayerExp);


                // In the game scene the button becomes clickable again, but it is fully opaque
                // only after the tutorial has finished.
                if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE)
                {
                    ////////////////
                    // Activate button to continue
                    m_oContinueButton.GetComponent<BoxCollider>().enabled = true;
                }

                if (m_oExpPanel != null && m_oExpPanel.GetComponent<ExpPanel>().m_bTutorialFinished && DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE)
                {

                    ////////////////
                    // Change color to continue
                    m_oContinueButton.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);

                    Color check = m_oContinueText.GetComponent<tk2dTextMesh>().color;
                    m_oContinueText.GetComponent<tk2dTextMesh>().color = new Color(check.r, check.g, check.b, 1.0f);
                }
            }

            UpdateBarFrameStatus();

            UpdateExpLabel();
        }
    }

    void UpdateBarFrameStatus()
    {
        // Fill fraction of the bar, clamped at 1; for example, 300 of 1200 gives an x scale of
        // 0.25. The y scale of 1.2 is fixed.
        float fExpVal = m_iPlayerExp / (float)m_iPlayerExpNeed;

        if (fExpVal > 1.0f)
            fExpVal = 1.0f;

        m_oYellowBar.transform.localScale = new Vector3(fExpVal, 1.2f, 1);
    }

    void UpdateExpLabel()
    {
        // Writes the label as current experience over target, each formatted through
        // Helpers.ProcessIntValue.
        m_oPlayerExp.GetComponent<tk2dTextMesh>().text = Helpers.ProcessIntValue(m_iPlayerExp) + "/" + Helpers.ProcessIntValue(m_iPlayerExpNeed);
    }

    void DisplayLevelUpSprite()
    {
        // Pauses Update's transfer until the tween callback runs.
        m_bContinue = false;

        GameObject oLvlUpItem = (GameObject)Instantiate(Resources.Load("Prefabs/LevelUp"));
        oLvlUpItem.transform.parent = gameObject.transform;
        oLvlUpItem.transform.position = new Vector3(0, -2.0f, 0);

        // Moves the sprite 20 units up over one second, then FinishLevelUpSprite resumes the
        // transfer and destroys the sprite.
        GoTween oTween = new GoTween(oLvlUpItem.transform, 1.0f, new GoTweenConfig().position(new Vector3(0, oLvlUpItem.transform.position.y + 20, 0), false), c => FinishLevelUpSprite(oLvlUpItem));
        Go.addTween(oTween);

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_LVL_UP);
    }

    void FinishLevelUpSprite(GameObject _oItem)
    {
        // Resumes the transfer that DisplayLevelUpSprite paused, then removes the spawned sprite.
        m_bContinue = true;

        Destroy(_oItem);
    }
}
