/*
 * Scales this transform along x to show a fraction from 0 to 1, in one of two modes. A life bar,
 * set up by InitializeLife, tracks an int value against an int maximum and is redrawn only by
 * SetValue, AddValue or RestoreValue. An attack bar, set up by InitializeAttack, is redrawn every
 * frame in Update from a time fed in by SetActualTime, divided by its maximum time.
 */
using UnityEngine;

public class ProgressBar : MonoBehaviour 
{
  public enum BAR_TYPE
  {
    LIFE_BAR,
    ATTACK_BAR
  }

  private bool            m_bInit = false;

  private int             m_iMaxValue    = 0;
  private int             m_iActualValue = 0;

  private float           m_fMaxValue;
  private float           m_fActualTime;

  private float           m_fIncreaseValue;
  
  private BAR_TYPE        m_eBarType;
  private Transform       m_oLocalTransform;

  void Awake()
  {
    m_oLocalTransform = gameObject.transform;
  }

  void Update()
  {
    // Only attack bars redraw per frame; for example 1.5 s of 3 s gives width 0.5.
    if(m_bInit && m_eBarType == BAR_TYPE.ATTACK_BAR)
    {
      m_oLocalTransform.localScale = new Vector3(m_fActualTime/m_fMaxValue, 1, 0);
    }
  }

  public void InitializeLife(int _iMaxValue)
  {
    m_bInit        = true;
    m_iMaxValue    = _iMaxValue;
    m_iActualValue = m_iMaxValue;
    m_eBarType     = BAR_TYPE.LIFE_BAR;
  }

  public void InitializeAttack(float _fTimeComplete)
  {
    m_bInit      = true;
    m_fMaxValue  = _fTimeComplete;
    m_fActualTime  = 0;
    m_eBarType   = BAR_TYPE.ATTACK_BAR;
    // Starts empty until the first Update redraws it.
    m_oLocalTransform.localScale = new Vector3(0, 1, 1);
  }

  /// <summary>
  /// Changes only the maximum, so the current time is kept and the next Update redraws against the
  /// new total.
  /// </summary>
  public void ReloadAttackTime(float _fTime)
  {
    m_fMaxValue  = _fTime;
  }

  public void SetActualTime(float _fTime)
  {
    m_fActualTime = _fTime;
    // A zero time clears the bar at once instead of waiting for the next Update.
    if(_fTime == 0)
    {
      m_oLocalTransform.localScale = new Vector3(0, 1, 1);
    }
  }

  public void ReduceValue(int _iValue)
  {
    // Clamped at zero, but the scale is not updated; a later SetValue, AddValue or RestoreValue
    // redraws it.
    m_iActualValue -= _iValue;
    if(m_iActualValue < 0)
    {
      m_iActualValue = 0;
    }
  }

  public void SetValue(int _iValue)
  {
    // Example: 30 of max 120 gives scale 0.25; values outside 0..max are clamped.
    m_iActualValue = _iValue;
    // The float cast avoids integer division, which would give 0 for every value below the
    // maximum.
    float _fScale = _iValue/(float)m_iMaxValue;

    if(_fScale < 0)
    {
      _fScale = 0;
    }
    if(_fScale > 1)
    {
      _fScale = 1;
    }

    m_oLocalTransform.localScale = new Vector3(_fScale, 1, 1);
  }

  public void AddValue(int _iValue)
  {
    m_iActualValue += _iValue;
    // Only the upper bound is clamped here; for example 100 of 120 plus 50 becomes 120, giving
    // scale 1.
    if(m_iActualValue > m_iMaxValue)
    {
      m_iActualValue = m_iMaxValue;
    }
    m_oLocalTransform.localScale = new Vector3(m_iActualValue/(float)m_iMaxValue, 1, 1);
  }

  public void RestoreValue()
  {
    // Refills to the maximum, so the drawn scale becomes exactly 1.
    m_iActualValue = m_iMaxValue;
    m_oLocalTransform.localScale = new Vector3(m_iActualValue/(float)m_iMaxValue, 1, 1);
  }
  
}
