/*
 * Runs a Unity panel where the player assigns power-up types to up to four slots and browses the
 * power-ups available to them. Start paints every catalogue icon, hides entries whose unlock level
 * is above the player's level, loads the four stored slot choices, selects slot 1 and shows the
 * current catalogue page. Tapping a slot (Player1 to Player4) stores its number in m_iSelected and
 * shows its description. Tapping a catalogue entry (the Action methods) goes through Select, which
 * writes that type into the chosen slot in the player data and redraws the slot icons. The twelve
 * player-effect entries span three pages of four, turned by PassLeft and PassRight, while the
 * enemy and board entries are not paged. DisplayPanel and exitPowerUpsPanel open and close the
 * panel, lock and unlock the map, and save only if a slot changed.
 */
using UnityEngine;

public class PowerUpsPanel : MonoBehaviour
{

    /// <summary>
    /// The four slot buttons. Slot n is stored in player data under PU_SELECTED_n and is the one
    /// chosen when m_iSelected equals n.
    /// </summary>
    public GameObject m_oPlayerButton1;
    public GameObject m_oPlayerButton2;
    public GameObject m_oPlayerButton3;
    public GameObject m_oPlayerButton4;
    /// <summary>
    /// Icons drawn on the four slot buttons. SetSpriteSymbol fills each from the slot's stored
    /// power-up type, and ReloadPlayerButtons hides the icon of a locked slot.
    /// </summary>
    public GameObject m_oPlayerSymbol1;
    public GameObject m_oPlayerSymbol2;
    public GameObject m_oPlayerSymbol3;
    public GameObject m_oPlayerSymbol4;
    
    /// <summary>
    /// Number of the slot that a catalogue tap will write to, from 1 to 4. A value of 0 means no
    /// unlocked slot is chosen, so Select stores nothing.
    /// </summary>
    int m_iSelected = 0;
    /// <summary>
    /// Cached power-up type of each slot, cast from the stored int. ReloadPlayerButtons refills
    /// these from player data, and Select sets them when it writes a slot.
    /// </summary>
    PowerUpsDefinitions.POWERUPS_DATA m_eSelected1;
    PowerUpsDefinitions.POWERUPS_DATA m_eSelected2;
    PowerUpsDefinitions.POWERUPS_DATA m_eSelected3;
    PowerUpsDefinitions.POWERUPS_DATA m_eSelected4;
    /// <summary>
    /// Set by Select after a slot write and cleared when the panel opens. exitPowerUpsPanel saves
    /// player data only while it is true.
    /// </summary>
    bool m_bDataModified = false;

    /// <summary>
    /// Catalogue buttons for the twelve player-effect power-ups. Display splits them into pages:
    /// buttons 1–4 on page 1, 5–8 on page 2 and 9–12 on page 3.
    /// </summary>
    public GameObject m_oGamePlayerButton1;
    public GameObject m_oGamePlayerButton2;
    public GameObject m_oGamePlayerButton3;
    public GameObject m_oGamePlayerButton4;
    public GameObject m_oGamePlayerButton5;
    public GameObject m_oGamePlayerButton6;
    public GameObject m_oGamePlayerButton7;
    public GameObject m_oGamePlayerButton8;
    public GameObject m_oGamePlayerButton9;
    public GameObject m_oGamePlayerButton10;
    public GameObject m_oGamePlayerButton11;
    public GameObject m_oGamePlayerButton12;
    public GameObject m_oGamePlayerSymbol1;
    public GameObject m_oGamePlayerSymbol2;
    public GameObject m_oGamePlayerSymbol3;
    public GameObject m_oGamePlayerSymbol4;
    public GameObject m_oGamePlayerSymbol5;
    public GameObject m_oGamePlayerSymbol6;
    public GameObject m_oGamePlayerSymbol7;
    public GameObject m_oGamePlayerSymbol8;
    public GameObject m_oGamePlayerSymbol9;
    public GameObject m_oGamePlayerSymbol10;
    public GameObject m_oGamePlayerSymbol11;
    public GameObject m_oGamePlayerSymbol12;
    /// <summary>
    /// Text objects that Display shows as a group of four with each page: 1, 7, 14 and 18 with page
    /// 1; 30, 35, 50 and 55 with page 2; 60, 75, 80 and 85 with page 3.
    /// </summary>
    public GameObject m_oText1;
    public GameObject m_oText7;
    public GameObject m_oText14;
    public GameObject m_oText18;

