// Stand-in for the PlayerPrefsX plug-in script: bools and int arrays stored through PlayerPrefs.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static bool GetBool (string key, bool defaultValue = false)
	{
		return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
	}

	public static void SetBool (string key, bool value)
	{
		PlayerPrefs.SetInt(key, value ? 1 : 0);
	}

	/// <summary>The stored array, or an empty one when the key is absent.</summary>
	public static int[] GetIntArray (string key)
	{
		string s = PlayerPrefs.GetString(key, string.Empty);
		return s.Length == 0 ? new int[0] : s.Split(',').Select(int.Parse).ToArray();
	}

	/// <summary>The stored array padded with defaultValue to at least size entries.</summary>
	public static int[] GetIntArray (string key, int defaultValue, int size)
	{
		int[] stored = GetIntArray(key);
		return stored.Length >= size ? stored : stored.Concat(Enumerable.Repeat(defaultValue, size - stored.Length)).ToArray();
	}

	public static void SetIntArray (string key, int[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", values));
	}

	/// <summary>The stored array padded with defaultValue to at least size entries.</summary>
	public static bool[] GetBoolArray (string key, bool defaultValue, int size)
	{
		return GetIntArray(key, defaultValue ? 1 : 0, size).Select(i => i == 1).ToArray();
	}

	public static void SetBoolArray (string key, bool[] values)
	{
		SetIntArray(key, values.Select(b => b ? 1 : 0).ToArray());
	}
}
