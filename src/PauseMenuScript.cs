/*
 * Draws the pause menu with immediate-mode GUI over a stretched backdrop and picks a layout by
 * platform and screen width. Start copies the desktop flag, selects localized texts and skins, and
 * doubles the sizes on wide screens. OnGUI draws one layout and then ticks the Escape cooldown.
 * Resume comes from its button, or from holding Escape once the cooldown is spent. It restores the
 * time scale, flags the update script, disables this component and enables HideCursorScript.
 * Restart and main menu normally go through a yes/no confirmation driven by the restart and
 * mainmenu flags.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseMenuScript : MonoBehaviour
{
	private PauseUpdateScript thePauseUpdateScript;

	public GUISkin newSkin;

	public GUISkin hiResSkin;

	public Texture2D blackBackground;

	public Texture2D logoTexture;

	public int xWindowSize;

	public int yWindowSize;

	public int xButtonSize;

	public int yButtonSize;

	/// <summary>
	/// Vertical offset added to every button row. It stays 0 except in the Android layout, which
	/// sets it to 130.
	/// </summary>
	private int desktopSpace;

	/// <summary>
	/// Drops by 0.1 per OnGUI call, not per frame, so from 5 Escape is ignored for about 50 GUI
	/// calls. OnGUI can run several times in one frame.
	/// </summary>
	public float escCooldown;

	public bool wasImmunityEnginePaused;

	public bool buildForDesktops;

	/// <summary>
	/// Confirmation modes. Each flag is set only from the default view, so the buttons never set
	/// both at once.
	/// </summary>
	public bool restart;

	public bool mainmenu;

	private PauseMenutexts texts;

	public PauseMenuLocalizations localizations;

	public PauseMenuScript()
	{
		xWindowSize = 370;
		yWindowSize = 260;
		xButtonSize = 260;
		yButtonSize = 50;
		escCooldown = 5f;
	}

	public virtual void Start()
	{
		buildForDesktops = ImmunityEngine.buildForDesktops;
		wasImmunityEnginePaused = false;
		thePauseUpdateScript = (GetComponent(typeof(PauseUpdateScript)) as PauseUpdateScript);
		Localizations();
		// On a screen wider than 480 px, a 370x260 window becomes 740x520 and buttons become
		// 520x100. Localizations runs first, so a language's hi-res skin is the one swapped in
		// here.
		if (Screen.width > 480 && hiResSkin != null)
		{
			newSkin = hiResSkin;
			xWindowSize = xWindowSize * 2;
			yWindowSize = yWindowSize * 2;
			xButtonSize = xButtonSize * 2;
			yButtonSize = yButtonSize * 2;
			logoTexture = (Resources.Load("UI/Menu UI/GUITextures/Hi Res/NinjaGuyTitle_HiRes") as Texture2D);
		}
	}

	public virtual void ReduceCooldown()
	{
		if (!(escCooldown <= 0f))
		{
			escCooldown -= 0.1f;
		}
	}

	public virtual void OnGUI()
	{
		GUI.skin = newSkin;
		// The cursor is forced visible on every GUI call while this component is enabled.
		Screen.showCursor = true;
		// Android always gets its own layout whatever the width. Elsewhere, width above 480
		// selects the hi-res layout.
		if (ImmunityEngine.buildForAndroid)
		{
			thePauseMenuAndroid();
		}
		else if (Screen.width > 480)
		{
			thePauseMenuHiRes();
		}
		else
		{
			thePauseMenu();
		}
		// The cooldown ticks after drawing, so the first call at 5 still blocks Escape.
		ReduceCooldown();
	}

	public virtual void thePauseMenu()
	{
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackBackground, ScaleMode.StretchToFill, true, 0f);
		// Centres the window with integer division. For example, on an 800-wide screen, 400 -
		// 370/2 = 215.
		GUI.BeginGroup(new Rect(Screen.width / 2 - xWindowSize / 2, Screen.height / 2 - yWindowSize / 2, xWindowSize, yWindowSize));
		GUI.Box(new Rect(0f, 0f, xWindowSize, yWindowSize), string.Empty);
		GUI.Label(new Rect(73f, 5f, 260f, 100f), logoTexture);
		if (!restart && !mainmenu)
		{
			// Input.GetKey is true while the key is held, so holding Escape resumes as soon as the
			// cooldown reaches zero.
			if (GUI.Button(new Rect(55f, 100 + desktopSpace, xButtonSize, yButtonSize), texts.resume) || (Input.GetKey("escape") && !(escCooldown > 0f)))
			{
				Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
				if (thePauseUpdateScript != null)
				{
					thePauseUpdateScript.menuJustClosed = true;
				}
				ImmunityEngine.pauseScreenVisible = false;
				// Disabling this component stops OnGUI, which removes the menu. HideCursorScript
				// takes over afterwards.
				PauseMenuScript pauseMenuScript = GetComponent("PauseMenuScript") as PauseMenuScript;
				pauseMenuScript.enabled = false;
				HideCursorScript hideCursorScript = GetComponent("HideCursorScript") as HideCursorScript;
				hideCursorScript.enabled = true;
			}
			if (GUI.Button(new Rect(55f, 160 + desktopSpace, xButtonSize, yButtonSize), texts.restart))
			{
				restart = true;
			}
			if (GUI.Button(new Rect(55f, 220 + desktopSpace, xButtonSize, yButtonSize), texts.mainMenu))
			{
				mainmenu = true;
			}
		}
		else if (restart)
		{
			GUI.Label(new Rect(55f, 100 + desktopSpace, xButtonSize, yButtonSize), texts.restartThisLevel);
			if (GUI.Button(new Rect(55f, 160 + desktopSpace, xButtonSize, yButtonSize), texts.no))
			{
				restart = false;
			}
			if (GUI.Button(new Rect(55f, 220 + desktopSpace, xButtonSize, yButtonSize), texts.yes))
			{
				// The pause flags are static fields, so they survive a scene load and must be
				// cleared before loading.
				ImmunityEngine.pauseGame = false;
				ImmunityEngine.pauseScreenVisible = false;
				Screen.showCursor = false;
				// Reloads the current scene by name to restart the level.
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
		else if (mainmenu)
		{
			GUI.Label(new Rect(55f, 100 + desktopSpace, xButtonSize, yButtonSize), texts.backToMainMenu);
			if (GUI.Button(new Rect(55f, 160 + desktopSpace, xButtonSize, yButtonSize), texts.no))
			{
				mainmenu = false;
			}
			if (GUI.Button(new Rect(55f, 220 + desktopSpace, xButtonSize, yButtonSize), texts.yes))
			{
				ImmunityEngine.pauseGame = false;
				ImmunityEngine.pauseScreenVisible = false;
				Application.LoadLevel("Main Menu");
			}
		}
		GUI.EndGroup();
	}

	public virtual void thePauseMenuHiRes()
	{
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackBackground, ScaleMode.StretchToFill, true, 0f);
		GUI.BeginGroup(new Rect(Screen.width / 2 - xWindowSize / 2, Screen.height / 2 - yWindowSize / 2, xWindowSize, yWindowSize));
		GUI.Box(new Rect(0f, 0f, xWindowSize, yWindowSize), string.Empty);
		// Every control below uses an explicit Rect, so these GUILayout calls place nothing. The
		// Begin and End calls must still stay paired.
		GUILayout.Space(10f);
		GUILayout.BeginHorizontal();
		GUI.Label(new Rect(120f, 5f, 520f, 200f), logoTexture);
		GUILayout.EndHorizontal();
		GUILayout.BeginVertical();
		// Desktop builds show resume, main menu and quit. Main menu and quit act at once without
		// confirmation, and the restart and mainmenu flags are ignored.
		if (buildForDesktops)
		{
			if (GUI.Button(new Rect(115f, 200 + desktopSpace, xButtonSize, yButtonSize), texts.resume) || (Input.GetKey("escape") && !(escCooldown > 0f)))
			{
				Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
				if (thePauseUpdateScript != null)
				{
					thePauseUpdateScript.menuJustClosed = true;
				}
				ImmunityEngine.pauseScreenVisible = false;
				Screen.showCursor = false;
				PauseMenuScript pauseMenuScript = GetComponent("PauseMenuScript") as PauseMenuScript;
				pauseMenuScript.enabled = false;
				HideCursorScript hideCursorScript = GetComponent("HideCursorScript") as HideCursorScript;
				hideCursorScript.enabled = true;
			}
			if (GUI.Button(new Rect(115f, 300 + desktopSpace, xButtonSize, yButtonSize), texts.mainMenu))
			{
				ImmunityEngine.pauseGame = false;
				ImmunityEngine.pauseScreenVisible = false;
				Screen.showCursor = false;
				Application.LoadLevel("Main Menu");
			}
			if (GUI.Button(new Rect(115f, 400 + desktopSpace, xButtonSize, yButtonSize), texts.quit))
			{
				ImmunityEngine.pauseGame = false;
				ImmunityEngine.pauseScreenVisible = false;
				Screen.showCursor = false;
				// Application.Quit has no effect when running inside the editor.
				Application.Quit();
			}
		}
		else if (!restart && !mainmenu)
		{
			// Rows sit at 195, 305 and 415, 110 px apart, to fit buttons doubled to 100 px high.
			if (GUI.Button(new Rect(115f, 195 + desktopSpace, xButtonSize, yButtonSize), texts.resume) || (Input.GetKey("escape") && !(escCooldown > 0f)))
			{
				Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
				if (thePauseUpdateScript != null)
				{
					thePauseUpdateScript.menuJustClosed = true;
				}
				ImmunityEngine.pauseScreenVisible = false;
				Screen.showCursor = false;
				PauseMenuScript pauseMenuScript = GetComponent("PauseMenuScript") as PauseMenuScript;
				pauseMenuScript.enabled = false;
				HideCursorScript hideCursorScript = GetComponent("HideCursorScript") as HideCursorScript;
				hideCursorScript.enabled = true;
			}
			if (GUI.Button(new Rect(115f, 305 + desktopSpace, xButtonSize, yButtonSize), texts.restart))
			{
				restart = true;
			}
			if (GUI.Button(new Rect(115f, 415 + desktopSpace, xButtonSize, yButtonSize), texts.mainMenu))
			{
				mainmenu = true;
			}
		}
		else if (restart)
		{
			GUI.Label(new Rect(115f, 195 + desktopSpace, xButtonSize, yButtonSize), texts.restartThisLevel);
			if (GUI.Button(new Rect(115f, 305 + desktopSpace, xButtonSize, yButtonSize), texts.no))
			{
				restart = false;
			}
			if (GUI.Button(new Rect(115f, 415 + desktopSpace, xButtonSize, yButtonSize), texts.yes))
			{
				ImmunityEngine.pauseGame = false;
				ImmunityEngine.pauseScreenVisible = false;
				Screen.showCursor = false;
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
		else if (mainmenu)
		{
			GUI.Label(new Rect(115f, 195 + desktopSpace, xButtonSize, yButtonSize), texts.backToMainMenu);
			if (GUI.Button(new Rect(115f, 305 + desktopSpace, xButtonSize, yButtonSize), texts.no))
			{
				mainmenu = false;
			}
			if (GUI.Button(new Rect(115f, 415 + desktopSpace, xButtonSize, yButtonSize), texts.yes))
			{
				ImmunityEngine.pauseGame = false;
				ImmunityEngine.pauseScreenVisible = false;
				Screen.showCursor = false;
				Application.LoadLevel("Main Menu");
			}
		}
		GUILayout.EndVertical();
		GUI.EndGroup();
	}

	public virtual void thePauseMenuAndroid()
	{
		// Overwrites the window and button height on every call, giving a fixed 800x480 window.
		// xButtonSize keeps Start's value of 260 or 520.
		xWindowSize = 800;
		yWindowSize = 480;
		yButtonSize = 80;
		desktopSpace = 130;
		GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), blackBackground, ScaleMode.StretchToFill, true, 0f);
		GUI.BeginGroup(new Rect(Screen.width / 2 - xWindowSize / 2, Screen.height / 2 - yWindowSize / 2, xWindowSize, yWindowSize));
		GUI.Box(new Rect(0f, 0f, xWindowSize, yWindowSize), string.Empty);
		GUILayout.Space(10f);
		GUILayout.BeginHorizontal();
		GUI.Label(new Rect(125f, 5f, 520f, 200f), logoTexture);
		GUILayout.EndHorizontal();
		GUILayout.BeginVertical();
		if (!restart && !mainmenu)
		{
			// With desktopSpace 130, the rows land at 210, 290 and 370.
			if (GUI.Button(new Rect(130f, 80 + desktopSpace, xButtonSize, yButtonSize), texts.resume) || (Input.GetKey("escape") && !(escCooldown > 0f)))
			{
				Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
				if (thePauseUpdateScript != null)
				{
					thePauseUpdateScript.menuJustClosed = true;
				}
				ImmunityEngine.pauseScreenVisible = false;
				Screen.showCursor = false;
				PauseMenuScript pauseMenuScript = GetComponent("PauseMenuScript") as PauseMenuScript;
				pauseMenuScript.enabled = false;
				HideCursorScript hideCursorScript = GetComponent("HideCursorScript") as HideCursorScript;
				hideCursorScript.enabled = true;
			}
			if (GUI.Button(new Rect(130f, 160 + desktopSpace, xButtonSize, yButtonSize), texts.restart))
			{
				restart = true;
			}
			if (GUI.Button(new Rect(130f, 240 + desktopSpace, xButtonSize, yButtonSize), texts.mainMenu))
			{
				mainmenu = true;
			}
		}
		else if (restart)
		{
			GUI.Label(new Rect(130f, 80 + desktopSpace, xButtonSize, yButtonSize), texts.restartThisLevel);
			if (GUI.Button(new Rect(130f, 160 + desktopSpace, xButtonSize, yButtonSize), texts.no))
			{
				restart = false;
			}
			if (GUI.Button(new Rect(130f, 240 + desktopSpace, xButtonSize, yButtonSize), texts.yes))
			{
				ImmunityEngine.pauseGame = false;
				ImmunityEngine.pauseScreenVisible = false;
				Screen.showCursor = false;
				Application.LoadLevel(Application.loadedLevelName);
			}
		}
		else if (mainmenu)
		{
			GUI.Label(new Rect(130f, 80 + desktopSpace, xButtonSize, yButtonSize), texts.backToMainMenu);
			if (GUI.Button(new Rect(130f, 160 + desktopSpace, xButtonSize, yButtonSize), texts.no))
			{
				mainmenu = false;
			}
			if (GUI.Button(new Rect(130f, 240 + desktopSpace, xButtonSize, yButtonSize), texts.yes))
			{
				ImmunityEngine.pauseGame = false;
				ImmunityEngine.pauseScreenVisible = false;
				Screen.showCursor = false;
				Application.LoadLevel("Main Menu");
			}
		}
		GUILayout.EndVertical();
		GUI.EndGroup();
	}

	/// <summary>
	/// Compares the engine's language name in lower case. It falls back to English when the name is
	/// unknown or that language is not allowed. Only the Japanese entry is checked for null, so a
	/// missing entry for any other matched language throws.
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
		else if (ImmunityEngine.language.ToLower() == "japanese" && localizations.japanese != null && localizations.japanese.allowThisLanguage)
		{
			texts = localizations.japanese;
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
		// A language's own skins replace the inspector skins only when they are assigned.
		if (texts.guiLowRes != null)
		{
			newSkin = texts.guiLowRes;
		}
		if (texts.guiHiRes != null)
		{
			hiResSkin = texts.guiHiRes;
		}
		// Dropping the localizations reference lets Resources.UnloadUnusedAssets free the other
		// languages' skins. After this, a second call to Localizations would throw a
		// NullReferenceException.
		localizations = null;
		Resources.UnloadUnusedAssets();
	}
}
