using UnityEngine;

/// <summary>
/// Four sample players shown on a stage's ranking while the player has no friends linked. Rows
/// are the sample players; the second index of the two tables is the stage number (0 to 200).
/// Their move counts sit just above each stage's three-star record and their scores grow with the
/// stage, so a good game beats some of them.
/// </summary>
public static class DevsFakeData
{
    public static string[] m_sDevsNames = { "Alex", "Bea", "Carl", "Dana" };

    // Head and helmet of each sample player (heads 0 to 54, helmets from 0).
    public static int[] m_iHeadCode = { 3, 12, 27, 40 };
    public static int[] m_iHelmetCode = { 1, 5, 9, 14 };

    // Moves taken on each stage.
    public static int[,] m_iDevsStats;

    // Score made on each stage.
    public static int[,] m_iDevsScores;

    static DevsFakeData()
    {
        int iRows = m_sDevsNames.Length;
        m_iDevsStats = new int[iRows, LevelsDefinitions.TOTAL_LEVELS + 1];
        m_iDevsScores = new int[iRows, LevelsDefinitions.TOTAL_LEVELS + 1];
        for (int i = 0; i < iRows; i++) {
            for (int iLevel = 0; iLevel <= LevelsDefinitions.TOTAL_LEVELS; iLevel++) {
                m_iDevsStats[i, iLevel] = LevelsDefinitions.GetLevelRecordMovements(iLevel) + 2 * i + 1;
                m_iDevsScores[i, iLevel] = 800 + 60 * iLevel + 250 * (iRows - i);
            }
        }
    }
}
