/*
 * Loads the tutorial roster lineup and groups its rows by roster type, so each type maps to a list
 * of player entries in file order. Each row carries a player ID with a batting order and a
 * position for both the DH and the non-DH layout. GetData returns the list for one roster type, or
 * null when that type has no rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialRosterLineupData
{

    /// <summary>
    /// The first column of each loaded row always overwrites this initial value.
    /// </summary>
    public int RosterType = 1;  //球員陣型類型-DH(預設)/非DH

    public int PlayerUID;   //球員編號

    public int DHBattingOrder;  //DH打序

    public int DHPosition;  //DH守位

    public int BattingOrder;    //非DH打序

    public int Position;  //非DH守位

}

public class TutorialRosterLineupTBL : Singleton<TutorialRosterLineupTBL>, ITable
{
    #region Member

    Dictionary<int, List<TutorialRosterLineupData>> dicData = new Dictionary<int, List<TutorialRosterLineupData>>();

    #endregion

    #region Operation

    public override string ToString()
    {
        //DEBUG_NEVER_USE_ME(デバッグ用)
        return string.Format("{0} count={1}", typeof(TutorialRosterLineupTBL), dicData.Count);
    }

    public bool Initialize()       //讀取資料
    {
        return LoadData(DefineTable.path, DefineTable.file_Tutorial_RosterLineup);
    }

    public void Destroy()       //銷毀資料
    {
        dicData.Clear();
    }

    #endregion
    #region Process

    bool LoadData(string path, string file)     //讀取資料
    {
        TableReader tr = new TableReader();

        if (tr.Open(path, file))
        {
            string[] strArray;
            TutorialRosterLineupData data = null;
            int i = 0;
            List<TutorialRosterLineupData> tuturialLineupList = null;

            while (tr.ReadLine(out strArray))
            {
                data = new TutorialRosterLineupData();
                i = 0;
                // Six integer columns in field order. A short row or a non-integer cell throws and
                // ends the load.
                data.RosterType = int.Parse( strArray[i++]);
                data.PlayerUID = int.Parse(strArray[i++]);
                data.DHBattingOrder = int.Parse(strArray[i++]);
                data.DHPosition = int.Parse(strArray[i++]);
                data.BattingOrder = int.Parse(strArray[i++]);
                data.Position = int.Parse(strArray[i++]);

                // The lookup goes through the static GetData and therefore through Inst, so
                // grouping only works when the loading object is the Inst instance. The first row
                // of a type creates its list, and later rows of that type append to it.
                tuturialLineupList = GetData(data.RosterType);
                if (tuturialLineupList == null)
                {
                    tuturialLineupList = new List<TutorialRosterLineupData>();
                    dicData.Add(data.RosterType, tuturialLineupList);
                }

                tuturialLineupList.Add(data);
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

    public static List<TutorialRosterLineupData> GetData(int RosterType)
    {
        List<TutorialRosterLineupData> val = null;
        Inst.dicData.TryGetValue(RosterType, out val);
        return val;
    }
}
