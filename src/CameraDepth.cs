using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(Camera))] //Make Sure A Camera is Here...
public class CameraDepth : MonoBehaviour
{
	private Camera theCamera;
	public int depth; //Set Camera Depth From Here...

	/// <summary>
	/// Applied once in Awake. Changing depth afterwards has no effect. Cameras with higher depth
	/// draw over lower ones.
	/// </summary>
	public virtual void  Awake ()
	{ 
		theCamera = (Camera) GetComponent(typeof(Camera)); //get Camera Component...
		theCamera.depth = depth;
	}
}
