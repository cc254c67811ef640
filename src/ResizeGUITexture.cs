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
            Rect rect1 = guiTexture.pixelInset;
            rect1.x = newSizeX;
            guiTexture.pixelInset = rect1;
            Rect rect2 = guiTexture.pixelInset;
            rect2.y = newSizeY;
            guiTexture.pixelInset = rect2;
        }
        Destroy(this);
    }

    public virtual void Main()
    {}
}
