// Stand-in for the Unity engine: plain physics, camera, input, time, log, resources, saved values,
// art and sound, with only the members the game scripts call. Nothing is drawn or heard: the host reads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public float drag;
        Vector3 force;

        public void AddForce(Vector3 f) => force += f;
        public void AddRelativeForce(Vector3 f) => AddForce(transform.rotation * f);

        // one physics step of a body of mass 1: forces and gravity change the velocity, the body moves by it
        internal void Step()
        {
            float dt = Time.deltaTime;
            velocity += (force + (useGravity ? new Vector3(0, -9.81f) : Vector3.zero)) * dt;
            velocity *= Math.Max(0f, 1f - drag * dt);
            force = Vector3.zero;
            transform.position += velocity * dt;
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class HingeJoint : Component
    {
        public Rigidbody connectedBody;
    }

    public struct ContactPoint
    {
        public Vector3 point;
    }

    public class Collision
    {
        public readonly GameObject gameObject;
        public readonly ContactPoint[] contacts;

        internal Collision(GameObject other, Vector3 point)
        {
            gameObject = other;
            contacts = new[] { new ContactPoint { point = point } };
        }

        public Transform transform => gameObject.transform;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
        public Vector3 point;
    }

    public static class Physics
    {
        public static void IgnoreCollision(Collider a, Collider b) => Host.ignored.Add((a, b));

        // the nearest active collider under the ray, each collider a box of its transform's scale
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float best = float.MaxValue;
            foreach (var c in Host.Live().Select(g => g.GetComponent<Collider>()).Where(c => c && c.enabled))
            {
                Vector3 p = c.transform.position, s = c.transform.localScale;
                float near = 0, far = float.MaxValue;
                for (int i = 0; i < 3; i++)
                {
                    float o = ray.origin[i], d = ray.direction[i], lo = p[i] - Math.Abs(s[i]) / 2, hi = p[i] + Math.Abs(s[i]) / 2;
                    if (Math.Abs(d) < 1e-6f)
                    {
                        if (o < lo || o > hi) near = float.MaxValue;
                        continue;
                    }
                    near = Math.Max(near, Math.Min((lo - o) / d, (hi - o) / d));
                    far = Math.Min(far, Math.Max((lo - o) / d, (hi - o) / d));
                }
                if (near <= far && near < best)
                {
                    best = near;
                    hit = new RaycastHit { transform = c.transform, point = ray.origin + ray.direction * near };
                }
            }
            return best < float.MaxValue;
        }
    }

    // one fixed orthographic view: PixelsPerUnit screen pixels a world unit, centred on the camera
    public class Camera : Component
    {
        const float PixelsPerUnit = 10f;

        public Ray ScreenPointToRay(Vector3 p)
        {
            Vector3 c = transform.position;
            var origin = new Vector3((p.x - Screen.width / 2f) / PixelsPerUnit + c.x, (p.y - Screen.height / 2f) / PixelsPerUnit + c.y, c.z);
            // The ray always points along world forward, whatever the camera's rotation, unlike
            // Unity, whose ray follows the camera's facing.
            return new Ray(origin, Vector3.forward);
        }

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) * PixelsPerUnit + Screen.width / 2f, (w.y - c.y) * PixelsPerUnit + Screen.height / 2f, w.z - c.z);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720 in this stub, unlike Unity, where these give the size of the real
        /// screen or window.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public enum KeyCode
    {
        Delete = 127,
        Insert = 277
    }

    public static class Input
    {
        internal static bool held, down, up;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// Only button 0 is ever reported; other buttons always give false here, unlike Unity.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // max exclusive; min when the range is empty, as in Unity
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
    }

    public static class Debug
    {
        /// <summary>
        /// Messages go to the host's log list, not the console, and LogError only adds an "error: "
        /// prefix.
        /// </summary>
        public static void Log(object message) => Host.Log.Add(message?.ToString());
        public static void LogError(object message) => Host.Log.Add("error: " + message);
    }

    public static class Resources
    {
        public static Object Load(string path) => Host.resources.TryGetValue(path, out var o) ? o : null;
        public static Object Load(string path, Type type) => type.IsInstanceOfType(Load(path)) ? Load(path) : null;
    }

    // saved values, kept as "key=value" lines in File so that progress survives a restart
    public static class PlayerPrefs
    {
        public static string File = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify), "unity3d", "playerprefs.txt");
        internal static Dictionary<string, int> values;

        static Dictionary<string, int> Values => values ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;

        /// <summary>
        /// Each SetInt and DeleteAll rewrites the whole file at once, unlike Unity, which writes
        /// saved values to disk on quit or on PlayerPrefs.Save.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(File)));
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    // art and sound are blank placeholders with names
    public class Sprite : Object
    {
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) => Host.Draws.Add(image?.name + " " + position);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public void Play() => Host.Sounds.Add(clip?.name);
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }
}
