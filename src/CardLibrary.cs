/*
 * Holds a fixed catalogue of card templates keyed by ID and hands out copies of them. The static
 * constructor fills the dictionary once, set by set, through Add. After that, Create and
 * CreateStartingDeck return fresh CardModel objects built by Clone. GetRewardPool and GetBySet
 * expose the stored templates themselves for filtering. A caller that needs a card of its own
 * passes the template's ID back to Create, as the reward code does, rather than keeping the
 * template.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class CardLibrary
{
    /// <summary>
    /// Template store keyed by card ID. It is filled only by Add during the static constructor, and
    /// every other member reads from it.
    /// </summary>
    private static Dictionary<string, CardModel> cards;

    /// <summary>
    /// Runs once, before the first use of any member, so every lookup sees the full catalogue.
    /// </summary>
    static CardLibrary()
    {
        cards = new Dictionary<string, CardModel>();

        // Register order matters only when an ID repeats. Add overwrites, so a card registered in
        // a later set would replace an earlier one with the same ID.
        RegisterStarterCards();
        RegisterNeutralCards();
        RegisterBerserkCards();
        RegisterDefenderCards();
        RegisterFireCards();
    }

    /// <summary>
    /// Looks up the template and returns a copy, so a caller may change cost or actions on its card
    /// without affecting later copies. An ID not in the catalogue throws KeyNotFoundException from
    /// the dictionary indexer. IDs are case-sensitive: "Strike" fails where "STRIKE" works.
    /// </summary>
    public static CardModel Create(string id)
    {
        return Clone(cards[id]);
    }

    public static List<CardModel> CreateStartingDeck()
    {
        // Eight cards, four STRIKE and four DEFEND. Each comes from its own Create call, so no two
        // deck entries share one object.
        return new List<CardModel>
        {
            Create("STRIKE"),
            Create("STRIKE"),
            Create("STRIKE"),
            Create("DEFEND"),
            Create("DEFEND"),
            Create("DEFEND"),
            Create("STRIKE"),
            Create("DEFEND"),
        };
    }

    /// <summary>
    /// Copies each field by hand, so a field added to CardModel must be added here too, or copies
    /// will carry that field's default. Actions becomes a new list holding the template's entries,
    /// so adding or removing actions on a copy leaves the template's list as it was.
    /// </summary>
    private static CardModel Clone(CardModel original)
    {
        return new CardModel
        {
            ID = original.ID,
            Name = original.Name,
            Description = original.Description,
            Cost = original.Cost,
            Type = original.Type,
            Rarity = original.Rarity,
            Set = original.Set,
            Actions = new List<CombatAction>(original.Actions)
        };
    }

    /// <summary>
    /// Uses indexer assignment rather than Dictionary.Add, so a duplicate ID replaces the earlier
    /// template instead of throwing.
    /// </summary>
    private static void Add(CardModel card)
    {
        cards[card.ID] = card;
    }

    /// <summary>
    /// Returns every non-Starter template, so STRIKE and DEFEND never appear as rewards. The query
    /// is lazy and yields the stored templates, not copies. RewardGenerator materializes it with
    /// ToList and clones its picks through Create.
    /// </summary>
    public static IEnumerable<CardModel> GetRewardPool()
    {
        return cards.Values
            .Where(c => c.Set != CardSet.Starter);
    }

    public static IEnumerable<CardModel> GetBySet(CardSet set)
    {
        // Lazy filter over the templates of one set. A set with no registered cards yields an
        // empty sequence, and calling First() on that would throw.
        return cards.Values.Where(c => c.Set == set);
    }

    // COMBAT CARDS

    private static void RegisterStarterCards()
    {
        // Starter cards carry Set Starter, which is exactly the set GetRewardPool leaves out.
        Add(new CardModel
        {
            ID = "STRIKE",
            Name = "Strike",
            Description = "Deal 6 damage.",
            Cost = 1,
            Type = CardType.Attack,
            Rarity = CardRarity.Common,
            Set = CardSet.Starter,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // One Attack action of 6 aimed at a single enemy through TargetType.Enemy. The
                    // Description text is separate data and is not derived from these values.
                    Type = ActionType.Attack,
                    Value = 6,
                    Target = TargetType.Enemy
                }
            }
        });

        Add(new CardModel
        {
            ID = "DEFEND",
            Name = "Defend",
            Description = "Gain 5 block.",
            Cost = 1,
            Type = CardType.Skill,
            Rarity = CardRarity.Common,
            Set = CardSet.Starter,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // No Target is set, so this action keeps CombatAction's default Target. Every
                    // Defend, GainEnergy and DrawCard action in the catalogue follows the same
                    // pattern.
                    Type = ActionType.Defend,
                    Value = 5,
                }
            }
        });
    }

    /// <summary>
    /// Neutral cards enter the reward pool, but the controlled reward mode drops them when it
    /// gathers the sets present in the deck.
    /// </summary>
    private static void RegisterNeutralCards()
    {
        Add(new CardModel
        {
            ID = "STRONGSTRIKE",
            Name = "Strong Strike",
            Description = "Deal 10 damage.",
            Cost = 1,
            Type = CardType.Attack,
            Rarity = CardRarity.Common,
            Set = CardSet.Neutral,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // Same shape as STRIKE, with Value 10 instead of 6 at the same cost of 1.
                    Type = ActionType.Attack,
                    Value = 10,
                    Target = TargetType.Enemy
                }
            }
        }
        );

        Add(new CardModel
        {
            ID = "STRONGDEFENCE",
            Name = "Strong Defence",
            Description = "Gain 8 block.",
            Cost = 1,
            Type = CardType.Skill,
            Rarity = CardRarity.Common,
            Set = CardSet.Neutral,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // Block of 8 against DEFEND's 5, both at cost 1.
                    Type = ActionType.Defend,
                    Value = 8,
                }
            }
        });

        // Cost 0 with GainEnergy 1, so playing it leaves energy one higher than before.
        Add(new CardModel 
        {
            ID = "RESPITE",
            Name = "Respite",
            Description = "Gain 1 energy.",
            Cost = 0,
            Type = CardType.Skill,
            Rarity = CardRarity.Common,
            Set = CardSet.Neutral,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    Type = ActionType.GainEnergy,
                    Value = 1
                }
            }
        });

        Add(new CardModel
        {
            ID = "DASH",
            Name = "Dash",
            Description = "Draw 3 cards.",
            Cost = 1,
            Type = CardType.Skill,
            Rarity = CardRarity.Common,
            Set = CardSet.Neutral,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // On a DrawCard action, Value is the number of cards to draw, here 3.
                    Type = ActionType.DrawCard,
                    Value = 3
                }
            }
        });

        Add(new CardModel 
        {
            ID = "PURIFY",
            Name = "Purify",
            Description = "Cleanse all status effects on self.",
            Cost = 1,
            Type = CardType.Power,
            Rarity = CardRarity.Common,
            Set = CardSet.Neutral,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // RemoveAllStatuses uses no Value; only the Target, Self, decides whose
                    // statuses are removed.
                    Type = ActionType.RemoveAllStatuses,
                    Target = TargetType.Self
                }
            }
        });

        // Marked Rare, which is the value the reward code checks before letting a card into an
        // offer. At cost 0 with GainEnergy 3, it nets 3 energy.
        Add(new CardModel
        {
            ID = "LONGREST",
            Name = "Long Rest",
            Description = "Gain 3 energy.",
            Cost = 0,
            Type = CardType.Skill,
            Rarity = CardRarity.Rare,
            Set = CardSet.Neutral,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    Type = ActionType.GainEnergy,
                    Value = 3
                }
            }
        });

        Add(new CardModel
        {
            ID = "SPRINT",
            Name = "Sprint",
            Description = "Draw 5 cards.",
            Cost = 1,
            Type = CardType.Skill,
            Rarity = CardRarity.Rare,
            Set = CardSet.Neutral,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // Draws 5, the rare counterpart of DASH's 3 at the same cost.
                    Type = ActionType.DrawCard,
                    Value = 5
                }
            }
        });
    }

    /// <summary>
    /// Berserk cards. This Set value is one the controlled reward mode can pick for its first slot
    /// once a Berserk card is in the deck.
    /// </summary>
    private static void RegisterBerserkCards()
    {
        Add(new CardModel
        {
            ID = "DOUBLESLASH",
            Name = "Double Slash",
            Description = "Deal 4 damage 2 times.",
            Cost = 1,
            Type = CardType.Attack,
            Rarity = CardRarity.Common,
            Set = CardSet.Berserk,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // Each hit is its own entry in Actions, so 2 × 4 = 8 damage is written as two
                    // Attack entries of 4.
                    Type = ActionType.Attack,
                    Value = 4,
                    Target = TargetType.Enemy
                },
                new CombatAction {
                    Type = ActionType.Attack,
                    Value = 4,
                    Target = TargetType.Enemy
                }
            }
        });

        Add(new CardModel
        {
            ID = "MULTISTRIKE",
            Name = "Multistrike",
            Description = "Deal 3 damage 3 times.",
            Cost = 2,
            Type = CardType.Attack,
            Rarity = CardRarity.Common,
            Set = CardSet.Berserk,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // Three Attack entries of 3, 9 damage in all, for cost 2.
                    Type = ActionType.Attack,
                    Value = 3,
                    Target = TargetType.Enemy
                },
                new CombatAction {
                    Type = ActionType.Attack,
                    Value = 3,
                    Target = TargetType.Enemy
                },
                new CombatAction {
                    Type = ActionType.Attack,
                    Value = 3,
                    Target = TargetType.Enemy
                }
            }
        });

        Add(new CardModel 
        {
            ID = "CLEAVE",
            Name = "Cleave",
            Description = "Deal 6 damage to all enemies.",
            Cost = 2,
            Type = CardType.Attack,
            Rarity = CardRarity.Common,
            Set = CardSet.Berserk,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // AttackAll sets no Target; the action type itself covers every enemy.
                    Type = ActionType.AttackAll,
                    Value = 6
                }
            }
        });

        Add(new CardModel
        {
            ID = "INNERSTRENGTH",
            Name = "Inner Strength",
            Description = "Gain 3 strength.",
            Cost = 1,
            Type = CardType.Power,
            Rarity = CardRarity.Common,
            Set = CardSet.Berserk,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // ApplyStatus reads Status for which effect, Value for the amount and Target
                    // for who receives it. Here that is 3 Strength on Self.
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Strength,
                    Value = 3,
                    Target = TargetType.Self
                }
            }
        });

        Add(new CardModel
        {
            ID = "BLOODLUST",
            Name = "Bloodlust",
            Description = "Gain 5 strength and vulnerable.",
            Cost = 0,
            Type = CardType.Power,
            Rarity = CardRarity.Common,
            Set = CardSet.Berserk,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // The two ApplyStatus entries run in list order: 5 Strength first, then 1
                    // Vulnerable, both on Self.
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Strength,
                    Value = 5,
                    Target = TargetType.Self
                },
                new CombatAction
                {
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Vulnerable,
                    Value = 1,
                    Target = TargetType.Self
                }
            }
        });


        Add(new CardModel
        {
            ID = "EAGLEEYE",
            Name = "Eagle Eye",
            Description = "All enemies gain vulnerable.",
            Cost = 2,
            Type = CardType.Power,
            Rarity = CardRarity.Rare,
            Set = CardSet.Berserk,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // TargetType.AllEnemies spreads one ApplyStatus over every enemy. AttackAll,
                    // by contrast, names the spread in its action type.
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Vulnerable,
                    Value = 1,
                    Target = TargetType.AllEnemies
                }
            }
        });

        Add(new CardModel
        {
            ID = "BLADESTORM",
            Name = "Blade Storm",
            Description = "Deal 6 damage to all enemies 2 times.",
            Cost = 2,
            Type = CardType.Attack,
            Rarity = CardRarity.Rare,
            Set = CardSet.Berserk,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // Two AttackAll entries of 6, so each enemy is hit with 6 twice, 12 in all.
                    Type = ActionType.AttackAll,
                    Value = 6,
                },
                new CombatAction {
                    Type = ActionType.AttackAll,
                    Value = 6,
                }
            }
        });   
    }

    /// <summary>
    /// Defender cards mix damage with block and Dexterity.
    /// </summary>
    private static void RegisterDefenderCards()
    {
        Add(new CardModel
        {
            ID = "BESTDEFENCE",
            Name = "Best Defence",
            Description = "Deal 6 damage, gain 6 block.",
            Cost = 1,
            Type = CardType.Attack,
            Rarity = CardRarity.Common,
            Set = CardSet.Defender,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // Attack then Defend, in that order, each with Value 6.
                    Type = ActionType.Attack,
                    Value = 6,
                    Target = TargetType.Enemy
                },
                new CombatAction
                {
                    Type = ActionType.Defend,
                    Value = 6,
                }
            }
        });

        Add(new CardModel
        {
            ID = "HITANDDODGE",
            Name = "Hit and Dodge",
            Description = "Deal 4 damage, gain 2 dexterity",
            Cost = 0,
            Type = CardType.Attack,
            Rarity = CardRarity.Common,
            Set = CardSet.Defender,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // At cost 0, deals 4 to one enemy, then puts 2 Dexterity on Self.
                    Type = ActionType.Attack,
                    Value = 4,
                    Target = TargetType.Enemy
                },
                new CombatAction {
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Dexterity,
                    Value = 2,
                    Target = TargetType.Self
                }
            }
        });

        // The ID is spelled REINFORCMENT, so any lookup through Create must use that exact string.
        Add(new CardModel
        {
            ID = "REINFORCMENT",
            Name = "Reinforcement",
            Description = "Gain 2 dexterity, draw 1 card.",
            Cost = 1,
            Type = CardType.Power,
            Rarity = CardRarity.Common,
            Set = CardSet.Defender,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // Dexterity 2 on Self, then a DrawCard of 1, in list order.
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Dexterity,
                    Value = 2,
                    Target = TargetType.Self
                },
                new CombatAction {
                    Type = ActionType.DrawCard,
                    Value = 1
                }
            }
        });

        Add(new CardModel
        {
            ID = "SMALLWALL",
            Name = "Small Wall",
            Description = "Gain 2 block 4 times.",
            Cost = 2,
            Type = CardType.Skill,
            Rarity = CardRarity.Common,
            Set = CardSet.Defender,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // Four Defend entries of 2, 8 block in all, listed one per gain like the
                    // multi-hit attacks.
                    Type = ActionType.Defend,
                    Value = 2
                },
                new CombatAction {
                    Type = ActionType.Defend,
                    Value = 2
                },
                new CombatAction {
                    Type = ActionType.Defend,
                    Value = 2
                },
                new CombatAction {
                    Type = ActionType.Defend,
                    Value = 2
                }
            }
        });

        Add(new CardModel
        {
            ID = "SHIELDBASH",
            Name = "Shield Bash",
            Description = "Deal damage equal to your current block.",
            Cost = 1,
            Type = CardType.Attack,
            Rarity = CardRarity.Common,
            Set = CardSet.Defender,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // ShieldBash sets no Value, so the amount is not stored on this entry; the
                    // action type alone defines it.
                    Type = ActionType.ShieldBash,
                    Target = TargetType.Enemy
                }
            }
        });

        Add(new CardModel
        {
            ID = "IMMOVABLESTANCE",
            Name = "Immovable Stance",
            Description = "Gain 4 dexterity, restore 1 energy.",
            Cost = 0,
            Type = CardType.Power,
            Rarity = CardRarity.Rare,
            Set = CardSet.Defender,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // Dexterity 4 first, then GainEnergy 1. At cost 0, playing it leaves energy
                    // one higher.
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Dexterity,
                    Value = 4,
                    Target = TargetType.Self
                },
                new CombatAction {
                    Type = ActionType.GainEnergy,
                    Value = 1
                }
            }
        });

        Add(new CardModel 
        {
            ID = "STONESKIN",
            Name = "Stone Skin",
            Description = "Gain 30 block.",
            Cost = 3,
            Type = CardType.Skill,
            Rarity = CardRarity.Rare,
            Set = CardSet.Defender,
            Actions = new List<CombatAction>
            {
                new CombatAction
                {
                    // The catalogue's only cost-3 card: a single Defend with Value 30.
                    Type = ActionType.Defend,
                    Value = 30
                }
            }
        });
    }

    /// <summary>
    /// Fire cards centre on the Burn status, aimed at one enemy, all enemies, self or everyone
    /// through the Target field.
    /// </summary>
    private static void RegisterFireCards() 
    {
        Add(new CardModel
        {
            ID = "FIRESLASH",
            Name = "Fire Slash",
            Description = "Deal 3 damage, inflict 3 burn.",
            Cost = 1,
            Type = CardType.Attack,
            Rarity = CardRarity.Common,
            Set = CardSet.Fire,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // Attack 3 first, then Burn 3, both on TargetType.Enemy.
                    Type = ActionType.Attack,
                    Value = 3,
                    Target = TargetType.Enemy,
                },
                new CombatAction {
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Burn,
                    Value = 3,
                    Target = TargetType.Enemy
                }
            }
        });

        Add(new CardModel
        {
            ID = "FIREWALL",
            Name = "Fire Wall",
            Description = "Gain 3 block, inflict 2 burn to all enemies.",
            Cost = 1,
            Type = CardType.Skill,
            Rarity = CardRarity.Common,
            Set = CardSet.Fire,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // Defend 3 has no Target, while the Burn 2 that follows is aimed at
                    // AllEnemies.
                    Type = ActionType.Defend,
                    Value = 3
                },
                new CombatAction {
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Burn,
                    Value = 2,
                    Target = TargetType.AllEnemies
                }
            }
        });

        Add(new CardModel
        {
            ID = "FIREBALL",
            Name = "Fire Ball",
            Description = "Inflict 3 burn to all enemies.",
            Cost = 2,
            Type = CardType.Skill,
            Rarity = CardRarity.Common,
            Set = CardSet.Fire,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // A single ApplyStatus of Burn 3 on AllEnemies, with no direct damage.
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Burn,
                    Value = 3,
                    Target = TargetType.AllEnemies
                }
            }
        });

        Add(new CardModel
        {
            ID = "FROMTHEASHES",
            Name = "From The Ashes",
            Description = "Restore hp equal to burn on self, cleanse burn on self.",
            Cost = 1,
            Type = CardType.Skill,
            Rarity = CardRarity.Common,
            Set = CardSet.Fire,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // HealFromStatus reads SourceStatus rather than Status and sets no Value, so
                    // the heal amount is not stored on the card.
                    Type = ActionType.HealFromStatus,
                    SourceStatus = StatusType.Burn,
                    Target = TargetType.Self
                },
            }
        });

        Add(new CardModel
        {
            ID = "SPARKDASH",
            Name = "Spark Dash",
            Description = "Draw 3 cards, gain 3 burn.",
            Cost = 0,
            Type = CardType.Skill,
            Rarity = CardRarity.Common,
            Set = CardSet.Fire,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // The draw runs before the self-Burn, following list order.
                    Type = ActionType.DrawCard,
                    Value = 3
                },
                new CombatAction {
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Burn,
                    Value = 3,
                    Target = TargetType.Self
                }
            }
        });

        Add(new CardModel
        {
            ID = "FUELTHEFLAME",
            Name = "Fuel The Flame",
            Description = "Double amount of burn on the enemy.",
            Cost = 2,
            Type = CardType.Attack,
            Rarity = CardRarity.Rare,
            Set = CardSet.Fire,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Burn,
                    Value = 0,
                    Target = TargetType.Enemy
                }
            }
        });

        Add(new CardModel
        {
            ID = "PHOENIXFORM",
            Name = "Phoenix Form",
            Description = "Inflict 10 burn to EVERYONE.",
            Cost = 0,
            Type = CardType.Attack,
            Rarity = CardRarity.Rare,
            Set = CardSet.Fire,
            Actions = new List<CombatAction>
            {
                new CombatAction {
                    // TargetType.Everyone is a separate target value from AllEnemies; it carries
                    // Burn 10.
                    Type = ActionType.ApplyStatus,
                    Status = StatusType.Burn,
                    Value = 10,
                    Target = TargetType.Everyone
                }
            }
        });
    }

}
