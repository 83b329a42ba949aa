using UnityEngine;

/// <summary>
/// Global definitions shared by the whole game. Most enums here are stored as int indices in
/// PlayerData's saved arrays and sent to the server as comma-joined strings, so their numbers must
/// never change: renumbering one breaks existing saves and server data. Where two names share a
/// value (an alias), the code uses both names for one slot.
/// </summary>
public static class DEFS
{
    // Colour of the tutorial texts in the options panel; callers divide r, g and b by 255.
    public static Color32 TEXT_COLOR = new Color32(74, 46, 22, 255);

    /// <summary>
    /// Player attributes, one slot each in PlayerData's 64-entry attribute array, so every value
    /// must stay below 64. The starting values are the ones PlayerData.WriteNewPlayerData writes at
    /// these indices.
    /// </summary>
    public enum ATTRIBS
    {
        PLAYER_LEVEL = 0,                   // starts at 1 ("Player level")
        PLAYER_LEVEL_POINTS = 1,            // starts at 0, points left to spend
        PLAYER_ATTACK_LEVEL = 2,            // starts at 1
        PLAYER_MAGIC_LEVEL = 3,             // starts at 1
        PLAYER_DEFENSE_LEVEL = 4,           // starts at 1
        PLAYER_HEALTH_LEVEL = 5,            // starts at 2
        PLAYER_MANA_LEVEL = 6,              // starts at 2
        PLAYER_FIRE_LEVEL = 7,
        PLAYER_WATER_LEVEL = 8,
        PLAYER_AIR_LEVEL = 9,
        PLAYER_EARTH_LEVEL = 10,
        PLAYER_HEALTH_QUANTITY = 11,        // starts at 10: five per health level
        PLAYER_MANA_QUANTITY = 12,          // starts at 10: five per mana level
        PLAYER_EXPERIENCE = 13,
        MAX_EXPERIENCE = 14,                // starts at 100 ("MaxLevelExperience")
        // Same slot: PlayerData.ReCalculateLevelExp writes MAX_EXPERIENCE and the level-up code
        // reads the new target through this name right after calling it. Nothing else writes it.
        PLAYER_EXPERIENCE_TARGET = MAX_EXPERIENCE,
        PLAYER_COINS = 15,                  // starts at 100
        PLAYER_KEYS = 16,                   // starts at 1
        PLAYER_ENERGY = 17,                 // starts at 10
        PLAYER_TOTAL_ENERGY = 18,           // starts at 10; 20 after the extra-energy purchase
        PLAYER_DIAMONDS = 19,
        // Equipped items, slots 20 to 24 (body, head, helmet, shield, weapon). The armory writes
        // them through the *_SELECTED names and the hero's look reads them through PLAYER_*.
        PLAYER_BODY = 20,
        PLAYER_HEAD = 21,
        PLAYER_HELMET = 22,
        PLAYER_SHIELD = 23,
        PLAYER_WEAPON = 24,
        ARMOR_SELECTED = PLAYER_BODY,
        HEAD_SELECTED = PLAYER_HEAD,
        HELMET_SELECTED = PLAYER_HELMET,
        SHIELD_SELECTED = PLAYER_SHIELD,
        WEAPON_SELECTED = PLAYER_WEAPON,
        // Temporary chest boosts, taken off the levels again after a defeat.
        TEMP_ATTACK = 25,
        TEMP_MAGIC = 26,
        TEMP_DEFENSE = 27,
        TEMP_HEALTH = 28,
        TEMP_MANA = 29,
        PLAYER_LAST_LEVEL_COMPLETED = 30,   // starts at 1 ("Last level completed")
        LAST_STAGE_PLAYED = 31,             // 0 means no stage played yet
        SOUND_ENABLED = 32,                 // starts at 1 (on)
        FX_ENABLED = 33,                    // starts at 1 (on)
        LANGUAGE_SELECTED = 34,             // a LANGUAGES_AVAILABLE value
        // Written when the starting equipment is applied; nothing reads them back.
        DAMAGE_PLAYER = 35,
        MAGIC = 36,
        DEFENSE = 37,
        // One-shot flags (0 or 1, APP_RATE also 2).
        APP_RATE = 38,
        FREE_STARS_PASS = 39,
        EXTRA_ENERGY_PURCHASE = 40,
        ENERGY_REMOVE = 41,
        FIRST_QUESTION_FACEBOK = 42,
        PARSE_IS_LINKED_WITH_FACEBOOK = 43,
        // Tutorials already shown.
        TUT_FIRST_SCREEN = 44,
        TUT_MAP_HUD = 45,
        TUT_MAP_MONSTERS = 46,
        TUT_STAGE_PANEL = 47,
        TUT_FIRST_BATTLE = 48,
        TUT_MORE_JEWELS = 49,
        TUT_POWERUPS_HUD = 50,
        TUT_BATTLE_MOVEMENTS = 51,
        TUT_BATTLE_SCORE = 52,
        TUT_BATTLE_TIME = 53,
        TUT_FETCH = 54,
        TUT_FETCH_MOVEMENTS = 55,
        TUT_FETCH_TIME = 56,
        TUT_TOTEM = 57,
        TUT_TOTEM_MOVE = 58,
        TUT_TOTEM_SCORE = 59,
        TUT_TOTEM_TIME = 60,
        TUT_ARMORY = 61,
        TUT_EXPERIENCE = 62,
        TUT_POINTS = 63
    }

