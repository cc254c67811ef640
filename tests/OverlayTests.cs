/*
 * Tests the in-level overlays (pause, settings, help, social and music) by pressing GUI buttons
 * through Host.Press. It reads what Host.drawn recorded and checks time scale, ImmunityEngine's
 * static flags, PlayerPrefs and the loaded level. The pause, settings and social overlays are
 * built the same way: an update script holding an open button at (0, 280), a disabled menu script
 * with English texts, and a HideCursorScript. A touch on that button opens the menu, and Click
 * then waits the two GUI passes a press needs.
 */
using System;
using UnityEngine;
using Xunit;

public class OverlayTests : Scene
{
    /// <summary>
    /// This point lies inside the 40x40 open buttons at (0, 280), so a touch here opens whichever
    /// overlay the test built.
    /// </summary>
    static readonly Vector2 onButton = new Vector2(20, 300);

    // A press takes effect in the next GUI pass, and its screen is drawn in the pass after.
    static void Click(string text)
    {
        Host.Press(text);
        Host.Frames(2);
    }

    static void LoadLevel(string name)
    {
        Application.LoadLevel(name);
        // Loading Forest 1 first gives Restart a level to reload.
        Host.Frame();
    }

    static SoundTrack MakeSoundTrack()
    {
        SoundTrack track = Make("SoundTrack Manager").AddComponent<SoundTrack>();
        track.idleMusic = Make("Idle Music").AddComponent<AudioSource>();
        track.battleMusic = Make("Battle Music").AddComponent<AudioSource>();
        track.dialogMusic = Make("Dialog Music").AddComponent<AudioSource>();
        track.customMusic = Make("Custom Music").AddComponent<AudioSource>();
        foreach (AudioSource music in new[] { track.idleMusic, track.battleMusic, track.dialogMusic, track.customMusic })
            music.clip = new AudioClip { name = music.name, length = 100 };
        return track;
    }

    static PauseMenuScript MakePauseMenu()
    {
        GameObject pause = Make("Pause");
        pause.AddComponent<PauseUpdateScript>().pauseGui = MakeButton("Pause Button", new Rect(0, 280, 40, 40));
        PauseMenuScript menu = pause.AddComponent<PauseMenuScript>();
        // Only the English texts are filled in, and Host.Press finds buttons by these strings.
        menu.localizations.english = new PauseMenutexts { allowThisLanguage = true, resume = "Resume", restart = "Restart", mainMenu = "Main Menu",
            restartThisLevel = "Restart this level?", backToMainMenu = "Back to the main menu?", no = "No", yes = "Yes", quit = "Quit" };
        // The menu starts disabled; the update script opens it.
        menu.enabled = false;
        pause.AddComponent<HideCursorScript>();
        return menu;
    }

