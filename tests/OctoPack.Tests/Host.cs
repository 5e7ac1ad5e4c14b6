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
            Player player = Build(headless, config);
            Chainloader.LoadPlugin<BackpackPlugin>();
            return player;
        }

        /// <summary>The world of <see cref="Start"/> with its local player, before any plug-in loads.</summary>
        internal static Player Build(bool headless = false, string config = null)
        {
            Chainloader.Unload();
            Engine.Reset();
            BepInEx.Logging.Logger.Reset();
            Paths.SetRoot(Path.Combine(Path.GetTempPath(), "octopack-tests", Guid.NewGuid().ToString("N")));
            Directory.CreateDirectory(Paths.ConfigPath);
            if (config != null) File.WriteAllText(ConfigFile, config);
            Application.isBatchMode = headless;
            return GameWorld.Build();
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

        internal static ItemDrop.ItemData AddPack(Player player, int tier)
        {
            ItemDrop.ItemData pack = player.GetInventory().AddItem("BeltStrength", 1, 1, 0, 0L, "");
            PackItems.Mark(pack, tier);
            return pack;
        }

        /// <summary>A pack of the given tier in the inventory, used as the game uses an item: equipped.</summary>
        internal static ItemDrop.ItemData EquipPack(Player player, int tier = 0)
        {
            ItemDrop.ItemData pack = AddPack(player, tier);
            player.UseItem(player.GetInventory(), pack, true);
            Step();
            return pack;
        }

        /// <summary>A stack of the named item put into the given cell; returns the item the cell holds.</summary>
        internal static ItemDrop.ItemData Add(Inventory inv, string name, int stack, int x, int y)
        {
            ItemDrop.ItemData item = ObjectDB.instance.GetItemPrefab(name).GetComponent<ItemDrop>().m_itemData.Clone();
            item.m_stack = stack;
            Assert.True(inv.AddItem(item, stack, x, y), name + " at " + x + "," + y);
            return inv.GetItemAt(x, y);
        }

        // Takes the items in hand, then the game's Hide key stows them on the back.
        internal static void Stow(Player player, params string[] prefabs)
        {
            foreach (string prefab in prefabs) player.EquipItem(player.GetInventory().AddItem(prefab, 1, 1, 0, 0L, ""));
            Press(KeyCode.R);
            Step(2);
        }

        internal static InventoryGui OpenWorkbench(Player player)
        {
            player.SetCraftingStation(UnityEngine.Object.Instantiate(ZNetScene.instance.GetPrefab("piece_workbench")).GetComponent<CraftingStation>());
            InventoryGui.instance.Show(null);
            return InventoryGui.instance;
        }

        internal static TombStone Die(Player player)
        {
            player.SetHealth(0f);
            Step();
            return UnityEngine.Object.FindObjectsByType<TombStone>(FindObjectsSortMode.None).SingleOrDefault();
        }

        internal static ItemDrop[] DroppedPacks() => UnityEngine.Object.FindObjectsByType<ItemDrop>(FindObjectsSortMode.None).Where(d => PackItems.Is(d.m_itemData)).ToArray();
        internal static Transform Find(Transform root, string name) => root.GetComponentsInChildren<Transform>(true).FirstOrDefault(t => t.name == name);
        internal static InventoryGrid.Element Cell(Player player, int x, int y) => InventoryGui.instance.m_playerGrid.GetElement(x, y, player.GetInventory().GetWidth());
        internal static string[] PatchOwners() => HarmonyLib.Harmony.GetAllPatchedMethods().SelectMany(m => HarmonyLib.Harmony.GetPatchInfo(m).Owners).Distinct().ToArray();
        internal static string[] Messages => MessageHud.instance.m_messages.ToArray();
    }
}
