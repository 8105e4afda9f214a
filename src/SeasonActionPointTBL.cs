/*
 * Loads the SeasonActionPoint table into a list of structs, one per row, holding an action type,
 * its point value and a string ID. GetDataList hands out that list directly. It is empty until
 * Initialize runs and again after Destroy.
 */
using UnityEngine;
using System.Collections.Generic;

#region Data

public struct SeasonActionPointData
{
	public int actionType; //SeasonPoint.ActionType
	public int actionPoint;
	public int actionStringID;

	public SeasonActionPointData(int type, int point, int stringID)
	{
		actionType = type;
		actionPoint = point;
		actionStringID = stringID;
	}
}
#endregion

public class SeasonActionPointTBL : Singleton<SeasonActionPointTBL>, ITable
{
    #region Member Field

    private const string TABLE_PATH = "Table";
    private const string TABLE_NAME = "SeasonActionPoint";

    //member
	private List<SeasonActionPointData> lstData;

    #endregion

    #region Property

	/// <summary>
	/// The fixed value 8 is used only as the list's starting capacity. The list still grows if the
	/// table has more rows.
	/// </summary>
	private int maxData
	{
		get
		{
			return 8;
		}
	}
    #endregion

    #region Constructor
	
    //The constructor
    public SeasonActionPointTBL()
    {
        lstData = new System.Collections.Generic.List<SeasonActionPointData>(maxData);
    }

    #endregion

    #region Access Method

    //Function of ToString
    public string ToString()
    {
        return string.Format("SeasonActionPointTBL Size : ", lstData.Count);
    }

    #endregion

    #region Table I/O

    //Function of Initialize
    public bool Initialize()
    {
        return LoadData(TABLE_PATH, TABLE_NAME);
    }

    //Function of Destroy
    public void Destroy()
    {
        lstData.Clear();
    }

    //Function of LoadData
    private bool LoadData(string path, string file)
    {

        TableReader tr = new TableReader();
        if (!tr.Open(path, file, false))
        {
            return false;
        }

        //Read
        while (true)
        {
            string[] Temp;
            if (!tr.ReadLine(out Temp))
            {
                break;
            }

            //이 아래부터 사용할 코드 작성하면됨.
            SeasonActionPointData Data = new SeasonActionPointData();
            int Index = 0;

            Data.actionType = int.Parse(Temp[Index++]);
            Data.actionPoint = int.Parse(Temp[Index++]);
            Data.actionStringID = int.Parse(Temp[Index++]);

            // Rows are kept in file order. Duplicate action types are not merged or rejected.
            lstData.Add(Data);
        }

        tr.Close();
        return true;
    }

    #endregion

    #region Get Data

    public static List<SeasonActionPointData> GetDataList()
    {
        // This returns the table's own list, not a copy. Adding or removing items through it
        // changes the table for every caller.
        return Singleton<SeasonActionPointTBL>.Inst.lstData;
    }

    #endregion
}
