/*
 * Loads defensive formation rows from a table file and serves them by stadium. Initialize passes
 * the file to LoadData, which parses each row into a FormationData and appends it both to lstData
 * and to a per-stadium list in List_ByStadiumID; Destroy empties both. The static getters go
 * through the singleton instance, so they find nothing until Initialize has run.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class DefenseFormationTBL : Singleton<DefenseFormationTBL>, ITable
{
	private List<FormationData> lstData = new List<FormationData>();

	/// <summary>
	/// Filled only by LoadData. Each list keeps rows in file order and holds the same FormationData
	/// objects as lstData.
	/// </summary>
	public Dictionary<int, List<FormationData>> List_ByStadiumID = new Dictionary<int, List<FormationData>>();

	//--------------------------------------------------------------
	public override string ToString()
	{
		return string.Format(@"[TeamFormationTBL] Count : {0}", lstData.Count);
	}

	//--------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData( FilePathDefine.BaseTBLPath, FileNameDefine.DefenseFormationTBL );
	}
	//--------------------------------------------------------------
	public void Destroy()
	{
		lstData.Clear();
		List_ByStadiumID.Clear();
	}
	//--------------------------------------------------------------
	private bool LoadData( string path, string file )
	{
		string[] strLine;
		FormationData formationData;
		int i;
		float x;
		float z;

		int j;
		
		TableReader reader = new TableReader();

		if(false == reader.Open(path, file, false))
		{
			return false;
		}
		
		// Each row must hold 30 columns: eight scalar fields, the positionFB and positionTB x/z
		// pairs, then nine x/z pairs. A short row throws IndexOutOfRangeException and a
		// non-numeric cell throws FormatException, which ends the load.
		while(reader.ReadLine(out strLine))
		{
			i = 0;
			formationData = new FormationData();
			formationData.uID						= int.Parse(strLine[i++]);
			formationData.stadium_ID				= int.Parse(strLine[i++]);
			formationData.formNameID				= int.Parse(strLine[i++]);
			formationData.mapIcon					= strLine[i++];
			formationData.group_ID					= int.Parse(strLine[i++]);
            formationData.orderNo                   = int.Parse(strLine[i++]);
			formationData.runner1B					= int.Parse(strLine[i++]);
			formationData.runner3B					= int.Parse(strLine[i++]);

			// InvariantCulture makes a '.' decimal parse the same way under any device locale. The
			// file stores only x and z, so y is fixed at 0.
			x										= float.Parse(strLine[i++], CultureInfo.InvariantCulture);
			z										= float.Parse(strLine[i++], CultureInfo.InvariantCulture);
			formationData.positionFB				= new Vector3(x,0,z);

			x										= float.Parse(strLine[i++], CultureInfo.InvariantCulture);
			z										= float.Parse(strLine[i++], CultureInfo.InvariantCulture);
			formationData.positionTB				= new Vector3(x,0,z);

			// Pair j is read from columns 12+2j and 13+2j, so j=3 comes from columns 18 and 19.
			// The position array must already hold at least nine entries.
			for(j=0;j<9;j++)
			{
				x									= float.Parse(strLine[i++], CultureInfo.InvariantCulture);
				z									= float.Parse(strLine[i++], CultureInfo.InvariantCulture);
				formationData.position[j]			= new Vector3(x,0,z);
			}

			lstData.Add(formationData);

			//데이터 분류
			List<FormationData> lstFormationByStadiumID = null;
			// Rows sharing a stadium_ID collect in one list in file order, and that order decides
			// which row GetFormationData_ByGroupID returns.
			if(true == List_ByStadiumID.TryGetValue(formationData.stadium_ID, out lstFormationByStadiumID))
			{
				lstFormationByStadiumID.Add(formationData);
			}
			else
			{
				//신규 추가
				lstFormationByStadiumID = new List<FormationData>();
				lstFormationByStadiumID.Add(formationData);
				List_ByStadiumID.Add(formationData.stadium_ID, lstFormationByStadiumID);
			}
		}

		reader.Close();

		return true;
	}
	//--------------------------------------------------------------
	private bool TryGetValue(int uID, out FormationData data)
	{
		for(int i=0; i<lstData.Count; i++)
		{
			if(uID == lstData[i].uID)
			{
				data = lstData[i];
				return true;
			}
		}

		data = null;
		
		return false;
	}
	//--------------------------------------------------------------

	public static List<FormationData> GetDataList_ByStadium(int stadiumID)
	{
		List<FormationData> lstFormationData = null;

		if(true == Singleton<DefenseFormationTBL>.Inst.List_ByStadiumID.ContainsKey(stadiumID))
		{
			if( Singleton<DefenseFormationTBL>.Inst.List_ByStadiumID.TryGetValue(stadiumID, out lstFormationData))
			{
				return lstFormationData;
			}
		}
		return null;

	}

	//--------------------------------------------------------------
	public static FormationData GetFormationData_ByGroupID(int stadiumID, int GroupID)
	{
		List<FormationData> lstFormationData = null;

		if(true == Singleton<DefenseFormationTBL>.Inst.List_ByStadiumID.ContainsKey(stadiumID))
		{
			if( Singleton<DefenseFormationTBL>.Inst.List_ByStadiumID.TryGetValue(stadiumID, out lstFormationData))
			{
				for(int i = 0; i < lstFormationData.Count; i++)
				{
					if( lstFormationData[i].group_ID == GroupID)
					{
						return lstFormationData[i];
					}
				}
			}
		}
		return null;

	}
	//--------------------------------------------------------------
}
