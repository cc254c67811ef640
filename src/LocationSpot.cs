using UnityEngine;

[System.Serializable]
public class LocationSpot : MonoBehaviour
{
	private LocationPointer pointer;
	public float hideProximity = 70;
	private SpawnManager theSpawnManager;
	private SpawnPoint currentSpawnPoint; //Set VIA SpawnManager.cs, On Game Start...
	private Renderer theMeshRenderer;

	// Use this for initialization
	public virtual void  Start () 
	{	
		//Find The Location Markers...
		pointer = (LocationPointer) GameObject.Find("Location_Pivot").GetComponent(typeof(LocationPointer));
		
		if (pointer == null)
		{ 
			Destroy(gameObject); //If Misssing a Pointer Object Then Cancel Location Spot...
			enabled = false; // Destroy waits for the end of the frame; Update must not run before it.
		}
		

		//Find Respawn Manager...
		if (GameObject.Find("SpawnManager") != null)
		{ 
			theSpawnManager = (SpawnManager) GameObject.Find("SpawnManager").GetComponent(typeof(SpawnManager));
			// Update refreshes this from the manager every frame.
			currentSpawnPoint = this.theSpawnManager.currentSpawnPoint; //Set VIA SpawnManager.cs, On Game Start...
		}
		
		//Find Child Mesh...
		foreach (Transform child in transform) //Search Thru ALL Children...
		{ 
			if (child != null)
			{ 
				var childMesh = child.GetComponent(typeof(Renderer)) as Renderer;
				
				if (childMesh != null)
				{ 
					theMeshRenderer = (Renderer) child.GetComponent(typeof(Renderer));
				}
			}
		}
	}


	public virtual void  Update ()
	{
		// Written every frame. With several spots in a scene, the last one to update decides the
		// target and hideProximity.
		pointer.location = transform; //Set "Indicator Location" To Location Spot...
		pointer.hideProximity = hideProximity;
		
	
		if (theSpawnManager != null) currentSpawnPoint = theSpawnManager.currentSpawnPoint;

		//Hide Mesh While Player is Dead...
		if (theMeshRenderer != null && theSpawnManager != null && currentSpawnPoint != null)
		{ 
			theMeshRenderer.enabled = false; //No Mesh During Death...
		}
		
		else if (theMeshRenderer != null && theSpawnManager != null && currentSpawnPoint == null)
		{ 
			theMeshRenderer.enabled = true; //Show Main Mesh...
		}
	}
}
