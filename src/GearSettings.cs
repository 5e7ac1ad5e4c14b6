/*
 * Declares plain enums for gear options, edit scopes and weapon profiles, plus a struct holding
 * roll, pitch and yaw angles.
 */
namespace OctoPack
{
    public enum GearSetting { Inherit, Enabled, Disabled }

    internal enum GearEditScope { Group, Weapon, Side }

    public enum GearProfile
    {
        Other, Sword, Axe, Hoe, Bow, Hammer, Pickaxe, TwoHandedHammer, Atgeir, Spear, TowerShield
    }

    public struct KeepsakePose
    {
        public double Roll;
        public double Pitch;
        public double Yaw;
    }
}
