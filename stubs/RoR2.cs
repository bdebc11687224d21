// Stand-in for the game (not served by any registry): the stage start, the scene director's
// interactable selection, purchase interactions, the radar tower terminal, the chest scanner, and
// the game's assets that the plug-in loads, as plain placeholders built once per key.
using System;
using System.Collections.Generic;
using RoR2BepInExPack.GameAssetPaths.Version_1_39_0;
using UnityEngine;

namespace RoR2
{
    public class Stage : MonoBehaviour
    {
        public static event Action<Stage> onStageStartGlobal;

        public SceneDef sceneDef;

        public void Start() => onStageStartGlobal?.Invoke(this);
    }

    public class SceneDef : ScriptableObject
    {
        public string cachedName;
    }

    public enum CostTypeIndex
    {
        Money,
        BossItem,
    }

    public class PurchaseInteraction : MonoBehaviour
    {
        public string displayNameToken;
        public int cost;
        public CostTypeIndex costType;
        public bool automaticallyScaleCostWithDifficulty;
        public bool shouldProximityHighlight;
        public bool setUnavailableOnTeleporterActivated;

        /// <summary>
        /// Runs through the added hooks; the game's own answer is to show every interactable.
        /// </summary>
        public bool ShouldShowOnScanner() => On.RoR2.PurchaseInteraction.Run(this, self => true);
    }

    public class FlickerLight : MonoBehaviour
    {
    }

    public class SpawnCard : ScriptableObject
    {
    }

    public class DirectorCard
    {
        public SpawnCard spawnCard;
        public int selectionWeight;
    }

    public class WeightedSelection<T>
    {
        public struct ChoiceInfo
        {
            public T value;
            public float weight;
        }

        public ChoiceInfo[] choices = new ChoiceInfo[0];

        public int Count => choices.Length;

        public void AddChoice(T value, float weight)
        {
            Array.Resize(ref choices, choices.Length + 1);
            choices[choices.Length - 1] = new ChoiceInfo { value = value, weight = weight };
        }
    }

    public class SceneDirector : MonoBehaviour
    {
        /// <summary>
        /// The stage's interactable cards, given by the host.
        /// </summary>
        public List<DirectorCard> interactableCards = new List<DirectorCard>();

        public WeightedSelection<DirectorCard> GenerateInteractableCardSelection() => On.RoR2.SceneDirector.Run(this, self =>
        {
            var selection = new WeightedSelection<DirectorCard>();
            foreach (var card in self.interactableCards)
            {
                selection.AddChoice(card, card.selectionWeight);
            }
            return selection;
        });
    }

    public class Interactor : MonoBehaviour
    {
    }

    public class RadiotowerTerminal : MonoBehaviour
    {
        /// <summary>
        /// Runs through the added hooks; the game's own unlock (a logbook entry) is not rebuilt.
        /// </summary>
        public void GrantUnlock(Interactor interactor) => On.RoR2.RadiotowerTerminal.Run(this, interactor, (self, activator) => { });
    }

    public class ChestRevealer : MonoBehaviour
    {
        public float radius;
    }

    public static class LegacyResourcesAPI
    {
        public static T Load<T>(string path) where T : UnityEngine.Object => GameAssets.Load<T>(path);
    }

    /// <summary>
    /// The game's assets that the plug-in loads, each built once, so that every load of a key
    /// hands out the same shared prefab.
    /// </summary>
    internal static class GameAssets
    {
        private static readonly Dictionary<string, GameObject> Loaded = new Dictionary<string, GameObject>();

        private static readonly Dictionary<string, Func<GameObject>> Builders = new Dictionary<string, Func<GameObject>>
        {
            [RoR2_Base_RadarTower.RadarTower_prefab] = RadarTower,
            [RoR2_Base_blackbeach.mdlBBBoulderMediumFlat1_prefab] = () => new GameObject("mdlBBBoulderMediumFlat1"),
            ["Prefabs/NetworkedObjects/ChestScanner"] = () =>
            {
                var scanner = new GameObject("ChestScanner");
                scanner.AddComponent<ChestRevealer>();
                return scanner;
            },
        };

        internal static T Load<T>(string key) where T : UnityEngine.Object
        {
            if (!Loaded.TryGetValue(key, out var asset))
            {
                Loaded[key] = asset = Builders[key]();
            }
            return (T)(UnityEngine.Object)asset;
        }

        private static GameObject RadarTower()
        {
            var tower = new GameObject("RadarTower");
            var purchase = tower.AddComponent<PurchaseInteraction>();
            purchase.displayNameToken = "RADIOTOWER_NAME";
            purchase.cost = 25;
            purchase.costType = CostTypeIndex.Money;
            purchase.automaticallyScaleCostWithDifficulty = true;
            purchase.shouldProximityHighlight = true;
            purchase.setUnavailableOnTeleporterActivated = true;
            tower.AddComponent<RadiotowerTerminal>();
            var model = new GameObject("mdlRadar");
            tower.transform.Add(model);
            var sparks = new GameObject("Sparks");
            sparks.AddComponent<ParticleSystem>();
            sparks.AddComponent<ParticleSystemRenderer>();
            model.transform.Add(sparks);
            var light = new GameObject("Point Light");
            light.AddComponent<Light>();
            light.AddComponent<FlickerLight>();
            sparks.transform.Add(light);
            return tower;
        }
    }
}
