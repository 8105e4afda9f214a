/*
 * Fills one row of the homerun ranking list from a Homerun.UserRankInfo. Apply stores the info in
 * rankInfo and then runs each setter, and every setter reads only that field, so Apply must be
 * called before any of them. The rank value drives both the background colour and the rank label.
 * The team number picks the team icon, the player id, enchant and rankup values build the card
 * shown in the player slot, and recordInfo.value feeds the score label.
 */
using UnityEngine;
using Unit;

public class HomerunRankListItem : UIBase
{
    [SerializeField] UISprite sprite_RankBG;
    [SerializeField] UILabel label_Rank;
    [SerializeField] UILabel label_Value;
    [SerializeField] UISprite sprite_TeamIcon;
    [SerializeField] UILabel label_TeamName;
    [SerializeField] PlayerBaseUI uiPlayerBase;

    Homerun.UserRankInfo rankInfo;

    public void Apply(Homerun.UserRankInfo info, int index)
    {
        rankInfo = info;

        SetBackground();
        SetRank();
        SetTeamInfo();
        SetPlayerInfo();
        SetScore();
    }

    void SetBackground()
    {
        UIUtil.SetColor(sprite_RankBG, Manage.Utility.GetColorByRankBG(rankInfo.recordInfo.rank));
    }

    void SetRank()
    {
        UIUtil.SetLabel(label_Rank, rankInfo.recordInfo.rank);
    }

    void SetTeamInfo()
    {
        // teamUID is a team number, so it is converted to a team ID before the table lookup.
        SetTeamSymbol(sprite_TeamIcon, Manage.Utility.GetTeamIDFromTeamNO(rankInfo.teamUID));
        UIUtil.SetLabel(label_TeamName, rankInfo.teamName);
    }

    UISprite SetTeamSymbol(UISprite ui, int teamID)
    {
        if(ui != null)
        {
            // The 64-pixel team symbol atlas is assigned only when no usable atlas is set, so an
            // atlas already on the sprite is kept.
            if(ui.atlas == null || ui.atlas.texture == null)
            {
                ui.atlas = AppAtlas.Utility.GetTeamSymbolAtlas_64();
            }

            string spriteName = null;
            TeamListData tableData = Manage.Utility.GetTeamListData(teamID);

            if(tableData != null)
            {
                spriteName = tableData.teamLogo_Temp01;
            }

            // The fallback sprite covers both a missing table row and a row whose logo name is
            // empty.
            if(string.IsNullOrEmpty(spriteName))
            {
                spriteName = "team_title_69"; // Default
            }

            ui.spriteName = spriteName;
            // MarkAsChanged makes NGUI redraw the sprite with the new sprite name.
            ui.MarkAsChanged();
        }

        return ui;
    }

    void SetPlayerInfo()
    {
        PlayerBase data = PlayerFactory.BuildNewCard(
            rankInfo.playerID, rankInfo.playerEnchant, rankInfo.playerRankup);

        // If no card can be built, the player slot is not updated and keeps its previous contents.
        if(data != null)
        {
            uiPlayerBase.Apply(data);
        }
    }

    void SetScore()
    {
        UIUtil.SetLabel(label_Value, string.Format(Manage.Utility.GetString(904501), rankInfo.recordInfo.value));
    }
}
