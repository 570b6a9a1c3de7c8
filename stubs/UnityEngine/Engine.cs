// Stand-in for the Unity engine's player loop, driven by the host (the example): scene loads,
// lifecycle messages, Update and coroutines on game time. What the device would show is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// A player loop that the host drives one Frame at a time: a pending scene is loaded first,
    /// then Start and Update go to live components and due coroutines are stepped. Game time moves
    /// a fixed 20 ms per frame rather than with the clock, and coroutines wake by it; a yield of
    /// anything but WaitForSeconds waits 1 ms of game time.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int wakeMs;
        }

        internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static KeyCode? keyDown;
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static string pendingScene;
        internal static int timeMs;
        static readonly List<Routine> routines = new List<Routine>();
        static bool building;

        public static IEnumerable<GameObject> Roots => objects.Where(o => o.transform.parent == null).ToArray();

        public static void Reset()
        {
            objects.ForEach(Destroy);
            objects.Clear();
            routines.Clear();
            Scenes.Clear();
            PlayerPrefs.ints.Clear();
            Screen.sleepTimeout = -2;
            Screen.currentResolution = new Resolution { width = 1080, height = 1920 };
            pendingScene = null;
            keyDown = null;
            quit = false;
            timeMs = 0;
        }

        public static void Frame()
        {
            if (pendingScene != null)
                Load();
            foreach (Component c in Components())
                if (c.live && !c.started)
                {
                    c.started = true;
                    Send(c, "Start", null);
                }
            foreach (Component c in Components())
                if (c.live && c.started)
                    Send(c, "Update", null);
            foreach (Routine r in routines.ToArray())
            {
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
                    routines.Remove(r);
                else if (timeMs >= r.wakeMs)
                {
                    routines.Remove(r);
                    Step(r);
                }
            }
            keyDown = null;
            timeMs += 20;
        }

        public static void Wait(float seconds)
        {
            // Rounds to whole milliseconds; "wait 0.05" ends after 3 frames, at 60 ms.
            int end = timeMs + (int)Math.Round(seconds * 1000);
            while (timeMs < end && !quit)
                Frame();
        }

        // Runs a script's callback; an exception is printed and the loop goes on, as Unity logs it.
        public static void Call(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Exception cause = e is TargetInvocationException ? e.InnerException : e;
                Console.WriteLine("exception: " + cause.GetType().Name + ": " + cause.Message);
            }
        }

        internal static void Send(Component c, string method, object value)
        {
            MethodInfo m = c.GetType().GetMethod(method, Flags);
            if (m != null)
                Call(() => m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }));
        }

        internal static void Step(Routine r)
        {
            bool more = false;
            Call(() => more = r.body.MoveNext());
            if (!more)
                return;
            r.wakeMs = timeMs + (r.body.Current is WaitForSeconds w ? (int)Math.Round(w.seconds * 1000) : 1);
            routines.Add(r);
        }

        // Awake when first active, then OnEnable or OnDisable as the object and component turn on or off.
        internal static void Refresh(GameObject obj)
        {
            if (building)
                return;
            foreach (Component c in obj.components.ToArray())
            {
                if (!c.awoken && obj.activeInHierarchy)
                {
                    c.awoken = true;
                    Send(c, "Awake", null);
                }
                bool on = c.awoken && obj.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
                if (on != c.live)
                {
                    c.live = on;
                    Send(c, on ? "OnEnable" : "OnDisable", null);
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
                Refresh(child.gameObject);
        }

        // Unity gives a script's public strings, arrays and lists an empty value, never null.
        internal static void Serialize(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.GetValue(c) == null && (t == typeof(string) || t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(c, t == typeof(string) ? "" : t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t));
            }
        }

        internal static bool Matches(Transform t, string[] path)
        {
            for (int i = path.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.gameObject.name != path[i])
                    return false;
            return true;
        }

        static IEnumerable<Component> Components()
        {
            return objects.SelectMany(o => o.components).ToArray();
        }

        static void Load()
        {
            string scene = pendingScene;
            pendingScene = null;
            GameObject[] gone = objects.Where(o => !Root(o).kept).ToArray();
            foreach (Component c in gone.SelectMany(o => o.components))
                if (c.live)
                {
                    c.live = false;
                    Send(c, "OnDisable", null);
                }
            foreach (GameObject o in gone)
            {
                Destroy(o);
                objects.Remove(o);
            }
            Console.WriteLine("scene " + scene);
            building = true;
            Scenes[scene]();
            building = false;
            foreach (GameObject root in Roots)
                Refresh(root);
        }

        static GameObject Root(GameObject o)
        {
            return o.transform.parent == null ? o : Root(o.transform.parent.gameObject);
        }

        /// <summary>
        /// Only flags the object and its components, so they compare equal to null; unlike Unity,
        /// no OnDestroy is sent.
        /// </summary>
        static void Destroy(GameObject o)
        {
            o.destroyed = true;
            o.components.ForEach(c => c.destroyed = true);
        }
    }
}
