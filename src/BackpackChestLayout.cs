/*
 * While a backpack panel or pack tab is visible, shrinks the player inventory and the container
 * panel and stacks the container below the inventory-plus-panel block, so both fit above the
 * screen's bottom edge. Each InventoryGui's original positions and scales are kept in a Pose so
 * Restore can undo the change. Apply records what it wrote and the sizes it saw, returns early
 * when nothing has changed, and adopts outside edits as new originals before reapplying. Any case
 * that makes the layout inapplicable, including a panel the user has dragged, restores the
 * originals.
 */
using System.Runtime.CompilerServices;
using HarmonyLib;
using UnityEngine;

namespace OctoPack;

internal static class BackpackChestLayout
{
    /// <summary>
    /// Keyed weakly, so a stored pose does not keep a destroyed GUI alive.
    /// </summary>
    private static readonly ConditionalWeakTable<InventoryGui, Pose> poses = new();

    /// <summary>
    /// The plain position and scale fields hold the pre-layout pose. The Applied* fields hold what
    /// Apply wrote, and the sizes let it detect a layout change.
    /// </summary>
    private sealed class Pose
    {
        internal RectTransform Player;
        internal RectTransform Chest;
        internal Vector3 PlayerPosition;
        internal Vector3 ChestPosition;
        internal Vector3 PlayerScale;
        internal Vector3 ChestScale;
        internal Vector3 AppliedPlayerPosition;
        internal Vector3 AppliedChestPosition;
        internal Vector3 AppliedPlayerScale;
        internal Vector3 AppliedChestScale;
        internal Vector2 PlayerSize;
        internal Vector2 ChestSize;
        internal Vector2 PanelSize;
        internal Vector2 PanelPosition;
        internal Vector2 ScreenSize;
        internal RectTransform Panel;
        internal RectTransform Screen;
        internal bool Applied;
    }

    internal static void Restore(InventoryGui gui)
    {
        if (!poses.TryGetValue(gui, out Pose pose) || !pose.Applied) return;
        if (pose.Player) { pose.Player.localPosition = pose.PlayerPosition; pose.Player.localScale = pose.PlayerScale; }
        if (pose.Chest) { pose.Chest.localPosition = pose.ChestPosition; pose.Chest.localScale = pose.ChestScale; }
        pose.Applied = false;
    }

    /// <summary>
    /// Axis-aligned bounds of the rect's four world corners expressed in the local space of space.
    /// </summary>
    private static void Bounds(RectTransform rect, Transform space, out Vector2 low, out Vector2 high)
    {
        Vector3[] corners = new Vector3[4];
        rect.GetWorldCorners(corners);
        low = new Vector2(float.PositiveInfinity, float.PositiveInfinity);
        high = new Vector2(float.NegativeInfinity, float.NegativeInfinity);
        foreach (Vector3 world in corners)
        {
            Vector2 local = space.InverseTransformPoint(world);
            low = Vector2.Min(low, local);
            high = Vector2.Max(high, local);
        }
    }

    private static void TopLeft(RectTransform rect, Transform space, Vector2 target)
    {
        Bounds(rect, space, out Vector2 low, out Vector2 high);
        // Offsets that put the bounds' left edge at target.x and top edge at target.y, converted
        // from space into the rect's parent space.
        Vector3 local = new Vector3(target.x - low.x, target.y - high.y, 0f);
        rect.localPosition += rect.parent.InverseTransformVector(space.TransformVector(local));
    }

