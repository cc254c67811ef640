/*
 * Checks the small setup components that adjust a scene for the running build, from removal
 * filters to material, camera, prefs and GUI helpers. Each test builds objects through the shared
 * Scene helpers, sets component fields, advances Host by frames or seconds and asserts on the
 * resulting objects, materials, prefs and printed output. The first three tests call
 * MakeEngine(desktop: true) first so the components see a desktop build. Destroyed Unity objects
 * convert to false, so Assert.False on an object or component checks it was removed and
 * Assert.True that it survived.
 */
using System;
using UnityEngine;
using Xunit;

public class DeviceSetupTests : Scene
{
    [Fact]
    public void DeleteScriptsApplyTheirRuleForTheRunningBuild()
    {
        MakeEngine(desktop: true);
        GameObject desktopOnlyMobile = Make("Touch Hint");
        DeleteDependingOnDevice byDevice = desktopOnlyMobile.AddComponent<DeleteDependingOnDevice>();
        byDevice.desktopDelete = true;
        byDevice.deleteGameObjectOnEnd = true;
        // No flag is set on this one, so with default fields its object is expected to stay.
        GameObject kept = Make("Scenery");
        kept.AddComponent<DeleteDependingOnDevice>();
        GameObject androidOnly = Make("iOS Badge");
        androidOnly.AddComponent<DeleteOnDevicesSimple>().destroyOnAndroid = true;
        // Both resolution filters ask for a match; the test expects the 1024 by 600 one to remove
        // only its component and the 480 by 320 one to remove its whole object, so the running
        // screen is the latter.
        DeleteOnAndroidBuild otherResolution = Make("Tablet Frame").AddComponent<DeleteOnAndroidBuild>();
        otherResolution.matchResolution = true;
        otherResolution.xRes = 1024;
        otherResolution.yRes = 600;
        DeleteOnAndroidBuild thisResolution = Make("Phone Frame").AddComponent<DeleteOnAndroidBuild>();
        thisResolution.matchResolution = true;
        thisResolution.xRes = 480;
        thisResolution.yRes = 320;
        GameObject gizmo = Make("Spawn Gizmo");
        gizmo.AddComponent<SetupGizmos>();
        DebugPrint debugPrint = Make("Debug Marker").AddComponent<DebugPrint>();
        debugPrint.printAtStart = true;

        // Two frames give every component its start and a first update before anything is checked.
        Host.Frames(2);
        Assert.False(desktopOnlyMobile);
        Assert.True(kept);
        Assert.False(androidOnly);
        Assert.True(otherResolution.gameObject);
        // The object survives while its component is gone, which is how a non-matching filter is
        // told apart from a matching one.
        Assert.False(otherResolution);
        Assert.False(thisResolution.gameObject);
        Assert.True(gizmo);
        // The gizmo setup component removes itself but leaves its object in place.
        Assert.Null(gizmo.GetComponent<SetupGizmos>());
        Assert.Contains("DEBUG PRINT: Debug Marker exists at Start..", Printed);
        Assert.True(debugPrint);
    }

