// Stand-in for the Unity 4 engine (UnityEngine): objects, components and their lifecycle,
// so that the game's scripts run without Unity. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<object, object> map = new Dictionary<object, object>();
            GameObject clone = source.CloneTree(null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (object copy in map.Values)
            {
                if (copy is Component component && !(copy is Transform))
                    component.Remap(map);
            }
            Engine.Wake(clone);
            return (Object)map[original];
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null)
                Engine.s_Destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        /// <summary>
        /// The body is empty in this stub; Unity keeps the target alive when a new scene is loaded.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // No scene is ever unloaded here.
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();
        internal bool m_Active = true;
        internal bool m_Destroyed;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.s_Objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get { return m_Active; } }
        public bool activeInHierarchy
        {
            get { return m_Active && !m_Destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }

        /// <summary>
        /// In this stub, deactivating only clears the flag, while Unity also calls OnDisable on the
        /// object's active scripts.
        /// </summary>
        public void SetActive(bool value)
        {
            m_Active = value;
            if (value)
                Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy)
                Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(found);
            return found.ToArray();
        }

        void Collect<T>(List<T> found)
        {
            if (!activeInHierarchy)
                return;
            foreach (Component component in components)
            {
                if (component is T item)
                    found.Add(item);
            }
            foreach (Transform child in transform.m_Children)
                child.gameObject.Collect(found);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                    Engine.Call(behaviour, methodName, value);
            }
        }

        /// <summary>
        /// In this stub the whole name must match. Unity also accepts a path through the hierarchy,
        /// such as Parent/Child.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.s_Objects.Find(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>
        /// In this stub, a tag that is not defined gives an empty array, unlike Unity, which throws
        /// UnityException.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.s_Objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
        }

        internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            GameObject clone = new GameObject(name);
            clone.tag = tag;
            clone.m_Active = m_Active;
            map[this] = clone;
            map[transform] = clone.transform;
            clone.transform.SetParent(parent, false);
            clone.transform.localPosition = transform.localPosition;
            clone.transform.localRotation = transform.localRotation;
            foreach (Component component in components)
            {
                if (component is Transform)
                    continue;
                Component copy = component.Copy();
                copy.gameObject = clone;
                clone.components.Add(copy);
                map[component] = copy;
            }
            foreach (Transform child in transform.m_Children)
                child.gameObject.CloneTree(clone.transform, map);
            return clone;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
        public Collider collider { get { return gameObject.collider; } }
        public Renderer renderer { get { return gameObject.renderer; } }
        public Animation animation { get { return gameObject.animation; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        internal virtual Component Copy()
        {
            return (Component)MemberwiseClone();
        }

        // Points every field that refers into the original hierarchy at the clone's counterpart.
        internal void Remap(Dictionary<object, object> map)
        {
            for (Type type = GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(this);
                    if (value is Object && map.TryGetValue(value, out object counterpart))
                    {
                        field.SetValue(this, counterpart);
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        Array copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                        {
                            object item = copy.GetValue(i);
                            if (item != null && map.TryGetValue(item, out object mapped))
                                copy.SetValue(mapped, i);
                        }
                        field.SetValue(this, copy);
                    }
                }
            }
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// This is a plain field in this stub, so setting it runs nothing. Unity's enabled property
        /// calls OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken;
        internal bool m_Started;

        internal override Component Copy()
        {
            MonoBehaviour copy = (MonoBehaviour)base.Copy();
            copy.m_Awoken = false;
            copy.m_Started = false;
            return copy;
        }
    }

    public class HideInInspector : Attribute
    {
    }
}
