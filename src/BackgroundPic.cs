using System;
using Boo.Lang.Runtime;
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
			// Zero position and scale make the GUITexture draw from pixelInset alone. The original
			// z is kept because it sets layering among GUI elements.
			float _z = transform.localPosition.z;
			transform.position = Vector3.zero;
			transform.localScale = Vector3.zero;
			float _z2 = _z;
			Vector3 localPosition = transform.localPosition;
			float _z1 = _z2;
			Vector3 _z3 = localPosition;
			_z3.z = _z1;
			transform.localPosition = _z3;
			// The inset becomes width = Screen.width and height = width / ratio, which equals
			// Screen.height: at 960x640 the inset is 960x640.
			ratio = Screen.width * 1f / (Screen.height * 1f);
			int _width2 = Screen.width;
			Rect pixelInset = gui.pixelInset;
			int _width1 = _width2;
			Rect _width3 = pixelInset;
			_width3.width = _width1;
			gui.pixelInset = _width3;
			float _height2 = gui.pixelInset.width / ratio;
			Rect pixelInset2 = gui.pixelInset;
			float _height1 = _height2;
			Rect _height3 = pixelInset2;
			_height3.height = _height1;
			gui.pixelInset = _height3;
		}
		// Wider screens load the hi-res art unless iPadOnly is set.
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
