// Stand-in for BepInEx.Bootstrap.Chainloader: loads plug-in types onto the manager object, keeps PluginInfos.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx.Logging;
using UnityEngine;

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        private static GameObject manager;

        public static Dictionary<string, PluginInfo> PluginInfos { get; } = new Dictionary<string, PluginInfo>();

        public static T LoadPlugin<T>() where T : BaseUnityPlugin
        {
            return (T)LoadPlugin(typeof(T));
        }

        /// <summary>
        /// BepInEx loads every plug-in in its plugins folder at startup, sorted so dependencies
        /// come first; this stub loads one type on request, so a dependency counts only if it was
        /// loaded earlier.
        /// </summary>
        public static BaseUnityPlugin LoadPlugin(Type pluginType)
        {
            BepInPlugin metadata = pluginType.GetCustomAttribute<BepInPlugin>();
            if (metadata == null)
            {
                throw new ArgumentException(pluginType.FullName + " has no BepInPlugin attribute.");
            }
            ManualLogSource log = BepInEx.Logging.Logger.Internal;
            string name = metadata.Name + " " + metadata.Version;
            if (PluginInfos.TryGetValue(metadata.GUID, out PluginInfo loaded) && loaded.Instance != null)
            {
                log.LogWarning("Skipping [" + name + "] because a plugin with the same GUID is already loaded");
                return null;
            }
            string[] incompatible = pluginType.GetCustomAttributes<BepInIncompatibility>()
                .Select(a => a.IncompatibilityGUID).Where(PluginInfos.ContainsKey).ToArray();
            if (incompatible.Length > 0)
            {
                log.LogError("Could not load [" + name + "] because it is incompatible with: " + string.Join(", ", incompatible));
                return null;
            }
            string[] missing = pluginType.GetCustomAttributes<BepInDependency>()
                .Where(d => (d.Flags & BepInDependency.DependencyFlags.HardDependency) != 0 && !PluginInfos.ContainsKey(d.DependencyGUID))
                .Select(d => d.DependencyGUID).ToArray();
            if (missing.Length > 0)
            {
                log.LogError("Could not load [" + name + "] because it has missing dependencies: " + string.Join(", ", missing));
                return null;
            }
            log.LogInfo("Loading [" + name + "]");
            if (manager == null)
            {
                manager = new GameObject("BepInEx_Manager");
            }
            PluginInfo info = new PluginInfo { Location = pluginType.Assembly.Location };
            PluginInfos[metadata.GUID] = info;
            try
            {
                info.Instance = (BaseUnityPlugin)manager.AddComponent(pluginType);
            }
            catch (Exception e)
            {
                PluginInfos.Remove(metadata.GUID);
                log.LogError("Error loading [" + name + "] : " + e);
                return null;
            }
            return info.Instance;
        }

        /// <summary>
        /// BepInEx has no such call; here the manager object is destroyed and every plug-in record
        /// is dropped.
        /// </summary>
        public static void Unload()
        {
            if (manager != null)
            {
                UnityEngine.Object.DestroyImmediate(manager);
            }
            manager = null;
            PluginInfos.Clear();
        }
    }
}
