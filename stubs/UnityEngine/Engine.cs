// Stand-in for the Unity player loop: the host-facing part (frames, scenes, assets, log) and the lifecycle it drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        sealed class Routine
        {
            internal MonoBehaviour owner; internal IEnumerator it; internal string name;
            internal object wait; internal double until; internal long frame; internal bool done;
        }
        sealed class Pending { internal MonoBehaviour owner; internal string method; internal double at; }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<Type, object> services = new Dictionary<Type, object>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static string sceneToLoad;
        static bool building;
        static double time;
        static long frame;

        /// <summary>Where printed events go; the host prints them, tests may collect them.</summary>
        public static Action<string> Log = Console.WriteLine;
        /// <summary>Exceptions thrown by scripts, logged as the player logs them.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();
        public static string ActiveScene { get; private set; } = "";
        public static bool QuitRequested { get; internal set; }

        public static void Print(string line) { Log?.Invoke(line); }

        /// <summary>Forgets the whole world: objects, routines, assets, per-run services and time.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
            objects.Clear(); routines.Clear(); invokes.Clear(); toDestroy.Clear(); loads.Clear();
            assets.Clear(); services.Clear(); Errors.Clear();
            sceneToLoad = null; ActiveScene = ""; QuitRequested = false; time = 0; frame = 0;
            Time.timeScale = 1; Time.deltaTime = 0; Time.time = 0;
            RenderSettings.fog = false; RenderSettings.skybox = null; AudioListener.volume = 1;
            GUI.color = Color.white; GUI.drawn.Clear();
        }

        public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

        /// <summary>Makes a built object an asset that Resources.Load finds under path.</summary>
        public static void RegisterPrefab(string path, GameObject prefab)
        {
            foreach (Transform t in prefab.transform.Subtree())
            {
                t.gameObject.isAsset = true;
                objects.Remove(t.gameObject);
            }
            assets[path] = prefab;
        }

        internal static Object LoadAsset(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }

        /// <summary>One object of type T for this run of the world (settings assets, service clients).</summary>
        public static T Service<T>() where T : new()
        {
            if (!services.TryGetValue(typeof(T), out object s)) services[typeof(T)] = s = new T();
            return (T)s;
        }

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static IEnumerable<GameObject> Objects() { return objects.ToArray(); }
        internal static bool Lives(GameObject go) { return !go.isAsset && !building && !go.destroyed; }

        internal static IEnumerable<Component> LiveObjects()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                    if (!c.destroyed) yield return c;
            }
        }

        // ---------------------------------------------------------------- lifecycle

        internal static void Activate(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
            if (mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, "OnEnable");
        }

        /// <summary>Awake then OnEnable, object by object, for every active object under root.</summary>
        internal static void ActivateTree(GameObject root)
        {
            if (!Lives(root) || !root.activeInHierarchy) return;
            foreach (Component c in root.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && root.activeInHierarchy) Activate(mb);
            foreach (Transform child in root.transform.children.ToArray()) ActivateTree(child.gameObject);
        }

        /// <summary>OnDisable, and routines and invokes stopped, for every script under root that was active.</summary>
        static void DeactivateTree(GameObject root)
        {
            foreach (Component c in root.components.ToArray())
                if (c is MonoBehaviour mb) { if (mb.awoken && mb.enabled) Send(mb, "OnDisable"); Halt(mb); }
            foreach (Transform child in root.transform.children.ToArray())
                if (child.gameObject.active) DeactivateTree(child.gameObject);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (!Lives(go) || wasActive == go.activeInHierarchy) return;
            if (go.activeInHierarchy) ActivateTree(go); else DeactivateTree(go);
        }

        static void Halt(MonoBehaviour mb)
        {
            foreach (Routine r in routines) if (r.owner == (object)mb) r.done = true;
            invokes.RemoveAll(p => p.owner == (object)mb);
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject || obj is Component) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && !go.isAsset) DeactivateTree(go);
                foreach (Transform t in go.transform.Subtree())
                    foreach (Component c in t.gameObject.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                foreach (Transform t in go.transform.Subtree())
                {
                    t.gameObject.destroyed = true;
                    foreach (Component c in t.gameObject.components) { c.destroyed = true; if (c is MonoBehaviour m) Halt(m); }
                    objects.Remove(t.gameObject);
                }
                go.transform.parentT?.children.Remove(go.transform);
            }
            else if (obj is Component comp)
            {
                if (comp is MonoBehaviour mb && mb.awoken)
                {
                    if (mb.enabled && comp.go.activeInHierarchy) Send(mb, "OnDisable");
                    Send(mb, "OnDestroy");
                    Halt(mb);
                }
                comp.destroyed = true;
                comp.go.components.Remove(comp);
            }
        }

        // ---------------------------------------------------------------- messages

        static MethodInfo Find(Type type, string name, int argc)
        {
            var key = (type, name, argc);
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argc);
            return methods[key] = found;
        }

        /// <summary>Calls a method by name as the player does, logging what a script throws.</summary>
        internal static object Call(MonoBehaviour target, string name, object[] args, bool required)
        {
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null)
            {
                // A missing method throws here, so an Invoke of an unknown name raises out of
                // Step, whereas Unity logs an error and carries on.
                if (required) throw new MissingMethodException(target.GetType().Name, name);
                return null;
            }
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Fail(e.InnerException); return null; }
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args) { Call(mb, message, args, false); }

        internal static void Fail(Exception e)
        {
            Errors.Add(e);
            Print("Exception: " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
        }

        /// <summary>Sends a message to every script on an object, as SendMessage does.</summary>
        internal static void SendToObject(GameObject go, string message, object arg)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            // Only enabled scripts get the message here, and an object with no receiver gets
            // nothing. Unity's SendMessage also reaches disabled scripts, and by default it logs
            // an error when no script has the method.
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && mb.enabled && !mb.destroyed) Send(mb, message, arg);
        }

        // ---------------------------------------------------------------- coroutines and invokes

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator it, string name)
        {
            // A routine starts here even when its object is inactive, whereas Unity refuses to
            // start a coroutine on an inactive object and logs an error.
            var r = new Routine { owner = owner, it = it, name = name };
            routines.Add(r);
            Advance(r);
            return new Coroutine();
        }

        static void Advance(Routine r)
        {
            r.frame = frame;
            bool more;
            try { more = r.it.MoveNext(); }
            catch (Exception e) { Fail(e); more = false; }
            if (!more || r.done) { r.done = true; return; }
            r.wait = r.it.Current;
            if (r.wait is WaitForSeconds w) r.until = time + w.seconds;
        }

        static bool Due(Routine r)
        {
            if (r.done || r.frame == frame) return false;
            switch (r.wait)
            {
                case WaitForSeconds _: return time >= r.until - 1e-6;
                case AsyncOperation op: return op.isDone;
                case WWW www: return www.isDone;
                // Any other yielded value, a Coroutine or IEnumerator included, resumes on the
                // next frame after Update, whereas Unity waits for a yielded Coroutine or nested
                // IEnumerator to finish.
                default: return true;
            }
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            foreach (Routine r in routines) if (r.owner == (object)owner && r.name == name) r.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new Pending { owner = owner, method = method, at = time + delay });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(p => p.owner == (object)owner && p.method == method);
        }

        // ---------------------------------------------------------------- scenes

        internal static void RequestLoad(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered");
            sceneToLoad = name;
        }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' couldn't be loaded: it is not registered");
            var op = new AsyncOperation { scene = name };
            loads.Add(op);
            return op;
        }

        /// <summary>Replaces the scene now: unloads all that is not kept, builds the new one, wakes it.</summary>
        public static void LoadScene(string name)
        {
            RequestLoad(name);
            sceneToLoad = null;
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && go.transform.parentT == null && !go.keep) DestroyNow(go);
            Print("scene: " + name);
            ActiveScene = name;
            int first = objects.Count;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).ToArray())
                if (go.transform.parentT == null) ActivateTree(go);
        }

        // ---------------------------------------------------------------- the frame

        /// <summary>Runs one frame of dt seconds (scaled by Time.timeScale).</summary>
        public static void Step(float dt)
        {
            frame++;
            // dt is not capped here, whereas Unity limits Time.deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            Time.time = (float)time;

            for (bool any = true; any;)
            {
                any = false;
                foreach (Component c in LiveObjects().ToArray())
                    if (c is MonoBehaviour mb && !mb.started && mb.awoken && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy)
                    { mb.started = true; any = true; Send(mb, "Start"); }
            }

            Physics.Step(Time.deltaTime);
            // Only Start, Update and OnGUI are sent each frame, so FixedUpdate and LateUpdate,
            // which Unity also calls, never run here.
            Each("Update");

            foreach (Routine r in routines.ToArray()) if (Due(r)) Advance(r);
            routines.RemoveAll(r => r.done);
            foreach (Pending p in invokes.Where(p => time >= p.at - 1e-6).ToArray())
            {
                if (!invokes.Remove(p) || p.owner.destroyed) continue;
                Call(p.owner, p.method, new object[0], true);
            }

            GUI.drawn.Clear();
            // OnGUI runs once per frame here, whereas Unity calls it at least twice a frame, for
            // layout and repaint, plus once for each input event.
            Each("OnGUI");

            foreach (Object o in toDestroy.ToArray()) DestroyNow(o);
            toDestroy.Clear();

            foreach (AsyncOperation op in loads.ToArray())
            {
                // Progress is a fixed 0.3 per frame here, not the real loading that drives Unity's
                // value. It goes 0.3, 0.6, 0.9, so a load whose activation is allowed replaces the
                // scene at the end of the third Step after the request, provided no LoadScene
                // request is pending.
                op.progress = Math.Min(0.9f, op.progress + 0.3f);
                if (op.progress >= 0.9f && op.allowSceneActivation && sceneToLoad == null)
                {
                    loads.Remove(op);
                    LoadScene(op.scene);
                    op.progress = 1; op.isDone = true;
                }
            }
            if (sceneToLoad != null) LoadScene(sceneToLoad);
        }

        static void Each(string message)
        {
            foreach (Component c in LiveObjects().ToArray())
                if (c is MonoBehaviour mb && mb.started && mb.enabled && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, message);
        }

        /// <summary>Runs frames of dt seconds for the given span of game time.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            for (int i = 0, n = (int)Math.Round(seconds / dt); i < n && !QuitRequested; i++) Step(dt);
        }

        internal static void Quit()
        {
            foreach (Component c in LiveObjects().ToArray())
                if (c is MonoBehaviour mb) Send(mb, "OnApplicationQuit");
            QuitRequested = true;
            Print("application: quit");
        }
    }
}
