/*
 * Loads grade-relieve cost rows keyed by gradeNo and looks them up by grade. Initialize fills
 * dicData through LoadData, which reads three columns per row: gradeNo, a byte cost type and an
 * int cost value.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipGradeRelieveData
{
	public int						gradeNo;

	public byte						gradeRelieveCostType;

	public int						gradeRelieveCostValue;
}

public class EquipGradeRelieveTBL : Singleton<EquipGradeRelieveTBL>, ITable
{
	Dictionary<int,EquipGradeRelieveData>	dicData;
	public EquipGradeRelieveTBL()
	{
		dicData = new Dictionary<int, EquipGradeRelieveData>();
	}

	public override string ToString()
	{
		return string.Format(@"[EquipGradeRelieveTBL] Count : {0}", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData( FilePathDefine.BaseTBLPath, FileNameDefine.EquipGradeRelieveTBL );
	}
	public void Destroy()
	{
		dicData.Clear();
	}

	private bool LoadData( string path, string file )
	{
		string[] strLine;
		EquipGradeRelieveData equiData;
		int i;

		TableReader reader = new TableReader();

		if(false == reader.Open(path, file, false))
		{
			return false;
		}

		while(reader.ReadLine(out strLine))
		{
			i = 0;
			equiData = new EquipGradeRelieveData();

			equiData.gradeNo					= int.Parse(strLine[i++]);
			// byte.Parse throws OverflowException for values outside 0–255, so the cost type
			// column must stay in that range.
			equiData.gradeRelieveCostType		= byte.Parse(strLine[i++]);
			equiData.gradeRelieveCostValue		= int.Parse(strLine[i++]);

			// Dictionary.Add throws ArgumentException on a repeated gradeNo, so each grade may
			// appear only once in the file.
			dicData.Add(equiData.gradeNo,equiData);
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// Reads the singleton's dictionary. For an unknown grade it logs an error and returns null, so
	/// callers must check the result.
	/// </summary>
	public static EquipGradeRelieveData GetData(int gradeNo)
	{
		EquipGradeRelieveData equipData = null;

		if(false == Singleton<EquipGradeRelieveTBL>.Inst.dicData.TryGetValue(gradeNo, out equipData))
		{
			Debug.LogErrorFormat( "[{0}]테이블 Error. 그레이드 번호를 찾을 수 없다. equipGrade: {1}", Singleton<EquipGradeRelieveTBL>.Inst.ToString() , gradeNo );
		}

		return equipData;
	}
}
