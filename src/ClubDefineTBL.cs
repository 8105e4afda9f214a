using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 클럽 상수 테이블. One row a constant: its ClubDefine number and its value.
/// </summary>
public class ClubDefineTBL : Singleton<ClubDefineTBL>, ITable
{
	private Dictionary<ClubDefine, float>	dicData;

	public ClubDefineTBL()
	{
		dicData = new Dictionary<ClubDefine, float>();
	}

	public int length
	{
		get { return dicData != null ? dicData.Count : 0; }
	}

	public override string ToString ()
	{
		return string.Format("ClubDefineTBL count : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("Data/BattleData", "ClubDefine");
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
			int index = 0;
			ClubDefine type = (ClubDefine)int.Parse(arData[index++]);
			float value = float.Parse(arData[index++], System.Globalization.CultureInfo.InvariantCulture);

			dicData[type] = value;
		}

		iReader.Close();
		return true;
	}

	/// <summary>
	/// A constant missing from the table logs an error and reads 0.
	/// </summary>
	static public float GetData(ClubDefine type)
	{
		float value = 0f;
		if (!Singleton<ClubDefineTBL>.Inst.dicData.TryGetValue(type, out value))
		{
			Debug.LogErrorFormat("ClubDefineTBL ID = ({0})=> Not found value!!", type);
			return 0f;
		}
		return value;
	}
}
