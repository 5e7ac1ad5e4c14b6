namespace OctoPack;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

/// <summary>
/// Gives a Magica Cloth 2 cape on the player's shoulder items a collision envelope over the pack
/// body and the bedroll: one horizontal capsule per band of the asset's ContactEnvelope, on the
/// pack, and of its RollEnvelope, on the swinging bedroll. The cloth system is reached by name
/// only, so the plug-in runs without it; any other cape is left unchanged with one warning.
/// </summary>
internal sealed class CapeContact
{
    const string ClothName = "MagicaCloth2.MagicaCloth", CapsuleName = "MagicaCloth2.MagicaCapsuleCollider";
    static readonly FieldInfo Shoulder = AccessTools.Field(typeof(VisEquipment), "m_shoulderItemInstances");
    readonly VisEquipment vis;
    readonly BackpackPlugin plugin;
    readonly Transform root, spring, roll;
    readonly List<Component> colliders = new();
    readonly List<GameObject> seen = new();
    Component cloth, refused;
    bool scanned;
    float nextScan;

    internal CapeContact(VisEquipment vis, BackpackPlugin plugin, Transform root, Transform spring, Transform roll)
    {
        this.vis = vis;
        this.plugin = plugin;
        this.root = root;
        this.spring = spring;
        this.roll = roll;
    }

    internal void Tick()
    {
        if (!root || !vis) return;
        if (!plugin.CapeCollisions.Value)
        {
            // Forgetting the shoulder items makes the cape be looked at again once the setting
            // comes back on.
            Detach(); seen.Clear(); scanned = false;
            return;
        }
        if (cloth is not null && !cloth) Detach();
        // The shoulder items are looked at again when they change, as on a cape swap, and every
        // half second while a cape has no envelope, since a cloth may be added to a worn cape.
        if (!ShoulderChanged() && scanned && (cloth || seen.Count == 0 || Time.realtimeSinceStartup < nextScan)) return;
        scanned = true;
        nextScan = Time.realtimeSinceStartup + .5f;
        Type clothType = Find(ClothName);
        Component found = null;
        if (clothType != null)
            foreach (GameObject item in seen)
            {
                Component[] cloths = item.GetComponentsInChildren(clothType, true);
                if (cloths.Length > 0) { found = cloths[0]; break; }
            }
        // A cloth that refused the envelope is not tried again until the cape changes.
        if ((found == cloth && cloth) || (found && found == refused)) return;
        Detach();
        if (found) Attach(found);
        else if (seen.Count > 0)
            plugin.LogCapeWarning("Cape collisions: the equipped cape does not use Magica Cloth 2, so it is left unchanged.");
    }

    internal void Dispose()
    {
        Detach();
        seen.Clear();
    }

    /// <summary>
    /// Copies the live shoulder items into seen and reports whether they differ from the last
    /// copy.
    /// </summary>
    bool ShoulderChanged()
    {
        int n = 0; bool changed = false;
        if (Shoulder.GetValue(vis) is IEnumerable items)
            foreach (object o in items)
                if (o is GameObject item && item)
                {
                    if (n < seen.Count && ReferenceEquals(seen[n], item)) { n++; continue; }
                    changed = true;
                    if (n < seen.Count) seen[n] = item; else seen.Add(item);
                    n++;
                }
        if (seen.Count != n) { changed = true; seen.RemoveRange(n, seen.Count - n); }
        return changed;
    }

