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

public abstract class Scene : IDisposable
{
    static readonly List<KeyValuePair<FieldInfo, object>> startValues = new List<KeyValuePair<FieldInfo, object>>();
    static readonly List<FieldInfo> collections = new List<FieldInfo>();
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    static Scene()
    {
        foreach (Assembly a in new[] { typeof(ImmunityEngine).Assembly, typeof(Host).Assembly })
            foreach (Type t in a.GetTypes().Where(t => !t.IsGenericTypeDefinition))
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.IsLiteral) continue;
                    if (!f.IsInitOnly) startValues.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
                    else if (f.GetValue(null) is IList || f.GetValue(null) is IDictionary) collections.Add(f);
                }
            }
    }

    protected Scene()
    {
        foreach (var pair in startValues) pair.Key.SetValue(null, pair.Value);
        foreach (FieldInfo f in collections)
            if (f.GetValue(null) is IList list && !(list is Array)) list.Clear();
            else if (f.GetValue(null) is IDictionary dictionary) dictionary.Clear();
        Host.Reset();
        Console.SetOut(output);
    }

    public void Dispose() { Console.SetOut(console); }

    // What the scripts printed so far.
    protected string Printed { get { return output.ToString(); } }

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
        Camera camera = Camera.main;
        Vector3 local = world - camera.transform.position;
        float tan = Mathf.Sin(camera.fieldOfView * 0.5f * Mathf.Deg2Rad) / Mathf.Cos(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
        float aspect = (float)Screen.width / Screen.height;
        return new Vector2((local.x / local.z / (tan * aspect) + 1) / 2 * Screen.width, (local.y / local.z / tan + 1) / 2 * Screen.height);
    }

    // A flat object with a box collider, as a tappable 3D tile.
    protected static GameObject MakeTile(string name, Vector3 position)
    {
        GameObject tile = Make(name);
        tile.transform.position = position;
        tile.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        tile.AddComponent<BoxCollider>().size = new Vector3(2, 2, 0.1f);
        return tile;
    }

    protected static GUITexture MakeButton(string name, Rect inset)
    {
        GUITexture button = Make(name).AddComponent<GUITexture>();
        button.pixelInset = inset;
        return button;
    }

    // The Engine as a level holds it, with its settings left as set in the inspector.
    protected static ImmunityEngine MakeEngine(bool desktop = true)
    {
        ImmunityEngine engine = Make("Engine").AddComponent<ImmunityEngine>();
        engine.build.thisBuildIsForDesktops = desktop;
        return engine;
    }
}
