// Stand-in for the Unity engine: the host loop (the stand-in's own class, outside Unity's API). It holds
// the scene table that the start fills, runs frames on game time, and takes a player's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static readonly List<MonoBehaviour> pendingAwake = new List<MonoBehaviour>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static List<Drawn> drawn = new List<Drawn>();
        internal static bool building, quitRequested;
        internal static int pendingLoad = -1;

        /// <summary>What Debug.Log, print and every sound played wrote, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        /// <summary>Whether those lines also go to standard output.</summary>
        public static bool Echo;
        public static IReadOnlyList<Drawn> Shown { get; private set; } = new List<Drawn>();
        public static int SceneIndex { get; private set; } = -1;
        public static string SceneName => SceneIndex < 0 ? string.Empty : scenes[SceneIndex].name;
        public static bool Ended { get; private set; }

        public static void AddScene(string name, Action build) => scenes.Add((name, build));

        internal static void Print(string line)
        {
            Log.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        /// <summary>Calls one of the engine's messages (Awake, Start, Update, OnGUI, ...) where the script has it.</summary>
        internal static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            MethodInfo m = mb.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
            if (m == null) return;
            try
            {
                object r = m.Invoke(mb, args);
                if (r is System.Collections.IEnumerator e) mb.StartCoroutine(e);
            }
            catch (TargetInvocationException e) { Print("Exception: " + e.InnerException); }
        }

        static List<MonoBehaviour> Live() =>
            objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components)
                   .OfType<MonoBehaviour>().Where(m => m.enabled && !m.destroyed).ToList();

        /// <summary>Clears everything but the scene table: objects, settings, assets, time, input and the log.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects)
            {
                g.destroyed = true;
                foreach (Component c in g.components) c.destroyed = true;
            }
            objects.Clear(); toDestroy.Clear(); pendingAwake.Clear(); drawn = new List<Drawn>(); Shown = drawn;
            PlayerPrefs.values.Clear(); Resources.assets.Clear(); Log.Clear(); WWW.pending.Clear();
            Time.frames = 0; pendingLoad = -1; quitRequested = Ended = false; SceneIndex = -1;
            Input.held.Clear(); Input.down.Clear(); Input.button = Input.buttonDown = Input.buttonUp = false;
            Input.typed = string.Empty; GUI.focusedField = -1;
            Application.internetReachability = NetworkReachability.NotReachable;
            // The screen size is a fixed value set here and by tests, not the window's size as in
            // Unity.
            Screen.width = 1280; Screen.height = 800;
            // Random restarts from seed 1 on every reset, so the same sequence of calls gives the
            // same values, where Unity seeds its generator anew each run.
            Random.rng = new System.Random(1);
        }

        /// <summary>Destroys the scene's objects (not those kept on load) and builds scene index.</summary>
        public static void Load(int index)
        {
            pendingLoad = -1;
            foreach (GameObject g in objects.Where(g => !g.transform.root.gameObject.keepOnLoad).ToList()) Object.Destroy(g);
            DoDestroy();
            SceneIndex = index;
            building = true;
            try { scenes[index].build(); }
            finally { building = false; }
            var awake = pendingAwake.ToList();
            pendingAwake.Clear();
            foreach (MonoBehaviour mb in awake) if (!mb.destroyed) mb.RunAwake();
        }

        public static void Load(string nameOrIndex) =>
            Load(int.TryParse(nameOrIndex, out int i) ? i : scenes.FindIndex(s => s.name == nameOrIndex));

        static void DoDestroy()
        {
            while (toDestroy.Count > 0)
            {
                var batch = toDestroy.ToList();
                toDestroy.Clear();
                foreach (Object o in batch)
                {
                    if (o.destroyed) continue;
                    if (o is GameObject go)
                    {
                        foreach (GameObject g in go.Hierarchy().ToList()) DestroyObject(g);
                        go.transform.parent_?.children.Remove(go.transform);
                    }
                    else if (o is Component c)
                    {
                        if (c is MonoBehaviour mb) Call(mb, "OnDestroy");
                        c.destroyed = true;
                        c.gameObject.components.Remove(c);
                    }
                    else o.destroyed = true;
                }
            }
        }

        static void DestroyObject(GameObject g)
        {
            foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList()) Call(mb, "OnDestroy");
            foreach (Component c in g.components) c.destroyed = true;
            g.destroyed = true;
            objects.Remove(g);
        }

        /// <summary>One frame: Start where due, Update, coroutines, OnGUI, then destroys and a scene load.</summary>
        public static void Frame()
        {
            if (Ended) return;
            Time.frames++;
            drawn = new List<Drawn>();
            GUI.clickTaken = false;
            foreach (MonoBehaviour mb in Live().Where(m => !m.started))
            {
                mb.started = true;
                Call(mb, "Start");
            }
            foreach (MonoBehaviour mb in Live()) Call(mb, "Update");
            foreach (MonoBehaviour mb in Live())
            {
                foreach (Coroutine co in mb.coroutines.ToList())
                {
                    if (co.done || co.lastStep == Time.frames || !co.Ready()) continue;
                    co.lastStep = Time.frames;
                    try { co.Step(); }
                    catch (Exception e) { co.done = true; Print("Exception: " + e); }
                }
                mb.coroutines.RemoveAll(c => c.done);
            }
            // OnGUI runs once a frame per script, drawing and taking the click in the same pass,
            // where Unity calls it several times a frame, once for each event such as layout,
            // repaint and mouse input.
            foreach (MonoBehaviour mb in Live())
            {
                GUI.ResetState();
                GUI.textFieldIndex = 0;
                Call(mb, "OnGUI");
            }
            Shown = drawn;
            WWW.FinishAll();
            DoDestroy();
            if (quitRequested)
            {
                foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationQuit");
                Ended = true;
            }
            else if (pendingLoad >= 0) Load(pendingLoad);
            Input.buttonDown = Input.buttonUp = false;
            Input.down.Clear();
        }

        /// <summary>The app paused (true) or resumed (false): OnApplicationPause where a script has it.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in Live()) Call(mb, "OnApplicationPause", paused);
        }

        public static void Wait(float seconds)
        {
            // Game time is counted in frames, 30 to a second, rounded: Wait(2.1f) runs 63 frames
            // and Wait(0.01f) none. A quit stops it early.
            for (int i = (int)Math.Round(seconds * 30); i > 0 && !Ended; i--) Frame();
        }

        /// <summary>Left button down and up at a screen point in pixels from the top-left.</summary>
        public static void Click(float x, float y) => Drag(x, y, x, y, 0);

        /// <summary>Button down at the first point, moved over several frames, up at the second.</summary>
        public static void Drag(float x1, float y1, float x2, float y2, int steps = 10)
        {
            Input.guiMouse = Input.downAt = new Vector2(x1, y1);
            Input.button = Input.buttonDown = true;
            Frame();
            for (int i = 1; i <= steps; i++)
            {
                Input.guiMouse = new Vector2(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps);
                Frame();
            }
            Input.button = false;
            Input.buttonUp = true;
            Frame();
        }

        public static void Key(KeyCode key)
        {
            Input.held.Add(key);
            Input.down.Add(key);
            Frame();
            Input.held.Remove(key);
            Frame();
        }

        /// <summary>Text typed into the focused text field.</summary>
        public static void Type(string text)
        {
            Input.typed = text;
            Frame();
            Input.typed = string.Empty;
        }

        /// <summary>Active sprites with their screen rects, in pixels from the top-left.</summary>
        public static IEnumerable<(string name, Rect rect)> Sprites()
        {
            Camera cam = Camera.main;
            if (cam == null) yield break;
            foreach (SpriteRenderer sr in objects.Where(g => g.activeInHierarchy && !g.destroyed).SelectMany(g => g.GetComponents<SpriteRenderer>()))
            {
                if (!sr.enabled || sr.sprite == null) continue;
                Bounds b = sr.bounds;
                Vector3 lo = cam.WorldToScreenPoint(b.min), hi = cam.WorldToScreenPoint(b.max);
                yield return (sr.gameObject.name, new Rect(lo.x, Screen.height - hi.y, hi.x - lo.x, hi.y - lo.y));
            }
        }

        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine($"scene {SceneIndex} {SceneName}");
            foreach (Drawn d in Shown) sb.AppendLine(d.ToString());
            foreach (var (name, rect) in Sprites()) sb.AppendLine($"sprite {name} {rect}");
            return sb.ToString();
        }

        /// <summary>Commands on standard input, one a line, until its end or Application.Quit.</summary>
        public static void Run(TextReader input)
        {
            string line;
            while (!Ended && (line = input.ReadLine()) != null)
            {
                string[] w = line.Trim().Split(' ', 2);
                string[] a = w.Length > 1 ? w[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
                float F(int i) => float.Parse(a[i], System.Globalization.CultureInfo.InvariantCulture);
                try
                {
                    switch (w[0])
                    {
                        case "": break;
                        case "click": Click(F(0), F(1)); break;
                        case "drag": Drag(F(0), F(1), F(2), F(3)); break;
                        case "key": Key(Enum.Parse<KeyCode>(a[0], true)); break;
                        case "type": Type(w.Length > 1 ? w[1] : string.Empty); break;
                        case "wait": Wait(F(0)); break;
                        case "show": Console.Write(Show()); break;
                        default: Console.WriteLine("unknown command: " + w[0]); break;
                    }
                }
                catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
                {
                    Console.WriteLine("bad command: " + line);
                }
            }
        }
    }
}
