/*
 * Draws a full-screen pause menu with Unity's immediate-mode GUI. From it the player can resume
 * play, open a website, or go to Facebook and Twitter screens to log in or out. OnGUI works as a
 * state machine on three flags: social chooses the social list over the pause menu, and facebook
 * or twitter chooses a network screen. Each screen then picks an Android, hi-res (screen wider
 * than 480) or low-res layout. Start must run first: it loads the localized texts and skins,
 * scales the sizes for wide screens and initializes the Android bridge. Resuming restores
 * ImmunityEngine's time scale and pause flags, then disables this component so nothing more is
 * drawn.
 */
using System;
using UnityEngine;

[Serializable]
public class SocialMenuScript : MonoBehaviour
{
    /// <summary>
    /// Skin assigned to the global GUI.skin on every OnGUI call. Localizations may replace it with
    /// the language's low-res skin, and Start replaces it with hiResSkin on screens wider than 480.
    /// </summary>
    public GUISkin newSkin;
    /// <summary>
    /// Localizations may overwrite this with the selected language's hi-res skin before Start
    /// checks whether it is set.
    /// </summary>
    public GUISkin hiResSkin;
    public Texture2D blackBackground;
    public Texture2D logoTexture;
    public Texture2D facebookTexture;
    public Texture2D twitterTexture;
    /// <summary>
    /// Window and button sizes used by every layout. Start doubles all four on wide screens. The
    /// Android layouts overwrite the window size and button height on each draw but keep
    /// xButtonSize as it was.
    /// </summary>
    public int xWindowSize = 370;
    public int yWindowSize = 260;
    public int xButtonSize = 260;
    public int yButtonSize = 50;
    /// <summary>
    /// Vertical offset added to the y of each button and status label, so that these controls sit
    /// below the logo. Each layout sets it itself, and several set it only for non-desktop builds,
    /// so on desktops it keeps whatever value it last had (0 at first).
    /// </summary>
    private int desktopSpace;
    /// <summary>
    /// Blocks the escape key from resuming until it reaches zero. ReduceCooldown takes 0.1 off per
    /// OnGUI call, so the default 5 needs about 50 calls, and Unity can make several OnGUI calls
    /// per frame.
    /// </summary>
    public float escCooldown = 5f;
    public bool wasImmunityEnginePaused;
    /// <summary>
    /// Copy of ImmunityEngine.buildForDesktops taken in Start. The hi-res and Android pause menus
    /// branch on this copy, while the desktopSpace checks read the static field directly.
    /// </summary>
    public bool buildForDesktops;
    /// <summary>
    /// Navigation flags read by OnGUI. social alone shows the social list, and facebook or twitter
    /// on top of it shows that network's screen. facebook is tested first, so if both are true the
    /// Facebook screen is drawn.
    /// </summary>
    private bool social;
    private bool facebook;
    private bool twitter;
    /// <summary>
    /// Passed to SocialMenuAndroid.Facebook_Init in Start.
    /// </summary>
    public string facebookAppID = "YOUR_FACEBOOK_APP_ID";
    /// <summary>
    /// Refreshed on every draw of a Facebook screen, from FacebookBinding or from the Android
    /// bridge, so it mirrors the current login state rather than storing it.
    /// </summary>
    private bool facebookLoggedIn;
    private string facebookLabel = string.Empty;
    /// <summary>
    /// This key and the secret below are passed together to SocialMenuAndroid.Twitter_init in
    /// Start.
    /// </summary>
    public string twitterCK = "YOUR_TWITTER_CONSUMER_KEY";
    public string twitterCS = "YOUR_TWITTER_CONSUMER_SECRET";
    /// <summary>
    /// Refreshed on every draw of a Twitter screen, in the same way as facebookLoggedIn.
    /// </summary>
    public bool twitterLoggedIn;
    private string twitterLabel = string.Empty;
    /// <summary>
    /// Must be assigned, because Start calls it on every platform, not just Android.
    /// </summary>
    public SocialMenuAndroid socialMenuAndroid;
    /// <summary>
    /// Language table chosen by Localizations. Nearly all captions come from it, so it must be set
    /// before the first OnGUI, which Start ensures.
    /// </summary>
    private SMSLocalizations texts;
    /// <summary>
    /// Holds one table per language. Localizations sets this to null after choosing one, so a
    /// second call would dereference null.
    /// </summary>
    public SMStexts localizations;

