/*
 * Fills one row of a match list from a season match record. The public Apply sorts the match into
 * not yet played, home win, away win or draw. It then runs the same per-side routine for slot 0
 * (the away team) and slot 1 (the home team), which sets the team logo, either a name label or a
 * pitcher card, and a background tint. Both indices are used on every call, so each slot array
 * needs at least two entries.
 */
using UnityEngine;

public class MatchTeamBoxItemUI : UIDragScrollView
{
	enum Type
	{
		beforePlay,
		awaywin,
		homewin,
		draw,
	}
	
	[SerializeField]
	private UILabel label_score;
	
	[SerializeField]
	private UISprite[] sprite_logo;

	[SerializeField]
	private UISprite[] sprite_color;

	[SerializeField]
	private Unit.PlayerBaseUI[] uiPlayerBase;

	[SerializeField]
	private UILabel[] label_TeamName;

	public void Apply( Season.MatchInfo match )
	{
		// A match counts as played only once isMatchEnd is set; until then the scores are ignored
		// and the type stays beforePlay.
		Type type = Type.beforePlay;

		if( match.isMatchEnd )
		{
			if( match.homeTeamScore > match.awayTeamScore )
			{
				type = Type.homewin;
			}
			else if( match.homeTeamScore == match.awayTeamScore )
			{
				type = Type.draw;
			}
			else
			{
				type = Type.awaywin;
			}
		}

		Apply( match, 0, type );

		Apply( match, 1, type );

		// The score reads away first, matching the slot order: away 3 and home 5 shows "3-5".
		if( match.isMatchEnd )
			UIUtil.SetLabel( label_score, match.awayTeamScore.ToString() + "-" + match.homeTeamScore.ToString() );
		else
			UIUtil.SetLabel( label_score, Module1.ke<string>( 3847020807 ) );
	}

	private void Apply( Season.MatchInfo match, int index, Type type )
	{
		SetPitcherInfo( match, index, type );

		SetMatchResultBGColor( index, type );
	}
	
	private void SetPitcherInfo( Season.MatchInfo match, int index, Type type )
	{
		int teamID;

		if( index == 0 )
			teamID = match.awayTeamID;
		else
			teamID = match.homeTeamID;

		int pitcherUID;

		if( index == 0 )
			pitcherUID = match.awayPitcherUID;
		else
			pitcherUID = match.homePitcherUID;

		TeamListData teamData = TeamListTBL.GetData( teamID );
		TeamGroupData teamGroup = TeamGroupTBL.GetData(Manage.Utility.GetTeamNoFromTeamID(teamID));

		UIUtil.SetSprite(  Manage.Utility.GetTeamSymbolAtlas_64(sprite_logo[index]), teamData.teamLogo_Temp01, false );

		// Before play the short team name shows, and for a draw both sides show the literal DRAW.
		// After a win or loss, each side hides the name and shows a card built from that side's
		// listed pitcher.
		if( type == Type.beforePlay )
		{
			UIUtil.SetActive( uiPlayerBase[index], false );
			UIUtil.SetActive( label_TeamName[index], true );
			UIUtil.SetLabel( label_TeamName[index], Manage.Utility.GetString( teamGroup.teamNameShortNo ) );
		}
		else if( type == Type.draw )
		{
			UIUtil.SetActive( uiPlayerBase[index], false );
			UIUtil.SetActive( label_TeamName[index], true );
			UIUtil.SetLabel( label_TeamName[index], "DRAW" );
		}
		else
		{
			PlayerBase pitcher = PlayerFactory.BuildNewCard( pitcherUID );

			UIUtil.SetActive( label_TeamName[index], false );
			UIUtil.SetActive( uiPlayerBase[index], true );
			uiPlayerBase[index].Apply( pitcher );
		}
	}
	
	private void SetMatchResultBGColor( int index, Type type )
	{
		// Unplayed and drawn matches share one tint. Otherwise each slot is blue (80,140,179) if
		// its own team won and red (214,84,84) if it lost. For a home win, slot 0 falls to the
		// inner else and turns red, and slot 1 matches homewin and turns blue.
		if (type == Type.draw || type == Type.beforePlay)
		{
			sprite_color[index].color = (Color)CustomColor.Color_10;
		}
		else
		{
			if (index == 0)
			{
				if (type == Type.awaywin)
				{
					sprite_color[index].color = new Color( 80f / 255f, 140f / 255f, 179f / 255f );
				}
				else
				{
					sprite_color[index].color = new Color( 214f / 255f, 84f / 255f, 84f / 255f );
				}
			}
			else
			{
				if (type == Type.homewin)
				{
					sprite_color[index].color = new Color( 80f / 255f, 140f / 255f, 179f / 255f );
				}
				else
				{
					sprite_color[index].color = new Color( 214f / 255f, 84f / 255f, 84f / 255f );
				}
			}
		}
	}

}
