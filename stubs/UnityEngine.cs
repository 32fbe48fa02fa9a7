// Stand-in for the Unity engine (UnityEngine), written from the calls of the scripts in src/:
// the scene of GameObjects and components, messages by name, a frame loop with coroutines, input
// given by the host, a plain box physics (no physics engine) and the math types. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal virtual bool Dead => destroyed;
        public virtual string name { get; set; }
        public override string ToString() => name;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.Dead, bn = b is null || b.Dead;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b ? this == b : o == null && Dead;
        public override int GetHashCode() => base.GetHashCode();

        public static T FindAnyObjectByType<T>() where T : Object =>
            Engine.Live<T>().FirstOrDefault();

        // Clones the object with its children and components; references inside the copy point at the copy.
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Clone(original as GameObject ?? ((Component)(Object)original).gameObject, map);
            copy.name += "(Clone)";
            foreach (var c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var n)) f.SetValue(c, n);
            copy.transform.position = position;
            copy.transform.rotation = rotation.normalized;
            Engine.Wake(copy);
            return (T)map[original];
        }

        static GameObject Clone(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name) { tag = src.tag, layer = src.layer, active = src.active };
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            foreach (var c in src.comps.Skip(1))
            {
                var n = (Component)c.MemberwiseClone();
                n.gameObject = g;
                n.awake = false;
                if (n is MonoBehaviour m) m.started = false;
                g.comps.Add(n);
                map[c] = n;
            }
            foreach (var k in src.transform.kids)
            {
                // Linked directly: the copy wakes only once all of it is remapped.
                var kid = Clone(k.gameObject, map).transform;
                kid.p = g.transform;
                g.transform.kids.Add(kid);
            }
            return g;
        }

        /// <summary>
        /// Destruction takes effect at once, in this call, whereas Unity waits until the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is Component c) { c.destroyed = true; c.gameObject.comps.Remove(c); return; }
            var g = (GameObject)o;
            g.transform.p?.kids.Remove(g.transform);
            foreach (var d in g.Tree()) { d.destroyed = true; Engine.all.Remove(d); }
        }
    }

    public class GameObject : Object
    {
        internal List<Component> comps = new();
        internal bool active = true;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            comps.Add(new Transform { gameObject = this });
            Engine.all.Add(this);
        }
        public Transform transform => (Transform)comps[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.p == null || transform.p.gameObject.activeInHierarchy);
        /// <summary>
        /// Only Awake is sent, to components not yet woken; Unity also sends OnEnable and
        /// OnDisable, which this stub never sends.
        /// </summary>
        public void SetActive(bool value) { active = value; Engine.Wake(this); }
        public bool CompareTag(string t) => tag == t;
        internal IEnumerable<GameObject> Tree() => new[] { this }.Concat(transform.kids.SelectMany(k => k.gameObject.Tree()));

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            // Unity's serializer leaves no public array or List field null.
            foreach (var f in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (f.GetValue(c) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : System.Activator.CreateInstance(f.FieldType));
            comps.Add(c);
            Engine.Wake(this);
            return c;
        }
        public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();
    }

    public class Component : Object
    {
        internal bool awake;
        internal override bool Dead => destroyed || gameObject.destroyed;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field, so changing it runs nothing, where Unity's property sends OnEnable or
        /// OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        /// <summary>
        /// Returns nothing and there is no StopCoroutine; Unity returns a Coroutine that can be
        /// stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Run(new Engine.Co { owner = this, e = routine });
    }

    public class Transform : Component
    {
        internal Transform p;
        internal List<Transform> kids = new();
        /// <summary>
        /// There is no localScale, so positions and boxes ignore scale, unlike Unity's Transform.
        /// </summary>
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent { get => p; set => SetParent(value); }
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 wp = position;
            Quaternion wr = rotation;
            p?.kids.Remove(this);
            p = newParent;
            newParent?.kids.Add(this);
            if (worldPositionStays) { position = wp; rotation = wr; }
            Engine.Wake(gameObject);
        }
        public Vector3 position
        {
            get => p == null ? localPosition : p.position + p.rotation * localPosition;
            set => localPosition = p == null ? value : Quaternion.Inverse(p.rotation) * (value - p.position);
        }
        public Quaternion rotation
        {
            get => p == null ? localRotation : p.rotation * localRotation;
            set => localRotation = p == null ? value : Quaternion.Inverse(p.rotation) * value;
        }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 eulerAngles => rotation.eulerAngles;
        public int childCount => kids.Count;
        public Transform GetChild(int index) => kids[index];
        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
    }

    /// <summary>The host's side of the engine: loads a scene and runs frames.</summary>
    public static class Engine
    {
        internal static List<GameObject> all = new();
        internal static List<Func<bool>> tweens = new();
        static List<Co> routines = new();
        static HashSet<(Collider, Collider)> touching = new();
        static Dictionary<(Type, string), MethodInfo> methods = new();
        static bool loading;
        public static int frame;
        public static IEnumerable<GameObject> objects => all;
        internal static IEnumerable<T> Live<T>() => all.Where(g => g.activeInHierarchy).SelectMany(g => g.comps).OfType<T>();

        /// <summary>Empties the scene and starts loading a new one: no Awake until Loaded.</summary>
        public static void Reset()
        {
            all.Clear(); tweens.Clear(); routines.Clear(); touching.Clear(); Resources.assets.Clear();
            Input.now.Clear(); Input.last.Clear();
            frame = 0;
            loading = true;
        }
        /// <summary>The scene is built: Awake goes to every active object, as when Unity loads a scene.</summary>
        public static void Loaded()
        {
            loading = false;
            foreach (var g in all.ToList()) Wake(g);
        }

        /// <summary>One frame with these keys held: FixedUpdate, physics, Update, coroutines, tweens, LateUpdate.</summary>
        public static void Frame(IEnumerable<KeyCode> held, IDictionary<string, float> axes = null)
        {
            Input.last = Input.now;
            Input.now = new HashSet<KeyCode>(held);
            Input.axes = axes ?? new Dictionary<string, float>();
            frame++;
            // Exactly one FixedUpdate runs per frame, where Unity runs as many fixed steps as the
            // elapsed time needs, possibly none.
            Phase("FixedUpdate");
            Physics.Step();
            Resume(true);
            Phase("Update");
            Resume(false);
            tweens.RemoveAll(t => !t());
            Phase("LateUpdate");
        }

        internal static void Wake(GameObject g)
        {
            if (loading || !g.activeInHierarchy || !all.Contains(g)) return;
            foreach (var c in g.comps.ToList())
                if (!c.awake) { c.awake = true; Send(c, "Awake"); }
            foreach (var k in g.transform.kids.ToList()) if (k.gameObject.active) Wake(k.gameObject);
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            if (c is not MonoBehaviour) return;
            var key = (c.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(c, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }

        static void Phase(string message)
        {
            foreach (var b in all.ToList().SelectMany(g => g.comps.ToList()).OfType<MonoBehaviour>())
            {
                if (b.Dead || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                if (!b.started) { b.started = true; Send(b, "Start"); }
                Send(b, message);
            }
        }

        internal static void SendBoth(Collider a, Collider b, string message)
        {
            foreach (var c in a.gameObject.comps.ToList()) if (c is MonoBehaviour m && m.enabled) Send(c, message, b);
            foreach (var c in b.gameObject.comps.ToList()) if (c is MonoBehaviour m && m.enabled) Send(c, message, a);
        }

        internal class Co { public MonoBehaviour owner; public IEnumerator e; public object wait; public float until; }
        internal static void Run(Co c)
        {
            try { if (!c.e.MoveNext()) return; }
            catch (Exception x) { Console.WriteLine(x); return; }
            c.wait = c.e.Current;
            if (c.wait is WaitForSeconds s) c.until = Time.time + s.seconds;
            routines.Add(c);
        }
        static void Resume(bool fixedStep)
        {
            foreach (var c in routines.ToList())
            {
                if (c.owner.Dead || !c.owner.gameObject.activeInHierarchy) { routines.Remove(c); continue; }
                if (fixedStep != (c.wait is WaitForFixedUpdate) || c.wait is WaitForSeconds && Time.time < c.until - 1e-4f) continue;
                routines.Remove(c);
                Run(c);
            }
        }

        internal static void Touch(HashSet<(Collider, Collider)> now)
        {
            foreach (var p in now.Except(touching)) SendBoth(p.Item1, p.Item2, "OnTriggerEnter");
            foreach (var p in touching.Except(now))
                if (p.Item1 != null && p.Item2 != null) SendBoth(p.Item1, p.Item2, "OnTriggerExit");
            touching = now;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 in every phase, so Time.time is frame × 0.02 (frame 50 gives 1.0); Unity's
        /// deltaTime in Update is the real frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => Engine.frame * deltaTime;
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public class WaitForFixedUpdate { }

    public enum KeyCode { None, E, W, A, S, D, V, LeftControl, LeftShift, Escape, Alpha1, Alpha2, Alpha3, Mouse0, Mouse1 }

    public static class Input
    {
        internal static HashSet<KeyCode> now = new(), last = new();
        internal static IDictionary<string, float> axes = new Dictionary<string, float>();
        public static bool GetKey(KeyCode key) => now.Contains(key);
        public static bool GetKeyDown(KeyCode key) => now.Contains(key) && !last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !now.Contains(key) && last.Contains(key);
        public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        /// <summary>
        /// An axis that was not given reads 0; Unity throws an ArgumentException for an axis that
        /// is not set up.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var v) ? v : 0;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask m) => m.value;
        public static implicit operator LayerMask(int v) => new LayerMask { value = v };
        public override string ToString() => value.ToString();
    }

    /// <summary>An axis-aligned box of the given size, centred on its transform (plus center).</summary>
    public class Collider : Behaviour
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
        public bool isTrigger;
        /// <summary>
        /// The box ignores rotation: a turned object keeps a box along the world axes, whereas
        /// Unity's BoxCollider turns with it.
        /// </summary>
        internal Vector3 lo => transform.position + center - size * .5f;
        internal Vector3 hi => transform.position + center + size * .5f;
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public bool useGravity = true;
        public Vector3 velocity;
        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
        {
            // There is no mass, so bodies act as Unity's would with mass 1: Force adds force ×
            // 0.02 to velocity, e.g. (0, 0, 10) adds 0.2, and Impulse adds the force whole.
            if (!isKinematic) velocity += mode >= ForceMode.Impulse ? force : force * Time.deltaTime;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public override string ToString() => collider == null ? "none" : $"{collider.name} at {point}";
    }

    public static class Physics
    {
        static IEnumerable<Collider> Live() =>
            Engine.Live<Collider>().Where(c => c.enabled);

        // Nearest box ahead within maxDistance; a box holding the origin is not hit.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            direction = direction.normalized;
            foreach (var c in Live())
            {
                if ((layerMask & 1 << c.gameObject.layer) == 0) continue;
                Vector3 lo = c.lo, hi = c.hi;
                float near = 0, far = maxDistance;
                bool inside = true;
                for (int i = 0; i < 3; i++)
                {
                    float o = origin[i], d = direction[i];
                    inside &= o > lo[i] && o < hi[i];
                    if (Math.Abs(d) < 1e-7f) { if (o < lo[i] || o > hi[i]) far = -1; continue; }
                    float t1 = (lo[i] - o) / d, t2 = (hi[i] - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (inside || near > far || hitInfo.collider != null && near >= hitInfo.distance) continue;
                hitInfo = new RaycastHit { collider = c, distance = near, point = origin + direction * near };
            }
            return hitInfo.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) =>
            Live().Where(c => (layerMask & 1 << c.gameObject.layer) != 0 && Vector3.Distance(position, Vector3.Clamp(position, c.lo, c.hi)) <= radius).ToArray();

        static Rigidbody Body(Collider c)
        {
            for (var t = c.transform; t != null; t = t.p)
                if (t.GetComponent<Rigidbody>() is Rigidbody r) return r;
            return null;
        }
        static bool Overlap(Collider a, Collider b)
        {
            Vector3 al = a.lo, ah = a.hi, bl = b.lo, bh = b.hi;
            for (int i = 0; i < 3; i++) if (al[i] >= bh[i] || bl[i] >= ah[i]) return false;
            return true;
        }

        // Moves each free body by its velocity (stopping it against a static solid box), then
        // sends the trigger messages for boxes that started or stopped overlapping.
        internal static void Step()
        {
            var cols = Live().ToList();
            var bodies = cols.ToDictionary(c => c, Body);
            foreach (var body in Engine.Live<Rigidbody>().ToList())
            {
                if (body.isKinematic) continue;
                if (body.useGravity) body.velocity.y -= 9.81f * Time.deltaTime;
                Vector3 old = body.transform.position;
                body.transform.position = old + body.velocity * Time.deltaTime;
                var own = body.GetComponent<Collider>();
                // Only boxes with no Rigidbody in their parent chain stop a body, and the body
                // goes back to its last position with all velocity lost, so two bodies pass
                // through each other; Unity resolves contacts between bodies too.
                if (own != null && own.enabled && !own.isTrigger && cols.Any(c => !c.isTrigger && bodies[c] == null && Overlap(own, c)))
                {
                    body.transform.position = old;
                    body.velocity = Vector3.zero;
                }
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    Rigidbody ra = bodies[a], rb = bodies[b];
                    if ((a.isTrigger || b.isTrigger) && (ra != null || rb != null) && ra != rb && Overlap(a, b)) now.Add((a, b));
                }
            Engine.Touch(now);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 one => new(1, 1, 1);
        public static Vector3 up => new(0, 1, 0);
        public static Vector3 forward => new(0, 0, 1);
        public float this[int i] => i == 0 ? x : i == 1 ? y : z;
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
        public static Vector3 operator /(Vector3 a, float d) => new(a.x / d, a.y / d, a.z / d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
        internal static Vector3 Clamp(Vector3 v, Vector3 lo, Vector3 hi) =>
            new(Math.Clamp(v.x, lo.x, hi.x), Math.Clamp(v.y, lo.y, hi.y), Math.Clamp(v.z, lo.z, hi.z));
        internal N.Vector3 Num => new(x, y, z);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion
    {
        const float Deg = MathF.PI / 180;
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        N.Quaternion Num => new(x, y, z, w);
        static Quaternion Of(N.Quaternion q) => new(q.X, q.Y, q.Z, q.W);

        public static Quaternion identity => new(0, 0, 0, 1);
        // Unity's order: z, then x, then y.
        public static Quaternion Euler(float x, float y, float z) => Of(N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));
        public static Quaternion Euler(Vector3 euler) => Euler(euler.x, euler.y, euler.z);
        public static Quaternion AngleAxis(float angle, Vector3 axis) => Of(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(axis.Num), angle * Deg));
        public static Quaternion Inverse(Quaternion q) => Of(N.Quaternion.Inverse(q.Num));
        public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => Of(N.Quaternion.Slerp(a.Num, b.Num, t));
        public Quaternion normalized => x == 0 && y == 0 && z == 0 && w == 0 ? identity : Of(N.Quaternion.Normalize(Num));
        public Vector3 eulerAngles => new(
            Wrap(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Wrap(MathF.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y))),
            Wrap(MathF.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z))));
        static float Wrap(float radians)
        {
            // Angles are rounded to three decimals, which Unity's eulerAngles does not do.
            float d = MathF.Round(radians / Deg, 3) % 360 + 0f;
            return d < 0 ? d + 360 : d;
        }
        public static Quaternion operator *(Quaternion a, Quaternion b) => Of(a.Num * b.Num);
        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var r = N.Vector3.Transform(v.Num, q.Num);
            return new Vector3(r.X, r.Y, r.Z);
        }
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";
    }

    public static class Mathf
    {
        public const float Infinity = float.PositiveInfinity;
        public static float Floor(float f) => MathF.Floor(f);
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
    }

    public class Material : Object
    {
        public Color color;
    }

    /// <summary>Stands in for a mesh renderer: only whether it draws.</summary>
    public class Renderer : Behaviour { }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new();
        public string state;
        /// <summary>
        /// Any name is stored, whereas Unity logs a warning when a parameter does not exist in the
        /// controller.
        /// </summary>
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var v) && v;
        public void Play(string stateName) => state = stateName;
    }

    public enum CursorLockMode { None, Locked, Confined }
    public static class Cursor
    {
        public static CursorLockMode lockState;
        public static bool visible = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// persistentDataPath is a settable field set to the program's folder, whereas Unity's is a
    /// read-only property for a per-user folder.
    /// </summary>
    public static class Application
    {
        /// <summary>A writable folder; the host may point it elsewhere.</summary>
        public static string persistentDataPath = AppContext.BaseDirectory;
    }

    public static class Resources
    {
        internal static Dictionary<string, Object> assets = new();
        /// <summary>
        /// Looks up the name the host registered, not a path under a Resources folder as in Unity.
        /// </summary>
        public static T Load<T>(string path) where T : Object => assets.GetValueOrDefault(path) as T;
        /// <summary>The host registers a prefab under its name; it leaves the live scene.</summary>
        public static void Add(GameObject prefab)
        {
            assets[prefab.name] = prefab;
            foreach (var g in prefab.Tree()) Engine.all.Remove(g);
        }
    }

    public static class JsonUtility
    {
        static JsonSerializerOptions Options(bool pretty) => new() { IncludeFields = true, WriteIndented = pretty };
        /// <summary>
        /// System.Text.Json also writes public properties, whereas Unity's JsonUtility writes only
        /// serializable fields.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint) => JsonSerializer.Serialize(obj, obj.GetType(), Options(prettyPrint));
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Options(false));
    }

    public class HideInInspector : Attribute { }
}

namespace UnityEngine.Rendering { class Placeholder { } }
namespace UnityEngine.Serialization { class Placeholder { } }
namespace Unity.VisualScripting { class Placeholder { } }
namespace Cinemachine { class Placeholder { } }
namespace BNG { class Placeholder { } }
