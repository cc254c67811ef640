/*
 * Removes a component or its whole GameObject at Start, depending on the build and the detected
 * device category. Start has ResolutionFinder classify the device and decide whether it matches
 * theResolution. On a match, Start branches on ImmunityEngine.buildForHD into WithHDBuild or
 * WithoutHDBuild, which test the delete flags and call OnEnd. Without a match it destroys only
 * this component. OnEnd uses deleteGameObjectOnEnd to choose between the two kinds of removal, and
 * an optional asset unload runs last.
 */
using System;
using UnityEngine;

[Serializable]
public class DeleteDependingOnDevice : MonoBehaviour
{
    private string currentiPhoneGeneration;
    private string thisFunc;
    private string DeleteFor;
    public deviceResolutions theResolution;
    private deviceResolutions deviceResolution;
    private bool ResolutionMatch;
    public bool HD_BuildOffCancelAllDeletion;
    public bool HD_BuildOffDeleteAllHD;
    public bool HD_BuildOnDestroyThisObject;
    public bool HD_BuildOnDeleteAllHD;
    public bool deleteAllIphone480;
    public bool deleteAllRetina960;
    public bool deleteAllIpad1024;
    public bool iPhone2gDelete;
    public bool iPhone3gDelete;
    public bool iPhone3GsDelete;
    public bool iPhone4gDelete;
    public bool iPod1gDelete;
    public bool iPod2gDelete;
    public bool iPod3gDelete;
    public bool iPod4gDelete;
    public bool iPadDelete;
    public bool desktopDelete;
    public bool unknownDelete;
    public bool appGarbageCollectOnEnd;
    public bool deleteGameObjectOnEnd;
    public bool debug;

    public DeleteDependingOnDevice()
    {
        // All makes every device count as a match; deviceResolution stays Unknown until
        // ResolutionFinder runs.
        theResolution = deviceResolutions.All;
        deviceResolution = deviceResolutions.Unknown;
    }

    public virtual void Start()
    {
        DeleteFor = string.Empty;
        thisFunc = string.Empty;
        // ResolutionFinder runs in both branches so deviceResolution is always set, and with All
        // the match is then forced true. Example: with theResolution Desktop, running in the
        // editor on a non-desktop build gives Editor, so there is no match and only this component
        // is removed.
        if (theResolution != deviceResolutions.All) ResolutionFinder();
        else
        {
            ResolutionFinder();
            ResolutionMatch = true;
        }

        if (debug) print(gameObject.name + " - Resolution: " + theResolution);
        if (ImmunityEngine.buildForHD && ResolutionMatch)
        {
            if (debug) print(gameObject.name + " - called withHDBuild() function");
            WithHDBuild();
        }
        else if (!ImmunityEngine.buildForHD && ResolutionMatch)
        {
            if (debug) print(gameObject.name + " - called withoutHDBuild() function");
            WithoutHDBuild();
        }
        else
        {
            if (!ResolutionMatch && debug) print(gameObject.name + " - Resolution Match Not Found");
            // Unity defers Destroy to the end of the frame, so the rest of Start, including the
            // unload below, still runs.
            Destroy(this);
        }

        if (appGarbageCollectOnEnd)
        {
            // Runs after whichever branch was taken, even when a destroy is already pending.
            Resources.UnloadUnusedAssets();
            print(gameObject.name + ": called App Garbage Collect");
        }
    }

    public virtual void WithHDBuild()
    {
        // Destroying renderer.material frees the object's own material instance before the object
        // or component goes.
        if (ImmunityEngine.buildForHD && HD_BuildOnDestroyThisObject)
        {
            if (GetComponent(typeof (Renderer)) != null)
                Destroy(renderer.material);
            OnEnd();
        }

        if (deleteAllIphone480 && deviceResolution == deviceResolutions.iPhone_480) OnEnd();
        if (deleteAllRetina960 && deviceResolution == deviceResolutions.Retina_960) OnEnd();
        if (deleteAllIpad1024 && deviceResolution == deviceResolutions.iPad_1024)
        {
            if (debug) print(gameObject.name + " - iPad match - DESTROY ALL iPAD 1024 RESOLUTIONS");
            OnEnd();
        }

        // When ImmunityEngine.alwaysTrue is false, neither the desktop check nor the unknown check
        // runs.
        if (!ImmunityEngine.alwaysTrue) return;
        // Desktop builds are tested against desktopDelete; every other build falls to
        // unknownDelete.
        if (ImmunityEngine.buildForDesktops)
        {
            currentiPhoneGeneration = "Desktop";
            if (desktopDelete)
            {
                if (GetComponent(typeof (Renderer)) != null)
                    Destroy(renderer.material);
                OnEnd();
            }
        }
        else
        {
            currentiPhoneGeneration = "Unknown";
            if (unknownDelete)
            {
                if (GetComponent(typeof (Renderer)) != null)
                    Destroy(renderer.material);
                OnEnd();
            }
        }
    }

    public virtual void WithoutHDBuild()
    {
        // Same checks as WithHDBuild, without the HD_BuildOnDestroyThisObject step.
        if (deleteAllIphone480 && deviceResolution == deviceResolutions.iPhone_480) OnEnd();
        if (deleteAllRetina960 && deviceResolution == deviceResolutions.Retina_960) OnEnd();
        if (deleteAllIpad1024 && deviceResolution == deviceResolutions.iPad_1024) OnEnd();
        if (!ImmunityEngine.alwaysTrue) return;
        if (ImmunityEngine.buildForDesktops)
        {
            currentiPhoneGeneration = "Desktop";
            if (desktopDelete)
            {
                if (GetComponent(typeof (Renderer)) != null)
                    Destroy(renderer.material);
                OnEnd();
            }
        }
        else
        {
            currentiPhoneGeneration = "Unknown";
            if (unknownDelete)
            {
                if (GetComponent(typeof (Renderer)) != null)
                    Destroy(renderer.material);
                OnEnd();
            }
        }
    }

    public virtual void ResolutionFinder()
    {
        if (ImmunityEngine.alwaysTrue)
        {
            // The desktop test comes before the editor test, so a desktop build run in the editor
            // is classed as Desktop, not Editor.
            if (ImmunityEngine.buildForDesktops)
                deviceResolution = deviceResolutions.Desktop;
            else if (Application.isEditor)
                deviceResolution = deviceResolutions.Editor;
            else
                deviceResolution = deviceResolutions.Unknown;
        }
        // This only ever sets the flag to true; a mismatch leaves it at its default false.
        if (theResolution == deviceResolution)
            ResolutionMatch = true;
    }

    public virtual void OnEnd()
    {
        // When true, the whole GameObject is removed; when false, only this component goes and the
        // object stays in the scene.
        if (deleteGameObjectOnEnd)
            Destroy(gameObject);
        else
            Destroy(this);
    }

	
	public virtual void Main()
	{
	}
}
