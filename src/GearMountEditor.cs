/*
 * Runs an in-game panel, toggled by a configurable key, for adjusting how stowed weapons sit on
 * the pack. Initialize binds the config and installs Harmony prefixes that block the local
 * player's input and the camera's mouse capture while the panel is open. It also adds a
 * GearEditorSurface component, whose OnGUI and LateUpdate call Draw and MarkerTick. Tick opens and
 * closes the panel and rebuilds the list of editable mounts; Draw renders the panel through
 * reflected UnityEngine.GUI calls and sends every change through ChangeValue to GearEditorEdits.
 * Close saves and restores the cursor; Shutdown also unpatches and destroys what was created. All
 * state is static and shared by these callbacks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using BepInEx.Configuration;
using HarmonyLib;
using UnityEngine;

namespace OctoPack
{
    internal static class GearMountEditor
    {
        /// <summary>
        /// When plugin or surface is null, Tick does nothing, so a failed Initialize leaves the
        /// editor inert.
        /// </summary>
        private static BackpackPlugin plugin; private static Harmony harmony; private static GearEditorSurface surface;
        private static ConfigEntry<bool> enabled; private static ConfigEntry<KeyboardShortcut> key;
        /// <summary>
        /// index is the position of selected within mounts. page picks the tab: 0 placement, 1
        /// sway, 2 global motion. step is the position and pivot increment in metres (shown as
        /// millimetres), and angleStep is the rotation increment in degrees.
        /// </summary>
        private static int index, page; private static GearEditScope scope = GearEditScope.Weapon; private static GearMount selected; private static GearEditorEdits edits; private static float step = .01f, angleStep = 1;
        /// <summary>
        /// gui, cursor and input are Unity types found by name each time the panel opens. oldLock
        /// and oldVisible hold the cursor state from before the editor took it, and they are only
        /// meaningful while cursorOwned is true.
        /// </summary>
        private static string status = ""; private static GameObject marker; private static Type gui, cursor, input; private static object oldLock, oldVisible; private static bool cursorOwned;
        private static readonly List<Material> markerMaterials = new List<Material>();
        /// <summary>
        /// Reflected GUI methods are cached by name plus parameter count, so Box, Label and Button
        /// are each looked up once.
        /// </summary>
        private static readonly Dictionary<string, MethodInfo> guiMethods = new Dictionary<string, MethodInfo>();
        private static List<GearMount> mounts = new List<GearMount>();
        /// <summary>
        /// Real time at which Tick next rebuilds the mount list.
        /// </summary>
        private static float refreshAt;
        internal static bool Open { get; private set; }

        internal static void Initialize(BackpackPlugin p)
        {
            enabled = BakedDefaults.Bind(p.Config, "MountEditor", "Enabled", false, "Enable the live F7 mount editor. Enabled by default; restart after changing this setting in the config.");
            plugin = p; edits = new GearEditorEdits(p.Config);
            key = BakedDefaults.Bind(p.Config, "MountEditor", "ToggleKey", new KeyboardShortcut(KeyCode.F7), "Open live weapon mount editor. Choose a whole weapon group, one prefab, or one paired side. Changes preview immediately and save automatically.");
            // If any lookup, patch or AddComponent throws, the patches already applied are removed
            // and the error is reported. surface stays null, so Tick returns immediately from then
            // on.
            try
            {
                harmony = new Harmony("OctoPack.MountEditor");
                // A missing Player.TakeInput aborts setup with an exception, which the catch below
                // reports.
                var take = AccessTools.Method(typeof(Player), "TakeInput") ?? throw new MissingMethodException("Player.TakeInput");
                harmony.Patch(take, prefix: new HarmonyMethod(typeof(GearMountEditor), nameof(TakeInput)));
                harmony.Patch(AccessTools.Method(typeof(PlayerController), "TakeInput"), prefix: new HarmonyMethod(typeof(GearMountEditor), nameof(ControllerInput)));
                harmony.Patch(AccessTools.Method(typeof(GameCamera), "UpdateMouseCapture"), prefix: new HarmonyMethod(typeof(GearMountEditor), nameof(MouseCapture)));
                surface = p.gameObject.AddComponent<GearEditorSurface>();
            }
            catch (Exception e)
            {
                harmony?.UnpatchSelf();
                p.Report(new InvalidOperationException("Mount editor initialization failed", e));
            }
        }
        /// <summary>
        /// Harmony prefix: returning false skips the original and forces its result to false, but
        /// only for the local player and only while the panel is open.
        /// </summary>
        private static bool TakeInput(Player __instance, ref bool __result)
        {
            if (Open && __instance == Player.m_localPlayer) { __result = false; return false; } return true;
        }
        private static bool OrbitHeld()
        {
            // Mouse button 1 is the right button. It returns false when the Input type could not
            // be resolved.
            return input != null && (bool)AccessTools.Method(input, "GetMouseButton", new[] { typeof(int) }).Invoke(null, new object[] { 1 });
        }
        /// <summary>
        /// Blocks the local player's controller input while the panel is open. Look input is the
        /// exception: when right mouse is held it still passes, which lets the camera orbit.
        /// </summary>
        private static bool ControllerInput(PlayerController __instance, bool look, ref bool __result)
        {
            if (Open && __instance.GetComponent<Player>() == Player.m_localPlayer && (!look || !OrbitHeld())) { __result = false; return false; } return true;
        }
        /// <summary>
        /// While the panel is open, the camera's own capture is skipped and the editor sets the
        /// cursor instead.
        /// </summary>
        private static bool MouseCapture()
        {
            if (!Open) return true; CaptureCursor(); return false;
        }
        /// <summary>
        /// Used both to ignore the toggle key and to force the panel closed while another UI has
        /// focus.
        /// </summary>
        private static bool Busy() { return Console.IsVisible() || (Chat.instance && Chat.instance.HasFocus()) || TextInput.IsVisible() || Menu.IsVisible() || InventoryGui.IsVisible() || Minimap.IsOpen(); }
        internal static void Tick()
        {
            // edits.Tick runs before the enabled check, so pending edits keep advancing even when
            // the editor is switched off.
            if (!plugin || !surface) return; edits.Tick(Time.realtimeSinceStartup);
            if (!enabled.Value) { if (Open) Close(); return; }
            var p = Player.m_localPlayer;
            // Closes automatically if the player is missing or dead, another UI takes focus, or
            // the plugin itself is disabled.
            if (Open && (!p || p.IsDead() || Busy() || !plugin.Enabled.Value)) { Close(); return; }
            if (key.Value.IsDown() && !Busy())
            {
                if (Open) Close();
                else if (p && BackpackPlugin.GetPackRoot(p))
                {
                    // Opening is refused without the GUI type, since nothing could be drawn.
                    // Cursor and Input may be null; CaptureCursor then does nothing and OrbitHeld
                    // returns false.
                    gui = AccessTools.TypeByName("UnityEngine.GUI"); cursor = AccessTools.TypeByName("UnityEngine.Cursor"); input = AccessTools.TypeByName("UnityEngine.Input");
                    if (gui == null) { p.Message(MessageHud.MessageType.Center, "Mount editor GUI module is unavailable.", 0, null); return; }
                    // Move direction and running are cleared because player input is blocked from
                    // here on. Setting refreshAt to 0 forces the mount list to rebuild this same
                    // frame.
                    Open = true; p.SetMoveDir(Vector3.zero); p.SetRun(false); refreshAt = 0; status = "Live preview — changes save automatically. Hold right mouse to orbit.";
                }
                else if (p) p.Message(MessageHud.MessageType.Center, "Equip your pack and stow a weapon first.", 0, null);
            }
            if (!Open) return;
            if (Time.realtimeSinceStartup >= refreshAt)
            {
                // The list is rebuilt at most every 0.2 s of real time, and entries without an
                // item or pivot are dropped.
                refreshAt = Time.realtimeSinceStartup + .2f; mounts = BackpackRig.EditableMounts(p);
                mounts.RemoveAll(m => m == null || !m.Item || !m.EditorPivot);
                // The current mount stays selected across rebuilds by finding it again. Otherwise
                // the old index is clamped: index 4 with 3 mounts becomes 2, and an empty list
                // gives index 0 with selected null.
                if (selected != null && mounts.Contains(selected)) index = mounts.IndexOf(selected);
                else index = Mathf.Clamp(index, 0, Math.Max(0, mounts.Count - 1));
                selected = mounts.Count > 0 ? mounts[index] : null;
            }
            CaptureCursor();
        }
        /// <summary>
        /// The status line changes only when GearEditorEdits reports that the value actually
        /// changed.
        /// </summary>
        internal static void ChangeValue<T>(ConfigEntry<T> entry, T value) { if (edits.ChangeValue(entry, value, Time.realtimeSinceStartup)) status = "Updated " + entry.Definition.Section + " / " + entry.Definition.Key; }
        private static void Save() { edits?.Save(); }
        /// <summary>
        /// Needs selected to be non-null; Draw only calls it after its empty-list check.
        /// </summary>
        private static GearPlacementConfig.Entries Entries() { return selected.EditorBinding.EditTarget(scope); }
        private static MethodInfo Gui(string name, params Type[] signature)
        {
            // The key is, for example, "Label/2". A missing method throws MissingMethodException,
            // which Draw catches by closing the panel.
            var cacheKey = name + "/" + signature.Length;
            if (!guiMethods.TryGetValue(cacheKey, out var m)) { m = AccessTools.Method(gui, name, signature) ?? throw new MissingMethodException("UnityEngine.GUI." + name); guiMethods[cacheKey] = m; }
            return m;
        }
        private static void Label(float x, float y, float w, string text)
        {
            Gui("Label", typeof(Rect), typeof(string)).Invoke(null, new object[] { new Rect(x, y, w, 25), text });
        }
        private static bool Button(float x, float y, float w, string text) { return (bool)Gui("Button", typeof(Rect), typeof(string)).Invoke(null, new object[] { new Rect(x, y, w, 27), text }); }
        /// <summary>
        /// Runs from OnGUI, which can be called several times per frame. Immediate-mode buttons
        /// return true only for the click event, so each click applies once.
        /// </summary>
        internal static void Draw()
        {
            if (!Open || gui == null) return;
            try
            {
                Gui("Box", typeof(Rect), typeof(string)).Invoke(null, new object[] { new Rect(18, 45, 535, 560), "OctoPack — weapon mounting" });
                if (Button(475, 51, 65, "Close")) { Close(); return; }
                Label(33, 82, 490, "F7 closes · Hold right mouse to orbit · Stow a weapon to edit it");
                if (mounts.Count == 0) { Label(33, 122, 490, "No mounted weapons. Close this panel, stow a weapon, then reopen."); return; }
                // Wraps backwards: with 3 mounts and index 0, (0 + 3 - 1) % 3 = 2.
                if (Button(33, 118, 70, "Previous")) { index = (index + mounts.Count - 1) % mounts.Count; selected = mounts[index]; }
                if (Button(465, 118, 70, "Next")) { index = (index + 1) % mounts.Count; selected = mounts[index]; }
                // Side scope exists only for paired pieces (Whole non-null). Moving to an unpaired
                // mount falls back to Weapon scope.
                var binding = selected.EditorBinding; if (binding.Whole == null && scope == GearEditScope.Side) scope = GearEditScope.Weapon;
                Label(112, 121, 345, binding.Prefab + (binding.Side.Length > 0 ? " / " + binding.Side : "") + "  (" + (index + 1) + "/" + mounts.Count + ")");
                if (Button(33, 155, 160, (scope == GearEditScope.Group ? "✓ " : "") + "All " + binding.GroupName)) scope = GearEditScope.Group;
                if (Button(200, 155, 160, (scope == GearEditScope.Weapon ? "✓ " : "") + "Only this weapon")) scope = GearEditScope.Weapon;
                if (binding.Whole != null && Button(367, 155, 168, (scope == GearEditScope.Side ? "✓ " : "") + "Only " + binding.Side + " piece")) scope = GearEditScope.Side;
                // Every placement and sway row below edits these entries for the active scope.
                var target = Entries();
                Label(33, 190, 495, target.Offset.Definition.Section);
                if (Button(33, 216, 160, (page == 0 ? "✓ " : "") + "Placement")) page = 0;
                if (Button(200, 216, 160, (page == 1 ? "✓ " : "") + "Weapon sway")) page = 1;
                if (Button(367, 216, 168, (page == 2 ? "✓ " : "") + "Global motion")) page = 2;
                if (page == 0)
                {
                    Label(33, 249, 490, "X: character-right · Y: up · Z: toward player");
                    VectorRow("Position", target.Offset, 277, step); VectorRow("Sway pivot", target.SwayPivotOffset, 337, step); VectorRow("Rotation °", target.Angles, 397, angleStep);
                    Label(33, 459, 115, "Move/pivot step:");
                    // Maps each step size to button slot 0, 1 or 2, and labels it in millimetres,
                    // for example .05 becomes "50 mm". The equality test holds because step is
                    // only ever set from these same literals.
                    foreach (var s in new[] { .001f, .01f, .05f }) { int i = s == .001f ? 0 : s == .01f ? 1 : 2; if (Button(150 + i * 82, 456, 77, (step == s ? "✓ " : "") + (s * 1000).ToString("0", CultureInfo.InvariantCulture) + " mm")) step = s; }
                    // Cycles the angle step 1 → 5 → 15 → 45 → 1 degrees.
                    if (Button(401, 456, 134, "Angle step: " + angleStep + "°")) angleStep = angleStep == 1 ? 5 : angleStep == 5 ? 15 : angleStep == 15 ? 45 : 1;
                    Label(33, 550, 490, "Group + item offsets add. Pivot edits keep the resting weapon pose.");
                }
                else if (page == 1)
                {
                    Label(33, 249, 490, "Sway settings for the selected scope above");
                    // The reset value -1 lies below min, so FloatRow shows it as "Inherit".
                    FloatRow("Walking limit °", target.SwayDegrees, 280, 1, 0, 45, -1, "Inherit");
                    FloatRow("Range multiplier", target.SwayMultiplier, 320, .1f, 0, 4, 1, "Reset");
                    SettingRow("Fixed mount", target.FixedMount, 360);
                    SettingRow("Prevent clipping", target.PreventClipping, 400);
                    SettingRow("Follow bedroll", target.FollowBedroll, 440);
                    Label(33, 478, 490, "Inherit uses the next scope. Fixed mount stops independent sway.");
                    Label(33, 550, 490, plugin.Sway.Value ? "Group + weapon + side multipliers multiply. Sprint boost still applies." : "Global equipment sway is OFF. Enable it in Global motion.");
                }
                else
                {
                    Label(33, 249, 490, "These settings affect ALL equipment, regardless of scope above.");
                    BoolRow("Equipment sway", plugin.Sway, 280);
                    FloatRow("Weapon limit °", plugin.WeaponSway, 315, 1, 0, 15, 7, "Reset");
                    FloatRow("Shield limit °", plugin.ShieldSway, 350, 1, 0, 15, 4, "Reset");
                    FloatRow("Buckler limit °", plugin.BucklerSway, 385, 1, 0, 15, 6, "Reset");
                    FloatRow("Sprint multiplier", plugin.SprintMotionMultiplier, 420, .1f, 1, 3, 1.8f, "Reset");
                    FloatRow("Turn lag", plugin.TurnLag, 455, .001f, 0, .05f, .012f, "Reset");
                    Label(33, 550, 490, "Weapon/group limits override global limits. Sprint also affects the pack.");
                }
                // The status changes only if Undo reports that something was undone.
                if (Button(33, 514, 135, "Undo last edit") && edits.Undo(Time.realtimeSinceStartup)) status = "Undid the last edit.";
                if (Button(180, 514, 135, "Save now")) { Save(); status = "Changes saved."; }
                Label(33, 577, 490, status);
            }
            catch (Exception e) { Close(); plugin.Report(new InvalidOperationException("Mount editor UI failed", e)); }
        }
        /// <summary>
        /// Each axis has − and + buttons that change it by amount, and Reset zeroes the whole
        /// vector. If Reset and an axis button both fire in the same event, Reset wins. The entry
        /// is written only when something was clicked.
        /// </summary>
        private static void VectorRow(string title, ConfigEntry<Vector3> entry, float y, float amount)
        {
            Label(33, y + 2, 83, title); var v = entry.Value; bool changed = false;
            string[] names = { "X", "Y", "Z" }; float[] comp = { v.x, v.y, v.z };
            for (int i = 0; i < 3; i++)
            {
                // The three axis columns start at x = 119, 236 and 353.
                float x = 119 + i * 117; Label(x, y + 2, 83, names[i] + " " + comp[i].ToString("0.###", CultureInfo.InvariantCulture));
                if (Button(x, y + 23, 38, "−")) { comp[i] -= amount; changed = true; }
                if (Button(x + 42, y + 23, 38, "+")) { comp[i] += amount; changed = true; }
            }
            if (Button(474, y + 15, 60, "Reset")) { v = Vector3.zero; changed = true; }
            else v = new Vector3(comp[0], comp[1], comp[2]);
            if (changed) ChangeValue(entry, v);
        }
        private static void FloatRow(string title, ConfigEntry<float> entry, float y, float amount, float min, float max, float reset, string resetLabel)
        {
            var value = entry.Value; Label(33, y + 3, 180, title);
            Label(215, y + 3, 95, value < min ? "Inherit" : value.ToString("0.###", CultureInfo.InvariantCulture));
            // A value below min is the inherit marker and is treated as min before stepping. For
            // example, with value -1, min 0 and amount 1, − gives 0 - 1 clamped to 0, and + gives
            // 1. Rounding to 3 decimals keeps repeated steps from drifting.
            if (Button(315, y, 42, "−")) ChangeValue(entry, Mathf.Clamp((float)Math.Round(Math.Max(min, value) - amount, 3), min, max));
            if (Button(361, y, 42, "+")) ChangeValue(entry, Mathf.Clamp((float)Math.Round(Math.Max(min, value) + amount, 3), min, max));
            if (Button(417, y, 118, resetLabel)) ChangeValue(entry, reset);
        }
        private static void SettingRow(string title, ConfigEntry<GearSetting> entry, float y)
        {
            Label(33, y + 3, 200, title);
            // Cycles Inherit → Enabled → Disabled → Inherit.
            if (Button(245, y, 158, entry.Value.ToString())) ChangeValue(entry, entry.Value == GearSetting.Inherit ? GearSetting.Enabled : entry.Value == GearSetting.Enabled ? GearSetting.Disabled : GearSetting.Inherit);
            if (Button(417, y, 118, "Inherit")) ChangeValue(entry, GearSetting.Inherit);
        }
        private static void BoolRow(string title, ConfigEntry<bool> entry, float y)
        {
            Label(33, y + 3, 200, title);
            if (Button(245, y, 158, entry.Value ? "Enabled" : "Disabled")) ChangeValue(entry, !entry.Value);
        }
        /// <summary>
        /// The first call after opening saves the prior cursor state, and later calls only set live
        /// values. While right mouse is held, lockState is 1 (Locked) and the cursor is hidden for
        /// orbiting; otherwise it is 0 (None) and visible for clicking.
        /// </summary>
        private static void CaptureCursor()
        {
            if (cursor == null) return;
            var lockState = AccessTools.Property(cursor, "lockState"); var visible = AccessTools.Property(cursor, "visible");
            if (!cursorOwned) { oldLock = lockState.GetValue(null); oldVisible = visible.GetValue(null); cursorOwned = true; }
            bool orbit = OrbitHeld(); lockState.SetValue(null, Enum.ToObject(lockState.PropertyType, orbit ? 1 : 0)); visible.SetValue(null, !orbit);
        }

        /// <summary>
        /// Shows a small gizmo at the selected mount's sway pivot: red, green and blue bars along
        /// the root's local X, Y and Z, plus a cyan sphere at the pivot. It is built once and
        /// reused, and hidden whenever there is nothing to mark.
        /// </summary>
        internal static void MarkerTick()
        {
            if (!Open || selected == null || !selected.EditorPivot) { if (marker) marker.SetActive(false); return; }
            if (!marker)
            {
                marker = new GameObject("OctoPack_EditorSwayPivot");
                var root = selected.EditorRoot; Material source = null;
                // A mesh material from the mount is kept as a fallback shader source. If neither
                // it nor the internal colored shader exists, the marker object stays empty.
                foreach (var r in root.GetComponentsInChildren<MeshRenderer>(true)) if (r.sharedMaterial) { source = r.sharedMaterial; break; }
                if (!source && !Shader.Find("Hidden/Internal-Colored")) return;
                for (int i = 0; i < 4; i++)
                {
                    var c = GameObject.CreatePrimitive(i == 3 ? PrimitiveType.Sphere : PrimitiveType.Cube);
                    c.name = i == 3 ? "Pivot" : "Axis" + i; c.layer = Player.m_localPlayer.gameObject.layer;
                    c.transform.SetParent(marker.transform, false);
                    // Each bar is 0.07 long and offset by half its length, 0.035, so it starts at
                    // the pivot.
                    c.transform.localPosition = i == 0 ? new Vector3(.035f, 0, 0) : i == 1 ? new Vector3(0, .035f, 0) : i == 2 ? new Vector3(0, 0, .035f) : Vector3.zero;
                    c.transform.localScale = i == 0 ? new Vector3(.07f, .003f, .003f) : i == 1 ? new Vector3(.003f, .07f, .003f) : i == 2 ? new Vector3(.003f, .003f, .07f) : Vector3.one * .014f;
                    // Colliders are removed from the primitives so the marker has no physical
                    // presence.
                    foreach (var col in c.GetComponents<Component>()) if (col && col.GetType().Name.EndsWith("Collider")) UnityEngine.Object.DestroyImmediate(col);
                    var shader = Shader.Find("Hidden/Internal-Colored");
                    var m = shader ? new Material(shader) : new Material(source);
                    // With the internal shader, depth test Always, no depth writes, no culling and
                    // queue 4000 make the marker draw over the weapon.
                    if (shader) { m.SetInt("_ZTest", (int)UnityEngine.Rendering.CompareFunction.Always); m.SetInt("_ZWrite", 0); m.SetInt("_Cull", (int)UnityEngine.Rendering.CullMode.Off); m.renderQueue = 4000; }
                    m.SetTexture("_MainTex", null); m.SetTexture("_BumpMap", null); m.DisableKeyword("_NORMALMAP");
                    m.SetColor("_Color", i == 0 ? Color.red : i == 1 ? Color.green : i == 2 ? Color.blue : Color.cyan);
                    // Materials are tracked so that Shutdown can destroy them.
                    c.GetComponent<MeshRenderer>().sharedMaterial = m; markerMaterials.Add(m);
                }
            }
            marker.SetActive(true); marker.transform.position = selected.EditorPivot.position; marker.transform.rotation = selected.EditorRoot.rotation;
        }
        internal static void Close()
        {
            // Open is cleared first so the session ends even if Save throws. The finally block
            // still hides the marker and restores the cursor.
            Open = false;
            try { Save(); }
            finally
            {
                if (marker) marker.SetActive(false);
                // Restores the state captured by the first CaptureCursor call; if cursorOwned is
                // false, nothing was captured.
                if (cursorOwned && cursor != null) { AccessTools.Property(cursor, "lockState").SetValue(null, oldLock); AccessTools.Property(cursor, "visible").SetValue(null, oldVisible); }
                cursorOwned = false; selected = null; mounts.Clear();
            }
        }
        /// <summary>
        /// Closes first so edits are saved before the patches and created objects are removed.
        /// </summary>
        internal static void Shutdown()
        {
            Close(); harmony?.UnpatchSelf(); harmony = null;
            if (surface) UnityEngine.Object.Destroy(surface); surface = null;
            if (marker) UnityEngine.Object.Destroy(marker); marker = null;
            foreach (var m in markerMaterials) if (m) UnityEngine.Object.Destroy(m); markerMaterials.Clear();
            plugin = null;
        }
    }
    /// <summary>
    /// Execution order 4000 runs LateUpdate after lower-ordered scripts, so the marker follows the
    /// pivot's final pose for the frame.
    /// </summary>
    [DefaultExecutionOrder(4000)]
    internal sealed class GearEditorSurface : MonoBehaviour
    {
        private void OnGUI() { GearMountEditor.Draw(); }
        /// <summary>
        /// A marker failure closes the editor, which saves it, and reports the exception.
        /// </summary>
        private void LateUpdate() { try { GearMountEditor.MarkerTick(); } catch (Exception e) { GearMountEditor.Close(); BackpackPlugin.Instance?.Report(e); } }
    }
}
