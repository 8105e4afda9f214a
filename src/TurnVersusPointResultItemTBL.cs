using System.Collections.Generic;
using UnityEngine;

public class TurnVersusPointResultItemData
{
	/// <summary> The accumulated active point the reward is paid at, as the table writes it. </summary>
	public string		accumPoint;
	public int			itemUID;
	public int			count;
}

/// <summary>
/// Turn-versus rewards paid as the week's active point accumulates, in table order.
/// </summary>
public class TurnVersusPointResultItemTBL : Singleton<TurnVersusPointResultItemTBL>, ITable
{
	private List<TurnVersusPointResultItemData> lstData;

	public TurnVersusPointResultItemTBL()
	{
		lstData = new List<TurnVersusPointResultItemData>();
	}

	public override string ToString()
	{
		return string.Format( "[TurnVersusPointResultItemData], {0}", lstData.Count );
	}

	public bool Initialize()
	{
		return LoadData(Util_Resource.s_TableDownPath, "TurnVersusPointResultItem.txt");
	}

	public void Destroy()
	{
		lstData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();

		if ( false == reader.Open(path, file, false) )
		{
			return false;
		}

		string[]						datas;
		TurnVersusPointResultItemData	data;
		int								idx;

		while ( reader.ReadLine(out datas) )
		{
			data = new TurnVersusPointResultItemData();
			idx	 = 0;

			// Three columns per row: accumulated point, item ID, item count.
			data.accumPoint	= datas[idx++];
			data.itemUID	= int.Parse(datas[idx++]);
			data.count		= int.Parse(datas[idx++]);
			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	public static List<TurnVersusPointResultItemData> GetDataList()
	{
		return Singleton<TurnVersusPointResultItemTBL>.Inst.lstData;
	}
}
