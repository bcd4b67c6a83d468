// Stand-in for the Unity engine's player loop, scene loading, time, input and application calls,
// with the handles a host program (example/, tests/) drives it by.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal class Routine
    {
        public IEnumerator enumerator;
        public int frame;
        public double due;
    }

    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(MonoBehaviour owner, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static readonly List<(GameObject target, double due)> destroys = new List<(GameObject, double)>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static bool building;
        internal static double clock;
        internal static int frame;
        internal static KeyCode? pressed, down;
        internal static string pendingScene;
        internal static Scene scene;

        const double Epsilon = 1e-6;

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        /// <summary>
        /// Sends Awake to every script whose object is active in the hierarchy and that has not
        /// woken yet, in the order the scripts were added.
        /// </summary>
        internal static void WakeAll()
        {
            if (building)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in behaviours.ToArray())
            {
                if (!behaviour.awoken && !behaviour.destroyed && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    behaviour.Send("Awake");
                }
            }
        }

        internal static void Step(MonoBehaviour owner, Routine routine)
        {
            if (!routine.enumerator.MoveNext())
            {
                owner.routines.Remove(routine);
                return;
            }
            routine.frame = frame + 1;
            // Unity waits until a nested coroutine finishes. Here, any yielded value other than
            // WaitForSeconds only waits one frame.
            routine.due = clock + (routine.enumerator.Current is WaitForSeconds wait ? wait.seconds : 0f);
        }

        internal static void Frame()
        {
            frame++;
            clock += Time.deltaTime;
            down = pressed;
            pressed = null;
            MonoBehaviour[] current = behaviours.ToArray();
            foreach (MonoBehaviour behaviour in current.Where(b => b.awoken && !b.started && Live(b)))
            {
                behaviour.started = true;
                behaviour.Send("Start");
            }
            foreach (MonoBehaviour behaviour in current.Where(b => b.started && Live(b)))
            {
                behaviour.Send("Update");
            }
            foreach (var call in invokes.Where(i => i.due <= clock + Epsilon).ToArray())
            {
                invokes.Remove(call);
                if (!call.owner.destroyed)
                {
                    call.owner.Send(call.method);
                }
            }
            foreach (MonoBehaviour behaviour in current.Where(b => !b.destroyed && b.gameObject.activeInHierarchy))
            {
                foreach (Routine routine in behaviour.routines.ToArray())
                {
                    if (routine.frame <= frame && routine.due <= clock + Epsilon && behaviour.routines.Contains(routine))
                    {
                        Step(behaviour, routine);
                    }
                }
            }
            down = null;
            foreach (var destroy in destroys.Where(d => d.due <= clock + Epsilon).ToArray())
            {
                destroys.Remove(destroy);
                destroy.target.Destroy();
            }
            if (pendingScene != null)
            {
                Load(pendingScene);
            }
        }

        /// <summary>
        /// Destroys every object of the scene, builds the named scene with nothing awake, then wakes
        /// its scripts in the order they were added.
        /// </summary>
        static void Load(string name)
        {
            pendingScene = null;
            if (!builders.TryGetValue(name, out Action build))
            {
                throw new InvalidOperationException("No scene named " + name + " is registered.");
            }
            foreach (GameObject gameObject in objects.Where(o => o.transform.parent == null).ToArray())
            {
                gameObject.Destroy();
            }
            objects.Clear();
            behaviours.Clear();
            invokes.Clear();
            destroys.Clear();
            scene = new Scene(name, scene.handle + 1);
            building = true;
            try
            {
                build();
            }
            finally
            {
                building = false;
            }
            WakeAll();
        }
    }

    /// <summary>
    /// What the host program does in place of the Unity player.
    /// </summary>
    public static class Host
    {
        public static void AddScene(string name, Action build)
        {
            Engine.builders[name] = build;
        }

        /// <summary>
        /// Runs the loop at 60 frames a second for the given seconds of real time.
        /// </summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds * 60); i > 0; i--)
            {
                Engine.Frame();
            }
        }

        public static void Press(KeyCode key)
        {
            Engine.pressed = key;
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        /// <summary>
        /// Always a fixed 1/60 second scaled by timeScale, while Unity measures the real frame
        /// time.
        /// </summary>
        public static float deltaTime => timeScale / 60f;
    }

    namespace SceneManagement
    {
        public struct Scene
        {
            internal Scene(string name, int handle)
            {
                this.name = name;
                this.handle = handle;
            }

            public string name { get; }

            public int handle { get; }
        }

        public static class SceneManager
        {
            public static void LoadScene(string sceneName)
            {
                Engine.pendingScene = sceneName;
            }

            public static Scene GetActiveScene()
            {
                return Engine.scene;
            }
        }
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Engine.down == key;
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static string loadedLevelName => SceneManagement.SceneManager.GetActiveScene().name;

        public static void LoadLevel(string name)
        {
            SceneManagement.SceneManager.LoadScene(name);
        }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            // Only logs and raises quitting, while the Unity player would close.
            quitting?.Invoke();
        }

        public static void OpenURL(string url)
        {
            // Only logs the address, unlike Unity, which opens it.
            Debug.Log("Open URL " + url);
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            // Only logs, unlike Unity, which vibrates the device.
            Debug.Log("Vibrate");
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
