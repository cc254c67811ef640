/*
 * Finds the Player object at Start and forces its focus stat to 100 every frame.
 */
using UnityEngine;

[System.Serializable]
public class DebugFullFocus : MonoBehaviour {
	private	PlayerController	thePlayer;
	
	public	void	Start()
	{
		thePlayer = GameObject.Find("Player").GetComponent("PlayerController") as PlayerController;
	}
	
	public	void	Update()
	{
		thePlayer.playerStats.focus = 100;
	}
}
