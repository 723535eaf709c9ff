// Stub-only: the host part of the Unity stand-in. It holds the scene's objects and steps one frame
// as Unity orders it: Start, physics and contacts, Update, destroys, a scene load, then input.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();

        static readonly List<GameObject> toDestroy = new List<GameObject>();

        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        // Stub-only: runs one frame.
        public static void Step()
        {
            Time.Advance();
            foreach (Behaviour behaviour in Object.FindObjectsOfType<Behaviour>())
            {
                if (!behaviour.started && behaviour.enabled)
                {
                    behaviour.started = true;
                    // Start is sent, but this stub sends no Awake, which Unity calls when a script
                    // is created.
                    Call(behaviour, "Start", null);
                }
            }
            // Physics is simulated once each frame here, while Unity steps it on a fixed timestep,
            // zero or more times a frame.
            Physics2D.Simulate();
            foreach (Behaviour behaviour in Object.FindObjectsOfType<Behaviour>())
            {
                if (behaviour.started && behaviour.enabled)
                {
                    Call(behaviour, "Update", null);
                }
            }
            foreach (GameObject gameObject in toDestroy.ToArray())
            {
                DestroyNow(gameObject);
            }
            toDestroy.Clear();
            SceneManager.LoadPending();
            Input.Advance();
        }

        /// <summary>
        /// Calls a message on the most derived class that declares it; false when none does.
        /// </summary>
        internal static bool Call(Component component, string message, object value)
        {
            Type type = component.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                const BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
                for (Type declaring = type; declaring != null && method == null; declaring = declaring.BaseType)
                {
                    method = declaring.GetMethod(message, flags);
                }
                messages[(type, message)] = method;
            }
            if (method == null)
            {
                return false;
            }
            try
            {
                method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        internal static void Destroy(GameObject gameObject)
        {
            if (!toDestroy.Contains(gameObject))
            {
                toDestroy.Add(gameObject);
            }
        }

        static void DestroyNow(GameObject gameObject)
        {
            if (gameObject.destroyed)
            {
                return;
            }
            foreach (Transform child in gameObject.transform.children.ToArray())
            {
                DestroyNow(child.gameObject);
            }
            if (gameObject.InLoop)
            {
                foreach (Component component in gameObject.components)
                {
                    if (component is Behaviour behaviour)
                    {
                        if (behaviour.enabled)
                        {
                            Call(behaviour, "OnDisable", null);
                        }
                        Call(behaviour, "OnDestroy", null);
                    }
                }
            }
            gameObject.destroyed = true;
            objects.Remove(gameObject);
            if (gameObject.transform.parent != null)
            {
                gameObject.transform.parent.children.Remove(gameObject.transform);
            }
        }

        /// <summary>
        /// Destroys every object but those kept with DontDestroyOnLoad.
        /// </summary>
        internal static void Unload()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                if (gameObject.transform.parent == null && !gameObject.keepOnLoad)
                {
                    DestroyNow(gameObject);
                }
            }
            toDestroy.Clear();
        }
    }
}