    [Fact]
    public void MaterialCameraAndEngineScriptsSetTheirValues()
    {
        MakeEngine(desktop: true);
        GameObject board = Make("Board");
        // The shared material starts at alpha 0.2, so the expected opaque grey shows the color was
        // replaced and not left as it was.
        Material shared = new Material { color = new Color(1, 1, 1, 0.2f) };
        board.AddComponent<MeshRenderer>().sharedMaterial = shared;
        board.AddComponent<ChangeShaderDependingOniPhone>().allBuildsHD = true;
        GameObject glass = Make("Glass");
        Material glassMaterial = new Material();
        glass.AddComponent<MeshRenderer>().sharedMaterial = glassMaterial;
        glass.AddComponent<ChangeShaderOnDesktop>().debug = true;
        GameObject ghost = Make("Ghost");
        Material ghostShared = new Material();
        ghost.AddComponent<MeshRenderer>().sharedMaterial = ghostShared;
        // MaterialDebug is checked through renderer.material, the per-renderer instance, while the
        // shared material must keep alpha 1, so the change must not reach other users of the
        // shared asset.
        ghost.AddComponent<MaterialDebug>();
        // Fog is switched on first so that turning it off can be observed.
        RenderSettings.fog = true;
        Make("Effects").AddComponent<DesktopSceneEffects>();
        ResizeGUITexture resize = Make("Small Button").AddComponent<ResizeGUITexture>();
        // The threshold is below the running screen width, so the resize branch runs.
        resize.resizeIfScreenWiderThan = 400;
        resize.newSizeX = 12;
        resize.newSizeY = 34;
        CameraDepth depth = Make("HUD Camera").AddComponent<CameraDepth>();
        depth.depth = 3;
        Make("Pauser").AddComponent<EnginePause>();
        DebugPlayerPrefs prefs = Make("Prefs").AddComponent<DebugPlayerPrefs>();
        // STALE is written before the component starts, and LIVES comes from setTheseKeys; the
        // expectations need the delete on start to happen before the keys are set, or LIVES would
        // be gone too.
        PlayerPrefs.SetInt("STALE", 1);
        prefs.deletePlayerPrefsOnStart = true;
        prefs.setTheseKeys = new[] { new DPP_Class { nameOfKey = "LIVES", saveString = true, stringValueOfKey = "5" } };

        Host.Frames(2);
        Assert.Equal("iPhone/Vertex Colored", shared.shader.name);
        Assert.Equal(new Color(0.5f, 0.5f, 0.5f, 1f), shared.color);
        Assert.Null(board.GetComponent<ChangeShaderDependingOniPhone>());
        Assert.Equal("Transparent/Specular", glassMaterial.shader.name);
        Assert.Equal(0.25f, ghost.renderer.material.color.a);
        Assert.Equal(1f, ghostShared.color.a);
        Assert.False(RenderSettings.fog);
        Assert.Equal(new Rect(12, 34, 0, 0), resize.guiTexture.pixelInset);
        Assert.Equal(3f, depth.camera.depth);
        Assert.True(ImmunityEngine.pauseGame);
        Assert.False(PlayerPrefs.HasKey("STALE"));
        Assert.Equal("5", PlayerPrefs.GetString("LIVES"));
    }

    [Fact]
    public void DesktopPositioningAnchorsTheElementAndItsChildren()
    {
        MakeEngine(desktop: true);
        GameObject hud = Make("Lives");
        desktopGuiPositioning positioning = hud.AddComponent<desktopGuiPositioning>();
        // Inset (10, 10, 100, 50) anchored Top_Right with 5 pixel spacing is expected at (375,
        // 265): 375 + 100 + 5 = 480 and 265 + 50 + 5 = 320, the screen edges.
        hud.guiTexture.pixelInset = new Rect(10, 10, 100, 50);
        positioning.location = dguiLocations.Top_Right;
        positioning.spaceX = 5;
        positioning.spaceY = 5;
        GUITexture icon = Make("Lives Icon").AddComponent<GUITexture>();
        icon.pixelInset = new Rect(20, 15, 16, 16);
        GUIText count = Make("Lives Count").AddComponent<GUIText>();
        count.pixelOffset = new Vector2(40, 30);
        // Children keep their offset from the parent: the parent moved by (365, 255), so the icon
        // goes from (20, 15) to (385, 270) and the text offset from (40, 30) to (405, 285).
        positioning.childObjects = new[] { new dguiLocationChildObjects { theGUITexture = icon }, new dguiLocationChildObjects { theGUIText = count } };

        Host.Frames(2);
        Assert.Equal(new Rect(375, 265, 100, 50), hud.guiTexture.pixelInset);
        Assert.Equal(new Rect(385, 270, 16, 16), icon.pixelInset);
        Assert.Equal(new Vector2(405, 285), count.pixelOffset);
    }

