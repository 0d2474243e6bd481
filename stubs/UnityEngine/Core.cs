// Stand-in for the Unity engine: time, input, prefs, JSON, the application and the attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float fixedDeltaTime = 0.02f;
        public static float time, unscaledTime, unscaledDeltaTime, timeSinceLevelLoad;
        internal static float frameDeltaTime;
        internal static bool inFixedStep;

        // Inside a fixed step the frame's delta is the fixed one, as in the engine.
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDeltaTime;

        internal static void Reset()
        {
            timeScale = 1f;
            time = unscaledTime = unscaledDeltaTime = timeSinceLevelLoad = frameDeltaTime = 0f;
        }
    }

    public enum KeyCode
    {
        None, Return, Escape, Space, H, R, LeftControl
    }

    // What the host holds is set with SetKey, SetButton, SetMouseButton and SetAxis; a press is
    // "down" in the next frame only.
    public static class Input
    {
        private static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition;
        public static Vector2 mouseScrollDelta;

        public static void SetKey(KeyCode key, bool isHeld) => Set("key " + key, isHeld);
        public static void SetButton(string buttonName, bool isHeld) => Set("button " + buttonName, isHeld);
        public static void SetMouseButton(int button, bool isHeld) => Set("mouse " + button, isHeld);
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        private static void Set(string input, bool isHeld)
        {
            if (!isHeld)
                held.Remove(input);
            else if (held.Add(input))
                down.Add(input);
        }

        public static bool anyKey => held.Count > 0;
        public static bool GetKey(KeyCode key) => held.Contains("key " + key);
        public static bool GetKeyDown(KeyCode key) => down.Contains("key " + key);
        public static bool GetButtonDown(string buttonName) => down.Contains("button " + buttonName);
        public static bool GetMouseButton(int button) => held.Contains("mouse " + button);
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static float GetAxisRaw(string axisName) => GetAxis(axisName);

        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
            mouseScrollDelta = Vector2.zero;
        }
    }

    // Kept in memory, and in a JSON file when the host names one in path.
    public static class PlayerPrefs
    {
        public static string path;
        private static Dictionary<string, object> prefs;

        private static Dictionary<string, object> Prefs
        {
            get
            {
                if (prefs == null)
                {
                    prefs = new Dictionary<string, object>();
                    if (path != null && File.Exists(path))
                    {
                        foreach (var pref in JObject.Parse(File.ReadAllText(path)).Properties())
                            prefs[pref.Name] = pref.Value.Type == JTokenType.Integer ? (object)(int)pref.Value : (string)pref.Value;
                    }
                }
                return prefs;
            }
        }

        private static void Set(string key, object value)
        {
            Prefs[key] = value;
            if (path != null)
                File.WriteAllText(path, JsonConvert.SerializeObject(prefs, Formatting.Indented));
        }

        public static int GetInt(string key) => Prefs.TryGetValue(key, out var value) && value is int i ? i : 0;
        public static string GetString(string key) => Prefs.TryGetValue(key, out var value) && value is string s ? s : "";
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value);
        public static bool HasKey(string key) => Prefs.ContainsKey(key);

        internal static void Reset()
        {
            prefs = null;
            path = null;
        }
    }

    // Hands on to Newtonsoft.Json with the fields the engine serializes: public ones and
    // [SerializeField] private ones, no properties, none that hold engine objects.
    public static class JsonUtility
    {
        private static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new FieldResolver() };

        // As in the engine, only an object (a class or struct) stands at the top, never a list or array.
        public static string ToJson(object obj) => obj is System.Collections.ICollection ? "{}" : JsonConvert.SerializeObject(obj, settings);
        public static T FromJson<T>(string json) => typeof(System.Collections.ICollection).IsAssignableFrom(typeof(T)) ? throw new ArgumentException("JSON must represent an object type.") : JsonConvert.DeserializeObject<T>(json, settings);

        private class FieldResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType) =>
                objectType.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Where(f => Object.IsSerialized(f) && !typeof(Object).IsAssignableFrom(f.FieldType)).Cast<MemberInfo>().ToList();

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                var property = base.CreateProperty(member, memberSerialization);
                property.Readable = property.Writable = true;
                return property;
            }
        }
    }

    public static class Application
    {
        public static bool isEditor;
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public enum CursorLockMode
    {
        None, Confined
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer = "";
    }

    public class TextEditor
    {
        public string text = "";
        private string selected = "";

        public void SelectAll() => selected = text;
        public void Copy() => GUIUtility.systemCopyBuffer = selected;
    }

    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Gizmos
    {
        public static Color color;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenu : Attribute
    {
    }
}
