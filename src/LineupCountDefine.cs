// 라인업 정보 사용 타입.
public enum LineupCountDefine
{
    BatterLineupCount = 9, // 타자 라인업 수.
    PitcherLineupCount = 5, // 투수 라인업 수.
    SubBatterLineupCount = BatterLineupCount - 4, // 서브 타자 명단 라인업 수.
    SubBatterLineupCountEx = BatterLineupCount - 3, // 서브 타자 명단 라인업 수(확장형)
    SubPitcherLineupCount = PitcherLineupCount + 1, // 서브 투수 명단 라인업 수.
    TotalBatterCount = BatterLineupCount + SubBatterLineupCount, // 총 타자 명단 라인업 수.
    TotalBatterCountEx = BatterLineupCount + SubBatterLineupCountEx, // 총 타자 명단 라인업 수(확장형)
    TotalPitcherCount = PitcherLineupCount + SubPitcherLineupCount, // 총 투수 명단 라인업 수.
    /// <summary>
    /// Totals: batters 9+5=14 (Ex 9+6=15), pitchers 5+6=11, all 14+11=25. TotalCount never uses the
    /// Ex count.
    /// </summary>
    TotalCount = TotalBatterCount + TotalPitcherCount, // 총 라인업 명단 수.
};
