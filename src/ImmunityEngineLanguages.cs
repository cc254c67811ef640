using System;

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
