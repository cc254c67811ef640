using UnityEngine;

[System.Serializable]
public class ChangePlayerMesh : MonoBehaviour	
{
	public GameObject newPlayerMesh; //Add The Mesh Material Here...
	private PlayerController thePlayerController;
	
	public virtual void  Start ()
	{	
		thePlayerController = (PlayerController) GameObject.Find("Player").GetComponent(typeof(PlayerController));
	}


	public virtual void  LateUpdate ()
	{
		// The swap runs once, on the first LateUpdate after ImmunityEngine.timenow passes 2.
		// Destroying the object stops any further calls.
		if (ImmunityEngine.timenow > 2)
		{
			thePlayerController.changePlayerMesh(newPlayerMesh);
			Destroy (gameObject); //Disable After Scene Load (i.e. After All Scripts & Level Geometry Are Loaded)...
		}
	}
}
