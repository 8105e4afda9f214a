/*
 * Builds the default player cards for the team number chosen during team creation, splitting them
 * into batter and pitcher lists that FindPlayerCard then searches by player ID. CreateCard reads
 * the default table and league for teamNo, so teamNo must be set before it runs.
 */
using System.Collections.Generic;

public class TeamCreateManager : Singleton<TeamCreateManager>
{
    public int teamNo = 0;

    public int nation = 0;

    public string teamName = string.Empty;

    public List<PlayerBase> BatterList = new List<PlayerBase>();
    public List<PlayerBase> PitcherList = new List<PlayerBase>();


    public void CreateCard()
    {
        BatterList.Clear();
        PitcherList.Clear();

        var data = TeamCreatePlayerDefaultTBL.GetTeamNationData(Singleton<TeamCreateManager>.Inst.teamNo);

        var teamGroup = TeamGroupTBL.GetData(Singleton<TeamCreateManager>.Inst.teamNo);
        for (int i = 0; i < data.Count; ++i)
        {
            var playercard = new PlayerBase(0, data[i].playeruID);

            // League 1 takes the with-DH position and order, and any other league takes the
            // without-DH ones. Orders in the table are 1-based, so a batting order of 3 becomes
            // index 2.
            playercard.batterPosition = (PlayerPosition)(teamGroup.teamLeague != 1 ? data[i].withoutDHPosition : data[i].withDHPosition);
            playercard.batterIndex = teamGroup.teamLeague != 1 ? data[i].withoutDHBattingOrder - 1 : data[i].withDHBattingOrder - 1;
            playercard.pitcherIndex = teamGroup.teamLeague != 1 ? data[i].withoutDHBattingOrder - 1 : data[i].withDHBattingOrder - 1;

            playercard.uniqueID = playercard.playerID;
            if (playercard.isPitcher)
                PitcherList.Add(playercard);
            else
                BatterList.Add(playercard);
        }

    }

    public PlayerBase FindPlayerCard(int nPlayerID)
    {
        for (int i = 0; i < BatterList.Count; ++i)
        {
            if (BatterList[i].playerID == nPlayerID)
            {
                return BatterList[i];
            }
        }

        for (int i = 0; i < PitcherList.Count; ++i)
        {
            if (PitcherList[i].playerID == nPlayerID)
            {
                return PitcherList[i];
            }
        }
		
        // Batters are searched first, and the result is null when neither list holds the ID.
        return null;
    }

}
