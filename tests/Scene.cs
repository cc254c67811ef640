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

    // The Engine as a level holds it, with its settings left as set in the inspector.
    protected static ImmunityEngine MakeEngine(bool desktop = true)
    {
        ImmunityEngine engine = Make("Engine").AddComponent<ImmunityEngine>();
        engine.build.thisBuildIsForDesktops = desktop;
        return engine;
    }
}
