using System;

/// <summary>
/// The build template the Engine saves to, or reads back from, PlayerPrefs in Awake.
/// </summary>
[Serializable]
public class ImmunityEngineBuild
{
	public bool setBuildTemplate;
	public bool thisBuildIsForAndroid;
	public bool thisBuildIsForHD;
	public bool thisBuildIsForDesktops;
	public bool usingAds;
	public bool usingLocalizations;
	public Publishers publisher;
	public DebugLanguage useLanugage;
	public ImmunityEngineLanguages languages;
}

/// <summary>
/// The languages this build ships (LANGUAGES_* keys).
/// </summary>
[Serializable]
public class ImmunityEngineLanguages
{
	public bool english;
	public bool spanish;
	public bool german;
	public bool french;
	public bool chinese;
	public bool korean;
	public bool japanese;
}
