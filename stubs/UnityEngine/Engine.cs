// Stand-in for the Unity engine, not the engine itself: scenes, objects, script messages,
// coroutines and a plain 2D physics step, written from what src/ calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>What the start calls: register how a scene is built, load it and run frames.</summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        /// <summary>Set by Application.Quit: Run and the start stop.</summary>
        public static bool Quitting;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static int ActiveScene;
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<(float due, IEnumerator routine)> routines = new List<(float, IEnumerator)>();
        static int frames;

        public static float Now => (float)(frames * (double)Step);

        public static void Register(int index, Action build) => scenes[index] = build;

        /// <summary>Drops every object, coroutine and Invoke, builds the scene, then wakes it.</summary>
        public static void Load(int index)
        {
            // Here loading finishes inside the call, unlike Unity's SceneManager.LoadScene, which
            // completes on the next frame.
            Objects.Clear();
            routines.Clear();
            ActiveScene = index;
            scenes[index]();
            foreach (var o in Objects.ToArray())
                if (o.activeSelf) o.Wake();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0 && !Quitting; n--)
                Frame();
        }

        static void Frame()
        {
            frames++;
            foreach (var b in Behaviours())
                if (!b.started && b.gameObject.activeSelf)
                {
                    b.started = true;
                    b.SendMessage("Start");
                }
            Send("FixedUpdate");
            Physics();
            Send("Update");
            foreach (var r in routines.Where(r => r.due <= Now + 1e-4f).ToArray())
            {
                routines.Remove(r);
                Resume(r.routine);
            }
        }

        static MonoBehaviour[] Behaviours() => Objects.SelectMany(o => o.Components.OfType<MonoBehaviour>()).ToArray();

        static void Send(string message)
        {
            foreach (var b in Behaviours())
                if (b.gameObject.activeSelf) b.SendMessage(message);
        }

        /// <summary>Runs a coroutine up to its next yield and schedules the rest.</summary>
        internal static void Resume(IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                    routines.Add((Now + (routine.Current is WaitForSeconds w ? w.seconds : Step / 2), routine));
            }
            catch (Exception e) { Report(e); }
        }

        internal static void Report(Exception e) => Console.WriteLine($"{e.GetType().Name}: {e.Message}");

        /// <summary>
        /// Moves each body; one that comes to overlap a solid is put back outside it, its velocity
        /// across the contact turned away, and both objects are told.
        /// </summary>
        static void Physics()
        {
            // No gravity is applied and a contact turns the velocity fully around, unlike Unity,
            // where a Rigidbody2D falls at gravity scale 1 and the default material does not
            // bounce.
            foreach (var body in Objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToArray())
            {
                var v = new Vector2(body.velocity.x + body.force.x * Step, body.velocity.y + body.force.y * Step);
                var p = body.transform.position;
                p.x += v.x * Step;
                p.y += v.y * Step;
                body.force = Vector2.zero;
                var box = body.gameObject.GetComponent<BoxCollider2D>();
                var hits = new List<GameObject>();
                foreach (var solid in Objects.Where(o => o.activeSelf && o != body.gameObject && box != null).Select(o => o.GetComponent<BoxCollider2D>()).Where(s => s != null))
                {
                    var q = solid.transform.position;
                    float dx = p.x - q.x, dy = p.y - q.y;
                    float px = (box.size.x + solid.size.x) / 2 - Math.Abs(dx), py = (box.size.y + solid.size.y) / 2 - Math.Abs(dy);
                    if (px <= 0 || py <= 0)
                        continue;
                    if (px < py)
                        (p.x, v.x) = (p.x + Math.Sign(dx) * px, Math.Sign(dx) * Math.Abs(v.x));
                    else
                        (p.y, v.y) = (p.y + Math.Sign(dy) * py, Math.Sign(dy) * Math.Abs(v.y));
                    hits.Add(solid.gameObject);
                }
                body.velocity = v;
                body.transform.position = p;
                foreach (var other in hits)
                {
                    body.gameObject.Send("OnCollisionEnter2D", new Collision2D { gameObject = other });
                    other.Send("OnCollisionEnter2D", new Collision2D { gameObject = body.gameObject });
                }
            }
        }
    }

    public class GameObject
    {
        public string name;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        internal readonly List<Component> Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Here a new component gets no Awake or OnEnable until its object is woken, unlike
            // Unity, which sends both at once when the component is added to an active object.
            var c = new T { gameObject = this };
            Components.Add(c);
            return c;
        }

        public T GetComponent<T>() where T : Component => Components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string tag) => this.tag == tag;

        /// <summary>Activating an object sends Awake the first time, then OnEnable each time.</summary>
        public void SetActive(bool value)
        {
            // Deactivating sends nothing here, unlike Unity, which sends OnDisable.
            bool waking = value && !activeSelf;
            activeSelf = value;
            if (waking) Wake();
        }

        internal void Wake()
        {
            foreach (var b in Components.OfType<MonoBehaviour>().ToArray())
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.SendMessage("Awake");
                }
                b.SendMessage("OnEnable");
            }
        }

        internal void Send(string message, params object[] args)
        {
            foreach (var b in Components.OfType<MonoBehaviour>().ToArray())
                b.SendMessage(message, args);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

        public void Invoke(string methodName, float time) => StartCoroutine(Later(methodName, time));

        IEnumerator Later(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            SendMessage(methodName);
        }

        /// <summary>Calls the named method, public or private, if any; what it throws is printed.</summary>
        public void SendMessage(string methodName, params object[] args)
        {
            // Here only this script receives the call, and a missing method is skipped silently,
            // unlike Unity, which sends the message to every MonoBehaviour on the object and by
            // default logs an error when none has the method.
            var m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { m?.Invoke(this, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }
}
