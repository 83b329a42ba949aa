/*
 * Shows the player's key count, formatted by Helpers.ProcessIntValue, at start and on each
 * UpdateValue call.
 */
using UnityEngine;

public class KeysDisplay : MonoBehaviour {
    public GameObject m_oText;

    // Use this for initialization
    void Start()
    {
        UpdateValue();
    }

    public void UpdateValue()
    {
        Helpers.SetText(m_oText, Helpers.ProcessIntValue(DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_KEYS)));
    }
}
