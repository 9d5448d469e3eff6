// A plain stand-in for the Unity engine's runtime, not the engine itself: it holds the scene's
// objects and plays frames (Start on load, FixedUpdate, a simple 2D physics step that reports
// collisions, Update, coroutines), loads scenes the host registers, and prints console lines
// in place of speakers and screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The host's scene builders by name.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static readonly List<string> log = new List<string>();
        public static string scene;
        public static bool quit;
        static string next;
        static double time;
        static readonly List<(IEnumerator routine, double wake)> coroutines = new List<(IEnumerator, double)>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        public static void Say(string line)
        {
            log.Add(line);
            Console.WriteLine(line);
        }

        /// <summary>Drops the current scene's objects, builds the named one and starts its behaviours.</summary>
        public static void Load(string name)
        {
            objects.Clear();
            coroutines.Clear();
            touching.Clear();
            scene = name;
            Say("scene: " + name);
            scenes[name]();
            foreach (var behaviour in Behaviours()) Send(behaviour, "Start");
        }

        internal static void LoadAtEndOfFrame(string name)
        {
            if (scenes.ContainsKey(name)) next = name;
            else Say("no scene named " + name);
        }

        internal static void Quit()
        {
            quit = true;
            Say("quit");
        }

        /// <summary>Plays frames with the keys held through them, then lets the keys go.</summary>
        public static void Play(int frames, params string[] keys)
        {
            for (int i = 0; i < frames && !quit; i++) Frame(keys);
            Input.held = new HashSet<string>();
        }

        static void Frame(string[] keys)
        {
            Input.before = Input.held;
            Input.held = new HashSet<string>(keys);
            // FixedUpdate runs exactly once per frame here, followed by one physics step, unlike
            // Unity, where FixedUpdate runs on its own fixed clock and can run zero or several
            // times in one rendered frame.
            foreach (var behaviour in Behaviours()) Send(behaviour, "FixedUpdate");
            Physics();
            foreach (var behaviour in Behaviours()) Send(behaviour, "Update");
            time += Time.deltaTime;
            foreach (var coroutine in coroutines.ToList())
            {
                if (coroutine.wake > time + 1e-6) continue;
                coroutines.Remove(coroutine);
                Run(coroutine.routine);
            }
            if (next != null)
            {
                string name = next;
                next = null;
                Load(name);
            }
        }

        internal static void Run(IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        static List<GameObject> Active() => objects.Where(o => o.activeSelf).ToList();

        static List<MonoBehaviour> Behaviours() => Active().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Send(object behaviour, string message, params object[] args)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(behaviour, args);
        }

        /// <summary>Moves each body by its velocity, then reports boxes that have begun to overlap.</summary>
        static void Physics()
        {
            foreach (var o in Active())
            {
                var body = o.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                var p = o.transform.position;
                // Velocity is added to the position as it stands, with no gravity and no push-back
                // between overlapping boxes, unlike Unity, where a Rigidbody2D falls under gravity
                // by default and solid colliders are kept apart.
                o.transform.position = new Vector3(p.x + body.velocity.x * Time.deltaTime, p.y + body.velocity.y * Time.deltaTime, p.z);
            }
            var boxes = Active().Where(o => o.GetComponent<BoxCollider2D>() != null).ToList();
            var now = new HashSet<(GameObject, GameObject)>();
            var begun = new List<(GameObject a, GameObject b)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var pair = (boxes[i], boxes[j]);
                    if (!Overlap(boxes[i], boxes[j]) || (boxes[i].GetComponent<Rigidbody2D>() == null && boxes[j].GetComponent<Rigidbody2D>() == null)) continue;
                    now.Add(pair);
                    if (!touching.Contains(pair)) begun.Add(pair);
                }
            touching = now;
            foreach (var (a, b) in begun)
            {
                Collide(a, b);
                Collide(b, a);
            }
        }

        static void Collide(GameObject target, GameObject other)
        {
            foreach (var behaviour in target.components.OfType<MonoBehaviour>().ToList()) Send(behaviour, "OnCollisionEnter2D", new Collision2D { gameObject = other });
        }

        static bool Overlap(GameObject a, GameObject b)
        {
            Vector2 sa = a.GetComponent<BoxCollider2D>().size, sb = b.GetComponent<BoxCollider2D>().size;
            // The overlap test is strict and axis-aligned, so boxes whose edges only meet do not
            // collide, and rotation and scale are ignored.
            return Math.Abs(a.transform.position.x - b.transform.position.x) < (sa.x + sb.x) / 2
                && Math.Abs(a.transform.position.y - b.transform.position.y) < (sa.y + sb.y) / 2;
        }
    }
}
