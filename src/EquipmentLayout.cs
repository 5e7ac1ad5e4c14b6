/*
 * Classify returns Weapon for anything that is not a shield. It returns Buckler when the prefab
 * name contains "buckler" or equals, ignoring case and outer spaces, any entry of the
 * comma-separated extra list, and Shield otherwise.
 */
using System;

namespace OctoPack
{
    public static class EquipmentLayout
    {
        public static MountKind Classify(bool shield, string prefab, string extraBucklers)
        {
            if (!shield) return MountKind.Weapon;
            if ((prefab ?? "").IndexOf("buckler",
                StringComparison.OrdinalIgnoreCase) >= 0) return MountKind.Buckler;
            var tokens = (extraBucklers ?? "").Split(',');
            foreach (var token in tokens)
                if (token.Trim().Length > 0 &&
                    string.Equals(token.Trim(), prefab,
                        StringComparison.OrdinalIgnoreCase))
                    return MountKind.Buckler;
            return MountKind.Shield;
        }
        /// <summary>
        /// Limits value to plus or minus limit; 50 with limit 30 gives 30.
        /// </summary>
        public static float ClampAngle(float value, float limit)
        {
            return Math.Max(-limit, Math.Min(limit, value));
        }
    }
}
