/*
 * Holds episode and arena menu data set up in the inspector. Each episode is an array of levels,
 * and arenas are a separate array, all described by LevelsClass entries. On Start, if any of the
 * three ImmunityEngine device flags is set, each level or arena whose uiFilePathLegacy is not
 * string.Empty gets its uiFilePath replaced by that value.
 */
using System;
using UnityEngine;


[System.Serializable]
public class EpisodeClass
{
    public string episodeName;
    public LevelsClass[] levels;
}

[System.Serializable]
public class LevelsClass
{
    public string levelName;
    public string uiFilePath; // Will use to show menu img
    public string uiFilePathLegacy; // Will override UiFilePath
    public bool locked = true; // Will use to show Lock img
    public string[] unlockedWithKeys; // Will internally use to lock
    public string buyKey;
    public string ARENA_CURRENT_KEY;
    public string levelToLoad; // Will internally use to load level
    public string _;
}


[System.Serializable]
public class Levels : MonoBehaviour
{
    public EpisodeClass[] episodes;
    public LevelsClass[] arenas;

    public virtual void Start()
    {
        // Set Older Device Images
        if (ImmunityEngine.usingOlderDevice || ImmunityEngine.debugiPhone3 || ImmunityEngine.buildForAndroid)
        {
            foreach(EpisodeClass episode in episodes) { 
                foreach(LevelsClass level in episode.levels)
                {
                    if (level.uiFilePathLegacy != string.Empty)
                    {
                        // The overwrite happens in place on the shared LevelsClass objects and is
                        // never undone, so later readers of uiFilePath get the legacy path.
                        level.uiFilePath = level.uiFilePathLegacy;
                        print(gameObject.name + ": LEVEL - " + level.levelName + " (uiFilePath changed to Legacy)");
                    }
                }
            }

            // Arenas are not nested under any episode, so they need their own pass with the same
            // substitution.
            foreach (LevelsClass level in arenas)
            {
                if (level.uiFilePathLegacy != string.Empty)
                {
                    level.uiFilePath = level.uiFilePathLegacy;
                    print(gameObject.name + ": ARENA - " + level.levelName + " (uiFilePath changed to Legacy)");
                }
            }
        }
    }

}
