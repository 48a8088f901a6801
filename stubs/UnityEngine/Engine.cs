// Stand-in for the game engine (see README.md): the frame loop, messages, coroutines and scene
// loading that the host drives, written here from what the scripts in src/ rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    internal sealed class Routine
    {
        internal MonoBehaviour owner;
        internal IEnumerator body;
        internal string name;
        internal bool dead, fixedWait;
        internal double until;
        internal int frame, step;
    }

    internal static class Engine
    {
        /// <summary>
        /// Every frame here is exactly 1/60 s of game time, unlike Unity, where the frame time
        /// follows the real clock.
        /// </summary>
        internal const float FrameStep = 1f / 60f, FixedStep = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        /// <summary>The host's builder for each build index.</summary>
        internal static Action<int> build;
        internal static int scene = -1, pending = -1;
        internal static bool quit;
        static bool loading;
        static int frame, step;
        static double time, fixedTime, realtime;
        static readonly Dictionary<(Type, string), (MethodInfo, int)> methods = new Dictionary<(Type, string), (MethodInfo, int)>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>Every object goes, and the host's builder makes scene index anew.</summary>
        internal static void Load(int index)
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            scene = index;
            pending = -1;
            loading = true;
            build(index);
            loading = false;
            foreach (MonoBehaviour m in Scripts()) Enabled(m);
        }

        /// <summary>One frame of 1/60 s: the fixed steps that are due, then Update, coroutines,
        /// animators, and at the end destroys and a scene load.</summary>
        internal static void Frame()
        {
            frame++;
            realtime += FrameStep;
            Time.realtimeSinceStartup = (float)realtime;
            time += FrameStep * Time.timeScale;
            while (fixedTime + FixedStep <= time + 1e-9)
            {
                fixedTime += FixedStep;
                step++;
                Time.time = (float)fixedTime;
                Time.deltaTime = FixedStep;
                Each("FixedUpdate");
                Physics.Simulate(FixedStep);
                Resume(r => r.fixedWait && r.step < step);
            }
            Time.time = (float)time;
            Time.deltaTime = FrameStep * Time.timeScale;
            Each("Update");
            Resume(r => !r.fixedWait && r.frame < frame && time >= r.until);
            foreach (Animator a in Components<Animator>()) a.Advance(Time.deltaTime);
            foreach (Object o in doomed.ToList())
            {
                if (o is GameObject g) Kill(g);
                else if (o is Component c && !c.destroyed) { c.destroyed = true; c.gameObject.components.Remove(c); }
            }
            doomed.Clear();
            if (pending >= 0) Load(pending);
        }

        static void Kill(GameObject g)
        {
            if (g.destroyed) return;
            foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
            g.transform.parent = null;
            g.destroyed = true;
            foreach (Component c in g.components) c.destroyed = true;
            objects.Remove(g);
        }

        internal static IEnumerable<T> Components<T>() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToList();

        static List<MonoBehaviour> Scripts() => Components<MonoBehaviour>().Where(m => m.enabled).ToList();

        /// <summary>Start comes once, before a script's first FixedUpdate or Update.</summary>
        static void Each(string message)
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (MonoBehaviour m in Scripts())
                    if (!m.started) { m.started = again = true; Call(m, "Start"); }
            }
            foreach (MonoBehaviour m in Scripts())
                if (m.enabled && m.gameObject.activeInHierarchy) Call(m, message);
        }

        internal static void Enabled(MonoBehaviour m)
        {
            // Scripts never get Awake in this stub, unlike Unity. OnEnable is held back while a
            // scene is built, and Load sends it afterwards.
            if (!loading && m.enabled && m.gameObject.activeInHierarchy) Call(m, "OnEnable");
        }

        internal static void SendAll(GameObject target, string message, object argument = null)
        {
            foreach (MonoBehaviour m in target.components.OfType<MonoBehaviour>().ToList()) Call(m, message, argument);
        }

        /// <summary>Calls a script's method by name, private ones included, if it has one.</summary>
        internal static object Call(MonoBehaviour m, string name, object argument = null)
        {
            Type type = m.GetType();
            if (!methods.TryGetValue((type, name), out var found))
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(type, name)] = found = (method, method?.GetParameters().Length ?? 0);
            }
            if (found.Item1 == null) return null;
            try { return found.Item1.Invoke(m, found.Item2 == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        /// <summary>The fields of a script's own classes, which a clone takes over.</summary>
        internal static FieldInfo[] Fields(Type type)
        {
            if (fields.TryGetValue(type, out FieldInfo[] found)) return found;
            var list = new List<FieldInfo>();
            for (Type t = type; t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fields[type] = list.ToArray();
        }

        /// <summary>Runs a coroutine up to its first yield; it belongs to owner.</summary>
        internal static void Run(MonoBehaviour owner, IEnumerator body, string name)
        {
            var r = new Routine { owner = owner, body = body, name = name };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            if (r.dead || !r.owner || !r.owner.gameObject.activeInHierarchy || !r.body.MoveNext())
            {
                r.dead = true;
                return;
            }
            object wait = r.body.Current;
            r.fixedWait = wait is WaitForFixedUpdate;
            r.until = wait is WaitForSeconds w ? Time.time + w.seconds : 0;
            r.frame = frame;
            r.step = step;
        }

        static void Resume(Func<Routine, bool> due)
        {
            foreach (Routine r in routines.ToList())
                if (!r.dead && due(r)) Step(r);
            routines.RemoveAll(r => r.dead || !r.owner);
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForFixedUpdate { }

    /// <summary>
    /// Only these five keys exist here, while Unity's KeyCode has many more.
    /// </summary>
    public enum KeyCode { Space, A, D, S, W }
    /// <summary>
    /// Unity's TouchPhase also has Stationary and Canceled, and its Touch carries more fields than
    /// these two.
    /// </summary>
    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch
    {
        public TouchPhase phase;
        public Vector2 position;
    }

    /// <summary>Fed by the host: a key press lasts one frame, a touch one phase a frame.</summary>
    public static class Input
    {
        internal static KeyCode? key;
        internal static Touch[] touches = new Touch[0];
        public static bool GetKeyDown(KeyCode k) => key == k;
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Debug
    {
        /// <summary>The engine draws this in its editor view; the stand-in has no view.</summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag that ends the host's frame and command loops, unlike Unity, where this
        /// closes the application.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
        /// <summary>
        /// Works the same as LoadScene here and returns nothing, where Unity returns an
        /// AsyncOperation.
        /// </summary>
        public static void LoadSceneAsync(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}

namespace UnityEditor
{
    // Only the namespace is named by src/Weapon.cs.
    internal static class EditorNamespace { }
}
