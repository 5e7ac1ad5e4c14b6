/*
 * Carries settings over from an older name. It copies the old config file when no new one exists,
 * then reloads it. It also copies the stored inventory height unless the new key is already
 * present.
 */
using BepInEx;
using System.Collections.Generic;
using System.IO;
using BepInEx.Configuration;

namespace OctoPack;

internal static class LegacyMigration
{
    internal static void Config(ConfigFile config)
    {
        string previous = Path.Combine(Paths.ConfigPath, "Evtemex.Backpack.cfg");
        if (!File.Exists(config.ConfigFilePath) && File.Exists(previous))
        {
            File.Copy(previous, config.ConfigFilePath, false);
            config.Reload();
        }
    }

    internal static void PlayerData(Dictionary<string, string> data)
    {
        if (!data.ContainsKey("OctoPack.BaseInventoryHeight") &&
            data.TryGetValue("Evtemex.Backpack.BaseInventoryHeight", out string value))
            data["OctoPack.BaseInventoryHeight"] = value;
    }
}
