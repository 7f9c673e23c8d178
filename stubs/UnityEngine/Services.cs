// Stand-in for Unity's static services (Debug, Application, PlayerPrefs, Screen, JsonUtility, Input) and inspector attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }
    }

    public static class Application
    {
        // Set by Quit(): the host reads it to know the game asked to stop.
        public static bool quitRequested;

        public static string dataPath => Folder("UNITY_DATA_PATH", "Data");
        public static string persistentDataPath => Folder("UNITY_PERSISTENT_DATA_PATH", "PersistentData");

        static string Folder(string variable, string fallback)
        {
            string path = Environment.GetEnvironmentVariable(variable);
            path = string.IsNullOrEmpty(path) ? Path.Combine(Directory.GetCurrentDirectory(), fallback) : path;
            Directory.CreateDirectory(path);
            return path;
        }

        public static void Quit()
        {
            quitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values are kept in memory only and are lost when the process ends, unlike Unity, which
        /// saves them to disk.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }
    }

    public static class Screen
    {
        public static int width = 1920;
        public static int height = 1080;
    }

    public static class JsonUtility
    {
        // Like Unity: public fields only (no properties); references to engine objects are left out.
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { KeepPlainFields } },
        };

        /// <summary>
        /// Only public fields survive, so private fields marked SerializeField are neither written
        /// nor read, unlike in Unity.
        /// </summary>
        static void KeepPlainFields(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
            {
                return;
            }
            for (int i = info.Properties.Count - 1; i >= 0; i--)
            {
                if (!(info.Properties[i].AttributeProvider is FieldInfo) || typeof(Object).IsAssignableFrom(info.Properties[i].PropertyType))
                {
                    info.Properties.RemoveAt(i);
                }
            }
        }

        public static string ToJson(object obj) => obj == null ? "" : JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        // Host side: the value GetAxisRaw reports for this axis until set again.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>
        /// An axis that was never set reads as 0, whereas Unity raises an error for an axis not set
        /// up in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
    }

    public class HideInInspector : Attribute
    {
    }

    public class SerializeField : Attribute
    {
    }

    public class TextAreaAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    public class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type m_Type0;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }
    }
}
