/*
 * Fills one leaderboard entry with a score, a name, head and helmet sprites and up to three stars,
 * and picks its frame by rank. InitializeWithData uses either the supplied values or random
 * placeholders when _bFakeData is set. It then sizes the score text and sets the stars from the
 * stored movement count. getScore returns the score stored there.
 */
using UnityEngine;

public class FriendProfile : MonoBehaviour 
{
	public 	GameObject 	m_oBaseSprite;
	public 	GameObject 	m_oStar1;
	public 	GameObject 	m_oStar2;
	public 	GameObject 	m_oStar3;
	public 	GameObject 	m_oName;
	public 	GameObject 	m_oScore;
	public 	GameObject 	m_oHelmet;
	public 	GameObject 	m_oHead;
	
	private int	m_iScore;
	private int	m_iMovements;
	
	static bool m_bDark = true;
	
	public void InitializeWithData(int _iIndex, int _iLevelSelected, int _iLevelMovements, int _iLevelScore, 
		string _sName, int _iHeadCode, int _iHelmetCode, bool _bFakeData)
	{
		if(_bFakeData)
		{
			// For placeholders, integer Range excludes its upper bound, giving a score from 1 to
			// 999998 and movements from 1 to 499.
			m_iScore = UnityEngine.Random.Range(1, 999999);
			m_iMovements = UnityEngine.Random.Range(1, 500);
		
			Helpers.SetText( m_oScore, Helpers.ProcessIntValue(m_iScore));
			Helpers.SetText( m_oName , Helpers.ProcessName(Helpers.GetRandomName()));
			m_oHead.GetComponent<tk2dSprite>().SetSprite( Helpers.GetRandomAvailableHead());
			m_oHelmet.GetComponent<tk2dSprite>().SetSprite( Helpers.GetRandomAvailableHelmet());
		}
		else
		{
			m_iScore = _iLevelScore;
			m_iMovements = _iLevelMovements;
			
			Helpers.SetText( m_oScore, Helpers.ProcessIntValue(_iLevelScore));
			Helpers.SetText( m_oName , Helpers.ProcessName(_sName));
			
			// Static frame names add one to the code and pad it to three digits. For example, head
			// code 7 gives HeroHead008Idle01 and code 99 gives HeroHead100Idle01.
			if( _iHeadCode + 1 > 99 )
			{
				m_oHead.GetComponent<tk2dSprite>().SetSprite( "HeroHead"+ (_iHeadCode+1) + "Idle01"  );
			}
			else if( _iHeadCode + 1 > 9 )
			{
				m_oHead.GetComponent<tk2dSprite>().SetSprite( "HeroHead0"+ (_iHeadCode+1) + "Idle01"  );
			}
			else
			{
				m_oHead.GetComponent<tk2dSprite>().SetSprite( "HeroHead00"+ (_iHeadCode+1) + "Idle01"  );
			}
			
			if( _iHelmetCode + 1 > 99 )
			{
				m_oHelmet.GetComponent<tk2dSprite>().SetSprite( "HeroHelmet"+ (_iHelmetCode+1) + "Idle01"  );
			}
			else if( _iHelmetCode + 1 > 9 )
			{
				m_oHelmet.GetComponent<tk2dSprite>().SetSprite( "HeroHelmet0"+ (_iHelmetCode+1) + "Idle01"  );
			}
			else
			{
				m_oHelmet.GetComponent<tk2dSprite>().SetSprite( "HeroHelmet00"+ (_iHelmetCode+1) + "Idle01"  );
			}
		}
		
		// Scores above 999999 have seven or more digits, so that text is drawn at the smaller
		// scale.
		if(m_iScore > 999999)
		{
			m_oScore.GetComponent<tk2dTextMesh>().scale = new Vector3(0.2f, 0.2f, 1.0f);
		}
		else
		{
			m_oScore.GetComponent<tk2dTextMesh>().scale = new Vector3(0.24f, 0.24f, 1.0f);
		}
		
		// The level's record movement count sets the star thresholds. With a record of 10, a count
		// of 10 or fewer shows three stars, 11 to 20 shows two and 21 to 30 shows one. Above 30,
		// the star renderers are left as they were.
		int iStars = LevelsDefinitions.GetLevelRecordMovements(_iLevelSelected);
				
		if( m_iMovements <= iStars )
		{
			m_oStar1.renderer.enabled = true;
			m_oStar2.renderer.enabled = true;
			m_oStar3.renderer.enabled = true;
		}
		else if( m_iMovements <= iStars*2 )
		{ 
			m_oStar1.renderer.enabled = true;
			m_oStar2.renderer.enabled = true;
			m_oStar3.renderer.enabled = false;
		}
		else if( m_iMovements <= iStars*3 )
		{ 
			m_oStar1.renderer.enabled = true;
			m_oStar2.renderer.enabled = false;
			m_oStar3.renderer.enabled = false;
		}
	}
	
	/// <summary>
	/// Ranks 0, 1 and 2 get the gold, silver and bronze frames. Any other value, including a
	/// negative one, gets the plain frame.
	/// </summary>
	public void SetRankPosition(int _iRank)
	{
		switch(_iRank)
		{
			case 0:
				m_oBaseSprite.GetComponent<tk2dSprite>().SetSprite("ScoreAvatarGold"  );	
				break;
			case 1:
				m_oBaseSprite.GetComponent<tk2dSprite>().SetSprite("ScoreAvatarSilver"  );		
				break;
			case 2:
				m_oBaseSprite.GetComponent<tk2dSprite>().SetSprite("ScoreAvatarBronze"  );
				break;
			default:
				m_oBaseSprite.GetComponent<tk2dSprite>().SetSprite("ScoreAvatar"  );
				break;
		}
	}
	
	public int getScore()
	{
		return m_iScore;
	}
}
