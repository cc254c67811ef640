/*
 * Drives the main-menu components through the Host: each test builds game objects with Make,
 * MakeTile and MakeButton, sets static state on ScreenController or PlayerPrefs, then advances
 * frames, seconds, taps and touches. It checks positions, alphas, texts and the loaded level.
 * MakeMenu assembles the shared setup: engine, camera, the catalogue from MakeLevels, a level and
 * an arena select screen, and the ScreenController added last. Static selection fields such as
 * currentScreen, selectedEpisode and selectedLevel are the state the tests and components share
 * between frames.
 */
using System;
using UnityEngine;
using Xunit;

public class MainMenuTests : Scene
{
    // The menu's catalogue: episode 0 with a free level, one behind a key and one to buy; two arenas.
    static Levels MakeLevels()
    {
        Levels levels = Make("Levels").AddComponent<Levels>();
        // Episode 0's three entries cover the three lock cases the level-select test walks. Level
        // 2 is gated by the L1_DONE key, which that test sets. Level 3 has a buy key that no test
        // sets, so tapping it loads nothing.
        levels.episodes = new[]
        {
            new EpisodeClass { episodeName = "Forest", levels = new[]
            {
                Entry(new LevelsClass { levelName = "Level 1", uiFilePath = "UI/L1", uiFilePathLegacy = "UI/L1_Legacy", levelToLoad = "Forest 1" }),
                Entry(new LevelsClass { levelName = "Level 2", uiFilePath = "UI/L2", unlockedWithKeys = new[] { "L1_DONE" }, levelToLoad = "Forest 2" }),
                Entry(new LevelsClass { levelName = "Level 3", uiFilePath = "UI/L3", buyKey = "EPISODE_PACK", levelToLoad = "Forest 3" }),
            } },
            new EpisodeClass { episodeName = "Temple", levels = new[] { Entry(new LevelsClass { levelName = "Temple 1", levelToLoad = "Temple 1" }) } },
        };
        // Arena index 1 is "Arena 2", which the arena test expects to load after one Next tap.
        levels.arenas = new[]
        {
            Entry(new LevelsClass { levelName = "Arena 1", levelToLoad = "Arena 1" }),
            Entry(new LevelsClass { levelName = "Arena 2", levelToLoad = "Arena 2" }),
        };
        return levels;
    }

    /// <summary>
    /// Each entry goes through Serializer.Fill, and the arrays hold whatever it returns.
    /// </summary>
    static LevelsClass Entry(LevelsClass level) { return Serializer.Fill(level); }

    /// <summary>
    /// The Next button covers x 400–480 and the Back button x 0–80 of a 60-pixel strip. That is why
    /// the tests tap (440, 30) for next and (40, 30) for back.
    /// </summary>
    static T MakeSelectScreen<T>(string name, Vector3 picturePosition) where T : LevelSelectTransitions
    {
        T screen = Make(name).AddComponent<T>();
        screen.levelPicture = MakeTile(name + " Picture", picturePosition).renderer;
        screen.lockIcon = Make(name + " Lock");
        screen.nextButton = MakeButton(name + " Next", new Rect(400, 0, 80, 60));
        screen.backButton = MakeButton(name + " Back", new Rect(0, 0, 80, 60));
        return screen;
    }

    /// <summary>
    /// The engine, camera, catalogue and both select screens exist before the ScreenController is
    /// added, so it finds all of them when it starts.
    /// </summary>
    static ScreenController MakeMenu()
    {
        MakeEngine();
        MakeCamera();
        MakeLevels();
        MakeSelectScreen<LevelSelectTransitions>("Level Select", new Vector3(0, 0, 10));
        MakeSelectScreen<ArenaSelectTransitions>("Arena Select", new Vector3(3, 0, 10));
        return Make("Screen Controller").AddComponent<ScreenController>();
    }

    /// <summary>
    /// A tap is a Began touch and then an Ended touch at the same point. Each is followed by its
    /// own frame, so components see the two phases in separate updates.
    /// </summary>
    static void Tap(Vector2 at)
    {
        Host.Touch(TouchPhase.Began, at);
        Host.Frame();
        Host.Touch(TouchPhase.Ended, at);
        Host.Frame();
    }

