/*
 * Holds a user's card inventory: a card list created with room for 200 entries plus a separate
 * inventory size that decides validity. Callers run Initialize before use and Destroy when done;
 * both empty the list. Every card operation and query passes straight through to that list. Each
 * query picks a static predicate from PlayerBaseList, and the roster overloads also pass a roster
 * number and a flag.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserCardInfo
{
	PlayerBaseList lstCards = new PlayerBaseList(200);
	public PlayerBaseList cards { get { return lstCards; } }

	public int cardCount { get { return cards.cardCount; } }
	/// <summary>
	/// Set by Initialize or ResetInvenCount and zeroed by Destroy; it is stored apart from
	/// cardCount.
	/// </summary>
	public int invenCount { get; private set; }

	/// <summary>
	/// True only while the inventory size is positive, so it is false after Destroy or after
	/// Initialize with 0 or a negative value.
	/// </summary>
	public bool isValid
	{
		get { return 0 < invenCount; }
	}

	public UserCardInfo()
	{
	}

	/// <summary>
	/// Empties the card list before setting the size, so calling it again drops every earlier card;
	/// it returns isValid, e.g. Initialize(0) returns false.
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

		// Zeroing the size here makes isValid false until Initialize or ResetInvenCount sets a
		// positive value.
		invenCount = 0;
	}

	/// <summary>
	/// Changes only the size and logs the old and new values; cards already held stay in the list.
	/// </summary>
	public void ResetInvenCount(int count)
	{
		Debug.LogFormat("인벤토리 변경 curCount({0}) newCount({1})", invenCount, count);

		invenCount = count;
	}

	public bool AddCard(PlayerBase player)
	{
		return cards.AddCard(player);
	}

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
	/// Same predicate as the no-argument form of its group; the non-roster overloads below differ
	/// only by passing false here.
	/// </summary>
	public List<PlayerBase> GetRosterPlayers(int roster)
	{
		return cards.GetPlayers(PlayerBaseList.IsPlayer, roster, true);
	}

	public List<PlayerBase> GetRosterBatters(int roster)
	{
		return cards.GetPlayers(PlayerBaseList.IsBatter, roster, true);
	}

	public List<PlayerBase> GetRosterPitchers(int roster)
	{
		return cards.GetPlayers(PlayerBaseList.IsPitcher, roster, true);
	}

	public List<PlayerBase> GetNonRosterPlayers(int roster)
	{
		return cards.GetPlayers(PlayerBaseList.IsPlayer, roster, false);
	}

	public List<PlayerBase> GetNonRosterBatters(int roster)
	{
		return cards.GetPlayers(PlayerBaseList.IsBatter, roster, false);
	}

	public List<PlayerBase> GetNonRosterPitchers(int roster)
	{
		return cards.GetPlayers(PlayerBaseList.IsPitcher, roster, false);
	}
}
