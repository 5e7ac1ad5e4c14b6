/*
 * Estimates the long axis of an equipment item and how far its points extend along it. Read
 * gathers sample points from the item's body renderers, expressed in the item's own space via
 * RelativeTo, and passes them to Fit. Fit finds the principal axis by power iteration in Principal
 * and may refine it on a middle band. It then records the projected range and a centre-line
 * origin. UpperPoint picks a point along that range, deciding which end is lower from the axis
 * direction in world space.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace OctoPack;

/// <summary>Principal axis and extent of an equipment item's mesh points.</summary>
internal sealed class ShaftShape
{
    internal Vector3 Axis;
    internal Vector3 Origin;
    internal float Min;
    internal float Max;
    internal Vector3[] Points;

    internal static bool Solid(Renderer r) => EquipmentGeometry.Solid(r);

    internal static ShaftShape Read(Transform item)
    {
        var points = new List<Vector3>();
        foreach (var r in EquipmentGeometry.BodyRenderers(item))
        {
            var filter = r.GetComponent<MeshFilter>();
            var skinned = r as SkinnedMeshRenderer;
            // Skinned renderers supply their shared mesh, others their MeshFilter's; renderers
            // with neither are skipped.
            var mesh = skinned ? skinned.sharedMesh : filter ? filter.sharedMesh : null;
            if (!mesh) continue;
            var m = RelativeTo(r.transform, item);
            if (mesh.isReadable)
            {
                var vertices = mesh.vertices;
                // Readable meshes are thinned to roughly 256 points: 1000 vertices give stride
                // (1000 + 255) / 256 = 4, so 250 points are taken, while 200 vertices give stride
                // 1 and all are used.
                int stride = Mathf.Max(1, (vertices.Length + 255) / 256);
                for (int i = 0; i < vertices.Length; i += stride)
                    points.Add(m.MultiplyPoint3x4(vertices[i]));
            }
            else
            {
                // Unreadable meshes fall back to a 3 by 3 by 3 grid over their bounds (corners,
                // edge and face midpoints and centre), 27 points in all.
                var bounds = mesh.bounds;
                for (int x = 0; x < 3; x++)
                    for (int y = 0; y < 3; y++)
                        for (int z = 0; z < 3; z++)
                            points.Add(m.MultiplyPoint3x4(new Vector3(
                                Mathf.Lerp(bounds.min.x, bounds.max.x, x * .5f),
                                Mathf.Lerp(bounds.min.y, bounds.max.y, y * .5f),
                                Mathf.Lerp(bounds.min.z, bounds.max.z, z * .5f))));
            }
        }
        return Fit(points);
    }

    internal static Matrix4x4 RelativeTo(Transform child, Transform ancestor)
    {
        var matrix = Matrix4x4.identity;
        var current = child;
        // Local TRS matrices are multiplied on the left while walking up the parents, giving
        // child-to-ancestor space without the ancestor's own transform. Reaching a null parent
        // first means the child is not under the ancestor, and the exception is thrown.
        while (current && current != ancestor)
        {
            matrix = Matrix4x4.TRS(current.localPosition, current.localRotation, current.localScale) * matrix;
            current = current.parent;
        }
        if (current != ancestor) throw new InvalidOperationException("Equipment mesh is outside its attachment root.");
        return matrix;
    }

    /// <summary>Fits the principal axis, refined on the central band of points
    /// when that band's axis stays close to the overall one.</summary>
    internal static ShaftShape Fit(List<Vector3> points)
    {
        // Fewer than three points give no shape, and callers get null.
        if (points.Count < 3) return null;
        var axis = Principal(points);
        float min = float.PositiveInfinity, max = float.NegativeInfinity;
        foreach (var p in points) { float d = Vector3.Dot(p, axis); min = Mathf.Min(min, d); max = Mathf.Max(max, d); }
        var candidates = new List<Vector3>();
        foreach (var p in points)
        {
            float d = Vector3.Dot(p, axis);
            // Central band: with projections from 0 to 10, only points strictly between 2 and 7
            // are kept, skipping the item's ends.
            if (d > min + (max - min) * .2f && d < min + (max - min) * .7f) candidates.Add(p);
        }
        if (candidates.Count >= 6)
        {
            var shaft = Principal(candidates);
            // The band's axis replaces the overall one only if their angle is within about 25.8
            // degrees (absolute cosine at least 0.9); the axis sign is arbitrary either way.
            if (Mathf.Abs(Vector3.Dot(shaft, axis)) >= .9f) axis = shaft;
        }
        // Extent is measured again because the axis may have changed.
        min = float.PositiveInfinity; max = float.NegativeInfinity;
        foreach (var p in points) { float d = Vector3.Dot(p, axis); min = Mathf.Min(min, d); max = Mathf.Max(max, d); }
        var origin = Vector3.zero;
        var central = candidates.Count >= 6 ? candidates : points;
        foreach (var p in central) origin += p;
        origin /= central.Count;
        // Removing the along-axis part leaves Origin perpendicular to Axis, so Origin + Axis * d
        // is the centre-line point whose projection is d.
        origin -= axis * Vector3.Dot(origin, axis);
        return new ShaftShape { Axis = axis, Origin = origin, Min = min, Max = max, Points = points.ToArray() };
    }

    internal static Vector3 Principal(List<Vector3> points)
    {
        var centroid = Vector3.zero;
        foreach (var p in points) centroid += p;
        centroid /= points.Count;
        double xx = 0, xy = 0, xz = 0, yy = 0, yz = 0, zz = 0;
        foreach (var raw in points)
        {
            var value = raw - centroid;
            xx += value.x * value.x; xy += value.x * value.y; xz += value.x * value.z;
            yy += value.y * value.y; yz += value.y * value.z; zz += value.z * value.z;
        }
        // Power iteration starts from the coordinate axis with the largest variance and multiplies
        // by the covariance matrix up to 32 times, moving toward the dominant eigenvector. If the
        // product vanishes, as when all points coincide, the current axis is returned.
        var axis = xx > yy ? (xx > zz ? Vector3.right : Vector3.forward) :
            (yy > zz ? Vector3.up : Vector3.forward);
        for (int iteration = 0; iteration < 32; iteration++)
        {
            var next = new Vector3(
                (float)(xx * axis.x + xy * axis.y + xz * axis.z),
                (float)(xy * axis.x + yy * axis.y + yz * axis.z),
                (float)(xz * axis.x + yz * axis.y + zz * axis.z));
            if (next.sqrMagnitude < 1e-12f) break;
            axis = next.normalized;
        }
        return axis;
    }

    /// <summary>A point at the given fraction along the shaft, measured from its lower end.</summary>
    internal Vector3 UpperPoint(Transform item, Vector3 up, float fraction)
    {
        // When the world-space axis points against up, the fraction is mirrored: fraction 0.8 with
        // Min 0 and Max 1 uses 0.2, so it is still measured from the lower end. The result is in
        // the space of the fitted points.
        bool handAtPositive = Vector3.Dot(item.TransformDirection(Axis), up) >= 0f;
        return Origin + Axis * Mathf.Lerp(Min, Max,
            handAtPositive ? fraction : 1f - fraction);
    }
}
