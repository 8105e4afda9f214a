/*
 * Loads club rank rows, each with ten permission flags, into a dictionary keyed by rank UID, and
 * answers rank and permission queries. GetData, GetKey and IsAuthority all read that same
 * dictionary through Inst.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ClubAuthData
{
    public int uID;                                     // 지위 UID
    public int nameID;                                  // 지위 명
    public string iconName;                             // 아이콘 이름
    public int limitCount;                              // 가입가능인원
    public bool[] authority;                            // 권한
}

public class ClubAuthorityTBL : Singleton<ClubAuthorityTBL>, ITable
{
    private Dictionary<int, ClubAuthData> dicData;

    public ClubAuthorityTBL()
    {
        dicData = new Dictionary<int, ClubAuthData>();
    }

    public int length => dicData == null ? 0 : dicData.Count;

    override public string ToString() => $"ClubAuthority num:{dicData.Count}";

    public bool Initialize()
    {
        return LoadData(
           PathInfo.TABLE,
           FileName.CLUB_AUTHORITY);
    }

    public void Destroy()
    {
        dicData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader tr = new TableReader();
        string[] words;
        ClubAuthData data;
        int count;

        // open
        if (false == tr.Open(path, file))
        {
            return false;
        }

        // read data
        while (true)
        {
            if (!tr.ReadLine(out words))
            {
                break;
            }

            data = new ClubAuthData();
            count = 0;

            data.uID = int.Parse(words[count++]);
            data.nameID = int.Parse(words[count++]);
            data.iconName = words[count++];
            data.limitCount = int.Parse(words[count++]);

            // count is reset to index the flags, and flag i comes from column i + 4, so a line
            // needs fourteen fields. Any value above zero grants the permission: 2 gives true,
            // while 0 or -1 gives false.
            count = 0;
            data.authority = new bool[10];
            for (; count < data.authority.Length; ++count)
                data.authority[count] = 0 < int.Parse(words[count + 4]);

            // Add throws on a repeated UID, which also happens if Initialize runs twice without
            // Destroy.
            dicData.Add(data.uID, data);
        }

        // close
        tr.Close();
        return true;
    }

    public static ClubAuthData GetData(int uID)
    {
        Inst.dicData.TryGetValue(uID, out var data);
        if (null == data)
        {
            Debug.LogErrorFormat("uID : {0}는 없는 타입입니다.", uID);
            return null;
        }

        return data;
    }

    /**
     * @brief       Club Auth Data Key 가져오기(idx : 1~?)
     * @param       [in]index
     * @param       [out]int
     **/
    public static int GetKey(int idx)
    {
        // idx is used as a zero-based position in a key list rebuilt on each call, in dictionary
        // enumeration order.
        return Inst.dicData.Keys.ToList()[idx];
    }

    public static bool IsAuthority(int uID, ClubAuthority authority)
    {
        var data = GetData(uID);

        // The enum value indexes the ten flags, so a value outside 0 to 9 throws; an unknown uID
        // is logged by GetData and gives false.
        if (data != null)
            return data.authority[(int)authority];

        return false;
    }
}
