// Stand-in for the Unity 4 engine (UnityEngine): the host's frame loop, time, input, the application
// and PlayerPrefs kept in a text file. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
    // The host's frame loop, which Unity runs itself.
    public static class Engine
    {
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();
        internal static readonly List<KeyValuePair<Object, float>> s_Destroys = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, MethodInfo> s_Methods = new Dictionary<string, MethodInfo>();

        // One frame: pending Starts, Updates, physics, then the destroys that are due.
        public static void Step(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;

            List<MonoBehaviour> pending;
            do
            {
                pending = Behaviours(b => !b.m_Started && b.m_Awoken && b.enabled);
                foreach (MonoBehaviour behaviour in pending)
                {
                    behaviour.m_Started = true;
                    Call(behaviour, "Start", null);
                }
            } while (pending.Count > 0);

            foreach (MonoBehaviour behaviour in Behaviours(b => b.m_Started && b.enabled))
            {
                if (behaviour.gameObject.activeInHierarchy)
                    Call(behaviour, "Update", null);
            }

            // Physics moves once per frame here, with the frame's own delta and after every
            // Update; Unity steps physics on a fixed timestep before Update.
            Physics.Simulate(Time.deltaTime);

            foreach (KeyValuePair<Object, float> due in s_Destroys.FindAll(d => d.Value <= Time.time))
            {
                s_Destroys.Remove(due);
                if (due.Key is GameObject go)
                    Remove(go);
                else if (due.Key is Component component)
                    component.gameObject.components.Remove(component);
            }
            Input.s_Pressed = false;
        }

        // Empties the world and starts time, input and PlayerPrefs afresh.
        public static void Reset()
        {
            s_Objects.Clear();
            s_Destroys.Clear();
            Physics.s_Touching.Clear();
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.s_Pressed = false;
            AudioSource.playedAtPoint.Clear();
            Application.quitRequested = false;
            Application.openedURL = null;
            PlayerPrefs.s_Keys = null;
        }

        static List<MonoBehaviour> Behaviours(Predicate<MonoBehaviour> match)
        {
            List<MonoBehaviour> found = new List<MonoBehaviour>();
            foreach (GameObject go in s_Objects.ToArray())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component component in go.components)
                {
                    if (component is MonoBehaviour behaviour && match(behaviour))
                        found.Add(behaviour);
                }
            }
            return found;
        }

        static void Remove(GameObject go)
        {
            go.m_Destroyed = true;
            s_Objects.Remove(go);
            foreach (Transform child in go.transform.m_Children.ToArray())
                Remove(child.gameObject);
            go.transform.SetParent(null, false);
        }

        // Awake, once, for each behaviour of the objects now active in the hierarchy.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component component in go.components.ToArray())
            {
                if (component is MonoBehaviour behaviour && !behaviour.m_Awoken)
                {
                    behaviour.m_Awoken = true;
                    Call(behaviour, "Awake", null);
                }
            }
            foreach (Transform child in go.transform.m_Children.ToArray())
                Wake(child.gameObject);
        }

        // Calls the behaviour's method of that name, public or not, as Unity's messages do.
        internal static void Call(MonoBehaviour behaviour, string methodName, object value)
        {
            Type type = behaviour.GetType();
            string key = type.FullName + "." + methodName;
            MethodInfo method;
            if (!s_Methods.TryGetValue(key, out method))
            {
                method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                s_Methods[key] = method;
            }
            if (method == null)
                return;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new object[] { value });
            }
            catch (TargetInvocationException exception)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float timeScale = 1f;
    }

    public static class Input
    {
        internal static bool s_Pressed;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 can report a press here; Unity also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && s_Pressed;
        }

        // The host presses at a screen point; the press lasts for the next frame.
        public static void PressAt(Vector3 screenPoint)
        {
            mousePosition = screenPoint;
            s_Pressed = true;
        }
    }

    public static class Application
    {
        public static int targetFrameRate = -1;

        // There is no browser and no app to close here: the host can see what was asked.
        public static bool quitRequested;
        public static string openedURL;

        public static void Quit()
        {
            quitRequested = true;
        }

        public static void OpenURL(string url)
        {
            openedURL = url;
        }
    }

    // Keys in one text file: PLAYERPREFS_FILE, else a file in the user's home folder.
    public static class PlayerPrefs
    {
        internal static Dictionary<string, string> s_Keys;

        static string FilePath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
                return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".playerprefs") : path;
            }
        }

        static Dictionary<string, string> Keys
        {
            get
            {
                if (s_Keys == null)
                {
                    s_Keys = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0)
                                s_Keys[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                        }
                    }
                }
                return s_Keys;
            }
        }

        public static bool HasKey(string key) { return Keys.ContainsKey(key); }
        public static void SetInt(string key, int value) { Keys[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static void SetFloat(string key, float value) { Keys[key] = value.ToString("R", CultureInfo.InvariantCulture); }
        public static void SetString(string key, string value) { Keys[key] = value; }

        public static int GetInt(string key)
        {
            int value;
            return Keys.ContainsKey(key) && int.TryParse(Keys[key], NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        public static float GetFloat(string key)
        {
            float value;
            return Keys.ContainsKey(key) && float.TryParse(Keys[key], NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : 0f;
        }

        public static string GetString(string key)
        {
            return Keys.ContainsKey(key) ? Keys[key] : "";
        }

        /// <summary>
        /// In this stub, PlayerPrefs reach the file only through Save; Unity also writes them when
        /// the application quits, which Quit here does not do.
        /// </summary>
        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, string> pair in Keys)
                lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value ?? ""));
            File.WriteAllLines(FilePath, lines);
        }
    }
}
