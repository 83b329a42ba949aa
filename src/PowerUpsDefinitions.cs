/*
 * Holds the fixed power-up tables: one enum whose values serve as power-up type ids (1 to 23), as
 * use-counter keys (64 to 86), as four selected-slot keys (87 to 90) and as a size bound of 128,
 * plus static lookups keyed by that enum or by plain integers. A type maps to its unlock level,
 * active duration, use-counter key, localized name and localized effect text, and a type with a
 * level maps to a money value. A use count becomes a level from 1 to 5 through
 * GetPULevelBasedOnUses, and GetUsesLeftToNextLevel measures the distance to the next of the same
 * thresholds; that 1 to 5 range is the one GetPUMoneyValue prices. The class keeps no state of its
 * own; only the two text methods read DataCache.m_eLanguageSelected, so their output follows
 * whatever language is set at the moment of the call.
 */
using UnityEngine;

public static class PowerUpsDefinitions 
{
    /// <summary>
    /// One enum carries three kinds of keys in separate value ranges, so a single integer can
    /// address a type, its use counter or a selected slot. Type ids start at 1, which leaves 0
    /// outside every power-up.
    /// </summary>
    public enum POWERUPS_DATA 
    {
        // PowerUps
        PU_HEAL = 1,                       //"Heal 20% from player Life."
        PU_ATTACK_IMPROVEMENT,             //"Add an extra 10% of the attack value for 3 combinations."
        PU_DEFENSE_IMPROVEMENT,            //"Add an extra 10% of the deffense value for 3 combinations."
        PU_MAGIC_IMPROVEMENT,              //"Add an extra 10% of the magic value for 3 combinations."
        PU_HEAL_IMPROVEMENT,               //"Add an extra 10% of the heal value for 3 combinations."
        PU_MANA_IMPROVEMENT,               //"Add an extra 10% of the mana value for 3 combinations."
        /// <summary>
        /// The NEXT_*_X types have no inline description; their effect text in GetPowerUpEffect
        /// counts level + 1 upcoming actions.
        /// </summary>
        PU_NEXT_ATTACK_X,
        PU_NEXT_DEFENSE_X,
        PU_NEXT_MAGIC_X,
        PU_NEXT_HEAL_X,
        PU_NEXT_MANA_X,
        PU_NEXT_CHAIN_X,
        /// <summary>
        /// From here the effect text is built per level in GetPowerUpEffect: damage 100 per level,
        /// slow and freeze 5 seconds per level, self-damage 1 + level times.
        /// </summary>
        PU_DIRECT_DAMAGE,                  //"Deals heavy damage to the enemy."
        PU_DECREASE_VELOCITY,
        PU_FREEZE,                         //"Completely stops the enemy."       
        PU_ENEMY_AUTO_DAMAGE,              //"Next chain, the enemy damages himself."
        PU_CHANGE_JEWELS_X_COLOR,
        PU_HINT,                           //"Displays possible moves."
        PU_BOMB,
        PU_TURN_X_IN_MONEY,
        /// <summary>
        /// This type and the two after it have no case of their own in GetPowerUpTime,
        /// GetPowerUpDescriptionSingle or GetPowerUpEffect, so they receive the default branches
        /// there, which give the heal duration, heal name and heal text; GetUnlockLevel lists them
        /// but returns the default 1.
        /// </summary>
        PU_HEAL_BLINDNESS,
        PU_HEAL_CHAIN_AREA,
        PU_HEAL_COLOR_CHAIN,
        TOTAL,                             // 24, one past the last type and not a type itself: loops run from 1 to TOTAL - 1.
        // Use Counters
        PU_HEAL_USE = 64,
        PU_ATTACK_IMPROVEMENT_USE,
        PU_DEFENSE_IMPROVEMENT_USE,
        PU_MAGIC_IMPROVEMENT_USE,
        PU_HEAL_IMPROVEMENT_USE,
        PU_MANA_IMPROVEMENT_USE,
        PU_NEXT_ATTACK_X_USE,
        PU_NEXT_DEFENSE_X_USE,
        PU_NEXT_MAGIC_X_USE,
        PU_NEXT_HEAL_X_USE,
        PU_NEXT_MANA_X_USE,
        PU_NEXT_CHAIN_X_USE,
        PU_DIRECT_DAMAGE_USE,
        PU_DECREASE_VELOCITY_USE,
        PU_FREEZE_USE,
        PU_ENEMY_AUTO_DAMAGE_USE,
        PU_CHANGE_JEWELS_X_COLOR_USE,
        PU_HINT_USE,
        PU_BOMB_USE,
        PU_TURN_X_IN_MONEY_USE,
        PU_HEAL_BLINDNESS_USE,
        PU_HEAL_CHAIN_AREA_USE,
        PU_HEAL_COLOR_CHAIN_USE,
        // CUSTOM PU ARRAY
        PU_SELECTED_1 = 87,
        PU_SELECTED_2,
        PU_SELECTED_3,
        PU_SELECTED_4,
        /// <summary>
        /// Sits above every other value in the enum (the largest other one is 90), leaving room for
        /// new keys below it.
        /// </summary>
        TOTAL_PU_ARRAY = 128
    }

