using UnityEngine;

[System.Serializable]
public class AI_Controller_Follow_Movement {
	public float speed; // walk speed of the Enemy
	
	public float update; // how often should the X/Z-axis update (used by 'Update' flag)
	public float updateCounter; // script use only
	
	public bool grounded; // flag, is the Enemy grounded?

	public bool bounce; // flag, should the Enemy "bounce" about?
	public float bounceCounter; // script use only
	/// <summary>
	/// Default walk speed is 5.
	/// </summary>
	public AI_Controller_Follow_Movement(){
		speed = 5;
	}
}
