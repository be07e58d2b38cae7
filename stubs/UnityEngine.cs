// Stand-in for the Unity engine: only the members that src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public class MonoBehaviour : Component
    {
    }

    public class Collider2D : Component
    {
    }

    public class GameObject
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        bool active = true;
        public string name;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Nothing runs when a component is added here, unlike Unity, which calls Awake at once
            // on an active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A name that no component defines is passed over silently, unlike Unity, whose
            // default option logs an error when nothing receives the message.
            foreach (Component component in components.ToArray())
            {
                MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                if (method != null)
                {
                    object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                    method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, args, null);
                }
            }
        }

        public static GameObject Find(string name)
        {
            return all.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Transform : Component
    {
        readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 eulerAngles;

        public void SetParent(Transform parent)
        {
            // A child moved to a new parent stays in the old parent's children list, unlike Unity,
            // which moves it.
            this.parent = parent;
            parent.children.Add(this);
        }

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string name in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.gameObject.name == name);
                if (found == null)
                {
                    return null;
                }
            }
            return found;
        }

        public void Rotate(Vector3 eulers)
        {
            // Only z changes, and it is never wrapped, so it can pass 360 or go negative, unlike
            // Unity, which reports angles from 0 to 360.
            eulerAngles.z += eulers.z;
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum KeyCode
    {
        None,
        K
    }

    public static class Input
    {
        public static KeyCode keyDown;

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && key == keyDown;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return prefs.TryGetValue(key, out object value) ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            prefs[key] = value;
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return prefs.TryGetValue(key, out object value) ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }

        public static void DeleteAll()
        {
            prefs.Clear();
        }
    }
}