    [Fact]
    public void ReturnToTheMenuRestoresTheSelectionAndShowsTheNotice()
    {
        // These AUTO_MAINMENU_ keys stand for a return from a level: episode 1, level 0, screen 2,
        // arena 1 and a notice text. The test expects the controller to apply them and delete them
        // on its first frame.
        PlayerPrefs.SetInt("AUTO_MAINMENU_EPISODE", 1);
        PlayerPrefs.SetInt("AUTO_MAINMENU_LEVEL", 0);
        PlayerPrefs.SetInt("AUTO_MAINMENU_SCREEN", 2);
        PlayerPrefs.SetInt("AUTO_MAINMENU_ARENA", 1);
        PlayerPrefs.SetString("AUTO_MAINMENU_NOTIFICATION", "Temple unlocked");
        ScreenController menu = MakeMenu();
        GameObject prefab = Make("Notification");
        prefab.AddComponent<GUITexture>();
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<Notification>().theText = prefab.AddComponent<GUIText>();
        // The prefab is registered through Host.Prefab, and the controller's copy is later found
        // under the name "Notification(Clone)".
        menu.notificationPrefab = Host.Prefab(prefab);
        menu.origin = Make("Origin").transform;

        Host.Frame();
        Assert.Equal(1, ScreenController.selectedEpisode);
        Assert.Equal(2, ScreenController.currentScreen);
        Assert.Equal(1, GameObject.Find("Arena Select").GetComponent<ArenaSelectTransitions>().selectedArena);
        Assert.False(PlayerPrefs.HasKey("AUTO_MAINMENU_EPISODE"));
        Assert.False(PlayerPrefs.HasKey("AUTO_MAINMENU_ARENA"));
        Assert.False(PlayerPrefs.HasKey("AUTO_MAINMENU_NOTIFICATION"));
        Assert.Equal("Temple unlocked", GameObject.Find("Notification(Clone)").GetComponent<Notification>().theStringLineA);

        // Unloading unused assets is delayed: nothing is printed on the first frame, and the
        // message appears once 1.05 s have passed.
        Assert.DoesNotContain("SCREENCONTROLLER: Unloading Unused Assets", Printed);
        Host.Seconds(1.05f);
        Assert.Contains("SCREENCONTROLLER: Unloading Unused Assets", Printed);
    }

    [Fact]
    public void TheCurrentScreenFadesInAndTheOthersFadeOut()
    {
        // Screen 1 fades over 1 s with three kinds of parts: a GUITexture going to 0.8 alpha, a
        // GUIText material to 0.6 and a renderer material to 1. The tile is also in hideRenderers,
        // so it is switched off whenever the screen is not current.
        ScreenFade episodes = Make("Episode Screen").AddComponent<ScreenFade>();
        episodes.menuID = 1;
        episodes.fadeTimeSecs = 1;
        GUITexture title = Make("Episode Title").AddComponent<GUITexture>();
        GUIText caption = Make("Episode Caption").AddComponent<GUIText>();
        Renderer tile = MakeTile("Episode Tile", new Vector3(0, 0, 10)).renderer;
        episodes.theGuiObjects = new[] { new GUITextureSetup { theGuiTexture = title, opacity = 0.8f } };
        episodes.theGuiTexts = new[] { new GUITextSetup { theGuiText = caption, opacity = 0.6f } };
        episodes.theMaterials = new[] { new GUIMaterialSetup { theRenderer = tile, opacity = 1f } };
        episodes.hideRenderers = new[] { tile };
        ScreenFade levels = Make("Level Screen").AddComponent<ScreenFade>();
        levels.menuID = 2;
        GUITexture levelTitle = Make("Level Title").AddComponent<GUITexture>();
        // The second setup has no texture at all, so screen 2's fade has to pass over an empty
        // entry.
        levels.theGuiObjects = new[] { new GUITextureSetup { theGuiTexture = levelTitle }, new GUITextureSetup() };
        // With screen 1 current, 1.2 s outlasts its 1 s fade, so every part reaches its target
        // opacity while screen 2's title stays disabled.
        ScreenController.currentScreen = 1;

        Host.Seconds(1.2f);
        Assert.Equal(0.8f, title.color.a);
        Assert.Equal(0.6f, caption.material.color.a);
        Assert.Equal(1f, tile.sharedMaterial.color.a);
        Assert.True(tile.enabled);
        Assert.False(levelTitle.enabled);

        // Screen 2 is asked for: screen 1 fades out first, then signals fadeIn and hides.
        ScreenController.currentScreen = 2;
        // fadeIn is cleared so the test can see the outgoing screen raise it again: it is still
        // false at 0.5 s and true by 1.1 s, after the 1 s fade-out.
        ScreenController.fadeIn = false;
        Host.Seconds(0.5f);
        Assert.False(ScreenController.fadeIn);
        Host.Seconds(0.6f);
        Assert.True(ScreenController.fadeIn);
        Host.Seconds(1.2f);
        Assert.False(title.enabled);
        Assert.False(tile.enabled);
        Assert.True(levelTitle.enabled);
        // Expected at 0.4 even though this setup sets no opacity.
        Assert.Equal(0.4f, levelTitle.color.a);
    }

