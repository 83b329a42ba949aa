using UnityEngine;

/// <summary>
/// The 200 stages, one LevelData row each, built from a plain pattern when first used. A level
/// number outside 1 to 200 reads the nearest stage.
///
/// Row layout: Value1 move limit, Value2 target score (the shield to break in a score battle),
/// Value3 time limit in seconds, Value4 fetch items to find or totems to destroy, Value5 hits per
/// totem, String1 sprite of the fetch item or totem, String2 its display text. A field the stage
/// kind does not read stays 0 or empty. Kinds without an enemy keep a time in seconds in the
/// monster field, which the game reads as a number.
///
/// Kinds: stages 1 to 3 are plain monster battles (the first-battle, more-jewels and power-ups
/// tutorials), every fifth stage is a monster battle cycling moves, time, score and plain, and
/// the other stages from 4 on cycle through the fetch and totem kinds and a plain battle, so every
/// kind appears by stage 15.
/// </summary>
public static class LevelsDefinitions
{
    public const int TOTAL_LEVELS = 200;

    // Row 0 is unused so that row n is stage n.
    private static LevelData[] m_aLevels;

    private static readonly DEFS.LEVELS_TYPES[] m_aBossKinds = {
        DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS,
        DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME,
        DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE,
        DEFS.LEVELS_TYPES.MONSTER_BATTLE
    };

    private static readonly DEFS.LEVELS_TYPES[] m_aOtherKinds = {
        DEFS.LEVELS_TYPES.FETCHQUEST,
        DEFS.LEVELS_TYPES.TOTEM_DESTROYER,
        DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS,
        DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS,
        DEFS.LEVELS_TYPES.FETCHQUEST_TIME,
        DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME,
        DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE,
        DEFS.LEVELS_TYPES.MONSTER_BATTLE
    };

    // Fetch items change every ten stages, cycling through these sprites and names.
    private static readonly string[] m_aFetchSprites = { "FetchApple", "FetchMushroom", "FetchFlower", "FetchGem", "FetchScroll" };
    private static readonly string[] m_aFetchNames = { "Apples", "Mushrooms", "Flowers", "Gems", "Scrolls" };

    private static DEFS.LEVELS_TYPES GetKindForStage(int _iStage)
    {
        if (_iStage <= 3) {
            return DEFS.LEVELS_TYPES.MONSTER_BATTLE;
        }
        if (_iStage % 5 == 0) {
            return m_aBossKinds[(_iStage / 5 - 1) % m_aBossKinds.Length];
        }
        // Position among the stages from 4 on that are not a fifth stage: 4 is 0, 6 is 1, 7 is 2.
        int iIndex = (_iStage - 4) - (_iStage - 1) / 5;
        return m_aOtherKinds[iIndex % m_aOtherKinds.Length];
    }

    private static LevelData CreateLevel(int _iStage)
    {
        DEFS.LEVELS_TYPES eType = GetKindForStage(_iStage);
        int iRecord = 10 + _iStage / 10;
        int iMovements = 0;
        int iScore = 0;
        int iTime = 0;
        int iAmount = 0;
        int iTotemLife = 0;
        string sSprite = string.Empty;
        string sText = string.Empty;
        DEFS.MONSTER_DEF eMonster;

        switch (eType)
        {
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
            case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:
                iMovements = iRecord * 2 + 5;
                break;
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:
                iScore = 500 + 20 * _iStage;
                break;
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
            case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:
                iTime = 90 + _iStage / 2;
                break;
        }

        switch (eType)
        {
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
                // Monsters follow the stages in order: stage 1 meets monster 0, stage 200 the last.
                eMonster = (DEFS.MONSTER_DEF)((_iStage - 1) * (int)DEFS.MONSTER_DEF.TOTAL / TOTAL_LEVELS);
                break;
            case DEFS.LEVELS_TYPES.FETCHQUEST:
            case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
            case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
                iAmount = 3 + _iStage / 40;
                sSprite = m_aFetchSprites[((_iStage - 1) / 10) % m_aFetchSprites.Length];
                sText = m_aFetchNames[((_iStage - 1) / 10) % m_aFetchNames.Length];
                eMonster = (DEFS.MONSTER_DEF)(60 + _iStage / 2);
                break;
            default:
                iAmount = 3 + _iStage / 50;
                iTotemLife = 2 + _iStage / 50;
                sSprite = "Totem0" + (1 + _iStage % 3);
                sText = "Totem";
                eMonster = (DEFS.MONSTER_DEF)(60 + _iStage / 2);
                break;
        }

        return new LevelData(eType, iRecord, eMonster, iMovements, iScore, iTime, iAmount, iTotemLife, sSprite, sText);
    }

