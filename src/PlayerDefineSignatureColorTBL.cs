/*
 * Loads a table of per-rank signature colour settings into a dictionary keyed by rank, and answers
 * lookups through a static method on the singleton instance. Initialize fills the dictionary and
 * must run before TryGetData finds anything. Destroy empties it again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PlayerDefineSignatureColorTBL : Singleton<PlayerDefineSignatureColorTBL>, ITable
{
	private Dictionary<int, SignatureColorData> dic;
	
	public PlayerDefineSignatureColorTBL()
	{
		dic = new Dictionary<int, SignatureColorData>();
	}
	
	public override string ToString()
	{
		return string.Format("AvatarColorInfo_RankLevel : <{0} EA>", dic.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("TableBundles/", "AvatarColorInfo_RankLevel");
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
			
			// If the table can't be opened, Initialize returns false and the dictionary stays as
			// it was.
			if (!reader.Open(path, file, false))
				return isFail;
			
			while (reader.ReadLine(out var v))
			{
				int i = 0;
				
				// Fields are read by position: the rank, four colour enum values stored as
				// integers, then the effect name. A short row or non-numeric text throws here.
				var rank = int.Parse(v[i++]);
				var color_sign = (ContentsColorData.Color_Signature)int.Parse(v[i++]);
				var color_edge = (ContentsColorData.Color_Signature)int.Parse(v[i++]);
				var color_shadow = (ContentsColorData.Color_Signature)int.Parse(v[i++]);
				var color_effect = (ContentsColorData.Color_Signature)int.Parse(v[i++]);
				var go_eff_name = v[i++];
				
				// Add throws on a repeated rank, so each rank may appear only once. The exception
				// is logged and rethrown, and rows read before it stay in the dictionary.
				dic.Add(rank, new SignatureColorData(rank, color_sign, color_edge, color_shadow, color_effect, go_eff_name));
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
	
	private SignatureColorData GetData(int rank)
	{
		SignatureColorData data = null;
		
		if (!dic.TryGetValue(rank, out data))
		{
			Debug.LogErrorFormat("{0}, 해당 계급의 서명 색상 값이 없습니다. = [{1}]", Inst.ToString(), rank);
		}
		
		return data;
	}
	
	public static bool TryGetData(int rank, out SignatureColorData data)
	{
		// A rank with no entry gives null plus an error log, so this returns false with data set
		// to null.
		data = Inst.GetData(rank);
		return (data != null);
	}
}
