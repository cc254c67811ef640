/*
 * Moves the GUITexture or GUIText on the same GameObject out of the way of the iAd reported by the
 * TapJoy component, in a direction set by its banner placement. Start chooses the element, looks
 * up the TapJoy component on the GameObject named "TapJoy" and sets the offset from the screen
 * width, removing this component on Android or desktop builds or when a lookup fails. Update
 * watches the iAd flag and shifts only on a change: a bottom iAd pushes the element up while
 * shown, a top one pushes it down. If the TapJoy component is gone after five seconds while the
 * iAd shows, the shift is undone and the component removes itself.
 */
using System;
using UnityEngine;
[Serializable]
public class TJ_IAdGUIPositioning : MonoBehaviour
{
	private TapJoy tj;

	/// <summary>
	/// Mirrors the last iAd state read from tj, so each show or hide is applied once.
	/// </summary>
	private bool iAdIsShowing;

	private GUITexture theGUITexture;

	private GUIText theGUIText;

	public int legacyOffset;

	public int RetinaOffset;

	public int iPadOffset;

	/// <summary>
	/// Stays 0 for any width other than 480, 960 or 1024, which leaves the element unmoved.
	/// </summary>
	private int currentOffset;
	/// <summary>
	/// Placement in force at the last transition, kept for the restore step because
	/// tj.bannerPlacement can't be read once tj is gone.
	/// </summary>
	private bool onTheBottom;

	public TJ_IAdGUIPositioning()
	{
		this.legacyOffset = 32;
		this.RetinaOffset = 64;
		this.iPadOffset = 66;
	}

	public virtual void Start()
	{
		if (ImmunityEngine.buildForAndroid || ImmunityEngine.buildForDesktops)
		{
			UnityEngine.Object.Destroy(this);
		}
		// A GUITexture wins over a GUIText when both are present.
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
		// Unity's == on tj also reports null for a destroyed TapJoy component, which skips this
		// block and leaves the later restore check to act.
		if (this.tj != null && this.iAdIsShowing != this.tj.iAdIsShowing)
		{
			this.iAdIsShowing = this.tj.iAdIsShowing;
			this.onTheBottom = this.tj.bannerPlacement.showIAdOnTheBottom;
			// Bottom placement: showing adds the offset and hiding subtracts it; at width 1024 an
			// inset y of 10 becomes 76 and then returns to 10.
			if (this.tj.bannerPlacement.showIAdOnTheBottom)
			{
				if (this.iAdIsShowing)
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
				if (this.iAdIsShowing == false)
				{
					if (this.theGUITexture != null)
					{
						Rect theInset = this.theGUITexture.pixelInset;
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
			}
			// Top placement reverses the signs: showing moves the element down by the offset and
			// hiding moves it back up.
			if (this.tj.bannerPlacement.showIAdOnTheBottom == false)
			{
				if (this.iAdIsShowing)
				{
					if (this.theGUITexture != null)
					{
						Rect theInset = this.theGUITexture.pixelInset;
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
				if (this.iAdIsShowing == false)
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
		}
		// The restore undoes the shift of the placement that was applied: down for a bottom iAd,
		// up for a top one.
		if (!(Time.time <= 5) && this.tj == null && this.iAdIsShowing)
		{
			int restore = this.onTheBottom ? -this.currentOffset : this.currentOffset;
			if (this.theGUITexture != null)
			{
				Rect theInset = this.theGUITexture.pixelInset;
				theInset.y = this.theGUITexture.pixelInset.y + restore;
				this.theGUITexture.pixelInset = theInset;
			}
			else
			{
				if (this.theGUIText != null)
				{
					Vector2 thePixelOffset = this.theGUIText.pixelOffset;
					thePixelOffset.y = this.theGUIText.pixelOffset.y + restore;
					this.theGUIText.pixelOffset = thePixelOffset;
				}
			}
			// The component removes itself right after this, so the restore runs once.
			print("NOTE: " + this.gameObject.name + " - TJ Manager has been deleted, re-positioning GUI elements and deleting component!");
			UnityEngine.Object.Destroy(this);
		}
	}

	public void Main()
	{
	}
}
