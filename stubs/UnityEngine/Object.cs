// Stand-in for Unity's UnityEngine.Object: the base of engine objects, with Instantiate and Destroy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;

        readonly int id = ++lastId;

        public string name { get; set; }

        public int GetInstanceID()
        {
            return id;
        }

        /// <summary>
        /// Copies a game object with its children and components: every component is a new
        /// instance with the original's serialized fields, and references into the copied tree
        /// point at the copies.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var copies = new Dictionary<Object, Object>();
            // Only a game object can be copied: this cast throws for a component, which Unity's
            // Instantiate accepts by copying its object and returning the matching component.
            GameObject copy = CopyTree((GameObject)(Object)original, null, copies);
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields((Component)pair.Key, (Component)pair.Value, copies);
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (KeyValuePair<Object, Object> pair in copies)
            {
                if (pair.Value is Behaviour behaviour && behaviour.enabled && copy.InLoop)
                {
                    // Awake is not sent, unlike Unity's Instantiate.
                    Engine.Call(behaviour, "OnEnable", null);
                }
            }
            return (T)(Object)copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name) { layer = original.layer };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components)
            {
                if (!(component is Transform))
                {
                    var added = (Component)Activator.CreateInstance(component.GetType(), true);
                    copy.Attach(added);
                    copies[component] = added;
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        static void CopyFields(Component original, Component copy, Dictionary<Object, Object> copies)
        {
            const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (Type type = original.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(flags))
                {
                    if ((field.IsPublic || field.IsDefined(typeof(SerializeField))) && !field.IsInitOnly)
                    {
                        object value = field.GetValue(original);
                        if (value is Object reference && copies.TryGetValue(reference, out Object mapped))
                        {
                            value = mapped;
                        }
                        // The value is set as is, so a list or array is shared by both components,
                        // whereas Unity's serialization gives the copy its own.
                        field.SetValue(copy, value);
                    }
                }
            }
        }

        /// <summary>
        /// The object goes at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Destroying a component throws at this cast, while Unity removes just that component.
            Engine.Destroy((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).keepOnLoad = true;
        }

        /// <summary>
        /// The scene's game objects, or its components of type T.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (GameObject gameObject in Engine.objects)
            {
                if (gameObject.InLoop)
                {
                    if (gameObject is T self)
                    {
                        found.Add(self);
                    }
                    foreach (Component component in gameObject.components)
                    {
                        if (component is T match)
                        {
                            found.Add(match);
                        }
                    }
                }
            }
            return found.ToArray();
        }
    }
}
