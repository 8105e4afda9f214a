using System.Collections.Generic;
using UnityEngine;
using System.Globalization;

/// <summary>
/// One scripted play of the in-game tutorial: the forced hit (power and direction), where the
/// pitch arrives, and the runner's steal delay.
/// </summary>
public class TutorialGameConfingData
{
    public int index;
    public float hitfroce;
    public float lhvalue;
    public float lrvalue;
    public float pitcharriveX;
    public float pitcharriveY;
    public float StealDelay;
}

/// <summary>
/// Tutorial plays keyed by index; each row has 7 columns in field order.
/// </summary>
public class TutorialGameConfigTBL : Singleton<TutorialGameConfigTBL>, ITable
{
    const string FILE = "TutorialGameConfig";

    Dictionary<int, TutorialGameConfingData> dicData = new Dictionary<int, TutorialGameConfingData>();

    public override string ToString()
    {
        return string.Format("{0} count={1}", typeof(TutorialGameConfigTBL), dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData(DefineTable.path, FILE);
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file))
        {
            string[] strArray;
            while (tr.ReadLine(out strArray))
            {
                TutorialGameConfingData data = new TutorialGameConfingData();
                int i = 0;
                data.index = int.Parse(strArray[i++]);
                data.hitfroce = float.Parse(strArray[i++], CultureInfo.InvariantCulture);
                data.lhvalue = float.Parse(strArray[i++], CultureInfo.InvariantCulture);
                data.lrvalue = float.Parse(strArray[i++], CultureInfo.InvariantCulture);
                data.pitcharriveX = float.Parse(strArray[i++], CultureInfo.InvariantCulture);
                data.pitcharriveY = float.Parse(strArray[i++], CultureInfo.InvariantCulture);
                data.StealDelay = float.Parse(strArray[i++], CultureInfo.InvariantCulture);
                dicData[data.index] = data;
            }

            tr.Close();
        }
        else
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Null, after the error is logged, when the index is not in the table.
    /// </summary>
    public static TutorialGameConfingData GetData(int index)
    {
        TutorialGameConfingData val = null;
        if (!Inst.dicData.TryGetValue(index, out val))
        {
            Debug.LogErrorFormat("[{0}] ID[{1}] is not found.", Inst.ToString(), index);
        }

        return val;
    }
}
