/*
 * At Start, clears its three private strings and removes this component from the GameObject.
 */
using UnityEngine;

[
	RequireComponent(typeof(Renderer)),
	System.Serializable
]

public class ChangeOpacityDependingOniPhone : MonoBehaviour {
	
	private	string currentiPhoneGeneration;
	private	string _;
	private	string ChangeFor;
	
	public	bool iPhone2gDelete;
	public	bool iPhone3gDelete;
	public	bool iPhone3gsDelete;
	public	bool iPhone4gDelete;
	public	bool iPod1gDelete;
	public	bool iPod2gDelete;
	public	bool iPod3gDelete;
	public	bool iPod4gDelete;	
	
	public	bool unknownDevice;
	public	bool iPadDevice;
	
	public	float newOpacity = 0.2f;
	
	
	public void Start() 
	{
		ChangeFor = "";
		_ = "";
		currentiPhoneGeneration = "";
		
		// Destroy(this) removes only this component, after the current frame; the GameObject and
		// its required Renderer stay.
		Destroy(this);
	}
}
