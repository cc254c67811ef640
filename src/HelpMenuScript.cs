/*
 * OnEnable pulls the saved music volume and usage-sharing choice from PlayerPrefs into the fields.
 * Start picks the hi-res skin and doubled sizes on screens wider than 480 pixels. OnGUI then
 * redraws the menu on every GUI call, using the layout that matches the screen width. The slider
 * is heard live on previewAudio at 0.65 of its value, and Cancel rolls the preview back without
 * saving. Both buttons restore Time.timeScale from ImmunityEngine.originalRuntimeSpeed and clear
 * ImmunityEngine's pause flags.
 */
using System;
using UnityEngine;

/// <summary>
/// Settings overlay with a music slider and a usage-sharing toggle. OK saves both to PlayerPrefs.
/// OK and Cancel both hand control back by disabling this help menu and enabling
/// HideCursorScript on the same GameObject.
/// </summary>
[Serializable]
public class HelpMenuScript : MonoBehaviour
{
    public GUISkin newSkin;
    public GUISkin hiResSkin;
    public Texture2D blackBackground;
    public Texture2D logoTexture;
    public int xWindowSize;
    public int yWindowSize;
    public int xButtonSize;
    public int yButtonSize;
    private int desktopSpace;
    public float escCooldown;
    public bool wasImmunityEnginePaused;
    public AudioSource previewAudio;
    public float music;
    public bool flurry;

    public HelpMenuScript()
    {
        // Base sizes for screens up to 480 pixels wide; Start doubles them on wider screens.
        xWindowSize = 370;
        yWindowSize = 260;
        xButtonSize = 260;
        yButtonSize = 50;
        // Counts down by 0.1 per OnGUI call, so 5 means 50 calls before Escape acts as Cancel.
        escCooldown = 5f;
        // Defaults used when PlayerPrefs holds no saved value: full music volume and sharing on.
        music = 1f;
        flurry = true;
    }

    public virtual void Start()
    {
        wasImmunityEnginePaused = false;
        // Needs both a wide screen and an assigned hiResSkin. At 960 wide the window becomes
        // 740×520 and the buttons 520×100.
        if (Screen.width > 480 && hiResSkin != null)
        {
            newSkin = hiResSkin;
            xWindowSize *= 2;
            yWindowSize *= 2;
            xButtonSize *= 2;
            yButtonSize *= 2;
            logoTexture = (Texture2D) Resources.Load("UI/Menu UI/GUITextures/Hi Res/NinjaGuyTitle_HiRes");
        }
    }

    public virtual void ReduceCooldown()
    {
        // Stops once the value is at or below zero. This class never raises it again, so later
        // openings accept Escape at once.
        if (escCooldown <= 0.0) return;
        escCooldown -= 0.1f;
    }

    /// <summary>
    /// Runs on every enable, and before Start on the first one. Reopening the menu restores any
    /// saved keys, discarding unsaved changes; with no saved key, the last on-screen value stays.
    /// </summary>
    public virtual void OnEnable()
    {
        print("Settings Menu enabled - Loading values ..");
        if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
            music = PlayerPrefs.GetFloat("SETTINGS_MUSIC");
        if (PlayerPrefs.HasKey("SETTINGS_ANALYTICS"))
            flurry = LoadBool("SETTINGS_ANALYTICS");
    }

