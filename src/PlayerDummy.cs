/*
 * Shows a preview of the player character: five layered sprite parts, each playing an idle clip
 * chosen by the cached player data, plus a localized level caption. Start calls Reload once, and
 * PlayerPanel calls Reload again whenever the shown data may have changed.
 */
using UnityEngine;


public class PlayerDummy : MonoBehaviour {

	public GameObject	m_oBody;
	public GameObject	m_oHead;
	public GameObject	m_oHelmet;
	public GameObject	m_oShield;
	public GameObject	m_oWeapon;
	public GameObject	m_oTextLevel;
	
	private PlayerData	m_oPlayerData;
	
	void Start()
	{
		
		Reload();
		
	}
	
	/// <summary>
	/// Reads the player data from DataCache again on every call instead of keeping the earlier
	/// copy, so equipment or level changes made elsewhere show up. Each part's animator is stopped
	/// and then given the idle clip that the fresh data names for that part.
	/// </summary>
	public void Reload()
	{
		
		
		m_oPlayerData = DataCache.getPlayerData();
		
		m_oBody.GetComponent<tk2dSpriteAnimator>().Stop();
		m_oBody.GetComponent<tk2dSpriteAnimator>().Play( m_oPlayerData.getPlayerBodyIdleAnim() );
		
		m_oHead.GetComponent<tk2dSpriteAnimator>().Stop();
		m_oHead.GetComponent<tk2dSpriteAnimator>().Play( m_oPlayerData.getPlayerHeadIdleAnim() );
		
		m_oHelmet.GetComponent<tk2dSpriteAnimator>().Stop();
		m_oHelmet.GetComponent<tk2dSpriteAnimator>().Play( m_oPlayerData.getPlayerHelmetIdleAnim() );
		
		m_oShield.GetComponent<tk2dSpriteAnimator>().Stop();
		m_oShield.GetComponent<tk2dSpriteAnimator>().Play( m_oPlayerData.getPlayerShieldIdleAnim() );
		
		m_oWeapon.GetComponent<tk2dSpriteAnimator>().Stop();
		m_oWeapon.GetComponent<tk2dSpriteAnimator>().Play( m_oPlayerData.getPlayerWeaponIdleAnim() );
		
		
		// Only the level word is localized. The number is the PLAYER_LEVEL attribute appended as
		// text, and any language not listed falls through to the English default.
		switch(DataCache.m_eLanguageSelected)
		{
			case SystemLanguage.Spanish:
				Helpers.SetText( m_oTextLevel, "Nivel " + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL ) );
				break;
			
			case SystemLanguage.French:
				Helpers.SetText( m_oTextLevel, "Niveau " + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL ) );
				break;
				
			case SystemLanguage.German:
				Helpers.SetText( m_oTextLevel, "Ebene " + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL ) );
				break;
				
			case SystemLanguage.Russian:
				Helpers.SetText( m_oTextLevel, "уровня " + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL ) );
				break;
				
			default:
				Helpers.SetText( m_oTextLevel, "Level " + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL ) );
				break;
		}
		
	}
}
