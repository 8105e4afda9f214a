/*
 * Holds the team ability definitions loaded from a table file and answers lookups on them.
 * TeamAbilityData derives a group number from each ability ID and maps it to an ability type.
 * TeamAbilityTBL parses each row and keeps every entry in one list. It also copies group-7 entries
 * that name a deck team into a second list, which IsInAIList checks. Lookups scan linearly through
 * the singleton instance, and GetDataByPlayerMaterial first finds the ability ID through
 * TeamAbilityCreateTBL.
 */
using System;
using System.Collections.Generic;

// 팀 특성 매니저 테이블.
public class TeamAbilityData
{
    /// <summary>
    /// Group number derived from the full ID; it is set only through the teamAbilityID setter.
    /// </summary>
    public int ID;

    public int uID;
    public int teamAbilityID
    {
        get { return this.uID; }
        set
        {
            // Integer division keeps the thousands part, so an ID of 7012 gives ID 7 and 5003
            // gives 5, while uID keeps the full value.
            this.uID = value;
            this.ID = value / 1000 ;
        }
    }

    public int name;
    public TEAM_ABILITY_EFFECT_CATEGORY effCategory;
    public TeamAbilityPosition position;
    public int grade;
    
    /// <summary>
    /// 투수인가...
    /// </summary>
    public bool isPitcher
    {
        get {
            return position == TeamAbilityPosition.SP 
                || position == TeamAbilityPosition.RP 
                || position == TeamAbilityPosition.SUCP
                || position == TeamAbilityPosition.All_P;
        }
    }

    public bool isBatter
    {
        get
        {
            return position == TeamAbilityPosition.Top_B
                || position == TeamAbilityPosition.Middle_B
                || position == TeamAbilityPosition.Bottom_B
                || position == TeamAbilityPosition.All_B;
        }
    }

    public string icon;
    public int deckTeamNo;
    public int deckEnchant;
    public int deckRank;
    public int deckPlayerCount;

    public List<AddStatData> addStat;

    /// <summary>
    /// Resolved on each read from TeamAbilityCreateTBL using the full ID; false when that table has
    /// no row for it.
    /// </summary>
    public bool isBM
    {
        get {
            TeamAbilityCreateData data = TeamAbilityCreateTBL.GetData(this.teamAbilityID);
            if (data != null)
                return data.isBM;

            return false;
        }
    }

    public int desc;
    
    public TeamAbilityData()
    {
        this.addStat = new List<AddStatData>();
    }

    public TeamAbilityType abilityType
    {
        get {
            int _all = this.ID;
            // Only groups 1, 5, 7 and 8 have their own type, so 7012 gives group 7 and Team. Any
            // other group, 0 included, falls to All.
            switch(_all)
            {
                case 1: { return TeamAbilityType.Batter; }
                case 5: { return TeamAbilityType.Pitcher; }
                case 7: { return TeamAbilityType.Team; }
                case 8: { return TeamAbilityType.Enchant; }
                default: { return TeamAbilityType.All; }
            }
        }
    }
}

public class TeamAbilityTBL : Singleton<TeamAbilityTBL>, ITable
{
    /// <summary>
    /// 특성의 스텟 갯수
    /// </summary>
    public static int statCount = 5;

    /// <summary>
    /// Every loaded row in file order. GetDataList hands out this same list object, so changes made
    /// by callers affect all later lookups.
    /// </summary>
    List<TeamAbilityData> lstData = new List<TeamAbilityData>();
    /// <summary>
    /// Subset of lstData holding rows of group 7 with a non-zero deckTeamNo. LoadData fills it
    /// alongside lstData.
    /// </summary>
    List<TeamAbilityData> lstAIData = new List<TeamAbilityData>();

    public override string ToString()
    {
        return string.Format(Define.GetColorString("TeamAbilityTBL", Define.eColorType.TableName) + " : {0}", lstData.Count);
    }
	
	public bool Initialize()
    {
        return LoadData(Define.TABLE_PATH, Define.TeamAbilityTBL);
    }

    public void Destroy()
    {
        lstData.Clear();
        lstAIData.Clear();
    }

    bool LoadData(string path, string file)
    {
        string[] buffer;
        TeamAbilityData data = null;
        int cnt;

        TableReader reader = new TableReader();
        if (reader.Open(path, file) == false)
            return false;

        while (reader.ReadLine(out buffer))
        {
            data = new TeamAbilityData();
            
            // Row layout is ten leading fields, then statCount pairs of stat type and value, then
            // desc. With statCount at 5 a row needs 21 cells.
            cnt = 0;
            data.teamAbilityID = int.Parse(buffer[cnt++]);
            data.name = int.Parse(buffer[cnt++]);
            data.effCategory = (TEAM_ABILITY_EFFECT_CATEGORY)int.Parse(buffer[cnt++]);
            data.position = (TeamAbilityPosition)int.Parse(buffer[cnt++]);
            data.grade = int.Parse(buffer[cnt++]);
            data.icon = buffer[cnt++];
            data.deckTeamNo = int.Parse(buffer[cnt++]);
            data.deckEnchant = int.Parse(buffer[cnt++]);
            data.deckRank = int.Parse(buffer[cnt++]);
            data.deckPlayerCount = int.Parse(buffer[cnt++]);
            
            // Each ability gets exactly statCount stat entries, because every pair is added
            // unconditionally, even when its cells hold zero.
            for (int i = 0; i < TeamAbilityTBL.statCount; i++)
            {
                int type = int.Parse(buffer[cnt++]);
                int value = int.Parse(buffer[cnt++]);

                AddStatData addstat = new AddStatData((AddStatType)type, value);

                data.addStat.Add(addstat);
            }
            
            data.desc = int.Parse(buffer[cnt++]);

            lstData.Add(data);

            if(data.ID == 7)
            {
                if (data.deckTeamNo != 0)
                    lstAIData.Add(data);
            }
        }

        reader.Close();
        return true;
    }

    public static TeamAbilityData GetData(int abilityID)
    {
        // Returns the first row whose full ID matches, or null when none does.
        TeamAbilityData ret = null;

        foreach (var data in Inst.lstData)
        {
            if (abilityID == data.teamAbilityID)
            {
                ret = data;
                break;
            }
        }

        return ret;
    }

    public static bool IsInAIList(int abilityID)
    {
        foreach(var data in Inst.lstAIData)
        {
            if (data.teamAbilityID == abilityID)
                return true;
        }

        return false;
    }

    public static TeamAbilityData GetDataByPlayerMaterial(int playerMaterialID)
    {
        // Maps a player material ID to an ability ID through TeamAbilityCreateTBL; the result is
        // null when either lookup finds nothing.
        TeamAbilityCreateData data = TeamAbilityCreateTBL.GetDataByPlayerID(playerMaterialID);

        if (data != null)
        {
            return GetData(data.teamAbilityID);
        }

        return null;
    }

    public static List<TeamAbilityData> GetDataList()
    {
        return Inst.lstData;
    }
}
