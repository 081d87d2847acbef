// Stand-in for the Unity engine (UnityEngine), which cannot run here: a plain engine with only the
// types and members that the game's scripts and the example host call. It renders nothing; the
// host builds the scene's objects and drives each frame through SendMessage("Start"/"Update").
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
    public struct Vector3 {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public static Vector3 up => new Vector3(0, 1, 0);
        public static Vector3 down => new Vector3(0, -1, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);

        /// <summary>
        /// Any index other than 0 or 1 gives z here, while Unity throws IndexOutOfRangeException
        /// outside 0 to 2.
        /// </summary>
        public float this[int index] => index == 0 ? x : index == 1 ? y : z;
        public float magnitude => (float)Math.Sqrt(Dot(this, this));
        public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : zero;

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Quaternion {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        // In degrees, applied about z, then x, then y, as the engine does. Positive y turns
        // clockwise seen from above (the engine's left-handed axes: forward turns toward right).
        public static Quaternion Euler(float x, float y, float z) {
            return AngleAxis(y, 0, 1, 0) * AngleAxis(x, 1, 0, 0) * AngleAxis(z, 0, 0, 1);
        }

        private static Quaternion AngleAxis(float degrees, float ax, float ay, float az) {
            var half = degrees * Mathf.PI / 360f;
            var s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) {
            return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            var r = (q * new Quaternion(v.x, v.y, v.z, 0)) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }
    }

    public struct Color {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red => new Color(1, 0, 0, 1);
    }

    public static class Mathf {
        public const float PI = (float)Math.PI;
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random {
        private static System.Random random = new System.Random();

        public static float value => (float)random.NextDouble();
        /// <summary>
        /// NextDouble stays below 1, so maxInclusive is never returned here, while Unity's float
        /// Range can return it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + value * (maxInclusive - minInclusive);
        public static void InitState(int seed) { random = new System.Random(seed); }
    }

    public static class Time {
        // Set by the host before each frame.
        public static float deltaTime { get; set; }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// Draws nothing here, while Unity draws the line in the Scene view.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public struct LayerMask {
        // The engine's built-in layers, then the project's own (its layer settings).
        private static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "FieldCollider" };

        public static int NameToLayer(string layerName) => Array.IndexOf(layers, layerName);
        public static int GetMask(params string[] layerNames) => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | 1 << l);
    }

    public struct RaycastHit { }

    public static class Physics {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) {
            hitInfo = new RaycastHit();
            // Only active BoxColliders are tested and hitInfo stays empty, while Unity tests every
            // collider type and fills the hit. A ray starting inside a box hits here but not in
            // Unity.
            return Object.FindObjectsOfType<BoxCollider>().Any(box => (layerMask & 1 << box.gameObject.layer) != 0 && box.Hits(origin, direction.normalized, maxDistance));
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    public class Object {
        public string name;

        public static T FindObjectOfType<T>(bool includeInactive = false) where T : Object => FindObjectsOfType<T>(includeInactive).FirstOrDefault();

        public static T[] FindObjectsOfType<T>(bool includeInactive = false) where T : Object {
            return GameObject.scene.Where(go => includeInactive || go.activeSelf).SelectMany(go => go.components.Prepend<Object>(go)).OfType<T>().ToArray();
        }

        /// <summary>
        /// Removal is immediate and only for GameObjects, so a component passed in stays. Unity
        /// also destroys components and defers destruction to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) { GameObject.scene.Remove(obj as GameObject); }
    }

    public class GameObject : Object {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public int layer;

        public GameObject(string name) {
            this.name = name;
            scene.Add(this);
            AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        // A Transform type (RectTransform) replaces the object's transform, as in the engine.
        public Component AddComponent(Type componentType) {
            var component = (Component)Activator.CreateInstance(componentType);
            component.gameObject = this;
            component.name = name;
            if (component is Transform t) {
                components.Remove(transform);
                transform = t;
            }
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable runs, and children of a hidden object
        /// are still found by FindObjectsOfType, which in Unity skips them.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        // Calls the named method, public or not, on every MonoBehaviour of this object.
        public void SendMessage(string methodName) {
            // A name that no behaviour has is skipped silently, while Unity's SendMessage logs an
            // error when no receiver is found.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) {
                behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)?.Invoke(behaviour, null);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() {
            var own = GetComponent<T>();
            // Inactive children are searched too, while Unity's default call skips them.
            return own != null ? own : transform.children.Select(child => child.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;
        private Vector3 facing = Vector3.forward;

        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;

        // Position only: the parent's rotation and scale are not modelled.
        public Vector3 position {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        // Objects turn about the up axis only, so right lies level, a quarter turn clockwise.
        public Vector3 forward { get => facing; set => facing = value.normalized; }
        public Vector3 right => new Vector3(facing.z, 0, -facing.x).normalized;

        public Transform parent {
            get => parentTransform;
            // The local position is kept, so the world position moves with the new parent, while
            // Unity keeps the world position instead.
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class RectTransform : Transform { }

    public class MonoBehaviour : Component { }

    public class BoxCollider : Component {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        // Slab test against the box, axis-aligned at transform.position + center.
        internal bool Hits(Vector3 origin, Vector3 direction, float maxDistance) {
            var low = transform.position + center - size * 0.5f;
            var high = transform.position + center + size * 0.5f;
            float near = 0, far = maxDistance;
            for (var i = 0; i < 3; i++) {
                if (Math.Abs(direction[i]) < 1e-6f) {
                    if (origin[i] < low[i] || origin[i] > high[i]) return false;
                    continue;
                }
                var t1 = (low[i] - origin[i]) / direction[i];
                var t2 = (high[i] - origin[i]) / direction[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
                if (near > far) return false;
            }
            return true;
        }
    }

    public class ScriptableObject : Object {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Sprite : Object { }

    public class TextAsset : Object {
        public string text { get; }

        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources {
        // Assets are files in the Resources folder beside the program, named without extension.
        public static T Load<T>(string path) where T : Object {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            if (file == null) return null;
            var asset = typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : (Object)new Sprite();
            asset.name = Path.GetFileNameWithoutExtension(file);
            return asset as T;
        }
    }

    public static class JsonUtility {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, options);
    }

    // Kept in a file beside the program; Save writes it.
    public static class PlayerPrefs {
        private static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        private static Dictionary<string, string> prefs;

        private static Dictionary<string, string> Prefs => prefs ??= File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetString(string key, string value) { Prefs[key] = value; }
        public static void Save() { File.WriteAllText(file, JsonSerializer.Serialize(Prefs)); }
    }
}
