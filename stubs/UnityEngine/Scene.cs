// A plain stand-in of the Unity engine, not Unity itself: the scene of GameObjects, the messages
// (Awake, OnApplicationPause, Start, Update), Invoke, coroutines and Destroy, stepped frame by frame
// on game time by the host (the start in example/ and the tests) through the Host class.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    /// <summary>
    /// The host's calls: load a scene, register a prefab, step a frame, press a key, click a Button,
    /// name the PlayerPrefs file and begin again.
    /// </summary>
    public static class Host {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        internal static double time;
        internal static KeyCode key;
        internal static bool quit;
        // Awoken and waiting for Start; started and getting Update.
        private static readonly List<MonoBehaviour> pending = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> live = new List<MonoBehaviour>();
        // Kept in time order; timers due at the same time run in the order they were set.
        private static readonly List<(double due, GameObject owner, Action run)> timers = new List<(double, GameObject, Action)>();

        public static void LoadScene(params GameObject[] sceneRoots) {
            roots.AddRange(sceneRoots);
            var all = sceneRoots.SelectMany(root => root.GetComponentsInChildren<Component>()).ToList();
            all.ForEach(Awake);
            // Unity sends OnApplicationPause(false) just after Awake on entering play mode.
            foreach (var behaviour in all.OfType<MonoBehaviour>()) {
                Send(behaviour, "OnApplicationPause", false);
            }
        }

        public static void RegisterPrefab(string name, Object prefab) {
            prefabs[name] = prefab;
        }

        /// <summary>
        /// Runs one frame of the given game time; false once the game has called Application.Quit.
        /// </summary>
        public static bool Step(float seconds) {
            time += seconds;
            var starting = pending.ToList();
            pending.Clear();
            foreach (var behaviour in starting.Where(b => !b.gameObject.destroyed)) {
                live.Add(behaviour);
                Send(behaviour, "Start");
            }
            foreach (var behaviour in live.ToList().Where(b => !b.gameObject.destroyed)) {
                Send(behaviour, "Update");
            }
            while (timers.Count > 0 && timers[0].due <= time) {
                var next = timers[0];
                timers.RemoveAt(0);
                if (!next.owner.destroyed) {
                    next.run();
                }
            }
            key = KeyCode.None;
            return !quit;
        }

        /// <summary>
        /// Input.GetKeyDown(key) is true during the next frame only.
        /// </summary>
        public static void PressKey(KeyCode pressed) {
            key = pressed;
        }

        public static void Click(UI.Button button) {
            button.onClick.Invoke();
        }

        public static void UsePlayerPrefsFile(string path) {
            PlayerPrefs.Open(path);
        }

        /// <summary>
        /// Begins again with an empty scene and empty PlayerPrefs.
        /// </summary>
        public static void Reset() {
            roots.Clear();
            prefabs.Clear();
            pending.Clear();
            live.Clear();
            timers.Clear();
            time = 0;
            key = KeyCode.None;
            quit = false;
            PlayerPrefs.Clear();
        }

        internal static void Awake(Component component) {
            if (component is MonoBehaviour behaviour) {
                pending.Add(behaviour);
                Send(behaviour, "Awake");
            }
        }

        internal static void Schedule(GameObject owner, float delay, Action run) {
            double due = time + delay;
            timers.Insert(timers.FindLastIndex(t => t.due <= due) + 1, (due, owner, run));
        }

        internal static void Send(MonoBehaviour behaviour, string message, params object[] args) {
            var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class Object {
        public string name { get; set; }

        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            var copy = Copy((GameObject)(Object)original, parent);
            copy.name += "(Clone)";
            if (copy.inScene) {
                foreach (var component in copy.GetComponentsInChildren<Component>()) {
                    Host.Awake(component);
                }
            }
            return (T)(Object)copy;
        }

        private static GameObject Copy(GameObject original, Transform parent) {
            var copy = new GameObject(original.name, original.components.Skip(1).Select(c => c.GetType()).ToArray());
            for (int i = 0; i < copy.components.Count; i++) {
                if (original.components[i] is UI.Text text) {
                    var copyText = (UI.Text)copy.components[i];
                    copyText.text = text.text;
                    copyText.color = text.color;
                }
            }
            copy.transform.parent = parent;
            foreach (var child in original.transform.children) {
                Copy(child.gameObject, copy.transform);
            }
            return copy;
        }

        public static void Destroy(Object obj) {
            var gameObject = (GameObject)obj;
            foreach (var each in gameObject.GetComponentsInChildren<Transform>()) {
                each.gameObject.destroyed = true;
            }
            gameObject.transform.parent = null;
            Host.roots.Remove(gameObject);
        }

        public static void Destroy(Object obj, float t) {
            Host.Schedule((GameObject)obj, t, () => Destroy(obj));
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name, params Type[] components) {
            this.name = name;
            Add(new Transform());
            foreach (var type in components) {
                Add((Component)Activator.CreateInstance(type));
            }
        }

        public Transform transform { get { return (Transform)components[0]; } }

        internal bool inScene {
            get {
                var root = transform;
                while (root.parent != null) {
                    root = root.parent;
                }
                return Host.roots.Contains(root.gameObject);
            }
        }

        private Component Add(Component component) {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component, new() {
            var component = Add(new T());
            if (inScene) {
                Host.Awake(component);
            }
            return (T)component;
        }

        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Components of this object and all below it, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>() {
            return components.OfType<T>()
                .Concat(transform.children.SelectMany(child => child.gameObject.GetComponentsInChildren<T>()))
                .ToArray();
        }

        /// <summary>
        /// Walks "Root/Child/..." by names from a scene root.
        /// </summary>
        public static GameObject Find(string path) {
            var names = path.Split('/', 2);
            var root = Host.roots.Find(r => r.name == names[0]);
            if (root == null || names.Length == 1) {
                return root;
            }
            return root.transform.Find(names[1])?.gameObject;
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component {
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position { get; set; }

        public Transform parent {
            get { return parentTransform; }
            set {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        /// <summary>
        /// Walks "Child/Grandchild/..." by names below this transform.
        /// </summary>
        public Transform Find(string path) {
            var found = this;
            foreach (var name in path.Split('/')) {
                found = found.children.Find(child => child.gameObject.name == name);
                if (found == null) {
                    return null;
                }
            }
            return found;
        }
    }

    public class MonoBehaviour : Component {
        /// <summary>
        /// Runs the coroutine at once up to its first yield; each WaitForSeconds resumes it later.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) {
            if (routine.MoveNext()) {
                Host.Schedule(gameObject, ((WaitForSeconds)routine.Current).seconds, () => StartCoroutine(routine));
            }
        }

        public void Invoke(string methodName, float time) {
            Host.Schedule(gameObject, time, () => Host.Send(this, methodName));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate) {
            Host.Schedule(gameObject, time, () => {
                Host.Send(this, methodName);
                InvokeRepeating(methodName, repeatRate, repeatRate);
            });
        }
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }
}
