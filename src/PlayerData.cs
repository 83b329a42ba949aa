/*
 * Holds every piece of a player's saved progress in memory and moves it to and from PlayerPrefs.
 * This covers attributes, equipment, levels, modifiers, monsters, achievements, power-ups, timers
 * and the name. Each table lives in an int array and has a comma-terminated string copy that is
 * rebuilt by a Generate method, so callers can fetch a ready text form. The constructor either
 * loads everything through writeVars when the DataStored flag is 1, or builds defaults through
 * WriteNewPlayerData, which saves at once. SaveData writes every key back, sets the flag last and
 * registers this instance with DataCache. The daily gift and quest checks read level scores from
 * that cached instance. Level completion, experience thresholds, idle animation names and
 * equipment skill bonuses are derived from the attribute and level arrays.
 */
using UnityEngine;
using System;


/// <summary>
/// Owns the arrays it loads or creates, and the Set*Array methods swap in new ones. Other code
/// changes values only through the Get/Set/Add methods, or by replacing a whole table from a parsed
/// string.
/// </summary>
public class PlayerData {



    /// <summary>
    /// Each string/array pair works together: the int array is the live data, and the string is a
    /// cache of it in the form "v0,v1,...,vN,". The cache is only as fresh as the last call to the
    /// matching Generate method.
    /// </summary>
    string m_sAttribsData = string.Empty;
    int[] m_iAttribsData;        //Player data

    /// <summary>
    /// Set to "Player" for a new profile, otherwise read from the "Name" key. It reaches storage
    /// only when SaveData runs.
    /// </summary>
    string m_sName;

    string m_sHeadsData = string.Empty;
    int[] m_iHeadsData;          //Heads data
    string m_sHelmetData = string.Empty;
    int[] m_iHelmetData;          //Helmets data
    string m_sArmorData = string.Empty;
    int[] m_iArmorData;         //Armor body data
    string m_sShieldData = string.Empty;
    int[] m_iShieldData;        //Shields data
    string m_sWeaponData = string.Empty;
    int[] m_iWeaponData;        //Weapons data




    string m_sLevelsData = string.Empty;
    int[] m_iLevelsData;        //Levels state

    string m_sLevelsScore = string.Empty;
    int[] m_iLevelsScore;       //Levels score

    string m_sLevelsStats = string.Empty;
    int[] m_iLevelsStats;       //Quickest time taken to finish each level.

    string m_sModData = string.Empty;
    int[] m_iModData;        //Modifier data

    string m_sMonsterData = string.Empty;
    int[] m_iMonsterData;        //Monster data

    string m_sAchievements = string.Empty; //Readed data from PlayerPrefs.
    int[] m_iAchievements;       //Achievements state


    string m_sAchievementsData = string.Empty; //Readed data from PlayerPrefs.
    int[] m_iAchievementsData;   //Achievements data

    string m_sPowerUps = string.Empty;           //Used for EventPowerUps, storing current amount bought.
    int[] m_iPowerUps;

    /// <summary>
    /// Both constructor paths overwrite this and the other DateTime fields, so MinValue is only
    /// their value before loading.
    /// </summary>
    DateTime m_oLastDateChecked = DateTime.MinValue;  //Last Date we checked for Timed rewards, daily gifts, etc.
    /// <summary>
    /// A new profile starts at -1. CheckDailyGift then moves it through 0..6 and wraps or resets it
    /// to 0.
    /// </summary>
    int m_iSuccessiveDay = 0;                       //How many days on a row has been rewarded.

    DateTime m_oLastQuestDateChecked = DateTime.MinValue; //Last quest checked.
    string m_sLastQuestId;                       //Last quest id.

    /// <summary>
    /// SaveSocial compares this against now to space out non-forced saves.
    /// </summary>
    DateTime m_oLastDateSaved = DateTime.MinValue;       //Last Date Saved Social try...

    /// <summary>
    /// Only CanRequest reads this, and it stamps the time when a request is allowed.
    /// </summary>
    DateTime m_oLastDateRequested = DateTime.MinValue;       //Last Date we requested data or can request again.
    /// <summary>
    /// This stamp and the three below are written by the Update* methods and persisted, but the
    /// CanRequest* methods shown return true without reading them.
    /// </summary>
    DateTime m_oLastDateRequestedKeys = DateTime.MinValue;       //Last Date we requested data or can request again.
    DateTime m_oLastDateRequestedDiamonds = DateTime.MinValue;       //Last Date we requested data or can request again.
    DateTime m_oLastDateRequestedEnergy = DateTime.MinValue;    //Last Date we requested data or can request again.
    DateTime m_oLastDateRequestedCoins = DateTime.MinValue;       //Last Date we requested data or can request again.

    
    /// <summary>
    /// After this runs, every array is allocated and every string cache is filled, so Get*String
    /// returns complete data straight away.
    /// </summary>
    public PlayerData() {
        // DataStored is written by SaveData only after all other keys, so a value of 1 means a
        // full save has been made before.
        if (PlayerPrefs.GetInt("DataStored") == 1) {
            // Loads every table and timer from PlayerPrefs, relying on the key names matching
            // those SaveData writes.
            writeVars();
        }
        else {
            // Builds defaults for a new profile and saves them, which also sets DataStored to 1
            // for the next launch.
            WriteNewPlayerData();
        }

        // Adjusts level 161 for stored data: when level 160 holds 0, 1 or 2 and level 161 still
        // holds -3, level 161 becomes -2, the same value a new profile gives level 1.
        if ((m_iLevelsData[160] == 0)
            || (m_iLevelsData[160] == 1)
            || (m_iLevelsData[160] == 2)) {
            if (m_iLevelsData[161] == -3) {
                m_iLevelsData[161] = -2;
            }
        }

        //Just to be sure 
        GenerateAttribsString();
        GenerateModString();
        GenerateLevelsDataString();
        GenerateLevelsScoreString();
        GenerateLevelsStatsString();
        GenerateHeadsString();
        GenerateHelmetString();
        GenerateArmorString();
        GenerateShieldString();
        GenerateWeaponString();
        GenerateAchievementsString();
        GenerateAchievementsDataString();
        GenerateMonsterDataString();
        GeneratePowerUpString();
    }

    //AttribsData
        public int GetAttribValue(DEFS.ATTRIBS _eValue) {
            // The enum value is cast straight to an index, so it must be below the array length
            // (64 for a new profile).
            return m_iAttribsData[(int)_eValue];
        }

        public void SetAttribValue(DEFS.ATTRIBS _eValue, int _iValue) {
            m_iAttribsData[(int)_eValue] = _iValue;
            
            // Rebuilding the string after every change keeps GetAttribsString in step with the
            // array.
            GenerateAttribsString();
        }

        /// <summary>
        /// Adds without any clamping, so a negative _iValue subtracts and the result may go below
        /// zero.
        /// </summary>
        public void AddAttribValue(DEFS.ATTRIBS _eValue, int _iValue) {
            m_iAttribsData[(int)_eValue] += _iValue;
            
            GenerateAttribsString();
        }



