using UnityEngine;

[System.Serializable]
public class Player2DShadow : MonoBehaviour
{
	//-------------------------------------------------------------------------
	
	// Cool Stuffs
	public float shadowOffset =							0.1f;
	
	//-------------------------------------------------------------------------
	
	// References
	
	// Finding the player is too ex-pen-sive
	private Transform thePlayer;
	private PlayerController theController;
	private Renderer theRenderer;
	
	//-------------------------------------------------------------------------
	
	//Applying all the needed references to the script.
	public void Start()
	{
		// Both lookups need an object named "Player" in the scene, otherwise Start throws.
		theController = GameObject.Find("Player").GetComponent<PlayerController>();
		thePlayer = GameObject.Find("Player").transform;
		theRenderer = GetComponent<Renderer>();
	}
	
	//-------------------------------------------------------------------------
	
	//Where the magic happens! Okay, I don't know if it actually occurs here.
	//I should ask the guys over at Unity3D.com. They would be able to explain
	//more succintly than I would.
	public void LateUpdate()
	{
		//These basically tell Unity where to look for a hit.
		int mask = 256;
		// Inverting 256 (layer 8 alone) makes the ray hit every layer except layer 8.
		mask = ~mask;

			
		//RayCast should be declared before it's actually needed (for ExPeN-Se) 
		RaycastHit hit;
		
		//If the ray hits the ground, do the following.	
		if (Physics.Raycast(thePlayer.position, thePlayer.TransformDirection(-Vector3.up), out hit, Mathf.Infinity, mask)) 
		{
			//Yeah, I don't really know this either. Some sort of calculator.
			Vector3 projectedPosition = thePlayer.position + -Vector3.up * (hit.distance - shadowOffset);
			
			//Move the object to the calculated point
			transform.position = projectedPosition;
			
			//Sadly, this is pretty wasteful, but at least it renders the 
			//shadow when the player is higher up.
			theRenderer.enabled = 							true;
		} 
		//Hahaha, looks like the RayCast missed, do the following.
		else
		{
			//Mercilessly destroys the shadow. Well, it disables it actually
			//but it's not visible, so we kill two birds by assuming it has
			//been killed.
			theRenderer.enabled = 							false;
		}
	}
}