    /// <summary>
    /// Equipment modifiers, one slot each in PlayerData's 128-entry modifier array. NONE marks an
    /// empty skill slot on an item.
    /// </summary>
    public enum MODIFICABLE_TYPES
    {
        NONE = 0,
        // Flat values.
        MOD_ATTACK = 1,
        MOD_MAGIC = 2,
        MOD_MANA = 3,
        MOD_DEFENSE = 4,
        MOD_HEALTH = 5,
        MOD_FIRE = 6,
        MOD_EARTH = 7,
        MOD_WATER = 8,
        MOD_AIR = 9,
        // Percentages.
        MOD_ATTACK_PER = 10,
        MOD_MAGIC_PER = 11,
        MOD_MANA_PER = 12,
        MOD_DEFENSE_PER = 13,
        MOD_HEALTH_PER = 14,
        MOD_FIRE_PER = 15,
        MOD_EARTH_PER = 16,
        MOD_WATER_PER = 17,
        MOD_AIR_PER = 18,
        MOD_EXPERIENCE = 19,
        MOD_COINS_PERCENT = 20,
        MOD_CHEST_LUCKY = 21,
        MOD_ENEMY_LIFE = 22,
        MOD_ENEMY_POWER = 23,
        MOD_ENEMY_VELOCITY = 24,
        MOD_ENEMY_DEFENSE = 25,
        MOD_MORE_JEWELS_ATTACK = 26,
        MOD_MORE_JEWELS_MAGIC = 27,
        MOD_MORE_JEWELS_MANA = 28,
        MOD_MORE_JEWELS_DEFENSE = 29,
        MOD_MORE_JEWELS_HEALTH = 30,
        MOD_MORE_JEWELS_FIRE = 31,
        MOD_MORE_JEWELS_EARTH = 32,
        MOD_MORE_JEWELS_WATER = 33,
        MOD_MORE_JEWELS_AIR = 34,
        MOD_MORE_JEWELS_COINS = 35,
        MOD_MORE_FETCH = 36,
        MOD_MORE_MULTIPLES = 37,
        MOD_MORE_BOMBS = 38,
        MOD_LESS_CURSES = 39,
        MOD_WEAKER_TOTEM = 40,
        MOD_VAMPIRIC_WEAPON = 41,
        // How many worn skills touch each element; the element sign lights while above zero.
        FIRE_EQUIPED = 42,
        WATER_EQUIPED = 43,
        AIR_EQUIPED = 44,
        EARTH_EQUIPED = 45,
        // Same counters: PlayerData counts the starting equipment here with the rule the armory
        // uses for *_EQUIPED (one per elemental skill), and the armory takes them off again
        // through *_EQUIPED when that equipment is swapped.
        MOD_ELEMENT_FIRE = FIRE_EQUIPED,
        MOD_ELEMENT_WATER = WATER_EQUIPED,
        MOD_ELEMENT_AIR = AIR_EQUIPED,
        MOD_ELEMENT_EARTH = EARTH_EQUIPED
    }

    /// <summary>
    /// Achievement states, stored in PlayerData's 128-entry array. No name is used by the game;
    /// it only types the achievement accessors.
    /// </summary>
    public enum ACHIEVEMENTS_LIST
    {
    }

