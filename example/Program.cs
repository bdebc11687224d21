// Plays the host: the loader makes the plug-in and calls Awake, then the game starts each stage
// named on the command line, builds its interactable selection, and uses each tower spawned.
using System;
using System.Linq;
using BetterRadarTowers;
using RoR2;
using UnityEngine;
using UnityEngine.Networking;

// The server is turned on before anything else; the tests show that with it off, a started stage
// spawns nothing.
NetworkServer.active = true;
// The plug-in is made a component as the loader would, and Awake runs before any stage starts, so
// its handlers are in place for the first stage.
new GameObject("BepInEx_Manager").AddComponent<BetterRadarTowersPlugin>().Awake();

foreach (var stageName in args)
{
    Console.WriteLine($"Stage {stageName}");
    // Cleared per stage so the list holds only this stage's spawns; its count is used below to
    // split towers from scanners.
    NetworkServer.spawned.Clear();
    var stage = new GameObject("Stage").AddComponent<Stage>();
    stage.sceneDef = new SceneDef { cachedName = stageName };
    // Start raises the global stage-start event at once, so anything spawned for the stage is in
    // NetworkServer.spawned by the next line.
    stage.Start();

    var director = new GameObject("Director").AddComponent<SceneDirector>();
    foreach (var (card, weight) in new[] { ("iscRadarTower", 2), ("iscChest1", 24), ("iscBarrel1", 10) })
    {
        director.interactableCards.Add(new DirectorCard { spawnCard = new SpawnCard { name = card }, selectionWeight = weight });
    }
    // Runs through every hook added to this method; the game's body adds each card with its own
    // weight in list order.
    var selection = director.GenerateInteractableCardSelection();
    for (int i = 0; i < selection.Count; i++)
    {
        Console.WriteLine($"  card {selection.choices[i].value.spawnCard.name}: weight {selection.choices[i].weight}");
    }

    // A snapshot, because GrantUnlock below can append scanners to NetworkServer.spawned while the
    // loop runs.
    var spawned = NetworkServer.spawned.ToList();
    foreach (var obj in spawned)
    {
        Console.WriteLine($"  spawned {obj.name} at {obj.transform.position}, rotation {obj.transform.eulerAngles}");
        if (obj.TryGetComponent<PurchaseInteraction>(out var purchase))
        {
            // The null-conditional steps turn a missing child or component into false instead of
            // an exception.
            var sparks = obj.transform.Find("mdlRadar")?.Find("Sparks");
            Console.WriteLine($"    cost {purchase.cost} {purchase.costType}, scaled with difficulty {purchase.automaticallyScaleCostWithDifficulty}, "
                + $"proximity highlight {purchase.shouldProximityHighlight}, unavailable after teleporter {purchase.setUnavailableOnTeleporterActivated}, "
                + $"shown on scanner {purchase.ShouldShowOnScanner()}, sparks {sparks?.GetComponent<ParticleSystem>() != null}, "
                + $"light {sparks?.Find("Point Light")?.GetComponent<Light>() != null}");
        }
    }
    foreach (var obj in spawned)
    {
        if (obj.TryGetComponent<RadiotowerTerminal>(out var terminal))
        {
            terminal.GrantUnlock(new GameObject("Player").AddComponent<Interactor>());
        }
    }
    // Skipping the snapshot's count leaves only what the GrantUnlock calls spawned.
    foreach (var scanner in NetworkServer.spawned.Skip(spawned.Count))
    {
        Console.WriteLine($"  chest scanner at {scanner.transform.position}, radius {scanner.GetComponent<ChestRevealer>().radius}");
    }
}
