/*
 * Lets the user move UI panels by holding Alt and left-dragging. Place creates or reuses one
 * invisible overlay per target and hands it the config entries and callbacks. Apply keeps the
 * target at its saved position, stored as 0–1 fractions of the root canvas rect, and mirrors the
 * hit rect onto the overlay. The overlay only accepts raycasts while Alt is held. Dragging updates
 * a temporary fraction and moves the panel live, and Finish writes the final clamped centre back
 * to config and saves it. The target itself moves only through the Shift callback.
 */
using System;
using System.Collections.Generic;
using BepInEx;
using BepInEx.Configuration;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace OctoPack;

internal static class BackpackDrag
{
    /// <summary>
    /// One overlay per target. An entry whose overlay was destroyed is rebuilt by Place.
    /// </summary>
    private static readonly Dictionary<RectTransform, BackpackDragHandle> handles = new();
    /// <summary>
    /// Lets Hide skip its loop until the next Place.
    /// </summary>
    private static bool hidden;

    internal static void Place(RectTransform target, ConfigEntry<bool> moved,
        ConfigEntry<Vector2> position, Action<Vector2> shift,
        Func<Vector2, Camera, bool> allow = null, RectTransform hitTarget = null)
    {
        if (!target) return;
        if (!handles.TryGetValue(target, out BackpackDragHandle handle) || !handle)
        {
            // Created without a parent; Apply reparents it beside the hit target.
            var gameObject = new GameObject(target.name + "AltDrag", typeof(RectTransform))
            { layer = target.gameObject.layer };
            var image = gameObject.AddComponent<Image>();
            // Fully transparent but still a raycast target, so the handle's filter decides whether
            // it catches the pointer.
            image.color = Color.clear;
            image.raycastTarget = true;
            handle = gameObject.AddComponent<BackpackDragHandle>();
            handles[target] = handle;
        }
        hidden = false;
        handle.Target = target;
        handle.HitTarget = hitTarget ? hitTarget : target;
        handle.Moved = moved;
        handle.Position = position;
        handle.Shift = shift;
        handle.Allow = allow;
        handle.Apply();
    }

    internal static void RefreshPinned()
    {
        foreach (var pair in handles) if (pair.Value) pair.Value.Apply();
    }

    internal static void Hide()
    {
        if (hidden) return;
        hidden = true;
        foreach (var pair in handles)
            if (pair.Value && pair.Value.gameObject.activeSelf)
                pair.Value.gameObject.SetActive(false);
    }

    internal static void Shutdown()
    {
        foreach (var pair in handles) if (pair.Value) UnityEngine.Object.Destroy(pair.Value.gameObject);
        handles.Clear();
    }
}

