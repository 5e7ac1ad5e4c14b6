/*
 * Shows a quiver model with its stored arrows for a chosen item in an inventory. It reaches a
 * separately loaded quiver library through reflection, looking up its members once and caching
 * them in a static Adapter. The caller supplies a placement frame, a parent transform and a shared
 * renderer list, then passes inventories to SetContents and calls Tick regularly. SetContents
 * picks the item to show, Create builds or rebinds the model, and Clear tears it down and takes
 * its renderers back out of the shared list. A failed build is retried from Tick at most every
 * five seconds, and Dispose stops all further work.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BepInEx.Configuration;
using UnityEngine;

namespace OctoPack
{
    internal sealed class WorldQuiver : IDisposable
    {
        /// <summary>
        /// Covers static, instance, public and non-public members, so the library's private members
        /// can be reached.
        /// </summary>
        const BindingFlags Members =
            BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// Reflection handles, stored only when every required member was found; ArmSelected is the
        /// one handle allowed to stay null.
        /// </summary>
        sealed class Adapter
        {
            internal Type Arrows;
            internal MethodInfo Create, Contents, Selected, ArmSelected, Flush, Pose, Bind;
            internal FieldInfo Instance, Valid, Inventory, Position, Rotation, Scale, Sway, Motion;

            internal bool Alive
            {
                get
                {
                    // Unity's bool conversion also returns false for a destroyed object, so a
                    // torn-down plugin counts as not alive even while the field still holds a
                    // reference.
                    var value = Instance.GetValue(null) as UnityEngine.Object;
                    return value != null && value;
                }
            }
        }

        static Adapter adapter;
        static bool resolved;
        readonly Transform frame, parent;
        readonly List<Renderer> renderers, owned = new List<Renderer>();
        Transform stage, model;
        Component arrows;
        UnityEngine.Object owner;
        ItemDrop.ItemData selected;
        Inventory cargo;
        ConfigEntry<bool> sway;
        bool motion, disposed, reported;
        float retry;

        /// <summary>
        /// The scan runs only once, and a null result is cached too, so a library loaded later is
        /// never picked up. The first assembly that has the Items type decides the outcome, because
        /// both the success path and the failure path end the loop.
        /// </summary>
        static Adapter Resolve()
        {
            if (resolved) return adapter;
            resolved = true;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                var items = assembly.GetType("OctoPack.Quiver.Items", false);
                if (items == null) continue;
                var model = assembly.GetType("OctoPack.Quiver.Model", false);
                var visual = assembly.GetType("OctoPack.Quiver.StoredArrowVisuals", false);
                var plugin = assembly.GetType("OctoPack.Quiver.Plugin", false);
                var pieces = assembly.GetType("OctoArsenal.ApprovedFit", false);
                var state = items.GetNestedType("State", Members);
                var pose = pieces == null ? null : pieces.GetNestedType("Pose", Members);
                var value = new Adapter
                {
                    Arrows = visual,
                    Create = model?.GetMethod("Create", Members, null, new[] { typeof(Transform) }, null),
                    Contents = items.GetMethod("For", Members, null, new[] { typeof(ItemDrop.ItemData) }, null),
                    Selected = items.GetMethod("Selected", Members, null, new[] { typeof(ItemDrop.ItemData) }, null),
                    ArmSelected = items.GetMethod("ArmSelected", Members, null, new[] { typeof(ItemDrop.ItemData) }, null),
                    Flush = items.GetMethod("Flush", Members, null, Type.EmptyTypes, null),
                    Pose = pieces?.GetMethod("For", Members, null, new[] { typeof(string) }, null),
                    Bind = visual?.GetMethod("BindInventory", Members, null, new[] { typeof(Inventory) }, null),
                    Instance = plugin == null ? null : plugin.GetField("Instance", Members),
                    Sway = plugin == null ? null : plugin.GetField("Sway", Members),
                    Motion = visual == null ? null : visual.GetField("MotionEnabled", Members),
                    Valid = state == null ? null : state.GetField("Valid", Members),
                    Inventory = state == null ? null : state.GetField("Inventory", Members),
                    Position = pose == null ? null : pose.GetField("Position", Members),
                    Rotation = pose == null ? null : pose.GetField("Rotation", Members),
                    Scale = pose == null ? null : pose.GetField("Scale", Members),
                };
                // If any required member is missing, the loop ends with adapter still null and the
                // feature stays off.
                if (visual == null || !typeof(Component).IsAssignableFrom(visual) ||
                    value.Create == null || value.Contents == null || value.Selected == null || value.Flush == null ||
                    value.Pose == null || value.Bind == null || value.Instance == null || value.Valid == null ||
                    value.Inventory == null || value.Position == null || value.Rotation == null || value.Scale == null ||
                    value.Sway == null || value.Motion == null) break;
                adapter = value;
                break;
            }
            return adapter;
        }

        internal static bool Available
        {
            get
            {
                var value = Resolve();
                return value != null && value.Alive;
            }
        }

        internal static void Prepare(Player player)
        {
            // Only the local player triggers Flush.
            if (!player || player != Player.m_localPlayer) return;
            var value = Resolve();
            if (value != null && value.Alive) value.Flush.Invoke(null, null);
        }

        internal WorldQuiver(Transform frame, Transform parent, List<Renderer> renderers)
        {
            this.frame = frame;
            this.parent = parent;
            this.renderers = renderers;
        }

        internal void SetContents(Inventory inventory)
        {
            if (disposed) return;
            cargo = inventory;
            var value = Resolve();
            ItemDrop.ItemData next = null;
            if (value != null && value.Alive && inventory != null)
            {
                var armed = false;
                foreach (ItemDrop.ItemData item in inventory.GetAllItems())
                {
                    // If any item reports ArmSelected, nothing is shown, even when another item is
                    // Selected.
                    if (value.ArmSelected != null && (bool)value.ArmSelected.Invoke(null, new object[] { item })) armed = true;
                    if (next == null && (bool)value.Selected.Invoke(null, new object[] { item })) next = item;
                }
                if (armed) next = null;
            }
            // An unchanged selection with a live model needs no work.
            if (ReferenceEquals(selected, next) && model) return;
            // A new selection resets the retry gate and the error flag, so it is tried at once and
            // can report its own failure. Switching between two non-null items keeps the model,
            // and Create rebinds it.
            if (!ReferenceEquals(selected, next))
            {
                if (next == null) Clear();
                reported = false;
                retry = 0f;
                selected = next;
            }
            if (next != null && Time.realtimeSinceStartup >= retry) Create(value, next);
        }

        void Create(Adapter value, ItemDrop.ItemData item)
        {
            // The gate is set before the attempt, so failures and invalid states alike wait: a
            // failure at t=100 lets Tick try again from t=105.
            retry = Time.realtimeSinceStartup + 5f;
            try
            {
                var state = value.Contents.Invoke(null, new object[] { item });
                if (state == null || !(bool)value.Valid.GetValue(state)) { Clear(); return; }
                var arrowInventory = value.Inventory.GetValue(state) as Inventory;
                if (arrowInventory == null) { Clear(); return; }
                // An existing model only has its arrow inventory rebound.
                if (model)
                {
                    value.Bind.Invoke(arrows, new object[] { arrowInventory });
                    return;
                }
                stage = new GameObject("OctoPack_WorldQuiver").transform;
                stage.gameObject.layer = parent.gameObject.layer;
                stage.SetParent(parent, false);
                model = value.Create.Invoke(null, new object[] { stage }) as Transform;
                if (!model) throw new InvalidOperationException("Quiver model was unavailable.");
                object pose = value.Pose.Invoke(null, new object[] { "Quiver" });
                // The pose position is given in the frame's space and converted into the stage's
                // local space, so the model sits relative to the frame while hanging under the
                // parent.
                model.localPosition = stage.InverseTransformPoint(
                    frame.TransformPoint((Vector3)value.Position.GetValue(pose)));
                model.localRotation = Quaternion.Euler((Vector3)value.Rotation.GetValue(pose));
                model.localScale = Vector3.one * (float)value.Scale.GetValue(pose);
                model.gameObject.layer = parent.gameObject.layer;
                arrows = model.gameObject.AddComponent(value.Arrows);
                value.Bind.Invoke(arrows, new object[] { arrowInventory });
                owner = value.Instance.GetValue(null) as UnityEngine.Object;
                sway = value.Sway.GetValue(owner) as ConfigEntry<bool>;
                // Motion defaults to on when the plugin exposes no sway setting.
                motion = sway == null || sway.Value;
                value.Motion.SetValue(arrows, motion);
                // owned records exactly the renderers added to the shared list, so Clear removes
                // only those.
                owned.AddRange(model.GetComponentsInChildren<Renderer>(true));
                renderers.AddRange(owned);
            }
            catch (Exception error)
            {
                Clear();
                // Each selection reports at most one failure.
                if (reported) return;
                reported = true;
                var plugin = BackpackPlugin.Instance;
                if (plugin != null) plugin.Report(new InvalidOperationException(
                    "Portable quiver visual could not be created; the quiver and its saved arrows remain intact.", error));
            }
        }

        internal void Tick()
        {
            if (disposed) return;
            if (!model)
            {
                // With no model, a pending selection is rebuilt from the last inventory once the
                // retry time has passed.
                if (selected != null && Time.realtimeSinceStartup >= retry) SetContents(cargo);
                return;
            }
            var value = adapter;
            // Once the plugin is gone, the model is cleared. The next retry goes through
            // SetContents, which then drops the selection because the plugin is not alive.
            if (value == null || !owner) { Clear(); return; }
            var wanted = sway == null || sway.Value;
            // Applies sway setting changes to the live component.
            if (motion != wanted)
            {
                motion = wanted;
                value.Motion.SetValue(arrows, wanted);
            }
        }

        void Clear()
        {
            foreach (Renderer renderer in owned) renderers.Remove(renderer);
            owned.Clear();
            if (stage)
            {
                // Deactivating hides the model at once, because Destroy only takes effect later in
                // the frame.
                stage.gameObject.SetActive(false);
                UnityEngine.Object.Destroy(stage.gameObject);
            }
            // selected, cargo and retry are kept so that Tick can rebuild.
            stage = null;
            model = null;
            arrows = null;
            sway = null;
            owner = null;
        }

        public void Dispose()
        {
            // Repeated calls do nothing, and after the first call SetContents and Tick return at
            // once.
            if (disposed) return;
            disposed = true;
            Clear();
            selected = null;
            cargo = null;
        }
    }
}
