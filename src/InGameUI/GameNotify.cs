/*
 * Lists the notification states the in-game UI can show, from None through input, auto-play and
 * spectating states; each member after None carries a Tooltip label.
 */
using UnityEngine;

namespace InGameUI
{
    public enum GameNotify
    {
        None,

        [Tooltip("스킵 가능")]
        Skipable,

        [Tooltip("입력 대기 중")]
        Waiting,

        [Tooltip("입력 중")]
        Inputing,

        [Tooltip("매치시작/준비중")]
        MatchReady,

        [Tooltip("AI변경")]
        ChangeAi,

        [Tooltip("보이기")]
        ChangeView,

        [Tooltip("수동 변경")]
        ChangeManual,

        [Tooltip("반자동 실행 중")]
        AutoRunning,

        [Tooltip("반자동 대기")]
        AutoThrow,

        [Tooltip("관전 중")]
        ViewGame,
    }
}
