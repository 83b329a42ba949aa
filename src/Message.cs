/*
 * Holds one incoming social message: the sender code, its type, an amount, optional text and a
 * random flag, each read back through a getter. AddQuantity is the only member that changes state,
 * and it adds to the stored amount.
 */
using UnityEngine;

public class Message {

	string m_sFrom;
	DEFS.TYPE_OF_MESSAGE m_eType;
	int m_iQuantity;
	string m_sMessage;
	bool m_bRandom;

	public Message (string _sFrom,DEFS.TYPE_OF_MESSAGE _eType, int _iQuantity, string _sMessage = "", bool _bRandom =false) {
		m_sFrom = _sFrom;
		m_eType = _eType;
		m_iQuantity = _iQuantity;
		m_sMessage = _sMessage;
		m_bRandom = _bRandom;
	}
	public bool IsRandom ()
	{
		return m_bRandom;
	}
	public string GetFBFriendCode () {
		return m_sFrom;
	}
	public DEFS.TYPE_OF_MESSAGE GetTypeOfMessage () {
		return m_eType;
	}
	public int GetQuantity () {
		return m_iQuantity;
	}
	public string GetMessage () {
		return m_sMessage;
	}
	public void AddQuantity(int _iValue)
	{
		m_iQuantity += _iValue;
	}
}
