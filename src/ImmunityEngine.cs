/*
 * Sets up global game state when the component wakes, then keeps shared flags updated each frame.
 * Awake either writes the inspector's build template into PlayerPrefs or reads an earlier template
 * back. It then applies editor and device overrides, sorts the device into a class, sets the time
 * scale and localizes tagged objects. Most state lives in public static fields that other scripts
 * read. Each frame, Update handles click throttling, orientation, queued notifications and queued
 * social posts from PlayerPrefs, and the purchase callbacks clear the shared purchase state once a
 * purchase ends.
 */
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ImmunityEngine : MonoBehaviour
{
	/// <summary>
	/// Build template settings: Awake saves them to PlayerPrefs when setBuildTemplate is on, and
	/// otherwise refreshes them from PlayerPrefs.
	/// </summary>
	public ImmunityEngineBuild build;

	public ImmunityEngineDebugDevices devices;

	public ImmunityEngineGameTime gameTime;

	public ImmunityEnginePurchases purchases;

	public ImmunityEngineSocial social;

	/// <summary>
	/// Overwritten at the end of the template step in Awake from the PUBLISHER key; this value is
	/// used only if that key is missing.
	/// </summary>
	public static string publisher = "IMMUNITY";

	public static bool alwaysTrue = true;

	public static bool useAds = true;

	public static string language = "English";

	public static bool buildForHD = true;

	public static bool buildForDesktops = true;

	public static bool buildForAndroid = true;

	public static bool sandboxPurchases;

	public static bool purchaseInProgress;

	/// <summary>
	/// When false, OnGUI draws a warning label each GUI pass.
	/// </summary>
	public static bool applicationGenuine = true;

	/// <summary>
	/// Time of the last accepted mouse-up, recorded only while BlockDoubleClick has run out.
	/// </summary>
	public static float lastClick;

	/// <summary>
	/// Countdown in seconds; while above zero, clicks are not recorded, and Update lowers it by the
	/// frame time until it reaches zero.
	/// </summary>
	public static float BlockDoubleClick;

	public static bool pauseScreenVisible;

	public static bool useLocalizations;

	public static bool debugiPad;

	public static bool debugiPhone4;

	public static bool debugiPhone3;

	public static bool useKeyboard;

	/// <summary>
	/// Real time since startup, refreshed on each fixed step.
	/// </summary>
	public static float timenow;

	/// <summary>
	/// Cycles through 0 to 10, one step per FixedUpdate.
	/// </summary>
	public static int count;

	public static float globalrotate;

	public static string currentiPhoneGeneration;

	/// <summary>
	/// Stays Legacy until Awake sorts the device into a class.
	/// </summary>
	public static DeviceClass deviceClass = DeviceClass.Legacy;

	public static bool usingOlderDevice;

	public static bool pauseGame;

	public static GameObject gameOver;

	public static GameObject ninjaVictory;

	/// <summary>
	/// The time scale picked by SlowDownGame, kept so the normal speed can be restored later.
	/// </summary>
	public static float originalRuntimeSpeed;

	public ImmunityEngineNotifications notifications;

	public ImmunityEngineDebugClass debug;

	public GameObject gameOverPrefab;

	public GameObject ninjaVictoryPrefab;

	/// <summary>
	/// Order matters: the template is saved or loaded first, the editor and device overrides come
	/// next, and the device class is chosen last, because each step reads flags set by the step
	/// before it.
	/// </summary>
	public virtual void Awake()
	{
		if (build.setBuildTemplate)
		{
			// Outside the editor the Android flag is forced on before it is saved, so a device
			// build always stores BUILD_ANDROID as true.
			if (!Application.isEditor) build.thisBuildIsForAndroid = true;
			// The key is removed first and written back only for the three known publisher values,
			// so any other value leaves it missing and the static default stays in place.
			if (PlayerPrefs.HasKey("PUBLISHER")) PlayerPrefs.DeleteKey("PUBLISHER");
			if (build.publisher == Publishers.IMMUNITY)
			{
				PlayerPrefs.SetString("PUBLISHER", "IMMUNITY");
				print("IMMUNITYENGINE - Publisher Is: IMMUNITY");
			}
			else if (build.publisher == Publishers.CHINA_RENNETIX)
			{
				PlayerPrefs.SetString("PUBLISHER", "CHINA_RENNETIX");
				print("IMMUNITYENGINE - Publisher Is: CHINA_RENNETIX");
			}
			else if (build.publisher == Publishers.KOREA_ELVITEC)
			{
				PlayerPrefs.SetString("PUBLISHER", "KOREA_ELVITEC");
				print("IMMUNITYENGINE - Publisher Is: KOREA_ELVITEC");
			}
			// Stale keys are cleared before the new values are written, so no value from an
			// earlier template survives.
			if (PlayerPrefs.HasKey("BUILD_HD")) PlayerPrefs.DeleteKey("BUILD_HD");
			if (PlayerPrefs.HasKey("BUILD_DESKTOP")) PlayerPrefs.DeleteKey("BUILD_DESKTOP");
			if (PlayerPrefs.HasKey("BUILD_ANDROID")) PlayerPrefs.DeleteKey("BUILD_ANDROID");
			if (PlayerPrefs.HasKey("USE_ADS")) PlayerPrefs.DeleteKey("USE_ADS");
			if (PlayerPrefs.HasKey("USE_LOCALIZATION")) PlayerPrefs.DeleteKey("USE_LOCALIZATION");
			if (PlayerPrefs.HasKey("DEBUG_IPHONE3G")) PlayerPrefs.DeleteKey("DEBUG_IPHONE3G");
			if (PlayerPrefs.HasKey("DEBUG_IPHONE4G")) PlayerPrefs.DeleteKey("DEBUG_IPHONE4G");
			if (PlayerPrefs.HasKey("DEBUG_IPAD")) PlayerPrefs.DeleteKey("DEBUG_IPAD");
			this.SaveBool("BUILD_HD", build.thisBuildIsForHD);
			buildForHD = build.thisBuildIsForHD;
			print("ImmunityEngine: Saving Template - BUILD_HD: " + build.thisBuildIsForHD);
			this.SaveBool("BUILD_DESKTOP", build.thisBuildIsForDesktops);
			buildForDesktops = build.thisBuildIsForDesktops;
			print("ImmunityEngine: Saving Template - BUILD_DESKTOP: " + build.thisBuildIsForDesktops);
			this.SaveBool("BUILD_ANDROID", build.thisBuildIsForAndroid);
			buildForAndroid = build.thisBuildIsForAndroid;
			print("ImmunityEngine: Saving Template - BUILD_ANDROID: " + build.thisBuildIsForAndroid);
			this.SaveBool("USE_ADS", build.usingAds);
			useAds = build.usingAds;
			print("ImmunityEngine: Saving Template - USE_ADS: " + build.usingAds);
			this.SaveBool("USE_LOCALIZATION", build.usingLocalizations);
			useLocalizations = build.usingLocalizations;
			print("ImmunityEngine: Saving Template - USE_LOCALIZATION: " + build.usingLocalizations);
			// Language flags are stored separately; only enabled languages get a key.
			this.SaveLanguages();
			// The debug device flags are stored only in the editor, because device builds clear
			// them later anyway.
			if (Application.isEditor)
			{
				this.SaveBool("DEBUG_IPHONE3G", devices.debugForIPhone3);
				debugiPhone3 = devices.debugForIPhone3;
				print("ImmunityEngine: Saving Template - DEBUG_IPHONE3G: " + devices.debugForIPhone3);
				this.SaveBool("DEBUG_IPHONE4G", devices.debugForIPhone4);
				debugiPhone4 = devices.debugForIPhone4;
				print("ImmunityEngine: Saving Template - DEBUG_IPHONE4G: " + devices.debugForIPhone4);
				this.SaveBool("DEBUG_IPAD", devices.debugForIPad);
				debugiPad = devices.debugForIPad;
				print("ImmunityEngine: Saving Template - DEBUG_IPAD: " + devices.debugForIPad);
			}
		}
		else
		{
			// Each flag is read back only when its key exists; otherwise the inspector value stays
			// as it is.
			if (PlayerPrefs.HasKey("BUILD_HD"))
			{
				build.thisBuildIsForHD = this.LoadBool("BUILD_HD");
				buildForHD = this.LoadBool("BUILD_HD");
			}
			if (PlayerPrefs.HasKey("BUILD_DESKTOP"))
			{
				build.thisBuildIsForDesktops = this.LoadBool("BUILD_DESKTOP");
				buildForDesktops = this.LoadBool("BUILD_DESKTOP");
			}
			if (PlayerPrefs.HasKey("BUILD_ANDROID"))
			{
				build.thisBuildIsForAndroid = this.LoadBool("BUILD_ANDROID");
				buildForAndroid = this.LoadBool("BUILD_ANDROID");
			}
			if (PlayerPrefs.HasKey("USE_ADS"))
			{
				build.usingAds = this.LoadBool("USE_ADS");
				useAds = this.LoadBool("USE_ADS");
			}
			if (PlayerPrefs.HasKey("USE_LOCALIZATION"))
			{
				build.usingLocalizations = this.LoadBool("USE_LOCALIZATION");
				useLocalizations = this.LoadBool("USE_LOCALIZATION");
			}
			this.LoadLanguages();
			if (Application.isEditor)
			{
				if (PlayerPrefs.HasKey("DEBUG_IPHONE3G"))
				{
					devices.debugForIPhone3 = this.LoadBool("DEBUG_IPHONE3G");
					debugiPhone3 = this.LoadBool("DEBUG_IPHONE3G");
				}
				if (PlayerPrefs.HasKey("DEBUG_IPHONE4G"))
				{
					devices.debugForIPhone4 = this.LoadBool("DEBUG_IPHONE4G");
					debugiPhone4 = this.LoadBool("DEBUG_IPHONE4G");
				}
				if (PlayerPrefs.HasKey("DEBUG_IPAD"))
				{
					devices.debugForIPad = this.LoadBool("DEBUG_IPAD");
					debugiPad = this.LoadBool("DEBUG_IPAD");
				}
			}
		}
		// Falls back to the current static value when no PUBLISHER key was written.
		publisher = PlayerPrefs.GetString("PUBLISHER", publisher);
		if (Application.isEditor)
		{
			// In the editor, a non-desktop build with no debug device picked defaults to
			// simulating an iPhone 3, so the device branches below always see a target.
			if (!devices.debugForIPad && !devices.debugForIPhone4 && !devices.debugForIPhone3 && !build.thisBuildIsForDesktops) devices.debugForIPhone3 = true;
			debugiPad = devices.debugForIPad;
			debugiPhone4 = devices.debugForIPhone4;
			debugiPhone3 = devices.debugForIPhone3;
			buildForDesktops = build.thisBuildIsForDesktops;
			if (Application.isEditor) useKeyboard = devices.forceUseKeboard;
			else useKeyboard = false;
		}
		else
		{
			// Device builds ignore every debug device flag and keyboard forcing.
			devices.debugForIPhone3 = false;
			devices.debugForIPhone4 = false;
			devices.debugForIPad = false;
			debugiPad = false;
			debugiPhone4 = false;
			debugiPhone3 = false;
			useKeyboard = false;
		}
		// Desktop, iPhone 4 or iPad simulation turns HD on; an iPhone 3 simulation then turns it
		// off again, because that check runs second.
		if (build.thisBuildIsForDesktops || devices.debugForIPhone4 || devices.debugForIPad) build.thisBuildIsForHD = true;
		if (devices.debugForIPhone3) build.thisBuildIsForHD = false;
		buildForHD = build.thisBuildIsForHD;
		buildForDesktops = build.thisBuildIsForDesktops;
		pauseGame = false;
		pauseScreenVisible = false;
		pauseGame = false;
		pauseScreenVisible = false;
		// Stores the prefabs in static fields so other scripts can reach them without a reference
		// to this component.
		gameOver = gameOverPrefab;
		ninjaVictory = ninjaVictoryPrefab;
		useGUILayout = false;
		if (!Application.isEditor)
		{
			devices.debugForIPad = false;
			debugiPad = false;
		}
		notifications.isActive = false;
		// The desktop case is settled before the chain below, and the chain checks it again first,
		// so a desktop build never reaches the Android or iOS tests.
		if (buildForDesktops)
		{
			currentiPhoneGeneration = "Desktop";
			deviceClass = DeviceClass.Desktop;
			usingOlderDevice = false;
			SlowDownGame();
		}
		// Sets the screen sleep timeout through Unity's Screen.sleepTimeout.
		Screen.sleepTimeout = 0;
		if (buildForDesktops)
		{
			currentiPhoneGeneration = "Desktop";
			deviceClass = DeviceClass.Desktop;
			usingOlderDevice = false;
			SlowDownGame();
		}
		else if (buildForAndroid)
		{
			// Each listed Android resolution, and any unlisted one, ends with the same result:
			// HiRes class and not an older device.
			if (Screen.width == 800 && Screen.height == 480)
			{
				currentiPhoneGeneration = "Android";
				deviceClass = DeviceClass.HiRes;
				usingOlderDevice = false;
				SlowDownGame();
			}
			else if (Screen.width == 854 && Screen.height == 480)
			{
				currentiPhoneGeneration = "Android";
				deviceClass = DeviceClass.HiRes;
				usingOlderDevice = false;
				SlowDownGame();
			}
			else if (Screen.width == 960 && Screen.height == 540)
			{
				currentiPhoneGeneration = "Android";
				deviceClass = DeviceClass.HiRes;
				usingOlderDevice = false;
				SlowDownGame();
			}
			else if (Screen.width == 1024 && Screen.height == 580)
			{
				currentiPhoneGeneration = "Android";
				deviceClass = DeviceClass.HiRes;
				usingOlderDevice = false;
				SlowDownGame();
			}
			else if (Screen.width == 1024 && Screen.height == 600)
			{
				currentiPhoneGeneration = "Android";
				deviceClass = DeviceClass.HiRes;
				usingOlderDevice = false;
				SlowDownGame();
			}
			else
			{
				print("ImmunityEngine: Android Device unknown, setting default tablet mode.");
				currentiPhoneGeneration = "Android";
				deviceClass = DeviceClass.HiRes;
				usingOlderDevice = false;
				SlowDownGame();
			}
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPhone)
		{
			currentiPhoneGeneration = "iPhone2G";
			deviceClass = DeviceClass.Legacy;
			usingOlderDevice = true;
			SlowDownGame();
			buildForHD = false;
			print("ImmunityEngine: Disabling HD Flag");
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPhone3G || debugiPhone3)
		{
			currentiPhoneGeneration = "iPhone3G";
			deviceClass = DeviceClass.Legacy;
			usingOlderDevice = true;
			SlowDownGame();
			if (debugiPhone3) print("ImmunityEngine: Debugging iPhone3");
			buildForHD = false;
			print("ImmunityEngine: Disabling HD Flag");
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPhone3GS)
		{
			currentiPhoneGeneration = "iPhone3GS";
			deviceClass = DeviceClass.Standard;
			SlowDownGame();
			buildForHD = false;
			print("ImmunityEngine: Disabling HD Flag");
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPhone4 || debugiPhone4)
		{
			currentiPhoneGeneration = "iPhone4";
			deviceClass = DeviceClass.HiRes;
			SlowDownGame();
			if (debugiPhone4) print("ImmunityEngine: Debugging iPhone4");
		}
		else if (Screen.width == 960 && Screen.height == 640)
		{
			currentiPhoneGeneration = "iPhone4";
			deviceClass = DeviceClass.HiRes;
			SlowDownGame();
			if (debugiPhone4) print("ImmunityEngine: Debugging unknown Retina Display - Setting Up As iPhone4");
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen)
		{
			currentiPhoneGeneration = "iPod1G";
			deviceClass = DeviceClass.Legacy;
			usingOlderDevice = true;
			SlowDownGame();
			buildForHD = false;
			print("ImmunityEngine: Disabling HD Flag");
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen)
		{
			currentiPhoneGeneration = "iPod2G";
			deviceClass = DeviceClass.Legacy;
			usingOlderDevice = true;
			SlowDownGame();
			buildForHD = false;
			print("ImmunityEngine: Disabling HD Flag");
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPodTouch3Gen)
		{
			currentiPhoneGeneration = "iPod3G";
			deviceClass = DeviceClass.Standard;
			SlowDownGame();
			buildForHD = false;
			print("ImmunityEngine: Disabling HD Flag");
		}
		else if (iPhoneSettings.generation == iPhoneGeneration.iPodTouch4Gen)
		{
			currentiPhoneGeneration = "iPod4G";
			deviceClass = DeviceClass.HiRes;
			SlowDownGame();
		}
		else if (SystemInfo.deviceModel == "iPad" || debugiPad)
		{
			currentiPhoneGeneration = "iPad";
			deviceClass = DeviceClass.HiRes;
			SlowDownGame();
			if (debugiPad) print("ImmunityEngine: Debugging iPad");
		}
		else
		{
			currentiPhoneGeneration = "Unknown";
			deviceClass = DeviceClass.HiRes;
			SlowDownGame();
		}
		debug.currentiPhoneGeneration = currentiPhoneGeneration;
		debug.usingOlderDevice = usingOlderDevice;
		print("ImmunityEngine - BuildForDesktops = " + buildForDesktops);
		print("ImmunityEngine - usingOlderDevice = " + usingOlderDevice);
		iPhoneKeyboard.autorotateToPortrait = false;
		iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
		iPhoneKeyboard.autorotateToLandscapeLeft = false;
		iPhoneKeyboard.autorotateToLandscapeRight = false;
		// Desktop builds always end up with the standard time as their reference speed.
		if (buildForDesktops || build.thisBuildIsForDesktops) originalRuntimeSpeed = gameTime.standardTime;
		sandboxPurchases = purchases.useSandbox;
		purchaseInProgress = false;
		// Places the last click well before startup, so the time since the last click starts out
		// large.
		lastClick = -100f;
		BlockDoubleClick = 0f;
		// Localization runs last, after the template load has set useLocalizations.
		Localize();
	}

	/// <summary>
	/// In FixedUpdate, Time.deltaTime returns the fixed timestep, so globalrotate is the sine of
	/// that step; for a 0.02 s step it is about 0.02.
	/// </summary>
	public virtual void FixedUpdate()
	{
		timenow = Time.realtimeSinceStartup;
		count = count + 1;
		// Trace: 10 becomes 11, which resets to 0, so count holds values from 0 to 10.
		if (count > 10) count = 0;
		globalrotate = Mathf.Sin(Time.deltaTime);
	}

	/// <summary>
	/// In the editor only, copies the static state into the debug object after each frame's
	/// updates.
	/// </summary>
	public virtual void LateUpdate()
	{
		if (Application.isEditor)
		{
			debug.timeNow = timenow;
			debug.count = count;
			debug.globalRotate = globalrotate;
			debug.originalRuntimeSpeed = originalRuntimeSpeed;
			debug.pauseGame = pauseGame;
			debug.pauseScreenVisible = pauseScreenVisible;
			debug.applicationGenuine = applicationGenuine;
			debug.BlockDoubleClick = BlockDoubleClick;
			debug.useAds = useAds;
			debug.buildForHD = buildForHD;
			debug.buildForDesktops = buildForDesktops;
			debug.debugiPad = debugiPad;
			debug.debugiPhone4 = debugiPhone4;
			debug.debugiPhone3 = debugiPhone3;
			debug.deviceClass = deviceClass;
			debug.sandboxPurchases = sandboxPurchases;
			debug.language = language;
		}
	}

	public virtual void Update()
	{
		// On older devices, forces a garbage collection every 30th frame.
		if (usingOlderDevice && Time.frameCount % 30 == 0) GC.Collect();
		// A click is recorded only when the block countdown has run out.
		if (Input.GetMouseButtonUp(0) && BlockDoubleClick <= 0) lastClick = Time.time;
		// Counts the block down by frame time and clamps it at zero, so an overshoot such as -0.01
		// becomes 0.
		if (!(BlockDoubleClick <= 0)) BlockDoubleClick -= Time.deltaTime;
		else BlockDoubleClick = 0;
		// Keeps the screen orientation matched to the device's landscape direction; portrait
		// orientations are ignored.
		if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft && Screen.orientation != ScreenOrientation.LandscapeLeft) Screen.orientation = ScreenOrientation.LandscapeLeft;
		if (Input.deviceOrientation == DeviceOrientation.LandscapeRight && Screen.orientation != ScreenOrientation.LandscapeRight) Screen.orientation = ScreenOrientation.LandscapeRight;
		// notifications.check is a countdown; queued work is checked only when it reaches zero.
		if (!(notifications.check <= 0)) notifications.check = notifications.check - Time.deltaTime;
		else
		{
			// After the first 3 seconds, a queued notification is shown only if none is active.
			// The key is deleted after use, so each message appears once.
			if (!(Time.time <= 3) && !notifications.isActive && PlayerPrefs.HasKey("AUTO_ENGINE_NOTIFICATION"))
			{
				GameObject notificationPrefab = (GameObject)Resources.Load(notifications.getPrefabPath());
				GameObject notificationObject = (GameObject)Instantiate(notificationPrefab);
				Notification notification = (Notification)notificationObject.GetComponent(typeof(Notification));
				notification.theStringLineA = PlayerPrefs.GetString("AUTO_ENGINE_NOTIFICATION");
				PlayerPrefs.DeleteKey("AUTO_ENGINE_NOTIFICATION");
				print("ImmunityEngine: setup AUTO_ENGINE_NOTIFICATION");
			}
			// A queued social post is sent only on levels that allow it.
			if (!(Time.time <= 3) && social.allowSocialNetworkingOnThisLevel && PlayerPrefs.HasKey("SOCIAL_POST")) SocialPost();
			// Checks every 3 seconds during the first 10 seconds of play, then every 6 seconds.
			if (!(Time.time >= 10)) notifications.check = 3;
			else notifications.check = 6;
		}
	}

	/// <summary>
	/// Sets Time.timeScale and originalRuntimeSpeed together, using the reduced value when
	/// usingOlderDevice is already true.
	/// </summary>
	public virtual void SlowDownGame()
	{
		if (usingOlderDevice)
		{
			Time.timeScale = gameTime.timeReductionForOlderDevices;
			originalRuntimeSpeed = gameTime.timeReductionForOlderDevices;
		}
		else
		{
			Time.timeScale = gameTime.standardTime;
			originalRuntimeSpeed = gameTime.standardTime;
		}
	}

	public virtual void SaveBool(string name, bool value)
	{
		// Booleans are stored as the integers 1 and 0.
		PlayerPrefs.SetInt(name, (!value ? 0 : 1));
	}

	public virtual bool LoadBool(string name)
	{
		// Only a stored 1 reads as true; a missing key gives PlayerPrefs' default of 0, so it
		// reads as false.
		return PlayerPrefs.GetInt(name) == 1;
	}

	/// <summary>
	/// Unlike the one-argument form, a missing key returns defaultValue instead of false.
	/// </summary>
	public virtual bool LoadBool(string name, bool defaultValue)
	{
		bool result;
		if (PlayerPrefs.HasKey(name)) result = LoadBool(name);
		else result = defaultValue;
		return result;
	}

	/// <summary>
	/// Formats whole seconds as m:ss; for example, 125 gives minutes 2 and seconds 5, shown as
	/// 2:05. Minutes are not capped, so 3600 gives 60:00. For -5, Floor gives -1 minutes and 55
	/// seconds, shown as -1:55.
	/// </summary>
	public static string SecsToTimeString(int secs)
	{
		int minutes = (int)Mathf.Floor(secs * 1f / 60f);
		int seconds = secs - minutes * 60;
		string secondsText = null;
		// Pads single-digit seconds with a leading zero.
		if (seconds.ToString().Length == 1) secondsText = "0" + seconds;
		else secondsText = seconds.ToString();
		return minutes + ":" + secondsText;
	}

	/// <summary>
	/// Update shows a queued notification only while this flag is false.
	/// </summary>
	public virtual void SetNotification(bool flag)
	{
		notifications.isActive = flag;
	}

	/// <summary>
	/// A coroutine, so it has to be started with StartCoroutine; it waits the given number of
	/// seconds before unloading unused assets.
	/// </summary>
	public static IEnumerator FreeUpMemory(float AfterHowManySecs)
	{
		print("ImmunityEngine - FreeUpMemory Function Started");
		yield return new WaitForSeconds(AfterHowManySecs);
		Resources.UnloadUnusedAssets();
		print("ImmunityEngine - FreeUpMemory Function Ended");
	}

	/// <summary>
	/// Debug language labels are drawn only when the debug object asks for them.
	/// </summary>
	public virtual void OnGUI()
	{
		if (!applicationGenuine)
		{
			GUI.Label(new Rect(10f, 10f, 400f, 20f), "GAME CRACKED");
			GUI.Label(new Rect(10f, 35f, 400f, 20f), "Illegal Application Modification detected");
		}
		if (debug.guiShowLanguage)
		{
			GUI.Label(new Rect(10f, 10f, 400f, 20f), "ImmunityEngine.language = " + language);
			GUI.Label(new Rect(10f, 35f, 400f, 20f), "Unity System Language = " + Application.systemLanguage.ToString());
		}
	}

	public virtual void SaveIAP(string key)
	{
	}

	/// <summary>
	/// Success needs a non-empty current key and a true result. A true result with an empty key
	/// shows neither alert, and only a false result shows the failure alert.
	/// </summary>
	public virtual void ValidateIAP(bool result)
	{
		bool expectedResult = true;
		print(gameObject.name + " - ValidateIAP " + purchases.currentKey + ": " + result);
		if (purchases.currentKey != string.Empty && result == expectedResult)
		{
			print("Validation Successful!");
			// The purchase is saved as a bool key named after the product, and only once; a repeat
			// validation only logs.
			if (!PlayerPrefs.HasKey(purchases.currentKey))
			{
				print("Saving key: " + purchases.currentKey);
				this.SaveBool(purchases.currentKey, true);
			}
			else print("Key: " + purchases.currentKey + " already exists!");
			// If a level select object is in the scene, its lock state is refreshed so the
			// purchase takes effect at once.
			if (GameObject.Find("Level Select") != null)
			{
				LevelSelectTransitions levelSelectTransitions = (LevelSelectTransitions)GameObject.Find("Level Select").GetComponent(typeof(LevelSelectTransitions));
				levelSelectTransitions.CheckIfLocked();
			}
			// The analytics event is skipped for sandbox purchases.
			if (!sandboxPurchases) Flurry.LogEvent("In-App Purchases", "IAP Verification Successful - Product: " + purchases.currentKey, SystemInfo.deviceUniqueIdentifier.ToString());
			EtceteraBinding.showAlertWithTitleMessageAndButton("Purchase Successful", "The Ninja thanks you for your purchase!", "Punga!");
		}
		else if (!result)
		{
			print("Validation of this purchase Failed.");
			EtceteraBinding.showAlertWithTitleMessageAndButton("Cannot Complete Purchase", "Validation of this purchase Failed, the In-App Purchase was not successful. Please Try Again.", "OK");
		}
		// Every outcome clears the current key and the in-progress flag, so a new purchase can
		// start.
		purchases.currentKey = string.Empty;
		purchaseInProgress = false;
	}

	/// <summary>
	/// Like FailedIAP, this resets the purchase state before the alert is shown; only the alert
	/// text differs.
	/// </summary>
	public virtual void CancelIAP(string theError)
	{
		print(gameObject.name + " - CancelIAP Message: " + theError);
		purchases.currentKey = string.Empty;
		purchaseInProgress = false;
		EtceteraBinding.showAlertWithTitleMessageAndButton("Purchase Cancelled", "The connection to the server was terminated. The In-App Purchase was not successful. Please Try Again.", "OK");
	}

	public virtual void FailedIAP(string theError)
	{
		print(gameObject.name + " - FailedIAP Message: " + theError);
		purchases.currentKey = string.Empty;
		purchaseInProgress = false;
		EtceteraBinding.showAlertWithTitleMessageAndButton("Purchase Failed", theError, "OK");
	}

	/// <summary>
	/// Reads and deletes the queued message, then posts it to each service whose login or session
	/// is active. The message is consumed even when neither service is logged in.
	/// </summary>
	public virtual void SocialPost()
	{
		bool twitterLoggedIn = TwitterAndroid.isLoggedIn();
		bool facebookSessionValid = FacebookAndroid.isSessionValid();
		string message = string.Empty;
		if (PlayerPrefs.HasKey("SOCIAL_POST"))
		{
			message = PlayerPrefs.GetString("SOCIAL_POST");
			PlayerPrefs.DeleteKey("SOCIAL_POST");
		}
		// An empty or missing message posts nothing.
		if (message != string.Empty)
		{
			if (twitterLoggedIn)
			{
				TwitterAndroid.postUpdate("#NinjaGuy - " + message + " - www.game-site.example");
				Flurry.LogEvent("Social Networking", "Twitter - posted to user's wall", "true");
			}
			if (facebookSessionValid)
			{
				FacebookAndroid.showPostMessageDialogWithOptions("http://www.game-site.example", message, "http://www.game-site.example/social/appicon_90.png", "NinjaGuy For Android");
				Flurry.LogEvent("Social Networking", "Facebook - posted to user's wall", "true");
			}
		}
		else print(gameObject.name + ": SocialPost skipped because no message was setup.");
	}

	/// <summary>
	/// Works only when localizations are on. On a device the language comes from
	/// Application.systemLanguage; in the editor it comes from the build's debug language, or
	/// English when that is set to AutoDetect.
	/// </summary>
	public virtual void Localize()
	{
		if (useLocalizations)
		{
			language = Application.systemLanguage.ToString();
			if (Application.isEditor)
			{
				if (build.useLanugage != DebugLanguage.AutoDetect) language = build.useLanugage.ToString();
				else language = "English";
			}
			// Maps the raw name or code to one of the supported language names.
			language = LanguageCodeToString(language);
			print("ImmunityEngine - Language: " + language);
			// Each object tagged Unicode may carry a localization component, a resolution
			// component or both, and SetupUnicode is called on each one found.
			GameObject[] unicodeObjects = GameObject.FindGameObjectsWithTag("Unicode");
			if (unicodeObjects.Length > 0)
			{
				DeleteDependingOnLocalization deleteDependingOnLocalization;
				DeleteDependingOnResolution deleteDependingOnResolution;
				int index = 0;
				while (index < unicodeObjects.Length)
				{
					if (unicodeObjects[index] != null && unicodeObjects[index].GetComponent(typeof(DeleteDependingOnLocalization)) != null)
					{
						deleteDependingOnLocalization = (DeleteDependingOnLocalization)unicodeObjects[index].GetComponent(typeof(DeleteDependingOnLocalization));
						deleteDependingOnLocalization.SetupUnicode();
					}
					if (unicodeObjects[index] != null && unicodeObjects[index].GetComponent(typeof(DeleteDependingOnResolution)) != null)
					{
						deleteDependingOnResolution = (DeleteDependingOnResolution)unicodeObjects[index].GetComponent(typeof(DeleteDependingOnResolution));
						deleteDependingOnResolution.SetupUnicode();
					}
					index = index + 1;
				}
			}
		}
		else print("ImmunityEngine: Localizations Disabled");
	}

	/// <summary>
	/// Matching ignores case, and the input may be a short code, a longer code or a full name; for
	/// example, zh-Hans becomes Chinese. Any unmatched value, including an empty string, falls back
	/// to English.
	/// </summary>
	public virtual string LanguageCodeToString(string code)
	{
		print("ImmunityEngine - Converting Language Code: " + code);
		return (code.ToLower() == "en" || code.ToLower() == "eng" || code.ToLower() == "english" ? "English" : (code.ToLower() == "zh" || code.ToLower() == "zho" || code.ToLower() == "chi" || code.ToLower() == "zh-hans" || code.ToLower() == "zho +" || code.ToLower() == "zho+" || code.ToLower() == "chinese" ? "Chinese" : (code.ToLower() == "ko" || code.ToLower() == "kor" || code.ToLower() == "kur" || code.ToLower() == "kua" || code.ToLower() == "korean" ? "Korean" : (code.ToLower() == "ja" || code.ToLower() == "jpn" || code.ToLower() == "japanese" ? "Japanese" : (code.ToLower() == "gsw" || code.ToLower() == "de" || code.ToLower() == "deu" || code.ToLower() == "ger" || code.ToLower() == "german" ? "German" : (code.ToLower() == "fr" || code.ToLower() == "fra" || code.ToLower() == "fre" || code.ToLower() == "french" ? "French" : (code.ToLower() == "spa" || code.ToLower() == "es" || code.ToLower() == "spanish" ? "Spanish" : "English")))))));
	}

	/// <summary>
	/// Removes every language key, then writes keys only for enabled languages, so a missing key
	/// means disabled.
	/// </summary>
	public virtual void SaveLanguages()
	{
		if (PlayerPrefs.HasKey("LANGUAGES_ENGLISH")) PlayerPrefs.DeleteKey("LANGUAGES_ENGLISH");
		if (PlayerPrefs.HasKey("LANGUAGES_SPANISH")) PlayerPrefs.DeleteKey("LANGUAGES_SPANISH");
		if (PlayerPrefs.HasKey("LANGUAGES_GERMAN")) PlayerPrefs.DeleteKey("LANGUAGES_GERMAN");
		if (PlayerPrefs.HasKey("LANGUAGES_FRENCH")) PlayerPrefs.DeleteKey("LANGUAGES_FRENCH");
		if (PlayerPrefs.HasKey("LANGUAGES_CHINESE")) PlayerPrefs.DeleteKey("LANGUAGES_CHINESE");
		if (PlayerPrefs.HasKey("LANGUAGES_KOREAN")) PlayerPrefs.DeleteKey("LANGUAGES_KOREAN");
		if (PlayerPrefs.HasKey("LANGUAGES_JAPANESE")) PlayerPrefs.DeleteKey("LANGUAGES_JAPANESE");
		if (build.languages.english) this.SaveBool("LANGUAGES_ENGLISH", build.languages.english);
		if (build.languages.spanish) this.SaveBool("LANGUAGES_SPANISH", build.languages.spanish);
		if (build.languages.german) this.SaveBool("LANGUAGES_GERMAN", build.languages.german);
		if (build.languages.french) this.SaveBool("LANGUAGES_FRENCH", build.languages.french);
		if (build.languages.chinese) this.SaveBool("LANGUAGES_CHINESE", build.languages.chinese);
		if (build.languages.korean) this.SaveBool("LANGUAGES_KOREAN", build.languages.korean);
		if (build.languages.japanese) this.SaveBool("LANGUAGES_JAPANESE", build.languages.japanese);
	}

	/// <summary>
	/// Mirrors SaveLanguages: a missing key sets that language to false instead of keeping the
	/// inspector value.
	/// </summary>
	public virtual void LoadLanguages()
	{
		if (PlayerPrefs.HasKey("LANGUAGES_ENGLISH"))
		{
			build.languages.english = this.LoadBool("LANGUAGES_ENGLISH");
			if (!Application.isEditor) print("ImmunityEngine - Localization: English Enabled: " + build.languages.english);
		}
		else build.languages.english = false;
		if (PlayerPrefs.HasKey("LANGUAGES_SPANISH"))
		{
			build.languages.spanish = this.LoadBool("LANGUAGES_SPANISH");
			if (!Application.isEditor) print("ImmunityEngine - Localization: Spanish Enabled: " + build.languages.spanish);
		}
		else build.languages.spanish = false;
		if (PlayerPrefs.HasKey("LANGUAGES_GERMAN"))
		{
			build.languages.german = this.LoadBool("LANGUAGES_GERMAN");
			if (!Application.isEditor) print("ImmunityEngine - Localization: German Enabled: " + build.languages.german);
		}
		else build.languages.german = false;
		if (PlayerPrefs.HasKey("LANGUAGES_FRENCH"))
		{
			build.languages.french = this.LoadBool("LANGUAGES_FRENCH");
			if (!Application.isEditor) print("ImmunityEngine - Localization: French Enabled: " + build.languages.french);
		}
		else build.languages.french = false;
		if (PlayerPrefs.HasKey("LANGUAGES_CHINESE"))
		{
			build.languages.chinese = this.LoadBool("LANGUAGES_CHINESE");
			if (!Application.isEditor) print("ImmunityEngine - Localization: Chinese Enabled: " + build.languages.chinese);
		}
		else build.languages.chinese = false;
		if (PlayerPrefs.HasKey("LANGUAGES_KOREAN"))
		{
			build.languages.korean = this.LoadBool("LANGUAGES_KOREAN");
			if (!Application.isEditor) print("ImmunityEngine - Localization: Korean Enabled: " + build.languages.korean);
		}
		else build.languages.korean = false;
		if (PlayerPrefs.HasKey("LANGUAGES_JAPANESE"))
		{
			build.languages.japanese = this.LoadBool("LANGUAGES_JAPANESE");
			if (!Application.isEditor) print("ImmunityEngine - Localization: Japanese Enabled: " + build.languages.japanese);
		}
		else build.languages.japanese = false;
	}
}
