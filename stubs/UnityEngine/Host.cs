// Stand-in for the Unity engine: the engine's loop in Unity's order, plainly, and the small host side
// that play/ and the tests use (scenes, resources, prefabs, frames, input, contacts, what a frame showed).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        public static float Step = 0.02f;

        // what the frames showed: sounds started, log lines (the host clears them), GUI draws of the last frame
        public static readonly List<string> Sounds = new List<string>(), Log = new List<string>(), Draws = new List<string>();

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject go, float at)> destroys = new List<(GameObject, float)>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        internal static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();
        internal static string pendingScene;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Routine> routines = new List<Routine>();
        static bool loading;
        static int frame;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float until;
            public int frame;
        }

        public static void Scene(string name, Action build) => scenes[name] = build;

        public static void Resource(string path, Object obj) => resources[path] = obj;

        // an object kept outside the scene: not updated, not found, only copied
        public static GameObject Prefab(GameObject go)
        {
            foreach (var g in go.Tree())
            {
                g.prefab = true;
                objects.Remove(g);
            }
            return go;
        }

        public static IEnumerable<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();

        // a fresh start of the program: every object goes, time and saved values are read anew
        public static void Reset()
        {
            while (objects.Count > 0) Kill(objects[0]);
            destroys.Clear();
            routines.Clear();
            ignored.Clear();
            Sounds.Clear();
            Log.Clear();
            pendingScene = null;
            Time.time = 0;
            Time.timeScale = 1;
            SceneManager.Clear();
            PlayerPrefs.values = null;
        }

        // builds the objects kept across scenes, then loads the first scene
        public static void Boot(Action build, string scene)
        {
            Build(build);
            Load(scene);
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.keys.Add(key);
            Frame();
        }

        public static void Mouse(Vector3 position, bool pressed)
        {
            Input.mousePosition = position;
            Input.down = pressed && !Input.held;
            Input.up = !pressed && Input.held;
            Input.held = pressed;
            Frame();
        }

        // a contact between two objects, as the physics engine would report it
        public static bool Contact(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            if (!ca || !cb || !ca.enabled || !cb.enabled || ignored.Contains((ca, cb)) || ignored.Contains((cb, ca))) return false;
            if (ca.isTrigger || cb.isTrigger)
            {
                Send(a, "OnTriggerEnter", cb);
                Send(b, "OnTriggerEnter", ca);
                return true;
            }
            Vector3 point = (a.transform.position + b.transform.position) / 2;
            // Stay is sent straight after Enter in the same call, unlike Unity, which sends
            // OnCollisionStay on later physics steps while contact lasts.
            foreach (var message in new[] { "OnCollisionEnter", "OnCollisionStay" })
            {
                Send(a, message, new Collision(b, point));
                Send(b, message, new Collision(a, point));
            }
            return true;
        }

        /// <summary>
        /// Runs one FixedUpdate per frame, always at the same step, and one OnGUI call, unlike
        /// Unity, which runs FixedUpdate zero or more times a frame and OnGUI once per GUI event.
        /// </summary>
        static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            Time.time += Time.deltaTime;
            Draws.Clear();
            foreach (var b in Behaviours())
                if (!b.started && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            if (Time.timeScale > 0)
            {
                Phase("FixedUpdate");
                foreach (var r in Live().Select(g => g.GetComponent<Rigidbody>()).Where(r => r)) r.Step();
            }
            Phase("Update");
            foreach (var r in routines.ToList())
                if (r.owner.destroyed) routines.Remove(r);
                else if (r.frame < frame && Time.time >= r.until && r.owner.gameObject.activeInHierarchy) Resume(r);
            Phase("OnGUI");
            Input.down = Input.up = false;
            Input.keys.Clear();
            foreach (var d in destroys.Where(d => Time.time >= d.at).ToList())
            {
                destroys.Remove(d);
                Kill(d.go);
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                // The scene loads at the end of the frame that asked for it, whereas Unity's
                // LoadScene loads during the next frame.
                Load(name);
            }
        }

        static List<MonoBehaviour> Behaviours() =>
            Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.woken).ToList();

        static void Phase(string message)
        {
            foreach (var b in Behaviours())
                if (b.started && b.gameObject.activeInHierarchy) Call(b, message);
        }

        static void Send(GameObject go, string message, object arg)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.woken).ToList()) Call(b, message, arg);
        }

        // a message is the script's own method of that name, private or public; an exception is logged, as in Unity
        static bool Call(object target, string message, params object[] args)
        {
            var key = (target.GetType(), message);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m != null && Try(() => !(m.Invoke(target, args) is false));
        }

        static bool Try(Func<bool> step)
        {
            try
            {
                return step();
            }
            catch (Exception e)
            {
                var x = (e as TargetInvocationException)?.InnerException ?? e;
                Debug.LogError(x.GetType().Name + ": " + x.Message + " " + x.StackTrace?.Split('\n')[0].Trim());
                return false;
            }
        }

        internal static void Resume(Routine r)
        {
            routines.Remove(r);
            r.frame = frame;
            if (!Try(r.body.MoveNext)) return;
            // Any yield other than WaitForSeconds waits one frame, so a yielded nested coroutine
            // or WaitForEndOfFrame is not waited for as Unity would wait for it.
            r.until = Time.time + (r.body.Current is WaitForSeconds w ? w.seconds : 0);
            routines.Add(r);
        }

        // Awake for what is active and not yet awake; deferred while a scene is built
        internal static void Wake(GameObject go)
        {
            if (loading || go.prefab || go.destroyed || !go.activeInHierarchy) return;
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => !b.woken).ToList())
            {
                b.woken = true;
                Call(b, "Awake");
            }
            foreach (var c in go.transform.children.ToList()) Wake(c.gameObject);
        }

        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = position;
            copy.transform.localRotation = rotation;
            // references into the copied tree point at the copy
            foreach (var c in map.Values.OfType<Component>())
                for (var t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out var m)) f.SetValue(c, m);
            Wake(copy);
            return copy;
        }

        static GameObject Copy(GameObject o, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(o.name) { tag = o.tag, active = o.active };
            c.transform.SetParent(parent);
            c.transform.localPosition = o.transform.localPosition;
            c.transform.localRotation = o.transform.localRotation;
            c.transform.localScale = o.transform.localScale;
            map[o] = c;
            map[o.transform] = c.transform;
            foreach (var k in o.components.Skip(1))
            {
                // A shallow copy: lists and other reference fields are shared with the prefab, and
                // private fields are copied too, unlike Unity, which serializes fields so each
                // clone gets its own lists and non-serialized fields start at their defaults.
                var n = (Component)k.Copy();
                n.gameObject = c;
                if (n is MonoBehaviour b) b.woken = b.started = false;
                c.components.Add(n);
                map[k] = n;
            }
            foreach (var child in o.transform.children) Copy(child.gameObject, c.transform, map);
            return c;
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            go.transform.parent?.children.Remove(go.transform);
            foreach (var g in go.Tree().ToList())
            {
                g.destroyed = true;
                objects.Remove(g);
                foreach (var c in g.components)
                {
                    if (c is MonoBehaviour b && b.woken) Call(b, "OnDestroy");
                    c.destroyed = true;
                }
            }
        }

        static void Build(Action build)
        {
            loading = true;
            try
            {
                build();
            }
            finally
            {
                loading = false;
            }
            foreach (var go in objects.Where(g => g.transform.parent == null).ToList()) Wake(go);
        }

        // every object not kept across scenes goes, the new scene is built, activeSceneChanged is raised
        static void Load(string name)
        {
            foreach (var go in objects.Where(g => g.transform.parent == null && !g.keep).ToList()) Kill(go);
            var old = SceneManager.active;
            SceneManager.active = new Scene { name = name };
            Build(scenes[name]);
            SceneManager.Changed(old);
        }
    }
}
