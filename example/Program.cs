// The host's part of starting the game: builds the first scene as the engine would load it (the
// Engine with its settings, and the splash screen), runs frames until a level is asked for, and
// prints the level that was loaded.
using System;
using UnityEngine;

public static class Program
{
    public static int Main()
    {
        Host.Reset();
        Application.isEditor = false;

        GameObject engine = new GameObject("Engine");
        ImmunityEngine immunityEngine = engine.AddComponent<ImmunityEngine>();
        immunityEngine.build.setBuildTemplate = true;
        immunityEngine.build.thisBuildIsForDesktops = true;
        immunityEngine.build.languages.english = true;
        UnityEngine.Object.DontDestroyOnLoad(engine);

        GameObject splash = new GameObject("Splash");
        SplashLoad splashLoad = splash.AddComponent<SplashLoad>();
        splashLoad.desktopLoadLevel = "Main Menu";
        splashLoad.mobileLoadLevel = "Main Menu";

        for (int frame = 0; frame < 100 && Application.loadedLevelName == ""; frame++)
            Host.Frame();
        Console.WriteLine("Level loaded: " + Application.loadedLevelName);
        return Application.loadedLevelName == "Main Menu" ? 0 : 1;
    }
}
