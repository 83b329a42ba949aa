using UnityEngine;

/// <summary>
/// An attack waiting in PlayerController's attack list: its kind and its damage.
/// </summary>
public class AttackType
{
	public enum ATTACK_TYPE
	{
		PHYSIC,
		MAGIC,
		MAGIC_HALF
	}

	public ATTACK_TYPE m_eType;
	public int m_iDamage;

	public AttackType(ATTACK_TYPE _eType, int _iDamage)
	{
		m_eType = _eType;
		m_iDamage = _iDamage;
	}
}
