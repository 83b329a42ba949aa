/*
 * Runs the in-game row of up to four power-up buttons that the player buys with coins. Start reads
 * each slot's chosen power-up type and the player's level from DataCache. For each unlocked slot
 * it derives a level from the stored use count and a price from type and level, then hides buttons
 * past the number of unlocked slots. UsePowerupN checks the game state and the coins for slot N,
 * charges the price, records use counts, applies the effect through ExecuteAction and puts the
 * slot on cooldown. DisablePowerN dims the slot and starts a named coroutine that counts the timer
 * down in 0.1 s steps while the game is not paused. EnablePowerN restores the slot when the timer
 * reaches zero.
 */
using UnityEngine;
using System.Collections;

public class PowerUpsHUD : MonoBehaviour
{
    /// <summary>
    /// Button backgrounds for slots 1 to 4. Each needs a tk2dSprite, since Start picks its sprite
    /// by power-up family and DisablePowerN and EnablePowerN change its alpha. Start deactivates
    /// those past the unlocked-slot count.
    /// </summary>
    public GameObject m_oButton1 = null;
    public GameObject m_oButton2 = null;
    public GameObject m_oButton3 = null;
    public GameObject m_oButton4 = null;

    /// <summary>
    /// Price labels. Start writes the formatted price into them, and they fade out while the slot
    /// cools down.
    /// </summary>
    public GameObject m_oTextPrice1 = null;
    public GameObject m_oTextPrice2 = null;
    public GameObject m_oTextPrice3 = null;
    public GameObject m_oTextPrice4 = null;

    /// <summary>
    /// Icon objects whose tk2dSprite is set by SetPowerupSprite from the slot's type; they dim
    /// together with the button.
    /// </summary>
    public GameObject m_oGraphic1 = null;
    public GameObject m_oGraphic2 = null;
    public GameObject m_oGraphic3 = null;
    public GameObject m_oGraphic4 = null;

    /// <summary>
    /// Power-up type per slot, read once in Start from the PU_SELECTED_N entries of the player
    /// data; the stored int is cast straight to the enum.
    /// </summary>
    private PowerUpsDefinitions.POWERUPS_DATA m_ePower1Selected;
    private PowerUpsDefinitions.POWERUPS_DATA m_ePower2Selected;
    private PowerUpsDefinitions.POWERUPS_DATA m_ePower3Selected;
    private PowerUpsDefinitions.POWERUPS_DATA m_ePower4Selected;

	/// <summary>
	/// Coin price per slot, computed in Start from type and level. A locked slot keeps the default
	/// 0.
	/// </summary>
	int m_iPU1Value;
	int m_iPU2Value;
	int m_iPU3Value;
	int m_iPU4Value;

    /// <summary>
    /// Level per slot, derived in Start from the stored use count. UsePowerupN increments the uses
    /// later, but this field is not recomputed, so price, effect strength and cooldown keep the
    /// Start level for the life of this component.
    /// </summary>
    int m_iPU1Level;
    int m_iPU2Level;
    int m_iPU3Level;
    int m_iPU4Level;

    /// <summary>
    /// Seconds of cooldown left per slot. DisablePowerN sets it, the matching routine counts it
    /// down, and it is clamped to 0 when the cooldown ends.
    /// </summary>
    private float m_fTimer1;
    private float m_fTimer2;
    private float m_fTimer3;
    private float m_fTimer4;

    /// <summary>
    /// True when slot N may be used. It stays false for locked slots and is false while a cooldown
    /// runs.
    /// </summary>
    private bool m_bEnabled1;
    private bool m_bEnabled2;
    private bool m_bEnabled3;
    private bool m_bEnabled4;

    /// <summary>
    /// Coin icons beside the price labels; they fade out and back in together with the price.
    /// </summary>
    public GameObject m_oCoinPU1;
    public GameObject m_oCoinPU2;
    public GameObject m_oCoinPU3;
    public GameObject m_oCoinPU4;

    /// <summary>
    /// Countdown labels, hidden in Start and shown only during a cooldown.
    /// </summary>
    public GameObject m_oTimer1;
    public GameObject m_oTimer2;
    public GameObject m_oTimer3;
    public GameObject m_oTimer4;


