/*
 * Destroys its GameObject on non-desktop or Android builds, according to inspector flags, after
 * first destroying the materials of the listed renderers. The check runs in Awake when runOnAwake
 * is set, otherwise in Start.
 */
using System;
using UnityEngine;

[Serializable]
public class DeleteOnDevicesSimple : MonoBehaviour
{
    public bool runOnAwake;
    public Renderer[] deleteRenderersFirst;
    public bool deleteOnLegacyDevices;
    public bool deleteOnNonLegacyDevicesNonHD;
    public bool deleteOnNonLegacyDevicesWithHD;
    public bool deleteOnHdIosDevice;
    public bool destroyOnDesktop;
    public bool destroyOnNonDesktop;
    public bool destroyOnAndroid;
    public bool ignoreInEditor;
    public bool debug;

    public DeleteOnDevicesSimple()
    {
        deleteOnLegacyDevices = true;
        // Because ignoreInEditor defaults to true, editor play sessions keep the object even on
        // non-desktop builds.
        ignoreInEditor = true;
    }

    public virtual void Awake()
    {
        if (runOnAwake) Checks();
    }

    public virtual void Start()
    {
        if (!runOnAwake) Checks();
    }

    public virtual void Checks()
    {
        // With destroyOnNonDesktop set, any non-desktop build outside the editor destroys the
        // object. Inside the editor it does so only when ignoreInEditor is off and
        // buildForDesktops is false.
        if (!Application.isEditor || (Application.isEditor && !ImmunityEngine.buildForDesktops))
            if (destroyOnNonDesktop)
                if ((!Application.isEditor && !ImmunityEngine.buildForDesktops) ||
                    (Application.isEditor && !ignoreInEditor && !ImmunityEngine.buildForDesktops))
                {
                    DeleteRenderers();
                    Destroy(gameObject);
                }

        // This check is independent of the one above; Android builds are destroyed here whatever
        // ignoreInEditor says.
        if (destroyOnAndroid && ImmunityEngine.buildForAndroid)
        {
            DeleteRenderers();
            Destroy(gameObject);
        }
    }

    public virtual void DeleteRenderers()
    {
        if (deleteRenderersFirst.Length > 0)
        {
            // Each listed renderer's material instance is destroyed; the renderers themselves stay
            // until the GameObject goes.
            for (int index = 0; index < deleteRenderersFirst.Length; ++index)
                Destroy(deleteRenderersFirst[index].material);
        }
    }

    public virtual void Main()
    {
    }
}
