/*
 * Switches scene fog off in Awake, before any Start runs; the other methods do nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class DesktopSceneEffects : MonoBehaviour
{
    public bool useFog;

    public virtual void Awake()
    {
        RenderSettings.fog = false;
    }

    public virtual void Start()
    {
    }

    public virtual void Main()
    {
    }
}
