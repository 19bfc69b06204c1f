// Stand-in for Unity's engine, not Unity itself: objects, components and the transform hierarchy,
// written from what the game's scripts call so that they run on plain .NET.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_destroyed;
        private string m_name;

        public virtual string name
        {
            get { return m_name; }
            set { m_name = value; }
        }

        /// <summary>
        /// A destroyed object reads as false and compares equal to null, as in Unity.
        /// </summary>
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.m_destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aAlive = a, bAlive = b;
            if (!aAlive || !bAlive)
            {
                return aAlive == bAlive;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            // Only the same reference counts as equal here, so a destroyed object's Equals(null)
            // is false, whereas Unity's Equals treats a destroyed object as equal to null.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Engine.Clone(original, position, rotation);
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Takes effect at the end of the frame, or once t seconds of game time have passed.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            Engine.QueueDestroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject;
            if (go == null)
            {
                go = ((Component)target).gameObject;
            }
            // Given a child, this stub keeps the child's whole root hierarchy. Unity applies
            // DontDestroyOnLoad only to root objects and warns about any other object.
            go.transform.root.gameObject.m_keepOnLoad = true;
        }

        /// <summary>
        /// Active components of type T in the loaded scenes, in creation order.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (Component component in Engine.s_components)
            {
                if (component is T && component.gameObject.activeInHierarchy)
                {
                    found.Add((T)component);
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_keepOnLoad;
        internal bool m_asset;
        internal bool m_destroying;

        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Engine.s_objects.Add(this);
            Attach(new Transform());
        }

        public Transform transform
        {
            get { return (Transform)m_components[0]; }
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        /// <summary>
        /// False for assets (prefabs) and for objects under an inactive parent.
        /// </summary>
        public bool activeInHierarchy
        {
            get
            {
                Transform parent = transform.parent;
                return m_activeSelf && !m_destroying && !m_asset && !m_destroyed
                    && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value)
        {
            if (m_activeSelf != value)
            {
                m_activeSelf = value;
                Engine.SyncTree(this);
            }
        }

        internal void Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
            Engine.s_components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Adds what [RequireComponent] names first; the new script wakes at once on an active
        /// object, or once the scene being built is complete.
        /// </summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                if (GetComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            Engine.Sync(component);
            return component;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in m_components)
            {
                if (type.IsInstanceOfType(component) && !component.m_destroyed)
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            // The object's own component is returned even when the object is inactive. Unity
            // returns a component only from an active object.
            T own = GetComponent<T>();
            if (own != null)
            {
                return own;
            }
            foreach (Transform child in transform.m_children)
            {
                if (child.gameObject.activeInHierarchy)
                {
                    T found = child.gameObject.GetComponentInChildren<T>();
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public static GameObject Find(string name)
        {
            // Only the whole name matches here. Unity's Find also accepts a path with '/' between
            // names.
            return Engine.s_objects.Find(go => go.name == name && go.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            // An undefined tag gives null here, the same as a tag that no object has, whereas
            // Unity throws for an undefined tag.
            return Engine.s_objects.Find(go => go.tag == tag && go.activeInHierarchy);
        }

        /// <summary>
        /// Calls the method of that name, public or not, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in m_components.ToArray())
            {
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour.m_destroyed)
                {
                    Engine.Send(behaviour, methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject.transform; }
        }

        public override string name
        {
            get { return m_gameObject.name; }
            set { m_gameObject.name = value; }
        }

        public string tag
        {
            get { return m_gameObject.tag; }
        }

        public T GetComponent<T>() where T : Component
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>() where T : Component
        {
            return m_gameObject.GetComponentInChildren<T>();
        }

        public void SendMessage(string methodName, object value = null)
        {
            m_gameObject.SendMessage(methodName, value);
        }
    }

    public class Behaviour : Component
    {
        public bool isActiveAndEnabled
        {
            // Only the object's active state counts here. This stub has no enabled flag, while
            // Unity also requires the behaviour to be enabled.
            get { return gameObject.activeInHierarchy; }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_awoken;
        internal bool m_enabledSent;
        internal bool m_started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null)
            {
                routine.m_done = true;
            }
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.s_invokes.Add(new Engine.Invocation { m_owner = this, m_method = methodName, m_next = Time.time + time, m_rate = repeatRate });
        }

        public void CancelInvoke(string methodName)
        {
            Engine.s_invokes.RemoveAll(invoke => invoke.m_owner == this && invoke.m_method == methodName);
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour m_owner;
        internal IEnumerator m_routine;
        internal int m_wakeFrame;
        internal double m_wakeTime;
        internal bool m_done;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    /// <summary>
    /// Children keep their offset from the parent, so they move with it; rotation and scale are
    /// each object's own.
    /// </summary>
    public sealed class Transform : Component
    {
        internal readonly List<Transform> m_children = new List<Transform>();
        private Transform m_parent;
        private Vector3 m_localPosition;

        public Quaternion rotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set { m_localPosition = value; }
        }

        public Vector3 position
        {
            get { return m_parent == null ? m_localPosition : m_parent.position + m_localPosition; }
            set { m_localPosition = m_parent == null ? value : value - m_parent.position; }
        }

        public Vector3 forward
        {
            get { return rotation * Vector3.forward; }
        }

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value); }
        }

        public Transform root
        {
            get { return m_parent == null ? this : m_parent.root; }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public Transform GetChild(int index)
        {
            return m_children[index];
        }

        /// <summary>
        /// Keeps the world position; the object takes on its new parent's active state. The same
        /// parent again changes nothing.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            if (newParent == m_parent)
            {
                return;
            }
            Vector3 world = position;
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            m_parent = newParent;
            if (newParent != null)
            {
                newParent.m_children.Add(this);
            }
            position = world;
            Engine.SyncTree(gameObject);
        }

        public Transform Find(string childName)
        {
            // This searches direct children by exact name only. Unity's Transform.Find also
            // follows paths such as "a/b".
            return m_children.Find(child => child.name == childName);
        }

        public void Rotate(Vector3 axis, float angle)
        {
            rotation = rotation * Quaternion.AngleAxis(angle, axis);
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }
}
