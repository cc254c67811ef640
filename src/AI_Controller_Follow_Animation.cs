using UnityEngine;

[System.Serializable]
public class AI_Controller_Follow_Animation {
	/// <summary>
	/// Plain record of the name and speed settings for each animation state.
	/// </summary>
	public string currentAnimation; // the Enemy's currently playing animation (only used for testing in the Unity text field, other scripts can make use of it as well)
	
	public float largestWeight; // the largest 'weight' amount
	public AnimationState animState;
	
	public AI_Controller_Follow_Animation_Setup idle; // name & speed settings of the Enemy's Idle animation
	public AI_Controller_Follow_Animation_Setup walk; // name & speed settings of the Enemy's Walk animation
	public AI_Controller_Follow_Animation_Setup[] scared; // array of possible 'scared animations', name & speed
	public AI_Controller_Follow_Animation_Setup[] hit; // array of possible 'hit animations', name & speed
	public AI_Controller_Follow_Animation_Setup[] death; // array of possible 'death animations', name & speed
}
