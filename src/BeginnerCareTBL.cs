/*
 * Loads entries made of two angles and a hit force into two lists chosen by a ForcedType value,
 * and hands out a random entry of a requested type. The first token of each row picks the list,
 * and rows whose type is outside the array are dropped. Initialize must run before GetRandomData,
 * and Destroy empties both lists.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

public class BeginnerCareData
{
    public float degreeY;
    public float degreeX;
    public float hitForce;

    public BeginnerCareData(float degreeY = 0f, float degreeX = 0f, float hitForce = 0f)
    {
        this.degreeY = degreeY;
        this.degreeX = degreeX;
        this.hitForce = hitForce;
    }
}

public class BeginnerCareTBL : Singleton<BeginnerCareTBL>, ITable
{
    private List<BeginnerCareData>[] lstData;

    /// <summary>
    /// Starts from the array length and appends ":type = count" for each list, giving a string such
    /// as "2:T0 = 3:T1 = 5".
    /// </summary>
    public override string ToString()
    {
        string strSum = lstData.Length.ToString();
        for (int i = 0; i < lstData.Length; ++i)
            strSum = string.Format("{0}:{1} = {2}", strSum, (ForcedType)i, lstData[i].Count);

        return string.Format("BeginnerCareTBL : records= {0}", strSum);
    }

    public BeginnerCareTBL() : base()
    {
        // GetRandomData indexes this array directly by the ForcedType value, so that value must be
        // 0 or 1.
        lstData = new List<BeginnerCareData>[2];
        for(int i=0; i<2; ++i)
            lstData[i] = new List<BeginnerCareData>();
    }

    public bool Initialize()
    {
        return LoadData(Indexer.LUA, Indexer.CARE_DATA);
    }

    public void Destroy()
    {
        for (int i = 0; i < 2; ++i)
            lstData[i].Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (!tr.Open(path, file, false))
        {
            return false;
        }
        string[] tokens;
        int temp = 0;
        BeginnerCareData data = null;
        // Row tokens are the type, degreeY, degreeX and hitForce, in that order.
        while (tr.ReadLine(out tokens))
        {
            temp = 0;
            data = new BeginnerCareData();
            int type = int.Parse(tokens[temp++]);
            data.degreeY = float.Parse(tokens[temp++], CultureInfo.InvariantCulture);
            data.degreeX = float.Parse(tokens[temp++], CultureInfo.InvariantCulture);
            data.hitForce = float.Parse(tokens[temp++], CultureInfo.InvariantCulture);
            // The bool result is not checked, so a row with an out-of-range type is skipped
            // without a message.
            AddData(type, data);
        }

        tr.Close();

        return true;
    }

    /// <summary>
    /// Accepts only types from 0 to lstData.Length - 1, which is 0 or 1.
    /// </summary>
    private bool AddData(int type, BeginnerCareData data)
    {
        if (0 > type)
        {
            return false;
        }

        if (type >= lstData.Length)
        {
            return false;
        }

        lstData[type].Add(data);

        return true;
    }

    public static BeginnerCareData GetRandomData(ForcedType type)
    {
        List<BeginnerCareData> lst = Singleton<BeginnerCareTBL>.Inst.lstData[(int)type];
        if (0 == lst.Count)
        {
            Debug.LogErrorFormat("<Error> Fail to find BeginnerCare! ({0}) {1}", Singleton<BeginnerCareTBL>.Inst.ToString(), type.ToString());
            // An empty list gives a new entry with zero angles and a hit force of 200, after
            // logging the counts.
            return new BeginnerCareData(0f, 0f, 200f);
        }
        // The integer Random.Range excludes its upper bound, so the index is always between 0 and
        // Count - 1. The entry returned is the one held in the list.
        return lst[UnityEngine.Random.Range(0, lst.Count)];
    }
}