    [Fact]
    public void TitleNinjaSlidesInAndReactsToTaps()
    {
        MakeEngine();
        MakeCamera();
        GlobalAudioSFX sfx = Make("SFX").AddComponent<GlobalAudioSFX>();
        sfx.hitClip = new AudioClip { name = "Punch" };
        GameObject turntable = Make("Ninja Turntable");
        // Starting yaw is 310; during the taunt the test expects the yaw to rise above it.
        turntable.transform.eulerAngles = new Vector3(0, 310, 0);
        GameObject ninja = MakeTile("Ninja", new Vector3(-3, 0, 10));
        ninja.transform.parent = turntable.transform;
        MoveNinjaGuy slide = ninja.AddComponent<MoveNinjaGuy>();
        // The ninja starts at the away value -3 and slides toward 0 at speed 10. After 0.5 s on
        // screen 0 it sits at 0 and is visible; on screen 1 it goes back to -3 and its renderer is
        // turned off.
        slide.closeValue = 0;
        slide.awayValue = -3;
        slide.speed = 10;
        slide.ninjaGuyRenderer = ninja.renderer;
        slide.ninjaGuyShadowRenderer = Make("Ninja Shadow").AddComponent<MeshRenderer>();
        Animation animation = ninja.AddComponent<Animation>();
        // Every clip is 0.5 s long and looping, so a hit is over well inside the 0.8 s wait and
        // Idle 01 is playing again.
        foreach (string clip in new[] { "Idle 01", "Hit 1", "Hit 2", "Talking", "Talking 2" })
            animation.AddClip(new AnimationClip { name = clip, length = 0.5f, wrapMode = WrapMode.Loop }, clip);
        TouchNinjaGuy touch = ninja.AddComponent<TouchNinjaGuy>();
        touch.hitSounds = new[] { new AudioClip { name = "Ouch" } };
        touch.ninjaTaunts = new[] { "Audio/Taunt" };
        // The taunt clip is loaded by path through Resources. Its 1 s length sets how long Talking
        // lasts; Idle 01 is checked after 1.1 s.
        Resources.assets["Audio/Taunt"] = new AudioClip { name = "Taunt", length = 1f };
        ScreenController.currentScreen = 0;

        Host.Seconds(0.5f);
        Assert.Equal(0f, ninja.transform.position.x, 3);
        Assert.True(ninja.renderer.enabled);

        Vector2 onNinja = ScreenPointOf(ninja.transform.position);
        // Each of the first three taps plays a hit animation and the Ouch clip; the global SFX
        // punch is logged as well.
        for (int tap = 1; tap <= 3; tap++)
        {
            Tap(onNinja);
            Assert.True(animation.IsPlaying("Hit 1") || animation.IsPlaying("Hit 2"));
            Assert.Equal("Ouch", ninja.audio.clip.name);
            Host.Seconds(0.8f);
            Assert.True(animation.IsPlaying("Idle 01"));
        }
        Assert.Contains("Sound: Punch", Printed);

        // The fourth tap makes it talk and turn to the camera until the taunt ends.
        Tap(onNinja);
        Assert.True(animation.IsPlaying("Talking") || animation.IsPlaying("Talking 2"));
        Assert.Equal("Taunt", ninja.audio.clip.name);
        Host.Seconds(0.1f);
        Assert.True(turntable.transform.eulerAngles.y > 310);
        Host.Seconds(1f);
        Assert.True(animation.IsPlaying("Idle 01"));

        ScreenController.currentScreen = 1;
        Host.Seconds(0.5f);
        Assert.Equal(-3f, ninja.transform.position.x, 3);
        Assert.False(ninja.renderer.enabled);
    }

