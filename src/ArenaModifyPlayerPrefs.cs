using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class ArenaModifyPlayerPrefs : MonoBehaviour
{
	public PlayerPrefs_Class[] setTheseKeys;

	public string changeLevelOnEnd;

	public ArenaModifyPlayerPrefs()
	{
		changeLevelOnEnd = string.Empty;
	}

	public virtual void Start()
	{
		// Each key is deleted first, then set from the first value that is not a sentinel, tried
		// in the order int, float, string.
		if (setTheseKeys.Length > 0)
		{
			int index = 0;
			PlayerPrefs_Class[] keys = setTheseKeys;
			int count = keys.Length;
			while (index < count)
			{
				if (keys[index].nameOfKey != string.Empty && PlayerPrefs.HasKey(keys[index].nameOfKey))
				{
					PlayerPrefs.DeleteKey(keys[index].nameOfKey);
					print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(gameObject.name, " "), keys[index].nameOfKey), " Exists - Original Key Deleted."));
				}
				// A value of -1 or below means unset. A float of -0.5 is still saved, while an int
				// of -1 is not.
				if (keys[index].nameOfKey != string.Empty && keys[index].intValueOfKey > -1)
				{
					PlayerPrefs.SetInt(keys[index].nameOfKey, keys[index].intValueOfKey);
					print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(gameObject.name, " "), keys[index].nameOfKey), " Saved with Int Value: "), keys[index].intValueOfKey));
				}
				else if (keys[index].nameOfKey != string.Empty && !(keys[index].floatValueOfKey <= -1f))
				{
					PlayerPrefs.SetFloat(keys[index].nameOfKey, keys[index].floatValueOfKey);
					print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(gameObject.name, " "), keys[index].nameOfKey), " Saved with Float Value: "), keys[index].floatValueOfKey));
				}
				else if (keys[index].nameOfKey != string.Empty && keys[index].stringValueOfKey != string.Empty)
				{
					PlayerPrefs.SetString(keys[index].nameOfKey, keys[index].stringValueOfKey);
					print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition(gameObject.name, " "), keys[index].nameOfKey), " Saved with String: "), keys[index].stringValueOfKey));
				}
				index = checked(index + 1);
			}
		}
		// If the arena flag exists, the main menu is told to open screen 3.
		if (PlayerPrefs.HasKey("AUTO_MAINMENU_ARENA"))
		{
			PlayerPrefs.SetInt("AUTO_MAINMENU_SCREEN", 3);
			print(RuntimeServices.op_Addition(gameObject.name, " - Main Menu Defaults Saved From Arena."));
		}
	}

	public virtual void Update()
	{
		// Any non-empty level name reloads that level on the first frame, so the keys are reset
		// each time the scene starts.
		if (changeLevelOnEnd != string.Empty)
		{
			print(RuntimeServices.op_Addition(RuntimeServices.op_Addition(gameObject.name, " - Loading Level: "), changeLevelOnEnd));
			Application.LoadLevel(changeLevelOnEnd);
		}
	}

	public virtual void Main()
	{
	}
}
