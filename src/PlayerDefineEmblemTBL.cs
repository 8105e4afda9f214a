/*
 * Loads the emblem tab-separated table into a dictionary keyed by uID and serves lookups by that
 * key. Initialize must run before GetData: it opens the file through TableReader, parses each row
 * into a PlayerDefineEmblemData and stores it, and Destroy empties the dictionary. GetData reaches
 * the table through the shared Singleton instance.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDefineEmblemData
{
    public int uID = 0;
    public string kindName = null;
    public string emblemIcon = null;
    public string emblemIcon_Small = null;
    public int monthlyColorNo = 0;
    public bool isLiveOverall = false;
    public string overallEquals = null;
    public string overallUp = null;
    public string overallDown = null;
}

/*
    파츠 엠블렘/랭킹 오버롤
*/
public class PlayerDefineEmblemTBL : Singleton<PlayerDefineEmblemTBL>, ITable
{
    private Dictionary<int, PlayerDefineEmblemData> dicData;

    public PlayerDefineEmblemTBL()
    { dicData = new Dictionary<int, PlayerDefineEmblemData>(); }

    override public string ToString()
    { return string.Format("PlayerDefineEmblemTBL {0}", this.dicData.Count); }
    public bool Initialize() { return LoadData(Const.Path.periodic_tables_folder, "playerDefine_Emblem.tsv"); }
    public void Destroy() { this.dicData.Clear(); }

    /// <summary>
    /// Returns false only when the file cannot be opened; a row with too few columns or a
    /// non-numeric number column throws instead, and a repeated uID makes Dictionary.Add throw,
    /// which includes a second load without Destroy.
    /// </summary>
    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (reader.Open(path, file) == false)
        { return false; }

        string[] strs;
        PlayerDefineEmblemData data;
        int n;
        while (reader.ReadLine(out strs) == true)
        {
            n = 0;
            data = new PlayerDefineEmblemData();
            data.uID				= int.Parse     (strs[n++]);
            data.kindName			= (strs[n++]);
            data.emblemIcon			= (strs[n++]);
            data.emblemIcon_Small	= (strs[n++]);
            data.monthlyColorNo		= int.Parse     (strs[n++]);
            // Any positive value counts as true; 0 or a negative value gives false.
            data.isLiveOverall		= 0 < int.Parse (strs[n++]);
            data.overallEquals		= (strs[n++]);
            data.overallUp			= (strs[n++]);
            data.overallDown		= (strs[n++]);

            dicData.Add(data.uID, data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// A missing uID logs an error and returns null, so callers must check the result.
    /// </summary>
    static public PlayerDefineEmblemData GetData(int uID)
    {
        PlayerDefineEmblemData data = null;

        if (Singleton<PlayerDefineEmblemTBL>.Inst.dicData.TryGetValue(uID, out data) == false)
        { Debug.LogErrorFormat("{0} not found {1}", Singleton<PlayerDefineEmblemTBL>.Inst.ToString(), uID); }

        return data;
    }
}
