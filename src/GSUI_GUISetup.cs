/*
 * Serializable settings for GameStatusUI's show sequence: size, offsets, delays, and grow and fade
 * speeds.
 */
using System;

[System.Serializable]
public class GSUI_GUISetup
{
    public float theWidth = 256;
    public float theHeight = 256;
    public int xOffset = 0;
    public int yOffset = 0;
    public float timeUntilStart = 1;
    public float growSpeed = 1;
    public float opacitySpeed = 0.40f;
    /// <summary>
    /// Target size stored by GameStatusUI.Start while theWidth and theHeight animate up from zero.
    /// </summary>
    public int cacheWidth;
    public int cacheHeight;
    public float timeUntilEnd = 5;
}
