// Stand-in for the Unity engine (not Unity itself): objects, components, messages, frames and
// coroutines, with only the members that the game's scripts and the example host call. Nothing is
// rendered: what a player would see or hear prints one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Only the name and tag are copied, not the components or children; Unity clones the
            // whole object.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Debug.Log("Instantiate " + copy.name + " at " + position);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            Debug.Log("Destroy " + obj.name);
            // Removal happens at once and only works for a GameObject: a Component fails the cast.
            // Unity defers destruction to the end of the frame and also destroys components.
            Engine.objects.Remove((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            Engine.kept.Add(target as GameObject ?? ((Component)target).gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;

        public void SetActive(bool value)
        {
            if (activeSelf != value) Debug.Log(name + (value ? " switched on" : " switched off"));
            activeSelf = value;
        }

        /// <summary>Awake runs at once, as in Unity.</summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            // Awake runs even when the object is inactive; Unity runs it only once the object
            // becomes active.
            Engine.Call(component, "Awake");
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        /// <summary>Calls the method of that name on every component that has one.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToList()) Engine.Call(component, methodName, value);
        }

        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(o => o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(o => o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localEulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }

        public Vector3 up
        {
            get
            {
                float angle = localEulerAngles.z * MathF.PI / 180;
                return new Vector3(-MathF.Sin(angle), MathF.Cos(angle));
            }
        }

        public void Translate(Vector3 translation) => position = position + translation;

        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        /// <summary>
        /// Only adds this transform to the new parent's list: the old parent keeps it and the
        /// position is left as it is. Unity moves it from one parent to the other.
        /// </summary>
        public void SetParent(Transform parent) => parent.children.Add(this);
    }

    /// <summary>
    /// The host's side of the stand-in: runs a frame and loads scenes. A frame calls Start once for
    /// each new behaviour, then FixedUpdate, the physics step, Update and the coroutines that are due.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float due)> waiting = new List<(MonoBehaviour, IEnumerator, float)>();
        internal static string sceneToLoad;

        /// <summary>Builds the named scene after a load has removed the objects that aren't kept.</summary>
        public static Action<string> SceneBuilder;

        internal static List<GameObject> Live() => objects.Where(o => o.activeSelf).ToList();

        public static void Frame()
        {
            var live = Live();
            var behaviours = live.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in behaviours) Call(behaviour, "FixedUpdate");
            foreach (var body in live.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null)) body.Step();
            foreach (var behaviour in behaviours) Call(behaviour, "Update");
            // A coroutine started in this frame's Update with a plain yield is due now, so it
            // resumes in the same frame; Unity resumes it in the next frame.
            foreach (var c in waiting.Where(c => Time.time + 0.0001f >= c.due).ToList())
            {
                waiting.Remove(c);
                if (objects.Contains(c.owner.gameObject)) Step(c.owner, c.routine);
            }
            Time.time += Time.deltaTime;
            Input.NextFrame();
            if (sceneToLoad == null) return;
            objects.RemoveAll(o => !kept.Contains(o));
            string scene = sceneToLoad;
            sceneToLoad = null;
            SceneBuilder(scene);
        }

        /// <summary>Removes every object, kept ones too, and every coroutine.</summary>
        public static void Clear()
        {
            objects.Clear();
            kept.Clear();
            waiting.Clear();
        }

        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    waiting.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>Calls a message method by name, as Unity does; what it throws is printed.</summary>
        internal static void Call(Component component, string method, params object[] args)
        {
            var m = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                m?.Invoke(component, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float time;
        /// <summary>
        /// Fixed at 0.02 and never scaled by timeScale; in Unity, deltaTime follows the real frame
        /// time.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int targetFrameRate;
        public static string dataPath = ".";
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) ? (float)v : defaultValue;

        public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? (int)v : defaultValue;

        public static void SetInt(string key, int value)
        {
            Debug.Log("PlayerPrefs " + key + " = " + value);
            values[key] = value;
        }
    }

    public enum KeyCode { A, D, F, Space }

    /// <summary>Keys are set by the host between frames.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);

        public static void SetKey(KeyCode key, bool isDown)
        {
            if (isDown ? held.Add(key) : held.Remove(key)) (isDown ? down : up).Add(key);
        }

        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
        }
    }

    public static class Resources
    {
        /// <summary>Art and sound are blank placeholders named after their path.</summary>
        public static T Load<T>(string path) where T : Object, new() => new T { name = path };
    }
}
