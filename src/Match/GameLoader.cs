using System.Collections.Generic;
using UnityEngine;

namespace Match
{
	/// <summary>
	/// A match in progress as the server kept it: the half-inning, the counts, both teams'
	/// scores, substitutions and records, the runners and the pitchers of record. It resumes
	/// a match (ApplyMatchGame) or, when that match is already over, gives its result
	/// (ApplyMatchResult).
	/// </summary>
	public class GameLoader
	{
		public bool isNetMode;
		public bool isContinue;
		public PlayType playType = PlayType.Play;
		public bool playQuick;

		public int playInning = 1;
		public InningType playInningType = InningType.Top;
		public int outCount;
		public int strikeCount;
		public int ballCount;

		public xTeamLoadInfo awayTeamInfo = new xTeamLoadInfo();
		public xTeamLoadInfo homeTeamInfo = new xTeamLoadInfo();

		public GameSituation gameSituation = new GameSituation();
		public xRunnerData runner_01base;
		public xRunnerData runner_02base;
		public xRunnerData runner_03base;

		public int winPitcherID;
		public int losePitcherID;
		public int savePitcherID;

		/// <summary> The score as kept: the half-inning and each team's runs by inning. </summary>
		GameScore MakeGameScore()
		{
			GameScore score = new GameScore();
			score.Reset(1, Mathf.Max(playInning, DataManager.DEFAULT_INNING_LIMIT));
			score.SetInning(playInning);
			score.SetInningType(playInningType);

			foreach (xInningScore unit in awayTeamInfo.inningScore)
			{
				score.awayInningScore.AddScore(unit.inning, unit.score);
				score.awayScore += unit.score;
			}
			foreach (xInningScore unit in homeTeamInfo.inningScore)
			{
				score.homeInningScore.AddScore(unit.inning, unit.score);
				score.homeScore += unit.score;
			}
			return score;
		}

		public bool IsGameEnd()
		{
			return MakeGameScore().IsGameEnd(outCount);
		}

		/// <summary>
		/// Puts the kept state back into a match whose teams are built: the half-inning, the
		/// counts, the runs, each team's batting order, substitutions and pitch count. In a game
		/// the user plays, his team's holds left come back too.
		/// </summary>
		public void ApplyMatchGame(GameManager gameMgr, bool isAI)
		{
			if (gameMgr == null || gameMgr.gameInfo == null)
				return;

			GameInfo info = gameMgr.gameInfo;
			GameScore kept = MakeGameScore();
			info.gameScore.SetInning(playInning);
			info.gameScore.SetInningType(playInningType);
			foreach (xInningScore unit in awayTeamInfo.inningScore)
				info.gameScore.awayInningScore.AddScore(unit.inning, unit.score);
			foreach (xInningScore unit in homeTeamInfo.inningScore)
				info.gameScore.homeInningScore.AddScore(unit.inning, unit.score);
			info.awayScore = kept.awayScore;
			info.homeScore = kept.homeScore;

			info.SetStrikeCount(strikeCount);
			info.SetBallCount(ballCount);
			while (info.outCount < outCount)
				info.IncOutCount();

			ApplyTeam(gameMgr.awayTeam, awayTeamInfo);
			ApplyTeam(gameMgr.homeTeam, homeTeamInfo);

			if (!isAI)
			{
				Team userTeam = (gameMgr.homeTeam != null && gameMgr.homeTeam.isMyTeam) ? gameMgr.homeTeam : gameMgr.awayTeam;
				if (userTeam != null)
					info.holdCount = (userTeam == gameMgr.homeTeam) ? homeTeamInfo.holdCondition : awayTeamInfo.holdCondition;
			}
		}

		static void ApplyTeam(Team team, xTeamLoadInfo teamInfo)
		{
			if (team == null)
				return;

			if (teamInfo.changeDatas != null)
			{
				foreach (xChangeData change in teamInfo.changeDatas)
					team.ChangePlayer(change.outPlayerID, change.inPlayerID);
			}
			team.SetBattingOrder(teamInfo.batterIndex);
			if (team.pitcher != null)
				team.pitcher.playerBase.pitchCount = teamInfo.pitchCount;
		}

