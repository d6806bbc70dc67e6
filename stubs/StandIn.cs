// Engine stand-in: the host's side. It holds the scene, runs one frame a call and lets the host
// (the example or a test) click GUI buttons, set input and build the scene that a level load asks for.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class StandIn
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
        internal static readonly List<string> clicks = new List<string>();
        static int frame;

        /// <summary>The length of a frame in seconds before timeScale.</summary>
        public static float frameTime = 0.02f;
        /// <summary>Scaled game time since the host's last Reset.</summary>
        public static float clock { get; private set; }
        /// <summary>What OnGUI drew in the last frame: "Box: text", "Label: text", "Button: text".</summary>
        public static readonly List<string> drawn = new List<string>();
        /// <summary>Everything the scripts and the engine logged.</summary>
        public static readonly List<string> log = new List<string>();
        /// <summary>The level names in build order, for LoadLevel by index.</summary>
        public static readonly List<string> levels = new List<string>();
        /// <summary>Called with the level's name once a load has cleared the scene, to build the next one.</summary>
        public static Action<string> buildLevel;
        public static bool quitRequested;
        internal static string levelToLoad;

        /// <summary>Clears the scene, time, input and drawing, as a fresh start of the engine.</summary>
        public static void Reset()
        {
            Unload();
            routines.Clear();
            touching.Clear();
            log.Clear();
            drawn.Clear();
            clicks.Clear();
            levels.Clear();
            Input.Clear();
            buildLevel = null;
            levelToLoad = null;
            quitRequested = false;
            clock = 0;
            frame = 0;
            Time.timeScale = 1;
            AudioListener.volume = 1;
            Application.loadedLevel = 0;
            Application.loadedLevelName = "";
        }

        /// <summary>Clicks the GUI button with this text the next time OnGUI draws it.</summary>
        public static void Click(string text) { clicks.Add(text); }

        /// <summary>Runs frames for this many seconds of unscaled frame time.</summary>
        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds / frameTime); i < n; i++) Step();
        }

        /// <summary>Runs one frame.</summary>
        public static void Step()
        {
            frame++;
            Time.deltaTime = frameTime * Time.timeScale;
            clock += Time.deltaTime;
            foreach (MonoBehaviour script in Running())
                if (!script.started && Alive(script)) { script.started = true; Send(script, "Start", null); }
            // FixedUpdate runs exactly once a frame while timeScale is above 0. Unity instead runs
            // as many fixed steps as the elapsed time calls for, which may be none or several.
            if (Time.timeScale > 0) Call("FixedUpdate");
            Contacts();
            Call("Update");
            foreach (Coroutine c in routines.ToArray())
                if (!c.done && frame >= c.resumeFrame && clock >= c.resumeAt) Resume(c);
            routines.RemoveAll(c => c.done);
            foreach (GameObject go in scene.ToArray())
                if (go.activeInHierarchy)
                    foreach (NavMeshAgent agent in go.components.FindAll(c => c is NavMeshAgent)) if (agent.enabled) agent.Move();
            Call("LateUpdate");
            drawn.Clear();
            Call("OnGUI");
            clicks.Clear();
            foreach (Object o in pendingDestroys.ToArray()) Remove(o);
            pendingDestroys.Clear();
            Input.Clear();
            if (levelToLoad != null)
            {
                string level = levelToLoad;
                levelToLoad = null;
                Unload();
                buildLevel?.Invoke(level);
            }
        }

        static void Unload()
        {
            foreach (GameObject go in scene.ToArray())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour script in go.Scripts()) if (script.enabled) Send(script, "OnDisable", null);
            foreach (GameObject go in scene) Gone(go);
            scene.Clear();
            routines.Clear();
            touching.Clear();
            pendingDestroys.Clear();
        }

        static void Remove(Object o)
        {
            if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
            GameObject go = (GameObject)o;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.transform.SetParent(null);
            Gone(go);
            scene.Remove(go);
        }

        static void Gone(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        static bool Alive(MonoBehaviour script) { return script && script.enabled && script.gameObject.activeInHierarchy; }

        static List<MonoBehaviour> Running()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in scene.ToArray())
                if (go.activeInHierarchy)
                    foreach (MonoBehaviour script in go.Scripts()) if (script.enabled) list.Add(script);
            return list;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour script in Running())
                if (script.started && Alive(script)) Send(script, message, null);
        }

        /// <summary>Calls the script's method of that name, private or public, with the value if it takes one.</summary>
        internal static bool Send(MonoBehaviour script, string message, object value)
        {
            Type type = script.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; method == null && t != null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message && m.GetParameters().Length <= 1)
                            method = m;
                messages[(type, message)] = method;
            }
            if (method == null) return false;
            try { method.Invoke(script, method.GetParameters().Length == 1 ? new[] { value } : null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            return true;
        }

        /// <summary>Fills the script's serialized fields of plain serializable classes, as a scene load does.</summary>
        internal static void Serialize(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Type t = f.FieldType;
                bool serialized = f.IsPublic || f.IsDefined(typeof(SerializeField), false);
                if (serialized && t.IsClass && t.IsSerializable && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
                    && !t.IsArray && !t.IsGenericType && f.GetValue(c) == null)
                    f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Resume(c);
            if (!c.done) routines.Add(c);
            return c;
        }

        static void Resume(Coroutine c)
        {
            if (!c.owner || !c.routine.MoveNext()) { c.done = true; return; }
            c.resumeFrame = frame + 1;
            // Any yielded value other than WaitForSeconds resumes on the next frame, null
            // included. Unlike Unity, a yielded nested coroutine is not waited for, and an
            // end-of-frame wait does not resume in the same frame.
            c.resumeAt = c.routine.Current is WaitForSeconds wait ? clock + wait.seconds : 0;
        }

        internal static void Stop(IEnumerator routine) { foreach (Coroutine c in routines) if (c.routine == routine) c.done = true; }
        internal static void StopCoroutines(MonoBehaviour owner) { foreach (Coroutine c in routines) if (c.owner == owner) c.done = true; }

        static void Contacts()
        {
            List<SphereCollider> spheres = new List<SphereCollider>();
            foreach (GameObject go in scene.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is SphereCollider s && s.enabled) spheres.Add(s);
            HashSet<(SphereCollider, SphereCollider)> now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < spheres.Count; i++)
                for (int j = i + 1; j < spheres.Count; j++)
                {
                    SphereCollider a = spheres[i], b = spheres[j];
                    if (a.gameObject == b.gameObject || (!a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>())) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    if (a.isTrigger || b.isTrigger) { Tell(a, "OnTriggerEnter", b); Tell(b, "OnTriggerEnter", a); }
                    else { Tell(a, "OnCollisionEnter", new Collision { collider = b }); Tell(b, "OnCollisionEnter", new Collision { collider = a }); }
                }
            // Only trigger pairs get an exit message. Unlike Unity, no OnCollisionExit and no Stay
            // messages are sent.
            foreach ((SphereCollider a, SphereCollider b) in touching)
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && a && b)
                { Tell(a, "OnTriggerExit", b); Tell(b, "OnTriggerExit", a); }
            touching.Clear();
            touching.UnionWith(now);
        }

        static void Tell(Collider to, string message, object value)
        {
            foreach (MonoBehaviour script in to.gameObject.Scripts()) if (Alive(script)) Send(script, message, value);
        }
    }
}
