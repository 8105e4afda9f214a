/*
 * Loads rows of group ID, team number and item ID into a dictionary of lists keyed by group ID.
 * LoadData keeps the current group and its list in two locals and passes them by ref to AddData.
 * This lets consecutive rows of one group skip the dictionary lookup. GetDataList returns a
 * group's list, or null after logging an error.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuleTeamItemData
{
	//-------------------------------------------------
	//member
	public int teamNO;
	public int itemID;
}

public class RuleTeamItemListTBL : Singleton<RuleTeamItemListTBL>, ITable
{
    private const string TABLE_PATH = "Table";
    private const string TABLE_NAME = "RuleTeamItemList";

    //member
	private Dictionary<int, List<RuleTeamItemData>> dicData;

    //The constructor
    public RuleTeamItemListTBL()
    {
		dicData = new Dictionary<int, List<RuleTeamItemData>>();
    }

    //Function of ToString
    public string ToString()
    {
        return string.Format("RuleTeamItemListTBL Size : ", dicData.Count);
    }
    
    //Function of Initialize
    public bool Initialize()
    {
        return LoadData(TABLE_PATH, TABLE_NAME);
    }
    
    //Function of Destroy
    public void Destroy()
    {
		dicData.Clear();
    }
    
    //Function of LoadData
    private bool LoadData(string path, string file)
    {
        
        TableReader tr = new TableReader();
        if (!tr.Open(path, file, false))
        {
            return false;
        }
        
        //Read
		int lastGroupID = 0;
		// Because lstData starts as null, the first row always goes through the dictionary, even
		// if its group ID equals the starting lastGroupID of 0.
		List<RuleTeamItemData> lstData = null;
        while (true)
        {
            string[] Temp;
            if (!tr.ReadLine(out Temp))
            {
                break;
            }

			//이 아래부터 사용할 코드 작성하면됨.
			RuleTeamItemData data = new RuleTeamItemData();
			int Index = 0;

			int targetGroupID = int.Parse(Temp[Index++]);
			data.teamNO = int.Parse(Temp[Index++]);
			data.itemID = int.Parse(Temp[Index++]);
			
			AddData(targetGroupID, data, ref lastGroupID, ref lstData);
        }
        
        tr.Close();
        return true;
    }

	/// <summary>
	/// For example, rows in groups 5, 5, 7, 5 are handled like this. The first 5 creates a list.
	/// The second 5 reuses the cached list. The 7 creates a new list. The last 5 finds the existing
	/// list through TryGetValue and appends to it. So a group's rows do not need to be next to each
	/// other.
	/// </summary>
	private void AddData(int groupID, RuleTeamItemData data, ref int lstID, ref List<RuleTeamItemData> lstData)
	{
		if (lstData == null || lstID != groupID)
		{
			if (!dicData.TryGetValue(groupID, out lstData))
			{
				lstData = new List<RuleTeamItemData>();
				dicData.Add(groupID, lstData);
			}
		}

		if (lstData != null)
		{
			// The group is remembered only after a list is in hand, so the next row of the same
			// group can reuse lstData directly.
			lstID = groupID;
			lstData.Add(data);
		}
	}

	public static List<RuleTeamItemData> GetDataList(int groupID)
	{
		List<RuleTeamItemData> valueList = null;
		// An unknown group logs an error and returns null, so callers must check for it. The
		// returned list is the one stored in the dictionary, so changing it changes the table.
		if (!Singleton<RuleTeamItemListTBL>.Inst.dicData.TryGetValue(groupID, out valueList))
		{
			Debug.LogErrorFormat("{0}, {1}", Singleton<RuleTeamItemListTBL>.Inst.ToString(), groupID);
			return valueList;
		}

		return valueList;
	}
}
