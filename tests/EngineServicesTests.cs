/*
 * Exercises the engine-wide services in scenes that hold an ImmunityEngine: a notification queued
 * in PlayerPrefs, language selection and the components that follow it, the level-end prefs
 * writers and the social post they leave for the next level, and in-app purchases from a GUI
 * button through validation. Data passes between these parts through PlayerPrefs keys, so most
 * tests write a key on one side and assert on the other. Time is advanced with Host.Seconds, and
 * waits placed on either side of an expected change pin down when each step happens.
 */
using System;
using UnityEngine;
using Xunit;

public class EngineServicesTests : Scene
{
    /// <summary>
    /// Builds the notification prefab with the GUITexture, AudioSource and GUIText the Notification
    /// uses and registers it with Host.Prefab so it can be instantiated; lineB becomes the second
    /// text line.
    /// </summary>
    static GameObject NotificationPrefab(string lineB = "")
    {
        GameObject prefab = Make("Notification");
        prefab.AddComponent<GUITexture>();
        prefab.AddComponent<AudioSource>().clip = new AudioClip { name = "Chime" };
        Notification notification = prefab.AddComponent<Notification>();
        notification.theText = prefab.AddComponent<GUIText>();
        notification.theStringLineB = lineB;
        return Host.Prefab(prefab);
    }

    [Fact]
    public void EngineShowsAQueuedNoticeOnceAndTheNoticeFadesAway()
    {
        ImmunityEngine engine = MakeEngine();
        // The notice is loaded by its Resources name, so the prefab is registered under
        // Notification before the key is set.
        Resources.assets["Notification"] = NotificationPrefab("Line B");
        PlayerPrefs.SetString("AUTO_ENGINE_NOTIFICATION", "Welcome back");
        // At 3 seconds nothing has appeared and by 3.1 it has, so a queued notice is shown after a
        // wait between the two.
        Host.Seconds(3f);
        Assert.Null(GameObject.Find("Notification(Clone)"));

        Host.Seconds(0.1f);
        GameObject shown = GameObject.Find("Notification(Clone)");
        Assert.NotNull(shown);
        // The key is consumed when the notice is shown, which is why nothing reappears in the
        // final 6 seconds.
        Assert.False(PlayerPrefs.HasKey("AUTO_ENGINE_NOTIFICATION"));
        Host.Frames(2);
        // The text is the queued line, then lineB, then two empty lines.
        Assert.Equal("Welcome back\nLine B\n\n", shown.guiText.text);
        Assert.True(shown.audio.isPlaying);
        Assert.True(engine.notifications.isActive);

        Host.Seconds(1.1f);
        // About a second after appearing the notice is fully opaque; within the next four seconds
        // it has faded, destroyed itself and the engine has cleared notifications.isActive.
        Assert.Equal(1f, shown.guiText.material.color.a);
        Host.Seconds(4f);
        Assert.False(shown);
        Assert.False(engine.notifications.isActive);
        Host.Seconds(6f);
        Assert.Null(GameObject.Find("Notification(Clone)"));
    }

    /// <summary>
    /// Makes an object tagged Unicode for the localization tests below.
    /// </summary>
    static GameObject Unicode(string name)
    {
        GameObject go = Make(name);
        go.tag = "Unicode";
        return go;
    }

    [Fact]
    public void LocalizationFollowsTheSystemLanguage()
    {
        ImmunityEngine engine = MakeEngine();
        // The build template and localization flags are set before the system language, which here
        // is Chinese.
        engine.build.setBuildTemplate = true;
        engine.build.usingLocalizations = true;
        Application.systemLanguage = SystemLanguage.Chinese;
        GameObject chinese = Unicode("Chinese Title");
        chinese.AddComponent<DeleteDependingOnLocalization>().destroyIfNotChinese = true;
        GameObject english = Unicode("English Title");
        english.AddComponent<DeleteDependingOnLocalization>().destroyIfNotEnglish = true;
        GameObject desktopChinese = Unicode("Desktop Chinese Logo");
        // A desktop-resolution filter with keepForLanguage Chinese is expected to keep its object
        // and remove only itself, while the Retina_960 filter without a kept language removes its
        // object.
        DeleteDependingOnResolution keep = desktopChinese.AddComponent<DeleteDependingOnResolution>();
        keep.theResolution = deviceResolutions.Desktop;
        keep.keepForLanguage = "Chinese";
        GameObject retina = Unicode("Retina Logo");
        retina.AddComponent<DeleteDependingOnResolution>().theResolution = deviceResolutions.Retina_960;
        Material title = new Material();
        ChangeMaterialOnLocalization swap = Make("Title Board").AddComponent<ChangeMaterialOnLocalization>();
        swap.theMaterial = title;
        swap.loadEnglish = "UI/Title_EN";
        swap.loadChinese = "UI/Title_ZH";
        Texture2D chineseTexture = new Texture2D { name = "Title_ZH" };
        // Only the Chinese path is registered, so the material can only receive this texture if
        // the Chinese load path is the one used.
        Resources.assets["UI/Title_ZH"] = chineseTexture;

        Host.Frames(2);
        Assert.Equal("Chinese", ImmunityEngine.language);
        Assert.True(chinese);
        Assert.False(english);
        Assert.True(desktopChinese);
        Assert.Null(desktopChinese.GetComponent<DeleteDependingOnResolution>());
        Assert.False(retina);
        Assert.Same(chineseTexture, title.mainTexture);
    }

