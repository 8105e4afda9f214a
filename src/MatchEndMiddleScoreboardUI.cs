/*
 * Fills the end-of-match scoreboard. Apply picks a win, lose or draw sprite from the user team's
 * side. It then calls Set for away (index 0) and home (index 1). Set fills each side's score, its
 * home/away label, its short name from the team table in the current language, its symbol and its
 * colour strip. The loser's colour strip is dimmed.
 */
using Manage;

public class MatchEndMiddleScoreboardUI : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField] private UILabel label;
	[UnityEngine.SerializeField] private UILabel[] label_teamScore;
	[UnityEngine.SerializeField] private UILabel[] label_teamName;
	[UnityEngine.SerializeField] private UISprite[] sprite_teamlogo;
	[UnityEngine.SerializeField] private UISprite[] sprite_teamColor;
	[UnityEngine.SerializeField] private UISprite sprite_result;
	[UnityEngine.SerializeField] private UILabel[] label_Field;

	void Awake()
	{
		UIUtil.SetLabel(this.label, 915041);
	}

	public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameResult gameResult)
	{
		// A tie is a draw. Otherwise Win shows only when the higher scorer is the user's team, so
		// Lose shows when neither team is.
		if ( gameResult.homeScore == gameResult.awayScore )
		{
			sprite_result.spriteName = AppAtlas.Utility.WLSprite_Draw;
		}
		else
		if ( gameResult.homeScore > gameResult.awayScore )
		{
			if ( homeTeam.isUserTeam )
			{
				sprite_result.spriteName = AppAtlas.Utility.WLSprite_Win;
			}
			else
			{
				sprite_result.spriteName = AppAtlas.Utility.WLSprite_Lose;
			}
		}
		else
		{
			if ( awayTeam.isUserTeam )
			{
				sprite_result.spriteName = AppAtlas.Utility.WLSprite_Win;
			}
			else
			{
				sprite_result.spriteName = AppAtlas.Utility.WLSprite_Lose;
			}
		}

		// Away counts as the winner when homeScore <= awayScore, so at 3-3 away keeps its team
		// colour and home is dimmed.
		Set(0, gameResult.awayScore, awayTeam.teamNo, gameResult.homeScore <= gameResult.awayScore, awayTeam.teamName);
		Set(1, gameResult.homeScore, homeTeam.teamNo, gameResult.homeScore > gameResult.awayScore, homeTeam.teamName);
	}

	public void Set(int type, int score, int teamGroupID, bool bWin, string teamName)
	{
		UIUtil.SetLabel(this.label_teamScore[type], score);

		if (type == 0)
		{
			UIUtil.SetLabel(this.label_Field[type], 900159);
		}
		else
		{
			UIUtil.SetLabel(this.label_Field[type], 900160);
		}

		TeamGroupData teamGroupData = TeamGroupTBL.GetData(teamGroupID);
		TeamColorData teamColorData = TeamColorTBL.GetData(teamGroupData.teamMainColorId);
		// The team list is looked up with the same ID as the team group.
		TeamListData teamList = TeamListTBL.GetDataFromTeamNO(teamGroupID);

		// テーム旗
		UIUtil.SetSprite(AppAtlas.Utility.GetTeamSymbolAtlas(this.sprite_teamlogo[type]), teamList.teamSymbol, true);
		UIUtil.SetColor(this.sprite_teamColor[type], teamColorData.color);

		// Team名
		UIUtil.SetLabel(this.label_teamName[type], Manage.Utility.GetString(teamGroupData.teamNameShortNo, (int)GameSetting.Language));

		// 勝ったら通常色
		if (bWin)
		{
			UIUtil.SetColor(this.sprite_teamColor[type], teamColorData.color);
		}
		// 負けたら色つける
		else
		{
			// A losing side's strip gets a fixed translucent colour instead of the team colour.
			UIUtil.SetColor(this.sprite_teamColor[type], new UnityEngine.Color(0.25882353f, 0.25882353f, 0.25882353f, 0.4f));
		}
	}
}
