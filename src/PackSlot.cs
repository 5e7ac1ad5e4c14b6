/*
 * Draws a "Pack" equipment slot tab in the inventory screen, centred between the armor tab and the
 * weight tab. On the first Draw for a given InventoryGui it clones the armor tab and one
 * player-grid element, strips their vanilla behaviour, and wires the slot button to Click; later
 * calls only reposition and refresh it. Unity UI and TextMeshPro types are reached by reflection,
 * so the code needs no compile-time reference to them. The slot shows the equipped pack from
 * PackEquipment, and Click equips the pack being dragged or unequips the current one.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace OctoPack;

internal static class PackSlot
{
    /// <summary>
    /// GUI the tab was built for; a different instance makes Draw rebuild the tab.
    /// </summary>
    private static InventoryGui owner;
    private static RectTransform root;
    private static Component label;
    private static object icon;
    internal const float ReservedHeight = 42f;
/// <summary>
/// Null while the tab is hidden, so callers can tell whether the tab is on screen.
/// </summary>
internal static RectTransform VisibleTab { get { return root && root.gameObject.activeInHierarchy ? root : null; } }
private static Component slotElement;
private static RectTransform cell;

/// <summary>
/// Searches every loaded assembly for the named UnityEngine.UI type and throws if none has it.
/// </summary>
private static System.Type UI(string name) { foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies()) { Type type = assembly.GetType("UnityEngine.UI." + name, false); if (type != null) return type; } throw new TypeLoadException(name); }
private static object Get(object o, string name) => o.GetType().GetProperty(name).GetValue(o, null);
/// <summary>
/// Unlike Get, this silently skips properties the object lacks.
/// </summary>
private static void Set(object o, string name, object value) => o.GetType().GetProperty(name)?.SetValue(o, value, null);
private static RectTransform Tab(Component text)
{
    RectTransform candidate = text.transform.parent as RectTransform;
    for (int i = 0; i < 3 && candidate; i++, candidate = candidate.parent as RectTransform)
        if (candidate.GetComponent(UI("Image")) && candidate.rect.width < 180f && candidate.rect.width > 40f) return candidate;
    return text.transform.parent as RectTransform;
}
private static object Field(object o, string n) => HarmonyLib.AccessTools.Field(o.GetType(), n)?.GetValue(o);
private static Component Template(InventoryGrid grid)
{
    Component first = null;
    if (Field(grid, "m_elements") is not System.Collections.IEnumerable elements) return null;
    foreach (object item in elements)
    {
        if (item is not Component component) continue;
        if (!first) first = component;
        // With the equipment-slot bridge present, prefers an active element at an equipment
        // position; otherwise the first grid element is used.
        if (EquipmentSlotsBridge.Present && EquipmentSlotsBridge.IsEquipmentPosition(item.GetType().GetProperty("Position").GetValue(item, null)) && component.gameObject.activeInHierarchy) return component;
    }
    return first;
}
internal static void Draw(InventoryGui gui)
{
    Player player = Player.m_localPlayer; if (!player || !gui) return;
    InventoryGrid grid = Field(gui, "m_playerGrid") as InventoryGrid; if (!grid) return;
    Component template = Template(grid); if (!template) return;
    Component left = Field(gui, "m_armor") as Component; if (!left) return;
    RectTransform leftTab = Tab(left); if (!leftTab) return;
    Component weight = Field(gui, "m_weight") as Component;
    RectTransform rightTab = weight ? Tab(weight) : null; if (!rightTab) return;
    Transform parent = leftTab.parent;
    if (owner != gui || !root)
    {
        if (root) UnityEngine.Object.Destroy(root.gameObject);
        owner = gui; root = UnityEngine.Object.Instantiate(leftTab.gameObject, parent).transform as RectTransform; root.name = "OctoPackEquipmentTab";
        // The clone copies the armor tab's label and small icons; Mirror finds each copy by
        // hierarchy path so it can be hidden.
        Component labelSource = Mirror(left, leftTab, root);
        if (labelSource) labelSource.gameObject.SetActive(false);
        foreach (Component image in leftTab.GetComponentsInChildren(UI("Image"), true))
        {
            RectTransform t = image.transform as RectTransform;
            // Only images under 70×70 are hidden, so the tab's larger background stays visible.
            if (t && image.transform != leftTab && t.rect.width < 70f && t.rect.height < 70f)
            {
                Component copy = Mirror(image, leftTab, root);
                if (copy) copy.gameObject.SetActive(false);
            }
        }
        GameObject slot = UnityEngine.Object.Instantiate(template.gameObject, root);
        slot.name = "OctoPackEquipSlot";
        cell = slot.transform as RectTransform;
        slotElement = slot.GetComponent(template.GetType());
        foreach (MonoBehaviour behaviour in slot.GetComponentsInChildren<MonoBehaviour>(true))
            if (!UI("Graphic").IsInstanceOfType(behaviour) && !UI("Selectable").IsInstanceOfType(behaviour) && behaviour.GetType().Name != "UITooltip") behaviour.enabled = false;
        // Hides the amount, quality, durability and similar overlays a grid element normally
        // shows.
        foreach (string name in new[] { "m_amount", "m_quality", "m_queued", "m_selected", "m_noteleport", "m_food", "m_durability", "m_dropFocus" })
        {
            if (Field(slotElement, name) is Component c) c.gameObject.SetActive(false);
            else if (Field(slotElement, name) is GameObject o) o.SetActive(false);
        }
        icon = Field(slotElement, "m_icon"); Set(icon, "sprite", PackItems.Icon()); Set(icon, "preserveAspect", true);
        Transform source = slot.transform.Find("binding"); label = source ? source.GetComponent(HarmonyLib.AccessTools.TypeByName("TMPro.TextMeshProUGUI")) : null;
        // With no "binding" text found, a copy of the amount text is used as the label.
        if (!label) { Component amount = Field(slotElement, "m_amount") as Component; label = UnityEngine.Object.Instantiate(amount.gameObject, slot.transform).GetComponent(amount.GetType()); }
        label.gameObject.SetActive(true); Set(label, "enabled", true); Set(label, "text", "Pack"); Set(label, "raycastTarget", false);
        RectTransform labelTransform = label.transform as RectTransform;
        // Without the bridge, the label sits 3 units above the cell, centred and as wide as the
        // cell.
        if (!EquipmentSlotsBridge.Present) { labelTransform.anchorMin = labelTransform.anchorMax = new Vector2(.5f, 1f); labelTransform.pivot = new Vector2(.5f, 0f); labelTransform.anchoredPosition = new Vector2(0f, 3f); labelTransform.sizeDelta = new Vector2(cell.rect.width, 24f); }
        Component button = Field(slotElement, "m_button") as Component ?? slot.GetComponent(UI("Button"));
        // A new event object replaces the cloned one, so any listener the clone carried is dropped
        // and only Click is attached.
        System.Reflection.PropertyInfo onClick = button.GetType().GetProperty("onClick"); object ev = Activator.CreateInstance(onClick.PropertyType); onClick.SetValue(button, ev, null);
        System.Reflection.MethodInfo add = ev.GetType().GetMethod("AddListener"); Action handler = Click; add.Invoke(ev, new object[] { Delegate.CreateDelegate(add.GetParameters()[0].ParameterType, handler.Target, handler.Method) });
        // Only the button's target graphic receives raycasts, so clicks land on the slot and not
        // on the tab images.
        foreach (Component image in root.GetComponentsInChildren(UI("Image"), true)) Set(image, "raycastTarget", false);
        Set(Get(button, "targetGraphic"), "raycastTarget", true);
    }
    root.gameObject.SetActive(gui.gameObject.activeInHierarchy);
    cell.gameObject.SetActive(true);
    root.anchorMin = root.anchorMax = new Vector2(.5f, .5f);
    root.pivot = new Vector2(.5f, .5f);
    root.localScale = leftTab.localScale;
    root.sizeDelta = leftTab.rect.size;
    // World-space midpoint between the centres of the armor tab and the weight tab.
    Vector3 point = (leftTab.TransformPoint(leftTab.rect.center) + rightTab.TransformPoint(rightTab.rect.center)) * .5f;
    // Offsets by the rect centre so the tab's centre, not its pivot, lands on the midpoint.
    root.position = point - root.TransformVector(root.rect.center);
    root.SetAsFirstSibling();
    cell.anchorMin = cell.anchorMax = new Vector2(.5f, .5f);
    cell.pivot = new Vector2(.5f, .5f);
    // Shrinks the cell to fit with margins and never enlarges it; a 100×80 tab and a 70×70 cell
    // give min(1, 88/70, 54/70) ≈ 0.77.
    float fit = Mathf.Min(1f, Mathf.Min((root.rect.width - 12f) / Mathf.Max(1f, cell.rect.width), (root.rect.height - 26f) / Mathf.Max(1f, cell.rect.height)));
    cell.localScale = Vector3.one * Mathf.Max(.1f, fit);
    cell.anchoredPosition = new Vector2(0, -8f);
    ItemDrop.ItemData item = PackEquipment.Item(player);
    Set(icon, "sprite", PackItems.Icon());
    Set(icon, "overrideSprite", null);
    // The icon sprite is fixed; only its visibility shows whether a pack is equipped.
    Set(icon, "enabled", item != null); Set(icon, "color", Color.white); ((Component)icon).gameObject.SetActive(item != null);
    object marker = Field(slotElement, "m_equiped");
    if (marker is GameObject markObject) markObject.SetActive(item != null);
    else if (marker is Component markComponent) markComponent.gameObject.SetActive(item != null);
    foreach (Component tooltip in root.GetComponentsInChildren(HarmonyLib.AccessTools.TypeByName("UITooltip"), true))
    {
        HarmonyLib.AccessTools.Field(tooltip.GetType(), "m_topic").SetValue(tooltip, "Pack");
        HarmonyLib.AccessTools.Field(tooltip.GetType(), "m_text").SetValue(tooltip, item == null ? "Equip a backpack here.\nDrag it here and click, or pick up a dropped backpack." : item.m_shared.m_name + "\n" + PackUpgradePolicy.Slots(PackItems.Tier(item)) + " slots; +" + PackUpgradePolicy.Carry(PackItems.Tier(item)) + " carry capacity.\nClick to remove. Loaded packs are placed on the ground with their contents. Shift+R drops the pack.");
    }
    BackpackPlugin plugin = BackpackPlugin.Instance;
    // The callback moves the tab by the drag delta.
    BackpackDrag.Place(root, plugin.PackSlotMoved, plugin.PackSlotPosition, delta => root.localPosition += (Vector3)delta, null, cell);
}
private static Component Mirror(Component source, Transform original, Transform copy)
{
    // Records sibling indices from the source up to the original; it returns null if the walk
    // reaches a root without meeting the original.
    List<int> path = new(); for (Transform t = source.transform; t != original; t = t.parent) { if (!t.parent) return null; path.Add(t.GetSiblingIndex()); }
    // Replays the path in reverse: a source at child 2 of child 0 gives the path [2,0], which is
    // walked as GetChild(0) then GetChild(2).
    for (int i = path.Count - 1; i >= 0; i--) copy = copy.GetChild(path[i]);
    return copy.GetComponent(source.GetType());
}
private static void Click()
{
    // Clicks with Alt held are ignored.
    if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) return;
    Player player = Player.m_localPlayer; if (!player || !owner) return;
    ItemDrop.ItemData dragged = HarmonyLib.AccessTools.Field(typeof(InventoryGui), "m_dragItem").GetValue(owner) as ItemDrop.ItemData;
    if (dragged != null)
    {
        Inventory source = HarmonyLib.AccessTools.Field(typeof(InventoryGui), "m_dragInventory").GetValue(owner) as Inventory;
        // Only a pack dragged from the player's own inventory can be equipped here.
        if (!PackItems.Is(dragged) || source != player.GetInventory()) return;
        PackEquipment.Toggle(player, dragged);
        // Clears the drag state once the pack has been toggled.
        HarmonyLib.AccessTools.Method(typeof(InventoryGui), "SetupDragItem").Invoke(owner, new object[] { null, null, 0 });
    }
    else if (PackEquipment.Item(player) != null) PackEquipment.Toggle(player, PackEquipment.Item(player));
}
}