    /// <summary>
    /// Lifetime counters and the stored daily quest, one slot each in PlayerData's 128-entry
    /// achievement data array.
    /// </summary>
    public enum ACHIEVEMENTS_LIST_DATA
    {
        A_LEVELS_PLAYED = 0,
        A_LEVELS_WIN,
        A_LEVELS_LOSE,
        A_ENEMIES_DEFEATED,
        A_JEWELS_DESTROYED,
        A_ATTACK_JEWELS,
        A_MAGIC_JEWELS,
        A_DEFENSE_JEWELS,
        A_HEALTH_JEWELS,
        A_MANA_JEWELS,
        A_BOMBS,
        A_MULTICOLOR,
        A_CURSES,
        A_FETCH_FOUND,
        A_TOTEMS_REMOVED,
        A_BEST_COMBO,                       // a maximum, not a sum
        A_MAX_DAMAGE,                       // a maximum, not a sum
        A_TOTAL_EXP,
        A_TOTAL_LEVEL_POINTS,
        A_POWERUP_USE,
        A_COINS_USED,
        A_DIAMONDS_USED,
        A_KEYS_USED,
        A_CHESTS_OPEN,
        A_DAILY_CHESTS,
        A_DAILY_QUEST_COMPLETED,
        A_GAMES_WITH_FRIENDS,
        A_CHESTS_SENT,
        A_COINS_SENT,
        A_DIAMONDS_SENT,
        A_ENERGY_SENT,
        A_KEYS_SENT,
        A_EXP_SENT,
        A_CHESTS_RECEIVED,
        A_COINS_RECEIVED,
        A_DIAMONDS_RECEIVED,
        A_ENERGY_RECEIVED,
        A_KEYS_RECEIVED,
        A_EXP_RECEIVED,
        A_COINS_REQUESTS,
        A_DIAMONDS_REQUESTS,
        A_ENERGY_REQUESTS,
        A_KEYS_REQUESTS,                    // 42
        // One-shot flags.
        HOH_CREDIT = 43,
        HOH_FRIENDS,
        // The daily quest kept across restarts.
        EXTRA_DAILY_QUEST_TYPE = 45,
        EXTRA_DAILY_QUEST_STARTED,
        EXTRA_DAILY_QUEST_FINISHED,
        EXTRA_DAILY_QUEST_RECEIVED,
        EXTRA_DAILY_QUEST_DONE,
        EXTRA_DATA_1,
        EXTRA_DATA_2,
        EXTRA_DATA_3,
        EXTRA_DATA_4,
        EXTRA_VALUE_1,
        EXTRA_VALUE_2,
        EXTRA_VALUE_3,
        EXTRA_VALUE_4,
        EXTRA_GIFT_TYPE,
        EXTRA_GIFT_QUANTITY                 // 59
    }

    /// <summary>
    /// Monsters, one slot each in PlayerData's monster array (times defeated). Only five have a
    /// name here; the others are reached by casting their number, 5 to TOTAL - 1.
    /// </summary>
    public enum MONSTER_DEF
    {
        E_BASILISC = 0,
        E_CROCODILE = 1,
        E_EEL = 2,
        E_HOUND_DEMON_LAB = 3,
        E_MORLUCK_FISH = 4,
        TOTAL = 113
    }

    /// <summary>
    /// Stage kinds. Kinds without an enemy store a time in seconds in the level's monster field.
    /// </summary>
    public enum LEVELS_TYPES
    {
        MONSTER_BATTLE = 0,
        MONSTER_BATTLE_MOVEMENTS,
        MONSTER_BATTLE_SCORE,
        MONSTER_BATTLE_TIME,
        FETCHQUEST,
        FETCHQUEST_MOVEMENTS,
        FETCHQUEST_TIME,
        TOTEM_DESTROYER,
        TOTEM_DESTROYER_MOVEMENTS,
        TOTEM_DESTROYER_SCORE,
        TOTEM_DESTROYER_TIME
    }

    // The scene on screen, kept in DataCache.m_eStageDisplayed.
    public enum SCREEN_DISPLAYED
    {
        SCREEN_MAP_SCENE = 0,
        SCREEN_GAME_SCENE = 1
    }

