/*
 * Shifts the GUITexture or GUIText on the same GameObject down while the TapJoy component's banner
 * is showing, and back up when it hides. Start picks the element, finds the TapJoy component on
 * the GameObject named "TapJoy" and sets the pixel offset from the screen width, removing this
 * component on Android or desktop builds or when either lookup fails. Update moves the element
 * only when the banner flag changes, so each show and hide applies the offset once.
 */
using System;
using UnityEngine;
[Serializable]
public class TJ_BannerGUIPositioning : MonoBehaviour
{
	private TapJoy tj;

	/// <summary>
	/// Last banner state read from tj; a shift happens only when this differs from the live flag,
	/// which keeps the moves paired.
	/// </summary>
	private bool TJBannerIsShowing;

	private GUITexture theGUITexture;

	private GUIText theGUIText;

	public int legacyOffset;

	public int RetinaOffset;

	public int iPadOffset;

	/// <summary>
	/// Stays 0 unless the screen width is exactly 480, 960 or 1024, and then no shift takes place.
	/// </summary>
	private int currentOffset;

	public TJ_BannerGUIPositioning()
	{
		this.legacyOffset = 50;
		this.RetinaOffset = 100;
		this.iPadOffset = 90;
	}

	public virtual void Start()
	{
		if (ImmunityEngine.buildForAndroid || ImmunityEngine.buildForDesktops)
		{
			UnityEngine.Object.Destroy(this);
		}
		// A GUITexture takes priority; GUIText is used only when no GUITexture is present.
		if (((GUITexture)this.GetComponent(typeof(GUITexture))) != null)
		{
			this.theGUITexture = (GUITexture)this.GetComponent(typeof(GUITexture));
		}
		else
		{
			if (((GUIText)this.GetComponent(typeof(GUIText))) != null)
			{
				this.theGUIText = (GUIText)this.GetComponent(typeof(GUIText));
			}
		}
		if (this.theGUITexture == null && this.theGUIText == null)
		{
			UnityEngine.Object.Destroy(this);
		}
		if (GameObject.Find("TapJoy") != null)
		{
			this.tj = (TapJoy)GameObject.Find("TapJoy").GetComponent(typeof(TapJoy));
		}
		else
		{
			UnityEngine.Object.Destroy(this);
		}
		if (Screen.width == 480)
		{
			this.currentOffset = this.legacyOffset;
		}
		else
		{
			if (Screen.width == 960)
			{
				this.currentOffset = this.RetinaOffset;
			}
			else
			{
				if (Screen.width == 1024)
				{
					this.currentOffset = this.iPadOffset;
				}
			}
		}
	}

	public virtual void Update()
	{
		if (this.tj != null && this.TJBannerIsShowing != this.tj.TJBannerIsShowing)
		{
			this.TJBannerIsShowing = this.tj.TJBannerIsShowing;
			if (this.TJBannerIsShowing)
			{
				if (this.theGUITexture != null)
				{
					Rect theInset = this.theGUITexture.pixelInset;
					// Subtracting moves the element down: at width 960 the offset is 100, so an
					// inset y of 300 becomes 200, and hiding the banner returns it to 300.
					theInset.y = this.theGUITexture.pixelInset.y - this.currentOffset;
					this.theGUITexture.pixelInset = theInset;
				}
				else
				{
					if (this.theGUIText != null)
					{
						Vector2 thePixelOffset = this.theGUIText.pixelOffset;
						thePixelOffset.y = this.theGUIText.pixelOffset.y - this.currentOffset;
						this.theGUIText.pixelOffset = thePixelOffset;
					}
				}
			}
			if (this.TJBannerIsShowing == false)
			{
				if (this.theGUITexture != null)
				{
					Rect theInset = this.theGUITexture.pixelInset;
					theInset.y = this.theGUITexture.pixelInset.y + this.currentOffset;
					this.theGUITexture.pixelInset = theInset;
				}
				else
				{
					if (this.theGUIText != null)
					{
						Vector2 thePixelOffset = this.theGUIText.pixelOffset;
						thePixelOffset.y = this.theGUIText.pixelOffset.y + this.currentOffset;
						this.theGUIText.pixelOffset = thePixelOffset;
					}
				}
			}
		}
		// Unity's null check is also true once the TapJoy object has been destroyed; the shift is
		// then undone and the component removes itself, but never during the first five seconds of
		// play.
		if (!(Time.time <= 5) && this.tj == null && this.TJBannerIsShowing)
		{
			if (this.theGUITexture != null)
			{
				Rect theInset = this.theGUITexture.pixelInset;
				theInset.y = this.theGUITexture.pixelInset.y + this.currentOffset;
				this.theGUITexture.pixelInset = theInset;
			}
			else
			{
				if (this.theGUIText != null)
				{
					Vector2 thePixelOffset = this.theGUIText.pixelOffset;
					thePixelOffset.y = this.theGUIText.pixelOffset.y + this.currentOffset;
					this.theGUIText.pixelOffset = thePixelOffset;
				}
			}
			print("NOTE: " + this.gameObject.name + " - TJ Manager has been deleted, re-positioning GUI elements and deleting component!");
			UnityEngine.Object.Destroy(this);
		}
	}

	public void Main()
	{
	}
}
