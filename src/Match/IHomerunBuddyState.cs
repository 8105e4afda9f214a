using UnityEngine;

namespace Match
{
    /// <summary>
    /// 게임 상태의 종류
    /// </summary>
    public enum StateType
    {
        /// <summary>
        /// State machine states. None (0) means no state has been entered.
        /// </summary>
        None = 0,
        StartWait,
        Wait,
        MatchInfo,
        AttackLineupInfo,
        DefenseLineupInfo,
        PitcherAdmission,
        BatterAdmission,
        PlayerStatusView,
        PitchAndSteal,
        ThrowWait,
        ThrowStart,
        Throw,
        Hit,
        ThrowEnd,
        Hold,
        Control,
        ControlEnd,
        TurnEnd,
        HomeRun,
        Score,
        ChangeInning,
        ChangeInningEnd,
        ChangePlayer,
        Pause,
        GameEnd,
        GameExit,
        WalkOff,
        /// <summary>
        /// Max is the count sentinel and must stay last.
        /// </summary>
        Max,
        Ready = None,
    }

    /// <summary>
    /// 게임 상태에 대해 처리할 UI의 인터페이스 입니다.
    /// </summary>
    public interface IGameStateUI
    {
        /// <summary>
        /// UI가 활성화되었는지 여부
        /// </summary>
        bool isActive { get; }

        /// <summary>
        /// 상태 시작처리
        /// </summary>
        /// <param name="type"></param>
        void OnEnter(StateType type);

        /// <summary>
        /// 상태 업데이트 처리
        /// </summary>
        /// <param name="type"></param>
        void OnUpdate(StateType type);

        /// <summary>
        /// 상태 종료처리
        /// </summary>
        /// <param name="type"></param>
        void OnExit(StateType type);
    }
}
