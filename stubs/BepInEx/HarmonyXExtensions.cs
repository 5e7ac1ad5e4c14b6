// Stand-in for HarmonyX's Harmony.UnpatchSelf and 6-argument Harmony.Patch, over Lib.Harmony.
using System;
using System.Linq;
using System.Reflection;

namespace HarmonyLib
{
    public static class HarmonyXExtensions
    {
        public static void UnpatchSelf(this Harmony harmony)
        {
            foreach (MethodBase original in harmony.GetPatchedMethods().ToList())
            {
                harmony.Unpatch(original, HarmonyPatchType.All, harmony.Id);
            }
        }

        public static MethodInfo Patch(this Harmony harmony, MethodBase original, HarmonyMethod prefix, HarmonyMethod postfix, HarmonyMethod transpiler, HarmonyMethod finalizer, HarmonyMethod ilmanipulator)
        {
            // A non-null IL manipulator throws here, whereas HarmonyX applies it.
            if (ilmanipulator != null)
            {
                throw new NotSupportedException("IL manipulators are not supported by Lib.Harmony.");
            }
            return harmony.Patch(original, prefix, postfix, transpiler, finalizer);
        }
    }
}
