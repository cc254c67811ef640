using UnityEngine;

[System.Serializable]
public class AI_Controller_Follow_End {
	/// <summary>
	/// Objects created after the enemy is destroyed.
	/// </summary>
	public DS_ObjectCreation[] createTheseObjectsOnDestroy; // after the Enemy is destroyed, instantiate/create these additional objects
}
