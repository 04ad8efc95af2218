// Stand-in for the Unity engine's own part, which no script calls: it holds the scene's objects,
// runs their messages and coroutines frame by frame on game time, carries out Destroy and
// LoadLevel, and takes the taps that GUI.Button answers. A host (a test or the example) builds
// each scene in code, as its scene file would, and drives the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Real seconds a frame lasts; each frame runs one physics step.</summary>
        public const float FrameTime = 0.02f;
        /// <summary>The scene builders that Application.LoadLevel runs, by scene index.</summary>
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static float[] tap;
        static double time;
        static int frame;
        static int? pendingLevel;
        static bool loading;
        static readonly List<(Object target, double at)> doomed = new List<(Object, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double wake;
            public int frame;
        }

        /// <summary>A new start of the program: no objects, scenes, ads or time.</summary>
        public static void Reset()
        {
            objects.ToList().ForEach(Remove);
            Scenes.Clear();
            doomed.Clear();
            routines.Clear();
            time = frame = 0;
            pendingLevel = null;
            loading = false;
            tap = null;
            Time.timeScale = AudioListener.volume = 1;
            Application.loadedLevel = 0;
            Advertisements.Advertisement.initialized = false;
            Heyzap.HeyzapAds.started = false;
            AppLovin.key = AppLovin.listener = null;
            AppLovin.initialized = AppLovin.interstitial = AppLovin.rewarded = false;
        }

        /// <summary>A prefab: an object kept outside the scene, for scripts to instantiate.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>A tap on a screen point (from the top left), answered by the next OnGUI.</summary>
        public static void Tap(float x, float y) => tap = new[] { x, y };

        /// <summary>Runs frames for the given real seconds.</summary>
        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            if (pendingLevel is int level)
            {
                pendingLevel = null;
                objects.Where(g => !g.keep).ToList().ForEach(Remove);
                Application.loadedLevel = level;
                // Like a scene file, the builder sets every object up before any of them wakes.
                loading = true;
                if (Scenes.TryGetValue(level, out Action build))
                    build();
                loading = false;
                foreach (GameObject g in objects.Where(g => g.live).ToList())
                    g.components.Where(c => !c.awake).ToList().ForEach(Wake);
            }
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;
            foreach (Behaviour b in Live())
                if (b.awake && !b.started && b.enabled && !b.destroyed && b.gameObject.live)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            if (Time.timeScale > 0)
            {
                Call("FixedUpdate");
                foreach (Rigidbody body in Components().OfType<Rigidbody>().ToList())
                    body.transform.position += body.velocity * Time.deltaTime;
            }
            Call("Update");
            foreach (Routine r in routines.ToList())
            {
                if (!r.owner || !r.owner.gameObject.live)
                    routines.Remove(r);
                else if (r.frame < frame && time >= r.wake - 1e-4)
                {
                    routines.Remove(r);
                    Step(r);
                }
            }
            Call("LateUpdate");
            Call("OnGUI");
            tap = null;
            foreach (var d in doomed.ToList())
                if (time >= d.at - 1e-4)
                {
                    doomed.Remove(d);
                    Remove(d.target);
                }
        }

        /// <summary>The components of the scene's active objects.</summary>
        internal static IEnumerable<Component> Components() => objects.Where(g => g.live).SelectMany(g => g.components);

        static List<Behaviour> Live() => Components().OfType<Behaviour>().ToList();

        static void Call(string message)
        {
            foreach (Behaviour b in Live())
                if (b.started && b.enabled && !b.destroyed && b.gameObject.live)
                    Send(b, message);
        }

        internal static void Resume(MonoBehaviour owner, IEnumerator body) => Step(new Routine { owner = owner, body = body });

        static void Step(Routine r)
        {
            if (!r.body.MoveNext())
                return;
            r.wake = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
            r.frame = frame;
            routines.Add(r);
        }

        internal static void Wake(Component c)
        {
            if (loading)
                return;
            if (!c.awake)
            {
                c.awake = true;
                Send(c, "Awake");
            }
            if (!(c is Behaviour b) || b.enabled)
                Send(c, "OnEnable");
        }

        internal static void Sleep(Component c)
        {
            if (c.awake && !c.destroyed && c.gameObject.live && (!(c is Behaviour b) || b.enabled))
                Send(c, "OnDisable");
        }

        internal static void Doom(Object target, float delay) => doomed.Add((target, time + delay));

        internal static void Remove(Object target)
        {
            if (!target)
                return;
            if (target is GameObject g)
            {
                g.components.ToList().ForEach(Sleep);
                foreach (Component c in g.components.ToList())
                    if (c.awake)
                        Send(c, "OnDestroy");
                g.components.ForEach(c => c.destroyed = true);
                objects.Remove(g);
            }
            else if (target is Component c)
            {
                Sleep(c);
                if (c.awake)
                    Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
            }
            target.destroyed = true;
        }

        internal static void Load(int level) => pendingLevel = level;

        /// <summary>Calls a message on one component if its script has it; false if not.</summary>
        internal static bool Send(Component c, string message, object value = null)
        {
            if (!methods.TryGetValue((c.GetType(), message), out MethodInfo m))
                methods[(c.GetType(), message)] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null)
                return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }
    }
}
