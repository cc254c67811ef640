using UnityEngine;
using System.Collections;

[System.Serializable]
public class LocationPointer : MonoBehaviour
{
	public Transform location;
	public float locationProximity = 12;
	public float hideProximity = 20;
	private Renderer pointer;
	public Transform arrow;
	private Camera theCamera;
	public float cameraDistanceProximity = 30;
	private SpawnManager theSpawnManager;

	public virtual void  Start () 
	{	
		if (GameObject.Find("Camera") != null) theCamera = (Camera) GameObject.Find("Camera").GetComponent(typeof(Camera));
		if (GameObject.Find("Location_Indicator") != null) pointer = (Renderer) GameObject.Find("Location_Indicator").GetComponent(typeof(Renderer));
		if (GameObject.Find("SpawnManager") != null) theSpawnManager = (SpawnManager) GameObject.Find("SpawnManager").GetComponent(typeof(SpawnManager));
			
		if (theCamera == null || pointer == null || theSpawnManager == null) //Don't Display Pointers If The Are No Cameras Attached...
		{ 
			// Destroy waits for the end of the frame, so the pointer stops here and now.
			Destroy(gameObject);
			enabled = false;
			return;
		}
		
		//Turn The Pointer Off...
		var pointer_Color = pointer.material.color;
		pointer_Color.a = 0;
		pointer.material.color = pointer_Color;
	}
	

	public virtual void  LateUpdate ()
	{ 	
		// A new coroutine is started every LateUpdate. Pointer does all its work before its single
		// yield, so each call finishes its changes in the frame it starts.
		StartCoroutine(Pointer()); //Start Location Pointer Effects...
	}


	public virtual IEnumerator  Pointer ()
	{
		if (location != null && location.gameObject.active == true && theCamera.enabled && theSpawnManager.currentSpawnPoint == null) //If There is a Location, Camera, and No Spawning Then...
		{ 
			// Near the camera the arrow shrinks toward scale 0.5 and slides in to local z 6. Far
			// from it, the arrow grows back to 1 and moves out to z 12. Scale changes by 1 per
			// second, so 1 to 0.5 takes about half a second. Z moves 6 per second, so 12 to 6
			// takes one second.
			if (Vector3.Distance(transform.position, theCamera.transform.position) < cameraDistanceProximity) //If Too Close To The Camera Then...
			{ 
				if (arrow.transform.localScale.x > 0.5f)
				{ 
					var new_Scale = arrow.transform.localScale;
					new_Scale.x = (arrow.transform.localScale.x - Time.deltaTime); //Decrease Indicator Size...
					arrow.transform.localScale = new_Scale;
					new_Scale = arrow.transform.localScale;
					// Y copies X so the arrow keeps equal width and height while it scales.
					new_Scale.y = arrow.transform.localScale.x;
					arrow.transform.localScale = new_Scale;
				}
			
				if (arrow.transform.localPosition.z > 6)
				{ 
					var new_Position = arrow.transform.localPosition;
					new_Position.z = (arrow.transform.localPosition.z - Time.deltaTime * 6); //Move Indicator Closer...
					arrow.transform.localPosition = new_Position;
				}
			}
			
			else 	//Otherwise If Far From The Camera Then...
			{ 
				if (arrow.transform.localScale.x < 1)
				{ 
					var new_Scale = arrow.transform.localScale;
					new_Scale.x = (arrow.transform.localScale.x + Time.deltaTime); //Increase Indicator Size...This Makes It Look Smooth...
					arrow.transform.localScale = new_Scale;
					new_Scale = arrow.transform.localScale;
					new_Scale.y = arrow.transform.localScale.x;
					arrow.transform.localScale = new_Scale;
				}
				
				if (arrow.transform.localPosition.z < 12)
				{ 
					var new_Position = arrow.transform.localPosition;
					new_Position.z = (arrow.transform.localPosition.z + Time.deltaTime * 6); //Move Indicator Farther Away...
					arrow.transform.localPosition = new_Position;
				}
			}
		

			// The arrow is shown only when the distance is strictly between locationProximity and
			// hideProximity. With the defaults that is 12 to 20. A distance exactly equal to
			// hideProximity falls to the last branch and fades out. LocationSpot overwrites
			// hideProximity every frame.
			if (Vector3.Distance(transform.position, location.position) > locationProximity && Vector3.Distance(transform.position, location.position) < hideProximity) //If Near Item...
			{ 
				transform.LookAt(location); //Always Look @ Area...
				var new_Rotation = transform.rotation;
				new_Rotation.x = 0;
				transform.rotation = new_Rotation;
				new_Rotation = transform.rotation;
				new_Rotation.z = 0; //Remove Z Rotation...
				transform.rotation = new_Rotation;
			
				// Alpha rises 1.5 per second, so 0 to 0.75 takes half a second. The last step can
				// pass 0.75 by up to one frame's amount.
				if (pointer.material.color.a < 0.75f) //Fade In Up To 0.75...
				{ 
					var new_Color = pointer.material.color;
					new_Color.a = (pointer.material.color.a + Time.deltaTime * 1.5f);
					
					pointer.material.color = new_Color;
				}
			}
			
			else if (Vector3.Distance(transform.position, location.position) > hideProximity) //Otherwise If Farther Away Then...
			{ 					
				transform.LookAt(location); //Always Look @ Area...
				var new_Rotation = transform.rotation;
				new_Rotation.x = 0;
				transform.rotation = new_Rotation;
				new_Rotation = transform.rotation;
				new_Rotation.z = 0; //Remove Z Rotation...
				transform.rotation = new_Rotation;
				
				if (pointer.material.color.a > 0) //Fade Out...
				{ 
					var new_Color = pointer.material.color;
					new_Color.a = (pointer.material.color.a - Time.deltaTime * 1.5f);
					
					pointer.material.color = new_Color;
				}
			}

			else
			{ 
				transform.LookAt(location); //Always Look @ Area...
				var new_Rotation = transform.rotation;
				new_Rotation.x = 0;
				transform.rotation = new_Rotation;
				new_Rotation = transform.rotation;
				new_Rotation.z = 0; //Remove Z Rotation...
				transform.rotation = new_Rotation;

				if (pointer.material.color.a > 0) //Fade Out...
				{ 
					var new_Color = pointer.material.color;
					new_Color.a = (pointer.material.color.a - Time.deltaTime * 1.5f);
					
					pointer.material.color = new_Color;
				}
			}
		}
		
		else if (pointer.material.color.a > 0) //Fade Out...
		{ 
			var new_Color = pointer.material.color;
			new_Color.a = (pointer.material.color.a - Time.deltaTime * 2);
			
			pointer.material.color = new_Color;
		}
		
		yield return null;
	}
}
