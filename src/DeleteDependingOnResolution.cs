using System;
using UnityEngine;

/// <summary>
/// Keeps its object only on theResolution (All keeps it everywhere) and, when keepForLanguage is
/// set, only in that language; otherwise the object is destroyed. Called by the Engine's Localize
/// on objects tagged "Unicode", like DeleteDependingOnLocalization.
/// </summary>
[Serializable]
public class DeleteDependingOnResolution : MonoBehaviour
{
	public deviceResolutions theResolution = deviceResolutions.All;
	public string keepForLanguage;

	public virtual void SetupUnicode()
	{
		bool resolutionMatch = theResolution == deviceResolutions.All || theResolution == CurrentResolution();
		bool languageMatch = keepForLanguage == string.Empty || ImmunityEngine.language.ToLower() == keepForLanguage.ToLower();
		if (resolutionMatch && languageMatch)
			UnityEngine.Object.Destroy(this);
		else
			UnityEngine.Object.DestroyImmediate(gameObject);
	}

	public virtual deviceResolutions CurrentResolution()
	{
		if (ImmunityEngine.buildForDesktops) return deviceResolutions.Desktop;
		if (Screen.width == 480 || Screen.height == 480) return deviceResolutions.iPhone_480;
		if (Screen.width == 960 || Screen.height == 960) return deviceResolutions.Retina_960;
		if (Screen.width == 1024 || Screen.height == 1024) return deviceResolutions.iPad_1024;
		if (Application.isEditor) return deviceResolutions.Editor;
		return deviceResolutions.Unknown;
	}

	/// <summary>
	/// Removes this component at the end of its first frame.
	/// </summary>
	public virtual void Update()
	{
		UnityEngine.Object.Destroy(this);
	}
}
