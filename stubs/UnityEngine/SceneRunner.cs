// Stand-in for the Unity engine, not the engine: the host loop that builds a scene and plays it
// in fixed steps, sending the messages and 2D trigger events that the scripts receive.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class SceneRunner
    {
        private static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static List<GameObject> objects = new List<GameObject>();
        private static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
        private static string levelToLoad;
        internal static int steps;

        /// <summary>Registers the code that builds a level, as the editor saves a scene under a name.</summary>
        public static void Register(string name, Action build)
        {
            levels[name] = build;
        }

        /// <summary>Drops the running scene, builds the named one and awakes it.</summary>
        public static void Load(string name)
        {
            if (!levels.TryGetValue(name, out Action build))
            {
                throw new ArgumentException("No level named " + name);
            }
            objects = new List<GameObject>();
            contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            levelToLoad = null;
            build();
            Awake(Behaviours());
        }

        internal static void RequestLoad(string name)
        {
            levelToLoad = name;
        }

        internal static void Add(GameObject gameObject)
        {
            objects.Add(gameObject);
        }

        /// <summary>Components of active objects, in the order their objects were created.</summary>
        internal static IEnumerable<T> Components<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();
        }

        private static List<Behaviour> Behaviours()
        {
            return Components<Behaviour>().Where(b => b.enabled).ToList();
        }

        internal static void Awake(IEnumerable<Behaviour> behaviours)
        {
            foreach (Behaviour behaviour in behaviours.Where(b => !b.awoken && b.enabled).ToList())
            {
                behaviour.awoken = true;
                Send(behaviour, "Awake");
            }
        }

        /// <summary>One fixed step: Start where due, FixedUpdate, triggers, Update, LateUpdate.</summary>
        public static void Step()
        {
            List<Behaviour> toStart;
            while ((toStart = Behaviours().Where(b => b.awoken && !b.started).ToList()).Count > 0)
            {
                foreach (Behaviour behaviour in toStart)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            SendAll("FixedUpdate");
            Triggers();
            SendAll("Update");
            SendAll("LateUpdate");
            steps++;
            Input.EndStep();
            if (levelToLoad != null)
            {
                Load(levelToLoad);
            }
        }

        private static void SendAll(string message)
        {
            foreach (Behaviour behaviour in Behaviours().Where(b => b.started))
            {
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                {
                    Send(behaviour, message);
                }
            }
        }

        private static void Send(Behaviour behaviour, string message, params object[] args)
        {
            Type type = behaviour.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                method = type.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                messages[(type, message)] = method;
            }
            method?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        /// <summary>
        /// Axis-aligned boxes; a pair counts only when one of the two objects has a Rigidbody2D.
        /// Enter when two boxes start to overlap, Exit when they stop, sent to both objects.
        /// </summary>
        private static void Triggers()
        {
            List<BoxCollider2D> boxes = Behaviours().OfType<BoxCollider2D>().ToList();
            bool[] moving = boxes.Select(b => b.GetComponent<Rigidbody2D>() != null).ToArray();
            HashSet<(BoxCollider2D, BoxCollider2D)> now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if ((moving[i] || moving[j]) && boxes[i].Overlaps(boxes[j]))
                    {
                        now.Add((boxes[i], boxes[j]));
                    }
                }
            }
            HashSet<(BoxCollider2D, BoxCollider2D)> before = contacts;
            contacts = now;
            foreach ((BoxCollider2D a, BoxCollider2D b) in before.Where(p => !now.Contains(p)))
            {
                SendTrigger("OnTriggerExit2D", a, b);
            }
            foreach ((BoxCollider2D a, BoxCollider2D b) in now.Where(p => !before.Contains(p)))
            {
                SendTrigger("OnTriggerEnter2D", a, b);
            }
        }

        private static void SendTrigger(string message, BoxCollider2D a, BoxCollider2D b)
        {
            SendTrigger(message, a.gameObject, b);
            SendTrigger(message, b.gameObject, a);
        }

        private static void SendTrigger(string message, GameObject to, BoxCollider2D other)
        {
            if (to.activeInHierarchy)
            {
                foreach (Behaviour behaviour in to.components.OfType<Behaviour>().Where(x => x.enabled).ToList())
                {
                    Send(behaviour, message, other);
                }
            }
        }
    }
}
