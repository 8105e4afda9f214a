using UnityEngine;

/// <summary>
/// 사운드를 담당하는 클래스 입니다.
/// </summary>
namespace Match
{
    /// <summary>
    /// Mp3의 재생 여부
    /// </summary>
    public interface ISoundBGM
    {
        /// <summary>
        /// 배경 음악을 재생한다.
        /// </summary>
        /// <param name="eType">음악 파일 이름</param>
        /// <param name="forcePlay">덮어쓰기</param>
        /// <param name="fadeTime">페이드 효과 시간</param>
        /// <param name="delayTime">실행 딜레이 시간</param>
        void PlayBGMSound(BGMSoundType eType, bool forcePlay = true, float fadeTime = 0.0f, float delayTime = 0.0f);

        /// <summary>
        /// 배경 음악을 정지한다.
        /// </summary>
        /// <param name="eType">음악 파일 종류</param>
        /// <param name="fadeTime">페이드 효과 시간</param>
        void StopBGMSound(BGMSoundType eType, float fadeTime = 0.0f);

        /// <summary>
        /// 배경 음악을 정지한다.
        /// </summary>
        void StopBGMSound();
    }
}
