// Stand-in for the Unity engine, written from the calls in src/: the members that the game's
// scripts call, plus the frame loop, clock and input that the engine drives. No rendering and no
// physics: the host raises the trigger and collision messages with GameObject.SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        internal static readonly List<Object> destroyed = new List<Object>();

        public string name;

        // a destroyed GameObject leaves the scene at the end of the frame
        public static void Destroy(Object obj) => destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public static GameObject Find(string name) => scene.FirstOrDefault(o => o.activeSelf && o.name == name);

        public void SetActive(bool value) => activeSelf = value;

        /// <summary>
        /// No Awake or OnEnable runs here, unlike Unity's AddComponent, which calls them at once on
        /// an active object; scripts first hear from the engine at Start in the next Engine.Frame.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // calls the method, private or public, on each MonoBehaviour of this object
        public void SendMessage(string methodName, object value)
        {
            // A method name that no script defines is skipped silently, unlike Unity's default
            // SendMessage, which logs an error when nothing receives it.
            foreach (var behaviour in components.OfType<MonoBehaviour>())
            {
                behaviour.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Vector3 worldPosition;

        public Transform parent { get; private set; }
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 eulerAngles;

        // moving a transform moves its children by the same amount
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                var delta = value - worldPosition;
                worldPosition = value;
                foreach (var child in children)
                {
                    child.position += delta;
                }
            }
        }

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        private class Repeating
        {
            public string methodName;
            public float due;
            public float repeatRate;
        }

        private readonly List<Repeating> repeating = new List<Repeating>();
        internal bool started;

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            repeating.Add(new Repeating { methodName = methodName, due = Time.time + time, repeatRate = repeatRate });
        }

        internal void Call(string methodName, params object[] args)
        {
            var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            GetType().GetMethod(methodName, flags)?.Invoke(this, args);
        }

        internal void CallRepeating()
        {
            foreach (var call in repeating.Where(r => r.due <= Time.time))
            {
                Call(call.methodName);
                call.due += call.repeatRate;
            }
        }
    }

    // the engine's own part, driven by the host
    public static class Engine
    {
        // one frame over the scene's active objects, in the engine's order
        public static void Frame()
        {
            var behaviours = GameObject.scene.Where(o => o.activeSelf)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            behaviours.ForEach(b => b.Call("FixedUpdate"));
            behaviours.ForEach(b => b.Call("Update"));
            behaviours.ForEach(b => b.CallRepeating());

            Time.frameCount++;
            Input.keysDown.Clear();
            GameObject.scene.RemoveAll(Object.destroyed.Contains);
            Object.destroyed.Clear();
        }

        // an empty scene, clock and input
        public static void Clear()
        {
            GameObject.scene.Clear();
            Object.destroyed.Clear();
            Time.frameCount = 0;
            Input.axes.Clear();
            Input.keysDown.Clear();
        }
    }

    public static class Time
    {
        // one physics step a frame
        public static float deltaTime => 0.02f;
        /// <summary>
        /// deltaTime is 0.02 in every call, unlike Unity's, which follows the real frame time
        /// outside FixedUpdate.
        /// </summary>
        public static int frameCount { get; internal set; }
        public static float time => frameCount * deltaTime;
    }

    public enum KeyCode { Space = 32 }

    public static class Input
    {
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        /// <summary>
        /// An axis never set gives 0 here, unlike Unity, which throws for an axis missing from its
        /// input settings, and values arrive without Unity's smoothing.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);

        // set by the host: an axis holds its value until set again, a key is down for one frame
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void PressKey(KeyCode key) => keysDown.Add(key);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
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
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

        public override string ToString() => FormattableString.Invariant($"({x:F2}, {y:F2}, {z:F2})");
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Animator : Component
    {
        // the state last played
        public string stateName { get; private set; }

        public void Play(string stateName) => this.stateName = stateName;
    }

    public class Canvas : Component { }

    public class AudioSource : Component
    {
        public int plays { get; private set; }

        public void Play() => plays++;
    }

    public class Material : Object { }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// A plain field that hands back the assigned Material itself, unlike Unity's material
        /// getter, which gives the renderer its own copy.
        /// </summary>
        public Material material;
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Only raises quitting and returns, unlike a Unity player, where Quit also ends the
        /// application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
