using System;

/// <summary>
/// Devices the editor simulates.
/// </summary>
[Serializable]
public class ImmunityEngineDebugDevices
{
	public bool debugForIPhone3;
	public bool debugForIPhone4;
	public bool debugForIPad;
	public bool forceUseKeboard;
}
