using UnityEngine;

/// <summary>
/// The arena select screen: the level select screen over Levels.arenas, stepping selectedArena
/// (restored by ScreenController from AUTO_MAINMENU_ARENA).
/// </summary>
[System.Serializable]
public class ArenaSelectTransitions : LevelSelectTransitions
{
    public int selectedArena;

    public ArenaSelectTransitions()
    {
        menuID = 3;
    }

    public override LevelsClass[] Entries()
    {
        return theLevels.arenas;
    }

    public override int Selected
    {
        get { return selectedArena; }
        set { selectedArena = value; }
    }
}
