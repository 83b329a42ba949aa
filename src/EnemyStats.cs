/*
 * Fills the enemy info panel for one level with Unity GameObjects whose active state and text
 * depend on the level type. A caller passes a level number to InitInLevel, which reads the type
 * from LevelsDefinitions. Monster levels show the monster's animation, name and stats, and reveal
 * more of them as the player's defeat count grows. Fetch-quest and totem levels hide the monster
 * widgets, show an item sprite, and reuse the remaining labels for a completion count and a
 * movement record. Player progress comes from DataCache, and only Spanish gets its own strings;
 * every other language uses English.
 */
using UnityEngine;

///
/// <summary>
/// CLASS THAT STORES THE INFO AND SHOWS IN THE ENEMY SCREEN
/// </summary>
public class EnemyStats : MonoBehaviour 
{
    /// <summary>
    /// The enemy sprite
    /// </summary>
    public GameObject m_oEnemySprite;

    /// <summary>
    /// The enemy name
    /// </summary>
    public GameObject m_oEnemyName;

    /// <summary>
    /// The defeated times
    /// </summary>
    public GameObject m_oDefeatedTimes;

    /// <summary>
    /// The hit points
    /// </summary>
    public GameObject m_oHitPoints;

    /// <summary>
    /// The power points
    /// </summary>
    public GameObject m_oPowerPoints;

    /// <summary>
    /// The speed points
    /// </summary>
    public GameObject m_oSpeedPoints;

    /// <summary>
    /// Fire percent
    /// </summary>
    public GameObject m_oFirePercent;

    /// <summary>
    /// Water percent
    /// </summary>
    public GameObject m_oWaterPercent;

    /// <summary>
    /// Earth percent
    /// </summary>
    public GameObject m_oEarthPercent;

    /// <summary>
    /// Air percent
    /// </summary>
    public GameObject m_oAirPercent;

    /// <summary>
    /// The icono fuego.
    /// </summary>
    public GameObject m_oFireIcon;

    /// <summary>
    /// The icono agua.
    /// </summary>
    public GameObject m_oWaterIcon;

    /// <summary>
    /// The icono tierra.
    /// </summary>
    public GameObject m_oEarthIcon;

    /// <summary>
    /// The icono aire.
    /// </summary>
    public GameObject m_oAirIcon;

    /// <summary>
    /// The jewel item.
    /// </summary>
    public GameObject m_oJewelItem;

