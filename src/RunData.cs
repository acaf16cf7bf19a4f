using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's state. Controlled rewards read the deck's sets from Deck.
/// </summary>
public class RunData : MonoBehaviour
{
    public static RunData Instance { get; private set; }

    public List<CardModel> Deck;

    void Awake()
    {
        Instance = this;
        Deck = CardLibrary.CreateStartingDeck();
    }
}
