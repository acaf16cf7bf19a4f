/// <summary>
/// A map stop. Its position feeds the reward seed, and TreasureSet names the set a treasure offers.
/// </summary>
public class MapNode
{
    public int RowIndex;
    public int ColumnIndex;
    public CardSet TreasureSet;
}

/// <summary>
/// Treasure offers from the node's set whatever the mode; Combat follows RNGManager's mode.
/// </summary>
public enum RewardSource
{
    Combat,
    Treasure
}