    [Fact]
    public void PauseMenuPausesResumesRestartsAndLeaves()
    {
        LoadLevel("Forest 1");
        MakeEngine(desktop: false);
        ImmunityEngine.buildForAndroid = false;
        Make("The UI");
        SoundTrack track = MakeSoundTrack();
        PauseMenuScript menu = MakePauseMenu();

        // Escape is taken only after the cooldown.
        Host.KeyDown("escape");
        // After 10 frames the menu is still closed; by 55 frames it has opened.
        Host.Frames(10);
        Assert.False(menu.enabled);
        Host.Frames(45);
        Assert.True(menu.enabled);
        Host.KeyUp("escape");
        // Pausing stops time, sets both pause flags and mutes the idle music.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(ImmunityEngine.pauseGame);
        Assert.True(ImmunityEngine.pauseScreenVisible);
        Assert.Equal(0f, track.idleMusic.volume);
        // The cursor and the Resume button show up one frame later.
        Host.Frame();
        Assert.True(Screen.showCursor);
        Assert.Contains("Button: Resume", Host.drawn);

        // Resume restores time scale 1 and clears the pause flag and the cursor.
        Host.Press("Resume");
        Host.Frames(2);
        Assert.False(menu.enabled);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(ImmunityEngine.pauseGame);
        Assert.False(Screen.showCursor);

        // Restart asks first; yes reloads the level.
        Host.Touch(TouchPhase.Began, onButton);
        Host.Frames(2);
        Click("Restart");
        Assert.Contains("Label: Restart this level?", Host.drawn);
        Click("Yes");
        Assert.Equal("Forest 1", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Pause"));
        Assert.False(ImmunityEngine.pauseGame);

        // The reload removed the pause object, so a new menu is built to test the Main Menu path.
        MakePauseMenu();
        Host.Touch(TouchPhase.Began, onButton);
        Host.Frames(2);
        Click("Main Menu");
        Click("Yes");
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }

    [Fact]
    public void DesktopPauseMenuQuits()
    {
        MakeEngine(desktop: true);
        ImmunityEngine.buildForAndroid = false;
        // The desktop build adds a Quit button, and pressing it requests that the application
        // quit.
        Screen.width = 1024;
        Screen.height = 768;
        MakePauseMenu();
        Host.Touch(TouchPhase.Began, onButton);
        Host.Frames(2);
        Assert.Contains("Button: Quit", Host.drawn);
        Click("Quit");
        Assert.True(Application.quitRequested);
    }

    static SettingsMenuScript MakeSettings(SettingsMenutexts texts)
    {
        GameObject settings = Make("Settings");
        settings.AddComponent<SettingsUpdateScript>().settingsGui = MakeButton("Settings Button", new Rect(0, 280, 40, 40));
        SettingsMenuScript menu = settings.AddComponent<SettingsMenuScript>();
        // German texts come from the caller. The language test passes full German texts, while the
        // other tests pass empty ones and stay in English.
        menu.localizations.english = new SettingsMenutexts { allowThisLanguage = true, music = "Music", developer = "Developer", share = "Share Usage", cancel = "Cancel", ok = "OK" };
        menu.localizations.german = texts;
        menu.previewAudio = Make("Preview").AddComponent<AudioSource>();
        menu.enabled = false;
        settings.AddComponent<HideCursorScript>();
        return menu;
    }

    [Fact]
    public void SettingsSaveTheMusicVolumeAndUsageSharing()
    {
        MakeEngine(desktop: false);
        ImmunityEngine.buildForAndroid = false;
        SettingsMenuScript menu = MakeSettings(new SettingsMenutexts());
        Host.Frame();
        // With no saved settings, the first frame stores music 1 and analytics 1.
        Assert.Equal(1f, PlayerPrefs.GetFloat("SETTINGS_MUSIC"));
        Assert.Equal(1, PlayerPrefs.GetInt("SETTINGS_ANALYTICS"));

        // Not while a purchase runs.
        ImmunityEngine.purchaseInProgress = true;
        Host.Touch(TouchPhase.Began, onButton);
        Host.Frame();
        Assert.False(menu.enabled);
        ImmunityEngine.purchaseInProgress = false;

        // Opening the menu stops time. The slider is set to 0.3 and the Share Usage toggle is
        // pressed by its label, which has a leading space. OK then saves volume 0.3 and analytics
        // 0 and restores time.
        Host.Touch(TouchPhase.Began, onButton);
        Host.Frames(2);
        Assert.True(menu.enabled);
        Assert.Equal(0f, Time.timeScale);
        Host.SetSlider(0.3f);
        Click(" Share Usage");
        Click("OK");
        Assert.False(menu.enabled);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SETTINGS_MUSIC"));
        Assert.Equal(0, PlayerPrefs.GetInt("SETTINGS_ANALYTICS"));
        Assert.Equal(1f, Time.timeScale);

        // Cancel puts the stored volume back on the preview.
        Host.Touch(TouchPhase.Began, onButton);
        Host.Frames(2);
        Host.SetSlider(0.9f);
        Host.Frame();
        Click("Cancel");
        Assert.False(menu.enabled);
        // Preview volume is 0.65 times the stored volume, 0.65 * 0.3 = 0.195, not a value based on
        // the 0.9 left on the slider.
        Assert.Equal(0.65f * 0.3f, menu.previewAudio.volume, 4);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SETTINGS_MUSIC"));
    }

    [Fact]
    public void SettingsFollowTheLanguageOnAndroid()
    {
        MakeEngine(desktop: false);
        // With the language set to German and German texts allowed, the menu draws "Abbrechen",
        // and that button closes it.
        ImmunityEngine.language = "German";
        Screen.width = 800;
        Screen.height = 480;
        SettingsMenuScript menu = MakeSettings(new SettingsMenutexts { allowThisLanguage = true, music = "Musik", developer = "Entwickler", share = "Teilen", cancel = "Abbrechen", ok = "OK" });
        Host.Touch(TouchPhase.Began, onButton);
        Host.Frames(2);
        Assert.Contains("Button: Abbrechen", Host.drawn);
        Click("Abbrechen");
        Assert.False(menu.enabled);
    }

    [Fact]
    public void HelpOverlayClosesItselfOnOkAndCancel()
    {
        MakeEngine(desktop: false);
        GameObject help = Make("Help");
        HelpMenuScript menu = help.AddComponent<HelpMenuScript>();
        HideCursorScript cursor = help.AddComponent<HideCursorScript>();
        cursor.enabled = false;
        // The help overlay draws with no open button. OK stores the slider's 0.4, closes the
        // overlay, re-enables the cursor script and clears pauseGame.
        ImmunityEngine.pauseGame = true;
        Host.Frame();
        Host.SetSlider(0.4f);
        Click("OK");
        Assert.False(menu.enabled);
        Assert.True(cursor.enabled);
        Assert.False(ImmunityEngine.pauseGame);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat("SETTINGS_MUSIC"));

        // Once re-enabled, Cancel closes it as well.
        menu.enabled = true;
        Host.Frame();
        Click("Cancel");
        Assert.False(menu.enabled);
    }

