/*
 * Replaces the look of a dropped pack item in the world with a PortablePackVisual and keeps that
 * visual bound to the item's current data. Ensure runs for pack ItemDrops, sets up their physics,
 * turns off auto pickup and, outside batch mode, attaches this component. LateUpdate runs every
 * half second. It reloads the item when this client does not own it, hides the stock renderers
 * once and rebinds the visual, passing a save callback only to the owner.
 */
using HarmonyLib;
using System.Reflection;
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack
{
    internal sealed class DroppedPack : MonoBehaviour
    {
        private static readonly MethodInfo NativeSave = AccessTools.Method(typeof(ItemDrop), "Save");
        private ItemDrop item;
        private PortablePackVisual visual;
        private readonly Dictionary<Renderer, bool> old = new Dictionary<Renderer, bool>();
        private float next;
        private System.Action commit;
        private bool ownedBefore;

        internal static void Ensure(ItemDrop __instance)
        {
            if (!__instance || !PackItems.Is(__instance.m_itemData)) return;
            DroppedPackPhysics.Ensure(__instance);
            __instance.m_autoPickup = false;
            if (Application.isBatchMode) return;
            PackItems.Decorate(__instance.m_itemData);
            DroppedPack dropped = __instance.GetComponent<DroppedPack>();
            if (!dropped) dropped = __instance.gameObject.AddComponent<DroppedPack>();
            dropped.item = __instance;
            // Cached once so that each Bind receives the same delegate instance.
            if (dropped.commit == null) dropped.commit = dropped.Save;
        }

        private void LateUpdate()
        {
            // Bind to the current item; never freeze stale artwork.
            if (!item || !BackpackPlugin.Instance || Time.realtimeSinceStartup < next) return;
            // Throttled to half a second of real time; next starts at 0, so the first frame runs
            // at once.
            next = Time.realtimeSinceStartup + .5f;
            ZNetView z = item.GetComponent<ZNetView>();
            bool owner = z && z.IsOwner();
            // Reloads on every tick while another client owns the item and once on gaining
            // ownership; after that the owner keeps its own state.
            if (z && (!owner || !ownedBefore)) item.Load();
            ownedBefore = owner;
            if (!visual)
            {
                // Until the visual system is ready the stock model stays visible, and this tries
                // again on the next tick.
                if (!PortablePackVisual.Ready()) return;
                foreach (Renderer renderer in item.GetComponentsInChildren<Renderer>(true)) { old[renderer] = renderer.enabled; renderer.enabled = false; }
                visual = gameObject.AddComponent<PortablePackVisual>();
            }
            visual.Bind(item.m_itemData, item.transform, Vector3.zero, Quaternion.identity, owner ? commit : null);
        }
        internal static void SaveNative(ItemDrop drop)
        {
            if (drop)
            {
                ZNetView z = drop.GetComponent<ZNetView>();
                // Only the ZNetView owner writes the item; on other clients this does nothing.
                if (z && z.IsOwner()) NativeSave.Invoke(drop, null);
            }
        }
        private void Save() { SaveNative(item); }

        private void OnDestroy()
        {
            if (visual) Destroy(visual);
            // Restores each stock renderer's enabled state, saved when the visual replaced it.
            foreach (KeyValuePair<Renderer, bool> pair in old) if (pair.Key) pair.Key.enabled = pair.Value;
        }
    }
}
