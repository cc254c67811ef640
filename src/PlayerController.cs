/*
 * Drives the player each frame: health, lives, death and respawn, coins turned into lives, stealth
 * focus, falling detection, movement animation on a legacy Animation component, five kinds of
 * attack and the dazed state. Update reads attack requests from the public flags object, starts
 * the matching clip, applies damage through DamageReciever once the clip passes a set fraction,
 * and clears the flags when the clip ends. Much of this keys off currentAnimation, recalculated
 * each frame as the heaviest-weighted animation state. FaceClosestEnemy picks targets for the
 * melee and jump attacks, and AttackBreakables applies melee, special, kamikaze and jump damage to
 * breakables. Start must run first, since it resolves the scene references used everywhere else.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Start forces this off in the editor and on older devices. When on, Update prints a trace
    /// line at each stage every frame.
    /// </summary>
    public bool debugMode;
    /// <summary>
    /// Only prints a message when an attack sweep finds no enemy list to work on.
    /// </summary>
    public bool attackDebug;
    /// <summary>
    /// Grouped state objects. References, flags, stats and animation names are read and written
    /// throughout Update, and PlayerAudio reads animationNames.
    /// </summary>
    public PlayerReferencesClass references;
    public PlayerFlagsClass flags;
    private string label = string.Empty;
    public PlayerSpawnManagerClass playerSpawnManager;
    public PlayerStatsClass playerStats;
    public PlayerMovementClass movement;
    public PlayerAnimationNames animationNames;
    public PlayerAttackClass playerAttacks;
    public PlayerDazed dazed;

    /// <summary>
    /// Same effect as setDazed: starts the dazed state for dazeValue seconds, which the daze block
    /// at the end of Update counts down.
    /// </summary>
    public virtual void dazePlayer(float dazeValue)
    {
        dazed.isDazed = true;
        dazed.dazeCounter = dazeValue;
    }

    public virtual void Start()
    {
        if (Application.isEditor || ImmunityEngine.usingOlderDevice)
            debugMode = false;
        // Breakables are gathered once here. Objects tagged later are not seen, and destroyed ones
        // stay in the array as null entries that the loops skip.
        playerSpawnManager.breakables = GameObject.FindGameObjectsWithTag("Breakable");
        if (debugMode)
            print("START Start Function");
        // The spawn point falls back from the inspector value to 01 - Default Spawn, then to
        // Origin. If none exists, only a message is printed, and the death respawn near the end of
        // Update is bypassed because it tests spawn for null.
        if (references.spawn == null &&
            GameObject.Find("01 - Default Spawn") != null)
            references.spawn =
                (Transform)GameObject.Find("01 - Default Spawn").GetComponent(typeof (Transform));
        else if (references.spawn == null && GameObject.Find("Origin") != null)
        {
            references.spawn = (Transform)GameObject.Find("Origin").GetComponent(typeof (Transform));
            print("PlayerController - Default Spawn Location not found, using Origin instead.");
        }
        else if (references.spawn == null && GameObject.Find("01 - Default Spawn") == null &&
                 GameObject.Find("Origin") == null)
            print("PlayerController error - No Spawn Location was found.");
        if (GameObject.Find("Ninja Speech") != null)
            references.theNinjaSpeech =
                (NinjaSpeech)GameObject.Find("Ninja Speech").GetComponent(typeof (NinjaSpeech));
        // Objects named Controls and Camera must exist. GetComponent on a null Find result throws,
        // which ends Start here.
        references.moveJoystick = (Controls)GameObject.Find("Controls").GetComponent(typeof (Controls));
        references.theCamera = (Camera)GameObject.Find("Camera").GetComponent(typeof (Camera));
        if ((MotionBlur)references.theCamera.GetComponent(typeof (MotionBlur)) != null)
            references.cameraMotionBlur =
                (MotionBlur)references.theCamera.GetComponent(typeof (MotionBlur));
        flags.grounded = true;
        // All clips loop by default. The jump clip is set to ClampForever so it holds its last
        // pose while its time keeps running; the jump check in Update compares that time against
        // 2.
        references.animationTarget.wrapMode = WrapMode.Loop;
        references.animationTarget[animationNames.animationJump].wrapMode =
            WrapMode.ClampForever;
        references.ninjaSenseUI.enabled = false;
        references.stealthUI.enabled = false;
        references.specialRenderer.enabled = false;
        // The special effect's AudioSource sits on the same object as specialRenderer, so that
        // object must carry one.
        references.specialAudio =
            (AudioSource)references.specialRenderer.GetComponent(typeof (AudioSource));
        references.specialAudio.Stop();
        if (references.dazedObject != null)
            references.dazedObject.SetActiveRecursively(false);
        if (GameObject.Find("SpawnManager") != null)
            references.theSpawnManager =
                (SpawnManager)GameObject.Find("SpawnManager").GetComponent(typeof (SpawnManager));
        if (debugMode)
            print("END Start Function");
    }

    /// <summary>
    /// Starts the dazed state for dazeTime seconds, exactly as dazePlayer does.
    /// </summary>
    public virtual void setDazed(bool flag, float dazeTime)
    {
        if (debugMode)
            print("START setDazed Function");
        dazed.isDazed = true;
        dazed.dazeCounter = dazeTime;
        if (debugMode)
            print("END setDazed Function");
    }

    public virtual void OnEndGame()
    {
        if (debugMode)
            print("START OnEndGame Function");
        // Disabling the component stops Unity calling Update and LateUpdate, which freezes all
        // player logic.
        enabled = false;
        if (debugMode)
            print("END OnEndGame Function");
    }

    public virtual void InflictDamage(int damage, Transform enemy)
    {
        if (debugMode)
            print("START Inflict Damage Function");
        // Damage is ignored at zero health, during the post-hit grace period, during any attack or
        // jump, and when no enemy is passed.
        if (playerStats.health > 0 && flags.damageRestrictor <= 0 &&
            !flags.attacking && !flags.moveAttacking &&
            !flags.kunaiAttacking && !flags.jumping && !flags.specialAttacking &&
            !flags.jumpAttacking && enemy != null)
        {
            playerStats.health = playerStats.health - damage;
            // Health is clamped at zero. The death check in Update picks it up on its next run.
            if (playerStats.health < 0)
                playerStats.health = 0;
            GlobalAudioSFX.HitPlay();
            // The grace period counts frames, not seconds. With isHitDelay 10 and both decrements
            // in Update running (alive, not dazed, not paused), it lasts five frames.
            flags.damageRestrictor = (int) flags.isHitDelay;
            flags.isHit = true;
            references.moveJoystick.tempMoveIgnore = false;
            // The parity of ImmunityEngine.count picks the hit clip: odd plays animationHit, even
            // plays animationHit2. Both loop at normal speed until the recovery check in Update
            // ends them.
            if (ImmunityEngine.count % 2 != 0)
            {
                references.animationTarget[animationNames.animationHit].wrapMode =
                    WrapMode.Loop;
                references.animationTarget[animationNames.animationHit].speed = 1f;
                references.animationTarget.Play(animationNames.animationHit);
            }
            else
            {
                references.animationTarget[animationNames.animationHit2].wrapMode =
                    WrapMode.Loop;
                references.animationTarget[animationNames.animationHit2].speed = 1f;
                references.animationTarget.Play(animationNames.animationHit2);
            }
        }
        if (debugMode)
            print("END Inflict Damage Function");
    }

    public virtual void Update()
    {
        if (debugMode)
            print(
                "DEBUG - PLAYERCONTROLLER.JS - LINE: 388 - Start Of Update Loop");
        // Each frame the enemy list comes from SpawnManager.enemies when that static array is set,
        // and otherwise from a tag search for Enemy.
        if (typeof (SpawnManager) == null ||
            SpawnManager.enemies == null)
        {
            if (debugMode)
                print(
                    "DEBUG - PLAYERCONTROLLER.JS - LINE: 392 - Find our own enemies");
            playerSpawnManager.enemies = GameObject.FindGameObjectsWithTag("Enemy");
        }
        else
        {
            if (debugMode)
                print(
                    "DEBUG - PLAYERCONTROLLER.JS - LINE: 397 - Use SpawnManager Enemies");
            playerSpawnManager.enemies = SpawnManager.enemies;
        }
        if (debugMode)
            print(
                "DEBUG - PLAYERCONTROLLER.JS - LINE: 402 -If we\'re not paused");
        // While paused, everything in this block is skipped. The daze block and the final
        // damageRestrictor decrement below still run.
        if (!ImmunityEngine.pauseGame)
        {
            // isDead latches, so the death clip is started only once. Only Respawn clears it.
            if (playerStats.health <= 0 && !flags.isDead)
            {
                playerStats.health = 0;
                flags.isDead = true;
                references.animationTarget[animationNames.animationDeath].speed = 1f;
                references.animationTarget[animationNames.animationDeath].wrapMode =
                    WrapMode.Once;
                references.animationTarget.CrossFade(animationNames.animationDeath);
                if (references.theNinjaSpeech != null)
                    references.theNinjaSpeech.NinjaDie();
            }
            if (!flags.isDead && !dazed.isDazed)
            {
                // Converts 100 coins into one life per frame. For example, 250 coins become two
                // extra lives and 50 coins over two frames.
                if (playerStats.coins >= 100)
                {
                    playerStats.coins = playerStats.coins - 100;
                    playerStats.lives = playerStats.lives + 1;
                    if (references.theNinjaSpeech != null)
                        references.theNinjaSpeech.ExtraLife();
                }
                // Stealth costs 10 focus per second while focus stays above 1. When the
                // regeneration below also runs (+1 per second), stealth from 100 focus lasts about
                // 11 seconds: (100 - 1) / 9.
                if (playerStats.stealthAbility.hasStealthAbility)
                    if (playerStats.stealthAbility.ninjaStealth &&
                        playerStats.focus > 1)
                    {
                        playerStats.focus = playerStats.focus - 10*Time.deltaTime;
                        references.stealthUI.enabled = true;
                        // ninjaStealthFlag makes the material swap and alpha change happen once on
                        // entering stealth; ninjaStealthFlag2 does the same for leaving it.
                        if (!playerStats.stealthAbility.ninjaStealthFlag)
                        {
                            playerStats.stealthAbility.ninjaStealthFlag = true;
                            // sharedMaterial is the material asset itself, so the alpha change
                            // reaches every renderer using that material.
                            references.playerRenderer.sharedMaterial = references.stealthPlayerMaterial;
                            var stealthAlpha = 0.2f;
                            var stealthColor =
                                references.playerRenderer.sharedMaterial.color;
                            stealthColor.a = stealthAlpha;
                            references.playerRenderer.sharedMaterial.color = stealthColor;
                        }
                        playerStats.stealthAbility.ninjaStealthFlag2 = false;
                    }
                    else
                    {
                        if (!playerStats.stealthAbility.ninjaStealthFlag2)
                        {
                            // Leaving stealth also clears ninjaStealth, so stealth must be
                            // requested again after focus runs out.
                            playerStats.stealthAbility.ninjaStealth = false;
                            playerStats.stealthAbility.ninjaStealthFlag2 = true;
                            references.stealthUI.enabled = false;
                            references.playerRenderer.sharedMaterial = references.normalPlayerMaterial;
                            var normalAlpha = 1f;
                            var normalColor =
                                references.playerRenderer.sharedMaterial.color;
                            normalColor.a = normalAlpha;
                            references.playerRenderer.sharedMaterial.color = normalColor;
                        }
                        playerStats.stealthAbility.ninjaStealthFlag = false;
                    }
                // One of two per-frame decrements of the grace counter; the other is at the end of
                // Update.
                if (flags.damageRestrictor > 0)
                    flags.damageRestrictor =
                        flags.damageRestrictor - 1;
                // Counts down by 1 per frame, not by time, and is held at 0.
                if (playerAttacks.attackCooldown > 0)
                    playerAttacks.attackCooldown = playerAttacks.attackCooldown - 1;
                else
                    playerAttacks.attackCooldown = 0;
                // Below fallingCutOff (-4 by default) the player counts as falling: the falling
                // clip is crossfaded in and any special attack is cancelled. Below fallingCutOff -
                // 50 (-54), Respawn starts. When lives remain, Respawn moves the player before its
                // first yield, within this same frame.
                if (!(references.thisTransform.position.y >= movement.fallingCutOff))
                {
                    flags.falling = true;
                    if (animationNames.currentAnimation !=
                        animationNames.animationFalling)
                    {
                        references.animationTarget.CrossFade(animationNames.animationFalling);
                        references.animationTarget[animationNames.animationFalling].speed =
                            1f;
                    }
                    flags.specialAttacking = false;
                    flags.specialAttackFlag = false;
                    references.specialRenderer.enabled = false;
                    references.specialAudio.Stop();
                    if (
                        !(references.thisTransform.position.y >=
                          movement.fallingCutOff - 50)) StartCoroutine_Auto(Respawn());
                }
                else
                    flags.falling = false;
                if (debugMode)
                    print(
                        "DEBUG - PLAYERCONTROLLER.JS - LINE: 500 - Moving / Jumping / Falling");
                // Movement, animation selection and all attack handling run only while not
                // falling, not in a hit reaction, and with a CharacterController assigned.
                if (!flags.falling && !flags.isHit &&
                    references.theCharacter != null)
                {
                    // Focus regenerates by 1 per second, up to 100.
                    if (!(playerStats.focus >= 100))
                        playerStats.focus = playerStats.focus + Time.deltaTime;
                    if (playerStats.focus > 100) playerStats.focus = 100;
                    // Horizontal speed ignores y. currentSpeed is the full 3D magnitude and sets
                    // the run clip's playback speed.
                    movement.horizontalVelocity = references.theCharacter.velocity;
                    movement.horizontalVelocity = new Vector3(references.theCharacter.velocity.x,
                        0,
                        references.theCharacter.velocity.z);
                    movement.horizontalSpeed = movement.horizontalVelocity.magnitude;
                    movement.verticalSpeed = references.theCharacter.velocity.y;
                    movement.currentSpeed = references.theCharacter.velocity.magnitude;
                    var velocity = references.theCharacter.velocity;
                    var horizontalVelocity = velocity;
                    horizontalVelocity.y = 0;
                    var planarSpeed = horizontalVelocity.magnitude;
                    // upwardSpeed is velocity along the player's own up axis. Airborne with more
                    // than minUpwardSpeed (2) upward, for example 5 units per second, counts as
                    // jumping.
                    var upwardSpeed = Vector3.Dot(references.thisTransform.up, velocity);
                    if (!references.theCharacter.isGrounded && !(upwardSpeed <= movement.minUpwardSpeed))
                    {
                        flags.jumping = true;
                        // If a finished landing clip (normalizedTime at least 1) is still dominant
                        // when a new jump begins, it is replaced by idle.
                        if (references.animationTarget.IsPlaying(animationNames.animationJumpLand) &&
                            animationNames.currentAnimation ==
                            animationNames.animationJumpLand &&
                            !(references.animationTarget[animationNames.animationJumpLand].normalizedTime < 1f))
                            references.animationTarget.Play(animationNames.animationIdle);
                    }
                    else if (flags.jumping)
                        if (references.theCharacter.isGrounded)
                        {
                            // Touchdown after a jump: the landing clip plays once at quarter
                            // speed, and normal and run attacks are cancelled.
                            flags.grounded = true;
                            flags.jumping = false;
                            flags.startedFalling = false;
                            references.animationTarget.Play(animationNames.animationJumpLand);
                            references.animationTarget[animationNames.animationJumpLand].wrapMode =
                                WrapMode.Once;
                            references.animationTarget[animationNames.animationJumpLand].speed = 0.25f;
                            flags.attacking = false;
                            flags.attackFlag = false;
                            flags.moveAttacking = false;
                            flags.moveAttackFlag = false;
                        }
                        else
                        {
                            // Still airborne but no longer rising faster than minUpwardSpeed:
                            // blend to the held jump clip unless jump or falling is already
                            // dominant.
                            flags.grounded = false;
                            if (animationNames.currentAnimation !=
                                animationNames.animationJump &&
                                animationNames.currentAnimation !=
                                animationNames.animationFalling)
                            {
                                references.animationTarget.CrossFade(animationNames.animationJump);
                                references.animationTarget[animationNames.animationJump].wrapMode =
                                    WrapMode.ClampForever;
                            }
                        }
                    else if (!(planarSpeed <= 0) && !flags.jumping && !flags.kunaiAttacking &&
                             !flags.specialAttacking && !flags.attacking)
                    {
                        // Running is shown only when forward speed is positive and outweighs
                        // sideways speed, and no run attack or fall is in progress. Strafing or
                        // backing up keeps whatever clip was already playing.
                        var forwardSpeed = Vector3.Dot(references.thisTransform.forward, horizontalVelocity);
                        var sidewaysSpeed = Vector3.Dot(references.thisTransform.right, horizontalVelocity);
                        var runBlend = 0;
                        if (!(Mathf.Abs(forwardSpeed) <= Mathf.Abs(sidewaysSpeed)) &&
                            !flags.moveAttacking &&
                            !flags.startedFalling && !flags.falling && !(forwardSpeed <= 0))
                        {
                            runBlend = (int) Mathf.Clamp(Mathf.Abs(planarSpeed/movement.maxForwardSpeed), 0,
                                movement.maxForwardSpeed);
                            // Run clip speed scales with actual speed. For example, 7.5 units per
                            // second over runSpeed 5 plays it at 1.5x.
                            references.animationTarget[animationNames.animationRun].speed = movement.currentSpeed/
                                                                                            movement.runSpeed;
                            // Coming straight from an idle that is actually playing, Play switches
                            // at once; otherwise CrossFade blends into the run.
                            if (
                                animationNames.currentAnimation ==
                                animationNames.animationIdle &&
                                references.animationTarget.IsPlaying(animationNames.animationIdle))
                            {
                                references.animationTarget.Play(animationNames.animationRun);
                                references.animationTarget[animationNames.animationRun].speed = movement.currentSpeed/
                                                                                                movement.runSpeed;
                            }
                            else
                            {
                                references.animationTarget.CrossFade(animationNames.animationRun);
                                references.animationTarget[animationNames.animationRun].speed = movement.currentSpeed/
                                                                                                movement.runSpeed;
                            }
                        }
                    }
                    else if (!flags.attacking && !flags.kunaiAttacking &&
                             references.theCharacter.isGrounded &&
                             !flags.specialAttacking)
                    {
                        // Grounded, not moving, and with no attack, kunai or special in progress:
                        // blend to idle and clear startedFalling.
                        references.animationTarget.CrossFade(animationNames.animationIdle);
                        flags.startedFalling = false;
                    }
                    // Leaving the ground without a jump, such as walking off a ledge, starts the
                    // held StartFall clip and cancels any special attack.
                    if (!references.theCharacter.isGrounded && !flags.jumping &&
                        animationNames.currentAnimation !=
                        animationNames.animationJump &&
                        animationNames.currentAnimation !=
                        animationNames.animationFalling && !flags.specialAttacking)
                    {
                        references.animationTarget.CrossFade(animationNames.animationStartedFalling);
                        references.animationTarget[animationNames.animationStartedFalling].wrapMode =
                            WrapMode.ClampForever;
                        flags.idle = false;
                        flags.startedFalling = true;
                        flags.specialAttacking = false;
                        flags.specialAttackFlag = false;
                        references.specialRenderer.enabled = false;
                        references.specialAudio.Stop();
                    }
                    // Once jumping, the jump clip (or the jump attack clip when jumpAttacking) is
                    // started, unless jump or falling is already dominant.
                    if (flags.jumping &&
                        animationNames.currentAnimation !=
                        animationNames.animationJump &&
                        animationNames.currentAnimation !=
                        animationNames.animationFalling)
                        if (!flags.jumpAttacking)
                        {
                            references.animationTarget.Play(animationNames.animationJump);
                            references.animationTarget[animationNames.animationJump].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget[animationNames.animationJump].speed = 1f;
                        }
                        else if (flags.jumpAttacking)
                        {
                            references.animationTarget.Play(animationNames.animationJumpAttack);
                            references.animationTarget[animationNames.animationJumpAttack].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget[animationNames.animationJumpAttack].speed =
                                1f;
                        }
                    // Under ClampForever the jump clip's time runs past its end. At twice its
                    // length the player moves to StartFall unless jump attacking, and any special
                    // attack stops either way.
                    if (animationNames.currentAnimation == animationNames.animationJump &&
                        !(references.animationTarget[animationNames.animationJump].normalizedTime < 2f))
                    {
                        if (!flags.jumpAttacking)
                        {
                            references.animationTarget.CrossFade(animationNames.animationStartedFalling);
                            references.animationTarget[animationNames.animationStartedFalling].wrapMode =
                                WrapMode.ClampForever;
                            flags.startedFalling = true;
                            flags.jumping = false;
                        }
                        flags.specialAttacking = false;
                        flags.specialAttackFlag = false;
                        references.specialRenderer.enabled = false;
                        references.specialAudio.Stop();
                    }
                    // StartFall is held until its time reaches 20 clip lengths; then the falling
                    // loop takes over.
                    if (animationNames.currentAnimation ==
                        animationNames.animationStartedFalling &&
                        !(references.animationTarget[animationNames.animationStartedFalling].normalizedTime < 20f) && flags.startedFalling)
                    {
                        references.animationTarget.CrossFade(animationNames.animationFalling);
                        references.animationTarget[animationNames.animationFalling].wrapMode =
                            WrapMode.Loop;
                        flags.jumping = false;
                    }
                    // startedFallingCounter counts seconds spent in StartFall. Past 2 it cancels
                    // every attack; past 5 the check near the end of Update respawns the player.
                    // It resets to 0 whenever this block runs without startedFalling.
                    if (flags.startedFalling)
                    {
                        flags.startedFallingCounter = flags.startedFallingCounter + Time.deltaTime;
                        if (!(flags.startedFallingCounter <= 2))
                        {
                            flags.attacking = false;
                            flags.attackFlag = false;
                            flags.forceIdleAttack = false;
                            flags.moveAttacking = false;
                            flags.moveAttackFlag = false;
                            flags.kunaiAttacking = false;
                            flags.kunaiAttackFlag = false;
                            flags.jumping = false;
                            flags.specialAttacking = false;
                            flags.specialAttackFlag = false;
                            references.specialRenderer.enabled = false;
                            references.specialAudio.Stop();
                        }
                    }
                    else
                        flags.startedFallingCounter = 0;
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 700 - Calculate Current Animation");
                    // currentAnimation becomes the name of the state with the largest weight, and
                    // ties keep the first state found. If no state has weight above zero,
                    // animState is left as it was, so the previous frame's name is reused.
                    animationNames.largestWeight = 0;
                    foreach (
                        AnimationState animState in references.animationTarget)
                        if (!(animState.weight <=
                              animationNames.largestWeight))
                        {
                            animationNames.largestWeight = animState.weight;
                            animationNames.animState = animState;
                        }
                    animationNames.currentAnimation = animationNames.animState.name;
                    // forceIdleAttack also counts as idle.
                    if (animationNames.currentAnimation ==
                        animationNames.animationIdle || flags.forceIdleAttack)
                        flags.idle = true;
                    else
                        flags.idle = false;
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 731 - Randomize Normal Attack");
                    // While no attack is running, the next attack index is rerolled each frame,
                    // except on frames where ImmunityEngine.count is a multiple of 10. Truncating
                    // Random.Range(1f, 16.49f) gives 1 to 15 with about 6.5% each (1 of 15.49) and
                    // 16 with about 3.2% (0.49 of 15.49). The clamp keeps the index in 1 to 16.
                    if (!flags.attacking && ImmunityEngine.count%10 != 0)
                    {
                        playerAttacks.randomAttack =
                            (int) UnityEngine.Random.Range(1f, 16.49f);
                        flags.attackFlag = false;
                        if (playerAttacks.randomAttack < 1)
                            playerAttacks.randomAttack = 1;
                        else if (playerAttacks.randomAttack > 16)
                            playerAttacks.randomAttack = 16;
                    }
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 756 - Start Normal Attack");
                    // A requested normal attack starts only from idle and only once per request,
                    // tracked by attackFlag. forceIdleAttack starts it regardless.
                    if ((animationNames.currentAnimation ==
                         animationNames.animationIdle &&
                         flags.attacking && !flags.attackFlag &&
                         !flags.kunaiAttacking && !flags.specialAttacking) ||
                        flags.forceIdleAttack)
                    {
                        flags.attacking = true;
                        flags.attackFlag = true;
                        references.animationTarget.Stop(animationNames.animationRun);
                        // Each branch rewinds its clip, plays it alone with StopAll at attackSpeed
                        // (2 by default), holds the last frame, and records the name in
                        // attackAnimeTracker for the end check below. With the default names, 9,
                        // 14 and 16 share Attack Ground Slam (about 16% combined), 2 and 10 share
                        // Attack Front Slash, and 5 and 11 share Attack Side Slash 3.
                        if (playerAttacks.randomAttack == 1)
                        {
                            references.animationTarget[animationNames.animationAttack1].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack1);
                            references.animationTarget.Play(animationNames.animationAttack1,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack1].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack1;
                        }
                        else if (playerAttacks.randomAttack == 2)
                        {
                            references.animationTarget[animationNames.animationAttack2].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack2);
                            references.animationTarget.Play(animationNames.animationAttack2,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack2].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack2;
                        }
                        else if (playerAttacks.randomAttack == 3)
                        {
                            references.animationTarget[animationNames.animationAttack3].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack3);
                            references.animationTarget.Play(animationNames.animationAttack3,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack3].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack3;
                        }
                        else if (playerAttacks.randomAttack == 4)
                        {
                            references.animationTarget[animationNames.animationAttack4].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack4);
                            references.animationTarget.Play(animationNames.animationAttack4,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack4].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack4;
                        }
                        else if (playerAttacks.randomAttack == 5)
                        {
                            references.animationTarget[animationNames.animationAttack5].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack5);
                            references.animationTarget.Play(animationNames.animationAttack5,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack5].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack5;
                        }
                        else if (playerAttacks.randomAttack == 6)
                        {
                            references.animationTarget[animationNames.animationAttack6].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack6);
                            references.animationTarget.Play(animationNames.animationAttack6,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack6].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack6;
                        }
                        else if (playerAttacks.randomAttack == 7)
                        {
                            references.animationTarget[animationNames.animationAttack7].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack7);
                            references.animationTarget.Play(animationNames.animationAttack7,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack7].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack7;
                        }
                        else if (playerAttacks.randomAttack == 8)
                        {
                            references.animationTarget[animationNames.animationAttack8].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack8);
                            references.animationTarget.Play(animationNames.animationAttack8,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack8].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack8;
                        }
                        else if (playerAttacks.randomAttack == 9)
                        {
                            references.animationTarget[animationNames.animationAttack9].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack9);
                            references.animationTarget.Play(animationNames.animationAttack9,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack9].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack9;
                        }
                        else if (playerAttacks.randomAttack == 10)
                        {
                            references.animationTarget[animationNames.animationAttack10].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack10);
                            references.animationTarget.Play(animationNames.animationAttack10,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack10].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack10;
                        }
                        else if (playerAttacks.randomAttack == 11)
                        {
                            references.animationTarget[animationNames.animationAttack11].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack11);
                            references.animationTarget.Play(animationNames.animationAttack11,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack11].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack11;
                        }
                        else if (playerAttacks.randomAttack == 12)
                        {
                            references.animationTarget[animationNames.animationAttack12].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack12);
                            references.animationTarget.Play(animationNames.animationAttack12,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack12].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack12;
                        }
                        else if (playerAttacks.randomAttack == 13)
                        {
                            references.animationTarget[animationNames.animationAttack13].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack13);
                            references.animationTarget.Play(animationNames.animationAttack13,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack13].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack13;
                        }
                        else if (playerAttacks.randomAttack == 14)
                        {
                            references.animationTarget[animationNames.animationAttack14].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack14);
                            references.animationTarget.Play(animationNames.animationAttack14,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack14].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack14;
                        }
                        else if (playerAttacks.randomAttack == 15)
                        {
                            references.animationTarget[animationNames.animationAttack15].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack15);
                            references.animationTarget.Play(animationNames.animationAttack15,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack15].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack15;
                        }
                        else if (playerAttacks.randomAttack == 16)
                        {
                            references.animationTarget[animationNames.animationAttack16].wrapMode =
                                WrapMode.ClampForever;
                            references.animationTarget.Rewind(animationNames.animationAttack16);
                            references.animationTarget.Play(animationNames.animationAttack16,
                                PlayMode.StopAll);
                            references.animationTarget[animationNames.animationAttack16].speed = playerAttacks.attackSpeed;
                            playerAttacks.attackAnimeTracker = animationNames.animationAttack16;
                        }
                    }
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 900 - Start Running Attack");
                    if (flags.moveAttacking &&
                        !flags.moveAttackFlag && !flags.specialAttacking)
                    {
                        // The run attack is marked started even when idle, but its clip only plays
                        // when not idle. An idle start is then cleared by the later check that
                        // looks for idle with both move-attack flags set.
                        flags.moveAttackFlag = true;
                        if (!flags.idle)
                        {
                            references.animationTarget.Rewind(animationNames.animationAttackRun);
                            references.animationTarget.CrossFade(animationNames.animationAttackRun);
                            references.animationTarget[animationNames.animationAttackRun].speed = playerAttacks.moveAttackSpeed;
                        }
                    }
                    if (
                        animationNames.currentAnimation ==
                        animationNames.animationAttackRun)
                    {
                        // While the run attack clip dominates, the player is pushed forward at 80%
                        // of crc.speed. SimpleMove takes units per second and applies gravity
                        // itself.
                        var direction = transform.TransformDirection(Vector3.forward);
                        references.theCharacter.SimpleMove(direction*(references.crc.speed*0.8f));
                    }
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 932 - Start Kunai Attack");
                    if (flags.kunaiAttacking && !flags.kunaiAttackFlag &&
                        !flags.specialAttacking)
                    {
                        // Clearing isThrowingKunai arms one throw for this attack. The check below
                        // calls ThrowKunai once the clip reaches 85%, and keeps calling it each
                        // frame until Kunai's 0.5 s delay lets a throw through and sets the flag.
                        flags.kunaiAttackFlag = true;
                        references.kunai.isThrowingKunai = false;
                        references.animationTarget.Rewind(animationNames.animationAttackKunai);
                        references.animationTarget.CrossFade(animationNames.animationAttackKunai);
                        references.animationTarget[animationNames.animationAttackKunai].speed = playerAttacks.kunaiAttackSpeed;
                    }
                    if (
                        !(((Component)references.animationTarget).animation[animationNames.animationAttackKunai].
                            normalizedTime < 0.85f) &&
                        !references.kunai.isThrowingKunai) references.kunai.ThrowKunai();
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 960 - Start Special Attack");
                    if (flags.specialAttacking &&
                        !flags.specialAttackFlag)
                    {
                        // The special clip loops at normal speed. It ends after specialAttackLoops
                        // passes, which is checked below.
                        flags.specialAttackFlag = true;
                        references.animationTarget.Rewind(animationNames.animationAttackSpecial);
                        references.animationTarget.CrossFade(animationNames.animationAttackSpecial);
                        references.animationTarget[animationNames.animationAttackSpecial].wrapMode =
                            WrapMode.Loop;
                        references.animationTarget[animationNames.animationAttackSpecial].speed = 1f;
                    }
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 985 - Reset Animations After Normal Attack");
                    // A normal attack ends at 70% of its tracked clip while that clip is dominant;
                    // for example, a one-second clip at attackSpeed 2 ends after 0.35 s. Every
                    // attack kind is cleared together here.
                    if (flags.attacking && flags.attackFlag &&
                        !(((Component)references.animationTarget).animation[playerAttacks.attackAnimeTracker].
                            normalizedTime < 0.7f) &&
                        animationNames.currentAnimation ==
                        playerAttacks.attackAnimeTracker)
                    {
                        references.animationTarget.CrossFade(animationNames.animationIdle);
                        flags.attacking = false;
                        flags.attackFlag = false;
                        flags.moveAttacking = false;
                        flags.moveAttackFlag = false;
                        flags.kunaiAttacking = false;
                        flags.kunaiAttackFlag = false;
                        flags.specialAttacking = false;
                        flags.specialAttackFlag = false;
                        references.moveJoystick.tempMoveIgnore = false;
                    }
                    // If running takes over during a started attack, the attack is dropped unless
                    // it was forced from idle.
                    if (!flags.forceIdleAttack &&
                        animationNames.currentAnimation ==
                        animationNames.animationRun && flags.attacking &&
                        flags.attackFlag)
                    {
                        flags.attacking = false;
                        flags.attackFlag = false;
                        references.moveJoystick.tempMoveIgnore = false;
                    }
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 1025 - Reset Animations After Move Attack");
                    // The run attack ends once its clip has played through one time.
                    if (!(((Component)references.animationTarget).animation[animationNames.animationAttackRun].
                        normalizedTime < 1f) &&
                        flags.moveAttacking)
                    {
                        references.animationTarget.CrossFade(animationNames.animationIdle);
                        flags.moveAttacking = false;
                        flags.moveAttackFlag = false;
                    }
                    // Clears a run attack that was flagged while idle and so never played its
                    // clip.
                    if (animationNames.currentAnimation ==
                        animationNames.animationIdle &&
                        flags.moveAttacking && flags.moveAttackFlag)
                    {
                        flags.moveAttacking = false;
                        flags.moveAttackFlag = false;
                    }
                    // The kunai attack ends once its clip has played through.
                    if (
                        !(((Component)references.animationTarget).animation[animationNames.animationAttackKunai].
                            normalizedTime*1f < 1f) &&
                        flags.kunaiAttacking)
                    {
                        references.animationTarget.CrossFade(animationNames.animationIdle);
                        flags.kunaiAttacking = false;
                        flags.kunaiAttackFlag = false;
                    }
                    // The special attack ends after specialAttackLoops loops (5 by default) and
                    // hides its effect and sound.
                    if (
                        !(((Component)references.animationTarget).animation[animationNames.animationAttackSpecial].
                            normalizedTime*1f < flags.specialAttackLoops) &&
                        flags.specialAttacking)
                    {
                        references.animationTarget.CrossFade(animationNames.animationIdle);
                        flags.specialAttacking = false;
                        flags.specialAttackFlag = false;
                        references.specialRenderer.enabled = false;
                        references.specialAudio.Stop();
                    }
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 1086 - Attack Melee Style");
                    // The melee hit test runs once per attack. finishedAttackTest is set at once
                    // and cleared only when neither attacking nor moveAttacking is set, or by the
                    // reset checks near the end of Update. The test is skipped while jumping and
                    // on frames where ImmunityEngine.count is a multiple of 20.
                    if (flags.attacking && !flags.finishedAttackTest &&
                        ImmunityEngine.count%20 != 0 &&
                        playerSpawnManager.enemies != null &&
                        !flags.jumping)
                    {
                        if (debugMode)
                            print("Player - Start Melee Attack");
                        flags.finishedAttackTest = true;
                        // FaceClosestEnemy returns the nearest live enemy or breakable within
                        // reach, or null when there is none.
                        var target = FaceClosestEnemy();
                        if (target != null)
                        {
                            // After LookAt, the quaternion's x and then z components are set to
                            // zero, leaving only the turn about the vertical axis.
                            transform.LookAt(target);
                            int zeroAngle;
                            Quaternion flattenedRotation;
                            transform.rotation = flattenedRotation =
                                new Quaternion(zeroAngle = 0,
                                    transform.rotation.y,
                                    transform.rotation.z,
                                    transform.rotation.w);
                            Quaternion levelRotation;
                            transform.rotation = levelRotation =
                                new Quaternion(flattenedRotation.x,
                                    transform.rotation.y,
                                    zeroAngle = 0,
                                    transform.rotation.w);
                            // A target with a DamageReciever takes attackDamage directly. A target
                            // without one takes nothing, and the fallback sweeps below are still
                            // skipped because target is not null.
                            if ((DamageReciever)target.GetComponent(typeof (DamageReciever)) !=
                                null)
                            {
                                var damageReciever =
                                    (DamageReciever)target.GetComponent(typeof (DamageReciever));
                                damageReciever.transferDamage(playerAttacks.attackDamage,
                                    transform, false, 10, 0.5f);
                                GlobalAudioSFX.HitPlay();
                                flags.finishedAttackTest = true;
                            }
                        }
                        references.attackedEnemy = null;
                        references.theEnemy = null;
                        // Fallback when there is no target: every enemy within
                        // playerAttackDistance plus its HitBufferDistance that also lies in front
                        // of the player is hit.
                        if (playerSpawnManager.enemies != null &&
                            playerSpawnManager.enemies.Length > 0 && target == null)
                        {
                            var meleeIndex = 0;
                            while (meleeIndex < playerSpawnManager.enemies.Length)
                            {
                                if (
                                    playerSpawnManager.enemies != null &&
                                    playerSpawnManager.enemies[meleeIndex] != null)
                                    references.attackedEnemy = playerSpawnManager.enemies[meleeIndex].transform;
                                // The buffer is reset on every pass, so an enemy without a
                                // DamageReciever is measured with the bare attack distance.
                                playerAttacks.attackBufferDistance = 0;
                                if (
                                    playerSpawnManager.enemies != null &&
                                    playerSpawnManager.enemies[meleeIndex] != null &&
                                    (DamageReciever)
                                        playerSpawnManager.enemies[meleeIndex].GetComponent(typeof (DamageReciever)) !=
                                    null)
                                {
                                    var damageReciever =
                                        (DamageReciever)playerSpawnManager.enemies[meleeIndex].GetComponent(
                                            typeof (DamageReciever));
                                    playerAttacks.attackBufferDistance = damageReciever.HitBufferDistance;
                                }
                                if (references.attackedEnemy != null &&
                                    playerSpawnManager.enemies != null &&
                                    playerSpawnManager.enemies[meleeIndex] != null &&
                                    !(Vector3.Distance(transform.position,
                                          references.attackedEnemy.position) >=
                                      playerAttacks.playerAttackDistance + playerAttacks.attackBufferDistance))
                                {
                                    references.theForward = transform.TransformDirection(Vector3.forward);
                                    references.toOther = references.attackedEnemy.position -
                                                         transform.position;
                                    // toOther is not normalized, so this tests that the enemy lies
                                    // at least 0.5 units ahead along the facing, not an angle. An
                                    // enemy 2 units away at 60 degrees projects 1.0 and is hit; at
                                    // 80 degrees it projects 0.35 and is missed.
                                    if (!(Vector3.Dot(references.theForward, references.toOther) < 0.5f))
                                    {
                                        flags.finishedAttackTest = true;
                                        if ((DamageReciever)
                                            references.attackedEnemy.gameObject.GetComponent(
                                                typeof (DamageReciever)) != null)
                                        {
                                            references.theEnemy =
                                                (DamageReciever)
                                                    references.attackedEnemy.gameObject.GetComponent(
                                                        typeof (DamageReciever));
                                            references.theEnemy.transferDamage(playerAttacks.attackDamage,
                                                transform, false, 50, 0.5f);
                                            GlobalAudioSFX.HitPlay();
                                        }
                                    }
                                }
                                meleeIndex = meleeIndex + 1;
                            }
                        }
                        else if (attackDebug)
                            print(
                                "PLAYERCONTROLLER: (Melee) Attack skipped because no enemies info was found.");
                        // Breakables are swept only on this fallback path, with facing required
                        // and mode 1 playing the hit sound.
                        if (playerSpawnManager.breakables.Length > 0 && target == null)
                            AttackBreakables(playerAttacks.attackDamage, 1, true);
                        // attackedEnemy and theEnemy are scratch fields, cleared after every
                        // sweep.
                        references.attackedEnemy = null;
                        references.theEnemy = null;
                        if (debugMode)
                            print("Player - End Melee Attack");
                    }
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 1167 - Special Attack Melee Style");
                    // While a special attack runs, this sweep repeats whenever specialCooldown is
                    // 0 or less and ImmunityEngine.count is not a multiple of 20. It hits every
                    // enemy in range with no facing test. Any hit sets the cooldown to 0.05 s, so
                    // an enemy staying in range is hit roughly twenty times a second; with nothing
                    // in range the sweep runs every frame.
                    if (flags.specialAttacking && ImmunityEngine.count%20 != 0 &&
                        playerSpawnManager.enemies != null &&
                        !(playerAttacks.specialCooldown > 0))
                    {
                        if (debugMode)
                            print("Player - Start Special Attack");
                        // A running special cancels normal, run and kunai attacks each time it
                        // sweeps.
                        flags.attacking = false;
                        flags.attackFlag = false;
                        flags.moveAttacking = false;
                        flags.moveAttackFlag = false;
                        flags.kunaiAttacking = false;
                        flags.kunaiAttackFlag = false;
                        references.attackedEnemy = null;
                        references.theEnemy = null;
                        references.specialRenderer.enabled = true;
                        if (references.specialAudio != null &&
                            !references.specialAudio.isPlaying) references.specialAudio.Play();
                        if (playerSpawnManager.enemies != null &&
                            playerSpawnManager.enemies.Length > 0)
                        {
                            var specialIndex = 0;
                            while (specialIndex < playerSpawnManager.enemies.Length)
                            {
                                if (playerSpawnManager.enemies[specialIndex] != null)
                                    references.attackedEnemy = playerSpawnManager.enemies[specialIndex].transform;
                                playerAttacks.attackBufferDistance = 0;
                                if (playerSpawnManager.enemies[specialIndex] != null &&
                                    (DamageReciever)
                                        playerSpawnManager.enemies[specialIndex].GetComponent(typeof (DamageReciever)) !=
                                    null)
                                {
                                    var damageReciever =
                                        (DamageReciever)playerSpawnManager.enemies[specialIndex].GetComponent(
                                            typeof (DamageReciever));
                                    playerAttacks.attackBufferDistance = damageReciever.HitBufferDistance;
                                }
                                if (references.attackedEnemy != null &&
                                    playerSpawnManager.enemies != null &&
                                    playerSpawnManager.enemies[specialIndex] != null &&
                                    !(Vector3.Distance(transform.position,
                                          references.attackedEnemy.position) >=
                                      playerAttacks.playerAttackDistance + playerAttacks.attackBufferDistance) &&
                                    (DamageReciever)
                                        references.attackedEnemy.gameObject.GetComponent(typeof (DamageReciever)) !=
                                    null)
                                {
                                    references.theEnemy =
                                        (DamageReciever)
                                            references.attackedEnemy.gameObject.GetComponent(typeof (DamageReciever));
                                    references.theEnemy.transferDamage(playerAttacks.specialDamage, transform,
                                        false, 50, 0.5f);
                                    playerAttacks.specialCooldown = 0.05f;
                                }
                                specialIndex = specialIndex + 1;
                            }
                        }
                        else if (attackDebug)
                            print(
                                "PLAYERCONTROLLER: (Special) Attack skipped because no enemies info was found.");
                        // Mode 3 makes a breakable hit also set specialCooldown.
                        if (playerSpawnManager.breakables.Length > 0)
                            AttackBreakables(playerAttacks.specialDamage, 3, false);
                        references.attackedEnemy = null;
                        references.theEnemy = null;
                        if (debugMode)
                            print("Player - End Special Attack");
                    }
                    // The cooldown runs down in seconds. A value that drops below zero is reset to
                    // zero on the next frame.
                    if (playerAttacks.specialCooldown > 0)
                        playerAttacks.specialCooldown = playerAttacks.specialCooldown - Time.deltaTime;
                    else if (!(playerAttacks.specialCooldown >= 0)) playerAttacks.specialCooldown = 0;
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 1257 - Attack Moving Kamikaze Style");
                    // Kamikaze damage applies while the run attack is flagged and its clip has
                    // passed 40%. It uses the same 0.05 s cooldown scheme as the special attack
                    // and has no facing test.
                    if (flags.moveAttacking && ImmunityEngine.count%20 != 0 &&
                        playerSpawnManager.enemies != null &&
                        !(playerAttacks.kamikazeCooldown > 0) &&
                        !(((Component)references.animationTarget).animation[
                            animationNames.animationAttackRun].normalizedTime < 0.4f))
                    {
                        if (debugMode)
                            print("Player - Start Kamikaze Attack");
                        references.attackedEnemy = null;
                        references.theEnemy = null;
                        if (playerSpawnManager.enemies != null &&
                            playerSpawnManager.enemies.Length > 0)
                        {
                            var kamikazeIndex = 0;
                            while (kamikazeIndex < playerSpawnManager.enemies.Length)
                            {
                                if (playerSpawnManager.enemies[kamikazeIndex] != null)
                                    references.attackedEnemy = playerSpawnManager.enemies[kamikazeIndex].transform;
                                playerAttacks.attackBufferDistance = 0;
                                if (playerSpawnManager.enemies[kamikazeIndex] != null &&
                                    (DamageReciever)
                                        playerSpawnManager.enemies[kamikazeIndex].GetComponent(typeof (DamageReciever)) !=
                                    null)
                                {
                                    var damageReciever =
                                        (DamageReciever)playerSpawnManager.enemies[kamikazeIndex].GetComponent(
                                            typeof (DamageReciever));
                                    playerAttacks.attackBufferDistance = damageReciever.HitBufferDistance;
                                }
                                if (references.attackedEnemy != null &&
                                    playerSpawnManager.enemies != null &&
                                    playerSpawnManager.enemies != null &&
                                    playerSpawnManager.enemies[kamikazeIndex] != null &&
                                    !(Vector3.Distance(transform.position,
                                          references.attackedEnemy.position) >=
                                      playerAttacks.playerAttackDistance + playerAttacks.attackBufferDistance) &&
                                    (DamageReciever)
                                        references.attackedEnemy.gameObject.GetComponent(typeof (DamageReciever)) !=
                                    null)
                                {
                                    references.theEnemy =
                                        (DamageReciever)
                                            references.attackedEnemy.gameObject.GetComponent(typeof (DamageReciever));
                                    references.theEnemy.transferDamage(playerAttacks.kamikazeDamage, transform,
                                        false, 50,
                                        0.65f);
                                    playerAttacks.kamikazeCooldown = 0.05f;
                                }
                                kamikazeIndex = kamikazeIndex + 1;
                            }
                        }
                        else if (attackDebug)
                            print(
                                "PLAYERCONTROLLER: (Kamikaze) Attack skipped because no enemies info was found.");
                        // Mode 2 makes a breakable hit set kamikazeCooldown.
                        if (playerSpawnManager.breakables.Length > 0)
                            AttackBreakables(playerAttacks.kamikazeDamage, 2, false);
                        references.attackedEnemy = null;
                        references.theEnemy = null;
                        if (debugMode)
                            print("Player - End Kamikaze Attack");
                    }
                    if (playerAttacks.kamikazeCooldown > 0)
                        playerAttacks.kamikazeCooldown = playerAttacks.kamikazeCooldown - Time.deltaTime;
                    else if (!(playerAttacks.kamikazeCooldown >= 0)) playerAttacks.kamikazeCooldown = 0;
                    // Each run attack costs 10 focus once, taken when its clip passes 40%.
                    // kamikazeFocusFlag is cleared only after the run attack clip is no longer
                    // dominant and moveAttacking is off.
                    if (animationNames.currentAnimation ==
                        animationNames.animationAttackRun && flags.moveAttacking &&
                        !(((Component)references.animationTarget).animation[animationNames.animationAttackRun].
                            normalizedTime < 0.4f))
                    {
                        if (!flags.kamikazeFocusFlag)
                        {
                            flags.kamikazeFocusFlag = true;
                            playerStats.focus = playerStats.focus - 10;
                        }
                    }
                    else if (animationNames.currentAnimation !=
                             animationNames.animationAttackRun &&
                             !flags.moveAttacking) flags.kamikazeFocusFlag = false;
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 1353 - Reset Attack Phase");
                    // Jump attack damage starts once its clip passes 20%. Its reach is 3 units
                    // longer than the other attacks: 5.5 plus the enemy's buffer with default
                    // values.
                    if (flags.jumpAttacking &&
                        playerSpawnManager.enemies != null &&
                        !(playerAttacks.jumpAttackCooldown > 0) &&
                        !(((Component)references.animationTarget).animation[animationNames.animationJumpAttack].
                            normalizedTime < 0.2f))
                    {
                        if (debugMode)
                            print("Player - Start Jump Attack");
                        references.attackedEnemy = null;
                        references.theEnemy = null;
                        if (playerSpawnManager.enemies != null &&
                            playerSpawnManager.enemies.Length > 0)
                        {
                            var jumpIndex = 0;
                            while (jumpIndex < playerSpawnManager.enemies.Length)
                            {
                                if (playerSpawnManager.enemies[jumpIndex] != null)
                                    references.attackedEnemy = playerSpawnManager.enemies[jumpIndex].transform;
                                playerAttacks.attackBufferDistance = 0;
                                if (playerSpawnManager.enemies[jumpIndex] != null)
                                {
                                    if (
                                        (DamageReciever)
                                            playerSpawnManager.enemies[jumpIndex].GetComponent(typeof (DamageReciever)) !=
                                        null)
                                    {
                                        var damageReciever =
                                            (DamageReciever)playerSpawnManager.enemies[jumpIndex].GetComponent(
                                                typeof (DamageReciever));
                                        playerAttacks.attackBufferDistance = damageReciever.HitBufferDistance;
                                    }
                                    if (references.attackedEnemy != null &&
                                        playerSpawnManager.enemies != null &&
                                        playerSpawnManager.enemies != null &&
                                        playerSpawnManager.enemies[jumpIndex] != null &&
                                        !(Vector3.Distance(transform.position,
                                              references.attackedEnemy.position) >=
                                          playerAttacks.playerAttackDistance + 3 +
                                          playerAttacks.attackBufferDistance) &&
                                        (DamageReciever)
                                            references.attackedEnemy.gameObject.GetComponent(typeof (DamageReciever)) !=
                                        null)
                                    {
                                        references.theEnemy =
                                            (DamageReciever)
                                                references.attackedEnemy.gameObject.GetComponent(
                                                    typeof (DamageReciever));
                                        references.theEnemy.transferDamage(playerAttacks.jumpAttackDamage,
                                            transform, false, 50,
                                            0.65f);
                                        playerAttacks.jumpAttackCooldown = 0.05f;
                                        // The jump attack effect prefab is spawned once per jump
                                        // attack, on the first hit. jumpAttackStartSFX is cleared
                                        // again once jumpAttackFlag goes off.
                                        if (!flags.jumpAttackStartSFX)
                                        {
                                            var theGameObject =
                                                (GameObject)
                                                    Object.Instantiate(references.jumpAttackSFX,
                                                        transform.position,
                                                        transform.rotation);
                                            flags.jumpAttackStartSFX = true;
                                        }
                                    }
                                }
                                jumpIndex = jumpIndex + 1;
                            }
                        }
                        else if (attackDebug)
                            print(
                                "PLAYERCONTROLLER: (Kamikaze) Attack skipped because no enemies info was found.");
                        if (playerSpawnManager.breakables.Length > 0)
                            AttackBreakables(playerAttacks.jumpAttackDamage, 2, false);
                        references.attackedEnemy = null;
                        references.theEnemy = null;
                        if (debugMode)
                            print("Player - End Kamikaze Attack");
                    }
                    if (playerAttacks.jumpAttackCooldown > 0)
                        playerAttacks.jumpAttackCooldown = playerAttacks.jumpAttackCooldown - Time.deltaTime;
                    else if (!(playerAttacks.jumpAttackCooldown >= 0))
                        playerAttacks.jumpAttackCooldown = 0;
                    if (debugMode)
                        print(
                            "DEBUG - PLAYERCONTROLLER.JS - LINE: 1353 - Reset Attack Phase");
                    // Re-arms the melee hit test only once both normal and run attacks are over.
                    if (!flags.attacking && !flags.moveAttacking)
                        flags.finishedAttackTest = false;
                }
                // The hit reaction ends when either hit clip has played through, or when isHit is
                // set and neither hit clip is dominant. While isHit is set the block above does
                // not run, so currentAnimation here holds the last value computed before isHit was
                // set. Indexing an unknown name returns null, hence the null tests.
                if ((references.animationTarget[animationNames.animationHit] !=
                     null && !(references.animationTarget[animationNames.animationHit].normalizedTime*1f < 1f) &&
                     flags.isHit) ||
                    (references.animationTarget[animationNames.animationHit2] != null &&
                     !(references.animationTarget[animationNames.animationHit2].normalizedTime*1f < 1f) &&
                     flags.isHit) ||
                    (flags.isHit &&
                     animationNames.currentAnimation !=
                     animationNames.animationHit &&
                     animationNames.currentAnimation !=
                     animationNames.animationHit2))
                {
                    flags.isHit = false;
                    flags.attacking = false;
                    flags.attackFlag = false;
                    flags.moveAttacking = false;
                    flags.moveAttackFlag = false;
                    flags.kunaiAttacking = false;
                    flags.kunaiAttackFlag = false;
                    references.animationTarget.CrossFade(animationNames.animationIdle);
                    references.animationTarget.wrapMode = WrapMode.Loop;
                    references.animationTarget[animationNames.animationIdle].speed = 1f;
                    references.moveJoystick.tempMoveIgnore = false;
                }
            }
            // Jump attack steering begins once the jump clip passes 40% with jumpAttacking set,
            // then continues every frame while jumpAttackFlag stays set. It sits outside the alive
            // check, so it also runs while dead or dazed.
            if (
                !(references.animationTarget[animationNames.animationJump].normalizedTime*1f < 0.4f) &&
                flags.jumpAttacking && !flags.jumpAttackFlag ||
                flags.jumpAttackFlag)
            {
                if (!flags.jumpAttackFlag)
                {
                    // jumpAttackFlag is set before calling FaceClosestEnemy so that its 8-unit
                    // jump bonus applies. The target is chosen once per jump attack.
                    flags.jumpAttackFlag = true;
                    references.jumpEnemy = FaceClosestEnemy();
                }
                if (references.jumpEnemy != null)
                {
                    // The helper transform is placed 1.5 units below the target, and the player
                    // turns toward the target by Slerp with a factor of 10 times deltaTime each
                    // frame.
                    references.jumpAttackTarget.position = references.jumpEnemy.position;
                    var targetHeight = references.jumpAttackTarget.position.y - 1.5f;
                    var targetPosition =
                        references.jumpAttackTarget.position;
                    targetPosition.y = targetHeight;
                    references.jumpAttackTarget.position = targetPosition;
                    var theRotation =
                        Quaternion.LookRotation(references.jumpEnemy.position - transform.position);
                    transform.rotation = Quaternion.Slerp(transform.rotation, theRotation,
                        Time.deltaTime*10);
                    // Beyond 3 units from the helper, the player charges forward at half of
                    // crc.speed; within 3 units, at 1 unit per second. Move does not add gravity,
                    // so Physics.gravity.y is added to the step by hand.
                    if (!(Vector3.Distance(transform.position, references.jumpAttackTarget.position) <= 3))
                    {
                        var chargeStep = transform.forward;
                        chargeStep *= references.crc.speed/2;
                        chargeStep.y = chargeStep.y + Physics.gravity.y*1f;
                        references.theCharacter.Move(chargeStep*Time.deltaTime);
                    }
                    else
                    {
                        var settleStep = transform.forward;
                        settleStep.y = settleStep.y + Physics.gravity.y*1f;
                        references.theCharacter.Move(settleStep*Time.deltaTime);
                    }
                }
                references.animationTarget.CrossFade(animationNames.animationJumpAttack);
                references.animationTarget[animationNames.animationJumpAttack].wrapMode =
                    WrapMode.ClampForever;
                // The jump attack clip is crossfaded every frame at double speed and held. The
                // check further down ends it at 1.05 clip lengths.
                references.animationTarget[animationNames.animationJumpAttack].speed = 2f;
            }
            if (flags.jumpAttackStartSFX && !flags.jumpAttackFlag)
                flags.jumpAttackStartSFX = false;
            if (debugMode)
                print(
                    "DEBUG - PLAYERCONTROLLER.JS - LINE: 1402 - Handle Death");
            // While dead, movement and attack flags are cleared every frame.
            if (flags.isDead)
            {
                flags.falling = false;
                flags.startedFalling = false;
                flags.isHit = false;
                flags.attacking = false;
                flags.attackFlag = false;
                flags.moveAttacking = false;
                flags.moveAttackFlag = false;
                flags.kunaiAttacking = false;
                flags.kunaiAttackFlag = false;
            }
            // At 90% of the death clip, with more than one life and a spawn point, health is
            // restored and Respawn spends a life and clears isDead. Otherwise a life is taken here
            // directly; for example, 1 life becomes 0 and the game-over check below fires in the
            // same frame.
            if (
                !(references.animationTarget[animationNames.animationDeath].normalizedTime*1f < 0.9f) &&
                flags.isDead && !flags.gameOver)
                if (playerStats.lives > 1 && references.spawn != null &&
                    !flags.gameOver)
                {
                    playerStats.health = 100;
                    StartCoroutine_Auto(Respawn());
                }
                else playerStats.lives = playerStats.lives - 1;
            // gameOver latches, so the game-over prefab is instantiated only once, whether here or
            // in Respawn.
            if (playerStats.lives <= 0 && !flags.gameOver)
            {
                flags.gameOver = true;
                var theGameOver = (GameObject)Object.Instantiate(ImmunityEngine.gameOver);
            }
            if (debugMode)
                print(
                    "DEBUG - PLAYERCONTROLLER.JS - LINE: 1440 - Start BugFixing");
            // stuckbug times how long the player sits in idle with an attack flagged and already
            // tested. Past 0.5 s all attack state is cleared so a new attack can start.
            if (animationNames.currentAnimation == animationNames.animationIdle &&
                flags.finishedAttackTest && flags.idle && flags.attacking &&
                flags.attackFlag) flags.stuckbug = flags.stuckbug + Time.deltaTime;
            else flags.stuckbug = 0;
            if (!(flags.stuckbug <= 0.5f))
            {
                flags.finishedAttackTest = false;
                flags.idle = false;
                flags.attacking = false;
                flags.attackFlag = false;
                flags.forceIdleAttack = false;
            }
            // Ends the jump attack once its held clip reaches 1.05 clip lengths.
            if (
                flags.jumpAttacking &&
                !(((Component)references.animationTarget).animation[animationNames.animationJumpAttack].
                    normalizedTime < 1.05f))
            {
                print("WE ARE TOUCHING THE FLOOR - STOP THE GLITCH!");
                flags.jumpAttacking = false;
                flags.jumpAttackFlag = false;
                flags.jumping = false;
                references.animationTarget.CrossFade(animationNames.animationIdle);
            }
            // Running with an attack requested but not started after the hit test: if the tracked
            // clip has reached 95%, attackFlag is set so the running-over-attack check clears it
            // next frame; otherwise the request is dropped. The else belongs to the inner if.
            if (
                animationNames.currentAnimation == animationNames.animationRun &&
                flags.finishedAttackTest && flags.grounded && flags.attacking &&
                !flags.attackFlag)
                if (
                    playerAttacks.attackAnimeTracker != string.Empty &&
                    !(((Component)references.animationTarget).animation[playerAttacks.attackAnimeTracker].
                        normalizedTime < 0.95f)) flags.attackFlag = true;
                else
                {
                    flags.finishedAttackTest = false;
                    flags.attacking = false;
                    flags.attackFlag = false;
                }
            if (flags.idle && flags.attacking && flags.attackFlag &&
                flags.finishedAttackTest && flags.forceIdleAttack)
                flags.forceIdleAttack = false;
            if (flags.idle && flags.attacking && !flags.attackFlag && flags.isHit)
                flags.attacking = false;
            if (flags.idle && flags.attacking && flags.grounded && flags.isHit &&
                references.moveJoystick.tempMoveIgnore)
            {
                references.moveJoystick.tempMoveIgnore = false;
                flags.isHit = false;
            }
            // Touching ground clears jump and fall state last, after every check that reads them
            // this frame.
            if (references.theCharacter.isGrounded)
            {
                flags.grounded = true;
                flags.jumping = false;
                flags.falling = false;
                flags.startedFalling = false;
            }
            // More than 5 seconds accumulated in StartFall forces a respawn.
            if (!(flags.startedFallingCounter <= 5)) StartCoroutine_Auto(Respawn());
        }
        // The daze block runs even while paused, and only while alive with time left on the
        // counter. When the counter reaches 0, health is 0 or the player is dead, the else branch
        // tears the daze down.
        if (dazed.isDazed && !(dazed.dazeCounter <= 0) && playerStats.health > 0 &&
            !flags.isDead)
        {
            if (debugMode)
                print(
                    "DEBUG - PLAYERCONTROLLER.JS - LINE: 1550 - We Are Dazed!");
            // Being dazed cancels every attack and resets the joystick every frame.
            flags.attacking = false;
            flags.attackFlag = false;
            flags.moveAttacking = false;
            flags.moveAttackFlag = false;
            flags.kunaiAttacking = false;
            flags.kunaiAttackFlag = false;
            flags.specialAttacking = false;
            flags.specialAttackFlag = false;
            references.specialRenderer.enabled = false;
            if (references.specialAudio.isPlaying) references.specialAudio.Stop();
            if (references.dazedObject != null)
                references.dazedObject.SetActiveRecursively(true);
            references.moveJoystick.Reset();
            // The UI and camera prefabs are instantiated once per daze and destroyed in the else
            // branch.
            if (dazed.theCurrentPrefab == null && dazed.UIPrefab != null)
                dazed.theCurrentPrefab = (GameObject)Object.Instantiate(dazed.UIPrefab);
            if (dazed.currentCameraPrefab == null && dazed.cameraPrefab != null)
                dazed.currentCameraPrefab = (GameObject)Object.Instantiate(dazed.cameraPrefab);
            references.animationTarget[animationNames.animationDazed].wrapMode =
                WrapMode.Loop;
            references.animationTarget.Play(animationNames.animationDazed, PlayMode.StopAll);
            references.animationTarget[animationNames.animationDazed].speed = 1f;
            dazed.dazeCounter = dazed.dazeCounter - Time.deltaTime;
            // Shaking shortens the daze: tilting y past -0.5 and then past +0.5 alternates
            // turnTrigger, and each swing removes 0.3 times the tilt. For example, y = -0.8
            // removes 0.24 s.
            if (dazed.turnTrigger)
                if (!(Input.acceleration.y >= -0.5f))
                {
                    dazed.turnTrigger = false;
                    dazed.dazeCounter = dazed.dazeCounter - Input.acceleration.y*-1*0.3f;
                }
            if (!dazed.turnTrigger)
                if (!(Input.acceleration.y <= 0.5f))
                {
                    dazed.turnTrigger = true;
                    dazed.dazeCounter = dazed.dazeCounter - Input.acceleration.y*0.3f;
                }
            // On desktop builds, a Jump button, Space or Ctrl press while turnTrigger is clear
            // removes 0.1 s and sets turnTrigger. When none is pressed, turnTrigger is cleared.
            if (ImmunityEngine.buildForDesktops && !dazed.turnTrigger)
                if (Input.GetButton("Jump") || Input.GetKey(KeyCode.Space) ||
                    Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
                {
                    dazed.dazeCounter = dazed.dazeCounter - 0.1f;
                    dazed.turnTrigger = true;
                }
                else dazed.turnTrigger = false;
        }
        else
        {
            // Runs every frame while not dazed, so it also tears down a daze that ended through
            // death or zero health.
            dazed.isDazed = false;
            dazed.dazeCounter = 0;
            if (references.dazedObject != null)
                references.dazedObject.SetActiveRecursively(false);
            if (dazed.theCurrentPrefab != null)
            {
                Destroy(dazed.theCurrentPrefab.gameObject);
                dazed.theCurrentPrefab = null;
            }
            if (dazed.currentCameraPrefab != null)
            {
                // The main camera is re-enabled when the daze camera prefab is removed.
                references.theCamera.enabled = true;
                Destroy(dazed.currentCameraPrefab.gameObject);
                dazed.currentCameraPrefab = null;
                references.theCamera.enabled = true;
            }
        }
        // Second grace-counter decrement; this one runs even while paused or dazed.
        if (flags.damageRestrictor > 0)
            flags.damageRestrictor = flags.damageRestrictor - 1;
        if (debugMode)
            print("DEBUG - PLAYERCONTROLLER.JS - LINE: 1647 - End Of Update Loop");
    }

    public virtual IEnumerator Respawn()
    {
        print("Player Respawn()");
        // A life is spent before the check, so calling Respawn with 1 life ends the game instead
        // of moving the player.
        playerStats.lives = playerStats.lives - 1;
        if (playerStats.lives > 0)
        {
            // Everything up to the yield runs in the frame StartCoroutine is called, so the player
            // is moved and restored immediately. The spawn point must be set.
            references.thisTransform.position = references.spawn.position;
            flags.falling = false;
            flags.startedFalling = false;
            flags.isHit = false;
            flags.attacking = false;
            flags.moveAttacking = false;
            flags.kunaiAttacking = false;
            flags.isDead = false;
            references.animationTarget.CrossFade(animationNames.animationIdle);
            references.animationTarget.wrapMode = WrapMode.Loop;
            references.animationTarget[animationNames.animationIdle].speed = 1f;
            Controls.reset = true;
            playerStats.health = 100;
            // When a SpawnManager exists, the coroutine waits for that manager's Respawn to finish
            // before the final debug print.
            if (references.theSpawnManager != null)
                yield return references.theSpawnManager.StartCoroutine_Auto(references.theSpawnManager.Respawn(references.spawn));
        }
        else if (playerStats.lives <= 0 && !flags.gameOver)
        {
            flags.gameOver = true;
            var gameOverObject = (GameObject) Object.Instantiate(ImmunityEngine.gameOver);
        }
        if (debugMode)
            print("END Respawn Function");
    }

    public virtual void changePlayerMesh(GameObject theMesh)
    {
        if (debugMode)
            print("START Change Player Mesh Function");
        // This local gameObject is the old animated model, not the player. It is destroyed at the
        // end, after the new model takes over.
        var gameObject = ((Component)references.animationTarget).gameObject;
        var scene2MeshConverter =
            (GameObject)
                Object.Instantiate(theMesh, ((Component)references.animationTarget).gameObject.transform.position,
                    ((Component)references.animationTarget).gameObject.transform.rotation);
        // The new model is parented to the player at the old model's position and rotation, and
        // its Animation becomes animationTarget.
        scene2MeshConverter.transform.parent = references.thisTransform;
        references.animationTarget =
            (Animation)scene2MeshConverter.GetComponent(typeof (Animation));
        var animationList =
            (AnimationList)scene2MeshConverter.GetComponent(typeof (AnimationList));
        // Names come from the new model's AnimationList. The jump attack, StartFall and dazed
        // names are not copied and keep their previous values.
        animationNames.animationIdle = animationList.animationIdle;
        animationNames.animationRun = animationList.animationRun;
        animationNames.animationJump = animationList.animationJump;
        animationNames.animationJumpLand = animationList.animationJumpLand;
        animationNames.animationFalling = animationList.animationFalling;
        animationNames.animationHit = animationList.animationHit;
        animationNames.animationHit2 = animationList.animationHit2;
        animationNames.animationAttack1 = animationList.animationAttack1;
        animationNames.animationAttack2 = animationList.animationAttack2;
        animationNames.animationAttack3 = animationList.animationAttack3;
        animationNames.animationAttack4 = animationList.animationAttack4;
        animationNames.animationAttack5 = animationList.animationAttack5;
        animationNames.animationAttack6 = animationList.animationAttack6;
        animationNames.animationAttack7 = animationList.animationAttack7;
        animationNames.animationAttack8 = animationList.animationAttack8;
        animationNames.animationAttack9 = animationList.animationAttack9;
        animationNames.animationAttack10 = animationList.animationAttack10;
        animationNames.animationAttack11 = animationList.animationAttack11;
        animationNames.animationAttack12 = animationList.animationAttack12;
        animationNames.animationAttack13 = animationList.animationAttack13;
        animationNames.animationAttack14 = animationList.animationAttack14;
        animationNames.animationAttack15 = animationList.animationAttack15;
        animationNames.animationAttack16 = animationList.animationAttack16;
        animationNames.animationAttackRun = animationList.animationAttackRun;
        animationNames.animationAttackKunai = animationList.animationAttackKunai;
        animationNames.animationAttackSpecial = animationList.animationAttackSpecial;
        animationNames.animationDeath = animationList.animationDeath;
        // Same wrap setup as Start, applied to the new Animation.
        references.animationTarget.wrapMode = WrapMode.Loop;
        references.animationTarget[animationNames.animationJump].wrapMode =
            WrapMode.ClampForever;
        references.playerRenderer = animationList.playerRenderer;
        Destroy(gameObject);
        if (debugMode)
            print("END Change Player Mesh Function");
    }

    public virtual void LateUpdate()
    {
        // Caps focus at 100 after every Update of the frame has run.
        if (!(playerStats.focus <= 100)) playerStats.focus = 100;
    }

    /// <summary>
    /// theMode selects the side effect of each hit: 1 plays the hit sound, 2 sets kamikazeCooldown,
    /// 3 sets specialCooldown.
    /// </summary>
    public virtual void AttackBreakables(float theDamage, int theMode, bool mustBeFacing)
    {
        if (playerSpawnManager.breakables.Length > 0)
        {
            GameObject[] breakables = playerSpawnManager.breakables;
            int i = 0;
            for (int breakableCount = breakables.Length; i < breakableCount; i = i + 1)
            {
                GameObject gameObject = breakables[i];
                if (gameObject != null &&
                    (DamageReciever) gameObject.GetComponent(typeof (DamageReciever)) != null)
                {
                    // This local transform shadows the component's; this.transform is the player.
                    var transform = gameObject.transform;
                    var damageReciever = (DamageReciever)gameObject.GetComponent(typeof(DamageReciever));
                    var hitBufferDistance = damageReciever.HitBufferDistance;
                    var isFacing = false;
                    // Facing uses the same unnormalized projection as melee, so the breakable must
                    // lie at least 0.5 units ahead of the player.
                    if (!(Vector3.Dot(this.transform.TransformDirection(Vector3.forward), transform.position - this.transform.position) < 0.5f)) isFacing = true;
                    // In reach when closer than playerAttackDistance plus the breakable's
                    // HitBufferDistance. Facing only matters when mustBeFacing is true.
                    if (!(Vector3.Distance(this.transform.position, transform.position) >= playerAttacks.playerAttackDistance + hitBufferDistance)) if (!mustBeFacing || mustBeFacing && isFacing)
                    {
                        damageReciever.transferDamage(theDamage, this.transform, false, 0, 0);
                        if (theMode == 1) GlobalAudioSFX.HitPlay();
                        else if (theMode == 2) playerAttacks.kamikazeCooldown = 0.05f;
                        else if (theMode == 3) playerAttacks.specialCooldown = 0.05f;
                    }
                }
            }
        }
    }

    public virtual Transform FaceClosestEnemy()
    {
        float distance = 0;
        // Starts large so the first object in reach becomes the closest.
        float closestDistance = 100000;
        Transform theClosestEnemy = null;
        float jumpRangeBonus = 0;
        // During a jump attack, reach grows by 8 units; for example, 2.5 + buffer 1 + 8 = 11.5.
        if (flags.jumpAttackFlag) jumpRangeBonus = 8;
        // Both arrays must be non-null. Each candidate must be closer than playerAttackDistance
        // plus its buffer (plus the jump bonus) and closer than the best so far.
        if (playerSpawnManager.enemies.Length > 0)
        {
            int i = 0;
            GameObject[] enemies = playerSpawnManager.enemies;
            for (int enemyCount = enemies.Length; i < enemyCount; i = i + 1)
            {
                GameObject gameObject = enemies[i];
                if (gameObject != null)
                {
                    // Enemies whose AI_Controller_Simple has deathMode above 0 are skipped;
                    // enemies without that component are kept.
                    bool readyToDie = false;
                    if ((AI_Controller_Simple) gameObject.GetComponent(typeof (AI_Controller_Simple)) != null)
                    {
                        var theController =
                            (AI_Controller_Simple) gameObject.GetComponent(typeof (AI_Controller_Simple));
                        if (theController.deathMode > 0)
                            readyToDie = true;
                    }
                    if (readyToDie == false)
                    {
                        distance = Vector3.Distance(transform.position, gameObject.transform.position);
                        DamageReciever damageReciever =
                            (DamageReciever) gameObject.GetComponent(typeof (DamageReciever));
                        // attackBufferDistance is overwritten per object and not reset. An object
                        // without a DamageReciever is measured with the previous object's buffer,
                        // and after the call the field holds the last object's buffer.
                        if (damageReciever != null) playerAttacks.attackBufferDistance = damageReciever.HitBufferDistance;
                        if (!(distance >= playerAttacks.playerAttackDistance + playerAttacks.attackBufferDistance + jumpRangeBonus) &&
                            !(distance >= closestDistance))
                        {
                            closestDistance = distance;
                            theClosestEnemy = gameObject.transform;
                        }
                    }
                }
            }
        }
        // Breakables compete with enemies for the same closest slot, so a nearer breakable wins
        // over an enemy.
        if (playerSpawnManager.breakables.Length > 0)
        {
            int breakableIndex = 0;
            GameObject[] breakables = playerSpawnManager.breakables;
            for (int breakableCount = breakables.Length; breakableIndex < breakableCount; breakableIndex = breakableIndex + 1)
            {
                GameObject breakable = breakables[breakableIndex];
                if (breakable != null)
                {
                    distance = Vector3.Distance(transform.position, breakable.transform.position);
                    var damageReciever = (DamageReciever)breakable.GetComponent(typeof(DamageReciever));
                    if (damageReciever != null) playerAttacks.attackBufferDistance = damageReciever.HitBufferDistance;
                    if (!(distance >= playerAttacks.playerAttackDistance + playerAttacks.attackBufferDistance + jumpRangeBonus) && !(distance >= closestDistance))
                    {
                        closestDistance = distance;
                        theClosestEnemy = breakable.transform;
                    }
                }
            }
        }
        // Null when nothing is in reach.
        return theClosestEnemy;
    }
}
