namespace Match
{
	/// <summary>
	/// Plain holder: setting nowRanking never updates prevRanking, so callers must set each one
	/// themselves.
	/// </summary>
	public class UserInfo
	{
		/// <summary>매치진행상태.</summary>
		public MatchPlayerStatus userStatus{ get; set; }

		/// <summary>현재 순위 </summary>
		public int nowRanking { get; set; }

		/// <summary>현재 순위 포인트 </summary>
		public int nowRankingPoint { get; set; }

		/// <summary>현재 연승수 </summary>
		public int nowSuccessive { get; set; }

		/// <summary>이전 순위 </summary>
		public int prevRanking { get; set; }
	}
}
