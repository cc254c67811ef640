/*
 * Checks engine startup: the example entry point, saving the build template to PlayerPrefs and
 * reading it back in the next engine, and picking device class and time scale from the build and
 * device. It also checks a redirect taken only on first start, or always in the editor. State that
 * outlives an engine, PlayerPrefs and the static ImmunityEngine fields, carries values from one
 * engine to the next within a test. DestroyImmediate removes the first engine before the next is
 * made.
 */
using System;
using UnityEngine;
using Xunit;

public class BuildAndStartTests : Scene
{
    [Fact]
    public void ExampleStartsTheEngineAndLoadsTheMainMenu()
    {
        // Main returns 0 after a run that reports a desktop build on a newer device and loads Main
        // Menu.
        Assert.Equal(0, Program.Main());
        Assert.Contains("ImmunityEngine - BuildForDesktops = True", Printed);
        Assert.Contains("ImmunityEngine - usingOlderDevice = False", Printed);
        Assert.Contains("LOADING LEVEL: Main Menu", Printed);
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }

    [Fact]
    public void TemplateIsSavedAndReadBackByTheNextEngine()
    {
        ImmunityEngine engine = MakeEngine(desktop: true);
        // With the template on, one frame writes the inspector's build settings as PlayerPrefs
        // keys, with 1 for on. German is saved, but English, never set, gets no key, and the
        // Android key is written as 1 even on this desktop build.
        engine.build.setBuildTemplate = true;
        engine.build.publisher = Publishers.KOREA_ELVITEC;
        engine.build.usingAds = true;
        engine.build.languages.german = true;
        Host.Frame();
        Assert.Equal("KOREA_ELVITEC", PlayerPrefs.GetString("PUBLISHER"));
        Assert.Equal(1, PlayerPrefs.GetInt("BUILD_DESKTOP"));
        Assert.Equal(1, PlayerPrefs.GetInt("BUILD_ANDROID"));
        Assert.Equal(1, PlayerPrefs.GetInt("USE_ADS"));
        Assert.Equal(0, PlayerPrefs.GetInt("USE_LOCALIZATION"));
        Assert.Equal(1, PlayerPrefs.GetInt("LANGUAGES_GERMAN"));
        Assert.False(PlayerPrefs.HasKey("LANGUAGES_ENGLISH"));
        Assert.Equal(DeviceClass.Desktop, ImmunityEngine.deviceClass);

        // The next level's Engine has its template off: the saved values win over its inspector.
        UnityEngine.Object.DestroyImmediate(engine.gameObject);
        ImmunityEngine next = MakeEngine(desktop: false);
        next.build.languages.english = true;
        // useAds is cleared here, so its return to true can only come from the saved USE_ADS
        // value.
        ImmunityEngine.useAds = false;
        Host.Frame();
        Assert.True(next.build.thisBuildIsForDesktops);
        Assert.True(next.build.usingAds);
        Assert.True(ImmunityEngine.useAds);
        Assert.True(next.build.languages.german);
        Assert.False(next.build.languages.english);
        // The saved desktop flag makes the generation read Desktop.
        Assert.Equal("Desktop", ImmunityEngine.currentiPhoneGeneration);
    }

    [Fact]
    public void DeviceClassAndGameSpeedFollowTheBuild()
    {
        // Android build at a known resolution.
        ImmunityEngine engine = MakeEngine(desktop: false);
        engine.build.setBuildTemplate = true;
        // An Android build at 800 by 480 gives the HiRes class and normal speed.
        Screen.width = 800; Screen.height = 480;
        Host.Frame();
        Assert.Equal("Android", ImmunityEngine.currentiPhoneGeneration);
        Assert.Equal(DeviceClass.HiRes, ImmunityEngine.deviceClass);
        Assert.Equal(1f, Time.timeScale);

        // An older phone in the editor (no Android flag saved) is slowed down.
        UnityEngine.Object.DestroyImmediate(engine.gameObject);
        // Clearing PlayerPrefs removes the saved Android flag, so the engine goes by the iPhone
        // generation setting. iPhone3G counts as older and not HD, and the 0.8 reduction becomes
        // both timeScale and originalRuntimeSpeed.
        PlayerPrefs.DeleteAll();
        ImmunityEngine.buildForAndroid = false;
        Application.isEditor = true;
        iPhoneSettings.generation = iPhoneGeneration.iPhone3G;
        ImmunityEngine old = MakeEngine(desktop: false);
        old.gameTime.timeReductionForOlderDevices = 0.8f;
        Host.Frame();
        Assert.Equal("iPhone3G", ImmunityEngine.currentiPhoneGeneration);
        Assert.True(ImmunityEngine.usingOlderDevice);
        Assert.False(ImmunityEngine.buildForHD);
        Assert.Equal(0.8f, Time.timeScale);
        Assert.Equal(0.8f, ImmunityEngine.originalRuntimeSpeed);
    }

    [Fact]
    public void FirstStartIsRedirectedOnce()
    {
        MenuOrSocial redirect = Make("Redirect").AddComponent<MenuOrSocial>();
        redirect.ifKeyDoesNotExist = "FIRST_RUN";
        redirect.levelToLoad = "Main Menu";
        redirect.loadThisLevelInstead = "Social";
        // On the first run the key is missing, so the other level loads and the key is written;
        // the second redirect finds the key and loads the normal level.
        Host.Frame();
        Assert.Equal("Social", Application.loadedLevelName);
        Assert.True(PlayerPrefs.HasKey("FIRST_RUN"));

        redirect = Make("Redirect").AddComponent<MenuOrSocial>();
        redirect.ifKeyDoesNotExist = "FIRST_RUN";
        redirect.levelToLoad = "Main Menu";
        redirect.loadThisLevelInstead = "Social";
        Host.Frame();
        Assert.Equal("Main Menu", Application.loadedLevelName);

        // The editor always takes the redirect.
        Application.isEditor = true;
        // No key name is set here, and in the editor the redirect is taken anyway.
        redirect = Make("Redirect").AddComponent<MenuOrSocial>();
        redirect.loadThisLevelInstead = "Social";
        Host.Frame();
        Assert.Equal("Social", Application.loadedLevelName);
    }
}
