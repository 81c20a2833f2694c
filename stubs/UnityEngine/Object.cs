// Stand-in for Unity's object model (Object, GameObject, Component, MonoBehaviour, Transform),
// written from the scripts' calls so that they run without the engine. The world itself is kept
// by Player.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        // Like Unity, a destroyed object compares equal to null.
        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object other) { return base.Equals(other); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static Object Instantiate(Object original) { return Player.Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Player.Clone(original); }
        public static void Destroy(Object obj) { Player.Destroy(obj); }
        public static Object FindObjectOfType(Type type) { return Player.Find(type); }

        /// <summary>
        /// Here any object gets the flag, including a child, whereas Unity applies
        /// DontDestroyOnLoad only to root objects and warns otherwise.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject ?? ((Component)target).gameObject;
            gameObject.keepOnLoad = true;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal bool isAsset;
        internal bool keepOnLoad;

        public Transform transform { get; private set; }

        public GameObject(string name) : this(name, false) { }

        internal GameObject(string name, bool asset)
        {
            this.name = name;
            isAsset = asset;
            transform = Attach(new Transform());
            if (!asset)
            {
                Player.objects.Add(this);
            }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        internal T Attach<T>(T component) where T : Component
        {
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            T component = Attach((T)Activator.CreateInstance(typeof(T), true));
            Player.WakeTree(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component component in components)
            {
                if (component is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Only Awake is sent when an object becomes active; Unity would also send OnEnable, and
        /// OnDisable on deactivation, and this stub sends neither.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Player.WakeTree(this);
        }

        /// <summary>
        /// Only whole names are matched here; Unity's Find also accepts a path through the
        /// hierarchy with slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject gameObject in Player.objects)
            {
                if (gameObject.name == name && gameObject.activeInHierarchy && !gameObject.destroyed)
                {
                    return gameObject;
                }
            }
            return null;
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                received |= Player.Call(component, methodName, value);
            }
            if (!received)
            {
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
            }
        }
    }

    public class Component : Object
    {
        internal bool awake;
        internal bool started;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
    }

    /// <summary>
    /// Unlike Unity's Behaviour, this one has no enabled property, so a behaviour cannot be
    /// switched off apart from its object.
    /// </summary>
    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// The routine starts even when the object is inactive; Unity refuses to start a coroutine
        /// on an inactive object and logs an error.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine(this, routine);
            coroutine.Step();
            return coroutine;
        }
    }

    public class Transform : Component, IEnumerable
    {
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform() { }

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }

        public Transform FindChild(string name)
        {
            foreach (Transform child in children)
            {
                if (child.name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public void SetParent(Transform parent)
        {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Vector3 position = WorldPosition();
            Link(parent);
            if (worldPositionStays)
            {
                localPosition = parent == null ? position : position - parent.WorldPosition();
            }
            Player.WakeTree(gameObject);
        }

        internal void Link(Transform newParent)
        {
            if (parent != null)
            {
                parent.children.Remove(this);
            }
            parent = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        Vector3 WorldPosition()
        {
            return parent == null ? localPosition : parent.WorldPosition() + localPosition;
        }

        public void SetAsLastSibling()
        {
            if (parent != null)
            {
                parent.children.Remove(this);
                parent.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }
}