    // Map button states, from the stored level value (-3, -2, -1, or the best move count).
    public enum STAGE_STATUS
    {
        INVISIBLE = 0,
        INVISIBLE_TO_DISCOVER,
        VISIBLE_UNCOMPLETED,
        VISIBLE_COMPLETED_1_STAR,
        VISIBLE_COMPLETED_2_STAR,
        VISIBLE_COMPLETED_3_STAR
    }

    // Which object the Facebook question calls back (EnableFacebook / SkipFacebook).
    public enum ENABLE_FACEBOOK_PARENT
    {
        COINS_PANEL = 0,
        DIAMONDS_PANEL,
        GIFT_ITEM,
        KEYS_PANEL,
        MAP_BUTTON,
        REFILL_ENERGY_PANEL,
        STAGE_PANEL
    }

    // Saved indices: 0 English, 1 Spanish, 2 French, 3 German, 4 Russian.
    public enum LANGUAGES_AVAILABLE
    {
        LNG_DEFAULT = 0,
        LNG_SPANISH = 1,
        LNG_FRENCH = 2,
        LNG_GERMAN = 3,
        LNG_RUSSIAN = 4
    }

    // Gifts found on the map; picked with Random.Range(0, 5) and sent as gift codes 0 to 4.
    public enum MAP_GIFT_TYPE
    {
        MAP_CHEST = 0,
        MAP_COIN = 1,
        MAP_DIAMOND = 2,
        MAP_HEARTH = 3,
        MAP_KEY = 4
    }

    /// <summary>
    /// Message codes shared with the server: gifts 0 to 4 use the MAP_GIFT_TYPE codes, 6 is an
    /// experience gift and 7 to 10 are requests. 5 is unused.
    /// </summary>
    public enum TYPE_OF_MESSAGE
    {
        GIFT_CHEST = 0,
        GIFT_COINS = 1,
        GIFT_DIAMONDS = 2,
        GIFT_ENERGY = 3,
        GIFT_KEYS = 4,
        GIFT_EXP = 6,
        REQUEST_COINS = 7,
        REQUEST_DIAMONDS = 8,
        REQUEST_KEYS = 9,
        REQUEST_ENERGY = 10,
        GIFT_LETTER = 11,
        DAILY_QUEST_ALERT = 12,
        Friend = 13,
        Invite = 14
    }

    /// <summary>
    /// Daily quest kinds, received from the server as an int; 0 means no quest.
    /// </summary>
    public enum TYPE_OF_DAILY_QUEST
    {
        DQ_NONE = 0,
        DQ_WIN_X_MONSTER_BATTLES,
        DQ_WIN_X_FETCH_STAGES,
        DQ_WIN_X_TOTEM_STAGES,
        DQ_GET_X_SCORE_1_BATTLE,
        DQ_GET_X_SCORE_ACCUMULATED_PLAYING,
        DQ_DESTROY_X_JEWELS_1_BATTLE,
        DQ_DESTROY_X_JEWELS_ACCUMULATED,
        DQ_DESTROY_X_NUMBER_OF_X_JEWELS_1_BATTLE,
        DQ_DESTROY_X_NUMBER_OF_X_JEWELS,
        DQ_FIND_X_KEYS,
        DQ_FIND_X_DIAMONDS,
        DQ_FIND_X_COINS,
        DQ_SEND_X_GIFTS_TO_FRIENDS,
        DQ_SEND_X_GIFTS_OF_TYPE_X_TO_FRIENDS,
        DQ_FIND_X_NUMBER_OF_FETCHQUEST_ITEMS,
        DQ_DESTROY_X_NUMBER_OF_TOTEM_ITEMS,
        DQ_WIN_X_BATTLES_WITH_FRIENDS
    }

    /// <summary>
    /// Daily quest rewards, received from the server as an int. For the four equipment kinds the
    /// quantity is an item index.
    /// </summary>
    public enum DAILY_QUEST_PRICE
    {
        DQP_DIAMONDS = 0,
        DQP_COINS,
        DQP_KEYS,
        DQP_CHEST,
        DQP_ENERGY,
        DQP_WEAPON,
        DQP_ARMOR,
        DQP_SHIELD,
        DQP_HELMET,
        DQP_EXPERIENCE,
        DQP_LEVEL_POINT
    }
}
