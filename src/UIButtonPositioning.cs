/*
 * Positions five on-screen GUITexture buttons once at startup. In Awake it compares the exact
 * screen width and height with a fixed list of resolutions, and for a match writes pixel insets
 * for attack, special, jump and handler. It moves kunai far outside the visible area with zero
 * size. It then removes itself.
 */
using System;
using UnityEngine;

[Serializable]
public class UIButtonPositioning : MonoBehaviour
{
	public UnityEngine.GUITexture attack;

	public UnityEngine.GUITexture special;

	public UnityEngine.GUITexture jump;

	public UnityEngine.GUITexture kunai;

	public UnityEngine.GUITexture handler;

	public UIButtonPositioning()
	{
	}

	public virtual void Awake()
	{
		// Both width and height must match exactly. No two branches share a pair, so at most one
		// applies. Any other resolution keeps the insets the textures already had.
		if (Screen.width == 800 && Screen.height == 480)
		{
			SetInset(attack, 494, 24, 100, 100);
			SetInset(special, 580, 105, 100, 100);
			SetInset(jump, 684, 170, 100, 100);
			// A zero-size rectangle at such a large negative offset places kunai off-screen at
			// every listed resolution.
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 674, 24, 100, 100);
		}
		if (Screen.width == 854 && Screen.height == 480)
		{
			SetInset(attack, 552, 24, 100, 100);
			SetInset(special, 638, 105, 100, 100);
			SetInset(jump, 742, 170, 100, 100);
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 732, 24, 100, 100);
		}
		if (Screen.width == 960 && Screen.height == 540)
		{
			SetInset(attack, 630, 37, 110, 110);
			SetInset(special, 720, 118, 110, 110);
			SetInset(jump, 829, 184, 110, 110);
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 819, 37, 110, 110);
		}
		if (Screen.width == 1024 && Screen.height == 552)
		{
			SetInset(attack, 696, 29, 110, 110);
			SetInset(special, 786, 110, 110, 110);
			SetInset(jump, 895, 176, 110, 110);
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 885, 29, 110, 110);
		}
		if (Screen.width == 1024 && Screen.height == 580)
		{
			SetInset(attack, 689, 27, 110, 110);
			SetInset(special, 779, 108, 110, 110);
			SetInset(jump, 888, 174, 110, 110);
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 878, 27, 110, 110);
		}
		// These values match the 1024x580 case. Likewise 1280x800 reuses the 1280x720 values.
		if (Screen.width == 1024 && Screen.height == 600)
		{
			SetInset(attack, 689, 27, 110, 110);
			SetInset(special, 779, 108, 110, 110);
			SetInset(jump, 888, 174, 110, 110);
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 878, 27, 110, 110);
		}
		if (Screen.width == 1196 && Screen.height == 720)
		{
			SetInset(attack, 806, 46, 128, 128);
			SetInset(special, 896, 162, 128, 128);
			SetInset(jump, 1020, 246, 128, 128);
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 1018, 46, 128, 128);
		}
		if (Screen.width == 1280 && Screen.height == 672)
		{
			SetInset(attack, 896, 40, 128, 128);
			SetInset(special, 986, 156, 128, 128);
			SetInset(jump, 1110, 240, 128, 128);
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 1108, 40, 128, 128);
		}
		if (Screen.width == 1280 && Screen.height == 720)
		{
			SetInset(attack, 898, 34, 128, 128);
			SetInset(special, 988, 148, 128, 128);
			SetInset(jump, 1112, 234, 128, 128);
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 1110, 34, 128, 128);
		}
		if (Screen.width == 1280 && Screen.height == 752)
		{
			SetInset(attack, 904, 31, 128, 128);
			SetInset(special, 994, 145, 128, 128);
			SetInset(jump, 1118, 231, 128, 128);
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 1116, 31, 128, 128);
		}
		if (Screen.width == 1280 && Screen.height == 800)
		{
			SetInset(attack, 898, 34, 128, 128);
			SetInset(special, 988, 148, 128, 128);
			SetInset(jump, 1112, 234, 128, 128);
			SetInset(kunai, -90000, -90000, 0, 0);
			SetInset(handler, 1110, 34, 128, 128);
		}
		// Only this component is removed, not its GameObject. The insets stay because they live on
		// the GUITextures. A later change of resolution is therefore never re-handled.
		Destroy(this);
	}

	/// <summary>
	/// Rect is a struct, so the inset is copied, edited and assigned back as a whole. Every texture
	/// field must be assigned, or the first read throws NullReferenceException.
	/// </summary>
	private static void SetInset(GUITexture texture, float x, float y, float width, float height)
	{
		Rect pixelInset = texture.pixelInset;
		pixelInset.x = x;
		pixelInset.y = y;
		pixelInset.width = width;
		pixelInset.height = height;
		texture.pixelInset = pixelInset;
	}

	public virtual void Main()
	{
	}
}
