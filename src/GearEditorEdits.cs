/*
 * Changes config entries while keeping undo closures and delaying disk writes. Each change marks
 * the file dirty and schedules a save half a second later. Tick performs that save once the time
 * has passed.
 */
using System;
using System.Collections.Generic;
using BepInEx.Configuration;
namespace OctoPack;
/// <summary>Applies already-semantic position/angle drag to the managed gear entries.</summary>
internal sealed class GearEditorEdits {
    readonly ConfigFile config;
    readonly Stack<Change> undo = new Stack<Change>();
    internal bool Dirty { get; private set; }
    internal float SaveAt { get; private set; }
    internal int UndoCount => undo.Count;
    internal GearEditorEdits(ConfigFile config) { this.config = config; }
    internal bool ChangeValue<T>(ConfigEntry<T> entry, T value, float now) {
        if (EqualityComparer<T>.Default.Equals(entry.Value, value)) return false;
        T before = entry.Value;
        // The closure captures the prior value and restores it through Set, so an undo also marks
        // the file dirty and reschedules the save.
        undo.Push(new Change { Restore = t => Set(entry, before, t) });
        Set(entry, value, now); return true;
    }
    void Set<T>(ConfigEntry<T> entry, T value, float now) {
        // Automatic saving is suspended for this write and restored even if the setter throws,
        // leaving the disk write to Save.
        bool old=config.SaveOnConfigSet; config.SaveOnConfigSet=false;
        try { entry.Value=value; } finally { config.SaveOnConfigSet=old; }
        Dirty=true; SaveAt=now+.5f;
    }
    internal bool Undo(float now) { if(undo.Count==0) return false; undo.Pop().Restore(now); return true; }
    /// <summary>
    /// Each new change moves SaveAt later, so rapid edits produce a single save.
    /// </summary>
    internal void Tick(float now) { if(Dirty && now>=SaveAt) Save(); }
    internal void Save() { if(!Dirty) return; config.Save(); Dirty=false; }
    sealed class Change { internal Action<float> Restore; }
}
