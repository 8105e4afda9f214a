/*
 * Fills the mid-match scoreboard. Set fills each side, with away at index 0 and home at index 1.
 * Apply adds the inning label with top or bottom text and the header label. The header depends on
 * whether the batting team is the user's. The text set in Awake is replaced on each Apply.
 */
using Manage;

public class MatchPlayMiddleScoreboardUI : UnityEngine.MonoBehaviour
{
	[UnityEngine.SerializeField] private UILabel label;
	[UnityEngine.SerializeField] private UILabel label_inning;
	[UnityEngine.SerializeField] private UILabel[] label_teamScore;
	[UnityEngine.SerializeField] private UILabel[] label_teamName;
	[UnityEngine.SerializeField] private UILabel[] label_Field;
	[UnityEngine.SerializeField] private UISprite[] sprite_teamlogo;
	[UnityEngine.SerializeField] private UISprite[] sprite_teamColor;

	void Awake()
	{
		UIUtil.SetLabel(this.label, 915086);
	}

	public void Apply(Match.TeamInfo awayTeam, Match.TeamInfo homeTeam, Match.GameResult gameResult)
	{
		Set(0, gameResult.awayScore, awayTeam.teamNo, awayTeam.teamName);
		Set(1, gameResult.homeScore, homeTeam.teamNo, homeTeam.teamName);

		// Any inning type other than Top is shown with the bottom-half text.
		if (gameResult.gameScore.inningType == Match.InningType.Top)
		{
			UIUtil.SetLabel(this.label_inning, Manage.Utility.GetStringFormat(915021, gameResult.gameScore.inning.ToString())); // 表
		}	
		else	
		{
			UIUtil.SetLabel(this.label_inning, Manage.Utility.GetStringFormat(915022, gameResult.gameScore.inning.ToString())); // 裏
		}

		// In the top half the away team bats, so the header follows whether the batting team is
		// the user's.
		if (gameResult.gameScore.inningType == Match.InningType.Top)
		{
			UIUtil.SetLabel(this.label, awayTeam.isUserTeam ? 915085 : 915086);
		}
		else
		{
			UIUtil.SetLabel(this.label, homeTeam.isUserTeam ? 915085 : 915086);
		}
	}

	/// <summary>
	/// type picks the side: 0 gets the away field label and 1 the home one, and it indexes every
	/// label and sprite array.
	/// </summary>
	public void Set(int type, int score, int teamGroupID, string teamName)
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

		// Team名
		TeamGroupData teamGroupData = TeamGroupTBL.GetData(teamGroupID);
		// The name shown is the team's short name from the group table in the current language.
		UIUtil.SetLabel(this.label_teamName[type], Manage.Utility.GetString(teamGroupData.teamNameShortNo, (int)GameSetting.Language));

		// テーム旗
		TeamColorData teamColorData = TeamColorTBL.GetData(teamGroupData.teamMainColorId);
		TeamListData teamList = TeamListTBL.GetDataFromTeamNO(teamGroupID);
		UIUtil.SetSprite(AppAtlas.Utility.GetTeamSymbolAtlas(this.sprite_teamlogo[type]), teamList.teamSymbol, true);
		UIUtil.SetColor(this.sprite_teamColor[type], teamColorData.color);
	}
}
