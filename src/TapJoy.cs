/*
 * Runs a TapJoy ad session on Android alongside an iAd banner. It connects a second into play,
 * shows a TapJoy banner at a spot chosen from bannerPlacement, and can spawn a featured-ad prefab
 * from data handed to SetFeaturedAdData. Update drives the flow each frame: one-time Setup,
 * switching from iAd to a TapJoy banner, turning the iAd banner in landscape, and polling
 * PlayerPrefs for keys that mark an ad-free build. The static isReady flag links these parts,
 * since callbacks and SetFeaturedAdData raise it and TJBannerSetup shows nothing without it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class TapJoy : MonoBehaviour
{
	/// <summary>
	/// Static, so it is shared by every TapJoy instance; OnApplicationPause flips it to tell a
	/// pause from a resume.
	/// </summary>
	public static bool appIsPaused;

	/// <summary>
	/// Raised by TapJoyReceivedPoints and by a usable featured ad, and cleared on pause or
	/// TapJoyCantReceive; banners are only shown while it is true.
	/// </summary>
	public static bool isReady;

	/// <summary>
	/// PlayerPrefs keys checked by CheckForAdFreeVersion; an empty entry is skipped.
	/// </summary>
	public string[] destroyAdsIfAnyOfTheseKeysExist;

	/// <summary>
	/// When set, Awake blanks the first key so it is never checked, and periodic checking stops.
	/// </summary>
	public bool dontDestroyOnAndroid;

	public bool showFeaturedAdsAtStart;

	public bool showFeaturedAdsOnResume;

	public bool featuredAdIsShowing;

	/// <summary>
	/// Set to 1 on pause when showFeaturedAdsOnResume is on, which switches the prefab launch in
	/// SetFeaturedAdData from the start rule to the resume rule.
	/// </summary>
	public int featuredAdCount;

	public bool featuredAdLimiter;

	public GameObject featuredAdPrefab;

	public FeaturedAd adData;

	public bool showBanners;

	/// <summary>
	/// Stops Update from relaunching the banner each frame; cleared on pause so a resumed session
	/// shows it again.
	/// </summary>
	private bool bannersLaunched;

	public bool useTapJoyBannersOnly;

	public bool allowiAdToSwitchToTapjoy = true;

	public bool destroyiAdsOnThisLevel;

	public bool TJBannerIsShowing;

	public bool iAdIsShowing;

	public bool iAdFailure;

	public bool iAdSwitchToTapJoy;

	public BannerPlacement bannerPlacement;

	private bool setup;

	public bool keepCheckingForFullVersion;

	/// <summary>
	/// Countdown in seconds to the next ad-free check; it starts at 7 and is reset to 5 after each
	/// check.
	/// </summary>
	private float checkForFullVersion = 7f;

	static TapJoy()
	{
	}

	public virtual void Awake()
	{
		// Removes any banner left from a previous scene before this object decides anything.
		TapjoyAndroid.destroyBanner();
		if (dontDestroyOnAndroid)
		{
			keepCheckingForFullVersion = false;
			if (destroyAdsIfAnyOfTheseKeysExist.Length > 0)
			{
				destroyAdsIfAnyOfTheseKeysExist[0] = string.Empty;
			}
		}
		appIsPaused = false;
		featuredAdLimiter = false;
		CheckForAdFreeVersion();
	}

	public virtual void Setup()
	{
		if (!ImmunityEngine.useAds)
		{
			print("TAPJOY: Destroyed because Engine defined no Ads.");
			// Destroy takes effect at the end of the frame, so Setup stops here before TJConnect.
			UnityEngine.Object.Destroy(base.gameObject);
			return;
		}
		TJConnect();
	}

	/// <summary>
	/// Takes no pause flag, so calls alternate: the first is treated as a pause, the next as a
	/// resume, and so on.
	/// </summary>
	public virtual void OnApplicationPause()
	{
		if (!appIsPaused)
		{
			appIsPaused = true;
			// Pausing resets all banner and featured-ad readiness so that they are rebuilt after
			// TJConnect runs again on resume.
			featuredAdLimiter = false;
			isReady = false;
			TapjoyAndroid.destroyBanner();
			bannersLaunched = false;
			TJBannerIsShowing = false;
			adData.ready = false;
			print("TAPJOY: Application Paused");
			if (showFeaturedAdsOnResume && featuredAdCount == 0)
			{
				featuredAdCount = 1;
			}
		}
		else
		{
			// A resume reconnects only when featured ads are wanted on resume; otherwise isReady
			// stays false and no banner returns.
			appIsPaused = false;
			if (showFeaturedAdsOnResume)
			{
				print("TAPJOY: Application Resumed");
				TJConnect();
			}
		}
	}

	/// <summary>
	/// Picks the publisher from PlayerPrefs, defaulting to "IMMUNITY" when the key is missing; an
	/// empty stored value takes the same branch. Each branch starts the SDK session, then an
	/// analytics event records which publisher connected.
	/// </summary>
	public virtual void TJConnect()
	{
		string publisher = "IMMUNITY";
		if (PlayerPrefs.HasKey("PUBLISHER"))
		{
			publisher = PlayerPrefs.GetString("PUBLISHER");
		}
		if (publisher == "IMMUNITY" || publisher == string.Empty)
		{
			TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", false);
			print("TAPJOY (Android - Puublisher: " + publisher + "): Starting New Session ..");
		}
		else if (publisher == "CHINA_RENNETIX")
		{
			TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", false);
			print("TAPJOY (Android - Puublisher: " + publisher + "): Starting New Session ..");
		}
		else if (publisher == "KOREA_ELVITEC")
		{
			TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", false);
			print("TAPJOY (Android - Puublisher: " + publisher + "): Starting New Session ..");
		}
		else
		{
			TapjoyAndroid.init("YOUR_TAPJOY_APP_ID", "YOUR_TAPJOY_SECRET_KEY", false);
			print("TAPJOY (Android - Puublisher: " + publisher + "): Starting New Session ..");
		}
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("Connected to TapJoy's network - (" + publisher + ")", true.ToString());
		FlurryAndroid.logEvent("TapJoy", parameters);
	}

	/// <summary>
	/// Copies known keys from the SDK's hashtable into adData, ignoring any others. It does nothing
	/// while an ad is showing, the limiter is on or adData is already ready, so one set of data is
	/// used until a pause clears adData.ready.
	/// </summary>
	public virtual void SetFeaturedAdData(Hashtable theHashtable)
	{
		if (!RuntimeServices.EqualityOperator(theHashtable, null) && !featuredAdIsShowing && !featuredAdLimiter && !adData.ready)
		{
			foreach (DictionaryEntry item in theHashtable)
			{
				if (RuntimeServices.EqualityOperator(item.Key, "maxTimesToDisplayThisApp"))
				{
					// Integer fields are unboxed, so the value must already be a boxed int.
					adData.maxTimesToDisplayThisApp = RuntimeServices.UnboxInt32(item.Value);
					print("TAPJOY - setting up: " + item.Key + " : " + item.Value);
				}
				else if (RuntimeServices.EqualityOperator(item.Key, "iconURL"))
				{
					adData.iconURL = item.Value.ToString();
					print("TAPJOY - setting up: " + item.Key + " : " + item.Value);
				}
				else if (RuntimeServices.EqualityOperator(item.Key, "name"))
				{
					adData.name = item.Value.ToString();
					print("TAPJOY - setting up: " + item.Key + " : " + item.Value);
				}
				else if (RuntimeServices.EqualityOperator(item.Key, "largeIconURL"))
				{
					adData.largeIconURL = item.Value.ToString();
					print("TAPJOY - setting up: " + item.Key + " : " + item.Value);
				}
				else if (RuntimeServices.EqualityOperator(item.Key, "cost"))
				{
					adData.cost = (string)RuntimeServices.Coerce(item.Value, typeof(string));
					print("TAPJOY - setting up: " + item.Key + " : " + item.Value);
				}
				else if (RuntimeServices.EqualityOperator(item.Key, "storeID"))
				{
					adData.storeID = item.Value.ToString();
					print("TAPJOY - setting up: " + item.Key + " : " + item.Value);
				}
				else if (RuntimeServices.EqualityOperator(item.Key, "redirectURL"))
				{
					adData.redirectURL = item.Value.ToString();
					print("TAPJOY - setting up: " + item.Key + " : " + item.Value);
				}
				else if (RuntimeServices.EqualityOperator(item.Key, "amount"))
				{
					adData.amount = RuntimeServices.UnboxInt32(item.Value);
					print("TAPJOY - setting up: " + item.Key + " : " + item.Value);
				}
				else if (RuntimeServices.EqualityOperator(item.Key, "description"))
				{
					adData.description = item.Value.ToString();
					print("TAPJOY - setting up: " + item.Key + " : " + item.Value);
				}
				else if (RuntimeServices.EqualityOperator(item.Key, "tapPointsReceived"))
				{
					adData.tapPointsReceived = RuntimeServices.UnboxInt32(item.Value);
					print("TAPJOY - setting up: " + item.Key + " : " + item.Value);
				}
			}
			// An ad with only a small icon uses that icon as its large one.
			if (adData.largeIconURL == string.Empty && adData.iconURL != string.Empty)
			{
				adData.largeIconURL = adData.iconURL;
			}
			// The ad counts as ready only with a large icon URL; without one, adData stays not
			// ready and later calls may fill it.
			if (adData.largeIconURL != string.Empty)
			{
				adData.ready = true;
				print("TAPJOY - Featured Ad Is Ready");
				isReady = true;
				// A prefab is launched only when no iAd is showing, and either at start (count 0
				// with showFeaturedAdsAtStart) or after a resume (count above 0 with
				// showFeaturedAdsOnResume).
				if (featuredAdPrefab != null && !iAdIsShowing && ((showFeaturedAdsAtStart && featuredAdCount == 0) || (showFeaturedAdsOnResume && featuredAdCount > 0)))
				{
					GameObject featuredAd = (GameObject)Instantiate(featuredAdPrefab);
					if (featuredAd.GetComponent(typeof(TapJoyFeaturedAd)) != null)
					{
						TapJoyFeaturedAd featuredAdScript = (TapJoyFeaturedAd)featuredAd.GetComponent(typeof(TapJoyFeaturedAd));
						// The prefab script receives this adData object and a reference back to
						// this component.
						featuredAdScript.adData = adData;
						featuredAdScript.tapJoy = this;
						print("TAPJOY - Featured Ad Prefab Launched");
					}
				}
			}
		}
	}

	/// <summary>
	/// Clearing isReady blocks TJBannerSetup until points arrive again.
	/// </summary>
	public virtual void TapJoyCantReceive()
	{
		print("TAPJOY: Can't recieve Credits");
		isReady = false;
	}

	public virtual void TapJoyReceivedPoints(int Credits)
	{
		print("TAPJOY: Recieved " + Credits + " Credits");
		isReady = true;
	}

	/// <summary>
	/// A showing iAd clears any failure flag and also blocks featured-ad prefabs and the 10-second
	/// switch in Update.
	/// </summary>
	public virtual void AdIsShowing(bool isShowing)
	{
		iAdIsShowing = isShowing;
		if (iAdIsShowing)
		{
			iAdFailure = false;
		}
	}

	public virtual void TheiAdHasFailed(bool hasFailed)
	{
		iAdFailure = hasFailed;
	}

	public virtual void Update()
	{
		// Setup runs once, on the first frame after one second of play.
		if (!setup && Time.time > 1f)
		{
			setup = true;
			Setup();
		}
		// After 10 real seconds with no iAd reported and banners wanted, the iAd banner is swapped
		// for TapJoy; iAdSwitchToTapJoy makes this happen only once. If isReady is still false
		// then, TJBannerSetup only logs, and the isReady branch below places the banner later.
		if (allowiAdToSwitchToTapjoy && Time.realtimeSinceStartup > 10f && !iAdIsShowing && showBanners && !iAdSwitchToTapJoy)
		{
			print("TAPJOY: iAd Banner failed to load, switching to TapJoy Ads.");
			iAdFailure = true;
			iAdSwitchToTapJoy = true;
			AdBinding.destroyAdBanner();
			CreateTapJoyBanner();
		}
		// The iAd banner is turned only for the two landscape orientations.
		if ((iAdIsShowing && Input.deviceOrientation == DeviceOrientation.LandscapeLeft) || (iAdIsShowing && Input.deviceOrientation == DeviceOrientation.LandscapeRight))
		{
			AdBinding.rotateToOrientation(Input.deviceOrientation);
		}
		// The countdown runs only while keepCheckingForFullVersion is set; when it reaches zero,
		// or when checking is off, the key check runs and the countdown resets to 5 seconds.
		if (keepCheckingForFullVersion && !(checkForFullVersion <= 0f))
		{
			checkForFullVersion -= Time.deltaTime;
		}
		else
		{
			CheckForAdFreeVersion();
			checkForFullVersion = 5f;
		}
		// Once ready, the banner is launched one time until a pause clears bannersLaunched.
		if (isReady && showBanners && !bannersLaunched)
		{
			iAdFailure = true;
			iAdSwitchToTapJoy = true;
			bannersLaunched = true;
			CreateTapJoyBanner();
		}
	}

	public virtual void CreateTapJoyBanner()
	{
		print("TAPJOY: Creating TapJoy Banner ..");
		// Any non-zero customPos overrides the named position and is cast to whole pixels.
		if (bannerPlacement.customPos != new Vector2(0f, 0f))
		{
			print("TAPJOY: Positioning TapJoy Banner with CUSTOM: " + bannerPlacement.customPos.x + " , " + bannerPlacement.customPos.y);
			TJBannerSetup((int)bannerPlacement.customPos.x, (int)bannerPlacement.customPos.y);
			return;
		}
		// Positions assume a 320 by 50 banner in screen pixels measured from the top left.
		float bannerWidth = 320f;
		float bannerHeight = 50f;
		int theX = 0;
		int theY = 0;
		if (bannerPlacement.position == tjPos.Top_Left)
		{
			theX = 0;
			theY = 0;
			print("TAPJOY: Positioning TapJoy Banner .. (TL)");
			TJBannerSetup(theX, theY);
		}
		else if (bannerPlacement.position == tjPos.Top)
		{
			// Screen.width / 2 is integer division: with width 481, 240 - 160 gives x = 80.
			theX = (int)(Screen.width / 2 - bannerWidth / 2f);
			theY = 0;
			print("TAPJOY: Positioning TapJoy Banner .. (TOP)");
			TJBannerSetup(theX, theY);
		}
		else if (bannerPlacement.position == tjPos.Top_Right)
		{
			theX = (int)(Screen.width - bannerWidth);
			theY = 0;
			print("TAPJOY: Positioning TapJoy Banner .. (TR)");
			TJBannerSetup(theX, theY);
		}
		else if (bannerPlacement.position == tjPos.Left)
		{
			theX = 0;
			theY = (int)(Screen.height / 2 - bannerHeight / 2f);
			print("TAPJOY: Positioning TapJoy Banner .. (Left)");
			TJBannerSetup(theX, theY);
		}
		else if (bannerPlacement.position == tjPos.Middle)
		{
			theX = (int)(Screen.width / 2 - bannerWidth / 2f);
			theY = (int)(Screen.height / 2 - bannerHeight / 2f);
			print("TAPJOY: Positioning TapJoy Banner .. (Middle)");
			TJBannerSetup(theX, theY);
		}
		else if (bannerPlacement.position == tjPos.Right)
		{
			theX = (int)(Screen.width - bannerWidth);
			theY = (int)(Screen.height / 2 - bannerHeight / 2f);
			print("TAPJOY: Positioning TapJoy Banner .. (Right)");
			TJBannerSetup(theX, theY);
		}
		else if (bannerPlacement.position == tjPos.Bottom_Left)
		{
			theX = 0;
			// With height 320, the bottom row is at y = 320 - 50 = 270.
			theY = (int)(Screen.height - bannerHeight);
			print("TAPJOY: Positioning TapJoy Banner .. (BL)");
			TJBannerSetup(theX, theY);
		}
		else if (bannerPlacement.position == tjPos.Bottom)
		{
			theX = (int)(Screen.width / 2 - bannerWidth / 2f);
			theY = (int)(Screen.height - bannerHeight);
			print("TAPJOY: Positioning TapJoy Banner .. (Bottom)");
			TJBannerSetup(theX, theY);
		}
		else if (bannerPlacement.position == tjPos.Bottom_Right)
		{
			theX = (int)(Screen.width - bannerWidth);
			theY = (int)(Screen.height - bannerHeight);
			print("TAPJOY: Positioning TapJoy Banner .. (BR)");
			TJBannerSetup(theX, theY);
		}
	}

	/// <summary>
	/// Shows the banner only when isReady is set and marks TJBannerIsShowing; otherwise it just
	/// logs and the caller must try again later.
	/// </summary>
	public virtual void TJBannerSetup(int theX, int theY)
	{
		if (isReady)
		{
			if (!RuntimeServices.EqualityOperator(theX, null) && !RuntimeServices.EqualityOperator(theY, null))
			{
				print("TAPJOY: Setting up TapJoy Banner at: " + theX + " , " + theY);
				TapjoyAndroid.showDisplayAd(theX, theY);
				TJBannerIsShowing = true;
			}
		}
		else
		{
			print("TAPJOY: cannot create Banner because TapJoy is not yet ready.");
		}
	}

	/// <summary>
	/// Scans every listed key; a non-empty key found in PlayerPrefs turns ads off engine-wide,
	/// removes both banners and destroys this object.
	/// </summary>
	public virtual void CheckForAdFreeVersion()
	{
		if (destroyAdsIfAnyOfTheseKeysExist.Length > 0)
		{
			int i = 0;
			string[] array = destroyAdsIfAnyOfTheseKeysExist;
			for (int length = array.Length; i < length; i++)
			{
				if (!(array[i] != string.Empty) || !PlayerPrefs.HasKey(array[i]))
				{
					continue;
				}
				print("PAID VERSION DETECTED: Removing Ads ..");
				// Clearing ImmunityEngine.useAds also makes a later Setup destroy the object
				// before it connects.
				ImmunityEngine.useAds = false;
				TapjoyAndroid.destroyBanner();
				AdBinding.destroyAdBanner();
				UnityEngine.Object.Destroy(base.gameObject);
			}
		}
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Main()
	{
	}
}
