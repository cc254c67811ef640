/*
 * Opens the settings screen from escape, a mouse click or a first-finger tap on a GUITexture
 * button, and tints that button while it is pressed. Start seeds default PlayerPrefs values, music
 * 1 and analytics on, so the menu's OnEnable always finds both keys. Opening goes through
 * StartSettingsScreen, which enables SettingsMenuScript, zeroes the time scale and sets
 * ImmunityEngine's pause flags; the menu itself handles closing. Each side keeps its own escape
 * cooldown, so one held key press does not open and close the screen in turn.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class SettingsUpdateScript : MonoBehaviour
{
	private bool wasImmunityEnginePaused;

	public GUITexture settingsGui;

	/// <summary>
	/// Minimum button alpha at which taps are accepted.
	/// </summary>
	public float buttonVisibility;

	/// <summary>
	/// Seconds left of the pressed tint; a tap sets it to rolloverCooldown.
	/// </summary>
	public float cooldown;

	public float escCooldown;

	private float rolloverCooldown;

	private SettingsMenuScript theSettingsScript;

	private HideCursorScript theHideCursorScript;

	public SettingsUpdateScript()
	{
		buttonVisibility = 0.4f;
		escCooldown = 5f;
		rolloverCooldown = 0.25f;
	}

	public virtual void Start()
	{
		theSettingsScript = (SettingsMenuScript)GetComponent("SettingsMenuScript");
		theHideCursorScript = (HideCursorScript)GetComponent("HideCursorScript");
		if (!PlayerPrefs.HasKey("SETTINGS_MUSIC"))
		{
			PlayerPrefs.SetFloat("SETTINGS_MUSIC", 1f);
		}
		if (!PlayerPrefs.HasKey("SETTINGS_ANALYTICS"))
		{
			SaveBool("SETTINGS_ANALYTICS", true);
		}
	}

	public virtual void Update()
	{
		if (Input.GetKey("escape") || (Input.GetMouseButtonDown(0) && settingsGui.HitTest(Input.mousePosition)))
		{
			if (!ImmunityEngine.pauseScreenVisible && !ImmunityEngine.purchaseInProgress && escCooldown <= 0f)
			{
				StartSettingsScreen();
			}
		}
		// Counting down only while the menu is closed means about 50 frames must pass after
		// closing before escape can reopen it.
		if (escCooldown > 0f && !theSettingsScript.enabled)
		{
			escCooldown -= 0.1f;
		}
		if (settingsGui != null && settingsGui.color.a >= buttonVisibility && !ImmunityEngine.pauseScreenVisible && !ImmunityEngine.purchaseInProgress)
		{
			int touchCount = Input.touchCount;
			if (touchCount >= 1 && ScreenController.fadeIn)
			{
				Touch touch = Input.GetTouch(0);
				if (Input.GetTouch(0).phase == TouchPhase.Began && settingsGui.HitTest(touch.position))
				{
					cooldown = rolloverCooldown;
					StartSettingsScreen();
				}
			}
		}
		// Runs only while the menu is closed, so the pressed tint pauses while the screen is open
		// and finishes afterwards; alpha is never changed.
		if (settingsGui != null && settingsGui.color.a > 0f && !ImmunityEngine.pauseScreenVisible && !ImmunityEngine.purchaseInProgress)
		{
			if (cooldown > 0f)
			{
				// color is a struct property and returns a copy, so the copy is changed and written
				// back.
				Color color = settingsGui.color;
				color.r = 0.8f;
				color.g = 0.8f;
				color.b = 0.8f;
				settingsGui.color = color;
				cooldown -= Time.deltaTime;
			}
			else
			{
				Color color = settingsGui.color;
				color.r = 0.5f;
				color.g = 0.5f;
				color.b = 0.5f;
				settingsGui.color = color;
				cooldown = 0f;
			}
		}
	}

	public virtual void StartSettingsScreen()
	{
		// The guard keeps a second trigger from overwriting wasImmunityEnginePaused with the
		// already-paused state.
		if (!theSettingsScript.enabled)
		{
			theSettingsScript.enabled = true;
			theSettingsScript.wasImmunityEnginePaused = ImmunityEngine.pauseGame;
			// A fresh menu cooldown, so the escape press that opened the screen cannot also close
			// it.
			theSettingsScript.escCooldown = 5f;
			Time.timeScale = 0f;
			theHideCursorScript.enabled = false;
			ImmunityEngine.pauseGame = true;
			ImmunityEngine.pauseScreenVisible = true;
			escCooldown = 5f;
		}
	}

	public virtual void SaveBool(string name, bool value)
	{
		if (!value)
		{
			PlayerPrefs.SetInt(name, 0);
		}
		else
		{
			PlayerPrefs.SetInt(name, 1);
		}
	}

	public virtual bool LoadBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}

	public virtual bool LoadBool(string name, bool defaultValue)
	{
		if (!PlayerPrefs.HasKey(name))
		{
			return defaultValue;
		}
		return LoadBool(name);
	}

	public virtual void Main()
	{
	}
}
