/*
 * Plays a one-shot pulse on a tk2d sprite. Play resets the scale and colour, then ScaleIn grows
 * the sprite from m_fMinScale to 0.25, taking about 0.2 s at speed 5. Once the scale passes 0.1,
 * FadeOut runs alongside it and lowers alpha from 1 to 0 in about 1/6 s, then deactivates the
 * object. Both coroutines are started by name so Play can stop a running pulse before restarting.
 */
using UnityEngine;
using System.Collections;

public class Pulse : MonoBehaviour 
{
  /// <summary>
  /// Never assigned here, so it stays 0 and each pulse starts from a zero-size sprite.
  /// </summary>
  private float 	m_fMinScale; 										//MinimumScale 
  private float 	m_fMaxScale = 0.25f; 								//MaximunScale
  private float 	m_fSpeed = 5.0f; 										//Speed Animation
  
  private float 	m_fCurrentScale;
  private float 	m_fCurrentTime;

  private float 	m_fLimitFadeScale = 0.1f; 	//Limit to start Fading
  private bool		m_bFadeStarted;							//Flag current fading
  private float		m_fFadeSpeed	= 6.0f;						//Speed fade Animation

  private Color		m_cInitialColor;					//InitialColor
  private Color		m_cEndColor;							//FinalColor

  private Color		m_cCurrentColor;					//Cuttent COlor
  private float		m_fCurrentScaleTime;

  private tk2dSprite	m_oSprite;

  //Method to Initialize values
  void Awake()
  {
    m_cInitialColor = new Color(1, 1, 1, 1);
    m_cEndColor 		= new Color(1, 1, 1, 0);

    m_oSprite = gameObject.GetComponent<tk2dSprite>();
  }

  public void Play()
  {
    gameObject.SetActive(true);

    // Stopping by name works only because both coroutines are started with string names.
    StopCoroutine("ScaleIn");
    StopCoroutine("FadeOut");

    m_fCurrentTime  	= 0;
    m_fCurrentScale 	= m_fMinScale;

    m_oSprite.scale = new Vector3(m_fMinScale,m_fMinScale,m_fMinScale);

    m_bFadeStarted = false;

    m_fCurrentScaleTime = 0;
    m_cCurrentColor = new Color(1, 1, 1, 1);
    m_oSprite.color = m_cCurrentColor;

    StartCoroutine("ScaleIn");
  }
	
  IEnumerator ScaleIn()
  {
    while(true)
    {
      if(m_fCurrentScale < m_fMaxScale)
      {
        // m_fCurrentTime is the Lerp factor from 0 to 1; at speed 5 it reaches 1 after 0.2 s,
        // adding about 0.083 per frame at 60 fps.
        m_fCurrentTime += Time.deltaTime * m_fSpeed;

        m_fCurrentScale = Mathf.Lerp(m_fMinScale, m_fMaxScale, m_fCurrentTime);
        m_oSprite.scale = new Vector3(m_fCurrentScale,m_fCurrentScale,m_fCurrentScale);

        // With min 0 and max 0.25 the scale passes 0.1 when the factor passes 0.4, about 0.08 s
        // in; the flag keeps the fade to one start per Play.
        if(!m_bFadeStarted && m_fCurrentScale > m_fLimitFadeScale)
        {
          m_bFadeStarted = true;
          StartCoroutine("FadeOut");
        }
      }
      else
      {
        // Mathf.Lerp clamps its factor at 1, so the scale lands exactly on the maximum and the
        // loop ends.
        yield break;
      }

      yield return null;
    }
  }

  IEnumerator FadeOut()
  {
    while(true)
    {
      // Color.Lerp also clamps at 1, so alpha reaches exactly 0 and the else branch ends the
      // pulse.
      if(m_oSprite.color.a > 0)
      {
        m_fCurrentScaleTime	+= Time.deltaTime * m_fFadeSpeed;

        m_cCurrentColor = Color.Lerp(m_cInitialColor, m_cEndColor, m_fCurrentScaleTime);
        m_oSprite.color = m_cCurrentColor;
      }
      else
      {
        // Deactivating the object stops all its coroutines, including a ScaleIn that is still
        // running.
        gameObject.SetActive(false);
        yield break;
      }

      yield return null;
    }
  }
}
