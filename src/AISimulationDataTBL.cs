/*
 * Holds 53 constants with two variants each, loaded from "Preset/AISimulationDataTBL", where line
 * n supplies the pair for index n. GetData picks the variant using the static simulType. The
 * constructor sets simulType to Season and SetSimulType changes it, and because it is static every
 * later read is affected.
 */
using UnityEngine;
using System.Globalization;

public class AISimulationDataTBL : Singleton< AISimulationDataTBL > , ITable
{
	//--------------------------------------------------------

	private float[][] data;

	/// <summary>
	/// Used as the column index into each pair, so its integer value must be 0 or 1.
	/// </summary>
	public static AISimulationType simulType;

	//--------------------------------------------------------

	public AISimulationDataTBL()
	{
		// Row is the data type and column is the simulation variant.
		data = new float[ 53 ][];
		for ( int i = 0; i < 53; ++i )
		{
			data[ i ] = new float[ 2 ];
		}

		SetSimulType( AISimulationType.Season);
	}
	
	//--------------------------------------------------------

	public override string ToString()
	{
		return $"AISimulationDataTBL - size [{data.Length}]";
	}

	//--------------------------------------------------------
	
	public bool Initialize()
	{
		return LoadData( "Preset/", "AISimulationDataTBL" );
	}

	//--------------------------------------------------------

	public void Destroy() {}

	//--------------------------------------------------------
	// private methods

	private bool LoadData( string path, string file )
	{
		TableReader reader = new TableReader();

		if ( !reader.Open( path, file ) )
			return false;

		float seasonData;
		float vursusData;
		// Starts at -1 so that the first line's increment gives index 0, the second gives 1, and
		// so on.
		int type = -1;
		string[] input;
		int i;

		while (reader.ReadLine(out input))
		{
			i = 0;
			type += 1;
			// The first column goes to slot 0 and the second to slot 1, so each line needs two
			// values.
			seasonData = float.Parse(input[i++], CultureInfo.InvariantCulture);
			vursusData = float.Parse(input[i++], CultureInfo.InvariantCulture);

			// A 54th line stops loading with false, while fewer than 53 lines leave the remaining
			// pairs at 0.
			if( type >= 53)
            {
				Debug.LogErrorFormat("{0} - There are fewer data. Index - {1}", this, (AISimulationDataType)type);
				return false;
			}

			if ( !AddData( type, seasonData, vursusData ) )
				return false;
		}

		reader.Close();
		return true;
	}

	//--------------------------------------------------------

	private bool AddData( int type, float seasonValue, float versusValue )
	{
		if ( 0 <= type &&
			 type < data.Length )
		{
			data[ type ][ 0 ] = seasonValue;
			data[ type ][ 1 ] = versusValue;
			return true;
		}
		return false;
	}

	//--------------------------------------------------------

	public static void SetSimulType(AISimulationType type)
    {
		simulType = type;
	}

	//--------------------------------------------------------

	public static float GetData( AISimulationDataType dataType )
	{ 
		if ( Inst.data.Length <= ( int )dataType )
		{
			Debug.LogErrorFormat( "{0} - type is undefined. Index - {1}", Inst, dataType );
			return 0.0f;
		}

		// If dataType is 4 and simulType casts to 1, this returns the second value from the fifth
		// line.
		return Inst.data[ ( int )dataType ][(int) simulType]; 
	}

	//--------------------------------------------------------
}
