// The engine's own part of the stand-in: the scene, the frame loop in the engine's order, coroutines
// and Invoke, prefabs, resources, scene loaders, the held input, and a reset between runs and tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Seconds of game time that one frame advances at a timeScale of 1.</summary>
        public const float FrameTime = 0.02f;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly Dictionary<string, Action> sceneLoaders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, GameObject> resources = new Dictionary<string, GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static Vector3 mousePosition;
        internal static string clickedButton;
        internal static bool inGUI;
        internal static int frame;

        /// <summary>The last level that Application.LoadLevel was asked for.</summary>
        public static string loadedLevel;

        /// <summary>Every exception a script threw; the engine logs it and goes on, as the engine does.</summary>
        public static readonly List<Exception> exceptions = new List<Exception>();

        class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
            public int frame;
        }

        // ---- the frame loop ----

        public static void Tick()
        {
            frame++;
            // Frame time is fixed here, unlike Unity, which measures real time between frames.
            // deltaTime is always 0.02 × timeScale, so at timeScale 1, fifty ticks make one second
            // of game time.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.timeSinceLevelLoad += Time.deltaTime;
            foreach (MonoBehaviour b in LiveComponents<MonoBehaviour>())
            {
                if (!b.started && Runs(b))
                {
                    b.started = true;
                    object result = Run(b, "Start");
                    if (result is IEnumerator)
                    {
                        b.StartCoroutine((IEnumerator)result);
                    }
                }
            }
            // FixedUpdate runs exactly once per tick here. Unity runs it on its own fixed
            // timestep, which can be zero or several times in one frame.
            Each("FixedUpdate");
            Each("Update");
            RunInvokes();
            RunCoroutines();
            Each("LateUpdate");
            inGUI = true;
            // OnGUI runs once per tick here. Unity calls it several times a frame, once for each
            // GUI event such as layout and repaint.
            Each("OnGUI");
            inGUI = false;
            clickedButton = null;
        }

        public static void Tick(int frames)
        {
            for (int i = 0; i < frames; i++)
            {
                Tick();
            }
        }

        /// <summary>Ticks frames until the given seconds of game time have passed.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds - FrameTime / 2;
            while (Time.time < end)
            {
                Tick();
            }
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in LiveComponents<MonoBehaviour>())
            {
                if (b.started && Runs(b))
                {
                    Run(b, method);
                }
            }
        }

        static bool Runs(MonoBehaviour b)
        {
            return !b.destroyed && b.enabled && b.gameObject.IsLive;
        }

        /// <summary>Every component of this type on the live objects of the scene.</summary>
        internal static List<T> LiveComponents<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in AllObjects())
            {
                if (go.IsLive)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is T)
                        {
                            found.Add((T)c);
                        }
                    }
                }
            }
            return found;
        }

        // ---- the scene ----

        /// <summary>Every object in the scene, active or not, depth first.</summary>
        public static List<GameObject> AllObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject root in roots.ToArray())
            {
                Collect(root.transform, all);
            }
            return all;
        }

        static void Collect(Transform t, List<GameObject> all)
        {
            all.Add(t.gameObject);
            foreach (Transform child in t.children)
            {
                Collect(child, all);
            }
        }

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go))
            {
                roots.Add(go);
            }
            go.inScene = true;
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
            go.inScene = false;
        }

        /// <summary>
        /// Takes an object out of the scene: its scripts don't run until it is instantiated.
        /// </summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.transform.Detach();
            return go;
        }

        /// <summary>Application.LoadLevel runs this after clearing the scene.</summary>
        public static void RegisterScene(string level, Action build)
        {
            sceneLoaders[level] = build;
        }

        /// <summary>Resources.Load hands out this prefab for the path.</summary>
        public static void RegisterResource(string path, GameObject prefab)
        {
            resources[path] = prefab;
        }

        internal static void LoadLevel(string level)
        {
            loadedLevel = level;
            Action build;
            // A level with no registered loader is only recorded in loadedLevel, and the call
            // returns with the scene untouched. Unity logs an error for a level it cannot load.
            if (!sceneLoaders.TryGetValue(level, out build))
            {
                return;
            }
            // Every root is destroyed and the new scene is built during this call. Unity finishes
            // the load only after the current frame and keeps objects marked with
            // DontDestroyOnLoad.
            foreach (GameObject root in roots.ToArray())
            {
                Object.Destroy(root);
            }
            Time.timeSinceLevelLoad = 0;
            build();
        }

        /// <summary>Awake and OnEnable for the scripts of an object tree that has just become live.</summary>
        internal static void Activate(GameObject go)
        {
            if (!go.IsLive)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                MonoBehaviour b = c as MonoBehaviour;
                if (b != null && !b.awoken && !b.destroyed)
                {
                    Wake(b);
                }
                else if (b != null && b.enabled && !b.destroyed)
                {
                    Call(b, "OnEnable");
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                Activate(child.gameObject);
            }
        }

        internal static void Wake(MonoBehaviour b)
        {
            b.awoken = true;
            Call(b, "Awake");
            if (b.enabled && !b.destroyed)
            {
                Call(b, "OnEnable");
            }
        }

        // ---- calling scripts by name ----

        /// <summary>Calls the named method, of any visibility, with no arguments; false if there is none.</summary>
        internal static bool Call(Component target, string method)
        {
            MethodInfo m = Find(target.GetType(), method);
            if (m == null)
            {
                return false;
            }
            Run(target, m);
            return true;
        }

        static object Run(Component target, string method)
        {
            MethodInfo m = Find(target.GetType(), method);
            return m == null ? null : Run(target, m);
        }

        static object Run(Component target, MethodInfo m)
        {
            try
            {
                return m.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
                return null;
            }
        }

        static void Report(Exception e)
        {
            exceptions.Add(e);
            Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        static MethodInfo Find(Type type, string method)
        {
            string key = type.FullName + "." + method;
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            methods[key] = found;
            return found;
        }

        // ---- Invoke ----

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            PendingInvoke p = new PendingInvoke();
            p.owner = owner;
            p.method = method;
            p.due = Time.time + time;
            p.frame = frame;
            invokes.Add(p);
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(delegate (PendingInvoke p) { return p.owner == owner && p.method == method; });
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke p in invokes.ToArray())
            {
                if (p.owner.destroyed)
                {
                    invokes.Remove(p);
                }
                else if (Time.time >= p.due - 1e-4f && frame > p.frame && invokes.Contains(p))
                {
                    invokes.Remove(p);
                    Call(p.owner, p.method);
                }
            }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine();
            c.owner = owner;
            c.routine = routine;
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == (object)owner)
                {
                    c.stopped = true;
                }
            }
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            object current = c.routine.Current;
            c.resumeFrame = frame + 1;
            c.resumeAt = 0;
            // Only WaitForSeconds is told apart here, and any other yielded value resumes on the
            // next frame. Unity waits for a yielded Coroutine from a nested StartCoroutine to
            // finish before resuming.
            if (current is WaitForSeconds)
            {
                c.resumeAt = Time.time + ((WaitForSeconds)current).seconds;
            }
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.stopped || c.owner.destroyed || !c.owner.gameObject.IsLive)
                {
                    coroutines.Remove(c);
                }
                else if (frame >= c.resumeFrame && Time.time >= c.resumeAt - 1e-4f)
                {
                    Step(c);
                }
            }
        }

        // ---- input ----

        public static void HoldKey(KeyCode key, bool held)
        {
            if (held)
            {
                heldKeys.Add(key);
            }
            else
            {
                heldKeys.Remove(key);
            }
        }

        public static void SetAxis(string axis, float value)
        {
            axes[axis] = value;
        }

        public static void SetMousePosition(Vector3 position)
        {
            mousePosition = position;
        }

        /// <summary>Clicks the OnGUI button with this text in the next frame.</summary>
        public static void ClickButton(string text)
        {
            clickedButton = text;
        }

        // ---- reset ----

        /// <summary>
        /// Clears the scene, time, input, PlayerPrefs, scene loaders, resources and saved files.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject root in roots.ToArray())
            {
                Object.Destroy(root);
            }
            roots.Clear();
            coroutines.Clear();
            invokes.Clear();
            sceneLoaders.Clear();
            resources.Clear();
            heldKeys.Clear();
            axes.Clear();
            exceptions.Clear();
            mousePosition = Vector3.zero;
            clickedButton = null;
            loadedLevel = null;
            frame = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Time.timeSinceLevelLoad = 0;
            PlayerPrefs.DeleteAll();
            if (System.IO.Directory.Exists(Application.persistentDataPath))
            {
                System.IO.Directory.Delete(Application.persistentDataPath, true);
            }
            System.IO.Directory.CreateDirectory(Application.persistentDataPath);
        }
    }
}
