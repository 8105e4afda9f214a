/*
 * Loads ShopColorTBL.txt into a list of rows, each an id with red, green and blue integers.
 * GetColor builds a UIColor from the first row whose id matches.
 */
using UnityEngine;
using System;
using Manage;
using System.Collections.Generic;

public class CommonShopColorData
{
	public int uid;
	public int r;
	public int g;
	public int b;
}

public class CommonShopColorTBL : Singleton<CommonShopColorTBL>, ITable
{
	List<CommonShopColorData> lstData;

	public CommonShopColorTBL()
	{
		lstData = new List<CommonShopColorData>();
	}

	public override string ToString()
	{
		return string.Format("[CommonShopColorTBL] Data count : {0}", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(Constants.DataTableDirectory, "ShopColorTBL.txt");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	bool LoadData(string path, string file)
	{
		var reader = new TableReader();
		if (reader.Open(path, file, false) == false)
			return false;

		string[] split = null;
		while (true)
		{
			// TableReader read end flag
			if (reader.ReadLine(out split) == false)
				break;

			CommonShopColorData data = new CommonShopColorData();
			int index = 0;
			// Each row needs four numeric columns in the order id, r, g, b; a non-numeric value
			// makes int.Parse throw.
			data.uid = int.Parse(split[index++]);
			data.r = int.Parse(split[index++]);
			data.g = int.Parse(split[index++]);
			data.b = int.Parse(split[index++]);
			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	public static UIColor GetColor(int uid)
	{
		UIColor color = null;
		foreach(var data in Inst.lstData)
		{
			if(uid == data.uid)
			{
				// A new UIColor is built on each call, and the break means that if ids repeat,
				// only the earliest row is used.
				color = new UIColor(data.r, data.g, data.b);
				break;
			}
		}

		// Stays null when no row has the requested id.
		return(color);
	}
}
