/*
 * Opens the social/settings menu from the Escape key, a mouse click or a touch on settingsGui, and
 * pauses the game while it is open. Start takes SocialMenuScript and HideCursorScript from the
 * same GameObject. StartSettingsScreen enables the menu, sets Time.timeScale to 0, hides the
 * cursor script and sets the engine pause flags. escCooldown blocks reopening for a while after
 * each opening.
 */
using System;
using UnityEngine;

[Serializable]
public class SocialUpdateScript : MonoBehaviour
{
	private bool wasImmunityEnginePaused;
	public GUITexture settingsGui;
	public float buttonVisibility = 0.4f;
	public float cooldown;
	public float escCooldown = 5f;
	private float rolloverCooldown = 0.25f;
	private SocialMenuScript theSocialScript;
	private HideCursorScript theHideCursorScript;

	public virtual void Start()
	{
		theSocialScript = (SocialMenuScript)GetComponent("SocialMenuScript");
		theHideCursorScript = (HideCursorScript)GetComponent("HideCursorScript");
	}

	public virtual void Update()
	{
		// && binds tighter than ||, so the hit test applies only to the click. Escape is read with
		// GetKey, so holding it keeps asking, and escCooldown stops repeats.
		if (Input.GetKey("escape") || Input.GetMouseButtonDown(0) && settingsGui.HitTest(Input.mousePosition))
			if (!ImmunityEngine.pauseScreenVisible && !ImmunityEngine.purchaseInProgress && !(escCooldown > 0f))
				StartSettingsScreen();
		// Counts down per frame, not per second, so it also runs when timeScale is 0: from 5 to 0
		// takes 50 frames.
		if (escCooldown > 0f && !theSocialScript.enabled)
			escCooldown -= 0.1f;
		if (settingsGui != null)
			if (!(settingsGui.color.a < buttonVisibility) && !ImmunityEngine.pauseScreenVisible && !ImmunityEngine.purchaseInProgress)
			{
				int touchCount = Input.touchCount;
				if (touchCount >= 1 && ScreenController.fadeIn)
				{
					Touch touch = Input.GetTouch(0);
					if (Input.GetTouch(0).phase == TouchPhase.Began && settingsGui.HitTest(touch.position))
					{
						// Only the touch path sets the highlight cooldown.
						cooldown = rolloverCooldown;
						StartSettingsScreen();
					}
				}
			}
		// Same tint as IAP_Button: 0.8 while cooldown runs, 0.5 at rest.
		if (settingsGui != null)
			if (!(settingsGui.color.a <= 0f) && !ImmunityEngine.pauseScreenVisible && !ImmunityEngine.purchaseInProgress)
				if (!(cooldown <= 0f))
				{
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

	public virtual void StartSettingsScreen()
	{
		// The enabled guard means repeated calls while the menu is open change nothing.
		if (!theSocialScript.enabled)
		{
			theSocialScript.enabled = true;
			// Hands the menu the pause state from before it was opened, because pauseGame is
			// forced true below.
			theSocialScript.wasImmunityEnginePaused = ImmunityEngine.pauseGame;
			theSocialScript.escCooldown = 5f;
			Time.timeScale = 0f;
			theHideCursorScript.enabled = false;
			ImmunityEngine.pauseGame = true;
			ImmunityEngine.pauseScreenVisible = true;
			escCooldown = 5f;
		}
	}

	/// <summary>
	/// Stores true as 1 and false as 0.
	/// </summary>
	public virtual void SaveBool(string name, bool value)
	{
		PlayerPrefs.SetInt(name, !value ? 0 : 1);
	}

	/// <summary>
	/// Only a stored 1 reads as true: 2, 0 or a missing key (GetInt returns 0) read as false.
	/// </summary>
	public virtual bool LoadBool(string name)
	{
		int _value = PlayerPrefs.GetInt(name);
		return _value != 1 ? false : true;
	}

	/// <summary>
	/// Returns defaultValue only when the key is missing; otherwise the stored int decides.
	/// </summary>
	public virtual bool LoadBool(string name, bool defaultValue)
	{
		return !PlayerPrefs.HasKey(name) ? defaultValue : LoadBool(name);
	}

	/// <summary>
	/// Sends eventName and "true" to Flurry.LogEvent under the "Social Networking" event.
	/// </summary>
	public virtual void SUS_SocialNetworking(string eventName)
	{
		print(gameObject.name + " - Recieved Remote Flurry Function: (Social Networking) " + eventName + " -> Forwarding to Flurry.LogEvent");
		Flurry.LogEvent("Social Networking", eventName, "true");
	}

	public virtual void Main()
	{
	}
}