    /// <summary>
    /// Unity calls this once before the first OnGUI. The order of its steps matters, as the
    /// comments below explain.
    /// </summary>
    public virtual void Start()
    {
        this.buildForDesktops = ImmunityEngine.buildForDesktops;
        this.wasImmunityEnginePaused = false;
        // Runs before the hi-res check because it may replace hiResSkin with a localized skin, and
        // the check needs to see that skin.
        this.Localizations();
        // OnGUI picks the HiRes layouts on width alone. Scaling here also requires a hiResSkin, so
        // without one the HiRes layouts draw at the unscaled sizes.
        if (Screen.width > 480 && this.hiResSkin != null)
        {
            this.newSkin = this.hiResSkin;
            // With the defaults, the window becomes 740x520 and buttons become 520x100.
            this.xWindowSize = this.xWindowSize * 2;
            this.yWindowSize = this.yWindowSize * 2;
            this.xButtonSize = this.xButtonSize * 2;
            this.yButtonSize = this.yButtonSize * 2;
            // Resources.Load returns null when nothing exists at the path, and the cast then
            // leaves a null texture, so the label draws nothing.
            this.logoTexture = (Texture2D)Resources.Load("UI/Menu UI/GUITextures/Hi Res/NinjaGuyTitle_HiRes");
            this.facebookTexture = (Texture2D)Resources.Load("UI/Menu UI/GUITextures/Hi Res/Facebook_HiRes");
            this.twitterTexture = (Texture2D)Resources.Load("UI/Menu UI/GUITextures/Hi Res/Twitter_HiRes");
        }

        // Both networks are initialized on every platform, since these calls are not guarded by a
        // build check.
        this.socialMenuAndroid.Facebook_Init(this.facebookAppID);
        this.socialMenuAndroid.Twitter_init(this.twitterCK, this.twitterCS);
    }

    /// <summary>
    /// Called once at the end of each OnGUI. It stops at or below zero, and the last step may leave
    /// a slightly negative value, which the escape checks treat the same as zero.
    /// </summary>
    public virtual void ReduceCooldown()
    {
        if (this.escCooldown > 0)
        {
            this.escCooldown -= 0.1f;
        }
    }

    /// <summary>
    /// Unity calls this for each GUI event, often several times per frame. Each call draws exactly
    /// one screen, chosen from the navigation flags and then from the platform and screen width.
    /// </summary>
    public virtual void OnGUI()
    {
        // GUI.skin is global state, so setting it here makes this menu's controls use newSkin
        // whatever another script set earlier.
        GUI.skin = this.newSkin;
        Screen.showCursor = true;
        // Because this first branch catches social == false, the Facebook and Twitter screens can
        // only appear while social is also true.
        if (!this.social)
        {
            // The Android layouts take priority even on wide screens. Otherwise a width above 480
            // chooses the HiRes layout.
            if (ImmunityEngine.buildForAndroid)
            {
                this.thePauseMenuAndroid();
            }
            else if (Screen.width > 480)
            {
                this.thePauseMenuHiRes();
            }
            else
            {
                this.thePauseMenu();
            }
        }
        else if (this.social && !this.facebook && !this.twitter)
        {
            if (ImmunityEngine.buildForAndroid)
            {
                this.SocialAndroid();
            }
            else if (Screen.width > 480)
            {
                this.SocialHiRes();
            }
            else
            {
                this.Social();
            }
        }
        else if (this.facebook)
        {
            if (ImmunityEngine.buildForAndroid)
            {
                this.FacebookAndroid();
            }
            else if (Screen.width > 480)
            {
                this.FacebookHiRes();
            }
            else
            {
                this.Facebook();
            }
        }
        else if (this.twitter)
        {
            if (ImmunityEngine.buildForAndroid)
            {
                this.TwitterAndroid();
            }
            else if (Screen.width > 480)
            {
                this.TwitterHiRes();
            }
            else
            {
                this.Twitter();
            }
        }
        // Ticks down the escape cooldown after the screen has been drawn.
        this.ReduceCooldown();
    }

