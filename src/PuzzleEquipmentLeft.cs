/*
 * Puts the given string on the badge's text object.
 */
using UnityEngine;

public class PuzzleEquipmentLeft : MonoBehaviour 
{
  public GameObject  m_oText;
  
	void Start() 
  {
	  
	}
  
  public void InitWithText(string _sText)
  {
    Helpers.SetText(m_oText, _sText);
  }
  
}
