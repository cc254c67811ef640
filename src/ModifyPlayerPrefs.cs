using UnityEngine;
using System.Collections;

/// <summary>
/// Copies Inspector defaults into PlayerPrefs on Start, then loads changeLevelOnEnd from Update.
/// </summary>
[System.Serializable]
public class ModifyPlayerPrefs : MonoBehaviour {
	public	PlayerPrefs_Class[]	setTheseKeys;
	
	public	SetMainMenuNotification	setupMenuNotification;
	
	public	setSocialNetworkingActions	social;
	
	public	AutoScreen	setupMainMenu;
	
	public	string		changeLevelOnEnd = "";
	public	string		changeLevelOnEndDesktopOverride;
	
	public void Start()
	{
		// See what to do with the Notification
		SetupMainMenuNotification();
		
		// Setup what happens with Social Networks
		SetupSocialNetworks();
		
		// Save any keys found in the PlayerPrefs Hashtable as per the defaults specified in the Inspector		
		if(setTheseKeys.Length>0)
		{
			// Each key first has any stored value deleted, so a key whose int and float are both
			// -1 and string is empty ends up removed rather than kept.
			for(var i=0; i<setTheseKeys.Length; i++)			
			{
				if(setTheseKeys[i].nameOfKey != "" && PlayerPrefs.HasKey(setTheseKeys[i].nameOfKey))
				{			
					PlayerPrefs.DeleteKey(setTheseKeys[i].nameOfKey);
					print(name + " " + setTheseKeys[i].nameOfKey + " Exists - Original Key Deleted.");
				}
				
				// Only one type is saved per key: an int of 0 or more wins over the float, and the
				// float wins over the string.
				if(setTheseKeys[i].nameOfKey != "" && setTheseKeys[i].intValueOfKey > -1)
				{					
					PlayerPrefs.SetInt(setTheseKeys[i].nameOfKey, setTheseKeys[i].intValueOfKey);
					print(name + " " + setTheseKeys[i].nameOfKey + " Saved with Int Value: " + setTheseKeys[i].intValueOfKey);
				}
				else	
				if(setTheseKeys[i].nameOfKey != "" && setTheseKeys[i].floatValueOfKey > -1)
				{
					PlayerPrefs.SetFloat(setTheseKeys[i].nameOfKey, setTheseKeys[i].floatValueOfKey);
					print(name + " " + setTheseKeys[i].nameOfKey + " Saved with Float Value: " + setTheseKeys[i].floatValueOfKey);
				}		
				else
				if(setTheseKeys[i].nameOfKey != "" && setTheseKeys[i].stringValueOfKey != "")
				{
					PlayerPrefs.SetString(setTheseKeys[i].nameOfKey, setTheseKeys[i].stringValueOfKey);
					print(name + " " + setTheseKeys[i].nameOfKey + " Saved with String: " + setTheseKeys[i].stringValueOfKey);
				}
			}
		}
		
		//Setup Main Menu Default Screens
		if(setupMainMenu.showLevelAtMenu == true)
		{				
			PlayerPrefs.SetInt("AUTO_MAINMENU_EPISODE", setupMainMenu.episode);
			PlayerPrefs.SetInt("AUTO_MAINMENU_LEVEL", setupMainMenu.level);
			PlayerPrefs.SetInt("AUTO_MAINMENU_SCREEN", setupMainMenu.screen);
			print(name + " - Main Menu Defaults Saved."); 
		}
	}
	
	// Load next level after we have finished setting keys etc..
	public void Update()
	{
		// Runs every frame while the name is set, so LoadLevel is called again each frame until
		// the scene changes. An empty name keeps this object in its scene.
		if(changeLevelOnEnd != "")
		{
			print(name + " - Loading Level: " + changeLevelOnEnd);
			Application.LoadLevel(changeLevelOnEnd);
		}
	}
	
	// Setup Main Menu Notification
	public virtual void SetupMainMenuNotification()
	{
		// Runs before the key loop in Start, so HasKey sees values saved by earlier sessions, not
		// this run's defaults.
		var notify = true;
		
		// See if we are suppoed to post this message if nothing else is saved (first time use etc..)
		
		if(setupMenuNotification.showNotification == true)
		{
			// One existing named key is enough to block the notice. Empty names are ignored.
			if(setupMenuNotification.onlyShowIfKeysDoNotExist == true && setTheseKeys.Length>0 )
			{
				foreach(var key in setTheseKeys)
				{					
					if(key.nameOfKey != "" && PlayerPrefs.HasKey(key.nameOfKey))
					{
						notify = false;
						print(name + " - Main Menu Notification - Key validation failed.");
					}
				}
			}
			else
				notify = true;
			
			if(notify == true)
			{						
				// Check for previous OLD Notifications and remove them (just a clean installation - no need to keep testing values)
				if(PlayerPrefs.HasKey("AUTO_MAINMENU_NOTIFICATION"))
				{				
					PlayerPrefs.DeleteKey("AUTO_MAINMENU_NOTIFICATION");
					print(name + " - Previous Main Menu Notification Deleted.");
				}
				
				PlayerPrefs.SetString("AUTO_MAINMENU_NOTIFICATION", setupMenuNotification.theText);
				print(name + " - Main Menu Notification Saved.");
			}
		}
	}
	
	// Setup Social Networks to share data on
	public virtual void SetupSocialNetworks()
	{
		// SOCIAL_POST is always cleared here, so a blocked post leaves no stale message behind.
		if(social.postToSocialNetworks == true )
		{
			var noPost = false;
			
			// Check for previous SOCIAL_POST entries and remove them (just a clean installation - no need to keep testing values)
			if(PlayerPrefs.HasKey("SOCIAL_POST"))
			{				
				PlayerPrefs.DeleteKey("SOCIAL_POST");
				print(name + " - previous SOCIAL_POST Deleted.");
			}
			
			if(social.exceptionKey != "" && PlayerPrefs.HasKey(social.exceptionKey))
			{
				noPost = true;
			}
			
			// An empty completedText falls back to the current scene name and is also written back
			// to the field.
			if(social.completedText == "")
				social.completedText = Application.loadedLevelName;
			
			if(noPost == false)
				PlayerPrefs.SetString("SOCIAL_POST","I have just completed " + social.completedText + " on NinjaGuy!");
		}
	}
}
