using System.Collections.Generic;
using UnityEngine;

//==============================================================================================================================
/// <summary>
/// The team table: one TeamListData a row, keyed by teamID and found also by its team number.
/// Columns: teamID, teamNo, teamName, gallery, teamUniformIcon, teamGround, teamSymbol,
/// teamEmblem, four logo names, three rivals, coach, home flag, away flag, home uniform, away
/// uniform, five cheers.
/// </summary>
public class TeamListTBL : Singleton<TeamListTBL>, ITable
{
	private Dictionary<int, TeamListData> dicData;
	private Dictionary<int, TeamListData> dicDataByTeamNo;

	public TeamListTBL()
	{
		dicData = new Dictionary<int, TeamListData>();
		dicDataByTeamNo = new Dictionary<int, TeamListData>();
	}

	public override string ToString() { return string.Format( "[TeamListTBL] - COUNT : {0}" , dicData.Count ); }

	public bool Initialize()
	{
		return LoadData( "data", "TeamList" );
	}

	public void Destroy()
	{
		dicData.Clear();
		dicDataByTeamNo.Clear();
	}

	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();		// 테이블 리더.

		if (reader.Open(path, file) == false)
			return false;

		TeamListData data;				// 테이블 데이타 포인터.
		string[] strData;
		int		  i;									// Loop Var

		while ( true )
		{
			if (reader.ReadLine(out strData) == false)
				break;

			i = 0;

			data = new TeamListData();

			data.teamID				= int.Parse(strData[i++]);
			data.teamNo				= int.Parse(strData[i++]);
			data.teamName			= strData[i++];
			data.gallery			= strData[i++];
			data.teamUniformIcon	= strData[i++];
			data.teamGround			= int.Parse(strData[i++]);
			data.teamSymbol			= strData[i++];
			data.teamEmblem			= strData[i++];
			data.teamLogo_Temp01	= strData[i++];
			data.teamLogo_Temp02	= strData[i++];
			data.teamLogo_Temp03	= strData[i++];
			data.teamLogo_Temp04	= strData[i++];
			data.teamRival1			= int.Parse(strData[i++]);
			data.teamRival2			= int.Parse(strData[i++]);
			data.teamRival3			= int.Parse(strData[i++]);
			data.teamCoach			= int.Parse(strData[i++]);
			data.homeFlag			= strData[i++];
			data.awayFlag			= strData[i++];
			data.homeUniform		= int.Parse(strData[i++]);
			data.awayUniform		= int.Parse(strData[i++]);

			for (int n = 0; n < data.teamCheer.Length; ++n)
				data.teamCheer[n] = strData[i++];

			// A repeated teamID throws; of rows sharing a team number the first is kept.
			dicData.Add(data.teamID, data);
			if (dicDataByTeamNo.ContainsKey(data.teamNo) == false)
				dicDataByTeamNo.Add(data.teamNo, data);
		}

		reader.Close();
		return true;
	}

	public static TeamListData GetData(int teamID)
	{
		TeamListData pTeamListData = null;
		if( false == Inst.dicData.TryGetValue( teamID, out pTeamListData ) )
		{
			Debug.LogErrorFormat( "[TeamListTBL] - {0}, Input : teamID : {1}" , Inst.ToString() , teamID );
			return null;
		}

		return pTeamListData;
	}

	public static TeamListData GetDataFromTeamNO(int teamNo)
	{
		TeamListData pTeamListData = null;
		if( false == Inst.dicDataByTeamNo.TryGetValue( teamNo, out pTeamListData ) )
		{
			Debug.LogErrorFormat( "[TeamListTBL] - {0}, Input : teamNo : {1}" , Inst.ToString() , teamNo );
			return null;
		}

		return pTeamListData;
	}
}
