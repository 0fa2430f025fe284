// Stand-in for the Unity engine (UnityEngine): objects, components, messages, transforms, physics,
// camera, input, time, scenes and PlayerPrefs, with the members the game calls. Engine.cs drives it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public enum LogType
    {
        Log
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape
    }

    public enum TouchPhase
    {
        Began
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>A destroyed object compares equal to null, as the engine's objects do.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
                return aNull && bNull;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return this == other as Object; }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { Engine.destroyQueue.Add(new Engine.Timed(obj, null, Time.time + t, -1)); }
        public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }

        public static void DontDestroyOnLoad(Object obj)
        {
            GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
            go.transform.Root().gameObject.dontDestroy = true;
        }

        public static T Instantiate<T>(T original) where T : Object { return Engine.Clone(original); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Engine.Clone(original);
            // The cast to GameObject makes a component original throw InvalidCastException here,
            // while Unity accepts a component and places the clone's GameObject.
            Transform t = ((GameObject)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool active = true, dontDestroy, isPrefab;
        public Transform transform { get; private set; }

        /// <summary>Naming RectTransform among the types gives the object a RectTransform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            Attach(transform);
            Engine.objects.Add(this);
            foreach (Type t in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(t);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            c.name = name;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            Attach(c);
            if (!Engine.building && !isPrefab && activeInHierarchy)
                Engine.Wake(c);
            return c;
        }

        public T GetComponent<T>() { return GetComponents<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed).OfType<T>().ToArray(); }

        public void SetActive(bool value)
        {
            if (active == value)
                return;
            List<GameObject> tree = transform.Tree().Select(t => t.gameObject).ToList();
            List<bool> before = tree.Select(g => g.activeInHierarchy).ToList();
            active = value;
            if (Engine.building || isPrefab)
                return;
            for (int i = 0; i < tree.Count; i++)
            {
                if (before[i] == tree[i].activeInHierarchy)
                    continue;
                foreach (Component c in tree[i].components.ToList())
                {
                    if (value)
                        Engine.Wake(c);
                    else if (c is Behaviour b && b.enabled)
                        Engine.Send(c, "OnDisable");
                }
            }
        }

        /// <summary>Calls the named method on each behaviour of this object.</summary>
        public void SendMessage(string methodName)
        {
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                Engine.Send(b, methodName);
        }

        /// <summary>Finds an active object by name.</summary>
        public static GameObject Find(string name)
        {
            // The whole name is compared, so a name containing '/' is never read as a path through
            // the hierarchy, as Unity's Find reads it.
            return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        internal bool awoken, started;

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Timed(this, methodName, Time.time + time, -1));
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Timed(this, methodName, Time.time + time, repeatRate));
        }

        public void CancelInvoke(string methodName)
        {
            Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName);
        }
    }

    public class Transform : Component
    {
        Vector3 localPos;
        Quaternion localRot = Quaternion.identity;
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null)
                    parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null)
                    value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException from the list here; Unity
        /// throws a UnityException instead.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        internal Transform Root() { return parentTransform == null ? this : parentTransform.Root(); }

        /// <summary>This transform and every one below it, parents first.</summary>
        internal IEnumerable<Transform> Tree() { return new[] { this }.Concat(children.ToList().SelectMany(c => c.Tree())); }

        public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
        public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPos : parentTransform.position + parentTransform.rotation * localPos; }
            set { localPos = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 right { get { return rotation * Vector3.right; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public void LookAt(Vector3 worldPosition)
        {
            rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up);
        }

        public void Rotate(Vector3 axis, float angle) { localRot = localRot * Quaternion.AngleAxis(angle, axis); }
        public void Rotate(Vector3 eulers) { localRot = localRot * Quaternion.Euler(eulers); }
    }

    public class RectTransform : Transform
    {
    }

    public class Sprite : Object
    {
        public Bounds bounds;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            bounds.size = new Vector3(width, height, 0);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        internal bool visible;
    }

    public class LineRenderer : Behaviour
    {
        Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get { return positions.Length; }
            set { Array.Resize(ref positions, value); }
        }

        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public Vector3 GetPosition(int index) { return positions[index]; }
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    /// <summary>Plays nothing: Play, Stop and Pause set isPlaying.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class Collision
    {
    }

    public class Collider : Component
    {
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Contains(Vector3 p)
        {
            // The box is centred on the transform's position and kept level with the world axes,
            // and Enter does the same. The transform's rotation and scale play no part here, while
            // Unity's box turns and scales with them.
            Vector3 c = transform.position;
            return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2 && Math.Abs(p.z - c.z) <= size.z / 2;
        }

        /// <summary>Distance along the unit direction to where the ray enters the box, or -1.</summary>
        internal float Enter(Vector3 origin, Vector3 dir)
        {
            Vector3 c = transform.position;
            float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z }, d = { dir.x, dir.y, dir.z }, h = { size.x / 2, size.y / 2, size.z / 2 };
            float near = 0, far = float.MaxValue;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-9f)
                {
                    if (Math.Abs(o[i]) > h[i])
                        return -1;
                    continue;
                }
                float t1 = (-h[i] - o[i]) / d[i], t2 = (h[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1;
        }
    }

    /// <summary>Mass 1 and gravity while not kinematic; Engine moves it each frame. Nothing collides.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public float mass = 1;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity = velocity + force / mass;
        }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public float distance;
        public Vector3 point;
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>The nearest active box within the distance, not counting a box that holds the origin.</summary>
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            Vector3 dir = direction.normalized;
            float best = float.MaxValue;
            foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>())
            {
                if (box.Contains(origin))
                    continue;
                float d = box.Enter(origin, dir);
                if (d >= 0 && d <= maxDistance && d < best)
                {
                    best = d;
                    hitInfo.collider = box;
                    hitInfo.distance = d;
                    hitInfo.point = origin + dir * d;
                }
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>Orthographic: orthographicSize is half the view's height in world units.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        /// <summary>
        /// The first camera found on any active object counts here, whatever its tag; Unity's
        /// Camera.main is the first enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectsOfType<Camera>().FirstOrDefault(); } }

        float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            // Only the camera's position is used and its rotation is ignored. The z value is the
            // plain difference of world z, whereas Unity measures depth along the camera's
            // forward.
            return new Vector3(Screen.width / 2f + (p.x - c.x) * PixelsPerUnit, Screen.height / 2f + (p.y - c.y) * PixelsPerUnit, p.z - c.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) / PixelsPerUnit, c.y + (p.y - Screen.height / 2f) / PixelsPerUnit, c.z + p.z);
        }

        /// <summary>Whether a box of the given half size around p overlaps the view.</summary>
        internal bool Sees(Vector3 p, Vector3 half)
        {
            Vector3 low = WorldToScreenPoint(p - half), high = WorldToScreenPoint(p + half);
            return high.x >= 0 && low.x <= Screen.width && high.y >= 0 && low.y <= Screen.height;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is a fixed 1280 by 720 whatever the window; Unity reports the real screen or
        /// window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class QualitySettings
    {
        public static int vSyncCount;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Input
    {
        internal static Touch[] touchList = new Touch[0];
        internal static KeyCode keyDown;

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return touchList.Length; } }
        public static Touch[] touches { get { return touchList; } }

        /// <summary>
        /// GetKey and GetKeyDown answer alike here, both matching the single stored key. Unity's
        /// GetKey stays true on every frame the key is held, and GetKeyDown is true only on the
        /// first.
        /// </summary>
        public static bool GetKey(KeyCode key) { return key == keyDown; }
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        /// <summary>Takes effect at the start of the next frame.</summary>
        public static void LoadLevel(int index) { Engine.pendingLevel = index; }
        /// <summary>
        /// A name not in Engine.scenes gives FindIndex -1, which is passed on as the pending level;
        /// Unity instead logs an error and loads nothing.
        /// </summary>
        public static void LoadLevel(string name) { LoadLevel(Engine.scenes.FindIndex(s => s.Key == name)); }

        public static void Quit() { Engine.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>
    /// Kept in PlayerPrefs.txt beside the program, one key a line: the key, its type (int, float or
    /// string) and its value, read at the first call and written again at each change. A missing key
    /// gives the default.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, object> saved;

        static Dictionary<string, object> prefs
        {
            get
            {
                if (saved == null)
                {
                    saved = new Dictionary<string, object>();
                    foreach (string line in File.Exists(path) ? File.ReadAllLines(path) : new string[0])
                    {
                        string[] words = line.Split(' ', 3);
                        if (words.Length < 3)
                            continue;
                        if (words[1] == "int")
                            saved[words[0]] = int.Parse(words[2], CultureInfo.InvariantCulture);
                        else if (words[1] == "float")
                            saved[words[0]] = float.Parse(words[2], CultureInfo.InvariantCulture);
                        else
                            saved[words[0]] = words[2];
                    }
                }
                return saved;
            }
        }

        static T Get<T>(string key, T defaultValue) { return prefs.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        static void Set(string key, object value)
        {
            prefs[key] = value;
            Save();
        }

        static void Save()
        {
            File.WriteAllLines(path, prefs.Select(p => p.Key + " " + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + " " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static void DeleteKey(string key) { prefs.Remove(key); Save(); }
        public static void DeleteAll() { prefs.Clear(); Save(); }
    }
}
