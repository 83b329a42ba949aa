using UnityEngine;

/// <summary>
/// The gem counter of the HUD, the twin of KeysDisplay. Each screen that shows it makes its own
/// copy from Prefabs/DiamondDisplay and calls UpdateValue after the gem count changes.
/// </summary>
public class DiamondDisplay : MonoBehaviour {
    public GameObject m_oText;

    // Use this for initialization
    void Start()
    {
        UpdateValue();
    }

    /// <summary>
    /// Call this again after the gem count changes; it only runs by itself once, in Start.
    /// </summary>
    public void UpdateValue()
    {
        Helpers.SetText(m_oText, Helpers.ProcessIntValue(DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS)));
    }
}
