/*
 * On Android builds, removes its GameObject at Start, either always or only at one exact screen
 * size; on every build it then removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class DeleteOnAndroidBuild : MonoBehaviour
{
    public bool debug;
    public bool matchResolution;
    public int xRes;
    public int yRes;

    public virtual void Start()
    {
        if (ImmunityEngine.buildForAndroid && !matchResolution)
        {
            if (debug) print(gameObject.name + " - Android Build detected - Destroying ..");
            Destroy(gameObject);
        }

        // Both sizes must match exactly: xRes 800 and yRes 480 hit an 800×480 screen, not a
        // 480×800 one.
        if (ImmunityEngine.buildForAndroid && matchResolution && xRes == Screen.width && yRes == Screen.height)
        {
            if (debug) print(gameObject.name + " - Android Build detected and Matched Resolution - Destroying ..");
            Destroy(gameObject);
        }
        Destroy(this);
    }

	
	public virtual void Main()
	{
        
	}
}
