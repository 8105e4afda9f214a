/*
 * Loads daily versus match-ups from a table file, grouped by season and own team number, and
 * tracks the highest season seen. AddData files each row under its packed key and raises
 * maxSeasonNumber. Lookups wrap the requested season into the loaded range and fetch the list for
 * that team, and GetData then scans that list for the day. maxSeasonNumber is static, so Destroy
 * resets it along with the dictionary.
 */
using System.Collections.Generic;
using UnityEngine;

public class VersusTodayMatchData
{
    public int seasonNumber;  //1 시즌 ~
    public int dayNumber;  //1일 ~
    public int myTeamNo;  //1 팀 ~
    public int awayTeamNo;  //1 팀 ~
    public int homeTeamNo;  //1 팀 ~

    /// <summary>
    /// Day is not part of the key, so one key holds every day of that season for that team.
    /// </summary>
    public int uniqueKey { get { return MakeKey(seasonNumber, myTeamNo); } }

    public static int MakeKey(int noSeason, int teamNo)
    {
        // Season goes above bit 16 and team number in the low 16 bits, so season 3 and team 5 give
        // 196608 | 5 = 196613. Team numbers stay distinct only below 65536.
        return (noSeason << 16) | teamNo;
    }
}

public class VersusTodayMatchTBL : Singleton<VersusTodayMatchTBL>, ITable
{
    private Dictionary<int, List<VersusTodayMatchData>> dicData;

    private static int maxSeasonNumber;

    public VersusTodayMatchTBL()
    {
        dicData = new Dictionary<int, List<VersusTodayMatchData>>();
    }

    public new string ToString()
    {
        return string.Format("VersusTodayMatchTBL dicData:{0}", dicData.Count);
    }

    public bool Initialize()
    {
        return LoadData("GameTable/Versus/dbo.VERSUS_TODAY_MATCH", "dbo.VERSUS_TODAY_MATCH");
    }

    public void Destroy()
    {
        dicData.Clear();

        maxSeasonNumber = 0;
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();
        if (reader.Open(path, file, false) == false)
        {
            return false;
        }

        // The -1 key and the null list both make the first row look up its key.
        int lstKey = -1;
        List<VersusTodayMatchData> lstData = null;
        string[] cols;
        while (reader.ReadLine(out cols))
        {
            VersusTodayMatchData data = new VersusTodayMatchData();

            int index = 0;
            data.seasonNumber = int.Parse(cols[index++]);
            data.dayNumber = int.Parse(cols[index++]);
            data.myTeamNo = int.Parse(cols[index++]);
            data.awayTeamNo = int.Parse(cols[index++]);
            data.homeTeamNo = int.Parse(cols[index++]);

            AddData(data, ref lstKey, ref lstData);
        }

        reader.Close();

        return true;
    }

    private void AddData(VersusTodayMatchData data, ref int lstKey, ref List<VersusTodayMatchData> lstData)
    {
        // Consecutive rows with the same key reuse the cached list. A key seen earlier but not on
        // the previous row is found again through TryGetValue.
        if (lstData == null || lstKey != data.uniqueKey)
        {
            lstKey = data.uniqueKey;

            if (dicData.TryGetValue(lstKey, out lstData) == false)
            {
                lstData = new List<VersusTodayMatchData>();
                dicData.Add(lstKey, lstData);
            }
        }

        lstData.Add(data);

        // Raises the stored maximum whenever a row has a higher season, which GetSeasonUnitNumber
        // needs for wrapping.
        SetMaxSeasonNumber(data.seasonNumber);
    }

    private static int SetMaxSeasonNumber(int number)
    {
        if (maxSeasonNumber < number)
        {
            maxSeasonNumber = number;
        }

        return maxSeasonNumber;
    }

    private static int GetSeasonUnitNumber(int number)
    {
        // Maps any season number into 1 to maxSeasonNumber. With four seasons loaded, 5 gives 2, 4
        // gives 1 and 3 gives 4. It needs LoadData to have run so that maxSeasonNumber is set.
        return (number % maxSeasonNumber) + 1;
    }

    public static List<VersusTodayMatchData> GetDataList(int seasonNumber, int myTeamNo)
    {
        int key = VersusTodayMatchData.MakeKey(GetSeasonUnitNumber(seasonNumber), myTeamNo);
        List<VersusTodayMatchData> ret = null;
        if (Singleton<VersusTodayMatchTBL>.Inst.dicData.TryGetValue(key, out ret) == false)
        {
            Debug.LogErrorFormat("[{0}] TryGetValue failed. seasonNumber: {1}, myTeamNo: {2}", Singleton<VersusTodayMatchTBL>.Inst.ToString(), seasonNumber, myTeamNo);
        }

        return ret;
    }

    public static VersusTodayMatchData GetData(int seasonNumber, int dayNumber, int myTeamNo)
    {
        List<VersusTodayMatchData> lstData = GetDataList(seasonNumber, myTeamNo);
        if (lstData != null)
        {
            VersusTodayMatchData ret = null;
            foreach (VersusTodayMatchData data in lstData)
            {
                // Returns the first row whose dayNumber matches. Otherwise control falls through
                // to log and return null, as it also does when no list exists for the key.
                ret = data;
                if (ret.dayNumber == dayNumber)
                {
                    return ret;
                }
            }
        }

        Debug.LogErrorFormat("[{0}] GetData failed. seasonNumber: {1}, dayNumber: {2}, myTeamNo: {3}", Singleton<VersusTodayMatchTBL>.Inst.ToString(), seasonNumber, dayNumber, myTeamNo);
        return null;
    }
}
