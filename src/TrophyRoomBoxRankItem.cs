/*
 * Draws one row of a trophy ranking list from a rank entry, looking up the team by ID to get its
 * symbol. A click on the row forwards that entry to the owning list.
 */
using UnityEngine;

public class TrophyRoomBoxRankItem : UIDragScrollView
{
    public System.Action<Trophy.TrophyRoomRankData> onClickLineUpView;
    [SerializeField] UILabel label_Rank;
    [SerializeField] UISprite sprite_Rank;
    [SerializeField] UISprite sprite_Nation;
    [SerializeField] UISprite sprite_Team;
    [SerializeField] UILabel label_TeamName;
    [SerializeField] UILabel label_TotalCount;
    Trophy.TrophyRoomRankData rankData;

    public void Apply(Trophy.TrophyRoomRankData data)
    {
        if (null == data)
        {
            return;
        }
        // The entry is kept before the team lookup, so a click still passes it even when the team
        // is not found.
        rankData = data;

        TeamListData tlData = TeamListTBL.GetDataFromTeamNO(rankData.teamID);

        // For an unknown team, only the three labels get fallback strings and the method returns.
        // The rank color, team symbol and flag sprites are left untouched.
        if (null == tlData)
        {
            UIUtil.SetLabel(label_Rank, Manage.Utility.GetString(961051));
            UIUtil.SetLabel(label_TeamName, Manage.Utility.GetString(961051));
            UIUtil.SetLabel(label_TotalCount, Manage.Utility.GetString(960865));
            return;
        }

        UIUtil.SetLabel(label_Rank, rankData.rank);
        UIUtil.SetLabel(label_TeamName, rankData.teamName);
        UIUtil.SetLabel(label_TotalCount, Manage.Utility.GetMoneyText(rankData.totalCount));
        sprite_Rank.color = Manage.Utility.GetColorByRankBG(rankData.rank);
        UIUtil.SetSprite(AppAtlas.Utility.GetTeamSymbolAtlas(sprite_Team), tlData.teamSymbol, false);

        // The nation flag is shown only for the CYVERA project; otherwise the sprite is hidden.
        if (Config.project == Config.ProjectType.CYVERA)
        {
            Manage.Utility.SetNationIcon(sprite_Nation, rankData.nation, true);
        }
        else
        {
            UIUtil.SetActive(sprite_Nation, false);
        }
    }

    public void OnClickLineView()
    {
        if (null != onClickLineUpView)
            onClickLineUpView(rankData);
    }
}
