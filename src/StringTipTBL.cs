/*
 * Loads tip strings from Data/StringTipBO.txt into an in-memory list and hands out a random one in
 * a chosen slot. Initialize must fill the list before GetRandomTip is called; that call goes
 * through Inst to TryGetRandom. After Destroy empties the list, every call logs an error and
 * returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//-------------------------------------------------------------------------------
/// StringTipBO.txt
//-------------------------------------------------------------------------------
public class StringTipTBL : Singleton<StringTipTBL>, ITable
{
    /// <summary>
    /// Filled only by LoadData, with one entry per table row in file order; Destroy clears it.
    /// </summary>
    List<StringTipData>		lstData;

    //-------------------------------------------------------------------------------
	public StringTipTBL()
	{
        lstData = new List<StringTipData>();
	}

    //-------------------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format( "StringTipTBL() {0}", lstData.Count );
	}

	//-------------------------------------------------------------------------------
	public bool Initialize()
	{
        return LoadData("Data", "StringTipBO.txt");
	}

	//-------------------------------------------------------------------------------
	public void Destroy()
	{
        lstData.Clear();
	}

	//-------------------------------------------------------------------------------
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();

        if (!reader.Open(path, file, false))
            return false;

        string[] cells;
        while (reader.ReadLine(out cells))
        {
            StringTipData addData = new StringTipData();
            int index = 0;

            // Each row needs at least six cells: a numeric guide number, then five texts. The
            // texts are not stored in column order: the third text goes to szString[4], and the
            // fourth and fifth go to slots 2 and 3, so szString must hold at least five entries.
            addData.guideNum     = int.Parse( cells[index++] );
            addData.szString[0]  =            cells[index++];
            addData.szString[1]  =            cells[index++];
            addData.szString[4]  =            cells[index++];
            addData.szString[2]  =            cells[index++];
            addData.szString[3]  =            cells[index++];

            lstData.Add( addData );
        }
        reader.Close();

		return true;
	}

    //-------------------------------------------------------------------------------
    bool TryGetRandom( out StringTipData data )
    {
        // Unity's integer Random.Range excludes its upper bound, so with 5 tips cnt is 0 to 4.
        // With an empty list, Range(0, 0) returns 0, the check below fails and the method reports
        // false.
        int cnt = UnityEngine.Random.Range( 0, lstData.Count );
        if( cnt < lstData.Count )
        {
            data = lstData[ cnt ];
            return true;
        }
        data = null;
        return false;
    }

    //-------------------------------------------------------------------------------
    public static string GetRandomTip( int countryType=0 )
    {
        StringTipData data = null;
        if( !Inst.TryGetRandom( out data ) )
        {
            Debug.LogErrorFormat( "error {0}:{1} invalid index {2}", Inst.ToString(), "GetRandomTip()", countryType );
            return string.Empty;
        }
        // countryType picks the szString slot as LoadData stored it, so it must lie inside that
        // array's bounds.
        return data.szString[ countryType ];
    }

}	// StringTipTBL
