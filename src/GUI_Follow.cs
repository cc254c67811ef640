/*
 * Each Update, centres this object's GUITexture inset on the inset of the follow texture. Its own
 * GUITexture is fetched lazily on the first Update.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof (GUITexture))]
public class GUI_Follow : MonoBehaviour
{
    private GUITexture gui;
    private bool isSetup;
    public GUITexture follow;
    public bool centerFollow;
    private float xOffset;
    private float yOffset;

    public GUI_Follow()
    {
        centerFollow = true;
    }

    public virtual void Setup()
    {
        gui = (GUITexture) GetComponent(typeof (GUITexture));
    }


    public virtual void Update()
    {
        if (!isSetup)
        {
            isSetup = true;
            Setup();
        }
        if (centerFollow)
        {
            Rect inset = gui.pixelInset;
            // Example: with follow x 100 and width 200, and this texture's width 50, x becomes 100
            // + 100 − 25 = 175.
            inset.x = follow.pixelInset.x + follow.pixelInset.width/2 - gui.pixelInset.width/2;
            inset.y = follow.pixelInset.y + follow.pixelInset.height/2 - gui.pixelInset.height/2;
            // Rect is a struct, so the edited copy must be written back for pixelInset to change.
            gui.pixelInset = inset;
        }
    }

    public virtual void Main()
	{
	}
}
