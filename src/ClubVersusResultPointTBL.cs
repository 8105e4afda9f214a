/// <summary>
/// Maps a running point total to win, draw and lose result values through point ranges loaded from
/// a data file. Initialize fills the singleton's list with one ClubVersusResultPointData per line,
/// and GetResult picks the row whose range holds the given total.
/// </summary>
public class ClubVersusResultPointData
{
    public int minPoint;
    public int maxPoint;
    public int winResult;
    public int drawResult;
    public int loseResult;
}

public class ClubVersusResultPointTBL : Singleton<ClubVersusResultPointTBL>, ITable
{
    private System.Collections.Generic.List<ClubVersusResultPointData> lstData;

    public ClubVersusResultPointTBL()
    {
        lstData = new System.Collections.Generic.List<ClubVersusResultPointData>();
    }

    public string ToString()
    {
        return string.Format("Name={0}, Lines={1}", "ClubVersusResultPointTBL", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("Data/dat", "club_versus_result_point");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Each line needs five integer tokens: minPoint, maxPoint, then the win, draw and lose values.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        string[] tokens;
        ClubVersusResultPointData data;
        int index;

        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;

        while (true)
        {
            if (!reader.ReadLine(out tokens))
                break;

            data = new ClubVersusResultPointData();
            index = 0;

            data.minPoint = int.Parse(tokens[index++]);
            data.maxPoint = int.Parse(tokens[index++]);
            data.winResult = int.Parse(tokens[index++]);
            data.drawResult = int.Parse(tokens[index++]);
            data.loseResult = int.Parse(tokens[index++]);

            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    /// <summary>
    /// Both bounds are inclusive and rows are checked in file order, so with ranges 0..99 and
    /// 100..199 a total of 100 returns the second row. Overlapping ranges resolve to the earlier
    /// row, and a total outside every range returns null.
    /// </summary>
    public static ClubVersusResultPointData GetResult(int currPoint)
    {
        ClubVersusResultPointData data;

        foreach( ClubVersusResultPointData row in Singleton<ClubVersusResultPointTBL>.Inst.lstData)
        {
            data = row;

            if (data.minPoint <= currPoint)
            {
                if( currPoint <= data.maxPoint)
                {
                    return data;
                }
            }
        }

        return null;
    }
}
