/*
 * Adds a per-character unlock, bound by Alt-clicking a native key in one's own inventory, through
 * Harmony patches on door key checks, inventory clicks and item tooltips. Patch must run once to
 * install them. The local player's state lives in its custom data through SwampKeyUnlockRule. Tick
 * copies it to a networked bool at most every half second, so Unlocked can read other players'
 * state.
 */
namespace OctoPack;

using System;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

internal static class SwampKeyUnlock
{
    private const string NetworkKey = "OctoPack.SwampKeyAccess.v1";
    private static readonly FieldInfo DragItem = AccessTools.Field(typeof(InventoryGui), "m_dragItem");
    private static float nextPublish;

    internal static void Patch(Harmony harmony)
    {
        harmony.Patch(AccessTools.Method(typeof(Door), "HaveKey"), postfix: new HarmonyMethod(typeof(SwampKeyUnlock), nameof(HaveKey)));
        // Prefix at very high priority; returning false skips the original click handling.
        harmony.Patch(AccessTools.Method(typeof(InventoryGui), "OnSelectedItem"), new HarmonyMethod(typeof(SwampKeyUnlock), nameof(Selected)) { priority = Priority.VeryHigh });
        // Every GetTooltip overload that returns string gets the same postfix.
        foreach (var method in typeof(ItemDrop.ItemData).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            if (method.Name == nameof(ItemDrop.ItemData.GetTooltip) && method.ReturnType == typeof(string))
                harmony.Patch(method, postfix: new HarmonyMethod(typeof(SwampKeyUnlock), nameof(Tooltip)));
    }
    /// <summary>
    /// Remote players are known only through the bool their owner publishes.
    /// </summary>
    internal static bool Unlocked(Player? p)
    {
        if (!p) return false;
        if (p == Player.m_localPlayer) return SwampKeyUnlockRule.Bound(p.m_customData);
        var view = p.GetComponent<ZNetView>(); var z = view ? view.GetZDO() : null;
        return z != null && z.GetBool(NetworkKey);
    }
    private static bool IsKey(ItemDrop.ItemData? item)
        => item != null && item.m_dropPrefab && SwampKeyUnlockRule.NativeKey(item.m_dropPrefab.name);
    /// <summary>
    /// Takes over only a plain Alt-click on a key in the local living player's own inventory, with
    /// no Ctrl or Shift held and no item being dragged. Any other case returns true and falls
    /// through to normal handling.
    /// </summary>
    private static bool Selected(InventoryGui __instance, InventoryGrid grid, ItemDrop.ItemData? item)
    {
        if ((!Input.GetKey(KeyCode.LeftAlt) && !Input.GetKey(KeyCode.RightAlt)) || !IsKey(item)) return true;
        if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl) || Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)) return true;
        if (DragItem == null || DragItem.GetValue(__instance) != null) return true; // Alt-drag remains normal item movement.
        var player = Player.m_localPlayer; if (!player || player.IsDead() || player.IsTeleporting() || !grid) return true;
        var inventory = player.GetInventory(); if (!ReferenceEquals(grid.GetInventory(), inventory) || !inventory.ContainsItem(item!)) return true;
        // If RemoveItem throws, the key counts as consumed when it is gone or its stack dropped by
        // one. The binding is then kept, and is rolled back only when nothing was removed.
        var result = SwampKeyUnlockRule.Bind(player.m_customData, true, true, item!.m_stack, () => { var before = item.m_stack; try { return inventory.RemoveItem(item, 1); } catch (Exception error) { var ok = !inventory.ContainsItem(item) || item.m_stack == before - 1; Debug.LogError("OctoPack Swamp Key inventory notification failed: " + error); return ok; } });
        if (result == SwampKeyBindResult.Consumed) { Publish(player); player.Message(MessageHud.MessageType.Center, "Swamp Key bound: permanent Sunken Crypt access unlocked.", 0); }
        else if (result == SwampKeyBindResult.AlreadyBound) player.Message(MessageHud.MessageType.Center, "Sunken Crypt access is already unlocked. Your key was kept.", 0);
        else if (result == SwampKeyBindResult.Failed) player.Message(MessageHud.MessageType.Center, "Could not bind the Swamp Key. Try again.", 0);
        // Every outcome that reaches here suppresses the normal click, including Invalid, which
        // shows no message.
        return false;
    }
    private static void HaveKey(Door __instance, Humanoid __0, ref bool __result)
    {
        // Acts only when access was denied and the door needs a key it would not consume, so
        // consuming doors still demand a real key.
        if (__result || !__instance || !__instance.m_keyItem || __instance.m_consumeKey) return;
        // Only the local player gains access through this postfix.
        if (__0 is Player p && p == Player.m_localPlayer && SwampKeyUnlockRule.Bound(p.m_customData) && (__instance.m_keyItem.name == "CryptKey" || IsKey(__instance.m_keyItem.m_itemData))) __result = true;
    }
    private static void Tooltip(ItemDrop.ItemData __instance, ref string __result)
    {
        // Skips text that already carries the unlock line, so the line is not appended twice.
        if (!IsKey(__instance) || (__result != null && __result.Contains("Sunken Crypt access"))) return;
        __result += "\n\n" + (Unlocked(Player.m_localPlayer) ? "OctoPack: permanent Sunken Crypt access unlocked." : "<color=orange>Alt + left-click in your inventory</color> to consume one key and permanently unlock Sunken Crypt access for this character.");
    }
    internal static void Tick()
    {
        if (Time.realtimeSinceStartup < nextPublish) return;
        nextPublish = Time.realtimeSinceStartup + .5f;
        Publish(Player.m_localPlayer);
    }
    private static void Publish(Player? p)
    {
        // Only the owner of the local player's ZDO writes, and only when the value differs.
        if (!p || p != Player.m_localPlayer) return;
        var view = p!.GetComponent<ZNetView>(); var z = view ? view.GetZDO() : null;
        if (!view || !view.IsOwner() || z == null) return;
        var value = SwampKeyUnlockRule.Bound(p.m_customData);
        if (z.GetBool(NetworkKey) != value) z.Set(NetworkKey, value);
    }
}
