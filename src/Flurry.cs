/*
 * Manages Flurry analytics sessions on Android builds and sends startup, device and level-load
 * events. Start opens a session and calls Flurry_Start. Flurry_Start reads the analytics opt-in
 * through Setup, then logs the event groups enabled by startupEvents and trackThisLevel.
 * OnApplicationPause flips the shared static appIsPaused, ending the session on one call and
 * starting a new one on the next. A resume sets a flag that Update turns into a repeated
 * Flurry_Start with events tagged as resumed. The static LogEvent lets other code send a single
 * name/value event under the same opt-in preference.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Flurry : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances. Awake and Flurry_Start reset it to false, and OnApplicationPause
	/// flips it.
	/// </summary>
	public static bool appIsPaused;

	public flurryAPIKeys key;

	/// <summary>
	/// Editor-only copy of appIsPaused, updated in Update so it can be inspected on the instance.
	/// </summary>
	private bool debugAppIsPaused;

	private bool analyticsAllowed;

	/// <summary>
	/// Marks the next Level Loaded event as coming after a resume. Flurry_Start clears it once the
	/// events are sent.
	/// </summary>
	private bool ResumedFromPause;

	/// <summary>
	/// Set on the resume half of OnApplicationPause and consumed by the next Update.
	/// </summary>
	private bool resumed;

	public bool startupEvents;

	public bool trackPauseEvents;

	public bool trackThisLevel;

	public Flurry()
	{
		analyticsAllowed = true;
		trackPauseEvents = true;
		trackThisLevel = true;
	}

	static Flurry()
	{
	}

	/// <summary>
	/// Each call inverts appIsPaused. A call while unpaused ends the session; the next call starts
	/// a new one with the Android key and sets resumed for Update.
	/// </summary>
	public virtual void OnApplicationPause()
	{
		if (!appIsPaused)
		{
			appIsPaused = true;
			print("FLURRY: Application Paused");
			FlurryAndroid.onEndSession();
			print("FLURRY (ANDROID): Ending Session ..");
		}
		else
		{
			appIsPaused = false;
			resumed = true;
			print("FLURRY: Application Resumed");
			FlurryAndroid.onStartSession(key.android);
			print("FLURRY (ANDROID): Starting New Session ..");
		}
	}

	public virtual void Awake()
	{
		appIsPaused = false;
	}

	public virtual void Start()
	{
		FlurryAndroid.onStartSession(key.android);
		print("FLURRY (ANDROID): Setting up New Android Flurry Session.");
		Flurry_Start();
	}

	public virtual void Update()
	{
		// Runs once after a resume: it clears the resume flag and resends the startup and level
		// events tagged as resumed.
		if (resumed && trackPauseEvents)
		{
			resumed = false;
			ResumedFromPause = true;
			startupEvents = true;
			trackThisLevel = true;
			print("FLURRY: Application unpaused .. Restarting ..");
			Flurry_Start();
		}
		if (Application.isEditor)
		{
			debugAppIsPaused = appIsPaused;
		}
	}

	/// <summary>
	/// Does nothing outside Android builds. Setup must run first because it fills key.currentKey
	/// and analyticsAllowed, and those gate every event below.
	/// </summary>
	public virtual void Flurry_Start()
	{
		print("FLURRY: Flurry_Start()");
		if (ImmunityEngine.buildForAndroid)
		{
			appIsPaused = false;
			Setup();
			if (key.currentKey != string.Empty && analyticsAllowed)
			{
				// startupEvents is false unless it is set on the instance or set by Update after a
				// resume. In those cases the integrity, device and publisher groups are sent here.
				if (startupEvents)
				{
					print("FLURRY: Starting Flurry Session + ( " + key.currentKey + " )");
					FlurryAndroid.onStartSession(key.currentKey);
					bool isJailBroken = EtceteraTwoBinding.isJailBroken();
					bool isPlistPatched = EtceteraTwoBinding.isInfoPlistPatched();
					EtceteraTwoBinding.logInfoPlistFileSize();
					bool isCracked = EtceteraTwoBinding.isCracked();
					Dictionary<string, string> integrityInfo = new Dictionary<string, string>();
					integrityInfo.Add("Is Jailbroken?", isJailBroken.ToString());
					integrityInfo.Add("is Info.plist Patched?", isPlistPatched.ToString());
					integrityInfo.Add("Is Cracked?", isCracked.ToString());
					integrityInfo.Add("Unity is App Genuine?", ImmunityEngine.applicationGenuine.ToString());
					FlurryAndroid.logEvent("Application Integrity", integrityInfo);
					print("FLURRY: Sent Application Integrity");
					Dictionary<string, string> deviceInfo = new Dictionary<string, string>();
					deviceInfo.Add("Device Name", SystemInfo.deviceName.ToString());
					deviceInfo.Add("Device UDID", SystemInfo.deviceUniqueIdentifier.ToString());
					deviceInfo.Add("Device Model", SystemInfo.deviceModel.ToString());
					deviceInfo.Add("Device Generation", iPhoneSettings.generation.ToString());
					deviceInfo.Add("Device OS", SystemInfo.operatingSystem.ToString());
					deviceInfo.Add("Device System", SystemInfo.operatingSystem.ToString());
					deviceInfo.Add("Device Location Enabled", iPhoneSettings.locationServiceEnabledByUser.ToString());
					deviceInfo.Add("Device Location Status", iPhoneSettings.locationServiceStatus.ToString());
					deviceInfo.Add("Device Internet Reachability", Application.internetReachability.ToString());
					FlurryAndroid.logEvent("Device Info", deviceInfo);
					print("FLURRY: Sent Device Info");
					Dictionary<string, string> publisherInfo = new Dictionary<string, string>();
					publisherInfo.Add("Pubisher", ImmunityEngine.publisher);
					FlurryAndroid.logEvent("Publishers", publisherInfo);
					print("FLURRY: Sent Publisher Info");
				}
				// Resumed From Pause is true only on the first Flurry_Start after a resume,
				// because ResumedFromPause is reset just below.
				if (trackThisLevel)
				{
					Dictionary<string, string> levelInfo = new Dictionary<string, string>();
					levelInfo.Add("Level", Application.loadedLevelName);
					levelInfo.Add("Resumed From Pause", ResumedFromPause.ToString());
					FlurryAndroid.logEvent("Level Loaded", levelInfo);
					print("FLURRY: Logged Event - Level Loaded: " + Application.loadedLevelName);
				}
				ResumedFromPause = false;
			}
		}
	}

	/// <summary>
	/// An existing SETTINGS_ANALYTICS value wins. On first run the key is created as allowed, so
	/// analytics stay on until the preference is set to false.
	/// </summary>
	public virtual void Setup()
	{
		string buildMessage = null;
		if (ImmunityEngine.buildForAndroid)
		{
			buildMessage = "FLURRY: Android Build Detected";
			key.currentKey = key.android;
		}
		if (PlayerPrefs.HasKey("SETTINGS_ANALYTICS"))
		{
			analyticsAllowed = LoadBool("SETTINGS_ANALYTICS");
		}
		else
		{
			analyticsAllowed = true;
			SaveBool("SETTINGS_ANALYTICS", true);
		}
		print(buildMessage + " - analytics allowed: " + analyticsAllowed);
	}

	/// <summary>
	/// Booleans are stored as ints: 1 for true, 0 for false.
	/// </summary>
	public static void SaveBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, value ? 1 : 0);
	}

	/// <summary>
	/// A missing key reads as 0, and any stored value other than 1 reads as false.
	/// </summary>
	public static bool LoadBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}

	/// <summary>
	/// Returns defaultValue only when the key is absent; a stored 2 still reads as false.
	/// </summary>
	public static bool LoadBool(string name, bool defaultValue)
	{
		if (PlayerPrefs.HasKey(name))
		{
			return LoadBool(name);
		}
		return defaultValue;
	}

	/// <summary>
	/// Sends one event holding a single name/value pair. Every string must be non-null and
	/// non-empty, and the opt-in preference is read or created the same way as in Setup.
	/// </summary>
	public static void LogEvent(string eventGroup, string eventName, string theValue)
	{
		print("Flurry: Recieved Remote LogEvent Function For " + eventGroup + " / " + eventName + " / " + theValue);
		if (ImmunityEngine.buildForAndroid)
		{
			string apiKey = "YOUR_FLURRY_ANDROID_KEY";
			bool allowed = false;
			if (PlayerPrefs.HasKey("SETTINGS_ANALYTICS"))
			{
				allowed = LoadBool("SETTINGS_ANALYTICS");
			}
			else
			{
				allowed = true;
				SaveBool("SETTINGS_ANALYTICS", true);
			}
			if (apiKey != string.Empty && allowed && eventGroup != null && eventGroup != string.Empty && eventName != null && eventName != string.Empty && theValue != null && theValue != string.Empty)
			{
				Dictionary<string, string> eventData = new Dictionary<string, string>();
				eventData.Add(eventName, theValue);
				FlurryAndroid.logEvent(eventGroup, eventData);
				print("Flurry: Sent Remote LogEvent.");
			}
		}
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			print("Flurry: No Internet connection, skipping Remote LogEvent.");
		}
	}

	public virtual void Main()
	{
	}
}
