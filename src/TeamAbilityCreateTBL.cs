/*
 * Builds the team ability tree from Data/TeamAbilityCreateBO.txt. Each row becomes a
 * TeamAbilityCreateData holding its grid cell, up to four parent IDs, a build time, trophy costs
 * and eight player slots. Once the whole file is read, SetChilde turns the parent IDs into child
 * lists, so child links exist only after LoadData has finished. The static lookups work on Inst's
 * list, and maxRow records the largest row number seen.
 */
using System.Collections.Generic;
using UnityEngine;

//-------------------------------------------------------------------------------
//! TeamAbilityCreateBO.txt : 생성에 필요한 데이터
//-------------------------------------------------------------------------------
public class TeamAbilityCreateTBL : Singleton<TeamAbilityCreateTBL>, ITable
{
    /// <summary>
    /// Largest 1-based row value read from the file, or 0 when the file has no rows; Destroy does
    /// not reset it.
    /// </summary>
    public int maxRow;
    List<TeamAbilityCreateData> lstData = new List<TeamAbilityCreateData>();

    //-------------------------------------------------------------------------------
    public override string ToString()
    {
        return string.Format("TeamAbilityCreateTBL() {0}", lstData.Count);
    }

    //-------------------------------------------------------------------------------
    public bool Initialize()
    {
        return LoadData( "Data", "TeamAbilityCreateBO.txt");
    }

    //-------------------------------------------------------------------------------
    public void Destroy()
    {
        lstData.Clear();
    }

    //-------------------------------------------------------------------------------
    bool LoadData( string path, string file )
    {
        TableReader reader = new TableReader();
        if( reader.Open(path, file, false) == false )
            return false;

        string[] cells;
        int index;
        TeamAbilityCreateData addData;
        maxRow              = 0;

        int treeCnt, trophyCnt, playerCnt;
        treeCnt             = 0;
        trophyCnt           = 0;
        playerCnt           = 0;

        TrophyMaterial      trophyMeterial;
        PlayerMaterial      playerMeterial;
        while (reader.ReadLine(out cells))
        {
            index           = 0;
            addData         = new TeamAbilityCreateData();
            // Every row must supply 73 cells: 4 header fields, 4 parent IDs, the complete time, 4
            // trophy pairs and 8 players of 7 fields each. A shorter row throws.
            addData.parentID        = new int[TeamAbilityCreateData.treeCount];
            addData.childeID        = new int[TeamAbilityCreateData.treeCount];
            addData.trophyDatas     = new TrophyMaterial[TeamAbilityCreateData.trophyCount];
            addData.playerDatas     = new PlayerMaterial[TeamAbilityCreateData.playerCount];

            addData.teamAbilityID   = int.Parse( cells[index++] );
            addData.teamAbilityType = int.Parse( cells[index++] );
            // The file lists column before row. Both are 1-based, which is why treePosition
            // subtracts one from each.
            addData.column          = int.Parse( cells[index++] );
            addData.row             = int.Parse( cells[index++] );

            for( treeCnt=0; treeCnt<TeamAbilityCreateData.treeCount; ++treeCnt )
            {
                // A parent ID of -1 means an empty parent slot, and SetChilde skips it.
                addData.parentID[treeCnt] = int.Parse( cells[index++] );
                addData.childeID[treeCnt] = -1;     // an empty child slot, for SetChilde to fill
            }

            addData.completeTime    = int.Parse( cells[index++] );

            for( trophyCnt=0; trophyCnt<TeamAbilityCreateData.trophyCount; ++trophyCnt )
            {
                trophyMeterial              = new TrophyMaterial();
                trophyMeterial.trophyUID    = int.Parse( cells[index++] );
                trophyMeterial.value        = int.Parse( cells[index++] );
                addData.trophyDatas[trophyCnt]     = trophyMeterial;
            }

            for( playerCnt=0; playerCnt<TeamAbilityCreateData.playerCount; ++playerCnt )
            {
                playerMeterial              = new PlayerMaterial();

                // For each player slot the cells run in this order: ID, fixed enchant, kind, team,
                // overall, enchant and position.
                playerMeterial.data.playerID = int.Parse( cells[index++] );
                playerMeterial.data.fixEnchant = int.Parse( cells[index++] );

                playerMeterial.data.kind    = int.Parse( cells[index++] );  // type
                playerMeterial.data.team    = int.Parse( cells[index++] );  // organization

                playerMeterial.data.overall = int.Parse( cells[index++] );
                playerMeterial.data.enchant = int.Parse( cells[index++] );

                playerMeterial.data.position = int.Parse( cells[index++] ); // placement
                playerMeterial.data.rank    = -1;   // 무조건 가장 낮은것

                addData.playerDatas[playerCnt]     = playerMeterial;
            }

            lstData.Add( addData );

            if( addData.row > maxRow )
                maxRow          = addData.row;
        }

        reader.Close();
        // Linking only after the loop lets a row name a parent that appears later in the file.
        SetChilde();    // 모두 읽고, 하위 관계 설정함
        return true;
    }

    //-------------------------------------------------------------------------------
    void SetChilde()
    {
        int cnt;
        TeamAbilityCreateData   findData;
        int childeCnt;

        // For each record, every parent ID other than -1 is looked up, and this record's ID goes
        // into the first -1 slot of that parent's childeID. Example: row 12 with parents
        // {6,-1,-1,-1} gives record 6 the children {12,-1,-1,-1}; a later row 13 naming 6 makes
        // that {12,13,-1,-1}.
        foreach( var addData in lstData )
        {
            if( addData.parentID == null )
                continue;
            
            if( addData.parentID.Length <= 0 )
                continue;

            for( cnt=0; cnt<addData.parentID.Length; ++cnt )
            {
                if( addData.parentID[cnt] == -1 )    // invalid ID
                    continue;

                // The lookup goes through the static GetData, which reads Inst's list. A parent ID
                // with no matching record is skipped.
                findData            = GetData( addData.parentID[cnt] );
                if( findData == null )
                    continue;

                // When all four child slots of a parent are already full, the extra child is not
                // recorded.
                for( childeCnt=0; childeCnt<findData.childeID.Length; ++childeCnt )
                {
                    if( findData.childeID[childeCnt] != -1 )    // 비지 않음 , TreeMax 갯수만큼 구조
                        continue;

                    findData.childeID[childeCnt] = addData.teamAbilityID;
                    break;
                }
            }
        }
    }

    //-------------------------------------------------------------------------------
    public static List<TeamAbilityCreateData> GetDataList()
    {
        // Returns the table's own list rather than a copy, so changes made by a caller affect
        // every later lookup.
        return Inst.lstData;
    }

    //-------------------------------------------------------------------------------
    public static TeamAbilityCreateData GetData(int abilityID)
    {
        // The first record with a matching ID wins, and null comes back when none match.
        foreach (var addData in Inst.lstData)
        {
            if (addData.teamAbilityID != abilityID)
                continue;
            return addData;
        }
        return null;
    }

    //-------------------------------------------------------------------------------
    /// 선수 번호로 가져오기
    public static TeamAbilityCreateData GetDataByPlayerID( int playerID )
    {
        // Returns the first record, in file order, whose eight player slots contain the given
        // player ID, or null if none do.
        foreach( var team in Inst.lstData )
        {
            PlayerMaterial[] tmp = team.playerDatas;    // 배열 복사를 조금이라도 줄이기 위해
            int cnt;
            for( cnt=0; cnt<tmp.Length; ++cnt )
            {
                PlayerMaterial player = tmp[cnt];
                if( playerID != player.data.playerID )
                    continue;
                return team;
            }

        }
        return null;
    }
}
