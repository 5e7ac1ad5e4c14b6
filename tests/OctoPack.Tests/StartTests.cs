/*
 * Start-up tests for the plugin. A normal host must log both hook sets as ready, log no failure or
 * error, register every patch owner ID and write the config with its defaults. A headless host
 * installs only the portable data patches. Unloading the BepInEx chainloader must leave no patch
 * owner behind.
 */
using System.IO;
using Xunit;

namespace OctoPack.Tests
{
    public class StartTests
    {
        [Fact]
        public void AwakeBindsTheConfigAndInstallsEveryPatchSet()
        {
            Host.Start();
            Host.Step(3);
            Assert.Contains("Client backpack hooks ready", Host.Log);
            Assert.Contains("Inventory hooks ready", Host.Log);
            Assert.DoesNotContain("failed", Host.Log);
            Assert.DoesNotContain("[Error", Host.Log);
            // Each ID in the list below must appear among the patch owners.
            string[] owners = Host.PatchOwners();
            foreach (string id in new[] { "OctoPack", "OctoPack.Inventory", "OctoPack.SwampKey", "OctoPack.CraftingSearch", "OctoPack.PortableData", "OctoPack.MountEditor", "OctoPack.PerformanceProbe" })
                Assert.Contains(id, owners);
            string cfg = File.ReadAllText(Host.ConfigFile);
            Assert.Contains("[General]", cfg);
            Assert.Contains("ToggleKey = Backslash", cfg);
            Assert.Contains("BackpackScale = 1.25", cfg);
            // Baked defaults that differ from the fallbacks passed at binding.
            Assert.Contains("EnableConfigReload = true", cfg);
            Assert.Contains("HideOwnCape = true", cfg);
            Assert.Contains("[GearItem.", cfg);
        }

        [Fact]
        public void HeadlessHostInstallsOnlyThePortableDataHooks()
        {
            Host.Start(headless: true);
            Host.Step(3);
            Assert.Contains("Portable pack persistence ready", Host.Log);
            Assert.DoesNotContain("Client backpack hooks ready", Host.Log);
            // The whole owner array is compared, so the portable data set must be the only one.
            Assert.Equal(new[] { "OctoPack.PortableData" }, Host.PatchOwners());
        }

        [Fact]
        public void UnloadRemovesEveryPatch()
        {
            Host.Start();
            BepInEx.Bootstrap.Chainloader.Unload();
            Assert.Empty(Host.PatchOwners());
        }
    }
}
