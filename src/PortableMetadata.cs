/*
 * Declares small enums for key-bind outcomes and mount kinds, and a byte-backed contact shape enum
 * starting at 1.
 */
using HarmonyLib;
using UnityEngine;

namespace OctoPack
{
    internal enum SwampKeyBindResult { Invalid, AlreadyBound, Consumed, Failed }

    public enum MountKind { Weapon, Buckler, Shield }

    public enum PortableContactKind : byte { Box = 1, Capsule = 2 }
}
