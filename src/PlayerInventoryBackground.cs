/*
 * When EquipmentSlotsBridge is present and reports extra rows, stretches the player panel's
 * background, darkening overlay and gamepad selection frame down to the panel bottom. The child
 * transforms are looked up once per panel and cached per InventoryGui in a weak table, and they
 * are looked up again if the panel object changes.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using HarmonyLib;
using UnityEngine;

namespace OctoPack;

internal static class PlayerInventoryBackground
{
    private static readonly FieldInfo PlayerPanel = AccessTools.Field(typeof(InventoryGui), "m_player");
    private static readonly ConditionalWeakTable<InventoryGui, View> views =
        new ConditionalWeakTable<InventoryGui, View>();

    private sealed class View
    {
        internal RectTransform Player, Background, Darken, SelectedFrame;
    }

    internal static void AfterProviderLayout(InventoryGui gui)
    {
        if (!gui || !EquipmentSlotsBridge.Present || EquipmentSlotsBridge.ExtraRows <= 0) return;
        RectTransform player = PlayerPanel?.GetValue(gui) as RectTransform;
        if (!player) return;
        // ConditionalWeakTable does not keep the GUI alive, so the view of a destroyed GUI can be
        // collected with it.
        if (!views.TryGetValue(gui, out View view)) views.Add(gui, view = new View());
        if (view.Player != player)
        {
            view.Player = player;
            view.Background = player.Find("Bkg") as RectTransform;
            view.Darken = player.Find("Darken") as RectTransform;
            UIGroupHandler group = player.GetComponent<UIGroupHandler>();
            GameObject selectedFrame = group ? group.m_enableWhenActiveAndGamepad : null;
            // The frame is the first child of the group's gamepad-active object. If that object
            // has no children, the frame stays null and ResetBottom skips it.
            view.SelectedFrame = selectedFrame && selectedFrame.transform.childCount > 0
                ? selectedFrame.transform.GetChild(0) as RectTransform : null;
        }
        if (!view.Background) return;
        // Keeping the existing Bkg/Darken/border stretched to the panel bottom
        // gives the extended rows the same styling as the native six rows.
        ResetBottom(view.Background);
        ResetBottom(view.Darken);
        ResetBottom(view.SelectedFrame);
    }

    private static void ResetBottom(RectTransform rect)
    {
        if (!rect) return;
        Vector2 min = rect.anchorMin;
        // Only the bottom anchor moves, and an anchor already at 0 is left untouched, so repeated
        // layout passes do not reassign it.
        if (min.y == 0f) return;
        min.y = 0f;
        rect.anchorMin = min;
    }
}
