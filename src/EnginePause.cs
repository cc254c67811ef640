using UnityEngine;

//PAUSE THE GAME ENGINE (MOSTLY FOR PREWARMING, but can be used for menus and loading, ect...)...

[System.Serializable]
public class EnginePause : MonoBehaviour
{
	public virtual void  Start ()
	{
		// Only sets the shared flag. Time.timeScale is left as it is.
		ImmunityEngine.pauseGame = true; //Unity Has No Real concept Of "Pause Game"...
	}
}
