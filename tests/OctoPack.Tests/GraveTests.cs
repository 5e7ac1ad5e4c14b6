// Job 16 (the grave loadout) and job 17 (the death performance reports), through the game's death,
// tombstone and take-all.
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace OctoPack.Tests
{
    public class GraveTests
    {
        const string CellKey = "OctoPack.GraveCell.v1";

        // A tier-1 pack (6 cells in row 4), the given items in the given cells; death; a respawn.
        static (TombStone grave, Player next) DieWith(params (string name, int x, int y)[] items)
        {
            Player player = Host.Start();
            Host.EquipPack(player, 1);
            foreach (var (name, x, y) in items) Host.Add(player.GetInventory(), name, 1, x, y);
            TombStone grave = Host.Die(player);
            Player next = GameWorld.Respawn();
            Host.Step();
            return (grave, next);
        }

        [Fact]
        public void DeathPutsThePackInTheGraveAndTakeAllPutsItAndEveryCellBack()
        {
            var (grave, next) = DieWith(("Wood", 1, 4), ("Resin", 5, 4), ("DeerHide", 2, 1));
            Inventory held = grave.m_container.GetInventory();
            Assert.Equal(4, held.NrOfItems());
            Assert.Single(held.GetAllItems(), PackItems.Is);
            Assert.Equal("1", held.GetAllItems().Single(i => i.m_shared.m_name == "$item_wood").m_customData[CellKey]);
            Assert.Equal("5", held.GetAllItems().Single(i => i.m_shared.m_name == "$item_resin").m_customData[CellKey]);
            Assert.False(held.GetAllItems().Single(i => i.m_shared.m_name == "$item_deerhide").m_customData.ContainsKey(CellKey));
            Assert.Null(PackEquipment.Item(next));

            Assert.True(grave.Interact(next, true, false));
            Host.Step();
            Inventory inv = next.GetInventory();
            Assert.True(PackItems.Is(PackEquipment.Item(next)));
            Assert.Equal(1, PackItems.Tier(PackEquipment.Item(next)));
            Assert.Equal("$item_wood", inv.GetItemAt(1, 4)?.m_shared.m_name);
            Assert.Equal("$item_resin", inv.GetItemAt(5, 4)?.m_shared.m_name);
            Assert.Equal("$item_deerhide", inv.GetItemAt(2, 1)?.m_shared.m_name);
            Assert.Equal(3, inv.NrOfItems());
            Assert.DoesNotContain(inv.GetAllItems().Append(PackEquipment.Item(next)), i => i.m_customData.Keys.Any(k => k.StartsWith("OctoPack.Grave")));
            Assert.False(grave);
        }

        [Fact]
        public void FitPreviewCountsThePackSlotsAndCarryOnlyWithInventoryBenefits()
        {
            // 32 base cells and 6 pack cells full: 39 grave items fit only with the pack's cells.
            var cells = Enumerable.Range(0, 38).Select(i => ("Wood", i % 8, i / 8)).ToArray();
            var (grave, next) = DieWith(cells);
            Assert.True(grave.EasyFitInInventory(next));
            Host.Plugin.InventoryBenefits.Value = false;
            Assert.False(grave.EasyFitInInventory(next));

            // Two eggs (400) pass 300 only with the pack's carry (+142).
            (grave, next) = DieWith(("DragonEgg", 0, 0), ("DragonEgg", 0, 4));
            Assert.True(grave.EasyFitInInventory(next));
            Host.Plugin.InventoryBenefits.Value = false;
            Assert.False(grave.EasyFitInInventory(next));
        }

        static int Count(string text) => Regex.Matches(Host.Log, text).Count;

        [Fact]
        public void DeathReportsLogTheWindowsAroundADeathOnlyWhileOn()
        {
            Player player = Host.Start();
            Host.EquipPack(player);
            Assert.Contains("OctoPackPerf ready: ", Host.Log);
            // A frame with no local player, as before the first spawn, starts the windows afresh.
            Player.m_localPlayer = null;
            Host.Step();
            player.SetLocalPlayer();
            Host.Step(12, 1f);
            Host.Die(player);
            string death = Regex.Match(Host.Log, @"OctoPackPerf death=(\d+) before-death .*dead=False pack=True").Groups[1].Value;
            Assert.NotEmpty(death);
            Assert.Equal(1, Count("OctoPackPerf death=" + death + " previous-window fps="));
            // Half a second off the death's 10 second marks, so no window ends exactly on the watch's end.
            Host.Step(1, .5f);
            Host.Step(90, 1f);
            Assert.Equal(6, Count("OctoPackPerf death=" + death + " post-death .*dead=True pack=False"));

            player = Host.Start(config: "[Diagnostics]\nDeathPerformanceReports = false\n");
            Host.Step(12, 1f);
            Host.Die(player);
            Host.Step(20, 1f);
            Assert.DoesNotContain("OctoPackPerf", Host.Log);
            Assert.DoesNotContain("OctoPack.PerformanceProbe", Host.PatchOwners());
        }
    }
}
