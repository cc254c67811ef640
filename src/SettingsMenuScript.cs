/*
 * Draws a settings screen with a music-volume slider, an analytics toggle, and Cancel and OK
 * buttons, choosing one of three layouts on each OnGUI call by platform and screen width. Start
 * picks the language's texts and skins once, then doubles the sizes for wide screens. OnEnable
 * reloads the stored music and analytics values every time the screen is shown. Moving the slider
 * previews the volume at once; OK writes both values to PlayerPrefs, while Cancel puts the preview
 * volume back to the stored value. Either button unpauses the game through ImmunityEngine's static
 * flags, re-enables HideCursorScript and disables this component, which is how the screen closes.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class SettingsMenuScript : MonoBehaviour
{
	public GUISkin newSkin;

	public GUISkin hiResSkin;

	public Texture2D blackBackground;

	public Texture2D logoTexture;

	/// <summary>
	/// Window and button sizes in pixels; Start doubles all four on wide screens, and the Android
	/// layout overwrites the window pair with 800x480 on every draw.
	/// </summary>
	public int xWindowSize;

	public int yWindowSize;

	public int xButtonSize;

	public int yButtonSize;

	private int desktopSpace;

	/// <summary>
	/// Counted down by 0.1 per OnGUI call, not per second; escape closes the screen only once it
	/// reaches zero, and SettingsUpdateScript resets it to 5 each time the screen opens.
	/// </summary>
	public float escCooldown;

	/// <summary>
	/// Set by SettingsUpdateScript to the value ImmunityEngine.pauseGame had just before the screen
	/// opened.
	/// </summary>
	public bool wasImmunityEnginePaused;

	/// <summary>
	/// Optional source whose volume follows the slider at 65% scale; every use checks it for null
	/// first.
	/// </summary>
	public AudioSource previewAudio;

	/// <summary>
	/// Music volume from 0 to 1, edited by the slider and stored under SETTINGS_MUSIC.
	/// </summary>
	public float music;

	/// <summary>
	/// Analytics choice, stored as int 0 or 1 under SETTINGS_ANALYTICS.
	/// </summary>
	public bool flurry;

	/// <summary>
	/// Strings for the chosen language, set once by Localizations and read by all three layouts.
	/// </summary>
	private SettingsMenutexts texts;

	/// <summary>
	/// Per-language texts and skins; Localizations reads it once and then sets it to null.
	/// </summary>
	public SettingsMenuLocalizations localizations;

	/// <summary>
	/// Unity runs the constructor before it deserializes the component, so values saved with the
	/// scene override these defaults.
	/// </summary>
	public SettingsMenuScript()
	{
		xWindowSize = 370;
		yWindowSize = 260;
		xButtonSize = 260;
		yButtonSize = 50;
		escCooldown = 5f;
		music = 1f;
		flurry = true;
	}

	/// <summary>
	/// Localizations must run first: it may replace hiResSkin with the language's own skin, and the
	/// wide-screen check below then picks up that replacement and puts it into newSkin.
	/// </summary>
	public virtual void Start()
	{
		wasImmunityEnginePaused = false;
		Localizations();
		// Doubling happens once per Start, e.g. 370x260 becomes 740x520.
		if (Screen.width > 480 && hiResSkin != null)
		{
			newSkin = hiResSkin;
			xWindowSize = xWindowSize * 2;
			yWindowSize = yWindowSize * 2;
			xButtonSize = xButtonSize * 2;
			yButtonSize = yButtonSize * 2;
			// Resources.Load returns null when no asset exists at this path, which would leave
			// logoTexture null.
			logoTexture = (Texture2D)Resources.Load("UI/Menu UI/GUITextures/Hi Res/NinjaGuyTitle_HiRes");
		}
	}

	/// <summary>
	/// Called at the end of every OnGUI call, and Unity can call OnGUI several times per frame for
	/// layout, repaint and input events, so the cooldown of 5 lasts about 50 calls rather than a
	/// fixed time.
	/// </summary>
	public virtual void ReduceCooldown()
	{
		if (escCooldown > 0)
		{
			escCooldown -= 0.1f;
		}
	}

	/// <summary>
	/// Runs each time the component is enabled, so slider or toggle values left over after a Cancel
	/// are replaced by what was last saved; a missing key keeps the current field value.
	/// </summary>
	public virtual void OnEnable()
	{
		print("Settings Menu enabled - Loading values ..");
		if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
		{
			music = PlayerPrefs.GetFloat("SETTINGS_MUSIC");
		}
		if (PlayerPrefs.HasKey("SETTINGS_ANALYTICS"))
		{
			flurry = LoadBool("SETTINGS_ANALYTICS");
		}
	}

	public virtual void OnGUI()
	{
		// The Android branch always wins; otherwise the 480-pixel width threshold is the same one
		// Start uses, so the hi-res layout is drawn with the doubled sizes.
		GUI.skin = newSkin;
		Screen.showCursor = true;
		if (ImmunityEngine.buildForAndroid)
		{
			theSettingsMenuAndroid();
		}
		else if (Screen.width > 480)
		{
			theSettingsMenuHiRes();
		}
		else
		{
			theSettingsMenu();
		}
		ReduceCooldown();
	}

	/// <summary>
	/// Encodes a bool as int 0 or 1; SettingsUpdateScript uses the same encoding for the same key,
	/// so the two must change together.
	/// </summary>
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

	/// <summary>
	/// Only a stored 1 reads as true; a missing key gives GetInt's default of 0, so it reads as
	/// false.
	/// </summary>
	public virtual bool LoadBool(string name)
	{
		return PlayerPrefs.GetInt(name) == 1;
	}

	/// <summary>
	/// Tells a missing key apart from a stored 0, which the one-argument overload cannot do.
	/// </summary>
	public virtual bool LoadBool(string name, bool defaultValue)
	{
		if (!PlayerPrefs.HasKey(name))
		{
			return defaultValue;
		}
		return LoadBool(name);
	}

	/// <summary>
	/// Low-resolution layout, built from fixed pixel offsets inside a window centred by integer
	/// division: on a 480x320 screen the 370x260 group starts at (240-185, 160-130) = (55, 30).
	/// </summary>
	public virtual void theSettingsMenu()
	{
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackBackground, ScaleMode.StretchToFill, true, 0f);
		GUI.BeginGroup(new Rect(Screen.width / 2 - xWindowSize / 2, Screen.height / 2 - yWindowSize / 2, xWindowSize, yWindowSize));
		GUI.Box(new Rect(0f, 0f, xWindowSize, yWindowSize), string.Empty);
		GUI.Label(new Rect(73f, 5f, 260f, 100f), logoTexture);
		// The area is inset 25 px on each side and starts 100 px down, below the logo label placed
		// at (73, 5).
		GUILayout.BeginArea(new Rect(25f, 100f, xWindowSize - 50, yWindowSize - 100));
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.Label(texts.music);
		music = GUILayout.HorizontalSlider(music, 0f, 1f, GUILayout.MinHeight(50f), GUILayout.MaxWidth(110f));
		if (previewAudio != null)
		{
			previewAudio.volume = 0.65f * music;
		}
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.Label(texts.developer, GUILayout.MaxWidth(110f));
		GUILayout.Space(5f);
		GUILayout.BeginHorizontal();
		flurry = GUILayout.Toggle(flurry, " " + texts.share, GUILayout.MaxWidth(80f));
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.Space(10f);
		GUILayout.BeginHorizontal();
		// Escape counts only after escCooldown runs out, so the key press that opened the screen
		// does not close it at once; GetKey reads the held state, not a fresh press.
		if (GUILayout.Button(texts.cancel) || (Input.GetKey("escape") && escCooldown <= 0f))
		{
			// Restores the speed kept in ImmunityEngine, undoing the zero time scale that
			// SettingsUpdateScript sets when it opens the screen.
			Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
			ImmunityEngine.pauseGame = false;
			ImmunityEngine.pauseScreenVisible = false;
			ImmunityEngine.BlockDoubleClick = 1;
			ImmunityEngine.lastClick = -100;
			// Disabling the SettingsMenuScript component stops its OnGUI, which removes the
			// screen, and HideCursorScript, turned off on opening, is turned back on.
			SettingsMenuScript settingsMenuScript = (SettingsMenuScript)GetComponent("SettingsMenuScript");
			settingsMenuScript.enabled = false;
			HideCursorScript hideCursorScript = (HideCursorScript)GetComponent("HideCursorScript");
			hideCursorScript.enabled = true;
			// The slider preview may have changed the live volume, so Cancel sets it back from the
			// stored value; the music field is left as is and OnEnable reloads it next time.
			if (previewAudio != null)
			{
				if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
				{
					previewAudio.volume = 0.65f * PlayerPrefs.GetFloat("SETTINGS_MUSIC");
				}
			}
		}
		// Fixed gap that places OK at the right of the row.
		GUILayout.Space(95f);
		// OK leaves previewAudio at the previewed volume, which now equals 0.65 times the saved
		// value.
		if (GUILayout.Button(texts.ok))
		{
			Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
			// Both branches leave the key holding the current value; the same holds for the
			// analytics key below.
			if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
			{
				PlayerPrefs.DeleteKey("SETTINGS_MUSIC");
				PlayerPrefs.SetFloat("SETTINGS_MUSIC", music);
			}
			else
			{
				PlayerPrefs.SetFloat("SETTINGS_MUSIC", music);
			}
			if (PlayerPrefs.HasKey("SETTINGS_ANALYTICS"))
			{
				PlayerPrefs.DeleteKey("SETTINGS_ANALYTICS");
				SaveBool("SETTINGS_ANALYTICS", flurry);
			}
			else
			{
				SaveBool("SETTINGS_ANALYTICS", flurry);
			}
			ImmunityEngine.pauseGame = false;
			ImmunityEngine.pauseScreenVisible = false;
			ImmunityEngine.BlockDoubleClick = 2;
			ImmunityEngine.lastClick = -100;
			SettingsMenuScript settingsMenuScript = (SettingsMenuScript)GetComponent("SettingsMenuScript");
			settingsMenuScript.enabled = false;
			HideCursorScript hideCursorScript = (HideCursorScript)GetComponent("HideCursorScript");
			hideCursorScript.enabled = true;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUI.EndGroup();
	}

	/// <summary>
	/// Wide-screen layout with roughly doubled offsets and widths; the logo row is laid out with
	/// GUILayout inside the group, before the area whose controls start 240 px down.
	/// </summary>
	public virtual void theSettingsMenuHiRes()
	{
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackBackground, ScaleMode.StretchToFill, true, 0f);
		GUI.BeginGroup(new Rect(Screen.width / 2 - xWindowSize / 2, Screen.height / 2 - yWindowSize / 2, xWindowSize, yWindowSize));
		GUI.Box(new Rect(0f, 0f, xWindowSize, yWindowSize), string.Empty);
		GUILayout.Space(10f);
		GUILayout.BeginHorizontal();
		GUILayout.Space(100f);
		GUILayout.Label(logoTexture);
		GUILayout.EndHorizontal();
		GUILayout.Space(30f);
		GUILayout.BeginArea(new Rect(50f, 240f, xWindowSize - 50, yWindowSize - 100));
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.Label(texts.music);
		music = GUILayout.HorizontalSlider(music, 0f, 1f, GUILayout.MinHeight(100f), GUILayout.MaxWidth(200f));
		if (previewAudio != null)
		{
			// Previews at 65% of the slider value, as Cancel restores 65% of the stored value.
			previewAudio.volume = 0.65f * music;
		}
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.Label(texts.developer, GUILayout.MaxWidth(250f));
		GUILayout.Space(5f);
		GUILayout.BeginHorizontal();
		flurry = GUILayout.Toggle(flurry, " " + texts.share, GUILayout.MaxWidth(160f));
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.BeginHorizontal();
		if (GUILayout.Button(texts.cancel) || (Input.GetKey("escape") && escCooldown <= 0f))
		{
			Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
			ImmunityEngine.pauseGame = false;
			ImmunityEngine.pauseScreenVisible = false;
			ImmunityEngine.BlockDoubleClick = 2;
			ImmunityEngine.lastClick = -100;
			SettingsMenuScript settingsMenuScript = (SettingsMenuScript)GetComponent("SettingsMenuScript");
			settingsMenuScript.enabled = false;
			HideCursorScript hideCursorScript = (HideCursorScript)GetComponent("HideCursorScript");
			hideCursorScript.enabled = true;
			if (previewAudio != null)
			{
				if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
				{
					previewAudio.volume = 0.65f * PlayerPrefs.GetFloat("SETTINGS_MUSIC");
				}
			}
		}
		// Wider fixed gap to match the doubled window, keeping OK at the right.
		GUILayout.Space(200f);
		if (GUILayout.Button(texts.ok))
		{
			Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
			if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
			{
				PlayerPrefs.DeleteKey("SETTINGS_MUSIC");
				PlayerPrefs.SetFloat("SETTINGS_MUSIC", music);
			}
			else
			{
				PlayerPrefs.SetFloat("SETTINGS_MUSIC", music);
			}
			if (PlayerPrefs.HasKey("SETTINGS_ANALYTICS"))
			{
				PlayerPrefs.DeleteKey("SETTINGS_ANALYTICS");
				SaveBool("SETTINGS_ANALYTICS", flurry);
			}
			else
			{
				SaveBool("SETTINGS_ANALYTICS", flurry);
			}
			ImmunityEngine.pauseGame = false;
			ImmunityEngine.pauseScreenVisible = false;
			ImmunityEngine.BlockDoubleClick = 2;
			ImmunityEngine.lastClick = -100;
			SettingsMenuScript settingsMenuScript = (SettingsMenuScript)GetComponent("SettingsMenuScript");
			settingsMenuScript.enabled = false;
			HideCursorScript hideCursorScript = (HideCursorScript)GetComponent("HideCursorScript");
			hideCursorScript.enabled = true;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUI.EndGroup();
	}

	/// <summary>
	/// Android layout: the window size is forced to 800x480 on every call, overriding whatever
	/// Start computed, and no analytics toggle is drawn.
	/// </summary>
	public virtual void theSettingsMenuAndroid()
	{
		xWindowSize = 800;
		yWindowSize = 480;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackBackground, ScaleMode.StretchToFill, true, 0f);
		GUI.BeginGroup(new Rect(Screen.width / 2 - xWindowSize / 2, Screen.height / 2 - yWindowSize / 2, xWindowSize, yWindowSize));
		GUI.Box(new Rect(0f, 0f, xWindowSize, yWindowSize), string.Empty);
		GUILayout.Space(10f);
		GUILayout.BeginHorizontal();
		// 800/2 - 256 = 144, which centres a 512-px-wide label in the 800-px window.
		GUILayout.Space(xWindowSize / 2 - 256);
		GUILayout.Label(logoTexture);
		GUILayout.EndHorizontal();
		GUILayout.Space(30f);
		GUILayout.BeginArea(new Rect(50f, 200f, xWindowSize - 50, yWindowSize - 200));
		GUILayout.BeginVertical();
		GUILayout.BeginHorizontal();
		GUILayout.BeginVertical();
		GUILayout.Label(texts.music);
		music = GUILayout.HorizontalSlider(music, 0f, 1f, GUILayout.MinHeight(100f), GUILayout.MaxWidth(200f));
		if (previewAudio != null)
		{
			previewAudio.volume = 0.65f * music;
		}
		GUILayout.EndVertical();
		GUILayout.FlexibleSpace();
		GUILayout.BeginVertical();
		GUILayout.Space(5f);
		GUILayout.BeginHorizontal();
		GUILayout.EndHorizontal();
		// With no toggle drawn, analytics is set to true on every draw, so OK always saves true
		// here.
		flurry = true;
		GUILayout.EndVertical();
		GUILayout.EndHorizontal();
		GUILayout.EndVertical();
		GUILayout.BeginHorizontal();
		if (GUILayout.Button(texts.cancel) || (Input.GetKey("escape") && escCooldown <= 0f))
		{
			Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
			ImmunityEngine.pauseGame = false;
			ImmunityEngine.pauseScreenVisible = false;
			ImmunityEngine.BlockDoubleClick = 2;
			ImmunityEngine.lastClick = -100;
			SettingsMenuScript settingsMenuScript = (SettingsMenuScript)GetComponent("SettingsMenuScript");
			settingsMenuScript.enabled = false;
			HideCursorScript hideCursorScript = (HideCursorScript)GetComponent("HideCursorScript");
			hideCursorScript.enabled = true;
			if (previewAudio != null)
			{
				if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
				{
					previewAudio.volume = 0.65f * PlayerPrefs.GetFloat("SETTINGS_MUSIC");
				}
			}
		}
		// Gap sized for the 800-px Android window, keeping OK at the right.
		GUILayout.Space(265f);
		if (GUILayout.Button(texts.ok))
		{
			Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
			if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
			{
				PlayerPrefs.DeleteKey("SETTINGS_MUSIC");
				PlayerPrefs.SetFloat("SETTINGS_MUSIC", music);
			}
			else
			{
				PlayerPrefs.SetFloat("SETTINGS_MUSIC", music);
			}
			if (PlayerPrefs.HasKey("SETTINGS_ANALYTICS"))
			{
				PlayerPrefs.DeleteKey("SETTINGS_ANALYTICS");
				SaveBool("SETTINGS_ANALYTICS", flurry);
			}
			else
			{
				SaveBool("SETTINGS_ANALYTICS", flurry);
			}
			ImmunityEngine.pauseGame = false;
			ImmunityEngine.pauseScreenVisible = false;
			ImmunityEngine.BlockDoubleClick = 2;
			ImmunityEngine.lastClick = -100;
			SettingsMenuScript settingsMenuScript = (SettingsMenuScript)GetComponent("SettingsMenuScript");
			settingsMenuScript.enabled = false;
			HideCursorScript hideCursorScript = (HideCursorScript)GetComponent("HideCursorScript");
			hideCursorScript.enabled = true;
		}
		GUILayout.EndHorizontal();
		GUILayout.EndArea();
		GUI.EndGroup();
	}

	/// <summary>
	/// Chooses the first language whose lowercase name matches ImmunityEngine.language and whose
	/// entry allows it; otherwise English, even when English itself is not allowed. For example,
	/// "French" with french.allowThisLanguage false falls through to English. Skins set on the
	/// entry replace the component's skins. It must run only once: it nulls localizations, so a
	/// second call would throw, and Resources.UnloadUnusedAssets can then free assets referenced
	/// only by the other languages.
	/// </summary>
	public virtual void Localizations()
	{
		if (ImmunityEngine.language.ToLower() == "english" && localizations.english.allowThisLanguage)
		{
			texts = localizations.english;
		}
		else if (ImmunityEngine.language.ToLower() == "chinese" && localizations.chinese.allowThisLanguage)
		{
			texts = localizations.chinese;
		}
		else if (ImmunityEngine.language.ToLower() == "korean" && localizations.korean.allowThisLanguage)
		{
			texts = localizations.korean;
		}
		else if (ImmunityEngine.language.ToLower() == "spanish" && localizations.spanish.allowThisLanguage)
		{
			texts = localizations.spanish;
		}
		else if (ImmunityEngine.language.ToLower() == "french" && localizations.french.allowThisLanguage)
		{
			texts = localizations.french;
		}
		else if (ImmunityEngine.language.ToLower() == "german" && localizations.german.allowThisLanguage)
		{
			texts = localizations.german;
		}
		else
		{
			texts = localizations.english;
		}
		if (texts.guiLowRes != null)
		{
			newSkin = texts.guiLowRes;
		}
		if (texts.guiHiRes != null)
		{
			hiResSkin = texts.guiHiRes;
		}
		localizations = null;
		Resources.UnloadUnusedAssets();
	}

	public virtual void Main()
	{
	}
}
