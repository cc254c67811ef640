using UnityEngine;

// Utitility to rotate the main camera according to the player's current zone on the atlas.
// (Designated by tagged volumes.)

[System.Serializable]    
public class CameraZoneRotation : MonoBehaviour
{
	/// <summary>
	/// These are static, so every instance shares one target rotation.
	/// </summary>
	public static float RotationX;
	public static float RotationY;
	public static float RotationZ;	
	public static float speed = 0.0005f;
	private Transform theTransform;
	public Transform to;
	public bool debug;
	public bool NoRotatingCameraOnOlderDevices = true;
	private float RotationXDebug;
	private float RotationYDebug;
	private float RotationZDebug;	
	private float speedDebug;
	
	void Awake()
	{
		theTransform = transform;
		// Debug mirroring only happens in the editor; builds always turn it off.
		if (debug == true && !Application.isEditor) debug = false;
	}
	
	// Slerp the camera in another direction
	void LateUpdate ()
	{	
		// The target is rewritten on four of every five counted frames. On the fifth, the camera
		// keeps easing toward the last value.
		if (ImmunityEngine.count % 5 != 0) // If you adjust this value the camera rotation is affected! Make sure you test this on older devices
		{
			Quaternion rotation = to.rotation;
			Vector3 angles = rotation.eulerAngles;
			angles.x = RotationX;
			rotation.eulerAngles = angles;
			to.rotation = rotation;

			rotation = to.rotation;
			angles = rotation.eulerAngles;
			angles.y = RotationY;
			rotation.eulerAngles = angles;
			to.rotation = rotation;

			rotation = to.rotation;
			angles = rotation.eulerAngles;
			angles.z = RotationZ;
			rotation.eulerAngles = angles;
			to.rotation = rotation;
		}
						
		// The blend factor is tiny: 0.0005 × 0.02 s is 0.00001 per frame, so the camera turns very
		// slowly.
		transform.rotation = Quaternion.Lerp(theTransform.rotation, to.rotation, speed * Time.deltaTime);
		
		if (debug == true)
		{
			RotationXDebug = RotationX;
			RotationYDebug = RotationY;
			RotationZDebug = RotationZ;
			speedDebug = speed;
		}
	}
}
