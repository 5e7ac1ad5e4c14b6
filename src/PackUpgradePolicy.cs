/*
 * Maps a tier, clamped to 0..7, to a bit mask and to slot and carry counts, and checks one-step
 * upgrades.
 */
using System;

namespace OctoPack
{
    public static class PackUpgradePolicy
    {
        public static int ClampTier(int tier) { return Math.Max(0, Math.Min(7, tier)); }
        public static int Mask(int tier) { return (1 << ClampTier(tier)) - 1; }
        /// <summary>
        /// Tier 0 gives 4 slots, tier 1 gives 4+3-1=6, and tier 7 gives 24.
        /// </summary>
        public static int Slots(int tier) { int t=ClampTier(tier); return 4 + 3 * t - (t > 0 ? 1 : 0); }
        public static int Carry(int tier) { int t=ClampTier(tier); return 100 + 43 * t - (t > 0 ? 1 : 0); }
        /// <summary>
        /// An upgrade also needs bit oldTier set in earnedMask.
        /// </summary>
        public static bool CanUpgrade(int oldTier, int nextTier, int earnedMask)
        {
            return oldTier >= 0 && oldTier < 7 && nextTier == oldTier + 1 &&
                   ((earnedMask & (1 << oldTier)) != 0);
        }
    }
}
