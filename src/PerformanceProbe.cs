/*
 * Times a fixed list of game, mod and optional add-on methods with Harmony prefix/postfix pairs,
 * and accumulates per-method totals alongside frame and GC counts. Summaries are logged only
 * around the local player's death. Each Tick installs the patches lazily and feeds the frame
 * metrics. Every 10 seconds it either stores a snapshot as the pre-death baseline or, inside a
 * 60-second post-death watch, logs it. Death logs the baseline plus an immediate snapshot and
 * opens that watch. An exception in Tick or Death sets failed and unpatches, and Shutdown does not
 * clear that flag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using HarmonyLib;
using UnityEngine;

namespace OctoPack;

internal static class PerformanceProbe
{
    private sealed class Scope
    {
        internal string Name;
        internal long Ticks, Max;
        internal int Calls;
    }

    /// <summary>
    /// Keyed by the patched method so that End can find its scope through __originalMethod. Add
    /// skips a method that is already present.
    /// </summary>
    private static readonly Dictionary<MethodBase, Scope> scopes = [];
    private static readonly FrameMetrics frames = new();
    private static Harmony harmony;
    private static bool initialized, failed;
    /// <summary>
    /// Real-time deadlines: nextWindow ends the current 10-second window and watchUntil ends
    /// post-death logging, with 0 meaning no watch.
    /// </summary>
    private static float nextWindow, watchUntil;
    private static int deaths, gc0, gc1, gc2;
    private static string baseline;

    /// <summary>
    /// Read on every timed call, so switching the config option off stops measurement without
    /// unpatching.
    /// </summary>
    private static bool Enabled => !failed && BackpackPlugin.Instance != null
        && BackpackPlugin.Instance.PerformanceDiagnostics.Value;

    private static void Add(Type type, string method, string label)
    {
        if (type == null) return;
        MethodInfo target = AccessTools.Method(type, method);
        // Absent types, absent methods, abstract or extern methods (which have no body), and
        // already-added methods are all skipped.
        if (target == null || target.GetMethodBody() == null || scopes.ContainsKey(target)) return;
        // The scope is registered before patching so that End finds it on the first call, and it
        // is removed again if patching throws.
        scopes[target] = new Scope { Name = label };
        try
        {
            // Priority.First runs this prefix ahead of other prefixes on the same method, so their
            // cost falls inside the timing.
            harmony.Patch(target,
                prefix: new HarmonyMethod(typeof(PerformanceProbe), nameof(Begin)) { priority = Priority.First },
                postfix: new HarmonyMethod(typeof(PerformanceProbe), nameof(End)));
        }
        catch (Exception e)
        {
            scopes.Remove(target);
            BackpackPlugin.Instance.LogPackItem("OctoPackPerf skipped " + label + ": "
                + e.GetBaseException().Message);
        }
    }

    private static void Install()
    {
        initialized = true;
        harmony = new Harmony("OctoPack.PerformanceProbe");
        Add(typeof(BackpackPlugin), "Update", "Core.Update");
        Add(typeof(BackpackInventory), "Refresh", "Inventory.Refresh");
        Add(typeof(GraveLoadout), "Restore", "Grave.Restore");
        Add(typeof(BackpackRig), "LateUpdate", "Pack.LateUpdate");
        Add(typeof(InventoryGui), "Update", "InventoryGui.Update");
        Add(typeof(BackpackPanel), "Draw", "BackpackPanel.Draw");
        Add(typeof(Player), "Update", "Player.Update");
        Add(typeof(Player), "FixedUpdate", "Player.FixedUpdate");
        Add(typeof(Player), "LateUpdate", "Player.LateUpdate");
        Add(typeof(Character), "FixedUpdate", "Character.FixedUpdate");
        Add(typeof(ZNetScene), "Update", "ZNetScene.Update");
        Add(typeof(UnityEngine.Canvas), "SendWillRenderCanvases", "Canvas.Update");
        Add(AccessTools.TypeByName("OctoPack_addon_Lantern.LanternPlugin"), "Update", "Lantern.Update");
        Add(AccessTools.TypeByName("OctoPack_addon_Lantern.LanternPlugin"), "LateUpdate", "Lantern.AuraAbilities");
        Add(AccessTools.TypeByName("OctoPack_addon_Lantern.LanternRig"), "LateUpdate", "Lantern.Rig");
        Add(AccessTools.TypeByName("OctoPack_addon_Lantern.LanternShadowProxy"), "Synchronize", "Lantern.ShadowScan");
        Add(AccessTools.TypeByName("OctoPack_addon_Camping.Plugin"), "Update", "Camping.Update");
        Add(AccessTools.TypeByName("OctoPack_addon_Camping.CampRig"), "LateUpdate", "Camping.Rig");
        Add(AccessTools.TypeByName("MagicaCloth2.ClothManager"), "ClothUpdate", "Cloth.Update");
        Add(AccessTools.TypeByName("MagicaCloth2.ClothManager"), "CompleteJob", "Cloth.CompleteJob");
        Reset();
        BackpackPlugin.Instance.LogPackItem("OctoPackPerf ready: " + scopes.Count
            + " timed scopes; reports only around death. Timings overlap.");
    }

    private static void Begin(out long __state)
    {
        // A zero state marks a call that began while disabled, and End ignores it.
        __state = Enabled ? Stopwatch.GetTimestamp() : 0L;
    }

    private static void End(MethodBase __originalMethod, long __state)
    {
        // One shared End serves every patched method and uses __originalMethod to pick the scope.
        if (__state == 0L || !scopes.TryGetValue(__originalMethod, out Scope scope)) return;
        long elapsed = Stopwatch.GetTimestamp() - __state;
        // Values are Stopwatch ticks, which Snapshot divides by Stopwatch.Frequency. Nested timed
        // methods each count in full, so totals overlap.
        scope.Ticks += elapsed;
        scope.Max = Math.Max(scope.Max, elapsed);
        scope.Calls++;
    }

    private static void Reset()
    {
        frames.Reset();
        foreach (Scope scope in scopes.Values) { scope.Ticks = scope.Max = 0L; scope.Calls = 0; }
        // Stored as baselines so that Snapshot reports collections within the current window
        // rather than since startup.
        gc0 = GC.CollectionCount(0);
        gc1 = GC.CollectionCount(1);
        gc2 = GC.CollectionCount(2);
    }

    private static string Number(double value)
    {
        return value.ToString("F2", CultureInfo.InvariantCulture);
    }

    private static string Snapshot()
    {
        Player p = Player.m_localPlayer;
        var sb = new System.Text.StringBuilder();
        sb.Append("fps=").Append(Number(frames.FPS))
            .Append(" avgFrameMs=").Append(Number(frames.AverageMilliseconds))
            .Append(" maxFrameMs=").Append(Number(frames.MaxSeconds * 1000d));
        sb.Append(" frames=").Append(frames.Frames)
            .Append(" focusedFrames=").Append(frames.FocusedFrames)
            .Append(" focusedNow=").Append(Application.isFocused);
        sb.Append(" cap=").Append(Application.targetFrameRate)
            .Append(" vsync=").Append(QualitySettings.vSyncCount)
            .Append(" inventoryOpen=").Append(InventoryGui.IsVisible());
        sb.Append(" dead=").Append(p && p.IsDead())
            .Append(" pack=").Append(p && PackEquipment.Item(p) != null);
        sb.Append(" managedMB=").Append(Number(GC.GetTotalMemory(false) / 1048576d))
            .Append(" gc=").Append(GC.CollectionCount(0) - gc0).Append('/')
            .Append(GC.CollectionCount(1) - gc1).Append('/')
            .Append(GC.CollectionCount(2) - gc2);
        foreach (Scope scope in scopes.Values)
        {
            if (scope.Calls <= 0) continue;
            sb.Append(" | ").Append(scope.Name)
                .Append(" ms/frame=").Append(Number(scope.Ticks * 1000d / Stopwatch.Frequency / Math.Max(1, frames.Frames)))
                .Append(" maxCallMs=").Append(Number(scope.Max * 1000d / Stopwatch.Frequency))
                .Append(" calls=").Append(scope.Calls);
        }
        return sb.ToString();
    }

    internal static void Tick()
    {
        if (!Enabled) return;
        try { TickCore(); }
        catch (Exception e) { Fail(e); }
    }

    private static void TickCore()
    {
        if (!initialized) Install();
        float now = Time.realtimeSinceStartup;
        // Without a local player the window keeps restarting and the baseline is dropped, so menus
        // and loading never feed a death report.
        if (!Player.m_localPlayer) { Reset(); nextWindow = now + 10f; baseline = null; return; }
        frames.Add(Time.unscaledDeltaTime, Application.isFocused);
        if (now < nextWindow) return;
        nextWindow = now + 10f;
        string line = Snapshot();
        // During the watch each window is logged, and the window that reaches watchUntil is the
        // last one. After that, windows become the baseline again.
        if (watchUntil > 0f)
        {
            BackpackPlugin.Instance.LogPackItem("OctoPackPerf death=" + deaths + " post-death " + line);
            if (now >= watchUntil) watchUntil = 0f;
        }
        else baseline = line;
        Reset();
    }

    internal static void Death(Player __instance)
    {
        Player p = __instance;
        if (!Enabled || !p || p != Player.m_localPlayer) return;
        try { RecordDeath(); }
        catch (Exception e) { Fail(e); }
    }

    private static void RecordDeath()
    {
        if (!initialized) Install();
        deaths++;
        // The baseline is the last full window, logged ahead of the partial window that ends at
        // death.
        if (baseline != null)
            BackpackPlugin.Instance.LogPackItem("OctoPackPerf death=" + deaths + " previous-window " + baseline);
        BackpackPlugin.Instance.LogPackItem("OctoPackPerf death=" + deaths + " before-death " + Snapshot());
        float now = Time.realtimeSinceStartup;
        watchUntil = now + 60f;
        // Restarting the window here makes the first post-death report cover the 10 seconds after
        // death.
        nextWindow = now + 10f;
        Reset();
    }

    private static void Fail(Exception e)
    {
        failed = true;
        // Unpatch errors are swallowed so that the disable message is still logged.
        try { harmony?.UnpatchSelf(); }
        catch { }
        BackpackPlugin.Instance?.LogPackItem("OctoPackPerf disabled after diagnostic error: " + e.GetBaseException().Message);
    }

    internal static void Shutdown()
    {
        harmony?.UnpatchSelf();
        harmony = null;
        // Lets the next Tick or Death reinstall the patches with a fresh Harmony instance and
        // empty scopes.
        initialized = false;
        scopes.Clear();
        Reset();
        baseline = null;
        watchUntil = 0f;
    }
}