    /// <summary>
    /// enemy movements.
    /// </summary>
    public GameObject m_oEnemyMovements;

    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
    }

    /// <summary>
    /// Inits the in level.
    /// </summary>
    /// <param name="_iLevel">I level.</param>
    public void InitInLevel( int _iLevel )
    {
        // Only the monster branch assigns this count. The other branches never read it, so the
        // initial 0 is not used there.
        int _iDefeatedTimes = 0;

        // enemigo x class
        switch( LevelsDefinitions.getLevelType( _iLevel ))
        {
            // The four monster level types share one layout. How many stats are shown depends on
            // how often the player has defeated this level's monster.
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE:    
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:   
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE: 
            case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:   
                // The monster branch hides the jewel item and turns on the sprite and every
                // monster widget, so the panel looks the same whatever level type it showed before.
                m_oJewelItem.SetActive(false);  
                m_oEnemySprite.SetActive(true); 
                m_oEnemyMovements.SetActive(true);
                m_oEnemyName.SetActive(true);
                m_oDefeatedTimes.SetActive(true);
                m_oHitPoints.SetActive(true);
                m_oPowerPoints.SetActive(true);
                m_oSpeedPoints.SetActive(true);
                m_oFirePercent.SetActive(true);
                m_oWaterPercent.SetActive(true);
                m_oEarthPercent.SetActive(true);
                m_oAirPercent.SetActive(true);
                m_oFireIcon.SetActive(true);
                m_oWaterIcon.SetActive(true);
                m_oEarthIcon.SetActive(true);
                m_oAirIcon.SetActive(true);
                // The animation clip is looked up from the monster id cast to int. The next line
                // calls getLevelMonster again with the same level, so the clip and the stats below
                // come from the same monster.
                m_oEnemySprite.GetComponent<tk2dSpriteAnimator>().Play(EnemiesDefinitions.getNameAnim((int)LevelsDefinitions.getLevelMonster(_iLevel))); 
                DEFS.MONSTER_DEF monsterDef = LevelsDefinitions.getLevelMonster( _iLevel );

                // The defeat count read here decides what is revealed further down: hit points
                // always, power and speed from two defeats, and elemental defenses from three.
                _iDefeatedTimes = DataCache.getPlayerData().GetMonsterValue(monsterDef);

                Helpers.SetText( m_oEnemyName, EnemiesDefinitions.GetMonsterName( monsterDef ));

                // This per-level stats value is shown as "Movements" here. The fetch-quest and
                // totem branches call the same method and show its result as a record.
                int movements = DataCache.getPlayerData().GetLevelStatsValue(_iLevel);

                // Only SystemLanguage.Spanish has its own case. Every other language falls through
                // to the default English text.
                switch(DataCache.m_eLanguageSelected)
                {
                    default:
                        
                        // The English text always uses "times", whatever the count is. Only the
                        // Spanish branch below switches between singular and plural.
                        Helpers.SetText( m_oDefeatedTimes, "Defeated " + _iDefeatedTimes + " times");   
                        
                        // Hit points are shown at any defeat count, including 0.
                        Helpers.SetText( m_oHitPoints, "HP: " + Helpers.ProcessIntValue( EnemiesDefinitions.getHitPoints( (int)monsterDef)));
                        Helpers.SetText( m_oEnemyMovements, "Movements: " + movements);                        
                        break;

                    case SystemLanguage.Spanish:
                        
                        // Spanish uses the singular form only for exactly 1. A count of 0 or 2 and
                        // above takes "veces".
                        if(_iDefeatedTimes == 1)
                        {
                            Helpers.SetText( m_oDefeatedTimes, "Vencido " + _iDefeatedTimes + " vez"); 
                        }
                        else
                        {
                            Helpers.SetText( m_oDefeatedTimes, "Vencido " + _iDefeatedTimes + " veces");    
                        }
                        
                        Helpers.SetText( m_oHitPoints, "PV: " + Helpers.ProcessIntValue( EnemiesDefinitions.getHitPoints( (int)monsterDef)));
                        Helpers.SetText( m_oEnemyMovements, "Movimientos: " + movements);
                        break;

                }

                // Power and speed need at least two defeats. For example, with 1 defeat the labels
                // read "Power: ???" and "Speed: ???", and with 2 the real values appear.
                if( _iDefeatedTimes > 1 )
                {
                    switch(DataCache.m_eLanguageSelected)
                    {
                        default:
                            Helpers.SetText( m_oPowerPoints, "Power: " + Helpers.ProcessIntValue( EnemiesDefinitions.getAttackPower( (int)monsterDef)));
                            // The attack time is appended as it is. The power value just above
                            // goes through Helpers.ProcessIntValue first.
                            Helpers.SetText( m_oSpeedPoints, "Speed: " + EnemiesDefinitions.getAttackTime( (int)monsterDef));
                            break;

                        case SystemLanguage.Spanish:
                            Helpers.SetText( m_oPowerPoints, "Poder: " + Helpers.ProcessIntValue( EnemiesDefinitions.getAttackPower( (int)monsterDef)));
                            Helpers.SetText( m_oSpeedPoints, "Velocidad: " + EnemiesDefinitions.getAttackTime( (int)monsterDef));
                            break;

                    }
                }
                else
                {
                    switch(DataCache.m_eLanguageSelected)
                    {
                        default:
                            Helpers.SetText( m_oPowerPoints, "Power: ???");
                            Helpers.SetText( m_oSpeedPoints, "Speed: ???");
                            break;

                        case SystemLanguage.Spanish:
                            Helpers.SetText( m_oPowerPoints, "Poder: ???");
                            Helpers.SetText( m_oSpeedPoints, "Velocidad: ???");
                            break;

                    }
                    
                }

                // The elemental defenses need at least three defeats. With exactly 2 defeats,
                // power and speed show real values while all four percentages stay "???". The
                // element icons stay visible in both cases.
                if( _iDefeatedTimes > 2 )
                {
                    Helpers.SetText( m_oFirePercent, Helpers.ProcessIntValue( EnemiesDefinitions.getFireDefense( (int)monsterDef)) + "%");
                    Helpers.SetText( m_oWaterPercent, Helpers.ProcessIntValue( EnemiesDefinitions.getWaterDefense( (int)monsterDef)) + "%");
                    Helpers.SetText( m_oEarthPercent, Helpers.ProcessIntValue( EnemiesDefinitions.getEarthDefense( (int)monsterDef)) + "%");
                    Helpers.SetText( m_oAirPercent, Helpers.ProcessIntValue( EnemiesDefinitions.getAirDefense( (int)monsterDef)) + "%");
                }
                else
                {
                    Helpers.SetText( m_oFirePercent, "???");
                    Helpers.SetText( m_oWaterPercent, "???");
                    Helpers.SetText( m_oEarthPercent, "???");
                    Helpers.SetText( m_oAirPercent, "???");
                    
                }
                break;
                


            // Fetch-quest levels reuse the monster labels for other data. The hit-points label
            // shows the item name, the power label shows the completion count, and the speed label
            // shows the movement record.
            case DEFS.LEVELS_TYPES.FETCHQUEST:
            case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:     
            case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:

                // Every monster-only widget and icon is switched off here. This way nothing from
                // an earlier monster panel stays visible on the same object.
                m_oEnemyMovements.SetActive(false);
                m_oEnemyName.SetActive(false);
                m_oDefeatedTimes.SetActive(false);
                m_oHitPoints.SetActive(true);
                
                m_oEnemySprite.SetActive(false);
                m_oPowerPoints.SetActive(true);

                m_oSpeedPoints.SetActive(true);
                
                m_oFirePercent.SetActive(false);
                m_oWaterPercent.SetActive(false);
                m_oEarthPercent.SetActive(false);
                m_oAirPercent.SetActive(false);
               
                m_oFireIcon.SetActive(false);
                m_oWaterIcon.SetActive(false);
                m_oEarthIcon.SetActive(false);
                m_oAirIcon.SetActive(false);

                m_oJewelItem.SetActive(true);
                // The jewel object must carry a tk2dSprite component. Its sprite is picked by the
                // name that LevelsDefinitions returns for this level.
                m_oJewelItem.GetComponent<tk2dSprite>().SetSprite(LevelsDefinitions.getFetchQuestItemString( _iLevel ));

                Helpers.SetText( m_oHitPoints, LevelsDefinitions.getFetchQuestItemName( _iLevel ));

                // A completion count above 1 takes the plural word. Any other value takes the
                // singular, so both 0 and 1 read "Completed 0 time" or "Completed 1 time".
                int _attempts=    DataCache.getPlayerData().GetLevelValue(_iLevel);
                if(_attempts > 1)
                {
                    switch(DataCache.m_eLanguageSelected)
                    {
                        default:
                            Helpers.SetText( m_oPowerPoints, "Completed " + _attempts + " times");
                            break;
                            
                        case SystemLanguage.Spanish:
                            Helpers.SetText( m_oPowerPoints, "Completado " + _attempts + " veces");
                            break;
                    }
                }
                else
                {
                    switch(DataCache.m_eLanguageSelected)
                    {
                        default:
                            Helpers.SetText( m_oPowerPoints, "Completed " + _attempts + " time");
                            break;
                            
                        case SystemLanguage.Spanish:
                            Helpers.SetText( m_oPowerPoints, "Completado " + _attempts + " vez");
                            break;
                    }
                }
                // The movement record follows the same rule as the count above. For example, 1
                // gives "Record: 1 movement", 0 gives "Record: 0 movement", and 5 gives "Record: 5
                // movements".
                int _movements =  DataCache.getPlayerData().GetLevelStatsValue(_iLevel);
                
                if(_movements > 1)
                {
                    switch(DataCache.m_eLanguageSelected)
                    {
                        default:
                            Helpers.SetText( m_oSpeedPoints, "Record: " + _movements + " movements");
                            break;
                            
                        case SystemLanguage.Spanish:
                            Helpers.SetText( m_oSpeedPoints, "Record: " + _movements + " movimientos");
                            break;
                    }
                }
                else
                {
                    switch(DataCache.m_eLanguageSelected)
                    {
                        default:
                            Helpers.SetText( m_oSpeedPoints, "Record: " + _movements + " movement");
                            break;
                            
                        case SystemLanguage.Spanish:
                            Helpers.SetText( m_oSpeedPoints, "Record: " + _movements + " movimiento");
                            break;
                    }
                }
                
                break;
                


                
            // The default label is grouped with the totem types. Any level type not listed in the
            // cases above therefore gets the totem layout.
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:    
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:  
            case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:    
            default:               

                // As in the fetch-quest branch, the monster-only widgets and element icons are
                // turned off. Only the hit-points, power and speed labels and the jewel stay
                // visible.
                m_oEnemyMovements.SetActive(false);
                m_oEnemyName.SetActive(false);
                m_oDefeatedTimes.SetActive(false);
                m_oHitPoints.SetActive(true);

                m_oEnemySprite.SetActive(false);
                m_oPowerPoints.SetActive(true);

                m_oSpeedPoints.SetActive(true);
                
                m_oFirePercent.SetActive(false);
                m_oWaterPercent.SetActive(false);
                m_oEarthPercent.SetActive(false);
                m_oAirPercent.SetActive(false);

                m_oFireIcon.SetActive(false);
                m_oWaterIcon.SetActive(false);
                m_oEarthIcon.SetActive(false);
                m_oAirIcon.SetActive(false);

                m_oJewelItem.SetActive(true);
                // Totem levels take their sprite name and label text from the totem lookups
                // instead of the fetch-quest item lookups. The layout is otherwise the same.
                m_oJewelItem.GetComponent<tk2dSprite>().SetSprite(LevelsDefinitions.getTotemString( _iLevel ));

                Helpers.SetText( m_oHitPoints, LevelsDefinitions.getTotemText( _iLevel ));

                // All sections of one switch share a single scope. Declaring _attempts or
                // _movements a second time here would not compile, hence the suffix 2.
                int _attempts2=  DataCache.getPlayerData().GetLevelValue(_iLevel);
                if(_attempts2 > 1)
                {
                    switch(DataCache.m_eLanguageSelected)
                    {
                        default:
                            Helpers.SetText( m_oPowerPoints, "Completed " + _attempts2 + " times");
                            break;
                            
                        case SystemLanguage.Spanish:
                            Helpers.SetText( m_oPowerPoints, "Completado " + _attempts2 + " veces");
                            break;
                    }
                }
                else
                {
                    switch(DataCache.m_eLanguageSelected)
                    {
                        default:
                            Helpers.SetText( m_oPowerPoints, "Completed " + _attempts2 + " time");
                            break;
                            
                        case SystemLanguage.Spanish:
                            Helpers.SetText( m_oPowerPoints, "Completado " + _attempts2 + " vez");
                            break;
                    }
                }
                int _movements2 =  DataCache.getPlayerData().GetLevelStatsValue(_iLevel);
                // The same plural rule as the fetch-quest record applies. Only a value above 1
                // takes "movements" or "movimientos".
                if(_movements2 > 1)
                {
                    switch(DataCache.m_eLanguageSelected)
                    {
                        default:
                            Helpers.SetText( m_oSpeedPoints, "Record: " + _movements2 + " movements");
                            break;
                            
                        case SystemLanguage.Spanish:
                            Helpers.SetText( m_oSpeedPoints, "Record: " + _movements2 + " movimientos");
                            break;
                    }
                }
                else
                {
                    switch(DataCache.m_eLanguageSelected)
                    {
                        default:
                            Helpers.SetText( m_oSpeedPoints, "Record: " + _movements2 + " movement");
                            break;
                            
                        case SystemLanguage.Spanish:
                            Helpers.SetText( m_oSpeedPoints, "Record: " + _movements2 + " movimiento");
                            break;
                    }
                }
                    
                break;
                     
        }
    }
}
