/*
 * Turns the game's radar tower into an interactable placed by hand on each stage. The director's
 * own radar tower card is given zero weight. At each stage start a tower is spawned at a fixed
 * position and rotation, looked up by the scene's cached name, if a percent roll passes the
 * configured chance. Config entries bound in Awake live in static fields that every hook reads.
 * Purchase cost, highlight and spark effects are changed directly on one shared prefab held in a
 * static field, so later instances carry those changes. Scanners skip radar towers, and an
 * optional interactable scan fires after a tower grants its unlock.
 */
using BepInEx;
using BepInEx.Configuration;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;
using RoR2BepInExPack.GameAssetPaths.Version_1_39_0;
using System;

namespace BetterRadarTowers
{
    [BepInPlugin(PluginGUID, PluginName, PluginVersion)]
    public class BetterRadarTowersPlugin : BaseUnityPlugin
    {
        /// <summary>
        /// The GUID is the author and name constants joined with a dot.
        /// </summary>
        public const string PluginGUID = PluginAuthor + "." + PluginName;
        public const string PluginAuthor = "Renvirix";
        public const string PluginName = "BetterRadarTowers";
        public const string PluginVersion = "1.4.0";
        /// <summary>
        /// Loaded synchronously when the class is first used. This same prefab object is edited in
        /// Awake and OnStageStart and then instantiated, so every edit carries into every later
        /// spawned tower.
        /// </summary>
        public static GameObject radarTower = UnityEngine.AddressableAssets.Addressables.LoadAssetAsync<GameObject>(RoR2_Base_RadarTower.RadarTower_prefab).WaitForCompletion();

        /// <summary>
        /// Boulder model used only on blackbeach2, where it is spawned under the tower through the
        /// same spawn method.
        /// </summary>
        public static GameObject planks = UnityEngine.AddressableAssets.Addressables.LoadAssetAsync<GameObject>(RoR2_Base_blackbeach.mdlBBBoulderMediumFlat1_prefab).WaitForCompletion();
        public static ConfigEntry<float> ScannerSpawnChance { get; set; }
        public static ConfigEntry<bool> ScannerParticles { get; set; }
        public static ConfigEntry<bool> ScannerBattery { get; set; }
        public static ConfigEntry<bool> ScannerCost { get; set; }
        public static ConfigEntry<bool> ScannerRadar { get; set; }
        public static ConfigEntry<bool> ScannerDebug { get; set; }

