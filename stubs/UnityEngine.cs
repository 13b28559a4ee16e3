/*
 * Stand-in for the Unity engine (UnityEngine): a plain, headless replacement that lets the game's
 * scripts run here. It holds only the members that the scripts and the start (example/) call, and
 * draws nothing: objects, components, messages, a plain 2D physics step, input set by the host,
 * audio that prints the clips it starts, and PlayerPrefs kept in a file. Engine.cs runs the frames.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {
    public class Object {
        string objectName;
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }
        public static implicit operator bool(Object o) { return Alive(o); }
        public static bool operator ==(Object a, Object b) { return Alive(a) ? ReferenceEquals(a, b) : !Alive(b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        /// <summary>
        /// Only a GameObject can be copied here, because any other Object fails the cast and
        /// throws. Unity's Instantiate also copies components and assets.
        /// </summary>
        public static Object Instantiate(Object original) { return Engine.Clone((GameObject)original, null, Quaternion.identity); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone((GameObject)original, position, rotation); }
        public static void Destroy(Object obj) { if (obj) Engine.destroyQueue.Add(obj); }
    }

    public sealed class GameObject : Object {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// This only sets the flag. In Unity, changing it also sends OnEnable or OnDisable to the
        /// object's behaviours.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() where T : Component { return (T)components.FirstOrDefault(c => c is T); }
        public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
        /// <summary>
        /// This searches inactive children too. Unity's version with no argument skips objects that
        /// are not active.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++) {
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }
        public T AddComponent<T>() where T : Component, new() { return (T)Attach(new T()); }

        internal Component Attach(Component component) {
            component.gameObject = this;
            components.Add(component);
            Engine.Added(component);
            return component;
        }

        public void SendMessage(string methodName, object value = null) {
            foreach (MonoBehaviour behaviour in GetComponents<MonoBehaviour>()) {
                Engine.Call(behaviour, methodName, value == null ? new object[0] : new[] { value });
            }
        }

        public static GameObject Find(string name) { return Engine.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken, started;

        public void StartCoroutine(string methodName, object value) {
            Engine.StartCoroutine(this, (System.Collections.IEnumerator)Engine.Call(this, methodName, value));
        }
    }

    public class Transform : Component {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>
        /// Offsets add up through the parents, but the parents' rotation and scale are ignored. In
        /// Unity, a child's position is also turned and scaled by its parents.
        /// </summary>
        public Vector3 position {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent {
            get { return parentTransform; }
            set {
                Vector3 world = position;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = world;
            }
        }

        public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }
        public void Translate(Vector3 translation) { position = position + rotation * translation; }
    }

    public struct Vector2 {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + Engine.Format(x) + ", " + Engine.Format(y) + ")"; }
    }

    public struct Vector3 {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(float x, float y) : this(x, y, 0) { }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public override string ToString() { return "(" + Engine.Format(x) + ", " + Engine.Format(y) + ", " + Engine.Format(z) + ")"; }
    }

    // Kept as the Euler angles it is made from; turning a vector applies z, then x, then y.
    public struct Quaternion {
        /// <summary>
        /// The angles are held exactly as given, so 370 or -90 stay that way. Unity's eulerAngles
        /// returns them in the range 0 to 360.
        /// </summary>
        public Vector3 eulerAngles;
        public static Quaternion identity { get { return new Quaternion(); } }
        public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }

        public static Vector3 operator *(Quaternion q, Vector3 v) {
            Turn(ref v.x, ref v.y, q.eulerAngles.z);
            Turn(ref v.y, ref v.z, q.eulerAngles.x);
            Turn(ref v.z, ref v.x, q.eulerAngles.y);
            return v;
        }

        static void Turn(ref float a, ref float b, float degrees) {
            float radians = degrees * Mathf.PI / 180, cos = Mathf.Cos(radians), sin = Mathf.Sin(radians);
            float turned = a * cos - b * sin;
            b = a * sin + b * cos;
            a = turned;
        }
    }

    public struct Rect {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
        public float xMin { get { return x; } }
        public float xMax { get { return x + width; } }
        public float yMin { get { return y; } }
        public float yMax { get { return y + height; } }
        public override string ToString() { return "(x:" + Engine.Format(x) + ", y:" + Engine.Format(y) + ", width:" + Engine.Format(width) + ", height:" + Engine.Format(height) + ")"; }
    }

    public static class Mathf {
        public const float PI = (float)Math.PI;
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Max(0, Math.Min(1, t)); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static int RoundToInt(float f) { return (int)Math.Round(f); }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum KeyCode { Space, Escape }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch {
        public TouchPhase phase;
        public Vector2 position, deltaPosition;
        public float deltaTime;
    }

    public static class Input {
        public static Touch[] touches { get { return Engine.touches; } }
        public static int touchCount { get { return Engine.touches.Length; } }
        public static Touch GetTouch(int index) { return Engine.touches[index]; }
        // The host holds a key down for one frame, so down and held are the same here.
        public static bool GetKey(KeyCode key) { return Engine.keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return GetKey(key); }
        // As on a touch device, a touch that begins also counts as the left mouse button going down.
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.touches.Any(t => t.phase == TouchPhase.Began); }
    }

    public static class Screen {
        /// <summary>
        /// These are plain fields fixed at 1280 by 720, and the host or tests may set them. In
        /// Unity they are read-only and come from the device.
        /// </summary>
        public static int width = 1280, height = 720;
    }

    public static class Application {
        public static int loadedLevel { get; internal set; }
        public static string loadedLevelName { get; internal set; }
        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
        public static void LoadLevel(int index) { LoadLevel(Engine.sceneNames[index]); }
        public static void Quit() { Engine.Print("[quit]"); }
        /// <summary>
        /// This prints the address instead of opening it.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("[url] " + url); }
    }

    public static class Debug {
        public static void Log(object message) { Engine.Print(message + ""); }
        public static void LogError(object message) { Engine.Print(message + ""); }
    }

    public static class PlayerPrefs {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static string file;

        public static int GetInt(string key, int defaultValue = 0) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void Save() { File.WriteAllLines(file, values.Select(p => p.Key + "\t" + (p.Value is int ? "int" : "string") + "\t" + p.Value)); }

        internal static IEnumerable<KeyValuePair<string, object>> All { get { return values; } }

        internal static void Load(string path) {
            file = path;
            values.Clear();
            if (!File.Exists(path)) return;
            foreach (string[] line in File.ReadAllLines(path).Select(l => l.Split('\t'))) {
                values[line[0]] = line[1] == "int" ? (object)int.Parse(line[2], CultureInfo.InvariantCulture) : line[2];
            }
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Camera : Behaviour {
        public static Camera main {
            get { GameObject camera = GameObject.FindGameObjectWithTag("MainCamera"); return camera == null ? null : camera.GetComponent<Camera>(); }
        }
        public float aspect { get { return (float)Screen.width / Screen.height; } }
    }

    public class Texture : Object {
        public Texture(string name) { this.name = name; }
    }

    public class Texture2D : Texture {
        public Texture2D(string name) : base(name) { }
    }

    public class Sprite : Object {
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip : Object {
        public float length;
        public AudioClip(string name, float length = 0.5f) { this.name = name; this.length = length; }
    }

    public class GUITexture : Behaviour {
        public Texture texture;
        public Rect pixelInset;

        public bool HitTest(Vector3 screenPosition) {
            Vector3 origin = transform.position;
            float x = screenPosition.x - origin.x * Screen.width, y = screenPosition.y - origin.y * Screen.height;
            return x >= pixelInset.xMin && x <= pixelInset.xMax && y >= pixelInset.yMin && y <= pixelInset.yMax;
        }
    }

    public class GUIText : Behaviour {
        public string text;
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        readonly List<float> endTimes = new List<float>();

        public bool isPlaying { get { return endTimes.Any(end => end > Time.time); } }
        /// <summary>
        /// This adds another sound beside any still playing, as PlayOneShot does. Unity's Play
        /// stops the clip already playing on this source and starts it again.
        /// </summary>
        public void Play() { PlayOneShot(clip); }
        public void PlayDelayed(float delay) { Engine.After(delay, this, Play); }

        public void PlayOneShot(AudioClip clip) {
            if (clip == null) return;
            endTimes.Add(Time.time + clip.length);
            Engine.Print("[audio] " + name + ": " + clip.name);
        }
    }

    public class Animator : Behaviour {
        public HashSet<string> triggers = new HashSet<string>();
        /// <summary>
        /// A trigger stays in the set until ResetTrigger removes it. In Unity, a transition that
        /// uses a trigger also clears it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); }
        public void ResetTrigger(string name) { triggers.Remove(name); }
    }

    public class Material {
        public Vector2 mainTextureOffset;
        public override string ToString() { return "offset " + mainTextureOffset; }
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1;
        Vector2 force;

        public void AddForce(Vector2 force) { this.force += force; }

        internal void Step(float step) {
            if (!isKinematic) {
                // Gravity is a fixed 9.81 downward, with no gravity scale and no drag. Unity
                // applies its physics settings and the body's gravityScale and drag.
                velocity = velocity + force * (step / mass) + new Vector2(0, -9.81f) * step;
                transform.position = transform.position + (Vector3)(velocity * step);
            }
            force = Vector2.zero;
        }
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;
    }

    public class Collision2D {
        public GameObject gameObject;
    }

    public class HingeJoint2D : Component {
        public Rigidbody2D connectedBody;
    }
}
