/*
 * Loads ShopImageTBL.txt into a list and returns the image file name stored for a user type and
 * language pair.
 */
using UnityEngine;
using System;
using Manage;
using System.Collections.Generic;

public class CommonShopImageData
{
	public int userType;
	public string imageFileName;
	public int languageType;
}

public class CommonShopImageTBL : Singleton<CommonShopImageTBL>, ITable
{
	List<CommonShopImageData> lst;

	public CommonShopImageTBL()
	{
		lst = new List<CommonShopImageData>();
	}
	
	public override string ToString()
	{
		return string.Format("[CommonShopImageTBL] Data count : {0}", lst.Count);
	}

	public bool Initialize()
	{
		return LoadData(Constants.DataTableDirectory, "ShopImageTBL.txt");
	}

	public void Destroy()
	{
		lst.Clear();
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
			if(reader.ReadLine(out split) == false)
				break;

			var data = new CommonShopImageData();
			var index = 0;
			data.userType = int.Parse(split[index++]);
			// The middle column is kept as text, while the columns on either side are parsed as
			// integers.
			data.imageFileName = split[index++];
			data.languageType = int.Parse(split[index++]);
			lst.Add(data);
		}

		reader.Close();

		return true;
	}

	public static string GetImageName(int userType, int languageType)
	{
		// Both user type and language must match exactly, and the first such row wins; unlike the
		// banner table, -1 is not a wildcard here. Example: user type 2 with language 1 skips a
		// row for 2 and 0.
		foreach(var data in Inst.lst)
		{
			if(data.userType == userType)
			{
				if(data.languageType == languageType)
					return(data.imageFileName);
			}
		}

		// An empty string, not null, signals that no row matched.
		return(string.Empty);
	}
}
