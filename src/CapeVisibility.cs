/*
 * Hides the local player's shoulder-slot item meshes while the HideCape setting is on, and puts
 * back each renderer's earlier forceRenderingOff value when it no longer needs hiding. Ensure
 * attaches one instance to the local player's VisEquipment. LateUpdate runs late through the
 * execution order and rebuilds the set of shoulder renderers each frame. It restores and forgets
 * renderers that have left that set, then hides the rest. Restore runs when the setting is off,
 * when the owner is lost and on destroy, and undoes every remembered change.
 */
using HarmonyLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace OctoPack
{
    [DefaultExecutionOrder(3300)]
    internal sealed class CapeVisibility : MonoBehaviour
    {
        /// <summary>
        /// Read by reflection every frame; its value is enumerated and each GameObject entry is
        /// scanned for renderers.
        /// </summary>
        private static readonly FieldInfo Shoulder = AccessTools.Field(typeof(VisEquipment), "m_shoulderItemInstances");
        private readonly Dictionary<Renderer, bool> originals = new Dictionary<Renderer, bool>();
        private readonly HashSet<Renderer> current = new HashSet<Renderer>();
        private readonly List<Renderer> removed = new List<Renderer>();
        private readonly List<Renderer> scanned = new List<Renderer>();
        private VisEquipment vis;

        internal static void Ensure(VisEquipment v)
        {
            // Only the local player's own equipment qualifies; armor stands and other players'
            // equipment are skipped.
            if (!v || !Player.m_localPlayer || !v.m_playerComponent || !v.m_isPlayer || v.m_isArmorStand || v.m_playerComponent != Player.m_localPlayer) return;
            if (!v.GetComponent<CapeVisibility>()) v.gameObject.AddComponent<CapeVisibility>().vis = v;
        }

        private void LateUpdate()
        {
            BackpackPlugin config = BackpackPlugin.Instance;
            if (!vis || !config || !Player.m_localPlayer || vis.m_playerComponent != Player.m_localPlayer)
            {
                // Restores before removing itself, so a lost owner or plugin does not leave the
                // meshes hidden.
                Restore();
                Destroy(this);
                return;
            }
            if (!config.HideCape.Value)
            {
                Restore();
                return;
            }

            current.Clear();
            // The list overload of GetComponentsInChildren refills scanned on each call and
            // includes inactive children, so one buffer serves every item.
            if (Shoulder.GetValue(vis) is IEnumerable items) foreach (object item in items)
                if (item is GameObject itemObject && itemObject) { itemObject.GetComponentsInChildren(true, scanned); foreach (Renderer renderer in scanned) current.Add(renderer); }

            // Stale entries are gathered in removed first because the dictionary cannot be changed
            // while it is being enumerated.
            removed.Clear();
            foreach (KeyValuePair<Renderer, bool> pair in originals)
                if (!pair.Key || !current.Contains(pair.Key))
                {
                    if (pair.Key) pair.Key.forceRenderingOff = pair.Value;
                    removed.Add(pair.Key);
                }
            foreach (Renderer renderer in removed) originals.Remove(renderer);

            foreach (Renderer renderer in current)
            {
                // Only the first sighting is stored, so the saved value stays the state from
                // before hiding and not the true set below.
                if (!originals.ContainsKey(renderer)) originals.Add(renderer, renderer.forceRenderingOff);
                renderer.forceRenderingOff = true;
            }
        }

        internal void Restore()
        {
            foreach (KeyValuePair<Renderer, bool> pair in originals) if (pair.Key) pair.Key.forceRenderingOff = pair.Value;
            originals.Clear();
            current.Clear();
            removed.Clear();
        }

        private void OnDestroy() { Restore(); }
    }
}
