/*
 * Loads player parameter rows from the "PlayerParam" table file, keyed by each row's first cell,
 * and returns them by ID. The remaining cells are read as floats into a fixed 16-slot array that
 * GetParam indexes by HitParamType ordinal.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;

public class PlayerDefineParam
{
    public int uID;
    public float[] param;

    public PlayerDefineParam()
    {
        // Fixed at 16 slots. A row with more than 16 value cells makes LoadData throw an
        // IndexOutOfRangeException.
        param = new float[16];
    }

    public float GetParam(HitParamType hitParam)
    {
        return param[(int)hitParam];
    }
}

public class PlayerDefineParamTBL : Singleton<PlayerDefineParamTBL>, ITable
{
    Dictionary<int, PlayerDefineParam> dicData;

    public PlayerDefineParamTBL()
    {
        dicData = new Dictionary<int, PlayerDefineParam>();
    }

    public override string ToString()
    {
        return string.Format("PlayerDefineParamTBL Count:{0}", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("Table", "PlayerParam");
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        string[] szData;
        PlayerDefineParam data;
        int nData;
        int nValue;
        int nLength;

        if (reader.Open(path, file) == false)
            return false;

        while (reader.ReadLine(out szData))
        {
            data = new PlayerDefineParam();

            nData = 0;

            data.uID = int.Parse(szData[nData++]);

            nValue = 0;
            // nLength excludes the ID cell. For example, a row with an ID and 10 values fills
            // param[0] to param[9] and leaves param[10] to param[15] at 0f.
            nLength = szData.Length - 1;

            while (nValue < nLength)
            {
                data.param[nValue] = float.Parse(szData[nData++], CultureInfo.InvariantCulture);
                ++nValue;
            }

            // Dictionary.Add throws on a repeated ID, which ends the load.
            dicData.Add(data.uID, data);
        }

        reader.Close();
        return true;
    }

    public static PlayerDefineParam GetData(int paramID)
    {
        PlayerDefineParam data = null;

        // An unknown ID logs an error and returns null.
        if (Singleton<PlayerDefineParamTBL>.Inst.dicData.TryGetValue(paramID, out data))
        {
            return data;
        }
        else
        {
            Debug.LogErrorFormat("{0} Error ParamID {1}",
                                 Singleton<PlayerDefineParamTBL>.Inst.ToString(),
                                 paramID);
        }

        return null;
    }
}
