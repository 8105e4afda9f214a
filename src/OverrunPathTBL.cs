/*
 * Loads overrun path rows from the "OverrunPathInfo" table file into a list in file order. A row
 * is looked up by its start and target base with a linear search. Each row sets the two base
 * numbers, four floats for distances and angle, and the three vMidPos coordinates. vSrcPos and
 * vDstPos are not read here and stay at Vector3 zero after loading.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class OverrunPathData
{
    public int nStartBase;
    public int nTargetBase;
    public float fStartDist;
    public float fMidDist;
    public float fMidAngle;
    public float fTotalDist;
    public Vector3 vMidPos;
    public Vector3 vSrcPos;
    public Vector3 vDstPos;
}

public class OverrunPathTBL : Singleton<OverrunPathTBL>, ITable
{
    List<OverrunPathData> lstData;

    public OverrunPathTBL()
    {
        lstData = new List<OverrunPathData>();
    }

    public override string ToString()
    {
        return string.Format("OverrunPathTBL Count:{0}", lstData.Count);
    }

    public bool Initialize()
    {
        return LoadData("Table", "OverrunPathInfo");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        string[] szData;
        OverrunPathData data;
        int nSize;

        if (reader.Open(path, file) == false)
            return false;

        // Each row needs at least nine cells. A parse failure throws and ends the load without
        // reaching Close.
        while (reader.ReadLine(out szData))
        {
            data = new OverrunPathData();

            nSize = 0;

            // 시작베이스
            data.nStartBase = int.Parse(szData[nSize++]);
            // 도착베이스
            data.nTargetBase = int.Parse(szData[nSize++]);
            // 골을 돌때의 진행율
            data.fStartDist = float.Parse(szData[nSize++], CultureInfo.InvariantCulture);
            // 목표 베이스에 도달하기까지의 진행율
            data.fMidDist = float.Parse(szData[nSize++], CultureInfo.InvariantCulture);
            // 각도
            data.fMidAngle = float.Parse(szData[nSize++], CultureInfo.InvariantCulture);
            // 총 이동 거리
            data.fTotalDist = float.Parse(szData[nSize++], CultureInfo.InvariantCulture);

            // 목표점 X
            data.vMidPos.x = float.Parse(szData[nSize++], CultureInfo.InvariantCulture);
            // 목표점 Y
            data.vMidPos.y = float.Parse(szData[nSize++], CultureInfo.InvariantCulture);
            // 목표점 Z
            data.vMidPos.z = float.Parse(szData[nSize++], CultureInfo.InvariantCulture);

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    /// <summary>
    /// Returns the first match in file order, so a later row with the same pair is never found. On
    /// a miss the out value is the last row examined, or null for an empty list, so callers must go
    /// by the return value.
    /// </summary>
    bool TryGetValue(int nStartBase, int nTargetBase, out OverrunPathData data)
    {
        data = null;

        for (int i = 0; i < lstData.Count; ++i)
        {
            data = lstData[i];
            if (data.nStartBase != nStartBase)
                continue;

            if (data.nTargetBase != nTargetBase)
                continue;
            
            return true;
        }
        
        return false;
    }

    /// <summary>
    /// 시작베이스와 목표베이스로 경로를 찾음
    /// </summary>
    public static OverrunPathData GetData(int nStartBase, int nTargetBase)
    {
        OverrunPathData data = null;

        // GetData discards the out value on a miss, logs the requested pair and returns null.
        if (Singleton<OverrunPathTBL>.Inst.TryGetValue(nStartBase, nTargetBase, out data))
        {
            return data;
        }
        else
        {
            Debug.LogErrorFormat("{0} Error StartBase {1} TargetBase {2}",
                                Singleton<OverrunPathTBL>.Inst.ToString(),
                                nStartBase,
                                nTargetBase);
        }

        return null;
    }
}
