/*
 * Three IRNGProvider implementations sit behind RNGManager. One uses Unity's global generator, one
 * a seeded System.Random, and one a seeded variant whose RollChance raises the odds after each
 * failed roll. Reseed on each one either rebuilds or reinitializes the underlying generator.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ControlledProvider : IRNGProvider {

    private System.Random rng;
    private int seed;
    /// <summary>
    /// Counts misses since the last success under the single key "global", shared by every
    /// RollChance call on this provider.
    /// </summary>
    private Dictionary<string, int> failCounters = new Dictionary<string, int>();

    public ControlledProvider(int seed)
    {
        Reseed(seed);
    }

    public int NextInt(int minInclusive, int maxExclusive)
    {
        return rng.Next(minInclusive, maxExclusive);
    }

    public float NextFloat()
    {
        return (float)rng.NextDouble();
    }

    public bool RollChance(float baseProbability)
    {
        if (!failCounters.ContainsKey("global"))
            failCounters["global"] = 0;
        int fails = failCounters["global"];
        // Each miss adds 0.02, capped at 0.95. For example, base 0.2 after 5 misses gives 0.3, and
        // a success resets the count to 0.
        float adjusted = Math.Min(0.95f, baseProbability + fails * 0.02f);
        Debug.Log("Probability = " + adjusted);
        bool result = NextFloat() < adjusted;
        if (result)
            failCounters["global"] = 0;
        else
            failCounters["global"] = fails + 1;

        return result;
    }

    public void Reseed(int newSeed)
    {
        seed = newSeed;
        rng = new System.Random(seed);
        // Clearing the counters makes a reseed start again from the base probability.
        failCounters.Clear();
    }
}

public class DeterministicProvider : IRNGProvider
{
    private System.Random rng;
    public DeterministicProvider(int seed) { rng = new System.Random(seed); }

    public int NextInt(int minInclusive, int maxExclusive) => rng.Next(minInclusive, maxExclusive);
    public float NextFloat() => (float)rng.NextDouble();
    public bool RollChance(float probability) => NextFloat() < probability;

    public void Reseed(int seed) => rng = new System.Random(seed);
}

public class FullRandomProvider : IRNGProvider
{

    public int NextInt(int minInclusive, int maxExclusive) => UnityEngine.Random.Range(minInclusive, maxExclusive);
    public float NextFloat() => UnityEngine.Random.value;
    public bool RollChance(float probability) => UnityEngine.Random.value < probability;

    /// <summary>
    /// Seeds Unity's global Random, which also affects any other code drawing from it.
    /// </summary>
    public void Reseed(int seed) => UnityEngine.Random.InitState(seed);
}
