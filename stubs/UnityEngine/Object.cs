// Stand-in for the Unity engine's object model: objects, game objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        [NonSerialized]
        internal bool m_destroyed;

        public virtual string name { get; set; }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = false) where T : Object
        {
            return Engine.Instantiate(original, parent, worldPositionStays);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            // The copy wakes inside Engine.Instantiate before the position is set, and the
            // rotation is dropped, so Awake sees the original's position, unlike Unity, which
            // places and rotates the copy before Awake.
            T copy = Engine.Instantiate(original, null, false);
            Engine.GameObjectOf(copy).transform.position = position;
            return copy;
        }

        // A destroyed object compares equal to null, as in the engine.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.m_destroyed;
            bool bNull = b is null || b.m_destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return other is Object o ? this == o : other == null && m_destroyed;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;

        public GameObject(string name = "New Game Object", params Type[] components)
            : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform())
        {
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                {
                    AddComponent(type);
                }
            }
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            this.transform = transform;
            Attach(transform);
            Engine.s_objects.Add(this);
        }

        public Transform transform { get; private set; }

        public bool activeSelf => m_activeSelf;

        public bool activeInHierarchy => m_activeSelf && !m_destroyed && (transform.m_parent == null || transform.m_parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            m_activeSelf = value;
            // Only Awake and coroutine stopping follow a change here; Unity also calls OnEnable or
            // OnDisable on the object's scripts, which this stub never does.
            Engine.ActivityChanged(this, was);
        }

        internal void Attach(Component component)
        {
            component.m_gameObject = this;
            m_components.Add(component);
            if (component is Behaviour behaviour)
            {
                Engine.s_behaviours.Add(behaviour);
            }
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type, true);
            Attach(component);
            if (component is Behaviour behaviour && activeInHierarchy)
            {
                Engine.Awake(behaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return m_components.Find(c => type.IsInstanceOfType(c) && !c.m_destroyed);
        }

        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.childCount; i++)
            {
                GameObject child = transform.GetChild(i).gameObject;
                if (child.activeInHierarchy)
                {
                    found = child.GetComponentInChildren<T>();
                }
            }
            return found;
        }

        public void SendMessage(string methodName)
        {
            // A message no script answers passes silently, unlike Unity, whose default
            // RequireReceiver option logs an error.
            foreach (Component component in m_components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    Engine.Call(component, methodName);
                }
            }
        }
    }

    public class Component : Object
    {
        [NonSerialized]
        internal GameObject m_gameObject;

        public GameObject gameObject => m_gameObject;

        public Transform transform => m_gameObject.transform;

        public override string name
        {
            get => m_gameObject.name;
            set => m_gameObject.name = value;
        }

        public T GetComponent<T>()
        {
            return m_gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return m_gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        [NonSerialized]
        internal bool m_awoken;
        [NonSerialized]
        internal bool m_started;

        /// <summary>
        /// Setting enabled only stores the flag, unlike Unity, which calls OnEnable or OnDisable on
        /// the change.
        /// </summary>
        public bool enabled { get; set; } = true;

        public bool isActiveAndEnabled => enabled && m_gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return Engine.StartCoroutine(this, routine);
        }

        public void StopAllCoroutines()
        {
            Engine.StopCoroutines(c => c.m_owner == this);
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            // Only the constructor runs, unlike Unity, which also calls Awake and OnEnable on a
            // new ScriptableObject.
            return Activator.CreateInstance<T>();
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_seconds;

        public WaitForSeconds(float seconds)
        {
            m_seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_owner;
        internal readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal object m_wait;
        internal int m_readyFrame;
        internal double m_readyTime;
        internal bool m_done;
    }

    public static class Time
    {
        internal static double s_time;

        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;

        public static int frameCount { get; internal set; }

        public static float time => (float)s_time;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }
}
