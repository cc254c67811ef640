using UnityEngine;

[System.Serializable]
public class AI_Controller_Follow_Proximity {
	public float distance; // script use only
	public float margin; // how close should the Enemy be to the Player (by Meters) before activating the "in Proximity" flag?
	public bool inProximity; // flag, has the Player entered this Enemy's proximity?

	/// <summary>
	/// The default margin is 7 meters.
	/// </summary>
	public AI_Controller_Follow_Proximity(){
		margin = 7;
	}
}
