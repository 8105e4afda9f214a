/*
 * Keeps the user's market state in one singleton: listing counters, the auction info objects and
 * the favourite player IDs. Initialize resets the counters, the favourites and most info objects,
 * and Destroy just calls Initialize, so the object stays usable afterwards.
 */
using System.Collections.Generic;

/// <summary>
/// Player market data: how many cards the user has listed and the players he follows.
/// </summary>
public class AuctionManager : Singleton<AuctionManager>
{
	public int registCount;
	public int registCountMax;
	public int registUID;

	public Auction.LobbyInfo lobbyInfo = new Auction.LobbyInfo();
	public Auction.EventInfo eventInfo = new Auction.EventInfo();
	public Auction.RecruitInfo recruitInfo = new Auction.RecruitInfo(30);
	public Auction.SearchInfo searchInfo = new Auction.SearchInfo();
	public Auction.RegistInfo registInfo = new Auction.RegistInfo();
	public Auction.RegistRecord registRecord = new Auction.RegistRecord();
	public Auction.EventSellInfo eventSellInfo = new Auction.EventSellInfo();

	List<int> favorites = new List<int>();

	public void Initialize()
	{
		registCount = 0;
		registCountMax = 0;
		registUID = 0;
		favorites.Clear();
		lobbyInfo.Clear();
		recruitInfo.ClearListPlayerID();
		recruitInfo.ClearSelectInfo();
		recruitInfo.ClearListDefInfo();
		registInfo.ClearRegistInfo();
		registRecord.Clear();
		// A new object replaces the old one rather than clearing it, so code still holding the old
		// reference keeps its data.
		eventSellInfo = new Auction.EventSellInfo();
	}

	public bool IsRegistCountMax()
	{
		// This is also true when both counters are zero, as they are right after Initialize (0 <=
		// 0).
		return registCountMax <= registCount;
	}

	public bool IsFavorite(int playerID)
	{
		return favorites.Contains(playerID);
	}

	public void AddFavorite(int playerID)
	{
		// The Contains check keeps the list free of duplicates, so the single removal in
		// RemoveFavorite takes the ID out entirely.
		if (favorites.Contains(playerID) == false)
			favorites.Add(playerID);
	}

	public void RemoveFavorite(int playerID)
	{
		favorites.Remove(playerID);
	}

	/// <summary>
	/// Orders prices by enchant, then by price, both ascending.
	/// </summary>
	public int MultyCompareByEnchantPrice(Auction.DefaultInfo left, Auction.DefaultInfo right)
	{
		// Enchant decides first. For example, enchant 2 at price 500 sorts before enchant 3 at
		// price 100. With equal enchants, price 100 sorts before 500.
		if (left.enchant != right.enchant)
			return left.enchant.CompareTo(right.enchant);
		return left.price.CompareTo(right.price);
	}

	public void Destroy()
	{
		Initialize();
	}
}
