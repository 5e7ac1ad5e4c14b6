/*
 * Builds and maintains seven keepsake ornaments on a pack, one mount per slot, with slot 3
 * parented to roll and the rest to parent. The constructor loads the shared keepsake, Bonemass and
 * egg assets onto the plugin if absent and attaches each slot's approved model or a fallback mesh.
 * It gives slots 2 to 4 hanging-charm motion and slot 2 its glass and liquid, seats every mount,
 * and leaves them hidden. SetItem decides which mounts show for an item. Tick re-seats slots whose
 * settings changed and advances the charms and liquid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack;

internal sealed class WorldKeepsakes : IDisposable
{
    /// <summary>
    /// All per-slot arrays are indexed by slot 0 to 6; offsets, angles and sizes hold the settings
    /// used by the last Place so Tick can spot changes.
    /// </summary>
    readonly Transform[] mounts = new Transform[7];
    readonly HangingCharm[] hanging = new HangingCharm[7];
    readonly Vector3[] offsets = new Vector3[7];
    readonly Vector3[] angles = new Vector3[7];
    readonly float[] sizes = new float[7];
    /// <summary>
    /// Fixed roll in degrees per slot, added to the configured z angle; slot 0 drops it because its
    /// rotation is rebuilt from the surface normal.
    /// </summary>
    static readonly float[] tilts = { 0, 10, -12, 8, -10, 0, -11 };
    readonly Transform frame;
    readonly Transform roll;
    readonly BackpackPlugin plugin;
    readonly BonemassLiquid liquid;
    Vector3 previous;
    int mask;

    internal WorldKeepsakes(Transform frame, Transform parent, Transform roll, BackpackPlugin plugin,
        List<Renderer> renderers, int layer)
    {
        this.frame = frame;
        this.roll = roll;
        this.plugin = plugin;
        previous = frame.position;
        // Assets are cached on the plugin, so later instances reuse them; the egg is built after
        // Keepsakes because it takes that asset's fourth mesh.
        if (plugin.Keepsakes == null)
            plugin.Keepsakes = KeepsakeAsset.Load(plugin.Asset.Materials[0]);
        if (plugin.Bonemass == null)
            plugin.Bonemass = BonemassAsset.Load(plugin.Asset.Materials[0]);
        if (plugin.Egg == null)
            plugin.Egg = new EggKeepsake(plugin.Keepsakes.Meshes[3], plugin.Asset.Materials[0]);
        for (int i = 0; i < 7; i++)
        {
            var mountObject = new GameObject("OctoPack_WorldKeepsake_" + i);
            mountObject.layer = layer;
            mounts[i] = mountObject.transform;
            mounts[i].SetParent(i == 3 ? roll : parent, false);
            var model = plugin.Keepsakes.Approved.Models[i];
            // Without an approved model, slot 2 falls back to the Bonemass body and every other
            // slot to the egg shell.
            if (model != null)
                model.Attach(mounts[i], renderers, layer);
            else
                Add(mountObject, i == 2 ? plugin.Bonemass.Body : plugin.Egg.Shell,
                    i == 2 ? plugin.Bonemass.Material : plugin.Egg.Material, renderers);
            if (i == 3)
                Add(Child("OctoPack_DragonEggCage", mounts[i], layer), plugin.Egg.Frame,
                    plugin.Keepsakes.Material, renderers);
            if (i == 2)
            {
                Add(Child("OctoPack_BonemassGlass", mounts[i], layer), plugin.Bonemass.Glass,
                    plugin.Bonemass.GlassMaterial, renderers);
                liquid = new BonemassLiquid(mounts[i], plugin.Bonemass, renderers, layer);
            }
            if (i >= 2 && i <= 4)
            {
                var points = new List<Vector3>();
                // Slot 4 collects points from its approved model's parts, so it relies on that
                // model being present; slots 2 and 3 use the glass and shell meshes.
                if (i == 4)
                {
                    foreach (var part in model.Parts)
                        points.AddRange(part.Mesh.vertices);
                }
                else
                    points.AddRange(i == 2 ? plugin.Bonemass.Glass.vertices : plugin.Egg.Shell.vertices);
                hanging[i] = new HangingCharm(mounts[i], frame, roll, plugin, i, points.ToArray());
            }
            Place(i);
            // Mounts start inactive; SetItem is what turns them on.
            mountObject.SetActive(false);
        }
    }

    static GameObject Child(string name, Transform parent, int layer)
    {
        var go = new GameObject(name) { layer = layer };
        go.transform.SetParent(parent, false);
        return go;
    }

    static void Add(GameObject go, Mesh mesh, Material material, List<Renderer> renderers)
    {
        go.AddComponent<MeshFilter>().sharedMesh = mesh;
        var renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = material;
        renderers.Add(renderer);
    }

    internal void SetItem(ItemDrop.ItemData item)
    {
        // A stored integer mask in the item's custom data wins; otherwise the tier's default mask
        // is used. Bit i shows slot i, so mask 5 enables slots 0 and 2, still subject to the
        // global and per-slot settings.
        mask = item.m_customData.TryGetValue("OctoPack.WorldKeepsakes.v1", out var raw) &&
               int.TryParse(raw, out var parsed) ? parsed : PackUpgradePolicy.Mask(PackItems.Tier(item));
        for (int i = 0; i < 7; i++)
            mounts[i].gameObject.SetActive(plugin.BossKeepsakes.Value && plugin.ShowKeepsake[i].Value && (mask & (1 << i)) != 0);
    }

    void Place(int i)
    {
        var t = mounts[i];
        offsets[i] = plugin.KeepsakeOffsets[i].Value;
        angles[i] = plugin.KeepsakeAngles[i].Value;
        sizes[i] = plugin.KeepsakeSizes[i].Value;
        t.localScale = Vector3.one * sizes[i];
        float x = KeepsakeRig.Spots[i].x + offsets[i].x;
        float y = KeepsakeRig.Spots[i].y + offsets[i].y;
        // Slots 2, 3 and 4 get an extra 12, 8 and 5 degree pitch on top of the configured angle.
        var rotation = Quaternion.Euler(angles[i].x + (i == 2 ? 12 : i == 3 ? 8 : i == 4 ? 5 : 0),
            angles[i].y, tilts[i] + angles[i].z);
        if (i == 0)
        {
            // Slot 0 is aligned to the rear surface: central differences 0.02 either side give the
            // slopes, (-ddx, -ddy, 1) is the surface normal, and the configured angles apply
            // relative to it.
            float ddx = (KeepsakeRig.RearSurface(plugin.Asset.Meshes, x + .02f, y) -
                         KeepsakeRig.RearSurface(plugin.Asset.Meshes, x - .02f, y)) / .04f;
            float ddy = (KeepsakeRig.RearSurface(plugin.Asset.Meshes, x, y + .02f) -
                         KeepsakeRig.RearSurface(plugin.Asset.Meshes, x, y - .02f)) / .04f;
            var normal = new Vector3(-ddx, -ddy, 1).normalized;
            rotation = Quaternion.LookRotation(normal, Vector3.up) * Quaternion.Euler(angles[i]);
        }
        // The default depth is 0.009 under the RearSurface value, or 0.018 for hanging slots.
        float seated = KeepsakeRig.RearSurface(plugin.Asset.Meshes, x, y) - (i >= 2 && i <= 4 ? 0.018f : 0.009f);
        var model = plugin.Keepsakes.Approved.Models[i];
        // For non-hanging slots with a model, depth moves down until every rotated, scaled seat
        // point ends at least 0.003 under the surface value at its own x and y.
        if (model != null && (i < 2 || i > 4))
        {
            foreach (var point in model.SeatPoints)
            {
                var lifted = rotation * (point * sizes[i]);
                seated = Mathf.Min(seated,
                    KeepsakeRig.RearSurface(plugin.Asset.Meshes, x + lifted.x, y + lifted.y) - lifted.z - 0.003f);
            }
        }
        else if (i >= 2 && i <= 4)
        {
            var points = new List<Vector3>();
            if (i == 4)
            {
                foreach (var part in model.Parts)
                    points.AddRange(part.Mesh.vertices);
            }
            else
                points.AddRange((i == 2 ? plugin.Bonemass.Body : plugin.Keepsakes.Meshes[i]).vertices);
            float top = float.NegativeInfinity;
            foreach (var point in points)
                top = Mathf.Max(top, point.y);
            seated = float.PositiveInfinity;
            foreach (var point in points)
            {
                if (point.y < top - .006f)
                    continue;
                var lifted = rotation * (point * sizes[i]);
                seated = Mathf.Min(seated,
                    KeepsakeRig.RearSurface(plugin.Asset.Meshes, x + lifted.x, y + lifted.y) -
                    lifted.z + .0008f);
            }
        }
        // offsets.z is added after seating, shifting the mount along the frame's z, and the
        // hanging charm is reset to the new pose.
        t.position = frame.TransformPoint(new Vector3(x, y, seated + offsets[i].z));
        t.rotation = frame.rotation * rotation;
        hanging[i]?.Reset();
    }

    internal void Tick(float dt)
    {
        if (!frame || dt <= 0)
            return;
        // Velocity comes from the frame's displacement since the last tick; dt is floored at 0.001
        // to bound the division.
        var velocity = (frame.position - previous) / Mathf.Max(dt, .001f);
        previous = frame.position;
        for (int i = 0; i < 7; i++)
        {
            // Comparisons are exact, so any change to a slot's offset, angle or size re-seats that
            // slot on the next tick.
            if (offsets[i] != plugin.KeepsakeOffsets[i].Value ||
                angles[i] != plugin.KeepsakeAngles[i].Value ||
                sizes[i] != plugin.KeepsakeSizes[i].Value)
                Place(i);
            // Hidden slots skip their charm simulation.
            if (mounts[i].gameObject.activeSelf)
                hanging[i]?.Tick(dt, plugin.CharmSway.Value);
        }
        // Glass opacity and liquid are updated only while slot 2 shows.
        if (mounts[2].gameObject.activeSelf)
        {
            plugin.Bonemass.UpdateOpacity(plugin.GlassOpacity.Value, plugin.LiquidOpacity.Value);
            liquid.Tick(velocity, dt, 0, 0, 1, plugin.LiquidSlosh.Value);
        }
    }

    /// <summary>
    /// Only the liquid is disposed here; the mounts and renderers created in the constructor are
    /// not destroyed.
    /// </summary>
    public void Dispose() => liquid?.Dispose();
}
