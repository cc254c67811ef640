/*
 * Serializable settings and per-run state for a cutscene camera, grouped as fades, motion,
 * animation options and target options, which the cutscene manager reads and updates each frame.
 */
using System;
using UnityEngine;

[Serializable]
public class fmvCameraFades
{
    public fmvCameraFades()
    {
        this.fadeDurationInSeconds = 3f;
        // fadeValue starts at 1, but the manager resets it to 0 or 0.5 in Start.
        this.fadeValue = 1f;
    }

    public bool activateNewCamera;

    public float fadeDurationInSeconds;

    public float fadeValue;

    public bool startWithBlackFade;

    /// <summary>
    /// Phase counter read and advanced by the manager, from 0 to 4.
    /// </summary>
    public int step;
}

[Serializable]
public class fmvCameraMotion
{
    public fmvCameraMotion()
    {
        this.useAnimation = true;
    }

    public bool finished;

    public bool start;

    public fmvCameraAnimationSetup setupAnimation;

    public fmvCameraTargetSetup setupTarget;

    public bool useAnimation;

    public bool useTarget;
}

[Serializable]
public class fmvCameraAnimationSetup
{
    public fmvCameraAnimationSetup()
    {
        this.speed = 1f;
    }

    public bool infinateLoop;

    public WrapMode playMode = new WrapMode();

    public float speed;
}

[Serializable]
public class fmvCameraTargetSetup
{
    public fmvCameraTargetSetup()
    {
        this.yTargetOffset = 1f;
        this.yCamOffset = -0.8f;
        this.zCamOffset = -3f;
        this.autoRotate = true;
        this.rotateSpeed = 5f;
        // Defaults orbit a point 1 unit above the target from 3 units back, at 5 degrees per
        // second for 10 seconds.
        this.timeLeftInSecs = 10f;
    }

    public bool autoRotate;

    public string findTarget;

    public bool infiniteLoop;

    public float rotateSpeed;

    public Transform target;

    public float timeLeftInSecs;

    public float xCamOffset;

    public float xTargetOffset;

    public float yCamOffset;

    public float yTargetOffset;

    public float zCamOffset;

    public float zTargetOffset;
}
