using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 엠블럼 문양.
/// </summary>
public class EmblemDesignData
{
	public int		uID;
	public string	rescName;
}

/// <summary>
/// 엠블럼 패턴 무늬.
/// </summary>
public class EmblemBackDesignData
{
	public int		uID;
	public string	rescName;
}

/// <summary>
/// 엠블럼 패턴 색.
/// </summary>
public class EmblemBackColorData
{
	public int		uID;
	public Color	color;
}

/// <summary>
/// 엠블럼 배경.
/// </summary>
public class EmblemBackSkinData
{
	public int		uID;
	public string	rescName;
}

/// <summary>
/// 클럽 엠블럼 배경 테이블: uID and the background's resource name a row.
/// </summary>
public class ClubEmblemBackSkinTBL : Singleton<ClubEmblemBackSkinTBL>, ITable
{
	private Dictionary<int, EmblemBackSkinData>	dicData;

	public ClubEmblemBackSkinTBL()
	{
		dicData = new Dictionary<int, EmblemBackSkinData>();
	}

	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	public override string ToString ()
	{
		return string.Format("ClubEmblemBackSkinTBL count : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Data/BattleData", "ClubEmblemBackSkin");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader iReader = new TableReader();
		if (iReader.Open(path, file, false) == false)
			return false;

		string[] arData;
		while (iReader.ReadLine(out arData))
		{
			EmblemBackSkinData iData = new EmblemBackSkinData();

			int index = 0;
			iData.uID = int.Parse(arData[index++]);
			iData.rescName = arData[index++];

			dicData.Add(iData.uID, iData);
		}

		iReader.Close();
		return true;
	}

	/// <summary>
	/// Returns null (and logs) for an id not in the table.
	/// </summary>
	static public EmblemBackSkinData GetData(int uID)
	{
		EmblemBackSkinData iData = null;
		if (!Singleton<ClubEmblemBackSkinTBL>.Inst.dicData.TryGetValue(uID, out iData))
		{
			Debug.LogErrorFormat("ClubEmblemBackSkinTBL ID = ({0})=> Not found value!!", uID);
			return null;
		}
		return iData;
	}
}
