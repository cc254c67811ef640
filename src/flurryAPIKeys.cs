/*
 * Serializable set of per-platform Flurry keys. Flurry.Setup copies one into currentKey.
 */
using System;

[Serializable]
public class flurryAPIKeys
{
	public string currentKey;

	public string iOS;

	public string android;

	public string desktop;

	public flurryAPIKeys()
	{
		iOS = "YOUR_FLURRY_IOS_KEY";
		android = "YOUR_FLURRY_ANDROID_KEY";
		desktop = "YOUR_FLURRY_IOS_KEY";
	}
}
