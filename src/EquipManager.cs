using System.Collections.Generic;

/// <summary>
/// The user's equipment pieces, keyed by unique ID; a piece worn by a player carries his unique
/// ID (EquipBase.playerUniqueID).
/// </summary>
public class EquipManager : Singleton<EquipManager>
{
	Dictionary<int, EquipBase> equips = new Dictionary<int, EquipBase>();

	List<EquipExchangeData> exchangeList;

	/// <summary>
	/// The point-rate event of the exchange (none running until the server tells one).
	/// </summary>
	public EquipEventInfo equipEventInfo { get; private set; }

	/// <summary>
	/// The event exchange slot (kind 2) and its time left.
	/// </summary>
	public EquipEventZoneInfo equipEventZoneInfo { get; set; }

	public EquipManager()
	{
		Initialize();
	}

	public void Initialize()
	{
		equips.Clear();
		exchangeList = null;
		equipEventInfo = new EquipEventInfo(0, 0, 0);
		equipEventZoneInfo = new EquipEventZoneInfo(0, 0, 0);
	}

	public void Clear()
	{
		Initialize();
	}

	/// <summary>
	/// One entry per slot of the exchange table, each starting with no points.
	/// </summary>
	public List<EquipExchangeData> exchangeDatas
	{
		get
		{
			if (exchangeList == null)
			{
				exchangeList = new List<EquipExchangeData>();
				foreach (EquipExchangeTBLData row in EquipExchangeListTBL.Inst.lstData)
					exchangeList.Add(new EquipExchangeData(row.slotKind, row.slotNo, 0, row.exchangeNeedPoint));
			}
			return exchangeList;
		}
	}

	/// <summary>
	/// The event slot's progress, made from equipEventZoneInfo.
	/// </summary>
	public EquipExchangeData GetEventData()
	{
		foreach (EquipExchangeData data in exchangeDatas)
		{
			if (data.isEvent)
				return data;
		}

		EquipExchangeData eventData = new EquipExchangeData(2, equipEventZoneInfo.eventNumber, 0, equipEventZoneInfo.eventNeedPoint, equipEventZoneInfo.eventItemUID, true);
		exchangeList.Add(eventData);
		return eventData;
	}

	public void SetEventInfo(EquipEventInfo info)
	{
		if (info != null)
			equipEventInfo = info;
	}

	public void AddEquip(int uniqueID, int itemID, int exp, byte transcend)
	{
		AddEquip(new EquipBase(uniqueID, itemID, exp, transcend));
	}

	public void RemoveEquip(int uniqueID)
	{
		equips.Remove(uniqueID);
	}

	/// <summary>
	/// The piece is now worn by that player.
	/// </summary>
	public void OnEquip(int uniqueID, int playerUID)
	{
		EquipBase equip = FindEquip(uniqueID);
		if (equip != null)
			equip.playerUniqueID = playerUID;
	}

	public void UnEquip(EquipBase equip)
	{
		if (equip != null)
			equip.playerUniqueID = 0;
	}

	/// <summary>
	/// A piece with the same unique ID is replaced.
	/// </summary>
	public void AddEquip(EquipBase equip)
	{
		if (equip != null)
			equips[equip.uniqueID] = equip;
	}

	public EquipBase FindEquip(int uniqueID)
	{
		EquipBase equip;
		return equips.TryGetValue(uniqueID, out equip) ? equip : null;
	}

	/// <summary>
	/// The piece of that item worn by that player.
	/// </summary>
	public EquipBase FindPlayerEquipByItemID(int itemID, int playerUID)
	{
		foreach (EquipBase equip in equips.Values)
		{
			if (equip.itemID == itemID && equip.playerUniqueID == playerUID)
				return equip;
		}
		return null;
	}

	/// <summary>
	/// Pieces nobody wears.
	/// </summary>
	public List<EquipBase> GetNoneEquips()
	{
		List<EquipBase> result = new List<EquipBase>();
		foreach (EquipBase equip in equips.Values)
		{
			if (equip.isEquip == false)
				result.Add(equip);
		}
		return result;
	}

	/// <summary>
	/// Drops the pieces a player wore (the card is gone).
	/// </summary>
	public void RemoveEquipByPlayerUID(int playerUID)
	{
		List<int> remove = new List<int>();
		foreach (EquipBase equip in equips.Values)
		{
			if (equip.playerUniqueID == playerUID)
				remove.Add(equip.uniqueID);
		}

		foreach (int uniqueID in remove)
			equips.Remove(uniqueID);
	}
}
