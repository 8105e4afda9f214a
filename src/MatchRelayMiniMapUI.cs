/*
 * Draws a relay-mode minimap of the bases and animates how runners moved during a play. When a
 * batter comes up, SetState takes a starting snapshot of the batter, the runners on first, second
 * and third, and the inning score. At the end of the play, it takes a second snapshot of the
 * runners. ApplyCompare then turns the difference between the snapshots, plus the runs scored,
 * into a waypoint list for each moving icon. OnPlay starts the tweens, and OnFinishMove makes the
 * end-of-play snapshot the new starting snapshot. runnerUI, moveRunnerUI and initPos share one
 * slot order: 0 first base, 1 second, 2 third, 3 batter at home.
 */
using DG.Tweening;
using UnityEngine;

public class MatchRelayMiniMapUI : UIBase, RelayEffect, Match.IGameStateUI
{
    [SerializeField]
    private MatchMiniMapRunner[] runnerUI = new MatchMiniMapRunner[4];
    [SerializeField]
    private MatchMiniMapRunner[] moveRunnerUI = new MatchMiniMapRunner[4];
    /// <summary>
    /// Local positions of the static icons, captured by Reset. They are both the animated icons'
    /// start points and the path waypoints, so index 3 (home) is the last stop of a scoring runner.
    /// </summary>
    private Vector3[] initPos;
    [SerializeField]
    private GameObject go;
    [SerializeField]
    private GameObject go_Default;
    [SerializeField]
    private GameObject go_LineUpView;
    private MatchRelayMiniMapData admission_Batter; // 타석의 선수
    private MatchRelayMiniMapData admission_1B; // 캐치 이전의 1루주자
    private MatchRelayMiniMapData admission_2B; // 캐치 이전의 2루주자
    private MatchRelayMiniMapData admission_3B; // 캐치 이전의 3루주자
    private MatchRelayMiniMapData[] compare_Runner; // 캐치 이후의 주자들
    private int admissionScore; // 캐치 이전의 점수
    /// <summary>
    /// IsScorePlayer counts this down, lead runner first, and OnFinishMove clears it.
    /// </summary>
    private int scoreRunner; // 득점한만큼의 청루수가 넘어옴


    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private RelayMatchSimulator simulator { get { return Match.Instance.relaySimulator; } }

    /// <summary>
    /// 초기화
    /// </summary>
    public override void Init()
    {
        base.Init();

        // 애드미션 카드 세팅
        admission_Batter = new MatchRelayMiniMapData(E_PLAYER_POSITION.ePP_BATTER);
        admission_1B = new MatchRelayMiniMapData(E_PLAYER_POSITION.ePP_RUNNER_1B);
        admission_2B = new MatchRelayMiniMapData(E_PLAYER_POSITION.ePP_RUNNER_2B);
        admission_3B = new MatchRelayMiniMapData(E_PLAYER_POSITION.ePP_RUNNER_3B);

        // 애드미션 카드 비교용 3루주자 배열 세팅
        compare_Runner = new MatchRelayMiniMapData[3];
        compare_Runner[0] = new MatchRelayMiniMapData(E_PLAYER_POSITION.ePP_RUNNER_1B);
        compare_Runner[1] = new MatchRelayMiniMapData(E_PLAYER_POSITION.ePP_RUNNER_2B);
        compare_Runner[2] = new MatchRelayMiniMapData(E_PLAYER_POSITION.ePP_RUNNER_3B);

        // initPos must exist before the Reset call below fills it from runnerUI.
        initPos = new Vector3[runnerUI.Length];
        for (int i = 0; i < moveRunnerUI.Length; i++)
        {
            moveRunnerUI[i].Init();
            // Each animated icon reports its finish here, so the post-play snapshot is shown only
            // after the tween.
            moveRunnerUI[i].onFinishMove = OnFinishMove;
        }

        Reset();
    }

    /// <summary>
    /// 애드미션 상태로 변경
    /// </summary>
    public void ApplyAdmission()
    {
        if (runnerUI.Length < 4)
        {
            Debug.LogError("RunnerIcon을 4개 이하로 설정했습니다.");
            SetActive(false);
        }

        // Clearing old waypoints keeps StartMove from replaying a path left over from an earlier
        // play.
        for (int i = 0; i < moveRunnerUI.Length; i++)
        {
            moveRunnerUI[i].lstPos.Clear();
        }
        // 움직이는 주자ui는 tween을 꺼준다
        SetActiveMoveUI(false);

        // ui 정보 세팅
        runnerUI[0].Apply(admission_1B);
        runnerUI[1].Apply(admission_2B);
        runnerUI[2].Apply(admission_3B);
        runnerUI[3].Apply(admission_Batter);


        runnerUI[0].SetActive(admission_1B.isActive);
        runnerUI[1].SetActive(admission_2B.isActive);
        runnerUI[2].SetActive(admission_3B.isActive);
        // The batter icon stays hidden while the batter is at the plate; only base runners are
        // drawn.
        runnerUI[3].SetActive(false);
    }

