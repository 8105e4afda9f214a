/*
 * Loads a grade-to-value table into a dictionary on a singleton and lets callers look up the mix
 * value for an item grade, returning 0 when the grade is absent.
 */
using System.Collections.Generic;
using UnityEngine;

public class itemMixValue
{
	public int grade;
	public int value;
}

public class ItemCostsTBL : Singleton<ItemCostsTBL>, ITable
{
	private Dictionary<int, itemMixValue> dicData;

	public ItemCostsTBL()
	{
		dicData = new Dictionary<int, itemMixValue>();
	}

	public string ToString()
	{
		string log = string.Format(" ItemCostsTBL main data count : {0}\n", dicData.Count);

		return log;
	}

	public bool Initialize()
	{
		if (!LoadData("1.Data/", "ItemCostsTBL"))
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
			// Each line holds a grade and then its value. Dictionary.Add throws if a grade appears
			// twice, so grades must be unique in the file.
			itemMixValue imv = new itemMixValue();
			int idx = 0;
			imv.grade = int.Parse(elems[idx++]);
			imv.value = int.Parse(elems[idx++]);
			dicData.Add(imv.grade, imv);
		}

		csv.Close();
		return true;
	}

	public static int GetItemMixValue(int itemgrade)
	{
		itemMixValue imv = null;

		// Logs the table size together with the missing grade before returning the 0 default.
		if (!Singleton<ItemCostsTBL>.Inst.dicData.TryGetValue(itemgrade, out imv))
		{
			Debug.LogErrorFormat("<color=yellow>[GameDesignTest/ItemCostsTBL]</color> invalid itemgrade : [{0}/{1}]", Singleton<ItemCostsTBL>.Inst.ToString(), itemgrade);
			return 0;
		}

		return imv.value;
	}
}
