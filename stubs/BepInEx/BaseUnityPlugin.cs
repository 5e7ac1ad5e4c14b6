// Stand-in for BepInEx.BaseUnityPlugin, PluginInfo and Paths: plug-in metadata, config file and log source.
using System;
using System.IO;
using System.Reflection;
using BepInEx.Configuration;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx
{
    public abstract class BaseUnityPlugin : MonoBehaviour
    {
        public ManualLogSource Logger { get; }
        public ConfigFile Config { get; }

        /// <summary>
        /// Unlike BepInEx, which also finds or creates the plug-in's PluginInfo and exposes it as
        /// Info, this stub sets only Logger and Config.
        /// </summary>
        protected BaseUnityPlugin()
        {
            BepInPlugin metadata = GetType().GetCustomAttribute<BepInPlugin>();
            if (metadata == null)
            {
                throw new InvalidOperationException("Can't create an instance of " + GetType().FullName + " because it inherits from BaseUnityPlugin and the BepInPlugin attribute is missing.");
            }
            Logger = BepInEx.Logging.Logger.CreateLogSource(metadata.Name);
            Config = new ConfigFile(Path.Combine(Paths.ConfigPath, metadata.GUID + ".cfg"), false, metadata);
        }
    }

    public class PluginInfo
    {
        public BaseUnityPlugin Instance { get; internal set; }
        public string Location { get; internal set; }
    }

    public static class Paths
    {
        public static string ConfigPath { get; private set; }

        static Paths()
        {
            // BepInEx derives ConfigPath from its own install folder; here it defaults under the
            // program's base directory until SetRoot replaces it.
            SetRoot(Path.Combine(AppContext.BaseDirectory, "BepInEx"));
        }

        public static void SetRoot(string root) => ConfigPath = Path.Combine(Path.GetFullPath(root), "config");
    }
}
