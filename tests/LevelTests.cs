/*
 * Plays level scenarios built with MakeLevel, which supplies a player, a spawn manager and the UI
 * these components look up: enemy waves and hits, boss bars, object trackers, the objective arrow,
 * triggers, speech, level-end banners, cutscenes and camera zones. Static builders make the
 * prefabs and child layouts the components expect, such as a grunt tagged Enemy, the ExtraBar
 * textures under one parent and a cutscene with its black overlay, camera and clip. Each test
 * advances Host by frames or seconds and asserts at times placed just before and after an expected
 * change. Host.Reset starts a second, emptier scene in some tests to check that missing pieces
 * make components remove themselves without throwing.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Scene
{
    /// <summary>
    /// Grunt prefab tagged Enemy with a damage receiver and simple AI dealing 5 per attack,
    /// registered with Host.Prefab so spawn points can instantiate it.
    /// </summary>
    static GameObject GruntPrefab()
    {
        GameObject grunt = Make("Grunt");
        grunt.tag = "Enemy";
        grunt.AddComponent<DamageReciever>().HitBufferDistance = 0.5f;
        AI_Controller_Simple ai = grunt.AddComponent<AI_Controller_Simple>();
        ai.attackDamage = 5;
        return Host.Prefab(grunt);
    }

    /// <summary>
    /// Spawned grunts are found by the (Clone) suffix Unity gives instantiated objects.
    /// </summary>
    static GameObject[] Grunts()
    {
        return Host.Objects().Where(g => g.name == "Grunt(Clone)").ToArray();
    }

    // The objective arrow as a level holds it: pivot with its arrow and indicator, and one spot.
    static LocationPointer MakeObjective(Vector3 spotAt, out Renderer marker)
    {
        GameObject pivot = Make("Location_Pivot");
        LocationPointer pointer = pivot.AddComponent<LocationPointer>();
        pointer.arrow = Make("Location_Arrow", pivot.transform).transform;
        // The arrow starts 12 units out; the arrow test expects it pulled in to between 5.8 and 6.
        pointer.arrow.localPosition = new Vector3(0, 0, 12);
        // The arrow test looks the indicator up by this name.
        Make("Location_Indicator", pivot.transform).AddComponent<MeshRenderer>().sharedMaterial = new Material();
        GameObject spot = Make("Objective");
        spot.transform.position = spotAt;
        spot.AddComponent<LocationSpot>();
        // The marker is a child renderer of the spot, so its enabled flag shows whether the
        // objective is displayed.
        marker = Make("Objective Marker", spot.transform).AddComponent<MeshRenderer>();
        return pointer;
    }

    [Fact]
    public void WaveSpawnsNearThePlayerAttacksAndEndsWhenAllAreDead()
    {
        Level level = MakeLevel();
        Renderer marker;
        MakeObjective(new Vector3(0, 0, 30), out marker);
        SpawnPoint spawnPoint = Make("Spawn Point A").AddComponent<SpawnPoint>();
        spawnPoint.transform.position = new Vector3(0, 0, 15);
        spawnPoint.enemyPrefabs = new[] { GruntPrefab(), GruntPrefab() };
        // With the player not yet near the spawn point, five frames start no wave and the
        // objective marker stays visible.
        Host.Frames(5);
        Assert.Null(level.spawnManager.currentSpawnPoint);
        Assert.True(marker.enabled);

        // At z 8 the player is 7 units from the spawn point at z 15, close enough to start the
        // wave: both prefabs spawn, are listed in SpawnManager.enemies, and the marker hides.
        level.player.transform.position = new Vector3(0, 0, 8);
        Host.Frames(2);
        Assert.Same(spawnPoint, level.spawnManager.currentSpawnPoint);
        Assert.Equal(2, Grunts().Length);
        Assert.Equal(2, SpawnManager.enemies.Length);
        Assert.False(marker.enabled);

        Host.Seconds(3f);
        Assert.True(level.player.playerStats.health < 100);
        // After three seconds the grunts have closed to 1..2 units and hit the player at least
        // once.
        Assert.All(Grunts(), g => Assert.InRange(Vector3.Distance(g.transform.position, level.player.transform.position), 1f, 2f));

        // 5 damage is enough to kill a grunt, whose health starts at 3 as the next test shows (1
        // damage leaves 2).
        foreach (GameObject grunt in Grunts())
            grunt.GetComponent<DamageReciever>().transferDamage(5, level.player.transform, false, 10, 0.5f);
        // Within 1.1 seconds the dead grunts are gone, the wave ends and the marker returns.
        Host.Seconds(1.1f);
        Assert.Empty(Grunts());
        Assert.Null(level.spawnManager.currentSpawnPoint);
        Assert.True(marker.enabled);
    }

    [Fact]
    public void HitsPushAndStunAnEnemyAndBreakABreakable()
    {
        Level level = MakeLevel();
        GameObject grunt = (GameObject)UnityEngine.Object.Instantiate(GruntPrefab(), new Vector3(0, 0, 5), Quaternion.identity);
        AI_Controller_Simple ai = grunt.GetComponent<AI_Controller_Simple>();
        GameObject vase = Make("Vase");
        vase.AddComponent<DamageReciever>().health = 2;
        Host.Frames(2);
        Vector3 before = grunt.transform.position;
        // Health goes from 3 to 2 and the test expects an immediate 1 unit push along +z, away
        // from the player, the same value as the last argument.
        grunt.GetComponent<DamageReciever>().transferDamage(1, level.player.transform, false, 50, 1f);
        Assert.Equal(2f, ai.health);
        Assert.Equal(1f, grunt.transform.position.z - before.z, 3);
        // Half a second later the grunt has not moved back, so the hit stuns it; one second more
        // and it walks toward the player again, lowering z.
        Host.Seconds(0.5f);
        Assert.Equal(before.z + 1, grunt.transform.position.z, 3);
        Host.Seconds(1f);
        Assert.True(grunt.transform.position.z < before.z + 1);

        // The vase has health 2 and no AI: the first hit leaves it, the second destroys it.
        vase.GetComponent<DamageReciever>().transferDamage(1, level.player.transform, false, 0, 0);
        Host.Frame();
        Assert.True(vase);
        vase.GetComponent<DamageReciever>().transferDamage(1, level.player.transform, false, 0, 0);
        Host.Frame();
        Assert.False(vase);
    }

    /// <summary>
    /// Lays out the six ExtraBar textures and two ExtraUIText labels under Extra Stuff (Desktop)
    /// and adds the controller to the level UI; the tests read these back through bars.references.
    /// </summary>
    static Extra_UI_Controller MakeExtraBars(Level level)
    {
        GameObject bars = Make("Extra Stuff (Desktop)");
        foreach (string name in new[] { "ExtraBar_A", "ExtraBar_B", "ExtraBar_C", "ExtraBarBG_A", "ExtraBarBG_B", "ExtraBarBG_C" })
            Make(name, bars.transform).AddComponent<GUITexture>();
        Make("ExtraUIText", bars.transform).AddComponent<GUIText>();
        Make("ExtraUITextShadow", bars.transform).AddComponent<GUIText>();
        return level.ui.gameObject.AddComponent<Extra_UI_Controller>();
    }

    [Fact]
    public void BossBarFollowsTheHogKingAndGoesWithIt()
    {
        MakeEngine(desktop: true);
        Level level = MakeLevel();
        Extra_UI_Controller bars = MakeExtraBars(level);
        GameObject hogKing = Make("HogKing");
        hogKing.transform.position = new Vector3(0, 0, 40);
        hogKing.AddComponent<DamageReciever>();
        AI_Controller_HogKing boss = hogKing.AddComponent<AI_Controller_HogKing>();
        HogKingEnemyBar bar = Make("Hog King Bar").AddComponent<HogKingEnemyBar>();
        bar.barModeToUse = barMode.Enemy;
        Host.Frames(3);
        GUITexture barA = bars.references.extraBarA;
        // The full bar is 200 pixels wide and colored (196, 26, 0) at alpha 0.4.
        Assert.Equal(200f, barA.pixelInset.width);
        Assert.Equal(new Color(196f / 255f, 26f / 255f, 0f, 0.4f), barA.color);
        Assert.StartsWith("Hog King", bars.references.extraBar_Text.text);

        hogKing.GetComponent<DamageReciever>().transferDamage(40, level.player.transform, false, 0, 0);
        Host.Frames(3);
        // 40 damage leaves 120 pixels, 200 * (100 - 40) / 100, which fits a boss with 100 health.
        Assert.Equal(120f, barA.pixelInset.width);

        hogKing.GetComponent<DamageReciever>().transferDamage(60, level.player.transform, false, 0, 0);
        // The remaining 60 kills the boss; within 1.2 seconds it is gone, bar A is inactive and
        // hidden, and the HogKingEnemyBar object destroys itself.
        Host.Seconds(1.2f);
        Assert.False(boss);
        Assert.False(bars.barA.isActive);
        Assert.False(barA.gameObject.active);
        Assert.Null(GameObject.Find("Hog King Bar"));

        // In a level without the bars the boss bar waits and throws nothing.
        Host.Reset();
        // No bars and no level this time; two frames must leave the bar object in place.
        Make("HogKing").AddComponent<AI_Controller_HogKing>();
        HogKingEnemyBar lone = Make("Hog King Bar").AddComponent<HogKingEnemyBar>();
        Host.Frames(2);
        Assert.True(lone);
    }

    [Fact]
    public void PumpkinHeadWaitsUntilActivated()
    {
        Level level = MakeLevel();
        GameObject pumpkin = Make("Pumpkin Head Boss");
        pumpkin.transform.position = new Vector3(0, 0, 8);
        AI_Controller_PumpkinHead boss = pumpkin.AddComponent<AI_Controller_PumpkinHead>();
        // Without activation the boss holds its position at z 8 for a full second.
        Host.Seconds(1f);
        Assert.Equal(8f, pumpkin.transform.position.z);
        // Once the trigger appears the boss becomes active and moves toward the player, lowering
        // z.
        Make("Boss Trigger").AddComponent<ActivatePumpkinHead>();
        Host.Seconds(1f);
        Assert.True(boss.isActive);
        Assert.True(pumpkin.transform.position.z < 8f);
    }

    [Fact]
    public void TrackerCountsDestroyedObjectsOnItsBar()
    {
        MakeEngine(desktop: true);
        Level level = MakeLevel();
        Extra_UI_Controller bars = MakeExtraBars(level);
        GameObject[] graves = { Make("Grave 1"), Make("Grave 2"), Make("Grave 3") };
        UI_DestroyObjectTracker tracker = Make("Grave Tracker").AddComponent<UI_DestroyObjectTracker>();
        // BAR_B routes the count to the second extra bar.
        tracker.UI.use = UI_Bar_Choice.BAR_B;
        tracker.trackObjects = graves;
        Host.Frames(2);
        // The subtitle counts destroyed objects against the array length, starting at 0 of 3.
        Assert.Equal("0 / 3 Gravestones Destroyed", bars.barB.subtitle);
        UnityEngine.Object.Destroy(graves[1]);
        Host.Frames(2);
        Assert.Equal("1 / 3 Gravestones Destroyed", bars.barB.subtitle);
        Assert.True(bars.barB.isActive);
        UnityEngine.Object.Destroy(graves[0]);
        UnityEngine.Object.Destroy(graves[2]);
        // With all three gone the bar is turned off and the tracker destroys itself.
        Host.Frames(2);
        Assert.False(bars.barB.isActive);
        Assert.False(tracker);
    }

    [Fact]
    public void ObjectiveArrowTurnsFadesAndHidesDuringAWave()
    {
        Level level = MakeLevel();
        // The spot is 15 units along +x from the pivot at the origin.
        LocationPointer pointer = MakeObjective(new Vector3(15, 0, 0), out _);
        Renderer indicator = GameObject.Find("Location_Indicator").renderer;
        Host.Seconds(1f);
        // Pointing along +x is a yaw of 90 degrees; at 15 units the indicator alpha is 0.75 and
        // the arrow has scaled to 0.5 and moved in from 12 to about 6.
        Assert.Equal(90f, pointer.transform.eulerAngles.y, 1);
        Assert.Equal(0.75f, indicator.material.color.a, 1);
        Assert.Equal(0.5f, pointer.arrow.localScale.x, 1);
        Assert.InRange(pointer.arrow.localPosition.z, 5.8f, 6f);

        // Near the spot the indicator fades out.
        pointer.transform.position = new Vector3(10, 0, 0);
        // At 5 units from the spot one second fades the indicator to 0; back at 15 units it rises
        // past 0.5 again within a second.
        Host.Seconds(1f);
        Assert.Equal(0f, indicator.material.color.a, 1);
        pointer.transform.position = Vector3.zero;
        Host.Seconds(1f);
        Assert.True(indicator.material.color.a > 0.5f);

        // A wave counts as active while currentSpawnPoint is set; the manager is disabled so only
        // the test changes that value.
        level.spawnManager.currentSpawnPoint = Make("Wave").AddComponent<SpawnPoint>();
        level.spawnManager.enabled = false;
        Host.Seconds(1f);
        Assert.Equal(0f, indicator.material.color.a, 1);

        // An arrow in a level without its indicator, and a spot whose pivot has no arrow, remove
        // themselves and throw nothing.
        Host.Reset();
        // This pointer has no Location_Indicator and the bare Location_Pivot has no arrow; both
        // the pointer and the spot are expected to be destroyed.
        GameObject arrow = Make("Arrow Pivot");
        arrow.AddComponent<LocationPointer>();
        Make("Location_Pivot");
        GameObject spot = Make("Objective");
        spot.AddComponent<LocationSpot>();
        Host.Frames(2);
        Assert.False(arrow);
        Assert.False(spot);
    }

    [Fact]
    public void TriggersFireOnceTheirConditionHolds()
    {
        Level level = MakeLevel();
        GameObject[] guards = { Make("Guard 1"), Make("Guard 2") };
        GameObject gate = Make("Gate");
        GameObject bridge = Make("Bridge");
        // The bridge starts inactive so the trigger turning it on can be seen through
        // bridge.active.
        bridge.SetActiveRecursively(false);
        ObjectsDestroyedTrigger whenGuardsDie = Make("Guards Trigger").AddComponent<ObjectsDestroyedTrigger>();
        whenGuardsDie.theObjects = guards;
        whenGuardsDie.activateTheseObjects = new[] { bridge };
        whenGuardsDie.destroyTheseObjects = new[] { gate };
        // The chest prefab is created once when the guard trigger fires.
        whenGuardsDie.createTheseObjects = new[] { Host.Prefab(Make("Chest")) };
        Renderer[] torches = { Make("Torch 1").AddComponent<MeshRenderer>(), Make("Torch 2").AddComponent<MeshRenderer>() };
        // One torch starts disabled, so the renderer trigger waits until every torch is enabled.
        torches[1].enabled = false;
        GameObject door = Make("Door");
        RenderersEnabledTrigger whenLit = Make("Torch Trigger").AddComponent<RenderersEnabledTrigger>();
        whenLit.theObjects = torches;
        whenLit.destroyTheseObjects = new[] { door };
        // DestroyObjects is expected to have removed Debris within the first 3.5 seconds without
        // any condition.
        Make("Cleanup").AddComponent<DestroyObjects>().destroyOtherObject = Make("Debris");
        // 3.5 seconds with the guards alive and a torch off leave the gate and door standing.
        Host.Seconds(3.5f);
        Assert.True(gate);
        Assert.True(door);
        Assert.Null(GameObject.Find("Debris"));

        UnityEngine.Object.Destroy(guards[0]);
        UnityEngine.Object.Destroy(guards[1]);
        torches[1].enabled = true;
        // Within 2.6 seconds of both conditions holding, each trigger runs its actions and
        // destroys itself: the gate and door go, the bridge is active and exactly one chest
        // exists.
        Host.Seconds(2.6f);
        Assert.False(gate);
        Assert.True(bridge.active);
        Assert.Single(Host.Objects(), g => g.name == "Chest(Clone)");
        Assert.False(whenGuardsDie);
        Assert.False(door);
        Assert.False(whenLit);
    }

    [Fact]
    public void NinjaCheersAfterTheWait()
    {
        Level level = MakeLevel();
        NinjaSpeech speech = GameObject.Find("Ninja Speech").GetComponent<NinjaSpeech>();
        speech.victories = new[] { new AudioClip { name = "Victory!", length = 2f } };
        TriggerNinjaSpeech trigger = Make("Cheer").AddComponent<TriggerNinjaSpeech>();
        trigger.speechToTrigger = NinjaSpeechEnum.Victory;
        // The cheer is not active at 0.9 seconds but is by 1.1, so the trigger waits about one
        // second.
        Host.Seconds(0.9f);
        Assert.False(level.ui.speechActive);
        Host.Seconds(0.2f);
        Assert.True(level.ui.speechActive);
        Assert.Equal("Victory!", speech.audio.clip.name);
        // The trigger is destroyed once it has fired, and the speech ends after the 2 second clip.
        Assert.False(trigger);
        Host.Seconds(2f);
        Assert.False(level.ui.speechActive);
    }

    [Fact]
    public void LevelEndPausesShowsBothBannersAndCreatesItsEndObjects()
    {
        Level level = MakeLevel();
        GameObject end = Make("Level Complete");
        GameStatusUI status = end.AddComponent<GameStatusUI>();
        // The banners start with empty insets; the black overlay covers 480 by 320.
        status.theGUI = MakeButton("Banner", new Rect(0, 0, 0, 0));
        status.theGUI2 = MakeButton("Banner 2", new Rect(0, 0, 0, 0));
        status.theBlack = MakeButton("Black", new Rect(0, 0, 480, 320));
        // The overlay's texture is loaded from this Resources path on the first frame.
        Resources.assets["UI/Other/Black"] = new Texture2D { name = "Black" };
        // Ground is expected to come from MakeLevel and be destroyed once the screen reaches
        // black.
        status.destroyTheseObjectsOnBlack = new[] { Serializer.Fill(new destroyTheseObjects { objectNameToFind = "Ground" }) };
        status.createTheseObjectsOnDestroy = new[] { new DS_ObjectCreation { createObject = Host.Prefab(Make("Next Level Loader")) } };
        Host.Frame();
        Assert.True(ImmunityEngine.pauseGame);
        Assert.Equal("Black", status.theBlack.texture.name);

        // Timeline traced by the asserts: black at half alpha and Ground removed by 2.1 s, the
        // first banner at 256 by 256 centred on the origin by 3.1 s, the second by 4.1 s, the
        // first faded out and the end object created by 7.1 s, with the game still paused.
        Host.Seconds(2.1f);
        Assert.Equal(0.5f, status.theBlack.color.a);
        Assert.Null(GameObject.Find("Ground"));
        Host.Seconds(1f);
        Assert.Equal(new Rect(-128, -128, 256, 256), status.theGUI.pixelInset);
        Assert.Equal(0.5f, status.theGUI.color.a);
        Host.Seconds(1f);
        Assert.Equal(new Rect(-128, -128, 256, 256), status.theGUI2.pixelInset);
        // Before the last wait the end object does not exist yet, so it is created only after the
        // banners.
        Assert.Null(GameObject.Find("Next Level Loader(Clone)"));
        Host.Seconds(3f);
        Assert.Equal(0f, status.theGUI.color.a);
        Assert.NotNull(GameObject.Find("Next Level Loader(Clone)"));
        Assert.True(ImmunityEngine.pauseGame);
    }

    /// <summary>
    /// Builds a cutscene tagged FMV with a full-screen black overlay, a camera carrying a
    /// one-second clip that clamps at its end, a target transform and a one-second fade.
    /// </summary>
    static FMV_Manager MakeCutscene(string name)
    {
        GameObject go = Make(name);
        go.tag = "FMV";
        FMV_Manager fmv = go.AddComponent<FMV_Manager>();
        fmv.references.theBlack = MakeButton(name + " Black", new Rect(0, 0, 480, 320));
        GameObject camera = Make(name + " Camera");
        fmv.references.fmvCamera = camera.AddComponent<Camera>();
        fmv.references.fmvCamAnim = camera.AddComponent<Animation>();
        fmv.references.fmvCamAnim.AddClip(new AnimationClip { name = "Fly By", length = 1f }, "Fly By");
        fmv.references.newTarget = Make(name + " Target").transform;
        fmv.motion.setupAnimation.playMode = WrapMode.ClampForever;
        fmv.cameraFades.fadeDurationInSeconds = 1f;
        return fmv;
    }

    /// <summary>
    /// Adds the AudioListenerManager under the Engine object and the Controls UI that cutscenes
    /// hide; returns the listener holder so tests can read its target.
    /// </summary>
    static GameObject MakeCutsceneLevel()
    {
        GameObject engineAudio = Make("Audio", GameObject.Find("Engine").transform);
        engineAudio.AddComponent<AudioListenerManager>();
        Make("Controls UI");
        return engineAudio;
    }

    [Fact]
    public void AnimatedCutscenePausesFadesRunsTheCameraAndEnds()
    {
        Level level = MakeLevel();
        MakeCutsceneLevel();
        Camera main = GameObject.Find("Camera").camera;
        FMV_Manager fmv = MakeCutscene("Intro Cutscene");
        fmv.setup.hideControlsUI = true;
        fmv.setup.unhideControlsUiOnEnd = true;
        fmv.setup.unpauseOnEnd = true;
        fmv.setup.createObjectsAtEnd = new[] { Serializer.Fill(new DS_ObjectCreation { createObject = Host.Prefab(Make("Boss Intro")) }) };
        // The touch at (430, 50) during the wait starts an attack, which the cutscene must cut off
        // by pausing the game and clearing the attacking flag.
        Host.Seconds(0.8f);
        Host.Touch(TouchPhase.Began, new Vector2(430, 50));
        Host.Seconds(0.3f);
        Assert.True(ImmunityEngine.pauseGame);
        Assert.False(level.player.flags.attacking);
        Host.Seconds(0.42f);
        // Black sits at 0.4..0.5 part way through the one-second fade; the controls are gone and
        // the cutscene camera active, with the main camera switched off one frame later.
        Assert.InRange(fmv.references.theBlack.color.a, 0.4f, 0.5f);
        Assert.Null(GameObject.Find("Controls UI"));
        Assert.True(fmv.references.fmvCamera.gameObject.active);
        Host.Frame();
        Assert.False(main.enabled);
        Host.Seconds(0.6f);
        // The clip plays after the fade, and within 3 more seconds the cutscene ends: it destroys
        // itself, restores the main camera, unpauses, brings back the controls and creates its end
        // objects.
        Assert.True(fmv.references.fmvCamAnim.IsPlaying("Fly By"));
        Host.Seconds(3f);
        Assert.False(fmv);
        Assert.True(main.enabled);
        Assert.False(ImmunityEngine.pauseGame);
        Assert.NotNull(GameObject.Find("Controls UI"));
        Assert.NotNull(GameObject.Find("Boss Intro(Clone)"));

        // The attack the cutscene cut off leaves the stick free.
        Vector3 before = level.player.transform.position;
        // A touch that begins and moves 40 pixels is then taken as stick input and moves the
        // player more than half a unit over ten frames.
        Host.Touch(TouchPhase.Began, new Vector2(50, 50));
        Host.Frame();
        for (int i = 0; i < 10; i++) { Host.Touch(TouchPhase.Moved, new Vector2(50, 90)); Host.Frame(); }
        Assert.True(Vector3.Distance(before, level.player.transform.position) > 0.5f);
    }

    [Fact]
    public void OrbitCutsceneBindsTheListenerAndANewerCutsceneTakesOverAtBlack()
    {
        Level level = MakeLevel();
        GameObject listener = MakeCutsceneLevel();
        GameObject statue = Make("Statue");
        statue.transform.position = new Vector3(5, 0, 5);
        FMV_Manager orbit = MakeCutscene("Statue Cutscene");
        // Target mode orbits the statue found by name and loops without end; waitToStartInSeconds
        // 0 starts it at once.
        orbit.motion.useAnimation = false;
        orbit.motion.useTarget = true;
        orbit.motion.setupTarget.findTarget = "Statue";
        orbit.motion.setupTarget.infiniteLoop = true;
        orbit.setup.bindAudioListener = true;
        orbit.setup.waitToStartInSeconds = 0;
        Host.Seconds(1.5f);
        Assert.Same(statue.transform, orbit.motion.setupTarget.target);
        // Binding the listener points the AudioListenerManager at the cutscene's transform.
        Assert.Same(orbit.transform, listener.GetComponent<AudioListenerManager>().theTarget);
        Transform orbitCamera = orbit.references.fmvCamera.transform;
        Vector3 first = orbitCamera.position;
        Host.Seconds(1f);
        Assert.NotEqual(first, orbitCamera.position);
        Assert.Equal(0.2f, orbitCamera.position.y, 3);
        // The camera moves yet stays at height 0.2 and at the same distance from (5, 1, 5) as the
        // point (5, 0.2, 2): sqrt(0.8^2 + 3^2) ≈ 3.105, a fixed orbit radius.
        Assert.Equal(Vector3.Distance(new Vector3(5, 1, 5), new Vector3(5, 0.2f, 2)), Vector3.Distance(new Vector3(5, 1, 5), orbitCamera.position), 3);

        // Another cutscene with its own empty target name starts and takes over at black; it
        // stays once it has ended, and the game stays unpaused.
        FMV_Manager next = MakeCutscene("Ending Cutscene");
        // The new cutscene rebinds the listener within two frames, and 0.6 s later the orbit
        // cutscene is gone and the new camera active.
        next.setup.bindAudioListener = true;
        next.setup.unpauseOnEnd = true;
        // destroyOnEnd false keeps this cutscene after it ends.
        next.setup.destroyOnEnd = false;
        Host.Frames(2);
        Assert.Same(next.transform, listener.GetComponent<AudioListenerManager>().theTarget);
        Host.Seconds(0.6f);
        Assert.False(orbit);
        Assert.True(next.references.fmvCamera.gameObject.active);
        Host.Seconds(3f);
        Assert.True(next);
        Assert.False(ImmunityEngine.pauseGame);

        // A later cutscene runs without waiting on the one that has ended.
        FMV_Manager credits = MakeCutscene("Credits Cutscene");
        // Within 1.1 s it pauses and binds the listener; once it ends and destroys itself, the
        // listener target is null and the game unpauses.
        credits.setup.bindAudioListener = true;
        credits.setup.unpauseOnEnd = true;
        Host.Seconds(1.1f);
        Assert.True(ImmunityEngine.pauseGame);
        Assert.Same(credits.transform, listener.GetComponent<AudioListenerManager>().theTarget);
        Host.Seconds(3.5f);
        Assert.False(credits);
        Assert.Null(listener.GetComponent<AudioListenerManager>().theTarget);
        Assert.False(ImmunityEngine.pauseGame);
    }

    [Fact]
    public void CameraEasesTowardTheZoneAngles()
    {
        MakeEngine();
        GameObject rig = Make("Camera Rig");
        CameraZoneRotation zone = rig.AddComponent<CameraZoneRotation>();
        zone.to = Make("Camera Goal").transform;
        // RotationY and speed are static, so they are set on the type and shared by every
        // instance.
        CameraZoneRotation.RotationY = 90;
        CameraZoneRotation.speed = 1f;
        // Half a second in, the rig is between 20 and 80 degrees, easing rather than snapping;
        // after 5 more seconds both rig and goal sit at 90.
        Host.Seconds(0.5f);
        float halfway = rig.transform.eulerAngles.y;
        Assert.InRange(halfway, 20f, 80f);
        Host.Seconds(5f);
        Assert.Equal(90f, rig.transform.eulerAngles.y, 0);
        Assert.Equal(90f, zone.to.eulerAngles.y, 1);
    }
}
