/*
 * Parses every row of "Preset/AIPlayerChangeConstDataTBL" into an AIPlayerChangeData record and
 * keeps the records in load order. GetData hands back that same list, so a later Destroy empties
 * what callers hold. Each row is read by position: 16 single values, then 6 pitcher-type values,
 * for 22 columns in all.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

/// <summary>
/// One table row, whose fields LoadData fills in column order.
/// </summary>
public class AIPlayerChangeData
{
	public int mode;
	public int position;
	public int inning;
	public int outCount;
	public int strikeCount;
	public int ballCount;
	public int runnerState;
	public int lead;
	public int scoreGap;
	public int hits; 
	public int homerun;
	public int BSD;
	public float stamina;
	public int inningRuns;
	public int runs;
	public int outs;
	public int[] pitcherType;

	public AIPlayerChangeData() {
		// Six entries match the six trailing columns that LoadData reads.
		pitcherType = new int[6];
	}
}

public class AIPlayerChangeConstTBL : Singleton<AIPlayerChangeConstTBL>, ITable
{
	//--------------------------------------------------------

	private List<AIPlayerChangeData> lstData;

	//--------------------------------------------------------

	public AIPlayerChangeConstTBL()
	{
		lstData = new List<AIPlayerChangeData>();
	}

    public override string ToString()
    {
        return $"AIDefenseConstTBL - size [{lstData.Count}]";
    }

	public bool Initialize()
	{
		// LoadData never clears the list, so calling this again without Destroy appends a second
		// copy of every row.
		return LoadData( "Preset/", "AIPlayerChangeConstDataTBL" );
	}

	public void Destroy() 
	{
		lstData.Clear();
	}

	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();

		if ( !reader.Open(path, file ) )
			return false;

		string[] input;
		AIPlayerChangeData data;
		int i;
		int j;

		// Reads until the reader has no more lines, so an empty table gives an empty list and
		// true.
		while ( reader.ReadLine( out input ) )
		{
			// The column cursor restarts for each row, and each i++ moves one column, so a row
			// with fewer than 22 values throws IndexOutOfRangeException.
			i = 0;
			data = new AIPlayerChangeData();
			data.mode = int.Parse( input[i++] );
			data.position = int.Parse( input[i++] );
			data.inning = int.Parse( input[i++] );
			data.outCount = int.Parse( input[i++] );
			data.strikeCount = int.Parse( input[i++] );
			data.ballCount = int.Parse( input[i++] );
			data.runnerState = int.Parse( input[i++] );
			data.lead = int.Parse( input[i++] );
			data.scoreGap = int.Parse( input[i++] );
			data.hits = int.Parse( input[i++] );
			data.homerun = int.Parse( input[i++] );
			data.BSD = int.Parse( input[i++] );
			// stamina is the only float column and uses InvariantCulture, while the int columns
			// use the default parse.
			data.stamina = float.Parse( input[i++], CultureInfo.InvariantCulture );
			data.inningRuns = int.Parse( input[i++] );
            data.runs = int.Parse( input[i++] ); 
			data.outs = int.Parse( input[i++] );

			// Columns 16 to 21 fill pitcherType[0] to pitcherType[5].
			for ( j = 0; j < 6; ++j )
				data.pitcherType[ j ] = int.Parse( input[ i++ ] );

			lstData.Add( data );
		}

		reader.Close();
		return true;
	}

	//--------------------------------------------------------

	public static List< AIPlayerChangeData > GetData() { return Inst.lstData; }

	//--------------------------------------------------------
}