    static Type Find(string name)
    {
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type type = assembly.GetType(name, false);
            if (type != null) return type;
        }
        return null;
    }

    static IList ColliderList(Component target)
        => Traverse.Create(target).Property("SerializeData").Field("colliderCollisionConstraint").Field("colliderList").GetValue() as IList
           ?? throw new MissingMemberException(ClothName, "SerializeData.colliderCollisionConstraint.colliderList");

    /// <summary>
    /// The cloth takes collider changes made while it runs only after SetParameterChange.
    /// </summary>
    static void Notify(Component target)
        => target.GetType().GetMethod("SetParameterChange", Type.EmptyTypes)?.Invoke(target, null);

    void Attach(Component target)
    {
        try
        {
            IList list = ColliderList(target);
            Type capsule = target.GetType().Assembly.GetType(CapsuleName, true);
            // The envelopes are in pack space; the pack bands ride the spring bone and the bedroll
            // bands the bedroll bone, each offset by its bone's bind position.
            Build(capsule, plugin.Asset.ContactEnvelope, spring, BackpackAsset.BonePositions[1], "Pack");
            Build(capsule, plugin.Asset.RollEnvelope, roll, BackpackAsset.BonePositions[2], "Bedroll");
            if (colliders.Count == 0) throw new InvalidOperationException("the pack envelope is empty");
            // Set first, so that a failure part way through the list still takes every added
            // capsule back out.
            cloth = target;
            foreach (Component c in colliders) list.Add(c);
            Notify(target);
            plugin.LogCapeReady();
        }
        catch (Exception e)
        {
            Detach();
            refused = target;
            if (e is TargetInvocationException { InnerException: { } inner }) e = inner;
            plugin.LogCapeWarning("Cape collisions: this Magica Cloth 2 cape is left unchanged: " + e.Message);
        }
    }

    /// <summary>
    /// One capsule per band, lying along the band's wider axis: its radius is the half depth of the
    /// narrower axis, at least half the band height so neighbouring bands overlap, and its length
    /// spans the wider axis between the two end spheres.
    /// </summary>
    void Build(Type capsule, PackEnvelope envelope, Transform parent, Vector3 bone, string part)
    {
        if (envelope == null || !parent) return;
        float bottom = envelope.minY, top = envelope.maxY;
        float[] minX = envelope.minX, maxX = envelope.maxX, minZ = envelope.minZ, maxZ = envelope.maxZ;
        if (!(top > bottom) || float.IsInfinity(bottom) || float.IsInfinity(top)) return;
        float band = (top - bottom) / minX.Length;
        MethodInfo setSize = capsule.GetMethod("SetSize", new[] { typeof(float), typeof(float), typeof(float) });
        FieldInfo direction = capsule.GetField("direction");
        FieldInfo aligned = capsule.GetField("alignedOnCenter");
        for (int i = 0; i < minX.Length; i++)
        {
            float rx = (maxX[i] - minX[i]) * .5f, rz = (maxZ[i] - minZ[i]) * .5f;
            if (!(rx > 0) || !(rz > 0) || float.IsInfinity(rx) || float.IsInfinity(rz)) continue;
            bool alongX = rx >= rz;
            float radius = Mathf.Max(alongX ? rz : rx, band * .5f);
            float length = Mathf.Max(0f, 2f * ((alongX ? rx : rz) - radius));
            var go = new GameObject("OctoPack_CapeContact_" + part + "_" + i) { layer = vis.gameObject.layer };
            go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3((maxX[i] + minX[i]) * .5f, bottom + (i + .5f) * band, (maxZ[i] + minZ[i]) * .5f) - bone;
            Component c = go.AddComponent(capsule);
            colliders.Add(c);
            // The direction enum counts X, Y, Z from 0.
            direction.SetValue(c, Enum.ToObject(direction.FieldType, alongX ? 0 : 2));
            aligned?.SetValue(c, true);
            setSize.Invoke(c, new object[] { radius, radius, length });
        }
    }

    /// <summary>
    /// Takes the envelope off the cloth and destroys the capsules; the cloth is otherwise left as
    /// it was.
    /// </summary>
    void Detach()
    {
        if (cloth)
        {
            try
            {
                IList list = ColliderList(cloth);
                foreach (Component c in colliders) list.Remove(c);
                Notify(cloth);
            }
            catch (Exception e) { plugin.Report(e); }
        }
        foreach (Component c in colliders) if (c) UnityEngine.Object.Destroy(c.gameObject);
        colliders.Clear();
        cloth = null;
    }
}
