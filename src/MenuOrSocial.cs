using System;
using UnityEngine;

/// <summary>
/// Start-up scene redirect: loads loadThisLevelInstead on first run (or always in the editor),
/// levelToLoad otherwise.
/// </summary>
[System.Serializable]
public class MenuOrSocial : MonoBehaviour
{
    // Social level to load = SocialScene  = Menu tool that automatically closes out by itself if not supposed to hit main menu
    public string levelToLoad;
    public string ifKeyDoesNotExist; // if key is there then load social
    public string loadThisLevelInstead; // load this level instead

    public virtual void Start()
    {

        if (Application.isEditor)
        {
            print("Loading Level: (Debug For Editor) " + loadThisLevelInstead);
            Application.LoadLevel(loadThisLevelInstead);
        }
        else if (ifKeyDoesNotExist != string.Empty  && !PlayerPrefs.HasKey(ifKeyDoesNotExist))
        {
            PlayerPrefs.SetString(ifKeyDoesNotExist, "true");
            print("Loading Level: " + loadThisLevelInstead);
            Application.LoadLevel(loadThisLevelInstead);
        }
        else
        {
            print("Loading Level: " + levelToLoad);
            Application.LoadLevel(levelToLoad);
        }
    }
}
