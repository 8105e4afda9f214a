using UnityEngine;

/// <summary>
/// 특수한 영역을 강제로 보여줘야 할때 사용하는 클래스 입니다.(홈런배팅시 마스크나 희생번트 모드)
/// </summary>
namespace Match
{
    /// <summary>
    /// 강제 효과에 대해 입력 처리를 한다.
    /// </summary>
    public interface IForce
    {
        /// <summary>
        /// 강제의 초기화를 처리한다.
        /// </summary>
        void Reset();
    }
}
