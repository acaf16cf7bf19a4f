/*
 * Two helpers that draw from an RNGManager: a weighted pick and an in-place Fisher–Yates shuffle.
 */
using System;
using System.Collections.Generic;

public static class RNGUtils
{
    public static T ChoiceWeighted<T>(RNGManager rngManager, IList<T> choices, IList<float> weights)
    {
        if (choices == null || weights == null || choices.Count != weights.Count)
            throw new ArgumentException("choices and weights must be same length");

        float sum = 0;
        for (int i = 0; i < weights.Count; i++) sum += weights[i];

        // Maps one float in [0,1) onto the running totals. With weights 1 and 3, the sum is 4; a
        // roll of 0.5 gives pick 2, which is past the first total of 1 and within 4, so the second
        // choice wins.
        float pick = rngManager.NextFloat() * sum;
        float accum = 0f;

        for (int i = 0; i < weights.Count; i++)
        {
            accum += weights[i];
            if (pick <= accum)
                return choices[i];
        }

        // Fallback for when pick exceeds every running total, which float rounding can cause.
        return choices[choices.Count - 1];
    }

    public static void Shuffle<T>(RNGManager rngManager, IList<T> list)
    {
        for (int i = list.Count - 1; i > 0; i--)
        {
            // j ranges from 0 to i inclusive, so an element may stay in place; this keeps every
            // ordering equally likely.
            int j = rngManager.NextInt(0, i + 1);
            (list[i], list[j]) = (list[j], list[i]);
        }
    }
}
