// Test helper: every test starts from a clean scene, with the engine's and the scripts' static
// state back at its start values. Tests run one at a time since that state is shared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of every test class. Its static constructor snapshots static state once per run. Its
/// instance constructor, which xUnit runs for each test, puts that state back, resets Host and
/// captures console output until Dispose.
/// </summary>
public abstract class Scene : IDisposable
{
    /// <summary>
    /// Each writable static field, paired with the value it held right after its class constructor
    /// ran.
    /// </summary>
    static readonly List<KeyValuePair<FieldInfo, object>> startValues = new List<KeyValuePair<FieldInfo, object>>();
    /// <summary>
    /// Readonly static fields that hold a list or dictionary; the reference cannot be reassigned,
    /// so these are emptied instead of restored.
    /// </summary>
    static readonly List<FieldInfo> collections = new List<FieldInfo>();
    /// <summary>
    /// Collects whatever is written to the console while a test runs.
    /// </summary>
    readonly StringWriter output = new StringWriter();
    /// <summary>
    /// The console writer in place when the test object is made; Dispose puts it back.
    /// </summary>
    readonly TextWriter console = Console.Out;

    static Scene()
    {
        // Scans the scripts' assembly and the one holding Host. Open generic types are skipped,
        // since their static fields cannot be read without type arguments.
        foreach (Assembly a in new[] { typeof(ImmunityEngine).Assembly, typeof(Host).Assembly })
            foreach (Type t in a.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                // Forcing each class constructor first makes the snapshot hold initialised values,
                // not defaults that a later first use would overwrite.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    // Constants are compiled in and cannot be set.
                    if (f.IsLiteral) continue;
                    // Readonly fields that hold neither a list nor a dictionary are left
                    // untouched.
                    if (!f.IsInitOnly) startValues.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
                    else if (f.GetValue(null) is IList || f.GetValue(null) is IDictionary) collections.Add(f);
                }
            }
    }

    protected Scene()
    {
        // Only the reference is put back; an object that a field pointed to at start keeps any
        // changes made to it.
        foreach (var pair in startValues) pair.Key.SetValue(null, pair.Value);
        // Arrays are IList too but are skipped, so a readonly array keeps its elements.
        foreach (FieldInfo f in collections)
            if (f.GetValue(null) is IList list && !(list is Array)) list.Clear();
            else if (f.GetValue(null) is IDictionary dictionary) dictionary.Clear();
        Host.Reset();
        // From here on, every console write lands in output until Dispose, which xUnit calls after
        // each test.
        Console.SetOut(output);
    }

    public void Dispose() { Console.SetOut(console); }

    // What the scripts printed so far.
    protected string Printed { get { return output.ToString(); } }

    /// <summary>
    /// A null parent leaves the object at the scene root.
    /// </summary>
    protected static GameObject Make(string name, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.parent = parent;
        return go;
    }

    // The main camera at the origin, looking along +z.
    protected static Camera MakeCamera()
    {
        Camera camera = Make("Main Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        return camera;
    }

    // Where a point in front of the main camera shows on the screen.
    protected static Vector2 ScreenPointOf(Vector3 world)
    {
        // Uses the camera's position but not its rotation, so the result holds only for a camera
        // looking along +z, as MakeCamera leaves it. The point needs a positive local z.
        Camera camera = Camera.main;
        Vector3 local = world - camera.transform.position;
        // Sine over cosine of half the vertical field of view is its tangent; for example, 60°
        // gives tan 30° ≈ 0.577.
        float tan = Mathf.Sin(camera.fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float aspect = (float)Screen.width / Screen.height;
        // Divides by depth, also divides x by the aspect, and maps −1..1 onto the screen size. At
        // 800 x 480 and 60°, a point at (1, 0, 5) gives 0.2 / (0.577 × 1.667) ≈ 0.208, so x ≈
        // 1.208 / 2 × 800 ≈ 483, while a point straight ahead lands at (400, 240).
        return new Vector2((local.x / local.z / (tan * aspect) + 1) / 2 * Screen.width, (local.y / local.z / tan + 1) / 2 * Screen.height);
    }

    // A flat object with a box collider, as a tappable 3D tile.
    protected static GameObject MakeTile(string name, Vector3 position)
    {
        GameObject tile = Make(name);
        tile.transform.position = position;
        tile.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        // A 2 x 2 box, 0.1 deep, gives taps a surface to hit.
        tile.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.1f);
        return tile;
    }

    protected static GUITexture MakeButton(string name, Rect inset)
    {
        GUITexture button = Make(name).AddComponent<GUITexture>();
        button.pixelInset = inset;
        return button;
    }

    // A level as the game's levels hold it: ground, spawn, camera, joystick, HUD, the player with
    // its animations, the ninja's voice and the spawn manager.
    protected class Level
    {
        /// <summary>
        /// Handles to the pieces that tests drive or inspect; MakeLevel fills them in.
        /// </summary>
        public PlayerController player;
        public UI_Controller ui;
        public Controls controls;
        public GUITexture attackButton, jumpButton, kunaiButton, specialButton;
        public SpawnManager spawnManager;
        public GameObject kunaiPrefab;
    }

    protected static Level MakeLevel()
    {
        var level = new Level();
        // An engine is made only when none named Engine exists, so a test may call MakeEngine
        // first with its own settings. Only an engine made here gets the Game Over prefab.
        if (GameObject.Find("Engine") == null) MakeEngine(desktop: false).gameOverPrefab = Host.Prefab(Make("Game Over"));
        GameObject ground = Make("Ground");
        // A 20 x 1 x 20 box centred half a unit down, so its top is at y 0 and its edges are at
        // ±10 on x and z.
        ground.transform.position = new Vector3(0, -0.5f, 0);
        ground.AddComponent<BoxCollider>().size = new Vector3(20, 1, 20);
        Make("01 - Default Spawn");
        GameObject camera = Make("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // Placed 5 up and 10 behind the origin.
        camera.transform.position = new Vector3(0, 5, -10);
        level.controls = Make("Controls").AddComponent<Controls>();
        // The stick area is 60 x 60 from (20, 20); the four button insets below sit to its right
        // in two rows.
        level.controls.guiTexture.pixelInset = new Rect(20, 20, 60, 60);
        level.attackButton = MakeButton("Attack Button", new Rect(400, 20, 60, 60));
        level.jumpButton = MakeButton("Jump Button", new Rect(330, 20, 60, 60));
        level.kunaiButton = MakeButton("Kunai Button", new Rect(400, 90, 60, 60));
        level.specialButton = MakeButton("Special Button", new Rect(330, 90, 60, 60));
        level.ui = Make("The UI").AddComponent<UI_Controller>();
        level.ui.attackButton = level.attackButton;
        level.ui.jumpButton = level.jumpButton;
        level.ui.kunaiButton = level.kunaiButton;
        level.ui.specialButton = level.specialButton;
        level.ui.controls = level.controls.guiTexture;
        level.ui.iphoneLivesAndCoins = Make("Lives").AddComponent<GUIText>();
        level.ui.retinaLivesAndCoins = Make("Retina Lives").AddComponent<GUIText>();
        level.ui.desktopLivesAndCoins = Make("Desktop Lives").AddComponent<GUIText>();
        level.spawnManager = Make("SpawnManager").AddComponent<SpawnManager>();
        NinjaSpeech speech = Make("Ninja Speech").AddComponent<NinjaSpeech>();
        // One clip each, so the death and extra-life clip names are fixed for the tests.
        speech.deaths = new[] { new AudioClip { name = "Ninja Down" } };
        speech.extraLives = new[] { new AudioClip { name = "One More" } };

        GameObject go = Make("Player");
        // Every reference the player scripts read is wired by hand below; the CharacterController
        // is taken from the player object rather than added here.
        PlayerController player = level.player = go.AddComponent<PlayerController>();
        go.AddComponent<CameraRelativeControl>();
        GameObject mesh = Make("Ninja Mesh", go.transform);
        Animation animation = mesh.AddComponent<Animation>();
        PlayerAnimationNames names = player.animationNames;
        // Every clip name the player may play is added as a 1-second clip under its own name, so
        // lookups by these names find a state.
        foreach (string clip in new[] { names.animationIdle, names.animationRun, names.animationJump, names.animationJumpLand, names.animationJumpAttack,
            names.animationFalling, names.animationStartedFalling, names.animationHit, names.animationHit2, names.animationAttack1, names.animationAttack2,
            names.animationAttack3, names.animationAttack4, names.animationAttack5, names.animationAttack6, names.animationAttack7, names.animationAttack8,
            names.animationAttack9, names.animationAttack12, names.animationAttack13, names.animationAttack15, names.animationAttackRun,
            names.animationAttackKunai, names.animationAttackSpecial, names.animationDazed, names.animationDeath })
            animation.AddClip(new AnimationClip { name = clip, length = 1f }, clip);
        player.references.theCharacter = go.GetComponent<CharacterController>();
        player.references.crc = go.GetComponent<CameraRelativeControl>();
        player.references.animationTarget = animation;
        player.references.thisTransform = go.transform;
        player.references.normalPlayerMaterial = new Material { name = "Ninja" };
        player.references.stealthPlayerMaterial = new Material { name = "Ninja Stealth" };
        player.references.playerRenderer = mesh.AddComponent<SkinnedMeshRenderer>();
        player.references.playerRenderer.sharedMaterial = player.references.normalPlayerMaterial;
        player.references.stealthUI = Make("Stealth UI").AddComponent<MeshRenderer>();
        player.references.ninjaSenseUI = Make("Ninja Sense UI").AddComponent<MeshRenderer>();
        GameObject special = Make("Special Effect", go.transform);
        player.references.specialRenderer = special.AddComponent<MeshRenderer>();
        special.AddComponent<AudioSource>().clip = new AudioClip { name = "Spin" };
        Kunai kunai = player.references.kunai = Make("Kunai Launcher", go.transform).AddComponent<Kunai>();
        // The same prefab is kept on the Level, and tests count clones of it by name.
        kunai.kunaiPrefab = level.kunaiPrefab = Host.Prefab(Make("Thrown Kunai"));
        player.references.jumpAttackTarget = Make("Jump Attack Target").transform;
        player.references.jumpAttackSFX = Host.Prefab(Make("Jump Attack Whoosh"));
        return level;
    }

    // The Engine as a level holds it, with its settings left as set in the inspector.
    protected static ImmunityEngine MakeEngine(bool desktop = true)
    {
        // Desktop defaults to true here, but MakeLevel passes false.
        ImmunityEngine engine = Make("Engine").AddComponent<ImmunityEngine>();
        engine.build.thisBuildIsForDesktops = desktop;
        return engine;
    }
}
