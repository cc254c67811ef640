/*
 * Writes Inspector-defined PlayerPrefs keys in Awake, so they exist before any Start reads them;
 * it can first wipe all prefs and can be limited to Android. Each DPP_Class entry stores at most
 * one value, chosen in the order int, then float, then string.
 */
using UnityEngine;

[System.Serializable]
public class DPP_Class {
	public	string	nameOfKey;
	public	bool	saveInt;
	public	int 	intValueOfKey;
	public	bool	saveFloat;
	public	float	floatValueOfKey;
	public	bool	saveString;
	public	string	stringValueOfKey;

	
	/// <summary>
	/// The -1 defaults mean an untouched int or float entry fails the greater-than -1 test and is
	/// skipped.
	/// </summary>
	public	DPP_Class()
	{
		nameOfKey="New Key";
		intValueOfKey=-1;
		floatValueOfKey=-1;
		// This default is not empty, so an entry with saveString on and no text of its own stores
		// "nothing" as its value.
		stringValueOfKey="nothing";
	}
}

[System.Serializable]
public class DebugPlayerPrefs : MonoBehaviour {
	public	bool 	isActive=true;
	public	bool	activeAndroidOnly;

	public	bool 	deletePlayerPrefsOnStart;

	public	DPP_Class[]		setTheseKeys;
	
	public void Awake()
	{
		// With activeAndroidOnly the script runs on Android only. Leaving the flag off never
		// disables the script.
		if(activeAndroidOnly == true)
			isActive = Application.platform == RuntimePlatform.Android;
		
		if(isActive == true)
		{
			// DeleteAll runs first, so the loop's writes below are not removed by it.
			if(deletePlayerPrefsOnStart == true)
				PlayerPrefs.DeleteAll();
			
			if(setTheseKeys.Length>0)
			{
				for(var i=0; i<setTheseKeys.Length; i++)			
				{
					// Entries fall through in order: for example saveInt on with intValueOfKey -1
					// fails here, and the float branch is tried next if saveFloat is on.
					if(setTheseKeys[i].saveInt == true && setTheseKeys[i].nameOfKey != "" && setTheseKeys[i].intValueOfKey > -1)			
					{
						// Both branches store the same value; deleting an existing key first does
						// not change what is saved.
						if(PlayerPrefs.HasKey(setTheseKeys[i].nameOfKey))
						{
							PlayerPrefs.DeleteKey(setTheseKeys[i].nameOfKey);
							PlayerPrefs.SetInt(setTheseKeys[i].nameOfKey, setTheseKeys[i].intValueOfKey);
							
							if( Application.isEditor == true )
								print(name + ": Saving Key " +  setTheseKeys[i].nameOfKey);
						}
						else
						{
							PlayerPrefs.SetInt(setTheseKeys[i].nameOfKey, setTheseKeys[i].intValueOfKey);							
							
							if( Application.isEditor == true )
								print(name + ": Saving Key " +  setTheseKeys[i].nameOfKey);
						}
	
					}
					else if(setTheseKeys[i].saveFloat == true && setTheseKeys[i].nameOfKey != "" && setTheseKeys[i].floatValueOfKey > -1)			
					{
						if(PlayerPrefs.HasKey(setTheseKeys[i].nameOfKey))
						{
							PlayerPrefs.DeleteKey(setTheseKeys[i].nameOfKey);
							PlayerPrefs.SetFloat(setTheseKeys[i].nameOfKey, setTheseKeys[i].floatValueOfKey);
							
							if( Application.isEditor == true )
								print(name + ": Saving Key " +  setTheseKeys[i].nameOfKey);							
						}
						else
						{
							PlayerPrefs.SetFloat(setTheseKeys[i].nameOfKey, setTheseKeys[i].floatValueOfKey);							
						
							if( Application.isEditor == true )
								print(name + ": Saving Key " +  setTheseKeys[i].nameOfKey);							
						}
	
					}
					else if(setTheseKeys[i].saveString == true && setTheseKeys[i].nameOfKey != "" && setTheseKeys[i].stringValueOfKey != "")			
					{
						if(PlayerPrefs.HasKey(setTheseKeys[i].nameOfKey))
						{
							PlayerPrefs.DeleteKey(setTheseKeys[i].nameOfKey);
							PlayerPrefs.SetString(setTheseKeys[i].nameOfKey, setTheseKeys[i].stringValueOfKey);
							
							if( Application.isEditor == true )
								print(name + ": Saving Key " +  setTheseKeys[i].nameOfKey);							
						}
						else
						{
							PlayerPrefs.SetString(setTheseKeys[i].nameOfKey, setTheseKeys[i].stringValueOfKey);
	
							if( Application.isEditor == true )
								print(name + ": Saving Key " +  setTheseKeys[i].nameOfKey);							
						}
					}
				}
			}
		}
	}	
}
