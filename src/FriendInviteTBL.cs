/*
 * Loads the friend-invite reward table from a downloaded table file into a list and answers
 * lookups through static methods on the singleton. Initialize must run first, and Destroy empties
 * the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FriendInviteTBLData
{
    public int id; //UID
    public int needInviteCnt; //필요 초대 횟수
    public int rewardItemID; //보상 아이템
    public int rewardValue; //보상 수
}

public class FriendInviteTBL : Singleton<FriendInviteTBL>, ITable
{
    private List<FriendInviteTBLData> lstData;

    public FriendInviteTBL()
    {
        lstData = new List<FriendInviteTBLData>();
    }

    public override string ToString()
    {
        return string.Format("[FriendInviteTBLData], {0}", lstData.Count);
    }

    public bool Initialize()
    {
        // False means the file could not be opened.
        return LoadData(Util_Resource.s_TableDownPath, "friendinvite.tbl");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    private bool LoadData(string path, string file)
    {
        TableReader reader = new TableReader();

        if (false == reader.Open(path, file, false))
        {
            return false;
        }

        string[] datas;
        FriendInviteTBLData data;
        int idx;
        // Clearing first makes a repeated Initialize replace the rows instead of appending to
        // them.
        lstData.Clear();

        while (reader.ReadLine(out datas))
        {
            data = new FriendInviteTBLData();
            idx = 0;

            // Cells are read by position in this order, and a non-numeric cell makes int.Parse
            // throw.
            data.id = int.Parse(datas[idx++]);
            data.needInviteCnt = int.Parse(datas[idx++]);
            data.rewardItemID = int.Parse(datas[idx++]);
            data.rewardValue = int.Parse(datas[idx++]);

            lstData.Add(data);
        }

        reader.Close();

        return true;
    }

    public static FriendInviteTBLData GetData(int id)
    {
        // Linear scan over the list: with duplicate ids the first row in file order wins, and an
        // unknown id yields null.
        foreach (FriendInviteTBLData data in Singleton<FriendInviteTBL>.Inst.lstData)
        {
            if (data.id == id)
                return data;
        }

        return null;
    }

    public static int GetCount()
    {
        if (null != Singleton<FriendInviteTBL>.Inst.lstData)
            return Singleton<FriendInviteTBL>.Inst.lstData.Count;

        return 0;
    }
}
