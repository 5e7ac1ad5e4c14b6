/*
 * Immutable description of one contact volume: either a box given by center, Euler angles and
 * size, or a capsule given by two end points and a radius.
 */
using System.Security.Cryptography;
using UnityEngine;

namespace OctoPack {
public readonly struct PortableContactShape {
    public readonly PortableContactKind Kind; public readonly Vector3 Center, Angles, Size, Start, End; public readonly float Radius;
    PortableContactShape(PortableContactKind kind, Vector3 center, Vector3 angles, Vector3 size, Vector3 start, Vector3 end, float radius) { Kind = kind; Center = center; Angles = angles; Size = size; Start = start; End = end; Radius = radius; }
    /// <summary>
    /// Each factory fills only its own kind's fields and leaves the rest at zero, so readers check
    /// Kind first.
    /// </summary>
    public static PortableContactShape Box(Vector3 center, Vector3 angles, Vector3 size) { return new PortableContactShape(PortableContactKind.Box, center, angles, size, new Vector3(), new Vector3(), 0f); }
    public static PortableContactShape Capsule(Vector3 start, Vector3 end, float radius) { return new PortableContactShape(PortableContactKind.Capsule, new Vector3(), new Vector3(), new Vector3(), start, end, radius); }
}
}
