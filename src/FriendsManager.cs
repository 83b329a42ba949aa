/*
 * Rebuilds the scrollable leaderboard for one level. ReBuildFriends destroys the previous entries
 * and refills the list. When the player is linked, it uses stored friends who have a result for
 * that level; otherwise it uses four fixed entries and shows the link button. The player's own
 * entry is added when they have a score. Finally the list is sorted, ranked by index, parented and
 * laid out left to right, and the scroll area's content length is remeasured.
 */
using UnityEngine;
using System.Collections.Generic;

public class FriendsManager : MonoBehaviour 
{	
	public 	GameObject	m_oParent;
	private List<FriendItem> m_oFriendArray;
	
	// Use this for initialization
	void Start () 
	{
		// The list is created lazily both here and in ReBuildFriends, so ReBuildFriends works even
		// if it is called before Start.
		if(m_oFriendArray == null)
		{
			m_oFriendArray = new List<FriendItem>();
		}
	}
	
	public void ReBuildFriends(int _iLevelSelected, GameObject _oFBButton)
	{		
		if(m_oFriendArray == null)
		{
			m_oFriendArray = new List<FriendItem>();
		}
		
		// Destroy Last Array
		for(int i = 0; i < m_oFriendArray.Count; i++)
		{
			// Only the items' objects are destroyed here; the list itself is cleared afterwards.
			GameObject.Destroy(m_oFriendArray[i].getObject());
		}
		
		m_oFriendArray.Clear();
		
		// Any value above zero counts as linked.
		int iLinked = DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK);
		int iPosition = 0;
		
		List<string> aFriends = FriendData.GetFriendsStoredCodes();
		
		if(iLinked > 0)
		{
			_oFBButton.SetActive(false);
			
			for(int i = 0; i < aFriends.Count; i++)
			{
				string sCodeFriend = aFriends[i];
				
				int iMovements = FriendData.GetFriendMovementsForStage(sCodeFriend, _iLevelSelected);
				
				// Friends with no movements for this level, or flagged as random, are left out.
				if(iMovements > 0															&&
					FriendData.GetFriendRandom(sCodeFriend) != true)
				{
					string sName = FriendData.GetFriendName(sCodeFriend);
					int iHead = FriendData.GetFriendHead(sCodeFriend);
					int iHelmet = FriendData.GetFriendHelmet(sCodeFriend);
					int iScore = FriendData.GetFriendScoreForStage(sCodeFriend, _iLevelSelected);
				
					m_oFriendArray.Add(FriendItem.GetNewFriendItem(iPosition++, _iLevelSelected, iMovements, iScore, sName, iHead, iHelmet, false));
				}
			}
		}
		else
		{	
			_oFBButton.SetActive(true);
			
			// The four fixed entries read row i and the level column of the DevsFakeData tables.
			for(int i = 0; i < 4; i++)
			{
				m_oFriendArray.Add(FriendItem.GetNewFriendItem(iPosition++, _iLevelSelected, DevsFakeData.m_iDevsStats[i,_iLevelSelected], DevsFakeData.m_iDevsScores[i,_iLevelSelected], DevsFakeData.m_sDevsNames[i], DevsFakeData.m_iHeadCode[i], DevsFakeData.m_iHelmetCode[i], false));
			}
		}
		
		int iScoreForLevel = DataCache.getPlayerData().GetLevelScoreValue(_iLevelSelected);
		int iStatsForLevel= DataCache.getPlayerData().GetLevelStatsValue(_iLevelSelected);
		
		// The player appears only with a score above zero, and the movement count comes from the
		// level stats value.
		if(iScoreForLevel > 0)
		{
			m_oFriendArray.Add(FriendItem.GetNewFriendItem(iPosition++, _iLevelSelected, iStatsForLevel, iScoreForLevel, DataCache.getPlayerData().GetName(), DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.HEAD_SELECTED), DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED), false));
		}
		
		// Sort uses FriendItem's own comparison. SetRank then gives each entry its index in that
		// order, starting at 0.
		m_oFriendArray.Sort();
		
		if(iLinked > 0)
		{
			for(int i = 0; i < m_oFriendArray.Count; i++)
			{
				m_oFriendArray[i].SetRank(i);
				m_oFriendArray[i].SetParentTransform(this.gameObject);
				// In the linked layout, x is 15 plus 20 times i, so the third entry sits at 55.
				m_oFriendArray[i].SetPosition( new Vector3( 15.0f + 20.0f * i, 4.5f, 6.0f) );
				m_oFriendArray[i].getObject().transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				
				// The fade-in is skipped on slow devices.
				if(!DataCache.SLOW_DEVICE)
				{
					Helpers.FadeInRecursive(m_oFriendArray[i].getObject());
				}
			}	
		}
		else
		{
			// In the unlinked layout, the link button takes x 15 and entries start at 35 in steps
			// of 18.5, so the second entry sits at 53.5.
			_oFBButton.transform.parent = this.gameObject.transform;
			_oFBButton.transform.localPosition = new Vector3(15.0f,4.5f,-3.0f);
			_oFBButton.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			
			for(int i = 0; i < m_oFriendArray.Count; i++)
			{
				m_oFriendArray[i].SetRank(i);
				m_oFriendArray[i].SetParentTransform(this.gameObject);
				m_oFriendArray[i].SetPosition( new Vector3( 35.0f + 18.5f * i, 4.5f, 6.0f) );
				m_oFriendArray[i].getObject().transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				
				if(!DataCache.SLOW_DEVICE)
				{
					Helpers.FadeInRecursive(m_oFriendArray[i].getObject());
				}
			}
		}
		
		// Remeasured after all entries are placed so the scroll range matches the new list.
		m_oParent.GetComponent<tk2dUIScrollableArea>().ContentLength = m_oParent.GetComponent<tk2dUIScrollableArea>().MeasureContentLength();
	}
}
