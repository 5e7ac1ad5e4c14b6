// Stand-in for BepInEx.Configuration.ConfigFile: binds entries, writes and re-reads the .cfg text, keeps orphans.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using BepInEx.Logging;

namespace BepInEx.Configuration
{
    public class ConfigFile
    {
        private readonly BepInPlugin ownerMetadata;
        private readonly object ioLock = new object();

        public Dictionary<ConfigDefinition, ConfigEntryBase> Entries { get; } = new Dictionary<ConfigDefinition, ConfigEntryBase>();
        public Dictionary<ConfigDefinition, string> OrphanedEntries { get; } = new Dictionary<ConfigDefinition, string>();
        public string ConfigFilePath { get; }
        public bool SaveOnConfigSet { get; set; } = true;
        public ICollection<ConfigDefinition> Keys => Entries.Keys;

        public event EventHandler<SettingChangedEventArgs> SettingChanged;

        public ConfigFile(string configPath, bool saveOnInit, BepInPlugin ownerMetadata)
        {
            this.ownerMetadata = ownerMetadata;
            ConfigFilePath = Path.GetFullPath(configPath ?? throw new ArgumentNullException(nameof(configPath)));
            if (File.Exists(ConfigFilePath))
            {
                Reload();
            }
            else if (saveOnInit)
            {
                Save();
            }
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, ConfigDescription configDescription = null)
        {
            return Bind(new ConfigDefinition(section, key), defaultValue, configDescription);
        }

        public ConfigEntry<T> Bind<T>(string section, string key, T defaultValue, string description)
        {
            return Bind(new ConfigDefinition(section, key), defaultValue, new ConfigDescription(description));
        }

        /// <summary>
        /// Private here, while BepInEx exposes this ConfigDefinition overload as public.
        /// </summary>
        private ConfigEntry<T> Bind<T>(ConfigDefinition definition, T defaultValue, ConfigDescription description)
        {
            if (!TomlTypeConverter.CanConvert(typeof(T)))
            {
                throw new ArgumentException($"Type {typeof(T)} is not supported by the config system.");
            }
            lock (ioLock)
            {
                if (Entries.TryGetValue(definition, out ConfigEntryBase existing))
                {
                    return (ConfigEntry<T>)existing;
                }
                ConfigEntry<T> entry = new ConfigEntry<T>(this, definition, defaultValue, description);
                Entries[definition] = entry;
                if (OrphanedEntries.TryGetValue(definition, out string stored))
                {
                    OrphanedEntries.Remove(definition);
                    entry.SetSerializedValue(stored);
                }
                if (SaveOnConfigSet)
                {
                    Save();
                }
                return entry;
            }
        }

        public bool Remove(ConfigDefinition key)
        {
            lock (ioLock)
            {
                return Entries.Remove(key);
            }
        }

        /// <summary>
        /// Values for bound entries are applied only after the whole file has been read. This stub
        /// raises no event when a reload ends, unlike BepInEx, which raises ConfigReloaded.
        /// </summary>
        public void Reload()
        {
            lock (ioLock)
            {
                OrphanedEntries.Clear();
                List<KeyValuePair<ConfigEntryBase, string>> found = new List<KeyValuePair<ConfigEntryBase, string>>();
                string section = string.Empty;
                foreach (string raw in File.ReadAllLines(ConfigFilePath))
                {
                    string line = raw.Trim();
                    if (line.StartsWith("#"))
                    {
                        continue;
                    }
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        section = line.Substring(1, line.Length - 2);
                        continue;
                    }
                    string[] split = line.Split(new[] { '=' }, 2);
                    if (split.Length != 2)
                    {
                        continue;
                    }
                    ConfigDefinition definition = new ConfigDefinition(section, split[0].Trim());
                    if (Entries.TryGetValue(definition, out ConfigEntryBase entry))
                    {
                        found.Add(new KeyValuePair<ConfigEntryBase, string>(entry, split[1].Trim()));
                    }
                    else
                    {
                        OrphanedEntries[definition] = split[1].Trim();
                    }
                }
                foreach (KeyValuePair<ConfigEntryBase, string> pair in found)
                {
                    pair.Key.SetSerializedValue(pair.Value);
                }
            }
        }

        public void Save()
        {
            lock (ioLock)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(ConfigFilePath));
                StringWriter writer = new StringWriter();
                if (ownerMetadata != null)
                {
                    writer.WriteLine($"## Settings file was created by plugin {ownerMetadata.Name} v{ownerMetadata.Version}");
                    writer.WriteLine($"## Plugin GUID: {ownerMetadata.GUID}");
                    writer.WriteLine();
                }
                var all = Entries.Select(x => (Definition: x.Key, Entry: x.Value, Value: x.Value.GetSerializedValue()))
                    .Concat(OrphanedEntries.Select(x => (Definition: x.Key, Entry: (ConfigEntryBase)null, x.Value)));
                foreach (var section in all.GroupBy(x => x.Definition.Section).OrderBy(x => x.Key, StringComparer.Ordinal))
                {
                    writer.WriteLine($"[{section.Key}]");
                    foreach (var item in section)
                    {
                        writer.WriteLine();
                        item.Entry?.WriteDescription(writer);
                        writer.WriteLine($"{item.Definition.Key} = {item.Value}");
                    }
                    writer.WriteLine();
                }
                File.WriteAllText(ConfigFilePath, writer.ToString(), new UTF8Encoding(false));
            }
        }

        /// <summary>
        /// A null changed entry is passed on to the save and the handlers here, unlike BepInEx,
        /// which throws ArgumentNullException first.
        /// </summary>
        internal void OnSettingChanged(object sender, ConfigEntryBase changed)
        {
            if (SaveOnConfigSet)
            {
                Save();
            }
            EventHandler<SettingChangedEventArgs> handlers = SettingChanged;
            if (handlers == null)
            {
                return;
            }
            SettingChangedEventArgs args = new SettingChangedEventArgs(changed);
            foreach (EventHandler<SettingChangedEventArgs> handler in handlers.GetInvocationList().Cast<EventHandler<SettingChangedEventArgs>>())
            {
                try
                {
                    handler(sender, args);
                }
                catch (Exception e)
                {
                    Logger.Internal.LogError(e);
                }
            }
        }
    }

    public sealed class SettingChangedEventArgs : EventArgs
    {
        public ConfigEntryBase ChangedSetting { get; }

        public SettingChangedEventArgs(ConfigEntryBase changedSetting)
        {
            ChangedSetting = changedSetting;
        }
    }
}
