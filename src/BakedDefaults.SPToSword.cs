/*
 * Fills a caller-supplied string-to-object dictionary with per-item gear settings for spear and
 * sword items, one key per item and setting. Each key is built as "GearItem." plus the item name,
 * a newline, and a setting name. Each item gets eight settings: Offset, SwayPivotOffset and Angles
 * as Vector3, SwayDegrees and SwayMultiplier as float, and FixedMount, PreventClipping and
 * FollowBedroll as GearSetting. The five Section methods each add fifty keys, and an item's eight
 * keys may be split across two neighbouring methods. Since Dictionary.Add rejects existing keys,
 * every method may run only once against a given dictionary.
 */
namespace OctoPack
{
    internal static partial class BakedDefaults
    {
        /// <summary>
        /// Adds fifty entries to d, the same count as every other Section method here, which
        /// matches the step of 50 between the method-name suffixes. Passing a null d throws on the
        /// first Add, and running this twice on one dictionary throws ArgumentException at the
        /// first key, which is already present.
        /// </summary>
        private static void Section2000( System.Collections.Generic.Dictionary<string, object> d )
        {
    // The values are stored as object, so each Vector3, float or enum value is boxed. A reader
    // must unbox to the exact stored type, for example float rather than double for SwayDegrees,
    // or the cast throws InvalidCastException.
    d.Add("GearItem.SP_SwordBlackmetal\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    // Every item in these methods stores -1f for SwayDegrees and 1f for SwayMultiplier, so
    // changing one item's entry makes it the only exception.
    d.Add("GearItem.SP_SwordBlackmetal\nSwayDegrees", -1f);
    d.Add("GearItem.SP_SwordBlackmetal\nSwayMultiplier", 1f);
    // All three GearSetting entries (FixedMount, PreventClipping, FollowBedroll) are
    // GearSetting.Inherit for every item listed in these methods.
    d.Add("GearItem.SP_SwordBlackmetal\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SP_SwordBlackmetal\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SP_SwordBlackmetal\nFollowBedroll", GearSetting.Inherit);
    // SpearBronze moves only along x, by 0.04f. The other spears shown use 0, about ±0.05f, or,
    // for the Gold variants, y values.
    d.Add("GearItem.SpearBronze\nOffset", new UnityEngine.Vector3(0.04f, 0f, 0f));
    d.Add("GearItem.SpearBronze\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearBronze\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearBronze\nSwayDegrees", -1f);
    d.Add("GearItem.SpearBronze\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearBronze\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearBronze\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearBronze\nFollowBedroll", GearSetting.Inherit);
    // SpearCarapace uses the negative x value -0.049999997f, the same literal used by
    // SpearSplitner and its variants. SpearFlint and SpearWolfFang use the positive counterpart.
    d.Add("GearItem.SpearCarapace\nOffset", new UnityEngine.Vector3(-0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearCarapace\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearCarapace\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearCarapace\nSwayDegrees", -1f);
    d.Add("GearItem.SpearCarapace\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearCarapace\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearCarapace\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearCarapace\nFollowBedroll", GearSetting.Inherit);
    // SpearChitin keeps every vector at zero, which is the pattern most items here follow.
    d.Add("GearItem.SpearChitin\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearChitin\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearChitin\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearChitin\nSwayDegrees", -1f);
    d.Add("GearItem.SpearChitin\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearChitin\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearChitin\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearChitin\nFollowBedroll", GearSetting.Inherit);
    d.Add("GearItem.SpearElderbark\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearElderbark\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearElderbark\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearElderbark\nSwayDegrees", -1f);
    d.Add("GearItem.SpearElderbark\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearElderbark\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearElderbark\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearElderbark\nFollowBedroll", GearSetting.Inherit);
    // SpearFlint mirrors SpearCarapace on x, with +0.049999997f instead of the negative value.
    d.Add("GearItem.SpearFlint\nOffset", new UnityEngine.Vector3(0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearFlint\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearFlint\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearFlint\nSwayDegrees", -1f);
    d.Add("GearItem.SpearFlint\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearFlint\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearFlint\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearFlint\nFollowBedroll", GearSetting.Inherit);
    // SpearGold starts here, but its SwayMultiplier and the three GearSetting keys are added by
    // Section2050. Only running both methods gives this item all eight keys.
    d.Add("GearItem.SpearGold\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearGold\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearGold\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    // This is SpearGold's fourth key and the last one this method adds. Moving an Add between
    // sections changes each method's count of fifty.
    d.Add("GearItem.SpearGold\nSwayDegrees", -1f);
        }

        /// <summary>
        /// Adds the next fifty entries: the rest of SpearGold, the two SpearGold variants, and
        /// SpearSplitner with three of its variants. It throws on any key that an earlier call has
        /// already put into d.
        /// </summary>
        private static void Section2050( System.Collections.Generic.Dictionary<string, object> d )
        {
    // This finishes SpearGold, which Section2000 started, so each name still ends up with exactly
    // one key per setting.
    d.Add("GearItem.SpearGold\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearGold\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearGold\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearGold\nFollowBedroll", GearSetting.Inherit);
    // Unlike plain SpearGold, which is all zeros, this variant moves along y by 0.11999998f and
    // slightly along negative x.
    d.Add("GearItem.SpearGold_BloodLightning\nOffset", new UnityEngine.Vector3(-0.01f, 0.11999998f, 0f));
    // This is one of only two nonzero SwayPivotOffset values in these methods. Both belong to
    // SpearGold variants and both are negative on y.
    d.Add("GearItem.SpearGold_BloodLightning\nSwayPivotOffset", new UnityEngine.Vector3(0f, -0.09999999f, 0f));
    d.Add("GearItem.SpearGold_BloodLightning\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearGold_BloodLightning\nSwayDegrees", -1f);
    d.Add("GearItem.SpearGold_BloodLightning\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearGold_BloodLightning\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearGold_BloodLightning\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
    // SpearGold_FrostFire differs from SpearGold_BloodLightning: a y offset of 0.12999998f instead
    // of 0.11999998f, with no x shift.
    d.Add("GearItem.SpearGold_FrostFire\nOffset", new UnityEngine.Vector3(0f, 0.12999998f, 0f));
    d.Add("GearItem.SpearGold_FrostFire\nSwayPivotOffset", new UnityEngine.Vector3(0f, -0.14999999f, 0f));
    // This is the only nonzero Angles value in these methods: -2 on x and -4 on z, with y left at
    // 0.
    d.Add("GearItem.SpearGold_FrostFire\nAngles", new UnityEngine.Vector3(-2f, 0f, -4f));
    d.Add("GearItem.SpearGold_FrostFire\nSwayDegrees", -1f);
    d.Add("GearItem.SpearGold_FrostFire\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearGold_FrostFire\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearGold_FrostFire\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
    // SpearSplitner and its Blood, Lightning and Nature variants all use the same eight values, an
    // x offset of -0.049999997f with all other values at their common defaults. Changing the base
    // item does not change the variants, because each variant has its own keys.
    d.Add("GearItem.SpearSplitner\nOffset", new UnityEngine.Vector3(-0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearSplitner\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner\nSwayDegrees", -1f);
    d.Add("GearItem.SpearSplitner\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearSplitner\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner\nFollowBedroll", GearSetting.Inherit);
    // Each variant is a separate key prefix, so a lookup for "SpearSplitner_Blood" never falls
    // back to the SpearSplitner entries through this dictionary.
    d.Add("GearItem.SpearSplitner_Blood\nOffset", new UnityEngine.Vector3(-0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Blood\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Blood\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Blood\nSwayDegrees", -1f);
    d.Add("GearItem.SpearSplitner_Blood\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearSplitner_Blood\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Blood\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Blood\nFollowBedroll", GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Lightning\nOffset", new UnityEngine.Vector3(-0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Lightning\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Lightning\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Lightning\nSwayDegrees", -1f);
    d.Add("GearItem.SpearSplitner_Lightning\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearSplitner_Lightning\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Lightning\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Lightning\nFollowBedroll", GearSetting.Inherit);
    // SpearSplitner_Nature is split: its first six keys come from this method and its last two
    // from Section2100.
    d.Add("GearItem.SpearSplitner_Nature\nOffset", new UnityEngine.Vector3(-0.049999997f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Nature\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Nature\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearSplitner_Nature\nSwayDegrees", -1f);
    d.Add("GearItem.SpearSplitner_Nature\nSwayMultiplier", 1f);
    // This is the last key of this method. PreventClipping and FollowBedroll for
    // SpearSplitner_Nature follow in Section2100.
    d.Add("GearItem.SpearSplitner_Nature\nFixedMount", GearSetting.Inherit);
        }

        /// <summary>
        /// Adds fifty more entries: the end of SpearSplitner_Nature, SpearWolfFang, SpearWood, and
        /// the first six sword items, including the two-handed one. Like the other sections, it
        /// adds keys only and never overwrites them.
        /// </summary>
        private static void Section2100( System.Collections.Generic.Dictionary<string, object> d )
        {
    // These two keys finish the SpearSplitner_Nature item that Section2050 started.
    d.Add("GearItem.SpearSplitner_Nature\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearSplitner_Nature\nFollowBedroll", GearSetting.Inherit);
    // SpearWolfFang is the only item here with a nonzero z offset (0.01f), combined with the
    // positive x value also used by SpearFlint.
    d.Add("GearItem.SpearWolfFang\nOffset", new UnityEngine.Vector3(0.049999997f, 0f, 0.01f));
    d.Add("GearItem.SpearWolfFang\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearWolfFang\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearWolfFang\nSwayDegrees", -1f);
    d.Add("GearItem.SpearWolfFang\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearWolfFang\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearWolfFang\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearWolfFang\nFollowBedroll", GearSetting.Inherit);
    // SpearWood is the last spear. Every item from here to the end of the file is a sword, and
    // their three vectors are all zero.
    d.Add("GearItem.SpearWood\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearWood\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearWood\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SpearWood\nSwayDegrees", -1f);
    d.Add("GearItem.SpearWood\nSwayMultiplier", 1f);
    d.Add("GearItem.SpearWood\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SpearWood\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SpearWood\nFollowBedroll", GearSetting.Inherit);
    // The key takes the item name exactly as written, underscores and digits included. A lookup
    // must use the same spelling and the "\n" separator, and whether case matters depends on the
    // comparer the caller built d with.
    d.Add("GearItem.Sword2h_JotunWarrior\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.Sword2h_JotunWarrior\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.Sword2h_JotunWarrior\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.Sword2h_JotunWarrior\nSwayDegrees", -1f);
    d.Add("GearItem.Sword2h_JotunWarrior\nSwayMultiplier", 1f);
    d.Add("GearItem.Sword2h_JotunWarrior\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.Sword2h_JotunWarrior\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.Sword2h_JotunWarrior\nFollowBedroll", GearSetting.Inherit);
    // SwordBlackmetal and SP_SwordBlackmetal are different key prefixes, so changing one does not
    // affect the other.
    d.Add("GearItem.SwordBlackmetal\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBlackmetal\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBlackmetal\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBlackmetal\nSwayDegrees", -1f);
    d.Add("GearItem.SwordBlackmetal\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordBlackmetal\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordBlackmetal\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordBlackmetal\nFollowBedroll", GearSetting.Inherit);
    d.Add("GearItem.SwordBronze\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBronze\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBronze\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordBronze\nSwayDegrees", -1f);
    d.Add("GearItem.SwordBronze\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordBronze\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordBronze\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordBronze\nFollowBedroll", GearSetting.Inherit);
    // The SwordCheat entries look the same as every other sword's, with zero vectors and inherited
    // settings.
    d.Add("GearItem.SwordCheat\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordCheat\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordCheat\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordCheat\nSwayDegrees", -1f);
    d.Add("GearItem.SwordCheat\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordCheat\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordCheat\nPreventClipping", GearSetting.Inherit);
    // SwordCheat's FollowBedroll closes this method. Here the method boundary falls between items
    // rather than inside one.
    d.Add("GearItem.SwordCheat\nFollowBedroll", GearSetting.Inherit);
        }

        /// <summary>
        /// Adds fifty entries covering SwordDyrnwyn through the first two keys of SwordMistwalker.
        /// It has to run after any method that adds the same keys would, and running it twice
        /// throws on the SwordDyrnwyn Offset key.
        /// </summary>
        private static void Section2150( System.Collections.Generic.Dictionary<string, object> d )
        {
    // Starts a full set of eight keys. The method-level comments list which items are cut by a
    // section boundary.
    d.Add("GearItem.SwordDyrnwyn\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordDyrnwyn\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordDyrnwyn\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordDyrnwyn\nSwayDegrees", -1f);
    d.Add("GearItem.SwordDyrnwyn\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordDyrnwyn\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordDyrnwyn\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordDyrnwyn\nFollowBedroll", GearSetting.Inherit);
    d.Add("GearItem.SwordGold\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold\nSwayDegrees", -1f);
    d.Add("GearItem.SwordGold\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordGold\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordGold\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordGold\nFollowBedroll", GearSetting.Inherit);
    // Unlike SpearGold_BloodLightning, the sword variants of the Gold line keep zero vectors.
    // Their keys are independent, so they share no values with the spears.
    d.Add("GearItem.SwordGold_BloodLightning\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_BloodLightning\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_BloodLightning\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_BloodLightning\nSwayDegrees", -1f);
    d.Add("GearItem.SwordGold_BloodLightning\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordGold_BloodLightning\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordGold_BloodLightning\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordGold_BloodLightning\nFollowBedroll", GearSetting.Inherit);
    d.Add("GearItem.SwordGold_FrostFire\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_FrostFire\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_FrostFire\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordGold_FrostFire\nSwayDegrees", -1f);
    d.Add("GearItem.SwordGold_FrostFire\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordGold_FrostFire\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordGold_FrostFire\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordGold_FrostFire\nFollowBedroll", GearSetting.Inherit);
    d.Add("GearItem.SwordIron\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIron\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIron\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIron\nSwayDegrees", -1f);
    d.Add("GearItem.SwordIron\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordIron\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordIron\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordIron\nFollowBedroll", GearSetting.Inherit);
    // SwordIronFire gets its own full set of eight values even though they equal SwordIron's.
    d.Add("GearItem.SwordIronFire\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIronFire\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIronFire\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordIronFire\nSwayDegrees", -1f);
    d.Add("GearItem.SwordIronFire\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordIronFire\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordIronFire\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordIronFire\nFollowBedroll", GearSetting.Inherit);
    // SwordMistwalker starts here with Offset and SwayPivotOffset. Its other six keys are added by
    // Section2200.
    d.Add("GearItem.SwordMistwalker\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordMistwalker\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
        }

        /// <summary>
        /// Adds fifty entries: the rest of SwordMistwalker, the Niedhogg sword and its three
        /// variants, SwordSilver, and the first four keys of SwordWood.
        /// </summary>
        private static void Section2200( System.Collections.Generic.Dictionary<string, object> d )
        {
    // These six keys finish SwordMistwalker, which Section2150 started with its two position
    // vectors.
    d.Add("GearItem.SwordMistwalker\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordMistwalker\nSwayDegrees", -1f);
    d.Add("GearItem.SwordMistwalker\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordMistwalker\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordMistwalker\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordMistwalker\nFollowBedroll", GearSetting.Inherit);
    // The Niedhogg base sword and its Blood, Lightning and Nature variants each get separate keys
    // with the same values.
    d.Add("GearItem.SwordNiedhogg\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhogg\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhogg\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhogg\nSwayDegrees", -1f);
    d.Add("GearItem.SwordNiedhogg\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordNiedhogg\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhogg\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhogg\nFollowBedroll", GearSetting.Inherit);
    // Variant names here have no underscore ("SwordNiedhoggBlood"), unlike "SpearSplitner_Blood".
    // A lookup has to match each name exactly as written.
    d.Add("GearItem.SwordNiedhoggBlood\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggBlood\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggBlood\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggBlood\nSwayDegrees", -1f);
    d.Add("GearItem.SwordNiedhoggBlood\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordNiedhoggBlood\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggBlood\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggBlood\nFollowBedroll", GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggLightning\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggLightning\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggLightning\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggLightning\nSwayDegrees", -1f);
    d.Add("GearItem.SwordNiedhoggLightning\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordNiedhoggLightning\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggLightning\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggLightning\nFollowBedroll", GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggNature\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggNature\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggNature\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordNiedhoggNature\nSwayDegrees", -1f);
    d.Add("GearItem.SwordNiedhoggNature\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordNiedhoggNature\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggNature\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordNiedhoggNature\nFollowBedroll", GearSetting.Inherit);
    // SwordSilver follows the same all-default pattern: zero vectors, -1f and 1f sway values, and
    // Inherit for all three GearSetting keys.
    d.Add("GearItem.SwordSilver\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordSilver\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordSilver\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordSilver\nSwayDegrees", -1f);
    d.Add("GearItem.SwordSilver\nSwayMultiplier", 1f);
    d.Add("GearItem.SwordSilver\nFixedMount", GearSetting.Inherit);
    d.Add("GearItem.SwordSilver\nPreventClipping", GearSetting.Inherit);
    d.Add("GearItem.SwordSilver\nFollowBedroll", GearSetting.Inherit);
    // SwordWood gets only Offset, SwayPivotOffset, Angles and SwayDegrees here. Until its
    // remaining four keys are added, lookups for them find nothing.
    d.Add("GearItem.SwordWood\nOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordWood\nSwayPivotOffset", new UnityEngine.Vector3(0f, 0f, 0f));
    d.Add("GearItem.SwordWood\nAngles", new UnityEngine.Vector3(0f, 0f, 0f));
    // This is the last Add in the file, SwordWood's SwayDegrees. The method ends with
    // SwayMultiplier, FixedMount, PreventClipping and FollowBedroll for SwordWood still not added.
    d.Add("GearItem.SwordWood\nSwayDegrees", -1f);
        }
    }
}