    [Fact]
    public void EpisodeTilesSelectOpenAndShowTheirLock()
    {
        MakeEngine();
        MakeCamera();
        Make("Episode List").AddComponent<EpisodeList>();
        MakeButton("Episode Next Button", new Rect(400, 0, 80, 60));
        MakeButton("Episode Back Button", new Rect(0, 0, 80, 60));
        GameObject forestTile = MakeTile("Forest", new Vector3(-3, 0, 10));
        TouchEpisode forest = forestTile.AddComponent<TouchEpisode>();
        forest.episodeID = 0;
        // A layerMask of -1 selects all layers.
        forest.layerMask = -1;
        forest.lockIcon = Make("Forest Lock");
        GameObject templeTile = MakeTile("Temple", new Vector3(3, 0, 10));
        TouchEpisode temple = templeTile.AddComponent<TouchEpisode>();
        temple.episodeID = 1;
        temple.layerMask = -1;
        // Temple is locked behind FOREST_DONE, which this test never sets. Its lock icon therefore
        // shows, and a selection pointing at it falls back to episode 0 on the first frame.
        temple.episodeLocked = true;
        temple.episodeUnlockKeys = new[] { "FOREST_DONE" };
        temple.lockIcon = Make("Temple Lock");
        ScreenController.currentScreen = 1;
        ScreenController.selectedEpisode = 1;

        Host.Frame();
        Assert.True(temple.lockIcon.active);
        Assert.Equal(0, ScreenController.selectedEpisode);

        // Picking an episode resets the level to 0. The chosen tile becomes fully opaque and the
        // other is dimmed to 0.4.
        ScreenController.selectedLevel = 2;
        Tap(ScreenPointOf(forestTile.transform.position));
        Assert.Equal(0, ScreenController.selectedEpisode);
        Assert.Equal(0, ScreenController.selectedLevel);
        Assert.Equal(1f, forestTile.renderer.sharedMaterial.color.a);
        Assert.Equal(0.4f, templeTile.renderer.sharedMaterial.color.a);
        Assert.False(forest.lockIcon.active);

        // A locked tile takes no tap.
        Tap(ScreenPointOf(templeTile.transform.position));
        Assert.Equal(0, ScreenController.selectedEpisode);

        // A double tap opens level select.
        Host.Touch(TouchPhase.Began, ScreenPointOf(forestTile.transform.position), 2);
        Host.Frame();
        Assert.Equal(2, ScreenController.currentScreen);
        Assert.False(ScreenController.fadeIn);
    }

