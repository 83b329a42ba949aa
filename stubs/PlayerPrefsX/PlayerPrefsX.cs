// Stand-in for PlayerPrefsX (the Unify community's "ArrayPrefs2" script): arrays and bools kept in UnityEngine.PlayerPrefs
// under the same key. An int array is stored as its numbers joined by commas ("" for an empty or null array), a bool as
// the int 1 or 0. A missing key, or a value that is not such a list, reads as an empty array; a missing bool as false.
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool SetIntArray(string key, int[] intArray)
	{
		string[] aParts = new string[intArray == null ? 0 : intArray.Length];
		for (int i = 0; i < aParts.Length; i++)
			aParts[i] = intArray[i].ToString(CultureInfo.InvariantCulture);
		PlayerPrefs.SetString(key, string.Join(",", aParts));
		return true;
	}

	public static int[] GetIntArray(string key)
	{
		string sValue = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : "";
		if (string.IsNullOrEmpty(sValue))
			return new int[0];
		string[] aParts = sValue.Split(',');
		int[] aValues = new int[aParts.Length];
		for (int i = 0; i < aParts.Length; i++)
			if (!int.TryParse(aParts[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out aValues[i]))
				return new int[0];
		return aValues;
	}

	public static bool SetBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
		return true;
	}

	public static bool GetBool(string name)
	{
		return PlayerPrefs.GetInt(name, 0) == 1;
	}
}
