// Stand-in for the Unity engine's core, written from what src/ calls: objects and components,
// the scene, Instantiate/Destroy, the frame loop with coroutines, and scene loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        // Copies the object with its children and components; references inside the copy point at the copies.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<object, object>();
            void Copy(GameObject g)
            {
                map[g] = g.MemberwiseClone();
                foreach (var c in g.components) map[c] = c.MemberwiseClone();
                foreach (var t in g.transform.children) Copy(t.gameObject);
            }
            Copy(original);
            foreach (var o in map.Values)
                for (var type = o.GetType(); type != typeof(object); type = type.BaseType)
                    foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        f.SetValue(o, Remap(f.GetValue(o), map));
            var clone = (GameObject)map[original];
            clone.name += "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.Add(clone);
            Engine.Wake(clone);
            return clone;
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value != null && map.TryGetValue(value, out var copy)) return copy;
            if (value is Array array)
            {
                var a = (Array)array.Clone();
                for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
                return a;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var l = (IList)Activator.CreateInstance(value.GetType());
                foreach (var item in list) l.Add(Remap(item, map));
                return l;
            }
            return value;
        }

        /// <summary>
        /// Unlike Unity, which delays destruction until after the current frame's Update loop, this
        /// stub destroys at once, so the object tests false and leaves the scene immediately.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)o;
            g.transform.parent?.children.Remove(g.transform);
            Engine.Remove(g);
        }

        public static T FindObjectOfType<T>() where T : Component =>
            Engine.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

        public static void DontDestroyOnLoad(GameObject g) => g.keep = true;
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        internal bool keep, inScene;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unlike Unity, which runs Awake as soon as a component is added to an active object, this
        /// stub calls no Awake here. Awake comes only from Engine.Wake, on scene load, Instantiate
        /// or SetActive.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Only Awake is sent on activation. Unlike Unity, this stub never calls OnEnable or
        /// OnDisable.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (inScene && activeInHierarchy) Engine.Wake(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>()
        {
            var found = new List<T>();
            void Collect(GameObject g)
            {
                if (!g.activeSelf) return;
                found.AddRange(g.components.OfType<T>());
                foreach (var t in g.transform.children) Collect(t.gameObject);
            }
            Collect(gameObject);
            return found.ToArray();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(string methodName, object value = null) =>
            Engine.StartRoutine(this, (IEnumerator)Engine.Call(this, methodName, value == null ? new object[0] : new[] { value }));
    }

    public class Transform : Component
    {
        Transform _parent;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation;

        public Vector3 position
        {
            // Unlike Unity, this stub adds only the parent's position and ignores the parents'
            // rotation and scale.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent { get => _parent; set => SetParent(value); }

        public void SetParent(Transform p)
        {
            var world = position;
            _parent?.children.Remove(this);
            _parent = p;
            p?.children.Add(this);
            position = world;
        }

        public Vector3 up => new Vector3(-(float)Math.Sin(rotation.eulerAngles.z * Math.PI / 180), (float)Math.Cos(rotation.eulerAngles.z * Math.PI / 180), 0);

        public void Rotate(float x, float y, float z) => rotation.eulerAngles += new Vector3(x, y, z);

        /// <summary>
        /// Unlike Unity, this stub matches only a direct child's exact name, so a path with "/"
        /// finds nothing.
        /// </summary>
        public Transform Find(string n) => children.FirstOrDefault(c => c.name == n);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    // The host's side of the stand-in: the scene's objects and the frame loop.
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public float wait;
        }

        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        internal static void Add(GameObject g)
        {
            g.inScene = true;
            scene.Add(g);
            foreach (var t in g.transform.children) Add(t.gameObject);
        }

        internal static void Remove(GameObject g)
        {
            g.destroyed = true;
            g.inScene = false;
            scene.Remove(g);
            foreach (var c in g.components) c.destroyed = true;
            foreach (var t in g.transform.children) Remove(t.gameObject);
        }

        // Awake on the active components below g that have not had it yet.
        internal static void Wake(GameObject g)
        {
            if (!g.activeSelf) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                if (!b.awoken)
                {
                    b.awoken = true;
                    Call(b, "Awake");
                }
            foreach (var t in g.transform.children.ToArray()) Wake(t.gameObject);
        }

        internal static object Call(Component c, string method, params object[] args)
        {
            var key = (c.GetType(), method);
            if (!methods.TryGetValue(key, out var m))
                methods[key] = m = key.Item1.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null);
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            var r = new Routine { owner = owner, steps = steps };
            routines.Add(r);
            Resume(r);
        }

        // Runs a coroutine to its next yield; WaitForSeconds counts down in scaled time.
        static void Resume(Routine r)
        {
            if (r.steps.MoveNext()) r.wait = (r.steps.Current as WaitForSeconds)?.seconds ?? 0;
            else routines.Remove(r);
        }

        // Calls the method on the enabled components of active objects, each after its Start.
        static void Send(string method)
        {
            foreach (var b in scene.ToArray().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
                if (b && b.enabled && b.gameObject.activeInHierarchy)
                {
                    if (!b.started)
                    {
                        b.started = true;
                        Call(b, "Start");
                    }
                    if (method != null) Call(b, method);
                }
        }

        // Runs the game for the given seconds in frames of 1/60 s.
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds * 60); n > 0; n--)
            {
                Time.unscaledDeltaTime = 1 / 60f;
                Send(null);
                Time.deltaTime = 0.02f;
                for (fixedTime += Time.unscaledDeltaTime * Time.timeScale; fixedTime >= 0.02f; fixedTime -= 0.02f)
                {
                    Send("FixedUpdate");
                    Physics2D.Step();
                }
                Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
                Send("Update");
                foreach (var r in routines.ToArray())
                    if (!r.owner || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                    else if ((r.wait -= Time.deltaTime) <= 0) Resume(r);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Stand-in only: the host registers the builder of each scene under its name.
        public static readonly Dictionary<string, Func<IEnumerable<GameObject>>> builders = new Dictionary<string, Func<IEnumerable<GameObject>>>();

        /// <summary>
        /// Unlike Unity, which completes LoadScene in the next frame, this stub replaces the scene
        /// at once.
        /// </summary>
        public static void LoadScene(string name)
        {
            foreach (var g in Engine.scene.ToArray())
                if (!g.keep && g.transform.parent == null) Object.Destroy(g);
            var roots = builders[name]().ToArray();
            foreach (var g in roots) Engine.Add(g);
            foreach (var g in roots) Engine.Wake(g);
        }
    }
}
