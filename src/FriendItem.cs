using UnityEngine;

/// <summary>
/// One entry of a stage's leaderboard: an instance of Prefabs/FriendProfile filled with
/// FriendProfile.InitializeWithData. Sorting a List of them puts the best score first (ties keep
/// the order they were made in), so the entry at index 0 gets the gold frame.
/// </summary>
public class FriendItem : System.IComparable<FriendItem>
{
	private GameObject m_oObject;
	private FriendProfile m_oProfile;
	private int m_iPosition;

	public static FriendItem GetNewFriendItem(int _iPosition, int _iLevelSelected, int _iMovements, int _iScore, string _sName, int _iHeadCode, int _iHelmetCode, bool _bFakeData)
	{
		FriendItem oItem = new FriendItem();
		oItem.m_iPosition = _iPosition;
		oItem.m_oObject = (GameObject)Object.Instantiate(Resources.Load("Prefabs/FriendProfile"));
		oItem.m_oProfile = oItem.m_oObject.GetComponent<FriendProfile>();
		oItem.m_oProfile.InitializeWithData(_iPosition, _iLevelSelected, _iMovements, _iScore, _sName, _iHeadCode, _iHelmetCode, _bFakeData);
		return oItem;
	}

	public GameObject getObject()
	{
		return m_oObject;
	}

	public int getScore()
	{
		return m_oProfile.getScore();
	}

	/// <summary>
	/// 0 gold, 1 silver, 2 bronze, any other the plain frame.
	/// </summary>
	public void SetRank(int _iRank)
	{
		m_oProfile.SetRankPosition(_iRank);
	}

	public void SetParentTransform(GameObject _oParent)
	{
		m_oObject.transform.parent = _oParent.transform;
	}

	public void SetPosition(Vector3 _v3LocalPosition)
	{
		m_oObject.transform.localPosition = _v3LocalPosition;
	}

	public int CompareTo(FriendItem _oOther)
	{
		if(_oOther == null)
			return -1;
		int iCompare = _oOther.getScore().CompareTo(getScore());
		return iCompare != 0 ? iCompare : m_iPosition.CompareTo(_oOther.m_iPosition);
	}
}
