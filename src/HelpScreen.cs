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
		if (resizeToFitScreen)
		{
			// Same full-screen sizing as BackgroundPic.
			float _z = transform.localPosition.z;
			transform.position = Vector3.zero;
			transform.localScale = Vector3.zero;
			float _z2 = _z;
			Vector3 localPosition = transform.localPosition;
			float _z1 = _z2;
			Vector3 _z3 = localPosition;
			_z3.z = _z1;
			transform.localPosition = _z3;
			ratio = Screen.width * 1f / (Screen.height * 1f);
			int _width2 = Screen.width;
			Rect pixelInset = helpScreen.pixelInset;
			int _width1 = _width2;
			Rect _width3 = pixelInset;
			_width3.width = _width1;
			helpScreen.pixelInset = _width3;
			float _height2 = helpScreen.pixelInset.width / ratio;
			Rect pixelInset2 = helpScreen.pixelInset;
			float _height1 = _height2;
			Rect _height3 = pixelInset2;
			_height3.height = _height1;
			helpScreen.pixelInset = _height3;
		}
		// Only these exact landscape sizes pick their own art. Any other size, including a
		// portrait 320x480, falls back to retinaPath.
		if (Screen.width == 480 && Screen.height == 320)
			helpScreen.texture = (Texture)Resources.Load(legacyPath);
		else if (Screen.width == 960 && Screen.height == 640)
			helpScreen.texture = (Texture)Resources.Load(retinaPath);
		else if (Screen.width == 1024 && Screen.height == 768)
			helpScreen.texture = (Texture)Resources.Load(iPadPath);
		else
			helpScreen.texture = (Texture)Resources.Load(retinaPath);
		// The help image starts hidden: alpha 0 and the component disabled.
		int _a3 = 0;
		Color color = helpScreen.color;
		float _a1 = _a3;
		Color _a2 = color;
		_a2.a = _a1;
		helpScreen.color = _a2;
		helpScreen.enabled = false;
	}

	public virtual void Main()
	{
	}
}
