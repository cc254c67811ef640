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
