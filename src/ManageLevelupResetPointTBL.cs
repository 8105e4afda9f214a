/*
 * Loads rows of two integers from a table file in the streaming assets data folder into a
 * dictionary keyed by the first column, and serves lookups through the singleton instance.
 * Initialize fills it, GetData reads it, and Destroy clears it so a later Initialize can reload.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManageLevelupResetPointTBL : Singleton<ManageLevelupResetPointTBL>, ITable {
    Dictionary<int/*playerKind*/, int/*pt_base*/> dicData;

    public ManageLevelupResetPointTBL() {
        dicData = new Dictionary<int, int>();
    }
    public new string ToString() {
        return string.Format("[ManageLevelupResetPointTBL] count = {0}", dicData.Count);
    }

    public bool Initialize() {
        return LoadData(Application.streamingAssetsPath + "/data", "ManageLevelupResetPoint");
    }

    public void Destroy() {
        dicData.Clear();
    }

    bool LoadData(string path, string file) {
        TableReader tr = new TableReader();
        if(!tr.Open(path, file, false)) {
            return false;
        }
        string[] s;
        while(tr.ReadLine(out s)) {
            int index = 0;
            int playerKind = int.Parse(s[index++]);
            int data = int.Parse(s[index++]);
            // Add throws on a repeated first column, so duplicate rows, or a second Initialize
            // without Destroy, end the load with an exception.
            dicData.Add(playerKind, data);
        }
        tr.Close();
        return true;
    }
    static public int GetData(int playerKind) {
        int data = 0;
        // On a miss TryGetValue leaves data at 0, so the error is logged and 0 is returned.
        if(!Singleton<ManageLevelupResetPointTBL>.Inst.dicData.TryGetValue(playerKind, out data)) {
            Debug.LogErrorFormat("{0}\n攻略キャラリセット用基礎経験値テーブル : 見つかりませんでした！ playerKind = {1}", Singleton<ManageLevelupResetPointTBL>.Inst.ToString(), playerKind);
        }
        return data;
    }
}