        public void Awake()
        {
            // Must run before anything logs, because every Log method forwards to the source
            // stored here.
            Log.Init(Logger);
            // Read as a percent from 0 to 100 and compared against a uniform roll in OnStageStart.
            ScannerSpawnChance = Config.Bind("Radar Tower Behaviour", "Spawn Chance", 100f, "Percent chance for the predetermined Radar Tower to spawn on each stage. (100 = 100% chance)");
            ScannerParticles = Config.Bind("Radar Tower Behaviour", "Disable Particles", true, "While true, disables the little sparks that fly out of Radar Towers. These sparks give away the positions of some of the hiding spots, so they're disabled by default.");
            ScannerBattery = Config.Bind("Radar Tower Behaviour", "Fuel Array", false, "While true, Radio Towers will require a Fuel Array from the escape pod in order to activate, adding an extra challenge. Off by default.");
            // Only takes effect when the Fuel Array option is off, because the purchase setup
            // checks that option first and reaches this one only through an else-if.
            ScannerCost = Config.Bind("Radar Tower Behaviour", "Disable Cost", true, "While true, Radio Towers will no longer require any gold to be purchased. On by default. Overriden by the Fuel Array behaviour.");
            ScannerRadar = Config.Bind("Radar Tower Behaviour", "Scan Interactables", false, "While true, Radio Towers will release a scanner effect when used, temporarily locating all interactables on the stage. Off by default.");
            ScannerDebug = Config.Bind("Radar Tower Debugging", "Enable Debug Mode", false, "While true, prints the location of the Radar Tower into the debug log each time one is spawned. Can help with finding a specific Radar Tower if you're struggling.");

            // Fires on every peer at each stage start; the actual spawning inside it is limited to
            // the server.
            Stage.onStageStartGlobal += OnStageStart;
            On.RoR2.PurchaseInteraction.ShouldShowOnScanner += OnShowScanner;
            // The purchase changes below sit inside this branch, so at load they apply only when
            // particles are disabled. OnStageStart applies them again each stage whatever this
            // option says.
            if (ScannerParticles.Value)
            {
                // Looks up the model child, then its Sparks child, by name in the prefab's
                // hierarchy.
                Component mdlRadar = radarTower.transform.Find("mdlRadar");
                Component mdlRadarSparks = mdlRadar.transform.Find("Sparks");

                PurchaseInteraction purchaseInteraction;
                // If the prefab has no PurchaseInteraction, the purchase settings are left
                // untouched.
                if (radarTower.TryGetComponent<PurchaseInteraction>(out purchaseInteraction))
                {
                    if (ScannerBattery.Value)
                    {
                        // Fuel Array mode charges one unit of the BossItem cost type. Difficulty
                        // scaling is switched off, so the price stays at exactly one.
                        purchaseInteraction.cost = 1;
                        purchaseInteraction.automaticallyScaleCostWithDifficulty = false;
                        purchaseInteraction.costType = CostTypeIndex.BossItem;
                    }
                    else if (ScannerCost.Value)
                    {
                        // Free mode sets the price to zero in gold.
                        purchaseInteraction.cost = 0;
                        purchaseInteraction.costType = CostTypeIndex.Money;
                    }
                    // Turns off the proximity outline and keeps the tower usable after the
                    // teleporter is activated.
                    purchaseInteraction.shouldProximityHighlight = false;
                    purchaseInteraction.setUnavailableOnTeleporterActivated = false;
                }

                if (mdlRadarSparks != null)
                {
                    ParticleSystem particleSystem;
                    ParticleSystemRenderer particleSystemRenderer;
                    // Both the particle system and its renderer must be present before either one
                    // is destroyed.
                    if (mdlRadarSparks.TryGetComponent<ParticleSystem>(out particleSystem) && mdlRadarSparks.TryGetComponent<ParticleSystemRenderer>(out particleSystemRenderer))
                    {
                        Destroy(particleSystem);
                        Destroy(particleSystemRenderer);
                    }

                    Component pointLight = mdlRadarSparks.transform.Find("Point Light");
                    if (pointLight != null)
                    {
                        Light light;
                        FlickerLight flickerLight;
                        // Likewise, the light is removed only when the child has both a Light and
                        // a FlickerLight.
                        if (pointLight.TryGetComponent<Light>(out light) && pointLight.TryGetComponent<FlickerLight>(out flickerLight))
                        {
                            Destroy(light);
                            Destroy(flickerLight);
                        }
                    }
                }
            }
            // These two hooks are registered whatever the particle option is set to.
            On.RoR2.SceneDirector.GenerateInteractableCardSelection += OnGenerateInteractableCardSelection;
            On.RoR2.RadiotowerTerminal.GrantUnlock += OnGrantUnlock;
        }

