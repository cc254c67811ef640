using UnityEngine;

// Simple script used in 'cutscenes', etc. - Initiate certain ninja speech

[System.Serializable]  
public class TriggerNinjaSpeech : MonoBehaviour
{
	private NinjaSpeech ninjaspeech;	
	public float waitXSecs = 1;
	public NinjaSpeechEnum speechToTrigger;

	void Start ()
	{
		if (GameObject.Find("Ninja Speech") != null) ninjaspeech = (NinjaSpeech)GameObject.Find("Ninja Speech").GetComponent(typeof(NinjaSpeech));
		else
		{
			print(gameObject.name + ": Ninja Speech cannot trigger because it couldn't be found! - Destroying GameObject.");
			Destroy(this.gameObject);
		}
	}
	
	// Wait a bit then play a certain Audioclip
	void Update ()
	{
		// The countdown is in frame time. The speech fires on the first frame at or below zero, so
		// a waitXSecs of 0 fires immediately.
		if (waitXSecs > 0) waitXSecs -= Time.deltaTime;
		else
		{
			if (speechToTrigger == NinjaSpeechEnum.Taunt) ninjaspeech.NinjaTaunt();
			else if (speechToTrigger == NinjaSpeechEnum.Victory) ninjaspeech.NinjaVictory();			        
			
			// Destroying the object makes the speech play only once.
			Destroy(this.gameObject);
		}
	}
	
}