    [Fact]
    public void PlayerPrefsXStoresVectorsAndArrays()
    {
        // PlayerPrefsX runs without any scene: each value written is read back equal, including a
        // negative int, a zero and strings with spaces.
        PlayerPrefsX.SetVector3("SPAWN", new Vector3(1, 2.5f, -3));
        PlayerPrefsX.SetIntArray("SCORES", new[] { 3, 0, -7 });
        PlayerPrefsX.SetFloatArray("TIMES", new[] { 1.5f, 2.25f });
        PlayerPrefsX.SetStringArray("NAMES", new[] { "Hog King", "Pumpkin Head" });
        Assert.Equal(new Vector3(1, 2.5f, -3), PlayerPrefsX.GetVector3("SPAWN"));
        Assert.Equal(new[] { 3, 0, -7 }, PlayerPrefsX.GetIntArray("SCORES"));
        Assert.Equal(new[] { 1.5f, 2.25f }, PlayerPrefsX.GetFloatArray("TIMES"));
        Assert.Equal(new[] { "Hog King", "Pumpkin Head" }, PlayerPrefsX.GetStringArray("NAMES"));
        // A key never written reads back as Vector3.zero rather than failing.
        Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("MISSING"));
    }

    [Fact]
    public void GuiHelpersFollowBarLineAndAnimationSpeed()
    {
        GUITexture target = Make("Health Bar").AddComponent<GUITexture>();
        target.pixelInset = new Rect(100, 200, 60, 20);
        GUI_Follow follow = Make("Health Glow").AddComponent<GUI_Follow>();
        follow.guiTexture.pixelInset = new Rect(0, 0, 20, 10);
        // The glow is 20 by 10 and the target spans x 100..160 and y 200..220, so centering gives
        // (100 + 20, 200 + 5) = (120, 205).
        follow.follow = target;

        GUIHealthBar bar = Make("Loader").AddComponent<GUIHealthBar>();
        // Texture names are what the host records in its drawn list, which is how the two boxes
        // are found below.
        bar.progressBarEmpty = new Texture2D { name = "Empty" };
        bar.progressBarFull = new Texture2D { name = "Full" };

        VectorLine line = Make("Camera").AddComponent<VectorLine>();
        Make("Line Test").AddComponent<TestLine>();

        Animation animation = Make("Ninja").AddComponent<Animation>();
        animation.AddClip(new AnimationClip { name = "Run" }, "Run");
        AnimationSpeed speed = animation.gameObject.AddComponent<AnimationSpeed>();
        speed.animationTarget = animation;
        speed.speed = 2f;

        // The expectations that follow read Time.time after the run, so they compare against the
        // frame the run ended on.
        Host.Seconds(2f, 0.5f);
        Assert.Equal(new Rect(120, 205, 20, 10), follow.guiTexture.pixelInset);
        Assert.Equal(Time.time * 0.05f, bar.barDisplay);
        Assert.Contains("Box: Empty", Host.drawn);
        Assert.Contains("Box: Full", Host.drawn);
        // The clipping group width is the 60 pixel bar scaled by barDisplay, so a partial fill
        // shows as a partial width.
        Assert.Contains("Group: " + new Rect(0, 0, 60 * bar.barDisplay, 20), Host.drawn);
        // pulse uses the same expression the line is expected to follow, evaluated at the final
        // Time.time; the y coordinate stays at 0.5.
        float pulse = Mathf.Sin(Time.time) + 0.4f * Mathf.PI;
        Assert.Equal(0.5f + 0.25f * pulse, line.linePoints[0].x, 4);
        Assert.Equal(0.5f, line.linePoints[0].y, 4);
        // The speed set on AnimationSpeed is expected on the named clip's state.
        Assert.Equal(2f, animation["Run"].speed);
    }
}