    private static LevelData GetLevel(int _iLevel)
    {
        if (m_aLevels == null) {
            m_aLevels = new LevelData[TOTAL_LEVELS + 1];
            for (int i = 1; i <= TOTAL_LEVELS; i++) {
                m_aLevels[i] = CreateLevel(i);
            }
        }
        if (_iLevel < 1) {
            _iLevel = 1;
        }
        if (_iLevel > TOTAL_LEVELS) {
            _iLevel = TOTAL_LEVELS;
        }
        return m_aLevels[_iLevel];
    }

    public static DEFS.LEVELS_TYPES getLevelType(int _iLevel)
    {
        return GetLevel(_iLevel).LevelType;
    }

    // The monster to fight; for a stage without an enemy, a time in seconds.
    public static DEFS.MONSTER_DEF getLevelMonster(int _iLevel)
    {
        return GetLevel(_iLevel).MonsterType;
    }

    public static int getLevelMovements(int _iLevel)
    {
        return GetLevel(_iLevel).Value1;
    }

    public static int getLevelScore(int _iLevel)
    {
        return GetLevel(_iLevel).Value2;
    }

    public static int getLevelTime(int _iLevel)
    {
        return GetLevel(_iLevel).Value3;
    }

    // Energy a stage costs; every stage costs 1.
    public static int getLevelEnergy(int _iLevel)
    {
        return 1;
    }

    // Moves for three stars; up to twice as many give two stars.
    public static int GetLevelRecordMovements(int _iLevel)
    {
        return GetLevel(_iLevel).MovementsRecord;
    }

    public static int getFetchQuestAmount(int _iLevel)
    {
        return GetLevel(_iLevel).Value4;
    }

    public static string getFetchQuestItemString(int _iLevel)
    {
        return GetLevel(_iLevel).String1;
    }

    public static string getFetchQuestItemName(int _iLevel)
    {
        return GetLevel(_iLevel).String2;
    }

    public static int getNumOfTotemsToDestroy(int _iLevel)
    {
        return GetLevel(_iLevel).Value4;
    }

    public static int getTotemLife(int _iLevel)
    {
        return GetLevel(_iLevel).Value5;
    }

    public static string getTotemString(int _iLevel)
    {
        return GetLevel(_iLevel).String1;
    }

    public static string getTotemText(int _iLevel)
    {
        return GetLevel(_iLevel).String2;
    }

    // The goal of the stage in one sentence, for the stage panel on the map.
    public static string GetLevelTEXTDescription(int _iLevel)
    {
        LevelData oLevel = GetLevel(_iLevel);
        string sMoves = " in " + oLevel.Value1 + " moves.";
        string sTime = " within " + Helpers.ProcessSeconds(oLevel.Value3) + ".";
        string sFind = "Find " + oLevel.Value4 + " " + oLevel.String2;
        string sTotems = "Destroy " + oLevel.Value4 + " totems";
        switch (oLevel.LevelType)
        {
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS: return "Defeat the monster" + sMoves;
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE: return "Score " + oLevel.Value2 + " points to break the shield, then defeat the monster.";
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME: return "Defeat the monster" + sTime;
            case DEFS.LEVELS_TYPES.FETCHQUEST: return sFind + ".";
            case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS: return sFind + sMoves;
            case DEFS.LEVELS_TYPES.FETCHQUEST_TIME: return sFind + sTime;
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER: return sTotems + ".";
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS: return sTotems + sMoves;
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE: return sTotems + " and score " + oLevel.Value2 + " points.";
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME: return sTotems + sTime;
            default: return "Defeat the monster.";
        }
    }
}
