/*
 * Loads shop direct package definitions from the ShopDirectDefine table into a list and looks them
 * up by package UID. Initialize must run before GetData, which searches the list in order; Destroy
 * empties the list so the singleton can be loaded again.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShopDirectDefineData
{
	public int packageUID;
	public int	packageNameStringID;
	public int	missionTextStringID;
	public int	packageValidDay;
	public int packageValidDayStringID;
	public string packageImageName;
	public string packageEmblemName;

	public byte	packageRepurchaseState;
	public byte	directRewardsStepCount;
}

public class ShopDirectDefineTBL : Singleton<ShopDirectDefineTBL>, ITable
{
	/// <summary>
	/// Filled in file order by LoadData; duplicate UIDs are kept, but GetData returns only the
	/// earliest one.
	/// </summary>
	List<ShopDirectDefineData> lstData = null;
	public List<ShopDirectDefineData> tblList
	{
		get { return lstData; }
	}

	public ShopDirectDefineTBL()
	{
		lstData = new List<ShopDirectDefineData>();
	}

	public string ToString()
	{
		return string.Format("[ShopDirectDefineTBL ({0})]", lstData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Tables", "ShopDirectDefine");
	}
	public void Destroy()
	{
		lstData.Clear();
	}

	/// <summary>
	/// Each row is read in a fixed column order: five integers, two strings, then two bytes. A cell
	/// that doesn't parse as its type makes Parse throw, which ends the load.
	/// </summary>
	private bool LoadData(string path, string file)
	{
		TableReader TR = new TableReader();
		if (!TR.Open(path, file))
			return false;

		string[] words = null;
		ShopDirectDefineData data = null;

		while (TR.ReadLine(out words))
		{
			data = new ShopDirectDefineData();

			int index = 0;
			data.packageUID					= int.Parse(words[index++]);
			data.packageNameStringID = int.Parse(words[index++]);
			data.missionTextStringID = int.Parse(words[index++]);
			data.packageValidDay = int.Parse(words[index++]);
			data.packageValidDayStringID = int.Parse(words[index++]);
			data.packageImageName = words[index++];
			data.packageEmblemName = words[index++];

			data.packageRepurchaseState = byte.Parse(words[index++]);
			data.directRewardsStepCount = byte.Parse(words[index++]);

			lstData.Add(data);
		}

		TR.Close();
		return true;
	}

	/// <summary>
	/// Returns the first row whose packageUID matches, or null when no row does.
	/// </summary>
	public ShopDirectDefineData GetData(int uid)
	{
		ShopDirectDefineData data = null;
		if (lstData == null)
		{
			return null;
		}
		foreach (var iter in lstData)
		{
			data = iter;

			if (data.packageUID != uid) continue;
			else
			{
				return data;
			}
		}
		return null;
	}
}