    [Fact]
    public void EpisodeListScrollsATileStepByButtonOrDragBetweenItsEnds()
    {
        MakeEngine();
        MakeCamera();
        EpisodeList list = Make("Episode List").AddComponent<EpisodeList>();
        // Tiles sit 3 units apart at x 0, 3 and 6, so each step moves the list 3 to the left. With
        // three tiles the list stops at -6: the third Next tap leaves it there, and Back returns
        // it to -3.
        list.transform.position = new Vector3(0, 0, 10);
        MakeButton("Episode Next Button", new Rect(400, 0, 80, 60));
        MakeButton("Episode Back Button", new Rect(0, 0, 80, 60));
        for (int i = 0; i < 3; i++)
        {
            GameObject tile = MakeTile("Episode " + i, new Vector3(3 * i, 0, 10));
            tile.transform.parent = list.transform;
            tile.AddComponent<TouchEpisode>().lockIcon = Make("Lock " + i);
        }
        ScreenController.currentScreen = 1;
        Host.Frame();

        // Each scroll sets isScrolling and settles within 0.5 s.
        Tap(new Vector2(440, 30));
        Assert.True(list.isScrolling);
        Host.Seconds(0.5f);
        Assert.False(list.isScrolling);
        Assert.Equal(-3f, list.transform.position.x, 3);
        Tap(new Vector2(440, 30));
        Host.Seconds(0.5f);
        Tap(new Vector2(440, 30));
        Host.Seconds(0.5f);
        Assert.Equal(-6f, list.transform.position.x, 3);
        Tap(new Vector2(40, 30));
        Host.Seconds(0.5f);
        Assert.Equal(-3f, list.transform.position.x, 3);

        // A drag to the left brings on the next tile when the finger lifts.
        Host.Touch(TouchPhase.Began, new Vector2(240, 160));
        Host.Frame();
        // The 40-pixel move marks the list as scrolling but leaves it at -3. The step from -3 to
        // -6 comes only after the Ended touch.
        Host.Touches(new Touch { phase = TouchPhase.Moved, position = new Vector2(200, 160), deltaPosition = new Vector2(-40, 0) });
        Host.Frame();
        Assert.True(list.isScrolling);
        Assert.Equal(-3f, list.transform.position.x, 3);
        Host.Touch(TouchPhase.Ended, new Vector2(200, 160));
        Host.Seconds(0.5f);
        Assert.False(list.isScrolling);
        Assert.Equal(-6f, list.transform.position.x, 3);
    }

    [Fact]
    public void LevelSelectStepsThroughTheEpisodeAndLoadsOnlyUnlockedLevels()
    {
        // Only L1_DONE is set, so Level 2 unlocks while Level 3 stays locked behind its buy key.
        PlayerPrefs.SetInt("L1_DONE", 1);
        ScreenController menu = MakeMenu();
        LevelSelectTransitions select = GameObject.Find("Level Select").GetComponent<LevelSelectTransitions>();
        GUIText counter = Make("Level Counter").AddComponent<GUIText>();
        counter.gameObject.AddComponent<LevelTextInfo>();
        Texture2D legacy = new Texture2D { name = "L1_Legacy" };
        // Only Level 1's legacy path is in Resources, and the level picture is expected to show
        // that texture.
        Resources.assets["UI/L1_Legacy"] = legacy;
        // startScreen 2 opens on level select. After two frames the counter reads "1 / 3" and the
        // first level's picture is shown.
        menu.startScreen = 2;
        ScreenController.selectedEpisode = 0;
        Host.Frames(2);

        Assert.Equal("1 / 3", counter.text);
        Assert.Same(legacy, select.levelPicture.material.mainTexture);
        Assert.False(select.lockIcon.active);

        Tap(new Vector2(440, 30));
        Assert.Equal(1, ScreenController.selectedLevel);
        Assert.Equal("2 / 3", counter.text);
        Tap(new Vector2(440, 30));
        Assert.Equal(2, ScreenController.selectedLevel);
        Assert.True(select.lockIcon.active);
        Tap(ScreenPointOf(select.levelPicture.transform.position));
        // Tapping the locked Level 3 loads nothing.
        Assert.Equal("", Application.loadedLevelName);

        Tap(new Vector2(40, 30));
        Assert.Equal(1, ScreenController.selectedLevel);
        Tap(ScreenPointOf(select.levelPicture.transform.position));
        Assert.Equal("Forest 2", Application.loadedLevelName);
    }

    [Fact]
    public void ArenaSelectStepsThroughTheArenasOnScreenThree()
    {
        // Screen 3 is arena select. One Next tap sets the arena index to 1 and leaves
        // selectedLevel at 0, and tapping the picture loads Arena 2.
        PlayerPrefs.SetInt("AUTO_MAINMENU_SCREEN", 3);
        MakeMenu();
        ArenaSelectTransitions arenas = GameObject.Find("Arena Select").GetComponent<ArenaSelectTransitions>();
        Host.Frame();
        Tap(new Vector2(440, 30));
        Assert.Equal(1, arenas.selectedArena);
        Assert.Equal(0, ScreenController.selectedLevel);
        Tap(ScreenPointOf(arenas.levelPicture.transform.position));
        Assert.Equal("Arena 2", Application.loadedLevelName);
    }

