// Stand-in for the Unity player's loop, played by the host (the example): it registers the
// scenes, loads them, and runs frames. A frame advances scaled time by 1/60 s, starts what is
// pending, runs FixedUpdate steps of Time.fixedDeltaTime (each followed by the trigger check),
// Update, the coroutines, the Destroys, a pending scene load, and clears the keys pressed this
// frame. Awake and Start follow creation order; Update and FixedUpdate go newest object first.
// As in Unity's player, an exception thrown by a script is written to standard error and the
// frame goes on; a coroutine that throws ends.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<GameObject> doomed = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(System.Type, string), MethodInfo> messages = new Dictionary<(System.Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        static (string name, System.Action build)[] scenes;
        static bool building;
        static int frame;
        static double fixedTime;
        internal static double time, levelLoadTime;
        internal static int loadedLevel, pendingLevel = -1;

        /// <summary>The scene's objects in creation order, inactive ones too.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static string SceneName => scenes[loadedLevel].name;

        /// <summary>Starts the player afresh at time 0 and loads the first scene of the build order.</summary>
        public static void Boot(params (string name, System.Action build)[] buildOrder)
        {
            scenes = buildOrder;
            time = fixedTime = 0;
            frame = 0;
            Time.timeScale = 1;
            Input.acceleration = Input.mousePosition = Vector3.zero;
            Input.held.Clear();
            pendingLevel = 0;
            LoadPendingLevel();
        }

        /// <summary>Takes a finished object, with its children, out of the scene: a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children)
            {
                Prefab(child.gameObject);
            }
            return go;
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            StartPending();
            while (fixedTime + Time.fixedDeltaTime <= time + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Run("FixedUpdate");
                Triggers();
            }
            Run("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.frame < frame && c.resumeAt <= time + 1e-6 && coroutines.Contains(c))
                {
                    Step(c);
                }
            }
            foreach (GameObject go in doomed)
            {
                go.transform.parent?.children.Remove(go.transform);
                Remove(go);
            }
            doomed.Clear();
            if (pendingLevel >= 0)
            {
                LoadPendingLevel();
            }
            Input.down.Clear();
            Input.mouseDown = false;
        }

        /// <summary>Calls Start on the awoken, enabled behaviours that haven't started, as a frame does first.</summary>
        public static void StartPending()
        {
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
        }

        internal static int IndexOf(string sceneName) => System.Array.FindIndex(scenes, s => s.name == sceneName);

        internal static IEnumerable<GameObject> Active() => objects.Where(o => o.activeInHierarchy);

        internal static void Destroy(GameObject go) => doomed.Add(go);

        /// <summary>Calls Awake on the not yet awoken behaviours of an active object in the scene and its children.</summary>
        internal static void Awaken(GameObject go)
        {
            if (building || !objects.Contains(go))
            {
                return;
            }
            AwakeOne(go);
            foreach (Transform child in go.transform.children.ToList())
            {
                Awaken(child.gameObject);
            }
        }

        /// <summary>Finds the message on the most derived class that declares it, whatever its access.</summary>
        internal static void Send(MonoBehaviour behaviour, string message, params object[] args)
        {
            System.Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (System.Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                }
                messages[(type, message)] = method;
            }
            Guarded(() => method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null));
        }

        /// <summary>Runs a script's code; an exception it throws goes to Debug.Log and the frame goes on.</summary>
        internal static void Guarded(System.Action call)
        {
            try
            {
                call();
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopInactiveCoroutines() => coroutines.RemoveAll(c => !c.owner.gameObject.activeInHierarchy);

        static void Step(Coroutine c)
        {
            bool more = false;
            Guarded(() => more = c.routine.MoveNext());
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            c.frame = frame;
            c.resumeAt = time + (c.routine.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        static void AwakeOne(GameObject go)
        {
            foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (!b.awoken && go.activeInHierarchy)
                {
                    b.awoken = true;
                    Send(b, "Awake");
                }
            }
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Run(string message)
        {
            List<MonoBehaviour> behaviours = Behaviours();
            behaviours.Reverse();
            foreach (MonoBehaviour b in behaviours)
            {
                if (b.started && b.enabled && b.gameObject.activeInHierarchy)
                {
                    Send(b, message);
                }
            }
        }

        /// <summary>Sends OnTriggerEnter2D both ways when two circles, one a trigger, begin to overlap.</summary>
        static void Triggers()
        {
            List<Collider2D> colliders = Active().SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();
            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    if (a.gameObject != b.gameObject && (a.isTrigger || b.isTrigger)
                        && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
                    {
                        now.Add((a, b));
                        if (!touching.Contains((a, b)))
                        {
                            Enter(a, b);
                            Enter(b, a);
                        }
                    }
                }
            }
            touching = now;
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            foreach (MonoBehaviour b in self.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                Send(b, "OnTriggerEnter2D", other);
            }
        }

        static void Remove(GameObject go)
        {
            objects.Remove(go);
            coroutines.RemoveAll(c => c.owner.gameObject == go);
            foreach (Transform child in go.transform.children)
            {
                Remove(child.gameObject);
            }
        }

        /// <summary>The old scene's objects and coroutines go, the new one is built, then Awake in creation order.</summary>
        static void LoadPendingLevel()
        {
            objects.Clear();
            coroutines.Clear();
            doomed.Clear();
            touching.Clear();
            loadedLevel = pendingLevel;
            pendingLevel = -1;
            levelLoadTime = time;
            building = true;
            scenes[loadedLevel].build();
            building = false;
            foreach (GameObject go in objects.ToList())
            {
                AwakeOne(go);
            }
        }
    }
}