    public GameObject m_oText30;
    public GameObject m_oText35;
    public GameObject m_oText50;
    public GameObject m_oText55;

    public GameObject m_oText60;
    public GameObject m_oText75;
    public GameObject m_oText80;
    public GameObject m_oText85;


    /// <summary>
    /// Enemy and board catalogue entries are never touched by Display. Their visibility is decided
    /// once, in Start, against the player's level at that moment.
    /// </summary>
    public GameObject m_oEnemyButton1;
    public GameObject m_oEnemyButton2;
    public GameObject m_oEnemyButton3;
    public GameObject m_oEnemyButton4;
    public GameObject m_oEnemySymbol1;
    public GameObject m_oEnemySymbol2;
    public GameObject m_oEnemySymbol3;
    public GameObject m_oEnemySymbol4;

    public GameObject m_oBoardButton1;
    public GameObject m_oBoardButton2;
    public GameObject m_oBoardButton3;
    public GameObject m_oBoardButton4;
    public GameObject m_oBoardSymbol1;
    public GameObject m_oBoardSymbol2;
    public GameObject m_oBoardSymbol3;
    public GameObject m_oBoardSymbol4;
    /// <summary>
    /// A marker object that is re-parented under whichever slot button was tapped last and placed
    /// at local (0, -2, 0) inside it.
    /// </summary>
    public GameObject m_pSelectedItemPrefab;
    /// <summary>
    /// The one text area shared by every message: slot descriptions, catalogue descriptions and the
    /// "available at level" notices.
    /// </summary>
    public GameObject m_oTextDisplayed;

    /// <summary>
    /// Current catalogue page, kept between 1 and 3 by PassLeft and PassRight. It is not reset when
    /// the panel is reopened, so the panel opens on the last page viewed.
    /// </summary>
    private int m_iActualDisplay = 1;

    /// <summary>
    /// Page arrows. Display tweens their alpha to 0.5 when there is no page in that direction and
    /// to 1.0 otherwise.
    /// </summary>
    public GameObject m_oPassLeft;
    public GameObject m_oPassRight;
    /// <summary>
    /// Stays true until the first ButtonSelect call. That call comes from the Player1 call in
    /// Start, so the automatic first selection makes no click sound.
    /// </summary>
    private bool m_bFirstClick = true;

