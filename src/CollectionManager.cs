using System.Collections.Generic;

/// <summary>
/// The user's collections: one CollectionData for each series of CollectionTBL, made the first
/// time they are asked for, from the cards held then. Cards gained or lost later are checked
/// against every collection not yet rewarded.
/// </summary>
public class CollectionManager : Singleton<CollectionManager>
{
	private Dictionary<int, CollectionData> dicCollection;

	private Dictionary<int, CollectionData> collections
	{
		get
		{
			if (dicCollection == null)
				Build();
			return dicCollection;
		}
	}

	private void Build()
	{
		dicCollection = new Dictionary<int, CollectionData>();
		foreach (int collectionID in CollectionTBL.GetCollectionIDList())
		{
			CollectionData data = new CollectionData(collectionID, false);
			if (data.isValid)
				dicCollection[collectionID] = data;
		}

		foreach (PlayerBase card in Singleton<CardManager>.Inst.GetPlayers())
			CheckingCard(card);
	}

	/// <summary>
	/// A card came into the inventory: it fills the places it fits in the open collections.
	/// </summary>
	public void CheckingCard(PlayerBase card)
	{
		if (card == null)
			return;

		foreach (CollectionData data in collections.Values)
		{
			if (data.State == CollectionSeriesData.State.Complete)
				continue;
			data.CheckingCollection2PB(card);
		}
	}

	/// <summary>
	/// A card left the inventory: the places it filled in the open collections are empty again.
	/// </summary>
	public void CheckingDeleteCard(PlayerBase card)
	{
		if (card == null)
			return;

		foreach (CollectionData data in collections.Values)
		{
			if (data.State == CollectionSeriesData.State.Complete)
				continue;
			data.CancleCollection2IQID(card.uniqueID);
		}
	}

	public CollectionData GetMyCollectionInfo(int collectionUID)
	{
		CollectionData data = null;
		collections.TryGetValue(collectionUID, out data);
		return data;
	}

	/// <summary>
	/// True while a collection is full and its reward not yet taken.
	/// </summary>
	public bool GetNotice()
	{
		foreach (CollectionData data in collections.Values)
		{
			if (data.State == CollectionSeriesData.State.NeedReward)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The server gave the collection's reward: it is complete.
	/// </summary>
	public void SettingRewardCollection(int collectionUID)
	{
		CollectionData data = GetMyCollectionInfo(collectionUID);
		if (data != null)
			data.OnState(CollectionSeriesData.State.Complete);
	}
}
