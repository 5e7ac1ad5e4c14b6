// Jobs 19 and 21: the legacy migration, and the other plug-ins, each loaded only by the run that tests it.
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using BepInEx;
using BepInEx.Bootstrap;
using PassiveTree.Gear;
using UnityEngine;
using Xunit;

namespace OctoPack.Tests
{
    using Lantern = OctoPack_addon_Lantern.LanternPlugin;
    using QuiverItems = OctoPack.Quiver.Items;
    using Slots = EquipmentAndQuickSlots.Slots;

    /// <summary>
    /// The test assembly's entry point. The plug-in keeps what it finds of other plug-ins in static fields, and an
    /// assembly once loaded stays in the process; so a run that loads another plug-in starts this assembly again in a
    /// child process, where Main runs that scenario, and the test process itself never loads one.
    /// </summary>
    public static class ChildProcess
    {
        /// <summary>
        /// Runs one scenario inside the child process: args[0] is the full name of the test type
        /// and args[1] the name of its scenario method. The process exits with 0 when the scenario
        /// returns and with 1 when it throws.
        /// </summary>
        public static int Main(string[] args)
        {
            try
            {
                // The scenario methods are private and static, hence the NonPublic flag. Passing
                // true to GetType makes an unknown type name throw here instead of returning null.
                typeof(ChildProcess).Assembly.GetType(args[0], true).GetMethod(args[1], BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, null);
                return 0;
            }
            catch (System.Exception e)
            {
                // Invoke wraps whatever the scenario throws in a TargetInvocationException, so the
                // inner exception is the failed assertion itself. Host.Log is appended so the
                // parent also sees the plug-in's log.
                System.Console.Error.WriteLine((e.InnerException ?? e) + "\n" + Host.Log);
                // A nonzero exit code is how Run in the parent learns that the scenario failed.
                return 1;
            }
        }

        /// <summary>
        /// Starts this same test assembly under dotnet exec, so Main above receives the type's full
        /// name and the scenario name. The scenario's static state and any assemblies it loads stay
        /// in that child process.
        /// </summary>
        internal static void Run(System.Type type, string scenario)
        {
            // When DOTNET_HOST_PATH is set, its value names the dotnet executable to start;
            // otherwise "dotnet" is looked up on the path.
            ProcessStartInfo start = new ProcessStartInfo(System.Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
            // ArgumentList passes each value as a separate argument, so an assembly path that
            // contains spaces still arrives as one argument.
            foreach (string arg in new[] { "exec", type.Assembly.Location, type.FullName, scenario }) start.ArgumentList.Add(arg);
            using Process child = Process.Start(start);
            // Standard error is drained asynchronously while standard output is read to its end.
            // Reading the two streams one after the other could stall once the child fills the
            // pipe that is not being read.
            System.Threading.Tasks.Task<string> error = child.StandardError.ReadToEndAsync();
            string output = child.StandardOutput.ReadToEnd();
            // 120000 ms is two minutes, so a hung child fails the test instead of blocking the
            // run.
            Assert.True(child.WaitForExit(120000), scenario + " did not end");
            // Both streams go into the failure message, which carries the child's exception and
            // log into the test output.
            Assert.True(child.ExitCode == 0, output + error.Result);
        }
    }

    /// <summary>
    /// The facts that need another plug-in are one-line wrappers that hand a private static
    /// scenario to ChildProcess.Run. Only the facts that load no other plug-in run in the test
    /// process itself.
    /// </summary>
    public class OtherPlugInTests
    {
        /// <summary>
        /// Host.Start with a step before the plug-ins load, and other plug-ins loaded as the chainloader loads them:
        /// each assembly, then its plug-ins, those that depend on OctoPack after it.
        /// </summary>
        static Player Start(System.Action<Player> before, params string[] mods)
        {
            // Host.Build gives a player before the plug-in loads, so the step passed in can write
            // files and player data that the plug-in reads while it loads.
            Player player = Host.Build();
            before?.Invoke(player);
            // With no names given this array is empty, and only OctoPack loads. Otherwise each
            // named assembly is loaded and every type in it that carries BepInPlugin is taken.
            System.Type[] plugins = mods.SelectMany(name => Assembly.Load(name).GetTypes()).Where(t => t.GetCustomAttribute<BepInPlugin>() != null).ToArray();
            // A plug-in counts as dependent when any of its BepInDependency attributes names
            // "OctoPack".
            bool after(System.Type t) => t.GetCustomAttributes<BepInDependency>().Any(d => d.DependencyGUID == "OctoPack");
            foreach (System.Type t in plugins.Where(t => !after(t))) Chainloader.LoadPlugin(t);
            Chainloader.LoadPlugin<BackpackPlugin>();
            foreach (System.Type t in plugins.Where(after)) Chainloader.LoadPlugin(t);
            return player;
        }

