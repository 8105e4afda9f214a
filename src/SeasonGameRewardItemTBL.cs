using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Decoration items a season match may give, by whether a ticket was used, whether the match was
/// quick and whether it was won. A row: ticket (0/1), quick (0/1), win (0/1), item ID, count.
/// </summary>
public class SeasonGameRewardItemTBL : Singleton<SeasonGameRewardItemTBL>, ITable
{
	const string FILE = "SeasonGameRewardItem";
	Dictionary<int, List<ItemUnit>> dicData = new Dictionary<int, List<ItemUnit>>();

	public override string ToString()
	{
		return string.Format("TABLE: SeasonGameRewardItem, {0} keys", dicData.Count);
	}

	static int MakeKey(bool isUseTicket, bool isQuick, bool isGameWin)
	{
		return (isUseTicket ? 4 : 0) + (isQuick ? 2 : 0) + (isGameWin ? 1 : 0);
	}

	public bool Initialize()
	{
		TableReader reader = new TableReader();
		if (reader.Open(TBLPath.MasterPath, FILE) == false)
			return false;

		string[] row;
		while (reader.ReadLine(out row) == true)
		{
			int cnt = 0;
			bool isUseTicket = int.Parse(row[cnt++]) != 0;
			bool isQuick = int.Parse(row[cnt++]) != 0;
			bool isGameWin = int.Parse(row[cnt++]) != 0;
			int itemID = int.Parse(row[cnt++]);
			int itemCount = int.Parse(row[cnt++]);

			int key = MakeKey(isUseTicket, isQuick, isGameWin);
			List<ItemUnit> list;
			if (!dicData.TryGetValue(key, out list)) {
				list = new List<ItemUnit>();
				dicData.Add(key, list);
			}
			list.Add(new ItemUnit(itemID, itemCount));
		}
		reader.Close();
		return true;
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	/// <summary>
	/// Up to count items drawn at random, leaving out skipItem; empty when the table has none.
	/// </summary>
	public static List<ItemUnit> GetRewardItems(bool isUseTicket, bool isQuick, bool isGameWin, int count, ItemUnit skipItem)
	{
		List<ItemUnit> ret = new List<ItemUnit>(Mathf.Max(0, count));
		List<ItemUnit> lstReward;
		if (!Inst.dicData.TryGetValue(MakeKey(isUseTicket, isQuick, isGameWin), out lstReward)) {
			return ret;
		}
		foreach (ItemUnit item in lstReward.OrderBy(arg => System.Guid.NewGuid())) {
			if (skipItem.IsEqual(item)) {
				continue;
			}
			ret.Add(item);
			if (count <= ret.Count) {
				break;
			}
		}
		return ret;
	}
}
