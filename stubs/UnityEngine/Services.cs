// Stand-ins for the engine's static services: Time, Input, KeyCode, GUI, Screen, Application,
// PlayerPrefs (kept in memory), Debug (the console), Resources, LayerMask.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
        public static float time;
        public static float timeScale = 1;
        public static float timeSinceLevelLoad;
    }

    public enum KeyCode
    {
        A, C, D, M, S, X, Z, Space
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key)
        {
            return Engine.heldKeys.Contains(key);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            // An axis the engine never set reads 0 in this stub, whereas Unity throws for an axis
            // name that is not set up in its input settings.
            return Engine.axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static Vector3 mousePosition
        {
            get { return Engine.mousePosition; }
        }
    }

    public static class GUI
    {
        /// <summary>True in the OnGUI call of the frame where Engine.ClickButton named this text.</summary>
        public static bool Button(Rect position, string text)
        {
            return Engine.inGUI && Engine.clickedButton == text;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// These sizes are fixed in this stub, while Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static class Application
    {
        public static readonly string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "engine-stand-in-" + System.Environment.ProcessId);

        public static void LoadLevel(string name)
        {
            Engine.LoadLevel(name);
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key)
        {
            return GetInt(key, 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static string GetString(string key)
        {
            return GetString(key, "");
        }

        public static string GetString(string key, string defaultValue)
        {
            object value;
            return values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        /// <summary>
        /// This does nothing here, so values stay in memory only, whereas Unity's Save writes them
        /// to disk.
        /// </summary>
        public static void Save()
        {
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            System.Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            System.Console.WriteLine("ERROR: " + message);
        }
    }

    public static class Resources
    {
        /// <summary>
        /// The prefab that the engine's part registered for the path. The game's art is missing:
        /// any other path loads a blank placeholder prefab named after the path, carrying an
        /// Animator, since the models these scripts load are animated.
        /// </summary>
        public static Object Load(string path)
        {
            GameObject registered;
            if (Engine.resources.TryGetValue(path, out registered))
            {
                return registered;
            }
            // For a path with no asset Unity returns null, but this stub builds a fresh
            // placeholder on each such call.
            GameObject placeholder = Engine.MakePrefab(new GameObject(path));
            placeholder.AddComponent<Animator>();
            return placeholder;
        }
    }

    public static class LayerMask
    {
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Environment" };

        public static int NameToLayer(string layerName)
        {
            return string.IsNullOrEmpty(layerName) ? -1 : System.Array.IndexOf(layers, layerName);
        }
    }
}
