/*
 * Loads the guide table from a downloaded table file into a dictionary keyed by UID. GetData looks
 * rows up by that key on the singleton and logs an error on a miss.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideManagerData
{
    public int UID;
    public int guideName;
    public string guideIMG = string.Empty;
}

public class GuideManagerTBL : Singleton<GuideManagerTBL>, ITable
{
    private Dictionary<int, GuideManagerData> DicData;

    public GuideManagerTBL()
    {
        DicData = new Dictionary<int, GuideManagerData>();
    }

    public override string ToString()
    {
        return string.Format("[GuideManagerData], {0}", DicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Util_Resource.s_TableDownPath, "guidemanager.tbl");
    }

    public void Destroy()
    {
        DicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (!reader.Open(path, file, false))
            return false;
        string[] datas;
        GuideManagerData data;
        int idx;
        // Nothing is cleared first, so Add throws an ArgumentException if a UID repeats in the
        // file or if Initialize runs twice without Destroy.
        while (reader.ReadLine(out datas))
        {
            data = new GuideManagerData();
            idx = 0;

            data.UID = int.Parse(datas[idx++]);
            // The image column comes before the name column in the file, the reverse of the field
            // order in GuideManagerData.
            data.guideIMG = datas[idx++];
            data.guideName = int.Parse(datas[idx++]);

            DicData.Add(data.UID, data);
        }
        reader.Close();

        return true;
    }
    public static GuideManagerData GetData(int teamNo)
    {
        GuideManagerData pInData = null;

        // The teamNo argument is used as the UID key.
        if (Singleton<GuideManagerTBL>.Inst.DicData.TryGetValue(teamNo, out pInData))
            return pInData;

        Debug.LogErrorFormat("[{0}], 아이템의 보상설정이 올바르게 되어 있지 않습니다. ({1})", Singleton<GuideManagerTBL>.Inst.ToString(), teamNo);
        return null;
    }
}
