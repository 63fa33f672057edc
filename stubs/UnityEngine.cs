/*
 * Stand-in for the Unity engine (UnityEngine with its UI, Audio, SceneManagement and EventSystems
 * parts). Unity is not on this machine and no registry serves it, so this is a plain stand-in, not
 * the engine: only the members the game's scripts use, plus what a host needs to build a scene and
 * run frames (Engine, GameObject's constructor with its parent, AddComponent, Input.Press and Release,
 * Button.onClick, EventSystem.pointerOverUI, Animator.exits).
 * It draws nothing. A frame is 0.02 s of game time and runs Start, FixedUpdate, Update, then the
 * coroutines, as Unity's player loop does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(string methodName)
        {
            MethodInfo method = GetType().GetMethod(methodName, Engine.Flags, Type.EmptyTypes);
            Engine.Start((IEnumerator)method.Invoke(this, null));
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        readonly List<Component> components = new List<Component>();

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform.gameObject = this;
            transform.SetParent(parent?.transform);
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        /// <summary>This object's components of that type and those of its active children, as in Unity.</summary>
        public T[] GetComponentsInChildren<T>() where T : class =>
            components.OfType<T>().Concat(Enumerable.Range(0, transform.childCount).Select(c => transform.GetChild(c).gameObject)
                .Where(child => child.activeSelf).SelectMany(child => child.GetComponentsInChildren<T>())).ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                Engine.behaviours.Add(behaviour);
            return component;
        }

        string path => transform.parent?.gameObject.path + "/" + name;

        /// <summary>Finds an object, inactive ones too, by "/Root/Child" path or by name or path end.</summary>
        public static GameObject Find(string name) =>
            Engine.objects.FirstOrDefault(o => name.StartsWith("/") ? o.path == name : o.path.EndsWith("/" + name));
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        internal void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            parent?.children.Add(this);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public class Animator : Behaviour
    {
        string state = "";
        float playedAt;
        /// <summary>The controller's transitions: a state that moves on to another when its clip (1 s) ends.</summary>
        public readonly Dictionary<string, string> exits = new Dictionary<string, string>();

        public void Play(string stateName)
        {
            state = stateName;
            playedAt = Time.time;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (exits.TryGetValue(state, out string next) && Time.time >= playedAt + 1)
                Play(next);
            return new AnimatorStateInfo(state);
        }
    }

    public struct AnimatorStateInfo
    {
        readonly string name;
        public AnimatorStateInfo(string name) { this.name = name; }
        public bool IsName(string stateName) => stateName == name;
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        /// <summary>As in Unity, a sound stops when its object is made inactive.</summary>
        public bool isPlaying => playing && gameObject.activeInHierarchy;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public enum KeyCode { Return, Escape, Space }

    public static class Input
    {
        static readonly HashSet<string> down = new HashSet<string>(), held = new HashSet<string>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key.ToString());
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetButton(string buttonName) => held.Contains(buttonName);

        /// <summary>Host: the key is down for the next frame and held until Release. Return and Space also press Submit.</summary>
        public static void Press(KeyCode key)
        {
            foreach (string name in key == KeyCode.Escape ? new[] { "Escape" } : new[] { key.ToString(), "Submit" })
            {
                down.Add(name);
                held.Add(name);
            }
        }

        public static void Release() => held.Clear();
        internal static void EndFrame() => down.Clear();
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Mathf
    {
        public static float Log10(float f) => (float)Math.Log10(f);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    /// <summary>Host side: the scene's objects and the player loop. Not part of Unity's API.</summary>
    public static class Engine
    {
        public const float frameLength = 0.02f;
        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static double now;
        static long frame;
        internal static string sceneToLoad;
        /// <summary>Builds the named scene; set by the host.</summary>
        public static Action<string> buildScene;
        public static bool quit;

        class Routine
        {
            public IEnumerator steps;
            public double wakeAt;
            public long steppedIn;
        }

        /// <summary>Empties the scene and has the host build the named one.</summary>
        public static void Load(string sceneName)
        {
            objects.Clear();
            behaviours.Clear();
            routines.Clear();
            buildScene(sceneName);
        }

        internal static void Start(IEnumerator steps)
        {
            Routine routine = new Routine { steps = steps };
            if (Step(routine))
                routines.Add(routine);
        }

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Step(Routine routine)
        {
            bool more = routine.steps.MoveNext();
            routine.steppedIn = frame;
            routine.wakeAt = routine.steps.Current is WaitForSeconds wait ? now + wait.seconds - 1e-6 : double.MinValue;
            return more;
        }

        public static void RunFrame()
        {
            frame++;
            now += frameLength * Time.timeScale;
            Time.time = (float)now;
            foreach (MonoBehaviour b in Live())
            {
                if (b.started) continue;
                b.started = true;
                Call(b, "Start");
            }
            if (Time.timeScale > 0)
                foreach (MonoBehaviour b in Live().Where(b => b.started)) Call(b, "FixedUpdate");
            foreach (MonoBehaviour b in Live().Where(b => b.started)) Call(b, "Update");
            foreach (Routine routine in routines.ToArray())
                if (routine.steppedIn < frame && now >= routine.wakeAt && !Step(routine))
                    routines.Remove(routine);
            Input.EndFrame();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                Load(name);
            }
        }

        /// <summary>Runs frames for that many seconds (game time at a timeScale of 1), or until the game quits.</summary>
        public static void Run(float seconds)
        {
            for (int step = 0; step < Math.Round(seconds / frameLength) && !quit; step++)
                RunFrame();
        }

        static IEnumerable<MonoBehaviour> Live() =>
            behaviours.ToArray().Where(b => b.enabled && b.gameObject.activeInHierarchy);

        static void Call(MonoBehaviour b, string method) =>
            b.GetType().GetMethod(method, Flags, Type.EmptyTypes)?.Invoke(b, null);
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>What the scene wires to a click.</summary>
        public Action onClick;
    }

    public class Image : Behaviour { }
}

namespace UnityEngine.Audio
{
    public class AudioMixer
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            values[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) => values.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { }

    public static class SceneManager
    {
        /// <summary>The scene is emptied and the named one built at the end of the frame.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current = new EventSystem();
        /// <summary>Set by the host: whether the pointer is over a UI object.</summary>
        public bool pointerOverUI;
        public bool IsPointerOverGameObject() => pointerOverUI;
    }
}