    [Fact]
    public void LanguageCodesMapToTheSevenLanguagesAndTheEditorUsesItsDebugLanguage()
    {
        ImmunityEngine engine = MakeEngine();
        // Codes in different forms and cases map to language names, and a name outside the mapped
        // set, here Portuguese, falls back to English.
        Assert.Equal("Chinese", engine.LanguageCodeToString("zh-Hans"));
        Assert.Equal("German", engine.LanguageCodeToString("GSW"));
        Assert.Equal("Korean", engine.LanguageCodeToString("kor"));
        Assert.Equal("English", engine.LanguageCodeToString("Portuguese"));

        // In the editor the debug language Japanese wins over the French system language after one
        // frame.
        Application.isEditor = true;
        engine.build.setBuildTemplate = true;
        engine.build.usingLocalizations = true;
        engine.build.useLanugage = DebugLanguage.Japanese;
        Application.systemLanguage = SystemLanguage.French;
        Host.Frame();
        Assert.Equal("Japanese", ImmunityEngine.language);
    }

    [Fact]
    public void LevelEndWritesItsKeysAndTheNextLevelPostsToTheLoggedInNetwork()
    {
        ModifyPlayerPrefs levelEnd = Make("Level End").AddComponent<ModifyPlayerPrefs>();
        levelEnd.setTheseKeys = new[] { new PlayerPrefs_Class { nameOfKey = "EPISODE_1_DONE", intValueOfKey = 1 } };
        levelEnd.setupMenuNotification.showNotification = true;
        levelEnd.setupMenuNotification.theText = "Episode 2 unlocked";
        // completedText is wrapped into the fixed post sentence checked below.
        levelEnd.social.postToSocialNetworks = true;
        levelEnd.social.completedText = "Level 1";
        levelEnd.setupMainMenu.showLevelAtMenu = true;
        levelEnd.setupMainMenu.episode = 1;
        levelEnd.setupMainMenu.level = 2;
        levelEnd.setupMainMenu.screen = 2;
        levelEnd.changeLevelOnEnd = "Main Menu";
        // One frame of the level-end component writes the game key, the menu notification, menu
        // level and screen and the social post text, then loads the level named in
        // changeLevelOnEnd.
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("EPISODE_1_DONE"));
        Assert.Equal("Episode 2 unlocked", PlayerPrefs.GetString("AUTO_MAINMENU_NOTIFICATION"));
        Assert.Equal(2, PlayerPrefs.GetInt("AUTO_MAINMENU_LEVEL"));
        Assert.Equal(2, PlayerPrefs.GetInt("AUTO_MAINMENU_SCREEN"));
        Assert.Equal("I have just completed Level 1 on NinjaGuy!", PlayerPrefs.GetString("SOCIAL_POST"));
        Assert.Equal("Main Menu", Application.loadedLevelName);

        // With only Twitter logged in, the next level posts there and not to Facebook.
        TwitterAndroid.showLoginDialog();
        ImmunityEngine engine = MakeEngine();
        engine.social.allowSocialNetworkingOnThisLevel = true;
        // The post goes out before 6.1 seconds into the level with a hashtag prefix, and
        // SOCIAL_POST is removed once posted.
        Host.Seconds(6.1f);
        Assert.Contains("TwitterAndroid.postUpdate: #NinjaGuy - I have just completed Level 1 on NinjaGuy!", Printed);
        Assert.DoesNotContain("FacebookAndroid.showPostMessageDialogWithOptions", Printed);
        Assert.False(PlayerPrefs.HasKey("SOCIAL_POST"));

