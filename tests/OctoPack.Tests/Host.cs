// The stand-in host for the tests: a fresh game world, the plug-in loaded as the chainloader loads
// it, and frames stepped the way the engine steps them.
using System;
using System.IO;
using System.Linq;
using BepInEx;
using BepInEx.Bootstrap;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OctoPack.Tests
{
    internal static class Host
    {
        internal static Player Start(bool headless = false, string config = null)
        {
            Chainloader.Unload();
            Engine.Reset();
            BepInEx.Logging.Logger.Reset();
            Paths.SetRoot(Path.Combine(Path.GetTempPath(), "octopack-tests", Guid.NewGuid().ToString("N")));
            Directory.CreateDirectory(Paths.ConfigPath);
            if (config != null) File.WriteAllText(ConfigFile, config);
            Application.isBatchMode = headless;
            Player player = GameWorld.Build();
            Chainloader.LoadPlugin<BackpackPlugin>();
            return player;
        }

        internal static string ConfigFile => Path.Combine(Paths.ConfigPath, "OctoPack.cfg");
        internal static BackpackPlugin Plugin => BackpackPlugin.Instance;
        internal static string Log => string.Join("\n", BepInEx.Logging.Logger.Lines);

        internal static void Step(int frames = 1, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < frames; i++) Engine.Step(deltaTime);
        }

        internal static void Press(KeyCode key, params KeyCode[] held)
        {
            foreach (KeyCode k in held) Input.SetKey(k, true);
            Input.SetKey(key, true);
            Step();
            Input.SetKey(key, false);
            foreach (KeyCode k in held) Input.SetKey(k, false);
            Step();
        }

        /// <summary>A pack of the given tier in the inventory, used as the game uses an item: equipped.</summary>
        internal static ItemDrop.ItemData EquipPack(Player player, int tier = 0)
        {
            ItemDrop.ItemData pack = player.GetInventory().AddItem("BeltStrength", 1, 1, 0, 0L, "");
            PackItems.Mark(pack, tier);
            player.UseItem(player.GetInventory(), pack, true);
            Step();
            return pack;
        }

        internal static string[] Messages => MessageHud.instance.m_messages.ToArray();
    }
}
