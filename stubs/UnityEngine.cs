// Stand-in for the Unity engine (UnityEngine), which cannot be had here. It holds the members
// that the game's scripts call, and runs them as Unity does where the scripts depend on it: a
// tree of GameObjects with components, the script messages, activation, destruction, cloning,
// Resources, PlayerPrefs, a clock and input stepped by the host (EngineHost), animator clips and
// coroutines. Nothing is drawn or played aloud.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the scene as root GameObjects in EngineHost.roots, each owning a component list whose
    /// first entry is its Transform, with child trees linked through Transform.children. Behaviours
    /// join EngineHost.behaviours when added or cloned. After any parenting or activation change,
    /// GameObject.UpdateActivation walks the tree and sends Awake, OnEnable and OnDisable through
    /// Behaviour.ActiveChanged. Nothing advances by itself: each EngineHost.Step call runs one
    /// frame on the host's delta. It sends Start, Update and LateUpdate by reflection, resumes
    /// coroutines, advances animators and applies due destroys. Reset clears the scene and engine
    /// state between runs.
    /// </summary>
    public class Object
    {
        private static int nextId;
        private readonly int id = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; }

        internal Object CloneShallow()
        {
            return (Object)MemberwiseClone();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed;
            bool bNull = (object)b == null || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return (object)o != null && !o.destroyed;
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && destroyed;
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().Name + ")";
        }

        public static void Destroy(Object obj, float t = 0)
        {
            EngineHost.ScheduleDestroy(obj, t);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component)?.gameObject;
            GameObject clone = source.CloneTree(null);
            clone.name = source.name + "(Clone)";
            clone.inScene = true;
            EngineHost.roots.Add(clone);
            clone.UpdateActivation();
            if (original is Component c)
            {
                return (T)(Object)clone.components[source.components.IndexOf(c)];
            }
            return (T)(Object)clone;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private readonly Transform _transform;
        private bool _activeSelf = true;
        internal bool inScene = true;
        private bool wasActive;

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            // Every object made with new GameObject gets a RectTransform here, while Unity gives
            // it a plain Transform, so a cast to RectTransform that would fail in Unity succeeds
            // here.
            _transform = new RectTransform();
            Attach(_transform);
            EngineHost.roots.Add(this);
            wasActive = true;
        }

        private GameObject(string name, Transform transform)
        {
            this.name = name;
            _transform = transform;
            Attach(_transform);
        }

        private void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public Transform transform
        {
            get { return _transform; }
        }

        public bool activeSelf
        {
            get { return _activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (!_activeSelf || destroyed)
                {
                    return false;
                }
                Transform parent = _transform.parent;
                return (object)parent == null ? inScene : parent.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf != value)
            {
                _activeSelf = value;
                UpdateActivation();
            }
        }

        // Sends Awake, OnEnable and OnDisable to the tree below after its active state may have
        // changed, as Unity does.
        internal void UpdateActivation()
        {
            bool active = activeInHierarchy;
            if (active != wasActive)
            {
                wasActive = active;
                foreach (Component c in components.ToList())
                {
                    if (c is Behaviour b)
                    {
                        b.ActiveChanged(active);
                    }
                }
            }
            foreach (Transform child in _transform.children.ToList())
            {
                child.gameObject.UpdateActivation();
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            Attach(component);
            if (component is Behaviour b)
            {
                EngineHost.behaviours.Add(b);
                if (wasActive)
                {
                    b.ActiveChanged(true);
                }
            }
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T t)
                {
                    return t;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> list = new List<T>();
            CollectInChildren(list, includeInactive);
            return list.ToArray();
        }

        private void CollectInChildren<T>(List<T> list, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            list.AddRange(GetComponents<T>());
            foreach (Transform child in _transform.children)
            {
                child.gameObject.CollectInChildren(list, includeInactive);
            }
        }

        internal GameObject CloneTree(Transform parent)
        {
            Transform t = (Transform)_transform.CloneShallow();
            t.children = new List<Transform>();
            t.parentTransform = parent;
            GameObject clone = new GameObject(name, t);
            clone._activeSelf = _activeSelf;
            clone.inScene = false;
            if ((object)parent != null)
            {
                parent.children.Add(t);
            }
            foreach (Component c in components)
            {
                if (c != _transform)
                {
                    // MemberwiseClone copies every field, private ones included, and leaves
                    // reference fields shared with the original. References into the copied tree
                    // still point at the original's objects. Unity's Instantiate copies only
                    // serialized fields and remaps references inside the copied hierarchy to the
                    // clone.
                    Component copy = (Component)c.CloneShallow();
                    copy.destroyed = false;
                    clone.Attach(copy);
                    if (copy is Behaviour b)
                    {
                        b.ResetMessages();
                        EngineHost.behaviours.Add(b);
                    }
                    copy.OnCloned();
                }
            }
            foreach (Transform child in _transform.children)
            {
                child.gameObject.CloneTree(t);
            }
            return clone;
        }

        internal void DestroyNow()
        {
            if (destroyed)
            {
                return;
            }
            foreach (Transform child in _transform.children.ToList())
            {
                child.gameObject.DestroyNow();
            }
            foreach (Component c in components.ToList())
            {
                if (c is Behaviour b)
                {
                    // Only OnDestroy is sent. Unity sends OnDisable before OnDestroy to an enabled
                    // behaviour on an active object, so cleanup kept in OnDisable does not run
                    // here.
                    b.SendDestroy();
                }
                c.destroyed = true;
            }
            destroyed = true;
            _transform.SetParent(null);
            EngineHost.roots.Remove(this);
        }

        public override string name { get; set; }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponents<T>()
        {
            return gameObject.GetComponents<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            return gameObject.GetComponentsInChildren<T>(includeInactive);
        }

        // Called on the copy that Instantiate makes, so that a component can drop what a clone
        // must not share.
        internal virtual void OnCloned()
        {
        }
    }

    public class Behaviour : Component
    {
        private bool _enabled = true;
        private bool awoken;
        private bool enableSent;
        internal bool started;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    if (gameObject != null && gameObject.activeInHierarchy)
                    {
                        SendEnable(value);
                    }
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get { return !destroyed && _enabled && gameObject.activeInHierarchy; }
        }

        internal void ResetMessages()
        {
            awoken = enableSent = started = false;
        }

        internal void ActiveChanged(bool active)
        {
            if (active && !awoken)
            {
                awoken = true;
                EngineHost.Send(this, "Awake");
            }
            if (_enabled && !destroyed)
            {
                SendEnable(active);
            }
        }

        private void SendEnable(bool value)
        {
            if (value && !enableSent)
            {
                enableSent = true;
                OnEngineEnable();
                EngineHost.Send(this, "OnEnable");
            }
            else if (!value && enableSent)
            {
                enableSent = false;
                EngineHost.Send(this, "OnDisable");
            }
        }

        internal virtual void OnEngineEnable()
        {
        }

        internal void SendDestroy()
        {
            if (awoken && !destroyed)
            {
                EngineHost.Send(this, "OnDestroy");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName)
        {
            MethodInfo method = EngineHost.FindMethod(GetType(), methodName);
            return StartCoroutine((IEnumerator)method.Invoke(this, null));
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // The first step runs even when the object is inactive, while Unity refuses to start a
            // coroutine on an inactive object and logs an error.
            Coroutine coroutine = new Coroutine(this, routine);
            EngineHost.coroutines.Add(coroutine);
            coroutine.MoveNext();
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal float waitUntil;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal void MoveNext()
        {
            if (!routine.MoveNext())
            {
                done = true;
                return;
            }
            // Anything yielded other than WaitForSeconds waits one frame, including null and
            // another Coroutine. In Unity, yielding a Coroutine waits until that coroutine
            // finishes.
            waitUntil = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get { return parentTransform; }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public Vector3 position
        {
            // Adds local positions up the parent chain and ignores the parents' rotation and
            // scale, which Unity applies in full.
            get { return (object)parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = (object)parentTransform == null ? value : value - parentTransform.position; }
        }

        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            Vector3 world = position;
            if ((object)parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            else
            {
                EngineHost.roots.Remove(gameObject);
            }
            parentTransform = parent;
            if ((object)parent != null)
            {
                parent.children.Add(this);
            }
            else if (!gameObject.destroyed && gameObject.inScene)
            {
                EngineHost.roots.Add(gameObject);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            gameObject.UpdateActivation();
        }

        public int GetSiblingIndex()
        {
            // A root always reports 0 here, where Unity gives its index among the scene's roots.
            // SetSiblingIndex below likewise does nothing for a root, though Unity reorders roots.
            return (object)parentTransform == null ? 0 : parentTransform.children.IndexOf(this);
        }

        public void SetSiblingIndex(int index)
        {
            if ((object)parentTransform != null)
            {
                List<Transform> list = parentTransform.children;
                list.Remove(this);
                list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
            }
        }

        public void SetAsFirstSibling()
        {
            SetSiblingIndex(0);
        }

        public void SetAsLastSibling()
        {
            SetSiblingIndex(int.MaxValue);
        }

        public void DetachChildren()
        {
            foreach (Transform child in children.ToList())
            {
                child.SetParent(null);
            }
        }

        public void Rotate(Vector3 eulers)
        {
            // Adds the Euler angles, while Unity composes the rotation as a quaternion in local
            // space, which can give other angles when more than one axis turns.
            rotation = new Quaternion(rotation.eulerAngles + eulers);
        }

        public Transform Find(string name)
        {
            // Matches direct children by name only, while Unity's Find also follows a path with
            // slashes.
            return children.FirstOrDefault(c => c.name == name);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        public Vector2 offsetMin;
        public Vector2 offsetMax;
    }

    public struct Quaternion
    {
        public Vector3 eulerAngles;

        public Quaternion(Vector3 eulerAngles)
        {
            this.eulerAngles = eulerAngles;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(Vector3.zero); }
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z = 0)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            return a + (b - a) * t;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public override bool Equals(object other) { return other is Vector3 v && this == v; }
        public override int GetHashCode() { return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2; }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public static float Distance(Vector2 a, Vector2 b)
        {
            return new Vector2(a.x - b.x, a.y - b.y).magnitude;
        }

        // The unsigned angle in degrees between the two directions, 0 when either is zero.
        public static float Angle(Vector2 from, Vector2 to)
        {
            float lengths = from.magnitude * to.magnitude;
            if (lengths < 1e-15f)
            {
                return 0;
            }
            float cos = Mathf.Clamp((from.x * to.x + from.y * to.y) / lengths, -1f, 1f);
            return (float)(Math.Acos(cos) * 180.0 / Math.PI);
        }

        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color yellow { get { return new Color(1, 0.92156863f, 0.015686275f); } }

        public static Color Lerp(Color a, Color b, float t)
        {
            t = Mathf.Clamp01(t);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }

        public static bool operator ==(Color x, Color y)
        {
            float dr = x.r - y.r, dg = x.g - y.g, db = x.b - y.b, da = x.a - y.a;
            return dr * dr + dg * dg + db * db + da * da < 1e-10f;
        }

        public static bool operator !=(Color x, Color y) { return !(x == y); }
        public override bool Equals(object other) { return other is Color c && this == c; }
        public override int GetHashCode() { return r.GetHashCode() ^ g.GetHashCode() << 2 ^ b.GetHashCode() >> 2 ^ a.GetHashCode() >> 1; }
        public override string ToString() { return "RGBA(" + r + ", " + g + ", " + b + ", " + a + ")"; }
    }

    public static class Mathf
    {
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        // The upper bound is excluded, as in Unity's integer Range.
        public static int Range(int min, int max)
        {
            return max <= min ? min : random.Next(min, max);
        }

        public static float Range(float min, float max)
        {
            // NextDouble stays below 1, so max itself is never returned, while Unity's float Range
            // includes both ends.
            return min + (float)random.NextDouble() * (max - min);
        }
    }

    public static class Time
    {
        public static float realtimeSinceStartup { get; internal set; }
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum KeyCode
    {
        None = 0,
        Escape = 27
    }

    public enum TextAnchor
    {
        LowerCenter = 7
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }
    }

    public class Camera : Behaviour
    {
        private static Camera _main;

        // One camera whose world space is screen space.
        public static Camera main
        {
            // Made on first use and never null, and ScreenToWorldPoint hands back its input
            // unchanged. Unity returns the enabled camera tagged MainCamera, or null, and maps
            // points through its projection.
            get { return _main ?? (_main = new Camera()); }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            EngineHost.Write("Log", message);
        }

        public static void LogWarning(object message)
        {
            EngineHost.Write("Warning", message);
        }

        public static void LogError(object message)
        {
            EngineHost.Write("Error", message);
        }

        public static void LogException(Exception exception)
        {
            EngineHost.Write("Exception", exception);
        }
    }

    public static class Application
    {
        public static void Quit()
        {
            // Unity's Quit writes no log line and is ignored in the editor. Here it only sets a
            // flag and logs, and the host decides whether to stop stepping.
            EngineHost.quitRequested = true;
            Debug.Log("Application.Quit");
        }
    }

    // Strings in memory; Save writes them to the file that the host chooses, and the first use
    // after the host names a file reads it back.
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;
        private static string _path;

        public static string path
        {
            get { return _path; }
            set
            {
                _path = value;
                values = null;
            }
        }

        private static Dictionary<string, string> store
        {
            get
            {
                if (values == null)
                {
                    values = _path != null && File.Exists(_path)
                        ? System.Text.Json.JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(_path))
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static bool HasKey(string key)
        {
            return store.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return store.TryGetValue(key, out string value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            store[key] = value;
        }

        public static void DeleteKey(string key)
        {
            store.Remove(key);
        }

        public static void Save()
        {
            // Nothing is written while no path is set, whereas Unity's Save always writes to its
            // own storage.
            if (_path != null)
            {
                File.WriteAllText(_path, System.Text.Json.JsonSerializer.Serialize(store));
            }
        }
    }

    // Text files come from the Resources folder beside the assembly; prefabs are engine assets
    // that the host registers.
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object
        {
            if (assets.TryGetValue(path, out Object asset))
            {
                return asset as T;
            }
            if (typeof(T) == typeof(TextAsset))
            {
                string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
                string file = Directory.Exists(folder)
                    ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault()
                    : null;
                if (file != null)
                {
                    return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileName(path) } as T;
                }
            }
            return null;
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public byte[] bytes { get; private set; }

        public string text
        {
            get { return System.Text.Encoding.UTF8.GetString(bytes); }
        }
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool mute;
        public bool loop;
        public int priority = 128;
        public bool isPlaying { get; private set; }
        // What was asked of the source, for the host to read; nothing is heard.
        public List<AudioClip> oneShots = new List<AudioClip>();

        public void Play()
        {
            // isPlaying stays true until Stop or Pause, since no clip time passes. In Unity it
            // turns false when a non-looping clip ends.
            isPlaying = clip != null;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Pause()
        {
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            oneShots.Add(clip);
        }

        internal override void OnCloned()
        {
            oneShots = new List<AudioClip>();
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
    }

    // Plays blank clips on the stand-in clock. A clip that reaches its end sends
    // OnAnimationComplete to the object's components that have it as a public method, as an
    // animation event does; a looping clip never ends.
    public class Animator : Behaviour
    {
        public float speed = 1f;
        // The state that plays whenever the object becomes active.
        public string defaultState;
        public string currentState { get; private set; }
        private float elapsed;

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f)
        {
            currentState = stateName;
            elapsed = normalizedTime * EngineHost.ClipLength(stateName);
        }

        internal override void OnEngineEnable()
        {
            if (defaultState != null)
            {
                Play(defaultState);
            }
        }

        internal void Advance(float dt)
        {
            if (currentState == null || !isActiveAndEnabled)
            {
                return;
            }
            float length = EngineHost.ClipLength(currentState);
            if (length <= 0)
            {
                return;
            }
            elapsed += dt * speed;
            if (elapsed >= length)
            {
                currentState = null;
                foreach (Component c in gameObject.GetComponents<Component>())
                {
                    MethodInfo method = c.GetType().GetMethod("OnAnimationComplete", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                    if (method != null)
                    {
                        EngineHost.Invoke(c, method, null);
                    }
                }
            }
        }
    }

    // The host's side of the engine: it steps frames, presses keys, moves the pointer, clicks
    // and drags objects, registers prefabs and clip lengths, and clears the scene between runs.
    public static class EngineHost
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, float> clipLengths = new Dictionary<string, float>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        private static readonly HashSet<KeyCode> keysForNextFrame = new HashSet<KeyCode>();

        public static readonly List<string> log = new List<string>();
        public static bool quitRequested;
        private const float defaultClipLength = 1f;
        public static bool echoLog = true;
        // Per-frame work of other stand-ins (the tweens), run after Update.
        public static event Action<float> frameUpdate;
        public static event Action reset;

        public static void Write(string kind, object message)
        {
            string line = kind + ": " + message;
            log.Add(line);
            if (echoLog)
            {
                Console.WriteLine(line);
            }
        }

        // A length of 0 makes a clip loop for ever.
        public static void SetClipLength(string clip, float seconds)
        {
            clipLengths[clip] = seconds;
        }

        internal static float ClipLength(string clip)
        {
            return clipLengths.TryGetValue(clip, out float length) ? length : defaultClipLength;
        }

        public static void RegisterAsset(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                roots.Remove(go);
                go.inScene = false;
                go.UpdateActivation();
            }
            Resources.assets[path] = asset;
        }

        public static GameObject Find(string path)
        {
            string[] names = path.Split('/');
            GameObject current = roots.FirstOrDefault(r => r.name == names[0]);
            for (int i = 1; i < names.Length && current != null; i++)
            {
                current = current.transform.Find(names[i])?.gameObject;
            }
            return current;
        }

        public static void PressKey(KeyCode key)
        {
            keysForNextFrame.Add(key);
        }

        public static void SetPointer(Vector3 position)
        {
            Input.mousePosition = position;
        }

        // One frame: Start for the scripts that have not started, Update, coroutines, the
        // stand-ins' own frame work, clips, LateUpdate, then the destroys that are due.
        public static void Step(float dt)
        {
            // deltaTime stays unscaled here, while Unity multiplies deltaTime by timeScale. The
            // scaled value goes only to Time.time, frameUpdate and the animators.
            Time.deltaTime = dt;
            Time.realtimeSinceStartup += dt;
            Time.time += dt * Time.timeScale;
            Input.keysDown.Clear();
            Input.keysDown.UnionWith(keysForNextFrame);
            keysForNextFrame.Clear();
            foreach (Behaviour b in behaviours.ToList())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            SendAll("Update");
            foreach (Coroutine c in coroutines.ToList())
            {
                // A disabled behaviour loses its coroutines here for good. Unity keeps running the
                // coroutines of a disabled behaviour and stops them only when the object is
                // deactivated or destroyed.
                if (c.done || !c.owner.isActiveAndEnabled)
                {
                    coroutines.Remove(c);
                }
                else if (Time.time >= c.waitUntil)
                {
                    Run(() => c.MoveNext());
                }
            }
            frameUpdate?.Invoke(dt * Time.timeScale);
            foreach (Animator animator in behaviours.OfType<Animator>().ToList())
            {
                animator.Advance(dt * Time.timeScale);
            }
            SendAll("LateUpdate");
            foreach (KeyValuePair<Object, float> pending in pendingDestroys.ToList())
            {
                if (pending.Value <= Time.time)
                {
                    pendingDestroys.Remove(pending);
                    DestroyNow(pending.Key);
                }
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        public static void Run(float seconds, float dt = 0.05f)
        {
            for (float t = 0; t < seconds - 1e-4f; t += dt)
            {
                Step(dt);
            }
        }

        // As in Unity, a behaviour enabled during the pass joins it from the next one.
        private static void SendAll(string message)
        {
            foreach (Behaviour b in behaviours.Where(b => b.started && b.isActiveAndEnabled).ToList())
            {
                if (b.isActiveAndEnabled)
                {
                    Send(b, message);
                }
            }
        }

        public static void PauseApplication(bool paused)
        {
            foreach (Behaviour b in behaviours.ToList())
            {
                if (b.isActiveAndEnabled)
                {
                    Send(b, "OnApplicationPause", paused);
                }
            }
        }

        // A click goes to the first object from the target up that handles it, while it is
        // active and enabled.
        public static bool Click(GameObject target)
        {
            EventSystems.IPointerClickHandler handler = Handler<EventSystems.IPointerClickHandler>(target);
            if (handler == null)
            {
                return false;
            }
            Run(() => handler.OnPointerClick(new EventSystems.PointerEventData { position = Input.mousePosition }));
            return true;
        }

        // A drag from one point to another: begin, one drag per step, end; a frame passes between
        // each.
        public static bool Drag(GameObject target, Vector3 from, Vector3 to, int steps = 3, float dt = 0.05f)
        {
            EventSystems.IBeginDragHandler begin = Handler<EventSystems.IBeginDragHandler>(target);
            if (begin == null)
            {
                return false;
            }
            Component component = (Component)begin;
            SetPointer(from);
            Run(() => begin.OnBeginDrag(new EventSystems.PointerEventData { position = from }));
            for (int i = 1; i <= steps; i++)
            {
                Step(dt);
                SetPointer(Vector3.Lerp(from, to, (float)i / steps));
                if (component is EventSystems.IDragHandler drag && component.gameObject.activeInHierarchy)
                {
                    Run(() => drag.OnDrag(new EventSystems.PointerEventData { position = Input.mousePosition }));
                }
            }
            if (component is EventSystems.IEndDragHandler end)
            {
                Run(() => end.OnEndDrag(new EventSystems.PointerEventData { position = to }));
            }
            return true;
        }

        private static T Handler<T>(GameObject target) where T : class
        {
            for (Transform t = target.transform; (object)t != null; t = t.parent)
            {
                if (!t.gameObject.activeInHierarchy)
                {
                    return null;
                }
                foreach (Behaviour b in t.gameObject.GetComponents<Behaviour>())
                {
                    if (b is T handler && b.isActiveAndEnabled)
                    {
                        return handler;
                    }
                }
            }
            return null;
        }

        // Drops the whole scene (sending OnDestroy), the tweens, the clock, input, prefabs, clip
        // lengths, prefs in memory and the log.
        public static void Reset()
        {
            foreach (GameObject root in roots.ToList())
            {
                root.DestroyNow();
            }
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroys.Clear();
            Resources.assets.Clear();
            clipLengths.Clear();
            keysForNextFrame.Clear();
            Input.keysDown.Clear();
            Input.mousePosition = Vector3.zero;
            Time.realtimeSinceStartup = Time.time = Time.deltaTime = 0;
            Time.timeScale = 1f;
            PlayerPrefs.path = null;
            log.Clear();
            quitRequested = false;
            reset?.Invoke();
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if ((object)obj != null)
            {
                pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                go.DestroyNow();
            }
            else if (obj is Component c && !c.destroyed)
            {
                if (c is Behaviour b)
                {
                    b.SendDestroy();
                }
                c.destroyed = true;
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + "." + name;
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                }
                methods[key] = method;
            }
            return method;
        }

        internal static void Send(Component target, string message, params object[] args)
        {
            MethodInfo method = FindMethod(target.GetType(), message);
            if (method != null)
            {
                Invoke(target, method, method.GetParameters().Length == 0 ? null : args);
            }
        }

        // An exception in a message is logged and the frame goes on, as in Unity.
        internal static void Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
