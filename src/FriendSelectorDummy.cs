/*
 * Presents a stored friend as a figure with a processed name, a level label and five layered hero
 * parts. Each part plays an idle clip looked up from FriendData by the friend code.
 * InitializeWithCode does all the work and stops each animator before starting the new clip, so it
 * can be called again to show another friend.
 */
using UnityEngine;

public class FriendSelectorDummy : MonoBehaviour 
{
	public GameObject	m_oFriendName;
	public GameObject	m_oFriendLevel;
	public GameObject	m_oHead;
	public GameObject	m_oHelmet;
	public GameObject	m_oBody;
	public GameObject	m_oWeapon;
	public GameObject	m_oShield;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	/// <summary>
	/// Every label and clip comes from FriendData keyed by _sCodeFriend. The object keeps no copy
	/// of the code, and the level label reads as Lvl followed by the stored level.
	/// </summary>
	public void InitializeWithCode(string _sCodeFriend)
	{
		// Name
		Helpers.SetText(m_oFriendName, Helpers.ProcessName(FriendData.GetFriendName(_sCodeFriend)));
		
		// Level
		Helpers.SetText(m_oFriendLevel, "Lvl "+FriendData.GetFriendLevel(_sCodeFriend));
		
		// Integer Range gives 1 to 4, and one shared start frame keeps the five parts in step.
		int iFillFrame = UnityEngine.Random.Range( 1, 5 ); 
		
		// Body
		int iCodeNextFriend = FriendData.GetFriendArmor(_sCodeFriend);
		// Each part object needs a tk2dSpriteAnimator, because the result of GetComponent is used
		// without a check.
		m_oBody.GetComponent<tk2dSpriteAnimator>().Stop();
		// Clip names add one to the stored code and pad it to three digits. Code 0 gives
		// HeroArmor001Idle, code 9 gives HeroArmor010Idle and code 99 gives HeroArmor100Idle.
		if( iCodeNextFriend + 1 > 99 )
		{
			m_oBody.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroArmor"+ (iCodeNextFriend+1) + "Idle", iFillFrame );
		}
		else if( iCodeNextFriend + 1 > 9 )
		{
			m_oBody.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroArmor0"+ (iCodeNextFriend+1) + "Idle", iFillFrame );
		}
		else
		{
			m_oBody.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroArmor00"+ (iCodeNextFriend+1) + "Idle", iFillFrame );
		}
		
		// Head
		int iCodeNextHead = FriendData.GetFriendHead(_sCodeFriend);
		m_oHead.GetComponent<tk2dSpriteAnimator>().Stop();
		// Follows the same padding rule as the body, with the HeroHead prefix.
		if( iCodeNextHead + 1 > 99 )
		{
			m_oHead.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHead"+ (iCodeNextHead+1) + "Idle", iFillFrame );
		}
		else if( iCodeNextHead + 1 > 9 )
		{
			m_oHead.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHead0"+ (iCodeNextHead+1) + "Idle", iFillFrame );
		}
		else
		{
			m_oHead.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHead00"+ (iCodeNextHead+1) + "Idle", iFillFrame );
		}
		
		// Helmet
		int iCodeNextHelmet = FriendData.GetFriendHelmet(_sCodeFriend);
		m_oHelmet.GetComponent<tk2dSpriteAnimator>().Stop();
		if( iCodeNextHelmet + 1 > 99 )
		{
			m_oHelmet.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHelmet"+ (iCodeNextHelmet+1) + "Idle", iFillFrame );
		}
		else if( iCodeNextHelmet + 1 > 9 )
		{
			m_oHelmet.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHelmet0"+ (iCodeNextHelmet+1) + "Idle", iFillFrame );
		}
		else
		{
			m_oHelmet.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroHelmet00"+ (iCodeNextHelmet+1) + "Idle", iFillFrame );
		}
		
		// Shield
		int iCodeNextShield = FriendData.GetFriendShield(_sCodeFriend);
		m_oShield.GetComponent<tk2dSpriteAnimator>().Stop();
		if( iCodeNextShield + 1 > 99 )
		{
			m_oShield.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroShield"+ (iCodeNextShield+1) + "Idle", iFillFrame );
		}
		else if( iCodeNextShield + 1 > 9 )
		{
			m_oShield.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroShield0"+ (iCodeNextShield+1) + "Idle", iFillFrame );
		}
		else
		{
			m_oShield.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroShield00"+ (iCodeNextShield+1) + "Idle", iFillFrame );
		}
		
		// Weapon
		int iCodeNextWeapon = FriendData.GetFriendWeapon(_sCodeFriend);
		m_oWeapon.GetComponent<tk2dSpriteAnimator>().Stop();
		// Weapon clips use the HeroSword prefix rather than a prefix matching the field name.
		if( iCodeNextWeapon + 1 > 99 )
		{
			m_oWeapon.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroSword"+ (iCodeNextWeapon+1) + "Idle", iFillFrame );
		}
		else if( iCodeNextWeapon + 1 > 9 )
		{
			m_oWeapon.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroSword0"+ (iCodeNextWeapon+1) + "Idle", iFillFrame );
		}
		else
		{
			m_oWeapon.GetComponent<tk2dSpriteAnimator>().PlayFromFrame( "HeroSword00"+ (iCodeNextWeapon+1) + "Idle", iFillFrame );
		}
	}
	
	public void FriendSelected()
	{
		
	}
}
