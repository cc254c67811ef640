using UnityEngine;

// Simply used as an object to refer to name & speed of an animation
[System.Serializable]
public class AI_Controller_Follow_Animation_Setup {
	public string name; // name of the animation
	public float speed; // speed of the animation
}
