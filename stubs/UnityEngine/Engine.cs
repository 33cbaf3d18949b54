// Stand-in for the Unity engine (UnityEngine): camera, sprites, 2D physics, assets, audio, settings and the web request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum RuntimePlatform { LinuxPlayer, WindowsPlayer, OSXPlayer, Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum SystemLanguage { English, Portuguese, Spanish }
    public enum KeyCode { Escape, Home, Menu }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        /// <summary>1280x800; a test's own call may set another.</summary>
        public static int width = 1280, height = 800;
        public static int sleepTimeout;
    }

    public static class Time
    {
        internal static long frames;
        /// <summary>
        /// A fixed 1/30 second per frame, unlike Unity, which measures each frame's real duration.
        /// </summary>
        public static float deltaTime => 1f / 30f;
        internal static double timeDouble => frames / 30.0;
        public static float time => (float)timeDouble;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(message?.ToString() ?? "Null");
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5;
        public Color backgroundColor;

        public static Camera main =>
            Host.objects.Where(g => g.tag == "MainCamera" && g.activeInHierarchy && !g.destroyed)
                .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        float UnitsPerPixel => 2 * orthographicSize / Screen.height;

        /// <summary>
        /// Always uses orthographic math and ignores the orthographic flag and the camera's
        /// rotation, unlike Unity's projection.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
        }

        public Vector3 ViewportToScreenPoint(Vector3 p) => new Vector3(p.x * Screen.width, p.y * Screen.height, p.z);
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>In pixels from the rect's bottom-left, as in Unity.</summary>
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) =>
            new Sprite { texture = texture, rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), name = texture.name };

        /// <summary>Centre and size in local units.</summary>
        internal Bounds LocalBounds => new Bounds(
            new Vector3((rect.width / 2 - pivot.x) / 100, (rect.height / 2 - pivot.y) / 100, 0),
            new Vector3(rect.width / 100, rect.height / 100, 0));
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;

        public Bounds bounds
        {
            get
            {
                if (sprite == null) return new Bounds(transform.position, Vector3.zero);
                Bounds b = sprite.LocalBounds;
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(b.center, s), new Vector3(b.size.x * Math.Abs(s.x), b.size.y * Math.Abs(s.y), 0));
            }
        }
    }

    public class Collider2D : Behaviour
    {
        public Vector2 offset;

        internal virtual Bounds WorldBounds => new Bounds(transform.position, Vector3.zero);

        public bool OverlapPoint(Vector2 point)
        {
            Bounds b = WorldBounds;
            return point.x >= b.min.x && point.x <= b.max.x && point.y >= b.min.y && point.y <= b.max.y;
        }
    }

    /// <summary>Added to a sprite, it takes the sprite's size and centre.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override void OnAdded()
        {
            Sprite s = GetComponent<SpriteRenderer>()?.sprite;
            if (s == null) return;
            offset = s.LocalBounds.center;
            size = s.LocalBounds.size;
        }

        internal override Bounds WorldBounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return new Bounds(transform.position + Vector3.Scale(offset, s), new Vector3(size.x * Math.Abs(s.x), size.y * Math.Abs(s.y), 0));
            }
        }
    }

    public static class Physics2D
    {
        /// <summary>Over the active colliders; the one nearest the camera first.</summary>
        public static Collider2D OverlapPoint(Vector2 point, int layerMask = -5)
        {
            return Host.objects.Where(g => g.activeInHierarchy && !g.destroyed && (layerMask & (1 << g.layer)) != 0)
                .SelectMany(g => g.GetComponents<Collider2D>())
                .Where(c => c.enabled && c.OverlapPoint(point))
                .OrderBy(c => c.transform.position.z).FirstOrDefault();
        }
    }

    public static class LayerMask
    {
        internal static readonly string[] names = new string[32];

        static LayerMask()
        {
            names[0] = "Default"; names[1] = "TransparentFX"; names[2] = "Ignore Raycast"; names[4] = "Water"; names[5] = "UI";
        }

        public static int NameToLayer(string name) => Array.IndexOf(names, name);

        /// <summary>Stand-in's own: what the project's settings would name.</summary>
        public static void SetLayerName(int layer, string name) => names[layer] = name;
    }

    /// <summary>In memory for one run of the program.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void Save() { }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>
        /// The key holds the exact type name, so asking for a base type such as Object or Texture
        /// for a registered Texture2D gives null here. Unity returns assets of derived types as
        /// well.
        /// </summary>
        public static Object Load(string path, Type type) =>
            assets.TryGetValue(path + "|" + type.Name, out Object o) ? o : null;

        /// <summary>Stand-in's own: the start registers an asset. A game object becomes a prefab, outside the scene.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go)
                foreach (GameObject g in go.Hierarchy())
                {
                    g.isAsset = true;
                    Host.objects.Remove(g);
                    Host.pendingAwake.RemoveAll(m => m.gameObject == g);
                }
            assets[path + "|" + asset.GetType().Name] = asset;
        }

        /// <summary>
        /// Does nothing here, and returns nothing where Unity returns an operation to wait on.
        /// </summary>
        public static void UnloadUnusedAssets() { }
    }

    public static class Application
    {
        /// <summary>
        /// Fixed values here; Unity reports the real platform and system language.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        /// <summary>NotReachable; a test's own call may set another.</summary>
        public static NetworkReachability internetReachability { get; set; }
        public static SystemLanguage systemLanguage => SystemLanguage.Portuguese;

        /// <summary>At the end of the frame.</summary>
        public static void LoadLevel(int index) => Host.pendingLoad = index;
        /// <summary>
        /// An unknown name stores index -1 here, where Unity logs an error that the level cannot be
        /// loaded.
        /// </summary>
        public static void LoadLevel(string name) => Host.pendingLoad = Host.scenes.FindIndex(s => s.name == name);
        public static void Quit() => Host.quitRequested = true;
    }

    public class AudioClip : Object
    {
        public float length;
        /// <summary>Stand-in's own: a clip of a given name and length.</summary>
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        double endsAt = -1;

        public bool isPlaying => clip != null && (loop ? endsAt >= 0 : Time.timeDouble < endsAt);

        public void Play()
        {
            if (clip == null) return;
            endsAt = Time.timeDouble + clip.length;
            Host.Print("audio: " + clip.name);
        }

        public void Stop() => endsAt = -1;

        public void PlayOneShot(AudioClip oneShot)
        {
            if (oneShot != null) Host.Print("audio: " + oneShot.name);
        }
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
        public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
    }

    /// <summary>A POST of the form's fields through HttpClient, which honours HTTP_PROXY. The host lets
    /// every request finish before the next frame, so runs repeat themselves.</summary>
    public class WWW
    {
        internal static readonly List<WWW> pending = new List<WWW>();
        readonly Task task;
        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }
        public bool isDone => task.IsCompleted;

        public WWW(string url, WWWForm form)
        {
            task = Send(url, form);
            pending.Add(this);
        }

        async Task Send(string url, WWWForm form)
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                HttpResponseMessage r = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)).ConfigureAwait(false);
                string body = await r.Content.ReadAsStringAsync().ConfigureAwait(false);
                if (r.IsSuccessStatusCode) text = body;
                else error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }

        internal static void FinishAll()
        {
            foreach (WWW w in pending) w.task.Wait();
            pending.Clear();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Stand-in's own marker: the scripts only name this namespace.</summary>
    internal static class SceneManagementNamespace { }
}
