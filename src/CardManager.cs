/*
 * Holds the one card collection for the inventory and passes card building, removal and lookup on
 * to it, along with an inventory count whose only use here is isValid. Initialize and Destroy both
 * clear the collection, and Initialize then sets the count and reports whether it is positive. The
 * list getters pass static predicates from PlayerBaseList to its filters. The auto-optimizer
 * overloads that take a roster then drop candidates whose playerNO matches a card of the opposite
 * role in that roster.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardManager : Singleton<CardManager>
{
    /// <summary>
    /// Created with capacity 200; PlayerBaseList raises any capacity below 25 to 25, so 200 is used
    /// as given.
    /// </summary>
    PlayerBaseList lstCards = new PlayerBaseList(200);

    public PlayerBaseList cards
    {
        get { return lstCards; }
    }

    public int cardCount{
        get
        {
            return cards.cardCount;
        }
    }
    /// <summary>
    /// BuildCard and the other card operations shown do not read this; it only feeds isValid, and
    /// ResetInvenCount changes it without touching the cards.
    /// </summary>
    public int invenCount
    {
        get;private set;
    }

    public bool isValid
    {
        get
        {
            // Only positive counts are valid: 100 gives true, while 0 or a negative count gives
            // false.
            return (0 < invenCount ? true : false);
        }
    }

    /// <summary>
    /// Clears any earlier cards first, so calling it again discards the collection; Initialize(0)
    /// still clears and returns false.
    /// </summary>
    public bool Initialize(int invenCount = 100)
    {
        cards.Cleanup();

        this.invenCount = invenCount;

        return isValid;
    }

    public void Destroy()
    {
        cards.Cleanup();

        // Zero keeps isValid false until Initialize or ResetInvenCount sets a positive count.
        invenCount = 0;
    }

    public void ResetInvenCount(int count)
    {
        Debug.LogFormat("invenCount={0} count={1}", invenCount, count);

        invenCount = count;
    }

    /// <summary>
    /// Returns null without adding anything when the factory cannot build the card, so callers must
    /// check the result.
    /// </summary>
    public PlayerBase BuildCard(int uniqueID, int playerID, byte enchant, byte rank)
    {
        return cards.BuildCard(uniqueID, playerID, enchant, rank);
    }

    public PlayerBase RemoveCard(int uniqueID)
    {
        return cards.RemoveCard(uniqueID);
    }

    public PlayerBase FindCard(int uniqueID)
    {
        return cards.FindCard(uniqueID);
    }

    public PlayerBase FindCard2CardID(int playerID)
    {
        return cards.FindCard2CardID(playerID);
    }

    public List<PlayerBase> GetPlayers()
    {
        return cards.GetPlayers(PlayerBaseList.IsPlayer);
    }

    public List<PlayerBase> GetBatters()
    {
        return cards.GetPlayers(PlayerBaseList.IsBatter);
    }

    public List<PlayerBase> GetPitchers()
    {
        return cards.GetPlayers(PlayerBaseList.IsPitcher);
    }

    public List<PlayerBase> GetUsablePlayers()
    {
        return cards.GetPlayers(PlayerBaseList.IsUsablePlayer);
    }

    public List<PlayerBase> GetUsableBatters()
    {
        return cards.GetPlayers(PlayerBaseList.IsUsableBatter);
    }

    public List<PlayerBase> GetUsablePitchers()
    {
        return cards.GetPlayers(PlayerBaseList.IsUsablePitcher);
    }

    public List<PlayerBase> GetRosterPlayers()
    {
        return cards.GetPlayers(PlayerBaseList.IsRosterPlayer);
    }

    public List<PlayerBase> GetRosterBatters()
    {
        return cards.GetPlayers(PlayerBaseList.IsRosterBatter);
    }

    public List<PlayerBase> GetRosterPitchers()
    {
        return cards.GetPlayers(PlayerBaseList.IsRosterPitcher);
    }

    /// <summary>
    /// The roster getters without arguments test membership with IsIncludeToRoster() and no roster
    /// number, unlike the overloads below.
    /// </summary>
    public List<PlayerBase> GetNonRosterPlayers()
    {
        return cards.GetPlayers(PlayerBaseList.IsNonRostetPlayer);
    }

    public List<PlayerBase> GetNonRosterBatters()
    {
        return cards.GetPlayers(PlayerBaseList.IsNonRostetBatter);
    }

    public List<PlayerBase> GetNonRosterPitchers()
    {
        return cards.GetPlayers(PlayerBaseList.IsNonRostetPitcher);
    }

    /// <summary>
    /// Keeps cards that match the role predicate and whose IsIncludeToRoster(roster) is true; the
    /// NonRoster overloads pass isInclude false to keep cards where it is false.
    /// </summary>
    public List<PlayerBase> GetRosterPlayers(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsPlayer, roster);
    }

    public List<PlayerBase> GetRosterBatters(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsBatter, roster);
    }

    public List<PlayerBase> GetRosterPitchers(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsPitcher, roster);
    }

    public List<PlayerBase> GetNonRosterPlayers(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsPlayer, roster, isInclude: false);
    }

    public List<PlayerBase> GetNonRosterBatters(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsBatter, roster, isInclude: false);
    }

    public List<PlayerBase> GetNonRosterPitchers(int roster)
    {
        return cards.GetPlayers(PlayerBaseList.IsPitcher, roster, isInclude: false);
    }
    
    public List<PlayerBase> GetUsableAutoOptimazerBatters()
    {
        return cards.GetPlayers(PlayerBaseList.IsUsableAutoOptimazerBatter);
    }

    public List<PlayerBase> GetUsableAutoOptimazerPitchers()
    {
        return cards.GetPlayers(PlayerBaseList.IsUsableAutoOptimazerPitcher);
    }

    /// <summary>
    /// Starts from the auto-optimizer batter candidates and removes each one whose playerNO equals
    /// that of a pitcher in the given roster. A single match therefore drops every card sharing
    /// that playerNO, and the work grows with candidates times roster pitchers.
    /// </summary>
    public List<PlayerBase> GetUsableAutoOptimazerBatters(int roster)
    {
        List<PlayerBase> playerList = GetUsableAutoOptimazerBatters();

        List<PlayerBase> pitchers = GetRosterPitchers(roster);

        //여러 명의 선수가 있을 수 있으니 주의!!!
        playerList.RemoveAll(player => {
            foreach (PlayerBase pitcher in pitchers) {
                if (pitcher.playerNO == player.playerNO) {
                    return true;
                }
            }
            return false;
        });

        return playerList;
    }

    /// <summary>
    /// Mirrors the batter overload: the candidates are pitchers, and any that share a playerNO with
    /// a roster batter are removed.
    /// </summary>
    public List<PlayerBase> GetUsableAutoOptimazerPitchers(int roster)
    {
        List<PlayerBase> playerList = GetUsableAutoOptimazerPitchers();

        List<PlayerBase> batters = GetRosterBatters(roster);

        //여러 명의 선수가 있을 수 있으니 주의!!!
        playerList.RemoveAll(player => {
            foreach (PlayerBase batter in batters) {
                if (batter.playerNO == player.playerNO) {
                    return true;
                }
            }
            return false;
        });

        return playerList;
    }
}
