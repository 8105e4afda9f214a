/*
 * Loads MailTypeTBL.txt into a dictionary keyed by the first column and exposes static getters for
 * a mail type's name, popup value and log type. Every getter goes through GetData, which logs an
 * error and yields null for an unknown type. The getters then return null or 0 in that case.
 */
using UnityEngine;
using System;
using Manage;
using System.Collections.Generic;

public class CommonMailTypeData
{
	public int nIndex;
	public int nName;
	public int nPopupCheck;
	public int nLogType;
}

public class CommonMailTypeTBL : Singleton<CommonMailTypeTBL>, ITable
{
	Dictionary<int, CommonMailTypeData> dicData;

	public CommonMailTypeTBL()
	{
		dicData = new Dictionary<int, CommonMailTypeData>();
	}

	public override string ToString()
	{
		return string.Format("[CommonMailTypeTBL] Data count : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData(Constants.DataTableDirectory, "MailTypeTBL.txt");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		var reader	= new TableReader();
		if (reader.Open(path, file, false) == false)
		{
			return false;
		}

		string[] split = null;
		while (true)
		{
			if (reader.ReadLine(out split) == false)
				break;

			var data = new CommonMailTypeData();
			var index = 0;

			data.nIndex = int.Parse(split[index++]);
			data.nName = int.Parse(split[index++]);
			data.nPopupCheck = int.Parse(split[index++]);
			data.nLogType = int.Parse(split[index++]);
			// Dictionary.Add throws on a repeated key, so each type number may appear only once in
			// the file.
			dicData.Add(data.nIndex, data);
		}

		reader.Close();

		return true;
	}

	public static CommonMailTypeData GetData(int type)
	{
		CommonMailTypeData data = null;
		if (Inst.dicData.TryGetValue(type, out data) == false)
		{
			Debug.LogErrorFormat("{0} - Invalid Type : {1}", Inst.ToString(), type);
			return (null);
		}

		return (data);
	}

	public static string GetMailTypeName(int type)
	{
		var data = GetData(type);
		if (data == null)
			return (null);

		// The name column holds a numeric id that Utility.GetString turns into the displayed text.
		return (Utility.GetString(data.nName));
	}

	public static int GetMailPopup(int type)
	{
		var data = GetData(type);
		// For an unknown type 0 comes back, the same value as a row whose popup column is 0.
		if (data == null)
			return (0);

		return (data.nPopupCheck);
	}

	public static int GetMailLogType(int type)
	{
		var data	= GetData(type);
		if(data == null)
			return (0);

		return (data.nLogType);
	}
}
