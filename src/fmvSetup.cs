/*
 * Serializable per-cutscene options for start delay, pausing, UI, audio binding, spawning and
 * ending; defaults give a one-second delay, a paused engine and destruction on end.
 */
using System;
using UnityEngine;

[Serializable]
public class fmvSetup
{
    public fmvSetup()
    {
        this.waitToStartInSeconds = 1f;
        this.pauseEngine = true;
        this.destroyOnEnd = true;
    }

    public DS_ObjectCreation[] createObjectsAtEnd;

    public DS_ObjectCreation[] createObjectsAtStart;

    public bool destroyOnEnd;

    public bool endOnBlack;

    public bool ForceEndNow;

    public bool hideControlsUI;

    public bool pauseEngine;

    public bool unhideControlsUiOnEnd;

    public bool unpauseOnEnd;

    public bool bindAudioListener;

    public float waitToStartInSeconds;
}
