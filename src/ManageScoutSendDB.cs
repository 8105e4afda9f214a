/*
 * Loads scout send rows into a list in file order and finds rows by nScoutKind with a linear scan.
 * Each row holds cost and overall-range fields plus up to fifteen emblem names. GetData logs a
 * missing kind and returns null, while GetDataList returns the loaded list itself.
 */
using System.Collections.Generic;
using UnityEngine;

//선수 스카우팅 인원 및 가격.
public class ManageScoutSendTBL : Singleton<ManageScoutSendTBL>, ITable
{
    private List<ManageScoutSendData> lstData;

    public ManageScoutSendTBL()
    {
        lstData = new List<ManageScoutSendData>();
    }

    public override string ToString()
    {
        return string.Format(EntityComment.Get<string>(467401056u), lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData(Entity.Get<string>(3346191279u), Entity.Get<string>(1936692537u));
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader kTableReader = new TableReader();

        if (!kTableReader.Open(path, file, false))
        {
            return false;
        }

        string[] outDatas;

        while (kTableReader.ReadLine(out outDatas))
        {
            ManageScoutSendData kData = new ManageScoutSendData();
            int colIndex = 0;

            kData.nScoutKind = int.Parse(outDatas[colIndex++]);
            kData.nCostsKind = int.Parse(outDatas[colIndex++]);
            kData.nSendCosts = int.Parse(outDatas[colIndex++]);
            kData.nOverallMin = int.Parse(outDatas[colIndex++]);
            kData.nOverallMax = int.Parse(outDatas[colIndex++]);
            kData.btAllEmblem = byte.Parse(outDatas[colIndex++]);
            // All fifteen cells after the six numeric columns are consumed, but cells equal to the
            // string Entity.Get returns for that key are dropped. So lstCardEmblemName holds zero
            // to fifteen names in column order, and a row with fewer than twenty-one cells throws.
            for (int i = 0; i < 15; ++i)
            {
                string Name = outDatas[colIndex++];
                if (!Name.Equals(Entity.Get<string>(4012299300u)))
                {
                    kData.lstCardEmblemName.Add(Name);
                }
            }
            lstData.Add(kData);
        }
        kTableReader.Close();
        return true;
    }

    bool TryGetData(int scoutKind, out ManageScoutSendData data)
    {
        // The first row with a matching nScoutKind wins, so a later row that repeats the kind is
        // never returned.
        for (int nCnt = 0; nCnt < lstData.Count; ++nCnt)
        {
            if (lstData[nCnt].nScoutKind != scoutKind)
                continue;

            data = lstData[nCnt];

            return true;
        }

        data = null;
        return false;
    }

    public static List<ManageScoutSendData> GetDataList()
    {
        return Singleton<ManageScoutSendTBL>.Inst.lstData;
    }

    static public ManageScoutSendData GetData(int scoutKind)
    {
        ManageScoutSendData kData = null;

        // On a miss, the error log gets this table's ToString text and the requested kind, and the
        // null set by TryGetData is returned.
        if (!Singleton<ManageScoutSendTBL>.Inst.TryGetData(scoutKind, out kData))
        {
            Debug.LogErrorFormat(Entity.Get<string>(1348449755u), Singleton<ManageScoutSendTBL>.Inst.ToString(), scoutKind);
        }

        return kData;
    }
}

public class ManageScoutSendData
{
    public int nScoutKind;
    public int nCostsKind;
    public int nSendCosts;
    public int nOverallMin;
    public int nOverallMax;
    public byte btAllEmblem;
    public List<string> lstCardEmblemName;

    public ManageScoutSendData()
    {
        nScoutKind = 0;
        nCostsKind = 0;
        nSendCosts = 0;
        // Created here so that LoadData can append emblem names without a null check.
        lstCardEmblemName = new List<string>();
        nOverallMin = 0;
        nOverallMax = 0;
        btAllEmblem = 0;
    }
}
