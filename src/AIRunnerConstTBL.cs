/*
 * Loads the first row of "Preset/AIRunnerConstTBL" into a 47-slot float array, where a column's
 * position is its index. GetData reads these values by AIRunnerConstType through Inst once
 * Initialize has run.
 */
using UnityEngine;
using System.Globalization;

public class AIRunnerConstTBL : Singleton< AIRunnerConstTBL > , ITable
{
	//--------------------------------------------------------

	private float[] data;

	//--------------------------------------------------------

	public AIRunnerConstTBL() 
	{ 
		// A row longer than 47 values makes loading fail, and a shorter row leaves the remaining
		// slots at 0.
		data = new float[ 47 ]; 
	}
	
	//--------------------------------------------------------

	public override string ToString()
	{
		return $"AIRunnerConstTBL - size [{data.Length}]";
	}

	//--------------------------------------------------------
	
	public bool Initialize()
	{
		return LoadData( "Preset/", "AIRunnerConstTBL" );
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

		string[] input;
		// Only the first line is read, and any later lines are ignored.
		if ( reader.ReadLine( out input ) )
		{
			for ( int type = 0; type < input.Length; ++type )
			{
				// Column n is stored at index n, so the first value becomes AIRunnerConstType 0.
				if ( !AddData( type, float.Parse( input[ type ], CultureInfo.InvariantCulture ) ) )
				{
					Debug.LogErrorFormat( "{0} - There are fewer data. Index - {1}", this, ( AIRunnerConstType )type );
					return false; 
				}
			}
		}

		reader.Close();
		return true;
	}

	//--------------------------------------------------------

	private bool AddData( int index, float value )
	{
		if ( 0 <= index &&
			 index < data.Length )
		{
			data[ index ] = value;
			return true;
		}
		return false;
	}

	//--------------------------------------------------------

	public static float GetData( AIRunnerConstType type )
	{ 
		// A type past the end of the array is logged and read as 0 instead of throwing.
		if ( Inst.data.Length <= ( int )type )
		{
			Debug.LogErrorFormat( "{0} - type is undefined. Index - {1}", Inst, type );
			return 0.0f;
		}

		return Inst.data[ ( int )type ]; 
	}

	//--------------------------------------------------------
}
