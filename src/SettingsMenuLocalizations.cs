/*
 * Serializable data holding settings-menu texts for seven languages: each has labels, a low- and
 * high-resolution GUI skin, and an allowThisLanguage flag.
 */
using UnityEngine;

[System.Serializable]
public class SettingsMenuLocalizations {
	
	public SettingsMenutexts english;	
	public SettingsMenutexts chinese;
	public SettingsMenutexts korean;
	public SettingsMenutexts japanese;
	public SettingsMenutexts spanish;
	public SettingsMenutexts french;
	public SettingsMenutexts german;
	
}




[System.Serializable]
public class SettingsMenutexts {
	public bool allowThisLanguage;
	public GUISkin guiLowRes;
	public GUISkin guiHiRes;
	
	public string _;
	public string music;
	public string developer;
	public string share;
	public string cancel;
	public string ok;
	
}