    /// <summary>
    /// Low-res pause menu. The group is centered on the screen: for example, a 480x320 screen and
    /// the default 370x260 window put the group at (55, 30), and all later Rects are relative to
    /// that corner.
    /// </summary>
    public virtual void thePauseMenu()
    {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUI.Label(new Rect(73f, 5f, 260f, 100f), this.logoTexture);
        // On non-desktop builds this pushes the buttons 60 pixels down, so they start at y 100
        // instead of 40.
        if (!ImmunityEngine.buildForDesktops)
        {
            this.desktopSpace = 60;
        }

        if (GUI.Button(new Rect(55f, 40 + this.desktopSpace, this.xButtonSize, this.yButtonSize), "Social"))
        {
            this.social = true;
        }

        if (GUI.Button(new Rect(55f, 90 + this.desktopSpace, this.xButtonSize, this.yButtonSize), "Website"))
        {
            // Logs the tap, then opens the site in the system browser; the menu stays open.
            Flurry.LogEvent("Social Networking", "Website - User tapped to view", "true");
            Application.OpenURL("http://www.game-site.example");
        }

        // GUI.Button is true on the event where the click is released, while Input.GetKey stays
        // true for as long as escape is held. This is why the cooldown gates the key.
        if (GUI.Button(new Rect(55f, 140 + this.desktopSpace, this.xButtonSize, this.yButtonSize), "Resume") || (Input.GetKey("escape") && !(this.escCooldown > 0)))
        {
            // Undoes the pause by restoring the time scale and clearing ImmunityEngine's pause
            // flags, then resets its click-tracking fields.
            Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
            ImmunityEngine.pauseGame = false;
            ImmunityEngine.pauseScreenVisible = false;
            ImmunityEngine.BlockDoubleClick = 1;
            ImmunityEngine.lastClick = -100;
            // The string lookup finds this same component, so disabling it stops OnGUI and the
            // menu vanishes. HideCursorScript must sit on the same GameObject, or the cast leaves
            // null and the next line throws.
            SocialMenuScript socialMenuScript = (SocialMenuScript)this.GetComponent("SocialMenuScript");
            socialMenuScript.enabled = false;
            HideCursorScript hideCursorScript = (HideCursorScript)this.GetComponent("HideCursorScript");
            hideCursorScript.enabled = true;
        }

        // Must pair with the BeginGroup above, or Unity's GUI clip stack becomes unbalanced.
        GUI.EndGroup();
    }

    /// <summary>
    /// Hi-res pause menu, laid out for the doubled sizes from Start: a 740x520 window with 520x100
    /// buttons, with x 115 placing each button roughly in the middle.
    /// </summary>
    public virtual void thePauseMenuHiRes()
    {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        // The GUILayout calls here only reserve space in the automatic layout. Every visible
        // control is placed with an explicit Rect.
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(150f, 5f, 520f, 200f), this.logoTexture);
        GUILayout.EndHorizontal();
        if (!ImmunityEngine.buildForDesktops)
        {
            this.desktopSpace = 120;
        }

