/*
 * Loads uniform buff rows keyed by a unique id, and callers fetch one with GetBuffInfo. Each row
 * links an item id and home and away uniform ids to a buff type and value. GetName resolves its
 * display text through the item table.
 */
using System.Collections.Generic;
using UnityEngine;

public class UniformBuffData
{
	public enum BuffType : int
	{
		condition = 1,
		stat_all = 2,
	}

	public enum SlotType : int
	{
		None = 0,
		A = 2,
		B = 4,
		/// <summary>
		/// All equals A and B combined as bits: 2 | 4.
		/// </summary>
		All = 6,
	}

	public int UniqueID;
	public int ItemID;
	public int HomeUniformID;
	public int AwayUniformID;
	public BuffType Type;
	public int Value;

	public bool isCondition => Type == BuffType.condition;

	public string GetName()
	{
		ItemTBLData data = ItemTBL.GetData(ItemID);
		if (data == null)
		{
			// An item id missing from ItemTBL gives an empty name, not null.
			return string.Empty;
		}
		return Manage.Utility.GetString(data.itemName);
	}
}

public class ManageUniformSpecTBL : Singleton<ManageUniformSpecTBL>, ITable
{
	private Dictionary<int, UniformBuffData> dicData;

	public ManageUniformSpecTBL()
	{
		dicData = new Dictionary<int, UniformBuffData>();
	}

	public override string ToString()
	{
		return string.Format(Module1.ke<string>(3460193995u), dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData(Module1.kg<string>(2944297942u), Module1.kg<string>(992220826u));
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader tableReader = new TableReader();
		if (!tableReader.Open(path, file, false))
		{
			return false;
		}
		string[] columns;
		while (tableReader.ReadLine(out columns))
		{
			UniformBuffData uniformBuffData = new UniformBuffData();
			int index = 0;
			uniformBuffData.UniqueID = int.Parse(columns[index++]);
			uniformBuffData.ItemID = int.Parse(columns[index++]);
			uniformBuffData.HomeUniformID = int.Parse(columns[index++]);
			uniformBuffData.AwayUniformID = int.Parse(columns[index++]);
			// The type number is cast without any check, so values other than 1 and 2 are stored
			// as they are, and isCondition is false for them.
			uniformBuffData.Type = (UniformBuffData.BuffType)int.Parse(columns[index++]);
			uniformBuffData.Value = int.Parse(columns[index++]);
			// A repeated unique id makes Add throw.
			dicData.Add(uniformBuffData.UniqueID, uniformBuffData);
		}
		tableReader.Close();
		return true;
	}

	public static UniformBuffData GetBuffInfo(int itemID)
	{
		UniformBuffData value = null;
		// On a miss, the error is logged with the table summary and the key, and null is returned,
		// so callers must check the result.
		if (!Singleton<ManageUniformSpecTBL>.Inst.dicData.TryGetValue(itemID, out value))
		{
			string s = Module1.ke<string>(2976009041u);
			object[] args = new object[2]
			{
				Singleton<ManageUniformSpecTBL>.Inst.ToString(),
				itemID
			};
			Debug.LogErrorFormat(s, args);
		}
		return value;
	}
}
