/*
 * Shows a team's overall, batter and pitcher power, with a grade label and a progress bar coloured
 * by grade. Each public SetTeamPowerInfo overload gets the team power in its own way: from a
 * roster number, from match team info, as the sum of pitcher and batter power, or passed in
 * directly. Each then looks up the grade, the grade data and the grade colour and hands them to
 * the same private setters. Those setters write straight into teamPowerInfo, so the last two
 * overloads need it assigned before they are called.
 */
using UnityEngine;
using Manage;

namespace Unit{
	public class TeamPowerUnitUI : UIBase {

		[SerializeField] public UnitSub.TeamPowerInfo teamPowerInfo;

		public TeamPowerUnitUI(){}


		/// <summary>
		/// チーム戦力の設定
		/// </summary>
		/// <param name="rosterNo">該当する選手一覧番号</param>
		/// <param name="isWithDH">DHありのチーム戦力かどうか</param>
		public void	SetTeamPowerInfo( int rosterNo, bool isWithDH ){

			// Without the serialized info block there is nothing to write to, so the method
			// returns before any power is computed.
			if( teamPowerInfo == null )
				return;

			// The grade, the band data and the colour all come from this one team value, which
			// keeps the label, the bar and the grade text consistent.
			int teamPowerValue = Manage.Utility.GetTeamPower(rosterNo, isWithDH ); //DHランキング加味ありのチーム戦力

			PowerRankingGrade grade = ManagePowerRankingTBL.GetGrade( PowerRankingType.All, teamPowerValue);

			PowerRankingData rankingData = ManagePowerRankingTBL.GetData(
				PowerRankingType.All, grade );

			Color gradeColor = Manage.Utility.GetColor_PowerGrade( grade );


			//チーム戦力
			SetTeamInfo( teamPowerValue, gradeColor );

			//プログレスバー
			SetProgressbar( teamPowerValue, rankingData, gradeColor );

			//打者戦力
			SetBatterPowerInfo( Manage.Utility.GetBatterPower( rosterNo, isWithDH ) );
			
			//投手戦力
			SetPitcherPowerInfo( Manage.Utility.GetPitcherPower( rosterNo ) );
		}


		//試合情報から設定
		public void	SetTeamPowerInfo( Match.TeamInfo teamInfo ){

			if( teamPowerInfo == null )
				return;

			// A null team info leaves the display unchanged, so whatever an earlier call set stays
			// visible.
			if( teamInfo == null )
				return;

			//チーム戦力
			int teamPowerValue = Manage.Utility.GetTeamPower(teamInfo);

			PowerRankingGrade grade = ManagePowerRankingTBL.GetGrade( PowerRankingType.All, teamPowerValue);

			PowerRankingData rankingData = ManagePowerRankingTBL.GetData(
				PowerRankingType.All, grade );

			Color gradeColor = Manage.Utility.GetColor_PowerGrade( grade );


			//チーム戦力
			SetTeamInfo( teamPowerValue, gradeColor );

			//プログレスバー
			SetProgressbar( teamPowerValue, rankingData, gradeColor );

			//打者戦力
			SetBatterPowerInfo( Manage.Utility.GetBatterPower( teamInfo ) );
			
			//投手戦力
			SetPitcherPowerInfo( Manage.Utility.GetPitcherPower( teamInfo ) );
		}