    /// <summary>
    /// Order matters: icons are painted first, locked entries are hidden, then the slots are
    /// loaded, slot 1 is selected and finally the page is drawn.
    /// </summary>
    void Start()
    {
        // Each of the twenty catalogue icons gets its sprite once here. Later code only shows or
        // hides these icons and never repaints them.
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL, m_oGamePlayerSymbol1.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT, m_oGamePlayerSymbol2.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT, m_oGamePlayerSymbol3.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT, m_oGamePlayerSymbol4.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT, m_oGamePlayerSymbol5.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT, m_oGamePlayerSymbol6.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X, m_oGamePlayerSymbol7.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X, m_oGamePlayerSymbol8.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X, m_oGamePlayerSymbol9.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X, m_oGamePlayerSymbol10.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X, m_oGamePlayerSymbol11.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X, m_oGamePlayerSymbol12.GetComponent<tk2dSprite>());
        
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE, m_oEnemySymbol1.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY, m_oEnemySymbol2.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE, m_oEnemySymbol3.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE, m_oEnemySymbol4.GetComponent<tk2dSprite>());

        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_HINT, m_oBoardSymbol1.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR, m_oBoardSymbol2.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB, m_oBoardSymbol3.GetComponent<tk2dSprite>());
        SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY, m_oBoardSymbol4.GetComponent<tk2dSprite>());

        // The player level is read once and used for every unlock check below. An entry is hidden
        // when its unlock level is strictly greater, so with unlock level 5 a level-5 player sees
        // it.
        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        // These twelve checks on the player-effect entries are redone by Display at the end of
        // Start, which hides all twelve and re-shows only the current page's unlocked ones.
        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL) > iPlayerLevel)
        {
            m_oGamePlayerButton1.SetActive(false);
            m_oGamePlayerSymbol1.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT) > iPlayerLevel)
        {
            m_oGamePlayerButton2.SetActive(false);
            m_oGamePlayerSymbol2.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT) > iPlayerLevel)
        {
            m_oGamePlayerButton3.SetActive(false);
            m_oGamePlayerSymbol3.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT) > iPlayerLevel)
        {
            m_oGamePlayerButton4.SetActive(false);
            m_oGamePlayerSymbol4.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT) > iPlayerLevel)
        {
            m_oGamePlayerButton5.SetActive(false);
            m_oGamePlayerSymbol5.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT) > iPlayerLevel)
        {
            m_oGamePlayerButton6.SetActive(false);
            m_oGamePlayerSymbol6.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X) > iPlayerLevel)
        {
            m_oGamePlayerButton7.SetActive(false);
            m_oGamePlayerSymbol7.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X) > iPlayerLevel)
        {
            m_oGamePlayerButton8.SetActive(false);
            m_oGamePlayerSymbol8.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X) > iPlayerLevel)
        {
            m_oGamePlayerButton9.SetActive(false);
            m_oGamePlayerSymbol9.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X) > iPlayerLevel)
        {
            m_oGamePlayerButton10.SetActive(false);
            m_oGamePlayerSymbol10.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X) > iPlayerLevel)
        {
            m_oGamePlayerButton11.SetActive(false);
            m_oGamePlayerSymbol11.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X) > iPlayerLevel)
        {
            m_oGamePlayerButton12.SetActive(false);
            m_oGamePlayerSymbol12.SetActive(false);
        }

        // For the enemy and board entries, this is the only place that hides them. A level gained
        // while this object lives does not reveal them here.
        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE) > iPlayerLevel)
        {
            m_oEnemyButton1.SetActive(false);
            m_oEnemySymbol1.SetActive(false);

        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY) > iPlayerLevel)
        {
            m_oEnemyButton2.SetActive(false);
            m_oEnemySymbol2.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE) > iPlayerLevel)
        {
            m_oEnemyButton3.SetActive(false);
            m_oEnemySymbol3.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE) > iPlayerLevel)
        {
            m_oEnemyButton4.SetActive(false);
            m_oEnemySymbol4.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_HINT) > iPlayerLevel)
        {
            m_oBoardButton1.SetActive(false);
            m_oBoardSymbol1.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR) > iPlayerLevel)
        {
            m_oBoardButton2.SetActive(false);
            m_oBoardSymbol2.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB) > iPlayerLevel)
        {
            m_oBoardButton3.SetActive(false);
            m_oBoardSymbol3.SetActive(false);
        }

        if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY) > iPlayerLevel)
        {
            m_oBoardButton4.SetActive(false);
            m_oBoardSymbol4.SetActive(false);
        }


        // ReloadPlayerButtons runs before Player1 so that the slot icons already show the stored
        // types. Player1 then sets m_iSelected to 1 and puts the marker on slot 1 before any
        // catalogue tap can happen.
        ReloadPlayerButtons();

        Player1();

        Display(m_iActualDisplay);
    }

    /// <summary>
    /// Redraws the four slot buttons from player data. Start calls it, and Select calls it after
    /// every successful write.
    /// </summary>
    void ReloadPlayerButtons()
    {
        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        // IsSlotUnlocked decides, from the player's level, whether each slot can be used. For an
        // unlocked slot, the stored int is cast back to the enum and drawn on the slot icon.
        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 1))
        {
            m_eSelected1 = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1);
            SetSpriteSymbol(m_eSelected1, m_oPlayerSymbol1.GetComponent<tk2dSprite>());
        }
        else
        {
            // A locked slot 1 loses both its button and its icon. A locked slot 2, 3 or 4 keeps
            // its button, drawn with the "Jewel16" sprite, so it can still be tapped to show its
            // level notice.
            m_oPlayerButton1.SetActive(false);
            m_oPlayerSymbol1.SetActive(false);
        }

        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 2))
        {
            m_eSelected2 = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2);
            SetSpriteSymbol(m_eSelected2, m_oPlayerSymbol2.GetComponent<tk2dSprite>());
        }
        else
        {
            // The icon is hidden, but m_eSelected2 keeps whatever value it held before.
            m_oPlayerButton2.GetComponent<tk2dSprite>().SetSprite("Jewel16");
            m_oPlayerSymbol2.SetActive(false);

        }

        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 3))
        {
            m_eSelected3 = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3);
            SetSpriteSymbol(m_eSelected3, m_oPlayerSymbol3.GetComponent<tk2dSprite>());
        }
        else
        {
            m_oPlayerButton3.GetComponent<tk2dSprite>().SetSprite("Jewel16");
            m_oPlayerSymbol3.SetActive(false);

        }

        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 4))
        {
            m_eSelected4 = (PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4);
            SetSpriteSymbol(m_eSelected4, m_oPlayerSymbol4.GetComponent<tk2dSprite>());
        }
        else
        {
            m_oPlayerButton4.GetComponent<tk2dSprite>().SetSprite("Jewel16");
            m_oPlayerSymbol4.SetActive(false);
        }

    }

    /// <summary>
    /// Passes each interaction in the panel on to the map scene controller through ModCantClose.
    /// Almost every public handler here calls it.
    /// </summary>
    public void NoClose()
    {
        DataCache.getMapSceneController().ModCantClose();
    }

    /// <summary>
    /// Maps a power-up type to its sprite name in the tk2d sprite collection. A type with no case,
    /// such as a slot key, leaves the sprite as it was.
    /// </summary>
    public static void SetSpriteSymbol(PowerUpsDefinitions.POWERUPS_DATA _eType, tk2dSprite _oSprite)
    {
        switch (_eType)
        {
            case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL:
                _oSprite.SetSprite("PowerUpDirectHeal");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT:
                _oSprite.SetSprite("PowerUpImprovementAttack");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT:
                _oSprite.SetSprite("PowerUpImprovementDefense");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT:
                _oSprite.SetSprite("PowerUpImprovementMagic");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT:
                _oSprite.SetSprite("PowerUpImprovementHeal");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT:
                _oSprite.SetSprite("PowerUpImprovementMana");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X:
                _oSprite.SetSprite("PowerUpNextAttackX2");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X:
                _oSprite.SetSprite("PowerUpNextDefenseX2");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X:
                _oSprite.SetSprite("PowerUpNextMagicX2");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X:
                _oSprite.SetSprite("PowerUpNextHealX2");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X:
                _oSprite.SetSprite("PowerUpNextManaX2");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X:
                // The chain entry uses an X3 sprite, while the other "next" entries use X2
                // sprites. Only the sprite name is chosen here.
                _oSprite.SetSprite("PowerUpNextChainX3");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE:
                _oSprite.SetSprite("PowerUpDirectDamage");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY:
                _oSprite.SetSprite("PowerUpDecreaseVelocity");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE:
                _oSprite.SetSprite("PowerUpFreeze");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE:
                // The sprite name for this type differs from the enum name. The pairing is set
                // only by this case.
                _oSprite.SetSprite("PowerUpReflectAttack");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_HINT:
                _oSprite.SetSprite("PowerUpHint");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR:
                _oSprite.SetSprite("PowerUpChangeColor");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB:
                _oSprite.SetSprite("PowerUpBomb");
                break;

            case PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY:
                _oSprite.SetSprite("PowerUpTurnInMoney");
                break;
        }
    }


    /// <summary>
    /// Unlike Player2 to Player4, this has no unlock check: slot 1 is always treated as usable and
    /// m_iSelected always becomes 1.
    /// </summary>
    public void Player1()
    {
        ButtonSelect((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1));

        // Re-parenting moves the marker under slot 1. The local position is set after the parent
        // change so the offset is measured inside the new parent.
        m_pSelectedItemPrefab.transform.parent = m_oPlayerButton1.transform;
        m_pSelectedItemPrefab.transform.localPosition = new Vector3(0, -2, 0);

        // Reads the stored value again instead of using m_eSelected1, so after Select writes the
        // slot, the icon shows the new type.
        SetSpriteSymbol((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1), m_oPlayerSymbol1.GetComponent<tk2dSprite>());

        m_iSelected = 1;
        NoClose();
    }
    /// <summary>
    /// Selects slot 2 if the player's level unlocks it. Otherwise it clears the selection and shows
    /// a fixed level notice in the text area.
    /// </summary>
    public void Player2()
    {
        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 2))
        {
            ButtonSelect((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2));

            SetSpriteSymbol((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2), m_oPlayerSymbol2.GetComponent<tk2dSprite>());

            m_iSelected = 2;
        }
        else
        {
            // With m_iSelected at 0, a later catalogue tap finds no slot to write to.
            m_iSelected = 0;
            // The notice text is a fixed string per language. It does not come from
            // IsSlotUnlocked, so it must be kept in step with that by hand.
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish:
                    Helpers.SetText(m_oTextDisplayed, "Disponible en nivel 10");
                    break;

                default:
                    Helpers.SetText(m_oTextDisplayed, "Available at Level 10");
                    break;
            }
        }

        // The marker moves to this button whether or not the slot is unlocked, so it also marks a
        // locked slot that was tapped.
        m_pSelectedItemPrefab.transform.parent = m_oPlayerButton2.transform;
        m_pSelectedItemPrefab.transform.localPosition = new Vector3(0, -2, 0);
        NoClose();
    }
    /// <summary>
    /// Same flow as Player2, for slot 3 and its own fixed level text.
    /// </summary>
    public void Player3()
    {
        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 3))
        {
            ButtonSelect((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3));

            SetSpriteSymbol((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3), m_oPlayerSymbol3.GetComponent<tk2dSprite>());

            m_iSelected = 3;
        }
        else
        {
            m_iSelected = 0;
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish:
                    Helpers.SetText(m_oTextDisplayed, "Disponible en nivel 15");
                    break;

                default:
                    Helpers.SetText(m_oTextDisplayed, "Available at Level 15");
                    break;
            }
        }
        m_pSelectedItemPrefab.transform.parent = m_oPlayerButton3.transform;
        m_pSelectedItemPrefab.transform.localPosition = new Vector3(0, -2, 0);
        NoClose();
    }
    /// <summary>
    /// Same flow as Player2, for slot 4 and its own fixed level text.
    /// </summary>
    public void Player4()
    {
        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        if (PowerUpsDefinitions.IsSlotUnlocked(iPlayerLevel, 4))
        {
            ButtonSelect((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4));

            SetSpriteSymbol((PowerUpsDefinitions.POWERUPS_DATA)DataCache.getPlayerData().GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4), m_oPlayerSymbol4.GetComponent<tk2dSprite>());

            m_iSelected = 4;
        }
        else
        {
            m_iSelected = 0;

            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish:
                    Helpers.SetText(m_oTextDisplayed, "Disponible en nivel 20");
                    break;

                default:
                    Helpers.SetText(m_oTextDisplayed, "Available at Level 20");
                    break;
            }
        }
        m_pSelectedItemPrefab.transform.parent = m_oPlayerButton4.transform;
        m_pSelectedItemPrefab.transform.localPosition = new Vector3(0, -2, 0);

        NoClose();
    }


    /// <summary>
    /// Builds the text for a slot's stored power-up: its description, its effect at the current
    /// level and, while more levels remain, a progress line. It also plays the click sound on every
    /// call except the first.
    /// </summary>
    void ButtonSelect(PowerUpsDefinitions.POWERUPS_DATA _eType)
    {
        // The number of uses is kept in a separate power-up field tied to each type. That field's
        // value drives both the level and the uses-left figures below.
        PowerUpsDefinitions.POWERUPS_DATA eFieldUsesType = PowerUpsDefinitions.GetFieldUsesForPU(_eType);

        string sDesc = PowerUpsDefinitions.GetPowerUpDescriptionSingle(_eType, false);
        // The effect text is produced for the level that GetPULevelBasedOnUses derives from the
        // use count, so the shown effect follows how often the power-up was used.
        string sEffect = PowerUpsDefinitions.GetPowerUpEffect(_eType, PowerUpsDefinitions.GetPULevelBasedOnUses(DataCache.getPlayerData().GetPowerUpValue(eFieldUsesType)));
        string sLevel = string.Empty;
        int iUsesLeft = PowerUpsDefinitions.GetUsesLeftToNextLevel(DataCache.getPlayerData().GetPowerUpValue(eFieldUsesType));
        // If no uses are left to the next level, the progress line is omitted. For example, at
        // level 2 with 5 uses left, the English line is "\nLevel 2 - 5 Uses to next level".
        if (iUsesLeft > 0)
        {
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish:
                    sLevel = "\nNivel " + PowerUpsDefinitions.GetPULevelBasedOnUses(DataCache.getPlayerData().GetPowerUpValue(eFieldUsesType)) + " - " + iUsesLeft + " Usos para el siguiente nivel";
                    break;

                default:
                    sLevel = "\nLevel " + PowerUpsDefinitions.GetPULevelBasedOnUses(DataCache.getPlayerData().GetPowerUpValue(eFieldUsesType)) + " - " + iUsesLeft + " Uses to next level";
                    break;
            }
        }

        // sLevel starts with its own newline, so the text is at most three lines: description,
        // effect, progress. When sLevel is empty, the result is just description and effect.
        Helpers.SetText(m_oTextDisplayed, sDesc + "\n" + sEffect + string.Empty + sLevel);

        // Skips the sound only for the automatic call made from Start through Player1.
        if (!m_bFirstClick)
        {
            SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
        }

        m_bFirstClick = false;
    }
    /// <summary>
    /// Handles a catalogue tap. If the type is unlocked, it is stored in the selected slot and the
    /// slots are redrawn. Otherwise the type's description and unlock level are shown.
    /// </summary>
    void Select(PowerUpsDefinitions.POWERUPS_DATA _eType)
    {
        NoClose();

        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        // The test is inclusive. With unlock level 7, a level-7 player can assign the type, while
        // a level-6 player sees "Unlocked at level 7".
        int iLvlUnlocked = PowerUpsDefinitions.GetUnlockLevel(_eType);
        if (iPlayerLevel >= iLvlUnlocked)
        {

            // m_iSelected is 0 until an unlocked slot is chosen. With 0, no case matches, yet the flag
            // below is still set. Start runs Player1 first so that a slot is already chosen.
            switch (m_iSelected)
            {
                case 1:
                    DataCache.getPlayerData().SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1, (int)_eType);
                    m_eSelected1 = _eType;
                    // Calling Player1 after the write makes ButtonSelect read the new stored type,
                    // so the text area describes what was just assigned.
                    Player1();
                    break;

                case 2:
                    DataCache.getPlayerData().SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_2, (int)_eType);
                    m_eSelected2 = _eType;
                    Player2();
                    break;

                case 3:
                    DataCache.getPlayerData().SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_3, (int)_eType);
                    m_eSelected3 = _eType;
                    Player3();
                    break;

                case 4:
                    DataCache.getPlayerData().SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_4, (int)_eType);
                    m_eSelected4 = _eType;
                    Player4();
                    break;
            }

            // Marks the data dirty so that exitPowerUpsPanel saves it. Nothing is saved at this
            // point.
            m_bDataModified = true;

            // Redraws all four slot icons from player data, which now include the new value.
            ReloadPlayerButtons();
        }
        else
        {
            // In the locked branch no slot changes and the dirty flag is left as it was.
            string sDesc = PowerUpsDefinitions.GetPowerUpDescriptionSingle(_eType, false);
            string sLevel = string.Empty;

            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish:
                    sLevel = "Disponible al nivel " + PowerUpsDefinitions.GetUnlockLevel(_eType);
                    break;

                default:
                    sLevel = "Unlocked at level " + PowerUpsDefinitions.GetUnlockLevel(_eType);
                    break;
            }


            Helpers.SetText(m_oTextDisplayed, sDesc + "\n" + sLevel);

        }

        // Plays on both branches. In the unlocked branch, ButtonSelect inside the PlayerN call can
        // also play its click.
        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
    }

    /// <summary>
    /// Each Action method is a button callback that passes one fixed power-up type to Select.
    /// ActionPlayerN matches m_oGamePlayerButtonN and the icon painted for it in Start.
    /// </summary>
    public void ActionPlayer1()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL);
    }
    public void ActionPlayer2()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT);
    }

    public void ActionPlayer3()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT);
    }

    public void ActionPlayer4()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT);
    }

    public void ActionPlayer5()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT);
    }
    public void ActionPlayer6()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT);
    }
    public void ActionPlayer7()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X);
    }
    public void ActionPlayer8()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X);
    }
    public void ActionPlayer9()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X);
    }
    public void ActionPlayer10()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X);
    }
    public void ActionPlayer11()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X);
    }
    public void ActionPlayer12()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X);
    }

    /// <summary>
    /// Enemy callbacks, in the same order as the enemy icons painted in Start.
    /// </summary>
    public void ActionEnemy1()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE);
    }
    public void ActionEnemy2()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY);
    }

    public void ActionEnemy3()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE);
    }

    public void ActionEnemy4()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE);
    }

    /// <summary>
    /// Board callbacks, in the same order as the board icons painted in Start.
    /// </summary>
    public void ActionBoard1()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_HINT);
    }
    public void ActionBoard2()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR);
    }
    public void ActionBoard3()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB);
    }
    public void ActionBoard4()
    {
        Select(PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY);
    }

    /// <summary>
    /// Opens the panel. It activates and places the object, clears the dirty flag, redraws the last
    /// page viewed, fades in unless the device is flagged slow, and locks the map controls.
    /// </summary>
    public void DisplayPanel()
    {
        gameObject.SetActive(true);
        gameObject.transform.localPosition = new Vector3(0, -25, 0);
        // Clearing the flag here limits each save to changes made during this opening.
        m_bDataModified = false;
        Display(m_iActualDisplay);

        if (!DataCache.SLOW_DEVICE)
        {
            Helpers.FadeInRecursive(gameObject);
        }

        DataCache.getMapSceneController().ModCantClose();

        // Invoke finds the method by its name, so renaming DisableButtons breaks this call without
        // any compile error.
        Invoke("DisableButtons", 0.31f);

        // The back-handler state changes after a 0.1 s delay, not at once.
        NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.MAP_PLAYER_PANEL, 0.1f);
    }

    /// <summary>
    /// Called by name through Invoke from DisplayPanel. It switches off the map's buttons and
    /// movement while the panel is open.
    /// </summary>
    void DisableButtons()
    {
        DataCache.getMapSceneController().DisableButtons();
        DataCache.getMapSceneController().DisableMovement();
    }

    /// <summary>
    /// Closes the panel. It fades out unless the device is slow, deactivates after 0.3 s, saves if
    /// a slot changed, gives the map its buttons and movement back, and sets the back handler to
    /// the map state.
    /// </summary>
    public void exitPowerUpsPanel()
    {
        if (!DataCache.SLOW_DEVICE)
        {
            Helpers.FadeOutRecursive(gameObject);
        }

        // The object stays active for 0.3 s after the fade starts, instead of being switched off
        // at once. DeactivePanel is called by name, so its name must not change.
        Invoke("DeactivePanel", 0.3f);

        // Runs only if Select wrote a slot after the panel was last opened.
        if (m_bDataModified)
        {
            DataCache.getPlayerData().SaveData();
        }

        DataCache.getMapSceneController().EnableButtons();
        DataCache.getMapSceneController().EnableMovement();

        NoodleBackHandler.setState(NoodleBackHandler.State.MAP_BASE);
    }

    /// <summary>
    /// Called by name through Invoke from exitPowerUpsPanel.
    /// </summary>
    void DeactivePanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Goes back one page, stopping at page 1. At the first page it does nothing and plays no
    /// sound.
    /// </summary>
    public void PassLeft()
    {
        NoClose();

        if (m_iActualDisplay > 1)
        {
            m_iActualDisplay--;
            Display(m_iActualDisplay);
            SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
        }
    }

    public void PassRight()
    {
        NoClose();

        // Stops at page 3. A tap past the last page does nothing and plays no sound.
        if (m_iActualDisplay < 3)
        {
            m_iActualDisplay++;
            Display(m_iActualDisplay);
            SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
        }
    }

    /// <summary>
    /// Draws catalogue page _iNum. It hides all twelve player-effect buttons, their icons and all
    /// twelve page texts, then shows only that page's four texts and its unlocked entries, and
    /// tweens the arrows.
    /// </summary>
    void Display(int _iNum)
    {
        // The player level is read fresh, so a level change between calls is reflected on the next
        // redraw.
        int iPlayerLevel = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        // Everything is hidden first so that entries from the previous page do not stay visible.
        m_oGamePlayerButton1.SetActive(false);
        m_oGamePlayerButton2.SetActive(false);
        m_oGamePlayerButton3.SetActive(false);
        m_oGamePlayerButton4.SetActive(false);
        m_oGamePlayerButton5.SetActive(false);
        m_oGamePlayerButton6.SetActive(false);
        m_oGamePlayerButton7.SetActive(false);
        m_oGamePlayerButton8.SetActive(false);
        m_oGamePlayerButton9.SetActive(false);
        m_oGamePlayerButton10.SetActive(false);
        m_oGamePlayerButton11.SetActive(false);
        m_oGamePlayerButton12.SetActive(false);
        m_oGamePlayerSymbol1.SetActive(false);
        m_oGamePlayerSymbol2.SetActive(false);
        m_oGamePlayerSymbol3.SetActive(false);
        m_oGamePlayerSymbol4.SetActive(false);
        m_oGamePlayerSymbol5.SetActive(false);
        m_oGamePlayerSymbol6.SetActive(false);
        m_oGamePlayerSymbol7.SetActive(false);
        m_oGamePlayerSymbol8.SetActive(false);
        m_oGamePlayerSymbol9.SetActive(false);
        m_oGamePlayerSymbol10.SetActive(false);
        m_oGamePlayerSymbol11.SetActive(false);
        m_oGamePlayerSymbol12.SetActive(false);

        m_oText1.SetActive(false);
        m_oText7.SetActive(false);
        m_oText14.SetActive(false);
        m_oText18.SetActive(false);

        m_oText30.SetActive(false);
        m_oText35.SetActive(false);
        m_oText50.SetActive(false);
        m_oText55.SetActive(false);

        m_oText60.SetActive(false);
        m_oText75.SetActive(false);
        m_oText80.SetActive(false);
        m_oText85.SetActive(false);

        // A value outside 1 to 3 leaves every entry and text hidden and the arrows untouched.
        // PassLeft and PassRight keep the page inside that range.
        switch (_iNum)
        {
            case 1:
                {
                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton1.SetActive(true);
                        m_oGamePlayerSymbol1.SetActive(true);
                    }

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton2.SetActive(true);
                        m_oGamePlayerSymbol2.SetActive(true);
                    }

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton3.SetActive(true);
                        m_oGamePlayerSymbol3.SetActive(true);
                    }

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton4.SetActive(true);
                        m_oGamePlayerSymbol4.SetActive(true);
                    }

                    // On page 1 the left arrow fades to half alpha, since there is no earlier
                    // page, and the right arrow goes back to full. Each tween takes 0.3 s.
                    Go.addTween(new GoTween(m_oPassLeft.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(1.0f, 1.0f, 1.0f, 0.5f), false)));
                    Go.addTween(new GoTween(m_oPassRight.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(1.0f, 1.0f, 1.0f, 1.0f), false)));

                    m_oText1.SetActive(true);
                    m_oText7.SetActive(true);
                    m_oText14.SetActive(true);
                    m_oText18.SetActive(true);
                }
                break;

            case 2:
                {

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton5.SetActive(true);
                        m_oGamePlayerSymbol5.SetActive(true);
                    }

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton6.SetActive(true);
                        m_oGamePlayerSymbol6.SetActive(true);
                    }

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton7.SetActive(true);
                        m_oGamePlayerSymbol7.SetActive(true);
                    }

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton8.SetActive(true);
                        m_oGamePlayerSymbol8.SetActive(true);
                    }

                    // Page 2 has pages on both sides, so both arrows go to full alpha.
                    Go.addTween(new GoTween(m_oPassLeft.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(1.0f, 1.0f, 1.0f, 1.0f), false)));
                    Go.addTween(new GoTween(m_oPassRight.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(1.0f, 1.0f, 1.0f, 1.0f), false)));

                    m_oText30.SetActive(true);
                    m_oText35.SetActive(true);
                    m_oText50.SetActive(true);
                    m_oText55.SetActive(true);

                }
                break;

            case 3:
                {

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton9.SetActive(true);
                        m_oGamePlayerSymbol9.SetActive(true);
                    }

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton10.SetActive(true);
                        m_oGamePlayerSymbol10.SetActive(true);
                    }

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton11.SetActive(true);
                        m_oGamePlayerSymbol11.SetActive(true);
                    }

                    if (PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X) <= iPlayerLevel)
                    {
                        m_oGamePlayerButton12.SetActive(true);
                        m_oGamePlayerSymbol12.SetActive(true);
                    }

                    // On page 3 the right arrow is dimmed to half alpha and the left one goes to
                    // full.
                    Go.addTween(new GoTween(m_oPassLeft.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(1.0f, 1.0f, 1.0f, 1.0f), false)));
                    Go.addTween(new GoTween(m_oPassRight.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color(1.0f, 1.0f, 1.0f, 0.5f), false)));

                    m_oText60.SetActive(true);
                    m_oText75.SetActive(true);
                    m_oText80.SetActive(true);
                    m_oText85.SetActive(true);
                }
                break;
        }
    }
}
