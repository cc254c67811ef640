/*
 * Picks and cross-fades background music among idle, battle, dialog and custom audio sources.
 * Awake scales the volume by the saved music setting; on older iPhone or iPod generations, or with
 * debugLegacyMode, it plays only battle music, destroys the other sources and removes this
 * component. Otherwise it loads any missing clips from the Resources paths. Start finds the spawn
 * manager and UI. After that, each Update calls SetFlags to choose currentMusic, fades every other
 * source down and fades the chosen one up to musicVolume.
 */
using UnityEngine;

// Main music manager - switches between various states:
// Idle, battle etc. (over and above regular menu screens).

[System.Serializable]  
public class SoundTrack : MonoBehaviour
{
	public AudioSource currentMusic;
	private SpawnManager spawnManager;
	private UI_Controller UIController;
	public AudioSource idleMusic;
	public AudioSource battleMusic;
	public AudioSource dialogMusic;
	public AudioSource customMusic;
	public string idleMusicPath = "Audio/Music/<filename>";
	public string battleMusicPath = "Audio/Music/<filename>";
	public string dialogMusicPath = "Audio/Music/<filename>";
	public string customMusicPath = "Audio/Music/<filename>";
	private float fader;
	private float faderOffset = 0.1f;
	public float musicVolume = 0.6f;
	public float fadeTime = 3.0f;
	public bool forceCustomMusic = false;
	
	private bool inBattle;
	private bool inDialog;

	public bool debugLegacyMode;
	private bool iPhoneLegacyMode;

	public bool destroyInIDE;
	
	void Awake ()
	{
		if (PlayerPrefs.HasKey("SETTINGS_MUSIC"))
		{
			// The stored setting acts as a multiplier, so a saved 0.5 turns the default 0.6 into
			// 0.3.
			musicVolume = musicVolume * PlayerPrefs.GetFloat("SETTINGS_MUSIC");
		}

		if (	iPhoneSettings.generation == iPhoneGeneration.iPhone || 
				iPhoneSettings.generation == iPhoneGeneration.iPhone3G || 
				iPhoneSettings.generation == iPhoneGeneration.iPodTouch1Gen || 
				iPhoneSettings.generation == iPhoneGeneration.iPodTouch2Gen || 
				debugLegacyMode == true) 
		{
			iPhoneLegacyMode = true;
			battleMusic.volume = musicVolume;
			battleMusic.Play();
			Destroy(idleMusic.gameObject);
			Destroy(dialogMusic.gameObject);
			Destroy(customMusic.gameObject);
			
			//Load AudioClips into Audiosources
			if (battleMusic.clip == null) battleMusic.clip = (AudioClip)Resources.Load(battleMusicPath);
			
			battleMusic.Play();
			
			// Removing the component means Update never runs in legacy mode, so battle music
			// simply plays on at a fixed volume.
			Destroy(this);
		}
		else
		{
			//Load AudioClips into Audiosources
			if (idleMusic.clip == null) idleMusic.clip = (AudioClip)Resources.Load(idleMusicPath);
			if (battleMusic.clip == null) battleMusic.clip = (AudioClip)Resources.Load(battleMusicPath);
			if (dialogMusic.clip == null) dialogMusic.clip = (AudioClip)Resources.Load(dialogMusicPath);
			if (customMusic.clip == null) customMusic.clip = (AudioClip)Resources.Load(customMusicPath);		
		}

		if (destroyInIDE && Application.isEditor) Destroy(this.gameObject);
	}
	
	void Start ()
	{
		if (GameObject.Find("SpawnManager") != null) spawnManager = (SpawnManager)GameObject.Find("SpawnManager").GetComponent(typeof(SpawnManager));
		if (GameObject.Find("The UI") != null) UIController = (UI_Controller)GameObject.Find("The UI").GetComponent(typeof(UI_Controller));
	}
	
	void SetFlags()
	{	
		// A missing spawn manager counts as battle. Only a found manager with no current spawn
		// point means not in battle.
		if (spawnManager != null && spawnManager.currentSpawnPoint == null) inBattle = false;
		else inBattle = true;
		
		if (UIController != null && UIController.speechActive == true) inDialog = true;
		else inDialog = false;
		
		// The assignment order sets the priority: forced custom beats dialog, dialog beats battle,
		// and battle beats idle.
		if (!forceCustomMusic && !inBattle && !inDialog) currentMusic = idleMusic;
		if (inBattle) currentMusic = battleMusic;
		if (inDialog) currentMusic = dialogMusic;
		if (forceCustomMusic) currentMusic = customMusic;
	}
	
	void Update ()
	{
		// Fix for iOS stutter bug
		if (ImmunityEngine.timenow <= 1) return;
	
		SetFlags();
		
		// With a 0.02 s frame and fadeTime 3, fader is about 0.0067 per frame. Fading in from near
		// zero to 0.6 then takes about 90 frames, or 1.8 s.
		fader = Time.deltaTime / fadeTime;
	
		// Check if idle running and slowly reduce 'singing'
		if (currentMusic != idleMusic && idleMusic.volume > 0)
		{
			// Once volume falls to fader + faderOffset or below, the source is snapped to
			// near-silence and stopped instead of being faded all the way to zero.
			if (idleMusic.volume > fader + faderOffset) idleMusic.volume = idleMusic.volume - fader;
			else
			{
				idleMusic.volume = 0.0002f;
				idleMusic.Stop();
			}	
		}
		
		// Check if battle running and slowly reduce 'singing'
		if (currentMusic != battleMusic && battleMusic.volume > 0)
		{
			if (battleMusic.volume > fader + faderOffset) battleMusic.volume = battleMusic.volume - fader;
			else
			{
				battleMusic.volume = 0.0002f;
				battleMusic.Stop();
			}	
		}
		
		// Check if dialog running and slowly reduce 'singing'
		if (currentMusic != dialogMusic && dialogMusic.volume > 0)
		{
			if (dialogMusic.volume > fader + faderOffset) dialogMusic.volume = dialogMusic.volume - fader;
			else
			{
				dialogMusic.volume = 0.0002f;
				dialogMusic.Stop();
			}	
		}		
		
		// Check if custom running and slowly reduce 'singing'
		if (currentMusic != customMusic && customMusic.volume > 0)
		{
			if (customMusic.volume > fader + faderOffset) customMusic.volume = customMusic.volume - fader;
			else
			{
				customMusic.volume = 0.0002f;
				customMusic.Stop();
			}	
		}
		
		// Fade current song in
		if (!currentMusic.isPlaying)
		{
			// A stopped source restarts at near-silence so it fades in from there.
			currentMusic.volume = 0.0002f;
			currentMusic.Play();
		}
		// The volume can end up to one fader step above musicVolume, because the check happens
		// before the increment.
		if (currentMusic.isPlaying && currentMusic.volume < musicVolume) currentMusic.volume += fader;
	}
	
	// Helper function, usable from other code, to trigger custom music
	public static void ToggleCustomMusic(bool theToggle)
	{
		// The instance is located by GameObject name. If no such object or component exists, the
		// call does nothing.
		if (GameObject.Find("SoundTrack Manager") 
			&& GameObject.Find("SoundTrack Manager").GetComponent(typeof(SoundTrack)) != null)
		{
			SoundTrack st = (SoundTrack)GameObject.Find("SoundTrack Manager").GetComponent(typeof(SoundTrack));
			st.forceCustomMusic = theToggle;
		}		
	}
}