        /// <summary>
        /// Writes exactly 64 entries, each followed by a comma. For example, attributes 1,0,1,...
        /// produce "1,0,1,...," which SetAttribArray can parse back. The array must hold at least
        /// 64 values or indexing throws.
        /// </summary>
        private void GenerateAttribsString() {
            m_sAttribsData = string.Empty;

            for (int i = 0; i < 64; ++i) {
                m_sAttribsData += m_iAttribsData[i] + ",";
            }            
        }

        public string GetAttribsString() {
            return m_sAttribsData;
        }

        /// <summary>
        /// Splitting a string that ends in a comma gives one empty final piece. For example, "5,7,"
        /// becomes ["5","7",""], so tempData has 3 slots with the last one left at 0.
        /// </summary>
        public void SetAttribArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            // Stops before the last piece so that the empty text after the trailing comma is never
            // converted. Any other piece that is not a valid integer makes Convert.ToInt32 throw
            // before the array is replaced.
            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            // The new array's length comes from the input, not from 64. GenerateAttribsString
            // below needs at least 64 entries, so the input needs at least 64 values.
            m_iAttribsData = tempData;

            GenerateAttribsString();
        }

     //Name   
        public string GetName() {
            return m_sName;
        }

        /// <summary>
        /// Changes only memory; SaveData must run for the name to be stored.
        /// </summary>
        public void SetName(string _sValue) {
            m_sName = _sValue;
        }

    //HeadsData
        public int GetHeadValue(WeaponsDefinitions.HEADS_DEF _eValue) {
            // Cast index must be inside the head array, which new profiles size to 512.
            return m_iHeadsData[(int)_eValue];
        }

        public void SetHeadValue(WeaponsDefinitions.HEADS_DEF _eValue, int _iValue) {
            m_iHeadsData[(int)_eValue] = _iValue;

            GenerateHeadsString();
        }

        public void AddHeadValue(WeaponsDefinitions.HEADS_DEF _eValue, int _iValue) {
            m_iHeadsData[(int)_eValue] += _iValue;

            GenerateHeadsString();
        }



        /// <summary>
        /// Like the attribute version, but over 512 entries; the same fixed count is used for
        /// helmets, armor, shields and weapons below.
        /// </summary>
        private void GenerateHeadsString() {

            m_sHeadsData = string.Empty;

            for (int i = 0; i < 512; ++i) {
                m_sHeadsData += m_iHeadsData[i] + ",";
            }
        }

        public string GetHeadsString() {
            return m_sHeadsData;
        }

        /// <summary>
        /// Parses in the same way as SetAttribArray: the trailing empty piece is skipped, and the
        /// input needs at least 512 values for GenerateHeadsString to succeed.
        /// </summary>
        public void SetHeadArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iHeadsData = tempData;

            GenerateHeadsString();
        }

     //HelmetsData
        public int GetHelmetValue(WeaponsDefinitions.HELMETS_DEF _eValue) {
            return m_iHelmetData[(int)_eValue];
        }

        public void SetHelmetValue(WeaponsDefinitions.HELMETS_DEF _eValue, int _iValue) {
            // Overwrites the stored value, then rebuilds the helmet string so the cache stays
            // current.
            m_iHelmetData[(int)_eValue] = _iValue;

            GenerateHelmetString();
        }

        public void AddHelmetValue(WeaponsDefinitions.HELMETS_DEF _eValue, int _iValue) {
            m_iHelmetData[(int)_eValue] += _iValue;

            GenerateHelmetString();
        }



        private void GenerateHelmetString() {

            m_sHelmetData = string.Empty;

            for (int i = 0; i < 512; ++i) {
                m_sHelmetData += m_iHelmetData[i] + ",";
            }
        }

        public string GetHelmetString() {
            return m_sHelmetData;
        }

        public void SetHelmetArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iHelmetData = tempData;

            GenerateHelmetString();
        }

    //ArmorData
        public int GetArmorValue(WeaponsDefinitions.ARMORS_DEF _eValue) {
            return m_iArmorData[(int)_eValue];
        }

        public void SetArmorValue(WeaponsDefinitions.ARMORS_DEF _eValue, int _iValue) {
            // Same write-then-regenerate pattern as the other equipment tables.
            m_iArmorData[(int)_eValue] = _iValue;

            GenerateArmorString();
        }

        public void AddArmorValue(WeaponsDefinitions.ARMORS_DEF _eValue, int _iValue) {
            m_iArmorData[(int)_eValue] += _iValue;

            GenerateArmorString();
        }



        private void GenerateArmorString() {

            m_sArmorData = string.Empty;

            for (int i = 0; i < 512; ++i) {
                m_sArmorData += m_iArmorData[i] + ",";
            }
        }

        public string GetArmorString() {
            return m_sArmorData;
        }

        public void SetArmorArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iArmorData = tempData;

            GenerateArmorString();
        }

    //ShieldData
        public int GetShieldValue(WeaponsDefinitions.SHIELDS_DEF _eValue) {
            return m_iShieldData[(int)_eValue];
        }

        public void SetShieldValue(WeaponsDefinitions.SHIELDS_DEF _eValue, int _iValue) {
            // Same write-then-regenerate pattern as the other equipment tables.
            m_iShieldData[(int)_eValue] = _iValue;

            GenerateShieldString();
        }

        public void AddShieldValue(WeaponsDefinitions.SHIELDS_DEF _eValue, int _iValue) {
            m_iShieldData[(int)_eValue] += _iValue;

            GenerateShieldString();
        }



        private void GenerateShieldString() {

            m_sShieldData = string.Empty;

            for (int i = 0; i < 512; ++i) {
                m_sShieldData += m_iShieldData[i] + ",";
            }
        }

        public string GetShieldString() {
            return m_sShieldData;
        }

        public void SetShieldArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iShieldData = tempData;

            GenerateShieldString();
        }

    //WeaponData
        public int GetWeaponValue(WeaponsDefinitions.WEAPONS_DEF _eValue) {
            return m_iWeaponData[(int)_eValue];
        }

        public void SetWeaponValue(WeaponsDefinitions.WEAPONS_DEF _eValue, int _iValue) {
            // Same write-then-regenerate pattern as the other equipment tables.
            m_iWeaponData[(int)_eValue] = _iValue;

            GenerateWeaponString();
        }

        public void AddWeaponValue(WeaponsDefinitions.WEAPONS_DEF _eValue, int _iValue) {
            m_iWeaponData[(int)_eValue] += _iValue;

            GenerateWeaponString();
        }



        private void GenerateWeaponString() {

            m_sWeaponData = string.Empty;

            for (int i = 0; i < 512; ++i) {
                m_sWeaponData += m_iWeaponData[i] + ",";
            }
        }

        public string GetWeaponString() {
            return m_sWeaponData;
        }

        public void SetWeaponArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iWeaponData = tempData;

            GenerateWeaponString();
        }

    //Levels Data
        public int GetLevelValue(int _iLevel) {
            // The level number is the raw index into a table of 1024 entries for new profiles.
            return m_iLevelsData[_iLevel];
        }

        public void SetLevelValue(int _iLevel, int _iValue) {                        
            // Stores the value as given, with none of the follow-on changes that SetLevelComplete
            // makes to other levels.
            m_iLevelsData[_iLevel] = _iValue;


            GenerateLevelsDataString();            
        }


        private void GenerateLevelsDataString() {
            
            m_sLevelsData = string.Empty;

            // Level, score and stats strings each cover a fixed 1024 entries.
            for (int i = 0; i < 1024; ++i) {
                m_sLevelsData += m_iLevelsData[i] + ",";
            }            
        }

        public string GetLevelsDataString() {
            return m_sLevelsData;
        }

        /// <summary>
        /// The input must give at least 1024 values, or the string rebuild below indexes past the
        /// end.
        /// </summary>
        public void SetLevelsDataArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iLevelsData = tempData;

            GenerateLevelsDataString();
        }
        

    //Levels Score
        public int GetLevelScoreValue(int _iLevel) {
            return m_iLevelsScore[_iLevel];

        }

        public void SetLevelScoreValue(int _iLevel, int _iValue) {
            // Overwrites the score unconditionally, unlike the stats table, which only keeps a
            // lower time.
            m_iLevelsScore[_iLevel] = _iValue;            

            GenerateLevelsScoreString();
        }


        private void GenerateLevelsScoreString() {
            
            m_sLevelsScore = string.Empty;
            
            for (int i = 0; i < 1024; ++i) {
                m_sLevelsScore += m_iLevelsScore[i] + ",";
            }            
        }

        public string GetLevelsScoreString() {
            return m_sLevelsScore;
        }

        public void SetLevelsScoreArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iLevelsScore = tempData;

            GenerateLevelsScoreString();
        }
        

    //Levels Stats
        public int GetLevelStatsValue(int _iLevel) {
            return m_iLevelsStats[_iLevel];
        }

        /// <summary>
        /// Keeps the smallest nonzero value seen. For example, with a stored 0, a call with 90
        /// stores 90; a later 120 is ignored and 75 replaces it.
        /// </summary>
        public void SetLevelStatsValue(int _iLevel, int _iValue) {
            // Zero marks an entry with nothing recorded yet, so the first value is taken whatever
            // its size. Passing 0 later also wins the comparison below and clears the entry back
            // to 0.
            if (m_iLevelsStats[_iLevel] == 0) {                
                m_iLevelsStats[_iLevel] = _iValue;
                
                GenerateLevelsStatsString();
            }
            else if (_iValue < m_iLevelsStats[_iLevel]) {
                // Only a strictly smaller value replaces the record; an equal time changes nothing
                // and the string is not rebuilt.
                m_iLevelsStats[_iLevel] = _iValue;

                GenerateLevelsStatsString();
            }
        }


        private void GenerateLevelsStatsString() {
                        
            m_sLevelsStats = string.Empty;

            for (int i = 0; i < 1024; ++i) {
                m_sLevelsStats += m_iLevelsStats[i] + ",";
            }      
        }

        public string GetLevelsStatsString() {
            return m_sLevelsStats;
        }

        public void SetLevelsStatsArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iLevelsStats = tempData;

            GenerateLevelsStatsString();
        }
        

    //Mods Data
        public int GetModValue(DEFS.MODIFICABLE_TYPES _eValue) {
            return m_iModData[(int)_eValue];
        }

        public void SetModValue(DEFS.MODIFICABLE_TYPES _eValue, int _iValue) {
            // Mod slots are indexed by the modifier enum, which must stay below 128.
            m_iModData[(int)_eValue] = _iValue;
            
            GenerateModString();
        }

        public void AddModValue(DEFS.MODIFICABLE_TYPES _eValue, int _iValue) {
            m_iModData[(int)_eValue] += _iValue;

            GenerateModString();
        }

        
        private void GenerateModString() {
            
            m_sModData = string.Empty;
            
            // Writes 128 entries, the size new profiles give the modifier table.
            for (int i = 0; i < 128; ++i) {
                m_sModData += m_iModData[i] + ",";
            }           
        }

        public string GetModString() {
            return m_sModData;
        }

        public void SetModDataArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iModData = tempData;

            GenerateModString();
        }


    //Monster Data
        public int GetMonsterValue(DEFS.MONSTER_DEF _eType) {
            return m_iMonsterData[(int)_eType];
        }

        public void SetMonsterDataValue(DEFS.MONSTER_DEF _eType, int _iValue) {
            // Monster slots are indexed by the monster enum, within 2048 entries.
            m_iMonsterData[(int)_eType] = _iValue;

            GenerateMonsterDataString();
        }

        public void AddMonsterDataValue(DEFS.MONSTER_DEF _eType, int _iValue) {
            m_iMonsterData[(int)_eType] += _iValue;

            GenerateMonsterDataString();
        }



        private void GenerateMonsterDataString() {
            m_sMonsterData = string.Empty;

            // The monster table is the largest, at 2048 entries.
            for (int i = 0; i < 2048; ++i) {
                m_sMonsterData += m_iMonsterData[i] + ",";
            }          
        }

        public string GetMonsterDataString() {
            return m_sMonsterData;
        }

        public void SetMonsterArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iMonsterData = tempData;

            GenerateMonsterDataString();
        }

        
    //Achievements
        public int GetAchievementValue(DEFS.ACHIEVEMENTS_LIST _eType) {
            return m_iAchievements[(int)_eType];
        }

        public void SetAchievementsValue(DEFS.ACHIEVEMENTS_LIST _eType, int _iValue) {
            // Achievement states and achievement data are separate 128-entry tables, each with its
            // own string.
            m_iAchievements[(int)_eType] = _iValue;

            GenerateAchievementsString();
        }

        private void GenerateAchievementsString() {
            m_sAchievements = string.Empty;

            for (int i = 0; i < 128; ++i) {
                m_sAchievements += m_iAchievements[i] + ",";
            }
        }

        public string GetAchievementsString() {
            return m_sAchievements;
        }

        public void SetAchievementsArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iAchievements = tempData;

            GenerateAchievementsString();
        }

    //Achievements Data
        public int GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA _eType) {
            return m_iAchievementsData[(int)_eType];
        }

        public void SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA _eType, int _iValue) {
            // Unlike the other setters, this one leaves m_sAchievementsData as it was. The string
            // catches up only when SaveData, ForceReset, the constructor or
            // SetAchievementsDataArray calls GenerateAchievementsDataString.
            m_iAchievementsData[(int)_eType] = _iValue;
        }

        

        public void AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA _eType, int _iValue) {
            // Also leaves the string cache unchanged until one of those methods runs.
            m_iAchievementsData[(int)_eType] += _iValue;
        }


        /// <summary>
        /// Writes 128 entries of the achievement data table.
        /// </summary>
        private void GenerateAchievementsDataString() {
            m_sAchievementsData = string.Empty;

            for (int i = 0; i < 128; ++i) {
                m_sAchievementsData += m_iAchievementsData[i] + ",";
            }
        }

        public string GetAchievementsDataString() {
            return m_sAchievementsData;
        }

        public void SetAchievementsDataArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                tempData[i] = Convert.ToInt32(values[i]);
            }

            m_iAchievementsData = tempData;

            GenerateAchievementsDataString();
        }


    //PowerUps
        public int GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA _eType) {
            return m_iPowerUps[(int)_eType];
        }

        public void SetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA _eType, int _iValue) {
            // Power-up slots are indexed by the power-up enum; new profiles set slots 87 to 90 to
            // 1 to 4.
            m_iPowerUps[(int)_eType] = _iValue;

            GeneratePowerUpString();
        }

        public void AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA _eType, int _iValue) {
            m_iPowerUps[(int)_eType] += _iValue;

            GeneratePowerUpString();
        }
        
        private void GeneratePowerUpString() {
            m_sPowerUps = string.Empty;

            // Writes 128 entries of the power-up table.
            for (int i = 0; i < 128; ++i) {
                m_sPowerUps += m_iPowerUps[i] + ",";
            }
        }

        public string GetPowerUpString() {
            return m_sPowerUps;
        }

        public void SetPowerUpsArray(string _sParseData) {
            string[] values = _sParseData.Split(new char[] { ',' });
            int[] tempData = new int[values.Length];

            for (int i = 0; i < (values.Length - 1); ++i) {
                // Same parse as the other tables; the trailing empty piece is skipped.
                tempData[i] = System.Convert.ToInt32(values[i]);
            }

            m_iPowerUps = tempData;

            GeneratePowerUpString();
        }



    //Daily Quests
    public bool CheckDailyQuest() {
        // Reads level 6's score from the instance held by DataCache, not from this object, so a
        // quest is offered only after that cached score is above zero.
        if (DataCache.getPlayerData().GetLevelScoreValue(6) > 0) {
            DateTime currTime = System.DateTime.Now;

            TimeSpan diff = currTime - m_oLastQuestDateChecked;
            // The cast truncates, so 6 hours 59 minutes counts as 6 and does not pass the check
            // below.
            int diffTime = (int)diff.TotalHours;

            // Needs at least 7 whole hours since the last quest stamp. This method does not update
            // the stamp; the caller must call SetDailyQuestLastDateChecked.
            if (diffTime > 6) {
                return true;
            }
            else {
                return false;
            }
        }
        else {
            return false;
        }
    }

    public DateTime GetDailyQuestLastDateChecked() {
        return m_oLastQuestDateChecked;
    }

    public void SetDailyQuestLastDateChecked(DateTime _oLastQuestDateChecked) {
        // Stored in memory only; SaveData persists it as a ToBinary string under
        // "LastQuestDateChecked".
        m_oLastQuestDateChecked = _oLastQuestDateChecked;
    }

    public string GetDailyQuestLastId() {
        return m_sLastQuestId;
    }

    public void SetDailyQuestLastId(string _sLastQuestId) {
        m_sLastQuestId = _sLastQuestId;
    }
    


    //Daily Gifts
    public bool CheckDailyGift() {
        // As with quests, the gate is a positive score for level 5 on the DataCache instance.
        if (DataCache.getPlayerData().GetLevelScoreValue(5) > 0) {
            DateTime currTime = System.DateTime.Now;

            TimeSpan diff = currTime - m_oLastDateChecked;
            // Truncated to whole hours, so 18 hours 59 minutes counts as 18 and no gift is given
            // yet.
            int diffTime = (int)diff.TotalHours;

            // A gift is due from 19 whole hours after the last gift check.
            if (diffTime > 18) {
                //Day still valid for rewarding check.
                if (diffTime < 48) {
                    //Day must change.
                    if (m_iSuccessiveDay < 6) {
                        // Between 19 and 47 whole hours the streak grows by one. For example, a
                        // streak of 3 checked 20 hours later becomes 4, and a new profile's -1
                        // becomes 0.
                        ++m_iSuccessiveDay;
                    }
                    else {
                        // After day 6 the streak wraps to 0 instead of reaching 7, so the value
                        // stays within 0..6.
                        m_iSuccessiveDay = 0;
                    }
                }
                //day not valid for rewarding check.
                else {
                    // After 48 or more whole hours the streak restarts at 0. For example, a streak
                    // of 5 checked 50 hours later becomes 0.
                    m_iSuccessiveDay = 0;
                }

                // The stamp moves only when a gift is granted, so calls within the 18-hour window
                // leave the streak and the stamp unchanged.
                m_oLastDateChecked = currTime;
                return true;
            }

            return false;
        }

        return false;
    }

    public DateTime GetDailyGiftLastDateChecked() {
        return m_oLastDateChecked;
    }

    public void SetDailyGiftLastDateChecked(DateTime _oLastDateChecked) {
        m_oLastDateChecked = _oLastDateChecked;
    }

    public int GetDailyGift() {
        // Returns the streak value as CheckDailyGift left it: -1 before any gift, otherwise 0..6.
        return m_iSuccessiveDay;
    }

    public void SetDailyGift(int _iDay) {
        // Sets the streak directly with no range check.
        m_iSuccessiveDay = _iDay;
    }


    /// <summary>
    /// Allocates every table at its fixed size, fills in starting values, applies the starting
    /// equipment's skills and then saves. All tables must be allocated before SaveData and the
    /// Generate methods run.
    /// </summary>
    public void WriteNewPlayerData() {

        m_sName = "Player";
       
        m_iAttribsData = new int[64];       //Player data
        for (int count = 0; count < 64; ++count) {
            m_iAttribsData[count] = 0;
        }


        m_iModData = new int[128];        //Modifier data
        for (int count = 0; count < 128; ++count) {
            m_iModData[count] = 0;
        }

        

        m_iLevelsData = new int[1024];        //Levels data
        for (int count = 0; count < 1024; ++count) {
            // Every level starts at -3. SetLevelComplete changes a following level from -3 to -1,
            // and stores stars + 1 for a completed level.
            m_iLevelsData[count] = -3;
        }
        // Level 1 is the only level given -2 at creation.
        m_iLevelsData[1] = -2;

        m_iLevelsScore = new int[1024];        //Levels score
        for (int count = 0; count < 1024; ++count) {
            m_iLevelsScore[count] = 0;
        }

        m_iLevelsStats = new int[1024];       //Levels stats
        for (int count = 0; count < 1024; ++count) {
            m_iLevelsStats[count] = 0;
        }



        m_iHeadsData = new int[512];          //Heads data
        for (int count = 0; count < 512; ++count) {
            m_iHeadsData[count] = 0;            
        }

        m_iHelmetData = new int[512];          //Helmets data
        for (int count = 0; count < 512; ++count) {
            m_iHelmetData[count] = 0;            
        }

        m_iArmorData = new int[512];         //Armor body data
        for (int count = 0; count < 512; ++count) {
            m_iArmorData[count] = 0;
        }

        m_iShieldData = new int[512];        //Shields data
        for (int count = 0; count < 512; ++count) {
            m_iShieldData[count] = 0;
        }

        m_iWeaponData = new int[512];        //Weapons data
        for (int count = 0; count < 512; ++count) {
            m_iWeaponData[count] = 0;
        }


        m_iAchievements = new int[128];         //Achievements data (STATE)
        for (int count = 0; count < 128; ++count) {
            m_iAchievements[count] = 0;
        }

        m_iAchievementsData = new int[128];         //Achievements data (DATA)
        for (int count = 0; count < 128; ++count) {
            m_iAchievementsData[count] = 0;
        }


        m_iMonsterData = new int[2048];        //Monster data
        for (int count = 0; count < 2048; ++count) {
            m_iMonsterData[count] = 0;
        }

        m_iPowerUps = new int[128];	           //PowerUp data
        for (int count = 0; count < 128; ++count) {
            m_iPowerUps[count] = 0;
        }


        // Starting attribute values are written by index. Indices 20 to 24 are used below as the
        // equipped item numbers passed to LaunchAddToEquipTypeDEBUG.
        m_iAttribsData[30] = 1;   //Last level completed
        m_iAttribsData[0] = 1;    //Player level
        m_iAttribsData[1] = 0;
        m_iAttribsData[2] = 1;
        m_iAttribsData[3] = 1;
        m_iAttribsData[4] = 1;
        m_iAttribsData[5] = 2;
        m_iAttribsData[6] = 2;
        m_iAttribsData[7] = 0;
        m_iAttribsData[8] = 0;
        m_iAttribsData[9] = 0;
        m_iAttribsData[10] = 0;
        m_iAttribsData[11] = 10;
        m_iAttribsData[12] = 10;
        m_iAttribsData[13] = 0;
        m_iAttribsData[14] = 100; //MaxLevelExperience
        m_iAttribsData[15] = 100;
        m_iAttribsData[16] = 1;
        m_iAttribsData[17] = 10;
        m_iAttribsData[18] = 10;
        m_iAttribsData[19] = 0;
        m_iAttribsData[20] = 0;   //Body
        m_iAttribsData[21] = 0;   //Head
        m_iAttribsData[22] = 0;   //Helmet
        m_iAttribsData[23] = 0;   //Shield
        m_iAttribsData[24] = 0;   //Weapon
        m_iAttribsData[25] = 0;
        m_iAttribsData[26] = 0;
        m_iAttribsData[27] = 0;
        m_iAttribsData[28] = 0;
        m_iAttribsData[29] = 0;
        m_iAttribsData[32] = 1;
        m_iAttribsData[33] = 1;

        // Seeds four power-up slots with the values 1 to 4; every other slot stays 0.
        m_iPowerUps[87] = 1;
        m_iPowerUps[88] = 2;
        m_iPowerUps[89] = 3;
        m_iPowerUps[90] = 4;


        m_oLastDateChecked = System.DateTime.Now;       //Used for rewards days.
        m_iSuccessiveDay = -1;     //When rewarded was not done.

        System.DateTime dtAux = System.DateTime.Now;
        // Drops the time of day, then steps back one day, so the quest stamp is yesterday at
        // midnight. CheckDailyQuest's 6-hour gap therefore always passes on a new profile once the
        // level 6 score gate is met.
        System.DateTime dtAux2 = new System.DateTime(dtAux.Year, dtAux.Month, dtAux.Day);
        dtAux2=dtAux2.AddDays(-1);
        m_oLastQuestDateChecked = dtAux2;
        m_sLastQuestId = string.Empty;
        
        // Stamped with now, so a non-forced SaveSocial waits at least 5 minutes after creation.
        m_oLastDateSaved = System.DateTime.Now;               //Last date we saved with social.

        // Stamped with now, so CanRequest returns false for the first 20 minutes after creation.
        m_oLastDateRequested = System.DateTime.Now;          //Used for Social Network requests.
        m_oLastDateRequestedKeys = System.DateTime.Now;          //Used for Social Network requests.
        m_oLastDateRequestedDiamonds = System.DateTime.Now;          //Used for Social Network requests.
        m_oLastDateRequestedEnergy = System.DateTime.Now;          //Used for Social Network requests.
        m_oLastDateRequestedCoins = System.DateTime.Now;          //Used for Social Network requests.


        
        // Every head from 0 up to HEADS_DEF.TOTAL gets 1, while only item 0 of the other equipment
        // kinds gets 2 below.
        for (int i = 0; i < (int)WeaponsDefinitions.HEADS_DEF.TOTAL; ++i) {
            m_iHeadsData[i] = 1;
        }
        // Item 0 of helmets, armor, shields and weapons gets 2, matching the equipped indices 20
        // to 24, which are all 0.
        m_iHelmetData[0] = 2;
        m_iArmorData[0] = 2;
        m_iShieldData[0] = 2;
        m_iWeaponData[0] = 2;

        // Applies the skill bonuses of each equipped starting item to the modifier and attribute
        // tables, before the data is saved.
        LaunchAddToEquipTypeDEBUG(WeaponsDefinitions.WEAPONS_TYPES.ARMORS, m_iAttribsData[20]);
        LaunchAddToEquipTypeDEBUG(WeaponsDefinitions.WEAPONS_TYPES.HEADS, m_iAttribsData[21]);
        LaunchAddToEquipTypeDEBUG(WeaponsDefinitions.WEAPONS_TYPES.HELMETS, m_iAttribsData[22]);
        LaunchAddToEquipTypeDEBUG(WeaponsDefinitions.WEAPONS_TYPES.SHIELDS, m_iAttribsData[23]);
        LaunchAddToEquipTypeDEBUG(WeaponsDefinitions.WEAPONS_TYPES.WEAPONS, m_iAttribsData[24]);
       
        // SaveData writes everything, sets DataStored and registers this instance with DataCache,
        // so the constructor finishes with a stored profile.
        TimeController.SaveTimeNow();
        SaveData();
    }

    /*
     * This function generates all arrays data into string so are ready to be sent when required.
     */
    public void ForceReset() {
        // Despite the method name, no array is reset: it stamps the time through TimeController
        // and rebuilds every string cache from the current arrays.
        TimeController.SaveTimeNow();

        GenerateAttribsString();
        
        GenerateModString();
        
        
        GenerateLevelsDataString();
        
        GenerateLevelsScoreString();
        
        GenerateLevelsStatsString();
        
        GenerateHeadsString();
        GenerateHelmetString();
        GenerateArmorString();
        GenerateShieldString();
        GenerateWeaponString();
        
        GenerateAchievementsString();
        
        GenerateAchievementsDataString();
        
        GenerateMonsterDataString();
        
        GeneratePowerUpString();
    }


    

    /// <summary>
    /// Loads each array under the key SaveData uses for it; the array lengths are whatever was
    /// stored.
    /// </summary>
    private void writeVars() {
        //Load Data
        m_iAttribsData = PlayerPrefsX.GetIntArray("AttribsData");  //Player data

        // The equipment tables load one by one, each under its own key, and the other tables below
        // follow the same pattern.
        m_iHeadsData = PlayerPrefsX.GetIntArray("HeadsData");

        m_iHelmetData = PlayerPrefsX.GetIntArray("HelmetData");

        m_iArmorData = PlayerPrefsX.GetIntArray("ArmorData");

        m_iShieldData = PlayerPrefsX.GetIntArray("ShieldData");

        m_iWeaponData = PlayerPrefsX.GetIntArray("WeaponData");


        m_iLevelsData = PlayerPrefsX.GetIntArray("LevelsData");

        m_iLevelsScore = PlayerPrefsX.GetIntArray("LevelsScore");

        m_iLevelsStats = PlayerPrefsX.GetIntArray("LevelsStatistics");

        m_iModData = PlayerPrefsX.GetIntArray("ModsData");

        m_iMonsterData = PlayerPrefsX.GetIntArray("MonstersData");

        m_iAchievements = PlayerPrefsX.GetIntArray("Achievements");
        m_iAchievementsData = PlayerPrefsX.GetIntArray("AchievementsData");

        m_iPowerUps = PlayerPrefsX.GetIntArray("PowerUps");
        




        //Timers
        // Dates are stored as the string form of DateTime.ToBinary, so they round-trip with their
        // DateTimeKind through FromBinary.
        m_oLastDateChecked = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("LastDateChecked")));

        // The gift streak is stored as a plain int, unlike the dates, which are stored as strings.
        m_iSuccessiveDay = PlayerPrefs.GetInt("SuccessiveDay");

        m_oLastQuestDateChecked = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("LastQuestDateChecked")));
        // The quest id round-trips as a plain string.
        m_sLastQuestId = PlayerPrefs.GetString("LastQuestId");


        m_oLastDateSaved = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("LastDateSaved")));

        m_oLastDateRequested = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("LastDateRequested")));

        m_oLastDateRequestedKeys = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("LastDateRequestedKeys")));

        m_oLastDateRequestedDiamonds = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("LastDateRequestedDiamonds")));

        m_oLastDateRequestedEnergy = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("LastDateRequestedEnergy")));

        m_oLastDateRequestedCoins = DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("LastDateRequestedCoins")));



        //Rest vars


        m_sName = PlayerPrefs.GetString("Name");
    }

    /// <summary>
    /// Writes every table, timer and the name. DataStored is set only after all of them, and then
    /// DataCache is pointed at this instance.
    /// </summary>
    public void SaveData() {
        //Save data
        PlayerPrefsX.SetIntArray("AttribsData", m_iAttribsData);
        
        PlayerPrefsX.SetIntArray("HeadsData", m_iHeadsData);
        PlayerPrefsX.SetIntArray("HelmetData", m_iHelmetData);
        PlayerPrefsX.SetIntArray("ArmorData", m_iArmorData);
        PlayerPrefsX.SetIntArray("ShieldData", m_iShieldData);
        PlayerPrefsX.SetIntArray("WeaponData", m_iWeaponData);
        
        PlayerPrefsX.SetIntArray("LevelsData", m_iLevelsData); 
        
        PlayerPrefsX.SetIntArray("LevelsScore", m_iLevelsScore);
        
        PlayerPrefsX.SetIntArray("LevelsStatistics", m_iLevelsStats);

        PlayerPrefsX.SetIntArray("ModsData", m_iModData);

        PlayerPrefsX.SetIntArray("MonstersData", m_iMonsterData);



        //Achievements
        PlayerPrefsX.SetIntArray("Achievements", m_iAchievements);
        // Rebuilds the achievement data string here because Set/AddAchievementDataValue do not.
        GenerateAchievementsDataString();
        PlayerPrefsX.SetIntArray("AchievementsData", m_iAchievementsData);

        //Event PowerUps
        PlayerPrefsX.SetIntArray("PowerUps", m_iPowerUps);
        


        //Save Timers
        PlayerPrefs.SetString("LastDateChecked", m_oLastDateChecked.ToBinary().ToString());
        // Stored as an int so that -1 for a new profile survives a reload.
        PlayerPrefs.SetInt("SuccessiveDay", m_iSuccessiveDay);

        PlayerPrefs.SetString("LastQuestDateChecked", m_oLastQuestDateChecked.ToBinary().ToString());
        PlayerPrefs.SetString("LastQuestId", m_sLastQuestId);

        PlayerPrefs.SetString("LastDateSaved", m_oLastDateSaved.ToBinary().ToString());

        PlayerPrefs.SetString("LastDateRequested", m_oLastDateRequested.ToBinary().ToString());
        PlayerPrefs.SetString("LastDateRequestedKeys", m_oLastDateRequestedKeys.ToBinary().ToString());
        PlayerPrefs.SetString("LastDateRequestedDiamonds", m_oLastDateRequestedDiamonds.ToBinary().ToString());
        PlayerPrefs.SetString("LastDateRequestedEnergy", m_oLastDateRequestedEnergy.ToBinary().ToString());
        PlayerPrefs.SetString("LastDateRequestedCoins", m_oLastDateRequestedCoins.ToBinary().ToString());
        
        
        //Save the rest
        PlayerPrefs.SetString("Name", m_sName);
        
        
        // Set last, so the constructor loads from storage only when a full SaveData has been made.
        PlayerPrefs.SetInt("DataStored", 1);
        
        //share data with the DATA CACHE SYSTEM
        DataCache.SetPlayerData(this);
    }
    

    /// <summary>
    /// Writes only the attribute array; other tables, timers and the DataStored flag are left as
    /// they were.
    /// </summary>
    public void SaveDataAttribs() {
        //Save data
        PlayerPrefsX.SetIntArray("AttribsData", m_iAttribsData);
       
    }

    public void SaveSocial(bool _bForce = false) {

        

        // A forced save skips the time gap, stamps now and passes true on to SocialManager.
        if (_bForce) {
            //Save values.
            m_oLastDateSaved = DateTime.Now;
            
            //Special case with force that shouldn't be modified, is a special invoke or demand.
            SocialManager.SavePlayer(_bForce);
        }
        else {
            DateTime currTime = System.DateTime.Now;            
            TimeSpan diff = currTime - m_oLastDateSaved;
            // Truncated to whole minutes, so 4 minutes 59 seconds gives 4.
            int diffTime = (int)diff.TotalMinutes;            
            
            // Needs 5 or more whole minutes since the last social save. Within that window the
            // call does nothing and the stamp stays put.
            if (diffTime > 4) {
                m_oLastDateSaved = currTime;
                SocialManager.SavePlayer(false);
            }
        }
    }

    /// <summary>
    /// Returns true at most once per 20-minute window. A true result moves the stamp to now, so two
    /// calls in a row return true and then false.
    /// </summary>
    public bool CanRequest() {
        DateTime currTime = System.DateTime.Now;
        
        TimeSpan diff = currTime - m_oLastDateRequested;
        int diffTime = (int)diff.TotalMinutes;
        
        // 19 minutes 59 seconds truncates to 19 and fails; 20 whole minutes passes.
        if (diffTime > 19) {
            m_oLastDateRequested = currTime;
            return true;
        }
        else {
            return false;
        }
    }

    public bool CanRequestKeys() {
        // Returns true whatever the stored keys timestamp is; the same holds for diamonds, energy
        // and coins.
        return true;
    }

    public void UpdateRequestKeys() {
        // Only records the time; it does not feed any of the Can* checks shown.
        m_oLastDateRequestedKeys = System.DateTime.Now;
    }

    public bool CanRequestDiamonds() {
        return true;
    }

    public void UpdateRequestDiamonds() {
        m_oLastDateRequestedDiamonds = System.DateTime.Now;
    }

    public bool CanRequestEnergy() {
        return true;
    }

    public void UpdateRequestEnergy() {
        m_oLastDateRequestedEnergy = System.DateTime.Now;
    }

    public bool CanRequestCoins() {
        return true;
    }

    public void UpdateRequestCoins() {
        m_oLastDateRequestedCoins = System.DateTime.Now;
    }


    /// <summary>
    /// Builds a name from the equipped body index plus one, zero-padded to three digits. For
    /// example, index 4 gives "HeroArmor005Idle", 9 gives "HeroArmor010Idle" and 99 gives
    /// "HeroArmor100Idle".
    /// </summary>
    public string getPlayerBodyIdleAnim() {            
        // Numbers of 100 and above take no padding, so 1000 would give four digits.
        if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_BODY] + 1 > 99) {                
            return "HeroArmor" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_BODY] + 1) + "Idle";
        }                
        else if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_BODY] + 1> 9) {                
            return "HeroArmor0" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_BODY] + 1) + "Idle";
        }
        else {                
            return "HeroArmor00" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_BODY] + 1) + "Idle";
        }
    }

    /// <summary>
    /// Same three-digit padding of index plus one, with the prefix "HeroHead".
    /// </summary>
    public string getPlayerHeadIdleAnim() {            
        if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_HEAD] + 1 > 99) {
            return "HeroHead" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_HEAD] + 1) + "Idle";
        }
        else if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_HEAD] + 1> 9) {
            return "HeroHead0" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_HEAD] + 1) + "Idle";
        }
        else {
            return "HeroHead00" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_HEAD] + 1) + "Idle";
        }
    }

    /// <summary>
    /// Same padding rule, with the prefix "HeroHelmet".
    /// </summary>
    public string getPlayerHelmetIdleAnim() {
        if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_HELMET] + 1 > 99) {
            return "HeroHelmet" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_HELMET] + 1) + "Idle";
        }
        else if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_HELMET] + 1 > 9) {
            return "HeroHelmet0" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_HELMET] + 1) + "Idle";
        }
        else {
            return "HeroHelmet00" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_HELMET] + 1) + "Idle";
        }
    }

    /// <summary>
    /// Same padding rule, with the prefix "HeroShield".
    /// </summary>
    public string getPlayerShieldIdleAnim() {
        if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_SHIELD] + 1 > 99) {
            return "HeroShield" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_SHIELD] + 1) + "Idle";
        }
        else if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_SHIELD] + 1 > 9) {
            return "HeroShield0" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_SHIELD] + 1) + "Idle";
        }
        else {
            return "HeroShield00" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_SHIELD] + 1) + "Idle";
        }
    }

    /// <summary>
    /// Same padding rule, with the prefix "HeroSword"; for example, weapon index 0 gives
    /// "HeroSword001Idle".
    /// </summary>
    public string getPlayerWeaponIdleAnim() {                
        if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_WEAPON] + 1 > 99) {                
            return "HeroSword" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_WEAPON] + 1) + "Idle";
        }                
        else if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_WEAPON] + 1> 9) {                
            return "HeroSword0" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_WEAPON] + 1) + "Idle";
        }
        else {
            return "HeroSword00" + (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_WEAPON] + 1) + "Idle";
        }        
    }


    /// <summary>
    /// Records a completed level and changes follow-on levels that still hold -3 to -1. It does not
    /// rebuild the levels string; SetLevelValue, SetLevelsDataArray or ForceReset does that.
    /// </summary>
    public void SetLevelComplete(int _iLevel, int _iStars) {

        // The stored value is stars plus one. For example, 2 stars stores 3, so a completed level
        // is at least 1 when _iStars is 0 or more.
        m_iLevelsData[_iLevel] = _iStars + 1;

        
        // Some levels lead to other levels than the next one, or to none. Only entries still at -3
        // are changed, so an entry at -2, at -1 or already completed is kept.
        switch (_iLevel) {
            // Level 31 leads to both 32 and 33.
            case 31: {
                if (m_iLevelsData[32] == -3) {
                    m_iLevelsData[32] = -1;
                }
                if (m_iLevelsData[33] == -3) {
                    m_iLevelsData[33] = -1;
                }
                break;
            }
            // Level 41 leads to 42 and to 51, skipping the levels in between.
            case 41: {
                if (m_iLevelsData[42] == -3) {
                    m_iLevelsData[42] = -1;
                }
                if (m_iLevelsData[51] == -3) {
                    m_iLevelsData[51] = -1;
                }
                break;
            }
            // Level 50 leads to 61 rather than 51.
            case 50: {
                if (m_iLevelsData[61] == -3) {
                    m_iLevelsData[61] = -1;
                }
                break;
            }
            // Level 60 leads to 66.
            case 60: {
                if (m_iLevelsData[66] == -3) {
                    m_iLevelsData[66] = -1;
                }
                break;
            }
            // Level 106 leads to 107 and 109.
            case 106: {
                if (m_iLevelsData[107] == -3) {
                    m_iLevelsData[107] = -1;
                }
                if (m_iLevelsData[109] == -3) {
                    m_iLevelsData[109] = -1;
                }
                break;
            }
            // Level 115 leads to 116 and 118.
            case 115: {
                if (m_iLevelsData[116] == -3) {
                    m_iLevelsData[116] = -1;
                }
                if (m_iLevelsData[118] == -3) {
                    m_iLevelsData[118] = -1;
                }
                break;
            }
            // Level 121 leads to the four levels 122 to 125.
            case 121: {
                if (m_iLevelsData[122] == -3) {
                    m_iLevelsData[122] = -1;
                }
                if (m_iLevelsData[123] == -3) {
                    m_iLevelsData[123] = -1;
                }
                if (m_iLevelsData[124] == -3) {
                    m_iLevelsData[124] = -1;
                }
                if (m_iLevelsData[125] == -3) {
                    m_iLevelsData[125] = -1;
                }
                break;
            }
            // Completing these levels changes no other level.
            case 32:
            case 108:
            case 117:
            case 122:
            case 123:
            case 124: {
                break;
            }
            default: {
                // Any other level leads to the next one. For example, completing level 5 changes
                // level 6 from -3 to -1. _iLevel must be below the last index, or the read of
                // _iLevel + 1 is out of range.
                int iLvlUnlockedState = m_iLevelsData[_iLevel + 1];
                if (iLvlUnlockedState == -3) {
                    m_iLevelsData[_iLevel + 1] = -1;
                }

                break;
            }
        }

        //Update last level player.
        m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_LAST_LEVEL_COMPLETED] = _iLevel;
    }

    /// <summary>
    /// Sets the experience needed for the current level from a cubic formula whose linear and
    /// constant terms double in each ten-level band from 30 upwards; the linear term is x10000 from
    /// level 70 on.
    /// </summary>
    public void ReCalculateLevelExp() {
        int iPLvl = m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_LEVEL];
        if (iPLvl < 30) {
            // Integer division drops fractions. For example, level 1 gives 0 + 1 + 500 + 150 =
            // 651, and level 10 gives 100 + 100 + 5000 + 150 = 5350.
            int iLvlXPTp = (iPLvl * iPLvl * iPLvl) / 10 + (iPLvl * iPLvl) + (iPLvl * 500) + 150;
            m_iAttribsData[(int)DEFS.ATTRIBS.MAX_EXPERIENCE] = iLvlXPTp;            
        }
        else if (iPLvl < 40) {
            // For example, level 30 gives 2700 + 900 + 30000 + 300 = 33900.
            int iLvlXPTp = (iPLvl * iPLvl * iPLvl) / 10 + (iPLvl * iPLvl) + (iPLvl * 1000) + 300;
            m_iAttribsData[(int)DEFS.ATTRIBS.MAX_EXPERIENCE] = iLvlXPTp;            
        }
        else if (iPLvl < 50) {
            int iLvlXPTp = (iPLvl * iPLvl * iPLvl) / 10 + (iPLvl * iPLvl) + (iPLvl * 2000) + 600;
            m_iAttribsData[(int)DEFS.ATTRIBS.MAX_EXPERIENCE] = iLvlXPTp;
        }
        else if (iPLvl < 60) {
            int iLvlXPTp = (iPLvl * iPLvl * iPLvl) / 10 + (iPLvl * iPLvl) + (iPLvl * 4000) + 1200;
            m_iAttribsData[(int)DEFS.ATTRIBS.MAX_EXPERIENCE] = iLvlXPTp;
        }
        else if (iPLvl < 70) {
            int iLvlXPTp = (iPLvl * iPLvl * iPLvl) / 10 + (iPLvl * iPLvl) + (iPLvl * 8000) + 2400;
            m_iAttribsData[(int)DEFS.ATTRIBS.MAX_EXPERIENCE] = iLvlXPTp;
        }
        else {
            // For example, level 70 gives 34300 + 4900 + 700000 + 5000 = 744200.
            int iLvlXPTp = (iPLvl * iPLvl * iPLvl) / 10 + (iPLvl * iPLvl) + (iPLvl * 10000) + 5000;
            m_iAttribsData[(int)DEFS.ATTRIBS.MAX_EXPERIENCE] = iLvlXPTp;
        }
    }
        
    /// <summary>
    /// Points per level-up fall with player level. For example, level 5 gives 5, level 6 gives 4,
    /// level 70 gives 3, level 71 gives 2 and level 100 gives 1.
    /// </summary>
    public int GetLvlUpPoints() {
        if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_LEVEL] < 6) { // between 1 - 5
            return 5;
        }
        else if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_LEVEL] < 30) { //between 6 - 29
            return 4;
        }
        else if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_LEVEL] < 71) {// between 30 - 70
            return 3;
        }
        else if (m_iAttribsData[(int)DEFS.ATTRIBS.PLAYER_LEVEL] < 100) {// between 71 - 99
            return 2;
        }
        else {
            return 1;
        }
    }

    /// <summary>
    /// Adds the skill bonuses of one equipped item, chosen by kind and number, to the modifier
    /// table and, for some skills, the attribute table.
    /// </summary>
    private void LaunchAddToEquipTypeDEBUG(WeaponsDefinitions.WEAPONS_TYPES _eType, int _iNum) {
        //Direct wearing equip at end
        for (int i = 0; i < 2; ++i) {
            // Each item has two skill slots, read as amount and type for slot i = 0 and 1.
            int iAmmount = WeaponsDefinitions.GetWeaponSkillValue(_iNum, _eType, i);
            DEFS.MODIFICABLE_TYPES eType = WeaponsDefinitions.GetWeaponSkill(_iNum, _eType, i);
            switch (eType) {
                case DEFS.MODIFICABLE_TYPES.NONE: {
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_ATTACK: {
                    // Flat attack is counted both as a modifier and in the player's damage
                    // attribute.
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ATTACK] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ATTACK] + iAmmount;
                    m_iAttribsData[(int)DEFS.ATTRIBS.DAMAGE_PLAYER] = m_iAttribsData[(int)DEFS.ATTRIBS.DAMAGE_PLAYER] + iAmmount;                       
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_MAGIC: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MAGIC] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MAGIC] + iAmmount;
                    m_iAttribsData[(int)DEFS.ATTRIBS.MAGIC] = m_iAttribsData[(int)DEFS.ATTRIBS.MAGIC] + iAmmount;                       
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_MANA: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MANA] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MANA] + iAmmount;
                    // Mana and health go through AddAttribValue at five points per skill point.
                    // For example, 3 adds 15, and the attribute string is rebuilt.
                    AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY, iAmmount * 5); 
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_DEFENSE] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_DEFENSE] + iAmmount;
                    m_iAttribsData[(int)DEFS.ATTRIBS.DEFENSE] = m_iAttribsData[(int)DEFS.ATTRIBS.DEFENSE] + iAmmount;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_HEALTH: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_HEALTH] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_HEALTH] + iAmmount;
                    AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY, iAmmount * 5); 
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_FIRE: {                             
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_FIRE] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_FIRE] + iAmmount;
                    // Elemental skills add the amount to their own slot and also add 1 to the
                    // matching element counter, whatever the amount.
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_FIRE] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_FIRE] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_EARTH: {                          
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_EARTH] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_EARTH] + iAmmount;
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_EARTH] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_EARTH] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_WATER: {                          
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_WATER] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_WATER] + iAmmount;
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_WATER] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_WATER] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_AIR: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_AIR] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_AIR] + iAmmount;
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_AIR] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_AIR] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_ATTACK_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_MAGIC_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_MANA_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_DEFENSE_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_HEALTH_PER:
                case DEFS.MODIFICABLE_TYPES.MOD_EXPERIENCE:
                case DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT:
                case DEFS.MODIFICABLE_TYPES.MOD_CHEST_LUCKY:                 
                case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_LIFE:
                case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_POWER:
                case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_VELOCITY:
                case DEFS.MODIFICABLE_TYPES.MOD_ENEMY_DEFENSE:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_ATTACK:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MAGIC:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_MANA:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_DEFENSE:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_HEALTH:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_COINS:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_FETCH:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_MULTIPLES:
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_BOMBS:
                case DEFS.MODIFICABLE_TYPES.MOD_LESS_CURSES:
                case DEFS.MODIFICABLE_TYPES.MOD_WEAKER_TOTEM:
                case DEFS.MODIFICABLE_TYPES.MOD_VAMPIRIC_WEAPON: {
                        // These skills only add to their own modifier slot; no attribute is
                        // changed. Skill types outside every case, like NONE, change nothing.
                        m_iModData[(int)eType] = m_iModData[(int)eType] + iAmmount;                        
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_FIRE_PER] + iAmmount;
                    // Percentage elemental skills also add 1 to the matching element counter, as
                    // the flat ones do.
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_FIRE] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_FIRE] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_EARTH_PER] + iAmmount;
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_EARTH] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_EARTH] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_WATER_PER: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_WATER_PER] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_WATER_PER] + iAmmount;
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_WATER] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_WATER] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_AIR_PER: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_AIR_PER] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_AIR_PER] + iAmmount;
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_AIR] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_AIR] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_FIRE] + iAmmount;
                    // The extra-jewel elemental skills follow the same pattern: amount into their
                    // own slot and 1 into the element counter.
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_FIRE] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_FIRE] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_EARTH] + iAmmount;
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_EARTH] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_EARTH] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_WATER] + iAmmount;
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_WATER] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_WATER] + 1;
                    break;
                }
                case DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR: {
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_MORE_JEWELS_AIR] + iAmmount;
                    m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_AIR] = m_iModData[(int)DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_AIR] + 1;
                    break;
                }
            }
        }
    }
}
