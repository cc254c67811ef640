/// <summary>
/// Declares plain enums for device resolutions and classes, bar letters and modes, subtitle lines
/// and debug languages; no logic uses them here.
/// </summary>
public enum deviceResolutions
{
	All,
	Editor,
	iPhone_480,
	Retina_960,
	iPad_1024,        
	Desktop,
	Unknown
}

public enum barLetters
{
	A,
	B,
	C
}

public enum barMode
{
	Enemy,
	Friend,
	Timer,
	Hidden
}

public enum subLocalization
{
	LineA,
	LineB,
	LineC,
	None
}

public enum DebugLanguage
{
	AutoDetect,
	English,
	Chinese,
	Korean,
	Japanese,
	Spanish,
	German,
	French
}

public enum DeviceClass
{
	Legacy,
	Standard,
	HiRes,
	Desktop
}
