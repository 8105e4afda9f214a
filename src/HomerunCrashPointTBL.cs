/*
 * Loads the home-run crash point table, one point value per object id, from a downloaded table
 * file into a dictionary that static GetData reads on the singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomerunCrashPointData
{
    public int			   objectID;
    public int			   objectCrashPoint;
}

public class HomerunCrashPointTBL : Singleton<HomerunCrashPointTBL>, ITable
{
    private Dictionary<int, HomerunCrashPointData> dicData;

	public HomerunCrashPointTBL()
	{
        dicData = new Dictionary<int, HomerunCrashPointData>();
	}

	public override string ToString()
	{
		return string.Format( "[HomerunCrashPointData], {0}", dicData.Count );
	}

	public bool Initialize()
	{
		return LoadData(Util_Resource.s_TableDownPath, "homeruncrashpointtable.tbl");
	}

	public void Destroy()
	{
        dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();

		// False when the file cannot be opened, before any row is read.
		if ( false == reader.Open(path, file, false) )
		{
			return false;
		}

		string[]			datas;
		HomerunCrashPointData	data;
		int					idx;

		while ( reader.ReadLine(out datas) )
		{
			data = new HomerunCrashPointData();
			idx	 = 0;

			// Each row needs two integer cells, the object id and then its crash point. A repeated
			// object id makes Add throw.
			data.objectID			    = int.Parse(datas[idx++]);
			data.objectCrashPoint = int.Parse(datas[idx++]);
            dicData.Add(data.objectID, data);
		}

		reader.Close();

		return true;
	}

	public static HomerunCrashPointData GetData(int uID)
	{
		HomerunCrashPointData		data = null;

        // A missing id logs an error with the table summary from ToString and returns null.
        if (Singleton<HomerunCrashPointTBL>.Inst.dicData.TryGetValue(uID, out data))
            return data;

        Debug.LogErrorFormat("[{0}], 아이템의 보상설정이 올바르게 되어 있지 않습니다. ({1})", Singleton<HomerunCrashPointTBL>.Inst.ToString(), uID);
		return null;
	}
}
