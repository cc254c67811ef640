/*
 * Shows one TapJoy featured ad as a full-screen overlay that pauses the game. The Start coroutine
 * rejects the ad during a purchase or when the shared limiter is set. Otherwise it downloads the
 * ad image, marks the ad started and sets the engine's pause flags. Update then caches a frame
 * time and sets Time.timeScale to 0. OnGUI uses that cached step to fade in a black backdrop and
 * grow the window drawn by DrawWindow. Either button sets endAd, which runs the animation in
 * reverse, restores the saved time scale and pause flag, and destroys the object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TapJoyFeaturedAd : MonoBehaviour
{
	public TapJoy tapJoy;

	public FeaturedAd adData;

	/// <summary>
	/// The time scale from before the game was frozen; it is restored when the closing fade reaches
	/// zero.
	/// </summary>
	public float oldTimeScale;

	/// <summary>
	/// Frame time cached once in Update. The animation steps use it because Time.deltaTime is 0
	/// while Time.timeScale is 0. While it is zero, OnGUI draws nothing.
	/// </summary>
	public float dTime;

	public bool wasImmunityEnginePaused;

	public Texture2D adTex;

	public bool startAd;

	public bool endAd;

	public Texture2D gradientTex;

	public Texture2D blackTex;

	/// <summary>
	/// Backdrop alpha, from 0 to 1. The window appears only when it is exactly 1.
	/// </summary>
	public float blackOpacity;

	public GUISkin guiSkin;

	public GUISkin smallText;

	public GUISkin hiResSkin;

	public GUISkin hiResSmallText;

	public float speed;

	/// <summary>
	/// Window scale and alpha, from 0 to 1.
	/// </summary>
	public float grow;

	public float xWindowSize;

	public float yWindowSize;

	public TapJoyFeaturedAd()
	{
		speed = 0.5f;
	}

	public virtual IEnumerator Start()
	{
		if (ImmunityEngine.purchaseInProgress)
		{
			print("TAPJOY FEATURED AD: A purchase is in progress, destroying the featured Ad!");
			// Destroy takes effect at the end of the frame, so the coroutine stops here itself.
			UnityEngine.Object.Destroy(gameObject);
			yield break;
		}
		// Screens wider than 480 pixels use the hi-res skins, provided both are assigned.
		if (Screen.width > 480 && hiResSkin != null && hiResSmallText != null)
		{
			guiSkin = hiResSkin;
			smallText = hiResSmallText;
		}
		transform.position = Vector3.zero;
		GUI.depth = 1;
		if (tapJoy != null && tapJoy.featuredAdLimiter)
		{
			print("TAPJOY FEATURED AD: Limiter is already set, destroying the Featured Ad!");
			Destroy(gameObject);
			yield break;
		}
		// In the editor, a TapJoy object found in the scene is used with placeholder ad data and
		// its limiter set. Anywhere else, a missing reference ends the ad.
		if (tapJoy == null)
		{
			if (Application.isEditor && GameObject.Find("TapJoy") != null)
			{
				tapJoy = (TapJoy)GameObject.Find("TapJoy").GetComponent(typeof(TapJoy));
				tapJoy.adData.ready = true;
				tapJoy.featuredAdCount++;
				tapJoy.featuredAdLimiter = true;
				adData.ready = true;
				adData.largeIconURL = "http://content.example/ad_test.jpg";
				adData.name = "Zombie Test Ad - Debug Mode \n another line \u0007gain!";
				adData.description = "an offer";
				adData.cost = "Free";
				adData.redirectURL = "http://itunes.apple.com/us/app/ninja-guy/id457861302?ls=1&mt=8";
			}
			else
			{
				print("TAPJOY FEATURED AD: References are not set, destroying the ad!");
				Destroy(gameObject);
				yield break;
			}
		}
		tapJoy.featuredAdIsShowing = true;
		print("TAPJOY FEATURED AD: Downloading Ad Image ..");
		WWW www = new WWW(adData.largeIconURL);
		yield return www;
		// On error the showing flag is cleared, so this ad does not keep blocking others.
		if (www.error != null)
		{
			Debug.Log("TAPJOY FEATURED AD - ERROR!! -> " + www.error + " - Destroying Object!");
			tapJoy.featuredAdIsShowing = false;
			Destroy(gameObject);
			yield break;
		}
		// The limiter and count change only after a successful download. A failed download leaves
		// later ads allowed.
		if (www.isDone && www.texture != null)
		{
			tapJoy.featuredAdCount++;
			tapJoy.featuredAdLimiter = true;
			adTex = www.texture;
			startAd = true;
			print("TAPJOY FEATURED AD: Download Complete!");
			// The previous pause state is saved so the close path can restore it.
			wasImmunityEnginePaused = ImmunityEngine.pauseGame;
			ImmunityEngine.pauseGame = true;
			ImmunityEngine.pauseScreenVisible = true;
			// A generic "an offer" description, in any letter case, with or without a period, is
			// replaced by a fixed sales line.
			if (adData.description.ToLower() == "an offer" || adData.description.ToLower() == "an offer.")
			{
				adData.description = "This app Looks cool, huh? Support the Ninja by downloading this App!";
			}
		}
	}

	public virtual void Update()
	{
		// Runs once, because dTime is non-zero after setup. It waits until more than 2 seconds
		// have passed and time is running, so the cached frame time is non-zero. In the editor the
		// step is fixed at 0.005.
		if (startAd && !(dTime != 0f))
		{
			float currentTime = Time.time;
			if (!(currentTime <= 2f) && !(Time.deltaTime <= 0f) && !(Time.timeScale <= 0f))
			{
				dTime = Time.deltaTime;
				oldTimeScale = Time.timeScale;
				Time.timeScale = 0f;
				print("TAPJOY FEATURED AD: Setup TimeScale! dTime = " + dTime);
				if (Application.isEditor)
				{
					dTime = 5E-3f;
				}
			}
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		Color color;
		// Opening phase. With speed 0.5 and dTime 0.02, each OnGUI call adds 0.01, so about 100
		// calls fade the backdrop in. The value can pass 1 for one call before it is clamped to
		// exactly 1.
		if (startAd && !(dTime <= 0f) && !endAd)
		{
			Screen.showCursor = true;
			if (!(blackOpacity >= 1f))
			{
				blackOpacity += dTime * speed;
			}
			else
			{
				blackOpacity = 1f;
			}
			color = GUI.color;
			color.a = blackOpacity;
			GUI.color = color;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackTex, ScaleMode.StretchToFill, true, 0f);
			color = GUI.color;
			color.a = 1f;
			GUI.color = color;
			if (blackOpacity == 1f)
			{
				if (!(grow >= 1f))
				{
					grow += dTime * speed;
				}
				else
				{
					grow = 1f;
				}
				color = GUI.color;
				color.a = grow;
				GUI.color = color;
				// Integer division happens first: a width of 480 gives 480 / 100 = 4, times 92 =
				// 368 pixels at grow 1, not 441.6.
				xWindowSize = Screen.width / 100 * 92 * grow;
				yWindowSize = Screen.height / 100 * 90 * grow;
				// The group is centred on screen, so the window grows from the middle.
				GUI.BeginGroup(new Rect(Screen.width / 2 - xWindowSize / 2f, Screen.height / 2 - yWindowSize / 2f, xWindowSize, yWindowSize));
				DrawWindow();
				GUI.EndGroup();
				color = GUI.color;
				color.a = 1f;
				GUI.color = color;
			}
		}
		// The closing phase runs in reverse order. The window shrinks while the backdrop stays at
		// 1, and the backdrop fades out only once grow is 0.
		if (endAd)
		{
			if (!(grow > 0f))
			{
				if (!(blackOpacity <= 0f))
				{
					blackOpacity -= dTime * speed;
				}
				else
				{
					blackOpacity = 0f;
				}
			}
			color = GUI.color;
			color.a = blackOpacity;
			GUI.color = color;
			GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackTex, ScaleMode.StretchToFill, true, 0f);
			color = GUI.color;
			color.a = 1f;
			GUI.color = color;
			if (blackOpacity == 1f)
			{
				if (!(grow <= 0f))
				{
					grow -= dTime * speed;
				}
				else
				{
					grow = 0f;
				}
				color = GUI.color;
				color.a = grow;
				GUI.color = color;
				xWindowSize = Screen.width / 100 * 92 * grow;
				yWindowSize = Screen.height / 100 * 90 * grow;
				GUI.BeginGroup(new Rect(Screen.width / 2 - xWindowSize / 2f, Screen.height / 2 - yWindowSize / 2f, xWindowSize, yWindowSize));
				DrawWindow();
				GUI.EndGroup();
				color = GUI.color;
				color.a = 1f;
				GUI.color = color;
			}
			// When the backdrop reaches exactly 0, the shared ad flags, time scale and engine
			// pause state are restored before the object is destroyed.
			if (endAd && startAd && blackOpacity == 0f)
			{
				tapJoy.featuredAdIsShowing = false;
				tapJoy.adData.ready = false;
				Time.timeScale = oldTimeScale;
				ImmunityEngine.pauseGame = wasImmunityEnginePaused;
				ImmunityEngine.pauseScreenVisible = false;
				Destroy(gameObject);
			}
		}
	}

	/// <summary>
	/// Lays out the ad in percent units of the window: the left 67% holds the image, and the right
	/// 33% holds a text column over a gradient. For a 368 by 270 window, margin is 7, the image
	/// area is 232 wide, the image is 256 tall and the text column is 107 wide.
	/// </summary>
	public virtual void DrawWindow()
	{
		float unitX = xWindowSize / 100f;
		float unitY = yWindowSize / 100f;
		int margin = (int)(2f * unitX);
		int imageAreaWidth = (int)(xWindowSize / 100f * 67f - margin - margin);
		int imageHeight = (int)(yWindowSize / 100f * 100f - margin - margin);
		int textWidth = (int)(xWindowSize / 100f * 33f - margin - margin);
		int textHeight = (int)(yWindowSize / 100f * 100f - margin - margin);
		// The minimum of 1 applies to the positions drawn below; the sizes above were computed
		// before it.
		if (margin < 1)
		{
			margin = 1;
		}
		GUI.Box(new Rect(0f, 0f, xWindowSize, yWindowSize), string.Empty);
		GUI.DrawTexture(new Rect(xWindowSize / 100f * 67f, 0f, xWindowSize / 100f * 33f, yWindowSize), gradientTex, ScaleMode.StretchToFill, true, 10f);
		GUI.BeginGroup(new Rect(0f, 0f, xWindowSize / 100f * 67f, yWindowSize));
		// The ratio is width over height, so imageWidth keeps the image's proportions.
		float aspect = (float)adTex.width / adTex.height;
		int imageWidth = (int)(imageHeight * aspect);
		// The image is centred horizontally in the left area, offset by the margin plus 2 pixels.
		GUI.DrawTexture(new Rect(margin + 2 + imageAreaWidth / 2 - imageWidth / 2, margin, imageWidth, imageHeight), adTex, ScaleMode.ScaleToFit);
		GUI.EndGroup();
		GUI.BeginGroup(new Rect(xWindowSize / 100f * 67f + margin, margin, textWidth, textHeight));
		// Rows by window height: title 0-28%, description 30-60%, cost 60-70%, then the two
		// buttons at 70% and 82%, each 12% tall.
		GUI.Label(new Rect(0f, 0f, textWidth, unitY * 28f), adData.name);
		// The small-text skin covers the description, the cost and the No Thanks button; the main
		// skin is restored for GET IT.
		GUI.skin = smallText;
		GUI.Label(new Rect(0f, unitY * 30f, textWidth, unitY * 30f), adData.description);
		GUI.Label(new Rect(0f, unitY * 60f, textWidth, unitY * 10f), adData.cost);
		if (GUI.Button(new Rect(0f, unitY * 70f, textWidth, unitY * 12f), "No Thanks"))
		{
			endAd = true;
		}
		GUI.skin = guiSkin;
		if (GUI.Button(new Rect(0f, unitY * 82f, textWidth, unitY * 12f), "GET IT!"))
		{
			// Opens the ad's redirect link and starts the closing animation. No Thanks only
			// closes.
			Application.OpenURL(adData.redirectURL);
			endAd = true;
		}
		GUI.EndGroup();
	}

	public virtual void Main()
	{
	}
}
