/*
 * Builds a backpack model on a player's Spine1 bone and moves the items the player carries on the
 * back onto it. Initialize creates a bone chain (root, attach, spring, roll) and the mesh parts,
 * then binds the bounce, keepsake, keychain and cape helpers to those bones. It reads the current
 * back item instances and hashes from private VisEquipment fields by reflection. Those items
 * become GearMounts; paired weapons are first split into two visuals. LateUpdate re-polls the back
 * items twice a second, ticks every helper and prunes mounts whose items are gone. Release tears
 * everything down once and drops the per-player registry entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace OctoPack;

/// <summary>
/// A high execution order makes this LateUpdate run after components with lower order values, so
/// the pose it applies is computed late in the frame.
/// </summary>
[DefaultExecutionOrder(3100)]
sealed class BackpackRig : MonoBehaviour
{
    /// <summary>
    /// Keys each Player weakly, so the table never keeps a player alive; the class wrapper lets a
    /// newer rig overwrite Rig for the same player in place.
    /// </summary>
    static readonly System.Runtime.CompilerServices.ConditionalWeakTable<Player, RootState> roots = new();
    sealed class RootState { internal BackpackRig Rig; }
    /// <summary>
    /// These handles read private VisEquipment state: the current left and right back item
    /// instances and the hashes used to look up their prefabs.
    /// </summary>
    static readonly FieldInfo LeftItem = AccessTools.Field(typeof(VisEquipment), "m_leftBackItemInstance");
    static readonly FieldInfo RightItem = AccessTools.Field(typeof(VisEquipment), "m_rightBackItemInstance");
    static readonly FieldInfo LeftHash = AccessTools.Field(typeof(VisEquipment), "m_currentLeftBackItemHash");
    static readonly FieldInfo RightHash = AccessTools.Field(typeof(VisEquipment), "m_currentRightBackItemHash");

    Player owner;
    VisEquipment vis;
    BackpackPlugin plugin;
    Transform player, root, spring, roll;
    BackpackBounce motion;
    readonly List<Renderer> renderers = new();
    readonly List<PairedEntry> pairs = new();
    sealed class PairedEntry { internal Transform Source; internal PairedVisual Visual; }
    readonly List<GearMount> gear = new();
    readonly List<PackSeam> seams = new();
    KeepsakeRig keepsakes;
    SwampKeychain swampKey;
    CapeContact cape;
    bool released;
    float nextMountCheck;

    /// <summary>
    /// Yields the root only for a live, unreleased rig whose root is active in the hierarchy;
    /// callers get null in every other case.
    /// </summary>
    internal static Transform RootFor(Player player)
        => player
           && roots.TryGetValue(player, out var state)
           && state.Rig
           && !state.Rig.released
           && state.Rig.root
           && state.Rig.root.gameObject.activeInHierarchy
            ? state.Rig.root
            : null;

    // Returns a copy of the mounted gear.
    internal static List<GearMount> EditableMounts(Player player)
        => player
           && roots.TryGetValue(player, out var state)
           && state.Rig
           && !state.Rig.released
            ? new List<GearMount>(state.Rig.gear)
            : new List<GearMount>();

    /// <summary>
    /// Must run once, right after the component is added and before the first LateUpdate, because
    /// every field it reads is set here.
    /// </summary>
    internal void Initialize(VisEquipment v, BackpackPlugin p)
    {
        vis = v;
        plugin = p;
        player = v.m_playerComponent.transform;
        Transform source = v.GetComponentsInChildren<Transform>(true)
                             .FirstOrDefault(t => t.name == "Spine1");
        // Throws before any GameObject is created, so a missing bone leaves nothing to clean up.
        if (!source) throw new InvalidOperationException("Player Spine1 bone not found; backpack left unattached.");

        root = new GameObject("OctoPack").transform;
        BackpackPlacement anchor = v.GetComponent<BackpackPlacement>();
        // Reuses an existing BackpackPlacement rather than stacking a second one on the same
        // VisEquipment.
        if (!anchor) anchor = v.gameObject.AddComponent<BackpackPlacement>();
        anchor.Attach(root, source, player, p.PackOffset.Value, p.Scale.Value);
        Transform attach = Bone("BackpackAttach", root, BackpackAsset.BonePositions[0]);
        spring = Bone("BackpackSpring", attach, Vector3.zero);
        // Spring sits at attach's own origin, so roll gets the offset of bone position 2 from bone
        // position 1 to land at its model position.
        roll = Bone("BedrollSwing", spring, BackpackAsset.BonePositions[2] - BackpackAsset.BonePositions[1]);
        Transform[] transforms = { attach, spring, roll };

        // A part's Bone indexes into transforms (0 attach, 1 spring, 2 roll). A negative value
        // parents the part to root and gives it a PackSeam that sees all three bones.
        foreach (RigidPackPart part in p.Asset.RigidParts)
        {
            var go = new GameObject(part.Mesh.name) { layer = v.gameObject.layer };
            go.transform.SetParent(part.Bone >= 0 ? transforms[part.Bone] : root, false);
            var filter = go.AddComponent<MeshFilter>();
            filter.sharedMesh = part.Mesh;
            if (part.Bone < 0) seams.Add(new PackSeam(part, root, transforms, filter));
            var renderer = go.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = p.Asset.Materials[part.Material];
            renderers.Add(renderer);
        }
        motion = root.gameObject.AddComponent<BackpackBounce>();
        motion.Bind(player, spring, roll);
        keepsakes = new KeepsakeRig(v.m_playerComponent, root, spring, roll,
                                    p, renderers, v.gameObject.layer);
        swampKey = new SwampKeychain(v.m_playerComponent, p, root, spring, roll,
                                     renderers, v.gameObject.layer);
        cape = new CapeContact(v, p, root, spring, roll);
        owner = v.m_playerComponent;
        // Registers only after every helper exists; GetOrCreateValue keeps the entry, so a second
        // rig for the same player replaces the first in it.
        roots.GetOrCreateValue(owner).Rig = this;
        p.LogRigReady();
        int worn = 0;
        // Counts every transform named OctoPack under the player, inactive ones included, only for
        // the log line below.
        foreach (Transform t in player.GetComponentsInChildren<Transform>(true))
            if (t.name == "OctoPack") worn++;
        p.LogPackItem($"Worn pack diagnostic: {worn} root(s), {renderers.Count} body renderer(s), player={player.name}");
        // The hash field is boxed, so the cast unboxes it; the same read repeats in every
        // LateUpdate poll.
        Mount(LeftItem.GetValue(v) as GameObject, (int)LeftHash.GetValue(v), false);
        Mount(RightItem.GetValue(v) as GameObject, (int)RightHash.GetValue(v), true);
    }

    // Rotation of the prefab's equipoffset child relative to the prefab root.
    static Quaternion PrefabStowRotation(Transform prefab)
    {
        Transform equipOffset = prefab.Find("equipoffset");
        // Expresses equipoffset's world rotation in the prefab root's frame; a prefab without that
        // child gives identity.
        return equipOffset ? Quaternion.Inverse(prefab.rotation) * equipOffset.rotation
                 : Quaternion.identity;
    }

    static Transform Bone(string name, Transform parent, Vector3 position)
    {
        Transform bone = new GameObject(name).transform;
        bone.SetParent(parent, false);
        bone.localPosition = position;
        return bone;
    }

    internal void Mount(GameObject item, int hash, bool rightHand)
    {
        // Returns early for an item already mounted directly or as a pair source, which keeps the
        // repeated half-second poll from mounting it twice.
        if (!item || !root || gear.Any(g => g.Item == item.transform)
            || pairs.Any(p => p.Source == item.transform)) return;
        GameObject prefab = ObjectDB.instance
            ? ObjectDB.instance.GetItemPrefab(hash)
            : null;
        // ObjectDB is tried first and ZNetScene is the fallback; a prefab without an ItemDrop is
        // skipped silently.
        if (!prefab && ZNetScene.instance) prefab = ZNetScene.instance.GetPrefab(hash);
        ItemDrop drop = prefab ? prefab.GetComponent<ItemDrop>() : null;
        if (!drop) return;
        bool shield = drop.m_itemData.m_shared.m_itemType == ItemDrop.ItemData.ItemType.Shield;
        MountKind kind = EquipmentLayout.Classify(
            shield, prefab.name, plugin.BucklerNames.Value);
        bool bow = drop.m_itemData.m_shared.m_itemType == ItemDrop.ItemData.ItemType.Bow;
        WeaponRevision revision = WeaponRevision.For(
            prefab.name, drop.m_itemData.m_shared.m_name, bow);
        if (revision.Pair)
        {
            PairedVisual pair;
            string reason;
            if (revision.PairKnife)
                pair = PairedVisual.TryCreate(item.transform, out reason);
            else
                pair = HandAxeVisual.Create(
                    vis, item.transform, hash, rightHand, out reason);
            // A null pair logs the reason, then falls through and mounts the whole item as one
            // visual.
            if (pair != null)
            {
                int oldCount = gear.Count;
                try
                {
                    // After the swap, Right holds the piece with the smaller width ratio from
                    // PairWidth; equal widths keep the original order.
                    if (revision.PairKnife && PairWidth(pair.Right) > PairWidth(pair.Left))
                    {
                        Transform right = pair.Right;
                        pair.Right = pair.Left;
                        pair.Left = right;
                    }
                    AddMount(pair.Right, true);
                    AddMount(pair.Left, false);
                    pairs.Add(new PairedEntry { Source = item.transform, Visual = pair });
                }
                catch
                {
                    // Disposes only the mounts added in this call, which are those past oldCount,
                    // then disposes the pair and rethrows. Earlier gear is left untouched.
                    while (gear.Count > oldCount)
                    {
                        gear[gear.Count - 1].Dispose();
                        gear.RemoveAt(gear.Count - 1);
                    }
                    pair.Dispose();
                    throw;
                }
                return;
            }
            Debug.LogWarning($"OctoPack: could not safely separate paired visual for {prefab.name}; keeping the original attachment. Reason: {reason}");
        }
        AddMount(item.transform, rightHand);

        // Choose the bone per profile: pickaxes ride the roll bone, everything else the spring.
        // Paired is true only for split pieces, not for the item itself.
        void AddMount(Transform visual, bool right)
        {
            GearProfile profile = EquipmentProfile.Select(
                prefab.name, drop.m_itemData.m_shared.m_name, bow);
            Transform bone = (profile == GearProfile.Pickaxe ? roll : spring);
            var mount = new GearMount(visual, bone, root, player, kind, right, bow,
                                      prefab.name, plugin, roll, cape,
                                      PrefabStowRotation(prefab.transform), revision,
                                      paired: revision.Pair && visual != item.transform,
                                      drop.m_itemData.m_shared.m_name);
            try
            {
                mount.Place();
                gear.Add(mount);
                if (profile == GearProfile.TwoHandedHammer)
                {
                    plugin.LogPackItem(
                        $"Mounted {prefab.name}; F7 config: " +
                        $"{mount.EditorBinding.EditTarget(GearEditScope.Weapon).Offset.Definition.Section}" +
                        $"; group={mount.EditorBinding.GroupName}");
                }
            }
            catch (Exception e)
            {
                // A mount whose Place throws is disposed before the wrapped exception leaves, so
                // it is never added to gear.
                mount.Dispose();
                throw new InvalidOperationException(
                    $"OctoPack could not mount {prefab.name}", e);
            }
        }
    }

    /// <summary>
    /// Ratio of the farthest shaft point's distance from the axis to the shaft length. For example,
    /// a radius of 0.05 over a length of 0.5 gives 0.1. The length floor of 0.001 prevents division
    /// by zero, and a piece with no readable shaft scores 0.
    /// </summary>
    static float PairWidth(Transform t)
    {
        ShaftShape shaft = ShaftShape.Read(t);
        if (shaft == null) return 0f;
        float radial = 0f;
        foreach (Vector3 p in shaft.Points)
            radial = Mathf.Max(radial, Vector3.ProjectOnPlane(p - shaft.Origin, shaft.Axis).magnitude);
        return radial / Mathf.Max(0.001f, shaft.Max - shaft.Min);
    }

    void LateUpdate()
    {
        // Destroying the component triggers OnDestroy and so Release.
        if (!vis || !plugin || !plugin.ShouldShow(vis)) { Destroy(this); return; }
        if (released) return;
        // Uses real time, so the half-second poll keeps its pace under any timeScale. Each side
        // has its own try, so one failure does not block the other side or the ticks below.
        if (Time.realtimeSinceStartup >= nextMountCheck)
        {
            nextMountCheck = Time.realtimeSinceStartup + 0.5f;
            try { Mount(LeftItem.GetValue(vis) as GameObject, (int)LeftHash.GetValue(vis), false); }
            catch (Exception e) { plugin.Report(e); }
            try { Mount(RightItem.GetValue(vis) as GameObject, (int)RightHash.GetValue(vis), true); }
            catch (Exception e) { plugin.Report(e); }
        }
        // Motion ticks first, so the sprint values passed to keepsakes and gear come from this
        // frame.
        if (motion) motion.Tick();
        foreach (PackSeam seam in seams) seam.Tick();
        cape?.Tick();
        swampKey?.Tick(Time.deltaTime);
        keepsakes?.Tick(plugin, Time.deltaTime,
                        motion ? motion.SprintMultiplier : 1f,
                        motion ? motion.SprintBlend : 0f);
        // Walking backwards allows in-place removal. A pair whose source item was destroyed loses
        // both its mounts, then its visual.
        for (int i = pairs.Count - 1; i >= 0; i--)
        {
            if (pairs[i].Source) continue;
            PairedVisual visual = pairs[i].Visual;
            for (int k = gear.Count - 1; k >= 0; k--)
                if (gear[k].Item == visual.Right || gear[k].Item == visual.Left)
                {
                    gear[k].Dispose();
                    gear.RemoveAt(k);
                }
            visual.Dispose();
            pairs.RemoveAt(i);
        }
        for (int i = gear.Count - 1; i >= 0; i--)
        {
            // A mount whose item vanished is disposed and dropped instead of updated.
            if (!gear[i].Item) { gear[i].Dispose(); gear.RemoveAt(i); continue; }
            gear[i].Update(Time.deltaTime,
                           motion ? motion.SprintMultiplier : 1f);
        }
    }

    void OnDestroy() { Release(); }

    internal void Release()
    {
        // The flag makes a second call, such as OnDestroy after an explicit Release, a no-op.
        if (released) return;
        released = true;
        // Removes the entry only if it still points at this rig, so a newer rig for the same
        // player stays registered.
        if (owner is not null && roots.TryGetValue(owner, out RootState state) && ReferenceEquals(state.Rig, this))
            roots.Remove(owner);
        owner = null;
        foreach (GearMount m in gear) m.Dispose();
        gear.Clear();
        foreach (PairedEntry pair in pairs) pair.Visual.Dispose();
        pairs.Clear();
        cape?.Dispose();
        keepsakes?.Dispose();
        swampKey?.Dispose();
        foreach (PackSeam s in seams) s.Dispose();
        seams.Clear();
        if (root)
        {
            // Destroy is deferred to the end of the frame, so deactivating first hides the pack at
            // once.
            root.gameObject.SetActive(false);
            Destroy(root.gameObject);
        }
    }
}
