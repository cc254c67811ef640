/*
 * Serializable data holding episode, level and screen numbers plus a menu display flag.
 */
using System;

[Serializable]
public class AutoScreen
{
	public bool showLevelAtMenu;

	public int episode;

	public int level;

	public int screen;
}
