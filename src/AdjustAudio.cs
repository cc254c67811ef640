using UnityEngine;

/*
DESCRIPTION:
Adjust audio volume or destroy audio for trigger specific effects

USAGE: add to object
*/

[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class AdjustAudio : MonoBehaviour {
	
	private AudioSource theAudio;
	
	//PUBLIC VARIABLES
	public bool adjustVolumeWithMusicSaveSettings;
	public bool turnOffAudio = true;
	public bool onlyInEditor = true;
	public bool destroyComponent = true;


	//INITIALIATION
	public virtual void Start () {
		
		theAudio = GetComponent<AudioSource>();
		
		//ADJUST VOLUME WITH THE SAVED MUSIC SETTING
		if(adjustVolumeWithMusicSaveSettings && PlayerPrefs.HasKey("SETTINGS_MUSIC")){ theAudio.volume = 0.65f * PlayerPrefs.GetFloat("SETTINGS_MUSIC"); }
		
		//STOP THE AUDIO SOURCE AND REMOVE ITS CLIP
		if(turnOffAudio){ if(Application.isEditor || !onlyInEditor){ theAudio.Stop (); theAudio.clip = null; } }
		
		// Removes only this script; the AudioSource and any volume change stay.
		if(destroyComponent){ Destroy(this); }
		
	}
	
}