        // Logged in to neither network, the post is dropped.
        TwitterAndroid.logout();
        PlayerPrefs.SetString("SOCIAL_POST", "Second post");
        Host.Seconds(6.1f);
        Assert.False(PlayerPrefs.HasKey("SOCIAL_POST"));
        Assert.DoesNotContain("Second post", Printed);
    }

    [Fact]
    public void ArenaEndSendsTheMenuBackToTheArenas()
    {
        // With AUTO_MAINMENU_ARENA set, the arena end is expected to send the menu to screen 3;
        // ARENA_BEST starts as a string so the float written over it must replace it.
        PlayerPrefs.SetInt("AUTO_MAINMENU_ARENA", 1);
        PlayerPrefs.SetString("ARENA_BEST", "old");
        ArenaModifyPlayerPrefs arenaEnd = Make("Arena End").AddComponent<ArenaModifyPlayerPrefs>();
        arenaEnd.setTheseKeys = new[] { new PlayerPrefs_Class { nameOfKey = "ARENA_BEST", floatValueOfKey = 12.5f } };
        arenaEnd.changeLevelOnEnd = "Main Menu";
        Host.Frame();
        Assert.Equal(12.5f, PlayerPrefs.GetFloat("ARENA_BEST"));
        Assert.Equal(3, PlayerPrefs.GetInt("AUTO_MAINMENU_SCREEN"));
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }

    /// <summary>
    /// Builds a 100 by 100 buy button at the origin with a main camera carrying a GUILayer, so a
    /// touch or click at (50, 50) lands on it; destroyIfThisKeyExists names the key a paid purchase
    /// writes.
    /// </summary>
    IAP_Button BuyButton(string key)
    {
        Make("Main Camera").AddComponent<Camera>().tag = "MainCamera";
        Camera.main.gameObject.AddComponent<GUILayer>();
        GameObject go = Make("Buy Episode 2");
        IAP_Button button = go.AddComponent<IAP_Button>();
        go.guiTexture.pixelInset = new Rect(0, 0, 100, 100);
        button.productID = "com.game.episode2";
        button.destroyIfThisKeyExists = key;
        button.buyInfo = Make("Buy Info").AddComponent<GUITexture>();
        return button;
    }

    [Fact]
    public void PurchaseIsAnsweredUnpaidAndWritesNoKey()
    {
        ImmunityEngine engine = MakeEngine();
        IAP_Button button = BuyButton("EPISODE2_BOUGHT");
        // Both purchase tests wait 2.1 seconds before the first input.
        Host.Seconds(2.1f);
        Host.Touch(TouchPhase.Began, new Vector2(50, 50));
        Host.Frame();
        Assert.True(ImmunityEngine.purchaseInProgress);
        Assert.True(button.thisPurchaseInProgress);
        // The touch starts a purchase: the engine-wide flag, the button's own flag and the pending
        // key are all set before any answer.
        Assert.Equal("EPISODE2_BOUGHT", engine.purchases.currentKey);
        Host.Seconds(0.3f);
        // While waiting, buyInfo is shown, checked by its alpha rising past 0.2.
        Assert.True(button.buyInfo.color.a > 0.2f);

        // The unpaid answer arrives within the next second: flags and key clear, a Purchase Failed
        // alert is raised, nothing is saved and the button stays.
        Host.Seconds(1f);
        Assert.False(ImmunityEngine.purchaseInProgress);
        Assert.Equal("", engine.purchases.currentKey);
        Assert.Contains("Purchase Failed", EtceteraBinding.alerts);
        Assert.False(PlayerPrefs.HasKey("EPISODE2_BOUGHT"));
        Assert.True(button);
    }

    [Fact]
    public void PaidPurchaseSavesTheKeyOnceUnlocksTheLevelAndRemovesTheButton()
    {
        ImmunityEngine engine = MakeEngine();
        Levels levels = Make("Levels").AddComponent<Levels>();
        LevelsClass bought = new LevelsClass { levelName = "Episode 2", buyKey = "EPISODE2_BOUGHT", unlockedWithKeys = new[] { "EPISODE_1_DONE" } };
        levels.episodes = new[] { new EpisodeClass { levels = new[] { bought } } };
        levels.arenas = new LevelsClass[0];
        Make("Level Select").AddComponent<LevelSelectTransitions>();
        IAP_Button button = BuyButton("EPISODE2_BOUGHT");
        Host.Seconds(2.1f);
        // The level has a buy key, and before any purchase it is locked.
        Assert.True(bought.locked);

        AppStore.answerPaid = true;
        // A mouse click at (50, 50) works as the touch did in the unpaid test.
        Host.MouseDown(new Vector3(50, 50, 0));
        Host.Seconds(1.1f);
        Assert.Equal(1, PlayerPrefs.GetInt("EPISODE2_BOUGHT"));
        // Within 1.1 seconds saving the buy key has unlocked the level, raised the success alert,
        // cleared the purchase flag and removed the button.
        Assert.False(bought.locked);
        Assert.Contains("Purchase Successful", EtceteraBinding.alerts);
        Assert.False(ImmunityEngine.purchaseInProgress);
        Assert.False(button);

        // A second validation of the same key leaves it as it is.
        PlayerPrefs.SetInt("EPISODE2_BOUGHT", 7);
        // 7 differs from the 1 a purchase writes, so any overwrite would show; the engine instead
        // prints that the key already exists.
        engine.purchases.currentKey = "EPISODE2_BOUGHT";
        engine.ValidateIAP(true);
        Assert.Equal(7, PlayerPrefs.GetInt("EPISODE2_BOUGHT"));
        Assert.Contains("Key: EPISODE2_BOUGHT already exists!", Printed);
    }
}
