// Stand-in for the Unity engine, not the engine: time, input, log, audio, 2D colliders and level
// loading, as the stadium scripts call them.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime => 0.02f;

        /// <summary>Game time in seconds: the fixed steps played so far.</summary>
        public static float time => SceneRunner.steps * fixedDeltaTime;
    }

    public static class Debug
    {
        /// <summary>Writes the line, with the game time, to standard output.</summary>
        public static void Log(object message)
        {
            Console.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture) + " " + message);
        }
    }

    public enum KeyCode { Return, Space, RightShift, Escape, F5 }

    public static class Input
    {
        private static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>Stand-in only: whatever plays the scene presses and releases the keys.</summary>
        public static void SetKey(KeyCode key, bool pressed)
        {
            if (!pressed)
            {
                held.Remove(key);
            }
            else if (held.Add(key))
            {
                down.Add(key);
            }
        }

        internal static void EndStep() => down.Clear();
    }

    public static class Application
    {
        /// <summary>At the end of this step the running scene is dropped and the named level built afresh.</summary>
        public static void LoadLevel(string name) => SceneRunner.RequestLoad(name);
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>The speakers are standard output: Play writes which source plays which clip.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        private float endTime = -1;

        public bool isPlaying => Time.time < endTime;

        public void Play()
        {
            if (clip != null)
            {
                Debug.Log("sound: " + gameObject.name + " plays " + clip.name);
                endTime = Time.time + clip.length;
            }
        }

        public void Stop() => endTime = -1;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position, b = other.transform.position;
            return Math.Abs(a.x - b.x) < (size.x + other.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + other.size.y) / 2;
        }
    }

    public class Rigidbody2D : Component { }
}

namespace UnityEngine.EventSystems
{
    internal class EventSystemsNamespace { }
}
