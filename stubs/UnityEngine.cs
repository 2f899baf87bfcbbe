// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement and the
// placeholder namespaces UnityEngine.Serialization and UnityEngine.EventSystems). Unity cannot be
// had here, so this is a plain, deterministic engine holding only the members the game's scripts
// and the host in play/ call. One frame is 1/30 s of simulated time; physics uses unrotated boxes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Runs a small deterministic engine in place of Unity. The host registers scene builders,
    /// loads one, sets the mouse and keys, and calls Engine.Frame. Each frame starts new scripts,
    /// sends FixedUpdate, moves rigidbodies and reports contacts, handles mouse drags, and sends
    /// Update. It then resumes coroutines, ticks tweens, sends LateUpdate, carries out delayed
    /// destroys and switches scenes. Scripts receive Awake, OnEnable, Start, OnDisable and physics
    /// messages by method name through reflection as objects are built, activated, cloned or
    /// destroyed. The math, transform, PlayerPrefs, UI and animation types mostly hold data whose
    /// ToString text describes their state.
    /// </summary>
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
        public static bool operator ==(Vector3 a, Vector3 b) => Dot(a - b, a - b) < 1e-10f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && this == v;
        public override int GetHashCode() => HashCode.Combine(x, y, z);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 d = target - current;
            float m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d / m * maxDistanceDelta;
        }
        /// <summary>
        /// Rounds to two places and drops trailing zeros, so 1 prints as 1 and 0.5 as 0.5; Unity's
        /// own ToString for vectors and colors prints a fixed number of decimals instead.
        /// </summary>
        internal static string F(float v) => (MathF.Round(v, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);
        public override string ToString() => "(" + F(x) + ", " + F(y) + ", " + F(z) + ")";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity => new Quaternion(0, 0, 0, 1);
        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
            a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Vector3 u = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(u, v);
            return v + q.w * t + Vector3.Cross(u, t);
        }
        public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            if (n == Vector3.zero) return identity;
            float h = angle * Mathf.Deg2Rad / 2, s = MathF.Sin(h);
            return new Quaternion(n.x * s, n.y * s, n.z * s, MathF.Cos(h));
        }
        // Unity's order: z first, then x, then y.
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
        public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            return Euler(-MathF.Asin(Math.Clamp(f.y, -1, 1)) * Mathf.Rad2Deg, MathF.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0);
        }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
        {
            float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, s = 1;
            if (d < 0) { d = -d; s = -1; }
            float wa = 1 - t, wb = t;
            if (d < 0.9995f)
            {
                float o = MathF.Acos(d);
                wa = MathF.Sin(wa * o) / MathF.Sin(o);
                wb = MathF.Sin(wb * o) / MathF.Sin(o);
            }
            wb *= s;
            Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
            float m = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
            return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
        }
        public Vector3 eulerAngles
        {
            get
            {
                float m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z), m12 = 2 * (y * z - w * x);
                float ex = MathF.Atan2(-m12, MathF.Sqrt(m10 * m10 + m11 * m11)), ey, ez = 0;
                if (MathF.Abs(m12) < 0.9999f)
                {
                    ey = MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                    ez = MathF.Atan2(m10, m11);
                }
                else ey = MathF.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
                return new Vector3(Wrap(ex * Mathf.Rad2Deg), Wrap(ey * Mathf.Rad2Deg), Wrap(ez * Mathf.Rad2Deg));
            }
        }
        static float Wrap(float a) { a %= 360; if (a < 0) a += 360; return a >= 359.995f ? 0 : a; }
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity, Deg2Rad = MathF.PI / 180, Rad2Deg = 180 / MathF.PI;
        public static float Clamp01(float v) => v < 0 ? 0 : v > 1 ? 1 : v;
        public static float Floor(float f) => MathF.Floor(f);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Sin(float f) => MathF.Sin(f);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => "RGBA(" + Vector3.F(r) + ", " + Vector3.F(g) + ", " + Vector3.F(b) + ", " + Vector3.F(a) + ")";
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Transform transform => collider?.transform;
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>();
        // Each new name gets the next user layer, from 8 on.
        public static int NameToLayer(string layerName)
        {
            // An unknown name is given a layer here, unlike Unity, where a name not defined in the
            // project gives -1.
            if (!layers.TryGetValue(layerName, out int l)) layers[layerName] = l = 8 + layers.Count;
            return l;
        }
    }

    public enum KeyCode { L, P, R, Escape }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// A fixed 1/30 s scaled by timeScale on every frame, FixedUpdate included, unlike Unity,
        /// where deltaTime follows real frame time and reads as the fixed timestep inside
        /// FixedUpdate.
        /// </summary>
        public static float deltaTime => Engine.Step * timeScale;
        public static float time => (float)Engine.time;
    }

    /// <summary>The host sets the mouse and keys before each frame; the scripts read them.</summary>
    public static class Input
    {
        static Vector3 position, lastPosition;
        static bool held, wasHeld;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), lastKeys = new HashSet<KeyCode>();
        public static Vector3 mousePosition => position;
        /// <summary>
        /// The button argument is ignored in all three mouse-button queries, so every button reads
        /// as the single button the host sets; Unity tracks each button apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => held && !wasHeld;
        public static bool GetMouseButton(int button) => held;
        public static bool GetMouseButtonUp(int button) => !held && wasHeld;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key) && !lastKeys.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !keys.Contains(key) && lastKeys.Contains(key);
        // The frame's horizontal mouse travel while the button is held.
        public static float GetAxis(string axisName) => axisName == "Mouse X" ? (position.x - lastPosition.x) * 0.1f : 0;
        public static void SetMouse(Vector3 screenPoint, bool button)
        {
            // While the button is up, lastPosition follows the mouse, so "Mouse X" reads 0;
            // Unity's mouse axes report movement with or without a button held.
            if (!held) lastPosition = screenPoint;
            position = screenPoint;
            held = button;
        }
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) keys.Add(key); else keys.Remove(key);
        }
        internal static void EndFrame()
        {
            lastPosition = position;
            wasHeld = held;
            lastKeys.Clear();
            lastKeys.UnionWith(keys);
        }
        internal static void Reset()
        {
            held = wasHeld = false;
            keys.Clear();
            lastKeys.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Has no effect in this stub, since a frame is always 1/30 s; in Unity it caps the real
        /// frame rate.
        /// </summary>
        public static int targetFrameRate;
        // The host ends after this frame.
        public static void Quit() => Engine.quitRequested = true;
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed constants in this stub; Unity's Screen.width and height report the current window
        /// or display size.
        /// </summary>
        public const int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Random
    {
        static System.Random generator = new System.Random(0);
        public static void InitState(int seed) => generator = new System.Random(seed);
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive > minInclusive ? generator.Next(minInclusive, maxExclusive) : minInclusive;
        /// <summary>
        /// NextDouble never reaches 1, so the maximum itself is never returned, unlike Unity, whose
        /// float Range includes it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    }

    /// <summary>Kept in memory, and written through to a file when the host names one.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        static string file;
        public static void Open(string path)
        {
            values.Clear();
            file = path;
            if (path == null || !File.Exists(path)) return;
            foreach (string[] p in File.ReadAllLines(path).Select(l => l.Split('\t')).Where(p => p.Length == 3))
                values[p[1]] = p[0] == "int" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[0] == "float" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
        }
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static void DeleteAll()
        {
            values.Clear();
            Save();
        }
        static void Set(string key, object value)
        {
            values[key] = value;
            // The file is rewritten on every set here; Unity keeps changes in memory until
            // PlayerPrefs.Save or the application quits.
            Save();
        }
        static string Text(object v) => v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : (string)v;
        static void Save()
        {
            if (file != null)
                File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t" + kv.Key + "\t" + Text(kv.Value)));
        }
        public static string Dump() => string.Join(Environment.NewLine, values.Select(kv => kv.Key + " = " + Text(kv.Value)));
    }

    public class PropertyAttribute : Attribute { }

    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    public class Object
    {
        string objectName;
        internal bool destroyed;
        public string name
        {
            get => this is Component c ? c.gameObject.name : objectName;
            set { if (this is Component c) c.gameObject.name = value; else objectName = value; }
        }
        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        internal Object Copy() => (Object)MemberwiseClone();

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Clone(source, null, map);
            foreach (Object o in map.Values) Engine.Remap(o, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.Wake(copy);
            return (T)map[original];
        }
        public static void Destroy(Object obj, float t = 0) => Engine.Doom(obj, t);
        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;
        public string tag = "Untagged";
        public int layer;
        public Transform transform => (Transform)components[0];
        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }
        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b) Engine.behaviours.Add(b);
        }
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            Attach(c);
            if (c is MonoBehaviour b && activeInHierarchy && !Engine.building) Engine.Live(b);
            return c;
        }
        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T t && !c.destroyed) return t;
            return default;
        }
        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy) Engine.Wake(this);
            else if (was && !activeInHierarchy) Engine.Sleep(this);
        }
        public bool CompareTag(string tag) => this.tag == tag;
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
        public void SendMessage(string methodName)
        {
            bool received = false;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) received |= Engine.Send(b, methodName);
            if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver!");
        }
        public override string ToString() => name + (activeInHierarchy ? " active" : activeSelf ? " hidden by its parent" : " inactive") + " position " + transform.position +
            " rotation " + transform.eulerAngles + string.Concat(components.Skip(1).Select(c => Environment.NewLine + "  " + c));
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
        public override string ToString() => GetType().Name;
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        public Transform parent => parentTransform;
        public void SetParent(Transform p, bool worldPositionStays)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (worldPositionStays) { position = pos; rotation = rot; }
        }
        public Transform GetChild(int index) => children[index];
        Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);
        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }
        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        internal Vector3 Scaled(Vector3 v) => Vector3.Scale(lossyScale, v);
        public Vector3 TransformPoint(Vector3 p) => position + rotation * Scaled(p);
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 s = lossyScale, v = Quaternion.Inverse(rotation) * (p - position);
            return new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        }
        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
        public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour b && !Engine.building)
                {
                    if (value) { if (gameObject.activeInHierarchy) Engine.Live(b); }
                    else Engine.Die(b);
                }
            }
        }
        public override string ToString() => GetType().Name + (enabled ? "" : " (disabled)");
    }

    public class Coroutine { }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, live, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.Run(this, routine);
        public void StopCoroutine(IEnumerator routine) => Engine.Stop(r => r.body == routine);
        // Stops only coroutines started by that name, and none is: StartCoroutine here takes no name.
        public void StopCoroutine(string methodName) { }
        public void StopAllCoroutines() => Engine.Stop(r => r.owner == this);
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy;
        public override string ToString() => GetType().Name + (enabled ? "" : " (disabled)") + (isTrigger ? " trigger" : "");
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;
        internal Vector3 Min => transform.position + transform.Scaled(center - size / 2);
        internal Vector3 Max => transform.position + transform.Scaled(center + size / 2);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool isKinematic;
        public override string ToString() => "Rigidbody velocity " + velocity + (useGravity ? " gravity" : "") + (isKinematic ? " kinematic" : "");
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public static class Physics
    {
        static bool Hit(Ray ray, BoxCollider c, out float distance)
        {
            // near starts at 0, so a ray whose origin lies inside a box hits it at distance 0;
            // Unity's raycasts do not report a collider that contains the ray's origin.
            float near = 0, far = float.PositiveInfinity;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            Vector3 mn = c.Min, mx = c.Max;
            float[] lo = { mn.x, mn.y, mn.z }, hi = { mx.x, mx.y, mx.z };
            for (int i = 0; i < 3; i++)
            {
                if (MathF.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < lo[i] || o[i] > hi[i]) { distance = 0; return false; }
                    continue;
                }
                float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
                near = MathF.Max(near, MathF.Min(a, b));
                far = MathF.Min(far, MathF.Max(a, b));
            }
            distance = near;
            return near <= far;
        }
        // The nearest collider on a masked layer, triggers included.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            foreach (BoxCollider c in Engine.Colliders())
                if ((layerMask & (1 << c.gameObject.layer)) != 0 && Hit(ray, c, out float d) && d <= maxDistance && (hitInfo.collider == null || d < hitInfo.distance))
                    hitInfo = new RaycastHit { collider = c, distance = d };
            return hitInfo.collider != null;
        }
        internal static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 amin = a.Min, amax = a.Max, bmin = b.Min, bmax = b.Max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        // The active camera tagged MainCamera.
        public static Camera main => Engine.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
        Vector3 Axis(float x, float y, float z) => transform.rotation * new Vector3(x, y, z);
        // Orthographic: the ray leaves the camera plane at the point and runs along the view.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float unit = orthographicSize / (Screen.height / 2f);
            return new Ray(transform.position + Axis(1, 0, 0) * ((pos.x - Screen.width / 2f) * unit) + Axis(0, 1, 0) * ((pos.y - Screen.height / 2f) * unit), Axis(0, 0, 1));
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float unit = orthographicSize / (Screen.height / 2f);
            return new Vector3(Screen.width / 2f + Vector3.Dot(d, Axis(1, 0, 0)) / unit, Screen.height / 2f + Vector3.Dot(d, Axis(0, 1, 0)) / unit, Vector3.Dot(d, Axis(0, 0, 1)));
        }
        public override string ToString() => base.ToString() + " size " + Vector3.F(orthographicSize);
    }

    public class Animator : Behaviour
    {
        readonly SortedDictionary<string, bool> bools = new SortedDictionary<string, bool>(StringComparer.Ordinal);
        /// <summary>
        /// Values are only stored for the host to read; no states or transitions run, unlike
        /// Unity's Animator.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        public override string ToString() => base.ToString() + string.Concat(bools.Select(kv => " " + kv.Key + "=" + kv.Value));
    }

    public class Animation : Behaviour
    {
        public string playing;
        public bool Play(string animation)
        {
            playing = animation;
            // Always reports success, unlike Unity, where Play returns false when no clip by that
            // name exists.
            return true;
        }
        public override string ToString() => base.ToString() + " playing " + playing;
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public override string ToString() => base.ToString() + " intensity " + Vector3.F(intensity);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying;
        /// <summary>
        /// withChildren is ignored and only this flag changes; Unity's Play and Stop also act on
        /// child systems by default and actually emit or stop particles.
        /// </summary>
        public void Play(bool withChildren = true) => isPlaying = true;
        public void Stop(bool withChildren = true) => isPlaying = false;
        public override string ToString() => "ParticleSystem" + (isPlaying ? " playing" : " stopped");
    }

    // Art is a blank placeholder: a sprite is its name.
    public class Sprite : Object
    {
        public override string ToString() => name;
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress { get; internal set; }
        public bool isDone { get; internal set; }
    }

    /// <summary>The frame loop and lifecycle; the host drives it.</summary>
    public static class Engine
    {
        public const float Step = 1f / 30;
        internal static double time, realTime;
        internal static int frame;
        internal static bool building;
        public static bool quitRequested;
        public static bool ended;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public double until; public bool real, dead; public int frame; }
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<(Object obj, double at)> doomed = new List<(Object, double)>();
        static HashSet<(BoxCollider, BoxCollider)> pairs = new HashSet<(BoxCollider, BoxCollider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Collider mouseTarget;

        public static void Reset()
        {
            Unload();
            time = realTime = frame = 0;
            Time.timeScale = 1;
            quitRequested = ended = false;
            SceneManager.active = SceneManager.pending = -1;
            PlayerPrefs.Open(null);
            Random.InitState(0);
            SoundManager.Reset();
            Input.Reset();
        }

        /// <summary>Any object of the scene by name, inactive ones too (for the host).</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name);

        public static void Load(int index)
        {
            Unload();
            building = true;
            SceneManager.scenes[index]();
            building = false;
            SceneManager.active = index;
            Console.WriteLine("scene " + index + " loaded");
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null) Wake(g);
            StartPending();
        }

        static void Unload()
        {
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent == null && g.activeInHierarchy) Sleep(g);
            foreach (GameObject g in objects) { g.destroyed = true; g.components.ForEach(c => c.destroyed = true); }
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            doomed.Clear();
            pairs.Clear();
            SceneManager.loading.Clear();
            DOTween.Clear();
            mouseTarget = null;
        }

        public static void Frame()
        {
            frame++;
            realTime += Step;
            time += Step * Time.timeScale;
            StartPending();
            // FixedUpdate runs exactly once per frame with the same step as Update; Unity runs it
            // on its own fixed timestep, zero or more times per frame.
            Each("FixedUpdate");
            PhysicsStep();
            Mouse();
            Each("Update");
            foreach (Routine r in routines.ToArray())
                if (!r.dead && r.frame != frame && (r.real ? realTime : time) + 1e-6 >= r.until) Resume(r);
            routines.RemoveAll(r => r.dead);
            DOTween.Tick(Time.deltaTime);
            Each("LateUpdate");
            foreach (var d in doomed.ToArray()) if (d.at <= time + 1e-6) { doomed.Remove(d); DestroyNow(d.obj); }
            SceneManager.Tick();
            Input.EndFrame();
            if (quitRequested) Quit();
        }

        /// <summary>Sends OnApplicationQuit and ends the game.</summary>
        public static void Quit()
        {
            Each("OnApplicationQuit", false);
            ended = true;
        }

        static void Each(string message, bool startedOnly = true)
        {
            foreach (MonoBehaviour b in behaviours.ToArray()) if (b.live && (b.started || !startedOnly)) Send(b, message);
        }

        static void StartPending()
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.live && !b.started) { b.started = true; Send(b, "Start"); }
        }

        static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out MethodInfo m))
                methods[(type, name)] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == name);
            return m;
        }

        /// <summary>Calls the method if the script has it; parameters get the argument or their defaults.</summary>
        internal static bool Send(MonoBehaviour b, string name, object arg = null)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Select((p, i) => i == 0 && arg != null ? arg
                : p.HasDefaultValue && p.DefaultValue != null ? p.DefaultValue
                : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
            try { m.Invoke(b, args); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
            return true;
        }

        static void Report(Exception e) => Console.WriteLine(e.GetType().Name + ": " + e.Message);

        internal static void Live(MonoBehaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.live && !b.destroyed && b.gameObject.activeInHierarchy) { b.live = true; Send(b, "OnEnable"); }
        }

        internal static void Die(MonoBehaviour b)
        {
            if (b.live) { b.live = false; Send(b, "OnDisable"); }
        }

        internal static void Wake(GameObject g)
        {
            if (building || !g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) Live(b);
            foreach (Transform t in g.transform.children.ToArray()) Wake(t.gameObject);
        }

        // The object left the hierarchy's active part: OnDisable, and its coroutines end.
        internal static void Sleep(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray())
            {
                Die(b);
                Stop(r => r.owner == b);
            }
            foreach (Transform t in g.transform.children.ToArray()) Sleep(t.gameObject);
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator body)
        {
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Resume(r);
            return new Coroutine();
        }

        internal static void Stop(Func<Routine, bool> which)
        {
            foreach (Routine r in routines) if (which(r)) r.dead = true;
        }

        static void Resume(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more || r.owner.destroyed) { r.dead = true; return; }
            r.frame = frame;
            object wait = r.body.Current;
            r.real = wait is WaitForSecondsRealtime;
            // Any other yielded value, a nested IEnumerator or Coroutine included, waits only one
            // frame here; Unity would wait until a yielded coroutine finishes.
            r.until = wait is WaitForSeconds s ? time + s.seconds : wait is WaitForSecondsRealtime w ? realTime + w.seconds : 0;
        }

        internal static void Doom(Object obj, float delay) => doomed.Add((obj, time + delay));

        static void DestroyNow(Object obj)
        {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g)
            {
                if (g.activeInHierarchy) Sleep(g);
                foreach (Transform t in g.transform.children.ToArray()) DestroyNow(t.gameObject);
                g.transform.SetParent(null, false);
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
                behaviours.RemoveAll(b => b.gameObject == g);
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour b) { Die(b); Stop(r => r.owner == b); behaviours.Remove(b); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name + (parent == null ? "(Clone)" : "")) { tag = source.tag, layer = source.layer };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.SetParent(parent, false);
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
            {
                Component k = (Component)c.Copy();
                if (k is MonoBehaviour b) b.awoken = b.live = b.started = false;
                copy.Attach(k);
                map[c] = k;
            }
            foreach (Transform t in source.transform.children) Clone(t.gameObject, copy.transform, map);
            return copy;
        }

        // Fields of a copied script that point into the copied object point at the copies.
        internal static void Remap(Object o, Dictionary<Object, Object> map)
        {
            if (!(o is MonoBehaviour)) return;
            for (Type t = o.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.GetValue(o) is Object v && map.TryGetValue(v, out Object m)) f.SetValue(o, m);
        }

        internal static List<BoxCollider> Colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<BoxCollider>()).Where(c => c.enabled).ToList();

        static void Message(GameObject g, string name, object arg)
        {
            if (!g.activeInHierarchy) return;
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToArray()) if (b.awoken) Send(b, name, arg);
        }

        // Bodies move, stopping at solid colliders; then each pair with a Rigidbody on one side
        // reports its trigger or collision messages.
        static void PhysicsStep()
        {
            var touching = new HashSet<(BoxCollider, BoxCollider)>();
            List<BoxCollider> all = Colliders();
            foreach (Rigidbody body in objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody>()).Where(r => r != null && !r.isKinematic).ToList())
            {
                if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
                Vector3 before = body.transform.position;
                body.transform.position = before + body.velocity * Time.deltaTime;
                touching.UnionWith(Hits(body, all));
                if (touching.Any(p => p.Item1.gameObject == body.gameObject || p.Item2.gameObject == body.gameObject))
                {
                    // It comes to rest against what it hit, at the nearest free point on its way,
                    // so the next frame's step touches again and the contact stays.
                    Vector3 free = before, blocked = body.transform.position;
                    for (int i = 0; i < 10; i++)
                    {
                        body.transform.position = (free + blocked) / 2;
                        if (Hits(body, all).Any()) blocked = body.transform.position; else free = body.transform.position;
                    }
                    body.transform.position = free;
                    body.velocity = Vector3.zero;
                }
            }
            // Colliders come in object order, so each pair is already in Key's order.
            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    BoxCollider a = all[i], b = all[j];
                    if (a.gameObject != b.gameObject && (a.GetComponent<Rigidbody>() != null || b.GetComponent<Rigidbody>() != null)
                        && (touching.Contains((a, b)) || Physics.Overlap(a, b)))
                        now.Add((a, b));
                }
            foreach (var (a, b) in now)
            {
                if (!a.Live || !b.Live) continue;
                bool trigger = a.isTrigger || b.isTrigger;
                if (!pairs.Contains((a, b)))
                {
                    if (trigger) Pair(a, b, "OnTriggerEnter");
                    else if (Dynamic(a) || Dynamic(b))
                    {
                        Message(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                        Message(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                    }
                }
                else if (trigger) Pair(a, b, "OnTriggerStay");
            }
            foreach (var (a, b) in pairs)
                if (!now.Contains((a, b)) && a.Live && b.Live && (a.isTrigger || b.isTrigger)) Pair(a, b, "OnTriggerExit");
            pairs = now;
        }

        // The pairs of the body's solid colliders with the other solid colliders they overlap.
        static IEnumerable<(BoxCollider, BoxCollider)> Hits(Rigidbody body, List<BoxCollider> all) =>
            from a in all where a.gameObject == body.gameObject && !a.isTrigger
            from b in all where b.gameObject != body.gameObject && !b.isTrigger && Physics.Overlap(a, b)
            select Key(a, b);

        static (BoxCollider, BoxCollider) Key(BoxCollider a, BoxCollider b) => objects.IndexOf(a.gameObject) <= objects.IndexOf(b.gameObject) ? (a, b) : (b, a);
        static bool Dynamic(Collider c) => c.GetComponent<Rigidbody>() is Rigidbody r && !r.isKinematic;

        static void Pair(BoxCollider a, BoxCollider b, string message)
        {
            Message(a.gameObject, message, b);
            if (a.Live && b.Live) Message(b.gameObject, message, a);
        }

        // The collider under the mouse at the press gets OnMouseDrag on each later frame while held,
        // OnMouseUp at release.
        static void Mouse()
        {
            Camera cam = Camera.main;
            // No OnMouseDown is sent at the press, unlike Unity, which sends it to the collider
            // under the mouse.
            if (Input.GetMouseButtonDown(0))
                mouseTarget = cam != null && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out RaycastHit hit, Mathf.Infinity, ~0) ? hit.collider : null;
            if (mouseTarget == null || mouseTarget.destroyed || Input.GetMouseButtonDown(0)) return;
            if (Input.GetMouseButton(0)) Message(mouseTarget.gameObject, "OnMouseDrag", null);
            else if (Input.GetMouseButtonUp(0))
            {
                Message(mouseTarget.gameObject, "OnMouseUp", null);
                mouseTarget = null;
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public override string ToString() => base.ToString() + " color " + color;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// A plain field with no clamping here; Unity's fillAmount property clamps the value to 0
        /// to 1.
        /// </summary>
        public float fillAmount = 1;
        public override string ToString() => base.ToString() + " sprite " + sprite + " fill " + Vector3.F(fillAmount);
    }

    public class Text : Graphic
    {
        public string text = "";
        public override string ToString() => base.ToString() + " text \"" + text + "\"";
    }

    public class Slider : Behaviour
    {
        float current;
        // What the Inspector wires to the slider; a new value fires it.
        public Action<float> onValueChanged = delegate { };
        public float value
        {
            get => current;
            set
            {
                if (current == value) return;
                // The value is not clamped here; Unity clamps it to the slider's minValue to
                // maxValue range, 0 to 1 by default.
                current = value;
                onValueChanged(value);
            }
        }
        public override string ToString() => base.ToString() + " value " + Vector3.F(value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The host registers each scene's builder here, in build order.</summary>
        public static readonly List<Action> scenes = new List<Action>();
        internal static int active = -1, pending = -1;
        internal static readonly List<AsyncOperation> loading = new List<AsyncOperation>();
        public static Scene GetActiveScene() => new Scene { buildIndex = active };
        public static void LoadScene(int sceneBuildIndex) => pending = sceneBuildIndex;
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var op = new AsyncOperation { scene = sceneBuildIndex };
            loading.Add(op);
            return op;
        }
        // Progress climbs to 0.9 over three frames; the next frame builds the scene.
        internal static void Tick()
        {
            foreach (AsyncOperation op in loading.ToArray())
            {
                if (op.progress < 0.9f) op.progress = MathF.Min(0.9f, op.progress + 0.3f);
                else { loading.Remove(op); op.isDone = true; pending = op.scene; }
            }
            if (pending >= 0)
            {
                int i = pending;
                pending = -1;
                Engine.Load(i);
            }
        }
    }
}

namespace UnityEngine.Serialization
{
    public class FormerlySerializedAsAttribute : Attribute
    {
        /// <summary>
        /// The old name is dropped, so nothing is renamed; Unity uses it to load values saved under
        /// the field's old name.
        /// </summary>
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// An empty body: no UI input events are dispatched, unlike Unity's EventSystem.
    /// </summary>
    public class EventSystem : Behaviour { }
}
