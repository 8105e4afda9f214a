/*
 * Reads rows of club battle point entries from the "ClubBattlePoint" data table and groups them by
 * user class in a singleton dictionary. Initialize must succeed before GetPointList can find any
 * class.
 */
using System;
using System.Collections.Generic;

public class ClubBattlePointTBL : Singleton<ClubBattlePointTBL>, ITable
{
	public Dictionary<byte, ClubBattlePointData> dicData { get; private set; }

	public ClubBattlePointTBL()
	{
		dicData = new Dictionary<byte, ClubBattlePointData>();
	}

	public override string ToString()
	{
		return string.Format("ClubBattlePoint Table :: Count = {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Data/", "ClubBattlePoint");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if( !reader.Open(path, file, false ) )
			return false;

		while (true)
		{
			string[] col;
			if (!reader.ReadLine(out col))
				break;

			ClubBattlePointData data = new ClubBattlePointData();
			int i = 0;

			ClubBattleClassPointInfo point = new ClubBattleClassPointInfo();

			// Each row holds point type, user class, point value and string ID, in that order;
			// byte.Parse throws on values outside 0 to 255.
			point.pointType = byte.Parse(col[i++]);

			byte userClass = byte.Parse(col[i++]);

			point.pointValue = int.Parse(col[i++]);
			point.stringID = int.Parse(col[i++]);

			ClubBattlePointData origin = null;

			// The first row for a class creates its list, and later rows append in file order, so
			// two rows for class 3 give one entry holding two points.
			if (!dicData.TryGetValue(userClass, out origin))
			{
				data.lstData = new List<ClubBattleClassPointInfo>();
				data.lstData.Add(point);
				dicData.Add(userClass, data);
			}
			else
			{
				origin.lstData.Add(point);
			}
		}

		reader.Close();

		return true;
	}

	public static ClubBattlePointData GetPointList(byte userClass)
	{
		ClubBattlePointData tmpData = null;

		if (Singleton<ClubBattlePointTBL>.Inst.dicData.TryGetValue(userClass, out tmpData))
			return tmpData;
		
		// A class with no rows gives null, so callers must check.
		return null;
	}
}
