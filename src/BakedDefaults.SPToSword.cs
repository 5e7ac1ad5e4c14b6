namespace OctoPack
{
    /// <summary>
    /// Holds the built-in placement defaults for each carried weapon. Every key is "GearItem." plus
    /// the item name, a newline, then the setting name. Each item gets eight settings, and each
    /// value is boxed as the exact type that setting uses.
    /// </summary>
    internal static partial class BakedDefaults
    {
        /// <summary>
        /// Adds the next fifty entries, continuing from the previous section. An item's settings
        /// can be split across two sections, so an item is complete only after every section has
        /// run against the same dictionary. Dictionary.Add throws ArgumentException on a key
        /// already present, so each section may run only once per dictionary, and no key may repeat
        /// across sections.
        /// </summary>
        private static void Section2000( System.Collections.Generic.Dictionary<string, object> d )
        {
    // This finishes an item whose first settings were added in an earlier section.
    d.Add("GearItem.SP_SwordBlackmetal\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    // Stored as a boxed float, so readers must unbox it as float. Unboxing it as double or int
    // throws InvalidCastException.
    d.Add("GearItem.SP_SwordBlackmetal\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SP_SwordBlackmetal\nSwayMultiplier", (object)1f);
    // Stored as a boxed GearSetting enum value, and it must be unboxed as GearSetting. Inherit is
    // used for every item in these sections.
    d.Add("GearItem.SP_SwordBlackmetal\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SP_SwordBlackmetal\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SP_SwordBlackmetal\nFollowBedroll", (object)GearSetting.Inherit);
    // Every setting of an item must use the same item name spelled the same way before the
    // newline, or it lands under a different key.
    d.Add("GearItem.SpearBronze\nOffset", (object)new UnityEngine.Vector3(0.04f, 0f, 0f));
    d.Add("GearItem.SpearBronze\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearBronze\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearBronze\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearBronze\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearBronze\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearBronze\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearBronze\nFollowBedroll", (object)GearSetting.Inherit);
    // -0.049999997f is a different float from -0.05f, so a value compared exactly against this
    // default has to match this literal.
    d.Add("GearItem.SpearCarapace\nOffset", (object)new UnityEngine.Vector3(-0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearCarapace\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearCarapace\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearCarapace\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearCarapace\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearCarapace\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearCarapace\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearCarapace\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearChitin\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearChitin\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearChitin\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearChitin\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearChitin\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearChitin\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearChitin\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearChitin\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearElderbark\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearElderbark\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearElderbark\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearElderbark\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearElderbark\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearElderbark\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearElderbark\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearElderbark\nFollowBedroll", (object)GearSetting.Inherit);
    // Same magnitude as the carapace offset with the opposite sign on x.
    d.Add("GearItem.SpearFlint\nOffset", (object)new UnityEngine.Vector3(0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearFlint\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearFlint\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearFlint\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearFlint\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearFlint\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearFlint\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearFlint\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearGold\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearGold\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearGold\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    // This item's remaining settings follow at the start of the next section.
    d.Add("GearItem.SpearGold\nSwayDegrees", (object)-1f);
        }

        /// <summary>
        /// Adds the next fifty entries. It starts with the rest of the item left unfinished by the
        /// previous section.
        /// </summary>
        private static void Section2050( System.Collections.Generic.Dictionary<string, object> d )
        {
    d.Add("GearItem.SpearGold\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearGold\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearGold\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearGold\nFollowBedroll", (object)GearSetting.Inherit);
    // One of the few items here with a non-zero y offset and sway pivot. The pivot's y is negative
    // while the offset's y is positive: 0.12 up, and the pivot 0.1 down.
    d.Add("GearItem.SpearGold_BloodLightning\nOffset", (object)new UnityEngine.Vector3(-0.01f, 0.11999998f, 0f));
    d.Add("GearItem.SpearGold_BloodLightning\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, -0.09999999f, 0f));
    d.Add("GearItem.SpearGold_BloodLightning\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearGold_BloodLightning\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearGold_BloodLightning\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearGold_BloodLightning\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearGold_BloodLightning\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearGold_BloodLightning\nFollowBedroll", (object)GearSetting.Inherit);
    // Here the sway pivot is moved further down, to -0.15, than the offset moves up, to 0.13.
    d.Add("GearItem.SpearGold_FrostFire\nOffset", (object)new UnityEngine.Vector3(0f, 0.12999998f, 0f));
    d.Add("GearItem.SpearGold_FrostFire\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, -0.14999999f, 0f));
    // This is the only item in these sections with non-zero default angles: -2 on x and -4 on z.
    d.Add("GearItem.SpearGold_FrostFire\nAngles", (object)new UnityEngine.Vector3(-2f, 0f, -4f));
    d.Add("GearItem.SpearGold_FrostFire\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearGold_FrostFire\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearGold_FrostFire\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearGold_FrostFire\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearGold_FrostFire\nFollowBedroll", (object)GearSetting.Inherit);
    // All four Splitner variants share the same x offset and otherwise match the base item.
    // Keeping them aligned means editing all four together.
    d.Add("GearItem.SpearSplitner\nOffset", (object)new UnityEngine.Vector3(-0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearSplitner\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearSplitner\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearSplitner\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Blood\nOffset", (object)new UnityEngine.Vector3(-0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Blood\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Blood\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Blood\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearSplitner_Blood\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearSplitner_Blood\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Blood\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Blood\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Lightning\nOffset", (object)new UnityEngine.Vector3(-0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Lightning\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Lightning\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Lightning\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearSplitner_Lightning\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearSplitner_Lightning\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Lightning\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Lightning\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Nature\nOffset", (object)new UnityEngine.Vector3(-0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Nature\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Nature\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Nature\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearSplitner_Nature\nSwayMultiplier", (object)1f);
    // This item's last two settings follow in the next section.
    d.Add("GearItem.SpearSplitner_Nature\nFixedMount", (object)GearSetting.Inherit);
        }

        /// <summary>
        /// Adds the next fifty entries. It begins by completing the item left open by the previous
        /// section.
        /// </summary>
        private static void Section2100( System.Collections.Generic.Dictionary<string, object> d )
        {
    d.Add("GearItem.SpearSplitner_Nature\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Nature\nFollowBedroll", (object)GearSetting.Inherit);
    // This is the only item here with a non-zero z offset, at 0.01.
    d.Add("GearItem.SpearWolfFang\nOffset", (object)new UnityEngine.Vector3(0.049999997f, 0f, 0.01f));
    d.Add("GearItem.SpearWolfFang\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearWolfFang\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearWolfFang\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearWolfFang\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearWolfFang\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearWolfFang\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearWolfFang\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearWood\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearWood\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearWood\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearWood\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SpearWood\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SpearWood\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearWood\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SpearWood\nFollowBedroll", (object)GearSetting.Inherit);
    // From here on, the sword entries all hold identity values: zero vectors, -1 and 1 for the
    // floats, and Inherit for the flags.
    d.Add("GearItem.Sword2h_JotunWarrior\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.Sword2h_JotunWarrior\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.Sword2h_JotunWarrior\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.Sword2h_JotunWarrior\nSwayDegrees", (object)-1f);
    d.Add("GearItem.Sword2h_JotunWarrior\nSwayMultiplier", (object)1f);
    d.Add("GearItem.Sword2h_JotunWarrior\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.Sword2h_JotunWarrior\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.Sword2h_JotunWarrior\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordBlackmetal\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBlackmetal\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBlackmetal\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBlackmetal\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordBlackmetal\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordBlackmetal\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordBlackmetal\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordBlackmetal\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordBronze\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBronze\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBronze\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBronze\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordBronze\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordBronze\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordBronze\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordBronze\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordCheat\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordCheat\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordCheat\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordCheat\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordCheat\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordCheat\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordCheat\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordCheat\nFollowBedroll", (object)GearSetting.Inherit);
        }

        /// <summary>
        /// Adds the next fifty entries. Every item here starts cleanly, but the last one is cut off
        /// after two settings.
        /// </summary>
        private static void Section2150( System.Collections.Generic.Dictionary<string, object> d )
        {
    d.Add("GearItem.SwordDyrnwyn\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordDyrnwyn\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordDyrnwyn\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordDyrnwyn\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordDyrnwyn\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordDyrnwyn\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordDyrnwyn\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordDyrnwyn\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordGold\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordGold\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordGold\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordGold\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordGold\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordGold_BloodLightning\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_BloodLightning\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_BloodLightning\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_BloodLightning\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordGold_BloodLightning\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordGold_BloodLightning\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordGold_BloodLightning\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordGold_BloodLightning\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordGold_FrostFire\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_FrostFire\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_FrostFire\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_FrostFire\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordGold_FrostFire\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordGold_FrostFire\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordGold_FrostFire\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordGold_FrostFire\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordIron\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIron\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIron\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIron\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordIron\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordIron\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordIron\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordIron\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordIronFire\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIronFire\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIronFire\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIronFire\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordIronFire\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordIronFire\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordIronFire\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordIronFire\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordMistwalker\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    // This item's Angles and the remaining settings are added in the next section.
    d.Add("GearItem.SwordMistwalker\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
        }

        /// <summary>
        /// Adds the following entries. It starts by completing the item left open in the previous
        /// section.
        /// </summary>
        private static void Section2200( System.Collections.Generic.Dictionary<string, object> d )
        {
    d.Add("GearItem.SwordMistwalker\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordMistwalker\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordMistwalker\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordMistwalker\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordMistwalker\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordMistwalker\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhogg\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhogg\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhogg\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhogg\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordNiedhogg\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordNiedhogg\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhogg\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhogg\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggBlood\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggBlood\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggBlood\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggBlood\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordNiedhoggBlood\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordNiedhoggBlood\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggBlood\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggBlood\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggLightning\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggLightning\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggLightning\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggLightning\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordNiedhoggLightning\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordNiedhoggLightning\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggLightning\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggLightning\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggNature\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggNature\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggNature\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggNature\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordNiedhoggNature\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordNiedhoggNature\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggNature\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggNature\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordSilver\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordSilver\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordSilver\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordSilver\nSwayDegrees", (object)-1f);
    d.Add("GearItem.SwordSilver\nSwayMultiplier", (object)1f);
    d.Add("GearItem.SwordSilver\nFixedMount", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordSilver\nPreventClipping", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordSilver\nFollowBedroll", (object)GearSetting.Inherit);
    d.Add("GearItem.SwordWood\nOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordWood\nSwayPivotOffset", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordWood\nAngles", (object)new UnityEngine.Vector3(0f, 0f, 0f));
    // The item's remaining settings are not added in this section. Any lookup that expects all
    // eight keys for this item must run after every section has filled the dictionary.
    d.Add("GearItem.SwordWood\nSwayDegrees", (object)-1f);
        }
    }
}