        GUILayout.BeginVertical();
        // Desktop builds get Resume and Website in that order. Other builds get Social, Website
        // and Resume.
        if (this.buildForDesktops)
        {
            if (GUI.Button(new Rect(115f, 200 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.resume) || (Input.GetKey("escape") && !(this.escCooldown > 0)))
            {
                Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
                ImmunityEngine.pauseGame = false;
                ImmunityEngine.pauseScreenVisible = false;
                ImmunityEngine.BlockDoubleClick = 1;
                ImmunityEngine.lastClick = -100;
                SocialMenuScript socialMenuScript = (SocialMenuScript)this.GetComponent("SocialMenuScript");
                socialMenuScript.enabled = false;
                HideCursorScript hideCursorScript = (HideCursorScript)this.GetComponent("HideCursorScript");
                hideCursorScript.enabled = true;
            }

            if (GUI.Button(new Rect(115f, 300 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.website))
            {
                Flurry.LogEvent("Social Networking", "Website - User tapped to view", "true");
            }
        }
        else
        {
            if (GUI.Button(new Rect(115f, 80 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.social))
            {
                this.social = true;
            }

            if (GUI.Button(new Rect(115f, 180 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.website))
            {
                Flurry.LogEvent("Social Networking", "Website - User tapped to view", "true");
            }

            // With desktopSpace 120, the three buttons start at y 200, 300 and 400. At 100 pixels
            // high, the last one ends at 500, inside the 520-high window.
            if (GUI.Button(new Rect(115f, 280 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.resume) || (Input.GetKey("escape") && !(this.escCooldown > 0)))
            {
                Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
                ImmunityEngine.pauseGame = false;
                ImmunityEngine.pauseScreenVisible = false;
                ImmunityEngine.BlockDoubleClick = 1;
                ImmunityEngine.lastClick = -100;
                SocialMenuScript socialMenuScript = (SocialMenuScript)this.GetComponent("SocialMenuScript");
                socialMenuScript.enabled = false;
                HideCursorScript hideCursorScript = (HideCursorScript)this.GetComponent("HideCursorScript");
                hideCursorScript.enabled = true;
            }
        }

        GUILayout.EndVertical();
        GUI.EndGroup();
    }

    /// <summary>
    /// Android pause menu. It forces an 800x480 window whatever the screen size, and rewrites the
    /// shared size fields on each call.
    /// </summary>
    public virtual void thePauseMenuAndroid()
    {
        this.xWindowSize = 800;
        this.yWindowSize = 480;
        this.yButtonSize = 80;
        // Puts the buttons at y 210, 290 and 370. At 80 pixels high, the last one ends at 450,
        // inside the 480-high window.
        this.desktopSpace = 130;
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(175f, 5f, 520f, 200f), this.logoTexture);
        GUILayout.EndHorizontal();
        GUILayout.BeginVertical();
        // Reads the copy taken in Start. When that copy is true, only the background, box and logo
        // are drawn.
        if (!this.buildForDesktops)
        {
            if (GUI.Button(new Rect(130f, 80 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.social))
            {
                this.social = true;
            }

            if (GUI.Button(new Rect(130f, 160 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.website))
            {
                Flurry.LogEvent("Social Networking", "Website - User tapped to view", "true");
                Application.OpenURL("http://www.game-site.example");
            }

            // Same resume steps as in the other pause layouts.
            if (GUI.Button(new Rect(130f, 240 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.resume) || (Input.GetKey("escape") && !(this.escCooldown > 0)))
            {
                Time.timeScale = ImmunityEngine.originalRuntimeSpeed;
                ImmunityEngine.pauseGame = false;
                ImmunityEngine.pauseScreenVisible = false;
                ImmunityEngine.BlockDoubleClick = 1;
                ImmunityEngine.lastClick = -100;
                SocialMenuScript socialMenuScript = (SocialMenuScript)this.GetComponent("SocialMenuScript");
                socialMenuScript.enabled = false;
                HideCursorScript hideCursorScript = (HideCursorScript)this.GetComponent("HideCursorScript");
                hideCursorScript.enabled = true;
            }
        }

        GUILayout.EndVertical();
        GUI.EndGroup();
    }

    /// <summary>
    /// Low-res social list. Its buttons set facebook or twitter, which OnGUI then shows instead of
    /// this list.
    /// </summary>
    public virtual void Social()
    {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUI.Label(new Rect(73f, 5f, 260f, 100f), this.logoTexture);
        if (!ImmunityEngine.buildForDesktops)
        {
            this.desktopSpace = 60;
        }

        if (GUI.Button(new Rect(55f, 40 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.facebook))
        {
            this.facebook = true;
        }

        if (GUI.Button(new Rect(55f, 90 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.twitter))
        {
            this.twitter = true;
        }

        // Clears only social, which makes OnGUI draw the pause menu again.
        if (GUI.Button(new Rect(55f, 140 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.back))
        {
            this.social = false;
        }

        GUI.EndGroup();
    }

    /// <summary>
    /// Hi-res social list, laid out in the same slots as the hi-res pause menu.
    /// </summary>
    public virtual void SocialHiRes()
    {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(150f, 5f, 520f, 200f), this.logoTexture);
        GUILayout.EndHorizontal();
        if (!ImmunityEngine.buildForDesktops)
        {
            this.desktopSpace = 120;
        }

        GUILayout.BeginVertical();
        if (GUI.Button(new Rect(115f, 80 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.facebook))
        {
            this.facebook = true;
        }

        if (GUI.Button(new Rect(115f, 180 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.twitter))
        {
            this.twitter = true;
        }

        // Clears all three flags, so that the next Social tap opens this list rather than a
        // network screen.
        if (GUI.Button(new Rect(115f, 280 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.back))
        {
            this.social = false;
            this.facebook = false;
            this.twitter = false;
        }

        GUILayout.EndVertical();
        GUI.EndGroup();
    }

    /// <summary>
    /// Android social list, using the same forced 800x480 window and button slots as the Android
    /// pause menu.
    /// </summary>
    public virtual void SocialAndroid()
    {
        this.xWindowSize = 800;
        this.yWindowSize = 480;
        this.yButtonSize = 80;
        this.desktopSpace = 130;
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(175f, 5f, 520f, 200f), this.logoTexture);
        GUILayout.EndHorizontal();
        GUILayout.BeginVertical();
        if (GUI.Button(new Rect(130f, 80 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.facebook))
        {
            this.facebook = true;
        }

        if (GUI.Button(new Rect(130f, 160 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.twitter))
        {
            this.twitter = true;
        }

        if (GUI.Button(new Rect(130f, 240 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.back))
        {
            this.social = false;
            this.facebook = false;
            this.twitter = false;
        }

        GUILayout.EndVertical();
        GUI.EndGroup();
    }

    /// <summary>
    /// Low-res Facebook screen. It asks FacebookBinding for the login state on every call, so the
    /// label and button follow a login or logout as soon as the binding reports it.
    /// </summary>
    public virtual void Facebook()
    {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(82f, 5f, 260f, 100f), this.facebookTexture);
        GUILayout.EndHorizontal();
        this.facebookLoggedIn = (FacebookBinding.isLoggedIn());
        // Set to 60 on every platform, unlike the low-res pause and social layouts, which set it
        // only for non-desktop builds.
        this.desktopSpace = 60;
        GUILayout.BeginVertical();
        if (this.facebookLoggedIn)
        {
            this.facebookLabel = this.texts.facebookActive;
            GUI.Label(new Rect(65f, 52 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.facebookLabel);
        }
        else
        {
            this.facebookLabel = this.texts.tapToConnect;
            GUI.Label(new Rect(65f, 52 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.facebookLabel);
        }

        // Exactly one of Login or Logout is drawn, in the same slot, depending on the state read
        // above.
        if (!this.facebookLoggedIn)
        {
            if (GUI.Button(new Rect(55f, 90 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.login))
            {
                Flurry.LogEvent("Social Networking", "Facebook - User selected Login", "true");
                // Only starts the login. Its outcome shows up on a later draw, when isLoggedIn
                // changes.
                FacebookBinding.login();
            }
        }
        else if (GUI.Button(new Rect(55f, 90 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.logout))
        {
            Flurry.LogEvent("Social Networking", "Facebook - User selected Logout", "true");
            FacebookBinding.logout();
        }

        // Clears only facebook. social stays true, so OnGUI falls back to the social list.
        if (GUI.Button(new Rect(55f, 140 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.back))
        {
            this.facebook = false;
        }

        GUILayout.EndVertical();
        GUI.EndGroup();
    }

    /// <summary>
    /// Hi-res Facebook screen. Its status label sits at y 110 and its buttons at 180 and 280, each
    /// plus desktopSpace.
    /// </summary>
    public virtual void FacebookHiRes()
    {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(160f, 5f, 520f, 200f), this.facebookTexture);
        GUILayout.EndHorizontal();
        this.facebookLoggedIn = (FacebookBinding.isLoggedIn());
        if (!ImmunityEngine.buildForDesktops)
        {
            this.desktopSpace = 120;
        }

        GUILayout.BeginVertical();
        if (this.facebookLoggedIn)
        {
            this.facebookLabel = this.texts.facebookActive;
            GUI.Label(new Rect(170f, 110 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.facebookLabel);
        }
        else
        {
            this.facebookLabel = this.texts.tapToConnect;
            GUI.Label(new Rect(170f, 110 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.facebookLabel);
        }

        if (!this.facebookLoggedIn)
        {
            if (GUI.Button(new Rect(115f, 180 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.login))
            {
                Flurry.LogEvent("Social Networking", "Facebook - User selected Login", "true");
                FacebookBinding.login();
            }
        }
        else if (GUI.Button(new Rect(115f, 180 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.logout))
        {
            Flurry.LogEvent("Social Networking", "Facebook - User selected Logout", "true");
            FacebookBinding.logout();
        }

        if (GUI.Button(new Rect(115f, 280 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.back))
        {
            this.facebook = false;
        }

        GUILayout.EndVertical();
        GUI.EndGroup();
    }

    /// <summary>
    /// Android Facebook screen. It reads the login state from SocialMenuAndroid rather than from
    /// FacebookBinding, and sends login and logout through that bridge.
    /// </summary>
    public virtual void FacebookAndroid()
    {
        this.xWindowSize = 800;
        this.yWindowSize = 480;
        this.yButtonSize = 80;
        this.desktopSpace = 130;
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(180f, 5f, 520f, 200f), this.facebookTexture);
        GUILayout.EndHorizontal();
        // Read again on every draw, so the screen reflects whatever the bridge currently reports.
        this.facebookLoggedIn = this.socialMenuAndroid.isFacebookLoggedIn;
        GUILayout.BeginVertical();
        if (this.facebookLoggedIn)
        {
            this.facebookLabel = this.texts.facebookActive;
            GUI.Label(new Rect(190f, 110 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.facebookLabel);
        }
        else
        {
            this.facebookLabel = this.texts.tapToConnect;
            GUI.Label(new Rect(190f, 110 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.facebookLabel);
        }

        if (!this.facebookLoggedIn)
        {
            if (GUI.Button(new Rect(130f, 160 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.login))
            {
                Flurry.LogEvent("Social Networking", "Facebook - User selected Login", "true");
                // Opens the bridge's login dialog. The result arrives through isFacebookLoggedIn
                // on a later draw.
                this.socialMenuAndroid.Facebook_showLoginDialog();
            }
        }
        else if (GUI.Button(new Rect(130f, 160 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.logout))
        {
            Flurry.LogEvent("Social Networking", "Facebook - User selected Logout", "true");
            this.socialMenuAndroid.Facebook_Logout();
        }

        if (GUI.Button(new Rect(130f, 240 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.back))
        {
            this.facebook = false;
        }

        GUILayout.EndVertical();
        GUI.EndGroup();
    }

    /// <summary>
    /// Low-res Twitter screen, mirroring the Facebook one but using TwitterBinding and its OAuth
    /// login dialog.
    /// </summary>
    public virtual void Twitter()
    {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(82f, 5f, 260f, 100f), this.twitterTexture);
        GUILayout.EndHorizontal();
        // Polled on every call, like the Facebook state.
        this.twitterLoggedIn = (TwitterBinding.isLoggedIn());
        this.desktopSpace = 60;
        GUILayout.BeginVertical();
        if (this.twitterLoggedIn)
        {
            this.twitterLabel = this.texts.twitterActive;
            GUI.Label(new Rect(65f, 52 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.twitterLabel);
        }
        else
        {
            this.twitterLabel = this.texts.tapToConnect;
            GUI.Label(new Rect(65f, 52 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.twitterLabel);
        }

        if (!this.twitterLoggedIn)
        {
            if (GUI.Button(new Rect(55f, 90 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.login))
            {
                Flurry.LogEvent("Social Networking", "Twitter - User selected Login", "true");
                TwitterBinding.showOauthLoginDialog();
            }
        }
        else if (GUI.Button(new Rect(55f, 90 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.logout))
        {
            Flurry.LogEvent("Social Networking", "Twitter - User selected Logout", "true");
            TwitterBinding.logout();
        }

        if (GUI.Button(new Rect(55f, 140 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.back))
        {
            // Clears only twitter, so OnGUI returns to the social list.
            this.twitter = false;
        }

        GUILayout.EndVertical();
        GUI.EndGroup();
    }

    /// <summary>
    /// Hi-res Twitter screen, with the same slots as the hi-res Facebook screen.
    /// </summary>
    public virtual void TwitterHiRes()
    {
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(160f, 5f, 520f, 200f), this.twitterTexture);
        GUILayout.EndHorizontal();
        this.twitterLoggedIn = (TwitterBinding.isLoggedIn());
        if (!ImmunityEngine.buildForDesktops)
        {
            this.desktopSpace = 120;
        }

        GUILayout.BeginVertical();
        if (this.twitterLoggedIn)
        {
            this.twitterLabel = this.texts.twitterActive;
            GUI.Label(new Rect(170f, 110 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.twitterLabel);
        }
        else
        {
            this.twitterLabel = this.texts.tapToConnect;
            GUI.Label(new Rect(170f, 110 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.twitterLabel);
        }

        if (!this.twitterLoggedIn)
        {
            if (GUI.Button(new Rect(115f, 180 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.login))
            {
                Flurry.LogEvent("Social Networking", "Twitter - User selected Login", "true");
                TwitterBinding.showOauthLoginDialog();
            }
        }
        else if (GUI.Button(new Rect(115f, 180 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.logout))
        {
            Flurry.LogEvent("Social Networking", "Twitter - User selected Logout", "true");
            TwitterBinding.logout();
        }

        if (GUI.Button(new Rect(115f, 280 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.back))
        {
            this.twitter = false;
        }

        GUILayout.EndVertical();
        GUI.EndGroup();
    }

    /// <summary>
    /// Android Twitter screen. Login state, login and logout all go through SocialMenuAndroid.
    /// </summary>
    public virtual void TwitterAndroid()
    {
        this.xWindowSize = 800;
        this.yWindowSize = 480;
        this.yButtonSize = 80;
        this.desktopSpace = 130;
        GUI.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), this.blackBackground, ScaleMode.StretchToFill, true);
        GUI.BeginGroup(new Rect(Screen.width / 2 - this.xWindowSize / 2, Screen.height / 2 - this.yWindowSize / 2, this.xWindowSize, this.yWindowSize));
        GUI.Box(new Rect(0f, 0f, this.xWindowSize, this.yWindowSize), string.Empty);
        GUILayout.Space(10f);
        GUILayout.BeginHorizontal();
        GUI.Label(new Rect(180f, 5f, 520f, 200f), this.twitterTexture);
        GUILayout.EndHorizontal();
        // Read from the bridge on every draw.
        this.twitterLoggedIn = this.socialMenuAndroid.isTwitterLoggedIn;
        GUILayout.BeginVertical();
        if (this.twitterLoggedIn)
        {
            this.twitterLabel = this.texts.twitterActive;
            GUI.Label(new Rect(190f, 110 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.twitterLabel);
        }
        else
        {
            this.twitterLabel = this.texts.tapToConnect;
            GUI.Label(new Rect(190f, 110 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.twitterLabel);
        }

        if (!this.twitterLoggedIn)
        {
            if (GUI.Button(new Rect(130f, 160 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.login))
            {
                Flurry.LogEvent("Social Networking", "Twitter - User selected Login", "true");
                // Opens the bridge's login dialog. isTwitterLoggedIn changes later if the login
                // succeeds.
                this.socialMenuAndroid.Twitter_showLoginDialog();
            }
        }
        else if (GUI.Button(new Rect(130f, 160 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.logout))
        {
            Flurry.LogEvent("Social Networking", "Twitter - User selected Logout", "true");
            this.socialMenuAndroid.Twitter_Logout();
        }

        if (GUI.Button(new Rect(130f, 240 + this.desktopSpace, this.xButtonSize, this.yButtonSize), this.texts.back))
        {
            this.twitter = false;
        }

        GUILayout.EndVertical();
        GUI.EndGroup();
    }

    /// <summary>
    /// Chooses the text table by comparing ImmunityEngine.language, lower-cased, with six names. A
    /// match counts only if that table allows its language. Anything else, such as "German" with
    /// german not allowed, falls back to english whatever english's own flag says.
    /// ImmunityEngine.language must not be null, or ToLower throws.
    /// </summary>
    public virtual void Localizations()
    {
        if (ImmunityEngine.language.ToLower() == "english" && this.localizations.english.allowThisLanguage)
        {
            this.texts = this.localizations.english;
        }
        else if (ImmunityEngine.language.ToLower() == "chinese" && this.localizations.chinese.allowThisLanguage)
        {
            this.texts = this.localizations.chinese;
        }
        else if (ImmunityEngine.language.ToLower() == "korean" && this.localizations.korean.allowThisLanguage)
        {
            this.texts = this.localizations.korean;
        }
        else if (ImmunityEngine.language.ToLower() == "spanish" && this.localizations.spanish.allowThisLanguage)
        {
            this.texts = this.localizations.spanish;
        }
        else if (ImmunityEngine.language.ToLower() == "french" && this.localizations.french.allowThisLanguage)
        {
            this.texts = this.localizations.french;
        }
        else if (ImmunityEngine.language.ToLower() == "german" && this.localizations.german.allowThisLanguage)
        {
            this.texts = this.localizations.german;
        }
        else
        {
            this.texts = this.localizations.english;
        }

        // A table's skins replace the inspector skins only when the table sets them. A null leaves
        // the current skin in place.
        if (this.texts.guiLowRes != null)
        {
            this.newSkin = this.texts.guiLowRes;
        }

        if (this.texts.guiHiRes != null)
        {
            this.hiResSkin = this.texts.guiHiRes;
        }

        // Dropping the reference to every table lets UnloadUnusedAssets free assets used only by
        // the languages not chosen, while texts keeps the selected table alive. UnloadUnusedAssets
        // runs asynchronously.
        this.localizations = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Has an empty body, so calling it has no effect.
    /// </summary>
    public virtual void Main()
    {
    }
}
