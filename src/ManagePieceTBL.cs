/*
 * Keeps one set of three integers, a value, a count and a cash cost, read from a table file, and
 * exposes each through static getters on the singleton instance. Before Initialize runs, the
 * getters return the zeros of the freshly constructed object.
 */
using UnityEngine;

public class ManagePieceAddData {
    public int pieceAddValue;
    public int pieceAddCount;
    public int pieceAddCostCash;
}

public class ManagePieceAddTBL : Singleton<ManagePieceAddTBL> , ITable {
    ManagePieceAddData data;

    public ManagePieceAddTBL() {
        data = new ManagePieceAddData();
    }
    public new string ToString() {
        return string.Format("[ManagePieceAddTBL] count = {0}", data.pieceAddValue);
    }

    public bool Initialize() {
        return LoadData(Application.streamingAssetsPath + "/data", "ManagePieceAdd");
    }

    /// <summary>
    /// Nothing is reset here, so the loaded values stay readable after Destroy.
    /// </summary>
    public void Destroy() {
    }

    bool LoadData(string path, string file) {
        TableReader tr = new TableReader();
        if(!tr.Open(path, file, false)) {
            return false;
        }
        string[] s;
        // Every row overwrites the same three fields, so only the last row counts, and an empty
        // file leaves them all at 0.
        while(tr.ReadLine(out s)) {
            int index = 0;
            data.pieceAddValue = int.Parse(s[index++]);
            data.pieceAddCount = int.Parse(s[index++]);
            data.pieceAddCostCash = int.Parse(s[index++]);
        }
        tr.Close();
        return true;
    }
    static public ManagePieceAddData GetData() {
        return Singleton<ManagePieceAddTBL>.Inst.data;
    }
    static public int GetPieceAddValue() {
        if(GetData() == null){
            return 0;
        }
        return GetData().pieceAddValue;
    }
    static public int GetPieceAddCount() {
        if(GetData() == null) {
            return 0;
        }
        return GetData().pieceAddCount;
    }
    static public int GetPieceAddCostCash() {
        if(GetData() == null) {
            return 0;
        }
        return GetData().pieceAddCostCash;
    }
}
