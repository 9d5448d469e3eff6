// A plain stand-in for the Unity engine's types, not the engine itself: only the members the
// game's scripts call, with sounds and on-screen text printed as console lines. Sprites are blank
// placeholders and the Animator keeps nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// In this stub SetActive only flips the flag, unlike Unity, which also calls OnDisable or
        /// OnEnable on the object's behaviours.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float rotation;
        public Vector2 position => new Vector2(transform.position.x, transform.position.y);
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Sprite { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class Animator : Component
    {
        public void SetBool(string name, bool value) { }
        public void SetInteger(string name, int value) { }
    }

    public class AudioSource : Component
    {
        public bool loop;
        public bool isPlaying;

        /// <summary>Starts the sound over, playing or not.</summary>
        public void Play()
        {
            isPlaying = true;
            Engine.Say("sound: " + gameObject.name);
        }

        public void Stop() => isPlaying = false;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public float magnitude => (float)Math.Sqrt(x * x + y * y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static float Distance(Vector3 a, Vector3 b) =>
            (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
    }

    public static class Mathf
    {
        public static int Abs(int value) => Math.Abs(value);
    }

    public static class Time
    {
        /// <summary>
        /// In this stub deltaTime is a fixed 0.02, unlike Unity, where it is the measured frame
        /// time in Update and fixedDeltaTime only inside FixedUpdate.
        /// </summary>
        public const float deltaTime = 0.02f;
    }

    /// <summary>The keys the host holds this frame and the last: "left", "right", "up", "down", "x".</summary>
    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();

        /// <summary>
        /// GetAxis here jumps straight to -1, 0 or 1, unlike Unity's default Horizontal and
        /// Vertical axes, which ramp toward those values.
        /// </summary>
        public static float GetAxis(string axis) =>
            axis == "Horizontal" ? Held("right") - Held("left") : Held("up") - Held("down");

        static int Held(string key) => held.Contains(key) ? 1 : 0;

        public static bool GetKey(string key) => held.Contains(key);

        public static bool GetKeyDown(string key) => held.Contains(key) && !before.Contains(key);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public static class Application
    {
        public static void Quit() => Engine.Quit();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.LoadAtEndOfFrame(name);
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        string shown;

        public string text
        {
            get => shown;
            set
            {
                if (value != shown) Engine.Say("text: " + value);
                shown = value;
            }
        }
    }
}
