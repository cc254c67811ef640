using UnityEngine;

[System.Serializable]
public class AI_Controller_Follow_UI {
	public UI_Bar_Choice use; // Which "bar" should be used for this Enemy? A, B or C?
	public barMode style; // The style of bar to use (enemyBar, bossBar, etc)
	public string title; // Title of the Enemy. Usually name, like "Flog"
	public bool linkHealth; // Should the Enemy's UI_Bar health link to its own health directly?

	/// <summary>
	/// The bar is linked to the enemy's health by default.
	/// </summary>
	public AI_Controller_Follow_UI(){
		title = "Actor Name";
		linkHealth = true;
	}
}
