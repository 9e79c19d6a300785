// Stand-in for the Unity engine: vectors, boxes and rays, audio, input, time and UI, with only the members the
// game's scripts call. No rendering, no physics solver; a sound that plays is named on the console.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SerializeFieldAttribute : Attribute
    {
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);
        public static Vector2 down => new Vector2(0, -1);
        public static Vector2 right => new Vector2(1, 0);

        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);

        public static float Distance(Vector2 a, Vector2 b) => MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y));

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float distance = Distance(current, target);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            float step = maxDistanceDelta / distance;
            return new Vector2(current.x + (target.x - current.x) * step, current.y + (target.y - current.y) * step);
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
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        private static readonly System.Random _random = new System.Random();

        public static int Range(int min, int max) => _random.Next(min, max);
    }

    public struct LayerMask
    {
        private int _mask;

        public static implicit operator int(LayerMask mask) => mask._mask;

        public static implicit operator LayerMask(int mask) => new LayerMask { _mask = mask };
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);

        internal bool Touches(Collider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) <= (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) <= (size.y + other.size.y) / 2;
        }

        // How far along the ray it enters this box, or infinity when it misses.
        internal float Cross(Vector2 origin, Vector2 direction, float distance)
        {
            Vector3 centre = transform.position;
            float[] start = { origin.x, origin.y }, way = { direction.x, direction.y }, middle = { centre.x, centre.y }, half = { size.x / 2, size.y / 2 };
            float enter = 0, leave = distance;
            for (int axis = 0; axis < 2; axis++)
            {
                float near = 0, far = distance;
                if (way[axis] != 0)
                {
                    near = (middle[axis] - half[axis] - start[axis]) / way[axis];
                    far = (middle[axis] + half[axis] - start[axis]) / way[axis];
                }
                else if (Math.Abs(start[axis] - middle[axis]) > half[axis])
                {
                    return float.PositiveInfinity;
                }
                enter = Math.Max(enter, Math.Min(near, far));
                leave = Math.Min(leave, Math.Max(near, far));
            }
            return enter <= leave ? enter : float.PositiveInfinity;
        }
    }

    public class Collision2D
    {
        public Collider2D collider { get; internal set; }
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask)
        {
            RaycastHit2D hit = new RaycastHit2D();
            float nearest = float.PositiveInfinity;
            foreach (Collider2D collider in Object.Live<Collider2D>())
            {
                float along = collider.Cross(origin, direction, distance);
                if ((layerMask & 1 << collider.gameObject.layer) != 0 && along < nearest)
                {
                    nearest = along;
                    hit.collider = collider;
                }
            }
            return hit;
        }
    }

    /// <summary>
    /// Holds a velocity only: nothing here moves the body by it or applies gravity, unlike Unity's
    /// physics.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>
        /// Adds the force straight to velocity, with no mass or time step; in Unity, AddForce
        /// changes velocity by the force over mass across the physics step.
        /// </summary>
        public void AddForce(Vector2 force) => velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) => _floats[name] = value;

        public float GetFloat(string name) => _floats.GetValueOrDefault(name);

        public void SetBool(string name, bool value) => _bools[name] = value;

        public bool GetBool(string name) => _bools.GetValueOrDefault(name);
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public AudioClip clip;

        public void Play()
        {
            Debug.Log("Sound: " + clip.name);
        }

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            // The one-shot object is never removed here, unlike Unity, which destroys it once the
            // clip has played.
            GameObject oneShot = new GameObject("One shot audio");
            oneShot.transform.position = position;
            AudioSource source = oneShot.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
        }
    }

    public enum KeyCode
    {
        Space,
        E,
        Escape
    }

    // The keyboard's stand-in: the host presses keys for one frame and holds the Horizontal axis.
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        public static float horizontal;

        public static void Press(KeyCode key) => pressed.Add(key);

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);

        /// <summary>
        /// Returns the held value at once, unlike Unity, which smooths a keyboard axis toward the
        /// key's value.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
    }

    public static class Time
    {
        public static float timeScale = 1;
        internal static float time;

        // Every frame lasts a tenth of a second of real time.
        public static float deltaTime => 0.1f * timeScale;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class Canvas : Component
    {
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Button : Component
    {
    }

    public class Image : Component
    {
    }
}
