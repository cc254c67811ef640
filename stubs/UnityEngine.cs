// Stand-in for the Unity engine (namespace UnityEngine): a plain, headless engine with only the types
// and members that the game scripts call. Nothing is rendered and there is no real physics; the frame
// loop that calls the scripts lives in Host.cs, which is the host's part and no Unity type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // ---------------------------------------------------------------- objects

    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        internal bool keepOnLoad;

        public virtual string name { get { return objectName; } set { objectName = value ?? ""; } }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object other ? this == other : o == null && destroyed; }
        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object o) { Destroy(o, 0f); }
        public static void Destroy(Object o, float t)
        {
            if (!IsNull(o)) Host.QueueDestroy(o, Time.time + t);
        }
        public static void DestroyImmediate(Object o) { if (!IsNull(o)) o.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            if (go != null) foreach (Transform t in go.transform.SelfAndDescendants()) t.gameObject.keepOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (original is GameObject go) return go.Clone();
            // With several components of the same type on the object, the copy of the first one is
            // returned, unlike Unity, which returns the copy of the component passed in.
            if (original is Component c) return c.gameObject.Clone().GetComponent(c.GetType());
            // Other objects become a shallow field copy that keeps the original's name, unlike
            // Unity, which adds "(Clone)" to the name.
            return (Object)original.MemberwiseClone();
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Instantiate(original);
            Transform t = o is GameObject g ? g.transform : (o as Component)?.transform;
            // Position and rotation are set only after the copy exists, so a copy made during a
            // frame has already run Awake at the original's place, unlike Unity, where Awake sees
            // the given position.
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }

    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name)
        {
            this.name = name;
            AddComponent(typeof(Transform));
            Host.Register(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            // On deactivation every awoken component below gets OnDisable, even one already
            // disabled or under an inactive child, unlike Unity, which calls it only for
            // behaviours that were enabled and active.
            if (value) Host.Wake(this);
            else foreach (Transform t in transform.SelfAndDescendants()) foreach (Component c in t.gameObject.components.ToArray()) Host.Disabled(c);
        }
        public void SetActiveRecursively(bool value)
        {
            foreach (Transform t in transform.SelfAndDescendants()) t.gameObject.activeSelf = value;
            if (value) Host.Wake(this);
            else foreach (Transform t in transform.SelfAndDescendants()) foreach (Component c in t.gameObject.components.ToArray()) Host.Disabled(c);
        }

        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(r.type) == null) AddComponent(r.type);
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            c.name = name;
            Serializer.Fill<object>(c);
            components.Add(c);
            Host.Added(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        public Component GetComponent(string type) { return components.FirstOrDefault(c => !c.destroyed && c.GetType().Name == type); }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public GUIText guiText { get { return GetComponent<GUIText>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public void SendMessage(string method) { SendMessage(method, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value) { SendMessage(method, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string method, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && !c.destroyed) received |= Host.Call(mb, method, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.Log("SendMessage " + method + " has no receiver!");
        }
        public void BroadcastMessage(string method, object value = null)
        {
            foreach (Transform t in transform.SelfAndDescendants())
                t.gameObject.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in Host.Objects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool fits = true;
                for (int i = parts.Length - 2; i >= 0 && fits; i--)
                {
                    t = t.parent;
                    fits = t != null && t.name == parts[i];
                }
                if (fits && (!path.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.Objects().Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
        }

        /// <summary>
        /// Neither OnDisable nor OnDestroy is called for the destroyed components, unlike Unity,
        /// which calls both.
        /// </summary>
        internal override void DestroyNow()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.DestroyNow();
            foreach (Component c in components) c.destroyed = true;
            transform.SetParentInternal(null);
            destroyed = true;
            Host.Unregister(this);
        }

        internal GameObject Clone()
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CloneTree(this, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component src) Host.CopyFields(src, (Component)pair.Value, map);
            foreach (var pair in map) if (pair.Value is Component c) Host.Added(c);
            return copy;
        }
        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            var copy = new GameObject(src.name + (src.transform.parent == null ? "(Clone)" : ""));
            map[src] = copy;
            copy.tag = src.tag; copy.layer = src.layer; copy.activeSelf = src.activeSelf;
            map[src.transform] = copy.transform;
            foreach (Component c in src.components.Skip(1))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType());
                cc.gameObject = copy; cc.name = copy.name;
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in src.transform.children)
                CloneTree(child.gameObject, map).transform.SetParentInternal(copy.transform);
            return copy;
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject != null ? gameObject.name : base.name; } set { if (gameObject != null) gameObject.name = value; else base.name = value; } }

        public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Component GetComponent(string type) { return gameObject.GetComponent(type); }

        public Renderer renderer { get { return gameObject.renderer; } }
        public GUITexture guiTexture { get { return gameObject.guiTexture; } }
        public GUIText guiText { get { return gameObject.guiText; } }
        public Animation animation { get { return gameObject.animation; } }
        public AudioSource audio { get { return gameObject.audio; } }
        public Camera camera { get { return gameObject.camera; } }
        public Collider collider { get { return gameObject.collider; } }

        public void SendMessage(string method) { gameObject.SendMessage(method); }
        public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
        public void SendMessage(string method, object value, SendMessageOptions options) { gameObject.SendMessage(method, value, options); }
        public void BroadcastMessage(string method, object value = null) { gameObject.BroadcastMessage(method, value); }

        internal override void DestroyNow()
        {
            // Destroying a Transform destroys its whole object, unlike Unity, which refuses to
            // destroy a Transform and logs an error.
            if (this is Transform) { gameObject.DestroyNow(); return; }
            destroyed = true;
            // The component leaves without OnDisable or OnDestroy, unlike Unity.
            gameObject.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                // OnDisable also comes while the object is inactive, unlike Unity, which sends it
                // only while the object is active.
                if (value) Host.Enabled(this); else Host.Disabled(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public bool useGUILayout = true;
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public static void print(object message) { Debug.Log(message); }

        /// <summary>
        /// On an inactive object the routine still runs to its first yield and is stopped at the
        /// next frame, unlike Unity, which refuses to start it and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartCoroutine(this, routine); }
        public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal bool done;
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }


    // What Unity's serializer does for an object of a scene (the host may also fill the data it
    // builds as a scene would hold it): public fields of [Serializable] class
    // types are created, arrays are empty and strings are "" (not null), recursively.
    public static class Serializer
    {
        public static T Fill<T>(T target) { Fill(target, 0); return target; }

        static void Fill(object target, int depth)
        {
            if (depth > 6) return;
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || f.GetValue(target) != null) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(target, "");
                else if (t.IsArray) f.SetValue(target, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(t));
                else if (IsUserData(t))
                {
                    object value = Activator.CreateInstance(t);
                    Fill(value, depth + 1);
                    f.SetValue(target, value);
                }
            }
        }

        static bool IsUserData(Type t)
        {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
                && (t.Namespace == null || !t.Namespace.StartsWith("System")) && t.GetConstructor(Type.EmptyTypes) != null;
        }
    }

    // ---------------------------------------------------------------- transform

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent { get { return parentTransform; } set { SetParentInternal(value, true); } }
        internal void SetParentInternal(Transform p, bool keepWorld = false)
        {
            Vector3 pos = position; Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            // World scale is not kept on reparenting, unlike Unity, where the parent setter
            // adjusts localScale as well.
            if (keepWorld) { position = pos; rotation = rot; }
        }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }
        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }
        public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }

        public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 local = Quaternion.Inverse(rotation) * (p - position);
            Vector3 s = lossyScale;
            return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
        }
        public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) { LookAt(target.position); }
        public void LookAt(Vector3 target)
        {
            Vector3 d = target - position;
            if (d.sqrMagnitude > 0) rotation = Quaternion.LookRotation(d);
        }

        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        internal IEnumerable<Transform> SelfAndDescendants()
        {
            yield return this;
            foreach (Transform c in children.ToArray())
                foreach (Transform d in c.SelfAndDescendants()) yield return d;
        }
    }


    // ---------------------------------------------------------------- math

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static bool operator ==(Vector2 a, Vector2 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override bool Equals(object o) { return o is Vector2 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode(); }
        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 down { get { return new Vector3(0, -1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public static Vector3 right { get { return new Vector3(1, 0, 0); } }
        public float this[int i]
        {
            get { return i == 0 ? x : i == 1 ? y : z; }
            set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
        }
        public float sqrMagnitude { get { return x * x + y * y + z * z; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        /// <summary>
        /// Vectors count as equal when closer than about 3.2e-5, the square root of 1e-9, a looser
        /// tolerance than Unity's 1e-5.
        /// </summary>
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-9f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static Vector3 MoveTowards(Vector3 a, Vector3 b, float step)
        {
            Vector3 d = b - a; float m = d.magnitude;
            return m <= step || m == 0 ? b : a + d / m * step;
        }
        public override bool Equals(object o) { return o is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        public override string ToString() { return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2f * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
        public static Quaternion Inverse(Quaternion q)
        {
            float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (n == 0) return identity;
            return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
        }
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            axis = axis.normalized;
            double h = angle * Mathf.Deg2Rad / 2;
            float s = (float)Math.Sin(h);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(h));
        }
        // Unity's order: z, then x, then y.
        public static Quaternion Euler(Vector3 e)
        {
            return AngleAxis(e.y, Vector3.up) * AngleAxis(e.x, Vector3.right) * AngleAxis(e.z, Vector3.forward);
        }
        public static Quaternion Euler(float x, float y, float z) { return Euler(new Vector3(x, y, z)); }
        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, u = this * Vector3.up;
                float pitch = (float)Math.Asin(Mathf.Clamp(-f.y, -1, 1)) * Mathf.Rad2Deg;
                float yaw = (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg;
                Vector3 upNoRoll = Euler(pitch, yaw, 0) * Vector3.up, rightNoRoll = Euler(pitch, yaw, 0) * Vector3.right;
                float roll = (float)Math.Atan2(Vector3.Dot(u, -rightNoRoll), Vector3.Dot(u, upNoRoll)) * Mathf.Rad2Deg;
                return new Vector3(Mathf.Repeat(pitch, 360), Mathf.Repeat(yaw, 360), Mathf.Repeat(roll, 360));
            }
            set { this = Euler(value); }
        }
        public static Quaternion LookRotation(Vector3 forward) { return LookRotation(forward, Vector3.up); }
        /// <summary>
        /// The up argument is ignored and the result has no roll, unlike Unity, which turns the
        /// rotation's up toward the given vector.
        /// </summary>
        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            forward = forward.normalized;
            if (forward.sqrMagnitude == 0) return identity;
            float yaw = (float)Math.Atan2(forward.x, forward.z) * Mathf.Rad2Deg;
            float pitch = (float)Math.Asin(Mathf.Clamp(-forward.y, -1, 1)) * Mathf.Rad2Deg;
            return Euler(pitch, yaw, 0);
        }
        public static float Dot(Quaternion a, Quaternion b) { return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w; }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            float d = Dot(a, b);
            if (d < 0) { b = new Quaternion(-b.x, -b.y, -b.z, -b.w); d = -d; }
            if (d > 0.9995f) return Lerp(a, b, t);
            double th = Math.Acos(d), s = Math.Sin(th);
            float wa = (float)(Math.Sin((1 - t) * th) / s), wb = (float)(Math.Sin(t * th) / s);
            return new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
        }
        public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
        {
            t = Mathf.Clamp01(t);
            if (Dot(a, b) < 0) b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
            Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
            float n = (float)Math.Sqrt(Dot(q, q));
            return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
        }
        public static bool operator ==(Quaternion a, Quaternion b) { return Math.Abs(Dot(a, b)) > 0.999999f; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }
        public override bool Equals(object o) { return o is Quaternion q && this == q; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode() ^ w.GetHashCode(); }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float xMin { get { return x; } set { width += x - value; x = value; } }
        public float yMin { get { return y; } set { height += y - value; y = value; } }
        public float xMax { get { return x + width; } set { width = value - x; } }
        public float yMax { get { return y + height; } set { height = value - y; } }
        public Vector2 center { get { return new Vector2(x + width / 2, y + height / 2); } }
        public bool Contains(Vector2 p) { return p.x >= xMin && p.x < xMax && p.y >= yMin && p.y < yMax; }
        public bool Contains(Vector3 p) { return Contains((Vector2)p); }
        public static bool operator ==(Rect a, Rect b) { return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height; }
        public static bool operator !=(Rect a, Rect b) { return !(a == b); }
        public override bool Equals(object o) { return o is Rect r && this == r; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() ^ width.GetHashCode() ^ height.GetHashCode(); }
        public override string ToString() { return "(x:" + x + ", y:" + y + ", width:" + width + ", height:" + height + ")"; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0, 1); } }
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object o) { return o is Color c && this == c; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() ^ b.GetHashCode() ^ a.GetHashCode(); }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public static class Mathf
    {
        public const float PI = (float)Math.PI;
        public const float Infinity = float.PositiveInfinity;
        public const float Deg2Rad = PI / 180f;
        public const float Rad2Deg = 180f / PI;
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Floor(float f) { return (float)Math.Floor(f); }
        public static float Min(float a, float b) { return a < b ? a : b; }
        public static float Clamp(float v, float min, float max) { return v < min ? min : v > max ? max : v; }
        public static int Clamp(int v, int min, int max) { return v < min ? min : v > max ? max : v; }
        public static float Clamp01(float v) { return Clamp(v, 0, 1); }
        public static float MoveTowards(float current, float target, float step)
        {
            return Math.Abs(target - current) <= step ? target : current + Math.Sign(target - current) * step;
        }
        public static float Repeat(float t, float length) { return t - Floor(t / length) * length; }
    }

    public static class Random
    {
        /// <summary>
        /// The fixed seed gives the same sequence on every run, unlike Unity, whose generator is
        /// seeded differently at each start.
        /// </summary>
        static readonly System.Random rng = new System.Random(1);
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
    }

    // ---------------------------------------------------------------- time, screen, application

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }
    public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

    public static class Screen
    {
        public static int width = 480;
        public static int height = 320;
        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
        public static int sleepTimeout;
        public static bool showCursor = true;
    }

    public static class SystemInfo
    {
        public static string deviceModel = "PC";
        public static string deviceName = "headless";
        /// <summary>
        /// A fixed identifier, the same on every run, unlike Unity, which gives one per device.
        /// </summary>
        public static string deviceUniqueIdentifier = "0000";
        public static string operatingSystem = "Linux";
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
    public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, Unknown }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static bool isEditor;
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
        public static bool runInBackground;
        public static string loadedLevelName { get; internal set; } = "";
        internal static string levelToLoad;
        // What OpenURL and Quit asked for, kept for the host to read.
        public static readonly List<string> openedURLs = new List<string>();
        public static bool quitRequested;

        public static void LoadLevel(string name) { levelToLoad = name; }
        /// <summary>
        /// No browser opens; the URL is only printed and kept.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); openedURLs.Add(url); }
        /// <summary>
        /// The program keeps running; Quit only sets quitRequested for the host to read, unlike
        /// Unity, whose player ends.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void DrawLine(Vector3 a, Vector3 b) { }
    }

    public static class Gizmos
    {
        public static void DrawIcon(Vector3 center, string name) { }
    }

    public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }

    public static class QualitySettings
    {
        public static QualityLevel currentLevel = QualityLevel.Good;
    }

    public static class RenderSettings
    {
        public static bool fog;
    }

    // ---------------------------------------------------------------- player prefs and resources

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory only and lost when the process ends, unlike Unity, which saves player
        /// prefs to disk.
        /// </summary>
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); }
        public static void DeleteAll() { values.Clear(); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value ?? ""; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
    }

    public static class Resources
    {
        // Assets the host registered under their Resources path.
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
        public static void UnloadUnusedAssets() { }
    }

    // ---------------------------------------------------------------- input

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public float deltaTime;
        public int tapCount;
        public TouchPhase phase;
    }

    public enum KeyCode { None, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, A = 97, D = 100, E = 101, Q = 113, S = 115, W = 119, UpArrow = 273, DownArrow, RightArrow, LeftArrow, RightShift = 303, LeftShift, RightControl, LeftControl, Mouse0 = 323 }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static readonly HashSet<string> keysHeld = new HashSet<string>();
        internal static readonly HashSet<string> keysDown = new HashSet<string>();
        internal static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];

        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static DeviceOrientation deviceOrientation = DeviceOrientation.Unknown;

        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch GetTouch(int i) { return touchList[i]; }
        public static bool anyKey { get { return keysHeld.Count > 0 || mouseHeld.Any(b => b); } }
        public static bool anyKeyDown { get { return keysDown.Count > 0 || mouseDown.Any(b => b); } }

        internal static string KeyName(KeyCode k)
        {
            switch (k)
            {
                case KeyCode.Escape: return "escape";
                case KeyCode.Space: return "space";
                case KeyCode.Return: return "return";
                case KeyCode.LeftControl: return "left ctrl";
                case KeyCode.RightControl: return "right ctrl";
                case KeyCode.LeftShift: return "left shift";
                case KeyCode.RightShift: return "right shift";
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                default: return k.ToString().ToLower();
            }
        }
        public static bool GetKey(string name) { return keysHeld.Contains(name); }
        public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
        public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(KeyName(key)); }
        /// <summary>
        /// The button name is read as the name of a held key, with no Input Manager mapping, unlike
        /// Unity, which looks the name up among its configured buttons.
        /// </summary>
        public static bool GetButton(string name) { return keysHeld.Contains(name); }
        public static bool GetMouseButton(int b) { return mouseHeld[b]; }
        public static bool GetMouseButtonDown(int b) { return mouseDown[b]; }
        public static bool GetMouseButtonUp(int b) { return mouseUp[b]; }
    }

    // ---------------------------------------------------------------- assets

    public class Texture : Object
    {
        public int width = 64;
        public int height = 64;
    }
    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }
    public class Font : Object { public Material material; }
    public class Shader : Object
    {
        /// <summary>
        /// Any name gives a new shader, even an unknown one, unlike Unity, which gives null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public Shader shader;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; mainTexture = source.mainTexture; shader = source.shader; }
    }

    public class AudioClip : Object
    {
        public float length = 1f;
    }

    public class AnimationClip : Object
    {
        public float length = 1f;
        public WrapMode wrapMode;
    }

    public class GUISkin : Object { }

    // ---------------------------------------------------------------- components

    public class Renderer : Component
    {
        Material own, shared;
        public bool enabled = true;
        public Material sharedMaterial { get { return shared; } set { shared = value; own = null; } }
        public Material material
        {
            get
            {
                // The copy keeps the shared material's name, unlike Unity, which adds "
                // (Instance)"; as in Unity, sharedMaterial then gives the copy.
                if (own == null && shared != null) own = shared = new Material(shared);
                return own;
            }
            set { own = shared = value; }
        }
    }
    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }

    public class Light : Behaviour { }
    public class AudioListener : Behaviour { }
    public class GUILayer : Behaviour { }

    public class GUIElement : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
        public Rect pixelInset;
        public bool HitTest(Vector3 screenPoint)
        {
            Vector3 p = transform.position;
            // The size comes from pixelInset alone; the transform's scale, which Unity adds in
            // units of the screen size, is ignored.
            Rect r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return enabled && gameObject.activeInHierarchy && r.Contains(screenPoint);
        }
        public bool HitTest(Vector2 screenPoint) { return HitTest((Vector3)screenPoint); }
    }


    public class GUIText : GUIElement
    {
        public string text = "";
        public Vector2 pixelOffset;
        public Material material = new Material();
        public Font font;
    }


    public class Camera : Behaviour
    {
        public float depth;
        public float fieldOfView = 60f;

        public static Camera main
        {
            get { return Host.AllComponents().OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera"); }
        }

        // A perspective ray through a screen pixel.
        public Ray ScreenPointToRay(Vector3 p)
        {
            float tan = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
            float aspect = (float)Screen.width / Screen.height;
            float nx = (p.x / Screen.width * 2 - 1) * tan * aspect, ny = (p.y / Screen.height * 2 - 1) * tan;
            // The ray starts at the camera's position, unlike Unity, where it starts on the near
            // clip plane.
            return new Ray(transform.position, transform.TransformDirection(new Vector3(nx, ny, 1)));
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        internal float playedUntil = -1f;
        internal bool playing;

        public bool isPlaying
        {
            get
            {
                if (playing && !loop && Time.time >= playedUntil) playing = false;
                return playing;
            }
        }
        /// <summary>
        /// Playing lasts clip.length seconds of scaled game time whatever the pitch, unlike Unity,
        /// whose sound runs in real time at the pitch's rate; nothing is heard.
        /// </summary>
        public void Play() { playing = clip != null; playedUntil = Time.time + (clip != null ? clip.length : 0); }
        public void Stop() { playing = false; }
        /// <summary>
        /// Only prints the clip's name; nothing plays and the volume is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) Debug.Log("Sound: " + c.name); }
    }

    public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float time;
        public float speed = 1f;
        public float weight;
        public bool enabled;
        public int layer;
        public WrapMode wrapMode;
        internal float fadeOut;   // weight lost a second while a cross-fade stops this state
        public float length { get { return clip != null ? clip.length : 1f; } }
        public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        internal List<AnimationState> states = new List<AnimationState>();
        public AnimationClip clip;
        public WrapMode wrapMode;
        public bool playAutomatically = true;

        // The default clip starts when the object wakes.
        void Awake() { if (playAutomatically && clip != null) Play(clip.name); }

        public AnimationState this[string name] { get { return states.FirstOrDefault(s => s.name == name); } }
        public IEnumerator GetEnumerator() { return states.ToList().GetEnumerator(); }
        public bool isPlaying { get { return states.Any(s => s.enabled); } }

        public void AddClip(AnimationClip c, string name)
        {
            RemoveClip(name);
            states.Add(new AnimationState { name = name, clip = c, wrapMode = c.wrapMode != WrapMode.Default ? c.wrapMode : wrapMode });
            if (clip == null) clip = c;
        }
        public void RemoveClip(string name) { states.RemoveAll(s => s.name == name); }

        public bool Play() { return clip != null && Play(clip.name); }
        public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
        public bool Play(string name, PlayMode mode)
        {
            AnimationState s = this[name];
            if (s == null) return false;
            foreach (AnimationState o in states)
                if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) Halt(o);
            Begin(s);
            return true;
        }
        // The clips of the layer faded out go on playing while their weight falls to 0 over 0.3 s.
        public void CrossFade(string name)
        {
            AnimationState s = this[name];
            if (s == null) return;
            foreach (AnimationState o in states)
                if (o != s && o.enabled && o.fadeOut == 0 && o.layer == s.layer) o.fadeOut = o.weight / 0.3f;
            // The new clip starts at full weight at once, unlike Unity, which fades it in over the
            // same 0.3 seconds.
            Begin(s);
        }
        public void Rewind() { foreach (AnimationState s in states) s.time = 0; }
        public void Rewind(string name) { AnimationState s = this[name]; if (s != null) s.time = 0; }
        public void Stop(string name) { AnimationState s = this[name]; if (s != null) Halt(s); }
        // A clip that is already playing goes on from where it is.
        static void Begin(AnimationState s) { if (!s.enabled) s.time = 0; s.enabled = true; s.weight = 1; s.fadeOut = 0; }
        static void Halt(AnimationState s) { s.enabled = false; s.weight = 0; s.time = 0; s.fadeOut = 0; }
        public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }

        /// <summary>
        /// Only the states' time and weight change; nothing on the object moves, unlike Unity,
        /// which samples the clips onto it.
        /// </summary>
        internal void Advance(float dt)
        {
            foreach (AnimationState s in states.Where(s => s.enabled))
            {
                s.time += dt * s.speed;
                WrapMode mode = s.wrapMode == WrapMode.Default ? wrapMode : s.wrapMode;
                if (s.fadeOut > 0) s.weight -= s.fadeOut * dt;
                if ((mode == WrapMode.Once || mode == WrapMode.Default) && s.time >= s.length || s.fadeOut > 0 && s.weight <= 0) Halt(s);
            }
        }
    }

    // ---------------------------------------------------------------- physics

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
        public Vector3 GetPoint(float d) { return origin + direction * d; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    // An axis-aligned box around the transform (rotation is not followed).
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal Vector3 Min { get { return transform.position + center - Vector3.Scale(size, transform.lossyScale) / 2; } }
        internal Vector3 Max { get { return transform.position + center + Vector3.Scale(size, transform.lossyScale) / 2; } }

        internal bool Raycast(Ray ray, float maxDistance, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float tmin = 0, tmax = maxDistance;
            Vector3 min = Min, max = Max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ray.direction[i]) < 1e-6f)
                {
                    if (ray.origin[i] < min[i] || ray.origin[i] > max[i]) return false;
                    continue;
                }
                float t1 = (min[i] - ray.origin[i]) / ray.direction[i], t2 = (max[i] - ray.origin[i]) / ray.direction[i];
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
                tmin = Math.Max(tmin, t1); tmax = Math.Min(tmax, t2);
                if (tmin > tmax) return false;
            }
            // A ray that starts inside the box hits it at distance 0, unlike Unity, which reports
            // no hit for a collider that contains the ray's origin.
            hit.distance = tmin; hit.point = ray.GetPoint(tmin); hit.collider = this;
            return true;
        }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, -1); }
        public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
        {
            hit = new RaycastHit();
            bool found = false;
            // Only box colliders can be hit; other collider types are never found, unlike Unity,
            // which tests every collider.
            foreach (BoxCollider box in Host.AllComponents().OfType<BoxCollider>())
            {
                if (!box.enabled || !box.gameObject.activeInHierarchy || (layerMask & (1 << box.gameObject.layer)) == 0) continue;
                if (box.Raycast(ray, distance, out RaycastHit h) && (!found || h.distance < hit.distance)) { hit = h; found = true; }
            }
            return found;
        }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(new Ray(origin, direction), out hit, Mathf.Infinity, -1); }
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }
    }

    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    // Moves its transform; it stands on the top of the box colliders under it.
    public class CharacterController : Collider
    {
        public float stepOffset = 0.3f;
        public Vector3 velocity { get; private set; }
        public bool isGrounded { get; private set; }

        public CollisionFlags Move(Vector3 motion)
        {
            Vector3 from = transform.position, to = from + motion;
            isGrounded = false;
            // Only the ground below is tested, so sideways or upward motion passes through boxes,
            // unlike Unity, which stops the controller at walls and ceilings.
            if (motion.y <= 0)
            {
                Ray down = new Ray(new Vector3(to.x, from.y + stepOffset, to.z), Vector3.down);
                foreach (BoxCollider box in Host.AllComponents().OfType<BoxCollider>())
                {
                    if (!box.enabled || box.isTrigger || box.gameObject == gameObject || !box.gameObject.activeInHierarchy) continue;
                    if (box.Raycast(down, stepOffset - motion.y + 0.01f, out RaycastHit hit) && hit.point.y >= to.y - 0.01f)
                    {
                        to.y = hit.point.y;
                        isGrounded = true;
                    }
                }
            }
            transform.position = to;
            velocity = Time.deltaTime > 0 ? (to - from) / Time.deltaTime : Vector3.zero;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }

        public bool SimpleMove(Vector3 speed)
        {
            // The y of speed is kept, unlike Unity, which ignores it; gravity here adds a fixed
            // fall of 9.81 times deltaTime on each call.
            Move(speed * Time.deltaTime + Physics.gravity * Time.deltaTime);
            return isGrounded;
        }
    }

    public class WWW
    {
        public string url;
        public WWW(string url) { this.url = url; Debug.Log("WWW: " + url); }
        /// <summary>
        /// Answers at once, so no download time passes, unlike Unity, where isDone stays false
        /// while loading.
        /// </summary>
        public bool isDone { get { return true; } }
        // Only an address that is not a whole URL fails.
        public string error { get { return Uri.IsWellFormedUriString(url, UriKind.Absolute) ? null : "Malformed URL: " + url; } }
        // No network is reached: a blank placeholder texture.
        public Texture2D texture { get { return new Texture2D(57, 57) { name = url }; } }
    }

    // ---------------------------------------------------------------- immediate-mode GUI

    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

    public sealed class GUILayoutOption { }

    // What OnGUI draws is kept for the host; a control that the host pressed by its text answers true.
    public static class GUI
    {
        public static GUISkin skin;
        public static Color color = Color.white;
        public static int depth;

        internal static bool Control(string kind, string text, Texture image = null)
        {
            string shown = !string.IsNullOrEmpty(text) ? text : image != null ? image.name : "";
            Host.drawn.Add(kind + ": " + shown);
            if (kind != "Button" || shown == "" || !Host.pressed.Contains(shown)) return false;
            Host.pressed.Remove(shown);
            return true;
        }

        public static void Label(Rect r, string text) { Control("Label", text); }
        public static void Label(Rect r, Texture image) { Control("Label", null, image); }
        public static void Box(Rect r, string text) { Control("Box", text); }
        public static void Box(Rect r, Texture image) { Control("Box", null, image); }
        public static void Box(Rect r, Texture image, string style) { Control("Box", null, image); }
        public static bool Button(Rect r, string text) { return Control("Button", text); }
        public static void DrawTexture(Rect r, Texture image) { DrawTexture(r, image, ScaleMode.StretchToFill); }
        public static void DrawTexture(Rect r, Texture image, ScaleMode mode, bool alphaBlend = true, float aspect = 0f)
        {
            Control("Texture", null, image);
            if (image != null) Host.drawn.Add("Texture rect: " + image.name + " " + r);
        }
        /// <summary>
        /// No clip or offset is applied, so controls inside keep their own rects, unlike Unity,
        /// which places them relative to the group.
        /// </summary>
        public static void BeginGroup(Rect r) { Host.drawn.Add("Group: " + r); }
        public static void EndGroup() { }
    }

    public static class GUILayout
    {
        public static void Label(string text, params GUILayoutOption[] o) { GUI.Control("Label", text); }
        public static void Label(Texture image, params GUILayoutOption[] o) { GUI.Control("Label", null, image); }
        public static bool Button(string text, params GUILayoutOption[] o) { return GUI.Control("Button", text); }
        public static bool Toggle(bool value, string text, params GUILayoutOption[] o) { return GUI.Control("Button", text) ? !value : value; }
        public static float HorizontalSlider(float value, float min, float max, params GUILayoutOption[] o)
        {
            Host.drawn.Add("Slider: " + value);
            // Only the first slider drawn after SetSlider takes the value, and with none set the
            // value comes back unchanged, unlike Unity, where the slider follows the mouse.
            if (Host.sliderValue.HasValue) { value = Mathf.Clamp(Host.sliderValue.Value, min, max); Host.sliderValue = null; }
            return value;
        }
        public static void BeginArea(Rect r) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] o) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] o) { }
        public static void EndVertical() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }
        public static GUILayoutOption MaxWidth(float w) { return new GUILayoutOption(); }
        public static GUILayoutOption MinHeight(float h) { return new GUILayoutOption(); }
    }

    // ---------------------------------------------------------------- legacy device API

    public enum iPhoneGeneration { Unknown, iPhone, iPhone3G, iPhone3GS, iPodTouch1Gen, iPodTouch2Gen, iPodTouch3Gen, iPad1Gen, iPhone4, iPodTouch4Gen }
    public enum LocationServiceStatus { Stopped, Initializing, Running, Failed }
    public enum iPhoneMovieControlMode { Full, Minimal, CancelOnInput, Hidden }

    public static class iPhoneSettings
    {
        public static iPhoneGeneration generation = iPhoneGeneration.Unknown;
        public static bool locationServiceEnabledByUser;
        public static LocationServiceStatus locationServiceStatus = LocationServiceStatus.Stopped;
    }

    public static class iPhoneKeyboard
    {
        public static bool autorotateToPortrait = true;
        public static bool autorotateToPortraitUpsideDown = true;
        public static bool autorotateToLandscapeLeft = true;
        public static bool autorotateToLandscapeRight = true;
    }

    public static class iPhoneUtils
    {
        public static readonly List<string> playedMovies = new List<string>();
        /// <summary>
        /// Returns at once, unlike Unity, which pauses the game while the movie plays.
        /// </summary>
        public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode)
        {
            Debug.Log("iPhoneUtils.PlayMovie: " + path + " (" + controlMode + ")");
            playedMovies.Add(path);
        }
    }
}
