/*
 * Tracks which cards of one collection are collected and sets the collection's state from that.
 * Each entry becomes active either because its card is retired or because a player card meets the
 * entry's enchant level. State moves to NeedReward when every entry is active. Cancelling a card
 * drops the state back to Normal. The constructor loads both tables and either marks everything
 * complete or runs CheckingCollectionState.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CollectionData
{
	private int collectionID;
	private CollectionSeriesData basicData;
	private List<CollectionListItemData> componentList;

	public CollectionData(int collectionID, bool isComplete) {
		this.collectionID = collectionID;
		// basicData may be null for an unknown ID, and isValid reports that case.
		basicData = CollectionTBL.GetDataFromCollectionID(this.collectionID);
		componentList = CollectionListTBL.GetDataFromCollectionID(this.collectionID);

		if (isComplete) {
			// 여기서 강제로 모든 리스트 active로 바꿔주면됨
			for (int i = 0; i < componentList.Count; i++) {
				componentList[i].IsActive = true;
			}

			// A finished collection skips the retired-card checks and goes straight to Complete.
			basicData.NowState = CollectionSeriesData.State.Complete;
			
		} else if (isComplete == false) {

			CheckingCollectionState();
		}
	}

	public int UniqueID
	{
		get{
			return collectionID;
		}
	}

	public bool isValid
	{
		get{
			return basicData != null;
		}
	}

	public CollectionSeriesData.State State
	{
		get{
			return basicData.NowState;
		}
	}

	public int CardListCount
	{
		get{
			return componentList.Count;
		}
	}
	
	public void OnState(CollectionSeriesData.State state)
	{
		this.basicData.NowState = state;
	}

	public void CheckingCollection2PB(PlayerBase pBase)
	{
		int ncActiveCount = 0;
		for(int i = 0; i < this.componentList.Count; i++)
		{
			// Retired cards count as collected with no inventory card attached, so InvenCardUID
			// stays 0.
			if ( this.IsRetiredCardByCollectionPID( componentList[i].CardUID ) )
			{
				if ( componentList[i].IsActive == false )
				{
					componentList[i].IsActive = true;
					componentList[i].InvenCardUID = 0;
				}
			}
			else if ( this.componentList[i].CardUID == pBase.playerID && pBase.playerEnchant >= componentList[i].CardEnchantValue )
			{
				// Entries that are already active keep the inventory card they were first linked
				// to.
				if ( componentList[i].IsActive == false )
				{
					componentList[i].IsActive = true;
					componentList[i].InvenCardUID = pBase.uniqueID;
				}
			}

			if ( componentList[i].IsActive )
				ncActiveCount += 1;
		}
		
		// When not every entry is active, the state is left as it was, unlike
		// CheckingCollectionState, which resets it to Normal.
		if ( ncActiveCount == this.componentList.Count )
		{
			this.OnState( CollectionSeriesData.State.NeedReward );
		}

	}

	/// <summary>
	/// 도감에 비활성화 되는 카드가 있을시 도감별 체크들을 다시한다.
	/// </summary>
	public int CancleCollection2IQID(int carduID)
	{
		int playerID = 0;
		
		for(int i=0; i<componentList.Count; ++i)
		{
			if ( componentList[i].IsActive == false )
				continue;

			if ( componentList[i].InvenCardUID != carduID )
				continue;

			// If several entries use the same inventory card, all are cleared, and the CardUID of
			// the last one is returned.
			playerID = componentList[i].CardUID;
			
			componentList[i].IsActive = false;
			componentList[i].InvenCardUID = 0;
		}

		// Returns 0 when no active entry used this card, and leaves the state untouched.
		if ( playerID <= 0 )
			return 0;

		if ( this.State == CollectionSeriesData.State.NeedReward )
		{
			this.OnState( CollectionSeriesData.State.Normal );
		}

		return playerID;
	}

	public void CheckingCollectionState()
	{		
		int i = 0;
		for(i = 0; i < componentList.Count; ++i)
		{
			if ( componentList[i].IsActive )
				continue;

			if ( !IsRetiredCardByCollectionPID( componentList[i].CardUID ) )
				continue;

			componentList[i].IsActive = true;
		}
		
		int ncActiveCount = 0;
		for(i=0; i<componentList.Count; ++i)
		{
			if ( componentList[i].IsActive == false )
				continue;
			
			ncActiveCount += 1;
		}
		
		// With an empty component list, 0 equals 0, so the state becomes NeedReward.
		if ( ncActiveCount == componentList.Count )
		{
			this.OnState( CollectionSeriesData.State.NeedReward );
		}
		else
		{	
			this.OnState( CollectionSeriesData.State.Normal );
		}
	}

    public int HaveCardCount2Collection(out float OutPercent)
    {
        int ncCount = 0;
        for (int i = 0; i < this.componentList.Count; ++i)
        {
            if (this.componentList[i].IsActive == false)
                continue;

            ncCount += 1;
        }

        // Example: 3 active of 4 gives 0.75, then 75. With an empty list, the float division 0/0
        // gives NaN.
        OutPercent = (float)ncCount / (float)this.componentList.Count;

        OutPercent = OutPercent * 100;

        return ncCount;
    }

	public CollectionSeriesData GetBasicInfo()
	{
		return this.basicData;
	}

	public List<CollectionListItemData> GetCardInfo()
	{
		// Returns the internal list itself, so callers that change entries change this collection.
		return this.componentList;
	}

	private bool IsRetiredCardByCollectionPID(int playerID)
	{
		// Builds a throwaway card only to read its retired flag, passing the same ID for both
		// arguments. A null build counts as not retired.
		PlayerBase pBase = PlayerFactory.BuildNewCard(playerID, playerID);
		if (pBase == null)
			return false;
			
		return pBase.isRetiredCard;
	}
}
