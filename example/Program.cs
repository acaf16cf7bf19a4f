using System;
using UnityEngine;

// Does the engine's part for one map stop: starts RNGManager and RunData on a GameObject, sets
// the inspector's values from the command line and prints the card offer.
if (args.Length < 6)
{
    Console.WriteLine("usage: <mode> <seed> <row> <column> <source> <treasureSet> [card IDs...]");
    return 1;
}

var host = new GameObject();
var rng = host.AddComponent<RNGManager>();
host.AddComponent<RunData>();

rng.Seed = int.Parse(args[1]);
rng.SetProvider(Enum.Parse<RNGManager.Mode>(args[0]));

var node = new MapNode
{
    RowIndex = int.Parse(args[2]),
    ColumnIndex = int.Parse(args[3]),
    TreasureSet = Enum.Parse<CardSet>(args[5])
};

// Further arguments are cards the run's deck has gained; an unknown ID throws.
for (int i = 6; i < args.Length; i++)
    RunData.Instance.Deck.Add(CardLibrary.Create(args[i]));

foreach (var card in RewardGenerator.GenerateRewards(node, Enum.Parse<RewardSource>(args[4])))
    Console.WriteLine($"{card.ID}: {card.Name} ({card.Set}, {card.Rarity}, cost {card.Cost}) - {card.Description}");
return 0;
