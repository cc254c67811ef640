using UnityEngine;

/// <summary>
/// Component links for a follow-style enemy, assigned in the inspector.
/// </summary>
[System.Serializable]
public class AI_Controller_Follow_References {
	public CharacterController theController; // link to the Enemy's Character Controller
	public Animation theAnimation; // link to the Enemy's Animation
	public Renderer theRenderer; // link to the Enemy's Renderer
	public Extra_UI_Controller theExtraUIController; // link to the Enemy's Extra UI
	public Camera theFollowCamera; // link to the Enemy's follow Camera
	public AudioSource theAudio; // link to the Enemy's AudioSource
}