    /// <summary>
    /// Cached at the end of Start and read by the cooldown routines for the pause state and by
    /// UsePowerup1 to open the pause panel, so it is null until Start has run.
    /// </summary>
    private GameController m_oGameController = null;
    public enum StateAction
    {
        NONE = 0,
        GET_FIRST_COLOR,
        BOMB
    };
    /// <summary>
    /// Each slot block runs only when IsSlotUnlocked accepts the player level and the slot number.
    /// A locked slot keeps its flag false and its level and price at 0, and its labels and sprites
    /// are left untouched.
    /// </summary>
    void Start()
    {

        m_ePower1Selected = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1);
        m_ePower2Selected = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2);
        m_ePower3Selected = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3);
        m_ePower4Selected = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4);

        m_bEnabled1 = false;
        m_bEnabled2 = false;
        m_bEnabled3 = false;
        m_bEnabled4 = false;

        int l_iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        // Counts unlocked slots; the switch below uses the count alone to decide how many buttons
        // stay visible.
        int l_iCounter = 0;

        if (PowerUpsDefinitions.IsSlotUnlocked(l_iPlayerLevel, 1))
        {
            l_iCounter++;
            // Chain for one slot: type → uses field from GetFieldUsesForPU → stored use count →
            // level → price. The same chain repeats for slots 2 to 4 with their own fields.
            m_iPU1Level = PowerUpsDefinitions.GetPULevelBasedOnUses(DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.GetFieldUsesForPU(m_ePower1Selected)));
            m_iPU1Value = PowerUpsDefinitions.GetPUMoneyValue(m_ePower1Selected, m_iPU1Level);
            Helpers.SetText(m_oTextPrice1, Helpers.ProcessIntValue(m_iPU1Value));
            SetPowerupSprite(m_oGraphic1, m_ePower1Selected);
            m_bEnabled1 = true;
            // The background comes from GetTypeColor, which maps a type to a family, so several
            // types share one background sprite.
            m_oButton1.GetComponent<tk2dSprite>().SetSprite(GetTypeColor(m_ePower1Selected));
        }
        if (PowerUpsDefinitions.IsSlotUnlocked(l_iPlayerLevel, 2))
        {
        	l_iCounter++;
            m_iPU2Level = PowerUpsDefinitions.GetPULevelBasedOnUses(DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.GetFieldUsesForPU(m_ePower2Selected)));
            m_iPU2Value = PowerUpsDefinitions.GetPUMoneyValue(m_ePower2Selected, m_iPU2Level);
            Helpers.SetText(m_oTextPrice2, Helpers.ProcessIntValue(m_iPU2Value));
            SetPowerupSprite(m_oGraphic2, m_ePower2Selected);
            m_bEnabled2 = true;
            m_oButton2.GetComponent<tk2dSprite>().SetSprite(GetTypeColor(m_ePower2Selected));
        }
        if (PowerUpsDefinitions.IsSlotUnlocked(l_iPlayerLevel, 3))
        {
        	l_iCounter++;
            m_iPU3Level = PowerUpsDefinitions.GetPULevelBasedOnUses(DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.GetFieldUsesForPU(m_ePower3Selected)));
            m_iPU3Value = PowerUpsDefinitions.GetPUMoneyValue(m_ePower3Selected, m_iPU3Level);
            Helpers.SetText(m_oTextPrice3, Helpers.ProcessIntValue(m_iPU3Value));
            SetPowerupSprite(m_oGraphic3, m_ePower3Selected);
            m_bEnabled3 = true;
            m_oButton3.GetComponent<tk2dSprite>().SetSprite(GetTypeColor(m_ePower3Selected));
        }
        if (PowerUpsDefinitions.IsSlotUnlocked(l_iPlayerLevel, 4))
        {
        	l_iCounter++;
            m_iPU4Level = PowerUpsDefinitions.GetPULevelBasedOnUses(DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.GetFieldUsesForPU(m_ePower4Selected)));
            m_iPU4Value = PowerUpsDefinitions.GetPUMoneyValue(m_ePower4Selected, m_iPU4Level);
            Helpers.SetText(m_oTextPrice4, Helpers.ProcessIntValue(m_iPU4Value));
            SetPowerupSprite(m_oGraphic4, m_ePower4Selected);
            m_bEnabled4 = true;
            m_oButton4.GetComponent<tk2dSprite>().SetSprite(GetTypeColor(m_ePower4Selected));
        }

        // Every countdown label starts hidden, including those of unlocked slots; only
        // DisablePowerN shows one.
        m_oTimer1.SetActive(false);
        m_oTimer2.SetActive(false);
        m_oTimer3.SetActive(false);
        m_oTimer4.SetActive(false);

        // Buttons are hidden from the end by count alone. With 2 unlocked slots, buttons 3 and 4
        // are hidden whichever slot numbers IsSlotUnlocked accepted. A count of 0, or any value
        // outside 1 to 4, hides all four.
        switch (l_iCounter)
        {
            case 0:
            default:
                {
                    m_oButton1.SetActive(false);
                	m_oButton2.SetActive(false);
                	m_oButton3.SetActive(false);
                	m_oButton4.SetActive(false);
                    break;
                }
            case 1:
                {
                	m_oButton2.SetActive(false);
                	m_oButton3.SetActive(false);
                	m_oButton4.SetActive(false);
                    break;
                }
            case 2:
                {
                	m_oButton3.SetActive(false);
                	m_oButton4.SetActive(false);
                    break;
                }
            case 3:
                {
                    m_oButton4.SetActive(false);
                    break;
                }
            case 4:
                {
                    break;
                }
        }

        // Fetched last. UsePowerup1's shortage path and every cooldown routine dereference this
        // field.
        m_oGameController = DataCache.getGameController();

    }

    /// <summary>
    /// Maps a power-up type to the name of its button background sprite. Types without a case, such
    /// as PU_HEAL_BLINDNESS, PU_HEAL_CHAIN_AREA and PU_HEAL_COLOR_CHAIN, fall to default and get
    /// the health background, as PU_HEAL does. Being static, it can be called without an instance.
    /// </summary>
    public static string GetTypeColor(PowerUpsDefinitions.POWERUPS_DATA _eType)
    {
        switch (_eType)
        {
            default:
            case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL: return "PowerUpBaseHealth";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT: return "PowerUpBaseAttack";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT: return "PowerUpBaseDefense";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT: return "PowerUpBaseMagick";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT: return "PowerUpBaseHealth";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT: return "PowerUpBaseMana";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X: return "PowerUpBaseAttack";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X: return "PowerUpBaseDefense";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X: return "PowerUpBaseMagick";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X: return "PowerUpBaseHealth";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X: return "PowerUpBaseMana";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X: return "PowerUpBaseChain";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE: return "PowerUpBaseAttack";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY: return "PowerUpBaseOther";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE: return "PowerUpBaseIce";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE:return "PowerUpBaseAttack";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR: return "PowerUpBaseChangeColor";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_HINT: return "PowerUpBaseOther";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB: return "PowerUpBaseOther";
            case PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY: return "PowerUpBaseCoins";
        }
    }

    /// <summary>
    /// The slot must be enabled, the game started and the player's life above 0; otherwise the call
    /// does nothing. With enough coins the power-up is bought and triggered. With too few coins the
    /// game pauses and the pause panel opens in its coins view.
    /// </summary>
    public void UsePowerup1()
    {

        if (m_bEnabled1 && DataCache.getGameController().GetGameStarted() && DataCache.getPlayerController().getPlayerLife() > 0)
        {

            // The test is >=, so coins equal to the price are enough. For example, 50 coins buy a
            // 50-coin power-up and leave 0.
            if ( DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_COINS) >= m_iPU1Value)
            {
                // Order matters: coins are deducted before UpdateInGameMoney refreshes the label,
                // and DisablePower1 comes last so the cooldown starts only after a successful
                // purchase. With 120 coins and a price of 50, 70 remain and 50 is added to
                // A_COINS_USED.
                DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_COINS, -m_iPU1Value);
                DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_USED, m_iPU1Value);
                // Adds one use under the type's uses field, which Start reads to derive the level
                // the next time this component starts.
                DataCache.getPlayerData().AddPowerUpValue( PowerUpsDefinitions.GetFieldUsesForPU(m_ePower1Selected), 1);
                ExecuteAction(m_ePower1Selected, m_iPU1Level);
                UpdateInGameMoney();
                DisablePower1();
            }
            else
            {
                // Shortage path: pauses the controller, shows the pause panel in its coins display
                // and pauses the horde's actions. No coins change, and the slot stays enabled.
                m_oGameController.SetGamePaused(true);
                m_oGameController.GetPausePanel().SetActive(true);
                m_oGameController.GetPausePanel().GetComponent<PausePanel>().DisplayForCoins();
                m_oGameController.m_oHordeManager.GetComponent<HordeManager>().PauseAllActions();
            }
        }
    }

    /// <summary>
    /// Same gate and purchase steps as UsePowerup1 for slot 2. With too few coins it does nothing
    /// at all.
    /// </summary>
    public void UsePowerup2()
    {

        if (m_bEnabled2 && DataCache.getGameController().GetGameStarted() && DataCache.getPlayerController().getPlayerLife() > 0)
        {

            if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_COINS) >= m_iPU2Value)
            {
                DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_COINS, -m_iPU2Value);
            	DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_USED, m_iPU2Value);
            	DataCache.getPlayerData().AddPowerUpValue( PowerUpsDefinitions.GetFieldUsesForPU(m_ePower2Selected), 1);
                ExecuteAction(m_ePower2Selected, m_iPU2Level);
                UpdateInGameMoney();
                DisablePower2();
            }
        }
    }

    /// <summary>
    /// Slot 3 version of UsePowerup2, with the same silent no-op when coins are short.
    /// </summary>
    public void UsePowerup3()
    {

        if (m_bEnabled3 && DataCache.getGameController().GetGameStarted() && DataCache.getPlayerController().getPlayerLife() > 0)
        {

            if ( DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_COINS) >= m_iPU3Value)
            {
                DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_COINS, -m_iPU3Value);
            	DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_USED, m_iPU3Value);
            	DataCache.getPlayerData().AddPowerUpValue( PowerUpsDefinitions.GetFieldUsesForPU(m_ePower3Selected), 1);
                ExecuteAction(m_ePower3Selected, m_iPU3Level);
                UpdateInGameMoney();
                DisablePower3();
            }
        }
    }

    /// <summary>
    /// Slot 4 version of UsePowerup2, with the same silent no-op when coins are short.
    /// </summary>
    public void UsePowerup4()
    {

        if (m_bEnabled4 && DataCache.getGameController().GetGameStarted() && DataCache.getPlayerController().getPlayerLife() > 0)
        {

            if ( DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_COINS) >= m_iPU4Value)
            {
                DataCache.getPlayerData().AddAttribValue(DEFS.ATTRIBS.PLAYER_COINS, -m_iPU4Value);
            	DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_COINS_USED, m_iPU4Value);
            	DataCache.getPlayerData().AddPowerUpValue( PowerUpsDefinitions.GetFieldUsesForPU(m_ePower4Selected), 1);
                ExecuteAction(m_ePower4Selected, m_iPU4Level);
                UpdateInGameMoney();
                DisablePower4();
            }
        }
    }

    /// <summary>
    /// Refreshes the on-screen coin label after a purchase has changed the coin attribute.
    /// </summary>
    private void UpdateInGameMoney()
    {
        DataCache.getGameController().UpdateLabelMoneyValue();
    }

    /// <summary>
    /// Plays the click sound, counts one A_POWERUP_USE and adds one to the entry stored under the
    /// type itself, which is separate from the uses field that UsePowerupN increments. It then
    /// applies the effect at the given level. Stat boosts go to the player controller, slow, freeze
    /// and damage effects to the enemy controller, and board effects to the game controller.
    /// </summary>
    private void ExecuteAction(PowerUpsDefinitions.POWERUPS_DATA _eType, int _iLevel)
    {
        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
        DataCache.getPlayerData().AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_POWERUP_USE, 1);
        DataCache.getPlayerData().AddPowerUpValue(_eType, 1);

        switch (_eType)
        {
            // Any type without its own case lands here together with PU_HEAL and heals the player.
            default:
            case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL:
                {
                    DataCache.getPlayerController().HealPlayerPU(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT:
                {
                    DataCache.getPlayerController().IncreaseAttackPU(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT:
                {
                    DataCache.getPlayerController().IncreaseDefensePU(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT:
                {
                    DataCache.getPlayerController().IncreaseMagicPU(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT:
                {
                    DataCache.getPlayerController().IncreaseHealthPU(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT:
                {
                    DataCache.getPlayerController().IncreaseManaPU(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X:
                {
                    // The next-X counters grow by level plus one: level 0 adds 1 and level 2 adds
                    // 3 to m_iAttackx2. The defense, magic, heal, mana and chain counters below
                    // follow the same rule.
                    DataCache.getPlayerController().m_iAttackx2 += _iLevel+1;
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X:
                {
                    DataCache.getPlayerController().m_iDefensex2 += _iLevel+1;
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X:
                {
                    DataCache.getPlayerController().m_iMagicx2 += _iLevel+1;
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X:
                {
                    DataCache.getPlayerController().m_iHealthx2 += _iLevel+1;
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X:
                {
                    DataCache.getPlayerController().m_iManax2 += _iLevel+1;
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X:
                {
                    DataCache.getPlayerController().m_iChainx3 += _iLevel+1;
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE:
                {
                    // Enemy-side effects receive the level unchanged; the enemy controller's
                    // methods decide what it means for damage or duration.
                    DataCache.getEnemyController().DirectDamagePU(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY:
                {
                    DataCache.getEnemyController().EnableSlowAttackTime(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE:
                {
                    DataCache.getEnemyController().EnableStopAttackTime(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE:
                {
                    DataCache.getEnemyController().EnableAutoHurt(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR:
                {
                    // Board effects such as colour change, hint, bomb and coin conversion also
                    // receive the level unchanged, through the game controller.
                    DataCache.getGameController().PUChangeJewelsXColor(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_HINT:
                {
                    DataCache.getGameController().PUHint(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB:
                {
                    DataCache.getGameController().PUBomb(_iLevel);
                    break;
                }
            case PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY:
                {
                    DataCache.getGameController().PUCoins(_iLevel);
                    break;
                }
            // These three types have an explicit empty case, so they do not fall into the heal
            // default. The sound, achievement and counter above are still recorded for them.
            case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_BLINDNESS:
            case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_CHAIN_AREA:
            case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_COLOR_CHAIN:
                {
                    break;
                }

        }
    }

    /// <summary>
    /// Sets the icon by exact type, so the icon can differ between types that share a background in
    /// GetTypeColor. Unknown types show the direct-heal icon. The three PU_HEAL_* types at the end
    /// leave the current sprite as it is.
    /// </summary>
    private void SetPowerupSprite(GameObject _oItem, PowerUpsDefinitions.POWERUPS_DATA _eType)
    {
        switch(_eType)
        {
                default:
                case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpDirectHeal");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpImprovementAttack");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpImprovementDefense");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpImprovementMagic");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpImprovementHeal");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpImprovementMana");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpNextAttackX2");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpNextDefenseX2");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpNextMagicX2");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpNextHealX2");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpNextManaX2");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpNextChainX3");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpDirectDamage");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpDecreaseVelocity");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpFreeze");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpReflectAttack");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpChangeColor");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_HINT:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpHint");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpBomb");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY:
                    {
                        _oItem.GetComponent<tk2dSprite>().SetSprite("PowerUpTurnInMoney");
                        break;
                    }
                case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_BLINDNESS:
                case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_CHAIN_AREA:
                case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_COLOR_CHAIN:
                    {
                        break;
                    }
        }
    }

    /// <summary>
    /// Puts slot 1 on cooldown. Clearing the flag makes UsePowerup1 refuse. The button and icon are
    /// dimmed to 40% alpha, and the price and coin fade out over 0.3 s.
    /// </summary>
    private void DisablePower1()
    {
        m_bEnabled1 = false;
        m_oButton1.GetComponent<tk2dSprite>().color = new Color(1f,1f,1f,.4f);
        m_oGraphic1.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, .4f);
        Helpers.FadeOutDeactive(m_oTextPrice1, .3f);
        Helpers.FadeOutDeactive(m_oCoinPU1, .3f);

        // The cooldown is base time × level, as in slots 2–4. With a base of 5 and level 2 the slot
        // waits 10 s. Level 0 gives a cooldown of 0.
        m_fTimer1 = PowerUpsDefinitions.GetPowerUpTime(m_ePower1Selected) * (m_iPU1Level);
        // The label shows the full time before the routine's first tick. The value is truncated by
        // the (int) cast, so 10.0 passes 10 and 9.95 passes 9.
        Helpers.FadeInActive(m_oTimer1);
        Helpers.SetText(m_oTimer1, Helpers.ProcessSeconds((int)m_fTimer1));
        // Started by name so that the routine can stop itself by the same name.
        StartCoroutine("DisablePower1Routine");
    }

    /// <summary>
    /// Runs one tick per WaitForSeconds(0.1f), which follows scaled time and never waits less than
    /// a frame, so the real cooldown lasts at least as long as the timer. While the controller
    /// reports a pause, the timer holds but the label still refreshes. A 10 s cooldown needs about
    /// 100 unpaused ticks. With level 0 the first tick, run immediately by StartCoroutine, finds
    /// the timer at or below 0 and re-enables the slot at once.
    /// </summary>
    private IEnumerator DisablePower1Routine()
    {
        while (true)
        {
            if (!m_oGameController.GetGamePaused()) {
                m_fTimer1 -= 0.1f; 
            }
            Helpers.SetText(m_oTimer1, Helpers.ProcessSeconds((int)m_fTimer1));
            // The check comes after the decrement, so the slot opens on the tick where the timer
            // crosses zero. Clamping to 0 keeps a negative remainder out of the field.
            if (m_fTimer1 <= 0)
            {
                m_fTimer1 = 0;
                EnablePower1();
                StopCoroutine("DisablePower1Routine");
                // yield break ends this run; the while loop has no other exit.
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    } 

    /// <summary>
    /// Undoes DisablePower1: sets the flag, restores full alpha, and brings back the price and coin
    /// while the countdown fades out over 0.3 s.
    /// </summary>
    private void EnablePower1()
    {
        m_bEnabled1 = true;
        m_oButton1.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        m_oGraphic1.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        Helpers.FadeInActive(m_oTextPrice1);
        Helpers.FadeInActive(m_oCoinPU1);
        Helpers.FadeOutDeactive(m_oTimer1, .3f);
    }

    /// <summary>
    /// Slot 2 counterpart of DisablePower1, using the slot 2 type, level, objects and routine name.
    /// </summary>
    private void DisablePower2()
    {
        m_bEnabled2 = false;
        m_oButton2.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, .4f);
        m_oGraphic2.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, .4f);
        Helpers.FadeOutDeactive(m_oTextPrice2, .3f);
        Helpers.FadeOutDeactive(m_oCoinPU2, .3f);

        m_fTimer2 = PowerUpsDefinitions.GetPowerUpTime(m_ePower2Selected)  * (m_iPU2Level);
        Helpers.FadeInActive(m_oTimer2);
        Helpers.SetText(m_oTimer2, Helpers.ProcessSeconds((int)m_fTimer2));
        StartCoroutine("DisablePower2Routine");
    }

    /// <summary>
    /// Slot 2 countdown, with the same tick, pause, zero-level and end rules as
    /// DisablePower1Routine.
    /// </summary>
    private IEnumerator DisablePower2Routine()
    {
        while (true)
        {
            if (!m_oGameController.GetGamePaused()) {
                m_fTimer2 -= 0.1f;
            }
            Helpers.SetText(m_oTimer2, Helpers.ProcessSeconds((int)m_fTimer2));
            if (m_fTimer2 <= 0)
            {
                m_fTimer2 = 0;
                EnablePower2();
                StopCoroutine("DisablePower2Routine");
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Slot 2 counterpart of EnablePower1; its flag lets UsePowerup2 through again.
    /// </summary>
    private void EnablePower2()
    {
        m_bEnabled2 = true;
        m_oButton2.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        m_oGraphic2.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        Helpers.FadeInActive(m_oTextPrice2);
        Helpers.FadeInActive(m_oCoinPU2);
        Helpers.FadeOutDeactive(m_oTimer2, .3f);
    }

    /// <summary>
    /// Slot 3 counterpart of DisablePower1, using the slot 3 type, level, objects and routine name.
    /// </summary>
    private void DisablePower3()
    {
        m_bEnabled3 = false;
        m_oButton3.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, .4f);
        m_oGraphic3.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, .4f);
        Helpers.FadeOutDeactive(m_oTextPrice3, .3f);
        Helpers.FadeOutDeactive(m_oCoinPU3, .3f);

        m_fTimer3 = PowerUpsDefinitions.GetPowerUpTime(m_ePower3Selected) * (m_iPU3Level);
        Helpers.FadeInActive(m_oTimer3);
        Helpers.SetText(m_oTimer3, Helpers.ProcessSeconds((int)m_fTimer3));
        StartCoroutine("DisablePower3Routine");
    }
     
    /// <summary>
    /// Slot 3 countdown, with the same tick, pause, zero-level and end rules as
    /// DisablePower1Routine.
    /// </summary>
    private IEnumerator DisablePower3Routine()
    {
        while (true)
        {
            if (!m_oGameController.GetGamePaused()) {
                m_fTimer3 -= 0.1f;
            }
            Helpers.SetText(m_oTimer3, Helpers.ProcessSeconds((int)m_fTimer3));
            if (m_fTimer3 <= 0)
            {
                m_fTimer3 = 0;
                EnablePower3();
                StopCoroutine("DisablePower3Routine");
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Slot 3 counterpart of EnablePower1; its flag lets UsePowerup3 through again.
    /// </summary>
    private void EnablePower3()
    {
        m_bEnabled3 = true;
        m_oButton3.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        m_oGraphic3.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);       
        Helpers.FadeInActive(m_oTextPrice3);
        Helpers.FadeInActive(m_oCoinPU3);
        Helpers.FadeOutDeactive(m_oTimer3, .3f);
    }

    /// <summary>
    /// Slot 4 counterpart of DisablePower1, using the slot 4 type, level, objects and routine name.
    /// </summary>
    private void DisablePower4()
    {
        m_bEnabled4 = false;
        m_oButton4.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, .4f);
        m_oGraphic4.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, .4f);
        Helpers.FadeOutDeactive(m_oTextPrice4, .3f);
        Helpers.FadeOutDeactive(m_oCoinPU4, .3f);
        
        m_fTimer4 = PowerUpsDefinitions.GetPowerUpTime(m_ePower4Selected) *  (m_iPU4Level);
        Helpers.FadeInActive(m_oTimer4);
        Helpers.SetText(m_oTimer4, Helpers.ProcessSeconds((int)m_fTimer4));
        StartCoroutine("DisablePower4Routine");
    }
     
    /// <summary>
    /// Slot 4 countdown, with the same tick, pause, zero-level and end rules as
    /// DisablePower1Routine.
    /// </summary>
    private IEnumerator DisablePower4Routine()
    {
        while (true)
        {
            if (!m_oGameController.GetGamePaused()) {
                m_fTimer4 -= 0.1f;
            }

            Helpers.SetText(m_oTimer4, Helpers.ProcessSeconds((int)m_fTimer4));
            if (m_fTimer4 <= 0)
            {
                m_fTimer4 = 0;
                EnablePower4();
                StopCoroutine("DisablePower4Routine");
                yield break;
            }
            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Slot 4 counterpart of EnablePower1; its flag lets UsePowerup4 through again.
    /// </summary>
    private void EnablePower4()
    {
        m_bEnabled4 = true;
        m_oButton4.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        m_oGraphic4.GetComponent<tk2dSprite>().color = new Color(1f, 1f, 1f, 1f);
        Helpers.FadeInActive(m_oTextPrice4);
        Helpers.FadeInActive(m_oCoinPU4);
        Helpers.FadeOutDeactive(m_oTimer4, .3f);
    }

}
