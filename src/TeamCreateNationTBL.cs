/*
 * Loads nation rows from the NationIcon table under the global path into a dictionary keyed by
 * nation ID. It then answers lookups by ID, filters by continent and offers an align-based
 * comparison for sorting. RefreshTaiwanIP rewrites an already loaded entry in place, so every
 * holder of that TeamNationData object sees the change.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class TeamNationData
{
	public enum continent
	{
		/// <summary>
		/// Numbering starts at 1, so the table's continent column uses 1 for NA through 6 for
		/// OCEANIA.
		/// </summary>
		NA = 1, 	// 북아메리카
		SA,			// 남아메리카
		ASIA,		// 아시아
		EUROPE,		// 유럽
		AFRICA,		// 아프리카
		OCEANIA,	// 오세아니아
	}

	public int					nationID;
	public continent			eContinent;
	public int					nationName;
	public string				iconName;
	public int					align;			// 락커들의 정렬 기준

	/// <summary>
	/// An iconName of "abc" yields "Small_abc".
	/// </summary>
	public string iconSmallName { get { return "Small_" + iconName; }}
}

public class TeamCreateNationTBL : Singleton<TeamCreateNationTBL>, ITable
{
	Dictionary<int, TeamNationData>	dicData;

	public TeamCreateNationTBL()
	{
		dicData	= new Dictionary<int, TeamNationData> ();
	}

	public override string ToString()
	{
		return string.Format( "국가: {0}", dicData.Count );
	}

	public bool Initialize()
	{
		return LoadData( GameConfig.GLOBAL_PATH, "NationIcon" );
	}

	public void Destroy()
	{
		dicData.Clear ();
	}

	bool LoadData( string path, string file )
	{
		TableReader reader	= new TableReader();

		if( !reader.Open( path, file ) )		return false;

		string[] rowDatas;

		TeamNationData data;

		int column;

		while( reader.ReadLine( out rowDatas ) )
		{
			data			= new TeamNationData();

			column			= 0;

			data.nationID		= int.Parse( rowDatas[column++] );
			// The number is cast without a range check, so a value outside 1 to 6 becomes an
			// unnamed continent value.
			data.eContinent		= (TeamNationData.continent)int.Parse( rowDatas[column++] );
			data.nationName		= int.Parse( rowDatas[column++] );
			data.iconName		= rowDatas[column++];
			data.align			= int.Parse( rowDatas[column++] );

			dicData.Add( data.nationID, data );
		}

		reader.Close();

		return true;
	}

	public static TeamNationData GetTeamNationData( int nationID )
	{
		TeamNationData data = null;

		// For an unknown ID, data keeps its null default, so the caller gets null after the error
		// is logged.
		if( Inst.dicData.TryGetValue( nationID, out data ) == false )
		{
			Debug.LogErrorFormat( "{0}. nationID[{1}]: 데이타 없음", Inst.ToString(), nationID );
		}

		return data;
	}

	public static List<TeamNationData> GetTeamNationBycontinent( TeamNationData.continent continent )
	{
		List<TeamNationData> teamNations = new List<TeamNationData> ();

		// Results follow the dictionary's enumeration order, not align; callers can sort the list
		// with CompareByAlign.
		foreach( var item in Inst.dicData )
		{
			if( item.Value.eContinent != continent )
				continue;

			teamNations.Add( item.Value );
		}

		// null 체크
		for(int i = 0; i < 14; i++)
		{
			// One error is logged for each index from the list's count up to 13, so a continent
			// with 11 nations logs three errors.
			if(i < teamNations.Count)
				continue;

			Debug.LogErrorFormat( "{0}. continent({1}): 팀 국가 국기 리스트가 제대로 처리 되지 않았습니다....", Inst.ToString(), continent );
		}


		return teamNations;
	}

	/// <summary>
	/// Sorts ascending by align, so 2 comes before 5. Equal align returns 0, and List.Sort may
	/// leave such entries in any order.
	/// </summary>
	public static int CompareByAlign( TeamNationData left, TeamNationData right )
	{
		if( left.align != right.align )
		{
			if( left.align > right.align )
				return 1;
			else if( left.align < right.align )
				return -1;
		}

		return 0;
	}

	public static void RefreshTaiwanIP( int nationID, int nameStringID )
	{
		// Stops at the first entry with a matching nation ID, and nothing changes if there is no
		// match. The icon name becomes the decimal text of nameStringID, so 120 gives "120" and
		// iconSmallName becomes "Small_120".
		foreach( var item in Inst.dicData )
		{
			var nation		= item;
			if(nation.Value.nationID != nationID)
				continue;
			
			nation.Value.iconName	= nameStringID.ToString();
			nation.Value.nationName = nameStringID;
			return;
		}
	}
}
