using UnityEngine;

/// <summary>
/// Equipment catalogue: names, descriptions and the two skills (slots 0 and 1) of every item.
/// Items are numbered from 0 and index 0 of each kind is the starting item. The tables follow a
/// plain pattern, so any index gives an answer, also the ones past TOTAL that chests can grant.
/// Heads are looks only and carry no skill.
/// </summary>
public static class WeaponsDefinitions
{
    public enum WEAPONS_TYPES
    {
        ARMORS,
        HEADS,
        HELMETS,
        SHIELDS,
        WEAPONS
    }

    // Item kinds: only the count is named; items are 0 to TOTAL - 1, reached by casting.
    public enum HEADS_DEF { TOTAL = 55 }
    public enum HELMETS_DEF { TOTAL = 104 }
    public enum ARMORS_DEF { TOTAL = 104 }
    public enum SHIELDS_DEF { TOTAL = 104 }
    public enum WEAPONS_DEF { TOTAL = 104 }

    // Slot 0 holds one of these flat stats.
    private static readonly DEFS.MODIFICABLE_TYPES[] m_aBaseSkills = {
        DEFS.MODIFICABLE_TYPES.MOD_ATTACK,
        DEFS.MODIFICABLE_TYPES.MOD_MAGIC,
        DEFS.MODIFICABLE_TYPES.MOD_MANA,
        DEFS.MODIFICABLE_TYPES.MOD_DEFENSE,
        DEFS.MODIFICABLE_TYPES.MOD_HEALTH
    };

    // Slot 1 holds one of these, or NONE on every third item and on the starting items.
    private static readonly DEFS.MODIFICABLE_TYPES[] m_aSecondSkills = {
        DEFS.MODIFICABLE_TYPES.MOD_FIRE,
        DEFS.MODIFICABLE_TYPES.MOD_ATTACK_PER,
        DEFS.MODIFICABLE_TYPES.MOD_EARTH,
        DEFS.MODIFICABLE_TYPES.MOD_MAGIC_PER,
        DEFS.MODIFICABLE_TYPES.MOD_WATER,
        DEFS.MODIFICABLE_TYPES.MOD_MANA_PER,
        DEFS.MODIFICABLE_TYPES.MOD_AIR,
        DEFS.MODIFICABLE_TYPES.MOD_DEFENSE_PER,
        DEFS.MODIFICABLE_TYPES.MOD_HEALTH_PER,
        DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER,
        DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER,
        DEFS.MODIFICABLE_TYPES.MOD_WATER_PER,
        DEFS.MODIFICABLE_TYPES.MOD_AIR_PER,
        DEFS.MODIFICABLE_TYPES.MOD_EXPERIENCE,
        DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT,
        DEFS.MODIFICABLE_TYPES.MOD_CHEST_LUCKY,
        DEFS.MODIFICABLE_TYPES.MOD_ENEMY_LIFE,
        DEFS.MODIFICABLE_TYPES.MOD_ENEMY_POWER,
        DEFS.MODIFICABLE_TYPES.MOD_ENEMY_VELOCITY,
        DEFS.MODIFICABLE_TYPES.MOD_ENEMY_DEFENSE,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_ATTACK,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MAGIC,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MANA,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_DEFENSE,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_HEALTH,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_COINS,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_FETCH,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_MULTIPLES,
        DEFS.MODIFICABLE_TYPES.MOD_MORE_BOMBS,
        DEFS.MODIFICABLE_TYPES.MOD_LESS_CURSES,
        DEFS.MODIFICABLE_TYPES.MOD_WEAKER_TOTEM,
        DEFS.MODIFICABLE_TYPES.MOD_VAMPIRIC_WEAPON
    };

    // Where each kind starts in the base list, so item 0 is a sword (attack), a helmet (magic),
    // a shield (defence) and an armour (health).
    private static int GetKindOffset(WEAPONS_TYPES _eType)
    {
        switch (_eType)
        {
            case WEAPONS_TYPES.HELMETS: return 1;
            case WEAPONS_TYPES.SHIELDS: return 3;
            case WEAPONS_TYPES.ARMORS: return 4;
            default: return 0;
        }
    }

