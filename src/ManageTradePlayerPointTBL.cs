/*
 * Loads a table that maps each player kind to a point value, which callers read through the static
 * GetPlayerPoint on the singleton. Initialize fills the dictionary and Destroy clears it.
 */
using System.Collections.Generic;

public class ManageTradePlayerPointTBL : Singleton<ManageTradePlayerPointTBL>, ITable
{
	private Dictionary<int, ManageTradePlayerPointTBLData> dic;

	public ManageTradePlayerPointTBL()
	{
		dic = new Dictionary<int, ManageTradePlayerPointTBLData>();
	}

	public override string ToString()
	{
		return string.Format(Module1.kf<string>(3052958565u), dic.Count);
	}

	public bool Initialize()
	{
		return LoadData(Module1.ke<string>(885964087u), Module1.ki<string>(3009281925u));
	}

	public void Destroy()
	{
		dic.Clear();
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
			ManageTradePlayerPointTBLData data = new ManageTradePlayerPointTBLData();
			int index = 0;
			data.playerKind = int.Parse(columns[index++]);
			data.PlayerPoint = int.Parse(columns[index++]);
			// A repeated player kind in the file makes Add throw, so each kind may appear only
			// once.
			dic.Add(data.playerKind, data);
		}
		tableReader.Close();
		return true;
	}

	public static int GetPlayerPoint(int playerKind)
	{
		// Scans the entries rather than doing a keyed lookup, with the same result. An unknown
		// kind, or a call before Initialize, yields 0.
		foreach (KeyValuePair<int, ManageTradePlayerPointTBLData> current in Singleton<ManageTradePlayerPointTBL>.Inst.dic)
		{
			if (playerKind == current.Key)
			{
				return current.Value.PlayerPoint;
			}
		}
		return 0;
	}
}