    public virtual void theSettingsMenu()
    {
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), blackBackground);
        // Integer division centres the window: on a 480×320 screen the 370×260 window gets its
        // corner at 55, 30.
        GUI.BeginGroup(new Rect((Screen.width/2 - xWindowSize/2), (Screen.height/2 - yWindowSize/2), xWindowSize,
                                yWindowSize));
        GUI.Box(new Rect(0.0f, 0.0f, xWindowSize, yWindowSize), string.Empty);
        GUI.Label(new Rect(73f, 5f, 260f, 100f), logoTexture);
        // Every Begin call below needs its End in reverse order; Unity's GUI layout raises errors
        // on an unbalanced pair.
        GUILayout.BeginArea(new Rect(25f, 100f, (xWindowSize - 50f), (yWindowSize - 100f)));
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        GUILayout.Label("Music Volume");
        music = GUILayout.HorizontalSlider(music, 0.0f, 1f,
                                           new GUILayoutOption[]
                                               {GUILayout.MinHeight(50f), GUILayout.MaxWidth(110f)});
        if (previewAudio != null)
            previewAudio.volume = 0.65f*music;
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.Label("Developer", new GUILayoutOption[] {GUILayout.MaxWidth(110f)});
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal();
        flurry = GUILayout.Toggle(flurry, " Share Usage", new GUILayoutOption[] {GUILayout.MaxWidth(80f)});
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        // && binds tighter than ||, so the Cancel button works at any time while Escape works only
        // once escCooldown has run out.
        if (GUILayout.Button("Cancel") || Input.GetKey("escape") && escCooldown <= 0.0)
        {
            Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
            ImmunityEngine.pauseGame = false;
            ImmunityEngine.pauseScreenVisible = false;
            ImmunityEngine.BlockDoubleClick = 1;
            ImmunityEngine.lastClick = -100;
            // HideCursorScript must be on this GameObject. GetComponent by name returns null
            // otherwise, and setting enabled then throws.
            HelpMenuScript helpMenuScript = (HelpMenuScript) this.GetComponent("HelpMenuScript");
            helpMenuScript.enabled = false;
            HideCursorScript hideCursorScript = (HideCursorScript) this.GetComponent("HideCursorScript");
            hideCursorScript.enabled = true;
            // Rolls the preview back to the saved volume; with no saved key, the preview keeps the
            // slider level.
            if (previewAudio != null && PlayerPrefs.HasKey("SETTINGS_MUSIC"))
                previewAudio.volume = 0.65f*PlayerPrefs.GetFloat("SETTINGS_MUSIC");
        }
        GUILayout.Space(95f);
        if (GUILayout.Button("OK"))
        {
            Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
            // Either branch leaves SETTINGS_MUSIC holding the current slider value.
            if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
            {
                PlayerPrefs.DeleteKey("SETTINGS_MUSIC");
                PlayerPrefs.SetFloat("SETTINGS_MUSIC", music);
            }
            else
                PlayerPrefs.SetFloat("SETTINGS_MUSIC", music);
            // The toggle is stored as an int through SaveBool: 1 for on, 0 for off.
            if (PlayerPrefs.HasKey("SETTINGS_ANALYTICS"))
            {
                PlayerPrefs.DeleteKey("SETTINGS_ANALYTICS");
                SaveBool("SETTINGS_ANALYTICS", flurry);
            }
            else
                SaveBool("SETTINGS_ANALYTICS", flurry);
            ImmunityEngine.pauseGame = false;
            ImmunityEngine.pauseScreenVisible = false;
            ImmunityEngine.BlockDoubleClick = 2;
            ImmunityEngine.lastClick = -100;
            HelpMenuScript helpMenuScript = (HelpMenuScript) this.GetComponent("HelpMenuScript");
            helpMenuScript.enabled = false;
            HideCursorScript hideCursorScript = (HideCursorScript) this.GetComponent("HideCursorScript");
            hideCursorScript.enabled = true;
        }
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
        GUI.EndGroup();
    }

    /// <summary>
    /// Same controls and button handling as theSettingsMenu, laid out for the doubled sizes. The
    /// logo is placed by GUILayout, and the control area starts 240 pixels down.
    /// </summary>
    public virtual void theSettingsMenuHiRes()
    {
        GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), blackBackground);
        GUI.BeginGroup(new Rect((Screen.width/2 - xWindowSize/2), (Screen.height/2 - yWindowSize/2), xWindowSize,
                                yWindowSize));
        GUI.Box(new Rect(0.0f, 0.0f, xWindowSize, yWindowSize), string.Empty);
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUILayout.Space(100f);
        GUILayout.Label(logoTexture);
        GUILayout.EndHorizontal();
        GUILayout.Space(30f);
        GUILayout.BeginArea(new Rect(50f, 240f, (xWindowSize - 50f), (yWindowSize - 100f)));
        GUILayout.BeginVertical();
        GUILayout.BeginHorizontal();
        GUILayout.BeginVertical();
        GUILayout.Label("Music Volume");
        music = GUILayout.HorizontalSlider(music, 0.0f, 1f,
                                           new GUILayoutOption[]
                                               {GUILayout.MinHeight(100f), GUILayout.MaxWidth(200f)});
        if (previewAudio != null)
            previewAudio.volume = 0.65f*music;
        GUILayout.EndVertical();
        GUILayout.FlexibleSpace();
        GUILayout.BeginVertical();
        GUILayout.Label("Developer", new GUILayoutOption[] {GUILayout.MaxWidth(250f)});
        GUILayout.Space(5f);
        GUILayout.BeginHorizontal();
        flurry = GUILayout.Toggle(flurry, " Share Usage", new GUILayoutOption[] {GUILayout.MaxWidth(160f)});
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.EndHorizontal();
        GUILayout.EndVertical();
        GUILayout.BeginHorizontal();
        // As in the low-res layout, Escape counts only after the cooldown, while the button works
        // at any time.
        if (GUILayout.Button("Cancel") || Input.GetKey("escape") && escCooldown <= 0.0)
        {
            Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
            ImmunityEngine.pauseGame = false;
            ImmunityEngine.pauseScreenVisible = false;
            ImmunityEngine.BlockDoubleClick = 2;
            ImmunityEngine.lastClick = -100;
            HelpMenuScript helpMenuScript = (HelpMenuScript) this.GetComponent("HelpMenuScript");
            helpMenuScript.enabled = false;
            HideCursorScript hideCursorScript = (HideCursorScript) this.GetComponent("HideCursorScript");
            hideCursorScript.enabled = true;
            if (previewAudio != null && PlayerPrefs.HasKey("SETTINGS_MUSIC"))
                previewAudio.volume = 0.65f*PlayerPrefs.GetFloat("SETTINGS_MUSIC");
        }
        GUILayout.Space(200f);
        if (GUILayout.Button("OK"))
        {
            Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
            if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
            {
                PlayerPrefs.DeleteKey("SETTINGS_MUSIC");
                PlayerPrefs.SetFloat("SETTINGS_MUSIC", music);
            }
            else
                PlayerPrefs.SetFloat("SETTINGS_MUSIC", music);
            if (PlayerPrefs.HasKey("SETTINGS_ANALYTICS"))
            {
                PlayerPrefs.DeleteKey("SETTINGS_ANALYTICS");
                SaveBool("SETTINGS_ANALYTICS", flurry);
            }
            else
                SaveBool("SETTINGS_ANALYTICS", flurry);
            ImmunityEngine.pauseGame = false;
            ImmunityEngine.pauseScreenVisible = false;
            ImmunityEngine.BlockDoubleClick = 2;
            ImmunityEngine.lastClick = -100;
            HelpMenuScript helpMenuScript = (HelpMenuScript) this.GetComponent("HelpMenuScript");
            helpMenuScript.enabled = false;
            HideCursorScript hideCursorScript = (HideCursorScript) this.GetComponent("HideCursorScript");
            hideCursorScript.enabled = true;
        }
        GUILayout.EndHorizontal();
        GUILayout.EndArea();
        GUI.EndGroup();
    }

    public virtual void OnGUI()
    {
        // GUI.skin is global GUI state, so it is set at the start of every OnGUI call before
        // drawing.
        GUI.skin = newSkin;
        // Forces the cursor visible while the menu is up; HideCursorScript takes over again when
        // the menu closes.
        Screen.showCursor = true;
        // Uses the same 480-pixel threshold as Start, so the chosen layout matches the window
        // sizes set there.
        if (Screen.width > 480)
            theSettingsMenuHiRes();
        else
            theSettingsMenu();
        // OnGUI can run several times per frame, so the cooldown shortens per GUI event, not per
        // second.
        ReduceCooldown();
    }

    public virtual void SaveBool(string name, bool value)
    {
        // true is written as 1, false as 0.
        PlayerPrefs.SetInt(name, !value ? 0 : 1);
     
    }

    public virtual bool LoadBool(string name)
    {
        // Only exactly 1 reads as true; a missing key reads as 0 and so gives false.
        if (PlayerPrefs.GetInt(name) == 1)
            return true;
        return false;
    }

    public virtual bool LoadBool(string name, bool defaultValue)
    {
        // Returns defaultValue only when the key is absent, unlike the one-argument overload,
        // which gives false.
        if (PlayerPrefs.HasKey(name))
            return LoadBool(name);
        return defaultValue;
    }

    public virtual void Main()
    {}
}
