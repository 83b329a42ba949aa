/*
 * Shows a modal banner for one power-up. A black backdrop fades in to 60% opacity, and the button
 * takes the power-up's colour and symbol. The text shows the description plus the effect at the
 * level worked out from the player's stored use count. m_bCanDoSomething lets only the first
 * OpenPowerups or CloseLayer after DisplayLayer act. CloseLayer fades the banner out and
 * deactivates it 0.3 s later.
 */
using UnityEngine;

public class PowerupBanner : MonoBehaviour 
{
  public GameObject m_oButtonPanel;
  public GameObject m_oButtonSymbol;
  public GameObject m_oDescriptionText;
  public GameObject m_oBlackLayer;
  /// <summary>
  /// Set true by DisplayLayer and cleared by the first CloseLayer, so a second tap during the 0.3 s
  /// fade-out does nothing.
  /// </summary>
  private bool      m_bCanDoSomething = true;

  void Start() 
  {

  }

  public void DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA _eType)
  {
    //Set Width and Height
    m_oBlackLayer.transform.localScale = new Vector3(300, 300, 1);

    //Set Color to Transparent
    tk2dSprite _oSprite = m_oBlackLayer.GetComponent<tk2dSprite>();
    // Starts at alpha 0 so the tween below raises it to 0.6 over 0.3 seconds.
    _oSprite.color = new Color(0, 0, 0, 0);

    //Prepare OutAnimation
    Go.addTween(new GoTween(_oSprite, 0.3f, new GoTweenConfig().colorProp("color", new Color(0, 0, 0, 0.6f), false)));

    //Sprite Button
    m_oButtonPanel.GetComponent<tk2dSprite>().SetSprite(PowerUpsHUD.GetTypeColor(_eType));
    PowerUpsPanel.SetSpriteSymbol(_eType, m_oButtonSymbol.GetComponent<tk2dSprite>());
    // The power-up maps to a separate field holding its use count, and that count, not the
    // power-up itself, decides which level's effect text is shown.
    PowerUpsDefinitions.POWERUPS_DATA _eGold = PowerUpsDefinitions.GetFieldUsesForPU(_eType); 
    int gold = DataCache.getPlayerData().GetPowerUpValue(_eGold);
    int level = PowerUpsDefinitions.GetPULevelBasedOnUses(gold);

    //Text
    string __text  = PowerUpsDefinitions.GetPowerUpDescriptionSingle(_eType, true);
    string __text2 = PowerUpsDefinitions.GetPowerUpEffect(_eType, level);
    Helpers.SetText(m_oDescriptionText, __text + "\n" + __text2);

    this.gameObject.SetActive(true);

    // On slow devices the banner just appears without a fade.
    if(!DataCache.SLOW_DEVICE)
    {
      Helpers.FadeInRecursive(this.gameObject);
    }

    m_bCanDoSomething = true;
  }

  public void OpenPowerups()
  {
    if(m_bCanDoSomething)
    {
      CloseLayer();
      m_bCanDoSomething = false;
      // Runs after the banner has begun closing, handing control to the map scene's power-ups
      // screen.
      DataCache.getMapSceneController().PowerUpsClick();
    }
  }

  public void CloseLayer()
  {
    if(m_bCanDoSomething)
    {
      if(!DataCache.SLOW_DEVICE)
      {
        Helpers.FadeOutRecursive(this.gameObject);
      }

      // Deactivation waits 0.3 s, the length of the fade, and is scheduled even when no fade was
      // started.
      Invoke("DeactivePanel", 0.3f);

      m_bCanDoSomething = false;
    }
  }

  private void DeactivePanel()
  {
    this.gameObject.SetActive(false);
  }
}