internal sealed class BackpackDragHandle : MonoBehaviour, ICanvasRaycastFilter,
    IPointerDownHandler, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerUpHandler
{
    internal RectTransform Target;
    internal RectTransform HitTarget;
    internal ConfigEntry<bool> Moved;
    internal ConfigEntry<Vector2> Position;
    internal Action<Vector2> Shift;
    internal Func<Vector2, Camera, bool> Allow;

    private bool pressed;
    private bool dragging;
    private Vector2 grab;
    private Vector2 dragPosition;
    private readonly Vector3[] corners = new Vector3[4];

    private RectTransform ScreenRect => !Target
        ? null
        : Target.GetComponentInParent<Canvas>()?.rootCanvas.transform as RectTransform;
    private RectTransform Overlay => transform as RectTransform;
    private static bool Alt =>
        UnityEngine.Input.GetKey(KeyCode.LeftAlt) ||
        UnityEngine.Input.GetKey(KeyCode.RightAlt);

    /// <summary>
    /// Once pressed, the overlay keeps catching events until release. Otherwise it needs Alt held,
    /// no right button down, no inventory item being dragged, and the optional Allow test.
    /// </summary>
    public bool IsRaycastLocationValid(Vector2 point, Camera camera)
    {
        if (pressed) return true;
        InventoryGui gui = InventoryGui.instance;
        return Target && Target.gameObject.activeInHierarchy &&
            InventoryGui.IsVisible() && Alt &&
            !UnityEngine.Input.GetMouseButton(1) && gui &&
            HarmonyLib.AccessTools.Field(typeof(InventoryGui), "m_dragItem").GetValue(gui) == null &&
            (Allow == null || Allow(point, camera));
    }

    internal void Apply()
    {
        if (!Target) { gameObject.SetActive(false); return; }
        gameObject.SetActive(Target.gameObject.activeInHierarchy);
        if (!gameObject.activeSelf) return;
        RectTransform screen = ScreenRect;
        // Turns the stored fraction into a point on the screen rect and shifts the target's centre
        // there, then measures its bounds and applies a per-axis correction from PanelDragRules.
        // For example, (0.5, 0.5) on a rect from −960 to 960 targets x = 0.
        if (Moved.Value && screen)
        {
            Rect rect = screen.rect;
            // During a drag the unsaved in-progress fraction is used.
            Vector2 ratio = dragging ? dragPosition : Position.Value;
            Vector3 desired = screen.TransformPoint(new Vector3(
                rect.xMin + rect.width * ratio.x, rect.yMin + rect.height * ratio.y, 0f));
            Vector3 actual = Target.TransformPoint(Target.rect.center);
            Translate(desired - actual);
            Target.GetWorldCorners(corners);
            Vector2 low = new(
                float.PositiveInfinity, float.PositiveInfinity), high = new(float.NegativeInfinity, float.NegativeInfinity);
            foreach (Vector3 world in corners)
            {
                Vector2 point = screen.InverseTransformPoint(world);
                low = Vector2.Min(low, point);
                high = Vector2.Max(high, point);
            }
            Vector2 correction = new(
                PanelDragRules.Correction(low.x, high.x, rect.xMin, rect.xMax),
                PanelDragRules.Correction(low.y, high.y, rect.yMin, rect.yMax));
            Translate(screen.TransformVector(correction));
        }
        RectTransform source = HitTarget ? HitTarget : Target;
        RectTransform overlay = Overlay;
        // Each overlay property is copied from the source only when it differs.
        if (overlay.parent != source.parent) overlay.SetParent(source.parent, false);
        if ((overlay.anchorMin - source.anchorMin).sqrMagnitude > 0.000001f)
            overlay.anchorMin = source.anchorMin;
        if ((overlay.anchorMax - source.anchorMax).sqrMagnitude > 0.000001f)
            overlay.anchorMax = source.anchorMax;
        if ((overlay.pivot - source.pivot).sqrMagnitude > 0.000001f)
            overlay.pivot = source.pivot;
        if ((overlay.sizeDelta - source.rect.size).sqrMagnitude > 0.000001f)
            overlay.sizeDelta = source.rect.size;
        if ((overlay.localScale - source.localScale).sqrMagnitude > 0.000001f)
            overlay.localScale = source.localScale;
        if (Quaternion.Angle(overlay.localRotation, source.localRotation) > 0.001f)
            overlay.localRotation = source.localRotation;
        if ((overlay.position - source.position).sqrMagnitude > 0.000001f)
            overlay.position = source.position;
        // As the last sibling it draws and raycasts above the source.
        if (overlay.GetSiblingIndex() != overlay.parent.childCount - 1)
            overlay.SetAsLastSibling();
    }

    private void Translate(Vector3 worldDelta)
    {
        if (worldDelta.sqrMagnitude <= 0.000001f) return;
        // Shift receives the move in the target's parent space, and the caller applies it.
        Shift(Target.parent.InverseTransformVector(worldDelta));
    }

    public void OnPointerDown(PointerEventData e)
    {
        if (e.button != PointerEventData.InputButton.Left ||
            !IsRaycastLocationValid(e.position, e.pressEventCamera)) return;
        RectTransform screen = ScreenRect;
        if (!screen || !RectTransformUtility.ScreenPointToLocalPointInRectangle(
            screen, e.position, e.pressEventCamera, out Vector2 mouse)) return;
        // Keeps the pointer's offset from the panel centre so the panel does not jump under the
        // cursor.
        grab = mouse - (Vector2)screen.InverseTransformPoint(
            Target.TransformPoint(Target.rect.center));
        pressed = true;
    }

    public void OnBeginDrag(PointerEventData e)
    {
        dragPosition = Position.Value;
        // A drag starts only if the press was accepted and Alt is still held.
        dragging = pressed && Alt;
    }

    public void OnDrag(PointerEventData e)
    {
        if (!dragging || !Alt) return;
        RectTransform screen = ScreenRect;
        if (!screen || !RectTransformUtility.ScreenPointToLocalPointInRectangle(
            screen, e.position, e.pressEventCamera, out Vector2 mouse)) return;
        Rect rect = screen.rect;
        Vector2 target = mouse - grab;
        // Example: screen x from −960 to 960 with the centre at 0 gives 0.5. Max(1, …) keeps a
        // zero-size rect from dividing by zero.
        dragPosition = new Vector2((target.x - rect.xMin) / Mathf.Max(1f, rect.width),
            (target.y - rect.yMin) / Mathf.Max(1f, rect.height));
        Moved.Value = true;
        // The chest layout is skipped once the backpack panel is moved, so it is undone right
        // away.
        if (Moved == BackpackPlugin.Instance.BackpackPanelMoved && InventoryGui.instance)
            BackpackChestLayout.Restore(InventoryGui.instance);
        Apply();
    }

    public void OnPointerUp(PointerEventData e)
    {
        if (e.button == PointerEventData.InputButton.Left) Finish();
    }
    public void OnEndDrag(PointerEventData e) => Finish();

    /// <summary>
    /// Disabling the overlay, as Hide does, ends the drag and saves.
    /// </summary>
    private void OnDisable() => Finish();

    private void Finish()
    {
        if (dragging && Target && ScreenRect)
        {
            RectTransform screen = ScreenRect;
            Rect rect = screen.rect;
            // Saves the actual, corrected centre rather than the raw pointer fraction.
            Vector2 p = screen.InverseTransformPoint(Target.TransformPoint(Target.rect.center));
            Position.Value = new Vector2((p.x - rect.xMin) / Mathf.Max(1f, rect.width),
                (p.y - rect.yMin) / Mathf.Max(1f, rect.height));
            BackpackPlugin.Instance?.Config.Save();
        }
        dragging = false;
        pressed = false;
    }
}
