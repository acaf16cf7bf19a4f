/// <summary>
/// One source of random numbers. RNGManager holds one for its current mode.
/// </summary>
public interface IRNGProvider
{
    int NextInt(int minInclusive, int maxExclusive);
    float NextFloat();
    bool RollChance(float probability);
    void Reseed(int seed);
}
