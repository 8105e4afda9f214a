using UnityEngine;

namespace Versus
{
    /// <summary>
    /// Season summary. rankPoint holds the score itself, while each rank_ field holds a position in
    /// that ranking.
    /// </summary>
    public class ResultInfo
    {
        public int seasonNo;					// 시즌
        public int playCount;					// 시즌 경기 수
        public int rankPoint;                   // 랭킹점수
        public int rank_Point;                  // 랭킹점수 순위
        public int rank_Successive;             // 연승 순위
        public int rank_AVG;                    // 타율 순위
        public int rank_HomeRun;                // 홈런 순위
        public int rank_ERA;                    // 방어율 순위
        public int rank_StrikeOut;              // 탈삼진 순위
        public int rank_Team;                   // 팀 순위
    }
}