    /// <summary>
    /// 애드미션 이후 비교하여 움직여야할 주자 찾기
    /// </summary>
    public void ApplyCompare(Match.StateType state)
    {
        if (runnerUI.Length < 4)
        {
            Debug.LogError("RunnerIcon을 4개 이하로 설정했습니다.");
            SetActive(false);
        }

        // Runs scored since the starting snapshot. Example: a score of 2 at admission and 4 now
        // gives scoreRunner 2 and saves 4, so the same runs are not counted again on a later call.
        if (admissionScore < gameMgr.gameInfo.gameScore.inningScore)
        {
            scoreRunner = gameMgr.gameInfo.gameScore.inningScore - admissionScore; // 점수만큼 청루삭제
            admissionScore = gameMgr.gameInfo.gameScore.inningScore;
        }

        // 앞선 주자부터 비교
        bool runner3 = CompareRunner(admission_3B, moveRunnerUI[2]);
        bool runner2 = CompareRunner(admission_2B, moveRunnerUI[1]);
        bool runner1 = CompareRunner(admission_1B, moveRunnerUI[0]);
        bool runnerBatter = CompareRunner(admission_Batter, moveRunnerUI[3]);

        // 움직일 주자가 없다면 바로 완료처리
        if (!runner3 && !runner2 && !runner1 && !runnerBatter)
            OnFinishMove();
    }
    /// <summary>
    /// 설정 초기화
    /// </summary>
    public void Reset()
    {
        // Captures each static icon's current local position as its slot's waypoint before
        // resetting the icon, so this must run while the icons are still in their layout
        // positions.
        if (runnerUI != null)
        {
            for (int i = 0; i < runnerUI.Length; i++)
            {
                initPos[i] = runnerUI[i].go.transform.localPosition;
                runnerUI[i].Reset();
            }
        }
        if (moveRunnerUI != null)
            SetActiveMoveUI(false);
    }

    /// <summary>
    /// 애드미션 카드와 현재를 비교
    /// </summary>
    /// <param name="data"></param>
    /// <param name="moveUI"></param>
    /// <returns></returns>
    private bool CompareRunner(MatchRelayMiniMapData data, MatchMiniMapRunner moveUI)
    {
        // Clearing first means a runner who is out or not found afterwards ends with an empty path
        // and returns false.
        moveUI.lstPos.Clear();
        if (data != null)
        {
            if (!data.isActive)
                return false;

            // 출발 위치 (타자는 1루부터 이동)
            int startIndex = 0;
            // The start index is the slot of the next base: batter 0 (first), first-base runner 1,
            // second 2, third 3 (home).
            if (data.role == E_PLAYER_POSITION.ePP_RUNNER_1B)
                startIndex = 1;
            else if (data.role == E_PLAYER_POSITION.ePP_RUNNER_2B)
                startIndex = 2;
            else if (data.role == E_PLAYER_POSITION.ePP_RUNNER_3B)
                startIndex = 3;

            // A scoring runner visits every remaining slot through home; for example, a
            // second-base runner gets initPos[2] and then initPos[3].
            if (IsScorePlayer(data))
            {
                // 득점한 주자는 본루까지 이동
                for (int index = startIndex; index < initPos.Length; index++)
                {
                    moveUI.lstPos.Add(initPos[index]);
                }
            }
            else
            {
                // Otherwise, look for this player among the post-play runners; slot i is the base
                // where the player ended up.
                for (int i = 0; i < compare_Runner.Length; i++)
                {
                    if (compare_Runner[i] == null || !compare_Runner[i].isActive)
                        continue;

                    if (data.playerID != compare_Runner[i].playerID)
                        continue;

                    // 같은 루에 그대로 있다면 움직이지 않음
                    if (data.role == compare_Runner[i].role)
                        break;

                    // Adds each base from the next one up to the end base. A first-base runner who
                    // ends on third gives startIndex 1 and i 2, so the path is initPos[1],
                    // initPos[2]. A batter on first gets only initPos[0], because the batter role
                    // never equals a runner role.
                    for (int index = startIndex; index <= i; index++)
                    {
                        moveUI.lstPos.Add(initPos[index]);
                    }
                }
            }

            return moveUI.lstPos.Count > 0;
        }
        return false;
    }
    
