using UnityEngine;

/// <summary>
/// The ninja's voice lines. While a line plays, speechActive on "The UI" is true (the music
/// switches to the dialog track and the ninja's other sounds wait).
/// </summary>
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class NinjaSpeech : MonoBehaviour
{
	public AudioClip[] taunts;
	public AudioClip[] victories;
	public AudioClip[] deaths;
	public AudioClip[] extraLives;
	private UI_Controller theUI;

	public virtual void Start()
	{
		if (GameObject.Find("The UI") != null)
			theUI = (UI_Controller)GameObject.Find("The UI").GetComponent(typeof(UI_Controller));
	}

	public virtual void NinjaTaunt()
	{
		Say(taunts);
	}

	public virtual void NinjaVictory()
	{
		Say(victories);
	}

	public virtual void NinjaDie()
	{
		Say(deaths);
	}

	public virtual void ExtraLife()
	{
		Say(extraLives);
	}

	public virtual void Say(AudioClip[] lines)
	{
		if (lines.Length == 0)
			return;
		audio.Stop();
		audio.clip = lines[Random.Range(0, lines.Length)];
		audio.Play();
		print(gameObject.name + ": " + audio.clip.name);
		if (theUI != null)
			theUI.speechActive = true;
	}

	public virtual void Update()
	{
		if (theUI != null && theUI.speechActive && !audio.isPlaying)
			theUI.speechActive = false;
	}
}
