/*
 * Tests card copying, starting decks, the random number manager and reward offers. Host starts the
 * one RNGManager or reuses it, then sets its mode and seed. Offer also builds a map stop and asks
 * RewardGenerator for its cards. Generating rewards changes the manager's seed, so every test sets
 * its own seed before it draws anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// RNGManager.Instance is set once per process and RewardGenerator keeps its pity in a static,
// so the tests run one at a time and each sets its own mode and seed.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    /// <summary>
    /// Starts the manager once, as the engine does, then sets the inspector's values.
    /// </summary>
    public static RNGManager Manager(RNGManager.Mode mode, int seed)
    {
        // AddComponent runs Awake at once. That is what fills Instance, so after the first call
        // every later call reuses that object.
        var rng = RNGManager.Instance ?? new GameObject().AddComponent<RNGManager>();
        rng.Seed = seed;
        rng.SetProvider(mode);
        return rng;
    }

    public static List<CardModel> Offer(RNGManager.Mode mode, int row, RewardSource source = RewardSource.Combat,
        CardSet treasureSet = CardSet.Neutral)
    {
        // The seed is reset to 42 on every offer, so two offers for the same row and source start
        // from the same seed.
        Manager(mode, 42);
        return RewardGenerator.GenerateRewards(new MapNode { RowIndex = row, ColumnIndex = 1, TreasureSet = treasureSet }, source);
    }
}

public class CardLibraryTests
{
    [Fact]
    public void CreateGivesAnIndependentCopyAndThrowsForAnUnknownId()
    {
        // Changing one created card must leave the template alone. The next Create should still
        // give cost 1 and two actions.
        var card = CardLibrary.Create("DOUBLESLASH");
        card.Cost = 5;
        card.Actions.Clear();

        var next = CardLibrary.Create("DOUBLESLASH");
        Assert.Equal(1, next.Cost);
        Assert.Equal(2, next.Actions.Count);
        Assert.Throws<KeyNotFoundException>(() => CardLibrary.Create("NOPE"));
    }

    [Fact]
    public void StartedRunHasFourStrikesAndFourDefendsAsSeparateCards()
    {
        // AddComponent runs RunData.Awake, which builds the starting deck and points Instance at
        // this new object.
        var deck = new GameObject().AddComponent<RunData>().Deck;

        Assert.Same(RunData.Instance.Deck, deck);
        Assert.Equal(4, deck.Count(c => c.ID == "STRIKE"));
        Assert.Equal(4, deck.Count(c => c.ID == "DEFEND"));
        // CardModel keeps reference equality, so Distinct counts separate objects. A result of 8
        // shows that no two deck entries are the same instance.
        Assert.Equal(8, deck.Distinct().Count());
    }

    [Fact]
    public void RewardPoolHoldsRaresButNoStarterAndGetBySetGivesOnlyThatSet()
    {
        var pool = CardLibrary.GetRewardPool().ToList();
        Assert.DoesNotContain(pool, c => c.Set == CardSet.Starter);
        Assert.Contains(pool, c => c.Rarity == CardRarity.Rare);

        var fire = CardLibrary.GetBySet(CardSet.Fire).ToList();
        Assert.NotEmpty(fire);
        Assert.All(fire, c => Assert.Equal(CardSet.Fire, c.Set));
    }
}

public class RNGTests
{
    [Fact]
    public void FirstManagerStaysInstanceAndDeterministicModeReplaysASeed()
    {
        var rng = Host.Manager(RNGManager.Mode.Deterministic, 3);
        new GameObject().AddComponent<RNGManager>();
        Assert.Same(rng, RNGManager.Instance);

        // The string mixes every kind of call in a fixed order, so a replay has to match the whole
        // sequence, not just one method.
        Func<string> rolls = () => $"{rng.NextInt(0, 1000)} {rng.NextFloat()} {rng.RollChance(0.5f)} {rng.NextInt(0, 1000)}";
        rng.Reseed(9);
        var first = rolls();
        rng.Reseed(9);
        Assert.Equal(first, rolls());

        Assert.Contains(rng.ChoiceWeighted(new[] { "a", "b" }, new[] { 1f, 3f }), new[] { "a", "b" });
    }

    [Fact]
    public void WeightedChoiceRejectsUnequalListsAndNeverPicksATrailingZeroWeight()
    {
        var rng = Host.Manager(RNGManager.Mode.Deterministic, 5);
        Assert.Throws<ArgumentException>(() => RNGUtils.ChoiceWeighted(rng, new[] { "a", "b" }, new[] { 1f }));

        // Two hundred draws give the zero-weight last entry many chances to show up wrongly.
        for (int i = 0; i < 200; i++)
            Assert.NotEqual("c", RNGUtils.ChoiceWeighted(rng, new[] { "a", "b", "c" }, new[] { 1f, 1f, 0f }));
    }

    [Fact]
    public void ShuffleKeepsEveryItem()
    {
        var rng = Host.Manager(RNGManager.Mode.Deterministic, 5);
        var list = Enumerable.Range(0, 20).ToList();

        RNGUtils.Shuffle(rng, list);

        Assert.Equal(Enumerable.Range(0, 20), list.OrderBy(i => i));
    }

    [Fact]
    public void ControlledChanceGrowsByTwoPercentPerMissResetsOnAHitAndReseedReplaysIt()
    {
        var rng = Host.Manager(RNGManager.Mode.Controlled, 11);
        // The second round reseeds and must get the same results. That shows Reseed also clears
        // the miss count left by the first round.
        for (int round = 0; round < 2; round++)
        {
            rng.Reseed(11);
            // The expected rolls come from a System.Random with the same seed. The test asks for
            // chance 0, so only the miss bonus of fails × 0.02 can give a hit. After five misses
            // the chance is 0.10, and it drops back to 0 after a hit.
            var reference = new System.Random(11);
            int fails = 0, hits = 0;
            for (int i = 0; i < 100; i++)
            {
                bool expected = (float)reference.NextDouble() < fails * 0.02f;
                Assert.Equal(expected, rng.RollChance(0f));
                fails = expected ? 0 : fails + 1;
                if (expected) hits++;
            }
            // More than one hit shows the chance climbs again after a reset.
            Assert.True(hits > 1);
        }
    }
}

public class RewardGeneratorTests
{
    [Fact]
    public void TreasureOffersThreeDifferentCardsOfTheNodesSetInEveryMode()
    {
        // Every mode is checked, because a treasure offer is meant to ignore the mode.
        foreach (RNGManager.Mode mode in Enum.GetValues(typeof(RNGManager.Mode)))
        {
            var offer = Host.Offer(mode, 1, RewardSource.Treasure, CardSet.Defender);

            Assert.Equal(3, offer.Select(c => c.ID).Distinct().Count());
            Assert.All(offer, c => Assert.Equal(CardSet.Defender, c.Set));
        }
    }

    [Fact]
    public void DeterministicOfferFollowsTheRowAndFallsBackToTheLastTrio()
    {
        // Row 0 gives the first fixed trio, and row 3 gives the last trio.
        Assert.Equal(new[] { "DOUBLESLASH", "HITANDDODGE", "FIRESLASH" },
            Host.Offer(RNGManager.Mode.Deterministic, 0).Select(c => c.ID));
        Assert.Equal(new[] { "RESPITE", "DASH", "PURIFY" },
            Host.Offer(RNGManager.Mode.Deterministic, 3).Select(c => c.ID));
    }

    [Fact]
    public void FullRandomOffersThreeDifferentCardsAndNoStarter()
    {
        var offer = Host.Offer(RNGManager.Mode.FullRandom, 2);

        Assert.Equal(3, offer.Select(c => c.ID).Distinct().Count());
        Assert.DoesNotContain(offer, c => c.Set == CardSet.Starter);
    }

    [Fact]
    public void ControlledOfferStartsWithTheFirstCommonOfTheDecksSet()
    {
        // A fresh RunData takes over Instance with a new starting deck, so cards added by earlier
        // tests are gone. The added card then decides the deck's set.
        new GameObject().AddComponent<RunData>();
        RunData.Instance.Deck.Add(CardLibrary.Create("FIREBALL"));

        var offer = Host.Offer(RNGManager.Mode.Controlled, 2);

        Assert.Equal(3, offer.Count);
        Assert.Equal("FIRESLASH", offer[0].ID);
    }

    [Fact]
    public void EachStopAddsItsPositionToTheSeed()
    {
        var rng = Host.Manager(RNGManager.Mode.Deterministic, 1000);
        var node = new MapNode { RowIndex = 2, ColumnIndex = 3 };

        // Seed 1000 becomes 1203 and then 1406. Each call adds 203 for this stop on top of the
        // current seed, not the starting one.
        RewardGenerator.GenerateRewards(node, RewardSource.Combat);
        Assert.Equal(1203, rng.Seed);
        RewardGenerator.GenerateRewards(node, RewardSource.Combat);
        Assert.Equal(1406, rng.Seed);
    }

    [Fact]
    public void OfferedCardsAreCopiesNotTemplates()
    {
        var offer = Host.Offer(RNGManager.Mode.Deterministic, 0);
        offer[0].Cost = 9;
        offer[0].Actions.Clear();

        // Offer resets the seed to 42, so this is the same offer as before. Its first card must
        // not show the changes made to the earlier copy.
        var again = Host.Offer(RNGManager.Mode.Deterministic, 0);
        Assert.Equal(1, again[0].Cost);
        Assert.Equal(2, again[0].Actions.Count);
    }
}