    // PU unlock level
    public static int GetUnlockLevel(POWERUPS_DATA _eType) 
    {
        // Returns the level at which a type becomes available; the numbers do not follow enum
        // order, for example PU_HINT opens at 4 and PU_DIRECT_DAMAGE at 10, before
        // PU_DEFENSE_IMPROVEMENT at 14.
        switch (_eType) 
        {
            case POWERUPS_DATA.PU_HEAL: return 1;
            case POWERUPS_DATA.PU_ATTACK_IMPROVEMENT: return 7;
            case POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT: return 14;
            case POWERUPS_DATA.PU_MAGIC_IMPROVEMENT: return 18;
            case POWERUPS_DATA.PU_HEAL_IMPROVEMENT: return 30;
            case POWERUPS_DATA.PU_MANA_IMPROVEMENT: return 35;
            case POWERUPS_DATA.PU_NEXT_ATTACK_X: return 50;
            case POWERUPS_DATA.PU_NEXT_DEFENSE_X: return 55;
            case POWERUPS_DATA.PU_NEXT_MAGIC_X: return 60;
            case POWERUPS_DATA.PU_NEXT_HEAL_X: return 75;
            case POWERUPS_DATA.PU_NEXT_MANA_X: return 80;
            case POWERUPS_DATA.PU_NEXT_CHAIN_X: return 85;
            case POWERUPS_DATA.PU_DIRECT_DAMAGE: return 10;
            case POWERUPS_DATA.PU_DECREASE_VELOCITY: return 22;
            case POWERUPS_DATA.PU_FREEZE: return 40;
            case POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE: return 65;
            case POWERUPS_DATA.PU_HINT: return 4;
            case POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR: return 26;
            case POWERUPS_DATA.PU_BOMB: return 45;
            case POWERUPS_DATA.PU_TURN_X_IN_MONEY: return 70;           
            // The three heal variants share the default label, so they and any value outside the
            // type range, such as TOTAL or a counter key, all report 1.
            case POWERUPS_DATA.PU_HEAL_BLINDNESS:
            case POWERUPS_DATA.PU_HEAL_CHAIN_AREA:
            case POWERUPS_DATA.PU_HEAL_COLOR_CHAIN:
            default: return 1;
        }
    }
    
    // PU Power active duration
    public static int GetPowerUpTime(POWERUPS_DATA _eType) 
    {
        // Durations are plain integers with no unit given here. PU_NEXT_CHAIN_X,
        // PU_ENEMY_AUTO_DAMAGE and PU_TURN_X_IN_MONEY share the largest value, 30, and PU_HINT has
        // the smallest, 5.
        switch (_eType)
        {
            case POWERUPS_DATA.PU_HEAL: return 10;
            case POWERUPS_DATA.PU_ATTACK_IMPROVEMENT: return 12;
            case POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT: return 14;
            case POWERUPS_DATA.PU_MAGIC_IMPROVEMENT: return 16;
            case POWERUPS_DATA.PU_HEAL_IMPROVEMENT: return 18;
            case POWERUPS_DATA.PU_MANA_IMPROVEMENT: return 20;
            case POWERUPS_DATA.PU_NEXT_ATTACK_X: return 22;
            case POWERUPS_DATA.PU_NEXT_DEFENSE_X: return 24;
            case POWERUPS_DATA.PU_NEXT_MAGIC_X: return 25;
            case POWERUPS_DATA.PU_NEXT_HEAL_X: return 26;
            case POWERUPS_DATA.PU_NEXT_MANA_X: return 27;
            case POWERUPS_DATA.PU_NEXT_CHAIN_X: return 30;
            case POWERUPS_DATA.PU_DIRECT_DAMAGE: return 15;
            case POWERUPS_DATA.PU_DECREASE_VELOCITY: return 18;
            case POWERUPS_DATA.PU_FREEZE: return 21;
            case POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE: return 30;
            case POWERUPS_DATA.PU_HINT: return 5;
            case POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR: return 16;
            case POWERUPS_DATA.PU_BOMB: return 25;
            case POWERUPS_DATA.PU_TURN_X_IN_MONEY: return 30;
            // Covers PU_HEAL_BLINDNESS, PU_HEAL_CHAIN_AREA, PU_HEAL_COLOR_CHAIN and any non-type
            // value, giving them the same 10 as PU_HEAL.
            default: return 10;
        }
    }

