/*
 * Tweens this sprite's colour to red, or back to the colour it had at Start, over half a second.
 * Each call builds a one-tween chain that removes itself when done. TurnToOriginal relies on Start
 * having recorded the colour first.
 */
using UnityEngine;

public class PuzzleColorConverter : MonoBehaviour 
{
  private Color m_oOriginalColor;
  private Color m_oActualColor;
  private Color m_oTargetColor;

	void Start() 
  {
    m_oOriginalColor = gameObject.GetComponent<tk2dSprite>().color;
	}


  public void TurnToRed()
  {
    m_oTargetColor = new Color(1, 0, 0, 1);

    // Sets the library-wide default ease, which applies to any tween created later without its own
    // ease.
    Go.defaultEaseType = GoEaseType.SineIn;

    GoTween _oTween = new GoTween(
      gameObject.GetComponent<tk2dSprite>(),
      0.5f,
      new GoTweenConfig()
      .colorProp("color", m_oTargetColor, false)
    );
    GoTweenChain _oChainTween = new GoTweenChain();
    _oChainTween.append(_oTween).play();
    _oChainTween.autoRemoveOnComplete = true;
  }

  public void TurnToOriginal()
  {
    Go.defaultEaseType = GoEaseType.SineIn;
    
    GoTween _oTween = new GoTween(
      gameObject.GetComponent<tk2dSprite>(),
      0.5f,
      new GoTweenConfig()
      .colorProp("color", m_oOriginalColor, false)
      );

    GoTweenChain _oChainTween = new GoTweenChain();
    _oChainTween.append(_oTween).play();
    _oChainTween.autoRemoveOnComplete = true;
  }
  
}
