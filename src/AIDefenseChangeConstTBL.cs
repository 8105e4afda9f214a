/*
 * Loads defensive-change rows of five integer columns into a singleton list, following the same
 * pattern as the other AI constant tables. Initialize reads the resource file through TableReader,
 * GetData exposes the list and Destroy clears it.
 */
using System;
using System.Collections.Generic;

public class AIDefenseChangeData
{
	public int				position;
	public int				statType;
	public bool				positionMatching;
	public int				inning;
	public int				situationID;
}


public class AIDefenseChangeConstTBL : Singleton<AIDefenseChangeConstTBL>, ITable
{
	List<AIDefenseChangeData>	lstData;

	public AIDefenseChangeConstTBL()
	{
		lstData = new List<AIDefenseChangeData>();
	}

	public string ToString()
	{
		return string.Format( AB.ConstValue.CASE_AIDEFENSECHANGECONSTTBL, lstData.Count );
	}

	public bool	Initialize()
	{
		return LoadData( AB.ConstValue.CASE_RESOURCES, AB.ConstValue.CASE_RES_PATH_AIDEFENSECHANGECONSTTBL );
	}

	public void	Destroy()
	{
		lstData.Clear();
	}

	bool	LoadData( string path, string file )
	{
		TableReader		tr = new TableReader();

		if( tr.Open( path, file, false ) == false )	return false;

		string[]	item;

		while( tr.ReadLine( out item ) )
		{
			AIDefenseChangeData	d = new AIDefenseChangeData();

			int		pos = 0;
			d.position          = int.Parse( item[pos++] );
			d.statType          = int.Parse( item[pos++] );
			// Only a cell equal to 1 sets positionMatching; any other number leaves it false.
			d.positionMatching  = int.Parse( item[pos++] ) == 1 ? true : false;
			d.inning            = int.Parse( item[pos++] );
			d.situationID       = int.Parse( item[pos++] );

			lstData.Add( d );
		}

		tr.Close();

		return true;
	}

	/// <summary>
	/// Returns the shared list itself, which is empty until Initialize has loaded the file.
	/// </summary>
	public static List<AIDefenseChangeData>	GetData()
	{
		return Inst.lstData;
	}
}