    internal static void Apply(InventoryGui gui)
    {
        // A backpack panel the user has dragged sits elsewhere, so the stacked layout is undone.
        if (BackpackPlugin.Instance.BackpackPanelMoved.Value) { Restore(gui); return; }
        RectTransform active = BackpackPanel.VisiblePanel(AccessTools.Field(typeof(InventoryGui), "m_playerGrid").GetValue(gui) as InventoryGrid);
        if (!active) active = PackSlot.VisibleTab;
        if (!active) { Restore(gui); return; }
        RectTransform player = AccessTools.Field(typeof(InventoryGui), "m_player").GetValue(gui) as RectTransform;
        RectTransform container = AccessTools.Field(typeof(InventoryGui), "m_container").GetValue(gui) as RectTransform;
        if (!player || !container || !container.gameObject.activeInHierarchy) { Restore(gui); return; }
        Transform space = player.parent;
        var screen = space as RectTransform;
        // The highest ancestor with a positive height serves as the screen area.
        for (Transform ancestor = space.parent; ancestor != null; ancestor = ancestor.parent)
            if (ancestor is RectTransform candidate && candidate.rect.height > 0f) screen = candidate;
        if (!screen) { Restore(gui); return; }
        // If the same rects still hold exactly what Apply wrote and no size changed, there is
        // nothing to do.
        if (poses.TryGetValue(gui, out Pose old) && old.Applied)
        {
            bool sameFrame = old.Player == player && old.Chest == container && old.Panel == active && old.Screen == screen;
            if (sameFrame && Same(player.localPosition, old.AppliedPlayerPosition) && Same(container.localPosition, old.AppliedChestPosition) &&
                Same(player.localScale, old.AppliedPlayerScale) && Same(container.localScale, old.AppliedChestScale) &&
                Same(player.rect.size, old.PlayerSize) && Same(container.rect.size, old.ChestSize) && Same(active.rect.size, old.PanelSize) &&
                Same(active.anchoredPosition, old.PanelPosition) && Same(screen.rect.size, old.ScreenSize)) return;
            // Values that differ from what Apply wrote were set by something else, so they become
            // the originals Restore returns to.
            if (sameFrame)
            {
                if (!Same(player.localPosition, old.AppliedPlayerPosition)) old.PlayerPosition = player.localPosition;
                if (!Same(container.localPosition, old.AppliedChestPosition)) old.ChestPosition = container.localPosition;
                if (!Same(player.localScale, old.AppliedPlayerScale)) old.PlayerScale = player.localScale;
                if (!Same(container.localScale, old.AppliedChestScale)) old.ChestScale = container.localScale;
            }
            Restore(gui);
        }
        // Bounds are measured after Restore, in the unscaled pose.
        Bounds(player, space, out Vector2 playerLow, out Vector2 playerHigh);
        Bounds(active, space, out Vector2 panelLow, out Vector2 panelHigh);
        Bounds(container, space, out Vector2 chestLow, out Vector2 chestHigh);
        // The top of the chest area is the bottom of the backpack panel when that sits below the
        // inventory; playerBlockHeight spans inventory plus panel.
        float top = Mathf.Min(playerHigh.y, panelLow.y);
        float playerBlockHeight = playerHigh.y - top;
        float chestHeight = chestHigh.y - chestLow.y;
        // The chest's top already sits at least 12 units below the block, so no overlap exists and
        // the layout stays restored.
        if (chestHigh.y <= top - 12f) return;
        Bounds(screen, space, out Vector2 screenLow, out Vector2 screenHigh);
        // Available height runs from the inventory's top to 12 units above the screen's bottom,
        // with a 12-unit gap between block and chest.
        float scale = BackpackLayoutFit.Scale(playerHigh.y - screenLow.y - 12f,
            playerBlockHeight, chestHeight, 12f);
        var store = poses.GetValue(gui, _ => new Pose());
        store.Player = player;
        store.Chest = container;
        store.PlayerPosition = player.localPosition;
        store.ChestPosition = container.localPosition;
        store.PlayerScale = player.localScale;
        store.ChestScale = container.localScale;
        store.Applied = true;
        player.localScale = store.PlayerScale * scale;
        TopLeft(player, space, new Vector2(playerLow.x, playerHigh.y));
        container.localScale = store.ChestScale * scale;
        // The chest's top goes below the scaled block and gap. With top 500, block 600 and scale
        // 0.8, it lands at 500 − 612 × 0.8 = 10.4.
        TopLeft(container, space, new Vector2(chestLow.x, playerHigh.y - (playerBlockHeight + 12f) * scale));
        store.AppliedPlayerPosition = player.localPosition;
        store.AppliedChestPosition = container.localPosition;
        store.AppliedPlayerScale = player.localScale;
        store.AppliedChestScale = container.localScale;
        store.Panel = active;
        store.Screen = screen;
        store.PlayerSize = player.rect.size;
        store.ChestSize = container.rect.size;
        store.PanelSize = active.rect.size;
        store.PanelPosition = active.anchoredPosition;
        store.ScreenSize = screen.rect.size;
    }

    /// <summary>
    /// Treats vectors as equal within 0.001 units, so float noise does not trigger a relayout.
    /// </summary>
    private static bool Same(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 0.000001f;
    private static bool Same(Vector2 a, Vector2 b) => (a - b).sqrMagnitude < 0.000001f;
}