    /// <summary>
    /// Skill in slot 0 or 1 of an item; NONE for an empty slot, a head, a negative index or any
    /// other slot number.
    /// </summary>
    public static DEFS.MODIFICABLE_TYPES GetWeaponSkill(int _iItem, WEAPONS_TYPES _eType, int _iSkillIndex)
    {
        if (_iItem < 0 || _eType == WEAPONS_TYPES.HEADS) {
            return DEFS.MODIFICABLE_TYPES.NONE;
        }
        int iOffset = GetKindOffset(_eType);
        if (_iSkillIndex == 0) {
            return m_aBaseSkills[(_iItem + iOffset) % m_aBaseSkills.Length];
        }
        if (_iSkillIndex == 1 && _iItem % 3 != 0) {
            return m_aSecondSkills[(_iItem + iOffset * 7) % m_aSecondSkills.Length];
        }
        return DEFS.MODIFICABLE_TYPES.NONE;
    }

    /// <summary>
    /// Amount of the skill in that slot, 0 for an empty slot. Flat stats grow with the index (item
    /// 0 gives 2, item 103 gives 130); elements give half of that; percentages run from 1 to 13.
    /// </summary>
    public static int GetWeaponSkillValue(int _iItem, WEAPONS_TYPES _eType, int _iSkillIndex)
    {
        DEFS.MODIFICABLE_TYPES eSkill = GetWeaponSkill(_iItem, _eType, _iSkillIndex);
        switch (eSkill)
        {
            case DEFS.MODIFICABLE_TYPES.NONE:
                return 0;
            case DEFS.MODIFICABLE_TYPES.MOD_ATTACK:
            case DEFS.MODIFICABLE_TYPES.MOD_MAGIC:
            case DEFS.MODIFICABLE_TYPES.MOD_MANA:
            case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE:
            case DEFS.MODIFICABLE_TYPES.MOD_HEALTH:
                return 2 + _iItem + _iItem / 4;
            case DEFS.MODIFICABLE_TYPES.MOD_FIRE:
            case DEFS.MODIFICABLE_TYPES.MOD_EARTH:
            case DEFS.MODIFICABLE_TYPES.MOD_WATER:
            case DEFS.MODIFICABLE_TYPES.MOD_AIR:
                return 1 + (_iItem + _iItem / 4) / 2;
            default:
                return 1 + _iItem / 8;
        }
    }

    /// <summary>
    /// With _bShortName the item's name ("Armor 12"), otherwise the name followed by its skills
    /// for the armory's description box. Item i is shown as number i + 1, as its sprite is.
    /// </summary>
    public static string GetItemDefinition(int _iItem, WEAPONS_TYPES _eType, bool _bShortName)
    {
        string sName = GetKindName(_eType) + " " + (_iItem + 1);
        if (_bShortName) {
            return sName;
        }
        string sSkills = string.Empty;
        for (int i = 0; i < 2; i++) {
            DEFS.MODIFICABLE_TYPES eSkill = GetWeaponSkill(_iItem, _eType, i);
            if (eSkill == DEFS.MODIFICABLE_TYPES.NONE) {
                continue;
            }
            if (sSkills.Length > 0) {
                sSkills += ", ";
            }
            sSkills += GetSkillText(eSkill, GetWeaponSkillValue(_iItem, _eType, i));
        }
        if (sSkills.Length == 0) {
            return sName;
        }
        return sName + "\n" + sSkills;
    }

    private static string GetKindName(WEAPONS_TYPES _eType)
    {
        switch (_eType)
        {
            case WEAPONS_TYPES.ARMORS: return "Armor";
            case WEAPONS_TYPES.HEADS: return "Head";
            case WEAPONS_TYPES.HELMETS: return "Helmet";
            case WEAPONS_TYPES.SHIELDS: return "Shield";
            default: return "Weapon";
        }
    }

