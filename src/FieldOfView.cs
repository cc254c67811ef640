using UnityEngine;

// If the game is looking sideways, it should zoom out the fov. (Like in MGS).
// This script checks the player's rotation and soon as they do not look directly forwards it fov zoom out.

[System.Serializable]   
public class FieldOfView : MonoBehaviour
{
	public float minView = 45;
	public float maxView = 60;
	private Transform thePlayer;
	private Camera theCamera;
	private float rotY;
	private float cam;
	
	void Start ()
	{
		thePlayer = (Transform)GameObject.Find("Player").GetComponent(typeof(Transform));
		theCamera = gameObject.camera;
	}
	
	void LateUpdate () 
	{

		rotY = thePlayer.transform.eulerAngles.y;
		cam = theCamera.fieldOfView;
		
		// A yaw strictly between 91 and 269 counts as facing away. The view widens one degree per
		// frame, so 45 to 60 takes 15 frames.
		if (thePlayer.transform.eulerAngles.y > 91 
			&& thePlayer.transform.eulerAngles.y < 269
			&& theCamera.fieldOfView < maxView)
		{
			theCamera.fieldOfView++;
		}
		else
		if (theCamera.fieldOfView > minView && thePlayer.transform.eulerAngles.y <= 91 || theCamera.fieldOfView > minView && thePlayer.transform.eulerAngles.y >= 269)
		{
			// Facing forward, the view narrows back one degree per frame until it reaches minView.
			theCamera.fieldOfView--;
		}
	}
}
