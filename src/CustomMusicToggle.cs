/*
 * Logs the inspector's toggleCustomMusic value, passes it once at Start to
 * SoundTrack.ToggleCustomMusic, then destroys its own GameObject.
 */
using System;
using UnityEngine;

[Serializable]
public class CustomMusicToggle : MonoBehaviour
{
    public bool toggleCustomMusic;

    public virtual void Start()
    {
        print(gameObject.name + ": turning custom music to " + toggleCustomMusic);
        SoundTrack.ToggleCustomMusic(toggleCustomMusic);
        Destroy(gameObject);
    }

    public virtual void Main()
    {}
}
