// Stand-in for the Unity engine (UnityEngine), the host that cannot run here: only the members that
// src/ and example/ call. GameObjects hang in a tree of Transforms, and MonoBehaviours get Awake,
// OnEnable, Start and OnDisable as Unity sends them when their objects become active or inactive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public override string ToString() => name;

        /// <summary>
        /// Acts at once: a component leaves its object; a GameObject is disabled and leaves the scene.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity delays destruction until after the current frame's update and sends OnDestroy,
            // but this stub does neither.
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            var go = (GameObject)obj;
            if (go.activeInHierarchy)
            {
                go.Changed(false);
            }
            go.transform.Detach();
        }

        /// <summary>
        /// Copies the hierarchy under parent, each component with its fields; the root is "name(Clone)".
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var copy = Copy(original, parent);
            copy.name += "(Clone)";
            copy.SetActive(original.activeSelf);
            return copy;
        }

        static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { activeSelf = false };
            copy.transform.SetParent(parent);
            var from = (RectTransform)original.transform;
            var to = (RectTransform)copy.transform;
            to.position = from.position;
            to.localScale = from.localScale;
            to.sizeDelta = from.sizeDelta;
            foreach (var component in original.components.Skip(1))
            {
                // Fields are copied as they stand, so a reference into the original hierarchy
                // still points there; Unity's Instantiate redirects such references to the copy.
                var clone = (Component)component.MemberwiseClone();
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.Attach(clone);
            }
            foreach (var child in from.children)
            {
                Copy(child.gameObject, to).activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public Transform transform { get; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new RectTransform());
            roots.Add(this);
        }

        /// <summary>
        /// Finds an active object by its path from an active root object.
        /// </summary>
        public static GameObject Find(string path)
        {
            // A single name here matches only a root, whereas Unity's Find searches every active
            // object for it.
            string[] names = path.Split('/');
            Transform found = roots.FirstOrDefault(r => r.activeSelf && r.name == names[0])?.transform;
            foreach (string name in names.Skip(1))
            {
                found = found?.children.FirstOrDefault(c => c.gameObject.activeSelf && c.gameObject.name == name);
            }
            return found?.gameObject;
        }

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy)
            {
                Changed(!was);
            }
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = Attach(new T());
            if (activeInHierarchy)
            {
                Send(true, new List<Component> { component });
            }
            return component;
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>
        /// The object has become active or inactive in the hierarchy: tells it and its active children.
        /// </summary>
        internal void Changed(bool active)
        {
            var below = new List<Component>();
            Collect(below);
            Send(active, below);
        }

        void Collect(List<Component> below)
        {
            below.AddRange(components);
            foreach (var child in transform.children.Where(c => c.gameObject.activeSelf))
            {
                child.gameObject.Collect(below);
            }
        }

        static void Send(bool active, List<Component> below)
        {
            foreach (var component in below)
            {
                if (component is Animation animation && !active)
                {
                    animation.isPlaying = false;
                }
                // A message may have switched a later object since it was collected.
                if (component is not MonoBehaviour behaviour || component.gameObject.activeInHierarchy != active)
                {
                    continue;
                }
                if (active && !behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Message("Awake");
                }
                behaviour.Message(active ? "OnEnable" : "OnDisable");
            }
            // Unity calls Start later, just before the object's first Update, but here it follows
            // at once.
            foreach (var behaviour in below.OfType<MonoBehaviour>())
            {
                if (active && !behaviour.started && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.started = true;
                    behaviour.Message("Start");
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public override string ToString() => GetType().Name;
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Finds a child by name or path, active or not.
        /// </summary>
        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
            {
                found = found?.children.FirstOrDefault(c => c.gameObject.name == name);
            }
            return found;
        }

        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            Detach();
            parent = newParent;
            if (parent == null)
            {
                GameObject.roots.Add(gameObject);
            }
            else
            {
                parent.children.Add(this);
            }
            if (was != gameObject.activeInHierarchy)
            {
                gameObject.Changed(!was);
            }
        }

        internal void Detach()
        {
            if (parent == null)
            {
                GameObject.roots.Remove(gameObject);
            }
            else
            {
                parent.children.Remove(this);
            }
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta, offsetMax, offsetMin;

        /// <summary>
        /// Empty while the object stands where it was made, unscaled and unsized.
        /// </summary>
        public override string ToString() => position.Equals(default(Vector3)) && localScale.Equals(Vector3.one) && sizeDelta.Equals(default(Vector2)) ? "" : $"at {position} scale {localScale} size {sizeDelta}";
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Runs the coroutine to its end.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            // Unity runs a coroutine only up to its first yield and resumes it on later frames,
            // but here yield return null does not wait.
            while (routine.MoveNext())
            {
            }
        }

        /// <summary>
        /// Calls the message method of that name, private or in a base class, if there is one.
        /// </summary>
        internal void Message(string method)
        {
            for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                var found = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                if (found != null)
                {
                    found.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                    return;
                }
            }
        }
    }

    public class Animation : Behaviour
    {
        string clip;

        /// <summary>
        /// True from Play until the object is deactivated.
        /// </summary>
        public bool isPlaying { get; internal set; }

        public void Play(string animation)
        {
            clip = animation;
            isPlaying = true;
        }

        public bool IsPlaying(string animation) => isPlaying && clip == animation;

        public override string ToString() => $"Animation {clip}{(isPlaying ? " playing" : "")}";
    }

    public class Canvas : Behaviour
    {
        public bool overrideSorting;
        public int sortingOrder;

        public override string ToString() => $"Canvas sorting {sortingOrder}";
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// This prints the clip's name instead of playing it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound " + clip);
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) => this.name = name;
    }

    public class Sprite : Object
    {
        public Sprite(string name) => this.name = name;
    }

    public class Texture : Object
    {
        public Texture(string name) => this.name = name;
    }

    public class Font : Object
    {
        public Font(string name) => this.name = name;
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public override string ToString() => $"({x}, {y})";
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

        public static Vector3 one => new Vector3(1, 1, 1);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public override string ToString() => $"({x}, {y}, {z})";
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("error: " + message);
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        /// <summary>
        /// Unity's PlayerPrefs keeps values on disk across runs, but these are lost when the
        /// program ends.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static string GetString(string key, string defaultValue = "") => values.TryGetValue(key, out var value) ? (string)value : defaultValue;

        public static void SetString(string key, string value) => values[key] = value;

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var value) ? (int)value : defaultValue;

        public static void SetInt(string key, int value) => values[key] = value;

        public static void DeleteAll() => values.Clear();
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>
        /// From min up to, but not including, max.
        /// </summary>
        public static int Range(int min, int max) => random.Next(min, max);
    }

    /// <summary>
    /// The host sets the screen's size.
    /// </summary>
    public static class Screen
    {
        /// <summary>
        /// In Unity these are read-only values taken from the display.
        /// </summary>
        public static int width, height;
    }

    public enum SystemLanguage
    {
        Chinese,
        English
    }

    public static class Application
    {
        /// <summary>
        /// The language is read from the LANG variable, and every language other than Chinese gives
        /// English; Unity reads the system language and has a value for each.
        /// </summary>
        public static SystemLanguage systemLanguage => (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
    }
}
