using UnityEngine;

/// <summary>
/// The game's dice. GetRandom0_N gives 0 to N, both included; the floats include both ends too.
/// </summary>
public class RandomClass
{
	public int GetRandom0_1()
	{
		return Random.Range(0, 2);
	}

	public int GetRandom0_2()
	{
		return Random.Range(0, 3);
	}

	public int GetRandom0_3()
	{
		return Random.Range(0, 4);
	}

	public int GetRandom0_4()
	{
		return Random.Range(0, 5);
	}

	public int GetRandom0_5()
	{
		return Random.Range(0, 6);
	}

	/// <summary>
	/// A percentage roll: "x% chance" is GetRandom0_99() &lt; x.
	/// </summary>
	public int GetRandom0_99()
	{
		return Random.Range(0, 100);
	}

	public float GetRandomFloat0_1()
	{
		return Random.Range(0.0f, 1.0f);
	}

	/// <summary>
	/// An angle in degrees.
	/// </summary>
	public float GetRandomFloat0_360()
	{
		return Random.Range(0.0f, 360.0f);
	}
}
