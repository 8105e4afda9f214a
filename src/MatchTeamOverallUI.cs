/*
 * Fills the pre-match comparison panel. Awake sets four fixed headings. Apply fills column 0 with
 * the away team and column 1 with the home team. Each column shows the name, coloured by whether
 * it is the user's team, and pitcher, batter and total power, each with its grade text. It also
 * shows the nation icon.
 */
using UnityEngine;
using Manage;

/// <summary>
/// 試合詳細 - 前試合情報
/// </summary>
public class MatchTeamOverallUI : MonoBehaviour 
{
	// 試合前表示
	[SerializeField] private UILabel[] label;
	[SerializeField] private UILabel[] label_PlayerName;
	[SerializeField] private UILabel[] label_PitcherPower;
	[SerializeField] private UILabel[] label_BatterPower;
	[SerializeField] private UILabel[] label_TeamPower;
	[SerializeField] private UISprite[] sprite_Nation;

	public void Awake()
	{
		// label must hold at least four entries.
		UIUtil.SetLabel(this.label[0], 912037);
		UIUtil.SetLabel(this.label[1], 915026);
		UIUtil.SetLabel(this.label[2], 915027);
		UIUtil.SetLabel(this.label[3], 915028);
	}

	/// <summary>
	/// 試合前表示設定
	/// </summary>
	public void Apply(Match.TeamInfo AwayteamInfo, Match.TeamInfo HometeamInfo)
	{
		// 前攻
		Apply(0, AwayteamInfo);
		
		// 後攻
		Apply(1, HometeamInfo);
	}

	private void Apply(int index, Match.TeamInfo teamInfo)
	{
		int pitcher = teamInfo.pitcherPower;
		int batter  = teamInfo.batterPower;
		// Total power is the sum, so pitcher 120 and batter 80 give 200, graded as All.
		int all     = pitcher + batter;

		// The user's team name uses a different colour from the opponent's.
		UIUtil.SetLabel(this.label_PlayerName[index], teamInfo.teamName, teamInfo.isUserTeam ? CustomColor.Color_12 : CustomColor.Color_11 );
		UIUtil.SetLabel(this.label_PitcherPower[index], string.Format(Manage.Utility.GetString(900170), Manage.Utility.GetString_PowerGrade( PowerRankingType.Pitcher, pitcher ), pitcher ));
		UIUtil.SetLabel(this.label_BatterPower[index],  string.Format(Manage.Utility.GetString(900170), Manage.Utility.GetString_PowerGrade( PowerRankingType.Batter, batter ), batter ));
		UIUtil.SetLabel(this.label_TeamPower[index],    string.Format(Manage.Utility.GetString( 915029 ), Manage.Utility.GetString_PowerGrade( PowerRankingType.All, all ), all ));

		// The nation icon only shows under Config.isCYVERA and is hidden otherwise, but sprite_Nation
		// still needs an entry for each index.
		if ( true == Config.isCYVERA )
		{
			Manage.Utility.SetNationIcon(this.sprite_Nation[index], teamInfo.countryCode, true);
		}
		else
		{
			this.sprite_Nation[index].gameObject.SetActive( false );
		}
	}
}
