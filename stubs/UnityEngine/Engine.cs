// Stand-in for the game engine's core (UnityEngine): not the engine, plain code that lets the game's
// scripts run on a host. Objects, components, messages, scene loading, frames and coroutines; the host
// (example/) registers scene builders, loads a scene and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            return Engine.Spawn(Engine.Clone((GameObject)original, null));
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Clone((GameObject)original, null);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return Engine.Spawn(copy);
        }

        /// <summary>
        /// Destruction is immediate here and takes only GameObjects; Unity defers it to the end of
        /// the frame and also accepts a component, removing just that.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.Destroy((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();
        internal bool kept, destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Engine.objects.Add(this);
        }

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public void SetActive(bool value)
        {
            if (value == activeSelf) return;
            if (!value) Engine.Disable(this);
            activeSelf = value;
            if (value) Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform child in transform)
                if (found == null && child.gameObject.activeSelf) found = child.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour behaviour) behaviour.awake = behaviour.on = behaviour.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, on, started;

        /// <summary>
        /// Returns nothing here, unlike Unity, which returns a Coroutine that can later be stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Routine r = new Engine.Routine { owner = this, steps = routine, at = Time.time };
            Engine.routines.Add(r);
            r.Run();
        }

        internal void Send(string message, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            try
            {
                method?.Invoke(this, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
        }
    }

    public class Transform : Component, IEnumerable
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToList().GetEnumerator();
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1, time;
    }

    /// <summary>The host's side of the engine: scene builders, the live objects and the frame loop.</summary>
    public static class Engine
    {
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Routine> routines = new List<Routine>();
        internal static string pending;
        static bool loading;

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float at;

            public void Run()
            {
                if (!owner.on) routines.Remove(this);
                else if (Time.time < at) return;
                else if (!steps.MoveNext()) routines.Remove(this);
                else at = Time.time + ((steps.Current as WaitForSeconds)?.seconds ?? 0);
            }
        }

        /// <summary>Runs one frame of the given real step: Start, Update, physics, coroutines, then a pending scene load.</summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.Step();
            StartPass();
            foreach (MonoBehaviour b in objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (b.on && b.started) b.Send("Update");
            // Physics moves once per frame after Update, by that frame's step; Unity steps physics
            // at a fixed interval before Update.
            Physics2D.Step();
            foreach (Routine r in routines.ToList()) r.Run();
            if (pending == null) return;
            string scene = pending;
            pending = null;
            foreach (GameObject root in Roots().Where(o => !o.kept)) Destroy(root);
            loading = true;
            // The builder runs with loading set, so components added during the build are not
            // woken one by one; the whole scene is woken and started once it is complete.
            scenes[scene]();
            loading = false;
            Console.WriteLine("scene " + scene + " loaded");
            foreach (GameObject root in Roots()) Wake(root);
            StartPass();
        }

        /// <summary>Makes an object and its children an asset (a prefab): no messages, not found, not shown.</summary>
        public static GameObject Asset(GameObject go)
        {
            foreach (GameObject o in Tree(go).ToList()) objects.Remove(o);
            return go;
        }

        /// <summary>Drops every object, kept ones too, and clears time, input and coroutines.</summary>
        public static void Reset()
        {
            foreach (GameObject root in Roots()) Destroy(root);
            routines.Clear();
            pending = null;
            Time.timeScale = 1;
            Time.time = 0;
            Input.held = false;
            Input.Step();
        }

        public static List<GameObject> Roots()
        {
            return objects.Where(o => o.transform.parent == null).ToList();
        }

        static IEnumerable<GameObject> Tree(GameObject go)
        {
            return new[] { go }.Concat(go.transform.children.SelectMany(c => Tree(c.gameObject)));
        }

        static List<MonoBehaviour> Behaviours(GameObject go)
        {
            return Tree(go).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void StartPass()
        {
            for (int i = 0; i < objects.Count; i++)
                foreach (MonoBehaviour b in objects[i].components.OfType<MonoBehaviour>().ToList())
                    if (b.on && !b.started)
                    {
                        b.started = true;
                        b.Send("Start");
                    }
        }

        internal static void Send(GameObject go, string message, object arg)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
                if (b.on) b.Send(message, arg);
        }

        internal static void Wake(GameObject go)
        {
            if (loading || !objects.Contains(go)) return;
            foreach (MonoBehaviour b in Behaviours(go))
                if (!b.on && b.gameObject.activeInHierarchy)
                {
                    if (!b.awake)
                    {
                        b.awake = true;
                        b.Send("Awake");
                    }
                    if (b.gameObject.destroyed) continue;
                    b.on = true;
                    b.Send("OnEnable");
                }
        }

        internal static void Disable(GameObject go)
        {
            foreach (MonoBehaviour b in Behaviours(go))
                if (b.on)
                {
                    b.on = false;
                    b.Send("OnDisable");
                }
        }

        internal static void Destroy(GameObject go)
        {
            Disable(go);
            foreach (GameObject o in Tree(go).ToList())
            {
                o.destroyed = true;
                objects.Remove(o);
            }
            go.transform.parent = null;
        }

        internal static GameObject Clone(GameObject source, Transform parent)
        {
            GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name) { tag = source.tag, activeSelf = source.activeSelf };
            copy.transform.position = source.transform.position;
            copy.transform.rotation = source.transform.rotation;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.parent = parent;
            copy.components.AddRange(source.components.Select(c => c.CopyTo(copy)));
            foreach (Transform child in source.transform) Clone(child.gameObject, copy.transform);
            return copy;
        }

        internal static GameObject Spawn(GameObject go)
        {
            Wake(go);
            return go;
        }
    }
}