    // One skill as shown to the player, e.g. "+14 Attack" or "+3% Experience".
    private static string GetSkillText(DEFS.MODIFICABLE_TYPES _eSkill, int _iValue)
    {
        switch (_eSkill)
        {
            case DEFS.MODIFICABLE_TYPES.MOD_ATTACK: return "+" + _iValue + " Attack";
            case DEFS.MODIFICABLE_TYPES.MOD_MAGIC: return "+" + _iValue + " Magic";
            case DEFS.MODIFICABLE_TYPES.MOD_MANA: return "+" + _iValue + " Mana";
            case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE: return "+" + _iValue + " Defense";
            case DEFS.MODIFICABLE_TYPES.MOD_HEALTH: return "+" + _iValue + " Health";
            case DEFS.MODIFICABLE_TYPES.MOD_FIRE: return "+" + _iValue + " Fire";
            case DEFS.MODIFICABLE_TYPES.MOD_EARTH: return "+" + _iValue + " Earth";
            case DEFS.MODIFICABLE_TYPES.MOD_WATER: return "+" + _iValue + " Water";
            case DEFS.MODIFICABLE_TYPES.MOD_AIR: return "+" + _iValue + " Air";
            case DEFS.MODIFICABLE_TYPES.MOD_ATTACK_PER: return "+" + _iValue + "% Attack";
            case DEFS.MODIFICABLE_TYPES.MOD_MAGIC_PER: return "+" + _iValue + "% Magic";
            case DEFS.MODIFICABLE_TYPES.MOD_MANA_PER: return "+" + _iValue + "% Mana";
            case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE_PER: return "+" + _iValue + "% Defense";
            case DEFS.MODIFICABLE_TYPES.MOD_HEALTH_PER: return "+" + _iValue + "% Health";
            case DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER: return "+" + _iValue + "% Fire";
            case DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER: return "+" + _iValue + "% Earth";
            case DEFS.MODIFICABLE_TYPES.MOD_WATER_PER: return "+" + _iValue + "% Water";
            case DEFS.MODIFICABLE_TYPES.MOD_AIR_PER: return "+" + _iValue + "% Air";
            case DEFS.MODIFICABLE_TYPES.MOD_EXPERIENCE: return "+" + _iValue + "% Experience";
            case DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT: return "+" + _iValue + "% Coins";
            case DEFS.MODIFICABLE_TYPES.MOD_CHEST_LUCKY: return "+" + _iValue + "% Chest luck";
            case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_LIFE: return "-" + _iValue + "% Enemy life";
            case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_POWER: return "-" + _iValue + "% Enemy power";
            case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_VELOCITY: return "-" + _iValue + "% Enemy speed";
            case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_DEFENSE: return "-" + _iValue + "% Enemy defense";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_ATTACK: return "+" + _iValue + "% Attack blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MAGIC: return "+" + _iValue + "% Magic blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MANA: return "+" + _iValue + "% Mana blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_DEFENSE: return "+" + _iValue + "% Defense blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_HEALTH: return "+" + _iValue + "% Health blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE: return "+" + _iValue + "% Fire blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH: return "+" + _iValue + "% Earth blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER: return "+" + _iValue + "% Water blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR: return "+" + _iValue + "% Air blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_COINS: return "+" + _iValue + "% Coin blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_FETCH: return "+" + _iValue + "% Items found";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_MULTIPLES: return "+" + _iValue + "% Multicolor blocks";
            case DEFS.MODIFICABLE_TYPES.MOD_MORE_BOMBS: return "+" + _iValue + "% Bombs";
            case DEFS.MODIFICABLE_TYPES.MOD_LESS_CURSES: return "-" + _iValue + "% Curses";
            case DEFS.MODIFICABLE_TYPES.MOD_WEAKER_TOTEM: return "-" + _iValue + "% Totem life";
            case DEFS.MODIFICABLE_TYPES.MOD_VAMPIRIC_WEAPON: return "+" + _iValue + "% Life steal";
            default: return string.Empty;
        }
    }
}