		/// <summary>
		/// チーム・打者・投手戦力情報の個別設定
		/// </summary>
		/// <param name="pitcherPowerValue">投手戦力値</param>
		/// <param name="batterPowerValue">打者戦力値</param>
		public void	SetTeamPowerInfo( int pitcherPowerValue, int batterPowerValue ){

			// A call with exactly two int arguments binds to this overload rather than the one
			// with optional parameters, because C# prefers the candidate that needs no default
			// values. Pitcher 1200 and batter 1800, for example, give a team value of 3000.
			int teamPowerValue = pitcherPowerValue + batterPowerValue;

			PowerRankingGrade grade = ManagePowerRankingTBL.GetGrade( PowerRankingType.All, teamPowerValue);

			PowerRankingData rankingData = ManagePowerRankingTBL.GetData(
				PowerRankingType.All, grade );
			Color gradeColor = Manage.Utility.GetColor_PowerGrade( grade );


			//打者戦力
			SetBatterPowerInfo( batterPowerValue );
			
			//投手戦力
			SetPitcherPowerInfo( pitcherPowerValue );


			//プログレスバー
			SetProgressbar( teamPowerValue, rankingData, gradeColor );

			//チーム戦力
			SetTeamInfo( teamPowerValue, gradeColor );
		}

		
		/// <summary>
		/// チーム戦力、打者戦力、投手戦力の設定
		/// </summary>
		/// <param name="teamPowerValue">チーム戦力値</param>
		/// <param name="pitcherPowerValue">投手戦力値 defoult 0 </param>
		/// <param name="batterPowerValue">打者戦力値 defoult 0 </param>
		public void SetTeamPowerInfo(int teamPowerValue, int pitcherPowerValue = 0, int batterPowerValue = 0)
		{
			// Pitcher and batter values left at their default of 0 are still written, so their
			// labels show 0.
			PowerRankingGrade grade = ManagePowerRankingTBL.GetGrade( PowerRankingType.All, teamPowerValue);
			PowerRankingData rankingData = ManagePowerRankingTBL.GetData(
				PowerRankingType.All, grade );
			Color gradeColor = Manage.Utility.GetColor_PowerGrade( grade );

			//チーム戦力
			SetTeamInfo( teamPowerValue, gradeColor );

			//プログレスバー
			SetProgressbar( teamPowerValue, rankingData, gradeColor );

			//打者戦力
			SetBatterPowerInfo( batterPowerValue );
			
			//投手戦力
			SetPitcherPowerInfo( pitcherPowerValue );
        }


        //	チーム戦力部分の設定
        private void	SetTeamInfo( int teamPowerValue, Color color ){

			UIUtil.SetLabel( teamPowerInfo.label_TeamPowerPoint, teamPowerValue );
			UIUtil.SetLabel( teamPowerInfo.label_TeamPowerGrade, Manage.Utility.GetString_PowerGrade(PowerRankingType.All, teamPowerValue), color );
		}

		//プログレスバーの設定
		private void	SetProgressbar( int teamPowerValue, PowerRankingData data, Color color ){

			UIUtil.SetSprite( teamPowerInfo.uiProgressInfo.foregroundWidget as UISprite, "common/gauge002_sv001.png" );
			// The fill is the team value's position within its grade band. With min 2000, max 3000
			// and a value of 2500 it is (2500 - 2000) / (3000 - 2000) = 0.5, and the float cast
			// stops the division from truncating to 0.
			UIUtil.SetProgressBar( teamPowerInfo.uiProgressInfo, 
			                      (float)(teamPowerValue - data.min) / (data.max - data.min),
			                      enabled:true);

			// The background is a fixed grey, while the foreground takes the grade colour passed
			// in.
			UIUtil.SetColor(teamPowerInfo.uiProgressInfo.backgroundWidget, new UIColor(80,80,80));

			UIUtil.SetColor(teamPowerInfo.uiProgressInfo.foregroundWidget, color);
		}

		//打者戦力値の設定
		private void	SetBatterPowerInfo( int batterPowerValue ){

			// The grade text, taken from the Batter ranking rather than All, is the first format
			// argument and the raw value is the second.
			string str = string.Format(Manage.Utility.GetBatterPowerformat_str(), Manage.Utility.GetString_PowerGrade(PowerRankingType.Batter, batterPowerValue), batterPowerValue);
			UIUtil.SetLabel( teamPowerInfo.label_BatterPowerInfo, str);
		}

		//投手戦力値の設定
		private void	SetPitcherPowerInfo( int pitcherPowerValue ){

			string str = string.Format(Manage.Utility.GetPitcherPowerformat_str(), Manage.Utility.GetString_PowerGrade(PowerRankingType.Pitcher, pitcherPowerValue), pitcherPowerValue);
			UIUtil.SetLabel( teamPowerInfo.label_PitcherPowerInfo, str);
		}
    }
}
