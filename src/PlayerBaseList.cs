/*
 * Stores card objects in a list and supports appending, building through PlayerFactory, removal
 * and linear lookups by uniqueID or playerID. Filtering goes through a delegate: GetPlayers walks
 * the cards in stored order, applies the predicate and, if asked, a roster test, and copies the
 * matches into a new list. The static Is methods are the predicates CardManager passes in,
 * combining pitcher role, remainRecharter, roster membership and rental status.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerBaseList
{
    public delegate bool dgIsEqualCard(PlayerBase card);

    /// <summary>
    /// The getter returns the live list itself, so changes made through it bypass AddCard and
    /// BuildCard.
    /// </summary>
    public List<PlayerBase> cards
    {
        get ;
        private set ;
    }

    public int cardCount
    {
        get { return cards.Count; }
    }

    public PlayerBase this[int index]
    {
        get { return cards[index]; }
    }

    public PlayerBaseList(int capacity = 50)
    {
        cards = new List<PlayerBase>(Mathf.Max(25, capacity));
    }

    public void Cleanup()
    {
        cards.Clear();
    }

    /// <summary>
    /// A null card is refused with false; duplicates are not checked, so the same card can be added
    /// twice.
    /// </summary>
    public bool AddCard(PlayerBase card)
    {
        if (null == card) {
            return false;
        }

        cards.Add(card);
        return true;
    }

    /// <summary>
    /// The card joins the list before its uniqueID is set, and no check is made for an existing
    /// card with that uniqueID, so FindCard and RemoveCard would reach only the earlier one.
    /// </summary>
    public PlayerBase BuildCard(int uniqueID, int playerID, byte enchant, byte rank)
    {
        PlayerBase card = PlayerFactory.BuildNewCard(playerID, enchant, rank);
        if (null == card) {
            Debug.LogErrorFormat("Invalid Player Data!!! playerID={0} enchant={1} rank={2}", uniqueID, playerID, enchant, rank);
            Debug.DebugBreak();
            return null;
        }

        cards.Add(card);

        card.uniqueID = uniqueID;

        return card;
    }

    /// <summary>
    /// Removes only the first card with this uniqueID and returns it, or returns null when none
    /// matches.
    /// </summary>
    public PlayerBase RemoveCard(int uniqueID)
    {
        for (int ii = 0; ii < cards.Count; ++ii) {
            PlayerBase card = cards[ii];
            if (card.uniqueID == uniqueID) {
                cards.Remove(card);
                return card;
            }
        }

        return null;
    }

    public PlayerBase FindCard(int uniqueID)
    {
        for (int ii = 0; ii < cards.Count ; ++ii) {
            if (cards[ii].uniqueID != uniqueID) {
                continue;
            }
            return cards[ii];
        }
        return null;
    }

    /// <summary>
    /// Several cards can share a playerID, so only the first in stored order is returned.
    /// </summary>
    public PlayerBase FindCard2CardID(int playerID)
    {
        for (int ii = 0; ii < cards.Count ; ++ii) {
            if (cards[ii].playerID != playerID) {
                continue;
            }
            return cards[ii];
        }
        return null;
    }

    public List<PlayerBase> GetPlayers(dgIsEqualCard isEqualCard)
    {
        // Each call makes a new list, so callers such as CardManager can remove entries without
        // changing the stored cards.
        List<PlayerBase> list = new List<PlayerBase>(cards.Count);
        foreach (PlayerBase card in cards) {
            if (isEqualCard(card)) {
                list.Add(card);
            }
        }
        return list;
    }

    public List<PlayerBase> GetPlayers(dgIsEqualCard isEqualCard, int roster, bool isInclude = true)
    {
        List<PlayerBase> list = new List<PlayerBase>(cards.Count);
        foreach (PlayerBase card in cards) {
            if (!isEqualCard(card)) {
                continue;
            }
            // A card is kept only when its membership in this roster equals isInclude; with
            // isInclude false, a pitcher outside roster 2 passes IsPitcher and is kept.
            if (isInclude != card.IsIncludeToRoster(roster)) {
                continue;
            }
            list.Add(card);
        }
        return list;
    }

    public static bool IsPlayer(PlayerBase card)
    {
        return true;
    }
    public static bool IsBatter(PlayerBase card)
    {
        bool isPitcher = true;
        return (isPitcher != card.IsPitcher());
    }
    public static bool IsPitcher(PlayerBase card)
    {
        bool isPitcher = true;
        return (isPitcher == card.IsPitcher());
    }
    public static bool IsUsablePlayer(PlayerBase card)
    {
        // Usable means remainRecharter is above zero, so 0 or a negative value is unusable.
        return (0 >= card.remainRecharter) ? false : true;
    }
    public static bool IsUsableBatter(PlayerBase card)
    {
        return ((0 < card.remainRecharter) && !card.IsPitcher()) ? true : false;
    }
    public static bool IsUsablePitcher(PlayerBase card)
    {
        return ((0 < card.remainRecharter) && card.IsPitcher()) ? true : false;
    }
    public static bool IsRosterPlayer(PlayerBase card)
    {
        return card.IsIncludeToRoster() ? true : false;
    }
    public static bool IsRosterBatter(PlayerBase card)
    {
        return (card.IsIncludeToRoster() && !card.IsPitcher()) ? true : false;
    }
    public static bool IsRosterPitcher(PlayerBase card)
    {
        return (card.IsIncludeToRoster() && card.IsPitcher()) ? true : false;
    }
    public static bool IsNonRostetPlayer(PlayerBase card)
    {
        return card.IsIncludeToRoster() ? false : true;
    }
    public static bool IsNonRostetBatter(PlayerBase card)
    {
        return (!card.IsIncludeToRoster() && !card.IsPitcher()) ? true : false;
    }
    public static bool IsNonRostetPitcher(PlayerBase card)
    {
        return (!card.IsIncludeToRoster() && card.IsPitcher()) ? true : false;
    }
    public static bool IsUsableAutoOptimazerBatter(PlayerBase card)
    {
        // Rental cards also need remainRecharter above zero, while non-rental cards qualify on
        // role alone; for example, a non-rental batter with remainRecharter 0 is still included.
        return ((card.isRentalCard) ? (0 < card.remainRecharter && !card.IsPitcher()) : !card.IsPitcher()) ? true : false;
    }
    public static bool IsUsableAutoOptimazerPitcher(PlayerBase card)
    {
        return ((card.isRentalCard) ? (0 < card.remainRecharter && card.IsPitcher()) : card.IsPitcher()) ? true : false;
    }
}
