using UnityEngine;

[System.Serializable]
public class MaxFocusOnStart : MonoBehaviour {
	private PlayerController thePlayer; // reference to the Player's PlayerController script
	
	// when starting the level, give the player max focus so they can run all around the level testing out all their moves
	public virtual void  Start (){
		if (GameObject.Find("Player")) {
			thePlayer = (PlayerController) GameObject.Find("Player").GetComponent(typeof(PlayerController));
			// Sets focus to 100 once, then removes this object.
			thePlayer.playerStats.focus = 100;
		}
		Destroy (gameObject);
	}
}
