using UnityEngine;

[System.Serializable]
public class SetupGizmos : MonoBehaviour //For Drawing Gizmos (i.e. triggers)...	
{
	//Gizmos Settings...
	public string theGizmoImage = "SpawnPoint.psd";
	public float xOffset = 0;
	public float yOffset = 0;
	public float zOffset = 0;
	
	public virtual void  Awake ()
	{	
		// Outside the editor the component removes itself, so only the editor ever draws the icon.
		if (Application.isEditor == false)
		{ 
			//Cancel If Not In Editor...
			Object.Destroy (this); //Script Is Only Used In The Editor...
		}
	}

	/// <summary>
	/// Offsets are added in world axes and do not follow the object's rotation. An object at
	/// (0,1,0) with yOffset 2 draws its icon at (0,3,0).
	/// </summary>
	public virtual void  OnDrawGizmos ()
	{	
		//Display Gizmos Graphic (i.e. Trigger)...
		Gizmos.DrawIcon (new Vector3(transform.position.x + xOffset, 
			transform.position.y + yOffset, transform.position.z + zOffset), theGizmoImage);
	}
}
