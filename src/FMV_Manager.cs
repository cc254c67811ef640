/*
 * Runs one scripted cutscene per object: after an optional delay it pauses play, fades an overlay
 * to black, switches from the main camera to its own camera, and drives that camera by an
 * animation clip or by following a target. It then fades back and cleans up. Update is a state
 * machine keyed on cameraFades.step (0 fade in, 1 fade out while motion runs, 2 fade in after
 * motion, 3 fade back to the main camera, 4 done), and onEnd acts only once. Start must run first,
 * since it fills references and may take over from another running cutscene, whose onEnd later
 * activates this one.
 */
using System;
using UnityEngine;

[Serializable]
public class FMV_Manager : MonoBehaviour
{
    /// <summary>
    /// Set when the start delay runs out, or by an outgoing cutscene's onEnd during a handover;
    /// every per-frame phase runs only while it is true.
    /// </summary>
    private bool activated;

    public bool endAsap;

    public fmvCameraFades cameraFades;

    private string getClipName;

    /// <summary>
    /// Set by onEnd; other managers read it in Start to decide whether this one is still running
    /// and must be told to quit.
    /// </summary>
    private bool hasEnded;

    /// <summary>
    /// Set only when the cutscene finishes step 2 with endOnBlack, leaving the overlay covering the
    /// screen.
    /// </summary>
    public bool hasEndedOnBlack;

    public fmvCameraMotion motion;

    public fmvRefs references;

    public fmvSetup setup;

    /// <summary>
    /// True when Start found another unfinished cutscene; it stops the start countdown and
    /// self-activation, leaving activation to that cutscene's onEnd.
    /// </summary>
    private bool waitingForOtherFMV;

    /// <summary>
    /// Forces the fade-to-black phase from any step, but the step logic runs only while activated,
    /// so it takes effect once the cutscene has started. With endOnBlack cleared it then fades back
    /// to the main camera, and with destroyOnEnd set, onEnd destroys the object.
    /// </summary>
    public virtual void EndNow()
    {
        setup.endOnBlack = false;
        endAsap = true;
        cameraFades.step = 2;
        setup.destroyOnEnd = true;
    }

    /// <summary>
    /// Does nothing unless setup.pauseEngine is set; otherwise it raises the global pause flag,
    /// resets the controls, clears the player's falling and attack flags, hides the special
    /// renderer and puts the player into a looping idle animation at normal speed.
    /// </summary>
    public virtual void PauseEngine()
    {
        if (setup.pauseEngine)
        {
            ImmunityEngine.pauseGame = true;
            if (references.theControls != null) references.theControls.Reset();
            references.thePlayer.flags.falling = false;
            references.thePlayer.flags.attacking = false;
            references.thePlayer.flags.attackFlag = false;
            references.thePlayer.flags.moveAttacking = false;
            references.thePlayer.flags.moveAttackFlag = false;
            references.thePlayer.flags.kunaiAttacking = false;
            references.thePlayer.flags.kunaiAttackFlag = false;
            references.thePlayer.flags.specialAttacking = false;
            references.thePlayer.flags.specialAttackFlag = false;
            references.thePlayer.references.moveJoystick.tempMoveIgnore = false;
            references.thePlayer.references.specialRenderer.enabled = false;
            references.thePlayer.references.animationTarget.CrossFade(references.thePlayer.animationNames.animationIdle);
            references.thePlayer.references.animationTarget[references.thePlayer.animationNames.animationIdle].wrapMode = WrapMode.Loop;
            references.thePlayer.references.animationTarget[references.thePlayer.animationNames.animationIdle].speed = 1f;
        }
    }

