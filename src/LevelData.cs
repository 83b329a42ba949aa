/*
 * Holds one level's definition: its level type, monster type, five integer values, two strings and
 * a movement record. The constructor copies its arguments straight into private fields, and each
 * property reads or writes one field with no checks, so any value, null strings included, is
 * stored as given.
 */
using UnityEngine;
public class LevelData
{
	private DEFS.LEVELS_TYPES m_eLevelType;
	private DEFS.MONSTER_DEF m_eMonsterType;
	private int m_iValue1;
	private int m_iValue2;
	private int m_iValue3;
	private int m_iValue4;
	private int m_iValue5;
	private string m_sString1;
	private string m_sString2;
	private int m_iMovementsRecord;

	/// <summary>
	/// The argument order differs from the field order: the movement record comes second, right
	/// after the level type, and the monster type comes third. Callers that build levels by
	/// position must follow this order. _sData1 and _sData2 are stored as String1 and String2.
	/// </summary>
	public LevelData (DEFS.LEVELS_TYPES _eLevelType, int _iMovementsRecord, DEFS.MONSTER_DEF _eMonsterType, int _iValue1, int _iValue2, int _iValue3, int _iValue4, int _iValue5, string _sData1, string _sData2)
	{
		this.m_eLevelType = _eLevelType;
		this.m_eMonsterType = _eMonsterType;
		this.m_iValue1 = _iValue1;
		this.m_iValue2 = _iValue2;
		this.m_iValue3 = _iValue3;
		this.m_iValue4 = _iValue4;
		this.m_iValue5 = _iValue5;
		this.m_sString1 = _sData1;
		this.m_sString2 = _sData2;
		this.m_iMovementsRecord = _iMovementsRecord;
	}

	public DEFS.LEVELS_TYPES LevelType {
		get {
			return this.m_eLevelType;
		}
		set {
			this.m_eLevelType = value;
		}
	}

	public DEFS.MONSTER_DEF MonsterType {
		get {
			return this.m_eMonsterType;
		}
		set {
			this.m_eMonsterType = value;
		}
	}

	public int Value1 {
		get {
			return this.m_iValue1;
		}
		set {
			this.m_iValue1 = value;
		}
	}

	public int Value2 {
		get {
			return this.m_iValue2;
		}
		set {
			this.m_iValue2 = value;
		}
	}

	public int Value3 {
		get {
			return this.m_iValue3;
		}
		set {
			this.m_iValue3 = value;
		}
	}

	public int Value4 {
		get {
			return this.m_iValue4;
		}
		set {
			this.m_iValue4 = value;
		}
	}

	public int Value5 {
		get {
			return this.m_iValue5;
		}
		set {
			this.m_iValue5 = value;
		}
	}

	public string String1 {
		get {
			return this.m_sString1;
		}
		set {
			this.m_sString1 = value;
		}
	}

	public string String2 {
		get {
			return this.m_sString2;
		}
		set {
			this.m_sString2 = value;
		}
	}

	public int MovementsRecord {
		get {
			return this.m_iMovementsRecord;
		}
		set {
			this.m_iMovementsRecord = value;
		}
	}
}
