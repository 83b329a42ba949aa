/*
 * Holds one friend's profile: a user code, name, level, the codes of the head and four equipped
 * items, per-level scores and stats, the last stage played and a random-friend flag. Building one
 * also registers its user code through FriendData.AddFriendCode. After that every value is read
 * and changed through plain get/set properties with no checks.
 */
using UnityEngine;

public class Friend 
{
	
	private string 	m_sUserCode;
	
	private string m_sFriendName;
	private int m_iLevel;

	private int m_iHeadCode;
	private int m_iHelmetCode;
	private int m_iArmorCode;
	private int m_iWeaponCode;
	private int m_iShieldCode;

	/// <summary>
	/// These arrays are stored by reference and not copied, so changes made through the caller's
	/// array show up here too.
	/// </summary>
	private int[] m_iLevelsScores;
	private int[] m_iLevelsStats;

	private int m_iLastStagePlayed;

	private bool m_bRandomFriend;

	/// <summary>
	/// _bRandomFriend defaults to false when it is left out. No argument is checked, so a null name
	/// or null arrays are kept as they are.
	/// </summary>
	public Friend(string _sUserCode, string _sName, int _iLevel, int _iHeadCode, int _iHelmetCode, int _iArmorCode, int _iWeaponCode, int _iShieldCode, int[] _iLevelsScores, int[] _iLevelStats, int _iLastStageNumber, bool _bRandomFriend=false)
	{
		RandomFriend=_bRandomFriend;
		UserCode=_sUserCode;		

		// The code is registered with FriendData on each construction, so building two Friend
		// objects with the same code registers it twice.
		FriendData.AddFriendCode(_sUserCode);

		FriendName=_sName;
		Level=_iLevel;
		
		HeadCode=_iHeadCode;
		HelmetCode=_iHelmetCode;
		ArmorCode=_iArmorCode;
		WeaponCode=_iWeaponCode;
		ShieldCode=_iShieldCode;
		
		LevelsScores=_iLevelsScores;
		LastStagePlayed=_iLastStageNumber;
		// Note the order of the last two parameters: the stage number comes before the stats array
		// in the body, but after it in the signature.
		LevelsStats = _iLevelStats;
	}

	#region GETTERS AND SETTERS
	
	public string UserCode
	{
		get 
		{
			return m_sUserCode;
		}
		set 
		{
			m_sUserCode = value;
		}
	}
	
	public string FriendName
	{
		get 
		{
			return m_sFriendName;
		}
		set 
		{
			m_sFriendName = value;
		}
	}
	
	public int Level
	{
		get 
		{
			return m_iLevel;
		}
		set 
		{
			m_iLevel = value;
		}
	}

	public int HeadCode
	{
		get 
		{
			return m_iHeadCode;
		}
		set 
		{
			m_iHeadCode = value;
		}
	}

	public int HelmetCode
	{
		get 
		{
			return m_iHelmetCode;
		}
		set 
		{
			m_iHelmetCode = value;
		}
	}

	public int ArmorCode
	{
		get 
		{
			return m_iArmorCode;
		}
		set 
		{
			m_iArmorCode = value;
		}
	}

	public int WeaponCode
	{
		get 
		{
			return m_iWeaponCode;
		}
		set 
		{
			m_iWeaponCode = value;
		}
	}

	public int ShieldCode
	{
		get 
		{
			return m_iShieldCode;
		}
		set 
		{
			m_iShieldCode = value;
		}
	}

	public int[] LevelsScores
	{
		get 
		{
			return m_iLevelsScores;
		}
		set 
		{
			m_iLevelsScores = value;
		}
	}

	public int[] LevelsStats
	{
		get 
		{
			return m_iLevelsStats;
		}
		set 
		{
			m_iLevelsStats = value;
		}
	}

	public int LastStagePlayed
	{
		get 
		{
			return m_iLastStagePlayed;
		}
		set 
		{
			m_iLastStagePlayed = value;
		}
	}

	public bool RandomFriend
	{
		get 
		{
			return m_bRandomFriend;
		}
		set 
		{
			m_bRandomFriend = value;
		}
	}

	#endregion
}
