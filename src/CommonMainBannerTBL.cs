/*
 * Loads MainBannerTBL.txt into a list in file order and returns every row that matches a banner
 * type and language. A row whose language is -1 matches any requested language.
 */
using UnityEngine;
using System;
using Manage;
using System.Collections.Generic;

public class CommonMainBannerData
{
	public int type;
	public int index;
	public string imageName;
	public int aliveTime;
	public int linkCode;
	public int linkSubCode;
	public string linkURL;
	public int language = -1; // Default value is '-1'. If the value is '-1', ignore the check.
}

public class CommonMainBannerTBL : Singleton<CommonMainBannerTBL>, ITable
{
	List<CommonMainBannerData> lstData;


	public CommonMainBannerTBL()
	{
		lstData = new List<CommonMainBannerData>();
	}

	public override string ToString()
	{
		return string.Format("[CommonMainBannerTBL] Data count : {0}", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(Constants.DataTableDirectory, "MainBannerTBL.txt");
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
			if(reader.ReadLine(out split) == false)
				break;

			CommonMainBannerData data = new CommonMainBannerData();
			int index = 0;
			data.type = int.Parse(split[index++]);
			data.index = int.Parse(split[index++]);
			data.imageName = split[index++];
			data.aliveTime = int.Parse(split[index++]);
			data.linkCode = int.Parse(split[index++]);
			data.linkSubCode = int.Parse(split[index++]);
			data.linkURL = split[index++];
			// This column is read for every row, so the field default of -1 is always overwritten;
			// rows meant for all languages must hold -1 in the file.
			data.language = int.Parse(split[index++]);

			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	bool TryGetDataList(int type, int language, out List<CommonMainBannerData> lstData)
	{
		// The out parameter shadows the field, so the stored rows are reached through this; a new
		// list is built on every call.
		lstData = new List<CommonMainBannerData>();
		// data를 찾을 때 type과 language가 일치해야 한다.
		// language가 없을 경우(default : -1) language check는 무시한다.
		foreach(var data in this.lstData)
		{
			if(data.language != -1)
				if(data.language != language)
					continue;

			if (data.type == type)
				lstData.Add(data);
		}

		// Example: rows of type 1 with languages -1, 2 and 3, queried with type 1 and language 2,
		// yield the first two rows in file order.
		return (0 < lstData.Count);
	}

	public static List<CommonMainBannerData> GetDataList(int type, int language)
	{
		List<CommonMainBannerData> lstData;
		// When nothing matches, the error is logged but the empty list is still returned, never
		// null.
		if (Inst.TryGetDataList(type, language, out lstData) == false)
		{
			// Type and language are printed in decimal and again in hex, so 26 appears as
			// 26(0x1A).
			Debug.LogErrorFormat("{0} - Invalid Type : {1}(0x{1:X}), Language : {2}(0x{2:X})", Inst.ToString(), type, language);
		}

		return (lstData);
	}
}
