/*
 * Reads bunt-condition rows into a singleton list that callers reach through GetData; each row is
 * six float columns followed by two integers. Initialize fills the list from the resource table
 * and Destroy clears it. Rows are appended, so calling Initialize twice without Destroy duplicates
 * every row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

public class AIBuntConditionData
{
	public float	contectMax;
	public float	contectMin;
	public float	power;
	public float	speed;
	public float	tryMin;
	public float	tryMax;
	
	public int		inning;
	public int		situationID;
}


public class AIBuntConditionTBL : Singleton<AIBuntConditionTBL>, ITable
{
	List<AIBuntConditionData>	lstData;
	

	public AIBuntConditionTBL()
	{
		lstData = new List<AIBuntConditionData>();
	}

	public string ToString()
	{
		return string.Format( AB.ConstValue.CASE_AIBUNTCONDITIONTBL, lstData.Count );
	}

	public bool	Initialize()
	{
		return LoadData( AB.ConstValue.CASE_RESOURCES, AB.ConstValue.CASE_RES_PATH_AIBUNTCONDITIONTBL );
	}

	public void	Destroy()
	{
		lstData.Clear();
	}

	bool	LoadData( string path, string file )
	{
		TableReader		tr = new TableReader();

		// A failed open returns false before anything is added, so the list stays as it was.
		if( tr.Open( path, file, false ) == false )	return false;

		string[]	item;

		while( tr.ReadLine( out item ) )
		{
			AIBuntConditionData	d = new AIBuntConditionData();
			
			int	pos = 0;
			// The floats are parsed with the invariant culture, so a value like 0.5 reads the same
			// on every device, including those whose locale uses a comma as the decimal mark.
			d.contectMax	= float.Parse( item[pos++], CultureInfo.InvariantCulture );
			d.contectMin	= float.Parse( item[pos++], CultureInfo.InvariantCulture );
			d.power			= float.Parse( item[pos++], CultureInfo.InvariantCulture );
			d.speed			= float.Parse( item[pos++], CultureInfo.InvariantCulture );
			d.tryMin		= float.Parse( item[pos++], CultureInfo.InvariantCulture );
			d.tryMax		= float.Parse( item[pos++], CultureInfo.InvariantCulture );
			
			// The column order is fixed. A row with fewer than eight cells throws
			// IndexOutOfRangeException and aborts the load, leaving the earlier rows already
			// added.
			d.inning		= int.Parse( item[pos++] );
			d.situationID	= int.Parse( item[pos++] );
			
			lstData.Add( d );
		}

		tr.Close();

		return true;
	}

	public static
	List<AIBuntConditionData> GetData()
	{
		return Inst.lstData;
	}
}