    [Fact]
    public void TapToStartShowsItsTextThenAnimates()
    {
        TextAnimator animator = Make("Press Start").AddComponent<TextAnimator>();
        GUIText text = animator.gameObject.AddComponent<GUIText>();
        animator.theTextObjects = new[] { text };
        // Before any press the text reads "Tap To Continue.." after 1 s. A mouse press activates
        // the game object, shifts the text by xOffset 20 and starts cycling the Loading frames,
        // one step per 0.25 s.
        animator.textAnimator = new[] { "Loading", "Loading.", "Loading.." };
        animator.android.tapToStart = true;
        animator.android.xOffset = 20;
        GameObject game = Make("Game");
        game.active = false;
        animator.android.activateGameobject = game;

        Host.Seconds(1f);
        Assert.Equal("Tap To Continue..", text.text);
        Assert.False(game.active);

        Host.MouseDown(new Vector3(10, 10, 0));
        Host.Frame();
        Assert.True(game.active);
        Assert.Equal(20f, text.pixelOffset.x);
        Assert.Equal("Loading.", text.text);
        Host.Seconds(0.25f);
        Assert.Equal("Loading..", text.text);
    }

    [Fact]
    public void BackgroundsFitTheScreenAndLoadTheirPicture()
    {
        MakeEngine();
        // At 960x640 both pictures are expected to get a pixel inset covering the whole screen.
        Screen.width = 960;
        Screen.height = 640;
        Texture2D hiRes = new Texture2D { name = "Menu_HiRes" };
        Texture2D retina = new Texture2D { name = "Help_Retina" };
        Resources.assets["UI/Menu_HiRes"] = hiRes;
        Resources.assets["UI/Help_Retina"] = retina;
        BackgroundPic background = Make("Background").AddComponent<BackgroundPic>();
        background.hiResImagePath = "UI/Menu_HiRes";
        // On Android a background without a hi-res path keeps its own picture.
        ImmunityEngine.buildForAndroid = true;
        BackgroundPic plain = Make("Plain Background").AddComponent<BackgroundPic>();
        Texture2D own = new Texture2D { name = "Plain" };
        plain.guiTexture.texture = own;
        HelpScreen help = Make("Help").AddComponent<HelpScreen>();
        // The legacy path is not registered, so the help screen is expected to show the retina
        // texture and to start hidden.
        help.legacyPath = "UI/Help_Legacy";
        help.retinaPath = "UI/Help_Retina";
        Host.Frame();
        Assert.Equal(new Rect(0, 0, 960, 640), background.guiTexture.pixelInset);
        Assert.Same(hiRes, background.guiTexture.texture);
        Assert.Same(own, plain.guiTexture.texture);
        Assert.Equal(new Rect(0, 0, 960, 640), help.guiTexture.pixelInset);
        Assert.Same(retina, help.guiTexture.texture);
        Assert.False(help.guiTexture.enabled);
    }

    [Fact]
    public void MoviePlaysTheDeviceMovieThenLoadsTheLevel()
    {
        MakeEngine();
        // Outside the editor and with no Android build, Movie.mp4 plays and the level loads within
        // two frames.
        ImmunityEngine.buildForAndroid = false;
        PlayMovie movie = Make("Intro").AddComponent<PlayMovie>();
        movie.levelToLoad = "Main Menu";
        Host.Frames(2);
        Assert.Equal(new[] { "Movie.mp4" }, iPhoneUtils.playedMovies);
        Assert.Equal("Main Menu", Application.loadedLevelName);

        // In the editor nothing plays until a key is pressed after 2 s.
        Host.Reset();
        Application.isEditor = true;
        movie = Make("Intro").AddComponent<PlayMovie>();
        movie.levelToLoad = "Main Menu";
        // A key press at 1 s is ignored. Only a press after 2 s loads the level, and no movie is
        // played in the editor.
        Host.KeyDown("space");
        Host.Seconds(1f);
        Assert.Equal("", Application.loadedLevelName);
        Host.Seconds(1.5f);
        Host.KeyDown("space");
        Host.Frames(2);
        Assert.Empty(iPhoneUtils.playedMovies);
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }
}
