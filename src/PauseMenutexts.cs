/*
 * Holds one language's pause menu strings and optional skins. allowThisLanguage gates whether
 * PauseMenuScript may choose this set.
 */
using System;
using UnityEngine;

[Serializable]
public class PauseMenutexts
{
	public bool allowThisLanguage;

	public GUISkin guiLowRes;

	public GUISkin guiHiRes;

	public string _;

	public string resume;

	public string restart;

	public string mainMenu;

	public string restartThisLevel;

	public string backToMainMenu;

	public string no;

	public string yes;

	public string quit;

	public PauseMenutexts()
	{
	}
}
