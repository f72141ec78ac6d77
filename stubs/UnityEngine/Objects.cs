// Stand-in for the Unity engine's scene objects (Unity is not rebuilt here): a flat list of game
// objects with their components, found by name and sent messages by reflection.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        public static readonly List<GameObject> all = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform = new Transform();
        public bool activeSelf = true;

        public GameObject(string name) { this.name = name; all.Add(this); }

        /// <summary>
        /// Only sets the flag; Unity also calls OnEnable or OnDisable on the object's scripts.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity, which calls them as a script is added
            // to an active object.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => all.Find(o => o.activeSelf && o.name == name);

        /// <summary>Calls the method, private too, on each component that has it. A script's
        /// exception is printed and the caller goes on, as in Unity.</summary>
        public void SendMessage(string method, params object[] args)
        {
            foreach (Component component in components.ToArray())
            {
                MethodInfo m = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // A method that no component has is skipped silently; Unity's SendMessage logs an
                // error when nothing receives it.
                if (m == null) continue;
                object[] values = m.GetParameters().Select((p, i) => i >= args.Length ? Activator.CreateInstance(p.ParameterType)
                    : args[i] is string s ? Convert.ChangeType(s, p.ParameterType) : args[i]).ToArray();
                try { m.Invoke(component, values); }
                catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component { }
    public class MonoBehaviour : Behaviour { }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 forward => rotation.Rotate(new Vector3(0, 0, 1));
    }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.all.Find(o => o.tag == "MainCamera")?.GetComponent<Camera>();
    }

    public class Animator : Behaviour
    {
        public string state;
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Stop() { isPlaying = false; }
    }

    public static class Time
    {
        /// <summary>
        /// A settable field here; in Unity deltaTime is read-only.
        /// </summary>
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    /// <summary>Integer preferences kept in a file in the working folder.</summary>
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, int> Load() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static bool HasKey(string key) => Load().ContainsKey(key);
        public static int GetInt(string key) => Load().GetValueOrDefault(key);

        public static void SetInt(string key, int value)
        {
            Dictionary<string, int> prefs = Load();
            prefs[key] = value;
            File.WriteAllLines(FileName, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public class SceneManager { }
}
