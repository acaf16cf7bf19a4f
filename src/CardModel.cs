using System.Collections.Generic;

/// <summary>
/// A card template or a copy of one. CardLibrary.Clone copies these fields one by one.
/// </summary>
public class CardModel
{
    public string ID;
    public string Name;
    public string Description;
    public int Cost;
    public CardType Type;
    public CardRarity Rarity;
    public CardSet Set;
    public List<CombatAction> Actions;
}

/// <summary>
/// One step of a card, as data only. Fields a card leaves unset keep their defaults.
/// </summary>
public class CombatAction
{
    public ActionType Type;
    public int Value;
    public TargetType Target;
    public StatusType Status;
    public StatusType SourceStatus;
}

public enum CardType { Attack, Skill, Power }

public enum CardRarity { Common, Rare }

public enum CardSet { Starter, Neutral, Berserk, Defender, Fire }

public enum ActionType
{
    Attack,
    AttackAll,
    Defend,
    GainEnergy,
    DrawCard,
    ApplyStatus,
    RemoveAllStatuses,
    ShieldBash,
    HealFromStatus
}

public enum TargetType { Self, Enemy, AllEnemies, Everyone }

public enum StatusType { Strength, Dexterity, Vulnerable, Burn }
