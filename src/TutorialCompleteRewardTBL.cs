using System.Collections.Generic;
using UnityEngine;

public class TutorialCompleteData
{
    public int Count;
    public int RewardItem;
    public int RewardItemValue;
}

/// <summary>
/// Rewards for completing tutorials, in file order: the number of tutorials done, the reward item
/// and its amount. The last row is the reward for completing them all.
/// </summary>
public class TutorialCompleteRewardTBL : Singleton<TutorialCompleteRewardTBL>, ITable
{
    const string FILE = "TutorialCompleteReward";

    List<TutorialCompleteData> list = new List<TutorialCompleteData>();

    public override string ToString()
    {
        return string.Format("{0} count={1}", typeof(TutorialCompleteRewardTBL), list.Count);
    }

    public bool Initialize()
    {
        return LoadData(DefineTable.path, FILE);
    }

    public void Destroy()
    {
        list.Clear();
    }

    bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file))
        {
            string[] strArray;
            while (tr.ReadLine(out strArray))
            {
                TutorialCompleteData data = new TutorialCompleteData();
                int i = 0;
                data.Count = int.Parse(strArray[i++]);
                data.RewardItem = int.Parse(strArray[i++]);
                data.RewardItemValue = int.Parse(strArray[i++]);
                list.Add(data);
            }

            tr.Close();
        }
        else
        {
            return false;
        }

        return true;
    }

    public static List<TutorialCompleteData> GetData()
    {
        return Inst.list;
    }
}
