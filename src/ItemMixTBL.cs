/*
 * Loads rows that map an inclusive value range to five grade flags plus gold and cash costs, and
 * answers range lookups on them through static methods on the singleton. GetMixGuaranteed turns
 * the lowest and highest flagged grade of the matching row into grade strings through
 * convertGrade. GetMixCost returns that row's costs. Both use the first matching row and leave
 * empty strings or zeros when the table is empty or no row matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class itemMixGuaranteed
{
	public int minvalue;
	public int maxvalue;
	public bool[] grade = new bool[5];
	public int costGold;
	public int costCash;
}

public class ItemMixTBL : Singleton<ItemMixTBL>, ITable
{
	private List<itemMixGuaranteed> listData;

	public ItemMixTBL()
	{
		listData = new List<itemMixGuaranteed>();
	}

	public string ToString()
	{
		string log = string.Format(" ItemMixTBL main data count : {0}\n", listData.Count);

		return log;
	}

	public bool Initialize()
	{
		if (!LoadData("1.Data/", "ItemMixTBL"))
			return false;

		return true;
	}

	public void Destroy()
	{
		listData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader csv = new TableReader();
		if (csv.Open(path, file, false) == false)
			return false;

		string[] elems;
		while (csv.ReadLine(out elems))
		{
			itemMixGuaranteed img = new itemMixGuaranteed();
			int idx = 0;
			img.minvalue = int.Parse(elems[idx++]);
			img.maxvalue = int.Parse(elems[idx++]);
			int cnt = 0;
			while (cnt < 5)
			{
				// A flag is set only when the cell's integer is greater than 1, so cells of 0 or 1
				// both read as false.
				img.grade[cnt] = (int.Parse(elems[idx++]) > 1);
				cnt++;
			}
			img.costGold = int.Parse(elems[idx++]);
			img.costCash = int.Parse(elems[idx++]);

			listData.Add(img);
		}

		csv.Close();
		return true;
	}

	public static itemMixGuaranteed GetData(int value)
	{
		itemMixGuaranteed data = null;

		// Unlike GetMixGuaranteed and GetMixCost, this loop does not stop at a match, so with
		// overlapping ranges the last matching row is returned. It returns null when no row
		// matches.
		for (int i = 0; i < Singleton<ItemMixTBL>.Inst.listData.Count; ++i)
		{
			itemMixGuaranteed imx = Singleton<ItemMixTBL>.Inst.listData[i];
			if (imx.minvalue > value)
				continue;

			if (value > imx.maxvalue)
				continue;

			data = imx;
		}

		return data;
	}

	public static void GetMixGuaranteed(int value, out string stMingrade, out string stMaxgrade)
	{
		int count = 0;
		int mingrade = 0;
		int maxgrade = 0;
		stMingrade = string.Empty;
		stMaxgrade = string.Empty;
		itemMixGuaranteed data = null;

		count = Singleton<ItemMixTBL>.Inst.listData.Count;
		if (count == 0)
		{
			Debug.LogErrorFormat("[ItemMixTBL] Table list count zero.");
			return;
		}
		for (int i=0; i<count; ++i)
		{
			itemMixGuaranteed imx = Singleton<ItemMixTBL>.Inst.listData[i];
			if (imx.minvalue > value)
				continue;

			if (value > imx.maxvalue)
				continue;

			data = imx;
			break;
		}

		if (data == null)
		{
			Debug.LogErrorFormat("<color=red>[ItemMixTBL]</color> invalid value : [{0}]", value);
			return;
		}

		// If no flag is set, mingrade and maxgrade both stay 0, which convertGrade maps to the
		// Legend string.
		for (int j=0; j<data.grade.Length; ++j)
		{
			if (data.grade[j])
			{
				mingrade = j;
				break;
			}
		}

		for (int j = data.grade.Length - 1; j >= 0; --j)
		{
			if (data.grade[j])
			{
				maxgrade = j;
				break;
			}
		}

		stMingrade = Singleton<ItemMixTBL>.Inst.convertGrade(mingrade);
		stMaxgrade = Singleton<ItemMixTBL>.Inst.convertGrade(maxgrade);
	}

	public static void GetMixCost(int value, out int costGold, out int costCash)
	{
		int count = 0;
		itemMixGuaranteed data = null;

		costGold = 0;
		costCash = 0;

		count = Singleton<ItemMixTBL>.Inst.listData.Count;
		if (count == 0)
		{
			Debug.LogErrorFormat("[ItemMixTBL] Table list count zero.", Singleton<ItemMixTBL>.Inst.ToString());
			return;
		}
		for (int i = 0; i < count; ++i)
		{
			itemMixGuaranteed imx = Singleton<ItemMixTBL>.Inst.listData[i];
			if (imx.minvalue > value)
				continue;

			if (value > imx.maxvalue)
				continue;

			data = imx;
			break;
		}

		if (data == null)
		{
			Debug.LogErrorFormat("<color=red>[ItemMixTBL]</color> invalid value : [{0}]", value);
			return;
		}

		costGold = data.costGold;
		costCash = data.costCash;
	}

	/// <summary>
	/// Flag indices 1 to 4 map to Common through Epic, while index 0 and any other value fall
	/// through to Legend. For example, flags set at 0 and 3 give Legend as the minimum and Rare as
	/// the maximum.
	/// </summary>
	public string convertGrade(int grade)
	{
		switch (grade)
		{
			case 1: return eItemGradeString.Common;
			case 2: return eItemGradeString.Uncommon;
			case 3: return eItemGradeString.Rare;
			case 4: return eItemGradeString.Epic;
		}
		return eItemGradeString.Legend;
	}
}
