using UnityEngine;

/// <summary>
/// A prefab to create and where: at createLocation, or at the object named findGameObjectLocation
/// when one is found.
/// </summary>
[System.Serializable]
public class DS_ObjectCreation
{
	public GameObject createObject;
	public Transform createLocation;
	public string findGameObjectLocation;
}