    /// <summary>
    /// 실제 애드미션 이후 비교
    /// </summary>
    private void StartMove()
    {
        // 같은 루에 그대로 남아있는 주자만 켜준다
        if (admission_1B.isActive && compare_Runner[0].isActive && admission_1B.playerID == compare_Runner[0].playerID)
            runnerUI[0].SetActive(true);
        else
            runnerUI[0].SetActive(false);

        if (admission_2B.isActive && admission_2B.playerID == compare_Runner[1].playerID && compare_Runner[1].isActive)
            runnerUI[1].SetActive(true);
        else
            runnerUI[1].SetActive(false);

        if (admission_3B.isActive && compare_Runner[2].isActive && admission_3B.playerID == compare_Runner[2].playerID)
            runnerUI[2].SetActive(true);
        else
            runnerUI[2].SetActive(false);

        // Each slot with a path swaps its static icon for the animated one, which gets the
        // pre-play data of that slot and SetTween(2f).
        for (int i = 0; i < moveRunnerUI.Length; i++)
        {
            if (moveRunnerUI[i].lstPos.Count <= 0)
                continue;

            moveRunnerUI[i].SetActive(true);
            runnerUI[i].SetActive(false);

            if (i == 0)
                moveRunnerUI[i].Apply(admission_1B);
            else if (i == 1)
                moveRunnerUI[i].Apply(admission_2B);
            else if (i == 2)
                moveRunnerUI[i].Apply(admission_3B);
            else if (i == 3)
                moveRunnerUI[i].Apply(admission_Batter);

            moveRunnerUI[i].SetTween(2f);
        }
    }

    /// <summary>
    /// 움직임 완료처리
    /// </summary>
    private void OnFinishMove()
    {
        // Hides the animated icons and returns them to their start slots, then shows the post-play
        // bases, with the batter slot cleared and hidden.
        SetActiveMoveUI(false);
        runnerUI[0].Apply(compare_Runner[0]);
        runnerUI[1].Apply(compare_Runner[1]);
        runnerUI[2].Apply(compare_Runner[2]);
        runnerUI[3].Apply(null);

        runnerUI[0].SetActive(compare_Runner[0].isActive);
        runnerUI[1].SetActive(compare_Runner[1].isActive);
        runnerUI[2].SetActive(compare_Runner[2].isActive);
        runnerUI[3].SetActive(false);

        // The post-play bases become the starting snapshot for the next comparison, and the batter
        // slot is emptied, so a later compare without a new admission tracks only these runners.
        admission_1B.SetData(compare_Runner[0]);
        admission_2B.SetData(compare_Runner[1]);
        admission_3B.SetData(compare_Runner[2]);
        admission_Batter.SetData(null);

        // Drops any runs that no runner consumed.
        scoreRunner = 0;
    }

