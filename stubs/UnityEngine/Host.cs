// Stand-in for the Unity player itself (not Unity API): it keeps the scene's objects, sends the life
// cycle messages, runs the frame loop, clones prefabs, loads the scenes that the start registers,
// and takes a device's taps, drags and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>The host's part: scenes, frames and device input for the start and the tests.</summary>
    public static class Host
    {
        internal class Pending { public MonoBehaviour owner; public string method; public float at; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        internal static readonly List<Action> frameHooks = new List<Action>();
        internal static readonly List<string> sceneNames = new List<string>();
        static readonly List<Action> sceneBuilders = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        internal static int activeScene, pendingScene = -1;
        static bool building;
        static int frame;

        /// <summary>One frame is this long in unscaled time.</summary>
        public const float FrameTime = 1f / 60;

        /// <summary>Set by Application.Quit.</summary>
        public static bool HasQuit { get; set; }

        /// <summary>Registers a scene's builder; build indexes follow the order of registration.</summary>
        public static void AddScene(string name, Action build)
        {
            sceneNames.Add(name);
            sceneBuilders.Add(build);
        }

        /// <summary>Runs one frame: time, Start, triggers, Update, coroutines, Invoke, tweens, destroys, scene load.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (Component c in ActiveComponents())
                if (c.awoken && !c.started && c.gameObject.activeInHierarchy)
                {
                    c.started = true;
                    Send(c, "Start");
                }
            Triggers();
            foreach (Component c in ActiveComponents())
                if (c.started && c.gameObject.activeInHierarchy) Send(c, "Update");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.owner || !co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (co.lastFrame < frame && Time.time >= co.resumeAt) Step(co);
            }
            coroutines.RemoveAll(co => co.done);
            foreach (Pending p in invokes.ToArray())
                if (!p.owner) invokes.Remove(p);
                else if (Time.time >= p.at)
                {
                    invokes.Remove(p);
                    Send(p.owner, p.method);
                }
            foreach (Action hook in frameHooks.ToArray()) hook();
            while (destroyQueue.Count > 0)
            {
                GameObject[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (GameObject go in batch) DestroyNow(go);
            }
            if (pendingScene >= 0) LoadNow();
            Input.keyDown = KeyCode.None;
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds - FrameTime / 2; t += FrameTime) Frame();
        }

        /// <summary>The n-th (from 1) active object so named, in hierarchy order, or null.</summary>
        public static GameObject Find(string name, int n = 1)
        {
            foreach ((GameObject go, int _) in Walk(null))
                if (go.name == name && --n == 0) return go;
            return null;
        }

        /// <summary>A tap: OnPointerDown, Button.onClick, and OnMouseUp where there is a collider; then a frame.</summary>
        public static void Tap(GameObject go)
        {
            PointerEventData data = new PointerEventData();
            foreach (IPointerDownHandler h in Handlers<IPointerDownHandler>(go)) Guard(() => h.OnPointerDown(data));
            Button button = go.GetComponent<Button>();
            if (button != null) Guard(button.onClick.Invoke);
            if (go.GetComponent<Collider2D>() != null)
                foreach (Component c in go.components.ToArray()) Send(c, "OnMouseUp");
            Frame();
        }

        /// <summary>A drag of one object dropped on another; then a frame.</summary>
        public static void Drag(GameObject go, GameObject onto)
        {
            PointerEventData data = new PointerEventData();
            Input.mousePosition = go.transform.position;
            foreach (IBeginDragHandler h in Handlers<IBeginDragHandler>(go)) Guard(() => h.OnBeginDrag(data));
            Input.mousePosition = onto.transform.position;
            foreach (IDragHandler h in Handlers<IDragHandler>(go)) Guard(() => h.OnDrag(data));
            foreach (IDropHandler h in Handlers<IDropHandler>(onto)) Guard(() => h.OnDrop(data));
            foreach (IEndDragHandler h in Handlers<IEndDragHandler>(go)) Guard(() => h.OnEndDrag(data));
            Frame();
        }

        /// <summary>A key held down for one frame.</summary>
        public static void Key(KeyCode key)
        {
            Input.keyDown = key;
            Frame();
        }

        /// <summary>The active objects (all, or under the named one), one a line, indented, with each Text's text.</summary>
        public static string Show(string name = null)
        {
            GameObject top = name == null ? null : Find(name);
            if (name != null && top == null) return "";
            StringBuilder text = new StringBuilder();
            foreach ((GameObject go, int depth) in Walk(top))
            {
                text.Append(new string(' ', depth * 2)).Append(go.name);
                Text label = go.GetComponent<Text>();
                if (label != null) text.Append(" \"").Append(label.text).Append('"');
                text.AppendLine();
            }
            return text.ToString();
        }

        static IEnumerable<(GameObject, int)> Walk(GameObject top)
        {
            List<(GameObject, int)> found = new List<(GameObject, int)>();
            void Visit(GameObject go, int depth)
            {
                if (!go.active) return;
                found.Add((go, depth));
                foreach (Transform child in go.transform.children) Visit(child.gameObject, depth + 1);
            }
            if (top != null) Visit(top, 0);
            else
                foreach (GameObject go in objects)
                    if (go.transform.parentTransform == null) Visit(go, 0);
            return found;
        }

        static List<T> Handlers<T>(GameObject go)
        {
            List<T> found = new List<T>();
            if (go.activeInHierarchy)
                foreach (Component c in go.components)
                    if (c is T h) found.Add(h);
            return found;
        }

        static void Guard(Action action)
        {
            try { action(); }
            catch (Exception e) { Console.Error.WriteLine("[error] " + e); }
        }

        /// <summary>Calls a message by name, private ones included; an exception is logged, as Unity does.</summary>
        internal static void Send(Component c, string message, params object[] args)
        {
            Type type = c.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == message) { method = m; break; }
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try { method.Invoke(c, method.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e) { Console.Error.WriteLine("[error] " + type.Name + "." + message + ": " + e.InnerException); }
        }

        static List<Component> ActiveComponents()
        {
            List<Component> found = new List<Component>();
            foreach (GameObject go in objects.ToArray())
                if (go.activeInHierarchy) found.AddRange(go.components);
            return found;
        }

        static List<Component> Subtree(GameObject go, List<Component> found)
        {
            found.AddRange(go.components);
            foreach (Transform child in go.transform.children.ToArray()) Subtree(child.gameObject, found);
            return found;
        }

        /// <summary>After an object's activity may have changed: Awake, then OnEnable or OnDisable.</summary>
        internal static void Refresh(GameObject go)
        {
            if (building || go.destroyed) return;
            Refresh(Subtree(go, new List<Component>()));
        }

        static void Refresh(List<Component> components)
        {
            foreach (Component c in components)
                if (!c.awoken && c.gameObject.activeInHierarchy)
                {
                    c.awoken = true;
                    Send(c, "Awake");
                }
            foreach (Component c in components)
            {
                bool on = c.gameObject.activeInHierarchy;
                if (on && c.awoken && !c.enabledCalled)
                {
                    c.enabledCalled = true;
                    Send(c, "OnEnable");
                }
                else if (!on && c.enabledCalled)
                {
                    c.enabledCalled = false;
                    Send(c, "OnDisable");
                }
            }
        }

        internal static void Step(Coroutine co)
        {
            co.lastFrame = frame;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine("[error] coroutine: " + e); more = false; }
            if (!more) { co.done = true; return; }
            // Any other yielded value, a nested coroutine included, resumes on the next frame
            // here, unlike Unity, which waits for a yielded coroutine to finish.
            co.resumeAt = co.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : Time.time;
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            List<Component> components = Subtree(go, new List<Component>());
            foreach (Component c in components)
                if (c.enabledCalled) { c.enabledCalled = false; Send(c, "OnDisable"); }
            foreach (Component c in components)
                if (c.awoken) Send(c, "OnDestroy");
            foreach (Component c in components)
                if (c is Transform t)
                {
                    t.gameObject.destroyed = true;
                    objects.Remove(t.gameObject);
                }
            if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
        }

        static void LoadNow()
        {
            int index = pendingScene;
            pendingScene = -1;
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parentTransform == null) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            touching.Clear();
            activeScene = index;
            Console.WriteLine("[scene] " + sceneNames[index]);
            building = true;
            try { sceneBuilders[index](); }
            finally { building = false; }
            List<Component> all = new List<Component>();
            foreach (GameObject go in objects) all.AddRange(go.components);
            Refresh(all);
        }

        internal static List<Collider2D> ActiveColliders()
        {
            List<Collider2D> found = new List<Collider2D>();
            foreach (GameObject go in objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is Collider2D col) found.Add(col);
            return found;
        }

        /// <summary>Enter and exit messages for pairs of colliders, one a trigger, that begin or stop overlapping.</summary>
        static void Triggers()
        {
            List<Collider2D> colliders = ActiveColliders();
            List<(Collider2D, Collider2D)> now = new List<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Any overlapping pair with at least one trigger gets enter and exit messages
                    // here, unlike Unity, which also needs a Rigidbody2D on one of the two
                    // objects.
                    if ((a.isTrigger || b.isTrigger) && a.Overlaps(b)) now.Add(a.id < b.id ? (a, b) : (b, a));
                }
            HashSet<(Collider2D, Collider2D)> before = touching;
            touching = new HashSet<(Collider2D, Collider2D)>(now);
            foreach ((Collider2D a, Collider2D b) in now)
                if (!before.Contains((a, b))) Touch(a, b, "OnTriggerEnter2D");
            foreach ((Collider2D a, Collider2D b) in before)
                if (!touching.Contains((a, b))) Touch(a, b, "OnTriggerExit2D");
        }

        static void Touch(Collider2D a, Collider2D b, string message)
        {
            if (a.gameObject.activeInHierarchy)
                foreach (Component c in a.gameObject.components.ToArray()) Send(c, message, b);
            if (b.gameObject.activeInHierarchy)
                foreach (Component c in b.gameObject.components.ToArray()) Send(c, message, a);
        }

        /// <summary>
        /// Clones a hierarchy at the top level: name + "(Clone)", each component a new instance with its
        /// public and [SerializeField] fields copied; references inside the original point to the clone.
        /// </summary>
        internal static GameObject Clone(GameObject original, Vector3? position, Quaternion rotation = default)
        {
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            List<(Component, Component)> pairs = new List<(Component, Component)>();
            GameObject CloneTree(GameObject src, Transform parent)
            {
                GameObject dst = new GameObject(src.name) { tag = src.tag, active = src.active };
                map[src] = dst;
                map[src.transform] = dst.transform;
                dst.transform.localPosition = src.transform.localPosition;
                dst.transform.localScale = src.transform.localScale;
                dst.transform.rotation = src.transform.rotation;
                if (parent != null)
                {
                    dst.transform.parentTransform = parent;
                    parent.children.Add(dst.transform);
                }
                foreach (Component c in src.components)
                {
                    if (c is Transform) continue;
                    Component copy = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.gameObject = dst;
                    dst.components.Add(copy);
                    map[c] = copy;
                    pairs.Add((c, copy));
                }
                foreach (Transform child in src.transform.children) CloneTree(child.gameObject, dst.transform);
                return dst;
            }
            GameObject clone = CloneTree(original, null);
            clone.name = original.name + "(Clone)";
            foreach ((Component src, Component dst) in pairs) CopyFields(src, dst, map);
            if (position.HasValue)
            {
                clone.transform.position = position.Value;
                clone.transform.rotation = rotation;
            }
            Refresh(clone);
            return clone;
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); t != null && t != typeof(object) && t != typeof(MonoBehaviour)
                 && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                // The engine's own components keep their state in private fields too.
                bool engine = t.Assembly == typeof(Host).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!engine && !f.IsPublic && !f.IsDefined(typeof(SerializeField))) continue;
                    f.SetValue(dst, CloneValue(f.GetValue(src), map));
                }
            }
        }

        static object CloneValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null: return null;
                case Object o: return map.TryGetValue(o, out object mapped) ? mapped : o;
                case Array array:
                    Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) copy.SetValue(CloneValue(array.GetValue(i), map), i);
                    return copy;
                case IList list when value.GetType().IsGenericType:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(CloneValue(item, map));
                    return newList;
            }
            Type type = value.GetType();
            if (type.IsClass && type != typeof(string) && type.IsDefined(typeof(SerializableAttribute), false))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
