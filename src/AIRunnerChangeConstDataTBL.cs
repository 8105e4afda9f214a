/*
 * Reads each row of "Preset/AIRunnerChangeConstDataTBL" into an AIRunnerChangeData made from five
 * columns taken by position, and stores the rows in load order. GetData returns the live list
 * through Inst. Initialize fills it, and Destroy empties it.
 */
using System.Collections.Generic;

public class AIRunnerChangeData
{
    public int runnerBase;
    public int statType;
    public bool positionMatching;
    public int inning;
    public int situationID;
}

public class AIRunnerChangeConstTBL : Singleton<AIRunnerChangeConstTBL>, ITable
{
    //--------------------------------------------------------

    private List<AIRunnerChangeData> lstData;
    
    //--------------------------------------------------------

    public AIRunnerChangeConstTBL()
    {
        lstData = new List<AIRunnerChangeData>();
    }

    public override string ToString()
    {
        return $"AIRunnerChangeConstTBL - size [{lstData.Count}]";
    }

    public bool Initialize()
    {
        // The list is not cleared before loading, so a repeated call without Destroy duplicates
        // the rows.
        return LoadData("Preset/", "AIRunnerChangeConstDataTBL");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (!reader.Open(path, file))
            return false;

        string[] input;
        AIRunnerChangeData data;

        int i;

        // Every row needs at least five values, or indexing throws.
        while (reader.ReadLine(out input))
        {
            i = 0;
            data = new AIRunnerChangeData();
            data.runnerBase = int.Parse(input[i++]);
            data.statType = int.Parse(input[i++]);
            // Only the value 1 becomes true, so 0, 2 and -1 all give false.
            data.positionMatching = (int.Parse(input[i++]) == 1 ? true : false);
            data.inning = int.Parse(input[i++]);
            data.situationID = int.Parse(input[i++]);
            
            lstData.Add(data);
        }

        reader.Close();
        return true;
    }

    //--------------------------------------------------------

    public static List<AIRunnerChangeData> GetData() { return Inst.lstData; }

    //--------------------------------------------------------
}
