// Stand-in for the Unity engine, which this machine lacks: the player loop. Scenes are built by
// the builders that the start registers; messages are found by name as Unity finds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double at;
            public int after;
        }

        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> awaiting = new List<MonoBehaviour>();
        static readonly List<Routine> routines = new List<Routine>();
        static GameObject lastHover;
        static double time;
        static int frame;
        internal static string pending, active;

        /// <summary>The object under the cursor, as the start sees it.</summary>
        public static GameObject hover;
        /// <summary>Whether mouse button 0 is held.</summary>
        public static bool mouseHeld;
        /// <summary>Set by Application.Quit; the start stops the loop.</summary>
        public static bool quit;

        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        /// <summary>Drops every object and the loop's state, as a new start of the player.</summary>
        public static void Reset()
        {
            objects.Clear();
            awaiting.Clear();
            routines.Clear();
            hover = lastHover = null;
            mouseHeld = Input.held = Input.down = Input.up = quit = false;
            pending = active = null;
            time = frame = 0;
        }

        /// <summary>
        /// Every object not kept by DontDestroyOnLoad goes, the scene is built with its fields set,
        /// then Awake runs on each new component in creation order.
        /// </summary>
        public static void Load(string sceneName)
        {
            foreach (GameObject o in objects.ToList())
                if (!o.kept)
                    Destroy(o);
            active = sceneName;
            scenes[sceneName]();
            while (awaiting.Count > 0)
            {
                MonoBehaviour b = awaiting[0];
                awaiting.RemoveAt(0);
                if (!b.gameObject.destroyed)
                    Call(b.awake);
            }
        }

        public static void Frame()
        {
            time += Time.deltaTime;
            frame++;
            Input.down = mouseHeld && !Input.held;
            Input.up = !mouseHeld && Input.held;
            Input.held = mouseHeld;

            if (lastHover != hover && lastHover != null && !lastHover.destroyed)
                Send(lastHover, b => b.mouseExit);
            lastHover = hover;
            if (hover != null && hover.activeSelf && !hover.destroyed)
                Send(hover, b => b.mouseOver);

            List<MonoBehaviour> live = objects.Where(o => o.activeSelf)
                .SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour b in live)
                if (!b.started && !b.gameObject.destroyed)
                {
                    b.started = true;
                    Call(b.start);
                }
            foreach (MonoBehaviour b in live)
                if (b.started && !b.gameObject.destroyed)
                    Call(b.update);

            foreach (Routine r in routines.ToList())
                if (r.owner.gameObject.destroyed)
                    routines.Remove(r);
                else if (r.after < frame && time >= r.at - 1e-6 && !Step(r))
                    routines.Remove(r);

            if (pending != null)
            {
                string next = pending;
                pending = null;
                Load(next);
            }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b)
            {
                b.awake = Message(b, "Awake");
                b.start = Message(b, "Start");
                b.update = Message(b, "Update");
                b.mouseOver = Message(b, "OnMouseOver");
                b.mouseExit = Message(b, "OnMouseExit");
                awaiting.Add(b);
            }
        }

        internal static void Destroy(GameObject o)
        {
            if (o == null) return;
            o.destroyed = true;
            objects.Remove(o);
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            if (Step(r))
                routines.Add(r);
        }

        internal static void StopCoroutines(MonoBehaviour owner) => routines.RemoveAll(r => r.owner == owner);

        // Runs a coroutine to its next yield: WaitForSeconds waits that much game time, anything
        // else waits one frame.
        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                    return false;
            }
            catch (Exception e)
            {
                Debug.Log(e);
                return false;
            }
            r.after = frame;
            r.at = r.body.Current is WaitForSeconds w ? time + w.seconds : time;
            return true;
        }

        static Action Message(MonoBehaviour b, string name)
        {
            MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            return m == null ? null : (Action)Delegate.CreateDelegate(typeof(Action), b, m);
        }

        static void Send(GameObject o, Func<MonoBehaviour, Action> message)
        {
            foreach (MonoBehaviour b in o.components.OfType<MonoBehaviour>().ToList())
                Call(message(b));
        }

        // As in Unity, an exception in one message is logged and the frame goes on.
        static void Call(Action message)
        {
            try
            {
                message?.Invoke();
            }
            catch (Exception e)
            {
                Debug.Log(e);
            }
        }
    }
}
