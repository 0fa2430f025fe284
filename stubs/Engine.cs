// Stand-in for the Unity engine's player loop: the part of the UnityEngine stand-in that the host
// (example/) drives. It loads scenes, runs frames at 50 a second, calls messages by name, runs
// invokes and delayed destroys, copies prefabs and takes the host's mouse, touch and key input.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Every frame adds exactly 0.02 s times timeScale here, while in Unity deltaTime varies
        /// with the machine's real frame rate.
        /// </summary>
        public const float FrameTime = 0.02f;

        internal class Timed
        {
            public Object target;
            public string method;
            public float due, repeat;

            public Timed(Object target, string method, float due, float repeat)
            {
                this.target = target;
                this.method = method;
                this.due = due;
                this.repeat = repeat;
            }
        }

        internal static List<GameObject> objects;
        internal static List<KeyValuePair<string, Action>> scenes;
        internal static List<Timed> invokes, destroyQueue;
        internal static int pendingLevel;
        internal static bool building, quit;
        static GameObject mouseTarget;
        static bool pressed, held, released;
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        static Engine()
        {
            Reset();
        }

        /// <summary>True once the game has called Application.Quit.</summary>
        public static bool Quitting { get { return quit; } }

        /// <summary>Forgets every scene, object, invoke and input; PlayerPrefs stay.</summary>
        public static void Reset()
        {
            objects = new List<GameObject>();
            scenes = new List<KeyValuePair<string, Action>>();
            invokes = new List<Timed>();
            destroyQueue = new List<Timed>();
            pendingLevel = -1;
            quit = building = pressed = held = released = false;
            mouseTarget = null;
            Time.timeScale = 1;
            Time.time = Time.deltaTime = 0;
            Application.loadedLevel = 0;
            Input.touchList = new Touch[0];
            Input.keyDown = KeyCode.None;
        }

        /// <summary>Adds a scene in build order; build makes every object the scene holds.</summary>
        public static void AddScene(string name, Action build)
        {
            scenes.Add(new KeyValuePair<string, Action>(name, build));
        }

        /// <summary>Takes the object and its children out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject go)
        {
            foreach (Transform t in go.transform.Tree())
            {
                t.gameObject.isPrefab = true;
                objects.Remove(t.gameObject);
            }
            return go;
        }

        public static void Tap() { Input.touchList = new[] { new Touch { phase = TouchPhase.Began } }; }
        public static void Key(KeyCode key) { Input.keyDown = key; }

        public static void Press(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            pressed = held = true;
        }

        public static void Drag(float x, float y) { Input.mousePosition = new Vector3(x, y, 0); }

        public static void Release()
        {
            held = false;
            released = true;
        }

        public static void Frame()
        {
            if (pendingLevel >= 0)
                Load();
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            // This loop only adds gravity to each non-kinematic body and moves it; unlike Unity's
            // physics, no collisions or collision messages are worked out.
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>().Where(b => !b.isKinematic))
            {
                body.velocity = body.velocity + Physics.gravity * Time.deltaTime;
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            Mouse();
            List<MonoBehaviour> behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started).ToList())
            {
                if (Live(b))
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && Live(b)))
                Send(b, "Update");
            RunInvokes();
            foreach (Timed d in destroyQueue.Where(d => d.due <= Time.time).ToList())
            {
                destroyQueue.Remove(d);
                DestroyNow(d.target);
            }
            Visibility();
            Input.touchList = new Touch[0];
            Input.keyDown = KeyCode.None;
            pressed = released = false;
        }

        static bool Live(Behaviour b) { return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy; }

        static void Load()
        {
            int index = pendingLevel;
            pendingLevel = -1;
            foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.dontDestroy).ToList())
                DestroyNow(g);
            Application.loadedLevel = index;
            int first = objects.Count;
            building = true;
            scenes[index].Value();
            building = false;
            foreach (GameObject g in objects.Skip(first).ToList())
            {
                foreach (Component c in g.components.ToList())
                {
                    if (!c.awoken && g.activeInHierarchy)
                        Wake(c);
                }
            }
        }

        /// <summary>Sends OnMouseDown to the collider under the pointer, then OnMouseDrag while held and OnMouseUp.</summary>
        static void Mouse()
        {
            if (pressed)
            {
                Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                // Unlike Unity, which raycasts from the camera, this takes the first BoxCollider
                // whose box holds the pointer's x and y, so overlapping boxes go by list order,
                // not by depth.
                BoxCollider box = Object.FindObjectsOfType<BoxCollider>().FirstOrDefault(b => b.Contains(new Vector3(p.x, p.y, b.transform.position.z)));
                mouseTarget = box == null ? null : box.gameObject;
                if (mouseTarget != null)
                    mouseTarget.SendMessage("OnMouseDown");
            }
            else if (held && mouseTarget != null)
            {
                mouseTarget.SendMessage("OnMouseDrag");
            }
            if (released && mouseTarget != null)
            {
                mouseTarget.SendMessage("OnMouseUp");
                mouseTarget = null;
            }
        }

        static void RunInvokes()
        {
            while (true)
            {
                Timed next = invokes.Where(i => i.due <= Time.time + 1e-4f).OrderBy(i => i.due).FirstOrDefault();
                if (next == null)
                    break;
                if (next.repeat > 0 && next.target != null)
                    next.due += next.repeat;
                else
                    invokes.Remove(next);
                if (next.target != null)
                    Send((Component)next.target, next.method);
            }
        }

        /// <summary>Sends OnBecameInvisible to an object whose sprite leaves the camera's view.</summary>
        static void Visibility()
        {
            Camera camera = Camera.main;
            if (camera == null)
                return;
            // Only the main camera is checked here, whereas Unity counts every camera that renders
            // the sprite.
            foreach (SpriteRenderer r in objects.SelectMany(g => g.GetComponents<SpriteRenderer>()).ToList())
            {
                bool active = r.gameObject.activeInHierarchy;
                bool seen = active && camera.Sees(r.transform.position, r.sprite == null ? Vector3.zero : r.sprite.bounds.size / 2);
                if (r.visible && !seen && active)
                    r.gameObject.SendMessage("OnBecameInvisible");
                r.visible = seen;
            }
        }

        /// <summary>Awake once, then OnEnable, as the component's object becomes active.</summary>
        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Send(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && c.gameObject.activeInHierarchy)
                Send(c, "OnEnable");
        }

        /// <summary>Calls a parameterless method by name, public or not, on a behaviour.</summary>
        internal static void Send(Component c, string method)
        {
            if (!(c is MonoBehaviour) || c.destroyed)
                return;
            string key = c.GetType().FullName + "." + method;
            if (!messages.TryGetValue(key, out MethodInfo m))
            {
                for (Type t = c.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(method, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                messages[key] = m;
            }
            try
            {
                if (m != null)
                    m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                // The engine logs an exception in a message and carries on.
                Console.WriteLine(string.Join(" ", e.InnerException.ToString().Split('\n').Take(2)));
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null)
                return;
            List<Component> components;
            if (obj is GameObject go)
            {
                List<GameObject> tree = go.transform.Tree().Select(t => t.gameObject).ToList();
                components = tree.SelectMany(g => g.components).ToList();
                foreach (GameObject g in tree)
                {
                    g.destroyed = true;
                    objects.Remove(g);
                }
                if (go.transform.parent != null)
                    go.transform.parent.children.Remove(go.transform);
            }
            else
            {
                components = new List<Component> { (Component)obj };
                ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            foreach (Component c in components.Where(c => c is Behaviour b && b.enabled && c.awoken && c.gameObject.activeInHierarchy))
                Send(c, "OnDisable");
            foreach (Component c in components.Where(c => c.awoken))
                Send(c, "OnDestroy");
            foreach (Component c in components)
                c.destroyed = true;
            invokes.RemoveAll(i => i.target == null);
        }

        /// <summary>Copies an object with its children and components' fields; references into it point into the copy.</summary>
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasBuilding = building;
            building = true;
            GameObject copy = CopyTree(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Every instance field is copied, private ones included, whereas Unity's
                    // Instantiate copies only serialized fields and leaves the others at their
                    // initial values.
                    foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
                }
            }
            building = wasBuilding;
            if (!building)
            {
                foreach (Transform t in copy.transform.Tree().Where(t => t.gameObject.activeInHierarchy))
                {
                    foreach (Component c in t.gameObject.components.ToList())
                        Wake(c);
                }
            }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            Type[] kind = source.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0];
            GameObject copy = new GameObject(parent == null ? source.name + "(Clone)" : source.name, kind);
            copy.active = source.active;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Where(c => !(c is Transform)))
                map[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
                return mapped;
            if (value is Object[] array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < array.Length; i++)
                    copy.SetValue(Remap(array[i], map), i);
                return copy;
            }
            return value;
        }
    }
}
