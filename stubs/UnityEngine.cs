// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems): a plain scene of
// game objects with only the members that the game's scripts and the example call. Unity itself cannot run
// here; the host drives this scene with Host.RunFrame and empties it with Host.Clear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>Clones the component's object tree with its components, at the scene root.</summary>
        public static T Instantiate<T>(T original) where T : Component
        {
            // Unity adds "(Clone)" only to the new root and remaps references inside the copied
            // tree. This stub renames every copied object and copies fields as they are, so a
            // field pointing into the original tree still points there.
            GameObject source = original.gameObject;
            GameObject copy = source.Clone();
            copy.SetActive(source.activeSelf);
            return (T)copy.components[source.components.IndexOf(original)];
        }

        /// <summary>Destroys the object at the end of the frame, or after that much frame time.</summary>
        public static void Destroy(GameObject obj, float t = 0f)
        {
            Host.destroying.TryAdd(obj, t);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            Attach(new RectTransform());
            Host.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => Host.Change(this, () => activeSelf = value);

        public void SendMessage(string methodName, object value)
        {
            // A message with no receiver is silently ignored here, whereas Unity's SendMessage
            // logs an error by default.
            foreach (Component c in components.ToList())
                Host.Call(c, methodName, value);
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (activeInHierarchy)
                Host.Wake(c);
            return c;
        }

        internal IEnumerable<GameObject> Tree() =>
            new[] { this }.Concat(transform.children.SelectMany(child => child.gameObject.Tree()));

        internal GameObject Clone()
        {
            GameObject copy = new GameObject(name + "(Clone)") { activeSelf = false };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component c in components.Skip(1))
                copy.Attach(c.Copy());
            foreach (Transform child in transform.children)
            {
                GameObject childCopy = child.gameObject.Clone();
                childCopy.transform.SetParent(copy.transform);
                childCopy.activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }
    }

    public class Component : Object
    {
        internal bool awoke, started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

        internal Component Copy()
        {
            Component c = (Component)MemberwiseClone();
            c.awoke = c.started = false;
            return c;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Parent scale and rotation are ignored here, unlike in Unity, so a position is just
            // the sum of local positions.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p) => Host.Change(gameObject, () =>
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        });

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class RectTransform : Transform
    {
    }

    /// <summary>
    /// The host's side of the stand-in: frames, the lifecycle called by reflection, deferred destroys.
    /// </summary>
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly Dictionary<GameObject, float> destroying = new Dictionary<GameObject, float>();

        /// <summary>Runs one frame: Start where due, Update, then the destroys that are due.</summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (Component c in objects.ToList().SelectMany(g => g.components).ToList())
            {
                if (c is not Behaviour b || !b.enabled || !c.gameObject.activeInHierarchy)
                    continue;
                if (!c.started)
                {
                    c.started = true;
                    Call(c, "Start");
                }
                Call(c, "Update");
            }
            foreach (GameObject obj in destroying.Keys.ToList())
            {
                if ((destroying[obj] -= deltaTime) > 0)
                    continue;
                destroying.Remove(obj);
                // Destroyed objects are only switched off and dropped from the scene here. No
                // OnDestroy is called, and references to them don't compare equal to null as they
                // do in Unity.
                obj.SetActive(false);
                obj.transform.SetParent(null);
                List<GameObject> tree = obj.Tree().ToList();
                objects.RemoveAll(tree.Contains);
            }
        }

        /// <summary>Empties the scene, so that a new one can be built.</summary>
        public static void Clear()
        {
            objects.Clear();
            destroying.Clear();
        }

        /// <summary>Applies a change to the hierarchy, then wakes or disables what it turned on or off.</summary>
        internal static void Change(GameObject root, Action change)
        {
            var before = root.Tree().Select(g => (g, g.activeInHierarchy)).ToList();
            change();
            foreach (var (g, wasActive) in before)
            {
                if (g.activeInHierarchy == wasActive)
                    continue;
                foreach (Component c in g.components.ToList())
                {
                    if (!wasActive)
                        Wake(c);
                    else if (c is Behaviour b && b.enabled)
                        Call(c, "OnDisable");
                }
            }
        }

        internal static void Wake(Component c)
        {
            if (!c.awoke)
            {
                c.awoke = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled)
                Call(c, "OnEnable");
        }

        internal static void Call(Component c, string method, params object[] args)
        {
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
        }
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

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

        public static float Distance(Vector3 a, Vector3 b)
        {
            Vector3 d = a - b;
            return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
                return target;
            float f = maxDistanceDelta / distance;
            return new Vector3(current.x + (target.x - current.x) * f, current.y + (target.y - current.y) * f, current.z + (target.z - current.z) * f);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);

        /// <summary>
        /// Unity's float Range includes maxInclusive, but NextDouble stays below 1, so the maximum
        /// is never returned here.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>A folder beside the program.</summary>
        public static string persistentDataPath => Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "persistent")).FullName;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    /// <summary>A blank placeholder that only carries the name it was loaded under.</summary>
    public class Sprite : Object
    {
    }

    public static class Resources
    {
        /// <summary>A TextAsset from the Resources folder beside the program (the extension left off), or a blank Sprite.</summary>
        public static T Load<T>(string path) where T : Object
        {
            // Any path gives a blank Sprite here, even one with no asset, where Unity returns
            // null.
            if (typeof(T) == typeof(Sprite))
                return new Sprite { name = path } as T;
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
            string file = Directory.EnumerateFiles(folder, "*", SearchOption.AllDirectories)
                .FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(folder, f), null) == path);
            return file == null ? null : new TextAsset { name = path, text = File.ReadAllText(file) } as T;
        }
    }

    /// <summary>Hands on to Newtonsoft.Json: public fields, enums as numbers.</summary>
    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft also writes public properties and needs no Serializable attribute, whereas
        /// Unity's JsonUtility writes only serializable fields.
        /// </summary>
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);

        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    public class Animator : Behaviour
    {
        /// <summary>The length of the current state's clip, as the scene sets it.</summary>
        public float clipLength;
        /// <summary>The state last played.</summary>
        public string state;

        /// <summary>
        /// layerIndex is ignored here and the length is whatever the scene set, where Unity reports
        /// the playing state's clip. Play likewise only records the name.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = clipLength };

        public void Play(string stateName) => state = stateName;
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }
}
