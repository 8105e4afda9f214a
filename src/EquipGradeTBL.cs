/*
 * Loads equipment grade rows (number, name, icon, gradeEquipNext) into a dictionary keyed by
 * gradeNo. Rows are served through a static GetData, which only finds data after Initialize has
 * run LoadData.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipGradeData
{
	public int					gradeNo;

	public string				gradeName;

	public string				gradeIcon;

	public byte					gradeEquipNext;
}

public class EquipGradeTBL : Singleton<EquipGradeTBL>, ITable
{
	Dictionary<int,EquipGradeData>	dicData;
	public EquipGradeTBL()
	{
		dicData = new Dictionary<int, EquipGradeData>();
	}

	public override string ToString()
	{
		return string.Format(@"[EquipGradeTBL] Count : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData( FilePathDefine.BaseTBLPath, FileNameDefine.EquipGradeTBL );
	}
	public void Destroy()
	{
		dicData.Clear();
	}
	
	private bool LoadData( string path, string file )
	{
		string[] strLine;
		EquipGradeData equiData;
		int i;

		TableReader reader = new TableReader();

		if(false == reader.Open(path, file, false))
		{
			return false;
		}

		while(reader.ReadLine(out strLine))
		{
			i = 0;
			equiData = new EquipGradeData();

			equiData.gradeNo					= int.Parse(strLine[i++]);
			equiData.gradeName					= strLine[i++];
			equiData.gradeIcon					= strLine[i++];
			// byte.Parse throws OverflowException for values above 255 or below 0.
			equiData.gradeEquipNext				= byte.Parse(strLine[i++]);


			// Add throws ArgumentException on a repeated gradeNo, so grades must be unique in the
			// file.
			dicData.Add(equiData.gradeNo,equiData);
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// Logs an error and returns null when the grade is absent, rather than throwing.
	/// </summary>
	public static EquipGradeData GetData(int gradeNo)
	{
		EquipGradeData equipData = null;

		if(false == Singleton<EquipGradeTBL>.Inst.dicData.TryGetValue(gradeNo, out equipData))
		{
			Debug.LogErrorFormat( "[{0}]테이블 Error. 그레이드 번호를 찾을 수 없다. equipGrade: {1}", Singleton<EquipGradeTBL>.Inst.ToString() , gradeNo );
		}

		return equipData;
	}
}
