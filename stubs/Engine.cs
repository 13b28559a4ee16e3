/*
 * Stand-in for the Unity engine's player loop: the part of the engine stand-in that the host (the
 * start, example/) drives. It registers the scenes the host builds in code, loads them, makes
 * prefabs and their copies, runs the frames (Start, FixedUpdate with the physics step, Update,
 * coroutines, then the destroys and a pending level load) and delivers the contacts the host
 * reports. Engine lines (Debug.Log, [scene], [audio], [ads], [url], [quit]) go to its output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine {
    public static class Engine {
        const float FixedStep = 0.02f;

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static string pendingLevel;
        internal static Touch[] touches = new Touch[0];
        internal static KeyCode[] keys = new KeyCode[0];
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Routine> timers = new List<Routine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static TextWriter output = Console.Out;
        static bool building;
        static double fixedClock;

        class Routine {
            public Object owner;
            public IEnumerator body;
            public Action action;
            public float resume;
        }

        public static IEnumerable<GameObject> Objects { get { return scene; } }
        public static IEnumerable<KeyValuePair<string, object>> PlayerPrefsValues { get { return PlayerPrefs.All; } }

        public static void Start(string prefsFile, TextWriter writer) {
            output = writer;
            Clear();
            builders.Clear();
            sceneNames.Clear();
            pendingLevel = null;
            touches = new Touch[0];
            keys = new KeyCode[0];
            Time.time = 0;
            fixedClock = 0;
            PlayerPrefs.Load(prefsFile);
        }

        public static void RegisterScene(string name, Action build) {
            sceneNames.Add(name);
            builders[name] = build;
        }

        // Takes an object the host built out of the scene, as a prefab: not found, no messages.
        public static GameObject Prefab(GameObject root) {
            foreach (GameObject g in Tree(root)) scene.Remove(g);
            return root;
        }

        public static void LoadLevel(string name) {
            if (!builders.ContainsKey(name)) {
                Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            Clear();
            Application.loadedLevelName = name;
            Application.loadedLevel = sceneNames.IndexOf(name);
            Print("[scene] " + name);
            building = true;
            builders[name]();
            building = false;
            foreach (GameObject g in scene.ToList()) Awake(g);
        }

        public static void Frame(float deltaTime, Touch[] frameTouches, params KeyCode[] frameKeys) {
            touches = frameTouches;
            keys = frameKeys;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Live()) {
                if (!b.started && Runs(b)) {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            Time.deltaTime = FixedStep;
            for (fixedClock += deltaTime; fixedClock >= FixedStep - 1e-6; fixedClock -= FixedStep) {
                Send(Live(), "FixedUpdate");
                foreach (Rigidbody2D body in scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList()) {
                    body.Step(FixedStep);
                }
            }
            Time.deltaTime = deltaTime;
            Send(Live(), "Update");
            foreach (Routine r in routines.ToList()) {
                // Coroutines end here only when their owner is destroyed. Unity also stops a
                // behaviour's coroutines when its GameObject is deactivated, which this loop does
                // not check.
                if (r.owner && Time.time >= r.resume && !Step(r)) routines.Remove(r);
            }
            foreach (Routine r in timers.Where(t => Time.time >= t.resume).ToList()) {
                timers.Remove(r);
                if (r.owner) r.action();
            }
            foreach (Object o in destroyQueue.ToList()) Remove(o);
            destroyQueue.Clear();
            if (pendingLevel != null) {
                string name = pendingLevel;
                pendingLevel = null;
                LoadLevel(name);
            }
        }

        // The object tagged Bird's kind of meeting: a trigger when either collider is one.
        public static void Contact(GameObject a, GameObject b) {
            Collider2D colliderA = a.GetComponent<Collider2D>(), colliderB = b.GetComponent<Collider2D>();
            bool trigger = (colliderA != null && colliderA.isTrigger) || (colliderB != null && colliderB.isTrigger);
            // Only Enter messages are sent, and only when the host reports a meeting. No Stay or
            // Exit follows, and no Rigidbody2D is needed, whereas Unity reports a contact only
            // when one side has one. The Collision2D carries just the other gameObject.
            foreach (GameObject[] pair in new[] { new[] { a, b }, new[] { b, a } }) {
                object message = trigger ? (object)pair[1].GetComponent<Collider2D>() : new Collision2D { gameObject = pair[1] };
                foreach (MonoBehaviour behaviour in pair[0].GetComponents<MonoBehaviour>()) {
                    Call(behaviour, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", message);
                }
            }
        }

        internal static void Print(string line) { output.WriteLine(line); }
        internal static string Format(float f) { return f.ToString("0.##", CultureInfo.InvariantCulture); }

        internal static void Added(Component component) {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour != null && !building && scene.Contains(component.gameObject)) Awake(component.gameObject);
        }

        internal static void After(float delay, Object owner, Action action) {
            timers.Add(new Routine { owner = owner, action = action, resume = Time.time + delay });
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body) {
            Routine routine = new Routine { owner = owner, body = body };
            if (Step(routine)) routines.Add(routine);
        }

        static bool Step(Routine routine) {
            if (!routine.body.MoveNext()) return false;
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            // Any yield other than WaitForSeconds resumes after 1e-4 s, which is the next frame.
            // This includes null, a nested coroutine or WaitForEndOfFrame. Unity instead waits for
            // a nested coroutine to finish and times WaitForEndOfFrame and WaitForFixedUpdate
            // differently.
            routine.resume = Time.time + (wait == null ? 1e-4f : wait.seconds);
            return true;
        }

        // Finds a message by name, private ones too, and logs an exception as the engine would.
        internal static object Call(Object target, string name, params object[] args) {
            string key = target.GetType().FullName + "." + name;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method)) {
                method = target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[key] = method;
            }
            if (method == null) return null;
            try {
                return method.Invoke(target, method.GetParameters().Length == 0 ? null : args);
            } catch (TargetInvocationException e) {
                // Only the exception's type and message are printed, without the stack trace that
                // Unity's log gives.
                Print(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                return null;
            }
        }

        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion rotation) {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(original, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component)) {
                foreach (FieldInfo field in pair.Key.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
                    // Only public fields that are neither readonly nor generic are carried over.
                    // Unity's Instantiate also copies private fields marked SerializeField and
                    // List<T> fields.
                    if (!field.IsInitOnly && !field.FieldType.IsGenericType) field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), copies));
                }
            }
            copy.name = original.name + "(Clone)";
            if (position.HasValue) {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            building = wasBuilding;
            if (!building) Awake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies) {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copy.transform.parent = parent;
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components.Where(c => !(c is Transform))) {
                copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> copies) {
            Object copy;
            Array array = value as Array;
            Material material = value as Material;
            UnityEvent unityEvent = value as UnityEvent;
            if (value is Object && copies.TryGetValue((Object)value, out copy)) return copy;
            // A copied Material keeps only its mainTextureOffset.
            if (material != null) return new Material { mainTextureOffset = material.mainTextureOffset };
            if (unityEvent != null) return unityEvent.Copy(target => (Object)Remap(target, copies));
            if (array == null) return value;
            Array copiedArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
            for (int i = 0; i < array.Length; i++) copiedArray.SetValue(Remap(array.GetValue(i), copies), i);
            return copiedArray;
        }

        static void Awake(GameObject root) {
            foreach (MonoBehaviour b in Tree(root).Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())) {
                if (b.awoken) continue;
                b.awoken = true;
                Call(b, "Awake");
            }
        }

        static List<GameObject> Tree(GameObject root) {
            List<GameObject> tree = new List<GameObject> { root };
            foreach (Transform child in root.transform.children) tree.AddRange(Tree(child.gameObject));
            return tree;
        }

        static bool Runs(MonoBehaviour b) { return b && b.enabled && b.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Live() {
            return scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList();
        }

        static void Send(List<MonoBehaviour> behaviours, string message) {
            foreach (MonoBehaviour b in behaviours) {
                if (b.started && Runs(b)) Call(b, message);
            }
        }

        static void Remove(Object o) {
            Component component = o as Component;
            if (component != null) {
                component.destroyed = true;
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject root = (GameObject)o;
            if (root.transform.parent != null) root.transform.parent.children.Remove(root.transform);
            foreach (GameObject g in Tree(root)) Forget(g);
        }

        static void Forget(GameObject g) {
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            scene.Remove(g);
        }

        static void Clear() {
            foreach (GameObject g in scene.ToList()) Forget(g);
            destroyQueue.Clear();
            routines.Clear();
            timers.Clear();
        }
    }
}