        /// <summary>
        /// This is the baseline for the bridges: with nothing else loaded there are four base rows
        /// plus the pack row.
        /// </summary>
        [Fact]
        public void WithoutOtherPlugInsTheBridgesStayNeutral()
        {
            Player player = Host.Start();
            Host.EquipPack(player, 0);
            Host.Step(20);
            Assert.Contains("EquipmentAndQuickSlots=False", Host.Log);
            Assert.Equal(4, BackpackInventory.BaseRows(player));
            Assert.Equal(5, player.GetInventory().GetHeight());
            // The five rows hold 8 * 5 = 40 cells, but only 8 * 4 + 4 = 36 count as empty: the 32
            // base cells plus the four slots the tier 0 pack opens in its row.
            Assert.Equal(8 * 4 + 4, player.GetInventory().GetEmptySlots());
            string[] mods = { "EquipmentAndQuickSlots", "PassiveTree", "OctoPack_addon_Lantern", "OctoPack.Quiver" };
            // None of the other plug-ins' assemblies may be present in the test process; this is
            // why their scenarios run in child processes.
            Assert.DoesNotContain(System.AppDomain.CurrentDomain.GetAssemblies(), a => mods.Contains(a.GetName().Name));
        }

        [Fact]
        public void LegacyConfigAndPlayerDataAreTakenOver()
        {
            ZPackage saved = new ZPackage();
            // Writes the legacy config file with F9 as its toggle key and 1.1 as its scale.
            void legacy() => File.WriteAllText(Path.Combine(Paths.ConfigPath, "Evtemex.Backpack.cfg"), "[General]\nToggleKey = F9\n\n[Placement]\nBackpackScale = 1.1\n");
            Player old = Start(player =>
            {
                legacy();
                player.m_customData["Evtemex.Backpack.BaseInventoryHeight"] = "5";
                // The save is taken before the plug-in loads, so the package holds only the legacy
                // key, as an older save would.
                player.Save(saved);
            });
            Assert.Equal(KeyCode.F9, Host.Plugin.ToggleKey.Value.MainKey);
            Assert.Equal(1.1f, BackpackPlugin.VisualScale);
            // The taken-over value is also written into the plug-in's own config file.
            Assert.Contains("ToggleKey = F9", File.ReadAllText(Host.ConfigFile));
            ZNetScene.instance.Destroy(old.gameObject);
            Player next = GameWorld.SpawnPlayer("Player", true);
            // The position is rewound to the start before the package is read back.
            saved.SetPos(0);
            next.Load(saved);
            // On load, the legacy key reappears under the plug-in's own key with its value
            // unchanged.
            Assert.Equal("5", next.m_customData["OctoPack.BaseInventoryHeight"]);
            Assert.Equal(5, BackpackInventory.BaseRows(next));
            // A config of its own is never overwritten.
            Start(player =>
            {
                legacy();
                // Both files exist here, and the plug-in's own F10 wins over the legacy F9.
                File.WriteAllText(Host.ConfigFile, "[General]\nToggleKey = F10\n");
            });
            Assert.Equal(KeyCode.F10, Host.Plugin.ToggleKey.Value.MainKey);
        }

        [Fact]
        public void EquipmentAndQuickSlots() => ChildProcess.Run(GetType(), nameof(EquipmentAndQuickSlotsRun));

