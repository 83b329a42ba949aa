using UnityEngine;

/// <summary>
/// What a chest gave. For a reward, the attrib is a DEFS.ATTRIBS and the quantity its amount; for
/// a piece of equipment, the weapon number is the item's index and the attrib a WEAPON_INDEX.
/// </summary>
public class ChestPrice
{
	private ChestManager.PRICES_TYPE m_eType;
	private int m_iWeaponNumber;
	private int m_iQuantity;
	private int m_iAttrib;
	private bool m_bIsEquipment;

	public ChestPrice(ChestManager.PRICES_TYPE _eType, int _iWeaponNumber, int _iQuantity, int _iAttrib, bool _bIsEquipment)
	{
		m_eType = _eType;
		m_iWeaponNumber = _iWeaponNumber;
		m_iQuantity = _iQuantity;
		m_iAttrib = _iAttrib;
		m_bIsEquipment = _bIsEquipment;
	}

	public ChestManager.PRICES_TYPE GetPriceType()
	{
		return m_eType;
	}

	public int GetWeaponNumber()
	{
		return m_iWeaponNumber;
	}

	public int GetQuantity()
	{
		return m_iQuantity;
	}

	public int GetAttrib()
	{
		return m_iAttrib;
	}

	public bool IsEquipment()
	{
		return m_bIsEquipment;
	}
}
