/*
 * Loads the home-run buff item table from a downloaded table file into a dictionary keyed by buff
 * id. Static GetData reads it from the singleton after Initialize, and Destroy empties it.
 */
using System.Collections.Generic;
using UnityEngine;

public class HomerunBuffItemData
{
	public int		     buffID;
	public int             buffNameStringID;
	public string       buffIcon = string.Empty;
	public int             buffMoney;
	public int			buffCash;
	public int             buffEffect;
	public int                        buffToolTipStringID;
}

public class HomerunBuffItemTBL : Singleton<HomerunBuffItemTBL>, ITable
{
    /// <summary>
    /// Each buffID may appear only once, because Add throws on a repeat, including when Initialize
    /// runs again without Destroy.
    /// </summary>
    private Dictionary<int, HomerunBuffItemData> dicData;

	public HomerunBuffItemTBL()
	{
        dicData = new Dictionary<int, HomerunBuffItemData>();
	}

	public override string ToString()
	{
		return string.Format( "[HomerunBuffItemData], {0}", dicData.Count );
	}

	public bool Initialize()
	{
		return LoadData(Util_Resource.s_TableDownPath, "homerunbufftexttable.tbl");
	}

	public void Destroy()
	{
        dicData.Clear();
	}

	private bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();

		if ( false == reader.Open(path, file, false) )
		{
			return false;
		}

		string[]			datas;
		HomerunBuffItemData	data;
		int					idx;

		while ( reader.ReadLine(out datas) )
		{
			data = new HomerunBuffItemData();
			idx	 = 0;

			// Seven cells per row in this fixed order. The icon stays raw text and the rest go
			// through int.Parse, which throws on non-numeric text.
			data.buffID			= int.Parse(datas[idx++]);
			data.buffNameStringID	= int.Parse(datas[idx++]);
			data.buffIcon				= datas[idx++];		
			data.buffMoney    = int.Parse(datas[idx++]);
			data.buffCash           = int.Parse(datas[idx++]);
			data.buffEffect = int.Parse(datas[idx++]);			
			data.buffToolTipStringID = int.Parse(datas[idx++]);
			dicData.Add(data.buffID, data);
		}

		reader.Close();

		return true;
	}

	public static HomerunBuffItemData GetData(int uID)
	{
		HomerunBuffItemData		data = null;

        // A missing id logs an error with the table name and row count from ToString, then yields
        // null, so callers must check the result.
        if (Singleton<HomerunBuffItemTBL>.Inst.dicData.TryGetValue(uID, out data))
            return data;

        Debug.LogErrorFormat("[{0}], 아이템의 보상설정이 올바르게 되어 있지 않습니다. ({1})", Singleton<HomerunBuffItemTBL>.Inst.ToString(), uID);
		return null;
	}
}