		/// <summary>
		/// A match that ended while away is not played again: its final score, plays, records and
		/// pitchers of record become the data manager's result.
		/// </summary>
		public bool ApplyMatchResult(DataManager dataMgr)
		{
			if (dataMgr == null)
				return false;

			GameResult result = new GameResult();
			result.gameScore = MakeGameScore();
			result.gameSituation = gameSituation;
			result.awayTeamRecord = MakeTeamRecord(awayTeamInfo);
			result.homeTeamRecord = MakeTeamRecord(homeTeamInfo);
			result.winPitcherUID = winPitcherID;
			result.losePitcherUID = losePitcherID;
			result.savePitcherUID = savePitcherID;
			dataMgr.gameResult = result;
			return result.isValid;
		}

		/// <summary> A team's records as kept, each row one record of one of its players, with his place in the line-up where the player list has him. </summary>
		static TeamRecord MakeTeamRecord(xTeamLoadInfo teamInfo)
		{
			TeamRecord record = new TeamRecord(teamInfo.userID, teamInfo.teamID);
			foreach (xPlayerRecord row in teamInfo.batterRecords)
			{
				BatterRecord batter = record.MakeBatterRecord(row.playerID, row.playerID, teamInfo.teamID);
				batter.SetRecord((BatterRecord.Type)row.recordType, row.recordValue);
				xPlayerData player = teamInfo.players.Find(p => p.playerID == row.playerID);
				if (player != null)
				{
					batter.SetBaseInfo(player.enchant, player.rank, player.playStyle, player.batter_pos);
					batter.SetGamePlay(player.batter_idx, 1);
				}
			}
			foreach (xPlayerRecord row in teamInfo.pitcherRecords)
			{
				PitcherRecord pitcher = record.MakePitcherRecord(row.playerID, row.playerID, teamInfo.teamID);
				pitcher.SetRecord((PitcherRecord.Type)row.recordType, row.recordValue);
				xPlayerData player = teamInfo.players.Find(p => p.playerID == row.playerID);
				if (player != null)
				{
					pitcher.SetBaseInfo(player.enchant, player.rank, player.playStyle, player.pitcher_pos);
					pitcher.SetGamePlay(player.pitcher_idx + 1);
				}
			}
			return record;
		}

		public void LOG_GameInfo()
		{
			Debug.LogFormat("[GameLoader] net={0} continue={1} type={2} quick={3} inning={4} {5} out={6} strike={7} ball={8}",
				isNetMode, isContinue, playType, playQuick, playInning, playInningType, outCount, strikeCount, ballCount);
		}

		public void LOG_TeamInfo()
		{
			LOG_Team("away", awayTeamInfo);
			LOG_Team("home", homeTeamInfo);
		}

		static void LOG_Team(string side, xTeamLoadInfo info)
		{
			Debug.LogFormat("[GameLoader] {0}: user={1} team={2} batter={3} hold={4} pitchCount={5} innings={6} changes={7}",
				side, info.userID, info.teamID, info.batterIndex, info.holdCondition, info.pitchCount,
				info.inningScore.Count, info.changeDatas != null ? info.changeDatas.Count : 0);
		}

		public void LOG_RunnerInfo()
		{
			LOG_Runner(1, runner_01base);
			LOG_Runner(2, runner_02base);
			LOG_Runner(3, runner_03base);
		}

		static void LOG_Runner(int baseNo, xRunnerData runner)
		{
			if (runner != null)
				Debug.LogFormat("[GameLoader] runner {0}B: player={1} pitcher={2}", baseNo, runner.playerID, runner.pitcherID);
		}

		public void LOG_GameRecords()
		{
			Debug.LogFormat("[GameLoader] records: away P{0} B{1}, home P{2} B{3}; win={4} lose={5} save={6}",
				awayTeamInfo.pitcherRecords != null ? awayTeamInfo.pitcherRecords.Count : 0,
				awayTeamInfo.batterRecords != null ? awayTeamInfo.batterRecords.Count : 0,
				homeTeamInfo.pitcherRecords != null ? homeTeamInfo.pitcherRecords.Count : 0,
				homeTeamInfo.batterRecords != null ? homeTeamInfo.batterRecords.Count : 0,
				winPitcherID, losePitcherID, savePitcherID);
		}
	}
}
