// Stand-in for BepInEx.Logging: log sources writing "[Level  :  Source] text" lines, Unity log capture.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BepInEx.Logging
{
    /// <summary>
    /// Only three levels exist here, while BepInEx's LogLevel also has Fatal, Message and Debug,
    /// with matching log methods on ManualLogSource.
    /// </summary>
    public enum LogLevel
    {
        Error = 2,
        Warning = 4,
        Info = 16
    }

    public class ManualLogSource
    {
        public string SourceName { get; }

        public ManualLogSource(string sourceName)
        {
            SourceName = sourceName;
        }

        public void Log(LogLevel level, object data)
        {
            Logger.Write(level, SourceName, data);
        }

        public void LogError(object data) { Log(LogLevel.Error, data); }
        public void LogWarning(object data) { Log(LogLevel.Warning, data); }
        public void LogInfo(object data) { Log(LogLevel.Info, data); }
    }

    public static class Logger
    {
        public static List<string> Lines { get; } = new List<string>();
        public static Action<string> LineWritten;
        internal static readonly ManualLogSource Internal = new ManualLogSource("BepInEx");

        public static ManualLogSource CreateLogSource(string sourceName)
        {
            HookUnityLog();
            return new ManualLogSource(sourceName);
        }

        public static void Reset()
        {
            lock (Lines)
            {
                Lines.Clear();
            }
            HookUnityLog();
        }

        internal static void Write(LogLevel level, string source, object data)
        {
            string line = $"[{level,-7}:{source,10}] {data}";
            lock (Lines)
            {
                Lines.Add(line);
            }
            LineWritten?.Invoke(line);
        }

        private static void HookUnityLog()
        {
            Application.logMessageReceived -= UnityLog;
            Application.logMessageReceived += UnityLog;
        }

        private static void UnityLog(string condition, string stackTrace, LogType type)
        {
            LogLevel level = type == LogType.Error || type == LogType.Assert || type == LogType.Exception ? LogLevel.Error
                : type == LogType.Warning ? LogLevel.Warning : LogLevel.Info;
            Write(level, "Unity Log", type == LogType.Exception ? condition + "\nStack trace:\n" + stackTrace : condition);
        }
    }
}
