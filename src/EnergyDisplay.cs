using UnityEngine;

///
/// <summary>
/// CLASS THAT REPRESENTS T HE ENERGY DISPLAY
/// </summary>
public class EnergyDisplay : MonoBehaviour 
{
    /// <summary>
    /// The o text.
    /// </summary>
	public GameObject m_oText;
    
    /// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
    {
        // The value is written before the hide check, so the label is filled even when the display
        // is then turned off.
        UpdateValue();
        // While this flag is set the counter hides itself at start.
        if( DataCache.m_bEnergyRemove )
        {
            gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Updates the value.
    /// </summary>
    public void UpdateValue()
    {
        Helpers.SetText( m_oText, Helpers.ProcessIntValue( DataCache.getPlayerData().GetAttribValue( DEFS.ATTRIBS.PLAYER_ENERGY )));
    }

    /// <summary>
    /// Clicks the on item.
    /// </summary>
    public void ClickOnItem()
    {
        // Clicks act only while the map stage is displayed; on any other stage they are ignored.
        if( DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE )
        {
            DataCache.getMapSceneController().EnergyClick();
        }
    }
}
