// Stand-in for Unity's UnityEngine.Object, GameObject, Component, MonoBehaviour and Transform:
// objects, components, their life cycle messages (sent by Host), cloning and finding.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Marks a private field that Instantiate copies, as Unity serializes it.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>Base of every engine object; a destroyed object compares equal to null.</summary>
    public class Object
    {
        static int nextId;
        internal readonly int id = ++nextId;
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool Alive => !destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || !a.Alive, bNull = b is null || !b.Alive;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && o.Alive;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => id;

        /// <summary>Destroys a GameObject at the end of the frame; null does nothing.</summary>
        public static void Destroy(Object obj)
        {
            // Only whole objects are destroyed by the game.
            if (obj is GameObject go && go) Host.destroyQueue.Add(go);
        }

        /// <summary>Clones a GameObject's whole hierarchy at the top level.</summary>
        public static T Instantiate<T>(T original) where T : Object
            => (T)(Object)Host.Clone((GameObject)(Object)original, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
            => (T)(Object)Host.Clone((GameObject)(Object)original, new Vector3?(position), rotation);

        /// <summary>The first component of type T on an active object.</summary>
        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Host.objects.ToArray())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components)
                        if (c is T t) return t;
            return null;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        readonly Transform ownTransform;

        /// <summary>
        /// Any string can be assigned here, unlike Unity, which throws when the tag is not defined
        /// in its tag manager.
        /// </summary>
        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            // Every GameObject gets a RectTransform in this stub, while Unity gives ordinary
            // objects a plain Transform.
            ownTransform = new RectTransform();
            ownTransform.gameObject = this;
            components.Add(ownTransform);
            Host.objects.Add(this);
        }

        public Transform transform => ownTransform;
        public GameObject gameObject => this;
        public bool activeSelf => active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = ownTransform; t != null; t = t.parentTransform)
                    if (!t.gameObject.active || t.gameObject.destroyed) return false;
                return true;
            }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            Host.Refresh(this);
        }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            Host.Refresh(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            T own = GetComponent<T>();
            if (own != null) return own;
            // Inactive children are searched too, unlike Unity, whose GetComponentInChildren skips
            // inactive children unless told to include them.
            foreach (Transform child in ownTransform.children)
            {
                T found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>The first active object with this name.</summary>
        public static GameObject Find(string name)
        {
            // Only a whole name matches here; Unity's Find also accepts a path such as
            // parent/child.
            foreach (GameObject go in Host.objects)
                if (go.name == name && go.activeInHierarchy) return go;
            return null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            // A tag that is not defined just gives an empty array here, unlike Unity, which
            // throws.
            foreach (GameObject go in Host.objects)
                if (go.tag == tag && go.activeInHierarchy) found.Add(go);
            return found.ToArray();
        }
    }

    public class Component : Object
    {
        internal bool awoken, started, enabledCalled;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        internal override bool Alive => gameObject != null && !gameObject.destroyed;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Runs the routine to its first yield now, then on later frames (Host).</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine co = new Coroutine { routine = routine, owner = this };
            Host.Step(co);
            if (!co.done) Host.coroutines.Add(co);
            return co;
        }

        /// <summary>Calls the named method after the delay in scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Host.invokes.Add(new Host.Pending { owner = this, method = methodName, at = Time.time + time });
        }
    }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal float resumeAt;
        internal int lastFrame;
        internal bool done;
    }

    /// <summary>Position is the parent's position plus localPosition; there is no rotation.</summary>
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            // A parent's scale is ignored too, unlike Unity, where the parent's scale multiplies
            // the child's offset.
            get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
            set => localPosition = parentTransform == null ? value : value - parentTransform.position;
        }

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        /// <summary>Moves under a new parent (null: the top level), keeping the world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            position = world;
            Host.Refresh(gameObject);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>The first direct child with this name.</summary>
        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
                if (child.gameObject.name == name) return child;
            return null;
        }

        public void Translate(float x, float y, float z)
        {
            localPosition = localPosition + new Vector3(x, y, z);
        }
    }

    /// <summary>Every transform is one; anchoredPosition is its local x and y.</summary>
    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition
        {
            get => new Vector2(localPosition.x, localPosition.y);
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}
