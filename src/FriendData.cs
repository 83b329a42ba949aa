using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The other players the game knows this run: Facebook friends (keyed by their Facebook id) and
/// random players (keyed by their Parse ObjectId). Each is kept as a Friend, built from the same
/// comma-joined strings that PlayerData.Get*String() produces. Unknown codes read as 0, "" or false.
/// </summary>
public static class FriendData
{
	private static Dictionary<string, Friend> m_oFriends = new Dictionary<string, Friend>();
	private static List<string> m_oFriendsCodes = new List<string>();

	// Friends arrive from Parse task continuations, so every access goes through this lock.
	private static readonly object m_oLock = new object();

	/// <summary>
	/// Runs on every DataCache.initializeDataCache (each scene start), so it keeps the friends
	/// already loaded and only makes sure the storage exists.
	/// </summary>
	public static void InitializeData()
	{
		lock(m_oLock)
		{
			if(m_oFriends == null)
				m_oFriends = new Dictionary<string, Friend>();
			if(m_oFriendsCodes == null)
				m_oFriendsCodes = new List<string>();
		}
	}

	/// <summary>
	/// Called by Friend's constructor. A code is stored once, in arrival order.
	/// </summary>
	public static void AddFriendCode(string _sCode)
	{
		if(_sCode == null)
			return;
		lock(m_oLock)
		{
			if(!m_oFriendsCodes.Contains(_sCode))
				m_oFriendsCodes.Add(_sCode);
		}
	}

	/// <summary>
	/// The attribs string is indexed by DEFS.ATTRIBS. A player sent again replaces the old entry.
	/// </summary>
	public static void AddFriendData(string _sCode, string _sName, string _sAttribsData, string _sLevelsScores, string _sLevelsStats, bool _bRandom)
	{
		if(_sCode == null)
			return;

		int[] iAttribs = ParseValues(_sAttribsData);

		Friend oFriend = new Friend(_sCode, _sName ?? string.Empty,
			GetValue(iAttribs, (int)DEFS.ATTRIBS.PLAYER_LEVEL),
			GetValue(iAttribs, (int)DEFS.ATTRIBS.HEAD_SELECTED),
			GetValue(iAttribs, (int)DEFS.ATTRIBS.HELMET_SELECTED),
			GetValue(iAttribs, (int)DEFS.ATTRIBS.ARMOR_SELECTED),
			GetValue(iAttribs, (int)DEFS.ATTRIBS.WEAPON_SELECTED),
			GetValue(iAttribs, (int)DEFS.ATTRIBS.SHIELD_SELECTED),
			ParseValues(_sLevelsScores), ParseValues(_sLevelsStats),
			GetValue(iAttribs, (int)DEFS.ATTRIBS.LAST_STAGE_PLAYED),
			_bRandom);

		lock(m_oLock)
		{
			m_oFriends[_sCode] = oFriend;
		}
	}

	public static int GetFriendListCount()
	{
		lock(m_oLock)
		{
			return m_oFriendsCodes.Count;
		}
	}

	/// <summary>
	/// A copy, so callers can walk it while more friends arrive.
	/// </summary>
	public static List<string> GetFriendsStoredCodes()
	{
		lock(m_oLock)
		{
			return new List<string>(m_oFriendsCodes);
		}
	}

	public static string GetFriendName(string _sCode)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null ? oFriend.FriendName : string.Empty;
	}

	public static bool GetFriendRandom(string _sCode)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null && oFriend.RandomFriend;
	}

	public static int GetFriendLevel(string _sCode)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null ? oFriend.Level : 0;
	}

	public static int GetFriendLastStagePlayed(string _sCode)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null ? oFriend.LastStagePlayed : 0;
	}

	// Equipment codes are zero-based sprite indices; the callers add 1.
	public static int GetFriendHead(string _sCode)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null ? oFriend.HeadCode : 0;
	}

	public static int GetFriendHelmet(string _sCode)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null ? oFriend.HelmetCode : 0;
	}

	public static int GetFriendArmor(string _sCode)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null ? oFriend.ArmorCode : 0;
	}

	public static int GetFriendWeapon(string _sCode)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null ? oFriend.WeaponCode : 0;
	}

	public static int GetFriendShield(string _sCode)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null ? oFriend.ShieldCode : 0;
	}

	public static int GetFriendScoreForStage(string _sCode, int _iLevel)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null ? GetValue(oFriend.LevelsScores, _iLevel) : 0;
	}

	/// <summary>
	/// The moves the friend needed for that stage; 0 when the stage was not finished.
	/// </summary>
	public static int GetFriendMovementsForStage(string _sCode, int _iLevel)
	{
		Friend oFriend = GetFriend(_sCode);
		return oFriend != null ? GetValue(oFriend.LevelsStats, _iLevel) : 0;
	}

	private static Friend GetFriend(string _sCode)
	{
		if(_sCode == null)
			return null;
		lock(m_oLock)
		{
			Friend oFriend;
			m_oFriends.TryGetValue(_sCode, out oFriend);
			return oFriend;
		}
	}

	private static int GetValue(int[] _iValues, int _iIndex)
	{
		if(_iValues == null || _iIndex < 0 || _iIndex >= _iValues.Length)
			return 0;
		return _iValues[_iIndex];
	}

	/// <summary>
	/// "5,7," gives { 5, 7 }: the strings end in a comma. A piece that is not a number reads as 0.
	/// </summary>
	private static int[] ParseValues(string _sData)
	{
		if(string.IsNullOrEmpty(_sData))
			return new int[0];

		string[] sValues = _sData.TrimEnd(',').Split(',');
		int[] iValues = new int[sValues.Length];
		for(int i = 0; i < sValues.Length; i++)
		{
			int.TryParse(sValues[i], out iValues[i]);
		}
		return iValues;
	}
}
