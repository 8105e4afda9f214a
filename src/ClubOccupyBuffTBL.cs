/// <summary>
/// Loads club occupy buff rows from a table file into the singleton's list and looks them up by
/// buff type. Initialize parses each line through TableReader into one ClubOccupyBuffData. The
/// static getters read that same list, so they only find rows after Initialize has run, and Destroy
/// empties it.
/// </summary>
public class ClubOccupyBuffTBL : Singleton<ClubOccupyBuffTBL>, ITable
{
    private System.Collections.Generic.List<ClubOccupyBuffData> lstData;

    public ClubOccupyBuffTBL()
    {
        lstData = new System.Collections.Generic.List<ClubOccupyBuffData>();
    }

    public string ToString()
    {
        return string.Format("Name={0}, Lines={1}", "ClubOccupyBuffTBL", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("Data/dat", "club_occupy_buff");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Each line needs five integer tokens in the order type, name ID, effect value, cash value,
    /// gold value. A shorter line throws IndexOutOfRangeException and a non-numeric token makes
    /// int.Parse throw. Rows are appended, so loading again without Destroy duplicates them.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        string[] tokens;
        ClubOccupyBuffData data;
        int index;

        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        while (true)
        {
            if (!reader.ReadLine(out tokens))
                break;

            data = new ClubOccupyBuffData();
            index = 0;

            data.type = (ClubOccupyBuffType)int.Parse(tokens[index++]);
            data.nameID = int.Parse(tokens[index++]);
            data.buffEffValue = int.Parse(tokens[index++]);
            data.cashValue = int.Parse(tokens[index++]);
            data.goldValue = int.Parse(tokens[index++]);

            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    public static System.Collections.Generic.List<ClubOccupyBuffData> GetList()
    {
        if (Singleton<ClubOccupyBuffTBL>.Inst.lstData == null)
            return null;

        return Singleton<ClubOccupyBuffTBL>.Inst.lstData;
    }

    public static ClubOccupyBuffData GetData(ClubOccupyBuffType type)
    {
        ClubOccupyBuffData data;
        int i;

        if (Singleton<ClubOccupyBuffTBL>.Inst.lstData == null)
            return null;

        // Returns the first row whose type matches, so when types repeat the later rows are never
        // reached; a null entry ends the scan with null.
        for (i = 0; i < Singleton<ClubOccupyBuffTBL>.Inst.lstData.Count; i++)
        {
            data = Singleton<ClubOccupyBuffTBL>.Inst.lstData[i];
            if (data == null)
                return null;

            if (data.type == type)
            {
                return data;
            }
        }

        return null;
    }
}
