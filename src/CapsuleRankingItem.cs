/*
 * Shows one ranking row as a country flag and a team name, starting from a default flag and an
 * empty name.
 */
using UnityEngine;

public class CapsuleRankingItem : UIBase 
{
    [SerializeField]
    private UISprite sprite_Country = null;

    [SerializeField]
    private UILabel label_Name     = null;

    void Reset()
    {
        UIUtil.SetSprite( sprite_Country, "Texture_Flag_05" );
        UIUtil.SetLabel( label_Name, string.Empty );
    }

    public void Apply( Capsule.CapsuleRanking rankingData = null )
    {
        // Resetting first means a null entry, or a country without nation data, shows the default
        // flag rather than a previous row's data.
        Reset();

        if( rankingData == null )
        {
            return;
        }

        TeamNationData teamNationData   = TeamCreateNationTBL.GetTeamNationData( rankingData.country );
        if( teamNationData != null )
        {
            UIUtil.SetSprite( sprite_Country, teamNationData.iconSmallName );
        }

        UIUtil.SetLabel( label_Name, rankingData.teamName );
    }
}
