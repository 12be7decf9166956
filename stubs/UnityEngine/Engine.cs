// Stand-in for the Unity engine: the host that loads scenes and runs them frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Every object, prefabs included, in the order it was made, until it is removed.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>How each scene is built; the start program fills it.</summary>
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene { get; private set; }
        /// <summary>The scaled clock, in seconds.</summary>
        public static double now { get; private set; }
        internal static string sceneToLoad;
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        static readonly List<(double due, MonoBehaviour target, string method)> invokes = new List<(double, MonoBehaviour, string)>();
        static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly HashSet<string> logged = new HashSet<string>();
        static bool loading;

        /// <summary>Starts afresh: every object goes, the clock and time scale reset, and the scene is built.</summary>
        public static void Open(string name)
        {
            foreach (GameObject gameObject in objects)
                gameObject.destroyed = true;
            objects.Clear();
            destroying.Clear();
            invokes.Clear();
            touching.Clear();
            AudioSource.played.Clear();
            now = 0;
            Time.timeScale = 1;
            Application.quitting = false;
            Load(name);
        }

        /// <summary>The active objects in play, in the order they were made.</summary>
        public static IEnumerable<GameObject> Shown() => objects.Where(o => o.inPlay && o.activeInHierarchy);

        /// <summary>
        /// One frame: Start where due, FixedUpdate and the physics step (not while time stands still),
        /// Update, the Invoke calls that are due, LateUpdate, then the removals and the scene load.
        /// </summary>
        public static void Frame()
        {
            Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
            now += Time.deltaTime;
            Send("Start");
            if (Time.timeScale > 0)
            {
                Send("FixedUpdate");
                Physics();
            }
            Send("Update");
            // Delays and the frame time are floats: a call due within a ten-thousandth of a second is due now.
            foreach (var call in invokes.Where(i => i.due <= now + 1e-4).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(call);
                if (call.target.alive)
                    Call(call.target, call.method);
            }
            Send("LateUpdate");
            Flush();
            if (sceneToLoad != null)
                Load(sceneToLoad);
        }

        internal static void Schedule(MonoBehaviour target, string method, float delay) => invokes.Add((now + delay, target, method));

        /// <summary>Awake for every behaviour that is shown and has not had it.</summary>
        internal static void WakeAll()
        {
            if (loading)
                return;
            foreach (MonoBehaviour behaviour in Behaviours())
                if (!behaviour.awoken && behaviour.gameObject.activeInHierarchy)
                {
                    behaviour.awoken = true;
                    Call(behaviour, "Awake");
                }
        }

        static List<MonoBehaviour> Behaviours() => Shown().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        /// <summary>Sends the message to each enabled behaviour shown, after its Start.</summary>
        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (!behaviour.alive || !behaviour.gameObject.activeInHierarchy || !behaviour.enabled)
                    continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                if (message != "Start")
                    Call(behaviour, message);
            }
        }

        static void SendTo(GameObject gameObject, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToList())
                Call(behaviour, message, argument);
        }

        /// <summary>Calls the named method, whatever its access, where the behaviour has it.</summary>
        static void Call(MonoBehaviour target, string name, params object[] arguments)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, arguments, null);
            }
            catch (Exception error)
            {
                // As in the engine, a script's exception is logged, once for each kind, and play goes on.
                string entry = $"{type.Name}.{name}: {error.GetType().Name}: {error.Message}";
                if (logged.Add(entry))
                    Console.Error.WriteLine(entry);
            }
        }

        /// <summary>
        /// Moves each body by its velocity, then tells both sides of each pair of boxes that began to
        /// overlap: OnTriggerEnter2D when either is a trigger, else OnCollisionEnter2D.
        /// </summary>
        static void Physics()
        {
            foreach (GameObject gameObject in Shown().ToList())
                if (gameObject.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                    gameObject.transform.position += (Vector3)(body.velocity * Time.deltaTime);
            List<BoxCollider2D> boxes = Shown().SelectMany(o => o.components.OfType<BoxCollider2D>()).Where(b => b.enabled).ToList();
            var overlapping = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            var begun = new List<(BoxCollider2D a, BoxCollider2D b)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                    if (boxes[i].gameObject != boxes[j].gameObject && Overlap(boxes[i], boxes[j]))
                    {
                        overlapping.Add((boxes[i], boxes[j]));
                        if (!touching.Contains((boxes[i], boxes[j])))
                            begun.Add((boxes[i], boxes[j]));
                    }
            touching = overlapping;
            foreach (var (a, b) in begun)
            {
                if (!a.enabled || !b.enabled)
                    continue;
                if (a.isTrigger || b.isTrigger)
                {
                    SendTo(a.gameObject, "OnTriggerEnter2D", b);
                    SendTo(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    SendTo(a.gameObject, "OnCollisionEnter2D", new Collision2D(b.gameObject));
                    SendTo(b.gameObject, "OnCollisionEnter2D", new Collision2D(a.gameObject));
                }
            }
        }

        static bool Overlap(BoxCollider2D a, BoxCollider2D b)
        {
            Vector2 apart = (Vector2)a.transform.position + a.offset - ((Vector2)b.transform.position + b.offset);
            return Math.Abs(apart.x) < (a.size.x + b.size.x) / 2 && Math.Abs(apart.y) < (a.size.y + b.size.y) / 2;
        }

        static void Flush()
        {
            foreach (GameObject gameObject in destroying.ToList())
                Remove(gameObject);
            destroying.Clear();
            invokes.RemoveAll(call => !call.target.alive);
        }

        static void Remove(GameObject gameObject)
        {
            foreach (Transform child in gameObject.transform.children.ToList())
                Remove(child.gameObject);
            gameObject.destroyed = true;
            gameObject.transform.parent = null;
            objects.Remove(gameObject);
        }

        /// <summary>Removes what was not kept, builds the scene, then wakes it.</summary>
        static void Load(string name)
        {
            sceneToLoad = null;
            foreach (GameObject gameObject in objects.Where(o => !o.root.kept).ToList())
                Remove(gameObject);
            scene = name;
            loading = true;
            scenes[name]();
            loading = false;
            WakeAll();
            Flush();
        }
    }
}