    // Return field uses counter based on PU type
    public static POWERUPS_DATA GetFieldUsesForPU(POWERUPS_DATA _eType) 
    {
        // Translates a type id into the enum key of its use counter, which the caller can then
        // feed to GetPULevelBasedOnUses once it has the stored count.
        switch (_eType) 
        {
            case POWERUPS_DATA.PU_HEAL: return POWERUPS_DATA.PU_HEAL_USE;
            case POWERUPS_DATA.PU_ATTACK_IMPROVEMENT: return POWERUPS_DATA.PU_ATTACK_IMPROVEMENT_USE;
            case POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT: return POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT_USE;
            case POWERUPS_DATA.PU_MAGIC_IMPROVEMENT: return POWERUPS_DATA.PU_MAGIC_IMPROVEMENT_USE;
            case POWERUPS_DATA.PU_HEAL_IMPROVEMENT: return POWERUPS_DATA.PU_HEAL_IMPROVEMENT_USE;
            case POWERUPS_DATA.PU_MANA_IMPROVEMENT: return POWERUPS_DATA.PU_MANA_IMPROVEMENT_USE;
            case POWERUPS_DATA.PU_NEXT_ATTACK_X: return POWERUPS_DATA.PU_NEXT_ATTACK_X_USE;
            case POWERUPS_DATA.PU_NEXT_DEFENSE_X: return POWERUPS_DATA.PU_NEXT_DEFENSE_X_USE;
            case POWERUPS_DATA.PU_NEXT_MAGIC_X: return POWERUPS_DATA.PU_NEXT_MAGIC_X_USE;
            case POWERUPS_DATA.PU_NEXT_HEAL_X: return POWERUPS_DATA.PU_NEXT_HEAL_X_USE;
            case POWERUPS_DATA.PU_NEXT_MANA_X: return POWERUPS_DATA.PU_NEXT_MANA_X_USE;
            case POWERUPS_DATA.PU_NEXT_CHAIN_X: return POWERUPS_DATA.PU_NEXT_CHAIN_X_USE;
            case POWERUPS_DATA.PU_DIRECT_DAMAGE: return POWERUPS_DATA.PU_DIRECT_DAMAGE_USE;
            case POWERUPS_DATA.PU_DECREASE_VELOCITY: return POWERUPS_DATA.PU_DECREASE_VELOCITY_USE;
            case POWERUPS_DATA.PU_FREEZE: return POWERUPS_DATA.PU_FREEZE_USE;
            case POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE: return POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE_USE;
            case POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR: return POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR_USE;
            case POWERUPS_DATA.PU_HINT: return POWERUPS_DATA.PU_HINT_USE;
            case POWERUPS_DATA.PU_BOMB: return POWERUPS_DATA.PU_BOMB_USE;
            case POWERUPS_DATA.PU_TURN_X_IN_MONEY: return POWERUPS_DATA.PU_TURN_X_IN_MONEY_USE;
            case POWERUPS_DATA.PU_HEAL_BLINDNESS: return POWERUPS_DATA.PU_HEAL_BLINDNESS_USE;
            case POWERUPS_DATA.PU_HEAL_CHAIN_AREA: return POWERUPS_DATA.PU_HEAL_CHAIN_AREA_USE;
            case POWERUPS_DATA.PU_HEAL_COLOR_CHAIN: return POWERUPS_DATA.PU_HEAL_COLOR_CHAIN_USE;
            // A counter key, TOTAL or a slot key passed in lands here and yields the heal counter,
            // so the caller would then work on PU_HEAL's uses.
            default: return POWERUPS_DATA.PU_HEAL_USE;
        }
    }

    // PU name
    public static string GetPowerUpDescriptionSingle(POWERUPS_DATA _eType, bool _bSolo) 
    {
        // Every path below assigns _szText, because the outer switch has a default and each inner
        // language switch has a default too, so the initial empty string is never what gets
        // returned.
        string _szText = string.Empty;
        switch (_eType)
        {
            // PU_HEAL shares its label with the outer default, so the three heal variants and any
            // non-type value receive the heal name.
            case POWERUPS_DATA.PU_HEAL:
            default:
            // The language is read at call time; any language other than Spanish, French, German
            // or Russian, including English, takes the inner default and gets the English label.
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Curación"; break;
                case SystemLanguage.French: _szText = "Guérison"; break;
                case SystemLanguage.German: _szText = "Heilen"; break;
                case SystemLanguage.Russian: _szText = "Восстановление"; break;
                default: _szText = "Heal"; break;
            }
            // Each outer case ends with break after its inner switch; C# forbids falling from one
            // outer case into the next, so a new type needs its own break here too.
            break;
            
            case POWERUPS_DATA.PU_ATTACK_IMPROVEMENT:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Mejora ataque"; break;
                case SystemLanguage.French: _szText = "Amélioration de l'attaque"; break;
                case SystemLanguage.German: _szText = "Verbesserung des Angriffs"; break;
                case SystemLanguage.Russian: _szText = "Улучшение атаки"; break;
                default: _szText = "Attack improvement"; break;
            }
            break;