        /// <summary>
        /// Hook around the director's card-pool builder. It returns the game's own selection after
        /// editing it in place.
        /// </summary>
        private WeightedSelection<DirectorCard> OnGenerateInteractableCardSelection(On.RoR2.SceneDirector.orig_GenerateInteractableCardSelection orig, SceneDirector self)
        {
            // Lets the game build its normal pool first, so only the weights are changed
            // afterward.
            var result = orig(self);
            for (int i = 0; i < result.Count; i++)
            {
                if (result == null)
                {
                    continue;
                }
                // Index i runs up to Count, so only filled choice entries are read.
                var spawnCardName = result.choices[i].value.spawnCard.name;
                // A zero weight keeps the vanilla radar tower card in the list, but the weighted
                // pick can no longer choose it. The only towers are then the ones placed by
                // OnStageStart.
                if (spawnCardName == "iscRadarTower")
                {
                    result.choices[i].weight = 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Hook that decides whether scanner effects mark an interactable.
        /// </summary>
        private bool OnShowScanner(On.RoR2.PurchaseInteraction.orig_ShouldShowOnScanner orig, PurchaseInteraction self)
        {
            // Matching by display token catches every radar tower, including the spawned ones, so
            // scanner pulses never mark them. All other interactables keep the game's own answer.
            if (self.displayNameToken == "RADIOTOWER_NAME")
            {
                return false;
            }
            return orig(self);
        }

        /// <summary>
        /// Rolls the spawn chance, refreshes the prefab's purchase and effect settings from config,
        /// then maps the scene's cached name to a fixed placement and spawns the tower there.
        /// </summary>
        private void OnStageStart(Stage stage)
        {
            // Range with float bounds can return either end. With chance 25, a roll of 10.3 spawns
            // and a roll of 40 does not. Chance 100 always passes because the roll never exceeds
            // 100, and chance 0 passes only on a roll of exactly 0.
            float randFloat = UnityEngine.Random.Range(0f, 100f);
            if (ScannerSpawnChance.Value >= randFloat)
            {
                PurchaseInteraction purchaseInteraction;
                // Reapplied every stage so the prefab reflects the current config values before it
                // is instantiated below.
                if (radarTower.TryGetComponent<PurchaseInteraction>(out purchaseInteraction))
                {
                    if (ScannerBattery.Value)
                    {
                        purchaseInteraction.cost = 1;
                        purchaseInteraction.automaticallyScaleCostWithDifficulty = false;
                        purchaseInteraction.costType = CostTypeIndex.BossItem;
                    }
                    else if (ScannerCost.Value)
                    {
                        purchaseInteraction.cost = 0;
                        purchaseInteraction.costType = CostTypeIndex.Money;
                    }
                    purchaseInteraction.shouldProximityHighlight = false;
                    purchaseInteraction.setUnavailableOnTeleporterActivated = false;
                }

                // Same spark and light removal as in Awake, repeated on the shared prefab at each
                // stage start.
                if (ScannerParticles.Value)
                {
                    Component mdlRadar = radarTower.transform.Find("mdlRadar");
                    Component mdlRadarSparks = mdlRadar.transform.Find("Sparks");
                    if (mdlRadarSparks != null)
                    {
                        ParticleSystem particleSystem;
                        ParticleSystemRenderer particleSystemRenderer;
                        if (mdlRadarSparks.TryGetComponent<ParticleSystem>(out particleSystem) && mdlRadarSparks.TryGetComponent<ParticleSystemRenderer>(out particleSystemRenderer))
                        {
                            Destroy(particleSystem);
                            Destroy(particleSystemRenderer);
                        }

                        Component pointLight = mdlRadarSparks.transform.Find("Point Light");
                        if (pointLight != null)
                        {
                            Light light;
                            FlickerLight flickerLight;
                            if (pointLight.TryGetComponent<Light>(out light) && pointLight.TryGetComponent<FlickerLight>(out flickerLight))
                            {
                                Destroy(light);
                                Destroy(flickerLight);
                            }
                        }
                    }
                }

                // Stays false for any scene not listed in the switch, so such stages get no tower.
                // The prefab has still been updated above.
                bool doSpawn = false;
                Vector3 radarPos = Vector3.zero;
                Vector3 radarRotation = Vector3.zero;
                // The match is case-sensitive against the scene definition's cached name.
                // Positions are world coordinates, and rotations are Euler angles in degrees,
                // which SpawnRadarTower turns into a quaternion.
                var stageName = stage.sceneDef.cachedName;
                switch (stageName)
                {
                    case "golemplains":
                        doSpawn = true;
                        radarPos = new Vector3(271.7f, -48.0f, -171.7f);
                        radarRotation = new Vector3(0.0f, 80.0f, 0.0f);
                        break;
                    case "golemplains2":
                        doSpawn = true;
                        radarPos = new Vector3(-142.74f, 139.38f, -292.69f);
                        radarRotation = new Vector3(0.0f, 90.0f, 0.0f);
                        break;
                    case "blackbeach":
                        doSpawn = true;
                        radarPos = new Vector3(95.67f, -122.47f, -291.67f);
                        radarRotation = new Vector3(50.0f, 0.0f, 0.0f);
                        break;
                    case "blackbeach2":
                        doSpawn = true;
                        radarPos = new Vector3(-0.49f, -12.84f, 76.39f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        // An extra prop is spawned beneath the tower, 7.2 lower and 0.5 back on
                        // both x and z. From (-0.49, -12.84, 76.39) that gives (-0.99, -20.04,
                        // 75.89). It goes through SpawnRadarTower, so in debug mode this stage
                        // logs two spawn lines with the same stage name.
                        var plankPos = radarPos;
                        plankPos.y -= 7.2f;
                        plankPos.x -= 0.5f;
                        plankPos.z -= 0.5f;
                        SpawnRadarTower(planks, plankPos, radarRotation, stageName);
                        break;
                    case "snowyforest":
                        doSpawn = true;
                        radarPos = new Vector3(-64.9f, 81.85f, -185.78f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "village":
                        doSpawn = true;
                        radarPos = new Vector3(236.32f, 46.9f, -187.26f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "lakes":
                        doSpawn = true;
                        radarPos = new Vector3(-23.06f, 3.86f, 89.57f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "goolake":
                        doSpawn = true;
                        radarPos = new Vector3(0.95f, -35.72f, -124.53f);
                        radarRotation = new Vector3(0.0f, 90.0f, 20.0f);
                        break;
                    case "foggyswamp":
                        doSpawn = true;
                        radarPos = new Vector3(-48.6f, -84.39f, -153.34f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "ancientloft":
                        doSpawn = true;
                        radarPos = new Vector3(162.68f, 8.6f, -28.32f);
                        radarRotation = new Vector3(0.0f, 90.0f, 0.0f);
                        break;
                    case "nest":
                        doSpawn = true;
                        radarPos = new Vector3(-187f, 237.31f, 32.49f);
                        radarRotation = new Vector3(0.0f, 90.0f, 320.0f);
                        break;
                    case "frozenwall":
                        doSpawn = true;
                        radarPos = new Vector3(-239.45f, 132.86f, 242.23f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "wispgraveyard":
                        doSpawn = true;
                        radarPos = new Vector3(-355.12f, 83f, 7.5f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "sulfurpools":
                        doSpawn = true;
                        radarPos = new Vector3(-164.5f, 34.2f, 39.86f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "ironalluvium":
                        doSpawn = true;
                        radarPos = new Vector3(180.0f, 152.53f, 78.36f);
                        radarRotation = new Vector3(320.0f, 0.0f, 20.0f);
                        break;
                    case "fungal":
                        doSpawn = true;
                        radarPos = new Vector3(30.0f, 69.0f, -18.3f);
                        radarRotation = new Vector3(90.0f, 0.0f, 20.0f);
                        break;
                    case "mire":
                        doSpawn = true;
                        radarPos = new Vector3(230.64f, 37.3f, -170.1f);
                        radarRotation = new Vector3(320.0f, 0.0f, 0.0f);
                        break;
                    case "shipgraveyard":
                        doSpawn = true;
                        radarPos = new Vector3(81.766f, 152.725f, 10.4f);
                        radarRotation = new Vector3(90.0f, 0.0f, 0.0f);
                        break;
                    case "rootjungle":
                        doSpawn = true;
                        radarPos = new Vector3(-7.16f, -75.38f, -1.7f);
                        radarRotation = new Vector3(60.0f, 0.0f, 0.0f);
                        break;
                    case "dampcavesimple":
                        doSpawn = true;
                        radarPos = new Vector3(-160.02f, -119.65f, -443.08f);
                        radarRotation = new Vector3(320.0f, 0.0f, 0.0f);
                        break;
                    case "repurposedcrater":
                        doSpawn = true;
                        radarPos = new Vector3(-80.16f, 100.9f, -26.59f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "sanctum":
                        doSpawn = true;
                        radarPos = new Vector3(192.18f, 21.65f, 87.3f);
                        radarRotation = new Vector3(0.0f, 80.0f, 320.0f);
                        break;
                    case "skymeadow":
                        doSpawn = true;
                        radarPos = new Vector3(-142.31f, -107.41f, -259.95f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "helminthroost":
                        doSpawn = true;
                        radarPos = new Vector3(-711.6f, 142.2f, 19.4f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "lemuriantemple":
                        doSpawn = true;
                        radarPos = new Vector3(-9.06f, 15.92f, -179.92f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "habitat":
                        doSpawn = true;
                        radarPos = new Vector3(-3.8f, 111.65f, -3.78f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "conduitcanyon":
                        doSpawn = true;
                        radarPos = new Vector3(156.44f, 104.76f, -143.04f);
                        radarRotation = new Vector3(0.0f, 290.0f, 20.0f);
                        break;
                    case "lakesnight":
                        doSpawn = true;
                        radarPos = new Vector3(26.57f, -14.74f, 18.81f);
                        radarRotation = new Vector3(60.0f, 0.0f, 0.0f);
                        break;
                    case "villagenight":
                        doSpawn = true;
                        radarPos = new Vector3(-203.27f, 22.52f, 201.2f);
                        radarRotation = new Vector3(0.0f, 90.0f, 0.0f);
                        break;
                    case "habitatfall":
                        doSpawn = true;
                        radarPos = new Vector3(-18.55f, 66.95f, 157.45f);
                        radarRotation = new Vector3(0.0f, 320.0f, 0.0f);
                        break;
                    case "ironalluvium2":
                        doSpawn = true;
                        radarPos = new Vector3(8.03f, 162.41f, -189.7f);
                        radarRotation = new Vector3(320.0f, 90.0f, 20.0f);
                        break;
                    case "FBLScene":
                        doSpawn = true;
                        radarPos = new Vector3(-147.17f, 407.77f, -86.46f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "foggyswampdownpour":
                        doSpawn = true;
                        radarPos = new Vector3(-1040.74f, 77.56f, -2303.52f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "observatory_wormsworms":
                        doSpawn = true;
                        radarPos = new Vector3(231f, 112.08f, 280f);
                        radarRotation = new Vector3(60.0f, 0.0f, 0.0f);
                        break;
                    case "hollowsummit_wormsworms":
                        doSpawn = true;
                        radarPos = new Vector3(186.5f, 128.31f, -97.8f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "hollowsummitnight_wormsworms":
                        doSpawn = true;
                        radarPos = new Vector3(71.43f, 173.77f, 133.26f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "tropics_wormsworms":
                        doSpawn = true;
                        radarPos = new Vector3(-18.65f, 92.81f, -136.12f);
                        radarRotation = new Vector3(0.0f, 90.0f, 20.0f);
                        break;
                    case "tropicsnight_wormsworms":
                        doSpawn = true;
                        radarPos = new Vector3(-27.15f, -31.13f, 15.97f);
                        radarRotation = new Vector3(0.0f, 0.0f, 340.0f);
                        break;
                    case "broadcastperch_wormsworms":
                        doSpawn = true;
                        radarPos = new Vector3(-36.81f, 261.88f, 167.9f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "sunkentombs_wormsworms":
                        doSpawn = true;
                        radarPos = new Vector3(-146.14f, 128.23f, -59f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "drybasin":
                        doSpawn = true;
                        radarPos = new Vector3(-175.08f, -3.88f, 128.85f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "forgottenhaven":
                        doSpawn = true;
                        radarPos = new Vector3(58.38f, -70.95f, 78.46f);
                        radarRotation = new Vector3(0.0f, 0.0f, 20.0f);
                        break;
                    case "slumberingsatellite":
                        doSpawn = true;
                        radarPos = new Vector3(-37.57f, 62.26f, -68.53f);
                        radarRotation = new Vector3(0.0f, 320.0f, 140.0f);
                        break;
                    case "catacombs_DS1_Catacombs":
                        doSpawn = true;
                        radarPos = new Vector3(-48.218f, 250.25f, -490.41f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "agatevillage":
                        doSpawn = true;
                        radarPos = new Vector3(946.26f, 57.34f, 15.14f);
                        radarRotation = new Vector3(0.0f, 0.0f, 0.0f);
                        break;
                    case "forgottenwreckage_ws":
                        doSpawn = true;
                        radarPos = new Vector3(380.36f, 315.06f, 190.5f);
                        radarRotation = new Vector3(0.0f, 90.0f, 20.0f);
                        break;
                    case "swampybog_winslow":
                        doSpawn = true;
                        radarPos = new Vector3(-154.75f, -88.21f, 142.57f);
                        radarRotation = new Vector3(320.0f, 330.0f, 20.0f);
                        break;
                    case "swampybognight_winslow":
                        doSpawn = true;
                        radarPos = new Vector3(-191.56f, 154.39f, 102.67f);
                        radarRotation = new Vector3(350.0f, 20.0f, 330.0f);
                        break;
                    case "coast_wormsworms":
                        doSpawn = true;
                        radarPos = new Vector3(-180.72f, 9.98f, 72.73f);
                        radarRotation = new Vector3(320.0f, 70.0f, 20.0f);
                        break;
                }
                if (doSpawn)
                {
                    // The switch only picks the placement. Instantiation and network spawning
                    // happen in one place.
                    SpawnRadarTower(radarTower, radarPos, radarRotation, stageName);
                }
            }
        }

        /// <summary>
        /// Server-only: on a client it does nothing, so each object is created once and reaches
        /// clients through NetworkServer.Spawn. The name argument is used only in the debug log
        /// line.
        /// </summary>
        public void SpawnRadarTower(GameObject prefab, Vector3 position, Vector3 rotation, string name)
        {
            if (NetworkServer.active)
            {
                var sTower = UnityEngine.Object.Instantiate(prefab, position, Quaternion.Euler(rotation));
                // Reassigns the same Euler angles after instantiation, so the transform ends with
                // exactly the rotation values that were passed in.
                sTower.transform.eulerAngles = rotation;
                NetworkServer.Spawn(sTower);
                if (ScannerDebug.Value == true)
                {
                    // Logs the requested spawn position, not a value read back from the instance.
                    Log.Message(name + " Radio Tower spawned at " + position.ToString());
                }
            }
        }

        /// <summary>
        /// Hook around the radar terminal's unlock grant, adding an optional interactable scan
        /// afterward.
        /// </summary>
        private void OnGrantUnlock(On.RoR2.RadiotowerTerminal.orig_GrantUnlock orig, RoR2.RadiotowerTerminal self, RoR2.Interactor interactor)
        {
            // The game's unlock runs first, so the extra scan only follows a completed tower use.
            orig.Invoke(self, interactor);
            // Only the server creates the scanner; clients receive it through NetworkServer.Spawn.
            if (ScannerRadar.Value == true && NetworkServer.active)
            {
                // Loads the chest scanner prefab by its legacy resource path and places it at the
                // terminal's position with no rotation.
                var chestScanner = UnityEngine.Object.Instantiate(RoR2.LegacyResourcesAPI.Load<UnityEngine.GameObject>("Prefabs/NetworkedObjects/ChestScanner"), self.transform.position, UnityEngine.Quaternion.identity);
                NetworkServer.Spawn(chestScanner);
                var chestRevealer = chestScanner.GetComponent<ChestRevealer>();
                if (chestRevealer != null)
                {
                    // Widens the reveal to 5000 units from the tower. It is set after spawning and
                    // skipped if the prefab lacks a ChestRevealer.
                    chestRevealer.radius = 5000;
                }
            }
        }
    }
}
