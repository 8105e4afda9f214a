/*
 * Loads the legend material table, where each row gives a legend id, a completion time, a reward
 * item, a set of trophy requirements and a set of player materials. Rows are kept in a list in
 * file order, and every lookup is a linear scan of that list through the singleton instance.
 * TROPHY_MAX and PLAYER_MAX decide how many column groups LoadData reads per row, so they must
 * match the table layout when Initialize runs.
 */
using System.Collections.Generic;

namespace Legend
{
    /// <summary>
    /// After loading, lstTrophyData holds exactly TROPHY_MAX entries and lstPlayerData exactly
    /// PLAYER_MAX entries.
    /// </summary>
    public class LegendMaterialTBLData
    {
        public int legendUID;       // 레전드 선수 고유아이디
        public int completeTime;    // 재료 완성 기간 (시간 단위)
        public int itemID;          // 재료 보상 아이템
        public List<TrophyMaterial> lstTrophyData = new List<TrophyMaterial>();
        public List<PlayerMaterialData> lstPlayerData = new List<PlayerMaterialData>();	// 국가별 레전드 강화 재료	
    }
}

public class LegendMaterialTBL : Singleton<LegendMaterialTBL>, ITable
{
    private List<Legend.LegendMaterialTBLData> lstData = new List<Legend.LegendMaterialTBLData>();
    /// <summary>
    /// With these defaults a row is read as 3 + 4×2 + 15×7 = 116 tokens.
    /// </summary>
    public int TROPHY_MAX   = 4;
    public int PLAYER_MAX   = 15;

    public new string ToString()
    {
        return string.Format( "LegendMaterialTBL={0}" , lstData.Count );
    }

    public bool Initialize()
    {
        return LoadData("TBL", "TBL_LegendMaterial");
    }

    public void Destroy()
    {
        lstData.Clear();
    }

    /// <summary>
    /// Tokens are taken in order through one running index, so a missing or non-numeric column
    /// throws and stops the load before Close.
    /// </summary>
    bool LoadData(string path, string file)
    {
        string[] tokens;
        int token_index = 0;
        Legend.LegendMaterialTBLData data;
        int trophyCount;
        TrophyMaterial trophyData;
        int playerCount;
        PlayerMaterialData playerData;

        TableReader tableReader = new TableReader();
        if (!tableReader.Open(path, file))
            return false;

        while (tableReader.ReadLine(out tokens))
        {
            token_index = 0;
            data = new Legend.LegendMaterialTBLData();

            data.legendUID      = int.Parse(tokens[token_index++]);         // UID
            data.completeTime   = int.Parse(tokens[token_index++]);         // completeTime
            data.itemID         = int.Parse(tokens[token_index++]);         // itemID

            for (trophyCount = 0; trophyCount < TROPHY_MAX; trophyCount++)
            {
                trophyData              = new TrophyMaterial();
                trophyData.trophyUID    = int.Parse(tokens[token_index++]);    // trophyUID01
                trophyData.value        = int.Parse(tokens[token_index++]);    // trophyObject01

                data.lstTrophyData.Add(trophyData);
            }

            for (playerCount = 0; playerCount < PLAYER_MAX; playerCount++)
            {

                playerData          = new PlayerMaterialData();
                playerData.playerID = int.Parse(tokens[token_index++]);        // player
                playerData.kind     = int.Parse(tokens[token_index++]);        // kind
                playerData.team     = int.Parse(tokens[token_index++]);        // team
                playerData.overall  = int.Parse(tokens[token_index++]);        // overall
                playerData.enchant  = int.Parse(tokens[token_index++]);   // enchant
                playerData.position = int.Parse(tokens[token_index++]);        // position
                playerData.fixEnchant= int.Parse(tokens[token_index++]);  // fixEnchant
                // rank has no column in the table; every loaded player material starts at -1.
                playerData.rank = -1;
                data.lstPlayerData.Add(playerData);
            }

            // Rows with duplicate legendUIDs are all kept, but GetData only ever returns the first
            // in file order.
            lstData.Add(data);
        }

        tableReader.Close();

        return true;
    }

    /// <summary>
    /// Linear search that returns the first row with a matching legendUID, or null when there is
    /// none.
    /// </summary>
    static public Legend.LegendMaterialTBLData GetData( int legendUID )
    {
        if ( null == Singleton<LegendMaterialTBL>.Inst.lstData )
            return null;

        foreach ( Legend.LegendMaterialTBLData _data in Singleton<LegendMaterialTBL>.Inst.lstData )
        {
            if ( legendUID != _data.legendUID )
                continue;
            return _data;
        }

        return null;
    }

    /// <summary>
    /// Returns the first row, in file order, whose player materials include playerID; a player
    /// listed under several legends only matches the earliest one.
    /// </summary>
    static public Legend.LegendMaterialTBLData GetDataByPlayerID(int playerID)
    {
        if (null == Singleton<LegendMaterialTBL>.Inst.lstData)
            return null;
        foreach ( Legend.LegendMaterialTBLData _data in Singleton<LegendMaterialTBL>.Inst.lstData )
        {
            foreach (PlayerMaterialData _player in _data.lstPlayerData)
            {
                if (playerID != _player.playerID)
                    continue;
                return _data;
            }
        }

        return null;
    }

    /// <summary>
    /// Hands back the live list itself, so any change a caller makes is seen by every other lookup.
    /// </summary>
    static public List<Legend.LegendMaterialTBLData> GetDataList()
    {
        if ( null == Singleton<LegendMaterialTBL>.Inst.lstData )
            return null;

        return Singleton<LegendMaterialTBL>.Inst.lstData;
    }
}
