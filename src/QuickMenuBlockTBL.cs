/*
 * Loads a table of (scene type, sub-scene type) pairs into a singleton list and answers whether a
 * given pair is listed. Initialize reads rows through TableReader, parsing the first column as a
 * SceneType value and the second as an int, and Destroy empties the list. IsExistInList and
 * GetData both read the singleton instance, so they see rows only after Initialize has succeeded.
 */
using System.Collections.Generic;

public class QuickMenuBlockTBL : Singleton<QuickMenuBlockTBL>, ITable
{
    private const string fileName = "QuickMenuBlock";
    private List<QuickMenuBlockData> lstData = null;
    public QuickMenuBlockTBL()
    {
        lstData = new List<QuickMenuBlockData>();
    }

    public override string ToString()
    {
        return string.Format("[Table] QuickMenuBlock : {0}개", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Path.TPath, string.Concat(Path.TFILE, fileName));
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader hReader = new TableReader();
        if (false == hReader.Open(path, file))
        {
            return false;
        }

        string[] strArray = null;
        QuickMenuBlockData data = null;
        int iColumn = 0;

        while (hReader.ReadLine(out strArray))
        {
            data = new QuickMenuBlockData();
            iColumn = 0;

            int sceneType = int.Parse(strArray[iColumn++]);
            data.sceneType = (SceneType)sceneType;
            data.subSceneType = int.Parse(strArray[iColumn++]);

            // Rows are appended, so calling Initialize again without Destroy puts each pair in the
            // list twice; IsExistInList still answers correctly because it stops at the first
            // match.
            lstData.Add(data);
        }

        hReader.Close();
        return true;
    }

    public static bool IsExistInList(SceneType sceneType, int subSceneType)
    {
        foreach (QuickMenuBlockData data in Singleton<QuickMenuBlockTBL>.Inst.lstData)
        {
            if (data.sceneType != sceneType)
                continue;

            if (data.subSceneType != subSceneType)
                continue;

            return true;
        }

        return false;
    }

    public static List<QuickMenuBlockData> GetData()
    {
        return Singleton<QuickMenuBlockTBL>.Inst.lstData;
    }
}
