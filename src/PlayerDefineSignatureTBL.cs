/*
 * Loads a table that maps player IDs to a signature path string. Lookups and the whole map are
 * served through static methods on the singleton instance. Initialize fills the map and Destroy
 * clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefineSignatureTBL : Singleton<PlayerDefineSignatureTBL>, ITable
{
	private Dictionary<int, string> dic;
	
	public PlayerDefineSignatureTBL()
	{
		dic = new Dictionary<int, string>();
	}
	
	public override string ToString()
	{
		return string.Format("AvatarSignInfo : <{0} EA>", dic.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("TableBundles/", "AvatarSignInfo");
	}
	
	public void Destroy()
	{
		dic.Clear();
	}
	
	bool LoadData(string path, string file)
	{
		bool isFail = false;
		
		try
		{
			TableReader reader = new TableReader();
			
			if (!reader.Open(path, file, false))
				return isFail;
			
			while (reader.ReadLine(out var v))
			{
				int i = 0;
				
				// Each row holds two fields: an integer player ID, then the path. A repeated ID
				// makes Add throw, and that exception is logged and rethrown.
				var playerid = int.Parse(v[i++]);
				var path_ = v[i++];
				
				dic.Add(playerid, path_);
			}
			
			reader.Close();
		}
		catch (Exception e)
		{
			Debug.LogError(e);
			throw e;
		}
		
		return true;
	}
	
	private string GetPath(int playerID)
	{
		string path = null;
		if (!dic.TryGetValue(playerID, out path))
		{
			Debug.LogErrorFormat("{0}, 해당 계급의 서명 경로가 없습니다. = [{1}]", Inst.ToString(), playerID);
		}
		
		return path;
	}
	
	public static bool TryGetPath(int playerID, out string path)
	{
		path = Inst.GetPath(playerID);
		// An empty path in the table counts as not found here, even though the ID exists and no
		// error was logged.
		return !string.IsNullOrEmpty(path);
	}
	
	public static Dictionary<int, string> GetDataList()
	{
		return Inst.dic;
	}
}
