using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Chooses the type of every new piece on the board. InitializeLevelJewels builds a weighted table
/// for the selected stage once, before the board is built; getJewelType then draws from it with
/// UnityEngine.Random, so the fixed seed of the tutorial stages gives the same board every time.
///
/// The six plain colours weigh 100 each. Coins, curses, multicolour pieces, keys and diamonds are
/// rarer. Fetch items appear only on fetch stages and totems only on totem stages (the game
/// controller limits how many are out at once). Element pieces appear only for elements the
/// player has worn or trained. The MOD_MORE_* and MOD_LESS_CURSES modifiers change the weights by
/// their percentage.
/// </summary>
public static class GameControllerJewels
{
    private static List<Jewel.JColorType> m_aTypes = new List<Jewel.JColorType>();
    private static List<int> m_aWeights = new List<int>();
    private static int m_iTotalWeight = 0;

    public static void InitializeLevelJewels()
    {
        m_aTypes.Clear();
        m_aWeights.Clear();
        m_iTotalWeight = 0;

        PlayerData oData = DataCache.getPlayerData();
        DEFS.LEVELS_TYPES eType = LevelsDefinitions.getLevelType(DataCache.getLevelSelected());

        Add(Jewel.JColorType.ATTACK_RED, 100, GetMod(oData, DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_ATTACK));
        Add(Jewel.JColorType.HEAL_GREEN, 100, GetMod(oData, DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_HEALTH));
        Add(Jewel.JColorType.DEFENSE_BLUE, 100, GetMod(oData, DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_DEFENSE));
        Add(Jewel.JColorType.MAGIC_PURPLE, 100, GetMod(oData, DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MAGIC));
        Add(Jewel.JColorType.MANA_POTION, 100, GetMod(oData, DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MANA));
        Add(Jewel.JColorType.BOMB_ORANGE, 100, GetMod(oData, DEFS.MODIFICABLE_TYPES.MOD_MORE_BOMBS));

        Add(Jewel.JColorType.COIN1, 10, GetMod(oData, DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_COINS));
        Add(Jewel.JColorType.MULTI, 4, GetMod(oData, DEFS.MODIFICABLE_TYPES.MOD_MORE_MULTIPLES));
        Add(Jewel.JColorType.CURSE, 6, -GetMod(oData, DEFS.MODIFICABLE_TYPES.MOD_LESS_CURSES));
        Add(Jewel.JColorType.KEY, 1, 0);
        Add(Jewel.JColorType.DIAMOND, 1, 0);

        AddElement(oData, Jewel.JColorType.E_FIRE, DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED, DEFS.ATTRIBS.PLAYER_FIRE_LEVEL, DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE);
        AddElement(oData, Jewel.JColorType.E_WATER, DEFS.MODIFICABLE_TYPES.WATER_EQUIPED, DEFS.ATTRIBS.PLAYER_WATER_LEVEL, DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER);
        AddElement(oData, Jewel.JColorType.E_AIR, DEFS.MODIFICABLE_TYPES.AIR_EQUIPED, DEFS.ATTRIBS.PLAYER_AIR_LEVEL, DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR);
        AddElement(oData, Jewel.JColorType.E_EARTH, DEFS.MODIFICABLE_TYPES.EARTH_EQUIPED, DEFS.ATTRIBS.PLAYER_EARTH_LEVEL, DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH);

        switch (eType)
        {
            case DEFS.LEVELS_TYPES.FETCHQUEST:
            case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
            case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
                Add(Jewel.JColorType.FETCH, 20, GetMod(oData, DEFS.MODIFICABLE_TYPES.MOD_MORE_FETCH));
                break;
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:
                Add(Jewel.JColorType.TOTEM, 20, 0);
                break;
        }
    }

    /// <summary>
    /// Type of the next new piece. If InitializeLevelJewels has not run yet, it runs first.
    /// </summary>
    public static Jewel.JColorType getJewelType()
    {
        if (m_iTotalWeight <= 0) {
            InitializeLevelJewels();
        }
        int iRoll = UnityEngine.Random.Range(0, m_iTotalWeight);
        for (int i = 0; i < m_aTypes.Count; i++) {
            if (iRoll < m_aWeights[i]) {
                return m_aTypes[i];
            }
            iRoll -= m_aWeights[i];
        }
        return Jewel.JColorType.ATTACK_RED;
    }

    // The player's modifier value, 0 when there is no player data.
    private static int GetMod(PlayerData _oData, DEFS.MODIFICABLE_TYPES _eMod)
    {
        if (_oData == null) {
            return 0;
        }
        return _oData.GetModValue(_eMod);
    }

    // Element pieces weigh 8 once the player wears or has trained that element.
    private static void AddElement(PlayerData _oData, Jewel.JColorType _eJewel, DEFS.MODIFICABLE_TYPES _eEquiped, DEFS.ATTRIBS _eLevel, DEFS.MODIFICABLE_TYPES _eMore)
    {
        if (_oData == null) {
            return;
        }
        if (_oData.GetModValue(_eEquiped) > 0 || _oData.GetAttribValue(_eLevel) > 0) {
            Add(_eJewel, 8, _oData.GetModValue(_eMore));
        }
    }

    // Adds a type with its base weight changed by _iPercent percent; a weight below 0 counts as 0.
    private static void Add(Jewel.JColorType _eType, int _iWeight, int _iPercent)
    {
        int iWeight = _iWeight + (_iWeight * _iPercent) / 100;
        if (iWeight <= 0) {
            return;
        }
        m_aTypes.Add(_eType);
        m_aWeights.Add(iWeight);
        m_iTotalWeight += iWeight;
    }
}
