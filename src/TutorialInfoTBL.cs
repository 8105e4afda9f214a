/*
 * Loads the tutorial info table into a list, one TutorialInfoData per row, kept in file order.
 * GetData(type) scans that list for a row of the given type. GetData() hands back the stored list
 * itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialInfoData
{
    public TutorialInfoTBL.TYPE type;
    public int RewardItem;
    public int RewardItemValue;
    public int Title;
    public int AutoComplete;
}

public class TutorialInfoTBL : Singleton<TutorialInfoTBL>, ITable
{
    #region Member

    /// <summary>
    /// Row types are cast straight from the file's integers, so a number with no named member still
    /// loads as that raw value.
    /// </summary>
    public enum TYPE : int
    {
            NONE = -1,

            //  INGAME     
           InGame = 1,
            //  ROSTER
           Roaster = 2,
            //  Enchant
           Enchant = 3,
        
    }

    #endregion

    #region Member

    List<TutorialInfoData> list = new List<TutorialInfoData>();

    #endregion

    #region Operation

    public override string ToString()
    {
        //DEBUG_NEVER_USE_ME(デバッグ用)
        return string.Format("{0} count={1}", typeof(TutorialInfoTBL), list.Count);
    }

    public bool Initialize()       //讀取資料
    {
        return LoadData(DefineTable.path, DefineTable.fileTutorialInfo);
    }

    public void Destroy()       //銷毀資料
    {
        list.Clear();
    }

    #endregion
    #region Process

    bool LoadData(string path, string file)     //讀取資料
    {
        TableReader tr = new TableReader();
        if (tr.Open(path, file))
        {
            string[] strArray;
            while (tr.ReadLine(out strArray))
            {
                TutorialInfoData data = new TutorialInfoData();
                int i = 0;

                // The five columns are type, reward item, reward amount, auto-complete, title.
                // Auto-complete comes before title, unlike the field order.
                data.type = (TutorialInfoTBL.TYPE)int.Parse( strArray[i++]);
                data.RewardItem = int.Parse(strArray[i++]);
                data.RewardItemValue = int.Parse(strArray[i++]);
                data.AutoComplete = int.Parse(strArray[i++]);
                data.Title = int.Parse(strArray[i++]);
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

    #endregion

    public static List<TutorialInfoData> GetData()
    {
        // Callers receive the live list, so adding or removing items changes the table for every
        // other caller.
        return Inst.list;
    }

    public static TutorialInfoData GetData(TutorialInfoTBL.TYPE type)
    {
        // Returns the first match in file order, and null when no row has that type.
        for (int i = 0; i < Inst.list.Count; i++)
        {
            if (Inst.list[i].type == type)
            {
                return Inst.list[i];
            }
        }

        return null;
    }
}
