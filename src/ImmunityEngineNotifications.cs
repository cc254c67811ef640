using System;

/// <summary>
/// isActive is true while a Notification shows; check counts down to the Engine's next poll.
/// </summary>
[Serializable]
public class ImmunityEngineNotifications
{
	public bool isActive;
	public float check;

	/// <summary>
	/// The Resources path of the Notification prefab.
	/// </summary>
	public virtual string getPrefabPath()
	{
		return "Notification";
	}
}
