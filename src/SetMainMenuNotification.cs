/*
 * Serializable settings for an optional main-menu notification text and when it shows.
 */
using System;

[Serializable]
public class SetMainMenuNotification
{
	public bool showNotification;

	public bool onlyShowIfKeysDoNotExist;

	public string theText;

	public SetMainMenuNotification()
	{
		onlyShowIfKeysDoNotExist = true;
		theText = string.Empty;
	}
}
