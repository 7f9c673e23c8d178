// Stand-in for the Unity engine's object model and player loop: objects, components, messages, coroutines, time.
// Not the engine: it plays its part plainly so that the game's scripts run as Unity runs them (see README.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        /// <summary>
        /// Gives the bare name here; Unity's ToString adds the type in parentheses, as "Player
        /// (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() => name;

        public static void Destroy(Object o, float t = 0f)
        {
            if (o) Engine.destroyQueue.Add((o, Time.time + t));
        }

        public static void DontDestroyOnLoad(Object o)
        {
            GameObject go = o as GameObject ?? (o as Component)?.gameObject;
            // A child object makes this stub keep its whole root; Unity accepts only root objects,
            // or components on them, and warns otherwise.
            if (go != null) go.transform.root.gameObject.keepOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            T clone = Clone(original, out GameObject go);
            go.transform.SetParent(parent, false);
            return Wake(clone, go);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Instantiate(original, position, rotation, null);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            T clone = Clone(original, out GameObject go);
            go.transform.SetParent(parent, false);
            go.transform.position = position;
            go.transform.rotation = rotation;
            return Wake(clone, go);
        }

        // Copies the object with its children and components; references inside point at the copy's own parts
        static T Clone<T>(T original, out GameObject go) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            go = CopyTree(source, map);
            go.name = source.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)).ToList())
            {
                CopyFields(pair.Key, pair.Value, map);
            }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf = source.activeSelf };
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component copy = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
                if (c is Behaviour b) ((Behaviour)copy).isEnabled = b.isEnabled;
                map[c] = copy;
            }
            foreach (Transform child in source.transform)
            {
                CopyTree(child.gameObject, map).transform.SetParent(go.transform, false);
            }
            return go;
        }

        // Game scripts keep what Unity serializes (public or [SerializeField] fields); the stand-ins keep all their state
        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            bool stub = from.GetType().Assembly == typeof(Object).Assembly;
            for (Type t = from.GetType(); t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute));
                    if ((stub || serialized) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                    {
                        f.SetValue(to, Remap(f.GetValue(from), map));
                    }
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mine) ? mine : value;
            if (value is Array a)
            {
                var copy = (Array)a.Clone();
                for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // A serializable class instance or other plain reference is shared with the original
            // here, while Unity's Instantiate gives the clone its own copy of serialized plain
            // classes.
            return value;
        }

        static T Wake<T>(T clone, GameObject go) where T : Object
        {
            if (go.activeInHierarchy) go.Activate();
            return clone;
        }
    }

    public class ScriptableObject : Object
    {
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => gameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
        public T GetComponentInParent<T>() => gameObject.GetComponentInParent<T>();

        // By type name, as Unity matches a script's class name (or a base class's, as "Renderer")
        public Component GetComponent(string type)
        {
            return gameObject.components.FirstOrDefault(c =>
            {
                for (Type t = c.GetType(); t != null; t = t.BaseType) if (t.Name == type) return true;
                return false;
            });
        }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true, awoken, started;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (awoken && gameObject.activeInHierarchy) Engine.Send(this, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Starts even on an inactive object here; Unity refuses with an error when the
            // GameObject is inactive.
            var co = new Coroutine { owner = this, root = routine };
            co.stack.Push(routine);
            Engine.coroutines.Add(co);
            co.Step();
            return co;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

        public Coroutine StartCoroutine(string methodName, object value)
        {
            MethodInfo m = Engine.Method(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            return StartCoroutine((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }));
        }

        public void StopCoroutine(IEnumerator routine) => Engine.coroutines.RemoveAll(c => c.root == routine);
        public void StopCoroutine(Coroutine routine) => Engine.coroutines.Remove(routine);
        public void StopAllCoroutines() => Engine.coroutines.RemoveAll(c => c.owner == this);

        /// <summary>
        /// Runs as a coroutine of this script here, so StopAllCoroutines cancels it, which Unity's
        /// StopAllCoroutines does not do to an Invoke.
        /// </summary>
        public void Invoke(string methodName, float time) => StartCoroutine(Invoked(methodName, time));

        IEnumerator Invoked(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keepOnLoad, prefab;
        /// <summary>
        /// Any string is accepted here; Unity throws when a tag not defined in the project's tag
        /// list is set.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        // The stand-in holds one scene at a time; the objects kept on load go along with it
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();
        internal bool IsPrefab => transform.root.gameObject.prefab;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            if (was) Engine.ForTree(this, g => g.Deactivate());
            activeSelf = value;
            if (activeInHierarchy) Activate();
        }

        public T AddComponent<T>() where T : Component
        {
            var c = (T)Attach((Component)Activator.CreateInstance(typeof(T), true));
            Serialized(c);
            if (activeInHierarchy && !IsPrefab && !Engine.building) Engine.Wake(c);
            return c;
        }

        // As Unity's serializer leaves them: a script's lists, arrays and serializable classes are never null
        static void Serialized(Component c)
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
            {
                Type t = f.FieldType;
                if (f.GetValue(c) != null || typeof(Object).IsAssignableFrom(t)) continue;
                if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsValueType && t != typeof(string)) f.SetValue(c, Activator.CreateInstance(t));
            }
        }

        internal Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        // Awake and OnEnable of every behaviour in the tree that has just become active
        internal void Activate()
        {
            if (IsPrefab || Engine.building) return;
            foreach (GameObject g in Engine.Tree(this).Where(g => g.activeInHierarchy).ToList())
            {
                foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Engine.Wake(b);
            }
        }

        void Deactivate()
        {
            if (!activeInHierarchy) return;
            foreach (Behaviour b in components.OfType<Behaviour>().Where(b => b.awoken && b.isEnabled).ToList()) Engine.Send(b, "OnDisable");
            Engine.coroutines.RemoveAll(c => c.owner.gameObject == this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>(bool includeInactive = false) => GetComponentsInChildren<T>(includeInactive).FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return Engine.Tree(this).Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToArray();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default;
        }

        /// <summary>
        /// Matches the whole name only; Unity also reads a name containing "/" as a path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Engine.Live().FirstOrDefault(g => g.name == name);
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Live().Where(g => g.tag == tag).ToArray();
    }

    public class Transform : Component, IEnumerable
    {
        Vector3 localPos, scale = new Vector3(1, 1, 1);
        Quaternion localRot = Quaternion.identity;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        public Transform parent { get => parentTransform; set => SetParent(value); }
        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        public Vector3 localPosition { get => localPos; set => localPos = value; }
        public Quaternion localRotation { get => localRot; set => localRot = value; }
        public Vector3 localScale { get => scale; set => scale = value; }

        public Vector3 lossyScale => parentTransform == null ? scale : Multiply(parentTransform.lossyScale, scale);

        public Vector3 position
        {
            get => parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * Multiply(parentTransform.lossyScale, localPos);
            set => localPos = parentTransform == null ? value : Divide(Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRot : parentTransform.rotation * localRot;
            set => localRot = parentTransform == null ? value : Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value.x, value.y, value.z); }
        public Vector3 forward => rotation * new Vector3(0, 0, 1);

        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Vector3 p = position;
            Quaternion r = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = newParent;
            newParent?.children.Add(this);
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
            }
        }

        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);
        public void Rotate(float x, float y, float z) => localRotation = localRot * Quaternion.Euler(x, y, z);
        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition != position) rotation = Quaternion.LookRotation(worldPosition - position);
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }

        static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
        static Vector3 Divide(Vector3 v, Vector3 s) => new Vector3(v.x / s.x, v.y / s.y, v.z / s.z);
        static Vector3 Multiply(Vector3 v, Vector3 s) => new Vector3(v.x * s.x, v.y * s.y, v.z * s.z);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static int frameCount { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator root;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingFor;
        internal float resumeAt;
        internal int yieldFrame;

        internal bool Done => stack.Count == 0;

        // Runs the routine to its next yield; nested routines run inside it
        internal void Step()
        {
            while (stack.Count > 0)
            {
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.LogException(e);
                    stack.Clear();
                    break;
                }
                if (!more)
                {
                    stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    stack.Push(nested);
                    continue;
                }
                waitingFor = top.Current;
                yieldFrame = Time.frameCount;
                if (waitingFor is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
            Engine.coroutines.Remove(this);
        }

        internal bool Ready(bool endOfFrame)
        {
            switch (waitingFor)
            {
                case WaitForEndOfFrame _: return endOfFrame;
                case WaitForSeconds _: return !endOfFrame && Time.time >= resumeAt;
                case AsyncOperation op: return !endOfFrame && op.isDone;
                case Coroutine other: return !endOfFrame && other.Done;
                default: return !endOfFrame && yieldFrame < Time.frameCount;
            }
        }
    }

    // The host's side of the engine: the player loop, building scenes, prefabs and a fresh world for each run
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        internal static bool building;
        static readonly List<Behaviour> toWake = new List<Behaviour>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static float fixedTime;

        // Every exception a script threw in a message, coroutine or handler, as Unity's console shows them
        public static readonly List<Exception> exceptions = new List<Exception>();

        // A fresh world: the scene is unloaded and every object of the last one is destroyed, as when the game quits
        public static void Reset()
        {
            SceneManagement.SceneManager.Reset();
            foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) Remove(g);
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            exceptions.Clear();
            Physics.Reset();
            Time.time = Time.deltaTime = fixedTime = 0f;
            Time.timeScale = 1f;
            Time.frameCount = 0;
        }

        // A GameObject kept as an asset: it is not in the scene and none of its scripts run until it is instantiated
        public static GameObject Prefab(string name) => new GameObject(name) { prefab = true };

        // Builds objects as a scene holds them: every Awake and OnEnable runs once all are built and wired
        public static void Build(Action build)
        {
            bool outer = !building;
            var before = new HashSet<GameObject>(objects);
            building = true;
            try
            {
                build();
            }
            finally
            {
                if (outer)
                {
                    building = false;
                    foreach (GameObject g in objects.Where(g => g.transform.parent == null && g.activeSelf && !before.Contains(g)).ToList()) g.Activate();
                }
            }
        }

        // Runs the player loop for a number of frames of the given length in seconds
        public static void Run(int frames, float frameTime = 1f / 60f)
        {
            for (int i = 0; i < frames; i++) Frame(frameTime);
        }

        static void Frame(float frameTime)
        {
            Time.frameCount++;
            float dt = frameTime * Time.timeScale;
            Time.deltaTime = Time.fixedDeltaTime;
            // Every fixed step owed runs here with no cap, and Time.time still holds the last
            // frame's value during FixedUpdate; Unity limits a frame's catch-up through
            // Time.maximumDeltaTime and returns Time.fixedTime inside FixedUpdate.
            for (fixedTime += dt; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
            {
                Starts();
                Broadcast("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Time.deltaTime = dt;
            Time.time += dt;
            Starts();
            Broadcast("Update");
            Resume(false);
            Broadcast("LateUpdate");
            Resume(true);
            foreach (var d in destroyQueue.Where(d => d.at <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                Remove(d.obj);
            }
            SceneManagement.SceneManager.EndOfFrame();
        }

        static void Starts()
        {
            foreach (Behaviour b in Behaviours().Where(b => !b.started).ToList())
            {
                b.started = true;
                Send(b, "Start");
            }
        }

        // Update, LateUpdate and FixedUpdate reach a script only after its Start, as in Unity
        static void Broadcast(string message)
        {
            foreach (Behaviour b in Behaviours().ToList())
            {
                if (Running(b) && b.started) Send(b, message);
            }
        }

        static void Resume(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (coroutines.Contains(co) && co.Ready(endOfFrame)) co.Step();
            }
        }

        static bool Running(Behaviour b) => !b.destroyed && b.awoken && b.isEnabled && b.gameObject.activeInHierarchy;
        static IEnumerable<Behaviour> Behaviours() => Live().SelectMany(g => g.components.OfType<Behaviour>()).Where(Running);
        internal static IEnumerable<GameObject> Live() => objects.Where(g => !g.IsPrefab && g.activeInHierarchy);

        internal static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform)
            {
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
            }
        }

        internal static void ForTree(GameObject root, Action<GameObject> action)
        {
            foreach (GameObject g in Tree(root).ToList()) action(g);
        }

        internal static void Wake(Component c)
        {
            if (!(c is Behaviour b)) return;
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.isEnabled && !b.destroyed) Send(b, "OnEnable");
        }

        // Destroys an object with its children, or a component: OnDisable and OnDestroy, then it compares equal to null
        internal static void Remove(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                go.SetActive(false);
                foreach (GameObject g in Tree(go).ToList())
                {
                    foreach (Component c in g.components.ToList()) Remove(c);
                    g.destroyed = true;
                    objects.Remove(g);
                }
                go.transform.SetParent(null);
                return;
            }
            if (o is Component comp)
            {
                if (comp is Behaviour b && b.awoken)
                {
                    if (b.isEnabled && comp.gameObject.activeInHierarchy) Send(b, "OnDisable");
                    Send(b, "OnDestroy");
                }
                coroutines.RemoveAll(co => co.owner == comp);
                if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
            }
            o.destroyed = true;
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == name);
            }
            return methods[(type, name)] = found;
        }

        // Calls a message on a script if its class has it; an exception is logged and the frame goes on
        public static void Send(Behaviour b, string message, object argument = null)
        {
            MethodInfo m = Method(b.GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
                if (result is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                LogException(e.InnerException);
            }
        }

        // The console collapses an error that repeats, as Unity's Collapse does: each is printed once
        internal static void LogException(Exception e)
        {
            exceptions.Add(e);
            if (exceptions.Count(x => x.GetType() == e.GetType() && x.TargetSite == e.TargetSite) == 1) Debug.LogError(e.ToString());
        }
    }
}
