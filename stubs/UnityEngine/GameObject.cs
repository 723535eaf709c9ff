// Stand-in for Unity's GameObject: a named object on a layer that holds components.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        public int layer;

        // Stub-only: a prefab and its children stay out of the scene's loop; Instantiate copies it.
        public bool isPrefab;

        internal bool destroyed;

        internal bool keepOnLoad;

        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Engine.objects.Add(this);
        }

        public Transform transform { get; }

        internal bool InLoop
        {
            get { return !destroyed && !transform.root.gameObject.isPrefab; }
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
        }

        public T AddComponent<T>() where T : Component
        {
            var component = (T)Activator.CreateInstance(typeof(T), true);
            Attach(component);
            // Only OnEnable is sent; Unity sends Awake before it.
            if (component is Behaviour && InLoop)
            {
                Engine.Call(component, "OnEnable", null);
            }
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

        /// <summary>
        /// Searches this object first, then its children depth first.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            for (int i = 0; found == null && i < transform.children.Count; i++)
            {
                found = transform.children[i].gameObject.GetComponentInChildren<T>();
            }
            return found;
        }

        public T[] GetComponentsInParent<T>()
        {
            var found = new List<T>();
            for (Transform current = transform; current != null; current = current.parent)
            {
                foreach (Component component in current.gameObject.components)
                {
                    if (component is T match)
                    {
                        found.Add(match);
                    }
                }
            }
            return found.ToArray();
        }

        /// <summary>
        /// Calls the method of that name, whatever its access, on every MonoBehaviour of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            bool received = false;
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    received |= Engine.Call(component, methodName, value);
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                // Unity reports this as an error; here it is a plain log line.
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }
    }
}
