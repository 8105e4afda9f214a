/*
 * Reads the first row of Data/ClientConstantBO.txt and writes each cell, by its position, into the
 * static settings of SystemDefine. Settings with no cell in the file keep their defaults from
 * SystemDefine. Destroy leaves every value as it is.
 */
using UnityEngine;
using System.Globalization;

//-------------------------------------------------------------------------------
///ClientConstantBO.txt : 로컬에서만 설정
//-------------------------------------------------------------------------------
public class SystemDefineTBL : Singleton<SystemDefineTBL>, ITable
{
    //-------------------------------------------------------------------------------
	public override string ToString()
	{
		return string.Format( "SystemDefineTBL()" );
	}

	//-------------------------------------------------------------------------------
	public bool Initialize()
	{
        return LoadData( "Data", "ClientConstantBO.txt" );
	}

	//-------------------------------------------------------------------------------
	public void Destroy()
	{
	}

    //-------------------------------------------------------------------------------
    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (!reader.Open(path, file, false))
            return false;

        string[] cells;
        int index;
        // Only the first row is read; any further rows are ignored.
        if (reader.ReadLine(out cells))
        {
            for( index = 0; index < cells.Length; ++index )
            {
                // Cells are parsed with the invariant culture, so a value such as 2.5 reads the
                // same whatever the device locale. A cell past index 6 only logs an error, and the
                // loop goes on to the next cell.
                if( !AddData( index, float.Parse( cells[index], CultureInfo.InvariantCulture ) ) )
                    Debug.LogErrorFormat( "error {0}: AddData() failed index {1}", this, index);
            }
        }
        reader.Close();

        return true;
    }

    //-------------------------------------------------------------------------------
    bool AddData(int index, float value )
    {
        switch( index )
        {
            // Slots 0 to 2 are clamped: a latency of 5 becomes 10, and a delay of 0.05 becomes
            // 0.1.
            case  0 : { SystemDefine.NetworkLatencyTime =  Mathf.Clamp( value, 10.0f, 60.0f ); break; }
            case  1 : { SystemDefine.SeasonAutoStartDelay = Mathf.Clamp( value, 0.1f, 10.0f ); break; }
            case  2 : { SystemDefine.SeasonAutoResultDelay= Mathf.Clamp( value, 0.1f, 10.0f ); break; }

            // Only an exact 1 turns a flag on; 0, 2 or 0.5 all give false.
            case  3 : { SystemDefine.LocalPushAllowShop     =(value==1); break; }
            case  4 : { SystemDefine.LocalPushAllowTraining =(value==1); break; }

            // The hours are truncated toward zero, so 21.9 is stored as 21.
            case  5 : { SystemDefine.LocalPushNightStartHour = (int)value; break; }
            case  6 : { SystemDefine.LocalPushNightEndHour   = (int)value; break; }

            default : return false;
        }
        return true;
    }

}	// SystemDefineTBL
