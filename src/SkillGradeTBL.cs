using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A skill grade and its icon.
/// </summary>
public class SkillGradeData
{
	public int grade;
	public string gradeIcon;
}

//==============================================================================================================================
/// <summary>
/// The skill grade table: one row a grade. Columns: grade, gradeIcon.
/// </summary>
public class SkillGradeTBL : Singleton<SkillGradeTBL>, ITable
{
	private Dictionary<int, SkillGradeData> dicData;

	public SkillGradeTBL() { dicData = new Dictionary<int, SkillGradeData>(); }

	public override string ToString() { return string.Format( "[SkillGradeTBL] - COUNT : {0}" , dicData.Count ); }

	public bool Initialize()
	{
		return LoadData( "data", "SkillGrade" );
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();		// 테이블 리더.

		if (reader.Open(path, file) == false)
			return false;

		SkillGradeData data;
		string[] strData;
		int		  i;

		while ( true )
		{
			if (reader.ReadLine(out strData) == false)
				break;

			i = 0;

			data = new SkillGradeData();
			data.grade		= int.Parse(strData[i++]);
			data.gradeIcon	= strData[i++];

			dicData.Add(data.grade, data);
		}

		reader.Close();
		return true;
	}

	/// <summary>
	/// Null, without a log, for a grade the table lacks (callers pass 0 for no skill).
	/// </summary>
	public static SkillGradeData GetData(int grade)
	{
		SkillGradeData pSkillGradeData = null;
		Inst.dicData.TryGetValue( grade, out pSkillGradeData );
		return pSkillGradeData;
	}
}
