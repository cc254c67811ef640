using System;
using UnityEngine;

/// <summary>
/// The level select screen (ScreenController.currentScreen == menuID) over the selected episode's
/// levels in "Levels": the next and back buttons step ScreenController.selectedLevel, the picture
/// shows the level's uiFilePath and the lock icon its lock, and a tap on an unlocked picture loads
/// its levelToLoad.
/// </summary>
[System.Serializable]
public class LevelSelectTransitions : MonoBehaviour
{
    public int menuID = 2;
    public Renderer levelPicture;
    public GameObject lockIcon;
    public GUITexture nextButton;
    public GUITexture backButton;
    public AudioClip theSound;
    protected Levels theLevels;
    private LevelsClass shownLevel;

    public virtual void Start()
    {
        theLevels = (Levels)GameObject.Find("Levels").GetComponent(typeof(Levels));
        CheckIfLocked();
    }

    /// <summary>
    /// A level is unlocked once its buyKey exists, or once every key of unlockedWithKeys exists;
    /// a level with neither a buyKey nor unlock keys is always open.
    /// </summary>
    public virtual void CheckIfLocked()
    {
        foreach (EpisodeClass episode in theLevels.episodes)
            foreach (LevelsClass level in episode.levels)
                CheckLevel(level);
        foreach (LevelsClass level in theLevels.arenas)
            CheckLevel(level);
        shownLevel = null;
    }

    void CheckLevel(LevelsClass level)
    {
        bool unlocked = level.buyKey != string.Empty && PlayerPrefs.HasKey(level.buyKey);
        if (!unlocked && (level.unlockedWithKeys.Length > 0 || level.buyKey == string.Empty))
            unlocked = Array.TrueForAll(level.unlockedWithKeys, PlayerPrefs.HasKey);
        level.locked = !unlocked;
    }

    public virtual LevelsClass[] Entries()
    {
        return theLevels.episodes[ScreenController.selectedEpisode].levels;
    }

    public virtual int Selected
    {
        get { return ScreenController.selectedLevel; }
        set { ScreenController.selectedLevel = value; }
    }

    public virtual void Update()
    {
        if (ScreenController.currentScreen != menuID || ImmunityEngine.pauseGame)
            return;
        LevelsClass[] entries = Entries();
        if (entries.Length == 0)
            return;
        Selected = Mathf.Clamp(Selected, 0, entries.Length - 1);

        Vector3 tap = Vector3.zero;
        bool tapped = false;
        if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            tap = Input.GetTouch(0).position;
            tapped = true;
        }
        else if (Input.GetMouseButtonDown(0))
        {
            tap = Input.mousePosition;
            tapped = true;
        }

        if (tapped && ScreenController.fadeIn)
        {
            if (nextButton != null && nextButton.HitTest(tap))
            {
                if (Selected < entries.Length - 1)
                {
                    Selected = Selected + 1;
                    GlobalAudioSFX.playSound(theSound, 1f);
                }
            }
            else if (backButton != null && backButton.HitTest(tap))
            {
                if (Selected > 0)
                {
                    Selected = Selected - 1;
                    GlobalAudioSFX.playSound(theSound, 1f);
                }
            }
            else if (levelPicture != null && Camera.main != null)
            {
                RaycastHit hit;
                if (Physics.Raycast(Camera.main.ScreenPointToRay(tap), out hit) && hit.transform == levelPicture.transform && !entries[Selected].locked)
                {
                    print(gameObject.name + " - Loading Level: " + entries[Selected].levelToLoad);
                    GlobalAudioSFX.playSound(theSound, 1f);
                    Application.LoadLevel(entries[Selected].levelToLoad);
                }
            }
        }

        // The picture and the lock follow the selection.
        LevelsClass level = entries[Selected];
        if (level != shownLevel)
        {
            shownLevel = level;
            if (levelPicture != null)
                levelPicture.material.mainTexture = (Texture)Resources.Load(level.uiFilePath);
        }
        if (lockIcon != null && lockIcon.active != level.locked)
            lockIcon.active = level.locked;
    }
}
