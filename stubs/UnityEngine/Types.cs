// Stand-in for the game engine's core (UnityEngine): values, input, screen, camera, a point-and-box
// physics step, sound, animation, resources and the application. Sound, animation and URLs are printed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
    }

    public struct Quaternion
    {
        public float w;
        public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
    }

    public struct Color
    {
        public float r, g, b;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color grey { get { return new Color(0.5f, 0.5f, 0.5f); } }
    }

    public static class Input
    {
        /// <summary>Set by the host each frame: the pointer's screen position and whether it is held.</summary>
        public static Vector3 mousePosition;
        public static bool held;
        static bool was, down, up;

        internal static void Step()
        {
            down = held && !was;
            up = was && !held;
            was = held;
        }

        /// <summary>
        /// The button number is ignored, so every button reads the one held pointer; Unity tells
        /// buttons 0, 1 and 2 apart.
        /// </summary>
        public static bool GetMouseButton(int button) { return held; }
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButtonUp(int button) { return up; }
    }

    public static class Screen
    {
        public static int width, height;
    }

    public class Camera : Component
    {
        /// <summary>Half the screen's height in world units.</summary>
        public float orthographicSize = 5;

        public static Camera main
        {
            get { return GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>(); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            float unit = 2 * orthographicSize / Screen.height;
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * unit, c.y + (p.y - Screen.height / 2f) * unit, c.z + p.z);
        }
    }

    public enum ForceMode2D { Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1, gravityScale = 1, rotation, angularVelocity;
        public bool fixedAngle;
        internal HashSet<Collider2D> inside = new HashSet<Collider2D>();

        public Vector2 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force / mass; }
        /// <summary>
        /// Torque is divided by mass here, while Unity divides it by the body's rotational inertia.
        /// </summary>
        public void AddTorque(float torque) { angularVelocity += torque / mass; }
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        internal virtual bool Contains(Vector2 p) { return false; }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override bool Contains(Vector2 p)
        {
            Vector3 c = transform.position, scale = transform.localScale;
            return Math.Abs(p.x - c.x) <= size.x / 2 * scale.x && Math.Abs(p.y - c.y) <= size.y / 2 * scale.y;
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);

        public static Collider2D OverlapPoint(Vector2 point)
        {
            return Colliders().FirstOrDefault(c => c.Contains(point));
        }

        static List<Collider2D> Colliders()
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Collider2D>()).ToList();
        }

        /// <summary>Moves each body under gravity and tells it of each collider box that its position enters.</summary>
        internal static void Step()
        {
            float dt = Time.deltaTime;
            foreach (Rigidbody2D body in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                body.velocity += gravity * body.gravityScale * dt;
                body.position += body.velocity * dt;
                if (!body.fixedAngle) body.rotation += body.angularVelocity * dt;
                foreach (Collider2D c in Colliders().Where(c => c.gameObject != body.gameObject))
                {
                    // A solid collider only sends OnCollisionEnter2D and never stops or bounces
                    // the body, unlike Unity; the message is sent again only after the point has
                    // left the box.
                    if (!c.Contains(body.position)) body.inside.Remove(c);
                    else if (body.inside.Add(c))
                        Engine.Send(body.gameObject, c.isTrigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", c.isTrigger ? c : new Collision2D { gameObject = c.gameObject });
                }
            }
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("sound " + clip.name); }
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) { Console.WriteLine("animation " + gameObject.name + " " + name); }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class Canvas : Component
    {
    }

    public static class Random
    {
        static System.Random random = new System.Random();
        /// <summary>
        /// NextDouble stays below 1, so max is never returned, whereas Unity's float Range can
        /// return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public static class Resources
    {
        /// <summary>Reads Resources/PATH.txt beside the program as a TextAsset, or gives null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            // The type argument is ignored and only a .txt file is looked for, while Unity loads
            // an asset of the given type.
            return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
        }
    }

    public enum RuntimePlatform { Android }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, Unknown
    }

    public static class Application
    {
        /// <summary>The stand-in plays the phone that the game is built for.</summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

        /// <summary>A folder under the user's local data folder, made if missing.</summary>
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "ball-game")).FullName; }
        }

        /// <summary>The language that LANG names (ru_RU.UTF-8 gives Russian), English where it names none.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string code = (Environment.GetEnvironmentVariable("LANG") ?? "").Split('_', '.')[0];
                SystemLanguage language;
                try
                {
                    if (code.Length == 2 && Enum.TryParse(new CultureInfo(code).EnglishName, out language)) return language;
                }
                catch (CultureNotFoundException)
                {
                }
                return SystemLanguage.English;
            }
        }

        /// <summary>Loads the scene of that name at the end of the frame.</summary>
        public static void LoadLevel(string name) { Engine.pending = name; }

        public static void OpenURL(string url) { Console.WriteLine("open " + url); }
    }
}
