using System;

/// <summary>
/// Time.timeScale values: the standard speed and the one for older devices.
/// </summary>
[Serializable]
public class ImmunityEngineGameTime
{
	public float standardTime = 1f;
	public float timeReductionForOlderDevices = 1f;
}
