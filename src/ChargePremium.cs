/*
 * Loads the "chargePremium" table into a UID-keyed dictionary owned by the singleton instance. One
 * GetData overload returns the whole dictionary and the other returns one row or null. Initialize
 * must run first, and Destroy empties the dictionary.
 */
using System;
using System.Collections.Generic;

public class ChargePremiumTBLData
{
	public int order;

    public int UID;

    public int chargeID;

	public string ItemIcon = string.Empty;

	public int itemName;

	public int desc;

	public int purchaseDay;
}

public class ChargePremiumTBL : Singleton<ChargePremiumTBL>, ITable
{
	private Dictionary<int, ChargePremiumTBLData> dicData;

	public ChargePremiumTBL()
	{
		this.dicData = new Dictionary<int, ChargePremiumTBLData>();
	}

	public string ToString()
	{
		return string.Format("PcBang Count[{0}]", this.dicData.Count);
	}

	public bool Initialize()
	{
		return this.LoadData(StringBoard.TABLE_PATH, "chargePremium");
	}

	public void Destroy()
	{
		this.dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (!tableReader.Open(path, file, false))
		{
			return false;
		}
		string[] array;
		while (tableReader.ReadLine(out array))
		{
			int num = 0;
			ChargePremiumTBLData chargeMonthData = new ChargePremiumTBLData();
			// Column order differs from the month table: order, UID, name id, description id, icon
			// text, charge id, purchase days. A row with fewer than seven cells throws
			// IndexOutOfRangeException.
			chargeMonthData.order = int.Parse(array[num++]);
            chargeMonthData.UID = int.Parse(array[num++]);
			chargeMonthData.itemName = int.Parse(array[num++]);
			chargeMonthData.desc = int.Parse(array[num++]);
			chargeMonthData.ItemIcon = array[num++];
            chargeMonthData.chargeID = int.Parse(array[num++]);
			chargeMonthData.purchaseDay = int.Parse(array[num++]);

			// A repeated UID makes Add throw and stops the load before Close.
			this.dicData.Add(chargeMonthData.UID, chargeMonthData);
		}
		tableReader.Close();
		return true;
	}

	public static Dictionary<int, ChargePremiumTBLData> GetData()
	{
		// Returns the live dictionary, not a copy, so a caller that adds or removes entries
		// changes what every later lookup sees.
		return Singleton<ChargePremiumTBL>.Inst.dicData;
	}

	public static ChargePremiumTBLData GetData(int UID)
	{
		ChargePremiumTBLData result = null;
		// A missing UID returns null.
		if (Singleton<ChargePremiumTBL>.Inst.dicData.TryGetValue(UID, out result) != true)
		{
            return null;
        }
		return result;
	}
}