    public virtual void Start()
    {
        // These objects are found by fixed names and paths, so each named object must exist in the
        // scene when Start runs.
        this.references.mainCamera = (Camera)GameObject.Find("Camera").GetComponent(typeof(Camera));
        this.references.theUI = GameObject.Find("Controls UI");
        this.references.thePlayer = (PlayerController)GameObject.Find("Player").GetComponent(typeof(PlayerController));
        this.references.theControls = (Controls)GameObject.Find("Controls").GetComponent(typeof(Controls));
        this.references.listener = (AudioListenerManager)GameObject.Find("Engine/Audio").GetComponent(typeof(AudioListenerManager));
        // A non-empty findTarget must name an object that exists.
        if (!string.IsNullOrEmpty(this.motion.setupTarget.findTarget))
        {
            this.motion.setupTarget.target = (Transform)GameObject.Find(this.motion.setupTarget.findTarget).GetComponent(typeof(Transform));
        }
        if (this.references.theBlack != null)
        {
            Vector3 position = this.references.theBlack.transform.position;
            position.x = 0.5f;
            position.y = 0.5f;
            position.z = 100f;
            this.references.theBlack.transform.position = position;
        }
        // Keeps the camera animation at its first frame with its object inactive until the
        // cutscene begins.
        this.references.fmvCamAnim.Rewind();
        this.references.fmvCamAnim.gameObject.active = false;
        // Any other FMV-tagged object with a cutscene that has not ended is told to end on black
        // and pass control to this one. This one then waits, starting already at black with no
        // delay.
        GameObject[] fmvObjects = GameObject.FindGameObjectsWithTag("FMV");
        for (int index = 0; index < fmvObjects.Length; index++)
        {
            GameObject current = fmvObjects[index];
            if (current != null && current != this.gameObject)
            {
                FMV_Manager otherManager = (FMV_Manager)current.GetComponent(typeof(FMV_Manager));
                if (otherManager != null && !otherManager.hasEnded)
                {
                    print(this.gameObject.name + ": telling another FMV object to quit - object to stop is called " + otherManager.gameObject.name);
                    this.waitingForOtherFMV = true;
                    this.cameraFades.startWithBlackFade = true;
                    this.cameraFades.fadeValue = 0.5f;
                    this.setup.waitToStartInSeconds = 0f;
                    // One above the outgoing camera's depth, so this camera draws over it once
                    // both are active.
                    this.references.fmvCamera.depth = otherManager.references.fmvCamera.depth + 1f;
                    if (this.setup.bindAudioListener) this.references.listener.theTarget = this.gameObject.transform;
                    // The outgoing cutscene is pushed straight to step 2 and will end at black, so
                    // its onEnd activates this one instead of fading back to the main camera.
                    otherManager.setup.endOnBlack = true;
                    otherManager.references.newFmvToTakeControl = this;
                    otherManager.endAsap = true;
                    otherManager.cameraFades.step = 2;
                }
            }
        }
        // After a handover, startWithBlackFade was just set, so the 0.5 black value survives this
        // reset.
        if (this.cameraFades.startWithBlackFade) this.cameraFades.fadeValue = 0.5f; else this.cameraFades.fadeValue = 0f;
        if (this.setup.createObjectsAtStart.Length > 0)
        {
            // Each entry spawns at this object's transform unless createLocation is set, and a
            // findGameObjectLocation name that resolves overrides both. For example, with both set
            // and the named object present, the spawn uses the found object's position and
            // rotation. Entries with no createObject are skipped.
            int i = 0;
            while (i < this.setup.createObjectsAtStart.Length)
            {
                if (this.setup.createObjectsAtStart[i].createObject != null)
                {
                    Transform transform = this.transform;
                    if (this.setup.createObjectsAtStart[i].createLocation != null) transform = this.setup.createObjectsAtStart[i].createLocation;
                    if (GameObject.Find(this.setup.createObjectsAtStart[i].findGameObjectLocation) != null) transform = GameObject.Find(this.setup.createObjectsAtStart[i].findGameObjectLocation).transform;
                    Instantiate(this.setup.createObjectsAtStart[i].createObject, transform.position, transform.rotation);
                }
                ++i;
            }
        }
    }

