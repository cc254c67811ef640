using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof (GUITexture))]
public class ResizeGUITexture : MonoBehaviour
{
    public int resizeIfScreenWiderThan;
    public int newSizeX;
    public int newSizeY;

    public ResizeGUITexture()
    {
        resizeIfScreenWiderThan = 480;
    }

    public virtual void Start()
    {
        // Applies only on screens wider than resizeIfScreenWiderThan pixels, 480 by default. The
        // values go into pixelInset x and y.
        if (Screen.width > resizeIfScreenWiderThan)
        {
            // pixelInset returns a copy, so the Rect is read, changed and written back.
            Rect inset = guiTexture.pixelInset;
            inset.x = newSizeX;
            inset.y = newSizeY;
            guiTexture.pixelInset = inset;
        }
        Destroy(this);
    }

    public virtual void Main()
    {}
}
