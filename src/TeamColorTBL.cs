/*
 * Loads team colors from the TeamColor table under the config path into a dictionary keyed by
 * color ID, and serves lookups by ID through the singleton instance. Initialize must run before
 * GetData, because lookups read the dictionary that LoadData fills.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Globalization;

public class TeamColorData
{
	public int				nColorID;
	public string			szColorName;
	public Color			color;
}

public class TeamColorTBL : Singleton<TeamColorTBL>, ITable
{
	Dictionary<int, TeamColorData>	dicData;

	public TeamColorTBL()
	{
		dicData	= new Dictionary<int, TeamColorData> ();
	}

	public override string ToString()
	{
		return string.Format( "팀 색상수: {0}", dicData.Count );
	}

	public bool Initialize()
	{
		return LoadData ( GameConfig.CONFIG_PATH, "TeamColor" );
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

		TeamColorData data;

		int column;

		while( reader.ReadLine( out rowDatas ) )
		{
			data			= new TeamColorData();

			column			= 0;

			data.nColorID		= int.Parse( rowDatas[column++] );
			data.szColorName	= rowDatas[column++];
			// Columns 2 to 4 are red, green and blue, parsed with the invariant culture so "0.5"
			// reads the same under any system locale. Alpha is fixed at 1, so a row with 1, 0.5, 0
			// gives an opaque orange.
			data.color			= new Color( float.Parse( rowDatas[column++], CultureInfo.InvariantCulture ), float.Parse( rowDatas[column++], CultureInfo.InvariantCulture ), float.Parse( rowDatas[column++], CultureInfo.InvariantCulture ), 1.0f );

			// Add throws on a repeated color ID, so each ID may appear only once in the table.
			dicData.Add( data.nColorID, data );
		}

		reader.Close();

		return true;
	}

	public static TeamColorData GetData( int uID )
	{
		TeamColorData data;

		// ID 0 returns null without logging, while an unknown nonzero ID logs an error before
		// returning null.
		if (uID == 0) {
			return null;
		}

		if( Inst.dicData.TryGetValue( uID, out data ) == false )
		{
			Debug.LogErrorFormat( "{0}. ID[{1}]: 데이타 없음", Inst.ToString(), uID );
			return null;
		}

		return data;
	}
}
