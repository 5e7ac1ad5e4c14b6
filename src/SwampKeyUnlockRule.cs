/*
 * Pure rules for the unlock flag kept in character custom data. The flag counts as bound only when
 * the save key holds exactly "1", and only the prefab name CryptKey counts as a key.
 */
namespace OctoPack;

using System;
using System.Collections.Generic;

internal static class SwampKeyUnlockRule
{
    internal const string SaveKey = "OctoPack.SwampKeyAccess.v1";

    internal static bool Bound(IDictionary<string, string>? data)
        => data != null && data.TryGetValue(SaveKey, out var value) && value == "1";

    internal static bool NativeKey(string prefab)
        => prefab == "CryptKey";

    /// <summary>
    /// Binds the key before consuming it. If the consumption delegate reports
    /// failure, the previous character-data value is restored.
    /// </summary>
    internal static SwampKeyBindResult Bind(
        IDictionary<string, string>? data,
        bool ownInventory,
        bool validKey,
        int stack,
        Func<bool> consume)
    {
        // All checks run before any write, so Invalid leaves data untouched.
        if (data is null || !ownInventory || !validKey || stack < 1)
            return SwampKeyBindResult.Invalid;
        if (Bound(data))
            return SwampKeyBindResult.AlreadyBound;

        // The flag is written before consume runs. On failure the earlier value, or its absence,
        // is restored, e.g. a stored "0" comes back as "0".
        var existed = data.TryGetValue(SaveKey, out var previous);
        data[SaveKey] = "1";
        if (consume())
            return SwampKeyBindResult.Consumed;

        if (existed)
            data[SaveKey] = previous!;
        else
            data.Remove(SaveKey);
        return SwampKeyBindResult.Failed;
    }
}
