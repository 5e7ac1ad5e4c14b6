// Stand-in for the equipment-and-quick-slots plug-in: its extra rows, a row of 5 equipment and 3 quick slots below the visible rows, each item's slot kept at save and at death, and its rows set while a character loads.
using System.Collections.Generic;
using BepInEx;
using HarmonyLib;
using UnityEngine;
using ItemType = ItemDrop.ItemData.ItemType;

namespace EquipmentAndQuickSlots
{
    [BepInPlugin(Guid, "Equipment and Quick Slots", "2.1.0")]
    public class Plugin : BaseUnityPlugin
    {
        public const string Guid = "randyknapp.mods.equipmentandquickslots";

        public void Awake()
        {
            Harmony harmony = new Harmony(Guid);
            harmony.Patch(AccessTools.Method(typeof(Player), "OnDeath"), new HarmonyMethod(typeof(Slots), nameof(Slots.SaveSlots)));
            harmony.Patch(AccessTools.Method(typeof(Player), "Save"), new HarmonyMethod(typeof(Slots), nameof(Slots.SaveSlots)));
            harmony.Patch(AccessTools.Method(typeof(Player), "Load"), postfix: new HarmonyMethod(typeof(Slots), nameof(Slots.LoadRows)));
        }
    }

    public static class Slots
    {
        public const string SavedKey = "randyknapp.mods.equipmentandquickslots.Slot";
        public static readonly Slot[] slots = Build();
        public static int PrefabRows => 4;
        public static int ExtraRows => 1;
        public static int BaseRows { get; private set; } = 4;
        public static int VisibleRows => BaseRows + ExtraRows;
        public static int FullHeight => VisibleRows + 1;
        public static Player CurrentPlayer => Player.m_localPlayer;

        public static Slot[] Build()
        {
            ItemType?[] types = { ItemType.Helmet, ItemType.Chest, ItemType.Legs, ItemType.Shoulder, ItemType.Utility, null, null, null };
            Slot[] all = new Slot[types.Length];
            for (int i = 0; i < all.Length; i++) all[i] = new Slot { Index = i, Type = types[i] };
            return all;
        }

        // During a load the items are still at their saved cells, so the slot row moves without them.
        public static void SetBaseRowsForLoad(int rows)
        {
            BaseRows = rows;
            if (CurrentPlayer) CurrentPlayer.GetInventory().m_height = FullHeight;
        }

        // Postfix of Player.Load: the loaded character starts at this plug-in's own row count, its items still at their saved cells.
        public static void LoadRows(Player __instance)
        {
            if (__instance == CurrentPlayer) SetBaseRowsForLoad(PrefabRows);
        }

        public static void SetBaseRows(int rows)
        {
            Player player = CurrentPlayer;
            List<ItemDrop.ItemData> slotted = player ? player.GetInventory().GetAllItems().FindAll(IsItemInSlot) : new List<ItemDrop.ItemData>();
            SetBaseRowsForLoad(rows);
            foreach (ItemDrop.ItemData item in slotted) item.m_gridPos = new Vector2i(item.m_gridPos.x, VisibleRows);
        }

        public static Slot GetSlotInGrid(Vector2i pos) => pos.y == VisibleRows && pos.x >= 0 && pos.x < slots.Length ? slots[pos.x] : null;

        public static bool IsItemInSlot(ItemDrop.ItemData item) => CurrentPlayer && CurrentPlayer.GetInventory().ContainsItem(item) && GetSlotInGrid(item.m_gridPos) != null;

        public static int GetEmptyQuickSlots()
        {
            int free = 0;
            foreach (Slot slot in slots) if (slot.IsActive && !slot.IsEquipmentSlot && slot.IsFree) free++;
            return free;
        }

        public static bool TryGetSavedPlayerSlot(ItemDrop.ItemData item, out Slot slot)
        {
            slot = item.m_customData.TryGetValue(SavedKey, out string saved) && int.TryParse(saved, out int i) && i >= 0 && i < slots.Length ? slots[i] : null;
            return slot != null;
        }

        public static bool WouldFitEquipmentSlot(Slot slot, ItemDrop.ItemData item) => slot.IsEquipmentSlot && slot.ItemFits(item);

        // Prefix of Player.Save and Player.OnDeath: each slotted item remembers its slot, so a load and the grave can give it back.
        public static void SaveSlots(Player __instance)
        {
            foreach (ItemDrop.ItemData item in __instance.GetInventory().GetAllItems())
            {
                if (IsItemInSlot(item)) item.m_customData[SavedKey] = item.m_gridPos.x.ToString();
                else item.m_customData.Remove(SavedKey);
            }
        }
    }

    public class Slot
    {
        public int Index;
        public ItemType? Type;
        public bool IsActive => Slots.CurrentPlayer;
        public bool IsEquipmentSlot => Type != null;
        public Vector2i GridPosition => new Vector2i(Index, Slots.VisibleRows);
        public bool IsFree => Slots.CurrentPlayer.GetInventory().GetItemAt(Index, Slots.VisibleRows) == null;

        public bool ItemFits(ItemDrop.ItemData item) => Type == null || item.m_shared.m_itemType == Type;
    }
}
