/*
 * Loads QuickMenuTBL.txt into a list of quick menu rows and looks rows up by link type. GetList
 * hands out the stored list itself, so callers that change it change the table.
 */
using UnityEngine;
using System;
using Manage;
using System.Collections.Generic;

public class CommonQuickMenuData
{
	public int uID;
	public QuickType type;
	public int stringID;
	public int excHandling;
	public int link_Type;
	public int link_Sub_Type;
	public int move_Type;
	public string sprite_Name;

	/// <summary>
	/// Integer division drops the last two digits of link_Type; for example, 1203 gives 12.
	/// </summary>
	public int mainScene { get { return link_Type / 100; } }
}

public class CommonQuickMenuTBL : Singleton<CommonQuickMenuTBL>, ITable
{
	List<CommonQuickMenuData> lstData;

	public CommonQuickMenuTBL()
	{
		lstData = new List<CommonQuickMenuData>();
	}

	public override string ToString()
	{
		return string.Format("[CommonQuickMenuTBL] Data count : {0}", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData(Constants.DataTableDirectory, "QuickMenuTBL.txt");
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

			var data = new CommonQuickMenuData();
			var index = 0;

			data.uID = int.Parse(split[index++]);
			// The parsed number is cast straight to QuickType, so values with no named member are
			// stored as they are.
			data.type = (QuickType)int.Parse(split[index++]);
			data.stringID = int.Parse(split[index++]);
			data.excHandling = int.Parse(split[index++]);
			data.link_Type = int.Parse(split[index++]);
			data.link_Sub_Type = int.Parse(split[index++]);
			data.move_Type = int.Parse(split[index++]);
			data.sprite_Name = split[index++];

			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	public static CommonQuickMenuData GetData(int link_Type)
	{
		// An empty table is reported through Debug.Assert and the method returns null.
		if(Inst.lstData.Count == 0)
		{
			Debug.Assert(0 < Inst.lstData.Count);
			return (null);
		}

		// Returns the first row in file order whose link type matches, or null after the loop when
		// none does.
		foreach (var data in Inst.lstData)
		{
			if (data.link_Type == link_Type)
				return (data);
		}

		return (null);
	}

	public static List<CommonQuickMenuData> GetList()
	{
		return (Inst.lstData);
	}

	public static List<CommonQuickMenuData> GetListByMainScene(int mainScene)
	{
		return(null);
	}
}
