/*
 * Sizes a help-screen GUITexture to the screen, picks its texture by exact screen resolution, and
 * leaves it hidden. It starts with alpha 0 and disabled, so something else has to enable it and
 * raise its alpha before it shows.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(GUITexture))]
public class HelpScreen : MonoBehaviour
{
	public bool resizeToFitScreen = true;
	private GUITexture helpScreen;
	private float ratio;
	public string legacyPath;
	public string retinaPath;
	public string iPadPath;

	public virtual void Start()
	{
		helpScreen = (GUITexture)GetComponent(typeof(GUITexture));
		// Same fit as BackgroundPic: zero position and scale while keeping z, then give the inset
		// the screen width and a height equal to the screen height.
		if (resizeToFitScreen)
		{
			float originalDepth = transform.localPosition.z;
			transform.position = Vector3.zero;
			transform.localScale = Vector3.zero;
			Vector3 localPosition = transform.localPosition;
			localPosition.z = originalDepth;
			transform.localPosition = localPosition;
			ratio = Screen.width * 1f / (Screen.height * 1f);
			Rect pixelInset = helpScreen.pixelInset;
			pixelInset.width = Screen.width;
			pixelInset.height = pixelInset.width / ratio;
			helpScreen.pixelInset = pixelInset;
		}
		// Sizes must match exactly: 480x320 gets legacyPath, 960x640 and any unlisted size get
		// retinaPath, and 1024x768 gets iPadPath. A rotated 320x480 screen therefore gets
		// retinaPath.
		if (Screen.width == 480 && Screen.height == 320)
			helpScreen.texture = (Texture)Resources.Load(legacyPath);
		else if (Screen.width == 960 && Screen.height == 640)
			helpScreen.texture = (Texture)Resources.Load(retinaPath);
		else if (Screen.width == 1024 && Screen.height == 768)
			helpScreen.texture = (Texture)Resources.Load(iPadPath);
		else
			helpScreen.texture = (Texture)Resources.Load(retinaPath);
		// Starts fully transparent and disabled.
		Color color = helpScreen.color;
		color.a = 0f;
		helpScreen.color = color;
		helpScreen.enabled = false;
	}

	public virtual void Main()
	{
	}
}
