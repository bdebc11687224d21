/*
 * Tests run the plug-in through stage starts, the director's card selection, the scanner query and
 * tower use, and read the results from NetworkServer.spawned and the config file. A static
 * constructor writes a config file with one edited key and runs Awake once. Each test's
 * constructor then turns the server on and sets the spawn chance to 100. The config entries are
 * static and shared by every test, so parallel runs are turned off.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using BetterRadarTowers;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BetterRadarTowers.Tests
{
    /// <summary>
    /// Plays the host once for all tests, as the loader does: the server on, a config file with one
    /// edited value, the plug-in made a component and Awake called.
    /// </summary>
    public class PluginTests
    {
        /// <summary>
        /// The same path that BaseUnityPlugin builds from the GUID, so the plug-in's ConfigFile
        /// reads the file written here.
        /// </summary>
        private static readonly string ConfigPath = Path.Combine("BepInEx", "config", BetterRadarTowersPlugin.PluginGUID + ".cfg");
        /// <summary>
        /// Captured in the static constructor, before any test runs, because DebugModeLogsEachSpawn
        /// changes ScannerDebug later.
        /// </summary>
        private static readonly bool DebugModeAtAwake;

        static PluginTests()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(ConfigPath));
            // Only this key is in the file. Bind converts its text "true" to a bool, and every
            // other key falls back to its default and is written back.
            File.WriteAllText(ConfigPath, "[Radar Tower Debugging]\nEnable Debug Mode = true\n");
            NetworkServer.active = true;
            new GameObject("BepInEx_Manager").AddComponent<BetterRadarTowersPlugin>().Awake();
            DebugModeAtAwake = BetterRadarTowersPlugin.ScannerDebug.Value;
        }

        public PluginTests()
        {
            // Reset for each test, since xUnit builds a new instance per test and one test turns
            // the server off.
            NetworkServer.active = true;
            BetterRadarTowersPlugin.ScannerSpawnChance.Value = 100f;
        }

        [Fact]
        public void EditedSettingIsUsedAndAllSixAreWritten()
        {
            // Bind writes each value back with Convert.ToString in the invariant culture. The
            // edited "true" returns as "True", and a float 100 returns as "100".
            Assert.True(DebugModeAtAwake);
            var text = File.ReadAllText(ConfigPath);
            foreach (var key in new[] { "Spawn Chance = 100", "Disable Particles = True", "Fuel Array = False", "Disable Cost = True", "Scan Interactables = False", "Enable Debug Mode = True" })
            {
                Assert.Contains(key, text);
            }
        }

        [Fact]
        public void DirectorGivesRadarTowerCardNoWeight()
        {
            var director = new GameObject("Director").AddComponent<SceneDirector>();
            director.interactableCards.Add(new DirectorCard { spawnCard = new SpawnCard { name = "iscChest1" }, selectionWeight = 24 });
            director.interactableCards.Add(new DirectorCard { spawnCard = new SpawnCard { name = "iscRadarTower" }, selectionWeight = 2 });
            var selection = director.GenerateInteractableCardSelection();
            // Both cards stay in list order: the chest keeps 24, and the radar tower card is kept
            // with weight 0.
            Assert.Equal(new[] { 24f, 0f }, selection.choices.Select(choice => choice.weight));
        }

        [Fact]
        public void ListedStagesGetTowerAtTheirSpot()
        {
            // golemplains spawns exactly one object, the tower, at the expected position and
            // rotation.
            var tower = Assert.Single(StartStage("golemplains"));
            Assert.NotNull(tower.GetComponent<RadiotowerTerminal>());
            Assert.Equal("(271.70, -48.00, -171.70)", tower.transform.position.ToString());
            Assert.Equal("(0.00, 80.00, 0.00)", tower.transform.eulerAngles.ToString());

            // blackbeach2 spawns two objects in order: the first at the checked position and the
            // tower second.
            var blackbeach = StartStage("blackbeach2");
            Assert.Equal(2, blackbeach.Count);
            Assert.Equal("(-0.99, -20.04, 75.89)", blackbeach[0].transform.position.ToString());
            Assert.NotNull(blackbeach[1].GetComponent<RadiotowerTerminal>());
        }

        [Fact]
        public void NoTowerOffListOnClientOrWhenChanceFails()
        {
            // Each gate is tested alone: a stage not on the list, a chance of 0, and the server
            // turned off.
            Assert.Empty(StartStage("moon2"));
            BetterRadarTowersPlugin.ScannerSpawnChance.Value = 0f;
            Assert.Empty(StartStage("golemplains"));
            BetterRadarTowersPlugin.ScannerSpawnChance.Value = 100f;
            NetworkServer.active = false;
            Assert.Empty(StartStage("golemplains"));
        }

        [Fact]
        public void SpawnedTowerHasNoSparksOrLight()
        {
            // Instantiate copies the child transforms, so this looks at the spawned tower's
            // children, not the shared prefab from GameAssets.
            var sparks = StartStage("golemplains")[0].transform.Find("mdlRadar").Find("Sparks");
            Assert.False(sparks.TryGetComponent<ParticleSystem>(out _));
            Assert.False(sparks.TryGetComponent<ParticleSystemRenderer>(out _));
            var light = sparks.Find("Point Light");
            Assert.False(light.TryGetComponent<Light>(out _));
            Assert.False(light.TryGetComponent<FlickerLight>(out _));
        }

        [Fact]
        public void DisableCostIsFreeAndFuelArrayWinsWithOneBossItem()
        {
            BetterRadarTowersPlugin.ScannerCost.Value = true;
            BetterRadarTowersPlugin.ScannerBattery.Value = false;
            var free = StartStage("golemplains")[0].GetComponent<PurchaseInteraction>();
            Assert.Equal((0, CostTypeIndex.Money), (free.cost, free.costType));

            BetterRadarTowersPlugin.ScannerBattery.Value = true;
            var fuel = StartStage("golemplains")[0].GetComponent<PurchaseInteraction>();
            // Reset right after the spawn so later tests see Fuel Array off; the asserts read the
            // component that was already spawned.
            BetterRadarTowersPlugin.ScannerBattery.Value = false;
            // With both settings on, Fuel Array wins: a cost of one boss item, with no difficulty
            // scaling.
            Assert.Equal((1, CostTypeIndex.BossItem, false), (fuel.cost, fuel.costType, fuel.automaticallyScaleCostWithDifficulty));
            foreach (var purchase in new[] { free, fuel })
            {
                Assert.False(purchase.shouldProximityHighlight);
                Assert.False(purchase.setUnavailableOnTeleporterActivated);
            }
        }

        [Fact]
        public void ScannersSkipRadarTowersOnly()
        {
            // The game's own body answers true, so false here comes from the added hook.
            Assert.False(StartStage("golemplains")[0].GetComponent<PurchaseInteraction>().ShouldShowOnScanner());
            var chest = new GameObject("Chest1").AddComponent<PurchaseInteraction>();
            // Any token other than the tower's RADIOTOWER_NAME stands for an ordinary
            // interactable.
            chest.displayNameToken = "CHEST1_NAME";
            Assert.True(chest.ShouldShowOnScanner());
        }

        [Fact]
        public void UsingTowerScansOnlyWhenScanInteractablesIsOn()
        {
            var tower = StartStage("golemplains")[0];
            BetterRadarTowersPlugin.ScannerRadar.Value = true;
            tower.GetComponent<RadiotowerTerminal>().GrantUnlock(new GameObject("Player").AddComponent<Interactor>());
            // The scanner is appended after the tower, so it is the last spawned object.
            var scanner = NetworkServer.spawned.Last();
            Assert.Equal(tower.transform.position.ToString(), scanner.transform.position.ToString());
            Assert.Equal(5000f, scanner.GetComponent<ChestRevealer>().radius);

            BetterRadarTowersPlugin.ScannerRadar.Value = false;
            // With Scan Interactables off, using the tower must not add to NetworkServer.spawned.
            var before = NetworkServer.spawned.Count;
            tower.GetComponent<RadiotowerTerminal>().GrantUnlock(new GameObject("Player").AddComponent<Interactor>());
            Assert.Equal(before, NetworkServer.spawned.Count);
        }

        [Fact]
        public void DebugModeLogsEachSpawn()
        {
            var console = Console.Out;
            var log = new StringWriter();
            // ManualLogSource writes through Console.WriteLine, so redirecting Console.Out
            // captures the plug-in's log.
            Console.SetOut(log);
            try
            {
                BetterRadarTowersPlugin.ScannerDebug.Value = true;
                StartStage("golemplains");
                BetterRadarTowersPlugin.ScannerDebug.Value = false;
                StartStage("golemplains");
            }
            finally
            {
                // Restored in finally, so a failure does not leave later output captured.
                Console.SetOut(console);
            }
            var lines = log.ToString().Split('\n').Where(line => line.Contains("golemplains Radio Tower spawned at (271.70, -48.00, -171.70)"));
            // Only the first start, with debug on, may write the spawn line, so exactly one line
            // matches.
            Assert.Single(lines);
        }

        /// <summary>
        /// Starts a stage and returns what the server spawned for it.
        /// </summary>
        private static List<GameObject> StartStage(string name)
        {
            NetworkServer.spawned.Clear();
            var stage = new GameObject("Stage").AddComponent<Stage>();
            stage.sceneDef = new SceneDef { cachedName = name };
            stage.Start();
            return NetworkServer.spawned.ToList();
        }
    }
}
