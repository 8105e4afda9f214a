/*
 * Holds a snapshot of one game's outcome. GatherBy fills it from a GameManager, Clear empties it,
 * and CopyTo hands the values to another GameResult. The score, delta and pitcher properties all
 * read gameScore, so they need a prior GatherBy. For each side, the pitcher property gives
 * winPitcherUID when that side's delta is positive and losePitcherUID otherwise. With away 5 and
 * home 3, away gets the win pitcher and home gets the lose pitcher; a tie gives both sides
 * losePitcherUID.
 */
namespace Match
{
	/// <summary>겜매니저의 정보를 수집.</summary>
	public class GameResult
	{
		/// <summary>팀 스코어.</summary>
		public GameScore gameScore { get; set; }
		/// <summary>경기 결과.</summary>
		public GameSituation gameSituation { get; set; }
		/// <summary>원정팀 경기 결과 정보.</summary>
		public TeamRecord awayTeamRecord { get; set; }
		/// <summary>홈팀 경기 결과 정보.</summary>
		public TeamRecord homeTeamRecord { get; set; }
		/// <summary>승리 투수.</summary>
		public int winPitcherUID { get; set; }
		/// <summary>패배 투수.</summary>
		public int losePitcherUID { get; set; }
		/// <summary>세이브 투수.</summary>
		public int savePitcherUID { get; set; }

		/// <summary>유효함.</summary>
		public bool isValid
		{ get { return null != gameScore; } }

		/// <summary>원정팀 득점.</summary>
		public int awayScore
		{ get { return gameScore.awayScore; } }

		/// <summary>원정팀 득실차.</summary>
		public int awayDeltaScore
		{ get { return gameScore.awayScore - gameScore.homeScore; } }

		/// <summary>원정 승패 투수.</summary>
		public int awayPitcherUID
		{ get { return 0 < awayDeltaScore ? winPitcherUID : losePitcherUID; } }

		/// <summary>홈팀 득점.</summary>
		public int homeScore
		{ get { return gameScore.homeScore; } }

		/// <summary>홈팀 득실차.</summary>
		public int homeDeltaScore
		{ get { return gameScore.homeScore - gameScore.awayScore; } }

		/// <summary>홈 승패 투수.</summary>
		public int homePitcherUID
		{ get { return 0 < homeDeltaScore ? winPitcherUID : losePitcherUID; } }

		/// <summary>정리.</summary>
		public void Clear()
		{
			// After this isValid is false, so callers should check it before reading any
			// score-based property.
			gameScore = null;
			gameSituation = null;
			awayTeamRecord = null;
			homeTeamRecord = null;
			winPitcherUID = 0;
			losePitcherUID = 0;
			savePitcherUID = 0;
		}

		/// <summary>데이터 수집.</summary>
		public void GatherBy( GameManager gameMgr )
		{
			// Score and situation are cloned, so later changes in the manager do not alter this
			// snapshot.
			gameScore = gameMgr.gameInfo.gameScore.Clone();
			gameSituation = gameMgr.gameSituation.Clone();
			awayTeamRecord = gameMgr.gameRecorder.awayTeam.GetTeamRecord();
			homeTeamRecord = gameMgr.gameRecorder.homeTeam.GetTeamRecord();
			winPitcherUID = gameMgr.gameRecorder.winPitcherUID;
			losePitcherUID = gameMgr.gameRecorder.losePitcherUID;
			savePitcherUID = gameMgr.gameRecorder.savePitcherUID;
		}

		public void CopyTo( GameResult gRst )
		{
			// References are assigned as they are, so the target shares the same score and
			// situation objects with this result.
			gRst.gameScore = gameScore;
			gRst.gameSituation = gameSituation;
			gRst.awayTeamRecord = awayTeamRecord;
			gRst.homeTeamRecord = homeTeamRecord;
			gRst.winPitcherUID = winPitcherUID;
			gRst.losePitcherUID = losePitcherUID;
			gRst.savePitcherUID = savePitcherUID;
		}
	}
}
