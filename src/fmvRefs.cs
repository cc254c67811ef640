/*
 * Groups references to the player, controls, main and FMV cameras, UI, black overlay, target, FMV
 * manager and listener into one serializable set.
 */
using UnityEngine;

// A small file that contains FMV references.

[System.Serializable]    
public class fmvRefs
{
	public PlayerController thePlayer;
	public Controls theControls;
	
	public Camera mainCamera;
	public Camera fmvCamera;
	public Animation fmvCamAnim;
	public GUITexture theBlack;
	public GameObject theUI;
	
	public Transform newTarget;
	
	public FMV_Manager newFmvToTakeControl;
	
	public AudioListenerManager listener;
}