    public virtual void Update()
    {
        // With the default one-second delay, each frame's deltaTime is subtracted until the delay
        // reaches zero. A handed-over cutscene skips this, because its delay was zeroed and it
        // waits on the other cutscene's onEnd.
        if (this.setup.waitToStartInSeconds > 0f && !this.activated && !this.waitingForOtherFMV) this.setup.waitToStartInSeconds = this.setup.waitToStartInSeconds - Time.deltaTime;
        // Runs once, since activated blocks repeats. A handover start never enters here, because
        // the outgoing cutscene's onEnd sets activated directly; the PauseEngine call skipped here
        // is covered by the repeated call further down.
        if (this.setup.waitToStartInSeconds <= 0f && !this.activated && !this.waitingForOtherFMV)
        {
            this.PauseEngine();
            if (this.setup.bindAudioListener) this.references.listener.theTarget = this.gameObject.transform;
            this.setup.waitToStartInSeconds = 0f;
            this.activated = true;
            this.references.mainCamera.enabled = false;
        }
        if (this.activated)
        {
            // The main camera renders exactly when the FMV camera object is inactive.
            if (this.references.fmvCamera.gameObject.active)
            {
                this.references.mainCamera.enabled = false;
            }
            else
            {
                this.references.mainCamera.enabled = true;
            }
            // The overlay alpha follows fadeValue every frame, and each fade phase caps it at 0.5.
            Color color = this.references.theBlack.color;
            color.a = this.cameraFades.fadeValue;
            this.references.theBlack.color = color;
            // Step 0 fades in. With the default 3-second duration each frame adds deltaTime/3, so
            // going from 0 to 0.5 takes 1.5 seconds. UpdateFollowCamera also activates the FMV
            // camera, so a non-rotating follow shot switches views before the fade completes.
            if (this.cameraFades.step == 0 && this.cameraFades.fadeValue < 0.5f)
            {
                this.cameraFades.fadeValue = this.cameraFades.fadeValue + Time.deltaTime / this.cameraFades.fadeDurationInSeconds;
                if (!this.motion.setupTarget.autoRotate && this.motion.setupTarget.target != null) this.UpdateFollowCamera();
            }
            // At black the camera is placed while the swap cannot be seen. A handed-over cutscene
            // arrives here on its first active frame, since it starts at step 0 with fadeValue
            // 0.5.
            if (this.cameraFades.step == 0 && this.cameraFades.fadeValue >= 0.5f)
            {
                this.cameraFades.fadeValue = 0.5f;
                if (this.setup.hideControlsUI && this.references.theUI != null) this.references.theUI.SetActiveRecursively(false);
                if (!this.motion.useAnimation)
                {
                    // Same placement as UpdateFollowCamera. With the default offsets and a target
                    // at the origin, newTarget sits at (0,1,0) and the camera at (0,0.2,-3),
                    // looking at newTarget.
                    if (this.motion.useTarget)
                    {
                        this.references.fmvCamera.gameObject.active = true;
                        this.references.newTarget.position = this.motion.setupTarget.target.position;
                        Vector3 position = this.references.newTarget.position;
                        position.x += this.motion.setupTarget.xTargetOffset;
                        position.y += this.motion.setupTarget.yTargetOffset;
                        position.z += this.motion.setupTarget.zTargetOffset;
                        this.references.newTarget.position = position;
                        this.references.fmvCamera.transform.position = this.references.newTarget.position;
                        position = this.references.fmvCamera.transform.position;
                        position.x += this.motion.setupTarget.xCamOffset;
                        position.y += this.motion.setupTarget.yCamOffset;
                        position.z += this.motion.setupTarget.zCamOffset;
                        this.references.fmvCamera.transform.position = position;
                        this.references.fmvCamera.transform.LookAt(this.references.newTarget);
                    }
                }
                else
                {
                    this.references.fmvCamera.gameObject.active = true;
                    // Rewinds so the clip starts from its first frame once motion starts.
                    this.references.fmvCamAnim.Rewind();
                }
                this.cameraFades.step = 1;
            }
            // A cutscene started by a handover keeps re-pausing until its own end, since the
            // outgoing one may unpause the game in its onEnd.
            if (this.waitingForOtherFMV && !this.hasEnded) this.PauseEngine();
            // Step 1 fades back from black. motion.start is set only once the overlay is fully
            // clear, and the step stays 1 while the motion runs.
            if (this.cameraFades.step == 1 && this.cameraFades.fadeValue > 0f) this.cameraFades.fadeValue = this.cameraFades.fadeValue - Time.deltaTime / this.cameraFades.fadeDurationInSeconds;
            if (this.cameraFades.step == 1 && this.cameraFades.fadeValue <= 0f)
            {
                this.cameraFades.fadeValue = 0f;
                this.motion.start = true;
            }
            // Starts the clip whenever it is not playing and the motion has not finished, applying
            // the configured wrap mode and speed.
            if (this.motion.start && this.motion.useAnimation && !this.references.fmvCamAnim.isPlaying && !this.motion.finished)
            {
                this.getClipName = this.references.fmvCamAnim.clip.name;
                this.references.fmvCamAnim.wrapMode = this.motion.setupAnimation.playMode;
                this.references.fmvCamAnim[this.getClipName].speed = this.motion.setupAnimation.speed;
                this.references.fmvCamAnim.Play();
            }
            // The clip is looked up by its own name, since a clip that plays automatically never
            // passes the block above that sets getClipName.
            if (this.motion.start && this.motion.useAnimation && this.references.fmvCamAnim[this.references.fmvCamAnim.clip.name].normalizedTime >= 1f && !this.motion.finished)
            {
                // With infinateLoop set, the clip never marks the motion finished, so the cutscene
                // ends only through EndNow or a handover.
                if (!this.motion.setupAnimation.infinateLoop && !this.motion.finished) this.motion.finished = true;
            }
            // In target mode, each frame the camera follows or orbits, keeps looking at newTarget
            // and counts down timeLeftInSecs unless infiniteLoop is set. RotateAround takes
            // degrees, so the default 5 per second over the default 10 seconds orbits 50 degrees.
            if (this.motion.start && this.motion.useTarget && !this.motion.finished)
            {
                if (!this.motion.setupTarget.autoRotate && this.motion.setupTarget.target != null) this.UpdateFollowCamera();
                if (this.motion.setupTarget.autoRotate) this.references.fmvCamera.transform.RotateAround(this.references.newTarget.position, Vector3.up, Time.deltaTime * this.motion.setupTarget.rotateSpeed);
                this.references.fmvCamera.transform.LookAt(this.references.newTarget);
                if (this.motion.useTarget && this.motion.setupTarget.timeLeftInSecs > 0f && !this.motion.setupTarget.infiniteLoop) this.motion.setupTarget.timeLeftInSecs = this.motion.setupTarget.timeLeftInSecs - Time.deltaTime;
                if (this.motion.useTarget && this.motion.setupTarget.timeLeftInSecs <= 0f && !this.motion.setupTarget.infiniteLoop)
                {
                    this.motion.setupTarget.timeLeftInSecs = 0f;
                    this.motion.finished = true;
                }
            }
            // The <= 1 test moves only steps 0 and 1 to the fade-out, so a finished motion never
            // pulls a later step back.
            if (this.motion.finished && this.cameraFades.step <= 1) this.cameraFades.step = 2;
            if (this.cameraFades.step == 2 && this.cameraFades.fadeValue < 0.5f) this.cameraFades.fadeValue = this.cameraFades.fadeValue + Time.deltaTime / this.cameraFades.fadeDurationInSeconds;
            if (this.cameraFades.step == 2 && this.cameraFades.fadeValue >= 0.5f)
            {
                this.cameraFades.fadeValue = 0.5f;
                // Ending on black goes straight to step 4 with the overlay still covering the
                // screen, as the outgoing side of a handover does. Otherwise the cameras are
                // swapped back while the screen is black.
                if (this.setup.endOnBlack)
                {
                    this.cameraFades.step = 4;
                    this.hasEndedOnBlack = true;
                    this.onEnd();
                }
                else
                {
                    this.cameraFades.step = 3;
                    this.references.mainCamera.enabled = true;
                    this.references.fmvCamera.gameObject.active = false;
                }
            }
            // Step 3 fades the overlay away over the main camera view, then ends.
            if (this.cameraFades.step == 3 && this.cameraFades.fadeValue > 0f) this.cameraFades.fadeValue = this.cameraFades.fadeValue - Time.deltaTime / this.cameraFades.fadeDurationInSeconds;
            if (this.cameraFades.step == 3 && this.cameraFades.fadeValue <= 0f)
            {
                this.cameraFades.step = 4;
                this.cameraFades.fadeValue = 0f;
                this.onEnd();
            }
        }
    }

