// Stand-in for the game engine (UnityEngine): only the members the project calls, run as a plain
// .NET program. Whoever plays the frame loop sets Time.unscaledDeltaTime and sends the messages.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;

namespace UnityEngine
{
    public class Object
    {
    }

    public class Component : Object
    {
        public GameObject gameObject;

        /// <summary>
        /// Calls the named method (Awake, Update, OnApplicationPause...) as the engine does.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Calls the method only on this component and ignores a missing one, where Unity calls
            // it on every MonoBehaviour of the GameObject and by default reports a missing
            // receiver.
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null)
                method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class MonoBehaviour : Component
    {
    }

    public class GameObject : Object
    {
        static readonly List<GameObject> s_gameObjects = new List<GameObject>();

        public string name;
        readonly List<Component> m_components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            s_gameObjects.Add(this);
        }

        public static GameObject Find(string name)
        {
            return s_gameObjects.FindLast(go => go.name == name);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            m_components.Add(component);
            component.SendMessage("Awake");
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)m_components.Find(c => c is T);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        /// <summary>
        /// This value is fixed and can be written, as can persistentDataPath; in Unity both are
        /// read-only.
        /// </summary>
        public static string version = "1.11.0";
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MergeDragons");

        public static void OpenURL(string url)
        {
            Console.WriteLine("[Application] OpenURL " + url);
        }
    }

    public static class Mathf
    {
        public static int Clamp(int value, int min, int max)
        {
            return Math.Min(Math.Max(value, min), max);
        }

        public static int CeilToInt(float f)
        {
            return (int)Math.Ceiling(f);
        }
    }

    public static class Time
    {
        public static float unscaledDeltaTime;
    }

    /// <summary>
    /// Kept as JSON in persistentDataPath/PlayerPrefs.json, written on every change.
    /// </summary>
    public static class PlayerPrefs
    {
        static string s_path;
        static Dictionary<string, string> s_prefs;

        static Dictionary<string, string> Prefs
        {
            get
            {
                string path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
                if (path != s_path)
                {
                    s_path = path;
                    s_prefs = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
                }
                return s_prefs;
            }
        }

        public static bool HasKey(string key)
        {
            return Prefs.ContainsKey(key);
        }

        public static string GetString(string key, string defaultValue)
        {
            string value;
            return Prefs.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static int GetInt(string key, int defaultValue)
        {
            string value;
            // Ints are kept as text, so GetString on an int key gives its digits and GetInt on a
            // non-numeric string throws, where Unity returns the default in both cases.
            return Prefs.TryGetValue(key, out value) ? int.Parse(value) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            Prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(s_path, JsonConvert.SerializeObject(s_prefs, Formatting.Indented));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
    }
}
