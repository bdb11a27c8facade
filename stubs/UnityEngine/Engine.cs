// Stand-in for the engine's player loop: frames, lifecycle calls, coroutines, deferred destruction
// and the copying of object trees. The host drives it with Run and clears it with Unload.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
        private static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
        private static readonly List<Object> s_pendingDestroy = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();
        private static bool s_inFrame;
        private static bool s_inEndOfFrame;

        public static IEnumerable<GameObject> Objects => s_objects.ToArray();

        /// <summary>
        /// Runs as many frames of the given step as fit in the given seconds.
        /// </summary>
        public static void Run(float seconds, float step = 1f / 60f)
        {
            int frames = (int)Math.Round(seconds / step);
            for (int i = 0; i < frames; i++)
            {
                Frame(step);
            }
        }

        /// <summary>
        /// Frame calls only Start and Update on behaviours, unlike Unity, which also runs
        /// FixedUpdate and LateUpdate in its frame loop.
        /// </summary>
        public static void Frame(float step)
        {
            s_inFrame = true;
            Time.frameCount++;
            Time.deltaTime = step * Time.timeScale;
            Time.s_time += Time.deltaTime;
            Behaviour[] behaviours = s_behaviours.ToArray();
            foreach (Behaviour behaviour in behaviours)
            {
                if (!behaviour.m_started && behaviour.isActiveAndEnabled)
                {
                    behaviour.m_started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (Behaviour behaviour in behaviours)
            {
                if (behaviour.m_started && behaviour.isActiveAndEnabled && !behaviour.m_destroyed)
                {
                    Call(behaviour, "Update");
                }
            }
            ResumeCoroutines(false);
            s_inEndOfFrame = true;
            ResumeCoroutines(true);
            s_inEndOfFrame = false;
            s_inFrame = false;
            // Pending destructions run here, after the end-of-frame coroutines; Unity destroys
            // objects after the update loop but before rendering, so ahead of code waiting on
            // WaitForEndOfFrame.
            while (s_pendingDestroy.Count > 0)
            {
                Object obj = s_pendingDestroy[0];
                s_pendingDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        /// <summary>
        /// Destroys every object at once, OnDestroy included, and sets the clock back.
        /// </summary>
        public static void Unload()
        {
            foreach (GameObject root in s_objects.Where(o => o.transform.m_parent == null).ToArray())
            {
                DestroyNow(root);
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_coroutines.Clear();
            s_pendingDestroy.Clear();
            Resources.s_table.Clear();
            Time.timeScale = 1f;
            AudioListener.volume = 1f;
        }

        internal static void Awake(Behaviour behaviour)
        {
            if (!behaviour.m_awoken)
            {
                behaviour.m_awoken = true;
                Call(behaviour, "Awake");
            }
        }

        internal static void ActivityChanged(GameObject obj, bool wasActive)
        {
            if (!wasActive && obj.activeInHierarchy)
            {
                Wake(obj);
            }
            else if (wasActive && !obj.activeInHierarchy)
            {
                StopCoroutines(c => !c.m_owner.gameObject.activeInHierarchy);
            }
        }

        private static void Wake(GameObject obj)
        {
            if (!obj.activeInHierarchy)
            {
                return;
            }
            foreach (Component component in obj.m_components.ToArray())
            {
                if (component is Behaviour behaviour)
                {
                    Awake(behaviour);
                }
            }
            foreach (Transform child in obj.transform.m_children.ToArray())
            {
                Wake(child.gameObject);
            }
        }

        /// <summary>
        /// Calls a parameterless method by name, whatever its access, the most derived one.
        /// </summary>
        public static void Call(object target, string methodName)
        {
            Type type = target.GetType();
            if (!s_methods.TryGetValue((type, methodName), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                s_methods[(type, methodName)] = method;
            }
            try
            {
                method?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { m_owner = owner };
            coroutine.m_stack.Push(routine);
            s_coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (Coroutine coroutine in s_coroutines.Where(c => match(c)).ToArray())
            {
                coroutine.m_done = true;
                s_coroutines.Remove(coroutine);
            }
        }

        private static void ResumeCoroutines(bool endOfFrame)
        {
            foreach (Coroutine coroutine in s_coroutines.ToArray())
            {
                if (coroutine.m_done || (coroutine.m_wait is WaitForEndOfFrame) != endOfFrame)
                {
                    continue;
                }
                bool ready = coroutine.m_wait switch
                {
                    WaitForSeconds => Time.s_time + 1e-6 >= coroutine.m_readyTime,
                    Coroutine awaited => awaited.m_done,
                    _ => Time.frameCount >= coroutine.m_readyFrame,
                };
                if (ready)
                {
                    Step(coroutine);
                }
            }
        }

        private static void Step(Coroutine coroutine)
        {
            while (!coroutine.m_done)
            {
                IEnumerator top = coroutine.m_stack.Peek();
                if (!top.MoveNext())
                {
                    coroutine.m_stack.Pop();
                    if (coroutine.m_stack.Count == 0)
                    {
                        coroutine.m_done = true;
                        s_coroutines.Remove(coroutine);
                    }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested)
                {
                    coroutine.m_stack.Push(nested);
                    continue;
                }
                coroutine.m_wait = current;
                coroutine.m_readyFrame = Time.frameCount + (s_inFrame && !s_inEndOfFrame && current is WaitForEndOfFrame ? 0 : 1);
                if (current is WaitForSeconds wait)
                {
                    coroutine.m_readyTime = Time.s_time + wait.m_seconds;
                }
                return;
            }
        }

        internal static void Destroy(Object obj)
        {
            if (!(obj is null) && !obj.m_destroyed && !s_pendingDestroy.Contains(obj))
            {
                s_pendingDestroy.Add(obj);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
            {
                return;
            }
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform.m_children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                foreach (Component component in gameObject.m_components.ToArray())
                {
                    DestroyNow(component);
                }
                gameObject.transform.m_parent?.m_children.Remove(gameObject.transform);
                s_objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                if (component is Behaviour behaviour)
                {
                    StopCoroutines(c => c.m_owner == behaviour);
                    s_behaviours.Remove(behaviour);
                    if (behaviour.m_awoken)
                    {
                        Call(behaviour, "OnDestroy");
                    }
                }
                component.m_gameObject.m_components.Remove(component);
            }
            obj.m_destroyed = true;
        }

        internal static GameObject GameObjectOf(Object obj)
        {
            return obj as GameObject ?? (obj as Component)?.gameObject;
        }

        /// <summary>
        /// Copies the whole tree of the original. Fields of the copied components that point into
        /// the original tree point into the copy; a copy under an active parent wakes at once.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject source = GameObjectOf(original);
            GameObject copy = CloneTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<object, object> pair in map.ToArray())
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.transform.m_parent = null;
            copy.transform.SetParent(parent, worldPositionStays);
            Wake(copy);
            return (T)map[original];
        }

        private static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject copy = new GameObject(source.name, (Transform)Activator.CreateInstance(source.transform.GetType(), true));
            copy.m_activeSelf = source.m_activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.m_components.Where(c => !(c is Transform)))
            {
                Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.m_children)
            {
                Transform childCopy = CloneTree(child.gameObject, map).transform;
                childCopy.m_parent = copy.transform;
                copy.transform.m_children.Add(childCopy);
            }
            return copy;
        }

        private static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            for (Type type = source.GetType(); type != typeof(Component) && type != typeof(Object) && type != typeof(object); type = type.BaseType)
            {
                bool engineType = type.Assembly == typeof(Engine).Assembly;
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // A public or SerializeField field is copied even when it is readonly, unlike
                    // Unity, whose serializer skips readonly fields and leaves them at their
                    // initializer values in the clone.
                    bool serialized = engineType || field.IsPublic || field.IsDefined(typeof(SerializeField));
                    if (serialized && !field.IsNotSerialized)
                    {
                        field.SetValue(target, CopyValue(field.GetValue(source), map));
                    }
                }
            }
        }

        private static object CopyValue(object value, Dictionary<object, object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object obj:
                    return map.TryGetValue(obj, out object mapped) ? mapped : obj;
                case Delegate call:
                    // Delegates are copied here, and rebound to the clone when their target is in
                    // the copied tree; Unity does not serialize delegate fields, so its clone
                    // keeps the field's initializer value instead.
                    return call.Target != null && map.TryGetValue(call.Target, out object target) ? Delegate.CreateDelegate(call.GetType(), target, call.Method) : call;
                case Array array:
                    Array arrayCopy = (Array)array.Clone();
                    for (int i = 0; i < array.Length; i++)
                    {
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    }
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    IList listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                    {
                        listCopy.Add(CopyValue(item, map));
                    }
                    return listCopy;
            }
            Type type = value.GetType();
            if (type.IsClass && type.IsSerializable && type != typeof(string))
            {
                object copy = Activator.CreateInstance(type, true);
                CopyFields(value, copy, map);
                return copy;
            }
            return value;
        }
    }
}
