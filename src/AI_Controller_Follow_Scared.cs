using UnityEngine;

/// <summary>
/// Settings for retreating from a scare point, checked every 'update' interval.
/// </summary>
[System.Serializable]
public class AI_Controller_Follow_Scared {
	public bool canGetScared; // can the Enemy get scared by approaching the scare point (role-playing/dialogue actors usually can't get scared)
	
	public Transform scarePoint; // the scareing point, usually positioned at the end of a deadend where a enemy can't walk
	
	public float update; // how often should the Enemy test to see if he's in the proximity of the scare point?
	public float updateCounter; // script use only
}
