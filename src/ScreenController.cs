/*
 * Holds the menu's shared static state: current screen, the selected episode, level and arena, and
 * the fadeIn flag that ScreenFade reads and sets. Start resets to startScreen, then applies
 * one-shot PlayerPrefs keys and deletes each after reading. This lets a previous scene choose the
 * opening screen and selection and queue a notification. LateUpdate watches fadeIn and, each time
 * it becomes true, unloads unused assets one second later.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;


[System.Serializable]
public class ScreenController : MonoBehaviour
{
    /// <summary>
    /// These are static, so components read them without a reference. Start overwrites
    /// currentScreen and fadeIn.
    /// </summary>
    public static int currentScreen;
    public static int selectedEpisode;
    public static int selectedLevel;
    public static int selectedArena;
    public int startScreen;   
    public Renderer theLevelMaterial;
    public Levels theLevels;

	// Debug for on screen to view in the editor
    int selectedEpisodeDebug;
    int selectedLevelDebug;
    int selectedArenaDebug;
    int currentScreenDebug;
    bool fadeInDebug;

    bool FadeIn_Memory;

    public static bool fadeIn = true;
    bool loadMaterials;
    ArenaSelectTransitions arenaSelect;
    public GameObject notificationPrefab;
    public Transform origin;

    public bool debug;

    public ScreenController()
    {
        this.startScreen = 1;
        this.debug = true;
    }

    public virtual void Start()
    {
        theLevels = (Levels)GameObject.Find("Levels").GetComponent(typeof(Levels));
        arenaSelect = (ArenaSelectTransitions)GameObject.Find("Arena Select").GetComponent(typeof(ArenaSelectTransitions));

        // Set before the key checks, so an AUTO_MAINMENU_SCREEN key, read later, overrides
        // startScreen.
        currentScreen = startScreen;
        fadeIn = true;

        // Load Default Keys
        if (debug) print("ScreenController: Checking For Default Keys");

        if (PlayerPrefs.HasKey("AUTO_MAINMENU_EPISODE"))
        {
            selectedEpisode = PlayerPrefs.GetInt("AUTO_MAINMENU_EPISODE");
            // Deleting each key after reading means it affects only the next menu load.
            PlayerPrefs.DeleteKey("AUTO_MAINMENU_EPISODE");
            if (debug) print("ScreenController: setup AUTO_MAINMENU_EPISODE");
        }

        if (PlayerPrefs.HasKey("AUTO_MAINMENU_LEVEL"))
        {
            selectedLevel = PlayerPrefs.GetInt("AUTO_MAINMENU_LEVEL");
            PlayerPrefs.DeleteKey("AUTO_MAINMENU_LEVEL");
            if (debug) print("ScreenController: setup AUTO_MAINMENU_LEVEL");
        }

        if (PlayerPrefs.HasKey("AUTO_MAINMENU_ARENA"))
        {
            // The arena goes to the ArenaSelectTransitions component, not to the static
            // selectedArena.
            arenaSelect.selectedArena = PlayerPrefs.GetInt("AUTO_MAINMENU_ARENA");
            PlayerPrefs.DeleteKey("AUTO_MAINMENU_ARENA");
            if (debug) print("ScreenController: setup AUTO_MAINMENU_ARENA");
        }

        if (PlayerPrefs.HasKey("AUTO_MAINMENU_SCREEN"))
        {
            currentScreen = PlayerPrefs.GetInt("AUTO_MAINMENU_SCREEN");
            PlayerPrefs.DeleteKey("AUTO_MAINMENU_SCREEN");
            if (debug) print("ScreenController: setup AUTO_MAINMENU_SCREEN");
        }

        if (PlayerPrefs.HasKey("AUTO_MAINMENU_NOTIFICATION"))
        {
            // The notification is spawned at origin's position and rotation, and its text is taken
            // from the stored string.
            GameObject notificationObject = (GameObject)UnityEngine.Object.Instantiate(notificationPrefab, origin.transform.position, origin.transform.rotation);
            Notification notification = (Notification)notificationObject.GetComponent(typeof(Notification));
            notification.theStringLineA = PlayerPrefs.GetString("AUTO_MAINMENU_NOTIFICATION");
            PlayerPrefs.DeleteKey("AUTO_MAINMENU_NOTIFICATION");
            if (debug) print("ScreenController: setup AUTO_MAINMENU_NOTIFICATION");
        }



    }

    public virtual void Update()
    {
        if (Application.isEditor)
        {
            currentScreenDebug = currentScreen;
            fadeInDebug = fadeIn;

            selectedEpisodeDebug = selectedEpisode;
            selectedLevelDebug = selectedLevel;
            selectedArenaDebug = selectedArena;
        }
    }

    public virtual void LateUpdate()
    {
        // FadeIn_Memory holds the last seen value, so the unload starts only on a change to true.
        // It starts false while fadeIn starts true, so the first LateUpdate also triggers one
        // unload.
        if (FadeIn_Memory != fadeIn)
        {
            if (fadeIn)
            {
                print("SCREENCONTROLLER: Freeing Memory In 1 second ..");
                StartCoroutine(FreeMemory());
            }

            FadeIn_Memory = fadeIn;
        } 
    }

    public virtual System.Collections.IEnumerator FreeMemory()
    {
        // Waiting one second means the unload runs after the change was seen, not in the same
        // frame.
        yield return new WaitForSeconds(1);
        Resources.UnloadUnusedAssets();
        print("SCREENCONTROLLER: Unloading Unused Assets");
    }
}
