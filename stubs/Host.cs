// Stand-in for the Unity engine, not Unity: the player loop that the host runs, scene loading,
// time, input, logging and the application.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        internal class Call
        {
            public MonoBehaviour target;
            public string method;
            public double time;
            public float rate;

            public Call(MonoBehaviour target, string method, double time, float rate)
            {
                (this.target, this.method, this.time, this.rate) = (target, method, time, rate);
            }
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Call> invokes = new List<Call>();
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string, bool), MethodInfo> methods = new Dictionary<(Type, string, bool), MethodInfo>();
        internal static string pendingScene;
        internal static string sceneName = "";
        internal static bool loading;

        public static void Register(string scene, Action builder) => builders[scene] = builder;

        public static void Load(string scene) => Open(scene, builders[scene]);

        // Replaces the scene's objects with what the builder makes; Awake and OnEnable run after it returns.
        public static void Open(string scene, Action builder)
        {
            objects.ToList().ForEach(Discard);
            invokes.Clear();
            destroyQueue.Clear();
            Physics2D.contacts.Clear();
            Input.Reset();
            sceneName = scene;
            loading = true;
            try
            {
                builder();
            }
            finally
            {
                loading = false;
            }
            objects.Where(o => o.transform.parent == null).ToList().ForEach(Activate);
        }

        public static void Run(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            Time.Advance();
            StartNew();
            // FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
            // per frame, depending on the time that has passed.
            Broadcast("FixedUpdate");
            Physics2D.Step();
            StartNew();
            // LateUpdate is never broadcast in this stub, unlike Unity, which calls it after every
            // Update.
            Broadcast("Update");
            RunInvokes();
            Cinemachine.CinemachineVirtualCamera.MoveMainCamera();
            foreach (Object o in destroyQueue.ToList())
            {
                Remove(o);
            }
            destroyQueue.Clear();
            Input.EndFrame();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                Load(scene);
            }
        }

        internal static IEnumerable<T> Live<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static IEnumerable<GameObject> Tree(GameObject o) => new[] { o }.Concat(o.transform.children.SelectMany(c => Tree(c.gameObject)));

        // Awake, then OnEnable, for the behaviours of an object that has become active.
        internal static void Activate(GameObject root)
        {
            foreach (GameObject o in Tree(root).Where(o => o.activeInHierarchy).ToList())
            {
                foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                {
                    if (!b.awoken)
                    {
                        b.awoken = true;
                        Send(b, "Awake");
                    }
                    if (b.enabled && !b.isOn && o.activeInHierarchy)
                    {
                        b.isOn = true;
                        Send(b, "OnEnable");
                    }
                }
            }
        }

        internal static void Deactivate(GameObject root)
        {
            foreach (MonoBehaviour b in Tree(root).SelectMany(o => o.components.OfType<MonoBehaviour>()))
            {
                // Only marks the behaviours off. Unlike Unity, no OnDisable message is sent when
                // an object goes inactive.
                b.isOn = false;
            }
        }

        static void StartNew()
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.isOn && !b.started && !b.destroyed)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (b.started && b.isOn && !b.destroyed)
                {
                    Send(b, message);
                }
            }
        }

        // A message to every enabled behaviour of an active object.
        internal static void SendAll(GameObject o, string message, object argument)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
            {
                if (b.isOn && !b.destroyed && o.activeInHierarchy)
                {
                    Send(b, message, argument);
                }
            }
        }

        static MethodInfo Method(Type type, string name, bool withoutParameters)
        {
            if (!methods.TryGetValue((type, name, withoutParameters), out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= (withoutParameters ? 0 : 1));
                }
                methods[(type, name, withoutParameters)] = found;
            }
            return found;
        }

        // Unity logs an exception in a script and goes on with the frame.
        static void Send(MonoBehaviour b, string message, object argument = null, bool withoutParameters = false)
        {
            MethodInfo m = Method(b.GetType(), message, withoutParameters);
            try
            {
                m?.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine($"{b.GetType().Name}.{message}: {e.InnerException}");
            }
        }

        static void RunInvokes()
        {
            foreach (Call call in invokes.ToList())
            {
                if (call.target.destroyed)
                {
                    invokes.Remove(call);
                }
                else if (call.time <= Time.timeAsDouble + 1e-6 && call.target.isOn)
                {
                    if (call.rate > 0)
                    {
                        call.time += call.rate;
                    }
                    else
                    {
                        invokes.Remove(call);
                    }
                    if (Method(call.target.GetType(), call.method, true) == null)
                    {
                        Debug.Log($"Trying to Invoke method: {call.target.GetType().Name}.{call.method} couldn't be called.");
                    }
                    Send(call.target, call.method, null, true);
                }
            }
        }

        static void Remove(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject gameObject = (GameObject)o;
            gameObject.transform.SetParent(null);
            Tree(gameObject).ToList().ForEach(Discard);
        }

        static void Discard(GameObject part)
        {
            part.destroyed = true;
            part.components.ForEach(c => c.destroyed = true);
            objects.Remove(part);
        }
    }

    public static class Time
    {
        public static double timeAsDouble;
        public static float time => (float)timeAsDouble;
        /// <summary>
        /// Every frame lasts 0.02 s here, so 50 frames make one second of Time.time. In Unity,
        /// deltaTime follows the real frame time.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;

        internal static void Advance() => timeAsDouble += deltaTime;
    }

    public enum KeyCode { None, Space, A, D, LeftArrow, RightArrow, LeftShift, PageUp, PageDown }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
        public static int touchCount;

        // The host holds or lets go of a key.
        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
            {
                held.Add(key);
            }
            else
            {
                held.Remove(key);
            }
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);

        /// <summary>
        /// Only "Jump", read from Space, is known. Any other name gives false here, where Unity
        /// throws for a button not set up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKey(KeyCode.Space) && !heldLastFrame.Contains(KeyCode.Space);

        /// <summary>
        /// Only Horizontal is read, from the arrow keys and A/D. Every other axis, even Vertical,
        /// gives 0 here, where Unity's default settings drive Vertical from keys too.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            if (axisName != "Horizontal")
            {
                return 0;
            }
            return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
        }

        internal static void EndFrame() => heldLastFrame = new HashSet<KeyCode>(held);

        internal static void Reset()
        {
            held.Clear();
            heldLastFrame.Clear();
            touchCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // Read by the host.
        public static bool hasQuit;

        public static void Quit() => hasQuit = true;
    }

    public static class Resources
    {
        // Missing art: a blank prefab of that name, outside the scene.
        public static T Load<T>(string path) where T : Object
        {
            GameObject prefab = new GameObject(path);
            Host.objects.Remove(prefab);
            return prefab as T;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        // Loads at the end of the frame.
        public static void LoadScene(string sceneName) => Host.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Host.sceneName };
    }
}
