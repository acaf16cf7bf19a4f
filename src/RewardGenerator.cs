/*
 * Builds the cards offered after a map node. GenerateRewards reseeds the shared RNGManager from
 * the node's row and column, then sends treasure nodes to a shuffled pick from one set and other
 * nodes to one of three generators chosen by the RNG mode. Every offered card is a fresh copy from
 * CardLibrary.Create. rarePity is static state carried from one controlled-mode call to the next.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class RewardGenerator 
{
    private const int TREASURE_CARD_AMOUNT = 3;

    /// <summary>
    /// Number of controlled-mode offers in a row with no rare card; each one adds 0.05 to the rare
    /// chance.
    /// </summary>
    private static int rarePity = 0;

    public static List<CardModel> GenerateRewards(MapNode node, RewardSource source) {
        var rng = RNGManager.Instance;

        // Row 2, column 3 gives 203. Different cells give different offsets as long as columns
        // stay below 100.
        int nodeSeed = node.RowIndex * 100 + node.ColumnIndex;
        // Reseed also stores its argument in Seed, so the next node's offset is added to this
        // value rather than to the starting seed.
        rng.Reseed(rng.Seed + nodeSeed);

        if (source == RewardSource.Treasure){
            return GenerateTreasureRewards(node.TreasureSet);
        }

        List<CardModel> result;

        switch(rng.CurrentMode)
        {
            case RNGManager.Mode.Deterministic:
                result = GenerateDeterministic(node);
                break;
            case RNGManager.Mode.Controlled:
                result = GenerateControlled(node, source);
                break;
            default:
                result = GenerateFullRandom(source);
                break;
        }
        return result;
    }

    // DETERMINISTIC MODE FUNCTIONS

    private static List<CardModel> GenerateDeterministic(MapNode node) 
    {
        // Row 3 and any row above 6 fall through to the default offer. The column is not used
        // here.
        return node.RowIndex switch
        {
            0 => Fixed("DOUBLESLASH", "HITANDDODGE", "FIRESLASH"),
            1 => Fixed("MULTISTRIKE", "BESTDEFENCE", "FIREWALL"),
            2 => Fixed("INNERSTRENGTH", "SHIELDBASH", "SPARKDASH"),
            4 => Fixed("CLEAVE", "PURIFY", "FIREBALL"),
            5 => Fixed("RESPITE", "SMALLWALL", "FROMTHEASHES"),
            6 => Fixed("BLOODLUST", "IMMOVABLESTANCE", "FUELTHEFLAME"),
            _ => Fixed("RESPITE", "DASH", "PURIFY")
        };
    }


    // FULL RANDOM MODE FUNCTIONS

    private static List<CardModel> GenerateFullRandom(RewardSource source)
    {
        var rng = RNGManager.Instance;

        List<CardModel> pool = CardLibrary.GetRewardPool().ToList();
        List<CardModel> rewards = new List<CardModel>();

        while (rewards.Count < 3)
        {
            var card = pool[rng.NextInt(0, pool.Count)];

            // A chance is rolled for every candidate, commons included. A rare candidate survives
            // only when the roll comes true.
            bool allowRare = rng.RollChance(0.2f);
            if (card.Rarity == CardRarity.Rare && !allowRare) continue;

            // Duplicates are skipped, so the loop keeps drawing until it holds three different
            // IDs.
            if (!rewards.Any(c => c.ID == card.ID))
                rewards.Add(CardLibrary.Create(card.ID));
        }

        return rewards;
    }

    // CONTROLLED MODE FUNCTIONS

    private static List<CardModel> GenerateControlled(MapNode node, RewardSource source)
    {
        var rng = RNGManager.Instance;

        List<CardModel> pool = CardLibrary.GetRewardPool().ToList();
        List<CardModel> rewards = new List<CardModel>();

        // Starts at 0.1 and grows by 0.05 per rareless offer; after 4 such offers it is 0.3.
        float rareChance = 0.1f + rarePity * 0.05f;

        // GATHERING SETS FROM DECK
        HashSet<CardSet> deckSets = RunData.Instance.Deck
            .Where(c => c.Set != CardSet.Starter && c.Set != CardSet.Neutral)
            .Select(c => c.Set)
            .ToHashSet();

        // GENERATING REWARDS WITH BASIC RARITY CHECK
        while (rewards.Count < 3)
        {
            var candidate = pool[rng.NextInt(0, pool.Count)];

            // Only rare candidates roll here. In Controlled mode, the provider's own fail counter
            // also lifts this chance after misses.
            if (candidate.Rarity == CardRarity.Rare && !rng.RollChance(rareChance))
                continue;

            if (!rewards.Any(c => c.ID == candidate.ID))
                rewards.Add(CardLibrary.Create(candidate.ID));
        }

        // RARITY PITY CHECK
        if (rewards.Any(c => c.Rarity == CardRarity.Rare))
            rarePity = 0;
        else
            rarePity++;
        
        // REPLACE FIRST REWARD WITH A COMMON CARD FROM A RANDOM DECK SET

        if (deckSets.Any())
        {
            // Picks one set uniformly from those present in the deck.
            var randomSet = deckSets.ElementAt(rng.NextInt(0, deckSets.Count));

            // Takes the first common template of that set in dictionary enumeration. Since the
            // catalogue is not modified after startup, this is the same card for a given set on
            // every call.
            var common = CardLibrary.GetBySet(randomSet)
                    .Where(c => c.Rarity == CardRarity.Common)
                    .First()
                    .ID;

            // A common already drawn into slot 1 or 2 gives its place to the replaced card, so
            // the offer stays three different cards.
            int drawn = rewards.FindIndex(c => c.ID == common);
            // For example, with the offer A, B, C and C as the chosen common, C's slot takes A;
            // slot 0 then gets C, giving C, B, A.
            if (drawn > 0) rewards[drawn] = rewards[0];

            // Slot 0 always gets a new copy, even when the common was already there.
            rewards[0] = CardLibrary.Create(common);
        }
       
        return rewards;
    }

    // TREASURE MODE FUNCTIONS
    private static List<CardModel> GenerateTreasureRewards(CardSet set)
    {
        var rng = RNGManager.Instance;

        // Templates of the node's set, shuffled in place. Take returns fewer than three when the
        // set is smaller.
        List<CardModel> pool = CardLibrary.GetBySet(set).ToList();
        RNGUtils.Shuffle(rng, pool);

        return pool
            .Take(TREASURE_CARD_AMOUNT)
            .Select(c => CardLibrary.Create(c.ID))
            .ToList();
    }

    private static List<CardModel> Fixed(params string[] ids)
    {
        var list = new List<CardModel>();
        // Each ID is cloned through Create, which throws on an unknown ID.
        foreach (var id in ids)
            list.Add(CardLibrary.Create(id));
        return list;
    }



}
