/*
 * Loads the RuleTeamCheck table, where each row holds a rule UID, a team ID and an item UID, into
 * an in-memory list. GetData searches that list by rule and team. Initialize must run on the
 * singleton before any lookup, and Destroy empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class RuleTeamCheckData
{
	//-------------------------------------------------
	//member
	public int UID;
	public byte teamID;
	public int itemUID;

}

public class RuleTeamCheckTBL : Singleton<RuleTeamCheckTBL>, ITable
{
    private const string TABLE_PATH = "Table";
    private const string TABLE_NAME = "RuleTeamCheck";

    //member
    private System.Collections.Generic.List<RuleTeamCheckData> lstData;

    //The constructor
    public RuleTeamCheckTBL()
    {
        lstData = new System.Collections.Generic.List<RuleTeamCheckData>();
    }

    //Function of ToString
    public string ToString()
    {
        return string.Format("RuleTeamCheckTBL Size : ", lstData.Count);
    }
    
    //Function of Initialize
    public bool Initialize()
    {
        return LoadData(TABLE_PATH, TABLE_NAME);
    }
    
    //Function of Destroy
    public void Destroy()
    {
        lstData.Clear();
    }
    
    //Function of LoadData
    private bool LoadData(string path, string file)
    {
        
        TableReader tr = new TableReader();
        // If the table cannot be opened, Initialize returns false and the list stays as it was.
        if (!tr.Open(path, file, false))
        {
            return false;
        }
        
        //Read
        while (true)
        {
            string[] Temp;
            if (!tr.ReadLine(out Temp))
            {
                break;
            }

			//이 아래부터 사용할 코드 작성하면됨.
			RuleTeamCheckData Data = new RuleTeamCheckData();
			int Index = 0;
			// Columns are read in a fixed order. A non-numeric cell makes int.Parse or byte.Parse
			// throw, and teamID must fit in 0 to 255.
			Data.UID = int.Parse(Temp[Index++]);
			Data.teamID = byte.Parse(Temp[Index++]);
			Data.itemUID = int.Parse(Temp[Index++]);

			lstData.Add(Data);
        }
        
        tr.Close();
        return true;
    }

	public static RuleTeamCheckData GetData(int ruleUID, byte teamID){
	
		// The scan follows load order, so if two rows share the same UID and teamID the first one
		// loaded wins. If nothing matches, the method returns null.
		foreach(var tmpData in Singleton<RuleTeamCheckTBL>.Inst.lstData){
			if(tmpData.UID == ruleUID && tmpData.teamID == teamID){
				return tmpData;
			}
		}
		return null;
	}
}