        static void EquipmentAndQuickSlotsRun()
        {
            Player player = Start(null, "EquipmentAndQuickSlots");
            Host.EquipPack(player, 0);
            Host.Step(20);
            Assert.Contains("EquipmentAndQuickSlots=True", Host.Log);
            // Its extra row (4) stays an ordinary row, the pack's row follows it (5), and its slot row follows the pack (6).
            Inventory inv = player.GetInventory();
            Assert.Equal(5, BackpackInventory.BaseRows(player));
            Assert.Equal(6, Slots.VisibleRows);
            Assert.Equal(7, inv.GetHeight());
            // Row 5 is the pack's row in this layout, so an item placed at (0,5) is in a backpack
            // slot.
            Assert.True(BackpackPlugin.IsBackpackSlot(player, Host.Add(inv, "DeerHide", 1, 0, 5)));
            Host.Add(inv, "Wood", 20, 0, 0);
            // The wood and the hide take one cell each: 40 cells in five base rows, plus the four
            // pack slots, minus those two, plus three that count as empty on the slot row.
            Assert.Equal(8 * 5 + 4 - 2 + 3, inv.GetEmptySlots());
            Host.Add(inv, "CapeDeerHide", 1, 3, 6);
            Host.Add(inv, "Wishbone", 1, 4, 6);
            Host.Add(inv, "LeatherScraps", 1, 5, 6);
            Host.Add(inv, "Resin", 1, 6, 6);
            // The four items put on the slot row lower the empty count by only two, from +3 to +1.
            Assert.Equal(8 * 5 + 4 - 2 + 1, inv.GetEmptySlots());
            // A save and load keeps every item in its cell: its load resize is rewritten to cover the backpack contents.
            static string[] Cells(Inventory items) => items.GetAllItems().Select(i => i.m_shared.m_name + i.m_gridPos).OrderBy(c => c).ToArray();
            string[] cells = Cells(inv);
            player = GameWorld.Respawn();
            Host.Step(20);
            inv = player.GetInventory();
            Assert.Equal(cells, Cells(inv));
            Assert.Equal(5, BackpackInventory.BaseRows(player));
            Assert.Equal(6, Slots.VisibleRows);
            Assert.Equal(7, inv.GetHeight());
            // Seven items in the grave (the pack among them); the new character has five cells for them: the pack's four and one.
            TombStone grave = Host.Die(player);
            Assert.Equal(7, grave.m_container.GetInventory().NrOfItems());
            Player next = GameWorld.Respawn();
            Host.Step(20);
            Inventory fresh = next.GetInventory();
            // Fills every cell AddItem will take, so whether the grave fits depends only on the
            // cells set up below.
            while (fresh.AddItem("KnifeFlint", 1, 1, 0, 0L, "") != null) { }
            ItemDrop.ItemData wishbone = Host.Add(fresh, "Wishbone", 1, 4, 5);
            Assert.True(grave.EasyFitInInventory(next)); // with its three empty quick slots
            // Filling x = 5..7 in row 5 takes the cells the grave's contents needed, so it no
            // longer fits.
            for (int x = 5; x < 8; x++) Host.Add(fresh, "KnifeFlint", 1, x, 5);
            Assert.False(grave.EasyFitInInventory(next));
            // Removing the wishbone frees its cell again, and the grave fits once more.
            fresh.RemoveItem(wishbone);
            Assert.True(grave.EasyFitInInventory(next)); // the cape and the wishbone go back to their free slots
        }

        [Fact]
        public void TalentTree() => ChildProcess.Run(GetType(), nameof(TalentTreeRun));

