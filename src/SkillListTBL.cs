/*
 * Loads the skill table from the "data/SkillList" source into a dictionary keyed by uniqueID and
 * serves rows by ID through the singleton. Initialize must succeed before GetData is used. Destroy
 * empties the dictionary, so lookups fail until the table is loaded again.
 */
using System.Collections.Generic;
using UnityEngine;

//==============================================================================================================================
/// <summary>
/// The skill table: one SkillData a row, keyed by its unique ID. Columns: uniqueID, nameID,
/// skillType, skillGrade, termsType, termsValue, position, subPosition, skillSituation, three
/// (AddStatType, value) pairs, skillExplainID, skillIcon.
/// </summary>
public class SkillListTBL : Singleton<SkillListTBL>, ITable
{
	private Dictionary<int, SkillData> dicData;

	public SkillListTBL() { dicData = new Dictionary<int, SkillData>(); }

	public override string ToString() { return string.Format( "[SkillListTBL] - COUNT : {0}" , dicData.Count ); }

	public bool Initialize()
	{
		return LoadData( "data", "SkillList" );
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

		SkillData data;				// 테이블 데이타 포인터.
		string[] strData;
		int		  i;									// Loop Var

		while ( true )
		{
			if (reader.ReadLine(out strData) == false)
				break;

			i = 0;

			data = new SkillData();

			// The running index i consumes the columns strictly in order, so adding or removing a
			// column shifts every later field. A short row throws IndexOutOfRangeException, and a
			// non-numeric cell throws FormatException; neither is caught here.
			data.uniqueID		= int.Parse(strData[i++]);
			data.nameID			= int.Parse(strData[i++]);
			data.skillType		= int.Parse(strData[i++]);
			data.skillGrade		= int.Parse(strData[i++]);
			data.termsType		= (SkillTermsType)int.Parse(strData[i++]);
			data.termsValue		= int.Parse(strData[i++]);
			data.position		= int.Parse(strData[i++]);
			data.subPosition	= int.Parse(strData[i++]);
			data.skillSituation	= int.Parse(strData[i++]);

			// The number of (type, value) pairs read follows the length of the addStat array that
			// SkillData creates, at two columns per entry.
			for (int n = 0; n < data.addStat.Length; ++n)
			{
				AddStatType type = (AddStatType)int.Parse(strData[i++]);
				int value = int.Parse(strData[i++]);
				data.addStat[n] = new AddStatData(type, value);
			}

			data.skillExplainID	= int.Parse(strData[i++]);
			data.skillIcon		= strData[i++];

			// Dictionary.Add throws on a repeated uniqueID, so IDs must be unique in the data.
			dicData.Add(data.uniqueID, data);
		}

		reader.Close();
		return true;
	}

	public static SkillData GetData(int uniqueID)
	{
		SkillData pSkillData = null;
		// An unknown ID logs an error with the current row count and returns null, so callers must
		// handle null.
		if( false == Inst.dicData.TryGetValue( uniqueID, out pSkillData ) )
		{
			Debug.LogErrorFormat( "[SkillListTBL] - {0}, Input : uniqueID : {1}" , Inst.ToString() , uniqueID );
			return null;
		}

		return pSkillData;
	}
}
