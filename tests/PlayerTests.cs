/*
 * Drives the player scripts on a level built by MakeLevel by feeding simulated frames, touches,
 * mouse presses, tilts and timed waits through Host. It then asserts on position, animation,
 * sound, stats and HUD layout. Each test builds its own level, may add audio, enemies or UI
 * pieces, and usually lets a few frames pass before giving input. Watch is the usual way to
 * advance time: it steps one frame at a time and adds every enabled animation state and the player
 * audio clip to two sets that last for the whole test, so later assertions can ask whether
 * something played at any point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : Scene
{
    /// <summary>
    /// Centre of the Controls inset (20, 20, 60, 60) that MakeLevel sets: 20 + 60 / 2 = 50 on each
    /// axis.
    /// </summary>
    static readonly Vector2 stickCentre = new Vector2(50, 50);
    /// <summary>
    /// Each point is the middle of the matching 60 x 60 button from MakeLevel: the attack button at
    /// (400, 20) has its centre at (430, 50), and the jump button at (330, 20) has its centre at
    /// (360, 50).
    /// </summary>
    static readonly Vector2 attackButton = new Vector2(430, 50), jumpButton = new Vector2(360, 50);
    /// <summary>
    /// Kunai and special sit on the row 70 pixels higher, so insets at y 90 give centres at y 120.
    /// </summary>
    static readonly Vector2 kunaiButton = new Vector2(430, 120), specialButton = new Vector2(360, 120);

    // What the player's animation and sound were on each frame run through Watch.
    readonly HashSet<string> animations = new HashSet<string>();
    /// <summary>
    /// Watch never clears either set, so both grow over a whole test until a test clears them
    /// itself.
    /// </summary>
    readonly HashSet<string> sounds = new HashSet<string>();

    /// <summary>
    /// Tests until before each frame, so a true result stops the loop without stepping again; a
    /// null until runs the full count.
    /// </summary>
    void Watch(PlayerController player, int frames, Func<bool> until = null)
    {
        // Looked up once per call; when no object named Player Audio exists, as in tests that skip
        // AddPlayerAudio, voice is null and no sound is recorded.
        AudioSource voice = GameObject.Find("Player Audio")?.GetComponent<AudioSource>();
        for (int i = 0; i < frames && (until == null || !until()); i++)
        {
            Host.Frame();
            // Records every state enabled on this frame, so one frame can add more than one name.
            foreach (AnimationState state in player.references.animationTarget)
                if (state.enabled) animations.Add(state.name);
            // Only the clip assigned at the end of each frame is seen, so a clip set and replaced
            // within one frame is not recorded.
            if (voice != null && voice.clip != null) sounds.Add(voice.clip.name);
        }
    }

    /// <summary>
    /// Builds one frame's touch list with the stick finger first, as a Moved touch at to, followed
    /// by the extra touches in the given order, so a second finger can press a button while the
    /// stick is held.
    /// </summary>
    static void Stick(Vector2 to, params Touch[] others)
    {
        Host.Touches(new[] { new Touch { phase = TouchPhase.Moved, position = to } }.Concat(others).ToArray());
    }

    /// <summary>
    /// Puts a finger down at the stick centre for one unwatched frame, then holds it at to for the
    /// given number of watched frames. The finger stays down, so callers end the touch themselves.
    /// Dragging to (50, 90) pushes the stick 40 pixels straight up.
    /// </summary>
    void Drag(PlayerController player, Vector2 to, int frames)
    {
        Host.Touch(TouchPhase.Began, stickCentre);
        Host.Frame();
        for (int i = 0; i < frames; i++)
        {
            Stick(to);
            Watch(player, 1);
        }
    }

    /// <summary>
    /// Sends one Began touch and steps one frame; no Ended phase is sent.
    /// </summary>
    static void Tap(Vector2 at)
    {
        Host.Touch(TouchPhase.Began, at);
        Host.Frame();
    }

    /// <summary>
    /// Needs the Player object from MakeLevel to exist already, since the audio object is parented
    /// under it and Watch finds it by name.
    /// </summary>
    static PlayerAudio AddPlayerAudio()
    {
        GameObject go = Make("Player Audio", GameObject.Find("Player").transform);
        go.AddComponent<AudioSource>();
        PlayerAudio audio = go.AddComponent<PlayerAudio>();
        audio.audioJump = new AudioClip { name = "Jump" };
        audio.audioLand = new AudioClip { name = "Land" };
        // The three attack clips share one clip named Attack, so any of them is recorded under
        // that one name.
        audio.audioAttack1 = audio.audioAttack2 = audio.audioAttack3 = new AudioClip { name = "Attack" };
        audio.audioMoveAttack = new AudioClip { name = "Kamikaze" };
        audio.audioKunai = new AudioClip { name = "Kunai" };
        // The four step clips share one short clip named Step.
        audio.audioWalk1 = audio.audioWalk2 = audio.audioWalk3 = audio.audioWalk4 = new AudioClip { name = "Step", length = 0.1f };
        return audio;
    }

    /// <summary>
    /// Makes an object tagged Enemy with a DamageReciever and an AI_Controller_Simple at the given
    /// place and health; tests read its health, deathMode and position to see what a player attack
    /// reached.
    /// </summary>
    static AI_Controller_Simple Enemy(string name, Vector3 at, float health)
    {
        GameObject go = Make(name);
        go.tag = "Enemy";
        go.transform.position = at;
        go.AddComponent<DamageReciever>();
        AI_Controller_Simple enemy = go.AddComponent<AI_Controller_Simple>();
        enemy.health = health;
        enemy.sightDistance = 0;
        return enemy;
    }

    [Fact]
    public void StickRunsTheNinjaRelativeToTheCameraAndJumpButtonJumps()
    {
        Level level = MakeLevel();
        PlayerController player = level.player;
        AddPlayerAudio();
        GUITexture ring = MakeButton("Joystick Ring", new Rect(0, 0, 100, 100));
        ring.gameObject.AddComponent<JoystickRing>();
        Camera camera = GameObject.Find("Camera").camera;
        camera.gameObject.AddComponent<FieldOfView>();
        GameObject shadow = Make("Ninja Shadow");
        shadow.AddComponent<MeshRenderer>();
        shadow.AddComponent<Player2DShadow>();
        // Three frames let the scripts start before any input arrives.
        Host.Frames(3);
        Assert.Equal("Idle 01", player.animationNames.currentAnimation);

        // Fifty frames with the stick held straight up move the ninja about 5 units along +z with
        // no sideways drift, which is roughly 0.1 units per frame.
        Drag(player, new Vector2(50, 90), 50);
        Assert.InRange(player.transform.position.z, 4.5f, 5.5f);
        Assert.Equal(0f, player.transform.position.x, 3);
        Assert.Equal("Running 02", player.animationNames.currentAnimation);
        Assert.True(level.controls.joystickIsMoving);
        // While running away from the camera, the joystick ring shows and the field of view drops
        // below 60.
        Assert.True(ring.color.a > 0.1f);
        Assert.True(camera.fieldOfView < 60);
        Assert.Contains("Step", sounds);

        // Lifting the finger brings the ninja back to idle within five frames.
        Host.Touch(TouchPhase.Ended, new Vector2(50, 90));
        Watch(player, 5);
        Assert.Equal("Idle 01", player.animationNames.currentAnimation);
        Assert.False(level.controls.joystickIsMoving);

        // Running toward the camera widens the view.
        float narrow = camera.fieldOfView;
        // Pulling the stick 40 pixels down turns the ninja to face 180 degrees, toward the camera
        // side at z −10.
        Drag(player, new Vector2(50, 10), 10);
        Assert.Equal(180f, player.transform.eulerAngles.y, 1);
        Assert.True(camera.fieldOfView > narrow);
        Host.Touch(TouchPhase.Ended, new Vector2(50, 10));
        Watch(player, 5);

        // Emptied so the jump checks see only what this jump played and sounded.
        animations.Clear();
        sounds.Clear();
        Tap(jumpButton);
        float highest = 0, shadowHeight = 1;
        // Over 150 frames, the peak height is kept together with the shadow's height on that same
        // frame; the shadow is expected to stay on the ground at 0.1 while the ninja is 2.5 to 4
        // units up.
        for (int i = 0; i < 150; i++)
        {
            Watch(player, 1);
            if (player.transform.position.y > highest)
            {
                highest = player.transform.position.y;
                shadowHeight = shadow.transform.position.y;
            }
        }
        Assert.InRange(highest, 2.5f, 4f);
        Assert.Equal(0.1f, shadowHeight, 3);
        Assert.Contains("Jump 3 Spins", animations);
        Assert.Contains("Jump Landing", animations);
        Assert.Contains("Jump", sounds);
        Assert.Contains("Land", sounds);
        // By the end of the 150 frames the ninja has landed back at y 0.
        Assert.Equal(0f, player.transform.position.y, 3);
        Assert.Equal("Idle 01", player.animationNames.currentAnimation);
    }

    [Fact]
    public void MouseDragOnTheStickRunsTheNinjaUntilTheButtonIsReleased()
    {
        Level level = MakeLevel();
        PlayerController player = level.player;
        Host.Frames(3);
        // Presses the mouse on the stick centre, then sets Input.mousePosition 40 pixels higher
        // for 20 frames with no further mouse events.
        Host.MouseDown(stickCentre);
        Host.Frame();
        Input.mousePosition = new Vector2(50, 90);
        Host.Frames(20);
        Assert.True(level.controls.joystickIsMoving);
        Assert.True(player.transform.position.z > 1);

        Host.MouseUp(new Vector2(50, 90));
        Host.Frames(5);
        Assert.False(level.controls.joystickIsMoving);
        // After the release the direction is zero, and over ten more frames z stays the same to
        // three decimals.
        Assert.Equal(Vector2.zero, level.controls.direction);
        float stopped = player.transform.position.z;
        Host.Frames(10);
        Assert.Equal(stopped, player.transform.position.z, 3);
    }

    [Fact]
    public void OffTheEdgeTheNinjaFallsAndRespawnsWithALifeLess()
    {
        Level level = MakeLevel();
        PlayerController player = level.player;
        GameObject shadow = Make("Ninja Shadow");
        shadow.AddComponent<MeshRenderer>();
        shadow.AddComponent<Player2DShadow>();
        Host.Frames(3);
        // At the first test's rate of about 0.1 units per frame, 110 frames carry the ninja to
        // near z 11. The ground box is 20 wide around the origin and ends at z 10, so that point
        // is past its edge.
        Drag(player, new Vector2(50, 90), 110);
        Host.Touch(TouchPhase.Ended, new Vector2(50, 90));
        // When the drag ends the ninja is already below the ground, and the shadow renderer is
        // off.
        Assert.True(player.transform.position.y < 0);
        Assert.False(shadow.renderer.enabled);
        // Waits at most 400 frames, stopping on the first frame that lives drops below the
        // starting 3.
        Watch(player, 400, () => player.playerStats.lives < 3);
        Assert.Contains("Start Fall", animations);
        Assert.Contains("Death 03 Falling", animations);
        Assert.Equal(2, player.playerStats.lives);
        // Respawn is at the origin, and five frames later the ninja still stands there with the
        // same 2 lives.
        Assert.Equal(Vector3.zero, player.transform.position);
        Watch(player, 5);
        Assert.Equal(0f, player.transform.position.y, 3);
        Assert.Equal(2, player.playerStats.lives);
    }

    [Fact]
    public void AttackKunaiAndSpecialHurtWhatIsInReach()
    {
        Level level = MakeLevel();
        PlayerController player = level.player;
        AddPlayerAudio();
        // One enemy stands 1.5 ahead on +z, another 1.5 to the right on +x, and a third 8 ahead.
        // Together with the crate 2 behind, they mark what each attack reaches.
        AI_Controller_Simple front = Enemy("Grunt", new Vector3(0, 0, 1.5f), 3);
        AI_Controller_Simple right = Enemy("Grunt Right", new Vector3(1.5f, 0, 0), 3);
        AI_Controller_Simple farAway = Enemy("Grunt Far", new Vector3(0, 0, 8), 3);
        GameObject crate = Make("Crate");
        crate.tag = "Breakable";
        crate.transform.position = new Vector3(0, 0, -2);
        crate.AddComponent<DamageReciever>();
        Host.Frames(3);

        // The tap sets attacking and tempMoveIgnore at once, and both clear within 30 frames.
        Tap(attackButton);
        Assert.True(player.flags.attacking);
        Assert.True(level.controls.tempMoveIgnore);
        Watch(player, 30);
        Assert.Contains(player.playerAttacks.attackAnimeTracker, animations);
        Assert.Contains("Attack", sounds);
        // The plain attack takes one health from the front enemy and pushes it 0.2 back, from z
        // 1.5 to 1.7, while the enemy to the right keeps full health.
        Assert.Equal(2f, front.health);
        Assert.Equal(1.7f, front.transform.position.z, 3);
        Assert.Equal(3f, right.health);
        Assert.False(player.flags.attacking);
        Assert.False(level.controls.tempMoveIgnore);

        // Each kunai attack throws one kunai.
        for (int throwCount = 1; throwCount <= 2; throwCount++)
        {
            Tap(kunaiButton);
            Watch(player, 40);
            Assert.Contains("Attack Kunai Throw", animations);
            // Clones of the Thrown Kunai prefab from MakeLevel stay in the scene, so the count
            // grows by one per pass: 1, then 2.
            Assert.Equal(throwCount, Host.Objects().Count(g => g.name == "Thrown Kunai(Clone)"));
        }
        Assert.Contains("Kunai", sounds);

        Tap(specialButton);
        Watch(player, 10);
        Assert.Equal("Attack Air Spin Loop", player.animationNames.currentAnimation);
        Assert.True(player.references.specialRenderer.enabled);
        // Ten frames into the special, both near enemies have deathMode 1 and the crate has been
        // destroyed, which Unity's object truth test reports as false. The enemy 8 away keeps
        // deathMode 0.
        Assert.Equal(1, front.deathMode);
        Assert.Equal(1, right.deathMode);
        Assert.Equal(0, farAway.deathMode);
        Assert.False(crate);
        // Sixty more frames remove both near enemies; 250 after that the special has ended and its
        // renderer is off.
        Watch(player, 60);
        Assert.False(front);
        Assert.False(right);
        Watch(player, 250);
        Assert.Equal("Idle 01", player.animationNames.currentAnimation);
        Assert.False(player.references.specialRenderer.enabled);
    }

    [Fact]
    public void RunningAttackSpinsAndJumpAttackDivesOnTheClosestEnemy()
    {
        Level level = MakeLevel();
        PlayerController player = level.player;
        AI_Controller_Simple ahead = Enemy("Grunt", new Vector3(0, 0, 4), 20);
        Host.Frames(3);

        Drag(player, new Vector2(50, 90), 5);
        // A second finger (fingerId 1) begins on the attack button in the same frame that the
        // stick is held, so the attack starts while running; the stick then stays held for 30 more
        // frames.
        Stick(new Vector2(50, 90), new Touch { fingerId = 1, phase = TouchPhase.Began, position = attackButton });
        Watch(player, 1);
        for (int i = 0; i < 30; i++)
        {
            Stick(new Vector2(50, 90));
            Watch(player, 1);
        }
        Host.Touch(TouchPhase.Ended, new Vector2(50, 90));
        Watch(player, 20);
        Assert.Contains("Attack Kamikaze Spin", animations);
        Assert.True(ahead.health < 20);
        Assert.InRange(player.playerStats.focus, 85f, 95f);

        // A jump attack dives on the closest enemy within the jump reach.
        AI_Controller_Simple below = Enemy("Grunt Below", player.transform.position + new Vector3(4, 0, 0), 20);
        ahead.health = 20;
        float before = ahead.health + below.health;
        // Ten frames into the jump, the attack tap turns it into a jump attack at once.
        Tap(jumpButton);
        Watch(player, 10);
        Assert.True(player.flags.jumping);
        Tap(attackButton);
        Assert.True(player.flags.jumpAttacking);
        Watch(player, 60);
        Assert.Contains("Jump Attack", animations);
        Assert.True(ahead.health + below.health < before);

        // After landing the attack ends, and an enemy's hit hurts again.
        Watch(player, 120, () => !player.flags.jumpAttacking);
        Assert.False(player.flags.jumpAttacking);
        Assert.False(player.flags.jumpAttackFlag);
        player.InflictDamage(30, ahead.transform);
        Assert.Equal(70, player.playerStats.health);
    }

    [Fact]
    public void HitsDeathsLivesAndCoins()
    {
        Level level = MakeLevel();
        PlayerController player = level.player;
        // The hit sound is expected to appear as printed text, which Printed reads back.
        GlobalAudioSFX sfx = Make("SFX").AddComponent<GlobalAudioSFX>();
        sfx.hitClip = new AudioClip { name = "Punch" };
        AudioSource voice = GameObject.Find("Ninja Speech").audio;
        Transform grunt = Make("Grunt").transform;
        Host.Frames(3);

        // Starting from 3 lives, each frame trades 100 coins for one life: 250 becomes 150 with 4
        // lives, then 50 with 5.
        player.playerStats.coins = 250;
        Host.Frame();
        Assert.Equal(150, player.playerStats.coins);
        Assert.Equal(4, player.playerStats.lives);
        // The extra life plays the One More clip on the Ninja Speech source from MakeLevel.
        Assert.Equal("One More", voice.clip.name);
        Host.Frame();
        Assert.Equal(50, player.playerStats.coins);
        Assert.Equal(5, player.playerStats.lives);

        player.InflictDamage(30, grunt);
        Assert.Equal(70, player.playerStats.health);
        Assert.Contains("Sound: Punch", Printed);
        // Either hit animation is accepted.
        Assert.True(player.references.animationTarget.IsPlaying("Hit 1") || player.references.animationTarget.IsPlaying("Hit 2"));
        // A second hit straight after the first leaves health at 70.
        player.InflictDamage(30, grunt);
        Assert.Equal(70, player.playerStats.health);
        Watch(player, 60);
        Assert.Equal("Idle 01", player.animationNames.currentAnimation);

        // A death calls off the wave under way.
        SpawnPoint wave = Make("Wave").AddComponent<SpawnPoint>();
        // The wave is placed at (10, 0, 10) and the player is moved to (3, 0, 3) before a hit of
        // 100 takes all health.
        wave.transform.position = new Vector3(10, 0, 10);
        wave.enemyPrefabs = new[] { Host.Prefab(Make("Bandit")) };
        player.transform.position = new Vector3(3, 0, 3);
        player.InflictDamage(100, grunt);
        Watch(player, 3);
        // Three frames after the death the wave is the spawn manager's current point. After
        // respawn it is cleared and no Bandit clone remains.
        Assert.Same(wave, level.spawnManager.currentSpawnPoint);
        Assert.True(player.flags.isDead);
        Assert.True(player.references.animationTarget.IsPlaying("Death 01"));
        Assert.Equal("Ninja Down", voice.clip.name);
        Watch(player, 60, () => !player.flags.isDead);
        // Respawn costs a life, taking 5 to 4, and restores health to 100 at the origin.
        Assert.Equal(4, player.playerStats.lives);
        Assert.Equal(100, player.playerStats.health);
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.Null(level.spawnManager.currentSpawnPoint);
        Assert.Null(GameObject.Find("Bandit(Clone)"));

        // After the last life the game-over screen comes, once.
        player.playerStats.lives = 1;
        Watch(player, 10);
        player.InflictDamage(100, grunt);
        Watch(player, 120);
        Assert.Equal(0, player.playerStats.lives);
        Assert.Equal(1, Host.Objects().Count(g => g.name == "Game Over(Clone)"));
    }

    [Fact]
    public void FocusRefillsStealthDrainsItAndTheBarsShowIt()
    {
        Level level = MakeLevel();
        PlayerController player = level.player;
        // Both bars start 0 wide; HealthAndFocus is expected to set their widths, and isFocus
        // marks the focus bar.
        GUITexture healthBar = MakeButton("Health Bar", new Rect(0, 0, 0, 10));
        healthBar.gameObject.AddComponent<HealthAndFocus>();
        GUITexture focusBar = MakeButton("Focus Bar", new Rect(0, 0, 0, 10));
        focusBar.gameObject.AddComponent<HealthAndFocus>().isFocus = true;
        player.playerStats.focus = 50;
        // One second refills focus by about one, from 50 to 51. The focus bar width is then 51 / 2
        // × 4 − 1 = 101, and the health bar at full health shows 199.
        Host.Seconds(1f);
        Assert.Equal(51f, player.playerStats.focus, 1);
        Assert.Equal(199f, healthBar.pixelInset.width);
        Assert.Equal(51f / 2 * 4 - 1, focusBar.pixelInset.width, 0);

        player.playerStats.stealthAbility.hasStealthAbility = true;
        player.playerStats.stealthAbility.ninjaStealth = true;
        // One second of stealth takes focus from 51 to 42, a net drop of 9. Stealth also swaps the
        // renderer to the stealth material at alpha 0.2 and shows the stealth UI.
        Host.Seconds(1f);
        Assert.Equal(42f, player.playerStats.focus, 0);
        Assert.Same(player.references.stealthPlayerMaterial, player.references.playerRenderer.sharedMaterial);
        Assert.Equal(0.2f, player.references.playerRenderer.sharedMaterial.color.a);
        Assert.True(player.references.stealthUI.enabled);
        // At that net 9 a second, 42 focus lasts about 4.7 seconds, inside the 5 waited. By the
        // end, stealth is off and the normal material is back.
        Host.Seconds(5f);
        Assert.False(player.playerStats.stealthAbility.ninjaStealth);
        Assert.Same(player.references.normalPlayerMaterial, player.references.playerRenderer.sharedMaterial);
        Assert.False(player.references.stealthUI.enabled);

        // MaxFocusOnStart fills focus to 100 in one frame and its object is gone afterwards;
        // DebugFullFocus then refills focus from 10 within two frames.
        Make("Full Focus").AddComponent<MaxFocusOnStart>();
        Host.Frame();
        Assert.Equal(100f, player.playerStats.focus);
        Assert.Null(GameObject.Find("Full Focus"));
        player.playerStats.focus = 10;
        Make("Debug Focus").AddComponent<DebugFullFocus>();
        Host.Frames(2);
        Assert.Equal(100f, player.playerStats.focus);
    }

    [Fact]
    public void DazeHoldsTheNinjaUntilShakenOff()
    {
        Level level = MakeLevel();
        PlayerController player = level.player;
        player.references.dazedObject = Make("Daze Stars", player.transform);
        player.dazed.UIPrefab = Host.Prefab(Make("Daze Overlay"));
        Host.Frames(3);
        // Three seconds of daze. Ten frames of stick input then leave x and z at zero while the
        // Dazed animation, the stars object and a daze overlay clone are all shown.
        player.dazePlayer(3f);
        Drag(player, new Vector2(50, 90), 10);
        Assert.Equal(Vector3.zero, new Vector3(player.transform.position.x, 0, player.transform.position.z));
        Assert.True(player.references.animationTarget.IsPlaying("Dazed"));
        Assert.True(player.references.dazedObject.active);
        Assert.NotNull(GameObject.Find("Daze Overlay(Clone)"));

        // Each alternate tilt takes 0.3 x |y| seconds off.
        float left = player.dazed.dazeCounter;
        Input.acceleration = new Vector3(0, 0.8f, 0);
        Host.Frame();
        Input.acceleration = new Vector3(0, -0.8f, 0);
        Host.Frame();
        Input.acceleration = Vector3.zero;
        Assert.Equal(left - 0.48f - 0.04f, player.dazed.dazeCounter, 3);
        // Waits up to 150 frames for the daze to end; the overlay clone is gone two frames later.
        Watch(player, 150, () => !player.dazed.isDazed);
        Assert.False(player.dazed.isDazed);
        Assert.False(player.references.dazedObject.active);
        Watch(player, 2);
        Assert.Null(GameObject.Find("Daze Overlay(Clone)"));
    }

    [Fact]
    public void HudShowsTheDeviceSetWithLivesAndCoins()
    {
        // Made before MakeLevel, whose check for an object named Engine then keeps this one and
        // adds no second engine.
        MakeEngine(desktop: false);
        iPhoneSettings.generation = iPhoneGeneration.iPhone3G;
        ImmunityEngine.buildForAndroid = false;
        Level level = MakeLevel();
        GUIText iphoneLives = level.ui.iphoneLivesAndCoins;
        level.ui.iphoneHudImage = MakeButton("iPhone HUD", new Rect(0, 0, 10, 10));
        level.ui.retinaHudImage = MakeButton("Retina HUD", new Rect(0, 0, 10, 10));
        level.player.playerStats.coins = 42;
        Host.Frames(2);
        // Lives 3 and coins 42 appear as x3, three spaces, then 42.
        Assert.Equal("x3   42", iphoneLives.text);
        // Only the standard HUD image is active; the other HUD image and its lives text are
        // switched off.
        Assert.True(level.ui.iphoneHudImage.gameObject.active);
        Assert.False(level.ui.retinaHudImage.gameObject.active);
        Assert.False(level.ui.retinaLivesAndCoins.gameObject.active);
    }

    [Fact]
    public void AndroidHudIsHandedOverAtItsResolution()
    {
        // The 800 x 480 screen matches the first setup's xRes and yRes. The second setup, 854 x
        // 480, is expected to be destroyed.
        Screen.width = 800;
        Screen.height = 480;
        Level level = MakeLevel();
        AndroidUISetup wide = Make("Android UI 800x480").AddComponent<AndroidUISetup>();
        wide.xRes = 800;
        wide.yRes = 480;
        wide.androidLivesAndCoins = Make("Android Lives").AddComponent<GUIText>();
        wide.androidHudImage = MakeButton("Android HUD", new Rect(0, 0, 10, 10));
        AndroidUISetup other = Make("Android UI 854x480").AddComponent<AndroidUISetup>();
        other.xRes = 854;
        other.yRes = 480;
        UIButtonPositioning positioning = Make("Button Positions").AddComponent<UIButtonPositioning>();
        positioning.attack = level.attackButton;
        positioning.jump = level.jumpButton;
        positioning.special = level.specialButton;
        positioning.kunai = level.kunaiButton;
        positioning.handler = MakeButton("Button Handle", new Rect(0, 0, 10, 10));
        Host.Frames(2);
        // The matching setup hands its text to the UI controller, which fills it with x3 and 0
        // coins.
        Assert.Same(wide.androidLivesAndCoins, level.ui.androidLivesAndCoins);
        Assert.Equal("x3   0", wide.androidLivesAndCoins.text);
        Assert.True(wide.androidHudImage.gameObject.active);
        Assert.Null(GameObject.Find("Android UI 854x480"));
        // These are the insets that the next test sets by hand as its preset layout.
        Assert.Equal(new Rect(494, 24, 100, 100), level.attackButton.pixelInset);
        Assert.Equal(new Rect(684, 170, 100, 100), level.jumpButton.pixelInset);
        Assert.Equal(new Rect(674, 24, 100, 100), positioning.handler.pixelInset);
    }

    [Fact]
    public void ButtonHandleMovesTheButtonsRemembersAndResets()
    {
        Screen.width = 800;
        Screen.height = 480;
        Level level = MakeLevel();
        // Starts from the 800 x 480 layout that the previous test expects, with the handle at
        // (674, 24).
        level.attackButton.pixelInset = new Rect(494, 24, 100, 100);
        level.jumpButton.pixelInset = new Rect(684, 170, 100, 100);
        level.specialButton.pixelInset = new Rect(580, 105, 100, 100);
        ControlButtonsHandler handle = MakeButton("Button Handle", new Rect(674, 24, 100, 100)).gameObject.AddComponent<ControlButtonsHandler>();
        handle.attack = level.attackButton;
        handle.jump = level.jumpButton;
        handle.special = level.specialButton;
        handle.kunai = level.kunaiButton;
        Host.Frames(2);

        // A drag on the handle from (700, 50) to (680, 40) is a move of (−20, −10). The handle
        // goes from (674, 24) to (654, 14), and the attack button moves with it from (494, 24) to
        // (474, 14).
        Host.Touch(TouchPhase.Began, new Vector2(700, 50));
        Host.Frame();
        Host.Touch(TouchPhase.Moved, new Vector2(680, 40));
        Host.Frame();
        Host.Touch(TouchPhase.Ended, new Vector2(680, 40));
        Host.Frame();
        Assert.Equal(new Rect(654, 14, 100, 100), handle.guiTexture.pixelInset);
        Assert.Equal(new Rect(474, 14, 100, 100), level.attackButton.pixelInset);
        // The handle's new corner is saved under two PlayerPrefs keys.
        Assert.Equal(654, PlayerPrefs.GetInt("UI_BUTTON_HANDLE_X"));
        Assert.Equal(14, PlayerPrefs.GetInt("UI_BUTTON_HANDLE_Y"));

        // The next level starts with the saved layout.
        Application.LoadLevel("Forest 2");
        Host.Frame();
        level = MakeLevel();
        level.attackButton.pixelInset = new Rect(494, 24, 100, 100);
        level.jumpButton.pixelInset = new Rect(684, 170, 100, 100);
        level.specialButton.pixelInset = new Rect(580, 105, 100, 100);
        handle = MakeButton("Button Handle", new Rect(674, 24, 100, 100)).gameObject.AddComponent<ControlButtonsHandler>();
        handle.attack = level.attackButton;
        handle.jump = level.jumpButton;
        handle.special = level.specialButton;
        handle.kunai = level.kunaiButton;
        Host.Frames(2);
        Assert.Equal(new Rect(654, 14, 100, 100), handle.guiTexture.pixelInset);
        Assert.Equal(new Rect(474, 14, 100, 100), level.attackButton.pixelInset);

        // A triple tap puts the preset back and holds the stick still meanwhile.
        for (int i = 0; i < 3; i++)
        {
            Host.Touch(TouchPhase.Began, new Vector2(700, 50));
            Host.Frame();
        }
        Assert.True(level.controls.tempIgnore);
        Assert.Equal(new Rect(674, 24, 100, 100), handle.guiTexture.pixelInset);
        Assert.Equal(new Rect(494, 24, 100, 100), level.attackButton.pixelInset);
        Host.Seconds(0.6f);
        Assert.False(level.controls.tempIgnore);
    }

    [Fact]
    public void TrainingLevelsShowOnlyTheAllowedButtons()
    {
        Level level = MakeLevel();
        // The lesson allows only jump and attack; after three frames the kunai and special buttons
        // are hidden and the lesson object is gone.
        Make("Interface Hider").AddComponent<InterfaceHider_training>();
        InterfaceToggle_training toggle = Make("Lesson 1").AddComponent<InterfaceToggle_training>();
        toggle.jumpButton = true;
        toggle.attackButton = true;
        Host.Frames(3);
        Assert.True(level.jumpButton.gameObject.active);
        Assert.True(level.attackButton.gameObject.active);
        Assert.False(level.kunaiButton.gameObject.active);
        Assert.False(level.specialButton.gameObject.active);
        Assert.Null(GameObject.Find("Lesson 1"));

        // A hidden button takes no tap.
        Tap(kunaiButton);
        Assert.False(level.player.flags.kunaiAttacking);
    }

    [Fact]
    public void NewModelTakesOverAfterTwoSeconds()
    {
        Level level = MakeLevel();
        PlayerController player = level.player;
        // The new model carries its own Animation, a SkinnedMeshRenderer, and an AnimationList
        // whose clip names are added as 1-second clips along with three fixed names.
        GameObject model = Make("Ninja Model 2");
        Animation animation = model.AddComponent<Animation>();
        AnimationList list = model.AddComponent<AnimationList>();
        list.playerRenderer = model.AddComponent<SkinnedMeshRenderer>();
        foreach (string clip in new[] { list.animationIdle, list.animationRun, list.animationJump, list.animationJumpLand, list.animationFalling,
            list.animationHit, list.animationHit2, list.animationAttack1, list.animationAttackRun, list.animationAttackKunai, list.animationAttackSpecial,
            list.animationDeath, "Start Fall", "Jump Attack", "Dazed" })
            animation.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
        Make("Model Swap").AddComponent<ChangePlayerMesh>().newPlayerMesh = Host.Prefab(model);
        // At 1.5 seconds the old mesh child still exists. By 2.5 seconds it has been replaced by a
        // clone of the model under Player, whose renderer becomes the player's.
        Host.Seconds(1.5f);
        Assert.NotNull(GameObject.Find("Player/Ninja Mesh"));
        Host.Seconds(1f);
        Assert.Null(GameObject.Find("Player/Ninja Mesh"));
        Assert.NotNull(GameObject.Find("Player/Ninja Model 2(Clone)"));
        Assert.Same(GameObject.Find("Player/Ninja Model 2(Clone)").renderer, player.references.playerRenderer);
        // The animation names then come from the new model's list, for idle and, after a drag, for
        // running.
        Assert.Equal("Idle 2", player.animationNames.currentAnimation);

        Drag(player, new Vector2(50, 90), 20);
        Assert.Equal("Running 3", player.animationNames.currentAnimation);
    }
}