    static SocialMenuScript MakeSocialMenu()
    {
        GameObject social = Make("Social");
        social.AddComponent<SocialUpdateScript>().settingsGui = MakeButton("Social Button", new Rect(0, 280, 40, 40));
        SocialMenuScript menu = social.AddComponent<SocialMenuScript>();
        menu.localizations.english = new SMSLocalizations { allowThisLanguage = true, social = "Social", website = "Website", resume = "Resume", facebook = "Facebook",
            facebookActive = "Facebook is connected", twitter = "Twitter", twitterActive = "Twitter is connected", back = "Back", tapToConnect = "Tap to connect",
            login = "Login", logout = "Logout" };
        menu.socialMenuAndroid = social.AddComponent<SocialMenuAndroid>();
        menu.enabled = false;
        social.AddComponent<HideCursorScript>();
        return menu;
    }

    static GUIText MakeSocialStatus()
    {
        GUIText status = Make("Social Status").AddComponent<GUIText>();
        status.gameObject.AddComponent<SocialStatus>().localizations.english = new SocialTexts { allowThisLanguage = true };
        return status;
    }

    [Fact]
    public void SocialMenuLogsInAndOutAndOpensTheSite()
    {
        MakeEngine(desktop: false);
        Screen.width = 800;
        Screen.height = 480;
        SocialMenuScript menu = MakeSocialMenu();
        GUIText status = MakeSocialStatus();
        // The status line is filled in by 5.5 s; with no login, both networks read NOT active.
        Host.Seconds(5.5f);
        Assert.Equal(" - Twitter is NOT active.  \n - Facebook is NOT active. ", status.text);

        Host.Touch(TouchPhase.Began, onButton);
        Host.Frames(2);
        Assert.True(menu.enabled);
        Click("Website");
        Assert.Contains("http://www.game-site.example", Application.openedURLs);

        Click("Social");
        Click("Facebook");
        Assert.Contains("Label: Tap to connect", Host.drawn);
        Click("Login");
        Host.Seconds(2f);
        Assert.Contains("Label: Facebook is connected", Host.drawn);
        Assert.Equal(" - Twitter is NOT active.  \n - Facebook is activated. ", status.text);
        Click("Logout");
        Host.Seconds(2f);
        Assert.Contains("Label: Tap to connect", Host.drawn);

        // Back leaves the network page; Twitter and Login then repeat the flow. Two more Backs and
        // Resume close the menu and clear pauseGame.
        Click("Back");
        Click("Twitter");
        Click("Login");
        Host.Seconds(2f);
        Assert.Contains("Label: Twitter is connected", Host.drawn);
        Click("Back");
        Click("Back");
        Click("Resume");
        Assert.False(menu.enabled);
        Assert.False(ImmunityEngine.pauseGame);
    }

    [Fact]
    public void SocialButtonLogsInLoadsItsLevelAndForwardsAnalytics()
    {
        MakeEngine(desktop: false);
        // The button is 100x100 at the origin, so a mouse press at (50, 50) hits it, logs in to
        // Twitter and loads Main Menu.
        SocialButtons button = MakeButton("Twitter Button", new Rect(0, 0, 100, 100)).gameObject.AddComponent<SocialButtons>();
        button.twitter = true;
        button.loadLevel = "Main Menu";
        Host.Frame();
        Host.MouseDown(new Vector3(50, 50, 0));
        Host.Frame();
        Assert.Equal("Main Menu", Application.loadedLevelName);

        // The next level's status line shows the login.
        SocialMenuScript overlay = MakeSocialMenu();
        GUIText status = MakeSocialStatus();
        Host.Seconds(5.5f);
        Assert.Equal(" - Twitter is activated. \n - Facebook is NOT active. ", status.text);
        // SUS_SocialNetworking is expected to log its text as a Social Networking event with the
        // value true.
        overlay.GetComponent<SocialUpdateScript>().SUS_SocialNetworking("Shared a score");
        Assert.Contains("logEvent Social Networking: Shared a score=true", FlurryAndroid.calls);
    }

