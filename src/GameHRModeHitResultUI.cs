/*
 * Shows home run derby hit results as a grid of items, one per result type. Init registers a
 * handler for the "OnGameHRHitResult" game interface event and hides every item. When the event
 * fires, the object array is unpacked into a type, value, correction value and rate; each item of
 * that type is shown and filled in, then the grid is laid out again. Entering the PitchAndSteal
 * state hides the items again, so each pitch starts with an empty list.
 */
using UnityEngine;

/// <summary>
/// 홈런 더비 결과 표시 UI
/// </summary>
public class GameHRModeHitResultUI : UIBase, Match.IGameStateUI
{
    #region Variable

    // 게임 매니저
    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    // 데이터 매니저
    public Match.DataManager dataMgr { get { return Match.Instance.dataMgr; } }

    // 홈런 더비 데이터
    public Match.HRDerby hrData { get { return dataMgr.hrDerby; } }

    // 플레이어 라운드
    private Match.HRDerbyRound playerRound { get { return (hrData == null) ? null : hrData.GetPlayerRound(); } }

    // 플레이어
    private Match.HRDerbyPlayerEx hrPlayer { get { return (playerRound == null) ? null : playerRound.GetUserPlayer(); } }

    // 현재거리
    private int curDistance { get { return (int)gameMgr.gameInfo.impactDistance; } }

    // 타격결과 UI
    [SerializeField]
    private GameHRModeHitResultItem[] item_HitResults = null;

    // 정렬 오브젝트
    [SerializeField]
    private UIGrid grid_Object = null;
    #endregion

    #region Methode

    #region Unity Methode

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        // The handler is registered before any result can arrive, and Reset then hides every item
        // so nothing from an earlier result shows.
        base.Init();

        // Game Interface Method
        gameMgr.gameInterface.AddDelegate("OnGameHRHitResult", OnHRHitResult);

        // 리셋
        Reset();
    }
    #endregion

    /// <summary>
    /// 홈런 더비 숫자 표시
    /// </summary>
    /// <param name="type">데이터 타입</param>
    /// <param name="value">결과값</param>
    /// <param name="subValue">결과보정값</param>
    /// <param name="rate">확률</param>
    private void OnHRHitResult(Match.HRGameResult type, int value, int subValue, int rate)
    {
        if (item_HitResults != null)
        {
            // Every item is checked, not just the first match, so several items sharing a type all
            // receive the same values.
            for (int i = 0; i < item_HitResults.Length; ++i)
            {
                if (item_HitResults[i].IsEqualType(type))
                {
                    // 활성화
                    item_HitResults[i].SetActive(true);

                    // Values are applied only if the item reports itself active after being
                    // enabled. The record uses curDistance, which truncates impactDistance to an
                    // int: 123.9 shows as 123.
                    if (item_HitResults[i].isActive == true)
                    {
                        // 데이터 적용
                        item_HitResults[i].Apply(value, subValue);
                        // 기록 적용
                        item_HitResults[i].SetRecord(curDistance, rate);
                    }
                }
            }
        }

        // 재정렬
        Reposition();
    }

    /// <summary>
    /// 초기화
    /// </summary>
    private void Reset()
    {
        // Called from Init and when PitchAndSteal is entered; only hides the items and leaves
        // their old values in place.
        for (int i = 0; i < item_HitResults.Length; ++i)
        {
            item_HitResults[i].SetActive(false);
        }
    }

    /// <summary>
    /// Event overload: the payload order is type, value, subValue, rate. Each entry is unboxed with
    /// a direct cast, so the first must be a boxed HRGameResult and the rest boxed ints. A null
    /// array does nothing.
    /// </summary>
    private void OnHRHitResult(object[] args)
    {
        if (args != null)
        {
            Match.HRGameResult type;

            int value = 0;
            int subValue = 0;
            int rate = 0;

            // An empty array skips the display entirely.
            if (args.Length > 0)
            {
                type = (Match.HRGameResult)args[0];

                // 데이터 파싱
                value = (int)args[1];
                subValue = (int)args[2];
                rate = (int)args[3];

                // 표시
                OnHRHitResult(type, value, subValue, rate);
            }
        }
    }

    /// <summary>
    /// 정렬
    /// </summary>
    private void Reposition()
    {
        if (grid_Object != null)
        {
            // Setting the flag and calling Reposition at once lays the newly shown items out now,
            // not on a later frame.
            grid_Object.repositionNow = true;
            grid_Object.Reposition();
        }
    }
    #endregion // Methode

    #region Interface

    /// <summary>
    /// State 진입시
    /// </summary>
    /// <param name="state"></param>
    public void OnEnter(Match.StateType state)
    {
        // Visibility is decided first; while hidden, entering a state neither resets the items nor
        // does anything else.
        SetActive(state);

        if (isActive == false)
            return;

        // Only PitchAndSteal clears the list; in every other listed state the last hit's results
        // stay visible.
        if (state == Match.StateType.PitchAndSteal)
            Reset();
    }

    /// <summary>
    /// State 갱신시
    /// </summary>
    /// <param name="state"></param>
    public void OnUpdate(Match.StateType state)
    {
        
    }

    /// <summary>
    /// State 벗어날때
    /// </summary>
    /// <param name="state"></param>
    public void OnExit(Match.StateType state)
    {

    }

    /// <summary>
    /// 활성화 설정
    /// </summary>
    /// <param name="state"></param>
    public void SetActive(Match.StateType state)
    {
        // Any state not listed below leaves this false, so the UI is hidden there.
        bool bActive = false;

        switch (state)
        {
            case Match.StateType.None:
            case Match.StateType.StartWait:
            case Match.StateType.Wait:
            case Match.StateType.MatchInfo:
            case Match.StateType.AttackLineupInfo:
            case Match.StateType.DefenseLineupInfo:
            case Match.StateType.PitcherAdmission:
            case Match.StateType.BatterAdmission:
            case Match.StateType.PlayerStatusView:
            case Match.StateType.PitchAndSteal:
            case Match.StateType.ThrowWait:
            case Match.StateType.ThrowStart:
            case Match.StateType.Throw:
            case Match.StateType.Hit:
            case Match.StateType.ThrowEnd:
            case Match.StateType.Hold:
            case Match.StateType.Control:
            case Match.StateType.ControlEnd:
            case Match.StateType.TurnEnd:
            case Match.StateType.HomeRun:
            case Match.StateType.Score:
            case Match.StateType.ChangeInning:
            case Match.StateType.ChangeInningEnd:
            case Match.StateType.ChangePlayer:
            case Match.StateType.Pause:
            case Match.StateType.GameEnd:
            case Match.StateType.GameExit:
                bActive = true;
                break;
        }

        base.SetActive(bActive);
    }
    #endregion // Interface
}
