/*
 * Applies preference entries set on the component when the scene starts, then may load another
 * level. Start deletes each named key and rewrites it with one typed value. It also sets a
 * main-menu preference when an arena flag key exists. Update then requests the level named in
 * changeLevelOnEnd on every frame while that name is non-empty.
 */
using System;
using UnityEngine;

[Serializable]
public class ArenaModifyPlayerPrefs : MonoBehaviour
{
	/// <summary>
	/// Entries with an empty name are skipped. In PlayerPrefs_Class, -1 and empty values mark a
	/// value as unset.
	/// </summary>
	public PlayerPrefs_Class[] setTheseKeys;

	public string changeLevelOnEnd;

	public ArenaModifyPlayerPrefs()
	{
		changeLevelOnEnd = string.Empty;
	}

	public virtual void Start()
	{
		if (setTheseKeys.Length > 0)
		{
			int index = 0;
			while (index < setTheseKeys.Length)
			{
				// The old key is removed first so that a value of another type does not remain. An
				// entry whose values are all unset is only deleted, never rewritten.
				if (setTheseKeys[index].nameOfKey != string.Empty && PlayerPrefs.HasKey(setTheseKeys[index].nameOfKey))
				{
					PlayerPrefs.DeleteKey(setTheseKeys[index].nameOfKey);
					print(gameObject.name + " " + setTheseKeys[index].nameOfKey + " Exists - Original Key Deleted.");
				}
				// Only one type is written, chosen in the order int, float, string. With int -1
				// and float 0.5, the float branch runs and the string is ignored.
				if (setTheseKeys[index].nameOfKey != string.Empty && setTheseKeys[index].intValueOfKey > -1)
				{
					PlayerPrefs.SetInt(setTheseKeys[index].nameOfKey, setTheseKeys[index].intValueOfKey);
					print(gameObject.name + " " + setTheseKeys[index].nameOfKey + " Saved with Int Value: " + setTheseKeys[index].intValueOfKey);
				}
				else if (setTheseKeys[index].nameOfKey != string.Empty && !(setTheseKeys[index].floatValueOfKey <= -1f))
				{
					PlayerPrefs.SetFloat(setTheseKeys[index].nameOfKey, setTheseKeys[index].floatValueOfKey);
					print(gameObject.name + " " + setTheseKeys[index].nameOfKey + " Saved with Float Value: " + setTheseKeys[index].floatValueOfKey);
				}
				else if (setTheseKeys[index].nameOfKey != string.Empty && setTheseKeys[index].stringValueOfKey != string.Empty)
				{
					PlayerPrefs.SetString(setTheseKeys[index].nameOfKey, setTheseKeys[index].stringValueOfKey);
					print(gameObject.name + " " + setTheseKeys[index].nameOfKey + " Saved with String: " + setTheseKeys[index].stringValueOfKey);
				}
				index = index + 1;
			}
		}
		// Only the presence of this key is checked; its value is never read.
		if (PlayerPrefs.HasKey("AUTO_MAINMENU_ARENA"))
		{
			PlayerPrefs.SetInt("AUTO_MAINMENU_SCREEN", 3);
			print(gameObject.name + " - Main Menu Defaults Saved From Arena.");
		}
	}

	public virtual void Update()
	{
		if (changeLevelOnEnd != string.Empty)
		{
			print(gameObject.name + " - Loading Level: " + changeLevelOnEnd);
			Application.LoadLevel(changeLevelOnEnd);
		}
	}

	public virtual void Main()
	{
	}
}