    [Fact]
    public void MusicFollowsWavesSpeechAndTheCustomToggle()
    {
        MakeEngine(desktop: false);
        // The saved music setting of 0.5 is expected to put idle music at about 0.3 (checked to
        // one decimal) after 3 s.
        PlayerPrefs.SetFloat("SETTINGS_MUSIC", 0.5f);
        Level level = MakeLevel();
        SoundTrack track = MakeSoundTrack();
        track.fadeTime = 0.5f;
        Host.Seconds(3f);
        Assert.True(track.idleMusic.isPlaying);
        Assert.Equal(0.3f, track.idleMusic.volume, 1);

        // Spawning a tagged Enemy makes this wave the current spawn point and switches to battle
        // music. Destroying the grunt clears the spawn point after two frames.
        SpawnPoint wave = Make("Wave").AddComponent<SpawnPoint>();
        GameObject grunt = Make("Grunt");
        grunt.tag = "Enemy";
        wave.enemyPrefabs = new[] { Host.Prefab(grunt) };
        Host.Seconds(2f);
        Assert.Same(wave, level.spawnManager.currentSpawnPoint);
        Assert.True(track.battleMusic.isPlaying);
        Assert.False(track.idleMusic.isPlaying);
        UnityEngine.Object.Destroy(GameObject.Find("Grunt(Clone)"));
        Host.Frames(2);
        Assert.Null(level.spawnManager.currentSpawnPoint);

        NinjaSpeech speech = GameObject.Find("Ninja Speech").GetComponent<NinjaSpeech>();
        // A 3 s taunt keeps speech active at 2 s and ends it by 3.1 s; dialog music replaces
        // battle music in the meantime.
        speech.taunts = new[] { new AudioClip { name = "Taunt", length = 3f } };
        speech.NinjaTaunt();
        Host.Seconds(2f);
        Assert.True(level.ui.speechActive);
        Assert.True(track.dialogMusic.isPlaying);
        Assert.False(track.battleMusic.isPlaying);
        Host.Seconds(1.1f);
        Assert.False(level.ui.speechActive);

        // The toggle switches to custom music and removes its own trigger object.
        Make("Custom Music Trigger").AddComponent<CustomMusicToggle>().toggleCustomMusic = true;
        Host.Seconds(2f);
        Assert.True(track.customMusic.isPlaying);
        Assert.False(track.dialogMusic.isPlaying);
        Assert.Null(GameObject.Find("Custom Music Trigger"));
    }

    [Fact]
    public void OlderDevicesPlayTheBattleTrackOnlyAndAdjustAudioFollowsTheSetting()
    {
        // On this generation only battle music plays, at 0.3, and the idle music object is
        // destroyed.
        iPhoneSettings.generation = iPhoneGeneration.iPhone3G;
        Make("The UI");
        SoundTrack track = MakeSoundTrack();
        PlayerPrefs.SetFloat("SETTINGS_MUSIC", 0.5f);
        AdjustAudio adjust = Make("Waterfall").AddComponent<AdjustAudio>();
        // The waterfall follows the saved setting: 0.65 * 0.5 = 0.325. Its AdjustAudio is
        // destroyed afterwards, and the hum's AdjustAudio, left at its defaults in the editor,
        // clears its clip.
        adjust.adjustVolumeWithMusicSaveSettings = true;
        adjust.turnOffAudio = false;
        AudioSource waterfall = adjust.audio;
        AdjustAudio silence = Make("Editor Only Hum").AddComponent<AdjustAudio>();
        AudioSource hum = silence.audio;
        hum.clip = new AudioClip();
        Application.isEditor = true;
        Host.Frame();
        Assert.True(track.battleMusic.isPlaying);
        Assert.Equal(0.3f, track.battleMusic.volume, 4);
        Assert.Null(GameObject.Find("Idle Music"));
        Assert.Equal(0.325f, waterfall.volume, 4);
        Assert.Null(hum.clip);
        Assert.False(adjust);
    }
}
