/*
 * Loads team group rows from the TeamGroup table under the global path and keeps them three ways:
 * a dictionary by team group number, a list in file order, and a list of distinct league IDs.
 * AddData is the single place that fills all three, which keeps them consistent during loading.
 * The static getters filter the ordered list by league, division, stadium or the changeable flag.
 * Three getters return the internal collections themselves, so caller edits change the table.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class TeamGroupData
{
	public int				teamGroupNo;
	public int				teamNameFullNo;
	public int				teamNameShortNo;
	public int				commonNameFullNo;
	public int				commonNameShortNo;

	public int				teamMainColorId;
	public int				teamSubColorId;
	public int				teamSymbolColorId;
	public bool				teamChageable;
	public bool				teamIsWithDH;

	public int				teamLeague;
	public int				teamDivision;
	public int				teamStadium;
}

public class TeamGroupTBL : Singleton<TeamGroupTBL>, ITable
{
	Dictionary<int, TeamGroupData>		dicData;
	List<TeamGroupData>					lstData;

	List<int>							lstLeagueIDs;

	public TeamGroupTBL()
	{
		// 36 is only the initial capacity; the collections grow past it if the table has more
		// rows.
		dicData	= new Dictionary<int, TeamGroupData> (36);
		lstData	= new List<TeamGroupData> (36);

		lstLeagueIDs = new List<int> (2);
	}

	public override string ToString()
	{
		return string.Format( "팀 수: {0}. 리그수: {1}", dicData.Count, lstLeagueIDs.Count );
	}

	public bool Initialize()
	{
		return LoadData ( GameConfig.GLOBAL_PATH, "TeamGroup" );
	}

	public void Destroy()
	{
		dicData.Clear ();
		lstData.Clear ();

		lstLeagueIDs.Clear ();
	}

	bool LoadData( string path, string file )
	{
		TableReader reader	= new TableReader();

		if( !reader.Open( path, file ) )		return false;

		string[] rowDatas;

		TeamGroupData data;

		int column;

		while( reader.ReadLine( out rowDatas ) )
		{
			data				= new TeamGroupData();

			column				= 0;

			data.teamGroupNo				= int.Parse( rowDatas[column++] );
			data.teamNameFullNo				= int.Parse( rowDatas[column++] );
			data.teamNameShortNo			= int.Parse( rowDatas[column++] );
			data.commonNameFullNo			= int.Parse( rowDatas[column++] );
			data.commonNameShortNo			= int.Parse( rowDatas[column++] );

			data.teamMainColorId			= int.Parse( rowDatas[column++] );
			data.teamSubColorId				= int.Parse( rowDatas[column++] );
			data.teamSymbolColorId			= int.Parse( rowDatas[column++] );
			// Flag columns count as true only for exactly 1; 0, 2 or -1 all give false.
			data.teamChageable				= int.Parse( rowDatas[column++] ) == 1;
			data.teamIsWithDH				= int.Parse( rowDatas[column++] ) == 1;

			data.teamLeague					= int.Parse( rowDatas[column++] );
			data.teamDivision				= int.Parse( rowDatas[column++] );
			data.teamStadium				= int.Parse( rowDatas[column++] );

			AddData( data );
		}

		reader.Close();

		return true;
	}

	/// <summary>
	/// The dictionary is filled first, so a repeated team group number throws before the row
	/// reaches the list. Every row goes into lstData, but only a league above 0 that has not been
	/// seen yet is appended to lstLeagueIDs; leagues 1, 2, 1, 0 give [1, 2].
	/// </summary>
	void AddData( TeamGroupData data )
	{
		// 데이타 추가
		dicData.Add( data.teamGroupNo, data );

		// 제한팀 추가
		{
			lstData.Add( data );

			if( 0 >= data.teamLeague )
				return;

			for( int i = 0; i < lstLeagueIDs.Count; i++ )
			{
				if( lstLeagueIDs[i] == data.teamLeague )
					return;
			}

			lstLeagueIDs.Add( data.teamLeague );
		}
	}

	public static TeamGroupData GetData( int teamNo )
	{
		TeamGroupData data;

		// Numbers of 0 or less and 98 or more return null without logging; only 1 to 97 reach the
		// dictionary.
		if( 0 >= teamNo || 98 <= teamNo )
		{
			return null;
		}

		if( Inst.dicData.TryGetValue( teamNo, out data ) == false )
		{
			Debug.LogErrorFormat( "{0}. No[{1}]: 데이타 없음", Inst.ToString(), teamNo );
			return null;
		}

		return data;
	}

	public static List<TeamGroupData> GetTeamListByLeague( int league )
	{
		List< TeamGroupData > list = null;

		// Only leagues 1 and 2 are searched and any other value returns null. A valid league with
		// no teams returns an empty list.
		if( 1 <= league && 3 > league )
		{
			list = new List<TeamGroupData>();

			foreach( var i in Inst.lstData )
			{
				if( league != i.teamLeague )
					continue;

				list.Add( i );
			}

			if( list == null )
			{
				Debug.LogErrorFormat( "{0}. league[{1}]: 리스트가 없습니다.", Inst.ToString(), league );
				return null;
			}

			return list;
		}

		return null;
	}

	public static List<TeamGroupData> GetTeamListByLeagueDivision( int league, int division )
	{
		// There is no range check here, so an unmatched league or division yields an empty list.
		List< TeamGroupData >	list	= new List<TeamGroupData> ();

		foreach( var i in Inst.lstData )
		{
			if( league != i.teamLeague )
				continue;

			if( division != i.teamDivision )
				continue;

			list.Add( i );
		}

		if( list == null )
		{
			Debug.LogErrorFormat( "{0}. league[{1}]: 리스트가 없습니다.", Inst.ToString(), league, division );
			return null;
		}

		return list;
	}

	public static TeamGroupData GetTeamGroupByStadiumID( int stadiumID )
	{
		TeamGroupData data, findData;

		// Returns the first team in file order whose stadium matches, or null if none does.
		foreach( var i in Inst.lstData )
		{
			data	= i;

			if( data.teamStadium != stadiumID )
				continue;

			findData	= data;
			return findData;
		}

		return null;
	}

	public static List<TeamGroupData> GetListDataWithoutGroup()
	{
		TeamGroupData data;

		List<TeamGroupData> list = new List<TeamGroupData> ();

		foreach( var i in Inst.lstData )
		{
			data = i;

			if( data == null )
				continue;

			// Keeps only teams whose changeable column was 1, in file order.
			if( !data.teamChageable )
				continue;

			list.Add( data );
		}

		return list;
	}

	public static Dictionary<int, TeamGroupData> GetData()
	{
		// The live dictionary is returned, so adding or removing entries alters the table itself.
		return Inst.dicData;
	} 

	public static List<TeamGroupData> GetListData()
	{
		// The live list is returned, and the league and division filters read this same list.
		return Inst.lstData;
	}

	public static List<int> GetLeagueIDs()
	{
		return Inst.lstLeagueIDs;
	}
}
