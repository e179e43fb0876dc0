// Stand-in for Unity's engine services: Time, PlayerPrefs, Input, Application, Handheld,
// WaitForSeconds, Camera, 2D physics, ParticleSystem, Animator, audio and Renderer. Nothing is drawn
// or heard; what a person would see or hear is printed as one line.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>Ints and strings by key, kept in playerprefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string File = "playerprefs.txt";
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (System.IO.File.Exists(File))
                    foreach (string line in System.IO.File.ReadAllLines(File))
                    {
                        string[] parts = line.Split('\t');
                        if (parts.Length == 3)
                            values[parts[0]] = parts[1] == "i" ? int.Parse(parts[2]) : (object)parts[2];
                    }
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void SetString(string key, string value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> kv in Values)
                lines.Add(kv.Key + "\t" + (kv.Value is int ? "i" : "s") + "\t" + kv.Value);
            System.IO.File.WriteAllLines(File, lines);
        }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        public static Vector3 mousePosition { get; internal set; }
        internal static KeyCode keyDown;
        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;
    }

    public static class Application
    {
        public static void Quit()
        {
            Console.WriteLine("[quit]");
            PlayerPrefs.Save();
            Host.HasQuit = true;
        }
    }

    public static class Handheld
    {
        public static void Vibrate() => Console.WriteLine("[vibrate]");
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Screen x and y map one to one onto world x and y.</summary>
    public class Camera : Behaviour
    {
        /// <summary>
        /// Any Camera found counts here, unlike Unity, where Camera.main is the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
        public Ray ScreenPointToRay(Vector3 position)
            => new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1));
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal virtual bool Overlaps(Collider2D other) => false;
        internal virtual bool Contains(Vector2 point) => false;
        /// <summary>
        /// Only the object's own localScale counts here, unlike Unity, which sizes colliders by the
        /// world scale with the parents' scale included.
        /// </summary>
        internal float ScaleX => Math.Abs(transform.localScale.x);
        internal float ScaleY => Math.Abs(transform.localScale.y);
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal float WorldRadius => radius * Math.Max(ScaleX, ScaleY);

        internal override bool Contains(Vector2 point) => Vector2.Distance(point, transform.position) <= WorldRadius;

        internal override bool Overlaps(Collider2D other)
        {
            if (other is CircleCollider2D c)
                return Vector2.Distance(transform.position, c.transform.position) < WorldRadius + c.WorldRadius;
            return other.Overlaps(this);
        }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal float HalfX => size.x * ScaleX / 2;
        internal float HalfY => size.y * ScaleY / 2;

        /// <summary>
        /// The box stays axis-aligned here whatever the transform's rotation, unlike Unity, where a
        /// box collider turns with its object.
        /// </summary>
        internal override bool Contains(Vector2 point)
            => Math.Abs(point.x - transform.position.x) <= HalfX && Math.Abs(point.y - transform.position.y) <= HalfY;

        internal override bool Overlaps(Collider2D other)
        {
            Vector3 p = transform.position, q = other.transform.position;
            if (other is BoxCollider2D b)
                return Math.Abs(p.x - q.x) < HalfX + b.HalfX && Math.Abs(p.y - q.y) < HalfY + b.HalfY;
            // The nearest point of the box to the circle's centre.
            CircleCollider2D c = (CircleCollider2D)other;
            Vector2 near = new Vector2(Math.Clamp(q.x, p.x - HalfX, p.x + HalfX), Math.Clamp(q.y, p.y - HalfY, p.y + HalfY));
            return Vector2.Distance(near, q) < c.WorldRadius;
        }
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        /// <summary>
        /// Only casts straight into the screen: the colliders containing origin's x and y, lowest z
        /// first. Triggers are not hit (the project's queries leave triggers out).
        /// </summary>
        public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
        {
            List<Collider2D> hits = new List<Collider2D>();
            foreach (Collider2D c in Host.ActiveColliders())
                if (!c.isTrigger && c.Contains(origin)) hits.Add(c);
            hits.Sort((a, b) => a.transform.position.z.CompareTo(b.transform.position.z));
            return hits.ConvertAll(c => new RaycastHit2D { collider = c }).ToArray();
        }
    }

    /// <summary>Plays for duration seconds of scaled time, unless it loops; plays on enable.</summary>
    public class ParticleSystem : Component
    {
        public float duration = 1;
        public bool loop;
        public bool playOnAwake = true;
        [NonSerialized] bool playing;
        [NonSerialized] float startTime;

        public bool isStopped => !playing || (!loop && Time.time - startTime >= duration);

        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }

        void OnEnable() { if (playOnAwake) Play(); }
    }

    /// <summary>Keeps the parameters it is given.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] internal Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] internal HashSet<string> triggers = new HashSet<string>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public void SetTrigger(string name) => triggers.Add(name);
    }

    public class AudioClip : Object
    {
        /// <summary>A silent clip; only its name is kept.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
            => new AudioClip { name = name };
    }

    /// <summary>Prints "[sound] CLIP" where a device would play it.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public void Play() { if (clip != null) Console.WriteLine("[sound] " + clip.name); }
        public void PlayOneShot(AudioClip clip) { if (clip != null) Console.WriteLine("[sound] " + clip.name); }
        public void Stop() { }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
}
