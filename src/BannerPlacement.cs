/*
 * Serializable settings for where an ad banner sits, defaulting to the top.
 */
using System;
using UnityEngine;
[Serializable]
public class BannerPlacement
{
	public bool showIAdOnTheBottom;

	public Vector2 customPos;

	public tjPos position;

	public BannerPlacement()
	{
		this.position = tjPos.Top;
	}
}
