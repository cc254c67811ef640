/*
 * Serializable preference entry: a key name plus int, float and string values. Here -1 and empty
 * mean unset.
 */
using System;

[Serializable]
public class PlayerPrefs_Class
{
	public string nameOfKey;

	public int intValueOfKey;

	public float floatValueOfKey;

	public string stringValueOfKey;

	public PlayerPrefs_Class()
	{
		nameOfKey = "New Key";
		intValueOfKey = -1;
		floatValueOfKey = -1f;
		stringValueOfKey = string.Empty;
	}
}
