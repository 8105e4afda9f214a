/// <summary>
/// Maps club versus action points to player record types and loads the point value for each from a
/// data file. Each ClubVersusActionPointData row pairs a uID with a point amount, and recordType
/// derives the matching UnitEnum.PlayerRecord from that uID on every read. The table singleton
/// fills its private list on Initialize and clears it on Destroy.
/// </summary>
public class ClubVersusActionPointData
{
    public int uID;
    public int point;

    public UnitEnum.PlayerRecord recordType { get { return GetRecordType(); } }

    /// <summary>
    /// Codes 1 to 7 map to the B_ records and 8 to 10 to the P_ records. For example, uID 5 gives
    /// B_Homerun and uID 8 gives P_PStrikeOut, while zero, negatives and anything above 10 give
    /// None.
    /// </summary>
    public UnitEnum.PlayerRecord GetRecordType()
    {
        if( uID > 0)
        {
            int id = uID;
            switch( id)
            {
            case 1:
                return UnitEnum.PlayerRecord.B_Runs;
            case 2:
                return UnitEnum.PlayerRecord.B_Hit1;
            case 3:
                return UnitEnum.PlayerRecord.B_Hit2;
            case 4:
                return UnitEnum.PlayerRecord.B_Hit3;
            case 5:
                return UnitEnum.PlayerRecord.B_Homerun;
            case 6:
                return UnitEnum.PlayerRecord.B_StealSuccess;
            case 7:
                return UnitEnum.PlayerRecord.B_Balls;
            case 8:
                return UnitEnum.PlayerRecord.P_PStrikeOut;
            case 9:
                return UnitEnum.PlayerRecord.P_CG;
            case 10:
                return UnitEnum.PlayerRecord.P_SHO;
            default:
                return UnitEnum.PlayerRecord.None;
            }
        }

        return UnitEnum.PlayerRecord.None;
    }
}

public class ClubVersusActionPointTBL : Singleton<ClubVersusActionPointTBL>, ITable
{
    private System.Collections.Generic.List<ClubVersusActionPointData> lstData;

    public ClubVersusActionPointTBL()
    {
        lstData = new System.Collections.Generic.List<ClubVersusActionPointData>();
    }

    public string ToString()
    {
        return string.Format("Name={0}, Lines={1}", "ClubVersusActionPointTBL", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("Data/dat", "club_versus_action_point");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Each line needs two integer tokens, uID then point; rows are appended, so loading again
    /// without Destroy duplicates them.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        string[] tokens;
        ClubVersusActionPointData data;
        int index;

        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        while (true)
        {
            if (!reader.ReadLine(out tokens))
                break;

            data = new ClubVersusActionPointData();
            index = 0;

            data.uID = int.Parse(tokens[index++]);
            data.point = int.Parse(tokens[index++]);

            lstData.Add(data);
        }

        reader.Close();
        return true;
    }
}
