/*
 * Reads exchange recipes into a dictionary keyed by recipe UID on a singleton. Each recipe has a
 * target item, a maximum count, a filter byte, four material item/amount pairs and a price. Static
 * getters expose either the whole dictionary or one recipe, and the single lookup yields null when
 * the UID is unknown.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemExchangeTBLData
{
	public int			nUID;
	public int			nExchangeItemUID;
	public int			nExchangeMaxCount;
	public int			nPrice;
	public byte			btFilter;
	/// <summary>
	/// Both arrays have four slots per row and LoadData fills them in pairs, so slot i of each
	/// refers to the same material.
	/// </summary>
	public int[]		nMaterialItemUID	= new int[4];
	public int[]		nMaterialItemValue	= new int[4];
}

public class ItemExchangeTBL : Singleton<ItemExchangeTBL>, ITable
{
	private Dictionary<int, ItemExchangeTBLData> dicData = new Dictionary<int, ItemExchangeTBLData>();

	public string ToString()
	{
		string log = string.Format(" ItemExchangeTBL main data count : {0}\n", dicData.Count);

		return log;
	}

	public bool Initialize()
	{
		if (!LoadData("1.Data/", "ItemExchangeTBL"))
			return false;

		return true;
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader csv = new TableReader();
		if (csv.Open(path, file, false) == false)
			return false;

		string[] elems;
		while (csv.ReadLine(out elems))
		{
			ItemExchangeTBLData data = new ItemExchangeTBLData();
			int idx = 0;
			int nMatIdx = 0;
			data.nUID = int.Parse(elems[idx++]);
			data.nExchangeItemUID = int.Parse(elems[idx++]);
			data.nExchangeMaxCount = int.Parse(elems[idx++]);
			// The column order is UID, target item, max count, filter, four UID/amount pairs, then
			// price, making thirteen columns; price is read last although it is declared earlier.
			data.btFilter = byte.Parse(elems[idx++]);

			nMatIdx = 0;
			while (nMatIdx < data.nMaterialItemUID.Length)
			{
				data.nMaterialItemUID[nMatIdx] = int.Parse(elems[idx++]);
				data.nMaterialItemValue[nMatIdx] = int.Parse(elems[idx++]);

				nMatIdx++;
			}

			data.nPrice = int.Parse(elems[idx++]);

			dicData.Add(data.nUID, data);
		}

		csv.Close();
		return true;
	}

	public static Dictionary<int, ItemExchangeTBLData> GetData()
	{
		return Singleton<ItemExchangeTBL>.Inst.dicData;
	}

	public static ItemExchangeTBLData GetData(int uID)
	{
		ItemExchangeTBLData data = null;

		if (!Singleton<ItemExchangeTBL>.Inst.dicData.TryGetValue(uID, out data))
		{
			Debug.LogErrorFormat("<color=yellow>[GameDesignTest/ItemExchangeTBL]</color> invalid uID : [{0}/{1}]", Singleton<ItemExchangeTBL>.Inst.ToString(), uID);
			return data;
		}

		return data;
	}
}
