using System.Collections.Generic;

/// <summary>
/// The exchanges the server offers: the table's exchanges with their counts, and the event slots.
/// The last list received is kept, so the lists can be built again.
/// </summary>
public partial class ItemExchangeManager
{
	private Net.ExchangeInfo lastInfo;

	/// <summary>
	/// Takes the server's list: table exchanges first (materials, reward, price and limit from
	/// ItemExchangeTBL), then the event slots as they came.
	/// </summary>
	public void Apply(Net.ExchangeInfo info)
	{
		lastInfo = info;
		Clear();
		if (info == null)
			return;

		foreach (Net.ExchangeItemInfo item in info.Itemlist)
		{
			ItemExchangeTBLData row = ItemExchangeTBL.GetData(item.nExchangeUID);
			if (row == null)
				continue;

			ItemExchangeData data = Add(ItemExchangeData.Type.Table, item.nExchangeUID, row.nExchangeItemUID, row.nMaterialItemUID, row.nMaterialItemValue);
			if (data != null)
			{
				data.ExchangeMax = row.nExchangeMaxCount;
				data.Cost = row.nPrice;
				data.CurrentCount = item.nCount;
			}
		}

		foreach (Net.ExchangeEventItemInfo item in info.eventItemlist)
		{
			ItemExchangeData data = Add(ItemExchangeData.Type.Evnet, item.nSeq, item.nRewardItem, item.nMatItemUID, item.nMatItemCount);
			if (data != null)
			{
				data.ExchangeMax = item.nMaxCount;
				data.Cost = item.nCost;
				data.CurrentCount = item.nCount;
			}
		}
	}

	/// <summary>
	/// Counts a finished exchange against its limit.
	/// </summary>
	public void Refresh(Net.ExchangeResultInfo result)
	{
		ItemExchangeData data = Get(result.nExchangeUID);
		if (data != null)
			data.CurrentCount += result.nExchangeCount;
	}

	/// <summary>
	/// Builds the lists again from the last list received, keeping the counts made since.
	/// </summary>
	public void RefreshAll()
	{
		if (lastInfo == null)
			return;

		Dictionary<int, int> counts = new Dictionary<int, int>();
		foreach (ItemExchangeData data in AllTypeDatalist)
			counts[data.ExchangeUID] = data.CurrentCount;

		Apply(lastInfo);

		foreach (ItemExchangeData data in AllTypeDatalist)
		{
			int count;
			if (counts.TryGetValue(data.ExchangeUID, out count))
				data.CurrentCount = count;
		}
	}

	/// <summary>
	/// True when one exchange can be made now: its limit is not reached and every material is held
	/// in the needed number.
	/// </summary>
	public bool IsEnableExchangeItem()
	{
		foreach (ItemExchangeData data in AllTypeDatalist)
		{
			if (0 < data.ExchangeMax && data.ExchangeMax <= data.CurrentCount)
				continue;

			bool enough = true;
			for (int i = 0; i < data.MaterialUID.Length; i++)
			{
				if (data.MaterialUID[i] <= 0)
					continue;

				ItemData own = Singleton<ItemManager>.Inst.GetItemByItemID(data.MaterialUID[i]);
				if (own == null || own.nStackCount < data.MaterailCount[i])
				{
					enough = false;
					break;
				}
			}

			if (enough)
				return true;
		}
		return false;
	}

	/// <summary>
	/// The exchange of that id, or null.
	/// </summary>
	public ItemExchangeData Get(int exchangeUID)
	{
		return AllTypeDatalist.Find(x => x.ExchangeUID == exchangeUID);
	}

	private ItemExchangeData Add(ItemExchangeData.Type type, int exchangeUID, int rewardItemUID, int[] materialUID, int[] materialCount)
	{
		int count = AllTypeDatalist.Count;
		Update(type, exchangeUID, rewardItemUID, materialUID, materialCount);
		if (AllTypeDatalist.Count == count)
			return null;
		return AllTypeDatalist[count];
	}
}

public partial class ItemExchangeData
{
	/// <summary>
	/// How many times it may be exchanged; 0 or less is no limit.
	/// </summary>
	public int ExchangeMax = 0;

	/// <summary>
	/// How many times it has been exchanged.
	/// </summary>
	public int CurrentCount = 0;

	/// <summary>
	/// Gold one exchange costs.
	/// </summary>
	public int Cost = 0;
}
