/*
 * On its first Update, optionally lowers the quality level and then loads desktopLoadLevel in the
 * editor or mobileLoadLevel in builds. run keeps this to a single pass.
 */
using System;
using UnityEngine;

[Serializable]
public class SplashLoad : MonoBehaviour
{
	public bool adjustQualitySettings;
	public string desktopLoadLevel;
	public string mobileLoadLevel;
	public bool run;

	public virtual void Update()
	{
		if (!run)
		{
			// Set before loading so a second Update cannot start a second load.
			run = true;
			if (adjustQualitySettings)
				SetQuality();
			if (Application.isEditor)
			{
				print("LOADING LEVEL: " + desktopLoadLevel);
				Application.LoadLevel(desktopLoadLevel);
			}
			if (!Application.isEditor)
			{
				print("LOADING LEVEL: " + mobileLoadLevel);
				Application.LoadLevel(mobileLoadLevel);
			}
		}
	}

	public virtual void SetQuality()
	{

	    // Quality is lowered to Fast only for devices the engine flags as older.
	    if (ImmunityEngine.usingOlderDevice) {
    	    QualitySettings.currentLevel = QualityLevel.Fast;
    	    print("QUALITY SETTINGS Set To \'Fast\'");
	    }
	}

	public virtual void Main()
	{
	}
}
