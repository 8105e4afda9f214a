/*
 * Loads runner steal rows from "Preset/AIRunnerConditionTBL" into a list and answers lookups by
 * scanning it in order. Each lookup returns the first matching row in file order, so among rows
 * that share a key the earliest wins, and null means none matched. The three lookups use different
 * keys: base plus steal chance; those plus situation ID; or base plus a speed that falls inside
 * the row's inclusive min–max band.
 */
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// One table row, whose fields follow the seven file columns in order.
/// </summary>
public class AIRunnerConditionData
{
    public int runnerBase;
    public int runnerSpeedMin;
    public int runnerSpeedMax;
    public int stealChance;
    public float stealTryMin;
    public float stealTryMax;
    public int situationID;
}

public class AIRunnerConditionTBL : Singleton<AIRunnerConditionTBL>, ITable
{
	//--------------------------------------------------------

	private List< AIRunnerConditionData > listData;

	//--------------------------------------------------------

	public AIRunnerConditionTBL() 
	{
		listData = new List<AIRunnerConditionData>(); 
	}

	//--------------------------------------------------------

	public override string ToString()
	{
		return $"AIRunnerConditionTBL - size [{listData.Count}]";
	}

	//--------------------------------------------------------
	
	public bool Initialize()
	{
		return LoadData( "Preset/", "AIRunnerConditionTBL" );
	}

	//--------------------------------------------------------

	public void Destroy() 
	{ 
		listData.Clear(); 
	}

	//--------------------------------------------------------
	// private methods

	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();

		if ( !reader.Open( path, file ) )
			return false;

		string[] input;
		AIRunnerConditionData data;

		int i;

		// Each row needs seven values, and the two float columns are parsed with InvariantCulture.
		while ( reader.ReadLine( out input ) )
		{
			i = 0;
			data = new AIRunnerConditionData();
			data.runnerBase = int.Parse( input[ i++ ] );
			data.runnerSpeedMin = int.Parse( input[ i++ ] );
			data.runnerSpeedMax = int.Parse( input[ i++ ] );
			data.stealChance = int.Parse( input[ i++ ] );
			data.stealTryMin = float.Parse( input[ i++ ], CultureInfo.InvariantCulture );
			data.stealTryMax = float.Parse( input[ i++ ], CultureInfo.InvariantCulture );
			data.situationID = int.Parse( input[ i++ ] );

			listData.Add(data);
		}

		reader.Close();
		return true;
	}

	//--------------------------------------------------------

	public static AIRunnerConditionData GetData( int runnerBase, int stealChance )
	{
		AIRunnerConditionData data;
		// The using block disposes the enumerator even when the loop returns early.
		using ( List< AIRunnerConditionData >.Enumerator iter = Inst.listData.GetEnumerator() )
		{
			while ( iter.MoveNext() )
			{
				data = iter.Current;
				// situationID is not compared here, so the first row with this base and steal
				// chance matches whatever its situation.
				if ( data.runnerBase != runnerBase ||
					 data.stealChance != stealChance )
					continue;

				return data;
			}
		}
		return null;
	}

	//--------------------------------------------------------

	public static AIRunnerConditionData GetData( int runnerBase, int stealChance, int situationID )
	{
		AIRunnerConditionData data;
		using (List<AIRunnerConditionData>.Enumerator iter = Inst.listData.GetEnumerator())
		{
			while (iter.MoveNext())
			{
				data = iter.Current;
				// Same scan as the two-key overload, except situationID must match as well.
				if (data.runnerBase != runnerBase ||
					 data.stealChance != stealChance || 
                      data.situationID != situationID)
					continue;

				return data;
			}
		}
		return null;
	}

	//--------------------------------------------------------

	/// <summary> The first row of runnerBase whose speed band holds speed, or null. </summary>
	public static AIRunnerConditionData GetDataBySpeed( int runnerBase, int speed )
	{
		// Both bounds are inclusive, so with min 3 and max 5 the speeds 3, 4 and 5 match and 6
		// does not.
		return Inst.listData.Find( data => data.runnerBase == runnerBase && data.runnerSpeedMin <= speed && speed <= data.runnerSpeedMax );
	}
}
