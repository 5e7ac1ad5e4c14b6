// Stand-in for UnityEngine.Application, Debug, Screen, QualitySettings and SystemInfo: host-set player state and the log.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        public static bool isBatchMode { get; set; }
        public static bool isFocused { get; set; } = true;
        public static int targetFrameRate { get; set; } = -1;

        internal static void Log(string condition, string stackTrace, LogType type)
        {
            logMessageReceived?.Invoke(condition, stackTrace, type);
        }

        internal static void Reset()
        {
            isBatchMode = false;
            isFocused = true;
            targetFrameRate = -1;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(Text(message), "", LogType.Log);
        public static void LogWarning(object message) => Application.Log(Text(message), "", LogType.Warning);
        public static void LogError(object message) => Application.Log(Text(message), "", LogType.Error);

        public static void LogException(Exception exception, Object context)
        {
            Application.Log(exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "", LogType.Exception);
        }

        private static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;

        internal static void Reset()
        {
            width = 1920;
            height = 1080;
        }
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public static class SystemInfo
    {
        public static Rendering.GraphicsDeviceType graphicsDeviceType => Application.isBatchMode ? Rendering.GraphicsDeviceType.Null : Rendering.GraphicsDeviceType.Direct3D11;
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Direct3D11 = 2,
        Null = 4
    }
}
