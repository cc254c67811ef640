/*
 * Stretches this object's GUITexture to cover the screen and, on screens wider than 480 pixels,
 * swaps in the texture at hiResImagePath.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class BackgroundPic : MonoBehaviour
{
	public bool resizeToFitScreen = true;
	private GUITexture gui;
	private float ratio;
	public bool iPadOnly;
	public string hiResImagePath;

	public virtual void Start()
	{
		gui = (GUITexture)GetComponent(typeof(GUITexture));
		if (resizeToFitScreen)
		{
			// Zeroing position and scale makes the GUITexture draw only from its pixelInset,
			// anchored at the screen origin; the original z is put back because it sets which GUI
			// element draws on top.
			float originalDepth = transform.localPosition.z;
			transform.position = Vector3.zero;
			transform.localScale = Vector3.zero;
			Vector3 localPosition = transform.localPosition;
			localPosition.z = originalDepth;
			transform.localPosition = localPosition;
			// Height works out to width / (width / height), which is the screen height: on
			// 960x640, ratio is 1.5 and height is 960 / 1.5 = 640, so the inset fills the screen.
			ratio = Screen.width * 1f / (Screen.height * 1f);
			Rect pixelInset = gui.pixelInset;
			pixelInset.width = Screen.width;
			pixelInset.height = pixelInset.width / ratio;
			gui.pixelInset = pixelInset;
		}
		// On non-Android builds, iPadOnly set to true keeps the default texture even on wide
		// screens.
		if (Screen.width > 480 && hiResImagePath != string.Empty)
			if (!iPadOnly)
				gui.texture = (Texture)Resources.Load(hiResImagePath);
		// Android builds wider than 480 load hiResImagePath regardless of iPadOnly, when one is set.
		if (Screen.width > 480 && ImmunityEngine.buildForAndroid && hiResImagePath != string.Empty)
			gui.texture = (Texture)Resources.Load(hiResImagePath);
	}

	public virtual void Main()
	{
	}
}