    /// <summary>
    /// 득점의 경우 청루주자 삭제
    /// </summary>
    private bool IsScorePlayer(MatchRelayMiniMapData data)
    {
        if (data != null)
        {
            if (!data.isActive)
                return false;

            // 남은 득점이 없으면 득점한 주자가 아님
            if (scoreRunner > 0)
            {
                // 앞선 주자부터 득점처리
                if (data.role == E_PLAYER_POSITION.ePP_RUNNER_3B)
                {
                    scoreRunner--;
                    return true;
                }
                if (data.role == E_PLAYER_POSITION.ePP_RUNNER_2B)
                {
                    scoreRunner--;
                    return true;
                }
                if (data.role == E_PLAYER_POSITION.ePP_RUNNER_1B)
                {
                    scoreRunner--;
                    return true;
                }
                if (data.role == E_PLAYER_POSITION.ePP_BATTER)
                {
                    scoreRunner--;
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 모든 주자UI 관리
    /// </summary>
    /// <param name="isActive"></param>
    private void SetActiveMoveUI(bool isActive)
    {
        // When hiding, each animated icon is snapped back to its slot's start position first, so
        // the next play starts from the right base.
        for (int i = 0; i < moveRunnerUI.Length; i++)
        {
            if (!isActive)
                moveRunnerUI[i].go.transform.localPosition = initPos[i]; // 초기화가 이루어지지 않는다 init 하기전에 포지션을 초기 초기화를 시켜준다
            moveRunnerUI[i].SetActive(isActive);
        }
    }

    /// <summary>
    /// 현재 타석의 선수가 아웃인지 판단
    /// </summary>
    private bool IsCurBatterOut()
    {
        // Returns true only for the listed simulation results, such as the strikeout, fly-out and
        // infield-out outcomes; any other result counts as not out.
        SimulationResult result = simulator.simulationResult;
        switch (result)
        {
            case SimulationResult._OUTFIELD_F_OUT:
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE_OUT:
            case SimulationResult._OUTFIELD_F_OUT_2BASE_2_3BASE:
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_OUT:
            case SimulationResult._OUTFIELD_F_OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._OUTFIELD_F_OUT_23BASE_2_3HOME_1POINT:
            case SimulationResult._INFIELD_B_OUT:
            case SimulationResult._INFIELD_B_2OUT:
            case SimulationResult._INFIELD_B_1BASE_2_2BASE_OUT:
            case SimulationResult._INFIELD_B_2BASE_2_3BASE_OUT:
            case SimulationResult._INFIELD_B_OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._INFIELD_B_3BASE_2_HOME_OUT:
            case SimulationResult._INFIELD_B_2OUT_3BASE_2_HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_23BASE_2_3HOME_1POINT:
            case SimulationResult._INFIELD_B_2OUT_13BASE_2_2HOME_1POINT:
            case SimulationResult._STRIKE_OUT:
                return true;
        }
        return false;
    }

    public void OnEnter(Match.StateType state)
    {
        // SetState runs only in the states where SetActive shows the map: BatterAdmission,
        // TurnEnd, Score and PitchAndSteal.
        SetActive(state);
        if (isActive)
        {
            SetState(state);
        }
    }

    public void OnUpdate(Match.StateType state)
    {
        // Puts the root on the lineup-view anchor when GameUISetting.isSimulLineup is set,
        // otherwise on the default anchor; nothing moves if any of the three objects is missing.
        if (go != null)
        {
            if(go_Default != null && go_LineUpView !=null)
                go.transform.localPosition = !GameUISetting.isSimulLineup ? go_Default.transform.localPosition : go_LineUpView.transform.localPosition;
        }
    }

    public void OnExit(Match.StateType state)
    {

    }

    public void SetActive(Match.StateType state)
    {
        bool isActive = false;
        switch (state)
        {
            case Match.StateType.BatterAdmission:
            case Match.StateType.TurnEnd:
            case Match.StateType.Score:
            case Match.StateType.PitchAndSteal:
                isActive = true;
                break;
        }
        this.SetActive(isActive);
    }

    public void SetState(Match.StateType state)
    {
        // When a batter comes up, take the starting snapshot and the inning score. Any other state
        // compares against that snapshot, and only TurnEnd refreshes the post-play runners, so the
        // other states reuse the last TurnEnd data.
        if (state == Match.StateType.ChangePlayer || state == Match.StateType.BatterAdmission)
        {
            admission_Batter.Init(gameMgr.attackTeam.curBatter);
            admission_1B.Init(gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));
            admission_2B.Init(gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));
            admission_3B.Init(gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B));
            admissionScore = gameMgr.gameInfo.gameScore.inningScore;
            ApplyAdmission();
        }
        else
        {
            // 플레이가 끝난 뒤의 주자 정보를 저장
            if (state == Match.StateType.TurnEnd)
            {
                compare_Runner[0].Init(gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_1B));
                compare_Runner[1].Init(gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_2B));
                compare_Runner[2].Init(gameMgr.playerMgr.GetPlayer(E_PLAYER_POSITION.ePP_RUNNER_3B));
            }
            ApplyCompare(state);
        }
    }

    #region RelayEffect

    /// <summary>
    /// Complete whenever no relay play is running.
    /// </summary>
    public bool isComplete { get { return !isPlaying; } }

    public int playIndex { get; set; }

    public bool isPlaying { get; set; }

    public System.Action<int> onComplete { get; set; }

    /// <summary>
    /// Starts the tweens built by the last ApplyCompare and marks the effect as playing.
    /// </summary>
    public void OnPlay()
    {
        isPlaying = true;
        StartMove();
    }

    public void OnUpdate()
    {
        // Fires onComplete once per play: only after no animated icon is playing, and with
        // isPlaying cleared before the callback. With no moving runners, this happens on the first
        // update after OnPlay.
        if (!IsPlaying())
        {
            if (isPlaying)
            {
                isPlaying = false;
                if (onComplete != null)
                {
                    onComplete(playIndex);
                }
            }
        }
    }

    /// <summary>
    /// 재생 여부 체크
    /// </summary>
    /// <returns></returns>
    private bool IsPlaying()
    {
        // True while any animated icon still reports playing.
        for (int i = 0; i < moveRunnerUI.Length; i++)
        {
            if (moveRunnerUI[i].isPlaying)
                return true;
        }

        return false;
    }

    #endregion
}
