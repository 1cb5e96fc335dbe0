// Stand-in for the Unity engine (UnityEngine), which can't be had here: not the engine, only the
// members the game's scripts call, so they build and run. Frames (Frames.cs) is the host's loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null);
        }
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        /// <summary>
        /// As the engine does: Awake at once on an active object, else when it is activated.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            if (activeSelf && component is MonoBehaviour behaviour)
            {
                behaviour.awake();
            }
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public void SetActive(bool value)
        {
            activeSelf = value;
            foreach (Component component in components.ToArray())
            {
                if (value && component is MonoBehaviour behaviour)
                {
                    behaviour.awake();
                }
            }
        }

        /// <summary>
        /// Calls the method of that name, public or not, on each component that has it.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, MonoBehaviour.anyInstance);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }
    }

    /// <summary>
    /// Position only: a child keeps its offset from its parent, so it moves with it.
    /// </summary>
    public class Transform : Component
    {
        private Transform _parent;
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 localPosition;

        public Vector3 position
        {
            get { return _parent == null ? localPosition : _parent.position + localPosition; }
            set { localPosition = _parent == null ? value : value - _parent.position; }
        }

        /// <summary>
        /// Setting it keeps the world position, as the engine does.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 world = position;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = world;
            }
        }

        /// <summary>
        /// A direct child by name.
        /// </summary>
        public Transform Find(string childName)
        {
            return children.Find(child => child.gameObject.name == childName);
        }
    }

    public class MonoBehaviour : Component
    {
        internal const BindingFlags anyInstance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        private bool awoken;

        internal void awake()
        {
            if (awoken)
            {
                return;
            }
            awoken = true;
            GetType().GetMethod("Awake", anyInstance)?.Invoke(this, null);
            if (GetType().GetMethod("Start", anyInstance) != null)
            {
                Frames.starts.Add(this);
            }
        }

        internal void start()
        {
            GetType().GetMethod("Start", anyInstance).Invoke(this, null);
        }

        /// <summary>
        /// Runs the coroutine at once up to its first yield; Frames runs the rest.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(routine);
            coroutine.moveNext();
            if (!coroutine.done)
            {
                Frames.coroutines.Add(coroutine);
            }
            return coroutine;
        }
    }

    /// <summary>
    /// A running coroutine. What it yielded says when it goes on: a Coroutine at its end,
    /// WaitForSeconds after that much frame time, anything else at the next frame.
    /// </summary>
    public class Coroutine
    {
        private readonly IEnumerator routine;
        private object wait;
        private float resumeTime;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            this.routine = routine;
        }

        internal bool ready()
        {
            if (wait is Coroutine other)
            {
                return other.done;
            }
            return Frames.time >= resumeTime - 0.0001f;
        }

        internal void moveNext()
        {
            done = !routine.MoveNext();
            wait = done ? null : routine.Current;
            resumeTime = Frames.time + (wait is WaitForSeconds seconds ? seconds.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class WaitForEndOfFrame
    {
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

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public static class Mathf
    {
        public static int Abs(int value)
        {
            return Math.Abs(value);
        }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>
        /// From min to max, max left out.
        /// </summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Input
    {
        /// <summary>
        /// In pixels; the host sets it.
        /// </summary>
        public static Vector3 mousePosition;
    }

    /// <summary>
    /// A plain orthographic camera: 100 pixels a unit, its position at the middle of a 1280x720
    /// screen; a screen point's z is the depth from the camera.
    /// </summary>
    public class Camera : MonoBehaviour
    {
        public static Camera main;
        private const float pixelsPerUnit = 100, screenX = 640, screenY = 360;

        void Awake()
        {
            main = this;
        }

        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 c = transform.position;
            return new Vector3((world.x - c.x) * pixelsPerUnit + screenX, (world.y - c.y) * pixelsPerUnit + screenY, world.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            Vector3 c = transform.position;
            return new Vector3((screen.x - screenX) / pixelsPerUnit + c.x, (screen.y - screenY) / pixelsPerUnit + c.y, screen.z + c.z);
        }
    }

    /// <summary>
    /// A blank placeholder: a name and no art.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public static class Resources
    {
        /// <summary>
        /// Reads Resources/&lt;path&gt;.txt beside the program; null when there is none.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return ints.TryGetValue(key, out int value) ? value : defaultValue;
        }

        public static void Save()
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }
}