        static void TalentTreeRun()
        {
            Player player = Start(null, "PassiveTree");
            Host.EquipPack(player, 0);
            Host.Step(20);
            Inventory inv = player.GetInventory();
            ItemDrop.ItemData wood = Host.Add(inv, "Wood", 5, 0, 0);
            ItemDrop.ItemData hide = Host.Add(inv, "DeerHide", 1, 1, 4);
            ItemDrop.ItemData cape = Host.Add(inv, "CapeDeerHide", 1, 0, 5);
            // The count is taken before the talent rows change and checked again afterward; it
            // must not change.
            Assert.Equal(2 + 4, EquipRows.UsedVisible(inv));
            // Two talent rows raise the base rows from 4 to 6. The wood stays at (0,0), while the
            // pack-row hide moves from (1,4) to (1,6) and the cape from (0,5) to (0,7).
            EquipRows.SetTalentRows(player, 2);
            Assert.Equal(6, BackpackInventory.BaseRows(player));
            Assert.Equal(new Vector2i(0, 0), wood.m_gridPos);
            Assert.Equal(new Vector2i(1, 6), hide.m_gridPos);
            Assert.True(BackpackPlugin.IsBackpackSlot(player, hide));
            Assert.Equal(new Vector2i(0, 7), cape.m_gridPos);
            Assert.Equal(2 + 4, EquipRows.UsedVisible(inv));
        }

        [Fact]
        public void LanternAddOn() => ChildProcess.Run(GetType(), nameof(LanternRun));

        /// <summary>
        /// Parses with the invariant culture, so a locale that writes a decimal comma does not
        /// break the read.
        /// </summary>
        static float Oil(ItemDrop.ItemData lantern) => float.Parse(lantern.m_customData[Lantern.OilKey], CultureInfo.InvariantCulture);

        static void LanternRun()
        {
            Player player = Start(null, "OctoPack_addon_Lantern");
            Host.EquipPack(player, 0);
            Inventory inv = player.GetInventory();
            ItemDrop.ItemData lantern = Host.Add(inv, "Torch", 1, 2, 1);
            // These two custom-data keys mark the torch as a lantern and as equipped.
            lantern.m_customData[Lantern.ItemKey] = "1";
            lantern.m_customData[Lantern.EquippedKey] = "1";
            Host.Step(60);
            // Shift+R drops the worn pack, and the lantern goes with it into the pack's cargo.
            Host.Press(KeyCode.R, KeyCode.LeftShift);
            ItemDrop drop = Host.DroppedPacks().Single();
            Assert.False(inv.ContainsItem(lantern));
            ItemDrop.ItemData carried = PackCargo.Open(drop.m_itemData).GetAllItems().Single();
            // The cargo keeps the lantern's original cell as "x:y", here "2:1".
            Assert.Equal("2:1", carried.m_customData[PackCargo.Home]);
            float burnt = 100f - Oil(carried);
            // Counting from 100 oil, about one unit burns in the 60 steps before the drop.
            Assert.InRange(burnt, 0.9f, 1.1f);
            Host.Step(60);
            Assert.True(player.Pickup(drop.gameObject, true, false));
            Assert.NotNull(BackpackPlugin.GetEquippedPack(player));
            // Oil keeps burning while the pack lies in the world: after another 60 steps and the
            // pickup, the lantern is back at (2,1) with about one unit more burnt.
            Assert.InRange(100f - Oil(inv.GetItemAt(2, 1)), burnt + 0.9f, burnt + 1.1f);
        }

        [Fact]
        public void QuiverAddOn() => ChildProcess.Run(GetType(), nameof(QuiverRun));

        static void QuiverRun()
        {
            Player player = Start(null, "OctoPack.Quiver");
            Host.EquipPack(player, 0);
            ItemDrop.ItemData quiver = Host.Add(player.GetInventory(), "LeatherScraps", 1, 1, 4);
            quiver.m_customData[QuiverItems.Key] = "";
            quiver.m_customData[QuiverItems.SelectedKey] = "1";
            QuiverItems.For(quiver).Inventory.AddItem("Wood", 20, 1, 0, 0L, "");
            Host.Press(KeyCode.R, KeyCode.LeftShift);
            // Two steps pass before the world pack's quiver visuals are looked up.
            Host.Step(2);
            var arrows = BackpackPlugin.GetWorldPackRoot(Host.DroppedPacks().Single()).GetComponentInChildren<OctoPack.Quiver.StoredArrowVisuals>();
            Assert.Equal("OctoPack_WorldQuiver", arrows.transform.parent.name);
            Assert.Equal(20, arrows.inventory.CountItems("$item_wood"));
            // The quiver's 20 stored wood show as 12 arrow visuals.
            Assert.Equal(12, arrows.arrows.Count);
        }
    }
}
