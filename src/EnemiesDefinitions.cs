using UnityEngine;

/// <summary>
/// Monster stats, indexed by DEFS.MONSTER_DEF cast to int (0 to TOTAL - 1). The values follow a
/// plain pattern that grows with the index; an index outside the range is clamped into it. The
/// enemy controller lowers hit points, power, speed and defence by the player's MOD_ENEMY_*
/// percentages, and truncates the attack time to whole seconds.
/// </summary>
public static class EnemiesDefinitions
{
    // The five monsters that have a name of their own, in MONSTER_DEF order.
    private static readonly string[] m_aNamedMonsters = { "Basilisk", "Crocodile", "Eel", "Hound Demon", "Morluck Fish" };

    private static int Clamp(int _iEnemy)
    {
        if (_iEnemy < 0) {
            return 0;
        }
        if (_iEnemy >= (int)DEFS.MONSTER_DEF.TOTAL) {
            return (int)DEFS.MONSTER_DEF.TOTAL - 1;
        }
        return _iEnemy;
    }

    // 20 for the first monster, 6,964 for the last.
    public static int getHitPoints(int _iEnemy)
    {
        int i = Clamp(_iEnemy);
        return 20 + 6 * i + (i * i) / 2;
    }

    // Damage per enemy attack: 1 for the first monster, 100 for the last.
    public static int getAttackPower(int _iEnemy)
    {
        int i = Clamp(_iEnemy);
        return 1 + i / 3 + (i * i) / 200;
    }

    // Taken off every hit the player lands: 0 for the first monster, 28 for the last.
    public static int getDefenseValue(int _iEnemy)
    {
        return Clamp(_iEnemy) / 4;
    }

    // Seconds between attacks: 6.0 for the first monster down to 3.2 for the last.
    public static float getAttackTime(int _iEnemy)
    {
        return 6.0f - 0.025f * Clamp(_iEnemy);
    }

    // Elemental defences in percent. Each monster resists one element, in the order fire, water,
    // air, earth, and the resistance grows with the index (10% to 38%); the others are 0.
    private static int GetElementDefense(int _iEnemy, int _iElement)
    {
        int i = Clamp(_iEnemy);
        if (i % 4 != _iElement) {
            return 0;
        }
        return 10 + i / 4;
    }

    public static int getFireDefense(int _iEnemy)
    {
        return GetElementDefense(_iEnemy, 0);
    }

    public static int getWaterDefense(int _iEnemy)
    {
        return GetElementDefense(_iEnemy, 1);
    }

    public static int getAirDefense(int _iEnemy)
    {
        return GetElementDefense(_iEnemy, 2);
    }

    public static int getEarthDefense(int _iEnemy)
    {
        return GetElementDefense(_iEnemy, 3);
    }

    // Animation clip of the monster, numbered from 001 as the hero's clips are: "Enemy001Idle".
    public static string getNameAnim(int _iEnemy)
    {
        return "Enemy" + (Clamp(_iEnemy) + 1).ToString("000") + "Idle";
    }

    // Portrait sprite shown beside the enemy's life bar: "EnemyPortrait001".
    public static string GetEnemyPortrait(DEFS.MONSTER_DEF _eMonster)
    {
        return "EnemyPortrait" + (Clamp((int)_eMonster) + 1).ToString("000");
    }

    // Display name: the five named monsters, then "Monster 6" to "Monster 113".
    public static string GetMonsterName(DEFS.MONSTER_DEF _eMonster)
    {
        int i = Clamp((int)_eMonster);
        if (i < m_aNamedMonsters.Length) {
            return m_aNamedMonsters[i];
        }
        return "Monster " + (i + 1);
    }
}
