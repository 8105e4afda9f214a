/*
 * Loads rows of a text table into AIBatterChangeData records held by a singleton and hands the
 * whole list out. Initialize must run before GetData has anything to return, and Destroy empties
 * the list. LoadData appends without clearing, so calling Initialize again without Destroy adds
 * every row a second time.
 */
using System;
using System.Collections.Generic;

public class AIBatterChangeData
{
	public bool				batter;
	public int				hitCondition;
	public int				statType;
	public bool				positionMatching;
	public int				inning;
	public int				situationID;
}


public class AIBatterChangeConstTBL : Singleton<AIBatterChangeConstTBL>, ITable
{
	List<AIBatterChangeData>	lstData;

	public AIBatterChangeConstTBL()
	{
		lstData = new List<AIBatterChangeData>();
	}

	public string ToString()
	{
		return string.Format( AB.ConstValue.CASE_AIBATTERCHANGECONSTTBL, lstData.Count );
	}

	public bool	Initialize()
	{
		return LoadData( AB.ConstValue.CASE_RESOURCES, AB.ConstValue.CASE_RES_PATH_AIBATTERCHANGECONSTTBL );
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
			AIBatterChangeData	d = new AIBatterChangeData();

			int		pos = 0;
			// Each row needs at least six cells in this order. Flags are stored as integers and
			// only 1 means true, so 0 and 2 both read as false. A non-numeric cell makes int.Parse
			// throw and stops the load partway, with earlier rows already in the list.
			d.batter            = int.Parse( item[pos++] ) == 1 ? true : false;
			d.hitCondition      = int.Parse( item[pos++] );
			d.statType          = int.Parse( item[pos++] );
			d.positionMatching  = int.Parse( item[pos++] ) == 1 ? true : false;
			d.inning            = int.Parse( item[pos++] );
			d.situationID       = int.Parse( item[pos++] );

			lstData.Add( d );
		}

		tr.Close();

		return true;
	}

	/// <summary>
	/// Returns the live list, not a copy, so a caller that edits it changes the shared table.
	/// </summary>
	public static List<AIBatterChangeData> GetData()
	{
		return Inst.lstData;
	}
}
