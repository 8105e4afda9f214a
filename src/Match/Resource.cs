using UnityEngine;

/// <summary>
/// 게임에 필요한 기본 데이터들을 로딩하고 가지고 있는 클래스 입니다.(구종별 모션파일)
/// 각 리소스별 등록 및 QS 삭제
/// </summary>
namespace Match
{
    /// <summary>
    /// 리소스 타입
    /// </summary>
    public enum RescType
    {
        /// <summary>
        /// Resource groups. Max (4) can size a per-type array of registrations.
        /// </summary>
        Cache,              // 캐시 데이터
        Stadium,            // 경기장에 필요한 데이터
        Player,             // 선수에 필요한 데이터
        Match,              // 경기에 필요한 데이터
        Max,
    }

    /// <summary>
    /// 리소스 등록과 로딩을 하기 위한 기능
    /// </summary>
    public interface IGameResc
    {
        /// <summary>
        /// 리소스 타입
        /// </summary>
        RescType type { get; }

        /// <summary>
        /// 파일로딩에 대한 처리를 담당한다.
        /// </summary>
        /// <returns></returns>
        bool Load();
    }

    /// <summary>
    /// 리소스가 로딩이 완료되었는지 체크한다.
    /// </summary>
    /// <returns></returns>
    public delegate bool dgRescLoad();
}
