/*
 * Fills one standings row from a Season.TeamRankInfo by storing the record, tinting the background
 * and picking a text color, then writing the logo, name and record labels. The user's own team,
 * matched by TeamID, gets its own background and text colors.
 */
using UnityEngine;

public class SeasonTeamRankListItem : UIDragScrollView {

	/// <summary>
	/// The row's columns; MAX is also the page's starting pool size.
	/// </summary>
	public enum UIIndex {
		Rank, TeamName, Win, Lose, Draw, WinRate, GameBack,
		MAX
	}

	[SerializeField]
	private UILabel label_rank;

	[SerializeField]
	private UILabel label_teamname;

	[SerializeField]
	private UILabel label_win;

	[SerializeField]
	private UILabel label_lose;

	[SerializeField]
	private UILabel label_draw;

	[SerializeField]
	private UILabel label_winrate;

	[SerializeField]
	private UILabel label_gameback;

	[SerializeField]
	private UISprite sprite_teamlogo;

	[SerializeField]
	private UISprite sprite_rank;

	[SerializeField]
	private UISprite sprite_psmark;

	[SerializeField]
	private UISprite sprite_bgColor;


	private Season.TeamRankInfo teamInfo;

	private UIColor color;

	void Awake(){
		// Gives color a value before the first Apply.
		color = new UIColor ();
	}

	/// <summary>
	/// The color must be chosen before SetTeamInfo and SetRecord, because both read the color
	/// field; a null record returns early and leaves the row as it was.
	/// </summary>
	public void Apply(Season.TeamRankInfo team){
		teamInfo = team;

		if (teamInfo == null)
			return;

		SetBG ();

		// Color

		if(team.teamID == Singleton<UserBase>.Inst.TeamID)
			color = CustomColor.Color_07;
		else 
			color = CustomColor.Color_04;
		// <! Color		

		SetTeamInfo ();

		SetRecord ();
	}

	void SetBG(){
		if (sprite_rank != null) {
			// The rank sprite is optional, and its tint comes from the ranking.
			sprite_rank.color = Manage.Utility.GetColorByRankBG (teamInfo.ranking);
		}
		UIUtil.SetColor (sprite_bgColor, teamInfo.teamID == Singleton<UserBase>.Inst.TeamID ? CustomColor.Color_20 : CustomColor.Color_09);
	}

	void SetTeamInfo(){
		TeamListData data = TeamListTBL.GetData (teamInfo.teamID);
		UIUtil.SetSprite(AppAtlas.Utility.GetTeamSymbolAtlas(sprite_teamlogo), data.teamSymbol);
		// Stays 0 when no team group is found; the name label is set from this string number.
		int teamNameShortNo = 0;

		TeamGroupData group = Season.Utility.GetTeamGroupData (teamInfo.teamID);
		if (group != null) {
			teamNameShortNo = group.commonNameShortNo;
		}
		UIUtil.SetLabel (label_teamname, teamNameShortNo, color);
	}

	void SetRecord(){
		// Win rate shows three decimals, so 0.5 becomes "0.500", and games behind shows one, so 3
		// becomes "3.0".
		UIUtil.SetLabel (label_winrate, teamInfo.winRate.ToString ("0.000"), color);
		UIUtil.SetLabel (label_win, teamInfo.winCount.ToString(), color);
		UIUtil.SetLabel (label_lose, teamInfo.loseCount.ToString(), color);
		UIUtil.SetLabel (label_gameback, teamInfo.gameBehind.ToString("0.0"), color);
		// The rank label is given a null color instead of the row color.
		UIUtil.SetLabel (label_rank, teamInfo.ranking.ToString(), null);
	}
}
