using UnityEngine;

namespace Match
{
    /// <summary>
    /// 투구, 타격상황의 상태
    /// </summary>
    public enum MatchStatus
    {
        /// <summary>
        /// Match phases. Most steps are paired with a …Complete member that follows it, so a step's
        /// completion is always the next value.
        /// </summary>
        Init = 0,           // 게임 최초 초기화
        Buff,               // 경기장 버프 효과
        Ready,              // 게임 준비
        Start,              // 게임 시작
        Load,               // 게임 로딩
        LoadComplete,       // 게임 로딩 완료
        Intro,              // 인트로 실행
        IntroComplete,      // 인트로 끝내기
        BatterAdmission,    //타자 입장 연출
        BatterAdmissionComplete,    //타자 입장 연출 완료
        PlayerStatusView,   // 선수 상태 확인
        Prepare2Throw,      // 게임 시작 준비
        Prepare2ThrowComplete,  // 게임 시작 준비 완료
        Throw,              // 게임 진행(투구)중
        ThrowEnd,           // 투구 종료
        TurnEnd,            // 턴 종료
        TurnEndComplete,    //턴 종료 UI처리 완료
        Swing,              // 스윙 상황
        InPlay,             // 인플레이(타격)
        /// <summary>
        /// InPlayEnd shares the InPlay comment but is a separate state that follows it.
        /// </summary>
        InPlayEnd,          // 인플레이(타격)
        Score,              // 득점 상황
        ScoreComplete,
        Pause,              // 게임 정지
        ChangePlayerComplete,
        ChangeInning,       // 이닝 교체
        ChangeInningComplete,   // 이닝교체 완료
        Wait,               // 상대방 대기(게임거부/상대방 액션대기)
        End,                // 경기 종료, 게임 종료
        Exit,               // 게임 종료(나가기)
        /// <summary>
        /// Max must stay last as the count sentinel.
        /// </summary>
        Max,
    }
}
