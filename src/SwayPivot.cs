/*
 * Shifts a rest item position by the pivot offset, taken back through the inverse mount rotation.
 */
namespace OctoPack;

using UnityEngine;

internal static class SwayPivot
{
    internal static Vector3 Compensate(Vector3 restItemPosition, Quaternion restMountRotation, Vector3 pivotOffset)
        => restItemPosition - Quaternion.Inverse(restMountRotation) * pivotOffset;
}
