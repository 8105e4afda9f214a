/*
 * Holds grade-and-cost rows read from Data/TeamAbilityBMBO.txt and finds a row by its grade.
 * Initialize must fill the list before GetData is used through Inst, and Destroy empties it again.
 */
using UnityEngine;
using System.Collections.Generic;


//-------------------------------------------------------------------------------
/// TeamAbilityBMBO.txt
//-------------------------------------------------------------------------------
public class TeamAbilityBMTBL : Singleton<TeamAbilityBMTBL>, ITable
{
	List<TeamAbilityBMData>		lstData		= new List<TeamAbilityBMData>();

	//-------------------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format( "TeamAbilityBMTBL() {0}", lstData.Count );
	}
	//-------------------------------------------------------------------------------
	public bool Initialize()
	{
		return LoadData( "Data", "TeamAbilityBMBO.txt" );
	}

	//-------------------------------------------------------------------------------
	public void Destroy()
	{
		lstData.Clear();
	}

    //-------------------------------------------------------------------------------
	bool LoadData( string path, string file )
	{
		TableReader			reader;
		string[]			cells;
        TeamAbilityBMData	data;
        int					index;

		//===============================================================
		reader			= new TableReader();
		if( reader.Open( path, file, false ) == false )
			return false;
		//---------------------------------------------------------------
		while( reader.ReadLine( out cells ) )
		{
			index			= 0;
            data            = new TeamAbilityBMData();

            // Columns are read as grade then cost. A cell that is not an integer makes int.Parse
            // throw, which ends the load.
            data.grade      = int.Parse( cells[index++] );
            data.cost       = int.Parse( cells[index++] );

			lstData.Add( data );	
		}
		reader.Close();

		return true;
	}

    //-------------------------------------------------------------------------------
    public static TeamAbilityBMData GetData( int grade )
    {
        // Scans in file order, so when two rows share a grade the first one wins; an unknown grade
        // gives null.
        foreach( var data in Inst.lstData )
        {
            if( data.grade == grade )
                return data;
        }
        return null;
    }

}
