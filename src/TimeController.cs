/*
 * Tracks a saved timestamp that drives time-based energy (heart) recovery. The timestamp is kept
 * in a static cache and also in PlayerPrefsX, as a year-to-second int array plus an active flag.
 * The save methods write both copies, while GetDateTimeStored uses the cache first and falls back
 * to the stored array. The recovery methods count whole seconds elapsed since the timestamp
 * against a fixed interval, and GetNumOfHeartsRecovered moves the timestamp forward by the
 * intervals it used up, so partial progress carries over. The energy methods change the player's
 * energy attribute through DataCache and restart the clock when energy leaves or reaches its
 * maximum.
 */
using System;
using UnityEngine;

public static class TimeController
{
    /// <summary>
    /// Set once a timestamp has been saved in this session; only then does GetDateTimeStored return
    /// m_storedTime without reading PlayerPrefsX.
    /// </summary>
    private static bool m_bDataHere = false;
    private static DateTime m_storedTime;
    private static int m_iHeartRecoverTime = 1200; // 20mins

    public static bool GetIsTimeStored()
    {
        return PlayerPrefsX.GetBool( "DateTimeActive" );
    }

    public static void SaveTimeNow()
    {
        m_bDataHere = true;
        m_storedTime = DateTime.Now;

        // Only whole seconds are persisted, so a value read back from PlayerPrefsX loses the
        // sub-second part that the cached m_storedTime keeps.
        int[] dateArray = new int[6];
        dateArray[ 0 ] = DateTime.Now.Year;
        dateArray[ 1 ] = DateTime.Now.Month;
        dateArray[ 2 ] = DateTime.Now.Day;
        dateArray[ 3 ] = DateTime.Now.Hour;
        dateArray[ 4 ] = DateTime.Now.Minute;
        dateArray[ 5 ] = DateTime.Now.Second;
        PlayerPrefsX.SetIntArray( "DateTimeStored", dateArray );
        PlayerPrefsX.SetBool( "DateTimeActive", true );
    }

    public static void SaveDateTime( DateTime _dateTime )
    {
        m_bDataHere = true;
        m_storedTime = _dateTime;

        int[] dateArray = new int[6];
        dateArray[ 0 ] = _dateTime.Year;
        dateArray[ 1 ] = _dateTime.Month;
        dateArray[ 2 ] = _dateTime.Day;
        dateArray[ 3 ] = _dateTime.Hour;
        dateArray[ 4 ] = _dateTime.Minute;
        dateArray[ 5 ] = _dateTime.Second;
        PlayerPrefsX.SetIntArray( "DateTimeStored", dateArray );
        PlayerPrefsX.SetBool( "DateTimeActive", true );
    }

    public static DateTime GetDateTimeStored()
    {
        if ( m_bDataHere == true )
        {
            // if data available, return it
            return m_storedTime;
        }

        // grab data from playerprefs
        int[] dateArray = new int[6];
        // Expects six entries in year, month, day, hour, minute, second order, as written by the
        // save methods. The result is cached, but m_bDataHere stays false, so later calls read
        // PlayerPrefsX again.
        dateArray = PlayerPrefsX.GetIntArray( "DateTimeStored" );

        DateTime dt = new DateTime( dateArray[ 0 ], dateArray[ 1 ], dateArray[ 2 ], dateArray[ 3 ], dateArray[ 4 ], dateArray[ 5 ] );
        m_storedTime = dt;
        return dt;
    }

    public static void PrintTimePasedFromDataStored()
    {
        DateTime currentTime = DateTime.Now;
        TimeSpan t1 = m_storedTime - currentTime;
        double negativeSeconds = t1.TotalSeconds * -1.0f;
        int lostTime = (int)negativeSeconds;
    }

    public static int GetNumOfHeartsRecovered()
    {
        DateTime currentTime = DateTime.Now;
        TimeSpan t1 = GetDateTimeStored() - currentTime;
        double negativeSeconds = t1.TotalSeconds * -1.0f;

        // Whole seconds elapsed since the stored time, found by negating (stored minus now).
        int lostTime = (int)negativeSeconds;

        int numOfHeartsToRecover = 0;
        // Counts whole recovery intervals: with 2500 seconds elapsed and 1200 per heart this gives
        // 2 and leaves 100.
        while ( lostTime >= m_iHeartRecoverTime )
        {
            numOfHeartsToRecover++;
            lostTime -= m_iHeartRecoverTime;
        }

        if ( numOfHeartsToRecover > 0 )
        {
            // save the new time here

            DateTime newTime = GetDateTimeStored();

            // Advances the timestamp only by the intervals used up (2400 seconds in that example),
            // so the leftover 100 seconds still count toward the next heart.
            newTime = newTime.AddSeconds( m_iHeartRecoverTime * numOfHeartsToRecover );

            SaveDateTime( newTime );
        }

        return numOfHeartsToRecover;
    }

    /// helper to estimate time remaining befre next heart is recovered
    public static int GetSecondsUntilNextHeartRecovered()
    {
        DateTime currentTime = DateTime.Now;
        TimeSpan t1 = GetDateTimeStored() - currentTime;
        double negativeSeconds = t1.TotalSeconds * -1.0f;

        int lostTime = (int)negativeSeconds;

        // With 100 seconds elapsed this returns 1100.
        return m_iHeartRecoverTime - lostTime; // return when the next heart is recovered
    }

    /// will recover energy, saving time now -> this is what happens when you watch an ad or purchase energy
    public static void RecoverEnergy( int _iEnergyRecover, bool _bSaveTime )
    {
        PlayerData data = DataCache.getPlayerData();

        if ( _bSaveTime == true )
            SaveTimeNow();

        data.AddAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY, _iEnergyRecover );
        // When energy goes past the total, refillEnergy caps it at the total and also restarts the
        // clock.
        if ( data.GetAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY ) > data.GetAttribValue( DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY ) )
        {
            refillEnergy();
        }

        // Persists the changed energy after any cap has been applied.
        DataCache.getPlayerData().SaveData();
    }

    /// will deduct energy -> this is what happens when a level fails to complete
    public static void loseEnergy( int _iEnergyLose )
    {
        // Restarts the clock only when energy was full, so recovery is timed from the moment
        // energy first drops below the maximum.
        if ( DataCache.getPlayerData().GetAttribValue( DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY ) == DataCache.getPlayerData().GetAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY ) )
            SaveTimeNow();

        DataCache.getPlayerData().AddAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY, -_iEnergyLose );

        // Energy is never left below zero.
        if ( DataCache.getPlayerData().GetAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY ) < 0 )
            DataCache.getPlayerData().SetAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY, 0 );

    }

    ///  this is a helper that fills our energy bank to the max amount
    public static void refillEnergy()
    {
        DataCache.getPlayerData().SetAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY, DataCache.getPlayerData().GetAttribValue( DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY ) );
        SaveTimeNow();
    }

    /// this calculates the amount of time it will take to refill energy to the users finalized max amount
    public static int getSecondsToMaxEnergy()
    {
        if ( DataCache.getPlayerData().GetAttribValue( DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY ) <= DataCache.getPlayerData().GetAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY ) )
            return 0;

        int energyToRefillMax = DataCache.getPlayerData().GetAttribValue( DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY ) - DataCache.getPlayerData().GetAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY );

        // The first missing point arrives when the current partial interval ends and each further
        // one after a full interval: total 5, energy 2 and 300 seconds elapsed give 1200 × 2 + 900
        // = 3300.
        int secondsLeft = m_iHeartRecoverTime * ( energyToRefillMax - 1 ) + GetSecondsUntilNextHeartRecovered();

        return secondsLeft;
    }

}
