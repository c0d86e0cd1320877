// Stand-in for Unity's inspector attributes, Debug, Screen, Application, LayerMask, JsonUtility and the UnityEngine.Rendering / UnityEngine.Diagnostics names the game uses.
using System;
using System.Globalization;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    // ---- Inspector attributes: markers only, nothing reads them here. ----

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class TooltipAttribute : PropertyAttribute
    {
        public readonly string tooltip;
        public TooltipAttribute(string tooltip) { this.tooltip = tooltip; }
    }

    // Allowed on any declaration: the game also puts it on a method (GL_Game.Start).
    public sealed class HideInInspector : Attribute { }

    public sealed class ExecuteInEditMode : Attribute { }

    [AttributeUsage(AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute
    {
        public readonly string menuItem;
        public ContextMenu(string itemName) { menuItem = itemName; }
    }

    // ---- Logging ----

    public enum LogType { Error = 0, Log = 3, Exception = 4 }

    // Each call prints one line to standard output and raises Application.logMessageReceived.
    public static class Debug
    {
        public static void Log(object message) => Write(ToText(message), "", LogType.Log);
        public static void LogError(object message) => Write(ToText(message), "", LogType.Error);

        public static void LogFormat(string format, params object[] args) =>
            Write(string.Format(CultureInfo.InvariantCulture, format, args), "", LogType.Log);

        public static void LogErrorFormat(string format, params object[] args) =>
            Write(string.Format(CultureInfo.InvariantCulture, format, args), "", LogType.Error);

        public static void LogException(Exception exception)
        {
            if (exception == null) { Write("Null", "", LogType.Exception); return; }
            Write(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        private static string ToText(object message) => message == null ? "Null" : message.ToString();

        private static void Write(string condition, string stackTrace, LogType type)
        {
            string prefix = type switch
            {
                LogType.Error => "[Error] ",
                LogType.Exception => "[Exception] ",
                _ => "",
            };
            Console.Out.WriteLine(prefix + condition);
            Application.RaiseLog(condition, stackTrace, type);
        }
    }

    // ---- Screen and application ----

    // A fixed portrait phone screen.
    public static class Screen
    {
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum RuntimePlatform
    {
        OSXPlayer = 1,
        IPhonePlayer = 8,
        Android = 11,
        tvOS = 31,
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2,
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        private static bool _reachable = true;

        /// <summary>
        /// Always true here, whereas Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;

        /// <summary>
        /// A fixed identifier, rather than the one set for the built app as in Unity.
        /// </summary>
        public static string identifier => "com.super.fishing.boom.free.game";

        /// <summary>
        /// Always Android, unlike Unity, which reports the platform the code actually runs on.
        /// </summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;

        // Read from UNITY_PERSISTENT_DATA_PATH on every get, so each run or test picks its own folder.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                    path = Path.Combine(Path.GetTempPath(), "fishing-game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static NetworkReachability internetReachability =>
            _reachable ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;

        // The device's "network on/off" switch.
        internal static void SetReachable(bool on) { _reachable = on; }

        // Called by Player.Reset: network back on.
        internal static void ResetState()
        {
            _reachable = true;
        }

        /// <summary>
        /// Only logs the call and returns, whereas Unity closes the running player.
        /// </summary>
        public static void Quit() => Debug.Log("Application.Quit");

        public static void OpenURL(string url)
        {
            // Only logs the address. Unity would open it in a browser or app.
            Debug.Log("Application.OpenURL: " + url);
        }

        internal static void RaiseLog(string condition, string stackTrace, LogType type) =>
            logMessageReceived?.Invoke(condition, stackTrace, type);
    }

    // ---- Layers and JSON ----

    public struct LayerMask
    {
        // Only Unity's built-in layers the game names.
        public static int NameToLayer(string layerName)
        {
            switch (layerName)
            {
                case "Default": return 0;
                case "UI": return 5;
                default: return -1;
            }
        }
    }

    // Hands on to Newtonsoft.Json.
    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft also fills public properties and runs constructors, whereas Unity's
        /// JsonUtility fills only public and [SerializeField] fields.
        /// </summary>
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }
}

namespace UnityEngine.Rendering
{
    public enum StencilOp
    {
        Keep = 0,
    }

    public enum CompareFunction
    {
        Equal = 3,
    }

    [Flags]
    public enum ColorWriteMask
    {
        All = 15,
    }
}

namespace UnityEngine.Diagnostics
{
    // GL_Input has `using UnityEngine.Diagnostics;` but calls nothing from it, and a namespace
    // needs at least one type to exist.
    public static class Utils { }
}
