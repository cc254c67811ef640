using UnityEngine;

[System.Serializable]
public class AI_Controller_Follow_Stats {
	public float health; // current health of the Enemy
	public float maxHealth; // maximum health of the Enemy
	
	public float regenerationPerSecond; // how much health should the Enemy regenerate per second (if any at all)?
	public float regenerationCounter; // script use only
	
	public bool isHit; // flag, set to 'true' when the Enemy is hit by the player
	public bool isDead; // flag, set to 'true' when the Enemy is killed by the player
	public bool deathEndFlag; // flag, set to 'true' when death animation is compete
			
	/// <summary>
	/// Starts at full health, 100 of 100.
	/// </summary>
	public AI_Controller_Follow_Stats(){
		maxHealth = 100;
		health = 100;
		regenerationPerSecond = 1;
		regenerationCounter = 1;
	}
}
