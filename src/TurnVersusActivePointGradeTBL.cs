using System.Collections.Generic;
using UnityEngine;

public class TurnVersusActivePointGrade
{
	public int			gradeID;
	public int			pointMin;
	public int			pointMax;
	public string		MainGradeIcon;
	public string		SubGradeIcon;
}

/// <summary>
/// Turn-versus grades by the active point range each one covers.
/// </summary>
public class TurnVersusActivePointGradeTBL : Singleton<TurnVersusActivePointGradeTBL>, ITable
{
	private List<TurnVersusActivePointGrade> lstData;

	public TurnVersusActivePointGradeTBL()
	{
		lstData = new List<TurnVersusActivePointGrade>();
	}

	public override string ToString()
	{
		return string.Format( "[TurnVersusActivePointGrade], {0}", lstData.Count );
	}

	public bool Initialize()
	{
		return LoadData(Util_Resource.s_TableDownPath, "TurnVersusActivePointGrade.txt");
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

		string[]					datas;
		TurnVersusActivePointGrade	data;
		int							idx;

		while ( reader.ReadLine(out datas) )
		{
			data = new TurnVersusActivePointGrade();
			idx	 = 0;

			// Five columns per row: grade ID, lowest point, highest point, main and sub icon.
			data.gradeID		= int.Parse(datas[idx++]);
			data.pointMin		= int.Parse(datas[idx++]);
			data.pointMax		= int.Parse(datas[idx++]);
			data.MainGradeIcon	= datas[idx++];
			data.SubGradeIcon	= datas[idx++];
			lstData.Add(data);
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// The grade whose range holds the point; null, with an error logged, when none does.
	/// </summary>
	public static TurnVersusActivePointGrade GetDataByPoint(int point)
	{
		foreach (TurnVersusActivePointGrade data in Singleton<TurnVersusActivePointGradeTBL>.Inst.lstData)
		{
			if (data.pointMin <= point && point <= data.pointMax)
				return data;
		}

		Debug.LogErrorFormat("[{0}], no grade holds the point ({1})", Singleton<TurnVersusActivePointGradeTBL>.Inst.ToString(), point);
		return null;
	}
}