            case POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Mejora defensa"; break;
                case SystemLanguage.French: _szText = "Amélioration de la défense"; break;
                case SystemLanguage.German: _szText = "Verbesserung der Verteidigung"; break;
                case SystemLanguage.Russian: _szText = "Улучшение защиты"; break;
                default: _szText = "Defense improvement"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_MAGIC_IMPROVEMENT:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Mejora magia"; break;
                case SystemLanguage.French: _szText = "Amélioration de la magie"; break;
                case SystemLanguage.German: _szText = "Verbesserung der Zauberkraft"; break;
                case SystemLanguage.Russian: _szText = "Улучшение магии"; break;
                default: _szText = "Magic improvement"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_HEAL_IMPROVEMENT:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Mejora curación"; break;
                case SystemLanguage.French: _szText = "Amélioration de la guérison"; break;
                case SystemLanguage.German: _szText = "Verbesserung der Gesundheit"; break;
                case SystemLanguage.Russian: _szText = "Улучшение восстановления"; break;
                default: _szText = "Heal improvement"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_MANA_IMPROVEMENT:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Mejora maná"; break;
                case SystemLanguage.French: _szText = "Amélioration du mana"; break;
                case SystemLanguage.German: _szText = "Verbesserung des Mana"; break;
                case SystemLanguage.Russian: _szText = "Улучшение маны"; break;
                default: _szText = "Mana improvement"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_NEXT_ATTACK_X:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Ataque x2"; break;
                case SystemLanguage.French: _szText = "Attaque x2"; break;
                case SystemLanguage.German: _szText = "Angriff x2"; break;
                case SystemLanguage.Russian: _szText = "Атака x2"; break;
                default: _szText = "Attack x2"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_NEXT_DEFENSE_X:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Defensa x2"; break;
                case SystemLanguage.French: _szText = "Défense x2"; break;
                case SystemLanguage.German: _szText = "Verteidigung x2"; break;
                case SystemLanguage.Russian: _szText = "Защита x2"; break;
                default: _szText = "Defense x2"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_NEXT_MAGIC_X:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Magia x2"; break;
                case SystemLanguage.French: _szText = "Magie x2"; break;
                case SystemLanguage.German: _szText = "Zauberkraft x2"; break;
                case SystemLanguage.Russian: _szText = "Магия x2"; break;
                default: _szText = "Magic x2"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_NEXT_HEAL_X:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Curación x2"; break;
                case SystemLanguage.French: _szText = "Guérison x2"; break;
                case SystemLanguage.German: _szText = "Heilungen x2"; break;
                case SystemLanguage.Russian: _szText = "Исцеление x2"; break;
                default: _szText = "Heal x2"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_NEXT_MANA_X:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Maná x2"; break;
                case SystemLanguage.French: _szText = "Mana x2"; break;
                case SystemLanguage.German: _szText = "Mana x2"; break;
                case SystemLanguage.Russian: _szText = "Мана x2"; break;
                default: _szText = "Mana x2"; break;
            }
            break;
            
            // The displayed multiplier is part of the string itself and is not computed, so
            // changing the gameplay factor also means editing each language's label here and in
            // GetPowerUpEffect.
            case POWERUPS_DATA.PU_NEXT_CHAIN_X:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Cadena x3"; break;
                case SystemLanguage.French: _szText = "Prochain x3"; break;
                case SystemLanguage.German: _szText = "Das Nächste x3"; break;
                case SystemLanguage.Russian: _szText = "Следующий x3"; break;
                default: _szText = "Next x3"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_DIRECT_DAMAGE:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Daño directo"; break;
                case SystemLanguage.French: _szText = "Dégâts directs"; break;
                case SystemLanguage.German: _szText = "Direktschaden"; break;
                case SystemLanguage.Russian: _szText = "Прямой урон"; break;
                default: _szText = "Direct damage"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_DECREASE_VELOCITY:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Rebajar velocidad"; break;
                case SystemLanguage.French: _szText = "Vitesse réduite"; break;
                case SystemLanguage.German: _szText = "Geschwindigkeit verringern"; break;
                case SystemLanguage.Russian: _szText = "Уменьшить скорость"; break;
                default: _szText = "Decrease velocity"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_FREEZE:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Congelar"; break;
                case SystemLanguage.French: _szText = "Immobilité"; break;
                case SystemLanguage.German: _szText = "Einfrieren"; break;
                case SystemLanguage.Russian: _szText = "Заморозка"; break;
                default: _szText = "Freeze"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Auto daño"; break;
                case SystemLanguage.French: _szText = "Auto-dégâts "; break;
                case SystemLanguage.German: _szText = "Automatischer Schaden"; break;
                case SystemLanguage.Russian: _szText = "Автоурон"; break;
                default: _szText = "Auto damage"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Cambio de color"; break;
                case SystemLanguage.French: _szText = "Changement des couleurs"; break;
                case SystemLanguage.German: _szText = "Farben wechseln"; break;
                case SystemLanguage.Russian: _szText = "Поменять цвета"; break;
                default: _szText = "Change colors"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_HINT:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Pista"; break;
                case SystemLanguage.French: _szText = "Indice"; break;
                case SystemLanguage.German: _szText = "Tipp"; break;
                case SystemLanguage.Russian: _szText = "Подсказка"; break;
                default: _szText = "Hint"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_BOMB:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Bomba"; break;
                case SystemLanguage.French: _szText = "Bombe"; break;
                case SystemLanguage.German: _szText = "Bombe"; break;
                case SystemLanguage.Russian: _szText = "Бомба"; break;
                default: _szText = "Bomb"; break;
            }
            break;
            
            case POWERUPS_DATA.PU_TURN_X_IN_MONEY:
            switch (DataCache.m_eLanguageSelected)
            {
                case SystemLanguage.Spanish: _szText = "Suerte"; break;
                case SystemLanguage.French: _szText = "Jackpot"; break;
                case SystemLanguage.German: _szText = "Jackpot"; break;
                case SystemLanguage.Russian: _szText = "Банк"; break;
                default: _szText = "Jackpot"; break;
            }
            break;
        }
        // When _bSolo is false a newline is appended so the caller can place further text on the
        // next line; for example PU_BOMB in German with _bSolo false yields "Bombe\n", and with
        // _bSolo true yields "Bombe".
        if (!_bSolo) { _szText += "\n"; }
        return _szText;
    }
    
    // PU effect description
    public static string GetPowerUpEffect(POWERUPS_DATA _eType, int _iLevel)
    {
        // Switches on language first and type second, the reverse of GetPowerUpDescriptionSingle.
        // Every inner switch returns on all its paths, including its default, which is what lets
        // each outer case end without a break.
        switch (DataCache.m_eLanguageSelected)
        {
            case SystemLanguage.Spanish:
            switch (_eType)
            {
                // Heal shares the default label, so the heal variants and non-type values get heal
                // text. The percentage is 20 per level: level 3 gives 60%.
                case POWERUPS_DATA.PU_HEAL: 
                default: return "Cura " + 20 * _iLevel + "% de vida del heroe";
                // Only the number of combinations scales, 3 per level (level 2 gives 6); the 10%
                // is fixed text and does not change with level.
                case POWERUPS_DATA.PU_ATTACK_IMPROVEMENT: return "Añade un 10% al ataque por " + 3 * _iLevel + " combinaciones";
                case POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT: return "Añade un 10% a la defensa por " + 3 * _iLevel + " combinaciones";
                case POWERUPS_DATA.PU_MAGIC_IMPROVEMENT: return "Añade un 10% de magia por " + 3 * _iLevel + " combinaciones";
                case POWERUPS_DATA.PU_HEAL_IMPROVEMENT: return "Añade un 10% de curación por " + 3 * _iLevel + " combinaciones";
                case POWERUPS_DATA.PU_MANA_IMPROVEMENT: return "Añade un 10% al maná por " + 3 * _iLevel + " combinaciones";
                // The parentheses make the sum happen before concatenation; without them level 3
                // would print "Los 31" instead of "Los 4". Multiplications elsewhere bind tighter
                // than + and need none.
                case POWERUPS_DATA.PU_NEXT_ATTACK_X: return "Los " + (_iLevel + 1) + " ataques siguientes serán multiplicados x2";
                case POWERUPS_DATA.PU_NEXT_DEFENSE_X: return "Las " + (_iLevel + 1) + " defensas siguientes serán multiplicadas x2";
                case POWERUPS_DATA.PU_NEXT_MAGIC_X: return "Las " + (_iLevel + 1) + " magias siguientes serán multiplicadas x2";
                case POWERUPS_DATA.PU_NEXT_HEAL_X: return "Las " + (_iLevel + 1) + " curaciones siguientes serán multiplicados x2";
                case POWERUPS_DATA.PU_NEXT_MANA_X: return "Los " + (_iLevel + 1) + " maná siguientes serán multiplicados x2";
                case POWERUPS_DATA.PU_NEXT_CHAIN_X: return "Las " + (_iLevel + 1) + " siguientes cadenas serán multiplicados x3";
                // Damage is level times 100, so level 4 shows 400; level 0 would show 0.
                case POWERUPS_DATA.PU_DIRECT_DAMAGE: return "Daño " + _iLevel * 100;
                // Slow and freeze both show 5 seconds per level: level 3 gives 15.
                case POWERUPS_DATA.PU_DECREASE_VELOCITY: return "Ralentiza a tu enemigo " + _iLevel * 5 + " segundos";
                case POWERUPS_DATA.PU_FREEZE: return "Congela a tu enemigo por " + _iLevel * 5 + " segundos";
                // Self-damage count is 1 + level, so level 1 already shows 2 attacks.
                case POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE: return "Los enemigos se autoinfligirán daño por " + (1 + _iLevel) + " ataques";
                case POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR: return "Cambia los colores de los bloques";
                // Hint shows the raw level as the maximum number of combinations.
                case POWERUPS_DATA.PU_HINT: return "Muestra hasta " + _iLevel + " combinaciones";
                // Bomb, color change and money conversion return fixed text with no level figure.
                case POWERUPS_DATA.PU_BOMB: return "Destruye bloques en el tablero";
                case POWERUPS_DATA.PU_TURN_X_IN_MONEY: return "Convierte bloques en dinero";
            }
            
            // Each language block repeats the same per-type formulas (20 × level, 3 × level, level
            // + 1, level × 100, level × 5, 1 + level, level), so a change to one formula has to be
            // made in all five blocks to keep the languages in step.
            case SystemLanguage.French:
            switch (_eType)
            {
                case POWERUPS_DATA.PU_HEAL:
                default: return "Rétablit " + 20 * _iLevel + "% de la vie du joueur";
                case POWERUPS_DATA.PU_ATTACK_IMPROVEMENT: return "Ajoute 10% de la valeur de l'attaque pour " + 3 * _iLevel + " combinaisons";
                case POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT: return "Ajoute 10% de la valeur de la défense pour " + 3 * _iLevel + " combinaisons.";
                case POWERUPS_DATA.PU_MAGIC_IMPROVEMENT: return "Ajoute 10% de la valeur de la magie pour " + 3 * _iLevel + " combinaisons.";
                case POWERUPS_DATA.PU_HEAL_IMPROVEMENT: return "Ajoute 10% de la valeur de la guérison pour " + 3 * _iLevel + " combinaisons.";
                case POWERUPS_DATA.PU_MANA_IMPROVEMENT: return "Ajoute 10% de la valeur du mana pour " + 3 * _iLevel + " combinaisons.";
                case POWERUPS_DATA.PU_NEXT_ATTACK_X: return "Les " + (_iLevel + 1) + " prochaines attaques seront multipliées par 2";
                case POWERUPS_DATA.PU_NEXT_DEFENSE_X: return "Les " + (_iLevel + 1) + " prochaines défenses seront multipliées par 2";
                case POWERUPS_DATA.PU_NEXT_MAGIC_X: return "Les " + (_iLevel + 1) + " prochaines utilisations de la magie seront multipliées par 2";
                case POWERUPS_DATA.PU_NEXT_HEAL_X: return "Les " + (_iLevel + 1) + " prochaines guérisons seront multipliées par 2";
                case POWERUPS_DATA.PU_NEXT_MANA_X: return "Les " + (_iLevel + 1) + " prochaines utilisations du mana seront multipliées par 2";
                case POWERUPS_DATA.PU_NEXT_CHAIN_X: return "Les " + (_iLevel + 1) + " prochaines chaînes seront multipliées par 2";
                case POWERUPS_DATA.PU_DIRECT_DAMAGE: return "Dégâts " + _iLevel * 100;
                case POWERUPS_DATA.PU_DECREASE_VELOCITY: return "Ralentit l'ennemi pendant " + _iLevel * 5 + " secondes";
                case POWERUPS_DATA.PU_FREEZE: return "Immobilise l'ennemi pendant " + _iLevel * 5 + " secondes";
                case POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE: return "L'ennemi s'infligera lui-même des dégâts " + (1 + _iLevel) + " fois";
                case POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR: return "Change la couleur des blocs";
                case POWERUPS_DATA.PU_HINT: return "Montre jusqu'à " + _iLevel + " combinaisons";
                case POWERUPS_DATA.PU_BOMB: return "Détruit les blocs du plateau";
                case POWERUPS_DATA.PU_TURN_X_IN_MONEY: return "Transforme les blocs en argent";
            }
            
            case SystemLanguage.German:
            switch (_eType) 
            {
                case POWERUPS_DATA.PU_HEAL:
                // Here the number leads the string; 20 * _iLevel is computed as an int first and
                // then joined to the string, so level 2 yields "40% des Spielerlebens heilen".
                default: return 20 * _iLevel + "% des Spielerlebens heilen";
                case POWERUPS_DATA.PU_ATTACK_IMPROVEMENT: return "Für " + 3 * _iLevel + " Verbindungen noch extra 10% Angriffswert hinzufügen";
                case POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT: return "Für " + 3 * _iLevel + " Verbindungen noch extra 10% Verteidigungswert hinzufügen";
                case POWERUPS_DATA.PU_MAGIC_IMPROVEMENT: return "Für " + 3 * _iLevel + " Verbindungen noch extra 10% Zauberwert hinzufügen";
                case POWERUPS_DATA.PU_HEAL_IMPROVEMENT: return "Für " + 3 * _iLevel + " Verbindungen noch extra 10% Heilkraft hinzufügen";
                case POWERUPS_DATA.PU_MANA_IMPROVEMENT: return "Für " + 3 * _iLevel + " Verbindungen noch extra 10% Manawert hinzufügen";
                case POWERUPS_DATA.PU_NEXT_ATTACK_X: return "Die nächsten " + (_iLevel + 1) + " Angriffe werden verdoppelt";
                case POWERUPS_DATA.PU_NEXT_DEFENSE_X: return "Die nächsten " + (_iLevel + 1) + " Verteidigungen werden verdoppelt";
                case POWERUPS_DATA.PU_NEXT_MAGIC_X: return "Die nächsten " + (_iLevel + 1) + " Zauberkräfte werden verdoppelt";
                case POWERUPS_DATA.PU_NEXT_HEAL_X: return "Die nächsten " + (_iLevel + 1) + " Heilungen werden verdoppelt";
                case POWERUPS_DATA.PU_NEXT_MANA_X: return "Das nächste " + (_iLevel + 1) + " Mana wird verdoppelt";
                case POWERUPS_DATA.PU_NEXT_CHAIN_X: return "Die nächsten " + (_iLevel + 1) + " Ketten werden verdoppelt";
                case POWERUPS_DATA.PU_DIRECT_DAMAGE: return "Schaden " + _iLevel * 100;
                case POWERUPS_DATA.PU_DECREASE_VELOCITY: return "Den Feind für " + _iLevel * 5 + " Sekunden verlangsamen";
                case POWERUPS_DATA.PU_FREEZE: return "Den Feind für " + _iLevel * 5 + " Sekunden stoppen";
                case POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE: return "Feind wird sich selbst " + (1 + _iLevel) + " Mal Schaden zufügen";
                case POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR: return "Blockfarben wechseln";
                case POWERUPS_DATA.PU_HINT: return "Bis zu " + _iLevel + " Verbindungen zeigen";
                case POWERUPS_DATA.PU_BOMB: return "Blöcke auf dem Spielfeld zerstören";
                case POWERUPS_DATA.PU_TURN_X_IN_MONEY: return "Verwandle Blöcke in Geld";
            }
            
            case SystemLanguage.Russian:
            switch (_eType)
            {
                case POWERUPS_DATA.PU_HEAL:
                default: return "Восстановить " + 20 * _iLevel + " % жизни игрока";
                case POWERUPS_DATA.PU_ATTACK_IMPROVEMENT: return "Добавляет 10 % к уровню атаки на " + 3 * _iLevel + " комбинаций";
                case POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT: return "Добавляет 10 % к уровню защиты на " + 3 * _iLevel + " комбинаций";
                case POWERUPS_DATA.PU_MAGIC_IMPROVEMENT: return "Добавляет 10 % к уровню магии на " + 3 * _iLevel + " комбинаций";
                case POWERUPS_DATA.PU_HEAL_IMPROVEMENT: return "Добавляет 10 % к уровню восстановления на " + 3 * _iLevel + " комбинаций";
                case POWERUPS_DATA.PU_MANA_IMPROVEMENT: return "Добавляет 10 % к уровню маны на " + 3 * _iLevel + " комбинаций";
                case POWERUPS_DATA.PU_NEXT_ATTACK_X: return "Следующие " + (_iLevel + 1) + " атаки будут умножены на 2";
                case POWERUPS_DATA.PU_NEXT_DEFENSE_X: return "Следующие " + (_iLevel + 1) + " защиты будут умножены на 2";
                case POWERUPS_DATA.PU_NEXT_MAGIC_X: return "Следующие " + (_iLevel + 1) + " заклинаний будут умножены на 2";
                case POWERUPS_DATA.PU_NEXT_HEAL_X: return "Следующие " + (_iLevel + 1) + " исцелений будут умножены на 2";
                case POWERUPS_DATA.PU_NEXT_MANA_X: return "Следующие " + (_iLevel + 1) + " маны будут умножены на 2";
                case POWERUPS_DATA.PU_NEXT_CHAIN_X: return "Следующие " + (_iLevel + 1) + " цепочек будут умножены на 2";
                case POWERUPS_DATA.PU_DIRECT_DAMAGE: return "Урон " + _iLevel * 100;
                case POWERUPS_DATA.PU_DECREASE_VELOCITY: return "Замедлить врага на " + _iLevel * 5 + " секунд";
                case POWERUPS_DATA.PU_FREEZE: return "Останавливает врага на " + _iLevel * 5 + " секунд";
                case POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE: return "Враг нанесет себе вред сам " + (1 + _iLevel) + " раз";
                case POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR: return "Поменять цвета блоков";
                case POWERUPS_DATA.PU_HINT: return "Показать до " + _iLevel + " комбинаций";
                case POWERUPS_DATA.PU_BOMB: return "Разрушить блоки на игровом поле";
                case POWERUPS_DATA.PU_TURN_X_IN_MONEY: return "Превратить блоки в деньги";
            }
            
            // Any language without its own block, English included, falls through to this English
            // text.
            default:
            switch (_eType)
            {
                case POWERUPS_DATA.PU_HEAL:
                default: return "Heal " + 20 * _iLevel + "% from player life";
                case POWERUPS_DATA.PU_ATTACK_IMPROVEMENT: return "Add an extra 10% of the attack value for " + 3 * _iLevel + " combinations";
                case POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT: return "Add an extra 10% of the defense value for " + 3 * _iLevel + " combinations";
                case POWERUPS_DATA.PU_MAGIC_IMPROVEMENT: return "Add an extra 10% of the magic value for " + 3 * _iLevel + " combinations";
                case POWERUPS_DATA.PU_HEAL_IMPROVEMENT: return "Add an extra 10% of the heal value for " + 3 * _iLevel + " combinations";
                case POWERUPS_DATA.PU_MANA_IMPROVEMENT: return "Add an extra 10% of the mana value for " + 3 * _iLevel + " combinations";
                case POWERUPS_DATA.PU_NEXT_ATTACK_X: return "Next " + (_iLevel + 1) + " attacks chain total value will be multiplied x2";
                case POWERUPS_DATA.PU_NEXT_DEFENSE_X: return "Next " + (_iLevel + 1) + " defenses chain total value will be multiplied x2";
                case POWERUPS_DATA.PU_NEXT_MAGIC_X: return "Next " + (_iLevel + 1) + " magics chain total value will be multiplied x2";
                case POWERUPS_DATA.PU_NEXT_HEAL_X: return "Next " + (_iLevel + 1) + " heals chain total value will be multiplied x2";
                case POWERUPS_DATA.PU_NEXT_MANA_X: return "Next " + (_iLevel + 1) + " mana chain total value will be multiplied x2";
                case POWERUPS_DATA.PU_NEXT_CHAIN_X: return "Next " + (_iLevel + 1) + " chains will be multiplied x3";
                case POWERUPS_DATA.PU_DIRECT_DAMAGE: return "Damage " + _iLevel * 100;
                case POWERUPS_DATA.PU_DECREASE_VELOCITY: return "Slow the enemy for " + _iLevel * 5 + " seconds";
                case POWERUPS_DATA.PU_FREEZE: return "Stops the enemy for " + _iLevel * 5 + " seconds";
                case POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE: return "Enemy will deal damage himself for " + (1 + _iLevel) + " times";
                case POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR: return "Change blocks colour";
                case POWERUPS_DATA.PU_HINT: return "Display up to " + _iLevel + " combinations";
                case POWERUPS_DATA.PU_BOMB: return "Destroy blocks on gameboard";
                case POWERUPS_DATA.PU_TURN_X_IN_MONEY: return "Turn blocks in money";
            }
        }
    }

    // Does selected PU slot is available to be add to battle?
    public static bool IsSlotUnlocked(int _iLevel, int _iSlot) 
    {
        // Slot 1 and any unrecognised slot number, such as 0, 5 or a negative value, share the
        // first check, so they need only a level above 0.
        switch (_iSlot) 
        {
            case 1:
            default: if(_iLevel > 0) { return true; } break;
            // The thresholds are strict greater-than, so slot 2 opens at level 10, slot 3 at 15
            // and slot 4 at 20; for example level 15 unlocks slot 3 but not slot 4.
            case 2: if(_iLevel > 9) { return true; } break;
            case 3: if(_iLevel > 14) { return true; } break;
            case 4: if(_iLevel > 19) { return true; } break;
        }
        // Reached after any break, meaning the level was too low for that slot.
        return false;
    }
    
    /* POWERUPS VALUES IN MONEY */
    public static int GetPUMoneyValue(POWERUPS_DATA _eType, int _iLevel)
    {
        // Prices are defined only for levels 1 to 5, the range GetPULevelBasedOnUses produces; any
        // other level or any non-type value breaks out and returns 0.
        switch (_eType) 
        {
            case POWERUPS_DATA.PU_HEAL: 
            switch (_iLevel)
            {
                case 1: return 50; 
                case 2: return 100; 
                case 3: return 150; 
                case 4: return 200; 
                case 5: return 250; 
            }
            // A heal level outside 1 to 5 leaves the inner switch without returning and ends at
            // the shared return 0 below.
            break;
            
            // The five percentage-improvement types share one price row of 40 per level, from 40
            // at level 1 to 200 at level 5.
            case POWERUPS_DATA.PU_ATTACK_IMPROVEMENT:
            case POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT:
            case POWERUPS_DATA.PU_MAGIC_IMPROVEMENT:
            case POWERUPS_DATA.PU_HEAL_IMPROVEMENT:
            case POWERUPS_DATA.PU_MANA_IMPROVEMENT:
            switch (_iLevel)
            {
                case 1: return 40;
                case 2: return 80;
                case 3: return 120;
                case 4: return 160; 
                case 5: return 200;
            }
            break;
            
            // The five doubling types share a row of 60 per level; PU_NEXT_CHAIN_X has its own row
            // of 100 per level just below.
            case POWERUPS_DATA.PU_NEXT_ATTACK_X:
            case POWERUPS_DATA.PU_NEXT_DEFENSE_X:
            case POWERUPS_DATA.PU_NEXT_MAGIC_X:
            case POWERUPS_DATA.PU_NEXT_HEAL_X:
            case POWERUPS_DATA.PU_NEXT_MANA_X:
            switch (_iLevel)
            {
                case 1: return 60;
                case 2: return 120;
                case 3: return 180;
                case 4: return 240;
                case 5: return 300; 
            }
            break;
            
            case POWERUPS_DATA.PU_NEXT_CHAIN_X:
            switch (_iLevel)
            {
                case 1: return 100;
                case 2: return 200;
                case 3: return 300;
                case 4: return 400;
                case 5: return 500; 
            }
            break;
            
            // This row steps by 35, 35, 30, 40 and 60, so its prices are not a fixed multiple of
            // the level.
            case POWERUPS_DATA.PU_DIRECT_DAMAGE: 
            case POWERUPS_DATA.PU_DECREASE_VELOCITY:
            case POWERUPS_DATA.PU_FREEZE: 
            case POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE:
            switch (_iLevel)
            {
                case 1: return 35;
                case 2: return 70;
                case 3: return 100;
                case 4: return 140; 
                case 5: return 200;
            }
            break;
            
            // Board-action types share the same 40-per-level row as the improvement types.
            case POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR:
            case POWERUPS_DATA.PU_HINT:
            case POWERUPS_DATA.PU_BOMB:
            case POWERUPS_DATA.PU_TURN_X_IN_MONEY:
            switch (_iLevel)
            {
                case 1: return 40; 
                case 2: return 80; 
                case 3: return 120; 
                case 4: return 160; 
                case 5: return 200;
            }
            break;
            
            // The three heal variants each have a separate 10-per-level row with identical
            // numbers, so one can be repriced without touching the others.
            case POWERUPS_DATA.PU_HEAL_BLINDNESS:
            switch (_iLevel)
            {
                case 1: return 10;
                case 2: return 20;
                case 3: return 30;
                case 4: return 40;
                case 5: return 50;
            }
            break;
            
            case POWERUPS_DATA.PU_HEAL_CHAIN_AREA:
            switch (_iLevel)
            {
                case 1: return 10;
                case 2: return 20;
                case 3: return 30;
                case 4: return 40;
                case 5: return 50;
            }
            break;
            
            case POWERUPS_DATA.PU_HEAL_COLOR_CHAIN:
            switch (_iLevel)
            {
                case 1: return 10;
                case 2: return 20;
                case 3: return 30;
                case 4: return 40;
                case 5: return 50;
            }
            break;
            
            // Non-type values such as TOTAL, counter keys or slot keys take this branch and cost
            // 0.
            default: break;
        }
        // Single exit for every case that did not return inside its level switch.
        return 0;
    }

    // Uses left to reach the next PU level
    public static int GetUsesLeftToNextLevel(int _iUses) 
    {
        // Uses the same thresholds as GetPULevelBasedOnUses (10, 25, 50, 100); both methods must
        // change together or the level and the remaining count will disagree. Example: 30 uses is
        // level 3 and returns 50 − 30 = 20.
        if (_iUses < 10)
        {
            // A negative count also lands here, so −5 returns 15.
            return 10 - _iUses;
        }
        if (_iUses < 25)
        {
            return 25 - _iUses;
        }
        if (_iUses < 50)
        {
            return 50 - _iUses;
        }
        if (_iUses < 100)
        {
            return 100 - _iUses;
        }
        // At 100 or more uses the level is already 5, the top, and 0 means nothing remains to
        // reach.
        return 0;
    }

    // Return PU level based on use counter
    public static int GetPULevelBasedOnUses(int _iUses) 
    {
        // Maps counts to levels: 0 to 9 is level 1, 10 to 24 level 2, 25 to 49 level 3, 50 to 99
        // level 4 and 100 or more level 5. Any negative count reads as level 1.
        if (_iUses < 10)
        {
            return 1;
        }
        if (_iUses < 25)
        {
            return 2;
        }
        if (_iUses < 50)
        {
            return 3;
        }
        if (_iUses < 100)
        {
            return 4;
        }
        // Level 5 is the ceiling, the highest level GetPUMoneyValue prices.
        return 5;
    }
}
