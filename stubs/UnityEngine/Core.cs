// Stand-in for the Unity engine (UnityEngine): objects, game objects, transforms, behaviours and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name = string.Empty;
        internal bool destroyed;

        static bool IsNull(Object o) => o is null || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object o) => o is Object u ? this == u : o is null && IsNull(this);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj) && !Host.toDestroy.Contains(obj)) Host.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            // Marks the root of the hierarchy. Unity instead works only on root objects and warns
            // for a child.
            if (go) go.transform.root.gameObject.keepOnLoad = true;
        }

        /// <summary>The scripts instantiate prefabs, which are game objects.</summary>
        public static T Instantiate<T>(T original) where T : Object => (T)(Object)(original as GameObject).Clone();

        public static T FindObjectOfType<T>() where T : Object =>
            Host.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf_ = true, keepOnLoad, isAsset;
        public int layer;
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf_ && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes here. Unity also calls OnEnable and OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf_ = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            c.name = name;
            components.Add(c);
            c.OnAdded();
            if (c is MonoBehaviour mb && !isAsset)
            {
                if (Host.building) Host.pendingAwake.Add(mb);
                else mb.RunAwake();
            }
            return c;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(Type t) => components.FirstOrDefault(t.IsInstanceOfType);
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
        /// <summary>
        /// Inactive children are included here, unlike Unity, which leaves them out unless
        /// includeInactive is true.
        /// </summary>
        public T[] GetComponentsInChildren<T>() where T : class => Hierarchy().SelectMany(g => g.components).OfType<T>().ToArray();

        internal IEnumerable<GameObject> Hierarchy()
        {
            yield return this;
            foreach (Transform child in transform.children.ToArray())
                foreach (GameObject g in child.gameObject.Hierarchy()) yield return g;
        }

        /// <summary>
        /// Only an exact name is matched here. Unity also accepts a path with "/" separators.
        /// </summary>
        public static GameObject Find(string name) =>
            Host.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy && !g.destroyed);

        /// <summary>
        /// The options argument is ignored, so a missing receiver passes silently. Unity logs an
        /// error when RequireReceiver finds none.
        /// </summary>
        public void BroadcastMessage(string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (MonoBehaviour mb in GetComponentsInChildren<MonoBehaviour>())
                mb.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null)
                  ?.Invoke(mb, null);
        }

        /// <summary>Clones the hierarchy; fields of the game's scripts that point inside it are pointed at the clones.</summary>
        internal GameObject Clone()
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneInto(null, map);
            root.name = name + "(Clone)";
            foreach (var pair in map)
            {
                if (!(pair.Value is Component c)) continue;
                for (Type t = c.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object mapped)) f.SetValue(c, mapped);
            }
            foreach (var mb in map.Values.OfType<MonoBehaviour>().ToList()) mb.RunAwake();
            return root;
        }

        GameObject CloneInto(Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(name) { layer = layer, tag = tag, activeSelf_ = activeSelf_ };
            map[this] = go;
            Transform t = go.transform, src = transform;
            map[src] = t;
            t.localPosition_ = src.localPosition_;
            t.localScale = src.localScale;
            t.rotation = src.rotation;
            if (parent != null) { t.parent_ = parent; parent.children.Add(t); }
            foreach (Component c in components.Skip(1))
            {
                var copy = c.CloneFor(go);
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.children) child.gameObject.CloneInto(t, map);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        internal virtual void OnAdded() { }

        internal virtual Component CloneFor(GameObject go)
        {
            var c = (Component)MemberwiseClone();
            c.gameObject = go;
            return c;
        }

        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>() where T : class => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        internal Transform parent_;
        internal Vector3 localPosition_;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 lossyScale => parent_ is null ? localScale : Vector3.Scale(parent_.lossyScale, localScale);

        public Vector3 localPosition { get => localPosition_; set => localPosition_ = value; }

        /// <summary>
        /// Rotation is ignored in this stub: world position comes from the parents' positions and
        /// scales only, unlike Unity.
        /// </summary>
        public Vector3 position
        {
            get => parent_ is null ? localPosition_ : parent_.position + Vector3.Scale(parent_.lossyScale, localPosition_);
            set
            {
                if (parent_ is null) { localPosition_ = value; return; }
                Vector3 s = parent_.lossyScale, d = value - parent_.position;
                localPosition_ = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
            }
        }

        /// <summary>Setting it keeps the world position and scale, as in Unity.</summary>
        public Transform parent
        {
            get => parent_;
            set
            {
                Vector3 world = position, scale = lossyScale;
                parent_?.children.Remove(this);
                parent_ = value;
                value?.children.Add(this);
                if (value != null)
                {
                    Vector3 ps = value.lossyScale;
                    localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
                }
                else localScale = scale;
                position = world;
            }
        }

        public Transform root => parent_ is null ? this : parent_.root;
        /// <summary>
        /// Only a direct child's exact name is matched here. Unity also follows a "/" path.
        /// </summary>
        public Transform Find(string childName) => children.FirstOrDefault(c => c.gameObject.name == childName);

        internal override Component CloneFor(GameObject go) => throw new InvalidOperationException();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal double resumeAt;
        internal long lastStep = Time.frames;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        internal bool Ready()
        {
            switch (waitingFor)
            {
                case WaitForSeconds _: return Time.timeDouble >= resumeAt - 1e-6;
                case Coroutine c: return c.done;
                case WWW w: return w.isDone;
                default: return true;
            }
        }

        /// <summary>Runs until the next yield that waits.</summary>
        internal void Step()
        {
            while (stack.Count > 0)
            {
                // Coroutines stop here only when the owner or its game object is destroyed. Unity
                // also stops them when the game object is deactivated.
                if (owner.destroyed || owner.gameObject.destroyed) { done = true; return; }
                IEnumerator top = stack.Peek();
                if (!top.MoveNext()) { stack.Pop(); continue; }
                object y = top.Current;
                waitingFor = y;
                if (y is IEnumerator nested) { stack.Push(nested); continue; }
                if (y is WaitForSeconds ws) resumeAt = Time.timeDouble + ws.seconds;
                return;
            }
            done = true;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        internal List<Coroutine> coroutines = new List<Coroutine>();

        internal override Component CloneFor(GameObject go)
        {
            var c = (MonoBehaviour)base.CloneFor(go);
            c.awoken = c.started = false;
            c.coroutines = new List<Coroutine>();
            return c;
        }

        internal void RunAwake()
        {
            if (awoken) return;
            awoken = true;
            Host.Call(this, "Awake");
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            co.Step();
            return co;
        }

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in coroutines) c.done = true;
            coroutines.Clear();
        }

        public static void print(object message) => Debug.Log(message);
    }
}
