/*
 * Shows up to seven friends whose last stage played matches the selected level, and lets them
 * randomly join the player's actions. Start fills m_oFriends from slot 0 and hides the unused
 * slots, so the slots below m_iAdded are the live friends. The pause, resume and AddAction methods
 * only walk those slots. Each AddAction call needs an enabled enemy with life left.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HordeManager : MonoBehaviour
{
	/// <summary>
	/// Count of friends placed by Start, from 0 to 7; GetFriendsHelped returns it.
	/// </summary>
	private int m_iAdded=0;

	public GameObject[] m_oFriends;
	
	void Start () 
	{
		m_iAdded = 0;
		List<string> codes = FriendData.GetFriendsStoredCodes();
		for(int i=0;i< codes.Count;i++)
		{
			string code = codes[i];
			int stageKilled = FriendData.GetFriendLastStagePlayed(code);
			//ANADIMOS EL QUE HAYA MATADO EN LA MISMA FASE QUE ESTAMOS
			if(stageKilled == DataCache.getLevelSelected() && m_iAdded < 7)
			{
				m_oFriends[m_iAdded++].GetComponent<FriendLook>().Init(code);
			}
		}
		
		//RESTO DESACTIVAMOS
		for(int rest=m_iAdded;rest<7;rest++)
		{
			m_oFriends[rest].SetActive(false);
		}
	}

	public int GetFriendsHelped()
	{
		return m_iAdded;
	}

	public GameObject GetFriendGameObject(int _iNumber)
	{
		// Callers pass a slot index; only indexes below GetFriendsHelped hold an initialised
		// friend.
		return m_oFriends[_iNumber];
	}

	public string GetFriendHelpedCode(int _iNum)
	{
		return m_oFriends[_iNum].GetComponent<FriendLook>().GetFriendCode();
	}

	public bool GetFriendHelpedIsRandom(int _iNum)
	{
		return m_oFriends[_iNum].GetComponent<FriendLook>().GetFriendRandom();
	}

	private bool CanAttack()
	{
		if(DataCache.getGameController().m_bEnemyEnabled && DataCache.getEnemyController().getEnemyLife() > 0)
			return true;
		return false;
	}
	public void PauseAllActions()
	{
		for(int i=0;i<m_iAdded; ++i)
		{
			m_oFriends[i].GetComponent<FriendLook>().PauseActions();
		}
	}	

	public void ResumeAllActions()
	{
		for(int i=0;i<m_iAdded; ++i)
		{
			m_oFriends[i].GetComponent<FriendLook>().ResumeActions();
		}
	}

	//ATTACK
	public void AddActionAttack(int _iValue)
	{
		if(CanAttack())
		{
			// The int overload of Random.Range excludes its maximum, so with 3 friends iFriends is
			// 0 to 3, and the first iFriends slots are tried in order.
			int iFriends = UnityEngine.Random.Range(0, m_iAdded+1);
			for(int i=0;i<iFriends;i++)
			{
				int iRandom = DataCache.getRandomClass().GetRandom0_99();
				// Each tried friend acts with a 90 in 100 chance, and only if it has no action in
				// progress, so a busy friend keeps its current action.
				if(iRandom < 90)
				{
					if(m_oFriends[i].GetComponent<FriendLook>().IsActionEnabled()==false)
						m_oFriends[i].GetComponent<FriendLook>().SetActionAttack(_iValue);
				}
			}
		}
	}

	//DEFENSE
	public void AddActionDefense(int _iValue)
	{
		if(CanAttack())
		{
			// Same friend selection as AddActionAttack; the magic, heal and mana methods below
			// repeat it with their own action.
			int iFriends = UnityEngine.Random.Range(0, m_iAdded+1);
			for(int i=0;i<iFriends;i++)
			{
				int iRandom = DataCache.getRandomClass().GetRandom0_99();
				if(iRandom < 90)
				{
					if(m_oFriends[i].GetComponent<FriendLook>().IsActionEnabled()==false)
						m_oFriends[i].GetComponent<FriendLook>().SetActionDefense(_iValue);
				}
			}
		}
	}

	//MAGIC
	public void AddActionMagic(int _iValue)
	{
		if(CanAttack())
		{
			int iFriends = UnityEngine.Random.Range(0, m_iAdded+1);
			for(int i=0;i<iFriends;i++)
			{
				int iRandom = DataCache.getRandomClass().GetRandom0_99();
				if(iRandom < 90)
				{
					if(m_oFriends[i].GetComponent<FriendLook>().IsActionEnabled()==false)
						m_oFriends[i].GetComponent<FriendLook>().SetActionMagic(_iValue);
				}
			}
		}
	}

	//HEAL
	public void AddActionHeal(int _iValue)
	{
		if(CanAttack())
		{
			int iFriends = UnityEngine.Random.Range(0, m_iAdded+1);
			for(int i=0;i<iFriends;i++)
			{
				int iRandom = DataCache.getRandomClass().GetRandom0_99();
				if(iRandom < 90)
				{
					if(m_oFriends[i].GetComponent<FriendLook>().IsActionEnabled()==false)
						m_oFriends[i].GetComponent<FriendLook>().SetActionHeal(_iValue);
				}
			}
		}
	}

	//MANA
	public void AddActionMana(int _iValue)
	{
		if(CanAttack())
		{
			int iFriends = UnityEngine.Random.Range(0, m_iAdded+1);
			for(int i=0;i<iFriends;i++)
			{
				int iRandom = DataCache.getRandomClass().GetRandom0_99();
				if(iRandom < 90)
				{
					if(m_oFriends[i].GetComponent<FriendLook>().IsActionEnabled()==false)
						m_oFriends[i].GetComponent<FriendLook>().SetActionMana(_iValue);
				}
			}
		}
	}
}
