// Stand-in for the Unity engine: objects, components, transforms, scenes and the frame, with only the members
// the game's scripts call and the plain behaviour their jobs need.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public string name;

        public static void Destroy(Object obj)
        {
            // Marks the object destroyed at once, so it equals null later in the same frame; Unity
            // defers the actual destruction until after the current Update loop.
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            else if (obj is GameObject gameObject)
            {
                GameObject.scene.Remove(gameObject);
                gameObject.components.ForEach(part => part.destroyed = true);
                GameObject.scene.FindAll(child => ReferenceEquals(child.transform.parent, gameObject.transform)).ForEach(Destroy);
            }
        }

        public static T FindObjectOfType<T>() where T : Object => Live<T>().FirstOrDefault();

        // The components of type T on the active objects of the loaded scene.
        internal static List<T> Live<T>() => GameObject.scene.FindAll(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        private static bool Gone(Object obj) => (object)obj == null || obj.destroyed;

        public static bool operator ==(Object a, Object b) => Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        private bool _active = true;
        public int layer;
        public string tag = "Untagged";
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            scene.Add(this);
        }

        public bool activeInHierarchy => _active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => _active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // Awake runs here only for an active object, and nothing sends it when the object is
            // activated later, unlike Unity, which calls Awake on first activation.
            if (activeInHierarchy)
            {
                Engine.Send(component, "Awake");
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // Its own object first, then its children's, depth first.
        public T GetComponentInChildren<T>()
        {
            IEnumerable<GameObject> children = GameObject.scene.FindAll(child => child.transform.parent == transform);
            return children.Select(child => child.transform.GetComponentInChildren<T>()).Prepend(GetComponent<T>()).FirstOrDefault(found => found != null);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Invoke { behaviour = this, method = methodName, due = Time.time + time, rate = repeatRate });
        }
    }

    public class Transform : Component
    {
        private Vector3 _local;
        public Transform parent { get; private set; }

        public Vector3 position
        {
            get => parent == null ? _local : parent.position + _local;
            set => _local = parent == null ? value : value - parent.position;
        }

        public void SetParent(Transform p)
        {
            Vector3 world = position;
            parent = p;
            position = world;
        }

        public void Translate(Vector3 translation) => position += translation;
    }

    /// <summary>
    /// Not Unity's API: the host calls Frame once a frame, as the engine's player loop would.
    /// </summary>
    public static class Engine
    {
        internal class Invoke
        {
            public MonoBehaviour behaviour;
            public string method;
            public float due, rate;
        }

        internal static readonly List<Invoke> invokes = new List<Invoke>();
        private static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

        internal static void Send(Component target, string method, object argument = null)
        {
            MethodInfo found = target.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            found?.Invoke(target, argument == null ? null : new[] { argument });
        }

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = Object.Live<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in behaviours.FindAll(b => !b.started))
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in behaviours.FindAll(b => b != null && b.gameObject.activeInHierarchy))
            {
                Send(behaviour, "Update");
            }
            Time.time += Time.deltaTime;
            invokes.RemoveAll(invoke => invoke.behaviour == null);
            foreach (Invoke invoke in invokes.FindAll(invoke => Time.time >= invoke.due - 0.001f))
            {
                invoke.due += invoke.rate;
                Send(invoke.behaviour, invoke.method);
            }
            // Enter and exit messages go between any two overlapping boxes with no Rigidbody2D on
            // either, whereas Unity sends contact messages only when one side has a Rigidbody2D.
            List<Collider2D> colliders = Object.Live<Collider2D>();
            HashSet<(Collider2D, Collider2D)> touching = colliders.SelectMany((a, i) => colliders.Skip(i + 1).Where(a.Touches).Select(b => (a, b))).ToHashSet();
            foreach ((Collider2D a, Collider2D b) in touching.Except(_contacts))
            {
                Contact(a, b, "Enter");
            }
            foreach ((Collider2D a, Collider2D b) in _contacts.Except(touching))
            {
                Contact(a, b, "Exit");
            }
            _contacts = touching;
            Input.pressed.Clear();
        }

        // Tells every script on both objects: a trigger message when either collider is a trigger, else a collision.
        private static void Contact(Collider2D a, Collider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
            {
                foreach (Component script in self.gameObject.components.FindAll(script => script != null && other != null))
                {
                    Send(script, (trigger ? "OnTrigger" : "OnCollision") + phase + "2D", trigger ? other : new Collision2D { collider = other });
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>
        /// Not Unity's API: the build settings' list, one scene builder a build index, registered by the host.
        /// </summary>
        public static readonly List<System.Action> buildSettings = new List<System.Action>();
        private static Scene _active;

        public static Scene GetActiveScene() => _active;

        public static void LoadScene(int sceneBuildIndex)
        {
            GameObject.scene.ToList().ForEach(Object.Destroy);
            _active.buildIndex = sceneBuildIndex;
            buildSettings[sceneBuildIndex]();
        }
    }
}
