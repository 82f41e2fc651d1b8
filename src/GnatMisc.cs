using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public static class GnatMisc
{
	public static System.Random random = new System.Random();

	/// Get next random integer from [0, maxValue) excluding one given value.
	public static int NextExcluding(this System.Random rand, int maxValue, int excluding)
	{
		// Draws from maxValue-1 values and moves those at or above excluding up by one. For
		// example, with max 5 excluding 2, the draws 2 and 3 become 3 and 4.
		int value = random.Next(maxValue - 1);
		if (value >= excluding) value++;
		return value;
	}

	/// Get next random integer from [0, maxValue) excluding one or more given values.
	public static int NextExcluding(this System.Random rand, int maxValue, IEnumerable<int> excluding)
	{
		int value = random.Next(maxValue - excluding.Count());
		// Exclusions are applied in ascending order, so each shift counts the ones below it.
		foreach (int excluded in excluding.OrderBy(e => e)) if (value >= excluded) value++;
		return value;
	}

	/// Return a random permutation of sequence elements.
	public static IEnumerable<T> RandomPermutation<T>(IEnumerable<T> sequence)
	{
		T[] retArray = sequence.ToArray();

        // Each position swaps with a strictly later one, so no element stays in its starting
        // place.
        for (int i = 0; i < retArray.Length - 1; i += 1)
        {
            int swapIndex = random.Next(i + 1, retArray.Length);
            T temp = retArray[i];
            retArray[i] = retArray[swapIndex];
            retArray[swapIndex] = temp;
        }

        return retArray;
    }

	public static T RandomEnumValue<T>()
	{
		Array values = Enum.GetValues(typeof(T));
		return (T)values.GetValue(random.Next(values.Length)); 
	}


	/// Mathematical modulo; the result is always non-negative.
	public static int mod(int x, int m)
	{
		int r = x % m;
		// For example, mod(-1, 3) is 2, while -1 % 3 is -1.
		return r < 0 ? r + m : r;
	}

	public static Vector3 ProjectOntoPlane(this Vector3 vec, Vector3 planeNormal) 
	{
		// Expects planeNormal to have unit length.
		return vec - Vector3.Dot(vec, planeNormal) * planeNormal;
	}

	public static Vector3 Project(this Vector3 vec, Vector3 targetVec)
	{
		return Vector3.Project(vec, targetVec);
	}

}
