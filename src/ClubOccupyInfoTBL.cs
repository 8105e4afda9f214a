/// <summary>
/// Defines one club occupy stadium entry and a table singleton that loads these entries from a data
/// file and finds them by uID. Initialize reads every line through TableReader, and LoadData turns
/// each line into a ClubOccupyInfoData and appends it to the shared list. The static GetData scans
/// that list, so lookups return null until Initialize has run.
/// </summary>
public class ClubOccupyInfoData
{
    public int uID;
    public int teamID;
    public int stadiumID;
    public int stadiumNameID;
    public int stadiumShortNameID;    
    public int stadiumDescID;
    public string stadiumResc;
    public string occupyResc;
    public int startDay;
    public int startTime;
    public int ingTime;
    /// <summary>
    /// Filled with exactly five entries during loading, taken from the last five tokens the row
    /// uses.
    /// </summary>
    public int[] fieldNameID;
}

public class ClubOccupyInfoTBL : Singleton<ClubOccupyInfoTBL>, ITable
{
    private System.Collections.Generic.List<ClubOccupyInfoData> lstData;
    private System.Collections.Generic.List<int> lstFieldIDs;
    public int fieldCount;

    public ClubOccupyInfoTBL()
    {
        lstData = new System.Collections.Generic.List<ClubOccupyInfoData>();
    }

    public string ToString()
    {
        return string.Format("Name={0}, Lines={1}", "ClubOccupyInfoTBL", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("Data/dat", "club_occupy_info");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Each line needs sixteen tokens: eleven scalar fields in declaration order, with the two
    /// resource fields kept as raw strings, followed by five field name IDs. A shorter line throws
    /// IndexOutOfRangeException, and a non-numeric token in an integer slot makes int.Parse throw.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        string[] tokens;
        ClubOccupyInfoData data;
        int index, i;

        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        while (true)
        {
            if (!reader.ReadLine(out tokens))
                break;
            data = new ClubOccupyInfoData();
            index = 0;
            data.uID = int.Parse(tokens[index++]);
            data.teamID = int.Parse(tokens[index++]);
            data.stadiumID = int.Parse(tokens[index++]);
            data.stadiumNameID = int.Parse(tokens[index++]);
            data.stadiumShortNameID = int.Parse(tokens[index++]);
            data.stadiumDescID = int.Parse(tokens[index++]);
            data.stadiumResc = tokens[index++];
            data.occupyResc = tokens[index++];
            data.startDay = int.Parse(tokens[index++]);
            data.startTime = int.Parse(tokens[index++]);
            data.ingTime = int.Parse(tokens[index++]);
            // Tokens 11 to 15 fill this array; any further tokens on the line are ignored.
            data.fieldNameID = new int[5];
            for (i = 0; i < data.fieldNameID.Length; i++)
            {
                data.fieldNameID[i] = int.Parse(tokens[index++]);
            }

            lstData.Add(data);
             
        }
        reader.Close();
        return true;
    }

    public static ClubOccupyInfoData GetData(int uID)
    {
        ClubOccupyInfoData data;
        int i;

        if ( Singleton<ClubOccupyInfoTBL>.Inst.lstData == null)
            return null;

        // Returns the first row with a matching uID; a null entry ends the scan early with null.
        for( i = 0; i < Singleton<ClubOccupyInfoTBL>.Inst.lstData.Count; i++)
        {
            data = Singleton<ClubOccupyInfoTBL>.Inst.lstData[i];
            if (data == null)
                return null;

            if (data.uID == uID)
            {
                return data;
            }
        }

        return null;
    }
}
