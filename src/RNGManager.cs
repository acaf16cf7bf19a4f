/*
 * Keeps one RNG object that survives scene loads and forwards every roll to a swappable
 * IRNGProvider chosen by Mode. Awake enforces the single instance and builds the provider from the
 * inspector fields, so the roll methods need Awake to have run first. Reseed and SetProvider can
 * change the stream later, and LogRolls writes each result to the console.
 */
using System.Collections.Generic;
using UnityEngine;

public class RNGManager : MonoBehaviour
{
    public static RNGManager Instance { get; private set; }

    public enum Mode
    {
        FullRandom,
        Deterministic,
        Controlled
    }

    [Header("RNG Settings")]
    public Mode CurrentMode = Mode.FullRandom;
    public int Seed = 123456;
    public bool LogRolls = false;

    private IRNGProvider provider;

    void Awake()
    {
        // A second copy destroys its whole GameObject and returns before touching the provider.
        if (Instance == null) Instance = this;
        else { Destroy(gameObject); return; }
        DontDestroyOnLoad(gameObject);

        SetProvider(CurrentMode);
    }

    public void SetProvider(Mode mode)
    {
        CurrentMode = mode;
        switch (mode)
        {
            // Controlled and Deterministic both start from the current Seed, while the default
            // provider ignores it.
            case Mode.Deterministic: provider = new DeterministicProvider(Seed); break;
            case Mode.Controlled:
                provider = new ControlledProvider(Seed);
                break;
            default: provider = new FullRandomProvider(); break;
        }
    }

    public void Reseed(int seed)
    {
        // The stored Seed changes even when the provider is null, so a later SetProvider starts
        // from the new value.
        this.Seed = seed;
        provider?.Reseed(seed);
    }

    public int NextInt(int minInclusive, int maxExclusive)
    {
        var v = provider.NextInt(minInclusive, maxExclusive);
        if (LogRolls) Debug.Log($"RNG NextInt [{minInclusive},{maxExclusive}) => {v}");
        return v;
    }

    public float NextFloat()
    {
        var v = provider.NextFloat();
        if (LogRolls) Debug.Log($"RNG NextFloat => {v}");
        return v;
    }

    public bool RollChance(float p)
    {
        var r = provider.RollChance(p);
        if (LogRolls) Debug.Log($"RNG RollChance({p}) => {r}");
        return r;
    }

    public T ChoiceWeighted<T>(IList<T> choices, IList<float> weights)
    {
        return RNGUtils.ChoiceWeighted(this, choices, weights);
    }
}
