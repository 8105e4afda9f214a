/*
 * Loads the first row of the "Preset/AIDefenseConstTBL" table into a fixed float array and serves
 * the values by AIDefenseConstantsType. A column's position is its index, so column 0 becomes
 * constant 0. Initialize must run before GetData, which reads through the shared Inst.
 */
using UnityEngine;
using System.Globalization;

public class AIDefenseConstTBL : Singleton< AIDefenseConstTBL >, ITable
{
	//--------------------------------------------------------

	private float[] data;

	//--------------------------------------------------------

	public AIDefenseConstTBL() 
	{ 
		// 128 slots cap how many columns the row may have, and slots the row does not reach stay
		// 0.
		data = new float[128]; 
	}
	
	//--------------------------------------------------------

	public override string ToString()
	{
		return $"AIDefenseConstTBL - size [{data.Length}]";
	}

	//--------------------------------------------------------
	
	public bool Initialize()
	{
		return LoadData( "Preset/", "AIDefenseConstTBL" );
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
		// Only the first line is read, so a table with no lines leaves every value at 0 and still
		// returns true.
		if ( reader.ReadLine( out input ) )
		{
			for ( int type = 0; type < input.Length; ++type )
			{
				// The column number is used as the index, so the third value fills index 2;
				// InvariantCulture makes "0.5" parse the same in every locale.
				if ( !AddData( type, float.Parse( input[ type ], CultureInfo.InvariantCulture ) ) )
				{
					// AddData fails only once the column count passes the array length, so loading
					// stops at the 129th column.
					Debug.LogErrorFormat( "{0} - There are fewer data. Index - {1}", this, ( AIDefenseConstantsType )type );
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

	public static float GetData( AIDefenseConstantsType type )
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
