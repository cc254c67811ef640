using System;
using UnityEngine;

/// <summary>
/// The one shared sound-effect player: an AudioSource in the scene that any script can play a clip
/// on; HitPlay plays its hit clip.
/// </summary>
[Serializable]
[RequireComponent(typeof(AudioSource))]
public class GlobalAudioSFX : MonoBehaviour
{
	public AudioClip hitClip;
	private static GlobalAudioSFX instance;

	public virtual void Awake()
	{
		instance = this;
	}

	public static void playSound(AudioClip clip, float volume)
	{
		if (instance != null && clip != null)
			instance.audio.PlayOneShot(clip, volume);
	}

	public static void HitPlay()
	{
		if (instance != null)
			playSound(instance.hitClip, 1f);
	}
}
