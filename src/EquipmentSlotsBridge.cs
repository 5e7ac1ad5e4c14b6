/*
 * Reaches a static Slots type in another loaded assembly purely through reflection. The type is
 * found by its full name and cached once found. Each property and method then looks up its member
 * by name on every call and casts the result. Callers check Present before using any other member,
 * since those members assume the type was found.
 */
using System;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace OctoPack
{
    /// <summary>
    /// Reflection access to the static Slots API of the equipment-and-quick-slots add-on. The add-on
    /// is optional; stock Valheim and non-quick-slot players keep returning default values.
    /// </summary>
    internal static class EquipmentSlotsBridge
    {
        internal const string Guid = "randyknapp.mods.equipmentandquickslots";
        private const string Name = "EquipmentAndQuickSlots.Slots";
        private static Type slotsType;
        /// <summary>
        /// A failed search is not cached, so every call rescans all loaded assemblies until one
        /// contains the type.
        /// </summary>
        private static Type Slots
        {
            get
            {
                if (slotsType != null) return slotsType;
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                { slotsType = assembly.GetType(Name, false); if (slotsType != null) return slotsType; }
                return null;
            }
        }
        internal static bool Present { get { return Slots != null; } }
        /// <summary>
        /// Reads a static property of any visibility by name, with no instance.
        /// </summary>
        private static object Get(string name) { return Slots.GetProperty(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null); }
        internal static int PrefabRows { get { return (int)Get("PrefabRows"); } }
        internal static int ExtraRows { get { return (int)Get("ExtraRows"); } }
        internal static int VisibleRows { get { return (int)Get("VisibleRows"); } }
        internal static int FullHeight { get { return (int)Get("FullHeight"); } }
        internal static int BaseRows { get { return (int)Get("BaseRows"); } }
        internal static MethodInfo LoadResize { get { return AccessTools.Method(Slots, "SetBaseRowsForLoad", new[] { typeof(int) }); } }
        internal static MethodInfo RowResize { get { return AccessTools.Method(Slots, "SetBaseRows", new[] { typeof(int) }); } }
        internal static Player CurrentPlayer { get { return Get("CurrentPlayer") as Player; } }
        /// <summary>
        /// The second argument is the method's out parameter, which Invoke writes back into
        /// args[1]; a false return gives null.
        /// </summary>
        internal static object SavedSlot(ItemDrop.ItemData item)
        {
            var args = new object[] { item, null };
            if (!(bool)AccessTools.Method(Slots, "TryGetSavedPlayerSlot").Invoke(null, args)) return null;
            return args[1];
        }
        /// <summary>
        /// Reads BaseRows first and calls SetBaseRows only when the count actually differs.
        /// </summary>
        internal static void Resize(int rows) {
            if (BaseRows != rows)
                AccessTools.Method(Slots, "SetBaseRows", new[] { typeof(int) }).Invoke(null, new object[] { rows });
        }
        internal static bool ItemInSlot(ItemDrop.ItemData item)
        { return (bool)AccessTools.Method(Slots, "IsItemInSlot").Invoke(null, new object[] { item }); }
        /// <summary>
        /// A grid position with no slot counts as not a slot.
        /// </summary>
        internal static bool PositionIsSlot(object pos)
        {
            var slot = AccessTools.Method(Slots, "GetSlotInGrid").Invoke(null, new[] { pos });
            return slot != null && (bool)slot.GetType().GetProperty("IsActive").GetValue(slot, null);
        }
        internal static bool IsEquipmentPosition(object pos)
        {
            var slot = AccessTools.Method(Slots, "GetSlotInGrid").Invoke(null, new[] { pos });
            return slot != null && (bool)slot.GetType().GetProperty("IsEquipmentSlot").GetValue(slot, null);
        }
        internal static int EmptyQuickSlots
        { get { return (int)AccessTools.Method(Slots, "GetEmptyQuickSlots").Invoke(null, null); } }
        /// <summary>
        /// Returns the saved slot only when it is active, free, an equipment slot and
        /// WouldFitEquipmentSlot accepts the item; the first failed check returns null.
        /// </summary>
        internal static object RecoverySlot(ItemDrop.ItemData item)
        {
            var slot = SavedSlot(item);
            if (slot == null) return null;
            var type = slot.GetType();
            foreach (var name in new[] { "IsActive", "IsFree", "IsEquipmentSlot" })
                if (!(bool)type.GetProperty(name).GetValue(slot, null)) return null;
            return (bool)AccessTools.Method(Slots, "WouldFitEquipmentSlot").Invoke(null, new[] { slot, item })
                ? slot : null;
        }
        /// <summary>
        /// Reads the private static slots array and counts non-null slots that are active, free and
        /// whose ItemFits accepts the item.
        /// </summary>
        internal static int CompatibleEmptySlots(ItemDrop.ItemData item)
        {
            var array = AccessTools.Field(Slots, "slots").GetValue(null) as Array;
            int result = 0;
            foreach (var slot in array)
            {
                if (slot == null) continue;
                var type = slot.GetType();
                if ((bool)type.GetProperty("IsActive").GetValue(slot, null) &&
                    (bool)type.GetProperty("IsFree").GetValue(slot, null) &&
                    (bool)AccessTools.Method(type, "ItemFits").Invoke(slot, new object[] { item }))
                    result++;
            }
            return result;
        }
    }
}