    public virtual void onEnd()
    {
        // hasEnded makes the body run once, even if onEnd is reached again.
        if (!this.hasEnded)
        {
            this.hasEnded = true;
            if (this.setup.unpauseOnEnd) ImmunityEngine.pauseGame = false;
            if (this.setup.unhideControlsUiOnEnd && this.references.theUI != null) this.references.theUI.SetActiveRecursively(true);
            // The spawn location follows the same rule as createObjectsAtStart.
            if (this.setup.createObjectsAtEnd.Length > 0)
            {
                for (int i = 0; i < this.setup.createObjectsAtEnd.Length; i++)
                {
                    if (this.setup.createObjectsAtEnd[i].createObject != null)
                    {
                        Transform transform = this.transform;
                        if (this.setup.createObjectsAtEnd[i].createLocation != null) transform = this.setup.createObjectsAtEnd[i].createLocation;
                        if (GameObject.Find(this.setup.createObjectsAtEnd[i].findGameObjectLocation) != null) transform = GameObject.Find(this.setup.createObjectsAtEnd[i].findGameObjectLocation).transform;
                        Instantiate(this.setup.createObjectsAtEnd[i].createObject, transform.position, transform.rotation);
                    }
                }
            }
            // In a handover, the successor is activated with its overlay at 0.5 and its camera on,
            // so no unfaded frame shows. The main camera is re-enabled, but the successor disables
            // it again while its own camera is active. This object is destroyed whatever
            // destroyOnEnd says.
            if (this.references.newFmvToTakeControl != null)
            {
                this.references.newFmvToTakeControl.activated = true;
                Color color = this.references.newFmvToTakeControl.references.theBlack.color;
                color.a = 0.5f;
                this.references.newFmvToTakeControl.references.theBlack.color = color;
                this.references.newFmvToTakeControl.references.fmvCamera.gameObject.active = true;
                this.references.mainCamera.enabled = true;
                Destroy(this.gameObject);
            }
            // Without a successor, the object is destroyed only if destroyOnEnd is set; otherwise
            // it remains at step 4 with hasEnded set.
            if (this.setup.destroyOnEnd && this.references.newFmvToTakeControl == null)
            {
                // Releases the audio listener binding made at activation.
                if (this.setup.bindAudioListener) this.references.listener.theTarget = null;
                this.references.mainCamera.enabled = true;
                Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// Recomputed each frame so the camera tracks a moving target: newTarget is the target plus the
    /// target offset, and the camera sits at newTarget plus the camera offset and looks at it.
    /// Requires motion.setupTarget.target to be set.
    /// </summary>
    public virtual void UpdateFollowCamera()
    {
        this.references.fmvCamera.gameObject.active = true;
        this.references.newTarget.position = this.motion.setupTarget.target.position;
        Vector3 position = this.references.newTarget.position;
        position.x += this.motion.setupTarget.xTargetOffset;
        position.y += this.motion.setupTarget.yTargetOffset;
        position.z += this.motion.setupTarget.zTargetOffset;
        this.references.newTarget.position = position;
        this.references.fmvCamera.transform.position = this.references.newTarget.position;
        position = this.references.fmvCamera.transform.position;
        position.x += this.motion.setupTarget.xCamOffset;
        position.y += this.motion.setupTarget.yCamOffset;
        position.z += this.motion.setupTarget.zCamOffset;
        this.references.fmvCamera.transform.position = position;
        this.references.fmvCamera.transform.LookAt(this.references.newTarget);
    }
}
